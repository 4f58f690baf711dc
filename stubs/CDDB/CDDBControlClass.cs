// Stand-in for the Gracenote CDDB control (CDDBCONTROLLib, a music-database service reached through
// COM, which can't be had here). It looks a disc up by its TOC in a folder of disc files named by the
// setting (environment variable) D2P_CDDB_DIR and answers no match when no file fits or no folder is set.
//
// Disc file: a UTF-8 text file per disc, any name, directly in that folder:
//   line 1    the disc's TOC exactly as CDDrive.Toc gives it: the start of each audio track in frames
//             (75 a second, the first at 150), then the lead-out, separated by single spaces
//   line 2    artist
//   line 3    album title
//   line 4... one track title a line, in track order
// Found discs are kept in a local cache until FlushLocalCache. Lookups and the language list answer
// through events raised on a worker thread, as the COM control's events did.
using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace CDDBCONTROLLib
{
	public delegate void CddbLookupCompletedHandler(ICddbDisc disc, CDDBMatchCode matchCode);
	public delegate void CddbLanguageListCompletedHandler(CddbLanguageList languageList);

	public enum CDDBMatchCode
	{
		NoMatch = 0,
		ExactMatch = 1
	}

	public interface ICddbTrack
	{
		string Title { get; }
	}

	public interface ICddbDisc
	{
		string Artist { get; }
		string Title { get; }
		int NumTracks { get; }
		/// <summary>trackNo is 1-based.</summary>
		ICddbTrack GetTrack(int trackNo);
	}

	public class CDDBControlClass
	{
		class Track : ICddbTrack
		{
			public string Title { get; set; }
		}

		class Disc : ICddbDisc
		{
			public string Artist { get; set; }
			public string Title { get; set; }
			public Track[] Tracks;
			public int NumTracks { get { return Tracks.Length; } }
			public ICddbTrack GetTrack(int trackNo) { return Tracks[trackNo - 1]; }
		}

		ICddbOptions options = new CddbOptionsClass();
		Hashtable cache = new Hashtable();

		/// <summary>Answers LookupMediaByToc: the disc, or null with NoMatch.</summary>
		public event CddbLookupCompletedHandler LookupCompleted;
		/// <summary>Answers GetLanguageList.</summary>
		public event CddbLanguageListCompletedHandler LanguageListCompleted;

		public string Version
		{
			get { return "disc files (D2P_CDDB_DIR)"; }
		}

		public ICddbOptions GetOptions()
		{
			return options;
		}

		public void SetOptions(ICddbOptions newOptions)
		{
			options = newOptions;
		}

		/// <summary>Empties the cache of discs found; the next lookups read the disc files again.</summary>
		public void FlushLocalCache(CDDBFlushFlags flags)
		{
			lock (cache)
				cache.Clear();
		}

		/// <summary>
		/// The disc files carry no language of their own, so the list holds the language the options
		/// ask for. Answered through LanguageListCompleted.
		/// </summary>
		public void GetLanguageList(int flags)
		{
			CddbLanguageList list = new CddbLanguageList(options.Language);
			ThreadPool.QueueUserWorkItem(delegate
			{
				if (LanguageListCompleted != null)
					LanguageListCompleted(list);
			});
		}

		/// <summary>
		/// No user registers with the disc-file folder: answers 0 (not registered) and prompts
		/// nobody, whatever promptIfNot says.
		/// </summary>
		public int IsRegistered(int promptIfNot)
		{
			return 0;
		}

		/// <summary>Looks toc up; answered through LookupCompleted.</summary>
		public void LookupMediaByToc(string toc)
		{
			ThreadPool.QueueUserWorkItem(delegate
			{
				ICddbDisc disc = FindDisc(toc);
				if (LookupCompleted != null)
					LookupCompleted(disc, disc != null ? CDDBMatchCode.ExactMatch : CDDBMatchCode.NoMatch);
			});
		}

		ICddbDisc FindDisc(string toc)
		{
			lock (cache)
			{
				if (cache.Contains(toc))
					return (ICddbDisc)cache[toc];
			}
			string dir = Environment.GetEnvironmentVariable("D2P_CDDB_DIR");
			if (dir == null || !Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir))
			{
				string[] lines = File.ReadAllLines(file);
				if (lines.Length < 3 || lines[0].Trim() != toc)
					continue;
				Disc disc = new Disc();
				disc.Artist = lines[1].Trim();
				disc.Title = lines[2].Trim();
				disc.Tracks = new Track[lines.Length - 3];
				for (int i = 0; i < disc.Tracks.Length; i++)
				{
					disc.Tracks[i] = new Track();
					disc.Tracks[i].Title = lines[i + 3].Trim();
				}
				lock (cache)
					cache[toc] = disc;
				return disc;
			}
			return null;
		}
	}
}
