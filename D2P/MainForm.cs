/*
 * Holds the main window's state and the logic behind it: finding a phone's removable drive and the
 * folder music is copied to, reacting to drive and media changes, configuring the CDDB control's
 * proxy and language, and importing files and playlists into the track list. Windows messages
 * arrive in WndProc, which hands shell notifications to HandleShell32Notification and answers
 * AutoPlay queries. Both of these re-run InitTransferPath, UpdateSource and the list and button
 * updates, and they abort running work through the abort buttons' click handlers when the drive in
 * use goes away. Imports recurse through playlists in ImportFile or draw random files in
 * ShuffleImport, counting progress in fields that statusUpdateTimer_Tick shows. transferPath and
 * transferPathRoot are set together by SetTransferPath, and notifications compare them,
 * upper-cased, against drive paths.
 */
namespace D2P {
	using System;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Timers;
	using System.Threading;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Net;
	using System.Windows.Forms;

	using AxWMPLib;
	using WMPLib;
	using CDDBCONTROLLib;
	using Microsoft.Win32;
	using AutoProxy;

	using Sony.MediaSoftware.CommonUtils;
	using CommonGUI;

	/// <summary>
	/// Main Mediabox form.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form {

		const int PHONEMAXPATH				= 0x74;

		const int MaxPostStartupTicks		= 10;

#region data members

		// Statics -------------------------------------------------------------
		static string selectedItemsFormatStr;
		static string allItemsFormatStr;
		static string selectedFilesFormatStr;
		static string allFilesFormatStr;

		static string hiddenFolderName;

		/// <summary>
		/// Lock for fileImportAbort; the FileImportAbort property takes it with a 250 ms limit.
		/// </summary>
		static object syncObj;

		// Startup
		string					defaultPathForPhoneFiles;
		bool					enableCDDBLookup;
		bool					networkDetected;
		bool					showWarningMessages;

		Thread alertThread;

		public NameValueCollection appConfigSettings;


		MediaItemCollection		fileMediaItems				= null;
		MediaItemCollection		mediaItemsSelected			= null;
		MediaItemCollection		browseMediaItems			= null;
		int						fileSortColumn				= 0;
		MediaFile[]				transferFiles				= null;
		int						transferSortColumn			= 0;

		TranscodeWAVToMP3.EBitRates[] bitRates;
		int						bitRateIndex;
		int						bitRateIndexTransfer		= 0;
		int						bitRateIndexRip				= 0;
		string[]				bitRateStr;

		static SNColumn[]		fileListViewColumns;
		static int				fileProgressColumn;
		static SNColumn[]		transferListViewColumns;
		static int				transferFileNameColumn;
		static int				transferSizeColumn;

		// CDDB ----------------------------------------------------------------
		static string			cddbClientID				= null;
		static string			cddbClientTag				= null;
		static string			cddbClientVersion			= null;
		static string			cddbClientReg				= null;
		
		CDDBControlClass		cddbControl					= null;
		CddbLanguageList		cddbLangList				= null;
		ICddbDisc				cddbDisc					= null;

		string					cddbTocStr					= null;
		string					cddbTocStrLast				= "";
		CDDBMatchCode			cddbMatchCode				= CDDBMatchCode.ExactMatch;
		
		/// <summary>
		/// Both events start signalled; SetupCDDBOptions resets cddbLanguageListDone just before
		/// asking the control for its language list.
		/// </summary>
		ManualResetEvent		cddbLookupDone				= new ManualResetEvent(true);
		ManualResetEvent		cddbLanguageListDone		= new ManualResetEvent(true);

		// Set using SetupCDDBOptions()
		CddbUIOptionsClass		cddbUIOptions				= null;
		bool					cddbIsRegistered;
		string					cddbArtist;
		string					cddbAlbum;
		
		int						cddbLookupTimeout;

		// Transcode
		TranscodeMgr			transcodeMgr				= null;

		// Source
		EMusicSource			musicSource					= EMusicSource.Unknown;

		EMusicSource			lastMusicSource				= EMusicSource.Unknown;
		string					sourcePath					= null;
		CDDrive					sourceDrive					= null;

		// Rip
		string					ripPath						= null;
		string					destFolder					= null;

		string					tempPath					= null;
		bool					saveTranscodedFiles;

		// Proxy server
		string					proxyServerHost				= null;
		int						proxyServerPort				= 0;

		// Proxy Override
		private string			proxyServerHostOverride		= null;
		/// <summary>
		/// SetupCDDBOptions uses this ahead of any system proxy when the host name is longer than
		/// one character.
		/// </summary>
		private int				proxyServerPortOverride		= 0;

		/// <summary>
		/// When non-empty, SetupCDDBOptions asks AutoWebProxy for the proxy through this
		/// auto-configuration script.
		/// </summary>
		string					proxyScript					= null;

		// Charts
		DateTime				processStart				= DateTime.Now;
		
		// Destination
		TransferMgr				transferMgr					= null;
		string					transferPath				= null;
		string					transferPathRoot			= null;

		// Autoplay
		FileSystemWatcher		sourceWatcher;
		FileSystemWatcher		transferWatcher;
		/// <summary>
		/// Message number compared in WndProc; every message with this number is answered with a
		/// result of 1.
		/// </summary>
		int						queryCancelAutoPlayMsgID;

		// File play button
		SNItem					playItem					= null;

		// Encoding
		static TranscodeWAVToMP3.EBitRates encBitRate;
		/// <summary>
		/// Bytes per second for the encoder, derived in UpdateBitRate as the bit-rate value divided
		/// by 8.
		/// </summary>
		static int				encByteRate;

		// Importing mediaitems
		bool					fileImportAbort				= false;
		string					fileImportStatusStr			= null;
		int						fileImportCount				= 0;
		/// <summary>
		/// Number of imports in progress, changed with Interlocked; statusUpdateTimer_Tick does
		/// nothing while it is zero.
		/// </summary>
		int						fileImportDepth				= 0;
		bool					shuffleAdd					= false;
		ArrayList				shufflePathList				= null;
		long					shuffleMaxSpace				= 0;
		bool					shuffleAndFill				= false;
		// Playlists being followed by this thread's import
		[ThreadStatic]
		static ArrayList		importPlaylists;

		// Adding/removing shell node icons
		AutoResetEvent			fileImportDone;
		string					fileImportStatusMsg;

		// Shell notifications
		ShellNotifications		notifications				= new ShellNotifications();

		// General UI ----------------------------------------------------------

		Point					mouseDownPoint;
		bool					dragMoveForm;
		bool					dragLeft, dragTop, dragRight, dragBottom, dragClick;

		Rectangle				dragRect;

		bool					fakeMaximizedState;
		Rectangle				saveWindowRect				= new Rectangle (10, 10, 600, 400);

		// Alert form
		AlertForm				alertForm					= null;

		// Registration form
		RegForm					regForm						= null;

		// Menu colors
		Color					progressBarColor			= new Color();

		// Single insert turns every second
		int						postStartupTicks			= 0;

		// Controls ------------------------------------------------------------
		SNTabPanel				topPanel;
		SNTabPanel				bottomPanel;
		SNButtonExtender		buttonExtender;
		SNButton				logoButton;
		SNTabPanel				middlePanel;
		SNTabPanel				centerPanel;
		SNTabPanel				upperPanel;
		Splitter				transferSplitter;
		SNTabPanel				fileListPanel;
		SNTabPanel				fileListBotPanel;
		SNListView				fileListView;
		SNTabPanel				fileListTopPanel;
		SNTabPanel				transferPanel;
		SNTabPanel				transferBotPanel;
		SNListView				transferListView;
		SNTabPanel				transferTopPanel;
		Splitter				sourceSplitter;
		SNTabPanel				sourcePanel;
		SNTabPanel				sourceBotPanel;
		SNTabPanel				sourceTopPanel;
		SNButton				helpButton;
		SNButton				minButton;
		SNButton				maxButton;
		SNButton				closeButton;
		SNButton				transferButton;
		SNButton				backButton;
		SNButton				fileListStatus;
		SNButton				transferStatus;
		SNButton				transferTargetLabel;
		ImageList				transferImageList;
		AxWindowsMediaPlayer	axWindowsMediaPlayer;
		ToolTip					toolTip;
		SNButton				ripButton;
		SNAnimButton			ripAbortButton;
		SNAnimButton			transferAbortButton;
		FolderBrowserDialog		transferFolderBrowserDialog;
		SNButton				insertCDPleaseLabel;
		HelpProvider			helpProvider;
		SNButton				fileListLabel;
		SNButton				bitRateButton;
		SNButton				transferLabel;
		SNButton				createFolderButton;
		SNButton				dragButton;
		SNButton				sizeButton;
		SNButtonExtender		titlebarButtonExtender;
		SNButtonExtender		largeButtonExtender;
		SNButtonExtender		outlineExtender;
		ContextMenu				bitrateMenu;
		SNButton				bitRateLabel;
		System.Windows.Forms.Timer postStartupTimer;
		SNButton				cddbResubmitButton;
		SNFolderView			sourceFolderView;
		SNButton				optionsButton;
		SNButton				addButton;
		SNButton				sourceButton;
		SNButton				transferDestButton;
		ContextMenu				sourceMenu;
		MenuItem				myMusicMenuItem;
		MenuItem				audioCDMenuItem;
		MenuItem				myComputerMenuItem;
		SNButton				destRemoveButton;
		SNButton				trackListLabel;
		SNButton				sourceLabel;
		SNButton				fileListRemoveButton;
		SNButton				playButton;
		SNButton				stopButton;
		ImageList				folderViewImageList;
		ContextMenu				destinationMenu;
		SNButton				fileListRemoveAllButton;
		SNTabPanel				centerTopPanel;
		SNButton				sourceImageButton;
		SNButton				fileListImageButton;
		SNButton				transferImageButton;
		System.Windows.Forms.Timer statusUpdateTimer;
		SNAnimButton			addAbortButton;
		SNTabPanel				sourceHeaderPanel;
		SNTabPanel				topInactivePanel;
		SNButton				titleBarButton;
		SNButton				appIconButton;
		SNAnimButton			creditsButton;
		SNButton				optionsInactiveButton;
		SNButton				closeInactiveButton;
		SNButton				maxInactiveButton;
		SNButton				minInactiveButton;
		SNButton				helpInactiveButton;
		SNButtonExtender		mediumButtonExtender;
		SNButton				shuffleButton;
		SNButton				shuffleFillButton;
		SNButton				destRemoveAllButton;
		ContextMenu				helpMenu;
		MenuItem				helpMenuItem;
		MenuItem				aboutMenuItem;
		System.ComponentModel.IContainer components;

#endregion

#region methods

		/// <summary>
		/// Reads AutoConfigURL from the current user's Internet Settings key; a missing key, a
		/// missing or non-string value, or any exception leaves the result null.
		/// </summary>
		string GetProxyScript()
		{
			string proxyScript = null;

			try {
				RegistryKey registry = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings");
				if(registry != null)
					proxyScript = registry.GetValue("AutoConfigURL") as string;
				if(registry != null)
					registry.Close();
			}
			catch {
			}

			return proxyScript;
		}

		/// <summary>
		/// True only when a transfer path is set and its folder still exists; a removed card makes
		/// it false without clearing transferPath.
		/// </summary>
		bool HaveValidTransferPath ()
		{
			return 	transferPath != null && 
					Directory.Exists(transferPath);
		}

		/// <summary>
		/// Get volume name.
		/// </summary>
		/// <param name="drivePath">Drive path to get volume name from.</param>
		protected string GetVolName (string drivePath)
		{
			// Only the volume name is used; the serial number, component length, flags and
			// file-system name are discarded. InitTransferPath treats an empty name as an
			// unlabeled removable disk.
			StringBuilder volName = new StringBuilder(256);
			StringBuilder fileSystemNameBuffer = new StringBuilder(256);
			uint maxComponentLength;
			uint fileSystemFlags;
			uint serialNum;

			FileTools.GetVolumeInformation (drivePath, volName, 255, out serialNum, out maxComponentLength, out fileSystemFlags, fileSystemNameBuffer, 255);

			return volName.ToString();
		}

		bool FileImportAbort {
			get {
				bool abort = false;
				// If the lock is not taken within 250 ms, the getter reports false and the setter
				// leaves the flag unchanged.
				if(Monitor.TryEnter(syncObj, 250)) {
					try {
						abort = fileImportAbort;
					}
					finally {
						Monitor.Exit(syncObj);
					}
				}
				return abort;
			}
			set {
				if(Monitor.TryEnter(syncObj, 250)) {
					try {
						fileImportAbort = value;
					}
					finally {
						Monitor.Exit(syncObj);
					}
				}
			}
		}

		void SetupCDDBOptions()
		{
			// Nothing is set up unless lookups are enabled and a network was detected, so
			// cddbUIOptions stays null in that case.
			if(!enableCDDBLookup || !networkDetected)
				return;

			// Setup UI settings
			
			cddbUIOptions = new CddbUIOptionsClass();
			// The same mask is used to read the UI settings and to write them back, so only that
			// group of settings is changed.
			CDDBUIFlags settingsMask = (CDDBUIFlags)65536;
			cddbUIOptions.GetCurrent(settingsMask);

			cddbUIOptions.ParentHWND = (int)sourceFolderView.Handle;

			int width  = cddbUIOptions.Right - cddbUIOptions.Left;
			int height = cddbUIOptions.Bottom - cddbUIOptions.Top;

			// The dialog keeps its current width and height, taken from its edges, and is
			// centred over the folder view. Example: a 600x400 view and a 300x200 dialog give Left
			// 150, Top 100, Right 450, Bottom 300.
			cddbUIOptions.Left = (sourceFolderView.Size.Width - width)/2;
			cddbUIOptions.Top = (sourceFolderView.Size.Height - height)/2;
			cddbUIOptions.Right = cddbUIOptions.Left + width;
			cddbUIOptions.Bottom = cddbUIOptions.Top + height;

			cddbUIOptions.SetCurrent(settingsMask);
		
			// Get current CDDB options
			ICddbOptions cddbOptions = cddbControl.GetOptions();

			// The proxy fields are cleared first so that they end up empty when no branch below
			// finds a proxy.
			cddbOptions.ProxyServer = "";
			cddbOptions.ProxyServerPort = 0;

			// If the proxy server override is setup then it has precedence

			if(proxyServerHostOverride != null && proxyServerHostOverride.Length > 1) {
				cddbOptions.ProxyServer = proxyServerHostOverride;
				cddbOptions.ProxyServerPort = proxyServerPortOverride;
			}
			else {

				// Default to using proxy server if set up in IE on users machine
				
				// Get default proxy settings (as set up in IE)
				WebProxy defaultProxy = WebProxy.GetDefaultProxy();

				// If using IE proxy
				if(defaultProxy.Address != null) {
					cddbOptions.ProxyServer = defaultProxy.Address.Host;
					cddbOptions.ProxyServerPort = defaultProxy.Address.Port;

					// Setting authentication creds
					if(defaultProxy.Credentials != null) {
						// Credentials are requested for the proxy address, with the authentication
						// type read from the resource strings; the user name and password are
						// copied only when a credential comes back.
						NetworkCredential basicCred = defaultProxy.Credentials.GetCredential(
							defaultProxy.Address,
							ResourceMgr.String("Basic"));
						if(basicCred != null) {
							cddbOptions.ProxyUserName = basicCred.UserName;
							cddbOptions.ProxyPassword = basicCred.Password;
						}
					}
				}
				else {
					// No IE proxy or it will not get used because there is no connection through it

					// Determine automatically if proxy is needed
					// Try simple host lookup here to see if it works
					IPHostEntry enteredHostEntry = null;
					try {
						// A failed lookup leaves enteredHostEntry null, and that is what selects
						// automatic proxy detection below when no script is configured.
						enteredHostEntry = Dns.Resolve(ResourceMgr.String("www.gracenote.com"));
					}
					catch {
					}

					// If host lookup does not work assume proxy script really needed
					AutoWebProxy proxyUpdater = null;
					// A configured auto-config script wins. Without one, detection runs only when
					// the direct lookup failed; if the lookup worked, no proxy is set.
					if(proxyScript != null && proxyScript.Length > 0)
						proxyUpdater = new AutoWebProxy("http://www.gracenote.com", proxyScript);
					else if(enteredHostEntry == null)
						proxyUpdater = new AutoWebProxy("http://www.gracenote.com");

					if(proxyUpdater != null) {
						try {
							string proxyAddress = proxyUpdater.GetProxyForUrl();
							// The answer is split at its first colon into host and port, e.g.
							// "proxy:8080" gives host "proxy" and port 8080. An answer of one
							// character or less is ignored, and any parse error is swallowed,
							// leaving no proxy.
							if(proxyAddress.Length > 1) {
								int pos = proxyAddress.IndexOf(":");
								cddbOptions.ProxyServer = proxyAddress.Substring(0, pos);
								cddbOptions.ProxyServerPort = Convert.ToInt32(proxyAddress.Substring(pos+1));
							}
						}
						catch {
						}
					}
				}
			}

			// Setting CDDB options language
			cddbOptions.Language = ResourceMgr.String("1");
			
			// Setting CDDB to send application AppInternalProgress events for music database query progress bar
			// 0:I don't want to hear about music database query progress.
			// 1:I want to hear about internal music database query progress events.
			// 2:I want to hear about information-only progress.
			cddbOptions.ProgressEvents = 1;		//AppInternalProgress
			
			// Update CDDB options
			cddbControl.SetOptions(cddbOptions);

			// Flush local cache
			cddbControl.FlushLocalCache((CDDBFlushFlags)544);

			// Get list of supported languages
			cddbLanguageListDone.Reset();
			// The event is reset before the request is sent, so a wait on cddbLanguageListDone
			// does not pass on an earlier signal.
			cddbControl.GetLanguageList (1);
		}

		bool RipCDMode ()
		{
			return musicSource == EMusicSource.CDAudio;
		}

		bool RippingOrTransfering ()
		{
			// True while either manager still has queued items; WndProc and
			// HandleShell32Notification use it to refuse AutoPlay and to abort work when a drive
			// goes away.
			return transcodeMgr.Items.Count > 0 || transferMgr.Items.Count > 0;
		}

		protected override void WndProc(ref Message m)
		{
			int msg = m.Msg;
			
			// Shell change notifications arrive as this message. When ShellNotifications accepts
			// it, the newest entry in its received list is handled and then removed, so the list
			// does not grow.
			if(msg == 1025 &&
					notifications.NotificationReceipt(m.WParam, m.LParam)) {

				HandleShell32Notification((NotifyInfos)notifications.NotificationsReceived[notifications.NotificationsReceived.Count-1]);
				notifications.NotificationsReceived.RemoveAt(notifications.NotificationsReceived.Count-1);
			}

			// The result is set to 1 before any check, so every message with this number returns
			// 1, whether or not work is running, without reaching base.WndProc.
			if(msg == queryCancelAutoPlayMsgID) {
				m.Result = (IntPtr)1;

				if(RippingOrTransfering()) {
					// If we are ripping or transferring then deny autoplay
					return;
				}

				// WParam holds a zero-based drive number, turned into a letter by adding 65, the
				// code of 'A': 2 gives "C:".
				String driveStr = (char)(m.WParam.ToInt32() + 65) + ":";

				if(RipCDMode() && Sony.MediaSoftware.CommonUtils.Win32CD.GetDriveType (driveStr) == Sony.MediaSoftware.CommonUtils.Win32CD.DriveTypes.DRIVE_CDROM) {
					sourcePath = "";
					UpdateSource();
				}

				UpdateButtonStates();

				return;
			}

			base.WndProc (ref m);
		}

		void HandleShell32Notification(Sony.MediaSoftware.CommonUtils.NotifyInfos info) 
		{
			// Paths are compared in upper case, so "e:\" from the shell matches a stored "E:\".
			String updatePath = info.Item1.ToUpper();

			String rootTPath = "";

			if(transferPathRoot != null)
				rootTPath = transferPathRoot.ToUpper();

			// On insertion of media or a drive, a removable drive or the transfer root re-reads
			// destinations and both lists. The add and shuffle buttons are disabled after
			// UpdateButtonStates, overriding its result for them, and selecting the current folder
			// again re-runs the source view handler.
			if(info.Notification == ShellNotifications.SHCNE.SHCNE_MEDIAINSERTED || info.Notification == ShellNotifications.SHCNE.SHCNE_DRIVEADD) {
				if(Sony.MediaSoftware.CommonUtils.Win32CD.GetDriveType (updatePath) == Sony.MediaSoftware.CommonUtils.Win32CD.DriveTypes.DRIVE_REMOVABLE
						|| updatePath.Equals(rootTPath)) {

					// Update our transfer path
					InitTransferPath ();
					
					// Update transfer UI
					UpdateFileListViewAsync();
					UpdateTransferListView ();
					
					// Update the UI
					UpdateButtonStates ();

					// We don't want to merge stuff until we are totally finished
					shuffleButton.Enabled = false;
					shuffleFillButton.Enabled = false;

					addButton.Enabled = false;

					// Update merget UI
					sourceFolderView_AfterSelect (sourceFolderView, new TreeViewEventArgs(sourceFolderView.SelectedNode));
				}

				// Separately, in CD mode with nothing running, a CD-ROM drive or the current
				// source path reloads the source from an empty sourcePath.
				if(RipCDMode() && !RippingOrTransfering()) {
					if(Sony.MediaSoftware.CommonUtils.Win32CD.GetDriveType (updatePath) == Sony.MediaSoftware.CommonUtils.Win32CD.DriveTypes.DRIVE_CDROM
							|| (sourcePath != null && updatePath.Equals(sourcePath.ToUpper()))) {
						sourcePath = "";
						UpdateSource ();
					}
				}
			}
			// On removal, a removable drive or the transfer root aborts running work only when the
			// removed path is the transfer root. The rip abort is used while its button is
			// visible, otherwise the transfer abort. The return skips the source checks below.
			if(info.Notification == ShellNotifications.SHCNE.SHCNE_MEDIAREMOVED || info.Notification == ShellNotifications.SHCNE.SHCNE_DRIVEREMOVED) {
				if(Sony.MediaSoftware.CommonUtils.Win32CD.GetDriveType (updatePath) == Sony.MediaSoftware.CommonUtils.Win32CD.DriveTypes.DRIVE_REMOVABLE
						|| (transferPathRoot != null && updatePath.Equals(transferPathRoot.ToUpper()))) {


					if(RippingOrTransfering() && updatePath.Equals(rootTPath)) {
						MessageBox.Show(this, ResourceMgr.Main.Localized("Target removed during processing. Aborting process."), ResourceMgr.Main.Localized("Disc2Phone Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

						if(ripAbortButton.Visible) {
							ripAbortButton_Click (this, EventArgs.Empty);
						}
						else {
							transferAbortButton_Click (this, EventArgs.Empty);
						}
					}

					InitTransferPath ();

					UpdateTransferListView ();
					UpdateFileListViewAsync();
					UpdateButtonStates ();

					return;
				}

				// Losing the source path aborts running work the same way and reloads the source
				// without clearing sourcePath.
				if(sourcePath != null && updatePath.Equals(sourcePath.ToUpper())) {

					if(RippingOrTransfering()) {
						MessageBox.Show(this, ResourceMgr.Main.Localized("Target removed during processing. Aborting process."), ResourceMgr.Main.Localized("Disc2Phone Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

						if(ripAbortButton.Visible) {
							ripAbortButton_Click (this, EventArgs.Empty);
						}
						else {
							transferAbortButton_Click (this, EventArgs.Empty);
						}
					}

					// Force blank source cddb lookup
					cddbTocStrLast = "";
					UpdateSource ();

					return;
				}

				if(RipCDMode() && !RippingOrTransfering()) {
					if(Sony.MediaSoftware.CommonUtils.Win32CD.GetDriveType (updatePath) == Sony.MediaSoftware.CommonUtils.Win32CD.DriveTypes.DRIVE_CDROM) {

						// Force blank source cddb lookup
						cddbTocStrLast = "";
						sourcePath = "";
						UpdateSource ();
					}
				}
			}
		}

		void UpdateBitRate (int newBitRateIndex)
		{
			// bitRateIndex must be within both bitRates and bitRateStr, which are indexed in
			// parallel.
			bitRateIndex = newBitRateIndex;

			encBitRate = bitRates[bitRateIndex];
			// Example: a bit-rate value of 128 gives 16. encBitRate and encByteRate are static, so
			// every form instance shares the latest choice.
			encByteRate = (int)(encBitRate) / 8;

			bitRateButton.Text = bitRateStr[bitRateIndex];

			return;
		}

		// INTERNAL METHODS - APP LOGIC ---------------------------------------

		string[] GetRemovableDrives ()
		{
			String[] allDrives = Directory.GetLogicalDrives();
			ArrayList dList = new ArrayList();

			// Skip A: and B:
			foreach (string drive in allDrives) {
				// Drives lettered A or B are skipped, as are drives that aren't removable, don't
				// exist or report no free space. A drive name starting with '/' passes the letter
				// test.
				if ((drive[0] > 'B' || drive[0] == '/')
					&& Sony.MediaSoftware.CommonUtils.Win32CD.GetDriveType (drive) == Sony.MediaSoftware.CommonUtils.Win32CD.DriveTypes.DRIVE_REMOVABLE
					&& Directory.Exists (drive)
					&& Sony.MediaSoftware.CommonUtils.FileTools.DriveFreeSpace (drive) > 0)
					dList.Add(drive);
			}

			return (string[])dList.ToArray(typeof(string));
		}

		bool IsDriveForPhone(string rootPath)
		{
			string[] xpFolders = { "MSSEMC", "music", "MP3" };
			string[] nonXpFolders = { "audio", "image", "theme", "video", "music" };

			// Specification of indicator file for memstick
			if(File.Exists(Path.Combine(rootPath, "MEMSTICK.IND")))
				return true;
			
			// XP style folder
			foreach( string xp in xpFolders ) {
				// Any one of these folders at the root is enough.
				if(Directory.Exists(Path.Combine(rootPath, xp)))
					return true;
			}
			
			// Non-XP style - look for a bunch of resource folders
			int i = 0;
			// Four of the five folders are needed, because i must reach Length - 1 = 4. A root
			// with audio, image, theme and video qualifies; one with only three of them does not.
			foreach( string nonXp in nonXpFolders ) {
				if(Directory.Exists(Path.Combine(rootPath, nonXp))) {
					i++;
					if(i >= nonXpFolders.Length - 1)
						return true;
				}
			}

			return false;
		}

		void InitTransferPath()
		{
			string[] removableDrives = GetRemovableDrives();

			int foundCount = 0;
			string lastPhoneDrive = "";
			// A current transfer folder that still exists is kept; only otherwise is a new one
			// picked below.
			bool foundTransferPath = transferPath != null && Directory.Exists(transferPath);

			// The destination menu is rebuilt from scratch on each call, with one radio item per
			// drive that passes IsDriveForPhone and has free space.
			destinationMenu.MenuItems.Clear();

			transferDestButton.Text = ResourceMgr.Main.Localized("Removable Disk");

			// Populate the destination menu
			foreach (string drive in removableDrives)
			{
				if ( Directory.Exists(drive) && IsDriveForPhone(drive) && FileTools.DriveFreeSpace(drive) > 0) {

					lastPhoneDrive = drive;

					foundCount++;
					string driveLabel = GetVolName(drive);

					MenuItem destinationMenuItem = new MenuItem();
					// driveName is the root of the drive joined with the default phone folder,
					// e.g. "E:\" for drive "E:\".
					string driveName = Path.GetPathRoot(Path.Combine(drive, defaultPathForPhoneFiles));

					if(driveLabel.Length < 1)
						destinationMenuItem.Text = string.Format(ResourceMgr.Main.Localized("({0}) Removable Disk"), driveName);
					else
						destinationMenuItem.Text = string.Format(ResourceMgr.Main.Localized("({0}) {1}"), driveName, driveLabel);

					destinationMenuItem.RadioCheck = true;

					destinationMenuItem.Click += new EventHandler (destinationMenuItem_Click);

					destinationMenu.MenuItems.Add (destinationMenuItem);
				}

				// This check runs for every removable drive, not only those recognised as a phone;
				// the first drive already holding the default folder becomes the transfer path.
				string driveResourcesPath = Path.Combine (drive, defaultPathForPhoneFiles);

				if( !foundTransferPath && Directory.Exists(driveResourcesPath)) {
					foundTransferPath = true;
					SetTransferPath(driveResourcesPath);
				}
			}

			// Use Removable Drive plus Mediabox folder name as default transfer destination
			if(!foundTransferPath && lastPhoneDrive != string.Empty) {
				// Otherwise the last phone drive listed is used, and SetTransferPath creates the
				// folder on it. With no phone drive, the transfer path is left as it was.
				SetTransferPath(Path.Combine(lastPhoneDrive, defaultPathForPhoneFiles));
			}
		}

		// Call this to set the transfer path
		void SetTransferPath (string path)
		{
			// Create if it doesn't exist
			if(!Directory.Exists(path))
				Directory.CreateDirectory(path);

			// Set our path variables
			transferPath = path;
			// The root, e.g. "E:\" for "E:\Music", is what drive notifications are compared with.
			transferPathRoot = Path.GetPathRoot(path);

			return;
		}

		string FolderPathTail(string folderPath)
		{
			// With no backslash, LastIndexOf gives -1, so pos is 0 and the whole string comes
			// back.
			int pos = folderPath.LastIndexOf('\\') + 1;
			// A drive root, as in "C:\", has nothing after its slash, so it is returned whole
			// instead of as an empty tail; "C:\Music" gives "Music".
			if(pos >= 3 && folderPath.Length > 3) {
				return folderPath.Substring(pos, folderPath.Length - pos);
			}
			else {
				return folderPath;
			}
		}

		void InitFileList ()
		{
			// Ready for next Mediabox
			fileListView.Columns.Clear();
			// fileSortColumn must index into fileListViewColumns; that column's header gets image
			// 0.
			fileListView.Columns.AddRange (fileListViewColumns);
			fileListView.Columns[fileSortColumn].ImageIndex = 0;
		}

		void InitTransferList ()
		{
			// Ready for next Mediabox
			transferListView.Columns.Clear();
			transferListView.Columns.AddRange (transferListViewColumns);
			// The transfer list expects transferListViewColumns to include a column keyed
			// "FileName".
			transferListView.Columns["FileName"].ActivatedEmbeddedType = EActivatedEmbeddedTypes.AETCurrentObject;
			transferListView.Columns[transferSortColumn].ImageIndex = 0;
		}

		// Watch source folder for changes for merge media
		void WatchSourceFolder(bool watchIt)
		{
			// Watching starts only for an existing source folder; any other case, including a null
			// or removed path, turns events off.
			if (watchIt && sourcePath != null && Directory.Exists(sourcePath))
			{
				sourceWatcher.Path = sourcePath;
				sourceWatcher.EnableRaisingEvents = true;
			}
			else
			{
				sourceWatcher.EnableRaisingEvents = false;
			}
		}

		void sourceWatcher_Changed(object sender, FileSystemEventArgs e)
		{
			lastMusicSource = EMusicSource.Unknown;
			UpdateSourceAsync();
			UpdateFileListViewAsync();
		}

		void sourceWatcher_Renamed(object sender, RenamedEventArgs e)
		{
			lastMusicSource = EMusicSource.Unknown;
			UpdateSourceAsync();
			UpdateFileListViewAsync();
		}

		// Watch transfer folder for changes
		void WatchTransferFolder(bool watchIt)
		{
			// The transfer folder follows the same rule, using HaveValidTransferPath.
			if (watchIt && HaveValidTransferPath())
			{
				transferWatcher.Path = transferPath;
				transferWatcher.EnableRaisingEvents = true;
			}
			else
			{
				transferWatcher.EnableRaisingEvents = false;
			}
		}

		void transferWatcher_Changed(object sender, FileSystemEventArgs e)
		{
			UpdateTransferListViewAsync();
			UpdateFileListViewAsync();
		}

		void transferWatcher_Renamed(object sender, RenamedEventArgs e)
		{
			// A rename refreshes only the transfer list, while other changes also refresh the file
			// list.
			UpdateTransferListViewAsync();
		}

		// Validate tag
		string ValidateTag (string inStr)
		{
			char[] charsToTrim = {' ','.'};

			// Reserved path characters and dots become spaces, line feeds are dropped, double
			// quotes become single quotes, and trailing spaces or dots are trimmed: "AC/DC: Live."
			// becomes "AC DC  Live".
			string str = Regex.Replace(inStr, @"[?\\/%*<>|:.]", " ");
			str = str.Replace("\n", "");
			str = str.Replace("\"", "'");
			str = str.Replace("\"", "'");
			str = str.TrimEnd(charsToTrim);

			return str;
		}

		string CreateMediaFileName(MediaItem mi) 
		{
			string title = mi.Title;
			
			// An untitled track is named from its number through the localized format, e.g. track
			// 3 gives "Track 03".
			if(title == null || title.Length < 1) {
				title = string.Format(ResourceMgr.Main.Localized("Track {0:0#}"), mi.Track);
			}

			title = ValidateTag (title);	// To be safe

			string fileName;

			// MP3 targets get a two-digit track prefix when the track number is positive, e.g.
			// track 3 titled "Intro" becomes "03 Intro.mp3". Other targets keep the file name of
			// their default media file.
			if(mi.TargetIsMP3()) {
				if(mi.Track > 0) {
					fileName = FileTools.ValidateFilePath(string.Format(ResourceMgr.String("{0:0#} {1}.mp3"), mi.Track, title));
				}
				else {
					fileName = FileTools.ValidateFilePath(string.Format(ResourceMgr.String("{0}.mp3"), title));
				}
			} else {
				fileName = Path.GetFileName(mi.MediaFiles.Default.LocalFilePath);
			}

			return fileName;
		}

		void statusUpdateTimer_Tick(object sender, EventArgs e)
		{
			// Acts only while an import is running. The label is shown once at least one file has
			// been counted, and the buttons are refreshed only while the abort button is hidden.
			if(fileImportDepth > 0) {
				if(fileImportCount > 0) {
					fileListLabel.Text = fileImportStatusMsg;

					fileListLabel.Visible = true;
				}

				if (!addAbortButton.Visible) {
					UpdateButtonStates ();
					centerTopPanel.Update ();
				}
			}
		}

		void ShuffleImport(string targetPath)
		{
			// The depth counter lets statusUpdateTimer_Tick report progress while the loop runs;
			// it is decremented once the loop ends.
			Interlocked.Increment(ref fileImportDepth);
			long spaceUsed = 0;
			Random rnd = new Random();

			// The budget is the free space on the target drive at the start. Items are drawn at
			// random from shufflePathList until the list or the budget runs out, or an abort is
			// requested.
			shuffleMaxSpace = FileTools.DriveFreeSpace(targetPath);

			long failedBytes = 0;

			while(spaceUsed + failedBytes < shuffleMaxSpace && shufflePathList.Count > 0) {
				if(FileImportAbort)
					break;

				int random = rnd.Next(shufflePathList.Count);

				MediaItem mi = null;
				try {
					mi = MediaItem.Import((string)shufflePathList[random]);
				}
				catch {
					// A path that fails to import is removed so it is not drawn again.
					shufflePathList.RemoveAt(random);
				}
				if(mi != null) {
					long mediaItemSize = EstimatedFileSize(mi);

					// Remove regardless of file size
					shufflePathList.RemoveAt(random);
						
					// An item that doesn't fit is dropped but still counts toward the limit. With
					// 1,000,000 bytes free and 950,000 used, one such item adds 131,072 bytes, and
					// the test 950,000 + 131,072 < 1,000,000 then fails.
					if(spaceUsed + mediaItemSize <= shuffleMaxSpace) {

						spaceUsed += mediaItemSize;
						fileMediaItems.Add(mi);
						
						Interlocked.Increment(ref fileImportCount);
						fileImportStatusMsg = string.Format(fileImportStatusStr, mi.Name, fileImportCount);
					}
					else {
						// Put count failed bytes adding 128 kb to break out if close
						// to out of space
						failedBytes += 128L*1024L;
					}
				}
			}
			Interlocked.Decrement(ref fileImportDepth);
		}

		public void ImportFile(string filePath)
		{
			// Check if playlist

			string ext = Path.GetExtension(filePath).ToLower();
			Playlist playlist = null;

			if(ext.Equals(".m3u")) {
				try {
					playlist = new Playlist();
					Playlist.ImportM3U(filePath, ref playlist);
				}
				catch {
				}
			}
			else if(ext.Equals(".wpl")) {
				try {
					playlist = new Playlist();
					Playlist.ImportWPL(filePath, ref playlist);
				}
				catch {
				}
			}
			else if(ext.Equals(".xml")) {
				try {
					playlist = new Playlist();
					Playlist.ImportITunes(filePath, ref playlist);
				}
				catch {
				}
			} else if(shuffleAdd) {
				// In shuffle mode, plain files are only collected for ShuffleImport, and the
				// status shows the bare file name instead of the formatted message.
				shufflePathList.Add(filePath);
				
				Interlocked.Increment(ref fileImportCount);
				fileImportStatusMsg = Path.GetFileName(filePath);
			} else {
				// A null result counts nothing and leaves the status unchanged.
				MediaItem mi = fileMediaItems.ImportFile(filePath);
				if(mi != null) {  // if not a playlist or dupe
					Interlocked.Increment(ref fileImportCount);
					fileImportStatusMsg = string.Format(fileImportStatusStr, mi.Name, fileImportCount);
				}
			}

			// importPlaylists is thread-static, so each importing thread starts with null and
			// keeps its own list.
			if(importPlaylists == null)
				importPlaylists = new ArrayList();
			// A playlist that is already being followed (one that lists itself, or two that list
			// each other) is not followed again.
			if(playlist != null && !importPlaylists.Contains(filePath)) {
				importPlaylists.Add(filePath);
				string playlistDir = Path.GetDirectoryName(filePath);
				foreach(PlaylistItem pli in playlist) {
					// Relative entries are resolved against the playlist's folder: "songs\a.mp3"
					// in "D:\Lists\x.m3u" gives "D:\Lists\songs\a.mp3". Each entry is imported
					// recursively, so nested playlists are followed, and an entry that throws is
					// skipped.
					string pliPath = Path.IsPathRooted(pli.FilePath) ? pli.FilePath :
						Path.Combine(playlistDir, pli.FilePath);
					try {
						ImportFile(new FileInfo(pliPath).FullName);
					}
					catch {
					}
				}
				// The playlist is removed afterwards, so the same playlist reached again later
				// through a different, non-circular route is still followed.
				importPlaylists.Remove(filePath);
			}
		}
#endregion

	}
}
