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
	public class SsoCustomGroupRoleHistories : System.Collections.DictionaryBase
	{
		/// <summary>
		/// m_diction is this dictionary seen through IDictionary, which lets Contains and
		/// AddMemberToCollection use the untyped dictionary methods.
		/// </summary>
		private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
		
		internal SsoCustomGroupRoleHistories()
		{
			m_diction = this;
		}

		/// <summary>
		/// Keys are StampVersion values, so Contains matches only a key of the same boxed type. A
		/// long argument does not match an int key.
		/// </summary>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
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
                SsoCustomGroupRoleHistory historyObj;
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
		
        internal void AddMemberToCollection(SsoCustomGroupRoleHistory Obj)
        {
            // Entries are keyed by version, so two rows with the same StampVersion make Add throw
            // ArgumentException.
            m_diction.Add(Obj.StampVersion, Obj);
        }

		/// <summary>
        /// Historic record for class SsoCustomGroupRoleHistory, by position in the collection.<p />
        /// </summary>
        public SsoCustomGroupRoleHistory this[int index]
		{
			// A linear walk in the dictionary's enumeration order, which is not guaranteed to
			// follow version or time. An out-of-range index returns null instead of throwing.
			get
			{
                int i=-1;
                SsoCustomGroupRoleHistory so=null;
                SsoCustomGroupRoleHistoriesEnumerator e = this.GetEnumerator();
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
		
        private SsoCustomGroupRoleHistoriesEnumerator GetEnumerator()  
        {  
            return new SsoCustomGroupRoleHistoriesEnumerator(base.GetEnumerator());  
        } 
		
		/// <summary>
        /// Historic record for class SsoCustomGroupRoleHistory, by given timestamp<p />
        /// </summary>
		public SsoCustomGroupRoleHistory this[System.DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}
		
		private SsoCustomGroupRoleHistory TimeStamp(System.DateTime TimeStamp)
		{
            SsoCustomGroupRoleHistory rt = null;
			SsoCustomGroupRoleHistoriesEnumerator e =	this.GetEnumerator();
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
        /// Historic record for class SsoCustomGroupRoleHistory, by given version number<p />
        /// </summary>
		public SsoCustomGroupRoleHistory GetHistoryByVersion(int Version)
		{
            SsoCustomGroupRoleHistory rt = null;
			SsoCustomGroupRoleHistoriesEnumerator e =	this.GetEnumerator();
			while(e.MoveNext())
			{
                rt = e.Current;
				// A linear scan, even though versions are the dictionary keys.
				if (rt.StampVersion == Version)
					return rt;
			}
			return null;
		}

        protected internal SsoCustomGroupRoleHistory CreateMember(DataRow dr)
        {
            // The factory may return null; such rows are skipped by GetMembers.
            SsoCustomGroupRoleHistory historyObj = m_Root.Factory.CreateSsoCustomGroupRoleHistory(m_Root, m_Parent);
            if (historyObj != null)
            {
                historyObj.RefreshStamp(dr);
            }  
            return historyObj;
        }

        /// <summary>
        /// SsoCustomGroupRoleHistoriesEnumerator.<p />
        /// This is a generated class, please do not change it manualy
        /// </summary>
        public class SsoCustomGroupRoleHistoriesEnumerator  
        {  
          private IEnumerator baseEnumerator;  
          public SsoCustomGroupRoleHistoriesEnumerator(IEnumerator baseEnum)  
          {  
            baseEnumerator = baseEnum;  
          }  
            
          public bool MoveNext()  
          {  
            return baseEnumerator.MoveNext();  
          }  
            
          public SsoCustomGroupRoleHistory Current  
          {  
            get  
            {  
              Object o = baseEnumerator.Current;
              // Each entry comes out as a DictionaryEntry, and only its Value (the history object)
              // is exposed.
              return (SsoCustomGroupRoleHistory)((DictionaryEntry)o).Value; 
            }  
          }  
            
          public void Reset()  
          {  
            baseEnumerator.Reset();  
          }  
        }  
	}
}
