/*
 * Keeps the setting history records of one parent data object in a DictionaryBase, keyed by each
 * record's stamp version. Init records the root and parent and, only while the collection is
 * empty, loads the parent's history rows from the root's data layer. The root's factory turns each
 * row into a member, which is then added. Positional, time-based and version-based lookups each
 * scan the same typed enumerator, so their order is hash-table order. Members exist only after
 * Init has run.
 */
using System;
using System.Data;
namespace AlnoLix.Tree
{
    public class ProjectUserSettingHistories : System.Collections.DictionaryBase
    {
        #region variables to hold dot value and properties
        /// <summary>
        /// Refers to this same object through IDictionary, so Add and Contains use DictionaryBase's
        /// explicitly implemented members on its inner hash table.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// Stays null until Init is given a non-null parent; GetMembers dereferences it, so loading
        /// without one throws.
        /// </summary>
        private DataObjectBase m_Parent;
        #endregion variables to hold dot value and properties

        //***********************************************************************************************&''
        // ***** Initialization logic. Use Init() constructor to initialize private properties. *****
        // ************************************************************************** *******************&''

        #region Init ProjectUserSettingHistories
        internal ProjectUserSettingHistories() : base()
        {
            m_diction = this;
        }
        #endregion Init ProjectUserSettingHistories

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
        /// Passing a null Parent keeps the parent from an earlier call. Because loading runs only
        /// while Count is 0, a repeated Init on a filled collection changes root and parent but
        /// reloads nothing.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null) { m_Parent = Parent; }
            InitializeCollection();
        }


        /// <summary>
        /// True means a load ran; false means members were already there. A load that returns no
        /// rows leaves Count at 0, so the next call queries again.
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
                // Rows are selected by the parent's object type and its identification as
                // upper-case text.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ProjectUserSettingHistory member;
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

        internal void AddMemberToCollection(ProjectUserSettingHistory Obj)
        {
            // The key is StampVersion; a duplicate version makes the hash table throw
            // ArgumentException, stopping GetMembers with earlier rows already stored.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Indexer for retrieving objects from the collection with an integer based 
        /// index.
        /// </summary>
        public ProjectUserSettingHistory this[int index]
        {
            get
            {
                // Counting from -1 makes the first entry position 0; index 1 returns the second
                // entry reached. The order is hash-table enumeration order, not the query's row
                // order, and a negative index or one at or past Count gives null.
                int count = -1;
                ProjectUserSettingHistory retObj = null;
                ProjectUserSettingHistories.ProjectUserSettingHistoriesEnumerator objectEnum = GetEnumerator();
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

        public class ProjectUserSettingHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            public ProjectUserSettingHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ProjectUserSettingHistory Current
            {
                get
                {
                    object current = baseEnumerator.Current;
                    // The base enumerator yields DictionaryEntry items; the Value holds the stored
                    // history, and the key is dropped.
                    return (ProjectUserSettingHistory)((System.Collections.DictionaryEntry)current).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

        }


        private ProjectUserSettingHistories.ProjectUserSettingHistoriesEnumerator GetEnumerator()
        {
            return new ProjectUserSettingHistories.ProjectUserSettingHistoriesEnumerator(base.GetEnumerator());
        }

        public ProjectUserSettingHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Walks every member and returns the first whose StampTime is equal under DateTime.Equals,
        /// which compares ticks only; null if none matches.
        /// </summary>
        private ProjectUserSettingHistory TimeStamp(System.DateTime TimeStamp)
        {
            ProjectUserSettingHistory recObj = null;
            ProjectUserSettingHistories.ProjectUserSettingHistoriesEnumerator objectEnum = GetEnumerator();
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

        public ProjectUserSettingHistory GetHistoryByVersion(int Version)
        {
            ProjectUserSettingHistory recObj = null;
            ProjectUserSettingHistories.ProjectUserSettingHistoriesEnumerator objectEnum = GetEnumerator();
            while (objectEnum.MoveNext())
            {
                recObj = objectEnum.Current;
                // Returns the first member whose StampVersion matches Version, or null after a
                // full scan.
                if (recObj.StampVersion == Version)
                {
                    return recObj;
                }

            }

            return null;

        }

        #region CreateMember
        protected internal ProjectUserSettingHistory CreateMember(System.Data.DataRow dr)
        {
            // The factory builds the member with the collection's root and parent, then
            // RefreshStamp copies the row into it; a null is passed back unchanged and GetMembers
            // skips it.
            ProjectUserSettingHistory newBill = m_Root.Factory.CreateProjectUserSettingHistory(m_Root, m_Parent);
            if (newBill != null)
            {
                newBill.RefreshStamp(dr);
            }

            return newBill;
        }


        #endregion CreateMember



    }
}
