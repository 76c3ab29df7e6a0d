/*
 * Keeps the history records of one parent data object in a DictionaryBase, keyed by stamp version.
 * Init stores the root and parent and, while the collection is empty, asks the root's data layer
 * for the parent's history rows. Each row becomes a member through the root's factory and is
 * added. Lookups by position, by stamp time or by version all walk the same typed enumerator in
 * hash-table order. Nothing loads members except Init.
 */
using System;
using System.Data;
namespace AlnoLix.Tree
{
    public class ProjectTaskUserHistories : System.Collections.DictionaryBase
    {
        #region variables to hold dot value and properties
        /// <summary>
        /// Refers to this same object through IDictionary, so Add and Contains reach
        /// DictionaryBase's explicitly implemented members on its inner hash table.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// Null until Init receives a non-null parent; GetMembers dereferences it, so a load
        /// without a parent throws.
        /// </summary>
        private DataObjectBase m_Parent;
        #endregion variables to hold dot value and properties

        //***********************************************************************************************&''
        // ***** Initialization logic. Use Init() constructor to initialize private properties. *****
        // ************************************************************************** *******************&''

        #region Init ProjectTaskUserHistories
        internal ProjectTaskUserHistories() : base()
        {
            m_diction = this;
        }
        #endregion Init ProjectTaskUserHistories

        #region contains
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }
        #endregion contains

        #region Clear
        public void Clear()
        {
        }


        #endregion Clear

        /// <summary>
        /// A null Parent keeps any parent set by an earlier call. Loading happens only while Count
        /// is 0, so calling Init again on a filled collection swaps the root and parent without
        /// reloading.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null) { m_Parent = Parent; }
            InitializeCollection();
        }


        /// <summary>
        /// Returns true when it ran a load and false when members were already present; a load that
        /// finds no rows leaves Count at 0, so the next call queries again.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }
        private void GetMembers()
        {
            try {
                // The parent's object type and its identification, as upper-case text, select the
                // history rows.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ProjectTaskUserHistory member;
                foreach (DataRow dr in dt.Rows)
                {
                    member = CreateMember(dr);
                    if (member != null)
                    {
                        AddMemberToCollection(member);
                    }
                }
            }

            
            catch (Exception ex) {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ProjectTaskUserHistory Obj)
        {
            // Keyed by StampVersion; a second member with the same version makes the hash table
            // throw ArgumentException, which ends GetMembers with the earlier rows already added.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Indexer for retrieving objects from the collection with an integer based 
        /// index.
        /// </summary>
        public ProjectTaskUserHistory this[int index]
        {
            get
            {
                // Starting at -1 makes the first entry read position 0, so index 2 returns the
                // third entry reached. Positions follow hash-table enumeration order, not query
                // row order, and an index below 0 or at or past Count returns null.
                int count = -1;
                ProjectTaskUserHistory retObj = null;
                ProjectTaskUserHistories.ProjectTaskUserHistoriesEnumerator objectEnum = GetEnumerator();
                while (objectEnum.MoveNext())
                {
                    count += 1;
                    retObj = objectEnum.Current;
                    if (count == index)
                    {
                        return retObj;
                    }

                }
                return null;
            }
        }

        public class ProjectTaskUserHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            public ProjectTaskUserHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ProjectTaskUserHistory Current
            {
                get
                {
                    object current = baseEnumerator.Current;
                    // Each base item is a DictionaryEntry; only its Value, the stored history, is
                    // returned.
                    return (ProjectTaskUserHistory)((System.Collections.DictionaryEntry)current).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

        }


        private ProjectTaskUserHistories.ProjectTaskUserHistoriesEnumerator GetEnumerator()
        {
            return new ProjectTaskUserHistories.ProjectTaskUserHistoriesEnumerator(base.GetEnumerator());
        }

        public ProjectTaskUserHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Returns the first member whose StampTime is equal under DateTime.Equals, which compares
        /// ticks only, or null when none matches.
        /// </summary>
        private ProjectTaskUserHistory TimeStamp(System.DateTime TimeStamp)
        {
            ProjectTaskUserHistory recObj = null;
            ProjectTaskUserHistories.ProjectTaskUserHistoriesEnumerator objectEnum = GetEnumerator();
            while (objectEnum.MoveNext())
            {
                recObj = objectEnum.Current;
                if (recObj != null)
                {
                    if (recObj.StampTime.Equals(TimeStamp))
                    {
                        return recObj;
                    }
                }

            }

            return null;
        }

        public ProjectTaskUserHistory GetHistoryByVersion(int Version)
        {
            ProjectTaskUserHistory recObj = null;
            ProjectTaskUserHistories.ProjectTaskUserHistoriesEnumerator objectEnum = GetEnumerator();
            while (objectEnum.MoveNext())
            {
                recObj = objectEnum.Current;
                // Returns the first member whose StampVersion equals Version, or null.
                if (recObj.StampVersion == Version)
                {
                    return recObj;
                }

            }

            return null;

        }

        #region CreateMember
        protected internal ProjectTaskUserHistory CreateMember(System.Data.DataRow dr)
        {
            // The factory builds each member with the collection's root and parent, and
            // RefreshStamp fills it from the row; a null is returned unchanged for GetMembers to
            // skip.
            ProjectTaskUserHistory newBill = m_Root.Factory.CreateProjectTaskUserHistory(m_Root, m_Parent);
            if (newBill != null)
            {
                newBill.RefreshStamp(dr);
            }

            return newBill;
        }


        #endregion CreateMember



    }
}
