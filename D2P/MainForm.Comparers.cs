/*
 * Declares MainForm's delegate types for transfer, transcode, CDDB and list-update handlers, then
 * the IComparer classes that sort MediaFile and MediaItem objects by name, size, title, artist,
 * track, album, runtime or file name. It ends with LastFillInfo, a holder for totals from the
 * previous fill. Each comparer returns 0 at once for the same reference and otherwise casts both
 * arguments, so passing any other type throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using WMPLib;
using AxWMPLib;
using Microsoft.Win32;

using CommonGUI;

namespace D2P
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// These signatures match handlers that take transfer or transcode event arguments, a
		/// source path, a flag for new contents, or nothing.
		/// </summary>
		delegate void TransferMgrChangedDelegate(TransferEventArgs te);
		delegate void TransferMgrCompletedDelegate(TransferEventArgs te);
		delegate void TranscodeMgrChangedDelegate(TranscodeEventArgs te);
		delegate void TranscodeMgrCompletedDelegate(TranscodeEventArgs te);
		delegate void ProcessCDDBDiscDelegate();
		delegate void ProcessCDDBLookupDelegate();
		delegate void SetSourceFolderDelegate(string sourcePath);
		delegate void SetupCDDBLanguageDelegate();
		delegate void UpdateSourceDelegate();
		delegate void UpdateFileListViewDelegate(bool newcontents);
		delegate void UpdateTransferListViewDelegate();
	}


	#region Compare classes

	public class TransferNameCompare : IComparer 
	{      
		int IComparer.Compare( Object x, Object y)  
		{
			if( x == y ) return 0;
			MediaFile xf = (MediaFile)x;
			MediaFile yf = (MediaFile)y;

			string xFN = Path.GetFileNameWithoutExtension(xf.LocalFilePath);
			string yFN = Path.GetFileNameWithoutExtension(yf.LocalFilePath);

			// Force folders to go first
			if (Directory.Exists(xf.LocalFilePath)) xFN = "_" + xFN;
			if (Directory.Exists(yf.LocalFilePath)) yFN = "_" + yFN;
		
			// Compares case-insensitively on names without extensions, so "Song.mp3" and
			// "song.wma" compare equal.
			return String.Compare( xFN, yFN, true);
		}
	}

	public class TransferFileSizeCompare : IComparer 
	{      
		int IComparer.Compare( Object x, Object y)  
		{
			if( x == y ) return 0;
			MediaFile xf = (MediaFile)x;
			MediaFile yf = (MediaFile)y;

			// Lengths are read from disk on every comparison; GetFileLength returns 0 for a
			// missing file, so missing files sort with empty ones at the front.
			return xf.GetFileLength().CompareTo(yf.GetFileLength());
		}
	}

	public class TitleCompare : IComparer 
	{      
		int IComparer.Compare( Object x, Object y)  
		{
			if( x == y ) return 0;
			MediaItem xf = (MediaItem)x;
			MediaItem yf = (MediaItem)y;
		
			return xf.Title.CompareTo(yf.Title);
		}
	}

	public class ArtistCompare : IComparer 
	{      
		int IComparer.Compare( Object x, Object y)  
		{
			if( x == y ) return 0;
			MediaItem xf = (MediaItem)x;
			MediaItem yf = (MediaItem)y;

			// Keys are chained: album is consulted only when artists are equal, track only when
			// albums are too, and name last. For example, two items by one artist on one album at
			// tracks 2 and 5 order by track.
			int comp = xf.Artist.CompareTo(yf.Artist);
			if (comp == 0) comp = xf.Album.CompareTo(yf.Album);
			if (comp == 0) comp = xf.Track.CompareTo(yf.Track);
			if (comp == 0) comp = xf.Name.CompareTo(yf.Name);

			return comp;
		}
	}

	public class TrackCompare : IComparer 
	{      
		int IComparer.Compare( Object x, Object y)  
		{
			if( x == y ) return 0;
			MediaItem xf = (MediaItem)x;
			MediaItem yf = (MediaItem)y;
		
			int comp = xf.Track.CompareTo(yf.Track);
			if (comp == 0) comp = xf.Name.CompareTo(yf.Name);
			return comp;
		}
	}

	public class AlbumTrackCompare : IComparer 
	{      
		int IComparer.Compare( Object x, Object y)  
		{
			if( x == y ) return 0;
			MediaItem xf = (MediaItem)x;
			MediaItem yf = (MediaItem)y;

			int comp = xf.Album.CompareTo(yf.Album);
			if (comp == 0) comp = xf.Track.CompareTo(yf.Track);
			if (comp == 0) comp = xf.Name.CompareTo(yf.Name);
			return comp;
		}
	}

	public class RuntimeCompare : IComparer 
	{      
		int IComparer.Compare(Object x, Object y)  
		{
			if( x == y ) return 0;
			MediaItem xf = (MediaItem)x;
			MediaItem yf = (MediaItem)y;
		
			return xf.Runtime.CompareTo(yf.Runtime);
		}
	}

	public class FileSizeCompare : IComparer 
	{      
		int IComparer.Compare(Object x, Object y)  
		{
			if( x == y ) return 0;
			MediaItem xf = (MediaItem)x;
			MediaItem yf = (MediaItem)y;
		
			// Sizes are estimates from MainForm.EstimatedFileSize, not lengths read from disk as
			// in TransferFileSizeCompare.
			long xSize = MainForm.EstimatedFileSize(xf);
			long ySize = MainForm.EstimatedFileSize(yf);

			return xSize.CompareTo(ySize);
		}
	}

	public class FileNameCompare : IComparer 
	{      
		int IComparer.Compare( Object x, Object y)  
		{
			if( x == y ) return 0;
			MediaItem xf = (MediaItem)x;
			MediaItem yf = (MediaItem)y;
		
			return xf.FileName.CompareTo(yf.FileName);
		}
	}
	#endregion

	#region LastFillInfo

	// Information used on the last fill, so we can check if the fill needs
	// to be redone
	public class LastFillInfo
	{
		public long totalSize = 0;
		public int count = 0;
		/// <summary>
		/// Stays null until a fill records its paths.
		/// </summary>
		public string[] filePaths = null;
	}
	#endregion

}
