/*
 * Holds the version history records of one parent data object, keyed by their stamp version. Init
 * stores the root and parent and, only while the collection is empty, asks the root's data layer
 * for the parent's history rows. Each row becomes an item through the root's factory and is added
 * under its StampVersion. Lookups walk the entries with a typed enumerator that unwraps each
 * DictionaryEntry value, and find items by position, by exact stamp time or by version number.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Data;

    public class ProjectVariableValueHistories : DictionaryBase
    {
		#region Fields (3) 

        /// <summary>
        /// Set to this instance but typed as IDictionary, so Add and Contains reach
        /// DictionaryBase's explicit interface members, which run its validation and insert hooks
        /// on the inner hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

		#endregion Fields 

		#region Constructors (1) 

        internal ProjectVariableValueHistories()
        {
            m_diction = this;
        }

		#endregion Constructors 

		#region Methods (6) 

		// Public Methods (3) 

        public bool Contains(Int64 key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {

        }

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null parent keeps whatever parent an earlier Init stored; if none was ever stored,
            // the load below has no parent to build its query from.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            
            InitializeCollection();
        }

		// Protected Methods (1) 

        protected virtual Boolean InitializeCollection()
        {
            // Loads only into an empty collection, so calling Init again does not reload or
            // duplicate entries; true means a load was attempted.
            if (this.Count == 0)
            {
                GetMembers();
                return true;
            }
            else
                return false;
        }

		// Private Methods (2) 

        private void GetMembers()
        {
            try
            {
                // Rows whose factory result is null are skipped; any exception, such as a
                // duplicate version key from Add, stops the loop and leaves the earlier rows
                // added.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                ProjectVariableValueHistory obj;
                foreach (DataRow dr in dt.Rows)
                {
                    obj = CreateMember(dr);
                    if (obj != null)
                    {
                        AddMemberToCollection(obj);
                    }
                }
            }
            catch (System.Exception E)
            {
                throw E;
            }
        }

        internal void AddMemberToCollection(ProjectVariableValueHistory Obj)
        {
            // Hashtable keys must be unique, so a second history with the same StampVersion throws
            // ArgumentException here.
            m_diction.Add(Obj.StampVersion, Obj);
        }

		#endregion Methods 

		#region Indexers (3) 

        /// <summary>
        /// Positions follow the hashtable's enumeration order, not insertion or version order. With
        /// three entries, index 2 gives the third one enumerated, and index 3 or -1 gives null
        /// after a full walk.
        /// </summary>
        public ProjectVariableValueHistory this[Int32 index]
        {
            get
            {
                Int32 i = -1;
                ProjectVariableValueHistory item = null;
                ProjectVariableValueHistoriesEnumerator enumer = this.GetEnumerator();
                while (enumer.MoveNext())
                {
                    i += 1;
                    item = enumer.Current;
                    if (i == index)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        private ProjectVariableValueHistoriesEnumerator GetEnumerator()
        {
            return new ProjectVariableValueHistoriesEnumerator(base.GetEnumerator());
        }

        public ProjectVariableValueHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

		#endregion Indexers 

		#region Methods (3) 

		// Private Methods (1) 

        private ProjectVariableValueHistory TimeStamp(DateTime TimeStamp)
        {
            // Returns the first entry in enumeration order whose StampTime equals the argument
            // tick for tick, or null when none matches.
            ProjectVariableValueHistory item = null;
            ProjectVariableValueHistoriesEnumerator enumer = this.GetEnumerator();
            while (enumer.MoveNext())
            {
                item = enumer.Current;
                if (item != null)
                {
                    if (item.StampTime.Equals(TimeStamp)) {
                        return item;
                    }
                }
            }
            return null;
        }

		// Public Methods (1) 

        public ProjectVariableValueHistory GetHistoryByVersion(Int32 Version)
        {
            // This is a linear scan of the values rather than a key lookup.
            ProjectVariableValueHistory item = null;
            ProjectVariableValueHistoriesEnumerator enumer = this.GetEnumerator();
            while (enumer.MoveNext())
            {
                item = enumer.Current;
                if (item.StampVersion == Version)
                {
                    return item;
                }
            }
            return null;
        }

		// Protected Internal Methods (1) 

        protected internal ProjectVariableValueHistory CreateMember(DataRow dr)
        {
            // A null from the factory is passed on to the caller; otherwise the row is applied
            // through RefreshStamp before GetMembers reads StampVersion as the key.
            ProjectVariableValueHistory obj = m_Root.Factory.CreateProjectVariableValueHistory(m_Root, m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }

		#endregion Methods 

        /// <summary>
        /// Current casts the Value of the base DictionaryEntry, so reading it before MoveNext or
        /// after the end fails as the base enumerator does.
        /// </summary>
        public class ProjectVariableValueHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ProjectVariableValueHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {

                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {

                return baseEnumerator.MoveNext();
            }

            public ProjectVariableValueHistory Current
            {
                get
                {

                    object item = baseEnumerator.Current;
                    return (ProjectVariableValueHistory)((DictionaryEntry)item).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }


}
