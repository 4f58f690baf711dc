using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CommonGUI
{
	/// <summary>
	/// The folders under RootFolder (all drives when it is empty), and with ShowFiles their files of
	/// the AllowedFileExtensions, IgnoreFolder left out; a folder's nodes are made when it expands.
	/// Several nodes can be selected (Ctrl and Shift clicks, a rubber band when AllowRubberbandSelect):
	/// SelNodes maps each selected TreeNode to its SNTreeNodeWrapper, in the order they were selected.
	/// </summary>
	public class SNFolderView : TreeView
	{
		const int MK_SHIFT = 4, MK_CONTROL = 8;
		string rootFolder = "", ignoreFolder;
		string[] allowedFileExtensions;
		bool showFiles, inMouse, inKey, keyShift, banding;
		OrderedDictionary selNodes = new OrderedDictionary();
		TreeNode anchor, collapseTo, dragNode;
		Point bandStart, downPoint;
		Rectangle band;
		int mouseKeys;

		public SNFolderView()
		{
			DrawMode = TreeViewDrawMode.OwnerDrawText;
			SelectedBackColor = SystemColors.Highlight;
			SelectedForeColor = SystemColors.HighlightText;
		}

		public bool AllowRubberbandSelect { get; set; }
		public bool ScrollToSelNode { get; set; }
		public Color SelectedBackColor { get; set; }
		public Color SelectedForeColor { get; set; }

		public string[] AllowedFileExtensions
		{
			get { return allowedFileExtensions; }
			set { allowedFileExtensions = value; Reload(); }
		}

		public string IgnoreFolder
		{
			get { return ignoreFolder; }
			set { ignoreFolder = value; Reload(); }
		}

		public string RootFolder
		{
			get { return rootFolder; }
			set { rootFolder = value ?? ""; Reload(); }
		}

		public bool ShowFiles
		{
			get { return showFiles; }
			set { showFiles = value; Reload(); }
		}

		public IDictionary SelNodes
		{
			get { return selNodes; }
		}

		/// <summary>
		/// The path of the selected node ("" when none); set, it opens the tree down to that path and
		/// selects it (nothing when the path is not in the tree).
		/// </summary>
		public string SelectedFolder
		{
			get { return GetFilePath(SelectedNode); }
			set
			{
				TreeNode node = FindNode(value ?? "");
				for (TreeNode parent = node != null ? node.Parent : null; parent != null; parent = parent.Parent)
				{
					parent.Expand();
				}
				SelectedNode = node;
				SelectOnly(node);
				if (node != null && ScrollToSelNode)
				{
					node.EnsureVisible();
				}
			}
		}

		public string GetFilePath(TreeNode node)
		{
			return node != null ? (string)node.Tag ?? "" : "";
		}

		void Reload()
		{
			BeginUpdate();
			Nodes.Clear();
			selNodes.Clear();
			anchor = collapseTo = null;
			if (rootFolder == "")
			{
				foreach (string drive in Environment.GetLogicalDrives())
				{
					Nodes.Add(MakeNode(drive, drive, true));
				}
			}
			else
			{
				string name = Path.GetFileName(rootFolder.TrimEnd('\\', '/'));
				TreeNode root = MakeNode(rootFolder, name != "" ? name : rootFolder, true);
				Nodes.Add(root);
				root.Expand();
			}
			EndUpdate();
		}

		/// <summary>
		/// A node for path; a folder with something to show gets a placeholder child (Tag null)
		/// until it is expanded.
		/// </summary>
		TreeNode MakeNode(string path, string text, bool folder)
		{
			TreeNode node = new TreeNode(text);
			node.Tag = path;
			if (folder && Entries(path, true).Length > 0)
			{
				node.Nodes.Add(new TreeNode());
			}
			return node;
		}

		/// <summary>
		/// The folders not ignored then (with ShowFiles) the allowed files in path; with firstOnly at
		/// most one of them.
		/// </summary>
		string[] Entries(string path, bool firstOnly)
		{
			ArrayList found = new ArrayList();
			try
			{
				foreach (string dir in Directory.EnumerateDirectories(path))
				{
					if (ignoreFolder == null || string.Compare(Norm(dir), Norm(ignoreFolder), true) != 0)
					{
						found.Add(dir);
						if (firstOnly)
						{
							return new string[] { dir };
						}
					}
				}
				foreach (string file in showFiles ? Directory.EnumerateFiles(path) : new string[0])
				{
					if (allowedFileExtensions == null || allowedFileExtensions.Length == 0 ||
						Array.FindIndex(allowedFileExtensions, x => string.Compare(x, Path.GetExtension(file), true) == 0) >= 0)
					{
						found.Add(file);
						if (firstOnly)
						{
							break;
						}
					}
				}
			}
			catch (UnauthorizedAccessException)
			{
			}
			catch (IOException)
			{
			}
			return (string[])found.ToArray(typeof(string));
		}

		static string Norm(string path)
		{
			return path.Replace('\\', '/').TrimEnd('/');
		}

		void Fill(TreeNode node)
		{
			if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
			{
				return;
			}
			node.Nodes.Clear();
			foreach (string path in Entries((string)node.Tag, false))
			{
				node.Nodes.Add(MakeNode(path, Path.GetFileName(path), Directory.Exists(path)));
			}
		}

		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			Fill(e.Node);
			base.OnBeforeExpand(e);
		}

		/// <summary>
		/// The node at path, filling the folders on the way, or null.
		/// </summary>
		TreeNode FindNode(string path)
		{
			string want = Norm(path);
			TreeNodeCollection nodes = Nodes;
			while (path != "")
			{
				TreeNode best = null;
				foreach (TreeNode node in nodes)
				{
					if (node.Tag == null)
					{
						continue;
					}
					string p = Norm((string)node.Tag);
					if (string.Compare(p, want, true) == 0)
					{
						return node;
					}
					if (want.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase) && (best == null || p.Length > Norm((string)best.Tag).Length))
					{
						best = node;
					}
				}
				if (best == null)
				{
					break;
				}
				Fill(best);
				nodes = best.Nodes;
			}
			return null;
		}

		void SelectOnly(TreeNode node)
		{
			selNodes.Clear();
			if (node != null)
			{
				selNodes.Add(node, new SNTreeNodeWrapper(node));
			}
			anchor = node;
			Invalidate();
		}

		/// <summary>
		/// Selects the nodes shown from the anchor to node (only node when the anchor is not shown).
		/// </summary>
		void SelectRange(TreeNode node)
		{
			ArrayList range = new ArrayList();
			bool inRange = false, found = false;
			for (TreeNode n = Nodes.Count > 0 ? Nodes[0] : null; n != null && !found; n = n.NextVisibleNode)
			{
				bool end = n == anchor || n == node;
				if (inRange || end)
				{
					range.Add(n);
				}
				found = end && (inRange || anchor == node);
				inRange |= end;
			}
			selNodes.Clear();
			foreach (TreeNode n in found ? range : new ArrayList { node })
			{
				selNodes.Add(n, new SNTreeNodeWrapper(n));
			}
			Invalidate();
		}

		/// <summary>
		/// The node whose icon or text is at p (not its plus/minus sign).
		/// </summary>
		TreeNode NodeAt(Point p)
		{
			TreeNode node = GetNodeAt(p);
			int icon = ImageList != null ? ImageList.ImageSize.Width + 3 : 0;
			return node != null && p.X >= node.Bounds.Left - icon && p.X < node.Bounds.Right ? node : null;
		}

		protected override void WndProc(ref Message m)
		{
			// Mouse button messages carry the Shift and Ctrl state of the moment of the click.
			if (m.Msg >= 0x201 && m.Msg <= 0x209)
			{
				mouseKeys = (int)m.WParam.ToInt64();
			}
			base.WndProc(ref m);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			TreeNode node = NodeAt(e.Location);
			collapseTo = null;
			inMouse = true;
			dragNode = e.Button == MouseButtons.Left ? node : null;
			downPoint = e.Location;
			if (node == null)
			{
				banding = AllowRubberbandSelect && e.Button == MouseButtons.Left && GetNodeAt(e.Location) == null;
				bandStart = e.Location;
				band = Rectangle.Empty;
			}
			else if ((mouseKeys & MK_CONTROL) != 0)
			{
				if (selNodes.Contains(node))
				{
					selNodes.Remove(node);
				}
				else
				{
					selNodes.Add(node, new SNTreeNodeWrapper(node));
				}
				anchor = node;
				Invalidate();
			}
			else if ((mouseKeys & MK_SHIFT) != 0 && anchor != null)
			{
				SelectRange(node);
			}
			else if (selNodes.Contains(node))
			{
				collapseTo = node;
			}
			else
			{
				SelectOnly(node);
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (banding && e.Button == MouseButtons.Left)
			{
				DrawBand();
				band = Rectangle.FromLTRB(Math.Min(bandStart.X, e.X), Math.Min(bandStart.Y, e.Y), Math.Max(bandStart.X, e.X), Math.Max(bandStart.Y, e.Y));
				DrawBand();
			}
			base.OnMouseMove(e);
			Size drag = SystemInformation.DragSize;
			if (dragNode != null && e.Button == MouseButtons.Left && !new Rectangle(downPoint.X - drag.Width / 2, downPoint.Y - drag.Height / 2, drag.Width, drag.Height).Contains(e.Location))
			{
				// Mono's TreeView raises ItemDrag only for some drags: raise it when it has not.
				OnItemDrag(new ItemDragEventArgs(MouseButtons.Left, dragNode));
			}
		}

		void DrawBand()
		{
			if (!band.IsEmpty)
			{
				ControlPaint.DrawReversibleFrame(RectangleToScreen(band), BackColor, FrameStyle.Dashed);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (collapseTo != null)
			{
				SelectOnly(collapseTo);
			}
			if (banding)
			{
				DrawBand();
				if ((mouseKeys & MK_CONTROL) == 0)
				{
					selNodes.Clear();
				}
				for (TreeNode n = Nodes.Count > 0 ? Nodes[0] : null; n != null && !band.IsEmpty; n = n.NextVisibleNode)
				{
					if (n.Bounds.IntersectsWith(band) && !selNodes.Contains(n))
					{
						selNodes.Add(n, new SNTreeNodeWrapper(n));
					}
				}
				banding = false;
				Invalidate();
			}
			collapseTo = dragNode = null;
			base.OnMouseUp(e);
			inMouse = false;
		}

		/// <summary>
		/// A drag keeps the selection; it ends with the drop, which may swallow the mouse up.
		/// </summary>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			collapseTo = dragNode = null;
			base.OnItemDrag(e);
			inMouse = false;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			inKey = true;
			inMouse = false;
			keyShift = e.Shift;
			base.OnKeyDown(e);
			inKey = false;
		}

		/// <summary>
		/// A node selected by the keyboard (with Shift: from the anchor) or by the program becomes
		/// the selection; the mouse selects in OnMouseDown.
		/// </summary>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			if (!inMouse)
			{
				if (inKey && keyShift && anchor != null && e.Node != null)
				{
					SelectRange(e.Node);
				}
				else
				{
					SelectOnly(e.Node);
				}
			}
			base.OnAfterSelect(e);
		}

		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			bool selected = selNodes.Contains(e.Node);
			using (SolidBrush brush = new SolidBrush(selected ? SelectedBackColor : BackColor))
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}
			TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? Font, e.Bounds, selected ? SelectedForeColor : ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
			if ((e.State & TreeNodeStates.Focused) != 0)
			{
				ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds);
			}
			base.OnDrawNode(e);
		}
	}
}
