using System;

namespace CommonGUI
{
	/// <summary>
	/// A cell of an SNItem.
	/// </summary>
	public class SNSubItem
	{
		string text = "";
		internal SNItem item;

		public object Tag { get; set; }

		public string Text
		{
			get { return text; }
			set
			{
				text = value ?? "";
				if (item != null)
				{
					item.Repaint();
				}
			}
		}
	}
}
