/*
 * NUnit tests that run a TransferMgr against real files in a new temporary folder for each test.
 * SetUp creates the folder, loads the manager and subscribes a handler that records the ID of each
 * transfer this manager reports completed. Tests queue jobs, call StartTopJob, then block in
 * WaitCompleted until enough IDs arrive. TearDown unsubscribes, aborts running work and deletes
 * the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NUnit.Framework;

namespace D2P.Tests
{
	public class TransferTests
	{
		string dir;
		TransferMgr mgr;
		List<string> completed;
		/// <summary>
		/// Kept in a field so TearDown can remove the same delegate from the static event; a
		/// handler left attached would keep recording in later tests.
		/// </summary>
		EventHandler onCompleted;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(Path.GetTempPath(), "d2p-transfer-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			StartTests.AsEntry();
			TransferMgr.Load(ref mgr);
			completed = new List<string>();
			// The sender check ignores completions from any other manager, and PulseAll under the
			// same lock wakes WaitCompleted after each added ID.
			onCompleted = (s, e) => { if (s == mgr) lock (completed) { completed.Add(((TransferEventArgs)e).TransferID); Monitor.PulseAll(completed); } };
			TransferMgr.TransferMgrCompleted += onCompleted;
		}

		[TearDown]
		public void TearDown()
		{
			TransferMgr.TransferMgrCompleted -= onCompleted;
			mgr.AbortAll();
			Directory.Delete(dir, true);
		}

		string Make(string name, int size)
		{
			byte[] data = new byte[size];
			// Seeding Random with the size makes the content repeatable for a given size; a size
			// of 0 gives an empty file.
			new Random(size).NextBytes(data);
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, data);
			return path;
		}

		/// <summary>
		/// Monitor.Wait releases the lock while waiting and returns false after 30 seconds without
		/// a pulse, which fails the test; the loop checks the count again after each pulse.
		/// </summary>
		void WaitCompleted(int count)
		{
			lock (completed)
			{
				while (completed.Count < count)
					Assert.IsTrue(Monitor.Wait(completed, 30000), "transfers did not complete");
			}
		}

		[Test]
		public void CopiesIntoNewFoldersAndRefusesAMissingSource()
		{
			// None of the destination's folders exist yet, so the copy has to create them.
			string src = Make("a.mp3", 300000), dest = Path.Combine(dir, "card/Music/Artist/Album/01 a.mp3");
			mgr.Add("a", src, dest);
			// Add throws for a missing source and queues nothing, which the count of 1 below
			// confirms.
			Assert.Catch(() => mgr.Add("b", Path.Combine(dir, "none.mp3"), Path.Combine(dir, "card/b.mp3")));
			Assert.AreEqual(1, mgr.Items.Count);
			mgr.StartTopJob();
			WaitCompleted(1);
			Assert.AreEqual(ETransferStatus.Completed, mgr.Items["a"].Status);
			CollectionAssert.AreEqual(File.ReadAllBytes(src), File.ReadAllBytes(dest));
			Assert.IsFalse(File.Exists(Path.Combine(dir, "card/b.mp3")));
		}

		[Test]
		public void AbortWhileCopyingLeavesNoPartialFile()
		{
			string dest = Path.Combine(dir, "card/big.mp3");
			// 64 << 20 is 64 MiB, large enough that the copy is still running when it is polled.
			mgr.Add("big", Make("big.mp3", 64 << 20), dest);
			ITransfer job = mgr.Items[0];
			mgr.StartTopJob();
			Stopwatch sw = Stopwatch.StartNew();
			while (job.BytesProcessed == 0 && sw.ElapsedMilliseconds < 10000)
				Thread.Sleep(1);
			Assert.AreEqual(ETransferStatus.Inprogress, job.Status);
			// as the program's abort button does
			mgr.AbortAll();
			mgr.Clear();
			// Gives the copying thread time to stop before the destination is checked.
			Thread.Sleep(300);
			Assert.IsFalse(File.Exists(dest));
			// the copy stopped there, and the abort is told as the user's
			Assert.AreEqual(ETransferStatus.UserAbort, job.Status);
			Assert.Less(job.BytesProcessed, job.TotalSizeInBytes);
		}

		[Test]
		public void AFailedTransferKeepsItsErrorAndTheQueueGoesOn()
		{
			string src = Make("s.mp3", 300000), full = Path.Combine(dir, "full.mp3");
			// a card that is full: every write fails
			Process.Start("ln", "-s /dev/full \"" + full + "\"").WaitForExit();
			mgr.Add("full", src, full);
			mgr.Add("empty", Make("empty.mp3", 0), Path.Combine(dir, "empty-out.mp3"));
			mgr.Add("b", src, Path.Combine(dir, "b.mp3"));
			mgr.Add("c", src, Path.Combine(dir, "c.mp3"));
			mgr.StartTopJob();
			// Three, not four: the zero-byte job ends in ErrorAbort without raising a completion
			// event.
			WaitCompleted(3);
			// The extra wait gives any repeated or unexpected completion time to appear before the
			// list is compared.
			Thread.Sleep(500);
			// each ran once, in order; the one with no source was never started again
			CollectionAssert.AreEqual(new[] { "full", "b", "c" }, completed);
			Assert.AreEqual(ETransferStatus.ErrorAbort, mgr.Items["full"].Status);
			Assert.AreEqual(ETransferStatus.ErrorAbort, mgr.Items["empty"].Status);
			Assert.AreEqual(ETransferStatus.Completed, mgr.Items["c"].Status);
			CollectionAssert.AreEqual(File.ReadAllBytes(src), File.ReadAllBytes(Path.Combine(dir, "c.mp3")));
		}

		[Test]
		public void TopJobSkipsAbortedJobsAndIdsFollowRemovals()
		{
			string src = Make("s.mp3", 1000);
			foreach (string id in new[] { "a", "b", "c", "d" })
				mgr.Add(id, src, Path.Combine(dir, id + ".mp3"));
			// Add returns the existing position of the ID, here 2, and does not queue a duplicate.
			Assert.AreEqual(2, mgr.Add("c", src, Path.Combine(dir, "other.mp3")), "a known id is not added twice");
			mgr.Remove(mgr.Items["b"]);
			mgr.Items.RemoveAt(mgr.Items.FindByID("a"));
			// After b and a are removed the list is c, d, so inserting at 1 gives c, e, d.
			mgr.Insert(1, "e", src, Path.Combine(dir, "e.mp3"));
			string order = "";
			for (int i = 0; i < mgr.Items.Count; i++)
				order += mgr.Items[i].ID + mgr.Items.FindByID(mgr.Items[i].ID);
			Assert.AreEqual("c0e1d2", order);
			Assert.AreEqual(-1, mgr.Items.FindByID("a"));
			Assert.AreEqual(-1, mgr.Items.FindByID("b"));
			// a promoted transfer moves up whole, and still runs
			Assert.IsTrue(mgr.Promote(2));
			order = "";
			for (int i = 0; i < mgr.Items.Count; i++)
				order += mgr.Items[i].ID + mgr.Items.FindByID(mgr.Items[i].ID);
			Assert.AreEqual("c0d1e2", order);

			// a transfer the user aborted before it ran is dropped; the next one starts
			mgr.Items["c"].Abort();
			// c is at the top but aborted, so it is dropped and d runs, then e.
			mgr.StartTopJob();
			WaitCompleted(2);
			CollectionAssert.AreEqual(new[] { "d", "e" }, completed);
			Assert.AreEqual(-1, mgr.Items.FindByID("c"));
			Assert.IsFalse(File.Exists(Path.Combine(dir, "c.mp3")));
			Assert.IsTrue(File.Exists(Path.Combine(dir, "d.mp3")));
		}
	}
}
