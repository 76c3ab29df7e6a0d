namespace AlnoLix.Tree
{
    using System;

    using System.Data;

    using System.Collections;

    /// <summary>
    /// This is CustomReadOnlyCollection customized to 
    /// object type 'SsoManualUserRole'
    /// </summary>

    public class SsoCustomUserRoleHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Points back to this same instance, so adds and lookups go through the DictionaryBase
        /// store, keyed by version number.
        /// </summary>
        private System.Collections.IDictionary m_diction;

        #region Create...
        
        internal SsoCustomUserRoleHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// Keys are added as the value of StampVersion; a long passed here only matches if the
        /// boxed key has the same type, otherwise this returns false.
        /// </summary>
        public bool Contains(long key)
        {
            IDictionary d = this.m_diction;
            return d.Contains(key);
        }




        /// <summary>
        /// Hides DictionaryBase.Clear and does nothing, so calling it on this type leaves every
        /// loaded history in place.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Initialize collection with Root
        /// </summary>
        /// <remarks>
        /// Following example shows how to use Init function
        /// <example>
        /// <code>
        /// private  void Test( Root root, DataObjectBase parent)
        /// {
        ///    SsoCustomUserRoleHistories Objects = new SsoCustomUserRoleHistories();
        ///    Objects.Init( root, parent);
        /// }
        /// </code>
        /// </example>
        /// </remarks>
        /// <param name="root">User root to class</param>

        public void Init(Root root, DataObjectBase Parent)
        {
            // Objects reserved pointers to root object items
            m_Root = root;
            // A null Parent keeps whatever parent was set before; on the first Init that leaves
            // m_Parent null and GetMembers then fails.
            if (Parent!=null)
            {m_Parent = Parent;}
		
            //jäsenet tuli m_Parenttta
            InitializeCollection();

        }

        private Root m_Root;
        private DataObjectBase m_Parent ;

        /// <summary>
        /// Loads the history members if the collection is empty.
        /// </summary>
        /// <returns>true if initialization was succesfull</returns>
        protected virtual bool InitializeCollection()
        {
            // Returns true when a load was attempted, even if the query gave no rows; false means
            // items were already present.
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
                // Histories are selected by the parent's object type and its ID in upper case
                // text, so the parent must already have an identity.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    SsoCustomUserRoleHistory item = CreateMember(dr);
                    // A factory that returns null for a row simply skips that row.
                    if (item != null)
                    {
                        AddMemberToCollection(item);
                    }
                }
            }
            catch (System.Exception err)
            {
                // Rethrowing the caught variable resets the stack trace to this line.
                throw err;
            }
        }


        internal void AddMemberToCollection(SsoCustomUserRoleHistory Obj)
        {
            // Two rows with the same StampVersion make Add throw an ArgumentException, which stops
            // the load part way.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Use 'Indexer' item to retrieve object in collection
        /// </summary>
        /// <param name="index">This is item in collection running index. NOT a object name or key!</param>
        /// <value>Object from collection remaining Index. If there isn't item on current index
        /// property returns nothing.</value>
        /// <example>
        /// Following example shows how to set and use 'Indexer'
        /// <code>
        /// object aSsoCustomUserRoleHistory = collection[1];
        /// \<code>
        /// </example>
        public SsoCustomUserRoleHistory this[int index]
        {
            get
            {
                // Position counts in hashtable enumeration order, not version order; an index out
                // of range, including a negative one, returns null.
                int i = -1;

                SsoCustomUserRoleHistory SsoManualUserRoleHistoryObject = null;
                SsoCustomUserRoleHistoriesEnumerator e = GetEnumerator();
                while (e.MoveNext())
                {
                    i++;
                    SsoManualUserRoleHistoryObject = e.Current;
                    if (i == index)
                    {
                        return SsoManualUserRoleHistoryObject;
                    }
                }
                return null;
            }
        }

        private SsoCustomUserRoleHistoriesEnumerator GetEnumerator()
        {
            return new SsoCustomUserRoleHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Use 'Indexer' item to retrieve object in collection
        /// </summary>
        /// <param name="Index">This is Time stamp. NOT a object name or key!</param>
        /// <value>Object from collection remaining Index. If there isn't item on current index
        /// property returns nothing.</value>
        /// <example>
        /// Following example shows how to set and use 'Indexer'
        /// <code>
        /// object aSsoCustomUserRoleHistory = collection[new DateTime(2002,12,20,22,59,59)];
        /// \<code>
        /// </example>
        public SsoCustomUserRoleHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Linear scan that needs an exact DateTime match, ticks included, and returns the first
        /// hit or null.
        /// </summary>
        private SsoCustomUserRoleHistory TimeStamp(System.DateTime TimeStamp)
        {
            SsoCustomUserRoleHistory SsoManualUserRoleHistoryObject = null;
            SsoCustomUserRoleHistoriesEnumerator e = GetEnumerator();
            while (e.MoveNext())
            {
                SsoManualUserRoleHistoryObject = e.Current;
                // Jos löytyy vanha history täsmää
                if (SsoManualUserRoleHistoryObject != null)
                    {
                    if (SsoManualUserRoleHistoryObject.StampTime.Equals(TimeStamp))
                    {
                        return SsoManualUserRoleHistoryObject;
                    }
  
                    }

            }
            return null;
        }

        /// <summary>
        /// Use 'Indexer' item to retrieve object in collection
        /// </summary>
        /// <param name="Version">This is Version number. NOT a object name or key!</param>
        /// <value>Object from collection remaining Index. If there isn't item on current index
        /// property returns nothing.</value>
        /// <example>
        /// Following example shows how to set and use 'Indexer'
        /// <code>
        /// object aSsoCustomUserRoleHistory = collection[VersionNumber];
        /// \<code>
        /// </example>
        public SsoCustomUserRoleHistory GetHistoryByVersion(int Version)
        {
            SsoCustomUserRoleHistory SsoManualUserRoleHistoryObject = null;
            SsoCustomUserRoleHistoriesEnumerator e = GetEnumerator();
            while (e.MoveNext())
            {
                SsoManualUserRoleHistoryObject = e.Current;
                // No null check here, unlike the time search, so a null value in the store would
                // throw.
                if (SsoManualUserRoleHistoryObject.StampVersion == Version)
                {
                    return SsoManualUserRoleHistoryObject;
                }
            }
            return null;
        }


        #endregion



        /// <summary>
        ///  Set properties to Object
        /// </summary>
        /// 
        /// <param name="dr">current datarow</param>
        /// <returns>SsoCustomUserRoleHistory object</returns>
        protected internal SsoCustomUserRoleHistory CreateMember(DataRow dr)
        {
            // The factory gets the root and parent so the history knows its owner; RefreshStamp
            // fills the stamp fields such as StampVersion from the row.
            SsoCustomUserRoleHistory NewObj = m_Root.Factory.CreateSsoCustomUserRoleHistory(m_Root, m_Parent);
            if (NewObj != null)
            {
                NewObj.RefreshStamp(dr);
            }
            return NewObj;
        }


        /// <summary>
        /// Custom enumerator class
        /// </summary>
        public class SsoCustomUserRoleHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            /// <summary>
            /// Constructor for Enumerator class
            /// </summary>
            /// <remarks>
            /// This is created automatically to have enumerator to returned type
            /// </remarks>
            public SsoCustomUserRoleHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            /// <summary>
            /// Makes borrowed MoveNext
            /// </summary>
            /// <remarks>
            /// This is created automatically to have borrowed member functions.
            /// </remarks>
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Current property enhanced to return proper type
            /// </summary>
            public SsoCustomUserRoleHistory Current
            {
                get
                {
                    object tmpBaseobject = baseEnumerator.Current;
                    // Values are stored under DictionaryEntry by DictionaryBase, so the cast reads
                    // .Value; anything other than this type throws InvalidCastException.
                    return (SsoCustomUserRoleHistory)((System.Collections.DictionaryEntry)tmpBaseobject).Value;
                }
            }

            /// <summary>
            /// Makes borrowed Reset
            /// </summary>
            /// <remarks>
            /// This is created automatically to have borrowed member functions.
            /// </remarks>
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
