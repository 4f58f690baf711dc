using System;

namespace CommonGUI
{
	/// <summary>
	/// A column of an SNListView. ImageIndex (into the list's ImageList, -1 for none) is drawn at
	/// the right of the header: the list sets 0 for an ascending, 1 for a descending sort.
	/// </summary>
	public class SNColumn
	{
		string text = "";
		int width = 100, imageIndex = -1;
		internal SNListView list;

		public string Name { get; set; }

		public ESortDirections LastSortState { get; set; }

		public EActivatedEmbeddedTypes ActivatedEmbeddedType { get; set; }

		public string Text
		{
			get { return text; }
			set
			{
				text = value;
				Changed();
			}
		}

		public int Width
		{
			get { return width; }
			set
			{
				width = value;
				Changed();
			}
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set
			{
				imageIndex = value;
				Changed();
			}
		}

		void Changed()
		{
			if (list != null)
			{
				list.UpdateLayout();
			}
		}
	}
}
