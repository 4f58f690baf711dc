using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using AxWMPLib;
using WMPLib;
using CDDBCONTROLLib;
using Sony.MediaSoftware.CommonUtils;

using CommonGUI;

namespace D2P
{
	/// <summary>
	/// The start (Main, the constructor, the load with its registration check), the window's own
	/// handlers (border drag, fake maximised state, column widths) and the preview player.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		// Narrowest width the stretching first column of a list is given
		const int MinStretchColumnWidth		= 150;

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		static extern int RegisterWindowMessage(string message);

		[STAThread]
		static void Main()
		{
			NameValueCollection settings = (NameValueCollection)ConfigurationSettings.GetConfig(ResourceMgr.String("AppConfigSettings"));
			if (Convert.ToBoolean(settings["useRegionalOptionsForUICulture"]))
			{
				Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			}
			Application.Run(new MainForm());
		}

		public MainForm()
		{
			InitializeComponent();

			syncObj = new object();
			hiddenFolderName = ".D2P_Temp";

			// Status texts: {0} selected count, {1} count, {2} megabytes (a number); the "all"
			// forms: {0} count, {1} megabytes.
			selectedItemsFormatStr = ResourceMgr.Main.Localized("{0} of {1} tracks selected ({2:0.0} MB)");
			allItemsFormatStr = ResourceMgr.Main.Localized("{0} tracks ({1:0.0} MB)");
			selectedFilesFormatStr = ResourceMgr.Main.Localized("{0} of {1} files selected ({2:0.0} MB)");
			allFilesFormatStr = ResourceMgr.Main.Localized("{0} files ({1:0.0} MB)");

			// Track list: one column per comparer of MainForm.Comparers.cs, in this order (Title, Artist,
			// Album with AlbumTrackCompare, Track, Time, Size, File name), then the progress column.
			fileListViewColumns = new SNColumn[] {
				NewColumn("Title", "Title", 150),
				NewColumn("Artist", "Artist", 110),
				NewColumn("Album", "Album", 110),
				NewColumn("Track", "Track", 45),
				NewColumn("Time", "Time", 50),
				NewColumn("Size", "Size", 65),
				NewColumn("FileName", "File Name", 140),
				NewColumn("Progress", "Progress", 120) };
			fileProgressColumn = 7;

			// Phone list: name (renamed in place) and size
			transferListViewColumns = new SNColumn[] {
				NewColumn("FileName", "Name", 150),
				NewColumn("Size", "Size", 70) };
			transferFileNameColumn = 0;
			transferSizeColumn = 1;

			// Bit-rate menu; the last entry (no change) is the one ripping can't use
			bitRates = new TranscodeWAVToMP3.EBitRates[] {
				TranscodeWAVToMP3.EBitRates.CBR_64K,
				TranscodeWAVToMP3.EBitRates.CBR_96K,
				TranscodeWAVToMP3.EBitRates.CBR_128K,
				TranscodeWAVToMP3.EBitRates.CBR_160K,
				TranscodeWAVToMP3.EBitRates.CBR_192K,
				TranscodeWAVToMP3.EBitRates.CBR_256K,
				TranscodeWAVToMP3.EBitRates.CBR_320K,
				TranscodeWAVToMP3.EBitRates.CBR_NOCHANGE };
			bitRateStr = new string[bitRates.Length];
			for (int i = 0; i < bitRates.Length; ++i)
			{
				bitRateStr[i] = (bitRates[i] == TranscodeWAVToMP3.EBitRates.CBR_NOCHANGE) ?
					ResourceMgr.Main.Localized("No change") :
					string.Format(ResourceMgr.Main.Localized("{0} kbps"), (int)bitRates[i] / 1000);
				MenuItem menuItem = new MenuItem(bitRateStr[i], new EventHandler(bitrateMenuItem_Click));
				menuItem.RadioCheck = true;
				bitrateMenu.MenuItems.Add(menuItem);
			}

			appConfigSettings = (NameValueCollection)ConfigurationSettings.GetConfig(ResourceMgr.String("AppConfigSettings"));
			LoadConfigSettings(appConfigSettings);
			UpdateBitRate(bitRateIndexTransfer);

			tempPath = Path.Combine(Path.GetTempPath(), "Disc2Phone");
			Directory.CreateDirectory(tempPath);
			ripPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

			proxyScript = GetProxyScript();
			proxyServerHost = proxyServerHostOverride;
			proxyServerPort = proxyServerPortOverride;

			fileMediaItems = new MediaItemCollection();

			TranscodeMgr.Load(ref transcodeMgr);
			TransferMgr.Load(ref transferMgr);
			TranscodeMgr.TranscodeMgrChanged += new EventHandler(TranscodeMgr_Changed);
			TranscodeMgr.TranscodeMgrCompleted += new EventHandler(TranscodeMgr_Completed);
			TransferMgr.TransferMgrChanged += new EventHandler(TransferMgr_Changed);
			TransferMgr.TransferMgrCompleted += new EventHandler(TransferMgr_Completed);

			sourceWatcher = new FileSystemWatcher();
			sourceWatcher.IncludeSubdirectories = true;
			sourceWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName;
			sourceWatcher.Created += new FileSystemEventHandler(sourceWatcher_Changed);
			sourceWatcher.Deleted += new FileSystemEventHandler(sourceWatcher_Changed);
			sourceWatcher.Renamed += new RenamedEventHandler(sourceWatcher_Renamed);

			transferWatcher = new FileSystemWatcher();
			transferWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName;
			transferWatcher.Created += new FileSystemEventHandler(transferWatcher_Changed);
			transferWatcher.Deleted += new FileSystemEventHandler(transferWatcher_Changed);
			transferWatcher.Renamed += new RenamedEventHandler(transferWatcher_Renamed);

			fileImportDone = new AutoResetEvent(false);

			alertForm = new AlertForm(proxyServerHost, proxyServerPort);
			regForm = new RegForm(proxyServerHost, proxyServerPort);

			axWindowsMediaPlayer = new AxWindowsMediaPlayer();
			axWindowsMediaPlayer.PlayStateChange += new _WMPOCXEvents_PlayStateChangeEventHandler(axWindowsMediaPlayer_PlayStateChange);

			InitFileList();
			InitTransferList();
			InitTransferPath();
			fileListView.PerformLayout();
			transferListView.PerformLayout();

			notifications.RegisterChangeNotify(Handle, ShellNotifications.SHCNE.SHCNE_MEDIAINSERTED | ShellNotifications.SHCNE.SHCNE_MEDIAREMOVED |
				ShellNotifications.SHCNE.SHCNE_DRIVEADD | ShellNotifications.SHCNE.SHCNE_DRIVEREMOVED);
			queryCancelAutoPlayMsgID = RegisterWindowMessage("QueryCancelAutoPlay");

			networkDetected = NetworkInterface.GetIsNetworkAvailable();
			if (enableCDDBLookup && networkDetected)
			{
				cddbControl = new CDDBControlClass();
				cddbControl.LanguageListCompleted += new CddbLanguageListCompletedHandler(cddbControl_LanguageListCompleted);
			}
		}

		static SNColumn NewColumn(string name, string text, int width)
		{
			SNColumn column = new SNColumn();
			column.Name = name;
			column.Text = ResourceMgr.Main.Localized(text);
			column.Width = width;
			return column;
		}

		void cddbControl_LanguageListCompleted(CddbLanguageList languageList)
		{
			cddbLangList = languageList;
			cddbLanguageListDone.Set();
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			// Until registered the registration dialog comes first; its Cancel ends the program
			if (!regForm.IsRegistered() && regForm.ShowDialog(this) == DialogResult.Cancel)
			{
				Close();
				return;
			}

			// Once more now that the window is laid out: a splitter position is held within the
			// room the window has at the time (the settings set it before the window size).
			LoadConfigSettings(appConfigSettings);

			SetupCDDBOptions();
			postStartupTimer.Start();
		}

		private void MainForm_MouseDown(object sender, MouseEventArgs e)
		{
			// MouseMove has set the drag flags of the border under the cursor. The drag outline is
			// drawn here, moved by MouseMove and applied by MouseUp.
			if (MouseButtons.Left != e.Button || fakeMaximizedState || !(dragLeft || dragRight || dragTop || dragBottom))
			{
				return;
			}
			mouseDownPoint = PointToClient(Control.MousePosition);
			dragRect = Bounds;
			Capture = true;
			ControlPaint.DrawReversibleFrame(dragRect, BackColor, FrameStyle.Thick);
		}

		private void DoFormResizeBasedOnDragPoint(Point p, ref Rectangle r)
		{
			// p is in client coordinates, which stay put during the drag; r is the new outline on
			// the screen, no smaller than MinimumSize.
			int dx = p.X - mouseDownPoint.X, dy = p.Y - mouseDownPoint.Y;
			int left = Left, top = Top, right = Right, bottom = Bottom;
			if (dragLeft)
			{
				left = Math.Min(left + dx, right - MinimumSize.Width);
			}
			if (dragRight)
			{
				right = Math.Max(right + dx, left + MinimumSize.Width);
			}
			if (dragTop)
			{
				top = Math.Min(top + dy, bottom - MinimumSize.Height);
			}
			if (dragBottom)
			{
				bottom = Math.Max(bottom + dy, top + MinimumSize.Height);
			}
			r = Rectangle.FromLTRB(left, top, right, bottom);
		}

		private void MainForm_Resize(object sender, EventArgs e)
		{
			if (fakeMaximizedState && WindowState != FormWindowState.Minimized)
			{
				Bounds = Screen.FromControl(this).WorkingArea;
			}
		}

		private void MainForm_SizeChanged(object sender, EventArgs e)
		{
			// The rectangle to restore and to save on close
			if (!fakeMaximizedState && WindowState == FormWindowState.Normal)
			{
				saveWindowRect = Bounds;
			}
		}

		private void MainForm_LocationChanged(object sender, EventArgs e)
		{
			MainForm_SizeChanged(sender, e);
		}

		private void listView_Layout(object sender, LayoutEventArgs e)
		{
			// The first column takes the width the others leave beside the vertical scroll bar
			SNListView listView = (SNListView)sender;
			int width = listView.ClientSize.Width;
			foreach (Control c in listView.Controls)
			{
				if (c is VScrollBar && c.Visible)
				{
					width -= c.Width;
				}
			}
			for (int i = 1; i < listView.Columns.Count; ++i)
			{
				width -= listView.Columns[i].Width;
			}
			width = Math.Max(MinStretchColumnWidth, width);
			if (listView.Columns.Count > 0 && listView.Columns[0].Width != width)
			{
				listView.Columns[0].Width = width;
			}
		}

		private void listView_Resize(object sender, EventArgs e)
		{
			listView_Layout(sender, null);
		}

		// Preview --------------------------------------------------------------

		private void playButton_Click(object sender, EventArgs e)
		{
			if (fileListView.SelectedItems.Count > 0)
			{
				PlayItem(fileListView.SelectedItems[0]);
			}
		}

		private void stopButton_Click(object sender, EventArgs e)
		{
			StopAllPlayback();
		}

		private void StopAllPlayback()
		{
			axWindowsMediaPlayer.Ctlcontrols.stop();
		}

		private void fileListView_DoubleClick(object sender, EventArgs e)
		{
			// The row under the cursor
			Point p = fileListView.PointToClient(Control.MousePosition);
			Rectangle rows = fileListView.RowsRect;
			int row = (p.Y - rows.Y) / fileListView.ItemHeight;
			if (p.Y >= rows.Y && row < fileListView.Items.Count && (!fileListView.HeaderVisible || p.Y >= fileListView.HeaderHeight))
			{
				PlayItem(fileListView.Items[row]);
			}
		}

		void PlayItem(SNItem item)
		{
			// A new URL stops the track playing; play() reports the new state
			axWindowsMediaPlayer.URL = ((MediaItem)item.Tag).MediaFiles.Default.LocalFilePath;
			playItem = item;
			axWindowsMediaPlayer.Ctlcontrols.play();
		}

		void axWindowsMediaPlayer_PlayStateChange(object sender, _WMPOCXEvents_PlayStateChangeEvent e)
		{
			// Stopped or at the end of the track: back to the play button
			bool playing = e.newState == (int)WMPPlayState.wmppsPlaying;
			if (!playing)
			{
				playItem = null;
			}
			playButton.Visible = !playing;
			stopButton.Visible = playing;
		}
	}
}
