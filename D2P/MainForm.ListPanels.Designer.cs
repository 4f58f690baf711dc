using System;
using System.Drawing;
using System.Runtime;
using System.Text;
using System.Windows.Forms;
using AxWMPLib;
using WMPLib;
using System.Media;

using CommonGUI;

namespace D2P
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every control field must already exist; most layout values come from MainForm resources.
		/// </summary>
		private void InitializeComponentPart4() 
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));

			// 
			// transferSplitter
			// 
			this.transferSplitter.MinSize = ((int)(resources.GetObject("transferSplitter.MinSize")));
			this.transferSplitter.Name = "transferSplitter";
			this.transferSplitter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("transferSplitter.RightToLeft")));
			this.helpProvider.SetShowHelp(this.transferSplitter, ((bool)(resources.GetObject("transferSplitter.ShowHelp"))));
			this.transferSplitter.Size = ((System.Drawing.Size)(resources.GetObject("transferSplitter.Size")));
			this.transferSplitter.TabIndex = ((int)(resources.GetObject("transferSplitter.TabIndex")));
			this.transferSplitter.TabStop = false;
			this.toolTip.SetToolTip(this.transferSplitter, resources.GetString("transferSplitter.ToolTip"));
			this.transferSplitter.Visible = ((bool)(resources.GetObject("transferSplitter.Visible")));

			// 
			// fileListPanel
			// 
			this.fileListPanel.AccessibleDescription = resources.GetString("fileListPanel.AccessibleDescription");
			this.fileListPanel.AccessibleName = resources.GetString("fileListPanel.AccessibleName");
			this.fileListPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fileListPanel.Anchor")));
			this.fileListPanel.AutoScroll = ((bool)(resources.GetObject("fileListPanel.AutoScroll")));
			this.fileListPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("fileListPanel.AutoScrollMargin")));
			this.fileListPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("fileListPanel.AutoScrollMinSize")));
			this.fileListPanel.BackdropImage = null;
			this.fileListPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fileListPanel.BackgroundImage")));
			this.fileListPanel.BorderBottom = 8;
			this.fileListPanel.BorderLeft = 8;
			this.fileListPanel.BorderRight = 8;
			this.fileListPanel.BorderTop = 8;
			this.fileListPanel.Controls.Add(this.fileListBotPanel);
			this.fileListPanel.Controls.Add(this.fileListTopPanel);
			this.fileListPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fileListPanel.Dock")));
			this.fileListPanel.DockPadding.Right = 2;
			this.fileListPanel.Enabled = ((bool)(resources.GetObject("fileListPanel.Enabled")));
			this.fileListPanel.Font = ((System.Drawing.Font)(resources.GetObject("fileListPanel.Font")));
            this.fileListPanel.GradientBackground = CommonGUI.EGradientStyle.None;
			this.fileListPanel.GradientBackgroundColor1 = System.Drawing.Color.Empty;
			this.fileListPanel.GradientBackgroundColor2 = System.Drawing.Color.Empty;
			this.fileListPanel.GradientBackgroundColor3 = System.Drawing.Color.Empty;
			this.fileListPanel.GradientBackgroundColor4 = System.Drawing.Color.Empty;
			this.helpProvider.SetHelpKeyword(this.fileListPanel, resources.GetString("fileListPanel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.fileListPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("fileListPanel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.fileListPanel, resources.GetString("fileListPanel.HelpString"));
			this.fileListPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fileListPanel.ImeMode")));
			this.fileListPanel.Location = ((System.Drawing.Point)(resources.GetObject("fileListPanel.Location")));
			this.fileListPanel.Name = "fileListPanel";
			this.fileListPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fileListPanel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.fileListPanel, ((bool)(resources.GetObject("fileListPanel.ShowHelp"))));
			this.fileListPanel.Size = ((System.Drawing.Size)(resources.GetObject("fileListPanel.Size")));
			this.fileListPanel.TabIndex = ((int)(resources.GetObject("fileListPanel.TabIndex")));
			this.fileListPanel.Text = resources.GetString("fileListPanel.Text");
			this.toolTip.SetToolTip(this.fileListPanel, resources.GetString("fileListPanel.ToolTip"));
			this.fileListPanel.Visible = ((bool)(resources.GetObject("fileListPanel.Visible")));
			this.fileListPanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.fileListPanel_Layout);

			// 
			// fileListBotPanel
			// 
			this.fileListBotPanel.AccessibleDescription = resources.GetString("fileListBotPanel.AccessibleDescription");
			this.fileListBotPanel.AccessibleName = resources.GetString("fileListBotPanel.AccessibleName");
			this.fileListBotPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fileListBotPanel.Anchor")));
			this.fileListBotPanel.AutoScroll = ((bool)(resources.GetObject("fileListBotPanel.AutoScroll")));
			this.fileListBotPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("fileListBotPanel.AutoScrollMargin")));
			this.fileListBotPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("fileListBotPanel.AutoScrollMinSize")));
			this.fileListBotPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(103)), ((System.Byte)(103)), ((System.Byte)(103)));
			this.fileListBotPanel.BackdropImage = ((System.Drawing.Image)(resources.GetObject("fileListBotPanel.BackdropImage")));
			this.fileListBotPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fileListBotPanel.BackgroundImage")));
			this.fileListBotPanel.BorderBottom = 11;
			this.fileListBotPanel.BorderLeft = 11;
			this.fileListBotPanel.BorderRight = 11;
			this.fileListBotPanel.BorderTop = 11;
			this.fileListBotPanel.Controls.Add(this.fileListStatus);
			this.fileListBotPanel.Controls.Add(this.fileListRemoveAllButton);
			this.fileListBotPanel.Controls.Add(this.fileListRemoveButton);
			this.fileListBotPanel.Controls.Add(this.fileListView);
			this.fileListBotPanel.Controls.Add(this.creditsButton);
			this.fileListBotPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fileListBotPanel.Dock")));
			this.fileListBotPanel.Enabled = ((bool)(resources.GetObject("fileListBotPanel.Enabled")));
			this.fileListBotPanel.Font = ((System.Drawing.Font)(resources.GetObject("fileListBotPanel.Font")));
			this.fileListBotPanel.ForeColor = System.Drawing.Color.White;
			this.fileListBotPanel.GradientBackground = CommonGUI.EGradientStyle.None;
			this.fileListBotPanel.GradientBackgroundColor1 = System.Drawing.Color.Empty;
			this.fileListBotPanel.GradientBackgroundColor2 = System.Drawing.Color.Empty;
			this.fileListBotPanel.GradientBackgroundColor3 = System.Drawing.Color.Empty;
			this.fileListBotPanel.GradientBackgroundColor4 = System.Drawing.Color.Empty;
			this.helpProvider.SetHelpKeyword(this.fileListBotPanel, resources.GetString("fileListBotPanel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.fileListBotPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("fileListBotPanel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.fileListBotPanel, resources.GetString("fileListBotPanel.HelpString"));
			this.fileListBotPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fileListBotPanel.ImeMode")));
			this.fileListBotPanel.Location = ((System.Drawing.Point)(resources.GetObject("fileListBotPanel.Location")));
			this.fileListBotPanel.Name = "fileListBotPanel";
			this.fileListBotPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fileListBotPanel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.fileListBotPanel, ((bool)(resources.GetObject("fileListBotPanel.ShowHelp"))));
			this.fileListBotPanel.Size = ((System.Drawing.Size)(resources.GetObject("fileListBotPanel.Size")));
			this.fileListBotPanel.TabIndex = ((int)(resources.GetObject("fileListBotPanel.TabIndex")));
			this.fileListBotPanel.Text = resources.GetString("fileListBotPanel.Text");
			this.toolTip.SetToolTip(this.fileListBotPanel, resources.GetString("fileListBotPanel.ToolTip"));
			this.fileListBotPanel.Visible = ((bool)(resources.GetObject("fileListBotPanel.Visible")));

			// 
			// fileListStatus
			// 
			this.fileListStatus.AccessibleDescription = resources.GetString("fileListStatus.AccessibleDescription");
			this.fileListStatus.AccessibleName = resources.GetString("fileListStatus.AccessibleName");
			this.fileListStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fileListStatus.Anchor")));
			this.fileListStatus.BackColor = System.Drawing.Color.Transparent;
			this.fileListStatus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fileListStatus.BackgroundImage")));
			this.fileListStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fileListStatus.Dock")));
			this.fileListStatus.Enabled = ((bool)(resources.GetObject("fileListStatus.Enabled")));
			this.fileListStatus.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("fileListStatus.FlatStyle")));
			this.fileListStatus.Font = ((System.Drawing.Font)(resources.GetObject("fileListStatus.Font")));
			this.fileListStatus.ForeColor = System.Drawing.Color.Gainsboro;
			this.helpProvider.SetHelpKeyword(this.fileListStatus, resources.GetString("fileListStatus.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.fileListStatus, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("fileListStatus.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.fileListStatus, resources.GetString("fileListStatus.HelpString"));
			this.fileListStatus.Image = ((System.Drawing.Image)(resources.GetObject("fileListStatus.Image")));
			this.fileListStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("fileListStatus.ImageAlign")));
			this.fileListStatus.ImageIndex = ((int)(resources.GetObject("fileListStatus.ImageIndex")));
			this.fileListStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fileListStatus.ImeMode")));
			this.fileListStatus.Location = ((System.Drawing.Point)(resources.GetObject("fileListStatus.Location")));
			this.fileListStatus.Name = "fileListStatus";
			this.fileListStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fileListStatus.RightToLeft")));
			this.helpProvider.SetShowHelp(this.fileListStatus, ((bool)(resources.GetObject("fileListStatus.ShowHelp"))));
			this.fileListStatus.Size = ((System.Drawing.Size)(resources.GetObject("fileListStatus.Size")));
			this.fileListStatus.StretchImage = false;
			this.fileListStatus.TabIndex = ((int)(resources.GetObject("fileListStatus.TabIndex")));
			this.fileListStatus.Text = resources.GetString("fileListStatus.Text");
			this.fileListStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("fileListStatus.TextAlign")));
			this.toolTip.SetToolTip(this.fileListStatus, resources.GetString("fileListStatus.ToolTip"));
			this.fileListStatus.Visible = ((bool)(resources.GetObject("fileListStatus.Visible"))); 
			this.fileListStatus.WordWrap = false;

			// 
			// fileListView
			// 
			this.fileListView.AccessibleDescription = resources.GetString("fileListView.AccessibleDescription");
			this.fileListView.AccessibleName = resources.GetString("fileListView.AccessibleName");
            this.fileListView.AllowColumnResize = true;
			this.fileListView.AllowDrop = true;
            this.fileListView.AllowMultiselect = true;
			this.fileListView.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(238)), ((System.Byte)(239)), ((System.Byte)(240)));
			this.fileListView.AlternatingColors = true;
			this.fileListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fileListView.Anchor")));
            this.fileListView.AutoHeight = false;
			this.fileListView.BackColor = System.Drawing.Color.White;
			this.fileListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fileListView.BackgroundImage")));
            this.fileListView.BackgroundStretchToFit = false;
            this.fileListView.CellPaddingSize = 1;
			this.fileListView.ControlStyle = CommonGUI.EControlStyles.Selectable;
			this.fileListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fileListView.Dock")));
			this.fileListView.Enabled = ((bool)(resources.GetObject("fileListView.Enabled")));
			this.fileListView.Font = ((System.Drawing.Font)(resources.GetObject("fileListView.Font")));
			this.fileListView.ForeColor = System.Drawing.Color.Black;
            this.fileListView.FullRowSelect = true;
			this.fileListView.GridColor = System.Drawing.Color.LightGray;
			this.fileListView.GridLines = CommonGUI.EGridLines.None;
			this.fileListView.GridLineStyle = CommonGUI.EGridLineStyles.Solid;
			this.fileListView.GridTypes = CommonGUI.EGridTypes.Rows;
			this.fileListView.HeaderGradientBackground = CommonGUI.EGradientStyle.Radial;
			this.fileListView.HeaderGradientBackgroundColor1 = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(250)));
			this.fileListView.HeaderGradientBackgroundColor2 = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(201)), ((System.Byte)(205)));
			this.fileListView.HeaderGradientBackgroundColor3 = System.Drawing.Color.FromArgb(((System.Byte)(176)), ((System.Byte)(182)), ((System.Byte)(188)));
			this.fileListView.HeaderGradientBackgroundColor4 = System.Drawing.Color.FromArgb(((System.Byte)(206)), ((System.Byte)(215)), ((System.Byte)(222)));
			this.fileListView.HeaderHeight = 20;
			this.fileListView.HeaderVisible = true;
			this.fileListView.HeaderWordWrap = false;
			this.helpProvider.SetHelpKeyword(this.fileListView, resources.GetString("fileListView.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.fileListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("fileListView.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.fileListView, resources.GetString("fileListView.HelpString"));
			this.fileListView.HotColumnTracking = false;
            this.fileListView.HotItemTracking = false;
			this.fileListView.HotTrackingColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(198)), ((System.Byte)(0)));
			this.fileListView.HoverEvents = false;
			this.fileListView.HoverTime = 1;
			this.fileListView.ImageList = this.transferImageList;
			this.fileListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fileListView.ImeMode")));
			this.fileListView.ItemHeight = 20;
			this.fileListView.ItemWordWrap = false;
			this.fileListView.Location = ((System.Drawing.Point)(resources.GetObject("fileListView.Location")));
			this.fileListView.Name = "fileListView";
			this.fileListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fileListView.RightToLeft")));
			this.fileListView.Selectable = true;
			this.fileListView.SelectedTextColor = System.Drawing.Color.Black;
			this.fileListView.SelectionColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(198)), ((System.Byte)(0)));
			this.fileListView.ShowBorder = false;
            this.fileListView.ShowFocusRect = true;
			this.helpProvider.SetShowHelp(this.fileListView, ((bool)(resources.GetObject("fileListView.ShowHelp"))));
			this.fileListView.Size = ((System.Drawing.Size)(resources.GetObject("fileListView.Size")));
            this.fileListView.SortType = CommonGUI.ESortTypes.Text;
			this.fileListView.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.fileListView.TabIndex = ((int)(resources.GetObject("fileListView.TabIndex")));
			this.fileListView.Text = resources.GetString("fileListView.Text");
			this.toolTip.SetToolTip(this.fileListView, resources.GetString("fileListView.ToolTip"));
			this.fileListView.Visible = ((bool)(resources.GetObject("fileListView.Visible")));
			this.fileListView.Click += new System.EventHandler(this.fileListView_Click);
			this.fileListView.ColumnClickedEvent += new CommonGUI.SNListView.ClickedEventHandler(this.fileListView_ColumnClickedEvent);
			this.fileListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.fileListView_DragEnter);
			this.fileListView.SizeChanged += new System.EventHandler(this.listView_Resize);
			this.fileListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.fileListView_DragDrop);
			this.fileListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fileListView_KeyDown);
			this.fileListView.DoubleClick += new System.EventHandler(this.fileListView_DoubleClick);
			this.fileListView.Layout += new System.Windows.Forms.LayoutEventHandler(this.listView_Layout);
			this.fileListView.SelectedIndexChanged += new CommonGUI.SNListView.ClickedEventHandler(this.fileListView_SelectedIndexChanged);

			// 
			// transferImageList
			// 
			this.transferImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.transferImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("transferImageList.ImageSize")));
			this.transferImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("transferImageList.ImageStream")));
			this.transferImageList.TransparentColor = System.Drawing.Color.Transparent;

			// 
			// fileListTopPanel
			// 
			this.fileListTopPanel.AccessibleDescription = resources.GetString("fileListTopPanel.AccessibleDescription");
			this.fileListTopPanel.AccessibleName = resources.GetString("fileListTopPanel.AccessibleName");
			this.fileListTopPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fileListTopPanel.Anchor")));
			this.fileListTopPanel.AutoScroll = ((bool)(resources.GetObject("fileListTopPanel.AutoScroll")));
			this.fileListTopPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("fileListTopPanel.AutoScrollMargin")));
			this.fileListTopPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("fileListTopPanel.AutoScrollMinSize")));
			this.fileListTopPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(103)), ((System.Byte)(103)), ((System.Byte)(103)));
			this.fileListTopPanel.BackdropImage = ((System.Drawing.Image)(resources.GetObject("fileListTopPanel.BackdropImage")));
			this.fileListTopPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fileListTopPanel.BackgroundImage")));
			this.fileListTopPanel.BorderBottom = 11;
			this.fileListTopPanel.BorderLeft = 11;
			this.fileListTopPanel.BorderRight = 11;
			this.fileListTopPanel.BorderTop = 11;
			this.fileListTopPanel.Controls.Add(this.bitRateButton);
			this.fileListTopPanel.Controls.Add(this.fileListLabel);
			this.fileListTopPanel.Controls.Add(this.cddbResubmitButton);
			this.fileListTopPanel.Controls.Add(this.trackListLabel);
			this.fileListTopPanel.Controls.Add(this.stopButton);
			this.fileListTopPanel.Controls.Add(this.playButton);
			this.fileListTopPanel.Controls.Add(this.bitRateLabel);
			this.fileListTopPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fileListTopPanel.Dock")));
			this.fileListTopPanel.Enabled = ((bool)(resources.GetObject("fileListTopPanel.Enabled")));
			this.fileListTopPanel.Font = ((System.Drawing.Font)(resources.GetObject("fileListTopPanel.Font")));
			this.fileListTopPanel.ForeColor = System.Drawing.Color.White;
			this.fileListTopPanel.GradientBackground = CommonGUI.EGradientStyle.None;
			this.fileListTopPanel.GradientBackgroundColor1 = System.Drawing.Color.FromArgb(((System.Byte)(184)), ((System.Byte)(198)), ((System.Byte)(201)));
			this.fileListTopPanel.GradientBackgroundColor2 = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(165)), ((System.Byte)(168)));
			this.fileListTopPanel.GradientBackgroundColor3 = System.Drawing.Color.Empty;
			this.fileListTopPanel.GradientBackgroundColor4 = System.Drawing.Color.Empty;
			this.helpProvider.SetHelpKeyword(this.fileListTopPanel, resources.GetString("fileListTopPanel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.fileListTopPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("fileListTopPanel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.fileListTopPanel, resources.GetString("fileListTopPanel.HelpString"));
			this.fileListTopPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fileListTopPanel.ImeMode")));
			this.fileListTopPanel.Location = ((System.Drawing.Point)(resources.GetObject("fileListTopPanel.Location")));
			this.fileListTopPanel.Name = "fileListTopPanel";
			this.fileListTopPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fileListTopPanel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.fileListTopPanel, ((bool)(resources.GetObject("fileListTopPanel.ShowHelp"))));
			this.fileListTopPanel.Size = ((System.Drawing.Size)(resources.GetObject("fileListTopPanel.Size")));
			this.fileListTopPanel.TabIndex = ((int)(resources.GetObject("fileListTopPanel.TabIndex")));
			this.fileListTopPanel.Text = resources.GetString("fileListTopPanel.Text");
			this.toolTip.SetToolTip(this.fileListTopPanel, resources.GetString("fileListTopPanel.ToolTip"));
			this.fileListTopPanel.Visible = ((bool)(resources.GetObject("fileListTopPanel.Visible")));

			// 
			// fileListLabel
			// 
			this.fileListLabel.AccessibleDescription = resources.GetString("fileListLabel.AccessibleDescription");
			this.fileListLabel.AccessibleName = resources.GetString("fileListLabel.AccessibleName");
			this.fileListLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fileListLabel.Anchor")));
			this.fileListLabel.BackColor = System.Drawing.Color.Transparent;
			this.fileListLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fileListLabel.BackgroundImage")));
			this.fileListLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fileListLabel.Dock")));
			this.fileListLabel.Enabled = ((bool)(resources.GetObject("fileListLabel.Enabled")));
			this.fileListLabel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("fileListLabel.FlatStyle")));
			this.fileListLabel.Font = ((System.Drawing.Font)(resources.GetObject("fileListLabel.Font")));
			this.fileListLabel.ForeColor = System.Drawing.Color.White;
			this.helpProvider.SetHelpKeyword(this.fileListLabel, resources.GetString("fileListLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.fileListLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("fileListLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.fileListLabel, resources.GetString("fileListLabel.HelpString"));
			this.fileListLabel.Image = ((System.Drawing.Image)(resources.GetObject("fileListLabel.Image")));
			this.fileListLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("fileListLabel.ImageAlign")));
			this.fileListLabel.ImageIndex = ((int)(resources.GetObject("fileListLabel.ImageIndex")));
			this.fileListLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fileListLabel.ImeMode")));
			this.fileListLabel.Location = ((System.Drawing.Point)(resources.GetObject("fileListLabel.Location")));
			this.fileListLabel.Name = "fileListLabel";
			this.fileListLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fileListLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.fileListLabel, ((bool)(resources.GetObject("fileListLabel.ShowHelp"))));
			this.fileListLabel.Size = ((System.Drawing.Size)(resources.GetObject("fileListLabel.Size")));
			this.fileListLabel.StretchImage = false;
			this.fileListLabel.TabIndex = ((int)(resources.GetObject("fileListLabel.TabIndex")));
			this.fileListLabel.Text = resources.GetString("fileListLabel.Text");
			this.fileListLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("fileListLabel.TextAlign")));
			this.toolTip.SetToolTip(this.fileListLabel, resources.GetString("fileListLabel.ToolTip"));
			this.fileListLabel.Visible = ((bool)(resources.GetObject("fileListLabel.Visible")));
			this.fileListLabel.WordWrap = false;

			// 
			// trackListLabel
			// 
			this.trackListLabel.AccessibleDescription = resources.GetString("trackListLabel.AccessibleDescription");
			this.trackListLabel.AccessibleName = resources.GetString("trackListLabel.AccessibleName");
			this.trackListLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("trackListLabel.Anchor")));
			this.trackListLabel.BackColor = System.Drawing.Color.Transparent;
			this.trackListLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("trackListLabel.BackgroundImage")));
			this.trackListLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("trackListLabel.Dock")));
			this.trackListLabel.Enabled = ((bool)(resources.GetObject("trackListLabel.Enabled")));
			this.trackListLabel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("trackListLabel.FlatStyle")));
			this.trackListLabel.Font = ((System.Drawing.Font)(resources.GetObject("trackListLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.trackListLabel, resources.GetString("trackListLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.trackListLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("trackListLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.trackListLabel, resources.GetString("trackListLabel.HelpString"));
			this.trackListLabel.Image = ((System.Drawing.Image)(resources.GetObject("trackListLabel.Image")));
			this.trackListLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("trackListLabel.ImageAlign")));
			this.trackListLabel.ImageIndex = ((int)(resources.GetObject("trackListLabel.ImageIndex")));
			this.trackListLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("trackListLabel.ImeMode")));
			this.trackListLabel.Location = ((System.Drawing.Point)(resources.GetObject("trackListLabel.Location")));
			this.trackListLabel.Name = "trackListLabel";
			this.trackListLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("trackListLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.trackListLabel, ((bool)(resources.GetObject("trackListLabel.ShowHelp"))));
			this.trackListLabel.Size = ((System.Drawing.Size)(resources.GetObject("trackListLabel.Size")));
			this.trackListLabel.StretchImage = false;
			this.trackListLabel.TabIndex = ((int)(resources.GetObject("trackListLabel.TabIndex")));
			this.trackListLabel.Text = resources.GetString("trackListLabel.Text");
			this.trackListLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("trackListLabel.TextAlign")));
			this.toolTip.SetToolTip(this.trackListLabel, resources.GetString("trackListLabel.ToolTip"));
			this.trackListLabel.Visible = ((bool)(resources.GetObject("trackListLabel.Visible")));
			this.trackListLabel.WordWrap = false;

			// 
			// bitRateLabel
			// 
			this.bitRateLabel.AccessibleDescription = resources.GetString("bitRateLabel.AccessibleDescription");
			this.bitRateLabel.AccessibleName = resources.GetString("bitRateLabel.AccessibleName");
			this.bitRateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bitRateLabel.Anchor")));
			this.bitRateLabel.BackColor = System.Drawing.Color.Transparent;
			this.bitRateLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bitRateLabel.BackgroundImage")));
			this.bitRateLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bitRateLabel.Dock")));
			this.bitRateLabel.Enabled = ((bool)(resources.GetObject("bitRateLabel.Enabled")));
			this.bitRateLabel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bitRateLabel.FlatStyle")));
			this.bitRateLabel.Font = ((System.Drawing.Font)(resources.GetObject("bitRateLabel.Font")));
			this.bitRateLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.helpProvider.SetHelpKeyword(this.bitRateLabel, resources.GetString("bitRateLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.bitRateLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("bitRateLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.bitRateLabel, resources.GetString("bitRateLabel.HelpString"));
			this.bitRateLabel.Image = ((System.Drawing.Image)(resources.GetObject("bitRateLabel.Image")));
			this.bitRateLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bitRateLabel.ImageAlign")));
			this.bitRateLabel.ImageIndex = ((int)(resources.GetObject("bitRateLabel.ImageIndex")));
			this.bitRateLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bitRateLabel.ImeMode")));
			this.bitRateLabel.Location = ((System.Drawing.Point)(resources.GetObject("bitRateLabel.Location")));
			this.bitRateLabel.Name = "bitRateLabel";
			this.bitRateLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bitRateLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.bitRateLabel, ((bool)(resources.GetObject("bitRateLabel.ShowHelp"))));
			this.bitRateLabel.Size = ((System.Drawing.Size)(resources.GetObject("bitRateLabel.Size")));
			this.bitRateLabel.StretchImage = false;
			this.bitRateLabel.TabIndex = ((int)(resources.GetObject("bitRateLabel.TabIndex")));
			this.bitRateLabel.Text = resources.GetString("bitRateLabel.Text");
			this.bitRateLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bitRateLabel.TextAlign")));
			this.toolTip.SetToolTip(this.bitRateLabel, resources.GetString("bitRateLabel.ToolTip"));
			this.bitRateLabel.Visible = ((bool)(resources.GetObject("bitRateLabel.Visible")));
			this.bitRateLabel.WordWrap = false;

			// 
			// transferPanel
			// 
			this.transferPanel.AccessibleDescription = resources.GetString("transferPanel.AccessibleDescription");
			this.transferPanel.AccessibleName = resources.GetString("transferPanel.AccessibleName");
			this.transferPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("transferPanel.Anchor")));
			this.transferPanel.AutoScroll = ((bool)(resources.GetObject("transferPanel.AutoScroll")));
			this.transferPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("transferPanel.AutoScrollMargin")));
			this.transferPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("transferPanel.AutoScrollMinSize")));
			this.transferPanel.BackdropImage = null;
			this.transferPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("transferPanel.BackgroundImage")));
			this.transferPanel.BorderBottom = 8;
			this.transferPanel.BorderLeft = 8;
			this.transferPanel.BorderRight = 8;
			this.transferPanel.BorderTop = 8;
			this.transferPanel.Controls.Add(this.transferBotPanel);
			this.transferPanel.Controls.Add(this.transferTopPanel);
			this.transferPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("transferPanel.Dock")));
			this.transferPanel.Enabled = ((bool)(resources.GetObject("transferPanel.Enabled")));
			this.transferPanel.Font = ((System.Drawing.Font)(resources.GetObject("transferPanel.Font")));
            this.transferPanel.GradientBackground = CommonGUI.EGradientStyle.None;
			this.transferPanel.GradientBackgroundColor1 = System.Drawing.Color.Empty;
			this.transferPanel.GradientBackgroundColor2 = System.Drawing.Color.Empty;
			this.transferPanel.GradientBackgroundColor3 = System.Drawing.Color.Empty;
			this.transferPanel.GradientBackgroundColor4 = System.Drawing.Color.Empty;
			this.helpProvider.SetHelpKeyword(this.transferPanel, resources.GetString("transferPanel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.transferPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("transferPanel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.transferPanel, resources.GetString("transferPanel.HelpString"));
			this.transferPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("transferPanel.ImeMode")));
			this.transferPanel.Location = ((System.Drawing.Point)(resources.GetObject("transferPanel.Location")));
			this.transferPanel.Name = "transferPanel";
			this.transferPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("transferPanel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.transferPanel, ((bool)(resources.GetObject("transferPanel.ShowHelp"))));
			this.transferPanel.Size = ((System.Drawing.Size)(resources.GetObject("transferPanel.Size")));
			this.transferPanel.TabIndex = ((int)(resources.GetObject("transferPanel.TabIndex")));
			this.transferPanel.Text = resources.GetString("transferPanel.Text");
			this.toolTip.SetToolTip(this.transferPanel, resources.GetString("transferPanel.ToolTip"));
			this.transferPanel.Visible = ((bool)(resources.GetObject("transferPanel.Visible")));
			this.transferPanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.transferPanel_Layout);

			// 
			// transferBotPanel
			// 
			this.transferBotPanel.AccessibleDescription = resources.GetString("transferBotPanel.AccessibleDescription");
			this.transferBotPanel.AccessibleName = resources.GetString("transferBotPanel.AccessibleName");
			this.transferBotPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("transferBotPanel.Anchor")));
			this.transferBotPanel.AutoScroll = ((bool)(resources.GetObject("transferBotPanel.AutoScroll")));
			this.transferBotPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("transferBotPanel.AutoScrollMargin")));
			this.transferBotPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("transferBotPanel.AutoScrollMinSize")));
			this.transferBotPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(103)), ((System.Byte)(103)), ((System.Byte)(103)));
			this.transferBotPanel.BackdropImage = ((System.Drawing.Image)(resources.GetObject("transferBotPanel.BackdropImage")));
			this.transferBotPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("transferBotPanel.BackgroundImage")));
			this.transferBotPanel.BorderBottom = 11;
			this.transferBotPanel.BorderLeft = 11;
			this.transferBotPanel.BorderRight = 11;
			this.transferBotPanel.BorderTop = 11;
			this.transferBotPanel.Controls.Add(this.destRemoveAllButton);
			this.transferBotPanel.Controls.Add(this.transferListView);
			this.transferBotPanel.Controls.Add(this.transferStatus);
			this.transferBotPanel.Controls.Add(this.destRemoveButton);
			this.transferBotPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("transferBotPanel.Dock")));
			this.transferBotPanel.Enabled = ((bool)(resources.GetObject("transferBotPanel.Enabled")));
			this.transferBotPanel.Font = ((System.Drawing.Font)(resources.GetObject("transferBotPanel.Font")));
            this.transferBotPanel.GradientBackground = CommonGUI.EGradientStyle.None;
			this.transferBotPanel.GradientBackgroundColor1 = System.Drawing.Color.Empty;
			this.transferBotPanel.GradientBackgroundColor2 = System.Drawing.Color.Empty;
			this.transferBotPanel.GradientBackgroundColor3 = System.Drawing.Color.Empty;
			this.transferBotPanel.GradientBackgroundColor4 = System.Drawing.Color.Empty;
			this.helpProvider.SetHelpKeyword(this.transferBotPanel, resources.GetString("transferBotPanel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.transferBotPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("transferBotPanel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.transferBotPanel, resources.GetString("transferBotPanel.HelpString"));
			this.transferBotPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("transferBotPanel.ImeMode")));
			this.transferBotPanel.Location = ((System.Drawing.Point)(resources.GetObject("transferBotPanel.Location")));
			this.transferBotPanel.Name = "transferBotPanel";
			this.transferBotPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("transferBotPanel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.transferBotPanel, ((bool)(resources.GetObject("transferBotPanel.ShowHelp"))));
			this.transferBotPanel.Size = ((System.Drawing.Size)(resources.GetObject("transferBotPanel.Size")));
			this.transferBotPanel.TabIndex = ((int)(resources.GetObject("transferBotPanel.TabIndex")));
			this.transferBotPanel.Text = resources.GetString("transferBotPanel.Text");
			this.toolTip.SetToolTip(this.transferBotPanel, resources.GetString("transferBotPanel.ToolTip"));
			this.transferBotPanel.Visible = ((bool)(resources.GetObject("transferBotPanel.Visible")));

			// 
			// transferListView
			// 
			this.transferListView.AccessibleDescription = resources.GetString("transferListView.AccessibleDescription");
			this.transferListView.AccessibleName = resources.GetString("transferListView.AccessibleName");
            this.transferListView.AllowColumnResize = false;
            this.transferListView.AllowMultiselect = true;
			this.transferListView.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(153)), ((System.Byte)(159)));
			this.transferListView.AlternatingColors = true;
			this.transferListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("transferListView.Anchor")));
			this.transferListView.AutoHeight = false;
			this.transferListView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(148)), ((System.Byte)(154)));
			this.transferListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("transferListView.BackgroundImage")));
            this.transferListView.BackgroundStretchToFit = true;
            this.transferListView.CellPaddingSize = 1;
			this.transferListView.ControlStyle = CommonGUI.EControlStyles.Selectable;
			this.transferListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("transferListView.Dock")));
			this.transferListView.Enabled = ((bool)(resources.GetObject("transferListView.Enabled")));
			this.transferListView.Font = ((System.Drawing.Font)(resources.GetObject("transferListView.Font")));
			this.transferListView.ForeColor = System.Drawing.Color.Black;
            this.transferListView.FullRowSelect = true;
			this.transferListView.GridColor = System.Drawing.Color.LightGray;
			this.transferListView.GridLines = CommonGUI.EGridLines.None;
			this.transferListView.GridLineStyle = CommonGUI.EGridLineStyles.Solid;
			this.transferListView.GridTypes = CommonGUI.EGridTypes.Rows;
			this.transferListView.HeaderGradientBackground = CommonGUI.EGradientStyle.Radial;
			this.transferListView.HeaderGradientBackgroundColor1 = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(250)));
			this.transferListView.HeaderGradientBackgroundColor2 = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(201)), ((System.Byte)(205)));
			this.transferListView.HeaderGradientBackgroundColor3 = System.Drawing.Color.FromArgb(((System.Byte)(176)), ((System.Byte)(182)), ((System.Byte)(188)));
			this.transferListView.HeaderGradientBackgroundColor4 = System.Drawing.Color.FromArgb(((System.Byte)(206)), ((System.Byte)(215)), ((System.Byte)(222)));
			this.transferListView.HeaderHeight = 20;
			this.transferListView.HeaderVisible = true;
			this.transferListView.HeaderWordWrap = false;
			this.helpProvider.SetHelpKeyword(this.transferListView, resources.GetString("transferListView.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.transferListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("transferListView.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.transferListView, resources.GetString("transferListView.HelpString"));
			this.transferListView.HotColumnTracking = false;
            this.transferListView.HotItemTracking = false;
			this.transferListView.HotTrackingColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(198)), ((System.Byte)(0)));
			this.transferListView.HoverEvents = false;
			this.transferListView.HoverTime = 1;
			this.transferListView.ImageList = this.transferImageList;
			this.transferListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("transferListView.ImeMode")));
			this.transferListView.ItemHeight = 20;
			this.transferListView.ItemWordWrap = false;
			this.transferListView.Location = ((System.Drawing.Point)(resources.GetObject("transferListView.Location")));
			this.transferListView.Name = "transferListView";
			this.transferListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("transferListView.RightToLeft")));
			this.transferListView.Selectable = true;
			this.transferListView.SelectedTextColor = System.Drawing.Color.Black;
			this.transferListView.SelectionColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(198)), ((System.Byte)(0)));
			this.transferListView.ShowBorder = false;
            this.transferListView.ShowFocusRect = false;
			this.helpProvider.SetShowHelp(this.transferListView, ((bool)(resources.GetObject("transferListView.ShowHelp"))));
			this.transferListView.Size = ((System.Drawing.Size)(resources.GetObject("transferListView.Size")));
			this.transferListView.TabIndex = ((int)(resources.GetObject("transferListView.TabIndex")));
            this.transferListView.SortType = CommonGUI.ESortTypes.Text;
			this.transferListView.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.transferListView.Text = resources.GetString("transferListView.Text");
			this.toolTip.SetToolTip(this.transferListView, resources.GetString("transferListView.ToolTip"));
			this.transferListView.Visible = ((bool)(resources.GetObject("transferListView.Visible")));
			this.transferListView.Click += new System.EventHandler(this.transferListView_Click);
			this.transferListView.ColumnClickedEvent += new CommonGUI.SNListView.ClickedEventHandler(this.transferListView_ColumnClickedEvent);
			this.transferListView.SizeChanged += new System.EventHandler(this.listView_Resize);
			this.transferListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.transferListView_KeyDown);
			this.transferListView.DoubleClick += new System.EventHandler(this.transferListView_DoubleClick);
			this.transferListView.ItemChangedEvent += new CommonGUI.ChangedEventHandler(this.transferListView_ItemChangedEvent);
			this.transferListView.Layout += new System.Windows.Forms.LayoutEventHandler(this.listView_Layout);
			this.transferListView.SelectedIndexChanged += new CommonGUI.SNListView.ClickedEventHandler(this.transferListView_SelectedIndexChanged);

			// 
			// transferStatus
			// 
			this.transferStatus.AccessibleDescription = resources.GetString("transferStatus.AccessibleDescription");
			this.transferStatus.AccessibleName = resources.GetString("transferStatus.AccessibleName");
			this.transferStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("transferStatus.Anchor")));
			this.transferStatus.BackColor = System.Drawing.Color.Transparent;
			this.transferStatus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("transferStatus.BackgroundImage")));
			this.transferStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("transferStatus.Dock")));
			this.transferStatus.Enabled = ((bool)(resources.GetObject("transferStatus.Enabled")));
			this.transferStatus.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("transferStatus.FlatStyle")));
			this.transferStatus.Font = ((System.Drawing.Font)(resources.GetObject("transferStatus.Font")));
			this.transferStatus.ForeColor = System.Drawing.Color.Gainsboro;
			this.helpProvider.SetHelpKeyword(this.transferStatus, resources.GetString("transferStatus.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.transferStatus, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("transferStatus.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.transferStatus, resources.GetString("transferStatus.HelpString"));
			this.transferStatus.Image = ((System.Drawing.Image)(resources.GetObject("transferStatus.Image")));
			this.transferStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transferStatus.ImageAlign")));
			this.transferStatus.ImageIndex = ((int)(resources.GetObject("transferStatus.ImageIndex")));
			this.transferStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("transferStatus.ImeMode")));
			this.transferStatus.Location = ((System.Drawing.Point)(resources.GetObject("transferStatus.Location")));
			this.transferStatus.Name = "transferStatus";
			this.transferStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("transferStatus.RightToLeft")));
			this.helpProvider.SetShowHelp(this.transferStatus, ((bool)(resources.GetObject("transferStatus.ShowHelp"))));
			this.transferStatus.Size = ((System.Drawing.Size)(resources.GetObject("transferStatus.Size")));
			this.transferStatus.StretchImage = false;
			this.transferStatus.TabIndex = ((int)(resources.GetObject("transferStatus.TabIndex")));
			this.transferStatus.Text = resources.GetString("transferStatus.Text");
			this.transferStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transferStatus.TextAlign")));
			this.toolTip.SetToolTip(this.transferStatus, resources.GetString("transferStatus.ToolTip"));
			this.transferStatus.Visible = ((bool)(resources.GetObject("transferStatus.Visible")));
			this.transferStatus.WordWrap = false;

			// 
			// transferTopPanel
			// 
			this.transferTopPanel.AccessibleDescription = resources.GetString("transferTopPanel.AccessibleDescription");
			this.transferTopPanel.AccessibleName = resources.GetString("transferTopPanel.AccessibleName");
			this.transferTopPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("transferTopPanel.Anchor")));
			this.transferTopPanel.AutoScroll = ((bool)(resources.GetObject("transferTopPanel.AutoScroll")));
			this.transferTopPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("transferTopPanel.AutoScrollMargin")));
			this.transferTopPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("transferTopPanel.AutoScrollMinSize")));
			this.transferTopPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(103)), ((System.Byte)(103)), ((System.Byte)(103)));
			this.transferTopPanel.BackdropImage = ((System.Drawing.Image)(resources.GetObject("transferTopPanel.BackdropImage")));
			this.transferTopPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("transferTopPanel.BackgroundImage")));
			this.transferTopPanel.BorderBottom = 11;
			this.transferTopPanel.BorderLeft = 11;
			this.transferTopPanel.BorderRight = 11;
			this.transferTopPanel.BorderTop = 11;
			this.transferTopPanel.Controls.Add(this.transferDestButton);
			this.transferTopPanel.Controls.Add(this.transferTargetLabel);
			this.transferTopPanel.Controls.Add(this.backButton);
			this.transferTopPanel.Controls.Add(this.transferLabel);
			this.transferTopPanel.Controls.Add(this.createFolderButton);
			this.transferTopPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("transferTopPanel.Dock")));
			this.transferTopPanel.Enabled = ((bool)(resources.GetObject("transferTopPanel.Enabled")));
			this.transferTopPanel.Font = ((System.Drawing.Font)(resources.GetObject("transferTopPanel.Font")));
			this.transferTopPanel.GradientBackground = CommonGUI.EGradientStyle.None;
			this.transferTopPanel.GradientBackgroundColor1 = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(235)));
			this.transferTopPanel.GradientBackgroundColor2 = System.Drawing.Color.FromArgb(((System.Byte)(179)), ((System.Byte)(193)), ((System.Byte)(196)));
			this.transferTopPanel.GradientBackgroundColor3 = System.Drawing.Color.Empty;
			this.transferTopPanel.GradientBackgroundColor4 = System.Drawing.Color.Empty;
			this.helpProvider.SetHelpKeyword(this.transferTopPanel, resources.GetString("transferTopPanel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.transferTopPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("transferTopPanel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.transferTopPanel, resources.GetString("transferTopPanel.HelpString"));
			this.transferTopPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("transferTopPanel.ImeMode")));
			this.transferTopPanel.Location = ((System.Drawing.Point)(resources.GetObject("transferTopPanel.Location")));
			this.transferTopPanel.Name = "transferTopPanel";
			this.transferTopPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("transferTopPanel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.transferTopPanel, ((bool)(resources.GetObject("transferTopPanel.ShowHelp"))));
			this.transferTopPanel.Size = ((System.Drawing.Size)(resources.GetObject("transferTopPanel.Size")));
			this.transferTopPanel.TabIndex = ((int)(resources.GetObject("transferTopPanel.TabIndex")));
			this.transferTopPanel.Text = resources.GetString("transferTopPanel.Text");
			this.toolTip.SetToolTip(this.transferTopPanel, resources.GetString("transferTopPanel.ToolTip"));
			this.transferTopPanel.Visible = ((bool)(resources.GetObject("transferTopPanel.Visible")));

			// 
			// transferTargetLabel
			// 
			this.transferTargetLabel.AccessibleDescription = resources.GetString("transferTargetLabel.AccessibleDescription");
			this.transferTargetLabel.AccessibleName = resources.GetString("transferTargetLabel.AccessibleName");
			this.transferTargetLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("transferTargetLabel.Anchor")));
			this.transferTargetLabel.BackColor = System.Drawing.Color.Transparent;
			this.transferTargetLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("transferTargetLabel.BackgroundImage")));
			this.transferTargetLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("transferTargetLabel.Dock")));
			this.transferTargetLabel.Enabled = ((bool)(resources.GetObject("transferTargetLabel.Enabled")));
			this.transferTargetLabel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("transferTargetLabel.FlatStyle")));
			this.transferTargetLabel.Font = ((System.Drawing.Font)(resources.GetObject("transferTargetLabel.Font")));
			this.transferTargetLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.helpProvider.SetHelpKeyword(this.transferTargetLabel, resources.GetString("transferTargetLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.transferTargetLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("transferTargetLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.transferTargetLabel, resources.GetString("transferTargetLabel.HelpString"));
			this.transferTargetLabel.Image = ((System.Drawing.Image)(resources.GetObject("transferTargetLabel.Image")));
			this.transferTargetLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transferTargetLabel.ImageAlign")));
			this.transferTargetLabel.ImageIndex = ((int)(resources.GetObject("transferTargetLabel.ImageIndex")));
			this.transferTargetLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("transferTargetLabel.ImeMode")));
			this.transferTargetLabel.Location = ((System.Drawing.Point)(resources.GetObject("transferTargetLabel.Location")));
			this.transferTargetLabel.Name = "transferTargetLabel";
			this.transferTargetLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("transferTargetLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.transferTargetLabel, ((bool)(resources.GetObject("transferTargetLabel.ShowHelp"))));
			this.transferTargetLabel.Size = ((System.Drawing.Size)(resources.GetObject("transferTargetLabel.Size")));
			this.transferTargetLabel.StretchImage = false;
			this.transferTargetLabel.TabIndex = ((int)(resources.GetObject("transferTargetLabel.TabIndex")));
			this.transferTargetLabel.Text = resources.GetString("transferTargetLabel.Text");
			this.transferTargetLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transferTargetLabel.TextAlign")));
			this.toolTip.SetToolTip(this.transferTargetLabel, resources.GetString("transferTargetLabel.ToolTip"));
			this.transferTargetLabel.Visible = ((bool)(resources.GetObject("transferTargetLabel.Visible")));
			this.transferTargetLabel.WordWrap = false;

			// 
			// transferLabel
			// 
			this.transferLabel.AccessibleDescription = resources.GetString("transferLabel.AccessibleDescription");
			this.transferLabel.AccessibleName = resources.GetString("transferLabel.AccessibleName");
			this.transferLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("transferLabel.Anchor")));
			this.transferLabel.BackColor = System.Drawing.Color.Transparent;
			this.transferLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("transferLabel.BackgroundImage")));
		}
	}
}
