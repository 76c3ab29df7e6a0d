/*
 * Loads the history entries of one parent data object into a dictionary keyed by each entry's
 * StampVersion, and serves lookups by position, timestamp and version. Init must run first: it
 * stores the root and parent, and on an empty collection it asks the root's data layer for the
 * parent's history rows. Each row goes to the root's factory and is then filled from that row.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
    public class ProjectRoleSettingHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Set to this instance, so adds and lookups go through DictionaryBase's IDictionary
        /// implementation and its inner hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ProjectRoleSettingHistories()
        {
            m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        /// <summary>
        /// A null Parent keeps the parent stored by an earlier call, so the first call needs a
        /// non-null one for the load to read from.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
        }

        /// <summary>
        /// Loads only when the collection is empty, so a second Init does not reload or duplicate
        /// entries; returns true only when it loaded.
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
            try
            {
                // The parent's identification is upper-cased before the query, so the lookup does
                // not depend on the case of that text.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ProjectRoleSettingHistory Item;
                foreach (DataRow dr in dt.Rows)
                {
                    Item = CreateMember(dr);
                    // Rows for which the factory returns null are skipped.
                    if (Item != null)
                    {
                        AddMemberToCollection(Item);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ProjectRoleSettingHistory Obj)
        {
            // A duplicate StampVersion makes the hashtable's Add throw, and that exception leaves
            // GetMembers through its catch.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public ProjectRoleSettingHistory this[int index]
        {
            get
            {
                // Position follows the hashtable's enumeration order, not the order of the rows;
                // an index below zero or past the end gives null.
                int i = -1;
                // Walks the dictionary values, so each item is the entry value and not a
                // DictionaryEntry.
                foreach (ProjectRoleSettingHistory II in Dictionary.Values)
                {
                    i++;
                    if (i == index)
                    {
                        return II;
                    }
                }
                return null;
            }
        }

        private ProjectRoleSettingHistoriesEnumerator GetEnumerator()
        {
            return new ProjectRoleSettingHistoriesEnumerator(base.GetEnumerator());
        }

        public class ProjectRoleSettingHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ProjectRoleSettingHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ProjectRoleSettingHistory Current
            {
                get
                {
                    // The base enumerator yields DictionaryEntry pairs, so the history item is the
                    // entry's Value.
                    System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)baseEnumerator.Current;
                    return (ProjectRoleSettingHistory)de.Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        public ProjectRoleSettingHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        private ProjectRoleSettingHistory TimeStamp(DateTime TimeStamp)
        {
            ProjectRoleSettingHistory II = null;
            // Returns the first item whose StampTime equals the argument, skipping null values, or
            // null if none match.
            foreach (ProjectRoleSettingHistory tempLoopVar_II in Dictionary.Values)
            {
                II = tempLoopVar_II;
                if (II != null)
                {
                    if (II.StampTime.Equals(TimeStamp))
                    {
                        return II;
                    }
                }
            }
            return null;
        }

        public ProjectRoleSettingHistory GetHistoryByVersion(int Version)
        {
            ProjectRoleSettingHistory II = null;
            // A linear search over the values rather than a key lookup; it returns the first match
            // in enumeration order, or null.
            foreach (ProjectRoleSettingHistory tempLoopVar_II in Dictionary.Values)
            {
                II = tempLoopVar_II;
                if (II.StampVersion == Version)
                {
                    return II;
                }
            }
            return null;
        }

        protected internal ProjectRoleSettingHistory CreateMember(DataRow dr)
        {
            // The new item takes the root and current parent from the factory, then RefreshStamp
            // fills its stamp fields from the row.
            ProjectRoleSettingHistory II = m_Root.Factory.CreateProjectRoleSettingHistory(m_Root, m_Parent);
            if (II != null)
            {
                II.RefreshStamp(dr);
            }
            return II;
        }
    }
}
