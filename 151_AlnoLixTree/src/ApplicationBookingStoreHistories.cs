/*
 * Holds the history records of one parent data object in a dictionary keyed by each record's
 * StampVersion. Init stores the root and the parent. Then, only while the collection is empty,
 * GetMembers queries m_Root.Data.SelectHistoryIDs with the parent's object type and upper-cased
 * identification, turns each returned row into a history through the root's factory and
 * RefreshStamp, and adds it. Lookups by position, by timestamp and by version all walk the entries
 * with the nested enumerator, which unwraps each DictionaryEntry into its typed value. Init must
 * run before lookups can find anything, and a second Init on a filled collection does not reload.
 */
using System;

namespace AlnoLix.Tree{
	/// <summary>
	/// Collection, holds all the histories for a ApplicationBookingStore object. 
	/// </summary> 

	public class ApplicationBookingStoreHistories: System.Collections.DictionaryBase 
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		internal ApplicationBookingStoreHistories( ) 
        {
            // Keeps the collection's own IDictionary view, so Add and Contains go through
            // DictionaryBase's explicit IDictionary members, which run its OnValidate and OnInsert
            // hooks before touching the inner Hashtable.
            m_diction = this;
        }
		/// <summary>
		/// Checks if a History object with the specified key is part of the collection. Please use ApplicationBookingStore or Version to check instead.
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
            // A null Parent leaves m_Parent as an earlier call set it.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }
		protected virtual bool InitializeCollection() 
        {
            // Returns true when it loaded rows and false when members were already present; Init
            // ignores the result.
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
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ApplicationBookingStoreHistory obj;
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    obj = CreateMember(dr);
                    // Rows for which the factory gives back null are skipped rather than added.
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
		internal void AddMemberToCollection(ApplicationBookingStoreHistory Obj) 
        {
            // The key is StampVersion, read after RefreshStamp filled the object from its row, so
            // two rows with the same version make Hashtable.Add throw ArgumentException and stop
            // loading the rows after it.
            m_diction.Add(Obj.StampVersion, Obj);
		}
		#endregion AddToCollection

		#region Search and Index Methods

		public ApplicationBookingStoreHistory this[int index]  
		{
			get 
			{
				// Counts from -1 so that the first entry matches index 0. The order is the inner
				// Hashtable's enumeration order, not load or version order, and an index below 0
				// or at least Count returns null instead of throwing.
				int i = -1;			
				ApplicationBookingStoreHistory tmpObj = null;
				ApplicationBookingStoreHistoriesEnumerator enu = GetEnumerator();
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
		private ApplicationBookingStoreHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationBookingStoreHistoriesEnumerator(base.GetEnumerator());
		}
		public class ApplicationBookingStoreHistoriesEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ApplicationBookingStoreHistoriesEnumerator( System.Collections.IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();			
			}
			public ApplicationBookingStoreHistory Current 
			{
				get 
				{
					object current = baseEnumerator.Current;
					return (ApplicationBookingStoreHistory)((System.Collections.DictionaryEntry)current).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		/// <summary>
		///Retrieves the ApplicationBookingStore member by Index.The Parameter Index Is Index for History collection.  
		/// </summary>
		public ApplicationBookingStoreHistory this[System.DateTime Index]  
		{
			get 
			{
				return this.TimeStamp(Index);
			}
		}
		private ApplicationBookingStoreHistory TimeStamp(System.DateTime TimeStamp) 
		{
			ApplicationBookingStoreHistory tmpObj = null;
			ApplicationBookingStoreHistoriesEnumerator enu = GetEnumerator();
			while (enu.MoveNext()) 
			{
				tmpObj = enu.Current;
				if (tmpObj != null) 
				{
					// DateTime.Equals compares ticks only, so the stamp must match to the tick;
					// the first match in enumeration order wins.
					if (tmpObj.StampTime.Equals(TimeStamp))
						return tmpObj;	
				}
			}
			return null;		
		}
		/// <summary>
		///Retrieves the ApplicationBookingStore member by Key.The Parameter Version Is the Key Of History collection.  
		/// </summary>
		public ApplicationBookingStoreHistory GetHistoryByVersion(int Version) 
		{
			ApplicationBookingStoreHistory tmpObj = null;
			ApplicationBookingStoreHistoriesEnumerator enu = GetEnumerator();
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
		protected internal ApplicationBookingStoreHistory CreateMember(System.Data.DataRow dr)
        {
            ApplicationBookingStoreHistory Obj = m_Root.Factory.CreateApplicationBookingStoreHistory(m_Root, m_Parent);
			if (Obj != null)
			{				
				Obj.RefreshStamp(dr);
			}		
			return Obj;	
		} 	
		#endregion
	}
}
