/*
 * Draws a header and rows itself from the Columns and Items collections, which call back
 * UpdateLayout and ItemsChanged when they change. Scrolling is split: vScroll.Value is the index
 * of the first row shown, while hScroll.Value is a pixel offset; CellRect, RowAt and ColumnAt
 * convert between cells and client points using both. Mouse and key input goes through Select,
 * which keeps anchorIndex for Shift ranges and focusIndex for the arrow keys. In-place editing
 * puts a TextBox at fixed cell bounds, so EndEdit runs on mouse down, resize, scrolling and item
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CommonGUI
{
	/// <summary>
	/// An owner-drawn list of rows (Items) under a header of Columns. A header click sets the
	/// column's sort state and raises ColumnClickedEvent for the owner to sort; clicks (with Ctrl,
	/// Shift) and the arrow keys select rows; in a column whose ActivatedEmbeddedType is
	/// AETCurrentObject a click on the one selected row (or F2) edits its text in place.
	/// </summary>
	public class SNListView : Control
	{
		public delegate void ClickedEventHandler(object source, ClickEventArgs e);

		public event ClickedEventHandler ColumnClickedEvent;
		public event ClickedEventHandler SelectedIndexChanged;
		public event ChangedEventHandler ItemChangedEvent;

		/// <summary>
		/// Bits of a mouse message's wParam, read from mouseKeys.
		/// </summary>
		const int MK_SHIFT = 4, MK_CONTROL = 8;
		SNColumnCollection columns;
		SNItemCollection items;
		VScrollBar vScroll = new VScrollBar();
		SNHScrollBar hScroll = new SNHScrollBar();
		Timer editTimer = new Timer();
		TextBox editBox;
		SNItem editItem;
		/// <summary>
		/// Row and column indexes use -1 for none; resizeOffset is the column width minus the
		/// pointer x at the press.
		/// </summary>
		int editColumn, editRow = -1, focusIndex = -1, anchorIndex = -1, resizeColumn = -1, resizeOffset, mouseKeys;
		int itemHeight = 18, headerHeight = 20;
		bool headerVisible;

		public SNListView()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
			// The collections must exist before the property setters below run, because those
			// setters call UpdateLayout, which reads them.
			columns = new SNColumnCollection(this);
			items = new SNItemCollection(this);
			vScroll.Visible = hScroll.Visible = false;
			vScroll.ValueChanged += new EventHandler(scroll_ValueChanged);
			hScroll.ValueChanged += new EventHandler(scroll_ValueChanged);
			Controls.Add(vScroll);
			Controls.Add(hScroll);
			// A pending in-place edit waits one double-click time, so a double click can stop it
			// in OnDoubleClick before the box appears.
			editTimer.Interval = SystemInformation.DoubleClickTime;
			editTimer.Tick += new EventHandler(editTimer_Tick);
			HeaderVisible = Selectable = FullRowSelect = true;
			SelectionColor = SystemColors.Highlight;
			SelectedTextColor = SystemColors.HighlightText;
			SuperFlatHeaderColor = SystemColors.ControlDark;
			HeaderGradientBackgroundColor1 = SystemColors.Control;
		}

		public bool AllowColumnResize { get; set; }
		public bool AllowMultiselect { get; set; }
		public bool AlternatingColors { get; set; }
		public Color AlternateBackground { get; set; }
		public bool AutoHeight { get; set; }
		public int CellPaddingSize { get; set; }
		public EControlStyles ControlStyle { get; set; }
		public bool FullRowSelect { get; set; }
		public Color GridColor { get; set; }
		public EGridLines GridLines { get; set; }
		public EGridLineStyles GridLineStyle { get; set; }
		public EGridTypes GridTypes { get; set; }
		public EGradientStyle HeaderGradientBackground { get; set; }
		public Color HeaderGradientBackgroundColor1 { get; set; }
		public Color HeaderGradientBackgroundColor2 { get; set; }
		public Color HeaderGradientBackgroundColor3 { get; set; }
		public Color HeaderGradientBackgroundColor4 { get; set; }
		public bool HeaderWordWrap { get; set; }
		public bool HotColumnTracking { get; set; }
		public bool HotItemTracking { get; set; }
		public Color HotTrackingColor { get; set; }
		public bool HoverEvents { get; set; }
		public int HoverTime { get; set; }
		public ImageList ImageList { get; set; }
		public bool ItemWordWrap { get; set; }
		public bool Selectable { get; set; }
		public Color SelectedTextColor { get; set; }
		public Color SelectionColor { get; set; }
		public bool ShowBorder { get; set; }
		public bool ShowFocusRect { get; set; }
		public ESortTypes SortType { get; set; }
		public Color SuperFlatHeaderColor { get; set; }

		public bool BackgroundStretchToFit
		{
			get { return BackgroundImageLayout == ImageLayout.Stretch; }
			set { BackgroundImageLayout = value ? ImageLayout.Stretch : ImageLayout.Tile; }
		}

		public int HeaderHeight
		{
			get { return headerHeight; }
			set { headerHeight = value; UpdateLayout(); }
		}

		public bool HeaderVisible
		{
			get { return headerVisible; }
			set { headerVisible = value; UpdateLayout(); }
		}

		public int ItemHeight
		{
			get { return itemHeight; }
			// At least 1, since row counts and row hits divide by it.
			set { itemHeight = Math.Max(1, value); UpdateLayout(); }
		}

		public SNColumnCollection Columns
		{
			get { return columns; }
		}

		public SNItemCollection Items
		{
			get { return items; }
		}

		public List<SNItem> SelectedItems
		{
			get
			{
				List<SNItem> selected = new List<SNItem>();
				foreach (SNItem item in items)
				{
					if (item.Selected)
					{
						selected.Add(item);
					}
				}
				return selected;
			}
		}

		/// <summary>
		/// Where all rows lie: as wide as the columns together, scrolled by the scroll bars.
		/// </summary>
		public Rectangle RowsRect
		{
			// vScroll counts rows, hence the product: Value 5 with 18-pixel rows under a 20-pixel
			// header puts the top at 20 - 90 = -70.
			get { return new Rectangle(-hScroll.Value, Top0 - vScroll.Value * itemHeight, TotalWidth, items.Count * itemHeight); }
		}

		int Top0
		{
			get { return headerVisible ? headerHeight : 0; }
		}

		int TotalWidth
		{
			get
			{
				int w = 0;
				foreach (SNColumn column in columns)
				{
					w += column.Width;
				}
				return w;
			}
		}

		/// <summary>
		/// The part of the control that shows rows (below the header, beside the scroll bars).
		/// </summary>
		Rectangle View
		{
			get { return Rectangle.FromLTRB(0, Top0, Width - (vScroll.Visible ? vScroll.Width : 0), Height - (hScroll.Visible ? hScroll.Height : 0)); }
		}

		int VisibleRows
		{
			// Whole rows only, and at least 1: a 100-pixel view of 18-pixel rows gives 5.
			get { return Math.Max(1, View.Height / itemHeight); }
		}

		internal void ItemsChanged()
		{
			// The typed text is kept only while its row is still in Items.
			EndEdit(editItem != null && items.Contains(editItem));
			if (focusIndex >= items.Count)
			{
				// A focus past the last row drops the anchor too, so the next Shift selection
				// starts afresh.
				focusIndex = anchorIndex = -1;
			}
			UpdateLayout();
		}

		/// <summary>
		/// Shows the scroll bars that the columns and rows need, sized to the view, and repaints.
		/// </summary>
		internal void UpdateLayout()
		{
			int total = TotalWidth, rowsHeight = items.Count * itemHeight;
			bool needH = false, needV = false;
			// Each bar takes room from the other, so the needs are worked out twice. With Width
			// 200, Height 120, a 20-pixel header, 195 pixels of columns, 110 of rows and 17-pixel
			// bars, the first pass finds only the vertical bar needed. The second pass finds that
			// its 17 pixels leave 183 for the columns, so both bars show.
			for (int pass = 0; pass < 2; pass++)
			{
				needH = total > 0 && total > Width - (needV ? vScroll.Width : 0);
				needV = rowsHeight > 0 && rowsHeight > Height - Top0 - (needH ? hScroll.Height : 0);
			}
			int viewWidth = Math.Max(1, Width - (needV ? vScroll.Width : 0));
			int viewHeight = Math.Max(1, Height - Top0 - (needH ? hScroll.Height : 0));
			hScroll.SetBounds(0, Height - hScroll.Height, viewWidth, hScroll.Height);
			// With Maximum at total-1 and LargeChange at the view width, the highest value the
			// user can reach is total - viewWidth. That is also the clamp below, and it lines the
			// last column up with the view's right edge.
			hScroll.Maximum = Math.Max(0, total - 1);
			hScroll.LargeChange = viewWidth;
			hScroll.SmallChange = 16;
			hScroll.Value = needH ? Math.Max(0, Math.Min(hScroll.Value, total - viewWidth)) : 0;
			hScroll.Visible = needH;
			// Worked out from viewHeight rather than VisibleRows, because the bars' Visible is not
			// yet set to the new needs.
			int rows = Math.Max(1, viewHeight / itemHeight);
			vScroll.SetBounds(Width - vScroll.Width, Top0, vScroll.Width, viewHeight);
			vScroll.Maximum = Math.Max(0, items.Count - 1);
			vScroll.LargeChange = rows;
			// The same clamp in rows: the last page shows the final rows, and a shrunken list
			// pulls Value back.
			vScroll.Value = needV ? Math.Max(0, Math.Min(vScroll.Value, items.Count - rows)) : 0;
			vScroll.Visible = needV;
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			// The edit box sits at fixed bounds, so it is closed, keeping its text, before cells
			// move.
			EndEdit(true);
			UpdateLayout();
			base.OnResize(e);
		}

		void scroll_ValueChanged(object sender, EventArgs e)
		{
			EndEdit(true);
			Invalidate();
		}

		Rectangle CellRect(int row, int column)
		{
			// x sums the widths of the columns to the left, less the scroll: widths 100 and 80
			// with hScroll 30 put column 2 at 150.
			int x = -hScroll.Value;
			for (int i = 0; i < column; i++)
			{
				x += columns[i].Width;
			}
			// y is relative to the first row shown, so rows above it get a negative y.
			return new Rectangle(x, Top0 + (row - vScroll.Value) * itemHeight, columns[column].Width, itemHeight);
		}

		int RowAt(int y)
		{
			Rectangle view = View;
			int row = vScroll.Value + (y - view.Top) / itemHeight;
			return y >= view.Top && y < view.Bottom && row < items.Count ? row : -1;
		}

		int ColumnAt(int x)
		{
			int right = -hScroll.Value;
			for (int i = 0; i < columns.Count; i++)
			{
				right += columns[i].Width;
				// The first column whose right edge lies past x; -1 right of the last column.
				if (x < right)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The column whose right edge in the header is at x, or -1.
		/// </summary>
		int EdgeAt(int x)
		{
			int right = -hScroll.Value;
			for (int i = 0; i < columns.Count; i++)
			{
				right += columns[i].Width;
				if (Math.Abs(x - right) <= 3)
				{
					return i;
				}
			}
			return -1;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle view = View;
			int total = TotalWidth;
			// Rows are clipped to the view so they don't run under the header or the scroll bars;
			// the header is painted afterwards.
			g.SetClip(view);
			// One row beyond VisibleRows covers a row shown only in part at the bottom.
			for (int i = vScroll.Value; i < items.Count && i - vScroll.Value < VisibleRows + 1; i++)
			{
				SNItem item = items[i];
				Rectangle row = new Rectangle(-hScroll.Value, view.Top + (i - vScroll.Value) * itemHeight, total, itemHeight);
				Color back = item.Selected ? SelectionColor : AlternatingColors && i % 2 == 1 ? AlternateBackground : Color.Empty;
				if (!back.IsEmpty && columns.Count > 0)
				{
					using (SolidBrush brush = new SolidBrush(back))
					{
						// Without FullRowSelect a selected row is highlighted in its first cell
						// only, matching the text colour below.
						g.FillRectangle(brush, FullRowSelect || !item.Selected ? row : CellRect(i, 0));
					}
				}
				for (int c = 0; c < columns.Count; c++)
				{
					if (c < item.SubItems.Count)
					{
						Rectangle cell = Rectangle.Inflate(CellRect(i, c), -CellPaddingSize - 2, -CellPaddingSize);
						DrawText(g, item.SubItems[c].Text, cell, item.Selected && (FullRowSelect || c == 0) ? SelectedTextColor : ForeColor, ItemWordWrap);
					}
				}
				if (ShowFocusRect && Focused && i == focusIndex)
				{
					ControlPaint.DrawFocusRectangle(g, row);
				}
			}
			g.ResetClip();
			if (headerVisible)
			{
				Rectangle header = new Rectangle(0, 0, Width, headerHeight);
				if (HeaderGradientBackground == EGradientStyle.None)
				{
					using (SolidBrush brush = new SolidBrush(HeaderGradientBackgroundColor1))
					{
						g.FillRectangle(brush, header);
					}
				}
				SNTabPanel.PaintGradient(g, header, HeaderGradientBackground, HeaderGradientBackgroundColor1, HeaderGradientBackgroundColor2, HeaderGradientBackgroundColor3, HeaderGradientBackgroundColor4);
				using (Pen pen = new Pen(SuperFlatHeaderColor))
				{
					for (int c = 0; c < columns.Count; c++)
					{
						Rectangle cell = CellRect(vScroll.Value, c);
						cell.Y = 0;
						cell.Height = headerHeight;
						SNColumn column = columns[c];
						if (ImageList != null && column.ImageIndex >= 0 && column.ImageIndex < ImageList.Images.Count)
						{
							Size size = ImageList.ImageSize;
							// The sort image is right-aligned and centred vertically, and the text
							// cell shrinks so the text stops short of it.
							ImageList.Draw(g, cell.Right - size.Width - 3, (headerHeight - size.Height) / 2, column.ImageIndex);
							cell.Width -= size.Width + 3;
						}
						DrawText(g, column.Text, Rectangle.Inflate(cell, -3, 0), ForeColor, HeaderWordWrap);
						g.DrawLine(pen, cell.X + column.Width - 1, 2, cell.X + column.Width - 1, headerHeight - 3);
					}
				}
			}
			if (ShowBorder)
			{
				ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			}
			base.OnPaint(e);
		}

		void DrawText(Graphics g, string text, Rectangle r, Color color, bool wrap)
		{
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | (wrap ? TextFormatFlags.WordBreak : TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			TextRenderer.DrawText(g, text, Font, r, color, flags);
		}

		protected override void WndProc(ref Message m)
		{
			// Mouse button messages carry the Shift and Ctrl state of the moment of the click.
			if (m.Msg >= 0x201 && m.Msg <= 0x209)
			{
				// OnMouseDown reads these bits. Message ids 0x201 to 0x209 are the left, right and
				// middle button down, up and double-click messages.
				mouseKeys = (int)m.WParam.ToInt64();
			}
			base.WndProc(ref m);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Any open edit is closed first, and focus is taken so the arrow keys and F2 reach
			// OnKeyDown.
			EndEdit(true);
			Focus();
			int column = ColumnAt(e.X);
			if (headerVisible && e.Y < headerHeight)
			{
				// Near a column edge the press starts a resize instead of a header click.
				resizeColumn = AllowColumnResize ? EdgeAt(e.X) : -1;
				if (resizeColumn >= 0)
				{
					// Example: column 0 is 100 wide and pressed at x=98, so resizeOffset is 2;
					// moving to x=150 makes it 152 wide.
					resizeOffset = columns[resizeColumn].Width - e.X;
				}
				else if (column >= 0 && e.Button == MouseButtons.Left)
				{
					ColumnClick(column);
				}
			}
			else if (Selectable && (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right))
			{
				int row = RowAt(e.Y);
				bool ctrl = (mouseKeys & MK_CONTROL) != 0, shift = (mouseKeys & MK_SHIFT) != 0;
				if (row < 0)
				{
					// An empty area below the rows clears the selection unless Ctrl is held.
					if (!ctrl && View.Contains(e.Location))
					{
						Select(-1, false, false);
					}
				}
				else if (e.Button == MouseButtons.Left || !items[row].Selected)
				{
					// Worked out before Select, which would change the selection. Editing begins
					// only on a plain single left click on the row that was already the only one
					// selected.
					bool sole = items[row].Selected && SelectedItems.Count == 1 && !ctrl && !shift;
					Select(row, shift, ctrl);
					if (sole && e.Button == MouseButtons.Left && e.Clicks == 1 && column >= 0 && columns[column].ActivatedEmbeddedType == EActivatedEmbeddedTypes.AETCurrentObject)
					{
						editRow = row;
						editColumn = column;
						editTimer.Start();
					}
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (resizeColumn >= 0 && e.Button == MouseButtons.Left)
			{
				columns[resizeColumn].Width = Math.Max(8, e.X + resizeOffset);
			}
			else
			{
				Cursor = AllowColumnResize && headerVisible && e.Y < headerHeight && EdgeAt(e.X) >= 0 ? Cursors.VSplit : Cursors.Default;
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			resizeColumn = -1;
			base.OnMouseUp(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			// A double click stops the edit that its first click started.
			editTimer.Stop();
			base.OnDoubleClick(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (vScroll.Visible)
			{
				// A standard notch of 120 scrolls 3 rows, and the value is kept between 0 and the
				// last full page.
				vScroll.Value = Math.Max(0, Math.Min(vScroll.Value - e.Delta / 40, items.Count - VisibleRows));
			}
			base.OnMouseWheel(e);
		}

		/// <summary>
		/// A click on a header: the column clicked again turns its sort round, another column sorts
		/// ascending; only it shows the direction (ImageIndex 0 ascending, 1 descending).
		/// </summary>
		void ColumnClick(int column)
		{
			SNColumn clicked = columns[column];
			// Clicking the column again while it shows ascending turns it to descending; any other
			// case, including a third click, sorts ascending.
			bool again = clicked.ImageIndex >= 0 && clicked.LastSortState == ESortDirections.Ascending;
			clicked.LastSortState = again ? ESortDirections.Descending : ESortDirections.Ascending;
			foreach (SNColumn c in columns)
			{
				c.ImageIndex = c == clicked ? (again ? 1 : 0) : -1;
			}
			if (ColumnClickedEvent != null)
			{
				ColumnClickedEvent(this, new ClickEventArgs(-1, column));
			}
		}

		/// <summary>
		/// Selects row (none when -1): alone, or with Ctrl toggled into the selection, or with Shift
		/// the rows from the anchor to it; raises SelectedIndexChanged when the selection changed.
		/// </summary>
		void Select(int row, bool shift, bool ctrl)
		{
			if (!AllowMultiselect)
			{
				// Without AllowMultiselect every click and key selects one row alone.
				shift = ctrl = false;
			}
			bool changed = false;
			for (int i = 0; i < items.Count; i++)
			{
				bool selected;
				if (shift && anchorIndex >= 0 && row >= 0)
				{
					// Shift with Ctrl adds the range to what was already selected.
					selected = (i >= Math.Min(anchorIndex, row) && i <= Math.Max(anchorIndex, row)) || (ctrl && items[i].Selected);
				}
				else if (ctrl)
				{
					selected = i == row ? !items[i].Selected : items[i].Selected;
				}
				else
				{
					selected = i == row;
				}
				if (items[i].Selected != selected)
				{
					items[i].Selected = selected;
					changed = true;
				}
			}
			// Shift keeps the anchor, so successive Shift selections all stretch from the same
			// row; a cleared selection sets it to -1.
			if (!shift || anchorIndex < 0)
			{
				anchorIndex = row;
			}
			focusIndex = row;
			Invalidate();
			if (changed && SelectedIndexChanged != null)
			{
				SelectedIndexChanged(this, new ClickEventArgs(row, -1));
			}
		}

		void EnsureVisible(int row)
		{
			if (row < vScroll.Value)
			{
				vScroll.Value = row;
			}
			else if (row >= vScroll.Value + VisibleRows)
			{
				// Example: with 5 rows shown from 0, row 7 scrolls to 3 so it becomes the last row
				// shown.
				vScroll.Value = Math.Min(vScroll.Maximum, row - VisibleRows + 1);
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// These keys count as input, so they reach OnKeyDown instead of being taken for dialog
			// navigation.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// -2 marks a key that moves nothing; with no focused row, Down gives row 0.
			int row = -2;
			switch (e.KeyCode)
			{
				case Keys.Up:
					row = focusIndex - 1;
					break;
				case Keys.Down:
					row = focusIndex + 1;
					break;
				case Keys.PageUp:
					row = focusIndex - VisibleRows;
					break;
				case Keys.PageDown:
					row = focusIndex + VisibleRows;
					break;
				case Keys.Home:
					row = 0;
					break;
				case Keys.End:
					row = items.Count - 1;
					break;
				case Keys.F2:
					// F2 edits the focused row in the first editable column.
					for (int c = 0; c < columns.Count && focusIndex >= 0; c++)
					{
						if (columns[c].ActivatedEmbeddedType == EActivatedEmbeddedTypes.AETCurrentObject)
						{
							BeginEdit(focusIndex, c);
							break;
						}
					}
					break;
			}
			if (row != -2 && items.Count > 0 && Selectable)
			{
				// The row is clamped into the list, so PageDown near the end lands on the last
				// row. Shift extends from the anchor, and Ctrl never applies.
				row = Math.Max(0, Math.Min(items.Count - 1, row));
				Select(row, e.Shift, false);
				EnsureVisible(row);
			}
			base.OnKeyDown(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		void editTimer_Tick(object sender, EventArgs e)
		{
			editTimer.Stop();
			// Items may have changed while waiting, so the row must still exist and be selected.
			if (editRow < items.Count && items[editRow].Selected)
			{
				BeginEdit(editRow, editColumn);
			}
		}

		/// <summary>
		/// Puts a text box over the cell; Enter or leaving it keeps the text, Escape drops it.
		/// </summary>
		void BeginEdit(int row, int column)
		{
			EndEdit(true);
			// The row is scrolled into view before CellRect runs, so the box lands on the cell as
			// shown.
			EnsureVisible(row);
			editItem = items[row];
			editColumn = column;
			editBox = new TextBox();
			editBox.Font = Font;
			editBox.Text = editItem.SubItems[column].Text;
			Rectangle cell = CellRect(row, column);
			editBox.SetBounds(cell.X, cell.Y, cell.Width, cell.Height);
			editBox.KeyDown += new KeyEventHandler(editBox_KeyDown);
			editBox.LostFocus += new EventHandler(editBox_LostFocus);
			Controls.Add(editBox);
			editBox.Focus();
			editBox.SelectAll();
		}

		void editBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				// Handled keeps Enter and Escape from reaching the box. Escape closes it without
				// keeping the text, and focus goes back to the list.
				e.Handled = true;
				EndEdit(e.KeyCode == Keys.Enter);
				Focus();
			}
		}

		void editBox_LostFocus(object sender, EventArgs e)
		{
			EndEdit(true);
		}

		/// <summary>
		/// Closes the edit box; with keep, a changed text goes into the cell and raises ItemChangedEvent.
		/// </summary>
		void EndEdit(bool keep)
		{
			// Stopping the timer also cancels an edit that is still pending.
			editTimer.Stop();
			if (editBox == null)
			{
				return;
			}
			// Removing or disposing the focused box can raise its LostFocus, which calls EndEdit
			// again; the fields are cleared first so that call returns at once.
			TextBox box = editBox;
			SNItem item = editItem;
			editBox = null;
			editItem = null;
			string text = box.Text;
			Controls.Remove(box);
			box.Dispose();
			SNSubItem subItem = item.SubItems[editColumn];
			if (keep && text != subItem.Text)
			{
				subItem.Text = text;
				if (ItemChangedEvent != null)
				{
					ItemChangedEvent(this, new ChangedEventArgs(item, editColumn, text));
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				editTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
