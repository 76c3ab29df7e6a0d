using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	// -----------------------------------------------------------------
	/// <summary>
	///	The <c>ModelReplicationItemHistories</c> class is used as a collection for 
	///  <c>ModelReplicationItemHistory</c> objects.
	///  The collection and all of it's members are read-only and can not be changed.
	/// </summary>
	// -----------------------------------------------------------------
	public class ModelReplicationItemHistories : DictionaryBase
	{

		/// <summary>
		/// Direct reference to the collection
		/// </summary>
		private IDictionary m_diction;

		private Root m_Root;

		private DataObjectBase m_Parent = null;

        


		/// <summary>
		/// Constructor for ModelReplicationItemHistories
		/// </summary>
		internal ModelReplicationItemHistories()
		{
			// The dictionary view of this instance; every add and lookup goes through it, so
			// members are keyed by StampVersion, a long.
			m_diction = this;
		}

		/// <summary>
		/// Returns true if an element can be found with the specified key
		/// </summary>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}


		/// <summary>
		/// Does nothing; the collection is read-only
		/// </summary>
		public void Clear()
		{
			
		}

		/// <summary>
		/// Method to set the filter for the collection.
		/// The Constructor must always be used to pass in any other filters
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps the earlier parent, but GetMembers dereferences m_Parent, so the
			// first Init needs a non-null parent.
			if (Parent != null) m_Parent = Parent;
			InitializeCollection();
		}

		/// <summary>
		/// Loads the members if the collection is still empty.
		/// This is a Polymorphic method. i.e. It may be over-written in a subclass 
		/// to provide additional functionality
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// Loading happens only while the collection is empty, so calling Init again never
			// reloads or duplicates members.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			
			return false;
		}

		private void GetMembers()
		{
			try

			{
				// The parent's identification is passed as an upper-case string, so lookups do not
				// depend on the case of the text form of the Guid.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ModelReplicationItemHistory member = null;

                foreach (DataRow dr in dt.Rows)
				{
                    member = this.CreateMember(dr);
					// A null from the factory is skipped rather than stored.
					if (member != null) AddMemberToCollection(member);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Internal method to add members to the collection when they are required
		/// </summary>
		internal void AddMemberToCollection(ModelReplicationItemHistory Obj)
		{
			// Keys are versions, so two rows with the same StampVersion make Add throw and stop
			// the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Method to return a particular item in the collection.
		/// </summary>
		public ModelReplicationItemHistory this[int index]
		{
			get
			{
				// Position is counted along hashtable order, which is not sorted by version or
				// time; an index outside 0 to Count-1 returns null.
				int i = -1;
				ModelReplicationItemHistory obj = null;
				ModelReplicationItemHistoriesEnumerator enumerator = this.GetEnumerator();
				while (enumerator.MoveNext())
				{
					++i;
					obj = enumerator.Current;
					if (i == index)
					{
						return obj;
					}
				}
				return null;
			}
		}

		private ModelReplicationItemHistoriesEnumerator GetEnumerator()
		{
			return new ModelReplicationItemHistoriesEnumerator(base.GetEnumerator());
		}

	

		/// <summary>
		/// Property to return a particular item in the Collection
		/// </summary>
		public ModelReplicationItemHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// Method to return an item with a particular time stamp
		/// </summary>
		private ModelReplicationItemHistory TimeStamp(DateTime TimeStamp)
		{
			ModelReplicationItemHistory obj = null;
			ModelReplicationItemHistoriesEnumerator attenum = this.GetEnumerator();
			while (attenum.MoveNext())
			{
				obj = attenum.Current;
                if (obj != null)
                {
                    // Needs an exact DateTime match, ticks included; the nearest earlier stamp is
                    // not returned.
                    if (obj.StampTime.Equals(TimeStamp))
                    {
                        return obj;
                    }
                }
			}
			return null;
		}

        /// <summary>
        /// Method to return an item at a particular Version
        /// </summary>
        public ModelReplicationItemHistory GetHistoryByVersion(int Version)
        {
            ModelReplicationItemHistory obj = null;
            ModelReplicationItemHistoriesEnumerator attenum = this.GetEnumerator();
            while (attenum.MoveNext())
            {
                obj = attenum.Current;
                // The int argument is widened to compare with the long key, so versions above
                // int.MaxValue cannot be found here; a null entry would throw at this line.
                if (obj.StampVersion == Version)
                {
                    return obj;
                }
            }
            return null;
        }
		
		protected internal ModelReplicationItemHistory CreateMember(DataRow dr)
        {
            // Each member is created against the same root and parent as the collection and then
            // filled from one row of the history query.
            ModelReplicationItemHistory obj = m_Root.Factory.CreateModelReplicationItemHistory(m_Root, m_Parent);
            if (obj != null) obj.RefreshStamp(dr);
            return obj;
		}

		#region ModelReplicationItemHistoriesEnumerator class


		/// <summary>
		/// ModelReplicationItemHistories enumerator class
		/// </summary>
		public class ModelReplicationItemHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ModelReplicationItemHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ModelReplicationItemHistory Current
			{
				get
				{
					// Entries from DictionaryBase come back as DictionaryEntry; the value is the
					// history object and the key is its version.
					DictionaryEntry entry = (DictionaryEntry)baseEnumerator.Current;
					return (ModelReplicationItemHistory)entry.Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}

		#endregion

	}
}
