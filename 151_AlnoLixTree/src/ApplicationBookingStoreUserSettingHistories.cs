/*
 * Collects the history snapshots of one parent object in a DictionaryBase keyed by each snapshot's
 * StampVersion. Init stores the root and parent and loads the entries only while the collection is
 * empty. Loading asks the root's data layer for history IDs by the parent's object type and
 * upper-cased identification, then builds each entry through the root's factory and fills it with
 * RefreshStamp. Lookups by position, timestamp or version walk the entries in hashtable order
 * through a typed enumerator.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationBookingStoreUserSettingHistories : DictionaryBase
	{
		/// <summary>
		/// Points at this object, so Contains and Add go through the IDictionary members of
		/// DictionaryBase.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ApplicationBookingStoreUserSettingHistories() 
		{
			m_diction = this; 
		}
		
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
		}

		/// <summary>
		/// A null Parent leaves any earlier parent in place; the load below then uses whichever
		/// parent is stored.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
                m_Parent = Parent;
            InitializeCollection();            
		}

		/// <summary>
		/// Loads only when Count is 0, so a repeated Init on a filled collection adds no duplicates
		/// and returns false.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
            if (Count == 0)
            {
                GetMembers();
				return true;
            }
			return false;
		}

        /// <summary>
        /// Get Members
        /// </summary>
        private void GetMembers()
        {
            try
            {
				// The identification is upper-cased before the query, so the data layer receives
				// the same text whatever its original casing.
				DataTable dt = m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach(DataRow dr in dt.Rows)
                {
					ApplicationBookingStoreUserSettingHistory Obj = CreateMember(dr);
                    if (Obj != null)
                        this.AddMemberToCollection(Obj);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

		/// <summary>
		/// Keys on StampVersion; DictionaryBase rejects a second entry with the same key by
		/// throwing ArgumentException.
		/// </summary>
		internal void AddMemberToCollection(ApplicationBookingStoreUserSettingHistory Obj)
		{
			this.m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Counts entries in enumeration order, which is the hashtable's order and not by version.
		/// For example, with 3 entries index 2 returns the third one visited, while index 3 or -1
		/// returns null.
		/// </summary>
		public ApplicationBookingStoreUserSettingHistory this[int index]
		{
			get
			{
				int pos = -1;
                ApplicationBookingStoreUserSettingHistory Obj = null;
                ApplicationBookingStoreUserSettingHistories.ApplicationBookingStoreUserSettingHistoriesEnumerator em = this.GetEnumerator();
				while(em.MoveNext())
				{
                    pos = pos + 1;
                    Obj = em.Current;
					if(pos == index)
						return Obj;
				}
				return null;
			}
		}

		private ApplicationBookingStoreUserSettingHistories.ApplicationBookingStoreUserSettingHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationBookingStoreUserSettingHistories.ApplicationBookingStoreUserSettingHistoriesEnumerator(base.GetEnumerator());
		}

		public ApplicationBookingStoreUserSettingHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
        }

		/// <summary>
		/// Returns the first entry whose StampTime is exactly equal, tick for tick, to the
		/// argument, or null if none is.
		/// </summary>
		private ApplicationBookingStoreUserSettingHistory TimeStamp( DateTime TimeStamp )
		{
			ApplicationBookingStoreUserSettingHistory Obj = null;
			ApplicationBookingStoreUserSettingHistories.ApplicationBookingStoreUserSettingHistoriesEnumerator em = this.GetEnumerator();
			while(em.MoveNext())
			{
                Obj = em.Current;
				if(Obj != null)
				{
					if(Obj.StampTime.Equals(TimeStamp))
						return Obj;
				}	
			}
			return null;
		}

		/// <summary>
		/// Scans linearly and returns null when no entry has that version.
		/// </summary>
		public ApplicationBookingStoreUserSettingHistory GetHistoryByVersion(int Version)
		{
			ApplicationBookingStoreUserSettingHistory Obj = null;
			ApplicationBookingStoreUserSettingHistories.ApplicationBookingStoreUserSettingHistoriesEnumerator em = this.GetEnumerator();
			while(em.MoveNext())
			{
				Obj = em.Current;
				if(Obj.StampVersion == Version)
				{
					return Obj;
				}
			}
			return null;
		}

        /// <summary>
        /// The factory may return null; RefreshStamp runs only on a real object, and GetMembers
        /// skips null results.
        /// </summary>
        protected internal ApplicationBookingStoreUserSettingHistory CreateMember(DataRow dr)
		{
			ApplicationBookingStoreUserSettingHistory Obj = m_Root.Factory.CreateApplicationBookingStoreUserSettingHistory(m_Root, m_Parent);
			if(Obj != null)
				Obj.RefreshStamp(dr);
			return Obj;
		}

		public class ApplicationBookingStoreUserSettingHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ApplicationBookingStoreUserSettingHistoriesEnumerator(IEnumerator baseEnum) 
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public ApplicationBookingStoreUserSettingHistory Current
			{
				get 
				{
					object Obj = this.baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry items, so the entry is unboxed
					// and its Value is cast to the history type.
					return (ApplicationBookingStoreUserSettingHistory)((DictionaryEntry)Obj).Value;
				}
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}
	}
}
