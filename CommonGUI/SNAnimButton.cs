/*
 * Plays a button image as a strip of frames. A WinForms Timer ticks at FrameRate, and timer_Tick
 * moves CurrentFrame one step in the current direction, turning round or wrapping at the ends.
 * ImageFrame then hands SNButton.OnPaint the slice of Image for that frame. The backwards field
 * holds the running direction and is reset from Reverse whenever Reverse is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonGUI
{
	/// <summary>
	/// A button whose Image is a strip of FrameCount frames side by side; while Playing it steps
	/// through them FrameRate times a second (backwards when Reverse, to and fro when PingPong,
	/// starting over when Looping). Checked shows the pressed backdrop.
	/// </summary>
	public class SNAnimButton : SNButton
	{
		Timer timer = new Timer();
		int frameCount = 1, currentFrame;
		float frameRate = 10;
		bool isChecked, looping, pingPong, reverse, backwards;

		public SNAnimButton()
		{
			timer.Interval = 100;
			timer.Tick += new EventHandler(timer_Tick);
		}

		public bool Checked
		{
			get { return isChecked; }
			set { isChecked = value; Invalidate(); }
		}

		public int CurrentFrame
		{
			get { return currentFrame; }
			set { currentFrame = value; Invalidate(); }
		}

		public int FrameCount
		{
			get { return frameCount; }
			set { frameCount = Math.Max(1, value); Invalidate(); }
		}

		public float FrameRate
		{
			get { return frameRate; }
			set
			{
				frameRate = value;
				// 1000 ms divided by the rate, at least 1: 10 frames a second gives 100 ms, and 30
				// gives 33.
				timer.Interval = Math.Max(1, (int)(1000 / value));
			}
		}

		public bool Looping
		{
			get { return looping; }
			set { looping = value; }
		}

		public bool PingPong
		{
			get { return pingPong; }
			set { pingPong = value; }
		}

		public bool Reverse
		{
			get { return reverse; }
			set { reverse = backwards = value; }
		}

		public bool Playing
		{
			get { return timer.Enabled; }
			set { timer.Enabled = value; }
		}

		protected override int State
		{
			get { return Enabled && isChecked ? 2 : base.State; }
		}

		protected override Rectangle ImageFrame(Image image)
		{
			int w = image.Width / frameCount;
			// The frame index is clamped to 0..FrameCount-1. A 200-pixel strip of 4 frames gives
			// slices 50 wide, and frame 2 starts at x=100.
			return new Rectangle(w * Math.Max(0, Math.Min(currentFrame, frameCount - 1)), 0, w, image.Height);
		}

		void timer_Tick(object sender, EventArgs e)
		{
			// A hidden button or a single frame keeps the timer running but holds its frame.
			if (!Visible || frameCount < 2)
			{
				return;
			}
			int next = currentFrame + (backwards ? -1 : 1);
			if (next < 0 || next >= frameCount)
			{
				// While looping, PingPong turns round at each end; otherwise it turns only at the
				// end away from the start. With 4 frames going forward, it turns back at frame 3
				// and stops on reaching 0.
				if (pingPong && (looping || backwards == reverse))
				{
					backwards = !backwards;
					next = currentFrame + (backwards ? -1 : 1);
				}
				else if (looping)
				{
					next = backwards ? frameCount - 1 : 0;
				}
				else
				{
					Playing = false;
					return;
				}
			}
			CurrentFrame = next;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
