/*
 * Keeps the history entries of one parent tree object, keyed by stamp version. Init records the
 * root and parent and fills the collection only while it is empty. For each row that the root's
 * data layer returns for the parent's object type and upper-cased identification, the root's
 * factory builds an entry. That entry refreshes its stamp from the row and is stored under its
 * StampVersion. Position, stamp-time and version lookups all scan the same typed enumerator.
 */
using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
    public class ReportingBookReportActionHistories : DictionaryBase
	{
        /// <summary>
        /// Refers to this same object, so Add and Contains use DictionaryBase's IDictionary
        /// members.
        /// </summary>
        private IDictionary m_diction;
        private AlnoLix.Tree.Root m_Root;
        private AlnoLix.Tree.DataObjectBase m_Parent;

        internal ReportingBookReportActionHistories()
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
		/// The first call needs a non-null Parent, since loading calls methods on m_Parent; a later
		/// null Parent leaves the stored one in place. Repeat calls after a load add nothing.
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
			// Loading happens only into an empty collection, so existing version keys are never
			// added a second time.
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

                // An empty result leaves Count at zero, so the next Init queries again.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                ReportingBookReportActionHistory member;
				foreach(DataRow dr in dt.Rows)
				{
					member = CreateMember(dr);
					// A row that yields no entry from the factory is ignored.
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

        internal void AddMemberToCollection(ReportingBookReportActionHistory Obj)
		{
			// Keyed by StampVersion; adding a version that is already present throws
			// ArgumentException.
			m_diction.Add(Obj.StampVersion,Obj);
		}

		/// <summary>
		/// Index를 이용하여 접근 합니다. ( 0, 1, 2....)순으로 접근 한다.
		/// </summary>
        public AlnoLix.Tree.ReportingBookReportActionHistory this[int index]
		{
			get 
			{
				// Starts at -1 so the first entry enumerated is index 0. The order is the
				// hashtable's, not the order of loading. An out-of-range index returns null.
				int counter = -1 ;
                ReportingBookReportActionHistory ret = null;

                ReportingBookReportActionHistoriesEnumerator enu = GetEnumerator();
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
        private ReportingBookReportActionHistoriesEnumerator GetEnumerator()
		{
            return new ReportingBookReportActionHistoriesEnumerator(base.GetEnumerator());
		}
		public class ReportingBookReportActionHistoriesEnumerator
		{
			private IEnumerator baseEnumerator; 
			public ReportingBookReportActionHistoriesEnumerator(IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
            public ReportingBookReportActionHistory Current
			{
				get
				{

					object returnValue;
					returnValue = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry items, and only the Value is
					// returned.
					return(ReportingBookReportActionHistory)((System.Collections.DictionaryEntry)returnValue).Value;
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
		public AlnoLix.Tree.ReportingBookReportActionHistory this[DateTime Index]
		{
			get
			{
                return TimeStamp(Index);
			}
		}
        /// <summary>
        /// Gives the first entry whose StampTime is exactly equal to the argument, or null if no
        /// entry matches.
        /// </summary>
        private ReportingBookReportActionHistory TimeStamp(DateTime TimeStamp)
		{
            ReportingBookReportActionHistory returnValue = null;
             
            ReportingBookReportActionHistoriesEnumerator enumerator = GetEnumerator();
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

        public ReportingBookReportActionHistory GetHistoryByVersion(int Version)
		{
            ReportingBookReportActionHistory returnValue = null;
             
            ReportingBookReportActionHistoriesEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				returnValue = enumerator.Current;
				// The scan stops at the first entry with this version, or returns null after the
				// last entry.
				if(returnValue.StampVersion == Version)
				{
					return returnValue;
				}
			}
			return null;
		}


        protected internal ReportingBookReportActionHistory CreateMember(DataRow dr)
		{
            ReportingBookReportActionHistory member;
            // The factory picks the entry; if it returns null, the stamp is not refreshed and null
            // is returned.
            member = m_Root.Factory.CreateReportingBookReportActionHistory(m_Root, m_Parent);

			if(member != null)
			{
				member.RefreshStamp(dr);
			}
			return member;
		}

	}
}
