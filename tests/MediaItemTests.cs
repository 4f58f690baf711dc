/*
 * Checks that MediaItem imports tags or falls back to the file name, which formats are re-encoded
 * to MP3, and how MediaItemCollection refuses repeated files and playlists. All of this runs on
 * WAV files written into a temporary folder that is made new for each test.
 */
using System.IO;
using NUnit.Framework;

namespace D2P.Tests
{
	[TestFixture]
	public class MediaItemTests
	{
		string dir;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(Path.GetTempPath(), "d2p-mediaitem-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(dir, true);
		}

		// One second of 16-bit stereo 44.1 kHz silence
		string MakeWav(string name)
		{
			string path = Path.Combine(dir, name);
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// A 44-byte PCM header. The RIFF size is 36 plus the data, followed by a 16-byte
				// fmt chunk with format 1, 2 channels and 44100 Hz. Next come 176400 bytes per
				// second (44100 × 2 channels × 2 bytes), block align 4 and 16 bits. The data chunk
				// holds 176400 bytes.
				w.Write("RIFF".ToCharArray()); w.Write(36 + 176400); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(44100); w.Write(176400);
				w.Write((short)4); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(176400);
				w.Write(new byte[176400]);
			}
			return path;
		}

		[Test]
		public void ImportReadsTagsOrFallsBackToFileName()
		{
			string tagged = MakeWav("tagged.wav");
			using (TagLib.File f = TagLib.File.Create(tagged))
			{
				TagLib.Tag tag = f.GetTag(TagLib.TagTypes.Id3v2, true);
				tag.Title = "Song";
				tag.Performers = new[] { "Singer" };
				tag.AlbumArtists = new[] { "Band" };
				tag.Album = "Record";
				tag.Track = 7;
				f.Save();
			}

			MediaItem mi = MediaItem.Import(tagged);
			Assert.AreEqual(new object[] { "Song", "Singer", "Band", "Record", 7, 1 },
				new object[] { mi.Title, mi.Artist, mi.AlbumArtist, mi.Album, mi.Track, mi.Runtime });
			// 176400 bytes a second is 1411200 bits a second, and the tolerance allows 1000 either
			// way.
			Assert.AreEqual(1411200, mi.MediaFiles.Default.Bitrate, 1000);
			Assert.AreEqual(Path.GetFullPath(tagged), mi.MediaFiles.Default.LocalFilePath);

			MediaItem plain = MediaItem.Import(MakeWav("No Tags.wav"));
			// Without tags, the title is the file name minus its extension, and the other fields
			// are empty or 0.
			Assert.AreEqual(new object[] { "No Tags", "", "", "", 0 },
				new object[] { plain.Title, plain.Artist, plain.AlbumArtist, plain.Album, plain.Track });
		}

		[Test]
		public void TargetIsMP3OnlyForFormatsReencodedToMP3()
		{
			foreach (string ext in new[] { ".mp3", ".wav", ".WMA", ".cda" })
				Assert.IsTrue(new MediaItem(Path.Combine(dir, "a" + ext)).TargetIsMP3(), ext);
			foreach (string ext in new[] { ".m4a", ".m4b" })
				Assert.IsFalse(new MediaItem(Path.Combine(dir, "a" + ext)).TargetIsMP3(), ext);
		}

		[Test]
		public void ImportFileRefusesDuplicatesAndPlaylists()
		{
			string wav = MakeWav("a.wav");
			string m3u = Path.Combine(dir, "list.m3u");
			File.WriteAllText(m3u, wav + "\n");
			MediaItemCollection items = new MediaItemCollection();

			MediaItem first = items.ImportFile(wav);
			Assert.IsNotNull(first);
			// The same file reached through "." is refused as a duplicate, so it is the full paths
			// that are compared.
			Assert.IsNull(items.ImportFile(Path.Combine(dir, ".", "a.wav")));
			Assert.IsNull(items.ImportFile(m3u));
			Assert.AreEqual(1, items.Count);

			items.Remove(first);
			Assert.AreEqual(0, items.Count);
			// Once removed, the same file can be imported again.
			Assert.IsNotNull(items.ImportFile(wav));
		}
	}
}
