using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace CommonGUI
{
	/// <summary>
	/// Gives the buttons it is set on their backdrop: ImageStrip holds the four states side by side,
	/// of equal width - normal, hot, pressed (or checked), disabled.
	/// </summary>
	public class SNButtonExtender : Component, ISupportInitialize
	{
		internal const int States = 4;
		Image imageStrip;
		bool initializing;
		List<SNButton> buttons = new List<SNButton>();

		public Image ImageStrip
		{
			get { return imageStrip; }
			set
			{
				imageStrip = value;
				Repaint();
			}
		}

		public void SetDefaultBackdrop(SNButton button, bool value)
		{
			buttons.Remove(button);
			if (value)
			{
				buttons.Add(button);
			}
			button.Extender = value ? this : null;
		}

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			Repaint();
		}

		void Repaint()
		{
			if (!initializing)
			{
				foreach (SNButton button in buttons)
				{
					button.Invalidate();
				}
			}
		}
	}
}
