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
		// --- CD (issue 7) ---
		// --- transfer and phone list (issue 6) ---
		private void UpdateTransferListView() { throw new NotImplementedException(); }
		private void UpdateTransferListViewAsync() { throw new NotImplementedException(); }
		private void createFolderButton_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
		private void transferListView_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
		private void transferListView_DoubleClick(object sender, EventArgs e) { throw new NotImplementedException(); }
		private void transferListView_ColumnClickedEvent(object source, ClickEventArgs e) { throw new NotImplementedException(); }
		private void transferListView_SelectedIndexChanged(object source, ClickEventArgs e) { throw new NotImplementedException(); }
		private void transferListView_ItemChangedEvent(object source, ChangedEventArgs e) { throw new NotImplementedException(); }
		// Handlers of the managers' static events (subscribed in the constructor; written by the transfer work)
		private void TranscodeMgr_Changed(object sender, EventArgs e) { throw new NotImplementedException(); }
		private void TranscodeMgr_Completed(object sender, EventArgs e) { throw new NotImplementedException(); }
		private void TransferMgr_Changed(object sender, EventArgs e) { throw new NotImplementedException(); }
		private void TransferMgr_Completed(object sender, EventArgs e) { throw new NotImplementedException(); }
	}
}
