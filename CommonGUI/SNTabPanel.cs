using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CommonGUI
{
	/// <summary>
	/// A panel painted with a gradient of up to four colours and a backdrop image stretched
	/// around its unscaled borders.
	/// </summary>
	public class SNTabPanel : Panel
	{
		Image backdropImage;
		int borderLeft, borderTop, borderRight, borderBottom;
		EGradientStyle gradientBackground;
		Color color1, color2, color3, color4;

		public SNTabPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public Image BackdropImage
		{
			get { return backdropImage; }
			set { backdropImage = value; Invalidate(); }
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

		public EGradientStyle GradientBackground
		{
			get { return gradientBackground; }
			set { gradientBackground = value; Invalidate(); }
		}

		public Color GradientBackgroundColor1
		{
			get { return color1; }
			set { color1 = value; Invalidate(); }
		}

		public Color GradientBackgroundColor2
		{
			get { return color2; }
			set { color2 = value; Invalidate(); }
		}

		public Color GradientBackgroundColor3
		{
			get { return color3; }
			set { color3 = value; Invalidate(); }
		}

		public Color GradientBackgroundColor4
		{
			get { return color4; }
			set { color4 = value; Invalidate(); }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			PaintGradient(e.Graphics, ClientRectangle, gradientBackground, color1, color2, color3, color4);
			if (backdropImage != null)
			{
				PaintBackdrop(e.Graphics, backdropImage, new Rectangle(Point.Empty, backdropImage.Size), ClientRectangle, borderLeft, borderTop, borderRight, borderBottom);
			}
		}

		/// <summary>
		/// Fills r with the colours that are not empty, spread evenly: top to bottom (Vertical), left to
		/// right (Horizontal), or from the edge of an ellipse to its centre at the bottom middle (Radial).
		/// </summary>
		internal static void PaintGradient(Graphics g, Rectangle r, EGradientStyle style, params Color[] colors)
		{
			Color[] cs = Array.FindAll(colors, c => !c.IsEmpty);
			if (style == EGradientStyle.None || cs.Length == 0 || r.Width <= 0 || r.Height <= 0)
			{
				return;
			}
			if (cs.Length == 1)
			{
				cs = new Color[] { cs[0], cs[0] };
			}
			if (style == EGradientStyle.Radial)
			{
				// Rings of an ellipse centred at the bottom middle, from its edge (first colour) inwards.
				Region clip = g.Clip;
				g.SetClip(r, CombineMode.Intersect);
				for (int k = 0; k <= 24; k++)
				{
					float t = k / 24f, w = r.Width * 1.5f * (1 - t), h = r.Height * 2f * (1 - t);
					float p = t * (cs.Length - 1);
					int i = Math.Min((int)p, cs.Length - 2);
					using (SolidBrush b = new SolidBrush(Lerp(cs[i], cs[i + 1], p - i)))
					{
						if (k == 0)
						{
							g.FillRectangle(b, r);
						}
						g.FillEllipse(b, r.X + (r.Width - w) / 2, r.Bottom - h / 2, w, h);
					}
				}
				g.Clip = clip;
				return;
			}
			ColorBlend blend = new ColorBlend(cs.Length);
			for (int i = 0; i < cs.Length; i++)
			{
				blend.Positions[i] = (float)i / (cs.Length - 1);
			}
			blend.Colors = cs;
			Rectangle br = Rectangle.Inflate(r, 1, 1);
			using (LinearGradientBrush b = new LinearGradientBrush(br, cs[0], cs[cs.Length - 1], style == EGradientStyle.Vertical ? 90f : 0f))
			{
				b.InterpolationColors = blend;
				g.FillRectangle(b, r);
			}
		}

		static Color Lerp(Color a, Color b, float f)
		{
			return Color.FromArgb((int)(a.A + (b.A - a.A) * f), (int)(a.R + (b.R - a.R) * f), (int)(a.G + (b.G - a.G) * f), (int)(a.B + (b.B - a.B) * f));
		}

		/// <summary>
		/// Draws the part src of img into dst: corners as they are, edges stretched along, centre stretched.
		/// </summary>
		internal static void PaintBackdrop(Graphics g, Image img, Rectangle src, Rectangle dst, int left, int top, int right, int bottom)
		{
			int w = Math.Min(src.Width, dst.Width) / 2, h = Math.Min(src.Height, dst.Height) / 2;
			left = Math.Min(left, w);
			right = Math.Min(right, w);
			top = Math.Min(top, h);
			bottom = Math.Min(bottom, h);
			int[] sx = { src.X, src.X + left, src.Right - right, src.Right };
			int[] sy = { src.Y, src.Y + top, src.Bottom - bottom, src.Bottom };
			int[] dx = { dst.X, dst.X + left, dst.Right - right, dst.Right };
			int[] dy = { dst.Y, dst.Y + top, dst.Bottom - bottom, dst.Bottom };
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					if (dx[i + 1] > dx[i] && dy[j + 1] > dy[j] && sx[i + 1] > sx[i] && sy[j + 1] > sy[j])
					{
						DrawPart(g, img, Rectangle.FromLTRB(sx[i], sy[j], sx[i + 1], sy[j + 1]), Rectangle.FromLTRB(dx[i], dy[j], dx[i + 1], dy[j + 1]), null);
					}
				}
			}
		}

		/// <summary>
		/// Draws the part src of img into dst. The part is copied out and drawn whole: libgdiplus
		/// scales a source rectangle wrongly.
		/// </summary>
		internal static void DrawPart(Graphics g, Image img, Rectangle src, Rectangle dst, ImageAttributes attributes)
		{
			Bitmap bitmap = img as Bitmap ?? new Bitmap(img);
			using (Bitmap part = bitmap.Clone(src, bitmap.PixelFormat))
			{
				if (attributes == null)
				{
					g.DrawImage(part, dst);
				}
				else
				{
					g.DrawImage(part, dst, 0, 0, src.Width, src.Height, GraphicsUnit.Pixel, attributes);
				}
			}
		}
	}
}
