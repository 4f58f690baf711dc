using System;

namespace CommonGUI
{
	/// <summary>
	/// A row of an SNListView: SubItems[i] is its cell in column i (made on first use).
	/// </summary>
	public class SNItem
	{
		bool selected;
		SNSubItemCollection subItems;
		internal SNListView list;

		public SNItem()
		{
			subItems = new SNSubItemCollection(this);
		}

		public object Tag { get; set; }

		public SNSubItemCollection SubItems
		{
			get { return subItems; }
		}

		public bool Selected
		{
			get { return selected; }
			set
			{
				selected = value;
				Repaint();
			}
		}

		internal void Repaint()
		{
			if (list != null)
			{
				list.Invalidate();
			}
		}
	}
}
