/*
 * Keeps the stored calculation histories of one parent object in a dictionary keyed by each
 * history's StampVersion. Init records the root and parent and loads the collection only when it
 * is empty. Loading asks Root.Data.SelectHistoryIDs for rows matching the parent's object type and
 * upper-cased identification, builds one history per row through the root's factory and adds it.
 * Lookups by position, by exact time stamp and by version walk the dictionary through a wrapper
 * enumerator that yields the stored values.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ProjectCalculationHistories
        : System.Collections.DictionaryBase
    {
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ProjectCalculationHistories()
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

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent keeps whatever parent an earlier Init set, so the first Init must
            // supply one or GetMembers fails on m_Parent.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            // Loading happens only into an empty collection, so a second Init on a filled
            // collection neither reloads nor duplicates entries.
            if (this.Count == 0)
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
                DataTable dt = m_Root.Data.SelectHistoryIDs(
                     m_Parent.ObjectType(),
                     m_Parent.Identification().ToString().ToUpper()
                                                           );

                ProjectCalculationHistory obj;
                foreach (DataRow dr in dt.Rows)
                {
                    obj = CreateMember(dr);
                    // Rows for which the factory returns null are skipped rather than added.
                    if (obj != null)
                    {
                        AddMemberToCollection(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        internal void AddMemberToCollection(AlnoLix.Tree.ProjectCalculationHistory Obj)
        {
            // Two rows with the same StampVersion make Add throw ArgumentException, since
            // dictionary keys must be unique.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        #region "Шитэ"
        public AlnoLix.Tree.ProjectCalculationHistory this[int index]
        {
            get
            {
                // Position counts entries in the dictionary's enumeration order, which is not
                // sorted by version; index 0 returns the first entry enumerated, and an index
                // below 0 or at least Count returns null.
                int i = -1;
                ProjectCalculationHistory item = null;
                ProjectCalculationHistoriesEnumerator enm = this.GetEnumerator();
                while (enm.MoveNext())
                {
                    i += 1;
                    item = enm.Current;
                    if (i == index) return item;
                }
                return null;
            }
        }
        #endregion
        private ProjectCalculationHistoriesEnumerator GetEnumerator()
        {
            return new ProjectCalculationHistoriesEnumerator(base.GetEnumerator());
        }

        #region "ByDate"
        public AlnoLix.Tree.ProjectCalculationHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        private AlnoLix.Tree.ProjectCalculationHistory TimeStamp(DateTime TimeStamp)
        {
            ProjectCalculationHistory item = null;
            ProjectCalculationHistoriesEnumerator enm = this.GetEnumerator();
            while (enm.MoveNext())
            {
                item = enm.Current;
                if (item != null)
                {
                    // A match needs an exactly equal DateTime, ticks included; the first match
                    // found is returned.
                    if (item.StampTime.Equals(TimeStamp))
                    {
                        return item;
                    }
                }
            }

            return null;
        }
        #endregion

        public ProjectCalculationHistory GetHistoryByVersion(int Version)
        {
            ProjectCalculationHistory item = null;
            ProjectCalculationHistoriesEnumerator enm = this.GetEnumerator();
            while (enm.MoveNext())
            {
                item = enm.Current;
                if(item.StampVersion==Version)
                {
                    return item;
                }
            }
            return null;
        }

        #region "Шитэ"
        public class ProjectCalculationHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ProjectCalculationHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public AlnoLix.Tree.ProjectCalculationHistory Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // Each underlying entry is a DictionaryEntry whose Value is the history, so
                    // the key is discarded here.
                    return (AlnoLix.Tree.ProjectCalculationHistory)((System.Collections.DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion

        protected internal ProjectCalculationHistory CreateMember(DataRow dr)
        {
            // The factory may return null; only a non-null result gets its stamp data from the
            // row.
            ProjectCalculationHistory obj = m_Root.Factory.CreateProjectCalculationHistory(m_Root, m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }
    }
}
