/*
 * Keeps every history record of one parent data object, stored in DictionaryBase's Hashtable under
 * the record's StampVersion. Init sets the root and, when one is given, the parent, and then fills
 * the collection only if it is still empty. Filling asks m_Root.Data.SelectHistoryIDs for rows
 * matching the parent's object type and upper-cased identification, builds one history per row
 * through the root's factory, stamps it from the row and adds it. Lookups by position, by
 * timestamp or by version enumerate the stored entries one by one through the nested enumerator,
 * so each costs time in proportion to Count.
 */
using System;

namespace AlnoLix.Tree{
	/// <summary>
	/// Collection, holds all the histories for a ApplicationParticipationReserve object. 
	/// </summary> 

	public class ApplicationParticipationReserveHistories: System.Collections.DictionaryBase 
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		internal ApplicationParticipationReserveHistories( ) 
        {
            // Add and Contains use this IDictionary view of the collection itself, so
            // DictionaryBase's OnValidate and OnInsert hooks run on every insert.
            m_diction = this;
        }
		/// <summary>
		/// Checks if a History object with the specified key is part of the collection. Please use ApplicationParticipationReserve or Version to check instead.
		/// </summary>
		/// <param name="key">Version of History object.</param>
		public bool Contains(long key) 
        {
			return m_diction.Contains(key);
		}	
		public void Clear(){
		}
		#region Get Members
		/// <summary>
		/// Populates the collection from the cache or the database. 
		/// </summary>
		public void Init(Root root, DataObjectBase Parent) 
        {
            m_Root = root;
            // A null Parent keeps the parent from an earlier call, so Init can be repeated with
            // only a new root.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }
		protected virtual bool InitializeCollection() 
        {
            // Returns false without querying once the collection has members, so later Init calls
            // never pick up new history rows.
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
                // The identification Guid is turned into its upper-case string form before it is
                // passed to the query.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ApplicationParticipationReserveHistory obj;
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    obj = CreateMember(dr);
                    if (obj != null)
                    {
                        AddMemberToCollection(obj);
                    }
                }
			}
			catch (Exception ex)	 		
			{
				throw ex;
			}
		}
		#endregion Get Members

		#region AddToCollection
		internal void AddMemberToCollection(ApplicationParticipationReserveHistory Obj) 
        {
            // StampVersion is read after RefreshStamp, so the key reflects the row's data; a
            // repeated version throws ArgumentException from the Hashtable and ends the load.
            m_diction.Add(Obj.StampVersion, Obj);
		}
		#endregion AddToCollection

		#region Search and Index Methods

		public ApplicationParticipationReserveHistory this[int index]  
		{
			get 
			{
				// Starts at -1 and increments before comparing, so index 0 returns the first
				// enumerated entry; Hashtable order is not version order, and out-of-range indexes
				// return null.
				int i = -1;			
				ApplicationParticipationReserveHistory tmpObj = null;
				ApplicationParticipationReserveHistoriesEnumerator enu = GetEnumerator();
				while (enu.MoveNext()) 
				{
					i++;
					tmpObj = enu.Current;
					if (i == index) 
						return tmpObj;				
				}
				return null;		
			}	
		}
		private ApplicationParticipationReserveHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationParticipationReserveHistoriesEnumerator(base.GetEnumerator());
		}
		public class ApplicationParticipationReserveHistoriesEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ApplicationParticipationReserveHistoriesEnumerator( System.Collections.IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();			
			}
			public ApplicationParticipationReserveHistory Current 
			{
				get 
				{
					object current = baseEnumerator.Current;
					// Unwraps the DictionaryEntry yielded by the Hashtable enumerator and casts
					// its Value to the history type.
					return (ApplicationParticipationReserveHistory)((System.Collections.DictionaryEntry)current).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		/// <summary>
		///Retrieves the ApplicationParticipationReserve member by Index.The Parameter Index Is Index for History collection.  
		/// </summary>
		public ApplicationParticipationReserveHistory this[System.DateTime Index]  
		{
			get 
			{
				return this.TimeStamp(Index);
			}
		}
		private ApplicationParticipationReserveHistory TimeStamp(System.DateTime TimeStamp) 
		{
			ApplicationParticipationReserveHistory tmpObj = null;
			ApplicationParticipationReserveHistoriesEnumerator enu = GetEnumerator();
			while (enu.MoveNext()) 
			{
				tmpObj = enu.Current;
				if (tmpObj != null) 
				{
					// Entries with a null value are skipped; the match uses DateTime.Equals, which
					// compares ticks and ignores Kind.
					if (tmpObj.StampTime.Equals(TimeStamp))
						return tmpObj;	
				}
			}
			return null;		
		}
		/// <summary>
		///Retrieves the ApplicationParticipationReserve member by Key.The Parameter Version Is the Key Of History collection.  
		/// </summary>
		public ApplicationParticipationReserveHistory GetHistoryByVersion(int Version) 
		{
			ApplicationParticipationReserveHistory tmpObj = null;
			ApplicationParticipationReserveHistoriesEnumerator enu = GetEnumerator();
			while (enu.MoveNext()) 
			{
				tmpObj = enu.Current;
				if (tmpObj.StampVersion == Version)
					return tmpObj;				
			}
			return null;		
		}				
		#endregion Search and Index Methods

		#region CreateMember
		protected internal ApplicationParticipationReserveHistory CreateMember(System.Data.DataRow dr)
        {
            // The factory may return null; RefreshStamp runs only on a built object, and
            // GetMembers skips the null.
            ApplicationParticipationReserveHistory Obj = m_Root.Factory.CreateApplicationParticipationReserveHistory(m_Root, m_Parent);
			if (Obj != null)
			{				
				Obj.RefreshStamp(dr);
			}		
			return Obj;	
		} 	
		#endregion
	}
}
