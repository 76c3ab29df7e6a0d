/*
 * Two types work together here. SsoManualUserHistory holds one history record of a user account,
 * with name, password data, login flags and counters, culture, security and validity text, filled
 * from a DataRow. SsoManualUserHistories collects such records keyed by StampVersion. Init stores
 * the root and parent, then loads only if the collection is empty: the data layer's
 * SelectHistoryIDs returns rows, CreateMember builds each record through the root's factory and
 * fills only its stamp, and AddMemberToCollection stores it. Records are then found by position,
 * by StampTime or by StampVersion, each through a linear walk of a typed enumerator.
 */
using System;
using System.Data; 
using System.Collections.Generic;
using System.Collections;
using AlnoLix.Tools;
using QuateTo.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Each getter checks Loaded and calls GetMembers first, so the fields below are filled lazily
	/// rather than when the record is created.
	/// </summary>
	public class SsoManualUserHistory : HistoryBase
    {
        #region private fields

        private Guid m_ID;
        private string m_Name;
        private string m_Description;
        private string m_Password;
        private DateTime m_PasswordDate;
        private bool m_ForcePasswordChange;
        private bool m_PasswordLifetimeCheckDisabled;
        private bool m_AccountDisabled;
        private int m_BadLoginCount;
        private string m_PasswordHistory;
        private string m_Culture;
        private string m_UserSecurity;
        private string m_Validity;

        #endregion private fields

        internal SsoManualUserHistory ( DataObjectBase Parent ) : base( Parent ){ }
        

	    /// <summary>
	    /// Name and PasswordDate are cast directly, so those columns must not be DBNull or the cast
	    /// throws InvalidCastException; the other string columns map DBNull to null.
	    /// </summary>
	    internal override void RefreshMember(DataRow dr)
	    {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_Name = (string)dr["Name"];
            if(!(dr["Description"] is DBNull))
                m_Description = (string)dr["Description"];
            else
                m_Description = null;
            if(!(dr["Password"] is DBNull))
                m_Password = (string)dr["Password"];
            else
                m_Password = null;

            m_PasswordDate = (DateTime)dr["PasswordDate"];
            // The three flags go through DWConvertion.ToBoolean, and BadLoginCount goes through
            // Convert.ToInt32, which throws OverflowException for a value outside the int range.
            m_ForcePasswordChange = DWConvertion.ToBoolean(dr["ForcePasswordChange"]);
            m_PasswordLifetimeCheckDisabled = DWConvertion.ToBoolean(dr["PasswordLifetimeCheckDisabled"]);
            m_AccountDisabled = DWConvertion.ToBoolean(dr["AccountDisabled"]);
            m_BadLoginCount = Convert.ToInt32(dr["BadLoginCount"]);
            if(!(dr["PasswordHistory"] is DBNull))
                m_PasswordHistory = (string)dr["PasswordHistory"];
            else
                m_PasswordHistory = null;
            if(!(dr["Culture"] is DBNull))
                m_Culture = (string)dr["Culture"];
            else
                m_Culture = null;
            if(!(dr["UserSecurity"] is DBNull))
                m_UserSecurity = (string)dr["UserSecurity"];
            else
                m_UserSecurity = null;
            if(!(dr["Validity"] is DBNull))
                m_Validity = (string)dr["Validity"];
            else
                m_Validity = null;
	    }
		#region properties
		
		        public Guid ID { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_ID; 
            } 
        }
        public string Name { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_Name; 
            } 
        }
        public string Description { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_Description; 
            } 
        }
        public string Password { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_Password; 
            } 
        }
        public DateTime PasswordDate { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_PasswordDate; 
            } 
        }
        public bool ForcePasswordChange { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_ForcePasswordChange; 
            } 
        }
        public bool PasswordLifetimeCheckDisabled { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_PasswordLifetimeCheckDisabled; 
            } 
        }
        public bool AccountDisabled { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_AccountDisabled; 
            } 
        }
        public int BadLoginCount { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_BadLoginCount; 
            } 
        }
        public string PasswordHistory { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_PasswordHistory; 
            } 
        }
        public string Culture { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_Culture; 
            } 
        }
        public string UserSecurity { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_UserSecurity; 
            } 
        }
        public string Validity { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_Validity; 
            } 
        }
        #endregion
    }
    /// <summary>
    /// Derives from DictionaryBase; keys are the records' StampVersion values and values are the
    /// records themselves.
    /// </summary>
    public class SsoManualUserHistories : DictionaryBase
	{
		#region class members (not recorded in historical data)

		// get access to IDictionary is relatively expensive operation, and give a boost in
		// performance.
		private IDictionary m_diction;

		private Root m_Root;
		private DataObjectBase m_Parent;

		#endregion


	    #region constructor
			
		internal SsoManualUserHistories()
		{
			// DictionaryBase implements IDictionary.Add and Contains explicitly, so the collection
			// keeps a reference to itself typed as IDictionary to call them.
			m_diction = this;
		}

		#endregion


		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		#region initialization
		public void Clear()
		{
			
		}
		/// <summary>
		/// Initialization of the collection.
		/// </summary>
		/// <param name="root">Root object for this particular object's space of global unique identifiers</param>
		/// <param name="Parent">Object whose history is loaded into the collection.</param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;

            // A null Parent leaves any earlier m_Parent in place instead of clearing it.
            if (Parent != null )
                m_Parent = Parent;

            InitializeCollection();
		}

		/// <summary>
		/// To load collection from database, by generated sql string.
		/// </summary>
		/// <returns></returns>
		protected virtual bool InitializeCollection()
		{
			// Loading happens only while the collection is empty. A second Init on a filled
			// collection returns false and keeps the current members.
			if(Count == 0)
			{	
				GetMembers();
				return true;
			}
			return false;
		}
		#endregion
		
		/// <summary>
		/// delegates loading of the collection to the data layer, and than fills the collection 
		/// </summary>
		private void GetMembers()
		{
			try
			{
				// The parent's Identification GUID is passed as an upper-case string together with
				// its ObjectType, and each returned row becomes one member.
				DataTable dt = m_Root.Data.SelectHistoryIDs( m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper() );
			
				SsoManualUserHistory hist;
				foreach (DataRow dr in dt.Rows)
				{
					hist = CreateMember(dr);
					// A null result from the factory is skipped rather than added.
					if(hist != null)
						AddMemberToCollection(hist);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			} 
		}

		internal void AddMemberToCollection(SsoManualUserHistory Obj)
		{
		    // The Hashtable behind DictionaryBase throws ArgumentException for a key already
		    // present, so two rows with the same StampVersion make the load fail.
		    m_diction.Add(Obj.StampVersion, Obj);
		}
		
	    /// <summary>
	    /// Gets a SsoManualUserHistory instance by position
	    /// </summary>
	    public SsoManualUserHistory this[int index]
	    {
		    get
		    {
				// Walks the enumeration counting from 0, so index 2 returns the third entry
				// visited. Order is the underlying hashtable's enumeration order, not load order,
				// and a negative or too-large index yields null.
				int i = -1;
			    SsoManualUserHistory obj = null;
			    SsoManualUserHistoriesEnumerator en = GetEnumerator();
			    while(en.MoveNext())
			    {
				    i++;
				    obj = en.Current;
				    if (i == index) return obj;
			    }
			    // trying to get a member that does not exist
			    return null;
		    }
	    }

        private SsoManualUserHistoriesEnumerator GetEnumerator()
        {
            // Wraps DictionaryBase's enumerator, whose items are DictionaryEntry pairs, so callers
            // get SsoManualUserHistory objects directly.
            return new SsoManualUserHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Gets a SsoManualUserHistory instance by time stamp
        /// </summary>
        public SsoManualUserHistory this[DateTime Index]
        {
            get { return TimeStamp(Index); }
        }

        private SsoManualUserHistory TimeStamp(DateTime TimeStamp)
        {
            SsoManualUserHistory objHist = null;
            SsoManualUserHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                objHist = enumerator.Current;
                if (objHist != null)
                {
                    // StampTime must equal the requested DateTime exactly, down to the tick. The
                    // first match is returned, and null is returned when none matches.
                    if (objHist.StampTime.Equals(TimeStamp))
                        return objHist;
                }
            }
            return null;
        }
		
		
	    
		/// <summary>
		/// Returns SsoManualUserHistory object from Collection representing specific version of the object data 
		/// </summary>
		/// <param name="Version">History version</param>
		public SsoManualUserHistory GetHistoryByVersion(int Version)
		{
            SsoManualUserHistory objHist = null;
			SsoManualUserHistoriesEnumerator Enumerator = GetEnumerator();
			while(Enumerator.MoveNext())
			{
		        objHist = Enumerator.Current;
					
				// Compares the requested version with each record's StampVersion, which is also
				// its dictionary key; the first match is returned.
				if(objHist.StampVersion == Version)
					return objHist;

			}
			return null;
		}

		/// <summary>
		/// Creates a SsoManualUserHistory instance and fills its stamp from the data row.
		/// </summary>
		protected internal SsoManualUserHistory CreateMember(DataRow dr)
		{
			// The factory receives the root and the owning parent. RefreshStamp fills only the
			// stamp from the row, and the record's getters call GetMembers later while Loaded is
			// false.
			SsoManualUserHistory hist = m_Root.Factory.CreateSsoManualUserHistory(m_Root, m_Parent);
			if(hist != null)
				hist.RefreshStamp(dr);
			return hist;
		}

        #region Nested type: SsoManualUserHistoriesEnumerator

        /// <summary>
        /// strongly typed Enumerator for SsoManualUserHistoryCollection.
        /// </summary>
        /// <remarks>
        /// The reason for creation of this class is that we want access by 
        /// stronly typed object for SsoManualUserHistory, not as a general purpose DictionaryEntry Object.
        /// </remarks>
        public class SsoManualUserHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            /// <summary>
            /// Constructor. Creates strongly typed wraper for SsoManualUserHistoryCollection
            /// </summary>
            public SsoManualUserHistoriesEnumerator ( IEnumerator baseEnum ) { baseEnumerator = baseEnum; }
            /// <summary>
            /// Method to check if there ary mor mambers to return
            /// </summary>
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Gets a current item.
            /// </summary>
            public SsoManualUserHistory Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // Each underlying item is a DictionaryEntry whose Value is the stored record;
                    // the cast throws if the dictionary holds anything else.
                    return (SsoManualUserHistory)((DictionaryEntry)o).Value;
                }
            }			
            
			/// <summary>
			/// Resets enumerator.
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
			        }
        #endregion
        
    }
}
