using System;
using System.Windows.Forms;

namespace CommonGUI
{
	/// <summary>
	/// The horizontal scroll bar of an SNListView: Value is how many pixels the columns are
	/// scrolled to the left.
	/// </summary>
	public class SNHScrollBar : HScrollBar
	{
	}
}
