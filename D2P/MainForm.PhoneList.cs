using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using CommonGUI;
using Sony.MediaSoftware.CommonUtils;

namespace D2P
{
	public partial class MainForm : Form
	{
		// Phone list ----------------------------------------------------------

		/// <summary>
		/// Lists the folders, then the files, of transferPath, each sorted by transferSortColumn in
		/// the direction its header shows; the name cell's Tag holds the full path.
		/// </summary>
		private void UpdateTransferListView()
		{
			WatchTransferFolder(false);
			transferListView.Items.Clear();
			transferFiles = new MediaFile[0];
			// No row is selected any more
			destRemoveButton.Enabled = false;

			if (HaveValidTransferPath())
			{
				string[] folders = Directory.GetDirectories(transferPath);
				string[] files = Directory.GetFiles(transferPath);
				transferFiles = new MediaFile[folders.Length + files.Length];
				for (int i = 0; i < transferFiles.Length; i++)
				{
					transferFiles[i] = new MediaFile(i < folders.Length ? folders[i] : files[i - folders.Length]);
				}

				IComparer comparer = transferSortColumn == transferSizeColumn ? (IComparer)new TransferFileSizeCompare() : new TransferNameCompare();
				Array.Sort(transferFiles, 0, folders.Length, comparer);
				Array.Sort(transferFiles, folders.Length, files.Length, comparer);
				if (transferListView.Columns[transferSortColumn].LastSortState == ESortDirections.Descending)
				{
					Array.Reverse(transferFiles, 0, folders.Length);
					Array.Reverse(transferFiles, folders.Length, files.Length);
				}

				for (int i = 0; i < transferFiles.Length; i++)
				{
					SNItem item = new SNItem();
					item.Tag = transferFiles[i];
					item.SubItems[transferFileNameColumn].Text = Path.GetFileName(transferFiles[i].LocalFilePath);
					item.SubItems[transferFileNameColumn].Tag = transferFiles[i].LocalFilePath;
					item.SubItems[transferSizeColumn].Text = i < folders.Length ? ResourceMgr.Main.Localized("Folder") :
						string.Format(ResourceMgr.Main.Localized("{0:#,0} KB"), (transferFiles[i].Size + 1023) / 1024);
					transferListView.Items.Add(item);
				}

				WatchTransferFolder(true);
			}
			transferTargetLabel.Text = HaveValidTransferPath() ? FolderPathTail(transferPath) : "";
			UpdateTransferStatus();
		}

		/// <summary>
		/// The status under the phone list: how many of its entries are selected and their size, or
		/// with no selection all of them.
		/// </summary>
		void UpdateTransferStatus()
		{
			long totalSize = 0, selectedSize = 0;
			int selected = 0;
			foreach (SNItem row in transferListView.Items)
			{
				long size = ((MediaFile)row.Tag).Size;
				totalSize += size;
				if (row.Selected)
				{
					selected++;
					selectedSize += size;
				}
			}
			transferStatus.Text = selected > 0 ?
				string.Format(selectedFilesFormatStr, selected, transferListView.Items.Count, selectedSize / 1048576.0) :
				string.Format(allFilesFormatStr, transferListView.Items.Count, totalSize / 1048576.0);
		}

		/// <summary>
		/// For the transfer folder's watcher: lists the folder again on the UI thread.
		/// </summary>
		private void UpdateTransferListViewAsync()
		{
			PostToUI(new UpdateTransferListViewDelegate(UpdateTransferListView));
		}

		private void transferListView_ColumnClickedEvent(object source, ClickEventArgs e)
		{
			// The list has already turned the clicked header's sort direction
			transferSortColumn = e.Column;
			UpdateTransferListView();
		}

		private void transferListView_DoubleClick(object sender, EventArgs e)
		{
			if (transferListView.SelectedItems.Count == 1)
			{
				string path = (string)transferListView.SelectedItems[0].SubItems[transferFileNameColumn].Tag;
				if (Directory.Exists(path))
				{
					transferPath = path;
					UpdateTransferListView();
					UpdateButtonStates();
				}
			}
		}

		private void createFolderButton_Click(object sender, EventArgs e)
		{
			if (!HaveValidTransferPath())
			{
				return;
			}
			string name = ResourceMgr.Main.Localized("New Folder");
			string path = Path.Combine(transferPath, name);
			for (int i = 2; Directory.Exists(path) || File.Exists(path); i++)
			{
				path = Path.Combine(transferPath, string.Format("{0} ({1})", name, i));
			}
			try
			{
				Directory.CreateDirectory(path);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, ResourceMgr.Main.Localized("Disc2Phone Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			UpdateTransferListView();
		}

		/// <summary>
		/// A name edited in place renames the file or folder; a name that can't be taken is put back.
		/// </summary>
		private void transferListView_ItemChangedEvent(object source, ChangedEventArgs e)
		{
			string oldPath = (string)e.Item.SubItems[transferFileNameColumn].Tag;
			if (e.Column == transferFileNameColumn && e.Text.Trim().Length > 0)
			{
				string newPath = Path.Combine(Path.GetDirectoryName(oldPath), FileTools.ValidateFilePath(e.Text.Trim()));
				try
				{
					if (Directory.Exists(oldPath))
					{
						Directory.Move(oldPath, newPath);
					}
					else
					{
						File.Move(oldPath, newPath);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, string.Format(ResourceMgr.Main.Localized("Cannot rename '{0}'. {1}"), oldPath, ex.Message),
						ResourceMgr.Main.Localized("Disc2Phone Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			UpdateTransferListView();
		}

		private void transferListView_Click(object sender, EventArgs e)
		{
			UpdateButtonStates();
		}

		private void transferListView_SelectedIndexChanged(object source, ClickEventArgs e)
		{
			UpdateTransferStatus();
			UpdateButtonStates();
		}

		// Transfer ------------------------------------------------------------

		// The managers raise their events on the jobs' threads: each is handed to the UI thread.
		private void TranscodeMgr_Changed(object sender, EventArgs e)
		{
			PostToUI(new TranscodeMgrChangedDelegate(TranscodeChanged), e);
		}

		private void TranscodeMgr_Completed(object sender, EventArgs e)
		{
			PostToUI(new TranscodeMgrCompletedDelegate(TranscodeCompleted), e);
		}

		private void TransferMgr_Changed(object sender, EventArgs e)
		{
			PostToUI(new TransferMgrChangedDelegate(TransferChanged), e);
		}

		private void TransferMgr_Completed(object sender, EventArgs e)
		{
			PostToUI(new TransferMgrCompletedDelegate(TransferCompleted), e);
		}

		void PostToUI(Delegate method, params object[] args)
		{
			try
			{
				if (!IsDisposed)
				{
					BeginInvoke(method, args);
				}
			}
			catch (InvalidOperationException)
			{
				// The window is closed: nothing is left to show it in
			}
		}

		void TranscodeChanged(TranscodeEventArgs te)
		{
			ITranscode tc = transcodeMgr.Items[te.TranscodeID];
			if (tc != null && tc.Status == ETranscodeStatus.Inprogress)
			{
				ShowJobState(tc.ID, string.Format(ResourceMgr.Main.Localized("Re-encoding {0}%"), Percent(tc.BytesProcessed, tc.TotalSizeInBytes)));
			}
		}

		void TranscodeCompleted(TranscodeEventArgs te)
		{
			ITranscode tc = transcodeMgr.Items[te.TranscodeID];
			if (tc != null && tc.Status == ETranscodeStatus.ErrorAbort)
			{
				ShowJobState(tc.ID, tc.ErrorMessage);
			}
			TransferNext();
		}

		void TransferChanged(TransferEventArgs te)
		{
			ITransfer tf = transferMgr.Items[te.TransferID];
			if (tf != null && tf.Status == ETransferStatus.Inprogress)
			{
				ShowJobState(tf.ID, string.Format(ResourceMgr.Main.Localized("Transferring {0}%"), Percent(tf.BytesProcessed, tf.TotalSizeInBytes)));
			}
		}

		void TransferCompleted(TransferEventArgs te)
		{
			ITransfer tf = transferMgr.Items[te.TransferID];
			if (tf != null && tf.Status == ETransferStatus.Completed)
			{
				ShowJobState(tf.ID, ResourceMgr.Main.Localized("Done"));
			}
			else if (tf != null && tf.Status == ETransferStatus.ErrorAbort)
			{
				ShowJobState(tf.ID, tf.ErrorMessage);
			}
			TransferNext();
		}

		/// <summary>
		/// The track list row of the media item with that ID (an empty row if there is none).
		/// </summary>
		SNItem FindRow(string id)
		{
			foreach (SNItem item in fileListView.Items)
			{
				MediaItem mi = item.Tag as MediaItem;
				if (mi != null && mi.ID == id)
				{
					return item;
				}
			}
			return new SNItem();
		}

		void ShowJobState(string id, string text)
		{
			FindRow(id).SubItems[fileProgressColumn].Text = text;
		}

		static long Percent(long done, long total)
		{
			return total > 0 ? Math.Min(100, done * 100 / total) : 0;
		}

		/// <summary>
		/// Queues the copy of every finished re-encode to the phone's music folder, under the name
		/// the track gets there. Once no job waits or runs, empties both queues, removes the
		/// re-encoded temp files that are not kept and brings the lists, labels and buttons back to
		/// idle; the rows of failed tracks keep their error.
		/// </summary>
		void TransferNext()
		{
			bool busy = false;
			Hashtable errors = new Hashtable();
			for (int i = 0; i < transcodeMgr.Items.Count; i++)
			{
				ITranscode tc = transcodeMgr.Items[i];
				MediaItem mi = FindRow(tc.ID).Tag as MediaItem;
				if (tc.Status == ETranscodeStatus.Completed && mi != null && transferMgr.Items.FindByID(tc.ID) < 0)
				{
					transferMgr.Add(tc.ID, tc.DestinationFilePath, CreateTransferFilePath(mi, Path.Combine(transferPathRoot, defaultPathForPhoneFiles), CreateMediaFileName(mi)));
					transferMgr.StartTopJob();
					ShowJobState(tc.ID, string.Format(ResourceMgr.Main.Localized("Transferring {0}%"), 0));
				}
				busy |= tc.Status == ETranscodeStatus.NotStarted || tc.Status == ETranscodeStatus.Inprogress;
				if (tc.Status == ETranscodeStatus.ErrorAbort)
				{
					errors[tc.ID] = tc.ErrorMessage;
				}
			}
			for (int i = 0; i < transferMgr.Items.Count; i++)
			{
				ITransfer tf = transferMgr.Items[i];
				busy |= tf.Status == ETransferStatus.NotStarted || tf.Status == ETransferStatus.Inprogress;
				if (tf.Status == ETransferStatus.ErrorAbort)
				{
					errors[tf.ID] = tf.ErrorMessage;
				}
			}
			if (busy || !RippingOrTransfering())
			{
				return;
			}

			transcodeMgr.Clear();
			transferMgr.Clear();
			if (!saveTranscodedFiles)
			{
				try
				{
					Directory.Delete(Path.Combine(tempPath, hiddenFolderName), true);
				}
				catch
				{
				}
			}

			shuffleAdd = false;
			shuffleAndFill = false;
			fileListLabel.Text = "";
			shuffleButton.Enabled = false;
			shuffleFillButton.Enabled = false;
			addButton.Enabled = false;
			sourceFolderView_AfterSelect(sourceFolderView, new TreeViewEventArgs(sourceFolderView.SelectedNode));
			UpdateTransferListView();
			UpdateFileListView();
			UpdateButtonStates();
			foreach (DictionaryEntry error in errors)
			{
				ShowJobState((string)error.Key, (string)error.Value);
			}
		}
	}
}
