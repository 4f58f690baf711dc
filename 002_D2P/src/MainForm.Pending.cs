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
	}
}
