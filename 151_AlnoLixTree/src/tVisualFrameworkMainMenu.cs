/*
 * Loads and indexes the saved history versions of one visual-framework main-menu object. Init
 * stores the root and parent. If the dictionary is empty, it fetches rows from
 * m_Root.Data.SelectHistoryIDs, builds each entry through m_Root.Factory and stores it keyed by
 * StampVersion. Lookups by position, timestamp or version each walk the typed enumerator linearly.
 * VisualFrameworkActionHistory lazily exposes one action history row.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlTypes;
    using AlnoLix.ServerAPI;
    using AlnoLix.Tools;
    using AlnoLix.LogAPI;
    
    public class VisualFrameworkMainMenuHistories : DictionaryBase
    {
        #region Constructors

        /// <summary>
        /// Set to the inherited Dictionary view, so adds through it land in the base hashtable and
        /// change Count.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal VisualFrameworkMainMenuHistories()
        {
            m_diction = Dictionary;
        } 

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        /// <summary>
        /// A null Parent keeps the parent from an earlier call. On a first call with null, m_Parent
        /// stays null and the query in GetMembers throws NullReferenceException.
        /// </summary>
        public void Init(Root root,DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
                m_Parent = Parent;
            InitializeCollection();
        }
        
        /// <summary>
        /// Loads only into an empty collection, so a repeat Init after a load returns false. An
        /// empty result leaves Count at 0, and the next call queries again.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            if (Count == 0) // Seems more relyable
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
                // The identification is passed as upper-case text; for example, a Guid's default
                // lower-case hex becomes upper-case.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                VisualFrameworkMainMenuHistory Obj;

                foreach (DataRow dr in dt.Rows)
                {
                    Obj = CreateMember(dr);
                    // Rows for which the factory produced nothing are skipped.
                    if (Obj != null)
                    {
                        AddMemberToCollection(Obj);
                    }
                }
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException on an existing key, so two rows with the same
        /// StampVersion stop the load and keep the entries already added. Entries are never null,
        /// because StampVersion is read from each one first.
        /// </summary>
        internal void AddMemberToCollection(VisualFrameworkMainMenuHistory Obj)
        {
            // append into internal collection
                m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Positions follow hashtable enumeration order, not load order. Index 0 returns the first
        /// entry met, and a negative index or one at or beyond Count returns null. Each call walks
        /// up to index+1 entries.
        /// </summary>
        public VisualFrameworkMainMenuHistory this[int index]
        {
            get
            {
                int i = -1;
                VisualFrameworkMainMenuHistory returnValue = null;
                VisualFrameworkMainMenuHistories.VisualFrameworkMainMenuHistoriesEnumerator tEnum = GetEnumerator();
                while (tEnum.MoveNext())
                {
                    i++;
                    returnValue = tEnum.Current;
                    if (i == index)
                    {
                        return returnValue;
                    }
                    
                }
                return null;
            }
        }

        private VisualFrameworkMainMenuHistories.VisualFrameworkMainMenuHistoriesEnumerator GetEnumerator()
        {
            return new VisualFrameworkMainMenuHistories.VisualFrameworkMainMenuHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// DateTime.Equals is exact, so a stamp that differs by one tick finds nothing and returns
        /// null.
        /// </summary>
        public VisualFrameworkMainMenuHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        private VisualFrameworkMainMenuHistory TimeStamp(DateTime TimeStamp)
        {
            VisualFrameworkMainMenuHistory returnValue = null;
            VisualFrameworkMainMenuHistories.VisualFrameworkMainMenuHistoriesEnumerator tEnum = GetEnumerator();
            while (tEnum.MoveNext())
            {
                returnValue = tEnum.Current;
                if (returnValue != null)
                {
                    if (returnValue.StampTime.Equals(TimeStamp))
                    {
                        return returnValue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first entry whose StampVersion equals Version, or null when none does.
        /// </summary>
        public VisualFrameworkMainMenuHistory GetHistoryByVersion(int Version)
        {
            VisualFrameworkMainMenuHistory returnValue = null;
            VisualFrameworkMainMenuHistories.VisualFrameworkMainMenuHistoriesEnumerator tEnum = GetEnumerator();
            while (tEnum.MoveNext())
            {
                returnValue = tEnum.Current;
                if (returnValue.StampVersion == Version)
                {
                    return returnValue;
                }
            }
            return null;
        }

        protected internal VisualFrameworkMainMenuHistory CreateMember(DataRow dr)
        {
            VisualFrameworkMainMenuHistory Obj = m_Root.Factory.CreateVisualFrameworkMainMenuHistory(m_Root, m_Parent);
            if (Obj != null)
            {
                Obj.RefreshStamp(dr);    
            }
            return Obj;
        }



        #endregion


        #region Inner Class Collection

        /// <summary>
        /// Unwraps each DictionaryEntry, so Current yields the stored history object instead of a
        /// key/value pair.
        /// </summary>
        public class VisualFrameworkMainMenuHistoriesEnumerator
        {
            #region Constructors

            IEnumerator baseEnumerator; 

            public VisualFrameworkMainMenuHistoriesEnumerator(IEnumerator baseEnum) 
            {
                this.baseEnumerator = baseEnum;
            }

            #endregion


            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public VisualFrameworkMainMenuHistory Current
            {
                get
                {
                    object tmp = baseEnumerator.Current; // get current object
                    return (VisualFrameworkMainMenuHistory)((DictionaryEntry)tmp).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

            
        }
        #endregion
    }

	public class VisualFrameworkActionHistory : HistoryBase
	{
		#region Private

		private Guid m_ID;
		private Guid m_IDVisualFrameworkSubSystem;
		private Int32 m_Action;
		private String m_Description;
		private String m_Name;

		#endregion


		#region Protected Methods

		internal VisualFrameworkActionHistory(DataObjectBase Parent) : base(Parent)
		{
		}
		
		/// <summary>
		/// Name needs a non-null value for its cast, and Action needs one for Convert.ToInt32. Only
		/// Description has a DBNull branch.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
		m_ID = DWConvertion.ToGuid(dr["ID"]);
		m_IDVisualFrameworkSubSystem = DWConvertion.ToGuid(dr["IDVisualFrameworkSubSystem"]);
		m_Action = Convert.ToInt32(dr["Action"]);
		if (!(dr["Description"] is DBNull))
		{
		m_Description = (String)dr["Description"];
		}
		else 
		{
		m_Description = null;
		}
		m_Name = (String)dr["Name"];

		}

		#endregion


		#region Public Properties

		public Guid ID
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}

		public Guid IDVisualFrameworkSubSystem
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDVisualFrameworkSubSystem;
			}
		}

		public Int32 Action
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Action;
			}
		}

		public String Description
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Description;
			}
		}

		public String Name
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Name;
			}
		}
		#endregion

	}
}
