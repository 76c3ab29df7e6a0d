/*
 * Keeps the stamped history entries of a single parent, keyed by StampVersion. Init records the
 * root and the parent, and InitializeCollection fills the dictionary only if it holds nothing yet.
 * Loading runs one query for the parent's history rows and turns each row into an entry through
 * the root's factory. Every lookup, whether by position, stamp time or version, walks the
 * dictionary's entries through the typed enumerator.
 */
using System;
using System.Collections.Generic;

using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingPOVSettingHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// This object cast to IDictionary, so that the explicitly implemented Add and Contains of
        /// DictionaryBase can be called on it.
        /// </summary>
        private System.Collections.IDictionary m_diction;

        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingPOVSettingHistories()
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
        /// m_Parent must be set before loading, because GetMembers reads it. A null Parent leaves
        /// the previous parent in place.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
                m_Parent = Parent;

            InitializeCollection();
        }

        /// <summary>
        /// Returns true only when it attempted a load, which happens only while Count is 0; a
        /// repeated Init never adds entries twice.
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
                // The query takes the parent's object type and its identification as an upper-case
                // string.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dt.Rows)
                {
                    ReportingPOVSettingHistory obj = CreateMember(dr);
                    if (obj != null)
                        AddMemberToCollection(obj);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ReportingPOVSettingHistory Obj)
        {
            // Adding a version that is already present throws ArgumentException out of GetMembers,
            // and the entries added before it remain.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public ReportingPOVSettingHistory this[int index]
        {
            get
            {
                // The counter starts at -1, so for index 0 the first entry enumerated is returned.
                // Entries come in Hashtable order, and an index outside 0 to Count-1 yields null.
                int i = -1;
                ReportingPOVSettingHistory obj = null;
                ReportingPOVSettingHistoriesEnumerator em = this.GetEnumerator();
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

        private ReportingPOVSettingHistoriesEnumerator GetEnumerator()
        {
            return (new ReportingPOVSettingHistoriesEnumerator(base.GetEnumerator()));
        }

        public ReportingPOVSettingHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// A linear scan that matches StampTime by exact DateTime equality and returns the first
        /// hit in enumeration order, or null.
        /// </summary>
        private ReportingPOVSettingHistory TimeStamp(System.DateTime TimeStamp)
        {
            ReportingPOVSettingHistory obj = null;
            ReportingPOVSettingHistoriesEnumerator em = this.GetEnumerator();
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
        /// Scans the entries and returns the first whose StampVersion equals Version, or null.
        /// </summary>
        public ReportingPOVSettingHistory GetHistoryByVersion(int Version)
        {
            ReportingPOVSettingHistory obj = null;
            ReportingPOVSettingHistoriesEnumerator em = this.GetEnumerator();
            while (em.MoveNext())
            {
                obj = em.Current;
                if (obj.StampVersion == Version)
                    return obj;
            }
            return null;
        }

        protected internal ReportingPOVSettingHistory CreateMember(DataRow dr)
        {
            // A null result from the factory skips RefreshStamp and is returned as is, and the
            // caller then drops it.
            ReportingPOVSettingHistory obj = m_Root.Factory.CreateReportingPOVSettingHistory(m_Root, m_Parent);
            if (obj != null)
                obj.RefreshStamp(dr);

            return obj;
        }

        public class ReportingPOVSettingHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;
            public ReportingPOVSettingHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public ReportingPOVSettingHistory Current
            {
                get
                {
                    // The base enumerator yields DictionaryEntry items; the history object is
                    // their Value.
                    object obj = baseEnumerator.Current;
                    return (ReportingPOVSettingHistory)((System.Collections.DictionaryEntry)obj).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
