/*
 * Holds the history entries of one parent data object in a dictionary keyed by each entry's
 * StampVersion. Init stores the root and parent, then loads entries only while the collection is
 * empty. GetMembers asks m_Root.Data.SelectHistoryIDs for rows matching the parent's object type
 * and upper-cased identification. CreateMember builds each entry through m_Root.Factory and
 * refreshes its stamp from the row. Lookups by position, time stamp and version all walk the same
 * typed enumerator over the dictionary entries.
 */
using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// History entries of an application planning user permission, keyed by version.
	/// </summary>
	public class ApplicationPlanningUserPermissionHistories:DictionaryBase//IDictionary
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent; 
		internal ApplicationPlanningUserPermissionHistories()
		{
			// Contains and Add go through this IDictionary view of the DictionaryBase storage.
			this.m_diction = this;
		}
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}
		public	void Clear()
		{
		}

        public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps any parent set by an earlier Init, and GetMembers relies on
			// m_Parent being set.
			if( Parent != null )
			{
				m_Parent = Parent;
			}

			InitializeCollection();
		}

		// initialize the list
		protected virtual bool InitializeCollection()
		{
			
			// Loading happens once: calling Init again on a filled collection returns false
			// without querying.
			if( this.Count == 0 )
			{
				// Fetch members
				GetMembers();

				return true;
			}

			return false;
		}
	
		/// <summary>
		/// Populates the list from the database.
		/// </summary>
		private void GetMembers()
		{
			try
			{
				DataTable dtblFolders = m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());

				foreach(DataRow rowFolder in dtblFolders.Rows)
				{
					ApplicationPlanningUserPermissionHistory history = this.CreateMember(rowFolder);
					if( history != null )
					{
						this.AddMemberToCollection(history);
					}
				}

			}
			catch(Exception error)
			{
				throw(error);
			}
		}
	
		internal void AddMemberToCollection(ApplicationPlanningUserPermissionHistory Obj)
		{
			// Adding a duplicate key throws, so two rows with the same StampVersion make
			// GetMembers fail.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// The list instance indexer by position.
		/// </summary>
		public ApplicationPlanningUserPermissionHistory this[int index]
		{
			//Returns the specified element from the list.
			get
			{
				// The counter starts at -1 so the first MoveNext makes it 0, and index 2 returns
				// the third entry enumerated. Positions follow hash table order, not load order,
				// and an out-of-range index returns null.
				int	index2 = -1;		// Index

				ApplicationPlanningUserPermissionHistory obj = null;

				ApplicationPlanningUserPermissionHistoriesEnumerator Set = GetEnumerator();
				
				while(Set.MoveNext())
				{
					index2++;

					obj =Set.Current;

					if(index2 == index)
					{
						return(obj);
					}
				}

				return(null);
			}
		}


		private	ApplicationPlanningUserPermissionHistoriesEnumerator GetEnumerator() 
		{
			return new ApplicationPlanningUserPermissionHistoriesEnumerator(base.GetEnumerator());
		}  

		/// <summary>
		/// Implements an Enumerator class so this object works in a foreach statement.
		/// </summary>
		public class ApplicationPlanningUserPermissionHistoriesEnumerator 
		{
			System.Collections.IEnumerator baseEnumerator;

			public ApplicationPlanningUserPermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum) 
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public ApplicationPlanningUserPermissionHistory Current 
			{
				get 
				{
					object retVal=  baseEnumerator.Current;
					// Each base item is a DictionaryEntry, and only its value is returned, cast to
					// the history type.
					return((ApplicationPlanningUserPermissionHistory)((DictionaryEntry)retVal).Value);
				}
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}


		/// <summary>
		/// The list instance indexer by time stamp.
		/// </summary>
		public ApplicationPlanningUserPermissionHistory this[DateTime Index]
		{
			//Returns the specified element from the list.
			get
			{
				return TimeStamp(Index);
			}
		}

		private ApplicationPlanningUserPermissionHistory TimeStamp(DateTime TimeStamp)
		{
			ApplicationPlanningUserPermissionHistory obj = null;
			ApplicationPlanningUserPermissionHistoriesEnumerator Set = GetEnumerator();
			
			while(Set.MoveNext())
			{
				obj = Set.Current;

				if(obj != null)
				{
					// Needs exact DateTime equality, and the first match in enumeration order
					// wins.
					if(obj.StampTime.Equals(TimeStamp))
					{
						return obj;

					}
				}
			}
			
			return null;
		}

		public ApplicationPlanningUserPermissionHistory GetHistoryByVersion(int Version)
		{
			ApplicationPlanningUserPermissionHistory List = null;
			ApplicationPlanningUserPermissionHistoriesEnumerator Set = GetEnumerator();
			while(Set.MoveNext())
			{
				List =Set.Current;
				// Returns the first entry whose StampVersion equals Version, or null when none
				// does.
				if(List.StampVersion == Version)
				{
					return(List);
				}
			}
			return(null);
		}
		protected internal ApplicationPlanningUserPermissionHistory CreateMember(DataRow dr)
		{
			ApplicationPlanningUserPermissionHistory obj = null;

			// Create the specialized object
			obj = this.m_Root.Factory.CreateApplicationPlanningUserPermissionHistory(m_Root, this.m_Parent);
			// The factory may return null, and GetMembers then skips that row.
			if( obj != null )
			{
				// Refresh the object stamp
				obj.RefreshStamp(dr);
			}

			return(obj);
		}
		
	}
}
