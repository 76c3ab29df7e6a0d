/*
 * Keeps the history entries of one parent tree object, keyed by stamp version. Init stores the
 * root and parent, then loads only while the collection is empty. The root's data layer returns
 * one row per history for the parent's object type and upper-cased identification. The root's
 * factory builds an entry for each row, the entry refreshes its stamp from that row, and the entry
 * is added under its StampVersion. Lookups by position, stamp time or version all scan the same
 * typed enumerator.
 */
using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
    public class ReportingBookFolderUserSettingHistories : DictionaryBase
	{
        /// <summary>
        /// Points at this instance, so Add and Contains go through DictionaryBase's IDictionary
        /// implementation rather than a separate store.
        /// </summary>
        private IDictionary m_diction;
        private AlnoLix.Tree.Root m_Root;
        private AlnoLix.Tree.DataObjectBase m_Parent;

        internal ReportingBookFolderUserSettingHistories()
		{
            m_diction = this;
		}
		public bool Contains(Int64 key)
		{
			return m_diction.Contains(key);
		}
		public  void Clear()
		{}

		/// <summary>
		/// Parent must be non-null on the first call, because loading calls methods on m_Parent; a
		/// null Parent on a later call keeps the earlier one. Once members are loaded, calling Init
		/// again adds nothing.
		/// </summary>
		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root = root;
			if(Parent != null)
			{
				m_Parent = Parent;
			}

			InitializeCollection();
		}
        protected  virtual bool	InitializeCollection()
		{
			// Loading runs only into an empty collection, so the same StampVersion keys are not
			// added twice.
			if(Count==0)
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

                // If the table has no rows, the collection stays empty, and a later Init queries
                // again.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                ReportingBookFolderUserSettingHistory member;
				foreach(DataRow dr in dt.Rows)
				{
					member = CreateMember(dr);
					// Rows for which the factory returns no entry are skipped.
					if(member != null)
					{
						AddMemberToCollection(member); 
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        internal void AddMemberToCollection(ReportingBookFolderUserSettingHistory Obj)
		{
			// StampVersion is the key, so a second entry with the same version makes Add throw
			// ArgumentException.
			m_diction.Add(Obj.StampVersion,Obj);
		}

		/// <summary>
		/// Index를 이용하여 접근 합니다. ( 0, 1, 2....)순으로 접근 한다.
		/// </summary>
        public AlnoLix.Tree.ReportingBookFolderUserSettingHistory this[int index]
		{
			get 
			{
				// Counting starts at -1 so that the first entry is index 0. Positions follow the
				// hashtable's enumeration order, not the load order. A negative index or one past
				// the end gives null.
				int counter = -1 ;
                ReportingBookFolderUserSettingHistory ret = null;

                ReportingBookFolderUserSettingHistoriesEnumerator enu = GetEnumerator();
				while (enu.MoveNext())
				{
					counter++;
					ret = enu.Current;
					if(counter==index)
					{
						return ret;
					}
				}
				
				return null;
			}
		} 
        private ReportingBookFolderUserSettingHistoriesEnumerator GetEnumerator()
		{
            return new ReportingBookFolderUserSettingHistoriesEnumerator(base.GetEnumerator());
		}
		public class ReportingBookFolderUserSettingHistoriesEnumerator
		{
			private IEnumerator baseEnumerator; 
			public ReportingBookFolderUserSettingHistoriesEnumerator(IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
            public ReportingBookFolderUserSettingHistory Current
			{
				get
				{

					object returnValue;
					returnValue = baseEnumerator.Current;
					// Each base item is a DictionaryEntry, and the stored value is returned, not
					// the key.
					return(ReportingBookFolderUserSettingHistory)((System.Collections.DictionaryEntry)returnValue).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		/// <summary>
		/// DictionaryBase 에서 제공하는 indexer것은 index가 Object이므로
		/// 따로 indexer를 정의한다.
		/// </summary>
		public AlnoLix.Tree.ReportingBookFolderUserSettingHistory this[DateTime Index]
		{
			get
			{
                return TimeStamp(Index);
			}
		}
        /// <summary>
        /// Returns the first entry whose StampTime equals the given DateTime exactly, or null when
        /// none match.
        /// </summary>
        private ReportingBookFolderUserSettingHistory TimeStamp(DateTime TimeStamp)
		{
            ReportingBookFolderUserSettingHistory returnValue = null;
             
            ReportingBookFolderUserSettingHistoriesEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				returnValue = enumerator.Current;
				if(returnValue != null)
				{
					if(returnValue.StampTime.Equals(TimeStamp))
					{
						return returnValue;
					}
				}
			}
			return null;
		}

        public ReportingBookFolderUserSettingHistory GetHistoryByVersion(int Version)
		{
            ReportingBookFolderUserSettingHistory returnValue = null;
             
            ReportingBookFolderUserSettingHistoriesEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				returnValue = enumerator.Current;
				if(returnValue.StampVersion == Version)
				{
					return returnValue;
				}
			}
			return null;
		}


        protected internal ReportingBookFolderUserSettingHistory CreateMember(DataRow dr)
		{
            ReportingBookFolderUserSettingHistory member;
            // The factory chooses the entry; a null result is returned to the caller unchanged.
            member = m_Root.Factory.CreateReportingBookFolderUserSettingHistory(m_Root, m_Parent);

			if(member != null)
			{
				member.RefreshStamp(dr);
			}
			return member;
		}

	}
}
