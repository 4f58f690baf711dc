/*
 * Exercises the transcode queue in the test's own domain, with no window. SetUp installs the entry
 * resource manager, loads a TranscodeMgr and records each completion this manager reports in
 * completed. Tests write tones with Tone, queue jobs with Add and start the head of the queue with
 * StartTopJob. WaitCompleted then blocks until the total number of completions reaches a count,
 * and Decode reads the MP3s back to check their length and bit rate. TearDown unhooks the static
 * event handler and aborts what is left before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NUnit.Framework;
using Sony.MediaSoftware.CommonUtils.Wave;

namespace D2P.Tests
{
	public class TranscodeTests
	{
		string dir;
		TranscodeMgr mgr;
		List<string> completed;
		EventHandler onCompleted;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(Path.GetTempPath(), "d2p-transcode-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// AsEntry supplies the resource manager the code otherwise takes from the entry
			// assembly, which the test host does not provide.
			StartTests.AsEntry();
			TranscodeMgr.Load(ref mgr);
			completed = new List<string>();
			// TranscodeMgrCompleted is a static event, so the handler keeps only this manager's
			// events. The lock and PulseAll pair with WaitCompleted's Monitor.Wait, which releases
			// the same lock while it blocks.
			onCompleted = (s, e) => { if (s == mgr) lock (completed) { completed.Add(((TranscodeEventArgs)e).TranscodeID); Monitor.PulseAll(completed); } };
			TranscodeMgr.TranscodeMgrCompleted += onCompleted;
		}

		[TearDown]
		public void TearDown()
		{
			TranscodeMgr.TranscodeMgrCompleted -= onCompleted;
			// Aborting comes before the folder is deleted, so no job is still using files in it.
			mgr.AbortAll();
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// A 440 Hz stereo 44.1 kHz tone: a WAV file, or raw samples as the CD stand-in's TrackNN.cda.
		/// </summary>
		string Tone(string name, double seconds)
		{
			// Each sample frame takes four bytes, two per channel. A 2 s tone is 88200 frames,
			// 352800 bytes.
			byte[] pcm = new byte[(int)(seconds * 44100) * 4];
			for (int i = 0; i < pcm.Length / 4; i++)
			{
				// The amplitude is 8000 of a possible 32767. Both channels get the same sample,
				// low byte first.
				short v = (short)(8000 * Math.Sin(i * 2 * Math.PI * 440 / 44100));
				pcm[4 * i] = pcm[4 * i + 2] = (byte)v;
				pcm[4 * i + 1] = pcm[4 * i + 3] = (byte)(v >> 8);
			}
			string path = Path.Combine(dir, name);
			Stream s = File.Create(path);
			// Only names ending in .wav get a WaveStream header with the 44100 Hz, 16-bit, stereo
			// format. Any other name, such as Track01.cda, gets the bare samples.
			if (path.EndsWith(".wav"))
			{
				s = new WaveStream(s);
				((WaveStream)s).Format = new WaveFormat(44100, 16, 2);
			}
			s.Write(pcm, 0, pcm.Length);
			s.Close();
			return path;
		}

		int Add(string id, string src, string dest, int bitRate)
		{
			int idx = mgr.Add(id, src, Path.Combine(dir, dest));
			((TranscodeWAVToMP3)mgr.Items[idx]).BitRate = bitRate;
			return idx;
		}

		void WaitCompleted(int count)
		{
			lock (completed)
			{
				// The count is the total since SetUp, so callers pass a running total. Each wait
				// allows 30 s; a timeout fails the test instead of hanging it.
				while (completed.Count < count)
					Assert.IsTrue(Monitor.Wait(completed, 30000), "jobs did not complete");
			}
		}

		/// <summary>
		/// Decodes an MP3 with MP3Stream, readSize bytes a Read: its length in seconds; its bit rate in bitRate.
		/// </summary>
		static double Decode(string path, out int bitRate, int readSize = 8192)
		{
			MP3Stream mp3 = new MP3Stream(path);
			bitRate = mp3.BitRate;
			long bytes = 0;
			int n;
			byte[] buf = new byte[readSize];
			while ((n = mp3.Read(buf, 0, buf.Length)) > 0)
				bytes += n;
			mp3.Close();
			// The length is decoded PCM bytes over average bytes per second, e.g. 352800 / 176400
			// = 2.0 s.
			return (double)bytes / mp3.Format.nAvgBytesPerSec;
		}

		[Test]
		public void QueuedJobsRunInOrderAndEncodeEverySourceToMp3()
		{
			// The WMA source is made from the WAV by ffmpeg at 128 kbps, so all three sources hold
			// the same 2 s tone.
			string wav = Tone("a.wav", 2), cda = Tone("Track01.cda", 2), wma = Path.Combine(dir, "c.wma");
			Process.Start(new ProcessStartInfo("ffmpeg", "-v error -nostdin -i \"" + wav + "\" -c:a wmav2 -b:a 128k \"" + wma + "\"") { UseShellExecute = false }).WaitForExit();
			string[] ids = { "wav", "cda", "wma" };
			int[] rates = { 192000, 96000, 64000 };
			Add("wav", wav, "out/a.mp3", 192000);
			Add("cda", cda, "out/b.mp3", 96000);
			Add("wma", wma, "out/c.mp3", 64000);
			Dictionary<string, string> statesAtEnd = new Dictionary<string, string>();
			EventHandler onChanged = (s, e) =>
			{
				string id = ((TranscodeEventArgs)e).TranscodeID;
				// When a job completes, the statuses of all three are taken at once. The later
				// jobs still being NotStarted shows one job runs at a time.
				if (mgr.Items[id] != null && mgr.Items[id].Status == ETranscodeStatus.Completed)
					statesAtEnd[id] = string.Join(",", Array.ConvertAll(ids, i => mgr.Items[i].Status.ToString()));
			};
			TranscodeMgr.TranscodeMgrChanged += onChanged;
			try
			{
				mgr.StartTopJob();
				WaitCompleted(3);
			}
			finally
			{
				TranscodeMgr.TranscodeMgrChanged -= onChanged;
			}
			// one job at a time, in queue order
			CollectionAssert.AreEqual(ids, completed);
			Assert.AreEqual("Completed,NotStarted,NotStarted", statesAtEnd["wav"]);
			Assert.AreEqual("Completed,Completed,NotStarted", statesAtEnd["cda"]);
			for (int i = 0; i < 3; i++)
			{
				int bitRate;
				// The tolerance of 0.15 s allows for the frames an MP3 encoder adds around the
				// audio.
				Assert.AreEqual(2.0, Decode(Path.Combine(dir, "out/" + "abc"[i] + ".mp3"), out bitRate), 0.15, ids[i]);
				Assert.AreEqual(rates[i], bitRate, ids[i]);
			}

			// MP3 to MP3 at a lower bit rate
			Add("mp3", Path.Combine(dir, "out/a.mp3"), "low.mp3", 64000);
			mgr.StartTopJob();
			WaitCompleted(4);
			int lowRate;
			Assert.AreEqual(ETranscodeStatus.Completed, mgr.Items["mp3"].Status);
			Assert.AreEqual(2.0, Decode(Path.Combine(dir, "low.mp3"), out lowRate), 0.2);
			Assert.AreEqual(64000, lowRate);
			// At 64 kbps against 192 kbps the output should be about a third of the size; the test
			// asks for less than half.
			Assert.Less(new FileInfo(Path.Combine(dir, "low.mp3")).Length, new FileInfo(Path.Combine(dir, "out/a.mp3")).Length / 2);
		}

		string Mp3(string name, double seconds)
		{
			// The count is taken before queuing, so the wait is for exactly one more completion.
			int done = completed.Count;
			Add(name, Tone(name + ".wav", seconds), name + ".mp3", 128000);
			mgr.StartTopJob();
			WaitCompleted(done + 1);
			return Path.Combine(dir, name + ".mp3");
		}

		[Test]
		public void Mp3ReadsEndingOnADecodedBlockGoOnToTheEnd()
		{
			string mp3 = Mp3("t", 2);
			int bitRate;
			// a decoded block is one frame: 1152 stereo 16-bit samples
			Assert.AreEqual(2.0, Decode(mp3, out bitRate, 1152 * 4), 0.15);
			Assert.AreEqual(2.0, Decode(mp3, out bitRate, 1152), 0.15);
		}

		static long Resident()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			// The second field of /proc/self/statm is resident pages; multiplying by 4096 assumes
			// 4 KB pages. This works only on Linux.
			return long.Parse(File.ReadAllText("/proc/self/statm").Split(' ')[1]) * 4096;
		}

		[Test]
		public void ClosedMp3StreamsLeaveNoNativeMemory()
		{
			string mp3 = Mp3("t", 0.2);
			// The 200 warm-up streams come before the baseline, so one-time allocations are not
			// counted.
			for (int i = 0; i < 200; i++)
				new MP3Stream(mp3).Close();
			long before = Resident();
			// each stream holds about 9 KB of native buffers
			for (int i = 0; i < 3000; i++)
				new MP3Stream(mp3).Close();
			// If nothing were freed, 3000 streams × about 9 KB would hold about 27 MB. The limit
			// is 10 << 20 = 10485760 bytes.
			Assert.Less(Resident() - before, 10 << 20);
		}

		[Test]
		public void AbortWhileEncodingLeavesNoPartialFile()
		{
			// 120 s at 320 kbps keeps the encode running long enough for the abort to arrive in
			// the middle.
			Add("long", Tone("long.wav", 120), "long.mp3", 320000);
			ITranscode job = mgr.Items[0];
			mgr.StartTopJob();
			Stopwatch sw = Stopwatch.StartNew();
			// The test waits up to 10 s for the first bytes processed, by which point the output
			// file is expected to exist.
			while (job.BytesProcessed == 0 && sw.ElapsedMilliseconds < 10000)
				Thread.Sleep(5);
			Assert.AreEqual(ETranscodeStatus.Inprogress, job.Status);
			Assert.IsTrue(File.Exists(Path.Combine(dir, "long.mp3")));
			// as the program's abort buttons do
			mgr.AbortAll();
			mgr.Clear();
			// The 300 ms pause gives the worker time to stop and remove its output.
			Thread.Sleep(300);
			Assert.IsFalse(File.Exists(Path.Combine(dir, "long.mp3")));
			Assert.AreEqual(0, mgr.Items.Count);
			// the encode stopped there, and the abort is told as the user's
			Assert.AreEqual(ETranscodeStatus.UserAbort, job.Status);
			Assert.Less(job.BytesProcessed, job.TotalSizeInBytes);
		}

		[Test]
		public void AFailedJobKeepsItsErrorAndTheQueueGoesOn()
		{
			string wav = Tone("s.wav", 1), gone = Tone("gone.wav", 1), full = Path.Combine(dir, "full.mp3");
			// a disk that is full: every write fails
			Process.Start("ln", "-s /dev/full \"" + full + "\"").WaitForExit();
			Add("gone", gone, "gone.mp3", 128000);
			Add("full", wav, "full.mp3", 128000);
			Add("b", wav, "b.mp3", 128000);
			// The source is deleted after queuing, so Add accepts the job but the job finds no
			// source when it runs.
			File.Delete(gone);
			mgr.StartTopJob();
			WaitCompleted(3);
			// The extra half second lets any restart of a failed job show up as another entry in
			// completed.
			Thread.Sleep(500);
			// each ran once, in order; the failed ones were not started again
			CollectionAssert.AreEqual(new[] { "gone", "full", "b" }, completed);
			Assert.AreEqual(ETranscodeStatus.ErrorAbort, mgr.Items["gone"].Status);
			Assert.AreEqual(ETranscodeStatus.ErrorAbort, mgr.Items["full"].Status);
			Assert.AreEqual(ETranscodeStatus.Completed, mgr.Items["b"].Status);
			int bitRate;
			Assert.AreEqual(1.0, Decode(Path.Combine(dir, "b.mp3"), out bitRate), 0.15);
		}

		[Test]
		public void TopJobSkipsAbortedJobsAndIdsFollowRemovals()
		{
			string wav = Tone("s.wav", 0.2);
			foreach (string id in new[] { "a", "b", "c", "d" })
				Add(id, wav, id + ".mp3", 128000);
			// The known id c is at index 2, and Add returns that index instead of queuing it
			// again.
			Assert.AreEqual(2, mgr.Add("c", wav, Path.Combine(dir, "other.mp3")), "a known id is not added twice");
			mgr.Remove(mgr.Items["b"]);
			mgr.Items.RemoveAt(mgr.Items.FindByID("a"));
			mgr.Insert(1, "e", wav, Path.Combine(dir, "e.mp3"));
			string order = "";
			for (int i = 0; i < mgr.Items.Count; i++)
				order += mgr.Items[i].ID + mgr.Items.FindByID(mgr.Items[i].ID);
			// Traced: a b c d; removing b gives a c d; removing a gives c d; inserting e at 1
			// gives c e d. Each id is followed by the index FindByID gives for it.
			Assert.AreEqual("c0e1d2", order);
			Assert.AreEqual(-1, mgr.Items.FindByID("a"));
			Assert.AreEqual(-1, mgr.Items.FindByID("b"));
			// a promoted job moves up whole, and still runs
			Assert.IsTrue(mgr.Promote(2));
			order = "";
			for (int i = 0; i < mgr.Items.Count; i++)
				order += mgr.Items[i].ID + mgr.Items.FindByID(mgr.Items[i].ID);
			Assert.AreEqual("c0d1e2", order);

			// a job the user aborted before it ran is dropped; the next one starts
			mgr.Items["c"].Abort();
			// c was aborted before it ran, so the queue drops it and runs d, then e. Only their
			// completions are recorded.
			mgr.StartTopJob();
			WaitCompleted(2);
			CollectionAssert.AreEqual(new[] { "d", "e" }, completed);
			Assert.AreEqual(-1, mgr.Items.FindByID("c"));
			Assert.IsFalse(File.Exists(Path.Combine(dir, "c.mp3")));
			Assert.IsTrue(File.Exists(Path.Combine(dir, "d.mp3")));
		}
	}
}
