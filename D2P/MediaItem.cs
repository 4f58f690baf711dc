using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

namespace D2P
{
	#region MediaItem

	/// <summary>
	/// One track of the track list: its tags, its run time and the file it comes from
	/// (MediaFiles.Default).
	/// </summary>
	public class MediaItem
	{
		// Formats that are re-encoded to MP3 on the way to the phone; .m4a/.m4b are copied as they are
		static string[] mp3TargetExtensions = {".mp3", ".wav", ".wma", ".cda"};

		MediaFileCollection mediaFiles = new MediaFileCollection();

		/// <summary>
		/// An item for the file path, named after the file until tags say otherwise.
		/// </summary>
		public MediaItem(string path)
		{
			mediaFiles.Add(new MediaFile(path));
			ID = path;
			FileName = Path.GetFileName(path);
			Name = Path.GetFileNameWithoutExtension(path);
			Title = Name;
			Artist = "";
			AlbumArtist = "";
			Album = "";
		}

		/// <summary>The source file's full path, unique in a MediaItemCollection.</summary>
		public string ID { get; private set; }
		public string FileName { get; private set; }
		public string Name { get; private set; }
		public string Title { get; set; }
		public string Artist { get; set; }
		public string AlbumArtist { get; set; }
		public string Album { get; set; }
		public int Track { get; set; }
		/// <summary>Length in seconds.</summary>
		public int Runtime { get; set; }

		public MediaFileCollection MediaFiles
		{
			get { return mediaFiles; }
		}

		public bool TargetIsMP3()
		{
			string ext = Path.GetExtension(MediaFiles.Default.LocalFilePath).ToLower();
			return Array.IndexOf(mp3TargetExtensions, ext) >= 0;
		}

		/// <summary>
		/// Reads the file's tags, length and bit rate. A CD track (TrackNN.cda, raw 16-bit stereo
		/// 44.1 kHz samples) has no tags: its number comes from the name and its length from the size.
		/// Throws if the file can't be read.
		/// </summary>
		public static MediaItem Import(string path)
		{
			MediaItem mi = new MediaItem(Path.GetFullPath(path));
			MediaFile mf = mi.MediaFiles.Default;

			if (Path.GetExtension(path).ToLower() == ".cda")
			{
				int track;
				int.TryParse(Regex.Match(mi.Name, @"\d+$").Value, out track);
				mi.Track = track;
				mi.Runtime = (int)(new FileInfo(path).Length / 176400);
				mf.Bitrate = 1411200;
				return mi;
			}

			using (TagLib.File file = TagLib.File.Create(path))
			{
				TagLib.Tag tag = file.Tag;
				if (!string.IsNullOrEmpty(tag.Title))
					mi.Title = tag.Title;
				mi.Artist = tag.FirstPerformer ?? "";
				mi.AlbumArtist = tag.FirstAlbumArtist ?? "";
				mi.Album = tag.Album ?? "";
				mi.Track = (int)tag.Track;
				mi.Runtime = (int)file.Properties.Duration.TotalSeconds;
				// TagLib gives kbit/s; the program compares bits per second
				mf.Bitrate = file.Properties.AudioBitrate * 1000;
			}
			return mi;
		}
	}

	#endregion

	#region MediaItemCollection

	public class MediaItemCollection : CollectionBase
	{
		public MediaItem this[int i]
		{
			get { return (MediaItem)List[i]; }
		}

		public int Add(MediaItem value)
		{
			return List.Add(value);
		}

		public void Remove(MediaItem value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Imports an audio file and adds it. Returns null, adding nothing, for a file that is not
		/// audio (playlists included) or is already in; throws if the file can't be read.
		/// </summary>
		public MediaItem ImportFile(string path)
		{
			if (!MediaFile.IsAudioFile(path))
				return null;

			string fullPath = Path.GetFullPath(path);
			foreach (MediaItem mi in List)
			{
				if (mi.ID == fullPath)
					return null;
			}

			MediaItem item = MediaItem.Import(fullPath);
			Add(item);
			return item;
		}
	}

	#endregion
}
