using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using CommonGUI;

namespace D2P
{
	public partial class MainForm : System.Windows.Forms.Form
	{
	  /// <summary>
	  /// Ends extender init and resumes suspended layouts, so run after all other settings.
	  /// </summary>
	  private void InitializeComponentPart5() 
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
      this.transferLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "transferLabel.Dock")));
      this.transferLabel.Enabled = ((bool)(resources.GetObject("transferLabel.Enabled")));
      this.transferLabel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("transferLabel.FlatStyle")));
      this.transferLabel.Font = ((System.Drawing.Font)(resources.GetObject("transferLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.transferLabel, resources.GetString("transferLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.transferLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("transferLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.transferLabel, resources.GetString("transferLabel.HelpString"));
      this.transferLabel.Image = ((System.Drawing.Image)(resources.GetObject("transferLabel.Image")));
      this.transferLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transferLabel.ImageAlign")));
      this.transferLabel.ImageIndex = ((int)(resources.GetObject("transferLabel.ImageIndex")));
      this.transferLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("transferLabel.ImeMode")));
      this.transferLabel.Location = ((System.Drawing.Point)(resources.GetObject("transferLabel.Location")));
      this.transferLabel.Name = "transferLabel";
      this.transferLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("transferLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.transferLabel, ((bool)(resources.GetObject("transferLabel.ShowHelp"))));
      this.transferLabel.Size = ((System.Drawing.Size)(resources.GetObject("transferLabel.Size")));
      this.transferLabel.StretchImage = false;
      this.transferLabel.TabIndex = ((int)(resources.GetObject("transferLabel.TabIndex")));
      this.transferLabel.Text = resources.GetString("transferLabel.Text");
      this.transferLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transferLabel.TextAlign")));
      this.toolTip.SetToolTip(this.transferLabel, resources.GetString("transferLabel.ToolTip"));
      this.transferLabel.Visible = ((bool)(resources.GetObject("transferLabel.Visible")));
      this.transferLabel.WordWrap = false;
      // 
      // sourceSplitter
      // 
      this.sourceSplitter.AccessibleDescription = resources.GetString("sourceSplitter.AccessibleDescription");
      this.sourceSplitter.AccessibleName = resources.GetString("sourceSplitter.AccessibleName");
      this.sourceSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sourceSplitter.Anchor")));
      this.sourceSplitter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(65)), ((System.Byte)(65)), ((System.Byte)(65)));
      this.sourceSplitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sourceSplitter.BackgroundImage")));
      this.sourceSplitter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sourceSplitter.Dock")));
      this.sourceSplitter.Enabled = ((bool)(resources.GetObject("sourceSplitter.Enabled")));
      this.sourceSplitter.Font = ((System.Drawing.Font)(resources.GetObject("sourceSplitter.Font")));
      this.helpProvider.SetHelpKeyword(this.sourceSplitter, resources.GetString("sourceSplitter.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.sourceSplitter, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("sourceSplitter.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.sourceSplitter, resources.GetString("sourceSplitter.HelpString"));
      this.sourceSplitter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sourceSplitter.ImeMode")));
      this.sourceSplitter.Location = ((System.Drawing.Point)(resources.GetObject("sourceSplitter.Location")));
      this.sourceSplitter.MinExtra = ((int)(resources.GetObject("sourceSplitter.MinExtra")));
      this.sourceSplitter.MinSize = ((int)(resources.GetObject("sourceSplitter.MinSize")));
      this.sourceSplitter.Name = "sourceSplitter";
      this.sourceSplitter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sourceSplitter.RightToLeft")));
      this.helpProvider.SetShowHelp(this.sourceSplitter, ((bool)(resources.GetObject("sourceSplitter.ShowHelp"))));
      this.sourceSplitter.Size = ((System.Drawing.Size)(resources.GetObject("sourceSplitter.Size")));
      this.sourceSplitter.TabIndex = ((int)(resources.GetObject("sourceSplitter.TabIndex")));
      this.sourceSplitter.TabStop = false;
      this.toolTip.SetToolTip(this.sourceSplitter, resources.GetString("sourceSplitter.ToolTip"));
      this.sourceSplitter.Visible = ((bool)(resources.GetObject("sourceSplitter.Visible")));
      // 
      // sourcePanel
      // 
      this.sourcePanel.AccessibleDescription = resources.GetString("sourcePanel.AccessibleDescription");
      this.sourcePanel.AccessibleName = resources.GetString("sourcePanel.AccessibleName");
      this.sourcePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sourcePanel.Anchor")));
      this.sourcePanel.AutoScroll = ((bool)(resources.GetObject("sourcePanel.AutoScroll")));
      this.sourcePanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sourcePanel.AutoScrollMargin")));
      this.sourcePanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sourcePanel.AutoScrollMinSize")));
      this.sourcePanel.BackdropImage = null;
      this.sourcePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sourcePanel.BackgroundImage")));
      this.sourcePanel.BorderBottom = 8;
      this.sourcePanel.BorderLeft = 8;
      this.sourcePanel.BorderRight = 8;
      this.sourcePanel.BorderTop = 8;
      this.sourcePanel.Controls.Add(this.sourceBotPanel);
      this.sourcePanel.Controls.Add(this.sourceTopPanel);
      this.sourcePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sourcePanel.Dock")));
      this.sourcePanel.Enabled = ((bool)(resources.GetObject("sourcePanel.Enabled")));
      this.sourcePanel.Font = ((System.Drawing.Font)(resources.GetObject("sourcePanel.Font")));
      this.sourcePanel.GradientBackground = CommonGUI.EGradientStyle.None;
      this.sourcePanel.GradientBackgroundColor1 = System.Drawing.Color.Empty;
      this.sourcePanel.GradientBackgroundColor2 = System.Drawing.Color.Empty;
      this.sourcePanel.GradientBackgroundColor3 = System.Drawing.Color.Empty;
      this.sourcePanel.GradientBackgroundColor4 = System.Drawing.Color.Empty;
      this.helpProvider.SetHelpKeyword(this.sourcePanel, resources.GetString("sourcePanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.sourcePanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("sourcePanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.sourcePanel, resources.GetString("sourcePanel.HelpString"));
      this.sourcePanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sourcePanel.ImeMode")));
      this.sourcePanel.Location = ((System.Drawing.Point)(resources.GetObject("sourcePanel.Location")));
      this.sourcePanel.Name = "sourcePanel";
      this.sourcePanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sourcePanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.sourcePanel, ((bool)(resources.GetObject("sourcePanel.ShowHelp"))));
      this.sourcePanel.Size = ((System.Drawing.Size)(resources.GetObject("sourcePanel.Size")));
      this.sourcePanel.TabIndex = ((int)(resources.GetObject("sourcePanel.TabIndex")));
      this.sourcePanel.Text = resources.GetString("sourcePanel.Text");
      this.toolTip.SetToolTip(this.sourcePanel, resources.GetString("sourcePanel.ToolTip"));
      this.sourcePanel.Visible = ((bool)(resources.GetObject("sourcePanel.Visible")));
      this.sourcePanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.sourcePanel_Layout);
      // 
      // sourceBotPanel
      // 
      this.sourceBotPanel.AccessibleDescription = resources.GetString("sourceBotPanel.AccessibleDescription");
      this.sourceBotPanel.AccessibleName = resources.GetString("sourceBotPanel.AccessibleName");
      this.sourceBotPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sourceBotPanel.Anchor")));
      this.sourceBotPanel.AutoScroll = ((bool)(resources.GetObject("sourceBotPanel.AutoScroll")));
      this.sourceBotPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sourceBotPanel.AutoScrollMargin")));
      this.sourceBotPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sourceBotPanel.AutoScrollMinSize")));
      this.sourceBotPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(103)), ((System.Byte)(103)), ((System.Byte)(103)));
      this.sourceBotPanel.BackdropImage = ((System.Drawing.Image)(resources.GetObject("sourceBotPanel.BackdropImage")));
      this.sourceBotPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sourceBotPanel.BackgroundImage")));
      this.sourceBotPanel.BorderBottom = 11;
      this.sourceBotPanel.BorderLeft = 11;
      this.sourceBotPanel.BorderRight = 11;
      this.sourceBotPanel.BorderTop = 11;
      this.sourceBotPanel.Controls.Add(this.sourceHeaderPanel);
      this.sourceBotPanel.Controls.Add(this.sourceFolderView);
      this.sourceBotPanel.Controls.Add(this.insertCDPleaseLabel);
      this.sourceBotPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sourceBotPanel.Dock")));
      this.sourceBotPanel.Enabled = ((bool)(resources.GetObject("sourceBotPanel.Enabled")));
      this.sourceBotPanel.Font = ((System.Drawing.Font)(resources.GetObject("sourceBotPanel.Font")));
      this.sourceBotPanel.ForeColor = System.Drawing.Color.White;
      this.sourceBotPanel.GradientBackground = CommonGUI.EGradientStyle.None;
      this.sourceBotPanel.GradientBackgroundColor1 = System.Drawing.Color.Empty;
      this.sourceBotPanel.GradientBackgroundColor2 = System.Drawing.Color.Empty;
      this.sourceBotPanel.GradientBackgroundColor3 = System.Drawing.Color.Empty;
      this.sourceBotPanel.GradientBackgroundColor4 = System.Drawing.Color.Empty;
      this.helpProvider.SetHelpKeyword(this.sourceBotPanel, resources.GetString("sourceBotPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.sourceBotPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("sourceBotPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.sourceBotPanel, resources.GetString("sourceBotPanel.HelpString"));
      this.sourceBotPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sourceBotPanel.ImeMode")));
      this.sourceBotPanel.Location = ((System.Drawing.Point)(resources.GetObject("sourceBotPanel.Location")));
      this.sourceBotPanel.Name = "sourceBotPanel";
      this.sourceBotPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sourceBotPanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.sourceBotPanel, ((bool)(resources.GetObject("sourceBotPanel.ShowHelp"))));
      this.sourceBotPanel.Size = ((System.Drawing.Size)(resources.GetObject("sourceBotPanel.Size")));
      this.sourceBotPanel.TabIndex = ((int)(resources.GetObject("sourceBotPanel.TabIndex")));
      this.sourceBotPanel.Text = resources.GetString("sourceBotPanel.Text");
      this.toolTip.SetToolTip(this.sourceBotPanel, resources.GetString("sourceBotPanel.ToolTip"));
      this.sourceBotPanel.Visible = ((bool)(resources.GetObject("sourceBotPanel.Visible")));
      // 
      // sourceHeaderPanel
      // 
      this.sourceHeaderPanel.AccessibleDescription = resources.GetString("sourceHeaderPanel.AccessibleDescription");
      this.sourceHeaderPanel.AccessibleName = resources.GetString("sourceHeaderPanel.AccessibleName");
      this.sourceHeaderPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sourceHeaderPanel.Anchor")));
      this.sourceHeaderPanel.AutoScroll = ((bool)(resources.GetObject("sourceHeaderPanel.AutoScroll")));
      this.sourceHeaderPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sourceHeaderPanel.AutoScrollMargin")));
      this.sourceHeaderPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sourceHeaderPanel.AutoScrollMinSize")));
      this.sourceHeaderPanel.BackColor = System.Drawing.Color.White;
      this.sourceHeaderPanel.BackdropImage = null;
      this.sourceHeaderPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sourceHeaderPanel.BackgroundImage")));
      this.sourceHeaderPanel.BorderBottom = 0;
      this.sourceHeaderPanel.BorderLeft = 0;
      this.sourceHeaderPanel.BorderRight = 0;
      this.sourceHeaderPanel.BorderTop = 0;
      this.sourceHeaderPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sourceHeaderPanel.Dock")));
      this.sourceHeaderPanel.Enabled = ((bool)(resources.GetObject("sourceHeaderPanel.Enabled")));
      this.sourceHeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("sourceHeaderPanel.Font")));
      this.sourceHeaderPanel.GradientBackground = CommonGUI.EGradientStyle.Radial;
      this.sourceHeaderPanel.GradientBackgroundColor1 = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(250)));
      this.sourceHeaderPanel.GradientBackgroundColor2 = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(201)), ((System.Byte)(205)));
      this.sourceHeaderPanel.GradientBackgroundColor3 = System.Drawing.Color.FromArgb(((System.Byte)(176)), ((System.Byte)(182)), ((System.Byte)(188)));
      this.sourceHeaderPanel.GradientBackgroundColor4 = System.Drawing.Color.FromArgb(((System.Byte)(206)), ((System.Byte)(215)), ((System.Byte)(222)));
      this.helpProvider.SetHelpKeyword(this.sourceHeaderPanel, resources.GetString("sourceHeaderPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.sourceHeaderPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("sourceHeaderPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.sourceHeaderPanel, resources.GetString("sourceHeaderPanel.HelpString"));
      this.sourceHeaderPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sourceHeaderPanel.ImeMode")));
      this.sourceHeaderPanel.Location = ((System.Drawing.Point)(resources.GetObject("sourceHeaderPanel.Location")));
      this.sourceHeaderPanel.Name = "sourceHeaderPanel";
      this.sourceHeaderPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sourceHeaderPanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.sourceHeaderPanel, ((bool)(resources.GetObject("sourceHeaderPanel.ShowHelp"))));
      this.sourceHeaderPanel.Size = ((System.Drawing.Size)(resources.GetObject("sourceHeaderPanel.Size")));
      this.sourceHeaderPanel.TabIndex = ((int)(resources.GetObject("sourceHeaderPanel.TabIndex")));
      this.sourceHeaderPanel.Text = resources.GetString("sourceHeaderPanel.Text");
      this.toolTip.SetToolTip(this.sourceHeaderPanel, resources.GetString("sourceHeaderPanel.ToolTip"));
      this.sourceHeaderPanel.Visible = ((bool)(resources.GetObject("sourceHeaderPanel.Visible")));
      // 
      // sourceFolderView
      // 
      this.sourceFolderView.AccessibleDescription = resources.GetString("sourceFolderView.AccessibleDescription");
      this.sourceFolderView.AccessibleName = resources.GetString("sourceFolderView.AccessibleName");
      this.sourceFolderView.AllowedFileExtensions = new string[] {
                                                               ".mp3",
                                                               ".wav",
                                                               ".wma",
                                                               ".m4a",
                                                               ".m4b",
                                                               ".m3u",
                                                               ".wpl",
                                                               ".xml"};
      this.sourceFolderView.AllowRubberbandSelect = false;
      this.sourceFolderView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sourceFolderView.Anchor")));
      this.sourceFolderView.BackColor = System.Drawing.Color.White;
      this.sourceFolderView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sourceFolderView.BackgroundImage")));
      this.sourceFolderView.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.sourceFolderView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sourceFolderView.Dock")));
      this.sourceFolderView.Enabled = ((bool)(resources.GetObject("sourceFolderView.Enabled")));
      this.sourceFolderView.Font = ((System.Drawing.Font)(resources.GetObject("sourceFolderView.Font")));
      this.sourceFolderView.ForeColor = System.Drawing.Color.Black;
      this.helpProvider.SetHelpKeyword(this.sourceFolderView, resources.GetString("sourceFolderView.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.sourceFolderView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("sourceFolderView.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.sourceFolderView, resources.GetString("sourceFolderView.HelpString"));
      this.sourceFolderView.HideSelection = false;
      this.sourceFolderView.IgnoreFolder = null;
      this.sourceFolderView.ImageIndex = ((int)(resources.GetObject("sourceFolderView.ImageIndex")));
      this.sourceFolderView.ImageList = this.folderViewImageList;
      this.sourceFolderView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sourceFolderView.ImeMode")));
      this.sourceFolderView.Indent = ((int)(resources.GetObject("sourceFolderView.Indent")));
      this.sourceFolderView.ItemHeight = ((int)(resources.GetObject("sourceFolderView.ItemHeight")));
      this.sourceFolderView.Location = ((System.Drawing.Point)(resources.GetObject("sourceFolderView.Location")));
      this.sourceFolderView.Name = "sourceFolderView";
      this.sourceFolderView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sourceFolderView.RightToLeft")));
      this.sourceFolderView.RootFolder = "";
      this.sourceFolderView.ScrollToSelNode = false;
      this.sourceFolderView.SelectedBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(198)), ((System.Byte)(0)));
      this.sourceFolderView.SelectedFolder = "";
      this.sourceFolderView.SelectedForeColor = System.Drawing.Color.Black;
      this.sourceFolderView.SelectedImageIndex = ((int)(resources.GetObject("sourceFolderView.SelectedImageIndex")));
      this.sourceFolderView.ShowFiles = true;
      this.helpProvider.SetShowHelp(this.sourceFolderView, ((bool)(resources.GetObject("sourceFolderView.ShowHelp"))));
      this.sourceFolderView.ShowRootLines = false;
      this.sourceFolderView.Size = ((System.Drawing.Size)(resources.GetObject("sourceFolderView.Size")));
      this.sourceFolderView.Sorted = true;
      this.sourceFolderView.TabIndex = ((int)(resources.GetObject("sourceFolderView.TabIndex")));
      this.sourceFolderView.Text = resources.GetString("sourceFolderView.Text");
      this.toolTip.SetToolTip(this.sourceFolderView, resources.GetString("sourceFolderView.ToolTip"));
      this.sourceFolderView.Visible = ((bool)(resources.GetObject("sourceFolderView.Visible")));
      this.sourceFolderView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.sourceFolderView_ItemDrag);
      this.sourceFolderView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.sourceFolderView_AfterSelect);
      this.sourceFolderView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.sourceFolderView_AfterExpand);
      this.sourceFolderView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.sourceFolderView_AfterCollapse);
      this.sourceFolderView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sourceFolderView_KeyDown);
      this.sourceFolderView.Click += new System.EventHandler(this.sourceFolderView_Click);
      // 
      // folderViewImageList
      // 
      this.folderViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.folderViewImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("folderViewImageList.ImageSize")));
      this.folderViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("folderViewImageList.ImageStream")));
      this.folderViewImageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // insertCDPleaseLabel
      // 
      this.insertCDPleaseLabel.AccessibleDescription = resources.GetString("insertCDPleaseLabel.AccessibleDescription");
      this.insertCDPleaseLabel.AccessibleName = resources.GetString("insertCDPleaseLabel.AccessibleName");
      this.insertCDPleaseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("insertCDPleaseLabel.Anchor")));
      this.insertCDPleaseLabel.BackColor = System.Drawing.Color.White;
      this.insertCDPleaseLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("insertCDPleaseLabel.BackgroundImage")));
      this.insertCDPleaseLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("insertCDPleaseLabel.Dock")));
      this.insertCDPleaseLabel.Enabled = ((bool)(resources.GetObject("insertCDPleaseLabel.Enabled")));
      this.insertCDPleaseLabel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("insertCDPleaseLabel.FlatStyle")));
      this.insertCDPleaseLabel.Font = ((System.Drawing.Font)(resources.GetObject("insertCDPleaseLabel.Font")));
      this.insertCDPleaseLabel.ForeColor = System.Drawing.Color.Black;
      this.helpProvider.SetHelpKeyword(this.insertCDPleaseLabel, resources.GetString("insertCDPleaseLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.insertCDPleaseLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("insertCDPleaseLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.insertCDPleaseLabel, resources.GetString("insertCDPleaseLabel.HelpString"));
      this.insertCDPleaseLabel.Image = ((System.Drawing.Image)(resources.GetObject("insertCDPleaseLabel.Image")));
      this.insertCDPleaseLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("insertCDPleaseLabel.ImageAlign")));
      this.insertCDPleaseLabel.ImageIndex = ((int)(resources.GetObject("insertCDPleaseLabel.ImageIndex")));
      this.insertCDPleaseLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("insertCDPleaseLabel.ImeMode")));
      this.insertCDPleaseLabel.Location = ((System.Drawing.Point)(resources.GetObject("insertCDPleaseLabel.Location")));
      this.insertCDPleaseLabel.Name = "insertCDPleaseLabel";
      this.insertCDPleaseLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("insertCDPleaseLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.insertCDPleaseLabel, ((bool)(resources.GetObject("insertCDPleaseLabel.ShowHelp"))));
      this.insertCDPleaseLabel.Size = ((System.Drawing.Size)(resources.GetObject("insertCDPleaseLabel.Size")));
      this.insertCDPleaseLabel.StretchImage = false;
      this.insertCDPleaseLabel.TabIndex = ((int)(resources.GetObject("insertCDPleaseLabel.TabIndex")));
      this.insertCDPleaseLabel.Text = resources.GetString("insertCDPleaseLabel.Text");
      this.insertCDPleaseLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("insertCDPleaseLabel.TextAlign")));
      this.toolTip.SetToolTip(this.insertCDPleaseLabel, resources.GetString("insertCDPleaseLabel.ToolTip"));
      this.insertCDPleaseLabel.Visible = ((bool)(resources.GetObject("insertCDPleaseLabel.Visible")));
      // 
      // sourceTopPanel
      // 
      this.sourceTopPanel.AccessibleDescription = resources.GetString("sourceTopPanel.AccessibleDescription");
      this.sourceTopPanel.AccessibleName = resources.GetString("sourceTopPanel.AccessibleName");
      this.sourceTopPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sourceTopPanel.Anchor")));
      this.sourceTopPanel.AutoScroll = ((bool)(resources.GetObject("sourceTopPanel.AutoScroll")));
      this.sourceTopPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sourceTopPanel.AutoScrollMargin")));
      this.sourceTopPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sourceTopPanel.AutoScrollMinSize")));
      this.sourceTopPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(103)), ((System.Byte)(103)), ((System.Byte)(103)));
      this.sourceTopPanel.BackdropImage = ((System.Drawing.Image)(resources.GetObject("sourceTopPanel.BackdropImage")));
      this.sourceTopPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sourceTopPanel.BackgroundImage")));
      this.sourceTopPanel.BorderBottom = 11;
      this.sourceTopPanel.BorderLeft = 11;
      this.sourceTopPanel.BorderRight = 11;
      this.sourceTopPanel.BorderTop = 11;
      this.sourceTopPanel.Controls.Add(this.shuffleFillButton);
      this.sourceTopPanel.Controls.Add(this.sourceButton);
      this.sourceTopPanel.Controls.Add(this.shuffleButton);
      this.sourceTopPanel.Controls.Add(this.sourceLabel);
      this.sourceTopPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sourceTopPanel.Dock")));
      this.sourceTopPanel.Enabled = ((bool)(resources.GetObject("sourceTopPanel.Enabled")));
      this.sourceTopPanel.Font = ((System.Drawing.Font)(resources.GetObject("sourceTopPanel.Font")));
      this.sourceTopPanel.ForeColor = System.Drawing.Color.White;
      this.sourceTopPanel.GradientBackground = CommonGUI.EGradientStyle.None;
      this.sourceTopPanel.GradientBackgroundColor1 = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(235)));
      this.sourceTopPanel.GradientBackgroundColor2 = System.Drawing.Color.FromArgb(((System.Byte)(179)), ((System.Byte)(193)), ((System.Byte)(196)));
      this.sourceTopPanel.GradientBackgroundColor3 = System.Drawing.Color.Empty;
      this.sourceTopPanel.GradientBackgroundColor4 = System.Drawing.Color.Empty;
      this.helpProvider.SetHelpKeyword(this.sourceTopPanel, resources.GetString("sourceTopPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.sourceTopPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("sourceTopPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.sourceTopPanel, resources.GetString("sourceTopPanel.HelpString"));
      this.sourceTopPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sourceTopPanel.ImeMode")));
      this.sourceTopPanel.Location = ((System.Drawing.Point)(resources.GetObject("sourceTopPanel.Location")));
      this.sourceTopPanel.Name = "sourceTopPanel";
      this.sourceTopPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sourceTopPanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.sourceTopPanel, ((bool)(resources.GetObject("sourceTopPanel.ShowHelp"))));
      this.sourceTopPanel.Size = ((System.Drawing.Size)(resources.GetObject("sourceTopPanel.Size")));
      this.sourceTopPanel.TabIndex = ((int)(resources.GetObject("sourceTopPanel.TabIndex")));
      this.sourceTopPanel.Text = resources.GetString("sourceTopPanel.Text");
      this.toolTip.SetToolTip(this.sourceTopPanel, resources.GetString("sourceTopPanel.ToolTip"));
      this.sourceTopPanel.Visible = ((bool)(resources.GetObject("sourceTopPanel.Visible")));
      // 
      // shuffleFillButton
      // 
      this.shuffleFillButton.AccessibleDescription = resources.GetString("shuffleFillButton.AccessibleDescription");
      this.shuffleFillButton.AccessibleName = resources.GetString("shuffleFillButton.AccessibleName");
      this.shuffleFillButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("shuffleFillButton.Anchor")));
      this.shuffleFillButton.BackColor = System.Drawing.Color.Transparent;
      this.shuffleFillButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("shuffleFillButton.BackgroundImage")));
      this.shuffleFillButton.BorderBottom = 12;
      this.shuffleFillButton.BorderLeft = 12;
      this.shuffleFillButton.BorderRight = 12;
      this.shuffleFillButton.BorderTop = 12;
      this.mediumButtonExtender.SetDefaultBackdrop(this.shuffleFillButton, true);
      this.shuffleFillButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("shuffleFillButton.Dock")));
      this.shuffleFillButton.Enabled = ((bool)(resources.GetObject("shuffleFillButton.Enabled")));
      this.shuffleFillButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("shuffleFillButton.FlatStyle")));
      this.shuffleFillButton.Font = ((System.Drawing.Font)(resources.GetObject("shuffleFillButton.Font")));
      this.shuffleFillButton.ForeColor = System.Drawing.Color.Black;
      this.helpProvider.SetHelpKeyword(this.shuffleFillButton, resources.GetString("shuffleFillButton.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.shuffleFillButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("shuffleFillButton.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.shuffleFillButton, resources.GetString("shuffleFillButton.HelpString"));
      this.shuffleFillButton.Image = ((System.Drawing.Image)(resources.GetObject("shuffleFillButton.Image")));
      this.shuffleFillButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("shuffleFillButton.ImageAlign")));
      this.shuffleFillButton.ImageIndex = ((int)(resources.GetObject("shuffleFillButton.ImageIndex")));
      this.shuffleFillButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("shuffleFillButton.ImeMode")));
      this.shuffleFillButton.Location = ((System.Drawing.Point)(resources.GetObject("shuffleFillButton.Location")));
      this.shuffleFillButton.Name = "shuffleFillButton";
      this.shuffleFillButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("shuffleFillButton.RightToLeft")));
      this.helpProvider.SetShowHelp(this.shuffleFillButton, ((bool)(resources.GetObject("shuffleFillButton.ShowHelp"))));
      this.shuffleFillButton.Size = ((System.Drawing.Size)(resources.GetObject("shuffleFillButton.Size")));
      this.shuffleFillButton.StretchImage = false;
      this.shuffleFillButton.TabIndex = ((int)(resources.GetObject("shuffleFillButton.TabIndex")));
      this.shuffleFillButton.Text = resources.GetString("shuffleFillButton.Text");
      this.shuffleFillButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("shuffleFillButton.TextAlign")));
      this.toolTip.SetToolTip(this.shuffleFillButton, resources.GetString("shuffleFillButton.ToolTip"));
      this.shuffleFillButton.Visible = ((bool)(resources.GetObject("shuffleFillButton.Visible")));
      this.shuffleFillButton.WordWrap = false;
      this.shuffleFillButton.Click += new System.EventHandler(this.shuffleFillButton_Click);
      // 
      // shuffleButton
      // 
      this.shuffleButton.AccessibleDescription = resources.GetString("shuffleButton.AccessibleDescription");
      this.shuffleButton.AccessibleName = resources.GetString("shuffleButton.AccessibleName");
      this.shuffleButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("shuffleButton.Anchor")));
      this.shuffleButton.BackColor = System.Drawing.Color.Transparent;
      this.shuffleButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("shuffleButton.BackgroundImage")));
      this.shuffleButton.BorderBottom = 12;
      this.shuffleButton.BorderLeft = 12;
      this.shuffleButton.BorderRight = 12;
      this.shuffleButton.BorderTop = 12;
      this.mediumButtonExtender.SetDefaultBackdrop(this.shuffleButton, true);
      this.shuffleButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("shuffleButton.Dock")));
      this.shuffleButton.Enabled = ((bool)(resources.GetObject("shuffleButton.Enabled")));
      this.shuffleButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("shuffleButton.FlatStyle")));
      this.shuffleButton.Font = ((System.Drawing.Font)(resources.GetObject("shuffleButton.Font")));
      this.shuffleButton.ForeColor = System.Drawing.Color.Black;
      this.helpProvider.SetHelpKeyword(this.shuffleButton, resources.GetString("shuffleButton.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.shuffleButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("shuffleButton.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.shuffleButton, resources.GetString("shuffleButton.HelpString"));
      this.shuffleButton.Image = ((System.Drawing.Image)(resources.GetObject("shuffleButton.Image")));
      this.shuffleButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("shuffleButton.ImageAlign")));
      this.shuffleButton.ImageIndex = ((int)(resources.GetObject("shuffleButton.ImageIndex")));
      this.shuffleButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("shuffleButton.ImeMode")));
      this.shuffleButton.Location = ((System.Drawing.Point)(resources.GetObject("shuffleButton.Location")));
      this.shuffleButton.Name = "shuffleButton";
      this.shuffleButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("shuffleButton.RightToLeft")));
      this.helpProvider.SetShowHelp(this.shuffleButton, ((bool)(resources.GetObject("shuffleButton.ShowHelp"))));
      this.shuffleButton.Size = ((System.Drawing.Size)(resources.GetObject("shuffleButton.Size")));
      this.shuffleButton.StretchImage = false;
      this.shuffleButton.TabIndex = ((int)(resources.GetObject("shuffleButton.TabIndex")));
      this.shuffleButton.Text = resources.GetString("shuffleButton.Text");
      this.shuffleButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("shuffleButton.TextAlign")));
      this.toolTip.SetToolTip(this.shuffleButton, resources.GetString("shuffleButton.ToolTip"));
      this.shuffleButton.Visible = ((bool)(resources.GetObject("shuffleButton.Visible")));
      this.shuffleButton.WordWrap = false;
      this.shuffleButton.Click += new System.EventHandler(this.shuffleButton_Click);
      // 
      // sourceLabel
      // 
      this.sourceLabel.AccessibleDescription = resources.GetString("sourceLabel.AccessibleDescription");
      this.sourceLabel.AccessibleName = resources.GetString("sourceLabel.AccessibleName");
      this.sourceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sourceLabel.Anchor")));
      this.sourceLabel.BackColor = System.Drawing.Color.Transparent;
      this.sourceLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sourceLabel.BackgroundImage")));
      this.sourceLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sourceLabel.Dock")));
      this.sourceLabel.Enabled = ((bool)(resources.GetObject("sourceLabel.Enabled")));
      this.sourceLabel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("sourceLabel.FlatStyle")));
      this.sourceLabel.Font = ((System.Drawing.Font)(resources.GetObject("sourceLabel.Font")));
      this.sourceLabel.ForeColor = System.Drawing.Color.Gainsboro;
      this.helpProvider.SetHelpKeyword(this.sourceLabel, resources.GetString("sourceLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.sourceLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("sourceLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.sourceLabel, resources.GetString("sourceLabel.HelpString"));
      this.sourceLabel.Image = ((System.Drawing.Image)(resources.GetObject("sourceLabel.Image")));
      this.sourceLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("sourceLabel.ImageAlign")));
      this.sourceLabel.ImageIndex = ((int)(resources.GetObject("sourceLabel.ImageIndex")));
      this.sourceLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sourceLabel.ImeMode")));
      this.sourceLabel.Location = ((System.Drawing.Point)(resources.GetObject("sourceLabel.Location")));
      this.sourceLabel.Name = "sourceLabel";
      this.sourceLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sourceLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.sourceLabel, ((bool)(resources.GetObject("sourceLabel.ShowHelp"))));
      this.sourceLabel.Size = ((System.Drawing.Size)(resources.GetObject("sourceLabel.Size")));
      this.sourceLabel.StretchImage = false;
      this.sourceLabel.TabIndex = ((int)(resources.GetObject("sourceLabel.TabIndex")));
      this.sourceLabel.Text = resources.GetString("sourceLabel.Text");
      this.sourceLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("sourceLabel.TextAlign")));
      this.toolTip.SetToolTip(this.sourceLabel, resources.GetString("sourceLabel.ToolTip"));
      this.sourceLabel.Visible = ((bool)(resources.GetObject("sourceLabel.Visible")));
      this.sourceLabel.WordWrap = false;
      // 
      // toolTip
      // 
      this.toolTip.AutomaticDelay = 700;
      // 
      // transferFolderBrowserDialog
      // 
      this.transferFolderBrowserDialog.Description = resources.GetString("transferFolderBrowserDialog.Description");
      this.transferFolderBrowserDialog.SelectedPath = resources.GetString("transferFolderBrowserDialog.SelectedPath");
      // 
      // largeButtonExtender
      // 
      this.largeButtonExtender.ImageStrip = ((System.Drawing.Image)(resources.GetObject("largeButtonExtender.ImageStrip")));
      // 
      // helpProvider
      // 
      this.helpProvider.HelpNamespace = resources.GetString("helpProvider.HelpNamespace");
      // 
      // outlineExtender
      // 
      this.outlineExtender.ImageStrip = ((System.Drawing.Image)(resources.GetObject("outlineExtender.ImageStrip")));
      // 
      // bitrateMenu
      // 
      this.bitrateMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bitrateMenu.RightToLeft")));
      this.bitrateMenu.Popup += new System.EventHandler(this.bitrateMenu_Popup);
      // 
      // postStartupTimer
      // 
      this.postStartupTimer.Interval = 500;
      this.postStartupTimer.Tick += new System.EventHandler(this.postStartupTimer_Tick);
      // 
      // sourceMenu
      // 
      this.sourceMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                          this.myMusicMenuItem,
                                          this.audioCDMenuItem,
                                          this.myComputerMenuItem});
      this.sourceMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sourceMenu.RightToLeft")));
      this.sourceMenu.Popup += new System.EventHandler(this.sourceMenu_Popup);
      // 
      // myMusicMenuItem
      // 
      this.myMusicMenuItem.Checked = true;
      this.myMusicMenuItem.Enabled = ((bool)(resources.GetObject("myMusicMenuItem.Enabled")));
      this.myMusicMenuItem.Index = 0;
      this.myMusicMenuItem.RadioCheck = true;
      this.myMusicMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("myMusicMenuItem.Shortcut")));
      this.myMusicMenuItem.ShowShortcut = ((bool)(resources.GetObject("myMusicMenuItem.ShowShortcut")));
      this.myMusicMenuItem.Text = resources.GetString("myMusicMenuItem.Text");
      this.myMusicMenuItem.Visible = ((bool)(resources.GetObject("myMusicMenuItem.Visible")));
      this.myMusicMenuItem.Click += new System.EventHandler(this.sourceMenuItem_Click);
      // 
      // audioCDMenuItem
      // 
      this.audioCDMenuItem.Enabled = ((bool)(resources.GetObject("audioCDMenuItem.Enabled")));
      this.audioCDMenuItem.Index = 1;
      this.audioCDMenuItem.RadioCheck = true;
      this.audioCDMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("audioCDMenuItem.Shortcut")));
      this.audioCDMenuItem.ShowShortcut = ((bool)(resources.GetObject("audioCDMenuItem.ShowShortcut")));
      this.audioCDMenuItem.Text = resources.GetString("audioCDMenuItem.Text");
      this.audioCDMenuItem.Visible = ((bool)(resources.GetObject("audioCDMenuItem.Visible")));
      this.audioCDMenuItem.Click += new System.EventHandler(this.sourceMenuItem_Click);
      // 
      // myComputerMenuItem
      // 
      this.myComputerMenuItem.Enabled = ((bool)(resources.GetObject("myComputerMenuItem.Enabled")));
      this.myComputerMenuItem.Index = 2;
      this.myComputerMenuItem.RadioCheck = true;
      this.myComputerMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("myComputerMenuItem.Shortcut")));
      this.myComputerMenuItem.ShowShortcut = ((bool)(resources.GetObject("myComputerMenuItem.ShowShortcut")));
      this.myComputerMenuItem.Text = resources.GetString("myComputerMenuItem.Text");
      this.myComputerMenuItem.Visible = ((bool)(resources.GetObject("myComputerMenuItem.Visible")));
      this.myComputerMenuItem.Click += new System.EventHandler(this.sourceMenuItem_Click);
      // 
      // destinationMenu
      // 
      this.destinationMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("destinationMenu.RightToLeft")));
      this.destinationMenu.Popup += new System.EventHandler(this.destinationMenu_Popup);
      // 
      // statusUpdateTimer
      // 
      this.statusUpdateTimer.Interval = 250;
      this.statusUpdateTimer.Tick += new System.EventHandler(this.statusUpdateTimer_Tick);
      // 
      // mediumButtonExtender
      // 
      this.mediumButtonExtender.ImageStrip = ((System.Drawing.Image)(resources.GetObject("mediumButtonExtender.ImageStrip")));
      // 
      // helpMenu
      // 
      this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                        this.helpMenuItem,
                                        this.aboutMenuItem});
      this.helpMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("helpMenu.RightToLeft")));
      // 
      // helpMenuItem
      // 
      this.helpMenuItem.Enabled = ((bool)(resources.GetObject("helpMenuItem.Enabled")));
      this.helpMenuItem.Index = 0;
      this.helpMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("helpMenuItem.Shortcut")));
      this.helpMenuItem.ShowShortcut = ((bool)(resources.GetObject("helpMenuItem.ShowShortcut")));
      this.helpMenuItem.Text = resources.GetString("helpMenuItem.Text");
      this.helpMenuItem.Visible = ((bool)(resources.GetObject("helpMenuItem.Visible")));
      this.helpMenuItem.Click += new System.EventHandler(this.helpMenuItem_Click);
      // 
      // aboutMenuItem
      // 
      this.aboutMenuItem.Enabled = ((bool)(resources.GetObject("aboutMenuItem.Enabled")));
      this.aboutMenuItem.Index = 1;
      this.aboutMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("aboutMenuItem.Shortcut")));
      this.aboutMenuItem.ShowShortcut = ((bool)(resources.GetObject("aboutMenuItem.ShowShortcut")));
      this.aboutMenuItem.Text = resources.GetString("aboutMenuItem.Text");
      this.aboutMenuItem.Visible = ((bool)(resources.GetObject("aboutMenuItem.Visible")));
      this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
      // 
      // MainForm
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.Color.White;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.Controls.Add(this.topPanel);
      this.Controls.Add(this.middlePanel);
      this.Controls.Add(this.bottomPanel);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ForeColor = System.Drawing.Color.Black;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "MainForm";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
      this.Resize += new System.EventHandler(this.MainForm_Resize);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
      this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
      this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
      this.Load += new System.EventHandler(this.MainForm_Load);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
      this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
      this.Closed += new System.EventHandler(this.MainForm_Closed);
      this.Activated += new System.EventHandler(this.MainForm_Activated);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
      this.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
      this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
      this.topPanel.ResumeLayout(false);
      this.topInactivePanel.ResumeLayout(false);
      this.bottomPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.buttonExtender)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.titlebarButtonExtender)).EndInit();
      this.middlePanel.ResumeLayout(false);
      this.centerTopPanel.ResumeLayout(false);
      this.centerPanel.ResumeLayout(false);
      this.upperPanel.ResumeLayout(false);
      this.fileListPanel.ResumeLayout(false);
      this.fileListBotPanel.ResumeLayout(false);
      this.fileListTopPanel.ResumeLayout(false);
      this.transferPanel.ResumeLayout(false);
      this.transferBotPanel.ResumeLayout(false);
      this.transferTopPanel.ResumeLayout(false);
      this.sourcePanel.ResumeLayout(false);
      this.sourceBotPanel.ResumeLayout(false);
      this.sourceTopPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.largeButtonExtender)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.outlineExtender)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mediumButtonExtender)).EndInit();
      this.ResumeLayout(false);

    }
	}
}
