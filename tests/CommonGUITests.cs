/*
 * Drives the list and folder-tree controls by feeding raw left-button mouse messages straight to
 * WndProc, or by calling the key handler, then checks the selection, sort arrows and in-place
 * edits that result. The nested List and Tree subclasses exist to reach those protected handlers
 * and to turn a row, a column or a node into client coordinates. Each test builds its control
 * inside a new Form kept in the form field, and the teardown disposes that form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonGUI;
using NUnit.Framework;

namespace D2P.Tests
{
	/// <summary>
	/// The selection, sort and edit rules of the list and tree controls, driven through their own
	/// message handling: mouse button messages carry the Ctrl (8) and Shift (4) flags as Windows' do.
	/// </summary>
	public class CommonGUITests
	{
		/// <summary>
		/// Down, Up and Move are the Windows message numbers for left button down, left button up
		/// and mouse move.
		/// </summary>
		const int Ctrl = 8, Shift = 4, Down = 0x201, Up = 0x202, Move = 0x200;

		class List : SNListView
		{
			public void Mouse(int msg, int x, int y, int keys)
			{
				// The left-button flag 1 is always added to the key flags. The point goes in
				// lParam with y in the high word and x in the low word, as Windows packs it.
				Message m = Message.Create(Handle, msg, (IntPtr)(keys | 1), (IntPtr)((y << 16) | x));
				WndProc(ref m);
			}

			public void Press(int row, int column, int keys)
			{
				// Assumes a 20-pixel header, 18-pixel rows and 100-pixel columns, and aims at the
				// middle of the cell: row 2, column 0 gives x 50 and y 20 + 36 + 9 = 65.
				Mouse(Down, column * 100 + 50, 20 + row * 18 + 9, keys);
				Mouse(Up, column * 100 + 50, 20 + row * 18 + 9, keys);
			}

			public void Key(Keys key)
			{
				OnKeyDown(new KeyEventArgs(key));
			}
		}

		class Tree : SNFolderView
		{
			public void Mouse(int msg, TreeNode node, int keys, int dx = 0)
			{
				// Aims 3 pixels inside the node's left edge, at its vertical middle. dx shifts the
				// point sideways so that a move after a press can travel.
				Point p = new Point(node.Bounds.X + 3 + dx, node.Bounds.Y + node.Bounds.Height / 2);
				Message m = Message.Create(Handle, msg, (IntPtr)(keys | 1), (IntPtr)((p.Y << 16) | p.X));
				WndProc(ref m);
			}

			public void Press(TreeNode node, int keys)
			{
				Mouse(Down, node, keys);
				Mouse(Up, node, keys);
			}
		}

		Form form;

		[TearDown]
		public void CloseForm()
		{
			form.Dispose();
		}

		List MakeList(int rows)
		{
			List list = new List();
			list.Size = new Size(300, 400);
			list.AllowMultiselect = true;
			list.Columns.AddRange(new SNColumn[] {
				new SNColumn { Name = "Title", Text = "Title" },
				new SNColumn { Name = "FileName", Text = "File" },
				new SNColumn { Name = "Size", Text = "Size" } });
			for (int i = 0; i < rows; i++)
			{
				SNItem item = new SNItem();
				item.SubItems[0].Text = "Track " + i;
				item.SubItems[1].Text = "file" + i + ".mp3";
				item.SubItems[1].Tag = "/music/file" + i + ".mp3";
				item.Tag = i;
				list.Items.Add(item);
			}
			form = new Form();
			form.Controls.Add(list);
			form.Show();
			return list;
		}

		static string Selection(List list)
		{
			// Item Tags hold the row numbers set in MakeList, so a selection reads like "5,6,7".
			return string.Join(",", list.SelectedItems.ConvertAll(item => item.Tag.ToString()));
		}

		[Test]
		public void ListSelectsByClicksAndKeys()
		{
			List list = MakeList(10);
			int changes = 0;
			list.SelectedIndexChanged += delegate { changes++; };
			list.Press(2, 0, 0);
			Assert.AreEqual("2", Selection(list));
			list.Press(5, 1, Ctrl);
			Assert.AreEqual("2,5", Selection(list));
			// The Shift range starts at row 5, the row last clicked, not at row 2, and it replaces
			// the earlier selection.
			list.Press(7, 2, Shift);
			Assert.AreEqual("5,6,7", Selection(list), "Shift selects from the last clicked row");
			list.Press(6, 0, Ctrl);
			Assert.AreEqual("5,7", Selection(list));
			Assert.AreEqual(4, changes);
			list.Key(Keys.Down);
			Assert.AreEqual("7", Selection(list));
			list.Key(Keys.Up | Keys.Shift);
			list.Key(Keys.Up | Keys.Shift);
			Assert.AreEqual("5,6,7", Selection(list));
			list.Key(Keys.End);
			Assert.AreEqual("9", Selection(list));
			// The four key presses have added one change each, so this second click on row 9,
			// which is already selected, must add none.
			list.Press(9, 0, 0);
			Assert.AreEqual(8, changes, "no change, no event");
			// Row 15 lies at y 299, below the tenth row, which ends at y 200.
			list.Press(15, 0, 0);
			Assert.AreEqual("", Selection(list), "a click below the rows selects nothing");
			list.Items[3].Selected = true;
			Assert.AreSame(list.Items[3], list.SelectedItems[0]);

			// With multiselect off, the Shift click still leaves only row 4 selected.
			list.AllowMultiselect = false;
			list.Press(1, 0, Ctrl);
			list.Press(4, 0, Shift);
			Assert.AreEqual("4", Selection(list));
		}

		[Test]
		public void ColumnClickLeavesSortStateForTheOwner()
		{
			List list = MakeList(3);
			List<int> clicked = new List<int>();
			list.ColumnClickedEvent += delegate(object source, ClickEventArgs e) { clicked.Add(e.Column); };
			list.Columns[0].ImageIndex = 0;
			// y 10 falls in the 20-pixel header and x 150 falls in the second column, so this
			// clicks the FileName column.
			list.Mouse(Down, 150, 10, 0);
			Assert.AreEqual(new[] { 1 }, clicked);
			Assert.AreEqual(ESortDirections.Ascending, list.Columns["FileName"].LastSortState);
			// Only the sorted column keeps an image: 0 for ascending, 1 for descending and -1 for
			// none. The image set on column 0 beforehand is cleared.
			Assert.AreEqual(new[] { -1, 0, -1 }, Array.ConvertAll(new[] { 0, 1, 2 }, i => list.Columns[i].ImageIndex));
			list.Mouse(Down, 150, 10, 0);
			Assert.AreEqual(ESortDirections.Descending, list.Columns[1].LastSortState);
			Assert.AreEqual(1, list.Columns[1].ImageIndex);
			list.Mouse(Down, 250, 10, 0);
			Assert.AreEqual(new[] { 1, 1, 2 }, clicked);
			Assert.AreEqual(ESortDirections.Ascending, list.Columns[2].LastSortState);
			Assert.AreEqual(new[] { -1, -1, 0 }, Array.ConvertAll(new[] { 0, 1, 2 }, i => list.Columns[i].ImageIndex));
			Assert.AreEqual(3, list.Items.Count, "the list leaves sorting to its owner");
		}

		[Test]
		public void RowIsRenamedInPlace()
		{
			List list = MakeList(3);
			list.Columns["FileName"].ActivatedEmbeddedType = EActivatedEmbeddedTypes.AETCurrentObject;
			List<ChangedEventArgs> changes = new List<ChangedEventArgs>();
			list.ItemChangedEvent += delegate(object source, ChangedEventArgs e) { changes.Add(e); };

			// A second click on the selected row's file name opens an edit box once no double-click came.
			list.Press(1, 1, 0);
			list.Press(1, 1, 0);
			TextBox box = null;
			// Pumps messages for up to three seconds, because the edit box appears only after the
			// double-click interval has passed. The loop stops at the first TextBox child.
			for (DateTime end = DateTime.Now.AddSeconds(3); box == null && DateTime.Now < end; Application.DoEvents())
			{
				foreach (Control c in list.Controls)
				{
					box = box ?? c as TextBox;
				}
			}
			Assert.IsNotNull(box);
			Assert.AreEqual("file1.mp3", box.Text);
			box.Text = "new name.mp3";
			// Clicking another row ends the edit and commits it. That raises one ItemChangedEvent
			// carrying the row, the column and the new text.
			list.Press(2, 0, 0);
			Assert.AreEqual(1, changes.Count);
			Assert.AreSame(list.Items[1], changes[0].Item);
			Assert.AreEqual(1, changes[0].Column);
			Assert.AreEqual("new name.mp3", changes[0].Text);
			Assert.AreEqual("new name.mp3", list.Items[1].SubItems[1].Text);
			Assert.AreEqual("/music/file1.mp3", list.Items[1].SubItems[1].Tag, "the old path stays for the owner");

			// F2 edits the focused row; Escape drops the edit, an unchanged text raises nothing.
			list.Key(Keys.F2);
			box = (TextBox)list.Controls[list.Controls.Count - 1];
			box.Text = "dropped.mp3";
			// OnKeyDown is protected, so reflection delivers Escape to the box.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Escape) });
			list.Key(Keys.F2);
			// The press on row 0 closes the second F2 edit of row 2, whose text is unchanged.
			list.Press(0, 0, 0);
			Assert.AreEqual("file2.mp3", list.Items[2].SubItems[1].Text);
			Assert.AreEqual(1, changes.Count);
		}

		[Test]
		public void FolderTreeShowsAndSelectsPaths()
		{
			string root = Path.Combine(Path.GetTempPath(), "snfolderview-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "A"));
			Directory.CreateDirectory(Path.Combine(root, "B"));
			Directory.CreateDirectory(Path.Combine(root, "skip"));
			File.WriteAllText(Path.Combine(root, "A", "a1.mp3"), "");
			File.WriteAllText(Path.Combine(root, "A", "notes.txt"), "");
			File.WriteAllText(Path.Combine(root, "x.m3u"), "");
			try
			{
				Tree tree = new Tree();
				tree.Size = new Size(300, 400);
				tree.Sorted = true;
				tree.AllowedFileExtensions = new string[] { ".mp3", ".m3u" };
				// The skip folder is left out, so the root shows just A, B and x.m3u.
				tree.IgnoreFolder = Path.Combine(root, "skip");
				tree.ShowFiles = true;
				tree.RootFolder = root;
				form = new Form();
				form.Controls.Add(tree);
				form.Show();
				TreeNodeCollection top = tree.Nodes[0].Nodes;
				Assert.AreEqual("A,B,x.m3u", string.Join(",", Array.ConvertAll(new[] { 0, 1, 2 }, i => top[i].Text)));
				Assert.AreEqual(3, top.Count);
				Assert.AreEqual(0, top[1].Nodes.Count, "an empty folder cannot be opened");

				string song = Path.Combine(root, "A", "a1.mp3");
				// Selecting a file path expands the folders down to it. That loads A's children
				// with the extension filter applied.
				tree.SelectedFolder = song;
				Assert.AreEqual(1, top[0].Nodes.Count, "notes.txt is left out");
				Assert.AreEqual(song, tree.SelectedFolder);
				Assert.AreEqual(song, tree.GetFilePath(tree.SelectedNode));

				tree.Press(top[1], 0);
				tree.Press(top[2], Ctrl);
				Assert.AreEqual(new[] { "B", "x.m3u" }, Paths(tree, root));
				// The Shift range runs from x.m3u, clicked last, up to A. It takes every visible
				// node in between, including a1.mp3, which is now shown under A.
				tree.Press(top[0], Shift);
				Assert.AreEqual(new[] { "A", Path.Combine("A", "a1.mp3"), "B", "x.m3u" }, Paths(tree, root));
				tree.Press(top[1], Ctrl);
				Assert.AreEqual(new[] { "A", Path.Combine("A", "a1.mp3"), "x.m3u" }, Paths(tree, root));

				// Pressing on a selected node and moving drags the whole selection.
				int drags = 0;
				tree.ItemDrag += delegate { drags++; };
				// The press lands on the already selected x.m3u, so the 20-pixel move drags all
				// three selected nodes instead of reselecting.
				tree.Mouse(Down, top[2], 0);
				tree.Mouse(Move, top[2], 0, 20);
				tree.Mouse(Up, top[2], 0, 20);
				Assert.AreEqual(1, drags);
				Assert.AreEqual(3, tree.SelNodes.Count);
				tree.Press(top[2], 0);
				Assert.AreEqual(new[] { "x.m3u" }, Paths(tree, root), "a plain click keeps only that node");

				// An empty path clears the selection. Turning ShowFiles off reloads the root with
				// only its two folders.
				tree.SelectedFolder = "";
				Assert.AreEqual(0, tree.SelNodes.Count);
				tree.ShowFiles = false;
				Assert.AreEqual(2, tree.Nodes[0].Nodes.Count);
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		static string[] Paths(SNFolderView tree, string root)
		{
			List<string> paths = new List<string>();
			foreach (SNTreeNodeWrapper w in tree.SelNodes.Values)
			{
				// Strips the root and its separator, so a path reads as Path.Combine("A",
				// "a1.mp3").
				paths.Add(tree.GetFilePath(w.Node).Substring(root.Length + 1));
			}
			return paths.ToArray();
		}
	}
}
