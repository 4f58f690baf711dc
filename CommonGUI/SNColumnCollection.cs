/*
 * Holds an SNListView's columns. Every insert or replace points the column at the list, so later
 * Text, Width or ImageIndex changes relayout it, and each change to the collection itself calls
 * UpdateLayout.
 */
using System;
using System.Collections.ObjectModel;

namespace CommonGUI
{
	public class SNColumnCollection : Collection<SNColumn>
	{
		SNListView list;

		internal SNColumnCollection(SNListView list)
		{
			this.list = list;
		}

		/// <summary>
		/// The column of that Name, or null.
		/// </summary>
		public SNColumn this[string name]
		{
			get
			{
				// With duplicate names the first in order wins, and the match is case-sensitive.
				foreach (SNColumn column in this)
				{
					if (column.Name == name)
					{
						return column;
					}
				}
				return null;
			}
		}

		public void AddRange(SNColumn[] columns)
		{
			foreach (SNColumn column in columns)
			{
				Add(column);
			}
		}

		protected override void InsertItem(int index, SNColumn column)
		{
			column.list = list;
			base.InsertItem(index, column);
			list.UpdateLayout();
		}

		protected override void SetItem(int index, SNColumn column)
		{
			column.list = list;
			base.SetItem(index, column);
			list.UpdateLayout();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			list.UpdateLayout();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			list.UpdateLayout();
		}
	}
}
