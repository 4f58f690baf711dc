/*
 * Holds an SNListView's rows. Each inserted or replaced item is pointed at the list so its
 * Selected changes repaint it, and every change calls ItemsChanged to close an edit and relayout.
 */
using System;
using System.Collections.ObjectModel;

namespace CommonGUI
{
	public class SNItemCollection : Collection<SNItem>
	{
		SNListView list;

		internal SNItemCollection(SNListView list)
		{
			this.list = list;
		}

		protected override void InsertItem(int index, SNItem item)
		{
			item.list = list;
			base.InsertItem(index, item);
			list.ItemsChanged();
		}

		protected override void SetItem(int index, SNItem item)
		{
			item.list = list;
			base.SetItem(index, item);
			list.ItemsChanged();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			list.ItemsChanged();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			list.ItemsChanged();
		}
	}
}
