using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using CDDBCONTROLLib;
using Sony.MediaSoftware.CommonUtils;

using CommonGUI;

namespace D2P
{
	/// <summary>
	/// The source (folder tree or CD drives), adding to the track list, the track list itself with
	/// its sizes and status, the button states, and the audio CD: its tracks and their lookup.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		// Source --------------------------------------------------------------

		/// <summary>
		/// Shows the chosen source: My Music (the rip path) or this computer's drives in the folder
		/// tree, or in Audio CD mode the CD drives, a disc's tracks in the track list. Changing
		/// between rip and transfer mode brings back that mode's bit rate.
		/// </summary>
		private void UpdateSource()
		{
			if (musicSource == EMusicSource.Unknown)
			{
				musicSource = EMusicSource.MyMusic;
			}
			bool ripMode = RipCDMode();

			// Nothing to do while a disc is ripped, or while the disc looked up last is still in the
			// drive shown (an empty sourcePath asks for the drives to be looked at again)
			if (ripMode && RippingOrTransfering())
			{
				return;
			}
			if (ripMode && lastMusicSource == EMusicSource.CDAudio && sourceDrive != null && !string.IsNullOrEmpty(sourcePath))
			{
				sourceDrive.Refresh();
				if (cddbTocStrLast != "" && sourceDrive.Toc == cddbTocStrLast)
				{
					return;
				}
			}

			if (lastMusicSource == EMusicSource.Unknown || ripMode != (lastMusicSource == EMusicSource.CDAudio))
			{
				UpdateBitRate(ripMode ? bitRateIndexRip : bitRateIndexTransfer);
			}
			sourceButton.Text = sourceMenu.MenuItems[(int)musicSource].Text;

			if (ripMode)
			{
				// The drive shown before if it still has a disc, else the first one with a disc
				string drive = sourcePath;
				SetSourceFolder("");
				string pick = null;
				bool pickHasDisc = false;
				foreach (TreeNode node in sourceFolderView.Nodes)
				{
					string path = sourceFolderView.GetFilePath(node);
					bool hasDisc = new CDDrive(path).GetNumAudioTracks() > 0;
					if (pick == null || (hasDisc && (!pickHasDisc || path == drive)))
					{
						pick = path;
						pickHasDisc = hasDisc;
					}
				}
				lastMusicSource = musicSource;
				// Selecting the drive looks its disc up (AddAndShuffleButtonStateUpdate); without a
				// drive, or if the tree raised no selection, it is done here
				sourceFolderView.SelectedFolder = pick;
				if (sourcePath == "" || sourcePath != sourceFolderView.SelectedFolder)
				{
					SelectSource();
				}
			}
			else
			{
				if (sourceDrive != null)
				{
					// The disc's tracks don't stay in the list outside Audio CD mode
					StopAllPlayback();
					fileMediaItems.Clear();
					sourceDrive = null;
					UpdateFileListView(true);
				}
				if (musicSource != lastMusicSource)
				{
					if (musicSource == EMusicSource.MyMusic)
					{
						Directory.CreateDirectory(ripPath);
						SetSourceFolder(ripPath);
					}
					else
					{
						SetSourceFolder("");
					}
				}
				lastMusicSource = musicSource;
			}
			UpdateButtonStates();
		}

		/// <summary>
		/// For the source folder's watcher: shows the source again on the UI thread.
		/// </summary>
		private void UpdateSourceAsync()
		{
			PostToUI(new UpdateSourceDelegate(UpdateSource));
		}

		/// <summary>
		/// Points the folder tree at path ("" for this computer's drives, of which Audio CD mode
		/// keeps the CD drives), keeps it as sourcePath and watches it; a selection the new tree
		/// also holds stays selected. In Audio CD mode the source is the drive then selected.
		/// </summary>
		private void SetSourceFolder(string path)
		{
			string selected = sourceFolderView.SelectedFolder;
			sourcePath = RipCDMode() ? "" : path;
			sourceFolderView.RootFolder = path;
			if (RipCDMode())
			{
				foreach (TreeNode node in new ArrayList(sourceFolderView.Nodes))
				{
					if (Win32CD.GetDriveType(sourceFolderView.GetFilePath(node)) != Win32CD.DriveTypes.DRIVE_CDROM)
					{
						node.Remove();
					}
				}
			}
			else if (selected != "")
			{
				sourceFolderView.SelectedFolder = selected;
			}
			WatchSourceFolder(true);
		}

		/// <summary>
		/// Audio CD mode: the drive selected in the tree becomes the source. Its tracks are listed at
		/// once as "Track NN" and the disc is looked up on a worker thread, unless it is the disc
		/// looked up last; without a disc the list stays empty and the insert-CD label shows.
		/// </summary>
		private void SelectSource()
		{
			string drive = sourceFolderView.SelectedFolder;
			sourcePath = drive;
			sourceDrive = drive != "" ? new CDDrive(drive) : null;
			WatchSourceFolder(true);

			StopAllPlayback();
			fileMediaItems.Clear();
			// Rip waits for the lookup's answer
			cddbAlbum = null;
			cddbTocStr = sourceDrive != null ? sourceDrive.Toc : "";
			if (cddbTocStr != "")
			{
				for (int i = 1; i <= sourceDrive.GetNumTracks(); ++i)
				{
					if (sourceDrive.IsAudioTrack(i))
					{
						MediaItem mi = MediaItem.Import(Path.Combine(drive, string.Format("Track{0:0#}.cda", i)));
						mi.Title = string.Format(ResourceMgr.Main.Localized("Track {0:0#}"), mi.Track);
						fileMediaItems.Add(mi);
					}
				}

				if (cddbTocStr == cddbTocStrLast)
				{
					ProcessCDDBDisc();
				}
				else
				{
					Thread lookupThread = new Thread(new ThreadStart(ProcessCDDBLookup));
					lookupThread.IsBackground = true;
					lookupThread.Start();
				}
			}
			UpdateFileListView(true);
		}

		// Adding --------------------------------------------------------------

		private void addButton_Click(object sender, EventArgs e)
		{
			string[] selNodes = new string[sourceFolderView.SelNodes.Count];
			int i = 0;
			foreach (SNTreeNodeWrapper nodeWrap in sourceFolderView.SelNodes.Values)
			{
				selNodes[i++] = sourceFolderView.GetFilePath(nodeWrap.Node);
			}

			shuffleAdd = false;
			shuffleAndFill = false;

			ImportAllFilesAndFolders(selNodes);
		}

		/// <summary>
		/// Adds the files, folders (with their subfolders) and playlists to the track list on a
		/// worker thread; with shuffleAdd it then picks random tracks of them up to the phone's free
		/// space. The status timer shows the progress, the add-abort button stops it; the list is
		/// shown again when it is done.
		/// </summary>
		private void ImportAllFilesAndFolders(string[] paths)
		{
			// A disc's track list takes no files
			if (RipCDMode())
			{
				return;
			}
			FileImportAbort = false;
			fileImportDone.Reset();
			fileImportCount = 0;
			fileImportStatusMsg = "";
			fileImportStatusStr = ResourceMgr.Main.Localized("Adding {0} ({1})");
			if (shuffleAdd)
			{
				shufflePathList = new ArrayList();
			}

			Interlocked.Increment(ref fileImportDepth);
			UpdateButtonStates();
			statusUpdateTimer.Start();

			Thread importThread = new Thread(new ParameterizedThreadStart(ImportThread));
			importThread.IsBackground = true;
			importThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			importThread.Start(paths);
		}

		void ImportThread(object paths)
		{
			try
			{
				foreach (string path in (string[])paths)
				{
					ImportPath(path);
				}
				if (shuffleAdd && !FileImportAbort && HaveValidTransferPath())
				{
					ShuffleImport(transferPath);
				}
			}
			finally
			{
				shuffleAdd = false;
				Interlocked.Decrement(ref fileImportDepth);
				fileImportDone.Set();
				PostToUI(new MethodInvoker(ImportDone));
			}
		}

		void ImportPath(string path)
		{
			if (FileImportAbort)
			{
				return;
			}
			if (Directory.Exists(path))
			{
				string[] entries;
				try
				{
					entries = Directory.GetFileSystemEntries(path);
				}
				catch (Exception)
				{
					// A folder that can't be read adds nothing
					return;
				}
				Array.Sort(entries);
				foreach (string entry in entries)
				{
					ImportPath(entry);
				}
			}
			else if (MediaFile.IsAudioFile(path) || MediaFile.IsPlaylist(path))
			{
				try
				{
					ImportFile(path);
				}
				catch (Exception)
				{
					// A file that can't be read is left out
				}
			}
		}

		void ImportDone()
		{
			if (fileImportDepth == 0)
			{
				statusUpdateTimer.Stop();
				fileListLabel.Text = "";
			}
			UpdateFileListView();
		}

		// Track list ----------------------------------------------------------

		private void UpdateFileListView()
		{
			UpdateFileListView(false);
		}

		/// <summary>
		/// Shows fileMediaItems sorted by fileSortColumn in the direction its header shows. Rows are
		/// kept per media item (with their selection and the progress the jobs wrote); newcontents
		/// clears the selection. Not while an import is adding to the items.
		/// </summary>
		private void UpdateFileListView(bool newcontents)
		{
			if (fileMediaItems == null || fileImportDepth > 0)
			{
				return;
			}

			ArrayList sorted = new ArrayList(fileMediaItems);
			SNColumn sortColumn = fileListView.Columns[fileSortColumn];
			IComparer comparer = FileComparer(sortColumn.Name);
			if (comparer != null)
			{
				sorted.Sort(comparer);
			}
			if (sortColumn.LastSortState == ESortDirections.Descending)
			{
				sorted.Reverse();
			}

			bool sameRows = fileListView.Items.Count == sorted.Count;
			for (int i = 0; sameRows && i < sorted.Count; ++i)
			{
				sameRows = fileListView.Items[i].Tag == sorted[i];
			}
			if (!sameRows)
			{
				Hashtable rows = new Hashtable();
				foreach (SNItem row in fileListView.Items)
				{
					rows[row.Tag] = row;
				}
				fileListView.Items.Clear();
				foreach (MediaItem mi in sorted)
				{
					SNItem row = rows[mi] as SNItem;
					if (row == null)
					{
						row = new SNItem();
						row.Tag = mi;
					}
					fileListView.Items.Add(row);
				}
			}

			foreach (SNItem row in fileListView.Items)
			{
				MediaItem mi = (MediaItem)row.Tag;
				if (newcontents)
				{
					row.Selected = false;
				}
				for (int i = 0; i < fileListView.Columns.Count; ++i)
				{
					if (i != fileProgressColumn)
					{
						row.SubItems[i].Text = FileCellText(mi, fileListView.Columns[i].Name);
					}
					else if (transcodeMgr.Items.FindByID(mi.ID) < 0 && transferMgr.Items.FindByID(mi.ID) < 0)
					{
						// The jobs write their progress here; with no job the cell is empty
						row.SubItems[i].Text = "";
					}
				}
			}

			UpdateSelectedStatus(ref fileMediaItems, ref fileListView, fileListStatus);
			UpdateButtonStates();
		}

		/// <summary>
		/// For the watchers and the shell's notifications: shows the track list again on the UI
		/// thread.
		/// </summary>
		private void UpdateFileListViewAsync()
		{
			PostToUI(new UpdateFileListViewDelegate(UpdateFileListView), false);
		}

		/// <summary>
		/// The comparer of MainForm.Comparers.cs for the track list column of that name; null for the
		/// progress column, which keeps the order the tracks were added in.
		/// </summary>
		static IComparer FileComparer(string column)
		{
			switch (column)
			{
				case "Title":		return new TitleCompare();
				case "Artist":		return new ArtistCompare();
				case "Album":		return new AlbumTrackCompare();
				case "Track":		return new TrackCompare();
				case "Time":		return new RuntimeCompare();
				case "Size":		return new FileSizeCompare();
				case "FileName":	return new FileNameCompare();
				default:			return null;
			}
		}

		static string FileCellText(MediaItem mi, string column)
		{
			switch (column)
			{
				case "Title":		return mi.Title;
				case "Artist":		return mi.Artist;
				case "Album":		return mi.Album;
				case "Track":		return mi.Track > 0 ? mi.Track.ToString() : "";
				case "Time":		return string.Format("{0}:{1:00}", mi.Runtime / 60, mi.Runtime % 60);
				case "Size":		return string.Format(ResourceMgr.Main.Localized("{0:#,0} KB"), (EstimatedFileSize(mi) + 1023) / 1024);
				case "FileName":	return mi.FileName;
				default:			return "";
			}
		}

		/// <summary>
		/// The status under the list: how many of the items are selected and their size, or with no
		/// selection all of them; a disc's tracks are counted as tracks, the others as files.
		/// </summary>
		private void UpdateSelectedStatus(ref MediaItemCollection items, ref SNListView listView, SNButton statusButton)
		{
			long totalSize = 0, selectedSize = 0;
			int selected = 0;
			foreach (MediaItem mi in items)
			{
				totalSize += EstimatedFileSize(mi);
			}
			foreach (SNItem row in listView.Items)
			{
				if (row.Selected)
				{
					selected++;
					selectedSize += EstimatedFileSize((MediaItem)row.Tag);
				}
			}

			bool tracks = RipCDMode();
			if (selected > 0)
			{
				statusButton.Text = string.Format(tracks ? selectedItemsFormatStr : selectedFilesFormatStr, selected, items.Count, selectedSize / 1048576.0);
			}
			else
			{
				statusButton.Text = string.Format(tracks ? allItemsFormatStr : allFilesFormatStr, items.Count, totalSize / 1048576.0);
			}
		}

		/// <summary>
		/// The size the track will have on the phone at the chosen bit rate: run time times the
		/// byte rate it is re-encoded at, or its own length when it is copied as it is (the choice
		/// TranscodeTo makes).
		/// </summary>
		internal static long EstimatedFileSize(MediaItem mediaItem)
		{
			MediaFile mediaFile = mediaItem.MediaFiles.Default;
			string ext = Path.GetExtension(mediaFile.LocalFilePath).ToLower();
			if (!mediaItem.TargetIsMP3() || (ext == ".mp3" && mediaFile.Bitrate <= (int)encBitRate * 1.01))
			{
				return mediaFile.GetFileLength();
			}

			// A WMA is not re-encoded above its own rate; "no change" keeps a WMA's rate and
			// encodes the rest at 128 kbps
			long byteRate = encByteRate;
			if (encBitRate == TranscodeWAVToMP3.EBitRates.CBR_NOCHANGE)
			{
				byteRate = (ext == ".wma" ? mediaFile.Bitrate : (int)TranscodeWAVToMP3.EBitRates.CBR_128K) / 8;
			}
			else if (ext == ".wma")
			{
				byteRate = Math.Min(mediaFile.Bitrate / 8, encByteRate);
			}
			return mediaItem.Runtime * byteRate;
		}

		private void fileListView_ColumnClickedEvent(object source, ClickEventArgs e)
		{
			// The list has already turned the clicked header's sort direction
			fileSortColumn = e.Column;
			UpdateFileListView();
		}

		private void fileListView_SelectedIndexChanged(object source, ClickEventArgs e)
		{
			UpdateSelectedStatus(ref fileMediaItems, ref fileListView, fileListStatus);
			UpdateButtonStates();
		}

		private void fileListView_Click(object sender, EventArgs e)
		{
			UpdateButtonStates();
		}

		// Buttons -------------------------------------------------------------

		/// <summary>
		/// Every button's Enabled and Visible from the source, the track list and its selection,
		/// the phone, an import and a rip or transfer running. Play and stop show as the player
		/// says.
		/// </summary>
		private void UpdateButtonStates()
		{
			bool busy = RippingOrTransfering();
			bool importing = fileImportDepth > 0;
			bool idle = !busy && !importing;
			bool ripMode = RipCDMode();
			bool phone = HaveValidTransferPath();
			bool haveTracks = fileListView.Items.Count > 0;
			bool haveSelection = fileListView.SelectedItems.Count > 0;
			bool haveDisc = sourceDrive != null && sourceDrive.GetNumAudioTracks() > 0;

			// Source and adding
			sourceButton.Enabled = idle;
			insertCDPleaseLabel.Visible = ripMode && !haveDisc;
			sourceFolderView.Visible = !insertCDPleaseLabel.Visible;
			addButton.Visible = !importing;
			addAbortButton.Visible = importing;
			shuffleButton.Visible = !ripMode;
			shuffleFillButton.Visible = !ripMode;
			if (idle && !ripMode)
			{
				AddAndShuffleButtonStateUpdate();
			}
			else
			{
				addButton.Enabled = shuffleButton.Enabled = shuffleFillButton.Enabled = false;
			}

			// Track list
			fileListView.Enabled = !importing;
			fileListRemoveButton.Enabled = idle && haveSelection;
			fileListRemoveAllButton.Enabled = idle && haveTracks;
			playButton.Enabled = haveSelection;
			bitRateButton.Enabled = idle;
			cddbResubmitButton.Visible = ripMode && cddbControl != null;
			cddbResubmitButton.Enabled = idle && haveDisc && cddbAlbum != null;

			// Rip and transfer
			ripButton.Visible = ripMode && !busy;
			ripButton.Enabled = !importing && haveTracks && cddbAlbum != null;
			ripAbortButton.Visible = ripMode && busy;
			transferButton.Visible = !ripMode && !busy;
			transferButton.Enabled = !importing && haveTracks && phone;
			transferAbortButton.Visible = !ripMode && busy;

			// Phone list
			transferDestButton.Enabled = !busy;
			backButton.Enabled = !busy && phone && transferPath != transferPathRoot;
			createFolderButton.Enabled = !busy && phone;
			destRemoveButton.Enabled = !busy && phone && transferListView.SelectedItems.Count > 0;
			destRemoveAllButton.Enabled = !busy && phone;
			optionsButton.Enabled = optionsInactiveButton.Enabled = idle;
		}

		// Audio CD ------------------------------------------------------------

		/// <summary>
		/// Worker thread: looks the disc of cddbTocStr up, waiting cddbLookupTimeout at most, in the
		/// language of the list the database offers; the answer (cddbDisc, none without a lookup or
		/// a match) is shown by ProcessCDDBDisc on the UI thread unless another disc came meanwhile.
		/// </summary>
		private void ProcessCDDBLookup()
		{
			string toc = cddbTocStr;
			ICddbDisc disc = null;
			CDDBMatchCode matchCode = CDDBMatchCode.NoMatch;
			try
			{
				if (cddbControl != null && enableCDDBLookup && networkDetected)
				{
					if (cddbLanguageListDone.WaitOne(cddbLookupTimeout, false))
					{
						Invoke(new SetupCDDBLanguageDelegate(SetupCDDBLanguage));
					}
					// One lookup at a time, so an answer can't reach the wrong one
					lock (cddbControl)
					{
						CddbLookupCompletedHandler answer = delegate(ICddbDisc d, CDDBMatchCode m)
						{
							disc = d;
							matchCode = m;
							cddbLookupDone.Set();
						};
						cddbLookupDone.Reset();
						cddbControl.LookupCompleted += answer;
						cddbControl.LookupMediaByToc(toc);
						if (!cddbLookupDone.WaitOne(cddbLookupTimeout, false))
						{
							disc = null;
						}
						cddbControl.LookupCompleted -= answer;
						cddbLookupDone.Set();
					}
				}
				if (toc == cddbTocStr)
				{
					cddbDisc = disc;
					cddbMatchCode = matchCode;
					PostToUI(new ProcessCDDBDiscDelegate(ProcessCDDBDisc));
				}
			}
			catch (InvalidOperationException)
			{
				// The window is gone
			}
		}

		/// <summary>
		/// Shows the lookup's answer: the disc's artist, album and track titles, or with no match
		/// "Unknown Artist" and "Unknown Album", so that Rip has its folders either way.
		/// </summary>
		private void ProcessCDDBDisc()
		{
			bool found = cddbDisc != null && cddbMatchCode == CDDBMatchCode.ExactMatch;
			cddbArtist = found ? cddbDisc.Artist : ResourceMgr.Main.Localized("Unknown Artist");
			cddbAlbum = found ? cddbDisc.Title : ResourceMgr.Main.Localized("Unknown Album");
			foreach (MediaItem mi in fileMediaItems)
			{
				mi.Artist = cddbArtist;
				mi.Album = cddbAlbum;
				if (found && mi.Track <= cddbDisc.NumTracks)
				{
					mi.Title = cddbDisc.GetTrack(mi.Track).Title;
				}
			}
			cddbTocStrLast = cddbTocStr;
			UpdateFileListView();
		}

		/// <summary>
		/// The lookups answer in the language SetupCDDBOptions asked for when the database's list
		/// offers it, else in the list's first.
		/// </summary>
		private void SetupCDDBLanguage()
		{
			if (cddbLangList == null || cddbLangList.Count < 1)
			{
				return;
			}
			ICddbOptions cddbOptions = cddbControl.GetOptions();
			string language = cddbLangList[0];
			for (int i = 0; i < cddbLangList.Count; ++i)
			{
				if (cddbLangList[i] == ResourceMgr.String("1"))
				{
					language = cddbLangList[i];
				}
			}
			cddbOptions.Language = language;
			cddbControl.SetOptions(cddbOptions);
		}

		private void cddbResubmitButton_Click(object sender, EventArgs e)
		{
			// Asks the database again, not its cache
			cddbControl.FlushLocalCache((CDDBFlushFlags)544);
			cddbTocStrLast = "";
			SelectSource();
		}
	}
}
