/*
 * Handles the main window's user events: removing tracks from the phone folder and from the
 * pending file list, keyboard shortcuts, drag and drop from the folder tree, help lookup, custom
 * window move and resize, menus, and post-startup work. The form is borderless, so the drag button
 * and the mouse handlers share the fields mouseDownPoint, dragRect, the drag* flags and
 * fakeMaximizedState to implement moving, resizing and a double-click maximize. Most handlers
 * change state such as transferPath, fileMediaItems, bitRateIndex or musicSource and then call
 * UpdateTransferListView, UpdateFileListView and UpdateButtonStates, so the views are rebuilt from
 * that state. postStartupTimer drives startup: it refreshes the views, starts the alert thread
 * once and polls for the CDDB language list until it arrives or the tick limit runs out.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ResourceMgr = CommonGUI.ResourceMgr;
using Recycle = Sony.MediaSoftware.CommonUtils.Recycle;

namespace D2P
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		void destRemoveAllButton_Click(object sender, System.EventArgs e)
		{
			// The confirmation names the full music folder, but the removal below is given only
			// transferPathRoot, so what gets deleted is decided by RemoveAllMusicFiles.
			string fullTransferPath = Path.Combine(transferPathRoot, defaultPathForPhoneFiles);
			string s = string.Format(ResourceMgr.Main.Localized("Are you sure you wish to delete tracks in the Music folder {0}?"), fullTransferPath);
			if (DialogResult.No == MessageBox.Show(this, s, 
				ResourceMgr.Main.Localized("Disc2Phone"), 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question))
			{
				return;
			}

			Cursor curs = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
            
			// The view is first pointed at the music folder, then reset through SetTransferPath
			// after the delete, so the list is refreshed both before and after the removal.
			transferPath = Path.Combine(transferPathRoot, defaultPathForPhoneFiles);
			UpdateButtonStates();
			UpdateTransferListView();

			RemoveAllMusicFiles(transferPathRoot);
			SetTransferPath(Path.Combine(transferPathRoot, defaultPathForPhoneFiles));

			UpdateTransferListView();
			UpdateFileListView();
			UpdateButtonStates();

			Cursor.Current = curs;
		}

		void destRemoveButton_Click(object sender, System.EventArgs e)
		{
			if (transferListView.SelectedItems.Count < 1)
			{
				return;
			}

			if (DialogResult.No == MessageBox.Show(this, 
				ResourceMgr.Main.Localized("Are you sure you wish to delete these items?"), 
				ResourceMgr.Main.Localized("Disc2Phone"),
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question))
			{
				return;
			}

			Cursor curs = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			// Every item is scanned and only the selected ones are acted on; the outer catch skips
			// an item whose row or Tag cannot be read, so the loop goes on with the next one.
			for (int i = 0; i < transferListView.Items.Count; ++i)
			{
				try
				{
					CommonGUI.SNItem item = transferListView.Items[i];
					if (item.Selected)
					{
						// The full path of each transfer entry is kept in the Tag of its file-name
						// subitem, not in the visible text.
						string transferPathname = (string)item.SubItems[transferFileNameColumn].Tag;
						try
						{
							if (System.IO.File.Exists(transferPathname))
							{
								Recycle.RecycleWithProgress(transferPathname);
							}
							else if (Directory.Exists(transferPathname))
							{
								// A folder's contents are passed as a "\*.*" pattern, and then the
								// folder itself is removed with the non-recursive
								// Directory.Delete; if anything is left behind, that call throws
								// and the catch below reports it.
								Recycle.RecycleWithProgress(transferPathname + "\\*.*");
								Directory.Delete(transferPathname);
							}
						}
						catch
						{
							string msg = string.Format(
								ResourceMgr.Main.Localized("Cannot delete file '{0}'. File may be in use."),
								transferPathname);
							MessageBox.Show(this, msg,
								ResourceMgr.Main.Localized("Disc2Phone Error"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							// The first failure stops the loop so the user sees at most one error
							// box; the views are still refreshed afterwards.
							break;
						}
					}
				}
				catch
				{
				}
			}
			UpdateTransferListView();
			UpdateFileListView();
			Cursor.Current = curs;
		}

		void fileListRemoveButton_Click(object sender, System.EventArgs e)
		{
			if (fileListView.SelectedItems.Count < 1)
			{
				return;
			}

			Cursor curs = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			// The loop walks backwards and takes each MediaItem from the row's Tag; only the
			// backing fileMediaItems collection is changed here, and UpdateFileListView then
			// rebuilds the view.
			for (int i = fileListView.Items.Count - 1; i >= 0; --i)
			{
				if (fileListView.Items[i].Selected)
				{
					MediaItem mediaItem = fileListView.Items[i].Tag as MediaItem;
					if (mediaItem != null)
					{
						// If the row being removed is the one playing, playback stops first so it
						// does not go on with an item that is no longer listed.
						if (playItem == fileListView.Items[i])
						{
							StopAllPlayback();
						}

						fileMediaItems.Remove(mediaItem);
					}
				}
			}

			UpdateFileListView();

			Cursor.Current = curs;
		}

		/// <summary>
		/// Clears every MediaItem that appears in the file list view from fileMediaItems; rows
		/// without a MediaItem Tag are skipped. It does not stop playback, so callers do that first
		/// as the Remove All handler does.
		/// </summary>
		void RemoveAllFileMediaItems()
		{
			for (int i = fileListView.Items.Count - 1; i >= 0; --i)
			{
				MediaItem mediaItem = fileListView.Items[i].Tag as MediaItem;
				if (mediaItem != null)
				{
					fileMediaItems.Remove(mediaItem);
				}
			}

			// display new file set
			UpdateFileListView();
		}

		void fileListRemoveAllButton_Click(object sender, System.EventArgs e)
		{
			Cursor curs = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			StopAllPlayback();

			RemoveAllFileMediaItems();

			Cursor.Current = curs;
		}

		void backButton_Click(object sender, System.EventArgs e)
		{
			// Goes up one folder only when a path is set, it is not already the root, and it still
			// exists; for example "E:\MUSIC\Album" becomes "E:\MUSIC". Otherwise the device is
			// treated as gone and the transfer path is set up again after the error.
			if (transferPath != null && transferPathRoot != transferPath &&	Directory.Exists(transferPath))
			{
				transferPath = Directory.GetParent(transferPath).FullName;
				UpdateButtonStates();
				UpdateTransferListView();
				
				return;
			}
			else
			{
				MessageBox.Show(this, ResourceMgr.Main.Localized("No target device found. Please insert memory stick or connect phone via USB."),
					ResourceMgr.Main.Localized("Disc2Phone Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}

			InitTransferPath();
			UpdateTransferListView();
			UpdateButtonStates();
		}

		void fileListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Space acts as play/stop, chosen by whether the stop button is currently shown.
				case Keys.Space:
					if (stopButton.Visible)
					{
						stopButton_Click(this, EventArgs.Empty);
					}
					else
					{
						playButton_Click(this, EventArgs.Empty);	
					}
					break;
				case Keys.Delete:
					fileListRemoveButton_Click(this, EventArgs.Empty);
					break;
			}

			// Runs after every key, not just the handled ones, so the selection status text
			// follows arrow-key and other selection changes.
			if(fileListView.Enabled)
			{
				UpdateSelectedStatus(ref this.fileMediaItems, ref this.fileListView, this.fileListStatus);
			}
		}

		void transferListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Delete:
					destRemoveButton_Click(this, EventArgs.Empty);
					break;
				default:
					break;
			}
		}

		void sourceFolderView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					// Escape cancels the add mode by turning off all three add buttons, the same
					// reset the source button does.
					addButton.Enabled =
						shuffleButton.Enabled =
						shuffleFillButton.Enabled = false;
					break;
			}
		}

		void ToggleMaximized()
		{
			// Maximizing here is simulated, not done through WindowState: restoring puts back
			// saveWindowRect, and maximizing hands the layout to MainForm_Resize.
			fakeMaximizedState = !fakeMaximizedState;
			if (!fakeMaximizedState)
			{
				Bounds = saveWindowRect;
			}
			else
			{
				MainForm_Resize(this, EventArgs.Empty);
			}
		}

		void maxButton_Click(object sender, System.EventArgs e)
		{
			ToggleMaximized();
		}

		void minButton_Click(object sender, System.EventArgs e)
		{
			this.WindowState = FormWindowState.Minimized;
		}

		void closeButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void sourceFolderView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// No dragging out of the folder tree while a CD rip is in progress.
			if (RipCDMode())
			{
				return;
			}

			// Starts a drag only while the left button is actually down, tested against the live
			// Control.MouseButtons state.
			if (((int)MouseButtons.Left & (int)System.Windows.Forms.Control.MouseButtons) == 0)
			{
				return;
			}
			if (sourceFolderView.SelNodes.Count > 0)
			{
				string[] fileAndFolderList = new string[sourceFolderView.SelNodes.Count];
				int i = 0;
				foreach (CommonGUI.SNTreeNodeWrapper node in sourceFolderView.SelNodes.Values)
				{
					fileAndFolderList[i++] = sourceFolderView.GetFilePath(node.Node);
				}
				// The selected paths travel as a plain string[], which fileListView_DragEnter and
				// fileListView_DragDrop accept next to Explorer's FileDrop format.
				sourceFolderView.DoDragDrop(fileAndFolderList, DragDropEffects.All);
			}
		}

		void fileListView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop) ||
				e.Data.GetDataPresent(typeof(string[])))
			{
				e.Effect = DragDropEffects.All;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		void fileListView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] fileAndFolderList = null;
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				fileAndFolderList = (string[])e.Data.GetData(DataFormats.FileDrop);
			}
			else
			{
				fileAndFolderList = (string[])e.Data.GetData(typeof(string[]));
			}

			// A drop always imports in plain mode, so any shuffle or fill option chosen earlier
			// with the add buttons does not carry over.
			shuffleAdd = false;
			shuffleAndFill = false;

			ImportAllFilesAndFolders(fileAndFolderList);
		}

		void LaunchHelp()
		{
			System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;

			// Help is searched for next to the executable in this order: a folder named after the
			// full UI culture, then the two-letter language, then the two-letter plus three-letter
			// Windows language name, then the base folder. The file name comes from
			// ResourceMgr.String.
			string basePath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
			string helpFile = basePath;		// D2P\

			helpFile = System.IO.Path.Combine(helpFile, ci.Name);	// D2P\en-US\

			helpFile = System.IO.Path.Combine(helpFile, ResourceMgr.String("D2P.chm"));

			if (!System.IO.File.Exists(helpFile))
			{
				helpFile = basePath;	// D2P\

				helpFile = System.IO.Path.Combine(helpFile, ci.TwoLetterISOLanguageName);	// D2P\en\

				helpFile = System.IO.Path.Combine(helpFile, ResourceMgr.String("D2P.chm"));

				if (!System.IO.File.Exists(helpFile))
				{
					helpFile = basePath;	// D2P\

					helpFile = System.IO.Path.Combine(helpFile, ci.TwoLetterISOLanguageName + "-" + ci.ThreeLetterWindowsLanguageName);	// D2P\ja-JPN\

					helpFile = System.IO.Path.Combine(helpFile, ResourceMgr.String("D2P.chm"));

					if (!System.IO.File.Exists(helpFile))
					{
						// The last fallback is used without checking whether it exists.
						helpFile = basePath;	// D2P\

						helpFile = System.IO.Path.Combine(helpFile, ResourceMgr.String("D2P.chm"));
					}
				}
			}

			Help.ShowHelp(this, helpFile, HelpNavigator.TableOfContents);
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			helpMenu.Show(helpButton, new Point(0, 0));
		}

		private void MainForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The position is read from the live cursor and turned into client coordinates rather
			// than taken from e, so it matches what dragButton's handlers use.
			Point mousePoint = this.PointToClient(System.Windows.Forms.Control.MousePosition);
			if (fakeMaximizedState)
			{
				return;
			}
			// While the mouse is not captured, the edges are hit-tested with a 6-pixel band; with
			// an 800-pixel-wide client, X = 797 is past 794 and sets dragRight. The resulting
			// flags choose the resize cursor and, later, which edges move.
			if (!this.Capture)
			{
				// Change the cursor to indicate to user that the border is draggable
				dragLeft = (mousePoint.X < ClientRectangle.Left + 6);
				dragRight = (mousePoint.X > ClientRectangle.Right - 6);
				dragTop = (mousePoint.Y < ClientRectangle.Top + 6);
				dragBottom = (mousePoint.Y > ClientRectangle.Bottom - 6);
				// The size grip always counts as the bottom-right corner, whatever the edge test
				// gave.
				if (sizeButton.ClientRectangle.Contains(sizeButton.PointToClient(System.Windows.Forms.Control.MousePosition)))
				{
					dragBottom = true;
					dragRight = true;
					this.Cursor = Cursors.SizeNWSE;
				}
				else if (dragLeft || dragRight || dragTop || dragBottom)
				{
					if ((dragLeft && dragTop) || (dragRight && dragBottom))
					{
						this.Cursor = Cursors.SizeNWSE;
					}
					else if ((dragRight && dragTop) || (dragLeft && dragBottom))
					{
						this.Cursor = Cursors.SizeNESW;
					}
					else if (dragLeft || dragRight)
					{
						this.Cursor = Cursors.SizeWE;
					}
					else if (dragTop || dragBottom)
					{
						this.Cursor = Cursors.SizeNS;
					}
				}
				else
				{
					this.Cursor = Cursors.Default;
				}
			}
			if (MouseButtons.Left != e.Button)
			{
				return;
			}
			if (this.Capture && mouseDownPoint != Point.Empty && mouseDownPoint != mousePoint)
			{
				// Perform the drag only if the user is dragging a border
				if (dragLeft || dragRight || dragTop || dragBottom)
				{
					// The reversible frame is drawn by inverting pixels, so the first call erases
					// the previous outline and the second draws the one recomputed by
					// DoFormResizeBasedOnDragPoint.
					ControlPaint.DrawReversibleFrame(dragRect, this.BackColor, FrameStyle.Thick);
					DoFormResizeBasedOnDragPoint(mousePoint, ref dragRect);
					ControlPaint.DrawReversibleFrame(dragRect, this.BackColor, FrameStyle.Thick);
				}
			}
		}
        
		private void MainForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.Capture)
			{
				this.Capture = false;
				this.Cursor = Cursors.Default;
				if (!dragMoveForm)
				{
					// A move drag draws no outline, so the outline is erased only after a resize.
					ControlPaint.DrawReversibleFrame(dragRect, this.BackColor, FrameStyle.Thick);
				}
				if (mouseDownPoint != Point.Empty)
				{
					Point mousePoint = this.PointToClient(System.Windows.Forms.Control.MousePosition);
					if (!fakeMaximizedState)
					{
						// Perform the drag only if the user is dragging a border
						if (dragLeft || dragRight || dragTop || dragBottom)
						{
							// The final rectangle is worked out once more from the release point,
							// and only the properties that changed are assigned.
							DoFormResizeBasedOnDragPoint(mousePoint, ref dragRect);
							if(dragRect.Location != this.Location)
							{
								Location = new Point(dragRect.Left, dragRect.Top);
							}
							if (dragRect.Size != this.Size)
							{
								Size = new Size(dragRect.Width, dragRect.Height);
							}
						}
					}
				}
			}
			// All drag state is cleared on every mouse-up so the next press starts fresh.
			dragLeft = dragTop = dragRight = dragBottom = dragMoveForm = false;
			mouseDownPoint = Point.Empty;
		}
        
		private void MainForm_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void dragButton_MouseEnter(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void dragButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (MouseButtons.Left == e.Button)
			{
				Point mousePoint = this.PointToClient(System.Windows.Forms.Control.MousePosition);
				// A second press at the same spot, after a mouse-up that set dragClick, counts as
				// a double click; it toggles the simulated maximize and may show the credits.
				if (dragClick && mouseDownPoint.X == mousePoint.X && mouseDownPoint.Y == mousePoint.Y)
				{
					ToggleMaximized();
					ShowCredits();
					dragClick = false;
					mouseDownPoint = Point.Empty;
					return;
				}
				mouseDownPoint = mousePoint;
				// Moving is turned on only while not maximized, but mouseDownPoint is still
				// recorded so the double-click test works in both states.
				if (!fakeMaximizedState)
				{
					dragMoveForm = true;
				}
			}
			dragButton.Capture = true;
		}

		private void dragButton_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void dragButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (MouseButtons.Left != e.Button || this.mouseDownPoint == Point.Empty)
			{
				return;
			}
			Point mousePoint = this.PointToClient(System.Windows.Forms.Control.MousePosition);
			if (this.dragButton.Capture)
			{
				this.Cursor = Cursors.SizeAll;
				if (!fakeMaximizedState && dragMoveForm)
				{
					// Moving the form keeps the cursor in the same place relative to it, so after
					// each move the client point is back at mouseDownPoint and the delta is only
					// the motion since the last event.
					int deltaX = mousePoint.X - this.mouseDownPoint.X; 
					int deltaY = mousePoint.Y - this.mouseDownPoint.Y;
					if (deltaX != 0 || deltaY != 0)
					{
						Location = new Point(Left + deltaX, Top + deltaY);
						this.Refresh();
						// Any real movement cancels a pending double click.
						dragClick = false;
					}
				}
			}
		}

		private void dragButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (dragButton.Capture)
			{
				Point mousePoint = PointToClient(System.Windows.Forms.Control.MousePosition);
				// A release at the press point marks the first click of a possible double click;
				// any other release forgets the press point.
				if (mouseDownPoint.X == mousePoint.X && mouseDownPoint.Y == mousePoint.Y)
				{
					dragClick = true;
				}
				else
				{
					dragClick = false;
					mouseDownPoint = Point.Empty;
				}
				dragButton.Capture = false;
				this.Cursor = Cursors.Default;
			}
			else
			{
				mouseDownPoint = Point.Empty;
			}
			dragMoveForm = false;
		}

		private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F1:
					LaunchHelp();
					break;

				default:
					break;
			}
		}

		void bitRateButton_Click(object sender, System.EventArgs e)
		{
			Control button = sender as Control;
			bitrateMenu.Show(button, new Point(0, 0));
		}

		void bitrateMenu_Popup(object sender, EventArgs e)
		{
			for (int i = 0; i < bitrateMenu.MenuItems.Count; ++i)
			{
				// The check mark follows bitRateIndex; the last entry is disabled while in rip
				// mode.
				bitrateMenu.MenuItems[i].Checked = (i == bitRateIndex);
			}
			bitrateMenu.MenuItems[bitrateMenu.MenuItems.Count - 1].Enabled =  !RipCDMode();
		}

		void bitrateMenuItem_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.MenuItem menuItem = sender as System.Windows.Forms.MenuItem;
			// The clicked item's position becomes the bitrate index, and it is stored separately
			// for rip mode and transfer mode so each keeps its own choice.
			bitRateIndex = bitrateMenu.MenuItems.IndexOf(menuItem);
			for (int i = 0; i < bitrateMenu.MenuItems.Count; ++i)
			{
				bitrateMenu.MenuItems[i].Checked = (i == bitRateIndex);
			}
			if (RipCDMode())
			{
				bitRateIndexRip = bitRateIndex;
			}
			else
			{
				bitRateIndexTransfer = bitRateIndex;
			}
			UpdateBitRate(bitRateIndex);
			UpdateFileListView();
		}

		void MainForm_Activated(object sender, EventArgs e)
		{
			topInactivePanel.Visible = false;
		}

		void MainForm_Deactivate(object sender, EventArgs e)
		{
			topInactivePanel.Visible = true;
		}

		void sourcePanel_Layout(object sender, LayoutEventArgs e)
		{
			// Each of the three panels sends its layout pass on to the parent panel, which lines
			// up the image and arrow buttons again.
			centerTopPanel.PerformLayout();
		}

		void fileListPanel_Layout(object sender, LayoutEventArgs e)
		{
			centerTopPanel.PerformLayout();
		}

		void transferPanel_Layout(object sender, LayoutEventArgs e)
		{
			centerTopPanel.PerformLayout();
		}

		void centerTopPanel_Layout(object sender, LayoutEventArgs e)
		{
			int newX;
			Rectangle rect;
			// The source image is centred on its panel shifted left by a quarter of addButton's
			// width: with Left 0, Right 200 and width 40, newX = (0 + 200 - 20) / 2 = 90 instead
			// of 100. The transfer image below is shifted right by a quarter of ripButton's width
			// in the same way.
			newX = (sourcePanel.Left + sourcePanel.Right - addButton.Bounds.Width / 2) / 2;
			rect = sourceImageButton.Bounds;
			rect.X = newX - rect.Width / 2;
			sourceImageButton.Bounds = rect;

			newX = (fileListPanel.Left + fileListPanel.Right) / 2;
			rect = fileListImageButton.Bounds;
			rect.X = newX - rect.Width / 2;
			fileListImageButton.Bounds = rect;

			// addButton and its abort twin are centred 4 pixels right of the source panel's edge,
			// and the rip and transfer buttons with their abort twins are centred 4 pixels left of
			// the transfer panel, so they sit across the gaps.
			newX = sourcePanel.Bounds.Right + 4;
			rect = addButton.Bounds;
			rect.X = newX - rect.Width / 2;
			addButton.Bounds = rect;
			addAbortButton.Bounds = rect;

			newX = (transferPanel.Left + transferPanel.Right + ripButton.Bounds.Width / 2) / 2;
			rect = transferImageButton.Bounds;
			rect.X = newX - rect.Width / 2;
			transferImageButton.Bounds = rect;

			newX = transferPanel.Bounds.Left - 4;
			rect = ripButton.Bounds;
			rect.X = newX - rect.Width / 2;
			ripButton.Bounds = rect;

			rect = ripAbortButton.Bounds;
			rect.X = newX - rect.Width / 2;
			ripAbortButton.Bounds = rect;

			rect = transferButton.Bounds;
			rect.X = newX - rect.Width / 2;
			transferButton.Bounds = rect;

			rect = transferAbortButton.Bounds;
			rect.X = newX - rect.Width / 2;
			transferAbortButton.Bounds = rect;
		}

		private void postStartupTimer_Tick(object sender, System.EventArgs e)
		{
			// The same timer also closes the credits display, which ShowCredits shows by reusing
			// this timer with a 20-second interval.
			creditsButton.Visible = false;
			fileListView.Visible = true;

			UpdateSource();
			UpdateFileListView(true);
			UpdateTransferListView();
			UpdateButtonStates();

			if (alertThread == null)
			{
				alertThread = new System.Threading.Thread(new System.Threading.ThreadStart(DoAlerts));
				try
				{
					// The alert thread gets the UI thread's cultures so any text it shows is
					// localized the same way. It is created only once, and a failure to start is
					// ignored.
					if (alertThread.CurrentUICulture != Thread.CurrentThread.CurrentUICulture)
					{
						alertThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
					}
					if (alertThread.CurrentCulture != Thread.CurrentThread.CurrentCulture)
					{
						alertThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
					}
					alertThread.Start();
				}
				catch
				{
				}
			}

			// Each tick waits up to 100 ms for the language-list signal. Registration is checked
			// with argument 0 and then 1, and cddbIsRegistered ends up true if either call returns
			// nonzero.
			if (cddbLanguageListDone.WaitOne(100, false) && enableCDDBLookup && cddbControl != null)
			{
				postStartupTimer.Stop();	// We have the language list and no need to show timeout dialog
				cddbIsRegistered = 0 != cddbControl.IsRegistered(0);
				if (!cddbIsRegistered)
				{
					cddbIsRegistered = 0 != cddbControl.IsRegistered(1);
				}
			}
			else if (++postStartupTicks > MaxPostStartupTicks)
			{
				postStartupTimer.Stop();	// No need to continue attempts to get CDDB language list
				if (enableCDDBLookup)
				{
					MessageBox.Show(this,
						ResourceMgr.Main.Localized("UnableToContactGracenote"),
						ResourceMgr.Main.Localized("Gracenote Error"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					networkDetected = false;
				}
			}
		}

		void DoAlerts()
		{
			// Runs on alertThread; every exception is swallowed so an alert failure ends the
			// thread quietly.
			try
			{
				if (alertForm != null && alertForm.CheckForAlerts())
				{
					alertForm.ShowDialog(this);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The parameter is typed object and cast to string, which fits the
		/// ParameterizedThreadStart and WaitCallback delegates. Any subfolder whose full path
		/// contains hiddenFolderName is deleted with its contents; other subfolders are searched
		/// recursively. Delete failures are ignored so the rest are still handled.
		/// </summary>
		public void CleanupD2P_Temp(object fPath)
		{
			string path = (string)fPath;
			string[] dirs = Directory.GetDirectories(path);
			foreach (string d in dirs)
			{
				if (d.IndexOf(hiddenFolderName) >= 0)
				{
					try
					{
						Directory.Delete(d, true);
					}
					catch
					{
					}
				}
				else
				{
					CleanupD2P_Temp(d);
				}
			}
		}

		private void sourceMenuItem_Click(object sender, System.EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			menuItem.Checked = true;
			// The item's position maps to EMusicSource, and every item at or past
			// BrowseMostRecent5's position maps to that one value.
			musicSource = (EMusicSource)Math.Min(menuItem.Index, (int)EMusicSource.BrowseMostRecent5);
			UpdateSource();
		}

		void sourceMenu_Popup(object sender, EventArgs e)
		{
			for (int i = 0; i < sourceMenu.MenuItems.Count; ++i)
			{
				sourceMenu.MenuItems[i].Checked = ((int)musicSource == i);
			}
		}

		void sourceButton_Click(object sender, System.EventArgs e)
		{
			// Reset add mode
			addButton.Enabled =
				shuffleButton.Enabled =
				shuffleFillButton.Enabled = false;

			Control button = sender as Control;
			sourceMenu.Show(button, new Point(0, 0));						
		}

		void destinationMenu_Popup(object sender, EventArgs e)
		{
			for (int i = 0; i < destinationMenu.MenuItems.Count; ++i)
			{
				// The destination whose text contains the current transfer root gets the check
				// mark; when no root is set, none does.
				destinationMenu.MenuItems[i].Checked =
					(transferPathRoot != null && destinationMenu.MenuItems[i].Text.IndexOf(transferPathRoot) >= 0);
			}
		}

		void destinationMenuItem_Click(object sender, System.EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			menuItem.Checked = true;			
			string path = menuItem.Text;
			// Takes the three characters after the first "(", so an item text ending in "(F:\)"
			// gives "F:\". With no "(", IndexOf returns -1 and the first three characters are
			// taken.
			path = path.Substring(path.IndexOf("(") + 1, 3);
			if (Directory.Exists(path))
			{
				SetTransferPath(Path.Combine(path, defaultPathForPhoneFiles));
				UpdateTransferListView();
				UpdateFileListView();
				UpdateButtonStates();
			}
		}

		void transferDestButton_Click(object sender, EventArgs e)
		{
			Control button = sender as Control;
			// An empty destination menu means no device was found, so a warning replaces the menu.
			if (destinationMenu.MenuItems.Count < 1)
			{
				MessageBox.Show(this,
					ResourceMgr.Main.Localized("You must insert a memory stick or connect your phone via USB."),
					ResourceMgr.Main.Localized("Disc2Phone Warning"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			destinationMenu.Show(button, new Point(0, 0));
		}

		void optionsButton_Click(object sender, System.EventArgs e)
		{
			OptionsForm optionsForm = new OptionsForm();

			// Bounds are saved before the dialog opens and put back after OK, after the settings
			// are reloaded, so the window keeps its place and size.
			Rectangle saveBounds = new Rectangle(this.Location, this.Size);
			
			// The current state is written into appConfigSettings first so the dialog opens with
			// the live values; LoadConfigSettings applies the edited values only when the user
			// presses OK.
			SaveConfigSettings(appConfigSettings);
			optionsForm.ConfigSettings = appConfigSettings;

			DialogResult result = optionsForm.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				LoadConfigSettings(appConfigSettings);
				this.Location = saveBounds.Location;
				this.Size = saveBounds.Size;
				InitTransferPath();

				UpdateTransferListView();
				UpdateButtonStates();
			}
			optionsForm.Dispose();
		}

		void ShowCredits()
		{
			// Shown only when Ctrl, Alt and Shift are all held during the double click. The
			// credits text takes the place of the file list until it is clicked or until the next
			// postStartupTimer tick, 20 seconds later.
			if ((ModifierKeys & Keys.Control) != 0 && (ModifierKeys & Keys.Alt) != 0 && (ModifierKeys & Keys.Shift) != 0)
			{
				creditsButton.Text =
					"\r\nDisc2Phone was created in Lakeview by the Sony Media Software group." +
					"\r\n\r\nLead Developer: Alex Harlow" +
					"\r\n\r\nInstaller: Sam Porter, Dana Welk" +
					"\r\n\r\nProject Manager: Lee Orwin" +
					"\r\n\r\nQuality Assurance: Chris Dalton, Robin Marsh" +
					"\r\n\r\nDocumentation: Pat Ellery" +
					"\r\n\r\nGraphical Design: Jordan Vale " + 
					"\r\n\r\nSpecial thanks to:" +
					"\r\nCasey Brook" +
					"\r\nMorgan Hale" +
					"\r\nTaylor Quinn" +
					"\r\nJesse Pardo" +
					"\r\n";
				creditsButton.Visible = true;
				fileListView.Visible = false;
				postStartupTimer.Interval = 20000;
				postStartupTimer.Enabled = true;								
			}						
		}

		private void creditsButton_Click(object sender, System.EventArgs e)
		{
			creditsButton.Visible = false;
			fileListView.Visible = true;
		}

		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm();

			// The CDDB version is asked for only when lookup is on and the network check at
			// startup did not fail.
			if (enableCDDBLookup && networkDetected)
			{
				aboutForm.cddbVersion = cddbControl.Version;
			}

			aboutForm.ShowDialog();
			aboutForm.Dispose();
		}

		private void helpMenuItem_Click(object sender, System.EventArgs e)
		{
			LaunchHelp();
		}
	}
}
