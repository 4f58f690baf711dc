using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace D2P
{
	/// <summary>
	/// This class manages all active ITransfer classes.
	/// </summary>
	[Serializable]
	public sealed class TransferMgr
	{
		//Fields
		public static readonly string saveStateFileName = "TransferMgr.state";
		TransferCollection transferItems = null;
		public TransferCollection Items
		{
			get { return this.transferItems; }
		}
		/// <summary>
		/// These events are static, so BinaryFormatter does not save them and their subscribers
		/// stay attached across Save and Load.
		/// </summary>
		public static event EventHandler TransferMgrChanged; //fires anytime items change.
		public static event EventHandler TransferMgrCompleted; //fires when items complete only.

		private void OnTransferMgrChanged(TransferEventArgs te)
		{
			if (TransferMgrChanged != null)
			{
				TransferMgrChanged(this, te);
			}
		}

		public void InvokeTransferMgrChanged(TransferEventArgs te)
		{
			OnTransferMgrChanged(te);
		}

		private void OnTransferMgrCompleted(TransferEventArgs te)
		{
			if (TransferMgrCompleted != null)
			{
				TransferMgrCompleted(this, te);
			}
		}
		public void InvokeTransferMgrCompleted(TransferEventArgs te)
		{
			OnTransferMgrCompleted(te);
		}
		

		// constructors

		/// <summary>
		/// Private constructor prevents class from being instantiated on its own.
		/// </summary>
		private TransferMgr()
		{
			transferItems = new TransferCollection();
		}


		//All callbacks defined inside, not exposed.
		private void TransferProgressCallback(string id)
		{
			//invoke TransferMgrChanged event.
			InvokeTransferMgrChanged(new TransferEventArgs(id));
		}

		private void TransferCompleteCallback(string id)
		{
			int foundIdx = this.Items.FindByID(id);
			TransferEventArgs te = new TransferEventArgs(id);
			// An unknown ID still raises both events so listeners can refresh, but it does not
			// start the next job.
			if (foundIdx == -1) //Didn't find it
			{
				InvokeTransferMgrChanged(te);
				InvokeTransferMgrCompleted(te);
				return;
			}

			// Only a user abort leaves the list on completion; any other status stays in place,
			// and StartTopJob passes over it later.
			switch(this.Items[foundIdx].Status)
			{
				case ETransferStatus.UserAbort:
					try
					{
						//by ID under the lock: a Clear or AbortAll may be moving the transfers meanwhile.
						this.Items.Remove(id);
					}
					catch
					{}
					break;
				default:
					break;
			}
			InvokeTransferMgrChanged(te);
			InvokeTransferMgrCompleted(te);
			//exiting... start the top job.
			this.StartTopJob();
		}


		/// <summary>
		/// Removes a transfer from the collection of active transfers.
		/// </summary>
		/// <param name="tc">ITransfer object to be removed.</param>
		public void Remove(ITransfer tc)
		{
			lock (Items.SyncRoot)
			{
				// Aborted before removal so the transfer stops before it leaves the list.
				tc.Abort();
				this.Items.Remove(tc);
				InvokeTransferMgrChanged(new TransferEventArgs(""));
			}
		}

		/// <summary>
		/// Removes ALL Items from the active collection.
		/// </summary>
		public void Clear()  //NOTE: cycles through actives and calls Abort() before removal.
		{
			lock (Items.SyncRoot)
			{
				//stop active transfers only.
				foreach (ITransfer tc in this.Items)
				{
					// Only running transfers need Abort; the rest are just dropped from the list.
					if (
						tc.Status == ETransferStatus.Inprogress)
					{
						tc.Abort();
					}
				}
				//clear all Items.
				this.Items.Clear();
				InvokeTransferMgrChanged(new TransferEventArgs(""));
			}
		}

		public void AbortAll()
		{
			lock (Items.SyncRoot)
			{
				//stop active transfers only.
				foreach (ITransfer tc in this.Items)
				{
					if (
						tc.Status == ETransferStatus.Inprogress)
					{
						tc.Abort();
					}
				}
				//remove all Items.
				for (int cnt = this.Items.Count-1; cnt>=0; cnt--)
				{
					// Removes from the end so the indices still to be visited keep pointing at the
					// same items.
					this.Items.RemoveAt(cnt);
				}
				InvokeTransferMgrChanged(new TransferEventArgs(""));
			}
		}

		public void Resume()
		{
			lock (Items.SyncRoot)
			{
				StartTopJob();
				InvokeTransferMgrChanged(new TransferEventArgs(""));
			}
		}

		public void Suspend()
		{
			lock (Items.SyncRoot)
			{
				//stop the active transfer only; pending ones stay.
				foreach (ITransfer tc in this.Items)
				{
					if (tc.Status == ETransferStatus.Inprogress)
					{
						tc.Abort();
					}
				}
				//remove completed and UserAbort jobs.
				for (int cnt = this.Items.Count-1; cnt>=0; cnt--)
				{
					// Only Completed and UserAbort items are dropped here; NotStarted and
					// ErrorAbort items stay queued for Restart.
					if (this.Items[cnt].Status == ETransferStatus.Completed
						|| this.Items[cnt].Status == ETransferStatus.UserAbort)
					{
						this.Items.RemoveAt(cnt);
					}
				}
				//remove callbacks.
				foreach (ITransfer tc in this.Items)
				{
					// This is undone by Restart, so the two calls must be paired.
					tc.ProgressHandler -= new TransferProgressHandler(TransferProgressCallback);
					tc.CompleteHandler -= new TransferCompleteHandler(TransferCompleteCallback);
				}
			}
		}

		public void ClearCompleted()
		{
			for (int cnt = this.Items.Count-1; cnt>=0; cnt--)
			{
				if (this.Items[cnt].Status == ETransferStatus.Completed)
				{
					this.Items.RemoveAt(cnt);
				}
			}
			// StartTopJob takes the SyncRoot lock; the lock is re-entrant, so this also works when
			// called from inside Restart's lock.
			this.StartTopJob();
		}

		public void Restart()
		{
			lock (Items.SyncRoot)
			{
				foreach (ITransfer tc in this.Items)
				{
					//add callbacks
					tc.ProgressHandler += new TransferProgressHandler(TransferProgressCallback);
					// Every Restart adds the callbacks once more. Run it only after Suspend or
					// Load, or each progress and completion event will reach the manager more than
					// once.
					tc.CompleteHandler += new TransferCompleteHandler(TransferCompleteCallback);
				}
				//remove completed
				ClearCompleted();
				//restart active list.
				StartTopJob();
			}
			InvokeTransferMgrChanged(new TransferEventArgs(""));
		}

		///<summary>
		///Starts the top job in the list if one isn't already started.
		///Starts the next available job in the list 
		///if the first in the list is not yet started
		///Locked, as it runs on the transfers' threads too.
		///</summary>
		public void StartTopJob()
		{
			// Only one transfer runs at a time: the walk stops at the first Inprogress item or
			// after starting the first NotStarted one. Completed and ErrorAbort items are passed
			// over, and UserAbort items are dropped. For example, with [Completed, ErrorAbort,
			// UserAbort, NotStarted], index 2 is removed, cnt steps back to 1, and the next pass
			// starts the former index 3.
			lock (Items.SyncRoot)
			for (int cnt=0; cnt<this.Items.Count; cnt++)
			{
				if (this.Items[cnt].Status == ETransferStatus.NotStarted)			// Start any not-yet-started transfers
				{
					this.Items[cnt].Start();
					return;
				}
				else if (this.Items[cnt].Status == ETransferStatus.Inprogress)		// If we have an in progress transfer, leave it be
				{
					return;
				}
				else if (this.Items[cnt].Status == ETransferStatus.ErrorAbort)			// A failed one keeps its error: started again, it would only report it again
				{
					continue;
				}
				else if (this.Items[cnt].Status == ETransferStatus.UserAbort)		// Remove any user aborts
				{
					this.Items.RemoveAt(cnt);
					cnt--; //so we don't skip any jobs;
				}
			}
		}

		/// <summary>
		/// Creates a transfer object.(ITransfer)
		/// </summary>
		/// <param name="uniqueID">Unique identifier to represent the transfer job.</param>
		/// <param name="srcPath">Full path and filename of the source target.</param>
		/// <param name="destPath">Full path and filename of the destination target.</param>
		/// <returns>ITransfer class. Throws if the transfer could not be created.</returns>
		private ITransfer CreateJob(string uniqueID, string srcPath, string destPath)
		{
			//create the class we are going to use!
			ITransfer tc = null;
			bool success = false;
			tc = new TransferBase();

			if (tc != null)
			{
				success = tc.Create(uniqueID, srcPath, destPath);
			}
			// A false return from Create throws with a localized message, so nothing is added to
			// the queue.
			if ((tc == null) || (!success)) //didn't find a suitable transfer class...
			{
				//throw an exception! cant run that type of transfer!
				throw new Exception( string.Format(CommonGUI.ResourceMgr.Main.Localized("Unable to transfer {0} from {1}."),srcPath,destPath) );
			}
			//add the events to the job.
			if (tc != null)
			{
				tc.ProgressHandler += new TransferProgressHandler(TransferProgressCallback);
				tc.CompleteHandler += new TransferCompleteHandler(TransferCompleteCallback);
			}
			return tc;
		}

		/// <summary>
		/// Adds a new download or upload job to the end of the job queue.
		/// </summary>
		/// <param name="uniqueID">Unique ID to represent a transfer job. Null to derive one from srcPath.</param>
		/// <param name="srcPath">Full path and filename of the source target.</param>
		/// <param name="destPath">Full path and filename of the destination target.</param>
		/// <returns>Assigned index number for the newly added job.</returns>
		public int Add(string uniqueID, string srcPath, string destPath)
		{
			if (uniqueID == null)
			{
				// The same srcPath always gives the same ID, so adding that source again returns
				// the existing index instead of queuing a duplicate.
				uniqueID = srcPath.GetHashCode().ToString();
			}
			int foundIdx = this.Items.FindByID(uniqueID); //already in progress/created.
			if (foundIdx != -1) //already in collection.
			{
				return foundIdx;
			}
			ITransfer tc = CreateJob(uniqueID, srcPath, destPath);
			if (tc != null)  //add job
			{
				foundIdx = this.Items.Add(tc);
				InvokeTransferMgrChanged(new TransferEventArgs(tc.ID));
			}
			return foundIdx;
		}

		/// <summary>
		/// Inserts a download or upload job at the given position in the job queue.
		/// </summary>
		/// <param name="idx">The insertion index of the job.</param>
		/// <param name="uniqueID">Unique ID to represent a transfer job. Null to derive one from srcPath.</param>
		/// <param name="srcPath">Full path and filename of the source target.</param>
		/// <param name="destPath">Full path and filename of the destination target.</param>
		/// <returns>Assigned index number for the newly added job.</returns>
		public int Insert(int idx, string uniqueID, string srcPath, string destPath)
		{
			if (uniqueID == null)
			{
				uniqueID = srcPath.GetHashCode().ToString();
			}
			int foundIdx = this.Items.FindByID(uniqueID); //already in progress/created.
			if (foundIdx != -1) //already in collection.
			{
				return foundIdx;
			}
			ITransfer tc = CreateJob(uniqueID, srcPath, destPath);
			if (tc != null)  //add job
			{
				idx = this.Items.Insert(idx,tc);
				InvokeTransferMgrChanged(new TransferEventArgs(tc.ID));
			}
			return idx;
		}

		public void Start(int idx)
		{
			// Shifts the items one place toward the end and puts the chosen one first. For
			// example, idx 3 turns [A,B,C,D] into [D,A,B,C]; with idx 0 the first item is started
			// as it is.
			if (idx > 0) //move to front of queue (through the indexer: RemoveAt would dispose it).
			{
				ITransfer tc = this.Items[idx];
				for (int cnt = idx; cnt > 0; cnt--)
				{
					this.Items[cnt] = this.Items[cnt-1];
				}
				this.Items[0] = tc;
			}
			this.Items[0].Start();
		}

		public bool Promote(int idx)
		{
			if (idx > 0) //cannot promote #0 in the list.
			{
				lock (Items.SyncRoot)
				{
					ITransfer tc = this.Items[idx];
					string id = tc.ID;
					// A running item is stopped before it changes place.
					if (this.Items[idx].Status == ETransferStatus.Inprogress) //abort if inprogress
					{
						this.Items[idx].Abort();
					}
					//swapped through the indexer: RemoveAt would dispose the transfer.
					this.Items[idx] = this.Items[idx-1];
					this.Items[idx-1] = tc;
					InvokeTransferMgrChanged(new TransferEventArgs(id));
				}
				return true;
			}
			return false;
		}

		public bool Demote(int idx)
		{
			// This check covers the last index and anything beyond it.
			if (idx < this.Items.Count-1) //cannot demote "the last" one.
			{
				lock (Items.SyncRoot)
				{
					ITransfer tc = this.Items[idx];
					string id = tc.ID;
					if (this.Items[idx].Status == ETransferStatus.Inprogress) //abort if inprogress
					{
						this.Items[idx].Abort();
					}
					//swapped through the indexer: RemoveAt would dispose the transfer.
					this.Items[idx] = this.Items[idx+1];
					this.Items[idx+1] = tc;
					InvokeTransferMgrChanged(new TransferEventArgs(id));
				}
				return true;
			}
			return false;
		}

		public int Rate(ITransfer tc)
		{
			//calc the bytes per second for the given item
			int result = 0;
			if (tc.Status == ETransferStatus.Inprogress)
			{
				if (tc.ElapsedTime.TotalSeconds > 0)
				{
					// Average bytes per second since the start, truncated to an int. For example,
					// 5,000,000 bytes in 4 s gives 1,250,000. The rate is 0 when the item is not
					// running or no time has passed.
					result = (int)(tc.BytesProcessed / tc.ElapsedTime.TotalSeconds);
				}
			}
			return result;
		}

		public int Rate(int idx)
		{
			return Rate(this.Items[idx]);
		}

		public TimeSpan EstimateTimeRemaining(ITransfer tc)
		{
			//Estimate Time Remaining for given transfer item
			//uses the transfers current Rate and BytesRemaining to estimate the ETR.
			TimeSpan remaining = TimeSpan.Zero;
			int rate = Rate(tc);
			if (tc.Status == ETransferStatus.Inprogress)
			{
				if (rate > 0)
				{
					double bytesRemaining = tc.TotalSizeInBytes - tc.BytesProcessed;
					// For example, 10,000,000 total bytes with 5,000,000 done at 1,250,000 bytes/s
					// gives 4 s. The result is cut to whole seconds and stays zero when the rate
					// is 0.
					remaining = TimeSpan.FromSeconds( (int)(bytesRemaining/rate) );
				}
			}
			return remaining;
		}

		public TimeSpan EstimateTimeRemaining(int idx)
		{
			return EstimateTimeRemaining(this.Items[idx]);
		}

		/// <summary>
		/// Saves the current class to a file using the .NET Framework's special binary formatting.
		/// This allows easy object persistence by simply specifying a file path.
		/// </summary>
		/// <param name="fileName">File path, name, and extension for where to save the data.</param>
		/// <param name="tcMgr">TransferMgr class to save.</param>
		public static void Save(string fileName, TransferMgr tcMgr)
		{
			Stream fs = null;
			try
			{
				fs = File.Create(fileName);
				BinaryFormatter bf = new BinaryFormatter();
				//std serialization
				bf.Serialize(fs, tcMgr);
			}
			catch
			{
				// The exception is passed on to the caller; the finally block still closes the
				// stream.
				throw;
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
		}


		/// <summary>
		/// Loads a previously created TransferMgr class.
		/// A new TransferMgr is created if the file is missing or cannot be read.
		/// </summary>
		/// <param name="tcMgr">TransferMgr object.</param>
		/// <param name="fileName">File path, name, & extension for where to load the data from.</param>
		public static void Load(string fileName, ref TransferMgr tcMgr)
		{
			// Cleared first so the finally block can tell a failed read from a good one. A missing
			// file, a read error, or an object that is not a TransferMgr all end with a new, empty
			// manager.
			tcMgr = null; //so we can garbage collect this.
			Stream fs = null;
			try
			{
				if (File.Exists(fileName))
				{
					fs = File.OpenRead(fileName);
					BinaryFormatter bf = new BinaryFormatter();
					//std deserialization
					tcMgr = bf.Deserialize(fs) as TransferMgr;
				}
			}
			catch
			{}
			finally
			{
				if (fs!=null)
				{
					fs.Close();
				}
				if (tcMgr==null)
				{
					tcMgr = new TransferMgr();
					// The unreadable file is deleted so the next Load does not hit it again.
					if (File.Exists(fileName)) File.Delete(fileName);
				}
			}
		}
		/// <summary>
		/// Loads a previously created TransferMgr class using default parameters. 
		/// A new TransferMgr is created if the file is missing or cannot be read.
		/// </summary>
		/// <param name="tcMgr">Ref by TransferMgr object.</param>
		public static void Load(ref TransferMgr tcMgr)
		{
			Load(saveStateFileName, ref tcMgr);
		}

		/// <summary>
		/// Saves the current class to the default data file.
		/// </summary>
		/// <param name="tcMgr">TransferMgr class to save.</param>
		public static void Save(TransferMgr tcMgr)
		{
			Save(saveStateFileName, tcMgr);
		}

	}
}
