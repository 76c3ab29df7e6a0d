/*
 * Holds the report history entries of one parent data object, keyed by stamp version. Init stores
 * the root and parent, then loads entries only if the collection is empty. Each row from
 * SelectHistoryIDs becomes an item through the root's factory and is filled from that row. Lookups
 * by position, time stamp or version walk the entries through the nested enumerator.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	public class ApplicationReportHistories : DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;


		#region ==== Constructors ====
		internal ApplicationReportHistories ()
		{
			m_diction = this;
		}
		#endregion

		#region ==== Functions ====
		public bool Contains (long key)
		{
			return (m_diction.Contains(key));
		}
		
        public new void Clear()
        {            
        }
		
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;

			// A null Parent keeps whatever parent an earlier Init set.
			if (Parent != null)
			{
				m_Parent = Parent;
			}

			InitializeCollection();
		}
		
		protected virtual bool InitializeCollection ()
		{
			// Loading only into an empty collection stops a second Init from adding the same
			// versions again, which the dictionary would reject.
			if (Count == 0)
			{
			    GetMembers();
				return true;
			}
			
			return false;
		}
		
		private void GetMembers ()
		{
			try
			{
				DataTable dt =  m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());

				ApplicationReportHistory niObj;
				foreach (DataRow dr in dt.Rows)
				{
					niObj = CreateMember(dr); 
					if (niObj != null)
					{
						AddMemberToCollection(niObj);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		
		internal void AddMemberToCollection(ApplicationReportHistory Obj)
		{
            // Adding an entry whose version key already exists throws, since the dictionary allows
            // each key once.
            m_diction.Add(Obj.StampVersion, Obj);
		}
		#endregion

		#region ==== Properties ====
	    /// <summary>
	    /// Positions follow the dictionary's enumeration order, not insertion order, and an index
	    /// outside 0 to Count-1 gives null.
	    /// </summary>
	    public ApplicationReportHistory this[int index]
		{
			get{
					int j = -1;
					ApplicationReportHistory obj = null;
					ApplicationReportHistoriesEnumerator i = this.GetEnumerator();

					while(i.MoveNext()){
						j = j + 1;
						obj = i.Current;
						if(j == index)
						{
							return obj;
						}
					}
					return null;
				}
		}
		private new ApplicationReportHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationReportHistoriesEnumerator(base.GetEnumerator());
		}

		public ApplicationReportHistory this[System.DateTime Index]
		{
			get{
				   return TimeStamp(Index);
			}
		}
		
		/// <summary>
		/// Returns the first entry whose time stamp exactly equals the given one, or null.
		/// </summary>
		ApplicationReportHistory TimeStamp(System.DateTime TimeStamp)
		{
			ApplicationReportHistory obj = null;
			ApplicationReportHistoriesEnumerator i = this.GetEnumerator();

			while(i.MoveNext()){
				obj = i.Current;
				if(obj != null){
					if(obj.StampTime.Equals(TimeStamp)){
						return obj;
					}
				}
			}
			return null;
		}
		
		public ApplicationReportHistory GetHistoryByVersion(int Version)
		{
			ApplicationReportHistory obj = null;
			ApplicationReportHistoriesEnumerator i = this.GetEnumerator();

			// Scans the entries rather than looking the version up as a key, and gives null if
			// none matches.
			while(i.MoveNext()){
				obj = i.Current;
				if(obj.StampVersion == Version){
					return obj;
				}
			}
			return null;
		}

        #region ==== Object Factory ====
		protected internal ApplicationReportHistory CreateMember(DataRow dr)
		{
			ApplicationReportHistory item = m_Root.Factory.CreateApplicationReportHistory (m_Root, m_Parent);
			
			if (item != null)
			{
				// The new item takes its stamp data from the row before the caller adds it.
				item.RefreshStamp(dr);
			}
			
			return item;
		}
		#endregion

		#endregion

		#region ==== Enumerator ====
		public class ApplicationReportHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			
			public ApplicationReportHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}
		
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ApplicationReportHistory Current
			{
				get
				{	object obj = baseEnumerator.Current;
					// Base entries are DictionaryEntry pairs, and only the value, the history
					// item, is returned.
					return (ApplicationReportHistory)((DictionaryEntry)obj).Value ;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}//End ApplicationReportHistories
}// End namespace
