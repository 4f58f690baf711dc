using System;
using System.Windows.Forms;

namespace CommonGUI
{
	/// <summary>
	/// A node in the selection of an SNFolderView.
	/// </summary>
	public class SNTreeNodeWrapper
	{
		TreeNode node;

		public SNTreeNodeWrapper(TreeNode node)
		{
			this.node = node;
		}

		public TreeNode Node
		{
			get { return node; }
		}
	}
}
