/*
 * Collects the history entries stamped for one parent object into a dictionary keyed by
 * StampVersion. Init sets the root and the parent and then loads the collection, but only while it
 * is empty. The load selects the parent's history rows, creates an entry for each row through the
 * root's factory, reads the stamp from the row, and stores each non-null entry. Position, time and
 * version lookups each scan the entries through the nested enumerator.
 */
using System;
using System.Collections.Generic;

using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingReportScriptHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// The same instance, seen through IDictionary, because DictionaryBase exposes Add and
        /// Contains only explicitly.
        /// </summary>
        private System.Collections.IDictionary m_diction;

        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingReportScriptHistories()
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
        /// Before the first load, Parent must not be null, since GetMembers uses m_Parent. A null
        /// Parent on a later call keeps the one set earlier.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
                m_Parent = Parent;

            InitializeCollection();
        }

        /// <summary>
        /// The collection is filled once, while Count is 0. The true result means a load ran; false
        /// means entries were already present.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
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
                // Rows are selected by the parent's object type and by its identification
                // converted to upper case.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dt.Rows)
                {
                    ReportingReportScriptHistory obj = CreateMember(dr);
                    if (obj != null)
                        AddMemberToCollection(obj);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ReportingReportScriptHistory Obj)
        {
            // Duplicate versions are rejected: Add throws ArgumentException, which ends the load
            // with only the earlier entries stored.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public ReportingReportScriptHistory this[int index]
        {
            get
            {
                // i starts at -1 and rises by one per entry, so index 1 returns the second entry
                // enumerated. Enumeration follows Hashtable order, and an index that is never
                // reached returns null.
                int i = -1;
                ReportingReportScriptHistory obj = null;
                ReportingReportScriptHistoriesEnumerator em = this.GetEnumerator();
                while (em.MoveNext())
                {
                    i++;
                    obj = em.Current;
                    if (i == index)
                        return obj;
                }
                return null;
            }
        }

        private ReportingReportScriptHistoriesEnumerator GetEnumerator()
        {
            return (new ReportingReportScriptHistoriesEnumerator(base.GetEnumerator()));
        }

        public ReportingReportScriptHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Only an exact DateTime match on StampTime counts; the first such entry in enumeration
        /// order is returned, otherwise null.
        /// </summary>
        private ReportingReportScriptHistory TimeStamp(System.DateTime TimeStamp)
        {
            ReportingReportScriptHistory obj = null;
            ReportingReportScriptHistoriesEnumerator em = this.GetEnumerator();
            while (em.MoveNext())
            {
                obj = em.Current;
                if (obj != null)
                {
                    if (obj.StampTime.Equals(TimeStamp))
                        return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first entry whose StampVersion equals Version, or null when no entry
        /// matches.
        /// </summary>
        public ReportingReportScriptHistory GetHistoryByVersion(int Version)
        {
            ReportingReportScriptHistory obj = null;
            ReportingReportScriptHistoriesEnumerator em = this.GetEnumerator();
            while (em.MoveNext())
            {
                obj = em.Current;
                if (obj.StampVersion == Version)
                    return obj;
            }
            return null;
        }

        protected internal ReportingReportScriptHistory CreateMember(DataRow dr)
        {
            // RefreshStamp is called only on an object the factory actually produced; a null
            // object is passed back for the caller to skip.
            ReportingReportScriptHistory obj = m_Root.Factory.CreateReportingReportScriptHistory(m_Root, m_Parent);
            if (obj != null)
                obj.RefreshStamp(dr);

            return obj;
        }

        public class ReportingReportScriptHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;
            public ReportingReportScriptHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public ReportingReportScriptHistory Current
            {
                get
                {
                    // The cast assumes every base item is a DictionaryEntry holding the history
                    // object as its Value.
                    object obj = baseEnumerator.Current;
                    return (ReportingReportScriptHistory)((System.Collections.DictionaryEntry)obj).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
