// TEMPORARY, removed once every part has landed. Declarations of every MainForm member the first commit calls and no part
// holds (GAPS.md 3.2), so that the parts can be written side by side. Each part deletes from here every member
// you implement, and this file once it is empty.
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonGUI;

namespace D2P
{
	public partial class MainForm
	{
		// --- start / window (issue 4, 10) ---
		// --- preview (issue 8) ---
		// --- source and track list (issue 5) ---
		private void UpdateSource() { throw new NotImplementedException(); }
		private void UpdateSourceAsync() { throw new NotImplementedException(); }
		private void SelectSource() { throw new NotImplementedException(); }
		private void addButton_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
		private void ImportAllFilesAndFolders(string[] paths) { throw new NotImplementedException(); }
		private void UpdateFileListView() { throw new NotImplementedException(); }
		private void UpdateFileListView(bool newcontents) { throw new NotImplementedException(); }
		private void UpdateFileListViewAsync() { throw new NotImplementedException(); }
		private void UpdateSelectedStatus(ref MediaItemCollection items, ref SNListView listView, SNButton statusButton) { throw new NotImplementedException(); }
		private void UpdateButtonStates() { throw new NotImplementedException(); }
		internal static long EstimatedFileSize(MediaItem mediaItem) { throw new NotImplementedException(); }
		private void fileListView_ColumnClickedEvent(object source, ClickEventArgs e) { throw new NotImplementedException(); }
		private void fileListView_SelectedIndexChanged(object source, ClickEventArgs e) { throw new NotImplementedException(); }
		private void fileListView_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
		// --- CD (issue 7) ---
		private void cddbResubmitButton_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
		// --- transfer and phone list (issue 6) ---
	}
}
