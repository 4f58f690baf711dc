// Replacement for the playlist readers of the maker's CommonUtils library: M3U (one path a line,
// '#' lines are comments), Windows Media WPL (<media src="..."/> elements) and the iTunes library XML
// (a plist whose "Tracks" dict holds a dict per track with a "Location" file:// URL). Entries become
// full paths: '\' is taken as a folder separator and relative paths are resolved against the
// playlist's folder.
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Sony.MediaSoftware.CommonUtils
{
	public class PlaylistItem
	{
		public PlaylistItem(string filePath)
		{
			FilePath = filePath;
		}

		public string FilePath { get; private set; }
	}

	/// <summary>The entries of a playlist (PlaylistItem), in playlist order.</summary>
	public class Playlist : IEnumerable
	{
		ArrayList items = new ArrayList();

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public static void ImportM3U(string path, ref Playlist playlist)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.Trim().Length > 0 && !line.StartsWith("#"))
					playlist.Add(path, line.Trim());
			}
		}

		public static void ImportWPL(string path, ref Playlist playlist)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlElement media in doc.SelectNodes("//media"))
				playlist.Add(path, media.GetAttribute("src"));
		}

		/// <summary>Every track of the library, in file order. The plist DTD is not fetched.</summary>
		public static void ImportITunes(string path, ref Playlist playlist)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			XmlDocument doc = new XmlDocument();
			using (XmlReader reader = XmlReader.Create(path, settings))
				doc.Load(reader);
			foreach (XmlNode location in doc.SelectNodes("/plist/dict/key[.='Tracks']/following-sibling::dict[1]/dict/key[.='Location']/following-sibling::string[1]"))
				playlist.Add(path, new Uri(location.InnerText).LocalPath);
		}

		void Add(string playlistPath, string entry)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(playlistPath));
			items.Add(new PlaylistItem(Path.GetFullPath(Path.Combine(folder, entry.Replace('\\', Path.DirectorySeparatorChar)))));
		}
	}
}
