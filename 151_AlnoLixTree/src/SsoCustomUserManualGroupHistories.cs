namespace AlnoLix.Tree
{
    using System;

    using System.Data;

    using System.Collections;

    /// <summary>
    /// This is CustomReadOnlyCollection customized to 
    /// object type 'SsoManualUserGroup'
    /// </summary>

    public class SsoCustomUserManualGroupHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Refers to this instance, so the dictionary operations below act on the inherited store
        /// keyed by StampVersion.
        /// </summary>
        private System.Collections.IDictionary m_diction;

        #region Create...
        
        internal SsoCustomUserManualGroupHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// The stored key is the StampVersion value as boxed at Add; a long only matches a key
        /// boxed as long.
        /// </summary>
        public bool Contains(long key)
        {
            IDictionary d = this.m_diction;
            return d.Contains(key);
        }




        /// <summary>
        /// Replaces the inherited Clear with an empty body, so loaded histories are never removed
        /// by this call.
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
        ///    SsoCustomUserManualGroupHistories Objects = new SsoCustomUserManualGroupHistories();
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
            // With a null Parent the previous m_Parent stays; if none was set, GetMembers will
            // fail on the null parent.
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
            // True means a load was run, even one that found no rows.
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
                // Query key is the parent's type name plus its ID text in upper case, for example
                // "ABC..." rather than "abc...".
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    SsoCustomUserManualGroupHistory item = CreateMember(dr);
                    // Rows for which the factory returns null are left out without error.
                    if (item != null)
                    {
                        AddMemberToCollection(item);
                    }
                }
            }
            catch (System.Exception err)
            {
                // Throwing the caught variable again loses the original stack trace.
                throw err;
            }
        }


        internal void AddMemberToCollection(SsoCustomUserManualGroupHistory Obj)
        {
            // A duplicate StampVersion throws from Add and leaves the collection holding only the
            // rows read before it.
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
        /// object aSsoCustomUserManualGroupHistory = collection[1];
        /// \<code>
        /// </example>
        public SsoCustomUserManualGroupHistory this[int index]
        {
            get
            {
                // Starts at -1 so the first item has index 0; order follows the hashtable, which
                // need not match version order.
                int i = -1;

                SsoCustomUserManualGroupHistory SsoManualUserManualGroupHistoryObject = null;
                SsoCustomUserManualGroupHistoriesEnumerator e = GetEnumerator();
                while (e.MoveNext())
                {
                    i++;
                    SsoManualUserManualGroupHistoryObject = e.Current;
                    if (i == index)
                    {
                        return SsoManualUserManualGroupHistoryObject;
                    }
                }
                return null;
            }
        }

        private SsoCustomUserManualGroupHistoriesEnumerator GetEnumerator()
        {
            return new SsoCustomUserManualGroupHistoriesEnumerator(base.GetEnumerator());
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
        /// object aSsoCustomUserManualGroupHistory = collection[new DateTime(2002,12,20,22,59,59)];
        /// \<code>
        /// </example>
        public SsoCustomUserManualGroupHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Compares StampTime for exact equality; a value differing by one tick is not found and
        /// null is returned.
        /// </summary>
        private SsoCustomUserManualGroupHistory TimeStamp(System.DateTime TimeStamp)
        {
            SsoCustomUserManualGroupHistory SsoManualUserManualGroupHistoryObject = null;
            SsoCustomUserManualGroupHistoriesEnumerator e = GetEnumerator();
            while (e.MoveNext())
            {
                SsoManualUserManualGroupHistoryObject = e.Current;
                // Jos löytyy vanha history täsmää
                if (SsoManualUserManualGroupHistoryObject != null)
                    {
                    if (SsoManualUserManualGroupHistoryObject.StampTime.Equals(TimeStamp))
                    {
                        return SsoManualUserManualGroupHistoryObject;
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
        /// object aSsoCustomUserManualGroupHistory = collection[VersionNumber];
        /// \<code>
        /// </example>
        public SsoCustomUserManualGroupHistory GetHistoryByVersion(int Version)
        {
            SsoCustomUserManualGroupHistory SsoManualUserManualGroupHistoryObject = null;
            SsoCustomUserManualGroupHistoriesEnumerator e = GetEnumerator();
            while (e.MoveNext())
            {
                SsoManualUserManualGroupHistoryObject = e.Current;
                // Assumes every stored value is non-null, since it reads StampVersion directly.
                if (SsoManualUserManualGroupHistoryObject.StampVersion == Version)
                {
                    return SsoManualUserManualGroupHistoryObject;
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
        /// <returns>SsoCustomUserManualGroupHistory object</returns>
        protected internal SsoCustomUserManualGroupHistory CreateMember(DataRow dr)
        {
            // The root and parent are passed on so the created history belongs to the same owner
            // that was queried.
            SsoCustomUserManualGroupHistory NewObj = m_Root.Factory.CreateSsoCustomUserManualGroupHistory(m_Root, m_Parent);
            if (NewObj != null)
            {
                NewObj.RefreshStamp(dr);
            }
            return NewObj;
        }


        /// <summary>
        /// Custom enumerator class
        /// </summary>
        public class SsoCustomUserManualGroupHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            /// <summary>
            /// Constructor for Enumerator class
            /// </summary>
            /// <remarks>
            /// This is created automatically to have enumerator to returned type
            /// </remarks>
            public SsoCustomUserManualGroupHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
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
            public SsoCustomUserManualGroupHistory Current
            {
                get
                {
                    object tmpBaseobject = baseEnumerator.Current;
                    // DictionaryBase enumerates DictionaryEntry pairs, so the history is taken
                    // from .Value.
                    return (SsoCustomUserManualGroupHistory)((System.Collections.DictionaryEntry)tmpBaseobject).Value;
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
