using System;

namespace CommonGUI
{
	/// <summary>
	/// Which row (Item, -1 for none) and column (-1 for none) of an SNListView a click concerns.
	/// </summary>
	public class ClickEventArgs : EventArgs
	{
		int item, column;

		public ClickEventArgs(int item, int column)
		{
			this.item = item;
			this.column = column;
		}

		public int Item
		{
			get { return item; }
		}

		public int Column
		{
			get { return column; }
		}
	}
}
