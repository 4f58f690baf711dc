using System;

namespace CommonGUI
{
	public delegate void ChangedEventHandler(object source, ChangedEventArgs e);

	/// <summary>
	/// A sub-item's text edited in place: the item, the column and the new text (already set).
	/// </summary>
	public class ChangedEventArgs : EventArgs
	{
		SNItem item;
		int column;
		string text;

		public ChangedEventArgs(SNItem item, int column, string text)
		{
			this.item = item;
			this.column = column;
			this.text = text;
		}

		public SNItem Item
		{
			get { return item; }
		}

		public int Column
		{
			get { return column; }
		}

		public string Text
		{
			get { return text; }
		}
	}
}
