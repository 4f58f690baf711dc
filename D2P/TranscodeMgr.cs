#region TranscodeMgr
using System;
using System.IO;
using System.Reflection;

using System.Runtime.Serialization.Formatters.Binary;

using CommonGUI;

namespace D2P
{
    [Serializable]
    public sealed class TranscodeMgr
    {
        #region Transcode Events
        /// <summary>
        /// Static, so subscribers stay attached to every manager instance, including one loaded
        /// from disk.
        /// </summary>
        public static event EventHandler TranscodeMgrChanged;
        private void OnTranscodeMgrChanged(TranscodeEventArgs te)
        {
            if (TranscodeMgrChanged != null)
                TranscodeMgrChanged(this, te);
        }

        public void InvokeTranscodeMgrChanged(TranscodeEventArgs te)
        {
            OnTranscodeMgrChanged(te);
        }

        public static event EventHandler TranscodeMgrCompleted;
        private void OnTranscodeMgrCompleted(TranscodeEventArgs te)
        {
            if (TranscodeMgrCompleted != null)
                TranscodeMgrCompleted(this, te);
        }

        public void InvokeTranscodeMgrCompleted(TranscodeEventArgs te)
        {
            OnTranscodeMgrCompleted(te);
        }
        #endregion

        #region Members
        public static readonly string saveStateFileName = "TranscodeMgr.state";

        private TranscodeCollection transcodeItems;
		#endregion

		#region Properties
		public TranscodeCollection Items
		{
			get	{ return transcodeItems; }
		}
        #endregion

		#region Object Lifetime 
        /// <summary>
        /// Private; instances come from Load, which builds a new empty manager when no usable saved
        /// state exists.
        /// </summary>
        private TranscodeMgr()
		{
			transcodeItems = new TranscodeCollection();
		} 
		#endregion

        		#region Callbacks

		// forwards messages from active transcode job to procman/form
        private void TranscodeProgressCallback(string id)
        {			
			InvokeTranscodeMgrChanged(new TranscodeEventArgs(id));
        }

		// forwards messages to subscribers that this instance is out of scope
        private void TranscodeCompleteCallback(string id)
        {
			int idx = Items.FindByID(id);
            TranscodeEventArgs te = new TranscodeEventArgs(id);

			if(idx == -1) // already removed
			{
				InvokeTranscodeMgrChanged(te);
                InvokeTranscodeMgrCompleted(te);
				return;
			}

			// if its a UserAbort just remove it
            if (Items[idx].Status == ETranscodeStatus.UserAbort)
            {
                try
                {
                    // By ID under the lock: a Clear or AbortAll may be moving the jobs meanwhile.
                    Items.Remove(id);
                }
                catch{}
            }
            InvokeTranscodeMgrChanged(te);
            InvokeTranscodeMgrCompleted(te);
			StartTopJob();
        }
        #endregion

		#region Job Control
        public void Remove(ITranscode tc)
        {
            lock (Items.SyncRoot)
            {
                // Aborts before removing so the job is stopped before the collection disposes it.
                tc.Abort();
                Items.Remove(tc);
                InvokeTranscodeMgrChanged(new TranscodeEventArgs(""));
            }
        }

        public void Clear()
        {
            lock (Items.SyncRoot)
            {
                foreach (ITranscode tc in Items)
                    tc.Abort();
                Items.Clear();
                InvokeTranscodeMgrChanged(new TranscodeEventArgs(""));
            }
        }

        /// <summary>
        /// Stops the running job and then empties the queue, iterating from the end so removal does
        /// not shift the indexes still to visit.
        /// </summary>
        public void AbortAll()
        {
            lock (Items.SyncRoot)
            {
                foreach (ITranscode tc in Items)
                {
                    if (tc.Status == ETranscodeStatus.Inprogress)
                        tc.Abort();
                }

                for (int i = Items.Count - 1; i >= 0; i--)
                {
                    Items.RemoveAt(i);
                }
                InvokeTranscodeMgrChanged(new TranscodeEventArgs(""));
            }
        }

        public void Resume()
        {
            lock (Items.SyncRoot)
            {
                StartTopJob();
                InvokeTranscodeMgrChanged(new TranscodeEventArgs(""));
            }
        }

        /// <summary>
        /// Detaches the callbacks so the saved jobs carry no handlers; Restart attaches them again.
        /// </summary>
        public void Suspend()         
        {
            lock (Items.SyncRoot)
            {
                // Only the running job is stopped; the loop below drops the finished and aborted
                // jobs, and the pending ones stay for Save.
                foreach (ITranscode tc in Items)
                {
                    if (tc.Status == ETranscodeStatus.Inprogress)
                        tc.Abort();
                }
                for (int i = Items.Count-1; i >= 0; i--)
                {
                    if((Items[i].Status == ETranscodeStatus.Completed) ||
                        (Items[i].Status == ETranscodeStatus.UserAbort))
                        Items.RemoveAt(i);
                }

                foreach (ITranscode tc in Items)
                {
                    tc.ProgressHandler -= new TranscodeProgressHandler(TranscodeProgressCallback);
                    tc.CompleteHandler -= new TranscodeCompleteHandler(TranscodeCompleteCallback);
                }
            }
        }

        /// <summary>
        /// Not locked, unlike the other queue operations; it also starts the next job after
        /// clearing.
        /// </summary>
        public void ClearCompleted()
        {
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (Items[i].Status == ETranscodeStatus.Completed)
                    Items.RemoveAt(i);
            }
			StartTopJob();
        }

        /// <summary>
        /// Re-attaches callbacks after the state is loaded, since Suspend removed them before
        /// saving.
        /// </summary>
        public void Restart()
        {
            lock (Items.SyncRoot)
            {
                foreach (ITranscode tc in Items)
                {
                    tc.ProgressHandler += new TranscodeProgressHandler(TranscodeProgressCallback);
                    tc.CompleteHandler += new TranscodeCompleteHandler(TranscodeCompleteCallback);
                }
                ClearCompleted();
                StartTopJob();
            }
            InvokeTranscodeMgrChanged(new TranscodeEventArgs(""));
        }

        /// <summary>
        /// Stops at the first running job or after starting the first NotStarted one, so at most
        /// one job is started per call. ErrorAbort jobs keep their error and are passed over (started
        /// again, one would only report its failure again); --i makes up for the shift caused by
        /// RemoveAt. Locked, as it runs on the jobs' threads too.
        /// </summary>
        public void StartTopJob()
        {
            lock (Items.SyncRoot)
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Status == ETranscodeStatus.NotStarted)
                {
                    Items[i].Start();
                    break;
                }
                else if (Items[i].Status == ETranscodeStatus.Inprogress)
                    break;
                else if (Items[i].Status == ETranscodeStatus.ErrorAbort)
                    continue;
                else if (Items[i].Status == ETranscodeStatus.UserAbort)
                {
                    Items.RemoveAt(i);
                    --i;
                }
            }
        }

        // find and create transcode object for the media type
        private ITranscode CreateJob(string uniqueID, string srcPath, string destPath)
        {
            ITranscode tc = null;

            String srcFileExt = Path.GetExtension(srcPath);
            String dstFileExt = Path.GetExtension(destPath);

            // Find the transcoding class that can encode (i.e. src, dst)
            foreach (Type t in Assembly.GetExecutingAssembly().GetTypes())
            {
                // is it a transcode job
                if (t.GetInterface("ITranscode") != null) 
                {
                    // instance of object and check to see if it can encode currently needed type
                    tc = (ITranscode)Activator.CreateInstance(t);
					// Each candidate type needs a public parameterless constructor for
					// Activator.CreateInstance.
					if(tc.CanProcess(srcFileExt, dstFileExt))
                    {
						bool result = tc.Create(uniqueID, srcPath, destPath);
						// A failed Create moves on to the next type, and that instance is dropped.
						if(result==false)
						{
							tc = null;
							continue;
						}
						break;
                    }
                    else
                        tc = null;
                }
            }
			if (tc == null)
                throw (new Exception(String.Format(ResourceMgr.Main.Localized("Unable to encode {0} from {1}."), srcPath, destPath)));

            // hook up callback systems --> see TranscodeCallback()
            if (tc != null)
            {
                tc.ProgressHandler += new TranscodeProgressHandler(TranscodeProgressCallback);
                tc.CompleteHandler += new TranscodeCompleteHandler(TranscodeCompleteCallback);
            }

            return tc;
        }

        /// <summary>
        /// A null ID falls back to the hash of the source path, so two adds of the same path count
        /// as one job.
        /// </summary>
        public int Add(string uniqueID, string srcPath, string destPath)
        {
			if(uniqueID == null)
				uniqueID = srcPath.GetHashCode().ToString();

            int idx = Items.FindByID(uniqueID);
            if (idx != -1)
                return idx;

            ITranscode tc = CreateJob(uniqueID, srcPath, destPath);

            // Is it an understood transcode-able type?
			//        -- CanEncode check isn't really needed since the the null result from find 
			//			type should cover it.
            if (tc != null)
            {
                idx = Items.Add(tc);

                InvokeTranscodeMgrChanged(new TranscodeEventArgs(tc.ID));
            }
            return idx;
        }

        public int Insert(int idx, string uniqueID, string srcPath, string destPath)
        {
			if(uniqueID == null)
				uniqueID = srcPath.GetHashCode().ToString();

            int itemIdx = Items.FindByID(uniqueID);
            if (itemIdx != -1)
                return itemIdx;

            ITranscode tc = CreateJob(uniqueID, srcPath, destPath);

            // Is it an understood transcode-able type?
			//        -- CanEncode check isn't really needed since the the null result from find 
			//			type should cover it.
            if (tc != null)
            {
                idx = Items.Insert(idx, tc);

                InvokeTranscodeMgrChanged(new TranscodeEventArgs(tc.ID));
            }
            return idx;
        }

        /// <summary>
        /// Moves the chosen job to the front and starts it; it does not check whether another job
        /// is already running. The jobs are moved through the indexer: RemoveAt would dispose it.
        /// </summary>
        public void Start(int idx)
        {
            if (idx > 0)
            {
                ITranscode tc = Items[idx];
                for (int i = idx; i > 0; i--)
                    Items[i] = Items[i - 1];
                Items[0] = tc;
            }
            Items[0].Start();
        }

        /// <summary>
        /// Moving a running job aborts it; index 0 cannot be promoted, and false is returned.
        /// </summary>
        public bool Promote(int idx)
        {
            if (idx > 0)
            {
                lock (Items.SyncRoot)
                {
                    ITranscode tc = Items[idx];

                    // abort if in progress 
                    if (Items[idx].Status == ETranscodeStatus.Inprogress)
                        Items[idx].Abort();
                    // swapped through the indexer: RemoveAt would dispose the job
                    Items[idx] = Items[idx - 1];
                    Items[idx - 1] = tc;
                    InvokeTranscodeMgrChanged(new TranscodeEventArgs(tc.ID));
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The last item cannot be demoted, and false is returned.
        /// </summary>
        public bool Demote(int idx)
        {
            if (idx < Items.Count - 1)
            {
                lock (Items.SyncRoot)
                {
                    ITranscode tc = Items[idx];

                    // abort if in progress 
                    if (Items[idx].Status == ETranscodeStatus.Inprogress)
                        Items[idx].Abort();
                    // swapped through the indexer: RemoveAt would dispose the job
                    Items[idx] = Items[idx+1];
                    Items[idx+1] = tc;
                    InvokeTranscodeMgrChanged(new TranscodeEventArgs(tc.ID));
                }
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Average bytes per second since the job started, e.g. 4,000,000 bytes in 8 s gives
        /// 500,000. Returns 0 unless the job is in progress.
        /// </summary>
        public int Rate(ITranscode tc)  // bytes per sec
        {
            int rate = 0;

            if (tc.Status == ETranscodeStatus.Inprogress)
            {
                if (tc.ElapsedTime.TotalSeconds > 0)
                    rate = (int)(tc.BytesProcessed / tc.ElapsedTime.TotalSeconds);
            }
            return rate;
        }
        public int Rate(int idx)
        {
            return Rate(Items[idx]);
        }

        /// <summary>
        /// Remaining bytes divided by the average rate, rounded down to whole seconds, e.g.
        /// 6,000,000 left at 500,000 B/s is 12 s. Returns zero when the rate is unknown.
        /// </summary>
        public TimeSpan EstimateTimeRemaining(ITranscode tc)
        {
            TimeSpan timeSpan = TimeSpan.Zero;

            int rate = Rate(tc);
            if (tc.Status == ETranscodeStatus.Inprogress && rate > 0)
            {
                Double bytesToProc = (tc.TotalSizeInBytes - tc.BytesProcessed);
                timeSpan = TimeSpan.FromSeconds((int)(bytesToProc / rate));
            }
            return timeSpan;
        }
        public TimeSpan EstimateTimeRemaining(int idx)
        {
            return EstimateTimeRemaining(Items[idx]);
        }
        #endregion

		#region Serialize object instance
        /// <summary>
        /// The whole manager and its jobs go through BinaryFormatter, so every job type must be
        /// serializable; call Suspend first so event handlers are not written too.
        /// </summary>
        public static void Save(string fileName, TranscodeMgr tcMgr)
        {
            System.IO.FileStream stream = null;

            try
            {
                stream = File.Create(fileName);

                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(stream, tcMgr);

            }
            catch
            {
                throw;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Always leaves tcMgr non-null: a missing or unreadable file gives a new empty manager,
        /// and an unreadable file is deleted.
        /// </summary>
        public static void Load(string fileName, ref TranscodeMgr tcMgr)
        {
            tcMgr = null;

            System.IO.FileStream stream = null;

            try
            {
                if (File.Exists(fileName)) 
                {
                    stream = File.OpenRead(fileName);

                    BinaryFormatter bf = new BinaryFormatter();
                    tcMgr = bf.Deserialize(stream) as TranscodeMgr;
                }
            }
            catch
            {
                /* ignore */
            }
            finally
            {
                if (stream != null)
                    stream.Close();

                // couldn't deserialize a good one above
                if (tcMgr == null) 
                {
                    tcMgr = new TranscodeMgr();
                    if (File.Exists(fileName))
                        File.Delete(fileName);
                }
            }
        }

        public static void Load(ref TranscodeMgr tcMgr)
        {
            Load(saveStateFileName, ref tcMgr);
        }
        public static void Save(TranscodeMgr tcMgr)
        {
            Save(saveStateFileName, tcMgr);
        }
		#endregion
    }
}
#endregion
