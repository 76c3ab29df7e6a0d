/*
 * Holds the stamped history entries of one parent object, keyed by each entry's StampVersion. Init
 * stores the root and the parent, then loads the collection only while it is empty. GetMembers
 * asks the root's data layer for the parent's history rows, builds one entry per row through the
 * root's factory, and adds each entry that is not null. Lookups by position, by exact stamp time
 * and by version all walk the same typed enumerator over the dictionary's entries.
 */
using System;
using System.Collections.Generic;

using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingFolderRoleSettingHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Points at this same object, typed as IDictionary, because DictionaryBase implements Add
        /// and Contains explicitly; calls made through it reach the inner Hashtable.
        /// </summary>
        private System.Collections.IDictionary m_diction;

        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingFolderRoleSettingHistories()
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
        /// The first call needs a non-null Parent, because GetMembers reads m_Parent. A later call
        /// with a null Parent keeps the parent stored earlier.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
                m_Parent = Parent;

            InitializeCollection();
        }

        /// <summary>
        /// Loads only when Count is 0, so calling Init again on a filled collection adds nothing
        /// and returns false.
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
                // The parent is identified by its object type and by its identification written as
                // an upper-case string.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dt.Rows)
                {
                    ReportingFolderRoleSettingHistory obj = CreateMember(dr);
                    if (obj != null)
                        AddMemberToCollection(obj);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ReportingFolderRoleSettingHistory Obj)
        {
            // Keys by StampVersion. A second entry with the same version makes Add throw
            // ArgumentException, and entries added before it stay in the collection.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public ReportingFolderRoleSettingHistory this[int index]
        {
            get
            {
                // Counting starts at -1 so that the first entry is position 0; an index of 2
                // returns the third entry enumerated. Positions follow Hashtable order, not load
                // order, and an index that is negative or not below Count returns null.
                int i = -1;
                ReportingFolderRoleSettingHistory obj = null;
                ReportingFolderRoleSettingHistoriesEnumerator em = this.GetEnumerator();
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

        private ReportingFolderRoleSettingHistoriesEnumerator GetEnumerator()
        {
            return (new ReportingFolderRoleSettingHistoriesEnumerator(base.GetEnumerator()));
        }

        public ReportingFolderRoleSettingHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Returns the first entry whose StampTime equals the argument exactly, tick for tick, or
        /// null if none does.
        /// </summary>
        private ReportingFolderRoleSettingHistory TimeStamp(System.DateTime TimeStamp)
        {
            ReportingFolderRoleSettingHistory obj = null;
            ReportingFolderRoleSettingHistoriesEnumerator em = this.GetEnumerator();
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

        public ReportingFolderRoleSettingHistory GetHistoryByVersion(int Version)
        {
            ReportingFolderRoleSettingHistory obj = null;
            ReportingFolderRoleSettingHistoriesEnumerator em = this.GetEnumerator();
            while (em.MoveNext())
            {
                obj = em.Current;
                if (obj.StampVersion == Version)
                    return obj;
            }
            return null;
        }

        protected internal ReportingFolderRoleSettingHistory CreateMember(DataRow dr)
        {
            // The factory may return null; in that case no stamp is read and GetMembers skips the
            // row.
            ReportingFolderRoleSettingHistory obj = m_Root.Factory.CreateReportingFolderRoleSettingHistory(m_Root, m_Parent);
            if (obj != null)
                obj.RefreshStamp(dr);

            return obj;
        }

        public class ReportingFolderRoleSettingHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;
            public ReportingFolderRoleSettingHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public ReportingFolderRoleSettingHistory Current
            {
                get
                {
                    // Each base item is a DictionaryEntry whose Value is the history object and
                    // whose Key is its version.
                    object obj = baseEnumerator.Current;
                    return (ReportingFolderRoleSettingHistory)((System.Collections.DictionaryEntry)obj).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
