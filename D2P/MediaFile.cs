using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

using CommonGUI;

namespace D2P
{
	#region MediaFile

	[Serializable()]
	public class MediaFile : ICloneable
	{
		// This is a list of extensions for common audio files
		public static string[] AudioExtensions = {".mp3", ".wav", ".wma", ".m4b", ".m4a"};
		public static string[] PlaylistExtensions = {".m3u", ".wpl", ".xml"};

		private string			id = null;
		private string			localPath = null;
		private long			size = 0;
		private int				bitrate = 0;

		public MediaFile() : base()
		{
		}

		/// <summary>
		/// Size is read from disk here, and is 0 if the file is not there yet. The ID comes from
		/// the full path's hash, unlike the lazy ID below.
		/// </summary>
		public MediaFile(string path) : base()
		{
			localPath = path;
			size = GetFileLength();
			// String.GetHashCode is not stable between processes or runtimes, so this ID is only
			// consistent within one run.
			ID = path.GetHashCode().ToString();
		}

		static public bool IsAudioFile(string filePath)
		{
			// These are all of our recognized audio file extensions
			string ext = System.IO.Path.GetExtension(filePath).ToLower();

			// The extension was lowercased first, so ".MP3" matches. A path with no extension
			// gives "" and never matches.
			if(Array.IndexOf(AudioExtensions, ext, 0, AudioExtensions.Length) >= 0 )
				return true;
			else
				return false;
		}

		static public bool IsPlaylist(string filePath)
		{
			// True if the file is a playlist
			string ext = System.IO.Path.GetExtension(filePath).ToLower();

			if(Array.IndexOf( PlaylistExtensions, ext, 0, PlaylistExtensions.Length) >= 0 )
				return true;
			else
				return false;
		}

		public object Clone()
		{ 
			return MemberwiseClone();
		}

		public string ID
		{
			get
			{
				// If ID is null, but we have a local path, calculate an ID from
				// the filename and size, and the filename may be different from
				// a filename on a different device

				if (id == null && localPath != null)
				{
					// Built from file name plus length and not the full path, so the same file
					// found in different folders gets the same ID. Example: "a.mp3" of 4096 bytes
					// hashes "a.mp34096".
					string idStr = System.IO.Path.GetFileName(localPath) + GetFileLength().ToString();
					// Cached once computed. A later change to the path or file length does not
					// refresh it.
					id = idStr.GetHashCode().ToString();
				}
				return id;
			}

			set
			{
				id = value;
			}
		}

		public string LocalFilePath
		{
			get
			{
				return localPath;
			}

			set
			{
				localPath = value;
			}
		}

		public string FileExtension
		{
			get
			{
				// If we have no extension, return NULL
				if (!System.IO.Path.HasExtension(localPath)) return null;

				return System.IO.Path.GetExtension(localPath).ToLower();
			}
		}

		public int Bitrate
		{
			get
			{
				return bitrate;
			}
			set
			{
				bitrate = value;
			}
		}

		public long Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		[XmlIgnore]
		public bool Available
		{
			// True if the media file is locally downloaded and available
			get
			{
				if (!System.IO.File.Exists(LocalFilePath))
					return false;
				return true;
			}
		}

		[XmlIgnore]
		public bool Complete
		{
			// True if the file has been downloaded completely
			get
			{
				if (!System.IO.File.Exists(LocalFilePath))
					return false;

				// A Size of 0 means the expected length is unknown, so the file is never reported
				// complete.
				if ((Size > 0) && (GetFileLength() >= Size))
					return true;

				return false;
			}
		}

		/// <summary>
		/// Returns 0 for a missing file or one that cannot be read. Exceptions are swallowed, so
		/// this call never throws.
		/// </summary>
		public long GetFileLength()
		{
			/// <summary>
			/// Returns the file length of our file from the disk.
			/// </summary>

			System.IO.FileInfo fi = null;
			long retVal = 0;

			try
			{
				// Retrieve the file size
				if (System.IO.File.Exists(LocalFilePath))
					fi = new System.IO.FileInfo(LocalFilePath);
			}
			catch
			{
			}
			finally
			{
				// Get the file length
				if ((fi != null) && (fi.Exists == true))
					retVal = fi.Length;
			}

			return retVal;
		}
	}
	#endregion

	#region MediaFileCollection

	[Serializable()]
	public class MediaFileCollection : CollectionBase
	{
		public MediaFile this[int i]
		{
			get
			{
				// The cast throws if a non-MediaFile was put into the list.
				return(MediaFile) List[i];
			}
			set
			{
				List[i] = value;
			}
		}

		public MediaFile Default 
		{
			get
			{
				// Throws ArgumentOutOfRangeException when the collection is empty.
				return this[0];
			}
			set
			{
				this [0] = value;
			}
		}

		public MediaFileCollection()
		{
		}

		/// <summary>
		/// Fills the list with empty placeholder entries that have no path and size 0.
		/// </summary>
		public MediaFileCollection(int size)
		{
			for (int i = 0; i < size; i++)
				List.Add(new MediaFile());
		}

		public int Add(MediaFile value)
		{
			return List.Add(value);
		}

		public int IndexOf(MediaFile value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, MediaFile value)
		{
			List.Insert(index, value);
		}

		public void Remove(MediaFile value)
		{
			List.Remove(value);
		}

		public bool Contains(MediaFile value)
		{
			return List.Contains(value);
		}
	}
	#endregion
}
