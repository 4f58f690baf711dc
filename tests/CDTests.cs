using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace D2P.Tests
{
	/// <summary>
	/// An audio CD through MainForm's own methods: a two-track disc made by the test in a folder
	/// listed as a CD drive, looked up in a disc-file folder and ripped into My Music, with and
	/// without a disc file that matches.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class CDTests
	{
		static string Titles(MainForm form)
		{
			string titles = "";
			foreach (MediaItem mi in StartTests.Field<MediaItemCollection>(form, "fileMediaItems"))
				titles += mi.Title + "|";
			return titles;
		}

		/// <summary>Rips the disc shown; the files then in My Music, relative to it.</summary>
		static string Rip(MainForm form, string music)
		{
			StartTests.Call(form, "ripButton_Click", form, EventArgs.Empty);
			TrackListTests.Pump(() => StartTests.Field<TranscodeMgr>(form, "transcodeMgr").Items.Count == 0 &&
				StartTests.Field<TransferMgr>(form, "transferMgr").Items.Count == 0);
			string files = "";
			string[] found = Directory.GetFiles(music, "*", SearchOption.AllDirectories);
			Array.Sort(found);
			foreach (string file in found)
				files += file.Substring(music.Length + 1) + "|";
			Directory.Delete(music, true);
			return files;
		}

		/// <summary>
		/// The main window in Audio CD mode, ripping into music and with its phone under root.
		/// </summary>
		static MainForm AudioCDWindow(string root, string music)
		{
			MainForm form = TrackListTests.Window();
			typeof(MainForm).GetField("ripPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, music);
			Directory.CreateDirectory(Path.Combine(root, "phone", StartTests.Field<string>(form, "defaultPathForPhoneFiles")));
			typeof(MainForm).GetField("transferPathRoot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, Path.Combine(root, "phone"));
			StartTests.Call(form, "sourceMenuItem_Click", StartTests.Field<MenuItem>(form, "audioCDMenuItem"), EventArgs.Empty);
			return form;
		}

		static void RipWithAndWithoutDiscFile()
		{
			string root = Path.Combine(Path.GetTempPath(), "d2p-cd-" + Guid.NewGuid().ToString("N"));
			string cd = Path.Combine(root, "cd"), cddb = Path.Combine(root, "cddb"), music = Path.Combine(root, "Music");
			Directory.CreateDirectory(cd);
			Directory.CreateDirectory(cddb);
			// 1 and 2 seconds of silence: 75 and 150 frames
			File.WriteAllBytes(Path.Combine(cd, "Track01.cda"), new byte[176400]);
			File.WriteAllBytes(Path.Combine(cd, "Track02.cda"), new byte[352800]);
			File.WriteAllText(Path.Combine(cddb, "disc.txt"), "150 225 375\nThe Testers\nFirst Disc\nOpening\nClosing\n");
			Environment.SetEnvironmentVariable("D2P_CDROM_DRIVES", cd);
			Environment.SetEnvironmentVariable("D2P_CDDB_DIR", cddb);

			MainForm form = AudioCDWindow(root, music);
			string log = StartTests.Field<Control>(form, "insertCDPleaseLabel").Visible + " ";

			// The user picks the drive in the tree; the lookup's answer comes on the UI thread
			StartTests.Call(form, "SetSourceFolder", cd);
			StartTests.Field<CommonGUI.SNFolderView>(form, "sourceFolderView").SelectedFolder = cd;
			log += Titles(form);
			TrackListTests.Pump(() => StartTests.Field<string>(form, "cddbAlbum") != null);
			log += Titles(form) + " " + Rip(form, music);

			// No disc file: asked again, the disc is unknown
			File.Delete(Path.Combine(cddb, "disc.txt"));
			StartTests.Call(form, "cddbResubmitButton_Click", form, EventArgs.Empty);
			TrackListTests.Pump(() => StartTests.Field<string>(form, "cddbAlbum") != null);
			log += " " + Titles(form) + " " + Rip(form, music);

			AppDomain.CurrentDomain.SetData("result", log.Replace('\\', '/'));
			form.Close();
			Environment.SetEnvironmentVariable("D2P_CDROM_DRIVES", null);
			Environment.SetEnvironmentVariable("D2P_CDDB_DIR", null);
			Directory.Delete(root, true);
		}

		static void RipDiscWithDataTrack()
		{
			string root = Path.Combine(Path.GetTempPath(), "d2p-cd-" + Guid.NewGuid().ToString("N"));
			string cd = Path.Combine(root, "cd"), music = Path.Combine(root, "Music");
			Directory.CreateDirectory(cd);
			// Track 2 is a data track: no Track02.cda
			File.WriteAllBytes(Path.Combine(cd, "Track01.cda"), new byte[176400]);
			File.WriteAllBytes(Path.Combine(cd, "Track03.cda"), new byte[529200]);
			Environment.SetEnvironmentVariable("D2P_CDROM_DRIVES", cd);

			MainForm form = AudioCDWindow(root, music);
			StartTests.Call(form, "SetSourceFolder", cd);
			StartTests.Field<CommonGUI.SNFolderView>(form, "sourceFolderView").SelectedFolder = cd;
			TrackListTests.Pump(() => StartTests.Field<string>(form, "cddbAlbum") != null);
			AppDomain.CurrentDomain.SetData("result", Rip(form, music).Replace('\\', '/'));
			form.Close();
			Environment.SetEnvironmentVariable("D2P_CDROM_DRIVES", null);
			Directory.Delete(root, true);
		}

		[Test]
		public void RipsEachAudioTrackOfADiscWithADataTrack()
		{
			Assert.AreEqual("Unknown Artist/Unknown Album/01 Track 01.mp3|Unknown Artist/Unknown Album/03 Track 03.mp3|",
				TrackListTests.Run(RipDiscWithDataTrack));
		}

		[Test]
		public void RipsIntoArtistAndAlbumFolders()
		{
			Assert.AreEqual("True Track 01|Track 02|Opening|Closing| The Testers/First Disc/01 Opening.mp3|The Testers/First Disc/02 Closing.mp3|" +
				" Track 01|Track 02| Unknown Artist/Unknown Album/01 Track 01.mp3|Unknown Artist/Unknown Album/02 Track 02.mp3|",
				TrackListTests.Run(RipWithAndWithoutDiscFile));
		}
	}
}
