/*
 * Holds ITransfer objects in list order and keeps a Hashtable from each transfer's ID string to
 * its list index, so lookups by ID need no scan. Add and Insert skip an ID already present and
 * return its existing index. Every change that shifts positions rewrites the map from the affected
 * index onward. Most mutators lock SyncRoot, and removal through the base class holds that lock
 * from OnRemove until OnRemoveComplete.
 */
using System;
using System.Collections;

using CommonGUI;

namespace D2P
{
	/// <summary>
	/// Summary description for TransferCollection.
	/// This collection must be thread-safe.
	/// </summary>
	/// 
	[Serializable()]
	public sealed class TransferCollection : CollectionBase
	{
		Hashtable uniqueIDToIndex; //key = string unique ID; value = (int)index.

		public TransferCollection ()
		{
			this.uniqueIDToIndex = new Hashtable();
		}

		public object SyncRoot
		{
			get { return this.List.SyncRoot; }
		}

		/// <summary>
		/// Returns -1 when the ID is absent. A null ID makes Hashtable.Contains throw, which
		/// surfaces as the localized "cannot find id" exception.
		/// </summary>
		public int FindByID(string id)
		{
			int ndx = -1;

			try
			{
				if ( this.uniqueIDToIndex.Contains(id) == true )
				{
					ndx = (int)this.uniqueIDToIndex[id];
				}
			}
			catch
			{
				throw new Exception(string.Format(ResourceMgr.Main.Localized("TransferCollection - cannot find id '{0}'."), id));
			}
		
			return ndx;			
		}

		/// <summary>
		/// Rewrites map entries from idx to the end. After an insert at 2 in a list of 5 items,
		/// positions 2 to 5 get their new indexes.
		/// </summary>
		private void UpdateIDToIndex (int idx)
		{
			for ( int i = idx; i < this.List.Count; i++ )
			{
				this.uniqueIDToIndex[this[i].ID] = i;
			}
		}

		public ITransfer this[int idx]
		{
			get { return this.List[idx] as ITransfer;}
			set
			{
				lock (this.SyncRoot)
				{
					// The ID map follows: the replaced transfer's ID goes unless it is still in the list.
					ITransfer old = this[idx];
					this.List[idx] = value;
					if (!this.List.Contains(old))
					{
						this.uniqueIDToIndex.Remove(old.ID);
					}
					this.uniqueIDToIndex[value.ID] = idx;
				}
			}
		}

		public ITransfer this[string id]
		{
			get 
			{ 
				int ndx = this.FindByID(id);
				if ( ndx < 0 )
				{
					return null;
				}
				return this.List[ndx] as ITransfer;
			}
			set
			{
				lock (this.SyncRoot) 
				{ 
					int ndx = this.FindByID(id);
					if (ndx < 0 )
					{
						throw new IndexOutOfRangeException( ResourceMgr.Main.Localized("TransferCollection - index out of range."));
					}

					this[ndx] = value; 
				}
			}
		}

		public int IndexOf (ITransfer tc)
		{
			return this.List.IndexOf(tc);
		}

		public int Add (ITransfer tc)
		{
			int ndx;

			lock (this.SyncRoot) 
			{ 
				ndx = this.FindByID(tc.ID);
				if ( ndx != -1 )
				{
					return ndx;
				}

				ndx = this.List.Add (tc); 
				this.uniqueIDToIndex.Add(tc.ID, ndx);
			}

			return ndx;

		}

		public int Insert (int idx,  ITransfer tc)
		{
			int ndx;

			ndx = this.FindByID(tc.ID);
			if ( ndx != -1 )
			{
				return ndx;
			}

			lock (this.SyncRoot) 
			{ 
				// An idx past the last slot appends instead: with 3 items, Insert(7, t) adds at 3
				// and returns 3.
				if ( idx <= this.List.Count - 1 )
				{
					this.List.Insert(idx, tc);
				}
				else
				{
					idx = this.List.Add(tc);
				}
				this.UpdateIDToIndex(idx);
			}

			return idx;
		}

		public void Remove (string uniqueID)
		{
			lock (this.SyncRoot) 
			{ 
				int ndx = this.FindByID(uniqueID);
				if ( ndx != -1 )
				{
					this.RemoveAt(ndx);
				}
			}
		}

		public void Remove (ITransfer tc)
		{
			lock (this.SyncRoot) 
			{ 
				int ndx = this.FindByID(tc.ID);
				if ( ndx != -1 )
				{
					this.uniqueIDToIndex.Remove(tc.ID);
					this.List.Remove(tc);
					this.UpdateIDToIndex(ndx);
				}
			}
		}

		/// <summary>
		/// Enters the SyncRoot monitor here and leaves it in OnRemoveComplete, so the lock spans
		/// the removal and the full map rebuild. The transfer is disposed while still in the list.
		/// </summary>
		protected override void OnRemove( int idx, object v )
		{
			string id = this[idx].ID;
			this.uniqueIDToIndex.Remove(id);
	
			System.Threading.Monitor.Enter( this.SyncRoot );
			this[idx].Dispose();
		}

		protected override void OnRemoveComplete( int idx, object v )
		{
			// Rebuilds every entry from 0, because the removed item shifts all later indexes down
			// by one.
			UpdateIDToIndex(0);
			System.Threading.Monitor.Exit( this.SyncRoot );
		}

		public bool Contains(ITransfer value) 
		{
			return this.List.Contains(value);
		}

		protected override void OnClear () 
		{
			this.uniqueIDToIndex.Clear();
		}
	}
}
