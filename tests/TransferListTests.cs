/*
 * Runs the transfer to the phone and the phone-side list through MainForm's private members. Each
 * body runs in a new application domain, and the phone's card is a temporary folder named after
 * the process. Sources are 2 s tones that ffmpeg writes with tags. OnPhone points the form's three
 * transfer path fields at the card. TransferIn imports the card's src folder at 128 kbps, starts
 * TranscodeFiles and waits until nothing is ripping or transferring. The tests then check the
 * files on disk after Run returns; the phone list test checks the list's rows instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommonGUI;
using NUnit.Framework;

namespace D2P.Tests
{
	/// <summary>
	/// The transfer to the phone and the phone list through MainForm's own methods, each in an
	/// application domain whose settings are D2P.exe.config's; the phone's card is a folder the test
	/// makes, with its music folder.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class TransferListTests
	{
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		/// <summary>
		/// music lies under the card. SetUp creates it, and TearDown deletes the whole card, src
		/// folders included.
		/// </summary>
		string music = Path.Combine(Phone, "music");

		/// <summary>The phone's card (a short path, so that the phone's path limit is reached by a file name).</summary>
		static string Phone
		{
			// The process id keeps runs in separate processes apart, and the root stays short.
			get { return Path.Combine(Path.GetTempPath(), "d2pp" + Process.GetCurrentProcess().Id); }
		}

		[SetUp]
		public void MakePhone()
		{
			Directory.CreateDirectory(music);
		}

		[TearDown]
		public void RemovePhone()
		{
			Directory.Delete(Phone, true);
		}

		static string Run(CrossAppDomainDelegate body)
		{
			// Unlike the other fixtures, this passes the settings file next to the test assembly
			// itself, not a temporary copy.
			return StartTests.InProgram(Path.Combine(Path.GetDirectoryName(typeof(TransferListTests).Assembly.Location), "D2P.exe.config"), body);
		}

		static MainForm NewForm()
		{
			return OnPhone(new MainForm());
		}

		/// <summary>form, with the test's phone as its destination.</summary>
		static MainForm OnPhone(MainForm form)
		{
			// The root, the folder name under it and their joined path are set together, so the
			// three agree.
			typeof(MainForm).GetField("transferPathRoot", Private).SetValue(form, Phone);
			typeof(MainForm).GetField("defaultPathForPhoneFiles", Private).SetValue(form, "music");
			typeof(MainForm).GetField("transferPath", Private).SetValue(form, Path.Combine(Phone, "music"));
			return form;
		}

		static object Call(MainForm form, string name, params object[] args)
		{
			// The method is found by the runtime types of args, so each call must pass values of
			// exactly the parameter types. Its return value is passed back for callers that read
			// it.
			return typeof(MainForm).GetMethod(name, Private, null, Type.GetTypeArray(args), null).Invoke(form, args);
		}

		/// <summary>Runs the window's messages until done, a minute at most.</summary>
		static void Until(Func<bool> done)
		{
			Stopwatch sw = Stopwatch.StartNew();
			// The wait is capped at a minute. One more DoEvents afterwards handles messages queued
			// as the work finished, before the caller reads the form.
			while (!done() && sw.ElapsedMilliseconds < 60000)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Application.DoEvents();
		}

		static string Rows(SNListView list)
		{
			string rows = "";
			foreach (SNItem row in list.Items)
				rows += row.SubItems[0].Text + "(" + row.SubItems[1].Text + ") ";
			return rows.TrimEnd();
		}

		static void Tone(string path, string args)
		{
			// lavfi's sine source gives 2 s of tone and -ac 2 makes it stereo. args adds tags and
			// codec options before the output path.
			ProcessStartInfo start = new ProcessStartInfo("ffmpeg", "-loglevel error -f lavfi -i sine=duration=2 -ac 2 " + args + " " + path);
			start.UseShellExecute = false;
			Process.Start(start).WaitForExit();
		}

		static string Tags(string title, int track)
		{
			return string.Format("-metadata title={0} -metadata artist=Art -metadata album=Alb -metadata track={1}", title, track);
		}

		static int Kbps(string path)
		{
			using (TagLib.File file = TagLib.File.Create(path))
				return file.Properties.AudioBitrate;
		}

		[Test]
		public void TransferReEncodesOrCopiesIntoArtistAndAlbumFolders()
		{
			// src is on the card but outside music, so the final count covers only transferred
			// files.
			string src = Path.Combine(Phone, "src"), longTitle = new string('x', 100);
			Directory.CreateDirectory(src);
			Tone(Path.Combine(src, "w.wav"), Tags(longTitle, 1));
			Tone(Path.Combine(src, "hi.mp3"), Tags("Hi", 2) + " -b:a 192k");
			Tone(Path.Combine(src, "lo.mp3"), Tags("Lo", 3) + " -b:a 64k");
			Tone(Path.Combine(src, "f.m4a"), Tags("Four", 4) + " -c:a aac");
			string album = Path.Combine(music, "Art", "Alb");

			Assert.AreEqual("idle", Run(Transfer));

			// (the tags read from the WAV name its folders)
			string[] names = Directory.GetFiles(music, "01 *", SearchOption.AllDirectories);
			Assert.AreEqual(1, names.Length, "the WAV re-encoded");
			Assert.AreEqual(music, Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(names[0]))));
			// The whole output path must be at most 0x74 (116) characters, still end in .mp3 and
			// keep the track number and the start of the title.
			Assert.IsTrue(names[0].Length <= 0x74 && names[0].EndsWith(".mp3") && Path.GetFileName(names[0]).StartsWith("01 xxx"), "a name too long for the phone is shortened: " + names[0]);
			Assert.AreEqual(128, Kbps(names[0]));
			Assert.AreEqual(128, Kbps(Path.Combine(album, "02 Hi.mp3")), "an MP3 above the chosen rate is re-encoded");
			CollectionAssert.AreEqual(File.ReadAllBytes(Path.Combine(src, "lo.mp3")), File.ReadAllBytes(Path.Combine(album, "03 Lo.mp3")), "an MP3 below it is copied");
			CollectionAssert.AreEqual(File.ReadAllBytes(Path.Combine(src, "f.m4a")), File.ReadAllBytes(Path.Combine(album, "f.m4a")), "an .m4a is copied as it is");
			Assert.AreEqual(4, Directory.GetFiles(music, "*", SearchOption.AllDirectories).Length);
			// The temp files for re-encoding go under the system temp folder and must be gone
			// after the transfer.
			Assert.IsFalse(Directory.Exists(Path.Combine(Path.GetTempPath(), "Disc2Phone", ".D2P_Temp")), "the re-encoded temp files are removed");
		}

		static void Transfer()
		{
			TransferIn(NewForm());
		}

		/// <summary>Adds the phone's src folder to the track list at 128 kbps and transfers it.</summary>
		static void TransferIn(MainForm form)
		{
			Call(form, "UpdateBitRate", 2);		// 128 kbps
			// The string array is wrapped in object[] so it arrives as the method's single
			// argument rather than being spread into params.
			Call(form, "ImportAllFilesAndFolders", new object[] { new string[] { Path.Combine(Phone, "src") } });
			Until(() => StartTests.Field<int>(form, "fileImportDepth") == 0);
			Call(form, "TranscodeFiles");
			Until(() => !(bool)Call(form, "RippingOrTransfering"));
			// The result is "busy" only if the minute in Until ran out with the transfer still
			// going.
			AppDomain.CurrentDomain.SetData("result", (bool)Call(form, "RippingOrTransfering") ? "busy" : "idle");
		}

		[Test]
		public void TransferKeepsTheNameWhenTheFoldersFillThePhonePath()
		{
			string src = Path.Combine(Phone, "src"), artist = new string('a', 40), album = new string('b', 40);
			Directory.CreateDirectory(src);
			// Deep is created beforehand, so the transfer writes into an existing phone music
			// folder.
			Directory.CreateDirectory(Path.Combine(Phone, Deep));
			Tone(Path.Combine(src, "lo.mp3"), "-metadata title=Lo -metadata artist=" + artist + " -metadata album=" + album + " -metadata track=3 -b:a 64k");

			Assert.AreEqual("idle", Run(DeepTransfer));

			// (the artist and album folders are cut to 38 characters)
			Assert.IsTrue(File.Exists(Path.Combine(Phone, Deep, artist.Substring(2), album.Substring(2), "03 Lo.mp3")));
		}

		/// <summary>A phone music folder deep enough that its artist and album folders leave no room for a name.</summary>
		const string Deep = "MSSEMC/Media files/audio";

		static void DeepTransfer()
		{
			MainForm form = NewForm();
			typeof(MainForm).GetField("defaultPathForPhoneFiles", Private).SetValue(form, Deep);
			TransferIn(form);
		}

		[Test]
		public void TransferKeepsTracksOfOneNameFromTwoAlbums()
		{
			string src = Path.Combine(Phone, "src");
			Directory.CreateDirectory(Path.Combine(src, "a"));
			Directory.CreateDirectory(Path.Combine(src, "b"));
			// Both re-encoded, under the same name in the temp folder
			Tone(Path.Combine(src, "a", "i.mp3"), "-metadata title=Intro -metadata artist=Art -metadata album=A -metadata track=1 -af apad=whole_dur=20 -b:a 192k");
			Tone(Path.Combine(src, "b", "i.mp3"), "-metadata title=Intro -metadata artist=Art -metadata album=B -metadata track=1 -b:a 192k");

			Assert.AreEqual("idle", Run(Transfer));

			Assert.AreEqual(20, Seconds(Path.Combine(music, "Art", "A", "01 Intro.mp3")));
			Assert.AreEqual(2, Seconds(Path.Combine(music, "Art", "B", "01 Intro.mp3")));
		}

		static int Seconds(string path)
		{
			using (TagLib.File file = TagLib.File.Create(path))
				return (int)Math.Round(file.Properties.Duration.TotalSeconds);
		}

		[Test]
		public void ShuffleAndShuffleAndFillEmptyingThePhoneFirst()
		{
			string album = Path.Combine(Phone, "src", "album");
			Directory.CreateDirectory(album);
			foreach (string title in new string[] { "A", "B", "C" })
				Tone(Path.Combine(album, title + ".mp3"), Tags(title, 1));
			// The phone's music folder starts with two entries. Expected: plain shuffle leaves 2
			// entries, shuffle-and-fill leaves 0.
			Directory.CreateDirectory(Path.Combine(music, "Old Artist"));
			File.WriteAllBytes(Path.Combine(music, "old.mp3"), new byte[1024]);

			Assert.AreEqual("A|B|C 2; A|B|C 0", Run(Shuffle));
		}

		static void Shuffle()
		{
			// Window stops the start's own timer before OnPhone points the form at the card.
			MainForm form = OnPhone(TrackListTests.Window());
			Call(form, "SetSourceFolder", Path.Combine(Phone, "src"));
			StartTests.Field<SNFolderView>(form, "sourceFolderView").SelectedFolder = Path.Combine(Phone, "src", "album");
			// The fill's question is answered Yes
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			// The timer polls every open form for a Yes button and clicks it, answering the fill's
			// question while the handler waits.
			timer.Tick += delegate
			{
				Button yes = null;
				foreach (Form f in Application.OpenForms)
					foreach (Control c in f.Controls)
						if (c is Button && c.Text.Replace("&", "") == "Yes")
							yes = (Button)c;
				if (yes != null)
					yes.PerformClick();
			};
			timer.Start();
			string log = "";
			foreach (string button in new string[] { "shuffleButton_Click", "shuffleFillButton_Click" })
			{
				// The list is emptied before each button, so each log shows only that button's
				// adds.
				Call(form, "fileListRemoveAllButton_Click", form, EventArgs.Empty);
				Call(form, button, form, EventArgs.Empty);
				// The list is shown again once the add is done, as the status timer stops
				Until(() => !StartTests.Field<System.Windows.Forms.Timer>(form, "statusUpdateTimer").Enabled);
				// Column 0's titles and the number of entries directly in the music folder are
				// logged for each button.
				log += TrackListTests.Column(form, 0) + " " + Directory.GetFileSystemEntries(Path.Combine(Phone, "music")).Length + "; ";
			}
			timer.Dispose();
			// The trim removes the last "; " separator.
			AppDomain.CurrentDomain.SetData("result", log.TrimEnd(' ', ';'));
			form.Close();
		}

		[Test]
		public void PhoneListSortsFoldersFirstOpensMakesFoldersAndRenames()
		{
			Directory.CreateDirectory(Path.Combine(music, "b"));
			File.WriteAllBytes(Path.Combine(music, "a.mp3"), new byte[1024]);
			File.WriteAllBytes(Path.Combine(music, "c.mp3"), new byte[3072]);

			string[] views = Run(PhoneList).Split('|');

			Assert.AreEqual("b(Folder) a.mp3(1 KB) c.mp3(3 KB)", views[0]);
			Assert.AreEqual("b(Folder) c.mp3(3 KB) a.mp3(1 KB)", views[1], "by size, largest first");
			Assert.AreEqual("b(Folder) c.mp3(3 KB) d.mp3(1 KB)", views[2], "renamed in place");
			Assert.IsTrue(File.Exists(Path.Combine(music, "d.mp3")) && !File.Exists(Path.Combine(music, "a.mp3")));
			Assert.AreEqual("New Folder(Folder)", views[3], "opened b, made a folder in it");
			Assert.IsTrue(Directory.Exists(Path.Combine(music, "b", "New Folder")));
			Assert.AreEqual(views[2], views[4], "back in the music folder");
		}

		static void PhoneList()
		{
			MainForm form = NewForm();
			SNListView list = StartTests.Field<SNListView>(form, "transferListView");
			Call(form, "UpdateTransferListView");
			string views = Rows(list);

			// Descending is set before the click on column 1; the expected view is sorted by size,
			// largest first.
			list.Columns[1].LastSortState = ESortDirections.Descending;
			Call(form, "transferListView_ColumnClickedEvent", list, new ClickEventArgs(-1, 1));
			views += "|" + Rows(list);

			// as the list leaves an edit of the name
			SNItem a = list.Items[2];
			a.SubItems[0].Text = "d.mp3";
			// The handler renames the file on disk: a.mp3 becomes d.mp3 in the same place in the
			// list.
			Call(form, "transferListView_ItemChangedEvent", list, new ChangedEventArgs(a, 0, "d.mp3"));
			views += "|" + Rows(list);

			// Folders sort first, so item 0 is b. Double-clicking opens it, and the create button
			// then makes New Folder inside b.
			list.Items[0].Selected = true;
			Call(form, "transferListView_DoubleClick", list, EventArgs.Empty);
			Call(form, "createFolderButton_Click", form, EventArgs.Empty);
			views += "|" + Rows(list);

			// Going back returns to the music folder, whose rows must match the view after the
			// rename.
			Call(form, "backButton_Click", form, EventArgs.Empty);
			AppDomain.CurrentDomain.SetData("result", views + "|" + Rows(list));
		}
	}
}
