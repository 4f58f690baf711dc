/*
 * Handles the main window's shuffle, rip and transfer commands, the button state for the source
 * tree, the abort buttons, and loading and saving settings around the form's lifetime. A rip
 * builds one row per CD track in the file list and queues a CDA-to-MP3 job per row with the
 * transcode manager, writing into ripPath\artist\album, then starts the top job. A transfer passes
 * the file list through TranscodeTo, which sends each row either to the transcode manager for
 * re-encoding into a hidden temp folder or to the transfer manager for a direct copy under
 * transferPath. shuffleAdd and shuffleAndFill are set by the shuffle buttons and cleared by
 * addAbortButton_Click and transferAbortButton_Click.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CDDBCONTROLLib;
using CommonGUI;
using Sony.MediaSoftware.CommonUtils;

namespace D2P
{
    /// <summary>
    /// Main class for Disc2Phone sample application. Represents the Disc2Phone main window which is the application's user interface. Makes use of the TranscodeMgr and TransferMgr objects to 
    /// manage source audio tracks or media files to be transcoded/transferred to user selected destinations.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Collects the full file path of every selected source-tree node and passes them to
        /// ImportAllFilesAndFolders in shuffle mode. Nothing happens while fileMediaItems is null,
        /// and shuffleAdd is then left unchanged.
        /// </summary>
        private void shuffleButton_Click( object sender, EventArgs e )
        {
            if ( fileMediaItems != null )
            {
                // The array is sized to the selection count and filled in the order
                // SelNodes.Values yields the nodes, so every slot is written.
                string[] selNodes = new string[ sourceFolderView.SelNodes.Count ];
                int i = 0;
                foreach ( SNTreeNodeWrapper nodeWrap in sourceFolderView.SelNodes.Values )
                {
                    selNodes[i] = sourceFolderView.GetFilePath( nodeWrap.Node );
                    i++;
                }

                // Set before the import call so the import runs with it on; only the two abort
                // handlers here clear it.
                shuffleAdd = true;

                ImportAllFilesAndFolders( selNodes ); 
            }
        }

        private void shuffleFillButton_Click( object sender, EventArgs e )
        {
            // A null transferPath skips the folder creation; the recycle step below works from
            // transferPathRoot, not transferPath.
            if ( transferPath != null && !Directory.Exists( transferPath ) )
                Directory.CreateDirectory( transferPath );

            string msg = ResourceMgr.Main.Localized( "Are you sure you wish to delete all tracks in the Music folder?" );
            // Only an explicit No stops here; the dialog offers Yes and No, so any other result
            // goes on with the fill.
            if ( System.Windows.Forms.DialogResult.No == MessageBox.Show( this, msg, ResourceMgr.Main.Localized("Disc2Phone"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) )
                return;

            shuffleAndFill = true;

            // The previous cursor is kept and restored after the recycle, the list refresh and the
            // shuffle import have all run.
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Files are sent to the recycle bin before the shuffle, so a fill starts from an empty
            // music folder. shuffleAndFill is set only once the user has answered Yes.
            RemoveAllMusicFiles( transferPathRoot );

            // The transfer list and buttons are refreshed to match the emptied music folder before
            // the import begins.
            UpdateTransferListView();
            UpdateButtonStates();

            // Reuses the Shuffle handler, so the fill imports the same selected nodes, now with
            // both shuffleAdd and shuffleAndFill set.
            shuffleButton_Click( sender, e );

            Cursor.Current = cur;
        }

        private void addAbortButton_Click( object sender, EventArgs e )
        {
             // Only flags change here; the transcode and transfer managers and their queued jobs
             // are left as they are.
             FileImportAbort = true;
             shuffleAdd = false;
             shuffleAndFill = false;
        }

        private void sourceFolderView_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Updates the "Add" and shuffle button states to enabled iff the conditions are met.
        /// </summary>
        private void AddAndShuffleButtonStateUpdate()
        {
            // All three buttons start disabled and stay so unless a branch below enables them; the
            // two shuffle buttons also need HaveValidTransferPath, and Shuffle-and-fill always
            // ends with the same state as Shuffle.
            bool enableAdd    = false;
            bool enableShuffle = false;
            bool enableShuffleFill = false;

            // With no media-item collection or an empty selection, all three buttons end disabled.
            if ( (fileMediaItems != null) && (sourceFolderView.SelectedFolder != "") )
            {
                string selectedPath = sourceFolderView.SelectedFolder;
                // In file mode a folder qualifies when it has any subfolder, or when any file
                // directly inside it is an audio file or playlist; a selected single file
                // qualifies when it is itself audio or a playlist.
                if ( !RipCDMode() )
                {
                    if ( (selectedPath != "") && Directory.Exists(selectedPath) )
                    {
                        string[] dirs  = new string[0];
                        string[] files = new string[0];
                        // An exception leaves whichever array had not yet been read empty, so a
                        // folder that cannot be listed counts as having no content and leaves the
                        // buttons disabled.
                        try
                        {
                            dirs  = Directory.GetDirectories( selectedPath );
                            files = Directory.GetFiles( selectedPath );
                        }
                        catch (Exception)
                        {
                        }

                        // Subfolders are not looked into; any subfolder at all enables Add, even
                        // one holding no audio.
                        if ( dirs.Length > 0 ) 
                        { 
                            enableAdd = true;
                            enableShuffle = HaveValidTransferPath(); 
                            enableShuffleFill = enableShuffle;
                        }
                        else
                        {
                            foreach ( string file in files )
                            {
                                if ( MediaFile.IsAudioFile( file ) || MediaFile.IsPlaylist( file ) )
                                {
                                    enableAdd = true;
                                    enableShuffle = HaveValidTransferPath();
                                    enableShuffleFill = enableShuffle;
                                    break;
                                }
                            }       
                        }
                    }
                    else if ( File.Exists(selectedPath) && (MediaFile.IsAudioFile(selectedPath) || MediaFile.IsPlaylist(selectedPath)) )
                    {
                        enableAdd = true;
                        enableShuffle = HaveValidTransferPath();
                        enableShuffleFill = enableShuffle;
                    }
                }
                else if ( sourcePath != sourceFolderView.SelectedFolder )
                {
                    // In this case, we need to do a lookup on an audio CD that has been inserted into
                    // the drive after the app has started, so we kick it off here
                    this.cddbTocStrLast = ""; // so it will do a new lookup
                    this.SelectSource();
                }
            }

            // In CD mode no branch sets the flags, so this method always leaves all three buttons
            // disabled there.
            this.addButton.Enabled     = enableAdd;
            this.shuffleButton.Enabled = enableShuffle;
            this.shuffleFillButton.Enabled = enableShuffleFill;
        }

        /// <summary>
        /// Expanding, collapsing and selecting in the tree each rerun
        /// AddAndShuffleButtonStateUpdate, which can also start a CD lookup in CD mode.
        /// </summary>
        private void sourceFolderView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            AddAndShuffleButtonStateUpdate();
        }

        private void sourceFolderView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            AddAndShuffleButtonStateUpdate();
        }

        private void sourceFolderView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            AddAndShuffleButtonStateUpdate();
        }
 
        private string[] CDAudioTrackPaths()
        {
            // The count comes from the CDDB disc when one is known, otherwise from the drive's
            // audio track count, and only when the drive reports none from the number of files in
            // sourcePath.
            int cntAudioTracks = 0;

            if ( cddbDisc != null ) 
                cntAudioTracks = cddbDisc.NumTracks;
            else
            {
                cntAudioTracks = sourceDrive.GetNumAudioTracks();
                if ( cntAudioTracks < 1 )
                    cntAudioTracks = Directory.GetFiles( this.sourcePath ).Length;
            }
            
            // The array is sized from the CDDB track count, the drive's audio count or the number
            // of files in the folder, in that order, and at least to the drive's track count, so
            // that the loop below can fill it from the drive whatever these counts are.
            string[] cdAudioTrackPaths = new string[ Math.Max( cntAudioTracks, sourceDrive.GetNumTracks() ) ];

            int numAudioTracks = 0;
            // Tracks are numbered from 1 to GetNumTracks, so index i - 1 always lies inside the
            // array sized above.
            int numTracks = sourceDrive.GetNumTracks();
            for ( int i = 1; i <= numTracks; ++i )
            {
                if ( sourceDrive.IsAudioTrack( i ) )
                {
                    // Audio tracks are named by their 1-based track number with at least two
                    // digits, for example Track03.cda, and stored at that number - 1, where RipCD
                    // looks a row's track up; the entries of data tracks stay null.
                    cdAudioTrackPaths[i-1] = Path.Combine( this.sourcePath, string.Format( "Track{0:0#}.cda", i ) );
                    numAudioTracks++;
                }
            }

            // Example: a disc whose tracks 1 and 2 are audio and track 3 is data gives
            // sourcePath\Track01.cda, sourcePath\Track02.cda and a null third entry.
            return cdAudioTrackPaths;
        }

        private void RipCD()
        {
            // Does nothing unless cddbAlbum is set. Otherwise it checks for the device, creates
            // ripPath\artist\album, queues one CDA-to-MP3 transcode per file-list row while the
            // running size estimate fits ripPath's drive, warns about space, and then either
            // starts the top transcode job or aborts everything.
            if (cddbAlbum != null)
            {
                processStart = System.DateTime.Now;

                fileListLabel.Text = ResourceMgr.Main.Localized("Extracting tracks to My Music.");

                // transferPath is rebuilt on each rip from transferPathRoot and
                // defaultPathForPhoneFiles, so a changed root or configured folder name takes
                // effect here.
                if ( transferPathRoot != null )
                {
                    transferPath = Path.Combine( transferPathRoot, defaultPathForPhoneFiles );
                    UpdateTransferListView();
                }

                // With no device folder the user is told, the transfer path is reinitialised and
                // the views refreshed, and the rip ends before playback is stopped or any job is
                // queued.
                if ( transferPath == null || !Directory.Exists( transferPath ) )
                {
                    MessageBox.Show( this, ResourceMgr.Main.Localized( "No target device found. Please insert memory stick or connect phone via USB." ), ResourceMgr.Main.Localized("Disc2Phone Error"), MessageBoxButtons.OK, MessageBoxIcon.Error );

                    InitTransferPath();
                    UpdateTransferListView();
                    UpdateButtonStates();

                    return;
                }

                StopAllPlayback();

                // -1 marks an unknown device free space; the device-space warning below is skipped
                // for a negative value.
                long transferFreeSpace = -1;
                if ( transferPath != null && Directory.Exists( transferPath ) )
                    transferFreeSpace = FileTools.DriveFreeSpace(transferPathRoot);

                if (transferPath != null && !Directory.Exists(transferPath))
                    Directory.CreateDirectory(transferPath);

                // ensure columns are not listed as sorted and create list items
                int iCol;
                for ( iCol = 0; iCol < this.fileListView.Columns.Count; ++iCol )
                { 
                    this.fileListView.Columns[iCol].ImageIndex = -1;
                }
                // Column 2 becomes the sort column with an ascending indicator, after every
                // column's indicator was cleared above.
                this.fileSortColumn = 2;
                this.fileListView.Columns[this.fileSortColumn].LastSortState = ESortDirections.Ascending;
                this.fileListView.Columns[this.fileSortColumn].ImageIndex = 0;

                UpdateFileListView();

                // The drive is refreshed before the track table is built so the counts and audio
                // flags match the disc now in the drive.
                this.sourceDrive.Refresh();
                string[] cdAudioTrackPaths = this.CDAudioTrackPaths();

                // Each folder level goes through FileTools.ValidateFilePath and is created on its
                // own, so a failure reports the exact folder and ends the rip before anything is
                // queued.
                this.destFolder = FileTools.ValidateFilePath( Path.Combine( ripPath, cddbArtist ) );
                try
                {
                    if (!Directory.Exists(this.destFolder))
                        Directory.CreateDirectory(this.destFolder);
                }
                catch ( Exception ) 
                {
                    MessageBox.Show( this, string.Format( ResourceMgr.Main.Localized( "Cannot create folder {0}" ), this.destFolder), ResourceMgr.Main.Localized("Disc2Phone Error"), MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                this.destFolder = FileTools.ValidateFilePath(Path.Combine(this.destFolder, cddbAlbum));
                try
                {
                    if (!Directory.Exists(this.destFolder))
                        Directory.CreateDirectory(this.destFolder);
                }
                catch ( Exception ) 
                {
                    MessageBox.Show( this, string.Format( ResourceMgr.Main.Localized( "Cannot create folder {0}" ), this.destFolder), ResourceMgr.Main.Localized("Disc2Phone Error"), MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                // countAdded counts queued rows; totalEstFileSize is checked against ripPath's
                // free space and requiredFreeSpace against the device's, and both grow by the same
                // estimate per row.
                int countAdded = 0;
                long totalEstFileSize = 0;
                long requiredFreeSpace = 0;
                long dstFreeSpace = FileTools.DriveFreeSpace(ripPath);
                // A row whose Tag is not a MediaItem, or whose Track falls outside the track
                // table, throws inside the try and is skipped without a message.
                for (int i = 0; i < this.fileListView.Items.Count; i++)
                {
                    try
                    {
                        MediaItem mediaItem =  this.fileListView.Items[i].Tag as MediaItem;
                        // mediaItem.Track is 1-based; the source path and the runtime are both
                        // taken by it, whatever the row position.
                        string sourceFilePath = cdAudioTrackPaths[mediaItem.Track-1];
                        // Runtime is set from the drive before EstimatedFileSize is called for the
                        // item.
                        mediaItem.Runtime = this.sourceDrive.GetTrackLength(mediaItem.Track);

                        // verify destination drive has enough room for all selected tracks
                        long estFileSize = EstimatedFileSize( mediaItem );
                        totalEstFileSize += estFileSize;
                        requiredFreeSpace += estFileSize;
                        // The total also keeps the estimates of skipped rows, so once it passes
                        // ripPath's free space every later row is skipped too, even a smaller one.
                        if (mediaItem != null && totalEstFileSize <= dstFreeSpace)
                        {
                            // An empty title falls back to the text of the row's first column,
                            // which CreateMediaFileName then uses.
                            if ( mediaItem.Title == null || mediaItem.Title == String.Empty )
                                  mediaItem.Title = fileListView.Items[i].SubItems[0].Text;
                            string fileName = this.CreateMediaFileName( mediaItem );
                            string localFilePath = Path.Combine( this.destFolder, fileName );
                            mediaItem.MediaFiles.Default.LocalFilePath = localFilePath;
                            // Add returns the job's index in Items; the job object comes from the
                            // manager, so the bit rate is applied only when it is a
                            // TranscodeCDAToMP3.
                            int idx = this.transcodeMgr.Add( mediaItem.ID, sourceFilePath, mediaItem.MediaFiles.Default.LocalFilePath);
                            ITranscode trans = this.transcodeMgr.Items[idx];
                            
                            TranscodeCDAToMP3 transCDAToMP3 = (trans as TranscodeCDAToMP3);
                            if (transCDAToMP3 != null)
                                transCDAToMP3.BitRate = (int)encBitRate;

                            countAdded++;
                        }
                    }
                    catch (Exception) { }
                }

                DialogResult dlgRes = DialogResult.OK;
                // The ripPath warning takes precedence; the device warning appears only when
                // ripPath has room, warnings are enabled and the device space is known. Cancel on
                // either dialog leads to the abort below.
                if (totalEstFileSize > dstFreeSpace)
                {
                    // inform user that not all tracks may be ripped to selected destination
                    string msg = String.Format(ResourceMgr.Main.Localized("Not enough space in '{0}'. Some tracks may not be extracted."), this.destFolder);
                    dlgRes = MessageBox.Show(this, msg, ResourceMgr.Main.Localized("Disc2Phone Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                }
                else if (this.showWarningMessages && (requiredFreeSpace > transferFreeSpace) && transferFreeSpace >= 0)
                {
                    // inform user if host has insufficient free space
                    string msg = String.Format(ResourceMgr.Main.Localized("Drive {0} does not have enough space"), this.transferPathRoot);
                    dlgRes = MessageBox.Show(this, msg, ResourceMgr.Main.Localized("Disc2Phone Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                }

                // auto-abort if all selected files were not added transcoded
                if ( countAdded > 0 && dlgRes == DialogResult.OK )
                {
                    UpdateButtonStates();
                    UpdateFileListView();
                    UpdateTransferListView();
                    this.transcodeMgr.StartTopJob();                   
                }
                else
                    this.ripAbortButton_Click(this, EventArgs.Empty);

                foreach ( Control c in this.fileListView.Controls)
                {
                    SNHScrollBar sb = c as SNHScrollBar;

                    if ( sb != null )
                    {
                        // This makes sure the title gets shown in the file list the first time used.
                        // Show the end of the horizontal scroll region, but only if needed
                        if ( this.fileListView.RowsRect.Width <= this.fileListView.Width )
                            break;

                        // Example: rows 900 pixels wide in a 600-pixel view set the scroll value
                        // to 300, the far right end.
                        sb.Value = this.fileListView.RowsRect.Width - this.fileListView.Width;
                        break;
                    }                
                }
            }
        }

        private void ripButton_Click(object sender, EventArgs e)
        {
            Cursor cur = Cursor.Current;
            // The cursor is restored after RipCD returns, including after its early returns on
            // missing device or folder errors.
            Cursor.Current = Cursors.WaitCursor;

            this.RipCD();

            Cursor.Current = cur;
        }

        private void ripAbortButton_Click( object sender, EventArgs e )
        {
            // Clears the label and aborts and clears both managers; unlike
            // transferAbortButton_Click it leaves the shuffle flags and temp files alone.
            fileListLabel.Text = "";

            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            transcodeMgr.AbortAll();
            transcodeMgr.Clear();

            transferMgr.AbortAll();
            transferMgr.Clear();

            UpdateButtonStates();

            UpdateFileListView();
            UpdateTransferListView();

            Cursor.Current = cur;
        }

        private string CreateTransferFilePath(MediaItem mi, string transPath, string mediaFileName)
        {					
            string   ext = Path.GetExtension(mediaFileName);
            // AlbumArtist takes precedence when non-empty; both names pass through ValidateTag,
            // and an empty result becomes the localized Unknown Artist or Unknown Album.
            string artist = ValidateTag(mi.AlbumArtist.Length > 0 ? mi.AlbumArtist : mi.Artist);
            string  album = ValidateTag(mi.Album);
            string destPath = transPath;

            if (artist.Length < 1)
                artist = ResourceMgr.Main.Localized("Unknown Artist");
            if (album.Length < 1)
                album = ResourceMgr.Main.Localized("Unknown Album");

            // Each folder name is capped at 38 characters, so a 50-character album name keeps only
            // its first 38.
            if (artist.Length > 38)
                artist = artist.Substring(0,38);

            if (album.Length > 38)
                album = album.Substring(0,38);
    
            destPath = Path.Combine(destPath, artist);
            destPath = Path.Combine(destPath, album);
            // The result is transPath\artist\album\mediaFileName before any length limit is
            // applied.
            destPath = Path.Combine(destPath, mediaFileName);

            if (destPath.Length > PHONEMAXPATH)
            {
                string folderPath = Path.GetDirectoryName(destPath);
                // Shortens only the file name so the full path fits PHONEMAXPATH; the 3 extra
                // characters are kept as slack. Example: with PHONEMAXPATH 100, a folder path of
                // 80 and ".mp3", the name keeps 100 - 80 - 4 - 3 = 13 characters before the
                // extension is added back. A folder path near the limit leaves no room, and the
                // name is then kept whole.
                int fileLength = PHONEMAXPATH - folderPath.Length - ext.Length - 3;
                if (fileLength > 0)
                {
                    destPath = Path.Combine(folderPath, mediaFileName.Substring(0,fileLength));
                    destPath += ext;
                }
            }

            // The whole finished path, shortened or not, passes through FileTools.ValidateFilePath
            // once more.
            return FileTools.ValidateFilePath( destPath );
        }

        private void TranscodeTo(string targetPath, ref int fileIdx, ref int countTranscodes, ref int countTransfers, ref long totalEstSize, ref long totalEstSizeTransfer, ref long destFreeSpace, ref long transferFreeSpace, out bool transferTargetFull)
        {
            // Plans jobs for the file list from fileIdx on. The counters and totalEstSize keep
            // accumulating across calls, while totalEstSizeTransfer, destFreeSpace and
            // transferFreeSpace are reset here. Each row is queued for an MP3 transcode into a
            // hidden temp folder, queued for a copy under targetPath, or marked as not fitting; on
            // return fileIdx holds the first row that did not fit, or the row count.
            if (!Directory.Exists(targetPath))
                Directory.CreateDirectory(targetPath);

            string hiddenTmpFolder;
            try
            {
                // save orig files for the session
                if (this.saveTranscodedFiles)
                    hiddenTmpFolder = Path.Combine(this.sourcePath, D2P.MainForm.hiddenFolderName);
                else
                {            						
                    // remove any remaining transcode temp files
                    hiddenTmpFolder = Path.Combine(this.tempPath, D2P.MainForm.hiddenFolderName);
                    try { Directory.Delete(hiddenTmpFolder, true); }
                    catch { }
                }

                if (!Directory.Exists(hiddenTmpFolder))
                    Directory.CreateDirectory(hiddenTmpFolder);
            }
            catch
            {
                hiddenTmpFolder = targetPath;
            }

            // The temp folder's drive gives destFreeSpace, which TranscodeFiles compares with the
            // summed transcode estimates.
            destFreeSpace = FileTools.DriveFreeSpace(hiddenTmpFolder);

            totalEstSizeTransfer = 0;
            transferFreeSpace = FileTools.DriveFreeSpace(targetPath);
            
            int estFileSize = 0;
            
            transferTargetFull = false;
            // maxTracks starts at the row count and drops to the first row that did not fit; it is
            // the value fileIdx takes on return.
            int maxTracks = this.fileListView.Items.Count;
            while (fileIdx < this.fileListView.Items.Count)
            {
                MediaItem mediaItem = (MediaItem)this.fileListView.Items[fileIdx].Tag;
                // The estimate is held as an int for the fit checks and sums below.
                estFileSize = (int)EstimatedFileSize( mediaItem );

                if ( mediaItem.Title == null || mediaItem.Title == String.Empty )
                     mediaItem.Title = fileListView.Items[fileIdx].SubItems[0].Text;
                string fileName = this.CreateMediaFileName( mediaItem );
                string localFilePath = Path.Combine( hiddenTmpFolder, fileName );

                // playlist items can result in filename colisions; if so, just add a few temp chars
                // (a name queued for an earlier track collides too, though its file is not written yet)
                bool nameQueued = false;
                foreach ( ITranscode queued in this.transcodeMgr.Items )
                    nameQueued |= String.Compare( queued.DestinationFilePath, localFilePath, true ) == 0;
                if ( nameQueued || File.Exists( localFilePath ) )
                {
                    // A random name, which creates no file, in the same folder, with the extension
                    // of the track.
                    localFilePath = Path.Combine( hiddenTmpFolder, Path.GetRandomFileName() );
                    localFilePath = Path.ChangeExtension( localFilePath, Path.GetExtension( fileName ) );
                }

                // A row is transcoded when the target is MP3 and the source either exceeds
                // encBitRate by more than 1 percent or has a different extension, and its estimate
                // fits the device. Example: with encBitRate 128, an MP3 of 129 bits per the same
                // unit is copied and one of 130 is re-encoded.
                bool transTargetIsMP3 = mediaItem.TargetIsMP3();
                string srcExt = Path.GetExtension(mediaItem.MediaFiles.Default.LocalFilePath).ToLower();
                string tgtExt = Path.GetExtension(localFilePath).ToLower();
                bool sameExt  = srcExt.Equals( tgtExt );

                if ( mediaItem != null && transTargetIsMP3 && ((mediaItem.MediaFiles.Default.Bitrate > ((int)encBitRate * 1.01)) || !sameExt) &&
                     (totalEstSizeTransfer + estFileSize) <= transferFreeSpace )
                {  
                    int idx = this.transcodeMgr.Add( mediaItem.ID, mediaItem.MediaFiles.Default.LocalFilePath, localFilePath );
                    ITranscode trans = this.transcodeMgr.Items[idx];

                    TranscodeMP3ToMP3 transMP3ToMP3 = (trans as TranscodeMP3ToMP3);
                    if ( transMP3ToMP3 != null)
                        transMP3ToMP3.BitRate = (int)encBitRate;

                    TranscodeWAVToMP3 transWAVToMP3 = (trans as TranscodeWAVToMP3);
                    // CBR_NOCHANGE has no source MP3 rate to keep for WAV input, so it becomes
                    // CBR_128K there.
                    if ( transWAVToMP3 != null)
                        transWAVToMP3.BitRate = (TranscodeWAVToMP3.EBitRates.CBR_NOCHANGE == encBitRate) ? (int)TranscodeWAVToMP3.EBitRates.CBR_128K : (int)encBitRate;

                    TranscodeWMAToMP3 transWMAToMP3 = (trans as TranscodeWMAToMP3);
                    if ( transWMAToMP3 != null)
                    {
                        // For WMA sources NOCHANGE keeps the source bit rate; any other setting
                        // takes the lower of source and encBitRate.
                        if ( encBitRate == TranscodeWAVToMP3.EBitRates.CBR_NOCHANGE )
                            transWMAToMP3.BitRate = mediaItem.MediaFiles.Default.Bitrate ;
                        else
                            transWMAToMP3.BitRate = Math.Min( mediaItem.MediaFiles.Default.Bitrate, (int)encBitRate);
                        // The estimate is recomputed from runtime and bit rate with integer
                        // division; example: runtime 200 and BitRate 128 give 200 * 16 = 3200. The
                        // fit check above used the earlier estimate.
                        estFileSize = mediaItem.Runtime * (transWMAToMP3.BitRate / 8);
                    }

                    totalEstSize += estFileSize;
                    totalEstSizeTransfer += estFileSize;
                    countTranscodes++;
                }
                else if ( Directory.Exists( transferPath ) && File.Exists( mediaItem.MediaFiles.Default.LocalFilePath ) &&
                     (totalEstSizeTransfer + mediaItem.MediaFiles.Default.GetFileLength()) <= transferFreeSpace )
                {
                    // The destination name comes from fileName, not from any random temp name
                    // chosen above.
                    string destFilePath = CreateTransferFilePath(mediaItem, targetPath, fileName);
                    // fix the extension for some downloaded music files 
                    if ( Path.GetExtension(destFilePath).ToLower().Equals(".m4b") )
                        destFilePath = Path.ChangeExtension(destFilePath, ".m4a");

                    transferMgr.Add( mediaItem.ID, mediaItem.MediaFiles.Default.LocalFilePath, destFilePath );
                    totalEstSizeTransfer += mediaItem.MediaFiles.Default.GetFileLength();
                    countTransfers++;
                }
                else if ( maxTracks > fileIdx ) // transfer target doesn't have room for this file
                {
                    // Inside the loop fileIdx is always below the row count, so this sets the flag
                    // to true; the loop goes on, so smaller later rows can still be queued.
                    transferTargetFull = fileIdx < this.fileListView.Items.Count;
                    maxTracks = fileIdx;
                }
                ++fileIdx;
            }
            // Example: five rows where only row 2 does not fit queue rows 0, 1, 3 and 4 and return
            // fileIdx 2 with transferTargetFull true.
            fileIdx = maxTracks;
        }

        private void TranscodeFiles()
        {
            // Checks the device folder, plans all jobs with one TranscodeTo call, asks about
            // space, and starts the transcode manager when any transcode was queued, otherwise the
            // transfer manager when any copy was queued.
            processStart = System.DateTime.Now;

            // Unlike RipCD, an empty transferPathRoot also keeps the previous transferPath.
            if ( transferPathRoot != null && transferPathRoot != String.Empty )
            {
                transferPath = Path.Combine( transferPathRoot, defaultPathForPhoneFiles );
                UpdateTransferListView();
            }

            if ( transferPath == null || !Directory.Exists( transferPath ) )
            {
                MessageBox.Show( this, ResourceMgr.Main.Localized( "No target device found. Please insert memory stick or connect phone via USB." ), ResourceMgr.Main.Localized("Disc2Phone Error"), MessageBoxButtons.OK, MessageBoxIcon.Error );

                InitTransferPath();
                UpdateTransferListView();
                UpdateButtonStates();

                return;
            }

            UpdateFileListView(true);

            if ( transferPath == null )
            {
                MessageBox.Show( this, ResourceMgr.Main.Localized("You must choose a destination folder."), ResourceMgr.Main.Localized("Disc2Phone Error"), MessageBoxButtons.OK, MessageBoxIcon.Error );
                return;
            }

            if (!Directory.Exists(transferPath))
                Directory.CreateDirectory(transferPath);

            // Every counter starts at zero; fileIdx is not read again after the call.
            int fileIdx=0, countTranscodes=0, countTransfers=0;
            long totalEstFileSize=0, totalEstSizeTransfer=0, destFreeSpace=0, transferFreeSpace=0;
            bool transferTargetFull = false;
            TranscodeTo(this.transferPath, ref fileIdx, ref countTranscodes, ref countTransfers, ref totalEstFileSize, ref totalEstSizeTransfer, ref destFreeSpace, ref transferFreeSpace, out transferTargetFull);
                        
            DialogResult dlgRes = DialogResult.OK;

            // The temp-drive warning takes precedence over the device warning.
            if (totalEstFileSize > destFreeSpace)
            {
                // inform user that not all tracks may be ripped to selected destination
                string msg = String.Format(ResourceMgr.Main.Localized("Not enough space in '{0}'. Some tracks may not be re-encoded."), this.destFolder);
                dlgRes = MessageBox.Show(this, msg, ResourceMgr.Main.Localized("Disc2Phone Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);			
            }
            else if (!this.shuffleAndFill && this.showWarningMessages)
            {
                if (transferTargetFull)
                {
                    // inform user if host has insufficient free space
                    string msg = String.Format(ResourceMgr.Main.Localized("Drive {0} does not have enough space"), this.transferPathRoot);
                    dlgRes = MessageBox.Show(this, msg, ResourceMgr.Main.Localized("Disc2Phone Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                }
            }

            // auto-abort if target storage runs out of space
            if (dlgRes != DialogResult.OK)
            {
                // Cancel runs transferAbortButton_Click, which also deletes queued copies' sources
                // in the tempPath hidden folder and clears both shuffle flags.
                this.transferAbortButton_Click(this, EventArgs.Empty);
                return;
            }

            this.Refresh();

            // get things rolling
            if (countTranscodes > 0)
            {
                this.fileListLabel.Text = String.Format(ResourceMgr.Main.Localized("Re-encoding and transferring tracks..."));
                UpdateButtonStates();
                UpdateFileListView();
                UpdateTransferListView();
                this.transcodeMgr.StartTopJob();
            }
            else if (countTransfers > 0)
            {
                this.fileListLabel.Text = String.Format(ResourceMgr.Main.Localized("Transferring tracks..."));
                UpdateButtonStates();
                UpdateFileListView();
                UpdateTransferListView();
                this.transferMgr.StartTopJob();
            }
            // The scroll adjustment runs only when RippingOrTransfering returns true after the
            // jobs were started.
            if ( RippingOrTransfering() )
                foreach ( Control c in this.fileListView.Controls)
                {
                    SNHScrollBar sb = c as SNHScrollBar;

                    if ( sb != null )
                    {
                        // This makes sure the title gets shown in the file list the first time used.
                        // Show the end of the horizontal scroll region, but only if needed
                        if ( this.fileListView.RowsRect.Width <= this.fileListView.Width )
                            break;

                        sb.Value = this.fileListView.RowsRect.Width - this.fileListView.Width;
                        break;
                    }                
                }
        }

        private void transferButton_Click(object sender, EventArgs e)
        {
            // Same cursor handling as ripButton_Click, around TranscodeFiles.
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            this.TranscodeFiles();

            Cursor.Current = cur;
        }

        private void transferAbortButton_Click( object sender, EventArgs e )
        {
            fileListLabel.Text = "";

            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Both shuffle flags are cleared so a cancelled shuffle or fill does not carry into
            // the next import.
            shuffleAdd = false;
            shuffleAndFill = false;

            // kill all jobs
            transcodeMgr.AbortAll();
            transcodeMgr.Clear();

            // store temp files
            ArrayList altTempFiles = new ArrayList();
            // Sources of queued copies that sit directly in tempPath's hidden folder are recorded
            // before the manager is cleared and then deleted; the comparison is an exact string
            // match, and files under sourcePath kept by saveTranscodedFiles are not touched.
            for (int i=0; i < transferMgr.Items.Count; i++)
                if (Path.Combine(tempPath, D2P.MainForm.hiddenFolderName) == Path.GetDirectoryName(transferMgr.Items[i].SourceFilePath))
                    altTempFiles.Add(transferMgr.Items[i].SourceFilePath);
                    
            transferMgr.AbortAll();
            transferMgr.Clear();
                
            // remove transcoded files
            for (int i=0; i < altTempFiles.Count; i++)
                try { File.Delete((string)altTempFiles[i]); }
                catch {}

            // The buttons are disabled and then recomputed by the tree's AfterSelect handler for
            // the current node.
            shuffleButton.Enabled = false;
            shuffleFillButton.Enabled = false;
            addButton.Enabled = false;
            this.sourceFolderView_AfterSelect(this.sourceFolderView, new TreeViewEventArgs( this.sourceFolderView.SelectedNode ));

            UpdateTransferListView();

            UpdateFileListView();

            UpdateButtonStates();

            Cursor.Current = cur;
        }

        private void LoadConfigSettings(NameValueCollection configSettings)
        {				
            // Each key is read only when present; the two bit-rate indices are clamped to the
            // bitRates range, so with 5 rates a stored 7 becomes 4 and -2 becomes 0. Unparseable
            // numbers or booleans for the unguarded keys throw from Convert.
            string val;

            val = configSettings["bitRateIndexRip"];
            if (val != null)
                this.bitRateIndexRip = Convert.ToInt32(val);			
            this.bitRateIndexRip = Math.Max(0, Math.Min(this.bitRates.Length - 1, this.bitRateIndexRip));
				
            val = configSettings["bitRateIndexTransfer"];
            if (val != null)
                this.bitRateIndexTransfer = Convert.ToInt32(val);			
            this.bitRateIndexTransfer = Math.Max(0, Math.Min(this.bitRates.Length - 1, this.bitRateIndexTransfer));

            val = configSettings["defaultPathForPhoneFiles"];
            if (val != null)
                this.defaultPathForPhoneFiles = val;
			
            val = configSettings["enableCDDBLookup"];
            if (val != null)
                this.enableCDDBLookup = Convert.ToBoolean(val);

            val = configSettings["saveTranscodedFiles"];
            if (val != null)
                this.saveTranscodedFiles = Convert.ToBoolean(val);

            val = configSettings["warningMessages"];
            if (val != null)
                this.showWarningMessages = Convert.ToBoolean(val);

            this.proxyServerHostOverride = configSettings["proxyServerHost"];
            // A missing or one-character host becomes empty.
            if ( this.proxyServerHostOverride == null || this.proxyServerHostOverride.Length < 2 )
                this.proxyServerHostOverride = "";
            // A missing port value converts to 0.
            this.proxyServerPortOverride = Convert.ToInt32(this.appConfigSettings["proxyServerPort"]);

            val = configSettings["cddbLookupTimeout"];
            if (val != null)
                this.cddbLookupTimeout = Convert.ToInt32(val);			

            val = configSettings["sourceSplitter"];
            if (val != null)
                try { this.sourceSplitter.SplitPosition = Convert.ToInt32(val); } catch { }

            val = configSettings["transferSplitter"];
            if (val != null)
                try { this.transferSplitter.SplitPosition = Convert.ToInt32(val); } catch { }

            val = configSettings["saveWindowRect"];
            if (val != null)
                try
                {
                    // The value holds X, Y, width and height separated by single spaces, as
                    // SaveConfigSettings writes it; fewer than four parts or a bad number throws
                    // and is ignored.
                    string[] parms = val.Split(" ".ToCharArray());
                    this.Size = new Size(int.Parse(parms[2]), int.Parse(parms[3]));
                    this.Location = new Point(int.Parse(parms[0]), int.Parse(parms[1]));
                }
                catch {}
        }
        
        private void SaveConfigSettings(NameValueCollection configSettings)
        {
            // Every key is written on each save, including values that Load clamped or defaulted.
            configSettings["bitRateIndexRip"] = this.bitRateIndexRip.ToString();
            configSettings["bitRateIndexTransfer"] = this.bitRateIndexTransfer.ToString();
            configSettings["defaultPathForPhoneFiles"] = this.defaultPathForPhoneFiles;
            configSettings["enableCDDBLookup"] = this.enableCDDBLookup.ToString();
            configSettings["saveTranscodedFiles"] = this.saveTranscodedFiles.ToString();
            configSettings["proxyServerHost"] = this.proxyServerHostOverride;
            configSettings["proxyServerPort"] = this.proxyServerPortOverride.ToString();
            configSettings["cddbLookupTimeout"] = this.cddbLookupTimeout.ToString();
            configSettings["warningMessages"] = this.showWarningMessages.ToString();
            configSettings["sourceSplitter"] = this.sourceSplitter.SplitPosition.ToString();
            configSettings["transferSplitter"] = this.transferSplitter.SplitPosition.ToString();

            // A rect of 100 pixels or less in either dimension leaves any stored value unchanged.
            if ( this.saveWindowRect.Size.Width > 100 && this.saveWindowRect.Size.Height > 100 ) // just a sanity check
                configSettings["saveWindowRect"] = String.Format("{0} {1} {2} {3}", saveWindowRect.Location.X, saveWindowRect.Location.Y,
                    saveWindowRect.Size.Width, saveWindowRect.Size.Height);
        }

        private void MainForm_Closing(object sender, CancelEventArgs e)
        {
            // While an import is running the user may keep the window open; Yes raises the abort
            // flag and closing goes on.
            if (this.fileImportDepth > 0)
            {
                DialogResult dlgRes = MessageBox.Show(this, ResourceMgr.Main.Localized("Abort add?"), ResourceMgr.Main.Localized("Disc2Phone"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (System.Windows.Forms.DialogResult.No == dlgRes)
                {
                    e.Cancel = true;
                    return;
                }
                else // abort selected
                {
                    this.FileImportAbort = true;
                    // Waits at most 1000 milliseconds for fileImportDone, and closing continues
                    // whether or not it was signalled.
                    this.fileImportDone.WaitOne(1000, false);
                }
            }

            // No on either question cancels the close before any cleanup or saving runs.
            if ( RippingOrTransfering() )
            {
                DialogResult dlgRes = MessageBox.Show(this, ResourceMgr.Main.Localized("Abort transfer?"), ResourceMgr.Main.Localized("Disc2Phone"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (System.Windows.Forms.DialogResult.No == dlgRes)
                {
                    e.Cancel = true;
                    return;
                }
            }

            this.notifications.UnregisterChangeNotify();

            // kill the alert countdown timebomb
            if (this.alertThread != null && this.alertThread.IsAlive)
                this.alertThread.Abort();

            try
            {
                // save app config settings
                this.SaveConfigSettings(this.appConfigSettings);

                ConfigSettings configSettings = new ConfigSettings();
                configSettings.SectionName = ResourceMgr.String("AppConfigSettings");
                // Every key of appConfigSettings is copied into the section named by
                // ResourceMgr.String("AppConfigSettings"); any failure while saving is ignored so
                // closing still completes.
                for ( int i = 0; i < this.appConfigSettings.Count; ++i )
                {
                    string key = this.appConfigSettings.GetKey(i);
                    configSettings.SetValue(key, this.appConfigSettings[key]);
                }
            }
            catch {}
        }

        private void MainForm_Closed(object sender, EventArgs e)
        {
            // Runs after closing was allowed, so any jobs still queued are aborted and cleared
            // without asking, then the player is disposed and the temp folder cleaned.
            this.transcodeMgr.AbortAll();
            this.transcodeMgr.Clear();

            this.transferMgr.AbortAll();
            this.transferMgr.Clear();

            if(this.axWindowsMediaPlayer != null) 
            { 
                this.axWindowsMediaPlayer.Dispose();
                this.axWindowsMediaPlayer = null;
            }

            CleanupD2P_Temp(this.tempPath);
        }

        private void RemoveAllMusicFiles( string pathRoot )
        {
            // Recycles everything matching *.* in pathRoot\defaultPathForPhoneFiles; a missing
            // folder does nothing and errors are ignored.
            string pathPhoneFiles = Path.Combine( pathRoot, this.defaultPathForPhoneFiles );  
            try
            {
                // recycle all contents of the music folder
                if ( Directory.Exists( pathPhoneFiles ) )
                    Recycle.RecycleWithProgress(pathPhoneFiles + "\\*.*");
            }
            catch { }
        }
    }
}
