using System;
using System.Collections.ObjectModel;

namespace CommonGUI
{
	public class SNSubItemCollection : Collection<SNSubItem>
	{
		SNItem item;

		internal SNSubItemCollection(SNItem item)
		{
			this.item = item;
		}

		/// <summary>
		/// The cell of column index; cells up to it are made when missing.
		/// </summary>
		public new SNSubItem this[int index]
		{
			get
			{
				while (Count <= index)
				{
					Add(new SNSubItem());
				}
				return base[index];
			}
		}

		protected override void InsertItem(int index, SNSubItem subItem)
		{
			subItem.item = item;
			base.InsertItem(index, subItem);
		}
	}
}
