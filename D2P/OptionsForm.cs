/*
 * Copies a shared name/value settings collection into text boxes and check boxes on load, checks
 * the proxy host, proxy port and timeout, and writes the values back into the same collection when
 * the dialog closes with OK. Because each text box has validation switched off, moving focus never
 * triggers a check. The checks run only in the OK handler, which validates one control at a time
 * and shows the first failure in the red label. Cancel reloads the fields from the collection, and
 * nothing is written back.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using CommonGUI;
using System.Text;

namespace D2P
{
	/// <summary>
	/// Options Dialog: Edit config settings from a Form
	/// </summary>
    public class OptionsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox networkingGroupBox;
        private System.Windows.Forms.Label webProxyLabel;
        private System.Windows.Forms.Label proxyPortLabel;
        private System.Windows.Forms.TextBox webProxyTextBox;
        private System.Windows.Forms.TextBox webProxyPortTextBox;
        private System.Windows.Forms.TextBox timeoutTextBox;
        private System.Windows.Forms.Label timeoutLabel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox otherGroupBox;
        private System.Windows.Forms.Label errorMsgLabel;
        private System.Windows.Forms.CheckBox cddbEnabledCheckBox;
        private System.Windows.Forms.CheckBox warningCheckBox;
        private System.Windows.Forms.CheckBox regionalOptionsCheckBox;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Stores and returns the caller's collection object, so anything the Closed handler writes
        /// is seen through the caller's own reference. It must be set before the form loads.
        /// </summary>
        public System.Collections.Specialized.NameValueCollection ConfigSettings
        {
            get
            {
                return configSettings;
            }
            set
            {
                configSettings = value;
            }
        }
		private System.Collections.Specialized.NameValueCollection configSettings;

        public OptionsForm()
        {
            InitializeComponent();
            
            // Clears whatever text the resources gave the label so no error shows until a
            // validation fails.
            errorMsgLabel.Text = "";
        }

        /// <summary>
        /// The components container owns the tooltip, so disposing it releases the tooltip along
        /// with the form.
        /// </summary>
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



        #region Windows Form Designer generated code
        /// <summary>
        /// Layout and text come from the form's resources. The three text boxes get
        /// CausesValidation false here, so their Validating handlers stay quiet while the user tabs
        /// around. AcceptButton routes Enter to okButton_Click, and CancelButton routes Escape to
        /// the Cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OptionsForm));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.networkingGroupBox = new System.Windows.Forms.GroupBox();
            this.cddbEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.timeoutTextBox = new System.Windows.Forms.TextBox();
            this.timeoutLabel = new System.Windows.Forms.Label();
            this.webProxyPortTextBox = new System.Windows.Forms.TextBox();
            this.webProxyTextBox = new System.Windows.Forms.TextBox();
            this.proxyPortLabel = new System.Windows.Forms.Label();
            this.webProxyLabel = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.otherGroupBox = new System.Windows.Forms.GroupBox();
            this.regionalOptionsCheckBox = new System.Windows.Forms.CheckBox();
            this.warningCheckBox = new System.Windows.Forms.CheckBox();
            this.errorMsgLabel = new System.Windows.Forms.Label();
            this.networkingGroupBox.SuspendLayout();
            this.otherGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = resources.GetString("okButton.AccessibleDescription");
            this.okButton.AccessibleName = resources.GetString("okButton.AccessibleName");
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("okButton.Anchor")));
            this.okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("okButton.BackgroundImage")));
            this.okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("okButton.Dock")));
            this.okButton.Enabled = ((bool)(resources.GetObject("okButton.Enabled")));
            this.okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("okButton.FlatStyle")));
            this.okButton.Font = ((System.Drawing.Font)(resources.GetObject("okButton.Font")));
            this.okButton.Image = ((System.Drawing.Image)(resources.GetObject("okButton.Image")));
            this.okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okButton.ImageAlign")));
            this.okButton.ImageIndex = ((int)(resources.GetObject("okButton.ImageIndex")));
            this.okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("okButton.ImeMode")));
            this.okButton.Location = ((System.Drawing.Point)(resources.GetObject("okButton.Location")));
            this.okButton.Name = "okButton";
            this.okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("okButton.RightToLeft")));
            this.okButton.Size = ((System.Drawing.Size)(resources.GetObject("okButton.Size")));
            this.okButton.TabIndex = ((int)(resources.GetObject("okButton.TabIndex")));
            this.okButton.Text = resources.GetString("okButton.Text");
            this.okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okButton.TextAlign")));
            this.toolTip.SetToolTip(this.okButton, resources.GetString("okButton.ToolTip"));
            this.okButton.Visible = ((bool)(resources.GetObject("okButton.Visible")));
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = resources.GetString("cancelButton.AccessibleDescription");
            this.cancelButton.AccessibleName = resources.GetString("cancelButton.AccessibleName");
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancelButton.Anchor")));
            this.cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.BackgroundImage")));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancelButton.Dock")));
            this.cancelButton.Enabled = ((bool)(resources.GetObject("cancelButton.Enabled")));
            this.cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cancelButton.FlatStyle")));
            this.cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("cancelButton.Font")));
            this.cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("cancelButton.Image")));
            this.cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.ImageAlign")));
            this.cancelButton.ImageIndex = ((int)(resources.GetObject("cancelButton.ImageIndex")));
            this.cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cancelButton.ImeMode")));
            this.cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("cancelButton.Location")));
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cancelButton.RightToLeft")));
            this.cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("cancelButton.Size")));
            this.cancelButton.TabIndex = ((int)(resources.GetObject("cancelButton.TabIndex")));
            this.cancelButton.Text = resources.GetString("cancelButton.Text");
            this.cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.TextAlign")));
            this.toolTip.SetToolTip(this.cancelButton, resources.GetString("cancelButton.ToolTip"));
            this.cancelButton.Visible = ((bool)(resources.GetObject("cancelButton.Visible")));
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // networkingGroupBox
            // 
            this.networkingGroupBox.AccessibleDescription = resources.GetString("networkingGroupBox.AccessibleDescription");
            this.networkingGroupBox.AccessibleName = resources.GetString("networkingGroupBox.AccessibleName");
            this.networkingGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("networkingGroupBox.Anchor")));
            this.networkingGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("networkingGroupBox.BackgroundImage")));
            this.networkingGroupBox.Controls.Add(this.cddbEnabledCheckBox);
            this.networkingGroupBox.Controls.Add(this.timeoutTextBox);
            this.networkingGroupBox.Controls.Add(this.timeoutLabel);
            this.networkingGroupBox.Controls.Add(this.webProxyPortTextBox);
            this.networkingGroupBox.Controls.Add(this.webProxyTextBox);
            this.networkingGroupBox.Controls.Add(this.proxyPortLabel);
            this.networkingGroupBox.Controls.Add(this.webProxyLabel);
            this.networkingGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("networkingGroupBox.Dock")));
            this.networkingGroupBox.Enabled = ((bool)(resources.GetObject("networkingGroupBox.Enabled")));
            this.networkingGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.networkingGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("networkingGroupBox.Font")));
            this.networkingGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("networkingGroupBox.ImeMode")));
            this.networkingGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("networkingGroupBox.Location")));
            this.networkingGroupBox.Name = "networkingGroupBox";
            this.networkingGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("networkingGroupBox.RightToLeft")));
            this.networkingGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("networkingGroupBox.Size")));
            this.networkingGroupBox.TabIndex = ((int)(resources.GetObject("networkingGroupBox.TabIndex")));
            this.networkingGroupBox.TabStop = false;
            this.networkingGroupBox.Text = resources.GetString("networkingGroupBox.Text");
            this.toolTip.SetToolTip(this.networkingGroupBox, resources.GetString("networkingGroupBox.ToolTip"));
            this.networkingGroupBox.Visible = ((bool)(resources.GetObject("networkingGroupBox.Visible")));
            // 
            // cddbEnabledCheckBox
            // 
            this.cddbEnabledCheckBox.AccessibleDescription = resources.GetString("cddbEnabledCheckBox.AccessibleDescription");
            this.cddbEnabledCheckBox.AccessibleName = resources.GetString("cddbEnabledCheckBox.AccessibleName");
            this.cddbEnabledCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cddbEnabledCheckBox.Anchor")));
            this.cddbEnabledCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cddbEnabledCheckBox.Appearance")));
            this.cddbEnabledCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cddbEnabledCheckBox.BackgroundImage")));
            this.cddbEnabledCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cddbEnabledCheckBox.CheckAlign")));
            this.cddbEnabledCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cddbEnabledCheckBox.Dock")));
            this.cddbEnabledCheckBox.Enabled = ((bool)(resources.GetObject("cddbEnabledCheckBox.Enabled")));
            this.cddbEnabledCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cddbEnabledCheckBox.FlatStyle")));
            this.cddbEnabledCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("cddbEnabledCheckBox.Font")));
            this.cddbEnabledCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("cddbEnabledCheckBox.Image")));
            this.cddbEnabledCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cddbEnabledCheckBox.ImageAlign")));
            this.cddbEnabledCheckBox.ImageIndex = ((int)(resources.GetObject("cddbEnabledCheckBox.ImageIndex")));
            this.cddbEnabledCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cddbEnabledCheckBox.ImeMode")));
            this.cddbEnabledCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("cddbEnabledCheckBox.Location")));
            this.cddbEnabledCheckBox.Name = "cddbEnabledCheckBox";
            this.cddbEnabledCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cddbEnabledCheckBox.RightToLeft")));
            this.cddbEnabledCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("cddbEnabledCheckBox.Size")));
            this.cddbEnabledCheckBox.TabIndex = ((int)(resources.GetObject("cddbEnabledCheckBox.TabIndex")));
            this.cddbEnabledCheckBox.Text = resources.GetString("cddbEnabledCheckBox.Text");
            this.cddbEnabledCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cddbEnabledCheckBox.TextAlign")));
            this.toolTip.SetToolTip(this.cddbEnabledCheckBox, resources.GetString("cddbEnabledCheckBox.ToolTip"));
            this.cddbEnabledCheckBox.Visible = ((bool)(resources.GetObject("cddbEnabledCheckBox.Visible")));
            // 
            // timeoutTextBox
            // 
            this.timeoutTextBox.AccessibleDescription = resources.GetString("timeoutTextBox.AccessibleDescription");
            this.timeoutTextBox.AccessibleName = resources.GetString("timeoutTextBox.AccessibleName");
            this.timeoutTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timeoutTextBox.Anchor")));
            this.timeoutTextBox.AutoSize = ((bool)(resources.GetObject("timeoutTextBox.AutoSize")));
            this.timeoutTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("timeoutTextBox.BackgroundImage")));
            this.timeoutTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.timeoutTextBox.CausesValidation = false;
            this.timeoutTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timeoutTextBox.Dock")));
            this.timeoutTextBox.Enabled = ((bool)(resources.GetObject("timeoutTextBox.Enabled")));
            this.timeoutTextBox.Font = ((System.Drawing.Font)(resources.GetObject("timeoutTextBox.Font")));
            this.timeoutTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timeoutTextBox.ImeMode")));
            this.timeoutTextBox.Location = ((System.Drawing.Point)(resources.GetObject("timeoutTextBox.Location")));
            this.timeoutTextBox.MaxLength = ((int)(resources.GetObject("timeoutTextBox.MaxLength")));
            this.timeoutTextBox.Multiline = ((bool)(resources.GetObject("timeoutTextBox.Multiline")));
            this.timeoutTextBox.Name = "timeoutTextBox";
            this.timeoutTextBox.PasswordChar = ((char)(resources.GetObject("timeoutTextBox.PasswordChar")));
            this.timeoutTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timeoutTextBox.RightToLeft")));
            this.timeoutTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("timeoutTextBox.ScrollBars")));
            this.timeoutTextBox.Size = ((System.Drawing.Size)(resources.GetObject("timeoutTextBox.Size")));
            this.timeoutTextBox.TabIndex = ((int)(resources.GetObject("timeoutTextBox.TabIndex")));
            this.timeoutTextBox.Text = resources.GetString("timeoutTextBox.Text");
            this.timeoutTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("timeoutTextBox.TextAlign")));
            this.toolTip.SetToolTip(this.timeoutTextBox, resources.GetString("timeoutTextBox.ToolTip"));
            this.timeoutTextBox.Visible = ((bool)(resources.GetObject("timeoutTextBox.Visible")));
            this.timeoutTextBox.WordWrap = ((bool)(resources.GetObject("timeoutTextBox.WordWrap")));
            this.timeoutTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.timeoutTextBox_Validating);
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.AccessibleDescription = resources.GetString("timeoutLabel.AccessibleDescription");
            this.timeoutLabel.AccessibleName = resources.GetString("timeoutLabel.AccessibleName");
            this.timeoutLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timeoutLabel.Anchor")));
            this.timeoutLabel.AutoSize = ((bool)(resources.GetObject("timeoutLabel.AutoSize")));
            this.timeoutLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timeoutLabel.Dock")));
            this.timeoutLabel.Enabled = ((bool)(resources.GetObject("timeoutLabel.Enabled")));
            this.timeoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.timeoutLabel.Font = ((System.Drawing.Font)(resources.GetObject("timeoutLabel.Font")));
            this.timeoutLabel.Image = ((System.Drawing.Image)(resources.GetObject("timeoutLabel.Image")));
            this.timeoutLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("timeoutLabel.ImageAlign")));
            this.timeoutLabel.ImageIndex = ((int)(resources.GetObject("timeoutLabel.ImageIndex")));
            this.timeoutLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timeoutLabel.ImeMode")));
            this.timeoutLabel.Location = ((System.Drawing.Point)(resources.GetObject("timeoutLabel.Location")));
            this.timeoutLabel.Name = "timeoutLabel";
            this.timeoutLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timeoutLabel.RightToLeft")));
            this.timeoutLabel.Size = ((System.Drawing.Size)(resources.GetObject("timeoutLabel.Size")));
            this.timeoutLabel.TabIndex = ((int)(resources.GetObject("timeoutLabel.TabIndex")));
            this.timeoutLabel.Text = resources.GetString("timeoutLabel.Text");
            this.timeoutLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("timeoutLabel.TextAlign")));
            this.toolTip.SetToolTip(this.timeoutLabel, resources.GetString("timeoutLabel.ToolTip"));
            this.timeoutLabel.Visible = ((bool)(resources.GetObject("timeoutLabel.Visible")));
            // 
            // webProxyPortTextBox
            // 
            this.webProxyPortTextBox.AccessibleDescription = resources.GetString("webProxyPortTextBox.AccessibleDescription");
            this.webProxyPortTextBox.AccessibleName = resources.GetString("webProxyPortTextBox.AccessibleName");
            this.webProxyPortTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("webProxyPortTextBox.Anchor")));
            this.webProxyPortTextBox.AutoSize = ((bool)(resources.GetObject("webProxyPortTextBox.AutoSize")));
            this.webProxyPortTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("webProxyPortTextBox.BackgroundImage")));
            this.webProxyPortTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.webProxyPortTextBox.CausesValidation = false;
            this.webProxyPortTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("webProxyPortTextBox.Dock")));
            this.webProxyPortTextBox.Enabled = ((bool)(resources.GetObject("webProxyPortTextBox.Enabled")));
            this.webProxyPortTextBox.Font = ((System.Drawing.Font)(resources.GetObject("webProxyPortTextBox.Font")));
            this.webProxyPortTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("webProxyPortTextBox.ImeMode")));
            this.webProxyPortTextBox.Location = ((System.Drawing.Point)(resources.GetObject("webProxyPortTextBox.Location")));
            this.webProxyPortTextBox.MaxLength = ((int)(resources.GetObject("webProxyPortTextBox.MaxLength")));
            this.webProxyPortTextBox.Multiline = ((bool)(resources.GetObject("webProxyPortTextBox.Multiline")));
            this.webProxyPortTextBox.Name = "webProxyPortTextBox";
            this.webProxyPortTextBox.PasswordChar = ((char)(resources.GetObject("webProxyPortTextBox.PasswordChar")));
            this.webProxyPortTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("webProxyPortTextBox.RightToLeft")));
            this.webProxyPortTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("webProxyPortTextBox.ScrollBars")));
            this.webProxyPortTextBox.Size = ((System.Drawing.Size)(resources.GetObject("webProxyPortTextBox.Size")));
            this.webProxyPortTextBox.TabIndex = ((int)(resources.GetObject("webProxyPortTextBox.TabIndex")));
            this.webProxyPortTextBox.Text = resources.GetString("webProxyPortTextBox.Text");
            this.webProxyPortTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("webProxyPortTextBox.TextAlign")));
            this.toolTip.SetToolTip(this.webProxyPortTextBox, resources.GetString("webProxyPortTextBox.ToolTip"));
            this.webProxyPortTextBox.Visible = ((bool)(resources.GetObject("webProxyPortTextBox.Visible")));
            this.webProxyPortTextBox.WordWrap = ((bool)(resources.GetObject("webProxyPortTextBox.WordWrap")));
            this.webProxyPortTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.webProxyPortTextBox_Validating);
            // 
            // webProxyTextBox
            // 
            this.webProxyTextBox.AccessibleDescription = resources.GetString("webProxyTextBox.AccessibleDescription");
            this.webProxyTextBox.AccessibleName = resources.GetString("webProxyTextBox.AccessibleName");
            this.webProxyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("webProxyTextBox.Anchor")));
            this.webProxyTextBox.AutoSize = ((bool)(resources.GetObject("webProxyTextBox.AutoSize")));
            this.webProxyTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("webProxyTextBox.BackgroundImage")));
            this.webProxyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.webProxyTextBox.CausesValidation = false;
            this.webProxyTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("webProxyTextBox.Dock")));
            this.webProxyTextBox.Enabled = ((bool)(resources.GetObject("webProxyTextBox.Enabled")));
            this.webProxyTextBox.Font = ((System.Drawing.Font)(resources.GetObject("webProxyTextBox.Font")));
            this.webProxyTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("webProxyTextBox.ImeMode")));
            this.webProxyTextBox.Location = ((System.Drawing.Point)(resources.GetObject("webProxyTextBox.Location")));
            this.webProxyTextBox.MaxLength = ((int)(resources.GetObject("webProxyTextBox.MaxLength")));
            this.webProxyTextBox.Multiline = ((bool)(resources.GetObject("webProxyTextBox.Multiline")));
            this.webProxyTextBox.Name = "webProxyTextBox";
            this.webProxyTextBox.PasswordChar = ((char)(resources.GetObject("webProxyTextBox.PasswordChar")));
            this.webProxyTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("webProxyTextBox.RightToLeft")));
            this.webProxyTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("webProxyTextBox.ScrollBars")));
            this.webProxyTextBox.Size = ((System.Drawing.Size)(resources.GetObject("webProxyTextBox.Size")));
            this.webProxyTextBox.TabIndex = ((int)(resources.GetObject("webProxyTextBox.TabIndex")));
            this.webProxyTextBox.Text = resources.GetString("webProxyTextBox.Text");
            this.webProxyTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("webProxyTextBox.TextAlign")));
            this.toolTip.SetToolTip(this.webProxyTextBox, resources.GetString("webProxyTextBox.ToolTip"));
            this.webProxyTextBox.Visible = ((bool)(resources.GetObject("webProxyTextBox.Visible")));
            this.webProxyTextBox.WordWrap = ((bool)(resources.GetObject("webProxyTextBox.WordWrap")));
            this.webProxyTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.webProxyTextBox_Validating);
            // 
            // proxyPortLabel
            // 
            this.proxyPortLabel.AccessibleDescription = resources.GetString("proxyPortLabel.AccessibleDescription");
            this.proxyPortLabel.AccessibleName = resources.GetString("proxyPortLabel.AccessibleName");
            this.proxyPortLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("proxyPortLabel.Anchor")));
            this.proxyPortLabel.AutoSize = ((bool)(resources.GetObject("proxyPortLabel.AutoSize")));
            this.proxyPortLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("proxyPortLabel.Dock")));
            this.proxyPortLabel.Enabled = ((bool)(resources.GetObject("proxyPortLabel.Enabled")));
            this.proxyPortLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.proxyPortLabel.Font = ((System.Drawing.Font)(resources.GetObject("proxyPortLabel.Font")));
            this.proxyPortLabel.Image = ((System.Drawing.Image)(resources.GetObject("proxyPortLabel.Image")));
            this.proxyPortLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("proxyPortLabel.ImageAlign")));
            this.proxyPortLabel.ImageIndex = ((int)(resources.GetObject("proxyPortLabel.ImageIndex")));
            this.proxyPortLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("proxyPortLabel.ImeMode")));
            this.proxyPortLabel.Location = ((System.Drawing.Point)(resources.GetObject("proxyPortLabel.Location")));
            this.proxyPortLabel.Name = "proxyPortLabel";
            this.proxyPortLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("proxyPortLabel.RightToLeft")));
            this.proxyPortLabel.Size = ((System.Drawing.Size)(resources.GetObject("proxyPortLabel.Size")));
            this.proxyPortLabel.TabIndex = ((int)(resources.GetObject("proxyPortLabel.TabIndex")));
            this.proxyPortLabel.Text = resources.GetString("proxyPortLabel.Text");
            this.proxyPortLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("proxyPortLabel.TextAlign")));
            this.toolTip.SetToolTip(this.proxyPortLabel, resources.GetString("proxyPortLabel.ToolTip"));
            this.proxyPortLabel.Visible = ((bool)(resources.GetObject("proxyPortLabel.Visible")));
            // 
            // webProxyLabel
            // 
            this.webProxyLabel.AccessibleDescription = resources.GetString("webProxyLabel.AccessibleDescription");
            this.webProxyLabel.AccessibleName = resources.GetString("webProxyLabel.AccessibleName");
            this.webProxyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("webProxyLabel.Anchor")));
            this.webProxyLabel.AutoSize = ((bool)(resources.GetObject("webProxyLabel.AutoSize")));
            this.webProxyLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("webProxyLabel.Dock")));
            this.webProxyLabel.Enabled = ((bool)(resources.GetObject("webProxyLabel.Enabled")));
            this.webProxyLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.webProxyLabel.Font = ((System.Drawing.Font)(resources.GetObject("webProxyLabel.Font")));
            this.webProxyLabel.Image = ((System.Drawing.Image)(resources.GetObject("webProxyLabel.Image")));
            this.webProxyLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("webProxyLabel.ImageAlign")));
            this.webProxyLabel.ImageIndex = ((int)(resources.GetObject("webProxyLabel.ImageIndex")));
            this.webProxyLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("webProxyLabel.ImeMode")));
            this.webProxyLabel.Location = ((System.Drawing.Point)(resources.GetObject("webProxyLabel.Location")));
            this.webProxyLabel.Name = "webProxyLabel";
            this.webProxyLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("webProxyLabel.RightToLeft")));
            this.webProxyLabel.Size = ((System.Drawing.Size)(resources.GetObject("webProxyLabel.Size")));
            this.webProxyLabel.TabIndex = ((int)(resources.GetObject("webProxyLabel.TabIndex")));
            this.webProxyLabel.Text = resources.GetString("webProxyLabel.Text");
            this.webProxyLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("webProxyLabel.TextAlign")));
            this.toolTip.SetToolTip(this.webProxyLabel, resources.GetString("webProxyLabel.ToolTip"));
            this.webProxyLabel.Visible = ((bool)(resources.GetObject("webProxyLabel.Visible")));
            // 
            // otherGroupBox
            // 
            this.otherGroupBox.AccessibleDescription = resources.GetString("otherGroupBox.AccessibleDescription");
            this.otherGroupBox.AccessibleName = resources.GetString("otherGroupBox.AccessibleName");
            this.otherGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("otherGroupBox.Anchor")));
            this.otherGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("otherGroupBox.BackgroundImage")));
            this.otherGroupBox.Controls.Add(this.regionalOptionsCheckBox);
            this.otherGroupBox.Controls.Add(this.warningCheckBox);
            this.otherGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("otherGroupBox.Dock")));
            this.otherGroupBox.Enabled = ((bool)(resources.GetObject("otherGroupBox.Enabled")));
            this.otherGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.otherGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("otherGroupBox.Font")));
            this.otherGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("otherGroupBox.ImeMode")));
            this.otherGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("otherGroupBox.Location")));
            this.otherGroupBox.Name = "otherGroupBox";
            this.otherGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("otherGroupBox.RightToLeft")));
            this.otherGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("otherGroupBox.Size")));
            this.otherGroupBox.TabIndex = ((int)(resources.GetObject("otherGroupBox.TabIndex")));
            this.otherGroupBox.TabStop = false;
            this.otherGroupBox.Text = resources.GetString("otherGroupBox.Text");
            this.toolTip.SetToolTip(this.otherGroupBox, resources.GetString("otherGroupBox.ToolTip"));
            this.otherGroupBox.Visible = ((bool)(resources.GetObject("otherGroupBox.Visible")));
            // 
            // regionalOptionsCheckBox
            // 
            this.regionalOptionsCheckBox.AccessibleDescription = resources.GetString("regionalOptionsCheckBox.AccessibleDescription");
            this.regionalOptionsCheckBox.AccessibleName = resources.GetString("regionalOptionsCheckBox.AccessibleName");
            this.regionalOptionsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("regionalOptionsCheckBox.Anchor")));
            this.regionalOptionsCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("regionalOptionsCheckBox.Appearance")));
            this.regionalOptionsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("regionalOptionsCheckBox.BackgroundImage")));
            this.regionalOptionsCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("regionalOptionsCheckBox.CheckAlign")));
            this.regionalOptionsCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("regionalOptionsCheckBox.Dock")));
            this.regionalOptionsCheckBox.Enabled = ((bool)(resources.GetObject("regionalOptionsCheckBox.Enabled")));
            this.regionalOptionsCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("regionalOptionsCheckBox.FlatStyle")));
            this.regionalOptionsCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("regionalOptionsCheckBox.Font")));
            this.regionalOptionsCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("regionalOptionsCheckBox.Image")));
            this.regionalOptionsCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("regionalOptionsCheckBox.ImageAlign")));
            this.regionalOptionsCheckBox.ImageIndex = ((int)(resources.GetObject("regionalOptionsCheckBox.ImageIndex")));
            this.regionalOptionsCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("regionalOptionsCheckBox.ImeMode")));
            this.regionalOptionsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("regionalOptionsCheckBox.Location")));
            this.regionalOptionsCheckBox.Name = "regionalOptionsCheckBox";
            this.regionalOptionsCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("regionalOptionsCheckBox.RightToLeft")));
            this.regionalOptionsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("regionalOptionsCheckBox.Size")));
            this.regionalOptionsCheckBox.TabIndex = ((int)(resources.GetObject("regionalOptionsCheckBox.TabIndex")));
            this.regionalOptionsCheckBox.Text = resources.GetString("regionalOptionsCheckBox.Text");
            this.regionalOptionsCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("regionalOptionsCheckBox.TextAlign")));
            this.toolTip.SetToolTip(this.regionalOptionsCheckBox, resources.GetString("regionalOptionsCheckBox.ToolTip"));
            this.regionalOptionsCheckBox.Visible = ((bool)(resources.GetObject("regionalOptionsCheckBox.Visible")));
            // 
            // warningCheckBox
            // 
            this.warningCheckBox.AccessibleDescription = resources.GetString("warningCheckBox.AccessibleDescription");
            this.warningCheckBox.AccessibleName = resources.GetString("warningCheckBox.AccessibleName");
            this.warningCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("warningCheckBox.Anchor")));
            this.warningCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("warningCheckBox.Appearance")));
            this.warningCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("warningCheckBox.BackgroundImage")));
            this.warningCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("warningCheckBox.CheckAlign")));
            this.warningCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("warningCheckBox.Dock")));
            this.warningCheckBox.Enabled = ((bool)(resources.GetObject("warningCheckBox.Enabled")));
            this.warningCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("warningCheckBox.FlatStyle")));
            this.warningCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("warningCheckBox.Font")));
            this.warningCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("warningCheckBox.Image")));
            this.warningCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("warningCheckBox.ImageAlign")));
            this.warningCheckBox.ImageIndex = ((int)(resources.GetObject("warningCheckBox.ImageIndex")));
            this.warningCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("warningCheckBox.ImeMode")));
            this.warningCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("warningCheckBox.Location")));
            this.warningCheckBox.Name = "warningCheckBox";
            this.warningCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("warningCheckBox.RightToLeft")));
            this.warningCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("warningCheckBox.Size")));
            this.warningCheckBox.TabIndex = ((int)(resources.GetObject("warningCheckBox.TabIndex")));
            this.warningCheckBox.Text = resources.GetString("warningCheckBox.Text");
            this.warningCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("warningCheckBox.TextAlign")));
            this.toolTip.SetToolTip(this.warningCheckBox, resources.GetString("warningCheckBox.ToolTip"));
            this.warningCheckBox.Visible = ((bool)(resources.GetObject("warningCheckBox.Visible")));
            // 
            // errorMsgLabel
            // 
            this.errorMsgLabel.AccessibleDescription = resources.GetString("errorMsgLabel.AccessibleDescription");
            this.errorMsgLabel.AccessibleName = resources.GetString("errorMsgLabel.AccessibleName");
            this.errorMsgLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("errorMsgLabel.Anchor")));
            this.errorMsgLabel.AutoSize = ((bool)(resources.GetObject("errorMsgLabel.AutoSize")));
            this.errorMsgLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("errorMsgLabel.Dock")));
            this.errorMsgLabel.Enabled = ((bool)(resources.GetObject("errorMsgLabel.Enabled")));
            this.errorMsgLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.errorMsgLabel.Font = ((System.Drawing.Font)(resources.GetObject("errorMsgLabel.Font")));
            this.errorMsgLabel.ForeColor = System.Drawing.Color.Red;
            this.errorMsgLabel.Image = ((System.Drawing.Image)(resources.GetObject("errorMsgLabel.Image")));
            this.errorMsgLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("errorMsgLabel.ImageAlign")));
            this.errorMsgLabel.ImageIndex = ((int)(resources.GetObject("errorMsgLabel.ImageIndex")));
            this.errorMsgLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("errorMsgLabel.ImeMode")));
            this.errorMsgLabel.Location = ((System.Drawing.Point)(resources.GetObject("errorMsgLabel.Location")));
            this.errorMsgLabel.Name = "errorMsgLabel";
            this.errorMsgLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("errorMsgLabel.RightToLeft")));
            this.errorMsgLabel.Size = ((System.Drawing.Size)(resources.GetObject("errorMsgLabel.Size")));
            this.errorMsgLabel.TabIndex = ((int)(resources.GetObject("errorMsgLabel.TabIndex")));
            this.errorMsgLabel.Text = resources.GetString("errorMsgLabel.Text");
            this.errorMsgLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("errorMsgLabel.TextAlign")));
            this.toolTip.SetToolTip(this.errorMsgLabel, resources.GetString("errorMsgLabel.ToolTip"));
            this.errorMsgLabel.Visible = ((bool)(resources.GetObject("errorMsgLabel.Visible")));
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.okButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.errorMsgLabel);
            this.Controls.Add(this.otherGroupBox);
            this.Controls.Add(this.networkingGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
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
            this.Name = "OptionsForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.Closed += new System.EventHandler(this.OptionsForm_Closed);
            this.networkingGroupBox.ResumeLayout(false);
            this.otherGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        #region GUI Event Handlers

        /// <summary>
        /// Accepts a host only if a DNS lookup succeeds. Setting e.Cancel keeps the OK pass from
        /// finishing.
        /// </summary>
        private void webProxyTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An empty host is accepted without a lookup.
            if (webProxyTextBox.Text.Length == 0)
            {
                return;
            }

            string webProxyHost = webProxyTextBox.Text;
            IPHostEntry ipHostEntry = null;
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Any resolution failure leaves ipHostEntry null and rejects the host. This call
                // blocks while the wait cursor shows.
                ipHostEntry = Dns.Resolve(webProxyHost);
            }
            catch
            {
            }

            // A null entry here means the lookup threw.
            if (ipHostEntry == null)
            {
                e.Cancel = true;
                errorMsgLabel.Text = ResourceMgr.Main.Localized("Invalid web proxy host name");     // "Invalid web proxy host name"
            }
            // Runs on both outcomes, because the try swallows every exception.
            Cursor.Current = oldCursor;
        }

        /// <summary>
        /// Checks the trimmed port text as a whole number from 0 to 65535. For example, "8080"
        /// passes, while "70000", "-5" and "abc" fail.
        /// </summary>
        private void webProxyPortTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // -1 survives only if parsing throws, so text that is not a number fails the range
            // check.
            int proxyPort = -1;
            string proxyPortStr = webProxyPortTextBox.Text.Trim();
            try
            {
                if (proxyPortStr.Length > 0)
                {
                    // Text too large for an int also throws here, so it ends as -1 and fails.
                    proxyPort = Convert.ToInt32(proxyPortStr);
                }
                else
                {
                    // An empty port is accepted as 0, matching the "0" saved on close.
                    proxyPort = 0;
                }
            }
            catch
            {
            }


            // Both bounds are inclusive, so 0 and 65535 pass.
            if (proxyPort < 0 || proxyPort > 65535)
            {
                e.Cancel = true;
                errorMsgLabel.Text = ResourceMgr.Main.Localized("Invalid web proxy port");     // "Invalid web proxy port"
            }
        }

        private void timeoutTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A value that fails to parse stays 0 and is rejected. Both bounds are exclusive, so
            // 30 fails.
            double timeout=0;
            try
            {
                // Parsed with the current culture's number format, so the accepted decimal
                // separator depends on the user's regional settings.
                timeout = Convert.ToDouble(timeoutTextBox.Text);
            }
            catch
            {
            }
            if (timeout <= 0 || timeout >= 30)
            {
                e.Cancel = true;
                errorMsgLabel.Text = ResourceMgr.Main.Localized("Timeout must be greater than zero and less than 30 seconds.");     // "Timeout must be greater than zero and less than 30 seconds."
            }
        }

        /// <summary>
        /// Fills every field from the collection. It is called on load and again on Cancel.
        /// </summary>
        private void InitializeAllFields()
        {
            // ConfigSettings must be set before the form loads; these first reads are outside the
            // try.
            webProxyTextBox.Text = configSettings["proxyServerHost"];
            webProxyPortTextBox.Text = configSettings["proxyServerPort"];
            // The first conversion that throws stops the rest. For example, a bad timeout value
            // leaves all three check boxes as they were.
            try
            {
                // The stored timeout is in milliseconds and shown in seconds, so "5000" appears as
                // 5.
                double timeout = Convert.ToDouble(configSettings["cddbLookupTimeout"]) / 1000;
                timeoutTextBox.Text = timeout.ToString();

                cddbEnabledCheckBox.Checked = Convert.ToBoolean(configSettings["enableCDDBLookup"]);

                warningCheckBox.Checked = Convert.ToBoolean(configSettings["warningMessages"]);

                regionalOptionsCheckBox.Checked = Convert.ToBoolean(configSettings["useRegionalOptionsForUICulture"]);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fields are filled before validation is switched off, so setting their text does not run
        /// any checks.
        /// </summary>
        private void OptionsForm_Load(object sender, System.EventArgs e)
        {
            InitializeAllFields();

            // Turn off input validation from all the control that have tooltips
            Control[] allControls = this.GetAllControls();
            foreach (Control ctrl in allControls)
            {
                string controlToolTip = this.toolTip.GetToolTip(ctrl);
                // GetToolTip gives an empty string for controls without one, so those controls
                // keep their CausesValidation setting.
                if (controlToolTip.Length >= 1)
                {
                    ctrl.CausesValidation = false;
                }
            }

        }

        /// <summary>
        /// Walks the control tree breadth first, so controls inside the group boxes are included.
        /// Empty child collections are skipped.
        /// </summary>
        private Control[] GetAllControls()
        {
            ArrayList allControls = new ArrayList();
            Queue q = new Queue();
            q.Enqueue(this.Controls);
            while (q.Count > 0)
            {
                // Each queue entry is a child collection, starting with the form's own.
                Control.ControlCollection c = (Control.ControlCollection)q.Dequeue();
                if (c == null || c.Count == 0)
                {
                    continue;
                }

                foreach (Control ctrl in c)
                {
                    allControls.Add(ctrl);
                    q.Enqueue(ctrl.Controls);
                }
            }
            return (Control[])allControls.ToArray(typeof(System.Windows.Forms.Control));

        }
        /// <summary>
        /// Works through controls in breadth-first order. For each one it switches validation on,
        /// gives it focus and runs ValidateChildren, and the first failure ends the pass with that
        /// field's message in the label.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Execute input validation for all the properties that have tooltips
            Control[] allControls = this.GetAllControls();
            foreach (Control ctrl in allControls)
            {
                ctrl.CausesValidation = true;
                ctrl.Focus();
                bool allValidationSucceeded = this.ValidateChildren();
                if (!allValidationSucceeded)
                {
                    // The form is still open and the user will try again to enter the correct value
                    // Hidden properties need to be enabled again for input validation on the next pass
                    ctrl.CausesValidation = false;
					// None keeps the form open so the user can correct the value.
					this.DialogResult = DialogResult.None;
                    return;
                }
                // Switched off again before the next control is focused, so a field that already
                // passed is not checked again during the pass.
                ctrl.CausesValidation = false;

            }
            // OK only once every field has passed: Mono closes a modal form as soon as its
            // DialogResult is set, before the button's Click handlers run.
            this.DialogResult = DialogResult.OK;
            // Save the settings in the close form handler.  
        }

        /// <summary>
        /// Runs on every close, but saves only when the OK handler set DialogResult to OK.
        /// </summary>
        private void OptionsForm_Closed(object sender, System.EventArgs e)
        {
            // The comparisons use the raw text, so a port that differs only by spaces still counts
            // as changed. The flag is compared against Boolean.ToString, which gives "True" or
            // "False".
            if (DialogResult.OK == this.DialogResult)
            {
                // Show a messagebox if a setting has changed that requires the user to close the app
                if (configSettings["proxyServerHost"] != webProxyTextBox.Text ||
                    configSettings["proxyServerPort"] != webProxyPortTextBox.Text ||
                    configSettings["enableCDDBLookup"].Equals(cddbEnabledCheckBox.Checked.ToString())==false)
                {
                    MessageBox.Show(ResourceMgr.Main.Localized("You must close and restart the application for these changes to take effect."),
                        ResourceMgr.Main.Localized("Disc2Phone"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
				// A failure partway through keeps what was already written. For example, if the
				// timeout does not parse, host and port are saved, but the timeout and the three
				// flags stay unchanged.
				try
				{
					configSettings["proxyServerHost"] = webProxyTextBox.Text;
					if (webProxyPortTextBox.Text.Trim().Length > 0)
					{
						configSettings["proxyServerPort"] = webProxyPortTextBox.Text.Trim();
					}
					else
					{
						// An empty port is saved as "0", which the port check accepts.
						configSettings["proxyServerPort"] = "0";
					}

					// The box holds seconds and the setting holds milliseconds; the cast
					// truncates, so 2.0005 becomes 2000.
					double timeout = Convert.ToDouble(timeoutTextBox.Text) * 1000;
					configSettings["cddbLookupTimeout"] = ((int)timeout).ToString();
					// Flags are saved as "True" or "False", which Convert.ToBoolean reads back on
					// the next load.
					configSettings["enableCDDBLookup"] = cddbEnabledCheckBox.Checked.ToString();

					configSettings["warningMessages"] = warningCheckBox.Checked.ToString();

					configSettings["useRegionalOptionsForUICulture"] = regionalOptionsCheckBox.Checked.ToString();

				}
				catch
				{
				}
            }
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            // Reloading from the settings discards edits, so the next showing starts from the
            // saved values.
            InitializeAllFields();
            // Setting this closes the modal dialog, and OptionsForm_Closed then skips saving.
            DialogResult = DialogResult.Cancel;
        }
        #endregion

    }
}
