using System;
using System.Data;

// <summary>Generierte Klassen aus Entity-Relationship Modell</summary>
namespace AlnoLix.Tree 
{
	/// <summary>
	/// History Collection (for readonly) provides access to all versions of historicized entity
	/// </summary>
	public class SsoRoleHistories : System.Collections.DictionaryBase
    {
		/// <summary>
		/// Internal collection object (used for (rowdata)cache storage)
		/// </summary>
		private System.Collections.IDictionary	m_diction;

		/// <summary>
		/// Initialize a new instance of the collection
		/// </summary>
		internal SsoRoleHistories() 
		{
			// The dictionary refers to itself through IDictionary, so entries added here go
			// straight into the DictionaryBase storage.
			m_diction = this;
		}
       

		/// <summary>
		/// checks whether a history version with the given key exists
		/// </summary>
		/// <param name="key">unique identifier</param>
		/// <returns>true if exists, otherwise false</returns>
		public bool Contains(long key)
		{
			 // Keys are the StampVersion values, so this lookup finds a match only if the key's
			 // boxed type equals the type of StampVersion.
			 return m_diction.Contains(key);
		}

		/// <summary>
		/// Clear is not supported; the collection stays unchanged
		/// </summary>
		public void Clear()
		{
			
		}

		#region init
		private Root	m_Root;
        private DataObjectBase m_Parent;
		/// <summary>
		/// Initialize collection implementation
		/// </summary>
        /// <param name="root">Root object</param> 
        /// <param name="Parent">parent of history</param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
            // A null Parent keeps any earlier parent; with none set, GetMembers fails when it
            // dereferences m_Parent.
            if (Parent != null)
                m_Parent = Parent;
		    InitializeCollection();
		}
		#endregion init

		/// <summary>
		/// (callback function) can be derived in sub class to 
		/// provide/initialize collection
		/// </summary>
		protected virtual bool InitializeCollection () 
		{
			// call only once
			if (this.Count != 0)
				return false;

			GetMembers();
			return true;
			
		}

		private void GetMembers()
		{
			try 
			{
                // History IDs are selected by object type plus the upper-case parent ID.
                DataTable dt = this.m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in dt.Rows) 
				{
					SsoRoleHistory Obj;
					Obj = CreateMember (dr);
					if (Obj != null) 
						this.AddMemberToCollection (Obj);
				}
			}
			catch (Exception e) 
			{
				// Rethrowing with throw e resets the stack trace to this method.
				throw e;
			}
		}

		/// <summary>
		/// Add a new member to the collection
		/// </summary>
		internal void AddMemberToCollection (SsoRoleHistory Obj) 
		{
            // Keyed by StampVersion, so two rows with the same version make Add throw
            // ArgumentException.
            m_diction.Add(Obj.StampVersion, Obj);
		}


        /// <summary>
        /// Walks the collection in dictionary order, which is hash order, not version order.
        /// Returns null when the index is negative or past the end.
        /// </summary>
        public SsoRoleHistory this[int index]
        {
            get
            {
                int i = -1;
                SsoRoleHistory objRet = null;
                SsoRoleHistories.SsoRoleHistoriesEnumerator e2 = GetEnumerator();
                while (e2.MoveNext())
                {
                    i++;
                    objRet = e2.Current;
                    if (i == index)
                        return objRet;
                }
                return null;
            }
        }

        private SsoRoleHistories.SsoRoleHistoriesEnumerator GetEnumerator()
        {
            return new SsoRoleHistories.SsoRoleHistoriesEnumerator(base.GetEnumerator());
        }

		/// <summary>
		/// Get reference of instance of object by TimeStamp
		/// </summary>
		public SsoRoleHistory this[System.DateTime Index]
		{
			get 
			{
				return this.TimeStamp(Index);
			}
		}

		private SsoRoleHistory TimeStamp (System.DateTime TimeStamp)
		{
			SsoRoleHistory Obj = null;
            SsoRoleHistories.SsoRoleHistoriesEnumerator e2 = GetEnumerator();
            while (e2.MoveNext())
			{
                Obj = e2.Current;
				if (Obj != null)
				{
					// Uses an exact DateTime match on StampTime, so a time that differs by even
					// one tick finds nothing and returns null.
					if (Obj.StampTime.Equals(TimeStamp))
						return Obj;
				}
			}
			return null;
		}

        /// <summary>
        /// Get reference of instance of object by version
        /// </summary>
        public SsoRoleHistory GetHistoryByVersion(int Version)
        {
            SsoRoleHistory Obj = null;
            SsoRoleHistories.SsoRoleHistoriesEnumerator e2 = GetEnumerator();
            while (e2.MoveNext())
            {
                Obj = e2.Current;
                if (Obj != null)
                {
                    if (Obj.StampVersion == Version)
                        return Obj;
                }
            }
            return null;
        }
		#region CreateMember
		/// <summary>
		/// Create a new member from a DataRow
		/// </summary>
		protected internal SsoRoleHistory CreateMember (System.Data.DataRow dr) 
		{
		    // The factory may return null; the caller then skips the row.
		    SsoRoleHistory Obj = this.m_Root.Factory.CreateSsoRoleHistory(m_Root, m_Parent);
			if (Obj != null)
				Obj.RefreshStamp(dr);
			return Obj;
		}
		#endregion CreateMember



		/// <summary>
		/// Enumerator over the history entries of the collection
		/// </summary>
		public class SsoRoleHistoriesEnumerator 
		{
			System.Collections.IEnumerator	baseEnumerator;

			public SsoRoleHistoriesEnumerator (System.Collections.IEnumerator baseEnum) 
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

		    public SsoRoleHistory Current 
			{
                
				get 
				{
                    
                    object curr = baseEnumerator.Current;
                    // The base enumerator yields DictionaryEntry values, so the entry's Value is
                    // unwrapped and cast.
                    return (SsoRoleHistory)((System.Collections.DictionaryEntry)curr).Value;
                    
				}
			}

			public void Reset() 
			{
				baseEnumerator.Reset ();
			}
		}

    }


}
