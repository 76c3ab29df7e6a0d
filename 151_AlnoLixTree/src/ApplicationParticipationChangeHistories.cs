/*
 * Collects the history records of a single parent data object, keyed by StampVersion in the
 * Hashtable behind DictionaryBase. Init records the root and the parent. Then, only if nothing is
 * loaded yet, it fetches the parent's history rows from m_Root.Data.SelectHistoryIDs, using the
 * parent's object type and its identification upper-cased. Each row passes through CreateMember,
 * where the root's factory builds the history and RefreshStamp fills it, before
 * AddMemberToCollection stores it. Positional, timestamp and version lookups scan the entries in
 * Hashtable order through the nested typed enumerator.
 */
using System;

namespace AlnoLix.Tree{
	/// <summary>
	/// Collection, holds all the histories for a ApplicationParticipationChange object. 
	/// </summary> 

	public class ApplicationParticipationChangeHistories: System.Collections.DictionaryBase 
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		internal ApplicationParticipationChangeHistories( ) 
        {
            // Through this view, Add and Contains reach DictionaryBase's explicit IDictionary
            // members, which call its validation and insert hooks.
            m_diction = this;
        }
		/// <summary>
		/// Checks if a History object with the specified key is part of the collection. Please use ApplicationParticipationChange or Version to check instead.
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
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }
		protected virtual bool InitializeCollection() 
        {
            // Loads only into an empty collection, so repeated Init calls keep the first load; the
            // bool reports whether loading happened.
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
                // Guid.ToString yields the hyphenated hex form, which is upper-cased here before
                // it is passed to the query.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ApplicationParticipationChangeHistory obj;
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
		internal void AddMemberToCollection(ApplicationParticipationChangeHistory Obj) 
        {
            // A second history with an equal StampVersion makes the Hashtable throw
            // ArgumentException, which aborts the remaining rows of GetMembers.
            m_diction.Add(Obj.StampVersion, Obj);
		}
		#endregion AddToCollection

		#region Search and Index Methods

		public ApplicationParticipationChangeHistory this[int index]  
		{
			get 
			{
				// Returns the entry at that zero-based step of enumeration; index 2, for example,
				// is the third entry the Hashtable yields. Any index out of range, negative ones
				// included, gives null.
				int i = -1;			
				ApplicationParticipationChangeHistory tmpObj = null;
				ApplicationParticipationChangeHistoriesEnumerator enu = GetEnumerator();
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
		private ApplicationParticipationChangeHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationParticipationChangeHistoriesEnumerator(base.GetEnumerator());
		}
		public class ApplicationParticipationChangeHistoriesEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ApplicationParticipationChangeHistoriesEnumerator( System.Collections.IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();			
			}
			public ApplicationParticipationChangeHistory Current 
			{
				get 
				{
					object current = baseEnumerator.Current;
					// Each entry is a DictionaryEntry whose Value is the history. Reading Current
					// before MoveNext, or after MoveNext returned false, throws
					// InvalidOperationException from the Hashtable enumerator.
					return (ApplicationParticipationChangeHistory)((System.Collections.DictionaryEntry)current).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		/// <summary>
		///Retrieves the ApplicationParticipationChange member by Index.The Parameter Index Is Index for History collection.  
		/// </summary>
		public ApplicationParticipationChangeHistory this[System.DateTime Index]  
		{
			get 
			{
				return this.TimeStamp(Index);
			}
		}
		private ApplicationParticipationChangeHistory TimeStamp(System.DateTime TimeStamp) 
		{
			ApplicationParticipationChangeHistory tmpObj = null;
			ApplicationParticipationChangeHistoriesEnumerator enu = GetEnumerator();
			while (enu.MoveNext()) 
			{
				tmpObj = enu.Current;
				if (tmpObj != null) 
				{
					if (tmpObj.StampTime.Equals(TimeStamp))
						return tmpObj;	
				}
			}
			return null;		
		}
		/// <summary>
		///Retrieves the ApplicationParticipationChange member by Key.The Parameter Version Is the Key Of History collection.  
		/// </summary>
		public ApplicationParticipationChangeHistory GetHistoryByVersion(int Version) 
		{
			ApplicationParticipationChangeHistory tmpObj = null;
			ApplicationParticipationChangeHistoriesEnumerator enu = GetEnumerator();
			while (enu.MoveNext()) 
			{
				tmpObj = enu.Current;
				// Compares against the version stored on the object, the same value used as the
				// dictionary key, and returns null when no entry carries it.
				if (tmpObj.StampVersion == Version)
					return tmpObj;				
			}
			return null;		
		}				
		#endregion Search and Index Methods

		#region CreateMember
		protected internal ApplicationParticipationChangeHistory CreateMember(System.Data.DataRow dr)
        {
            ApplicationParticipationChangeHistory Obj = m_Root.Factory.CreateApplicationParticipationChangeHistory(m_Root, m_Parent);
			if (Obj != null)
			{				
				Obj.RefreshStamp(dr);
			}		
			return Obj;	
		} 	
		#endregion
	}
}
