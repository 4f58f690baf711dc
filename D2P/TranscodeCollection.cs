/*
 * Keeps an ordered list of transcode jobs together with a hashtable from each job's ID to its
 * position, so a job can be found by ID without a scan. Each method that changes the list also
 * adds, drops or renumbers entries in that map, and removals go through the hooks that dispose the
 * job. Changes lock the list's SyncRoot, which callers can also take to group several steps.
 */
using System;
using System.Collections;
using System.Threading;

using CommonGUI;

namespace D2P
{
	#region Collection
    /// <summary>
    /// TranscodeCollection  
    /// </summary>
    [Serializable]
    public sealed class TranscodeCollection : CollectionBase
    {
        /// <summary>
        /// Maps each job ID to its list index; it has to be renumbered whenever items shift, or
        /// FindByID returns stale positions.
        /// </summary>
        private Hashtable uniqueIDToIndex;

        public TranscodeCollection()
		{
            uniqueIDToIndex = new Hashtable();
		}

		#region Properties
	    public object SyncRoot
	    {
		    get
		    {
				return this.List.SyncRoot;
		    }
	    }
		#endregion

		#region Search functions
        /// <summary>
        /// Returns -1 when the ID is not in the map; a null ID makes the hashtable throw, and that
        /// is rethrown with a localized message.
        /// </summary>
        public int FindByID(string id)
		{
			int returnValue = -1;
			
			try
			{
                if (uniqueIDToIndex.Contains(id))
                    returnValue = (int)uniqueIDToIndex[id]; 
			}
			catch 
			{
                throw new Exception(String.Format(ResourceMgr.Main.Localized("TranscodeCollection - cannot find id '{0}'."), id));
			}

			return returnValue;
		}
		#endregion
    
        /// <summary>
        /// Rewrites the mapping for every item from idx to the end, after the items from idx onward
        /// have moved by one.
        /// </summary>
        private void UpdateIDToIndex(int idx)
        {
            for (int i = idx; i < List.Count; i++)
            {
                ITranscode tc = this[i];
                uniqueIDToIndex[tc.ID] = i;
            }
        }

		#region Collection functions
		// Indexers
        public ITranscode this[int idx]
		{
            get { return this.List[idx] as ITranscode; }
            // Example: with [A,B], setting [1]=A gives [A,A]; B is gone, so its ID is dropped and
            // A maps to 1. Setting [0]=B then keeps A's entry, since A is still at 1, and maps B
            // to 0.
            set 
			{ 
				lock(SyncRoot)
				{
                    // The ID map follows: the replaced job's ID goes unless it is still in the list.
                    ITranscode old = this[idx];
                    this.List[idx] = value;
                    if (!List.Contains(old))
                        uniqueIDToIndex.Remove(old.ID);
                    uniqueIDToIndex[value.ID] = idx;
				}
			}
        }

        public ITranscode this[string id]
        {
            get
            {
				int idx = FindByID(id);
				if (idx < 0) // not found
					return null;
                return this.List[idx] as ITranscode;
            }

            set
            {
                lock (SyncRoot)
                {
                    int idx = FindByID(id);
                    if (idx < 0) // not found
                        throw (new IndexOutOfRangeException(ResourceMgr.Main.Localized("TranscodeCollection - index out of range.")));

                    this[idx] = value;
                }
            }
        }

        public int IndexOf(ITranscode tc)
        {
			return List.IndexOf(tc);
        }

		public int Add(ITranscode tc)
		{
            int idx;
            lock (SyncRoot)
			{
                // An ID already present returns its index and the job is not added, so the
                // hashtable Add below never meets a duplicate key.
                idx = FindByID(tc.ID);
                if (idx != -1)
                    // don't insert 2x
                    return idx;

                idx = List.Add(tc);
                uniqueIDToIndex.Add(tc.ID, idx); // index mapping 
			}

            return idx;
        }

        public int Insert(int idx, ITranscode tc)
        {
            int insertedIdx = FindByID(tc.ID);
            if (insertedIdx != -1)
                // don't insert 2x
                return insertedIdx;

            lock (SyncRoot)
            {
                // An index past the end appends instead. Example: inserting X at 1 into [A,B]
                // gives [A,X,B], and the update renumbers X to 1 and B to 2.
                if (idx <= List.Count-1)
                    List.Insert(idx, tc);
                else
                    idx = List.Add(tc);

                UpdateIDToIndex(idx); // update index mapping 
			}
            return idx;
		}

        public void Remove(string uniqueID)
        {
            lock (SyncRoot)
            {
                int idx = FindByID(uniqueID);
                RemoveAt(idx);
            }
        }

        public void Remove(ITranscode tc)
        {
            lock (SyncRoot)
            {
                int idx = FindByID(tc.ID);
                if (idx != -1)
                {
                    uniqueIDToIndex.Remove(tc.ID);
                    // List.Remove also runs OnRemove and OnRemoveComplete, which dispose the job
                    // and rebuild the map.
                    List.Remove(tc);
                    UpdateIDToIndex(idx);
                }
            }
        }

        /// <summary>
        /// Runs before CollectionBase takes the item out. It enters SyncRoot and keeps it held
        /// until OnRemoveComplete, so no other thread moves items while the job is disposed and the
        /// map is rebuilt. Monitor is reentrant, so callers already inside the lock can enter
        /// again.
        /// </summary>
        protected override void OnRemove(int idx, Object v)
        {
            string uniqueID = this[idx].ID;
            uniqueIDToIndex.Remove(uniqueID);

            // lock syncObject so can't remove while it is being used
            Monitor.Enter(this.SyncRoot);
            this[idx].Dispose();
        }

        protected override void OnRemoveComplete(int idx, Object v)
        {
            // fix indexes of shifted items
            UpdateIDToIndex(0);
            // Releases the lock entered in OnRemove.
            Monitor.Exit(this.SyncRoot);
        }

        public bool Contains(ITranscode value)
        {
            return List.Contains(value);
        }
   
        /// <summary>
        /// Clear does not call OnRemove, so cleared jobs are not disposed here; only the map is
        /// emptied.
        /// </summary>
        protected override void OnClear()
        {
            uniqueIDToIndex.Clear();
        }
		#endregion
    }
	#endregion
}
