/*
 * Builds the dialog in code within its constructor: a read-only, vertically scrolling text box
 * above a single OK button. Both are anchored so the text box stretches with the form while the
 * button stays in the bottom-right corner.
 */
namespace D2P
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Shows the privacy policy (resource "PrivacyPolicyText") read-only; OK closes it.
	/// </summary>
	public class PrivacyPolicy : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxPolicy;
		private System.Windows.Forms.Button buttonOK;

		public PrivacyPolicy()
		{
			this.textBoxPolicy = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			// Layout is held off until every control is set up and added; ResumeLayout(false) at
			// the end releases it without forcing an immediate layout pass.
			this.SuspendLayout();

			this.textBoxPolicy.Multiline = true;
			this.textBoxPolicy.ReadOnly = true;
			this.textBoxPolicy.ScrollBars = ScrollBars.Vertical;
			this.textBoxPolicy.Location = new Point(12, 12);
			this.textBoxPolicy.Size = new Size(456, 300);
			this.textBoxPolicy.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxPolicy.Text = CommonGUI.ResourceMgr.Main.Localized("PrivacyPolicyText");

			this.buttonOK.Text = CommonGUI.ResourceMgr.Main.Localized("OK");
			this.buttonOK.DialogResult = DialogResult.OK;
			// Keeps a 12-pixel margin: 480 - 12 - 75 = 393 from the left, and 12 + 300 + 12 = 324
			// down, just below the text box.
			this.buttonOK.Location = new Point(393, 324);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			this.AcceptButton = this.buttonOK;
			// Enter and Escape both act as OK, so either key closes the dialog with
			// DialogResult.OK.
			this.CancelButton = this.buttonOK;
			this.ClientSize = new Size(480, 359);
			this.Controls.Add(this.textBoxPolicy);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = CommonGUI.ResourceMgr.Main.Localized("Privacy Policy");
			this.ResumeLayout(false);
		}
	}
}
