/*
 * Drives the program's track list from tests, each body running through StartTests.InProgram in a
 * new application domain with a temporary copy of D2P.exe.config. Window gives the shown main
 * window with its post-start timer stopped, Pump spins the message loop until a condition holds,
 * and Column reads one list column back as a '|'-joined string. Bodies write tagged WAV files and
 * playlists to disk, or put MediaItems straight into the form's collection. They call the form's
 * private handlers by reflection and leave a "result" string that the matching [Test] compares.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonGUI;
using NUnit.Framework;

namespace D2P.Tests
{
	/// <summary>
	/// The track list through MainForm's own methods, in a start of the program: adding
	/// folders and playlists, sorting by each column, the estimated sizes at the chosen bit rate.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class TrackListTests
	{
		/// <summary>The window shown, with the start's own timer stopped so only the test acts.</summary>
		public static MainForm Window()
		{
			MainForm form = StartTests.Shown();
			// Stopping postStartupTimer keeps the start's delayed work from changing the list
			// while the test acts on it.
			StartTests.Field<System.Windows.Forms.Timer>(form, "postStartupTimer").Stop();
			return form;
		}

		/// <summary>Runs the window's messages until done (20 s at most).</summary>
		public static bool Pump(Func<bool> done)
		{
			// 1000 rounds of a 20 ms sleep bound the wait at about 20 s. The final done() reports
			// whether the condition held or the wait ran out; the callers in this file ignore that
			// value.
			for (int i = 0; i < 1000 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return done();
		}

		/// <summary>The rows' cells of column, joined by '|'.</summary>
		public static string Column(MainForm form, int column)
		{
			StringBuilder s = new StringBuilder();
			// Rows are read in the list view's current order, so the string shows a sort as
			// displayed. An empty list gives "".
			foreach (SNItem row in StartTests.Field<SNListView>(form, "fileListView").Items)
				s.Append(s.Length > 0 ? "|" : "").Append(row.SubItems[column].Text);
			return s.ToString();
		}

		public static string Run(CrossAppDomainDelegate body)
		{
			string config = Path.GetTempFileName();
			// Each run gets its own copy of the settings file, so what one run saves on close
			// never reaches another. The finally deletes the copy even if InProgram throws.
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(TrackListTests).Assembly.Location), "D2P.exe.config"), config, true);
			try
			{
				return StartTests.InProgram(config, body);
			}
			finally
			{
				File.Delete(config);
			}
		}

		static string Wav(string dir, string name, string title)
		{
			string path = Path.Combine(dir, name);
			Directory.CreateDirectory(dir);
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// This is a 44-byte PCM header: RIFF size 36 plus the data length, a 16-byte fmt
				// chunk with format 1, 2 channels, 44100 Hz, 176400 bytes/s (44100 × 2 × 2), block
				// align 4 and 16 bits. Then come 17640 bytes of silence, which is 17640 / 176400 =
				// 0.1 s.
				w.Write("RIFF".ToCharArray()); w.Write(36 + 17640); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(44100); w.Write(176400);
				w.Write((short)4); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(17640);
				w.Write(new byte[17640]);
			}
			// The list shows this ID3v2 title in column 0, so the tests compare titles rather than
			// file names.
			using (TagLib.File f = TagLib.File.Create(path))
			{
				f.GetTag(TagLib.TagTypes.Id3v2, true).Title = title;
				f.Save();
			}
			return path;
		}

		static void AddFolderTwice()
		{
			string root = Path.Combine(Path.GetTempPath(), "d2p-add-" + Guid.NewGuid().ToString("N"));
			string dir = Path.Combine(root, "in"), other = Path.Combine(root, "other");
			Wav(dir, "a.wav", "Alpha");
			Wav(Path.Combine(dir, "sub"), "b.wav", "Beta");
			string c = Wav(other, "c.wav", "Gamma"), d = Wav(other, "d.wav", "Delta"), e = Wav(other, "e.wav", "Epsilon");
			// Several routes reach the same files. The .m3u names c.wav relative to its own
			// folder, plus a.wav, which the folder scan also finds. The .wpl names d.wav, and the
			// property list names e.wav and c.wav again by file URI. The expected result lists
			// each title once.
			File.WriteAllText(Path.Combine(dir, "list.m3u"), "#EXTM3U\n..\\other\\c.wav\na.wav\n");
			File.WriteAllText(Path.Combine(dir, "list.wpl"), "<smil><body><seq><media src=\"..\\other\\d.wav\"/></seq></body></smil>");
			File.WriteAllText(Path.Combine(dir, "lib.xml"), "<plist><dict><key>Tracks</key><dict><key>1</key><dict><key>Location</key><string>" +
				new Uri(e).AbsoluteUri + "</string></dict><key>2</key><dict><key>Location</key><string>" + new Uri(c).AbsoluteUri + "</string></dict></dict></dict></plist>");

			MainForm form = Window();
			string log = "";
			// The second import of the same folder must add nothing, so both rounds log the same
			// five titles.
			for (int i = 0; i < 2; i++)
			{
				StartTests.Call(form, "ImportAllFilesAndFolders", (object)new string[] { dir });
				// The import runs on through the message loop. The test takes fileImportDepth back
				// at 0, with the add button shown again, as its end.
				Pump(() => StartTests.Field<int>(form, "fileImportDepth") == 0 && StartTests.Field<Control>(form, "addButton").Visible);
				log += Column(form, 0) + "; ";
			}
			// The status line's text follows the two logs, so the result also checks the file
			// count it shows.
			AppDomain.CurrentDomain.SetData("result", log + StartTests.Field<Control>(form, "fileListStatus").Text);
			form.Close();
			Directory.Delete(root, true);
		}

		[Test]
		public void AddsFoldersAndEachPlaylistKindOnce()
		{
			Assert.AreEqual("Alpha|Beta|Delta|Epsilon|Gamma; Alpha|Beta|Delta|Epsilon|Gamma; 5 files (0.0 MB)", Run(AddFolderTwice));
		}

		static void AddLoopingPlaylists()
		{
			string dir = Path.Combine(Path.GetTempPath(), "d2p-loop-" + Guid.NewGuid().ToString("N"));
			Wav(dir, "a.wav", "Alpha");
			Wav(dir, "b.wav", "Beta");
			// self.m3u lists itself, while ping.m3u and pong.m3u list each other. The import must
			// still finish and add each WAV once.
			File.WriteAllText(Path.Combine(dir, "self.m3u"), "a.wav\nself.m3u\n");
			File.WriteAllText(Path.Combine(dir, "ping.m3u"), "b.wav\npong.m3u\n");
			File.WriteAllText(Path.Combine(dir, "pong.m3u"), "ping.m3u\n");

			MainForm form = Window();
			StartTests.Call(form, "ImportAllFilesAndFolders", (object)new string[] { Path.Combine(dir, "self.m3u"), Path.Combine(dir, "ping.m3u") });
			Pump(() => StartTests.Field<int>(form, "fileImportDepth") == 0 && StartTests.Field<Control>(form, "addButton").Visible);
			AppDomain.CurrentDomain.SetData("result", Column(form, 0));
			form.Close();
			Directory.Delete(dir, true);
		}

		[Test]
		public void AddsPlaylistsThatListThemselvesOrEachOther()
		{
			Assert.AreEqual("Alpha|Beta", Run(AddLoopingPlaylists));
		}

		static MediaItem Item(MainForm form, string file, string title, string artist, string album, int track, int runtime)
		{
			// The path only names the file for the list; no file is written. Each item goes
			// straight into fileMediaItems.
			MediaItem mi = new MediaItem(Path.Combine(Path.GetTempPath(), file));
			mi.Title = title;
			mi.Artist = artist;
			mi.Album = album;
			mi.Track = track;
			mi.Runtime = runtime;
			StartTests.Field<MediaItemCollection>(form, "fileMediaItems").Add(mi);
			return mi;
		}

		static void SortEachColumn()
		{
			MainForm form = Window();
			Item(form, "q.wav", "d", "b", "b", 3, 40);
			Item(form, "s.m4a", "c", "a", "a", 4, 30);
			Item(form, "p.wav", "b", "c", "d", 1, 10);
			Item(form, "r.wav", "a", "d", "c", 2, 20);
			SNListView list = StartTests.Field<SNListView>(form, "fileListView");
			string log = "";
			// The loop runs Columns.Count + 1 rounds; i % Count wraps the last round back to
			// column 0.
			for (int i = 0; i <= list.Columns.Count; i++)
			{
				// A header clicked once sorts ascending; the last round clicks the title again
				int column = i % list.Columns.Count;
				// The state is set before each click, so a round's order does not depend on the
				// round before it.
				list.Columns[column].LastSortState = i < list.Columns.Count ? ESortDirections.Ascending : ESortDirections.Descending;
				StartTests.Call(form, "fileListView_ColumnClickedEvent", list, new ClickEventArgs(-1, column));
				// The titles are single letters, so the row order reads as one word. For example,
				// artists a, b, c, d belong to titles c, d, b, a, giving cdba.
				log += Column(form, 0).Replace("|", "") + " ";
			}
			AppDomain.CurrentDomain.SetData("result", log);
			form.Close();
		}

		/// <summary>
		/// Worked through Track: track numbers 1, 2, 3, 4 belong to titles b, a, d, c, giving badc.
		/// Time 10, 20, 30, 40 gives bacd.
		/// </summary>
		[Test]
		public void SortsByEachColumnBothWays()
		{
			// Title, Artist, Album (then track), Track, Time, Size (the .m4a is copied: its length, 0),
			// File name, Progress (the order added), Title descending
			Assert.AreEqual("abcd cdba cdab badc bacd cbad bdac dcba dcba ", Run(SortEachColumn));
		}

		static void SizesAtTwoBitRates()
		{
			MainForm form = Window();
			string dir = Path.Combine(Path.GetTempPath(), "d2p-size-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// The copied items need real files, since the expected sizes 1234 and 4321 are their
			// lengths on disk. The WAV item has no file.
			File.WriteAllBytes(Path.Combine(dir, "m.mp3"), new byte[1234]);
			File.WriteAllBytes(Path.Combine(dir, "k.m4a"), new byte[4321]);
			Item(form, "w.wav", "wav", "", "", 1, 100);
			// The MP3 is marked 128 kbps, so it is re-encoded at 64 kbps and copied at 320 kbps.
			Item(form, Path.Combine(dir, "m.mp3"), "mp3", "", "", 2, 100).MediaFiles.Default.Bitrate = 128000;
			Item(form, Path.Combine(dir, "k.m4a"), "m4a", "", "", 3, 100);
			ContextMenu bitrateMenu = StartTests.Field<ContextMenu>(form, "bitrateMenu");
			string log = "";
			foreach (int rate in new int[] { 0, 6 })	// 64 and 320 kbps
			{
				StartTests.Call(form, "bitrateMenuItem_Click", bitrateMenu.MenuItems[rate], EventArgs.Empty);
				foreach (MediaItem mi in StartTests.Field<MediaItemCollection>(form, "fileMediaItems"))
					log += typeof(MainForm).GetMethod("EstimatedFileSize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { mi }) + " ";
				log += Column(form, 5) + "; ";
			}
			AppDomain.CurrentDomain.SetData("result", log);
			form.Close();
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// At 64 kbps the re-encoded items take 100 s × 8000 B/s = 800000; at 320 kbps 100 × 40000
		/// = 4000000. The Size column rounds KB up: 800000 / 1024 = 781.25 gives 782 KB, 4000000 /
		/// 1024 gives 3,907 KB, and 1234 gives 2 KB.
		/// </summary>
		[Test]
		public void EstimatesSizesAtTheChosenBitRate()
		{
			// Re-encoded: run time times the byte rate; an MP3 at or below the rate and an .m4a are copied
			Assert.AreEqual("800000 800000 4321 5 KB|782 KB|782 KB; 4000000 1234 4321 5 KB|2 KB|3,907 KB; ", Run(SizesAtTwoBitRates));
		}
	}
}
