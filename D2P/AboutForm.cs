/*
 * Shows a fixed-size about dialog whose layout, text and images all come from localized resources
 * in InitializeComponent. On load it fills one label with the application's product version and
 * another with cddbVersion, which the caller must set before the form loads. Clicking the link
 * label hands its text to the shell's open verb.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;

namespace D2P
{
	/// Implements the simple about box.
	public class AboutForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label verlabel;
        private System.Windows.Forms.Label graceVerLabel;
        private System.Windows.Forms.Label gracenoteVersionLabel;
        private System.Windows.Forms.TextBox copyrightTextBox;
        private System.Windows.Forms.TextBox noticeTextBox;
        private System.Windows.Forms.LinkLabel sonyLink;
        /// <summary>
        /// Read only in AboutForm_Load, so changes made after the form loads are not shown.
        /// </summary>
        public string cddbVersion;

		/// Required designer variable.
		private System.ComponentModel.Container components = null;

		/// Constructor.
		public AboutForm()
		{
        InitializeComponent();
		}

		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// Necessary initialization.
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutForm));
            this.OKButton = new System.Windows.Forms.Button();
            this.versionLabel = new System.Windows.Forms.Label();
            this.verlabel = new System.Windows.Forms.Label();
            this.graceVerLabel = new System.Windows.Forms.Label();
            this.gracenoteVersionLabel = new System.Windows.Forms.Label();
            this.copyrightTextBox = new System.Windows.Forms.TextBox();
            this.noticeTextBox = new System.Windows.Forms.TextBox();
            this.sonyLink = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.AccessibleDescription = resources.GetString("OKButton.AccessibleDescription");
            this.OKButton.AccessibleName = resources.GetString("OKButton.AccessibleName");
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OKButton.Anchor")));
            this.OKButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OKButton.BackgroundImage")));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OKButton.Dock")));
            this.OKButton.Enabled = ((bool)(resources.GetObject("OKButton.Enabled")));
            this.OKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OKButton.FlatStyle")));
            this.OKButton.Font = ((System.Drawing.Font)(resources.GetObject("OKButton.Font")));
            this.OKButton.Image = ((System.Drawing.Image)(resources.GetObject("OKButton.Image")));
            this.OKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKButton.ImageAlign")));
            this.OKButton.ImageIndex = ((int)(resources.GetObject("OKButton.ImageIndex")));
            this.OKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OKButton.ImeMode")));
            this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
            this.OKButton.Name = "OKButton";
            this.OKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OKButton.RightToLeft")));
            this.OKButton.Size = ((System.Drawing.Size)(resources.GetObject("OKButton.Size")));
            this.OKButton.TabIndex = ((int)(resources.GetObject("OKButton.TabIndex")));
            this.OKButton.Text = resources.GetString("OKButton.Text");
            this.OKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKButton.TextAlign")));
            this.OKButton.Visible = ((bool)(resources.GetObject("OKButton.Visible")));
            // 
            // versionLabel
            // 
            this.versionLabel.AccessibleDescription = resources.GetString("versionLabel.AccessibleDescription");
            this.versionLabel.AccessibleName = resources.GetString("versionLabel.AccessibleName");
            this.versionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("versionLabel.Anchor")));
            this.versionLabel.AutoSize = ((bool)(resources.GetObject("versionLabel.AutoSize")));
            this.versionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("versionLabel.Dock")));
            this.versionLabel.Enabled = ((bool)(resources.GetObject("versionLabel.Enabled")));
            this.versionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.versionLabel.Font = ((System.Drawing.Font)(resources.GetObject("versionLabel.Font")));
            this.versionLabel.Image = ((System.Drawing.Image)(resources.GetObject("versionLabel.Image")));
            this.versionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("versionLabel.ImageAlign")));
            this.versionLabel.ImageIndex = ((int)(resources.GetObject("versionLabel.ImageIndex")));
            this.versionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("versionLabel.ImeMode")));
            this.versionLabel.Location = ((System.Drawing.Point)(resources.GetObject("versionLabel.Location")));
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("versionLabel.RightToLeft")));
            this.versionLabel.Size = ((System.Drawing.Size)(resources.GetObject("versionLabel.Size")));
            this.versionLabel.TabIndex = ((int)(resources.GetObject("versionLabel.TabIndex")));
            this.versionLabel.Text = resources.GetString("versionLabel.Text");
            this.versionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("versionLabel.TextAlign")));
            this.versionLabel.Visible = ((bool)(resources.GetObject("versionLabel.Visible")));
            // 
            // verlabel
            // 
            this.verlabel.AccessibleDescription = resources.GetString("verlabel.AccessibleDescription");
            this.verlabel.AccessibleName = resources.GetString("verlabel.AccessibleName");
            this.verlabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("verlabel.Anchor")));
            this.verlabel.AutoSize = ((bool)(resources.GetObject("verlabel.AutoSize")));
            this.verlabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("verlabel.Dock")));
            this.verlabel.Enabled = ((bool)(resources.GetObject("verlabel.Enabled")));
            this.verlabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.verlabel.Font = ((System.Drawing.Font)(resources.GetObject("verlabel.Font")));
            this.verlabel.Image = ((System.Drawing.Image)(resources.GetObject("verlabel.Image")));
            this.verlabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("verlabel.ImageAlign")));
            this.verlabel.ImageIndex = ((int)(resources.GetObject("verlabel.ImageIndex")));
            this.verlabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("verlabel.ImeMode")));
            this.verlabel.Location = ((System.Drawing.Point)(resources.GetObject("verlabel.Location")));
            this.verlabel.Name = "verlabel";
            this.verlabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("verlabel.RightToLeft")));
            this.verlabel.Size = ((System.Drawing.Size)(resources.GetObject("verlabel.Size")));
            this.verlabel.TabIndex = ((int)(resources.GetObject("verlabel.TabIndex")));
            this.verlabel.Text = resources.GetString("verlabel.Text");
            this.verlabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("verlabel.TextAlign")));
            this.verlabel.Visible = ((bool)(resources.GetObject("verlabel.Visible")));
            // 
            // graceVerLabel
            // 
            this.graceVerLabel.AccessibleDescription = resources.GetString("graceVerLabel.AccessibleDescription");
            this.graceVerLabel.AccessibleName = resources.GetString("graceVerLabel.AccessibleName");
            this.graceVerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("graceVerLabel.Anchor")));
            this.graceVerLabel.AutoSize = ((bool)(resources.GetObject("graceVerLabel.AutoSize")));
            this.graceVerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("graceVerLabel.Dock")));
            this.graceVerLabel.Enabled = ((bool)(resources.GetObject("graceVerLabel.Enabled")));
            this.graceVerLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.graceVerLabel.Font = ((System.Drawing.Font)(resources.GetObject("graceVerLabel.Font")));
            this.graceVerLabel.Image = ((System.Drawing.Image)(resources.GetObject("graceVerLabel.Image")));
            this.graceVerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("graceVerLabel.ImageAlign")));
            this.graceVerLabel.ImageIndex = ((int)(resources.GetObject("graceVerLabel.ImageIndex")));
            this.graceVerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("graceVerLabel.ImeMode")));
            this.graceVerLabel.Location = ((System.Drawing.Point)(resources.GetObject("graceVerLabel.Location")));
            this.graceVerLabel.Name = "graceVerLabel";
            this.graceVerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("graceVerLabel.RightToLeft")));
            this.graceVerLabel.Size = ((System.Drawing.Size)(resources.GetObject("graceVerLabel.Size")));
            this.graceVerLabel.TabIndex = ((int)(resources.GetObject("graceVerLabel.TabIndex")));
            this.graceVerLabel.Text = resources.GetString("graceVerLabel.Text");
            this.graceVerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("graceVerLabel.TextAlign")));
            this.graceVerLabel.Visible = ((bool)(resources.GetObject("graceVerLabel.Visible")));
            // 
            // gracenoteVersionLabel
            // 
            this.gracenoteVersionLabel.AccessibleDescription = resources.GetString("gracenoteVersionLabel.AccessibleDescription");
            this.gracenoteVersionLabel.AccessibleName = resources.GetString("gracenoteVersionLabel.AccessibleName");
            this.gracenoteVersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gracenoteVersionLabel.Anchor")));
            this.gracenoteVersionLabel.AutoSize = ((bool)(resources.GetObject("gracenoteVersionLabel.AutoSize")));
            this.gracenoteVersionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gracenoteVersionLabel.Dock")));
            this.gracenoteVersionLabel.Enabled = ((bool)(resources.GetObject("gracenoteVersionLabel.Enabled")));
            this.gracenoteVersionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gracenoteVersionLabel.Font = ((System.Drawing.Font)(resources.GetObject("gracenoteVersionLabel.Font")));
            this.gracenoteVersionLabel.Image = ((System.Drawing.Image)(resources.GetObject("gracenoteVersionLabel.Image")));
            this.gracenoteVersionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("gracenoteVersionLabel.ImageAlign")));
            this.gracenoteVersionLabel.ImageIndex = ((int)(resources.GetObject("gracenoteVersionLabel.ImageIndex")));
            this.gracenoteVersionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gracenoteVersionLabel.ImeMode")));
            this.gracenoteVersionLabel.Location = ((System.Drawing.Point)(resources.GetObject("gracenoteVersionLabel.Location")));
            this.gracenoteVersionLabel.Name = "gracenoteVersionLabel";
            this.gracenoteVersionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gracenoteVersionLabel.RightToLeft")));
            this.gracenoteVersionLabel.Size = ((System.Drawing.Size)(resources.GetObject("gracenoteVersionLabel.Size")));
            this.gracenoteVersionLabel.TabIndex = ((int)(resources.GetObject("gracenoteVersionLabel.TabIndex")));
            this.gracenoteVersionLabel.Text = resources.GetString("gracenoteVersionLabel.Text");
            this.gracenoteVersionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("gracenoteVersionLabel.TextAlign")));
            this.gracenoteVersionLabel.Visible = ((bool)(resources.GetObject("gracenoteVersionLabel.Visible")));
            // 
            // copyrightTextBox
            // 
            this.copyrightTextBox.AccessibleDescription = resources.GetString("copyrightTextBox.AccessibleDescription");
            this.copyrightTextBox.AccessibleName = resources.GetString("copyrightTextBox.AccessibleName");
            this.copyrightTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("copyrightTextBox.Anchor")));
            this.copyrightTextBox.AutoSize = ((bool)(resources.GetObject("copyrightTextBox.AutoSize")));
            this.copyrightTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.copyrightTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("copyrightTextBox.BackgroundImage")));
            this.copyrightTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.copyrightTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("copyrightTextBox.Dock")));
            this.copyrightTextBox.Enabled = ((bool)(resources.GetObject("copyrightTextBox.Enabled")));
            this.copyrightTextBox.Font = ((System.Drawing.Font)(resources.GetObject("copyrightTextBox.Font")));
            this.copyrightTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("copyrightTextBox.ImeMode")));
            this.copyrightTextBox.Location = ((System.Drawing.Point)(resources.GetObject("copyrightTextBox.Location")));
            this.copyrightTextBox.MaxLength = ((int)(resources.GetObject("copyrightTextBox.MaxLength")));
            this.copyrightTextBox.Multiline = ((bool)(resources.GetObject("copyrightTextBox.Multiline")));
            this.copyrightTextBox.Name = "copyrightTextBox";
            this.copyrightTextBox.PasswordChar = ((char)(resources.GetObject("copyrightTextBox.PasswordChar")));
            this.copyrightTextBox.ReadOnly = true;
            this.copyrightTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("copyrightTextBox.RightToLeft")));
            this.copyrightTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("copyrightTextBox.ScrollBars")));
            this.copyrightTextBox.Size = ((System.Drawing.Size)(resources.GetObject("copyrightTextBox.Size")));
            this.copyrightTextBox.TabIndex = ((int)(resources.GetObject("copyrightTextBox.TabIndex")));
            this.copyrightTextBox.Text = resources.GetString("copyrightTextBox.Text");
            this.copyrightTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("copyrightTextBox.TextAlign")));
            this.copyrightTextBox.Visible = ((bool)(resources.GetObject("copyrightTextBox.Visible")));
            this.copyrightTextBox.WordWrap = ((bool)(resources.GetObject("copyrightTextBox.WordWrap")));
            // 
            // noticeTextBox
            // 
            this.noticeTextBox.AccessibleDescription = resources.GetString("noticeTextBox.AccessibleDescription");
            this.noticeTextBox.AccessibleName = resources.GetString("noticeTextBox.AccessibleName");
            this.noticeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("noticeTextBox.Anchor")));
            this.noticeTextBox.AutoSize = ((bool)(resources.GetObject("noticeTextBox.AutoSize")));
            this.noticeTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.noticeTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("noticeTextBox.BackgroundImage")));
            this.noticeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.noticeTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("noticeTextBox.Dock")));
            this.noticeTextBox.Enabled = ((bool)(resources.GetObject("noticeTextBox.Enabled")));
            this.noticeTextBox.Font = ((System.Drawing.Font)(resources.GetObject("noticeTextBox.Font")));
            this.noticeTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("noticeTextBox.ImeMode")));
            this.noticeTextBox.Location = ((System.Drawing.Point)(resources.GetObject("noticeTextBox.Location")));
            this.noticeTextBox.MaxLength = ((int)(resources.GetObject("noticeTextBox.MaxLength")));
            this.noticeTextBox.Multiline = ((bool)(resources.GetObject("noticeTextBox.Multiline")));
            this.noticeTextBox.Name = "noticeTextBox";
            this.noticeTextBox.PasswordChar = ((char)(resources.GetObject("noticeTextBox.PasswordChar")));
            this.noticeTextBox.ReadOnly = true;
            this.noticeTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("noticeTextBox.RightToLeft")));
            this.noticeTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("noticeTextBox.ScrollBars")));
            this.noticeTextBox.Size = ((System.Drawing.Size)(resources.GetObject("noticeTextBox.Size")));
            this.noticeTextBox.TabIndex = ((int)(resources.GetObject("noticeTextBox.TabIndex")));
            this.noticeTextBox.Text = resources.GetString("noticeTextBox.Text");
            this.noticeTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("noticeTextBox.TextAlign")));
            this.noticeTextBox.Visible = ((bool)(resources.GetObject("noticeTextBox.Visible")));
            this.noticeTextBox.WordWrap = ((bool)(resources.GetObject("noticeTextBox.WordWrap")));
            // 
            // sonyLink
            // 
            this.sonyLink.AccessibleDescription = resources.GetString("sonyLink.AccessibleDescription");
            this.sonyLink.AccessibleName = resources.GetString("sonyLink.AccessibleName");
            this.sonyLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sonyLink.Anchor")));
            this.sonyLink.AutoSize = ((bool)(resources.GetObject("sonyLink.AutoSize")));
            this.sonyLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sonyLink.Dock")));
            this.sonyLink.Enabled = ((bool)(resources.GetObject("sonyLink.Enabled")));
            this.sonyLink.Font = ((System.Drawing.Font)(resources.GetObject("sonyLink.Font")));
            this.sonyLink.Image = ((System.Drawing.Image)(resources.GetObject("sonyLink.Image")));
            this.sonyLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("sonyLink.ImageAlign")));
            this.sonyLink.ImageIndex = ((int)(resources.GetObject("sonyLink.ImageIndex")));
            this.sonyLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sonyLink.ImeMode")));
            this.sonyLink.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("sonyLink.LinkArea")));
            this.sonyLink.Location = ((System.Drawing.Point)(resources.GetObject("sonyLink.Location")));
            this.sonyLink.Name = "sonyLink";
            this.sonyLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sonyLink.RightToLeft")));
            this.sonyLink.Size = ((System.Drawing.Size)(resources.GetObject("sonyLink.Size")));
            this.sonyLink.TabIndex = ((int)(resources.GetObject("sonyLink.TabIndex")));
            this.sonyLink.TabStop = true;
            this.sonyLink.Text = resources.GetString("sonyLink.Text");
            this.sonyLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("sonyLink.TextAlign")));
            this.sonyLink.Visible = ((bool)(resources.GetObject("sonyLink.Visible")));
            this.sonyLink.VisitedLinkColor = System.Drawing.Color.Black;
            this.sonyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.sonyLink_LinkClicked);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.OKButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.sonyLink);
            this.Controls.Add(this.noticeTextBox);
            this.Controls.Add(this.copyrightTextBox);
            this.Controls.Add(this.graceVerLabel);
            this.Controls.Add(this.gracenoteVersionLabel);
            this.Controls.Add(this.verlabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.OKButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "AboutForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.ResumeLayout(false);

		}	
		
        /// <summary>
        /// Win32 show command that activates the window and shows it at its current size and
        /// position.
        /// </summary>
        private const int SW_SHOW = 5;
        [DllImport("shell32.dll", EntryPoint="ShellExecuteW", CharSet=CharSet.Unicode)]
        private static extern IntPtr PrivateShellExecute(IntPtr hwnd, string lpVerb, string lpFile,
                                         string lpParameters, string lpDirectory, int nShowCmd);

        private void sonyLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The whole label Text, not just its LinkArea, is passed as the file or address to
            // open; the returned value is not checked.
            PrivateShellExecute(IntPtr.Zero, "open", sonyLink.Text, string.Empty, string.Empty, SW_SHOW);
            // Marks the link visited so it is drawn in VisitedLinkColor, which is black here.
            sonyLink.LinkVisited = true;
        }

        private void AboutForm_Load(object sender, System.EventArgs e)
        {
            verlabel.Text = System.Windows.Forms.Application.ProductVersion;
            graceVerLabel.Text = cddbVersion;
        }
	}
}
