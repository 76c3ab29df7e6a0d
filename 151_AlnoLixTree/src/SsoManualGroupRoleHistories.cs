//
// This is a generated class, please do not change it manualy
//
//
using System;
using System.Collections;
using System.Data;
namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of history objects.<p />
    /// This is a generated class, please do not change it manualy
    /// </summary>
	public class SsoManualGroupRoleHistories : System.Collections.DictionaryBase
	{
		/// <summary>
		/// m_diction is this dictionary seen through IDictionary, which lets Contains and
		/// AddMemberToCollection use the untyped dictionary methods.
		/// </summary>
		private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
		
		internal SsoManualGroupRoleHistories()
		{
			m_diction = this;
		}

		/// <summary>
		/// Keys are int StampVersion values, so the long key is narrowed to int before the lookup.
		/// </summary>
		public bool Contains(long key)
		{
			return key >= int.MinValue && key <= int.MaxValue && m_diction.Contains((int)key);
		}

        /// <summary>
        /// Hides DictionaryBase.Clear and does nothing, so once loaded the collection is never
        /// emptied through this method.
        /// </summary>
        public void Clear() {}

        /// <summary>
        /// Initializes the collection.<p />
        /// </summary>
        /// <param name="root">Application root element</param>
        /// <param name="Parent">Parent object</param>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent keeps the earlier parent; with none set before, GetMembers fails on
            // m_Parent.
            if (Parent != null) m_Parent = Parent;
            this.InitializeCollection();
        }

        /// <summary>
        /// Initialize the collection (calls DataLayer to fill collection).<p />
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // The store is queried only while the collection is empty, so a second Init does not
            // reload it.
            if (Count == 0)
            {
                this.GetMembers();
                return true;
            }
            return false;
        }
		
		/// <summary>
        /// Retrieves the object(s) from the database and updates the collections members.
        /// </summary>
        private void GetMembers()
        {
            try
            {
                // The parent's identification is passed as upper-case text, so the query matches
                // on that text form.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                SsoManualGroupRoleHistory historyObj;
                foreach (DataRow dr in dt.Rows)
                {
                    historyObj = this.CreateMember(dr);
                    if (historyObj != null)
                    {
                        AddMemberToCollection(historyObj);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }
		
        internal void AddMemberToCollection(SsoManualGroupRoleHistory Obj)
        {
            // Entries are keyed by version, so two rows with the same StampVersion make Add throw
            // ArgumentException.
            m_diction.Add(Obj.StampVersion, Obj);
        }

		/// <summary>
        /// Historic record for class SsoManualGroupRoleHistory, by position in the collection.<p />
        /// </summary>
        public SsoManualGroupRoleHistory this[int index]
		{
			// A linear walk in the dictionary's enumeration order, which is not guaranteed to
			// follow version or time. An out-of-range index returns null instead of throwing.
			get
			{
                int i=-1;
                SsoManualGroupRoleHistory so=null;
                SsoManualGroupRoleHistoriesEnumerator e = this.GetEnumerator();
				while(e.MoveNext())
				{
                    i++;
                    so = e.Current;
					if (i == index)
						return so;
				}
				return null;
			}
		}
		
        private SsoManualGroupRoleHistoriesEnumerator GetEnumerator()  
        {  
            return new SsoManualGroupRoleHistoriesEnumerator(base.GetEnumerator());  
        } 
		
		/// <summary>
        /// Historic record for class SsoManualGroupRoleHistory, by given timestamp<p />
        /// </summary>
		public SsoManualGroupRoleHistory this[System.DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}
		
		private SsoManualGroupRoleHistory TimeStamp(System.DateTime TimeStamp)
		{
            SsoManualGroupRoleHistory rt = null;
			SsoManualGroupRoleHistoriesEnumerator e =	this.GetEnumerator();
			while(e.MoveNext())
			{
                rt = e.Current;
                if (rt != null)
                {
                    // Needs an exact DateTime match, ticks included; the nearest earlier stamp is
                    // not returned. Returns null when nothing matches.
                    if (rt.StampTime.Equals(TimeStamp))
                        return rt;
                }
			}
			return null;
		}
		
		/// <summary>
        /// Historic record for class SsoManualGroupRoleHistory, by given version number<p />
        /// </summary>
		public SsoManualGroupRoleHistory GetHistoryByVersion(int Version)
		{
            SsoManualGroupRoleHistory rt = null;
			SsoManualGroupRoleHistoriesEnumerator e =	this.GetEnumerator();
			while(e.MoveNext())
			{
                rt = e.Current;
				// A linear scan, even though versions are the dictionary keys.
				if (rt.StampVersion == Version)
					return rt;
			}
			return null;
		}

        protected internal SsoManualGroupRoleHistory CreateMember(DataRow dr)
        {
            // The factory may return null; such rows are skipped by GetMembers.
            SsoManualGroupRoleHistory historyObj = m_Root.Factory.CreateSsoManualGroupRoleHistory(m_Root, m_Parent);
            if (historyObj != null)
            {
                historyObj.RefreshStamp(dr);
            }  
            return historyObj;
        }

        /// <summary>
        /// SsoManualGroupRoleHistoriesEnumerator.<p />
        /// This is a generated class, please do not change it manualy
        /// </summary>
        public class SsoManualGroupRoleHistoriesEnumerator  
        {  
          private IEnumerator baseEnumerator;  
          public SsoManualGroupRoleHistoriesEnumerator(IEnumerator baseEnum)  
          {  
            baseEnumerator = baseEnum;  
          }  
            
          public bool MoveNext()  
          {  
            return baseEnumerator.MoveNext();  
          }  
            
          public SsoManualGroupRoleHistory Current  
          {  
            get  
            {  
              Object o = baseEnumerator.Current;
              // Each entry comes out as a DictionaryEntry, and only its Value (the history object)
              // is exposed.
              return (SsoManualGroupRoleHistory)((DictionaryEntry)o).Value; 
            }  
          }  
            
          public void Reset()  
          {  
            baseEnumerator.Reset();  
          }  
        }  
	}
}
