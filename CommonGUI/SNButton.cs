/*
 * Paints a Label as a button in three layers: the backdrop slice that State picks from its
 * extender's ImageStrip, then the image slice from ImageFrame, then the text, both inside the Pad
 * margins. Mouse enter, leave, down and up set the hot and pressed flags and repaint, and State
 * uses those flags to choose among the four backdrops. Subclasses override State and ImageFrame.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CommonGUI
{
	/// <summary>
	/// A label drawn as a button: the backdrop its SNButtonExtender gives (stretched around the
	/// Border* margins), then its image and text placed by their alignments inside the Pad* margins.
	/// </summary>
	public class SNButton : Label
	{
		int borderLeft, borderTop, borderRight, borderBottom;
		int padLeft, padTop, padRight, padBottom;
		bool stretchImage, wordWrap = true, hot, pressed;
		SNButtonExtender extender;

		public SNButton()
		{
			// UserPaint with double buffering means OnPaint draws everything, and ResizeRedraw
			// repaints on any size change.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
		}

		public int BorderLeft
		{
			get { return borderLeft; }
			set { borderLeft = value; Invalidate(); }
		}

		public int BorderTop
		{
			get { return borderTop; }
			set { borderTop = value; Invalidate(); }
		}

		public int BorderRight
		{
			get { return borderRight; }
			set { borderRight = value; Invalidate(); }
		}

		public int BorderBottom
		{
			get { return borderBottom; }
			set { borderBottom = value; Invalidate(); }
		}

		public int PadLeft
		{
			get { return padLeft; }
			set { padLeft = value; Invalidate(); }
		}

		public int PadTop
		{
			get { return padTop; }
			set { padTop = value; Invalidate(); }
		}

		public int PadRight
		{
			get { return padRight; }
			set { padRight = value; Invalidate(); }
		}

		public int PadBottom
		{
			get { return padBottom; }
			set { padBottom = value; Invalidate(); }
		}

		public bool StretchImage
		{
			get { return stretchImage; }
			set { stretchImage = value; Invalidate(); }
		}

		public bool WordWrap
		{
			get { return wordWrap; }
			set { wordWrap = value; Invalidate(); }
		}

		internal SNButtonExtender Extender
		{
			get { return extender; }
			set { extender = value; Invalidate(); }
		}

		/// <summary>
		/// Which backdrop of the strip is shown: 0 normal, 1 hot, 2 pressed, 3 disabled.
		/// </summary>
		protected virtual int State
		{
			get { return !Enabled ? 3 : pressed ? 2 : hot ? 1 : 0; }
		}

		/// <summary>
		/// The part of Image to draw.
		/// </summary>
		protected virtual Rectangle ImageFrame(Image image)
		{
			return new Rectangle(Point.Empty, image.Size);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Image strip = extender != null ? extender.ImageStrip : null;
			if (strip != null)
			{
				// Each state takes an equal slice of the strip: a 200-pixel strip gives 50-pixel
				// slices, and the pressed state (2) starts at x=100.
				int w = strip.Width / SNButtonExtender.States;
				SNTabPanel.PaintBackdrop(g, strip, new Rectangle(w * State, 0, w, strip.Height), ClientRectangle, borderLeft, borderTop, borderRight, borderBottom);
			}
			Rectangle r = Rectangle.FromLTRB(padLeft, padTop, Width - padRight, Height - padBottom);
			Image image = Image;
			if (image != null)
			{
				Rectangle src = ImageFrame(image);
				// Without StretchImage the frame keeps its own size and is placed in r by
				// ImageAlign.
				Rectangle dst = stretchImage ? r : Align(src.Size, r, ImageAlign);
				ImageAttributes attributes = null;
				if (!Enabled)
				{
					attributes = new ImageAttributes();
					// Each colour channel gets the same weighted sum of red, green and blue, so
					// the disabled image is drawn grey with its alpha halved.
					attributes.SetColorMatrix(new ColorMatrix(new float[][] {
						new float[] { .3f, .3f, .3f, 0, 0 }, new float[] { .59f, .59f, .59f, 0, 0 },
						new float[] { .11f, .11f, .11f, 0, 0 }, new float[] { 0, 0, 0, .5f, 0 }, new float[] { 0, 0, 0, 0, 1 } }));
				}
				SNTabPanel.DrawPart(g, image, src, dst, attributes);
			}
			if (Text.Length > 0)
			{
				using (StringFormat format = new StringFormat())
				using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : Color.FromArgb(128, ForeColor)))
				{
					int bits = (int)TextAlign;
					// ContentAlignment keeps its left, centre and right values in the bits 0x111,
					// 0x222 and 0x444, and its top, middle and bottom rows below 0x10, from 0x10
					// and from 0x100. So MiddleRight (0x40) gives Far across and Center down.
					format.Alignment = (bits & 0x444) != 0 ? StringAlignment.Far : (bits & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Near;
					format.LineAlignment = bits >= 0x100 ? StringAlignment.Far : bits >= 0x10 ? StringAlignment.Center : StringAlignment.Near;
					format.HotkeyPrefix = UseMnemonic ? HotkeyPrefix.Show : HotkeyPrefix.None;
					// Without WordWrap the text stays on one line and is cut with an ellipsis.
					if (!wordWrap)
					{
						format.FormatFlags = StringFormatFlags.NoWrap;
						format.Trimming = StringTrimming.EllipsisCharacter;
					}
					g.DrawString(Text, Font, brush, r, format);
				}
			}
		}

		/// <summary>
		/// Where a thing of the given size goes in r by a ContentAlignment.
		/// </summary>
		internal static Rectangle Align(Size size, Rectangle r, ContentAlignment align)
		{
			int bits = (int)align;
			// Example: a 16x16 image aligned MiddleCenter (0x20) in r = (10, 10, 100, 50) goes to
			// x = 10 + 84/2 = 52 and y = 10 + 34/2 = 27.
			int x = (bits & 0x444) != 0 ? r.Right - size.Width : (bits & 0x222) != 0 ? r.X + (r.Width - size.Width) / 2 : r.X;
			int y = bits >= 0x100 ? r.Bottom - size.Height : bits >= 0x10 ? r.Y + (r.Height - size.Height) / 2 : r.Y;
			return new Rectangle(new Point(x, y), size);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			hot = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			hot = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only the left button shows the pressed backdrop. It stays pressed after the pointer
			// leaves, until the button goes up.
			pressed = e.Button == MouseButtons.Left;
			Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			Invalidate();
			base.OnEnabledChanged(e);
		}
	}
}
