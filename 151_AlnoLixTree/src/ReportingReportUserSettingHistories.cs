/*
 * Loads and indexes the stamped history entries of one parent object in a dictionary keyed by
 * StampVersion. Init keeps the root and the parent, then triggers a load that runs only while the
 * collection is empty. For each history row returned for the parent, the root's factory creates an
 * entry, the entry reads its stamp from the row, and the entry is added if it is not null. Lookups
 * by position, by stamp time and by version all enumerate the stored entries.
 */
using System;
using System.Collections.Generic;

using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingReportUserSettingHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Refers to this object as an IDictionary, because DictionaryBase implements IDictionary's
        /// Add and Contains explicitly.
        /// </summary>
        private System.Collections.IDictionary m_diction;

        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingReportUserSettingHistories()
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
        /// GetMembers dereferences m_Parent, so the first Init needs a non-null Parent; passing
        /// null later keeps the earlier parent.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
                m_Parent = Parent;

            InitializeCollection();
        }

        /// <summary>
        /// Fills the collection only when Count is 0 and then returns true; otherwise it returns
        /// false and leaves the entries unchanged.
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
                // The parent's object type and its identification, turned into an upper-case
                // string, select the history rows.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dt.Rows)
                {
                    ReportingReportUserSettingHistory obj = CreateMember(dr);
                    if (obj != null)
                        AddMemberToCollection(obj);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ReportingReportUserSettingHistory Obj)
        {
            // Each version may appear once. A repeat makes Add throw ArgumentException, which
            // stops the load but keeps the entries already added.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public ReportingReportUserSettingHistory this[int index]
        {
            get
            {
                // Starting at -1 makes the first entry position 0; for index 3 the loop returns
                // the fourth entry enumerated. The order is Hashtable order, and an out-of-range
                // index returns null.
                int i = -1;
                ReportingReportUserSettingHistory obj = null;
                ReportingReportUserSettingHistoriesEnumerator em = this.GetEnumerator();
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

        private ReportingReportUserSettingHistoriesEnumerator GetEnumerator()
        {
            return (new ReportingReportUserSettingHistoriesEnumerator(base.GetEnumerator()));
        }

        public ReportingReportUserSettingHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Compares StampTime with the argument by exact DateTime equality and returns the first
        /// match in enumeration order, or null.
        /// </summary>
        private ReportingReportUserSettingHistory TimeStamp(System.DateTime TimeStamp)
        {
            ReportingReportUserSettingHistory obj = null;
            ReportingReportUserSettingHistoriesEnumerator em = this.GetEnumerator();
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
        /// Walks the entries and returns the first one with the requested StampVersion, or null if
        /// there is none.
        /// </summary>
        public ReportingReportUserSettingHistory GetHistoryByVersion(int Version)
        {
            ReportingReportUserSettingHistory obj = null;
            ReportingReportUserSettingHistoriesEnumerator em = this.GetEnumerator();
            while (em.MoveNext())
            {
                obj = em.Current;
                if (obj.StampVersion == Version)
                    return obj;
            }
            return null;
        }

        protected internal ReportingReportUserSettingHistory CreateMember(DataRow dr)
        {
            // The entry is created for this root and parent; its stamp is read only when the
            // factory returned an object.
            ReportingReportUserSettingHistory obj = m_Root.Factory.CreateReportingReportUserSettingHistory(m_Root, m_Parent);
            if (obj != null)
                obj.RefreshStamp(dr);

            return obj;
        }

        public class ReportingReportUserSettingHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;
            public ReportingReportUserSettingHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public ReportingReportUserSettingHistory Current
            {
                get
                {
                    // Each item from the base enumerator is a DictionaryEntry, and its Value is
                    // cast to the history type.
                    object obj = baseEnumerator.Current;
                    return (ReportingReportUserSettingHistory)((System.Collections.DictionaryEntry)obj).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
