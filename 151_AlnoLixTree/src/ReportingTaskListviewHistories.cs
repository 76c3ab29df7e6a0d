/*
 * Loads the stored versions of one parent object as ReportingTaskListviewHistory items and looks
 * them up. Init stores the Root and the parent and, if nothing is loaded yet, fetches the parent's
 * history rows from Root.Data. It turns each row into an item through the Root's factory and keys
 * the item by its StampVersion. Positional, time-stamp and version lookups all scan the same typed
 * enumerator. Until Init runs, every lookup returns null because the collection is empty.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingTaskListviewHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Refers to this instance, so Add and Contains use DictionaryBase's IDictionary
        /// implementation, which throws on a key that is already present.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingTaskListviewHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// Tests for a StampVersion key among the loaded versions.
        /// </summary>
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Replaces DictionaryBase.Clear with an empty method, so calling it on this type removes
        /// nothing.
        /// </summary>
        public new void Clear()
        {

        }

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;

            // Passing null keeps whichever parent an earlier Init stored.
            if (Parent != null)
                m_Parent = Parent;

            this.InitializeCollection();
        }
        protected virtual bool InitializeCollection()
        {
            // Loading runs only while the collection is empty. After a query with no rows, a later
            // Init will query again.
            if ((Count == 0))
            {
                GetMembers();
                return true;
            }
            else
            {
                return false;
            }
        }
        private void GetMembers()
        {
            try
            {
                DataTable dtb;
                // The query takes the parent's object type and its identification converted to an
                // upper-case string.
                dtb = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ReportingTaskListviewHistory obj;
                foreach (DataRow dr in dtb.Rows)
                {
                    obj = CreateMember((dr));
                    // Rows for which the factory returns null are left out of the collection.
                    if ((obj != null))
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

        internal void AddMemberToCollection(ReportingTaskListviewHistory Obj)
        {
            // A second row with the same StampVersion makes this Add throw ArgumentException,
            // which propagates out of Init.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public ReportingTaskListviewHistory this[int index]
        {
            get
            {
                // This local shadows the collection's Count. Entries are counted in hashtable
                // order, so index 0 is the first entry enumerated rather than the lowest version,
                // and an out-of-range index returns null.
                int Count = -1;
                ReportingTaskListviewHistory obj = null;
                ReportingTaskListviewHistoriesEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Count = Count + 1;
                    obj = enumerator.Current;
                    if ((Count == index))
                    {
                        return obj;
                    }
                }

                return null;

            }
        }

        private ReportingTaskListviewHistoriesEnumerator GetEnumerator()
        {
            return new ReportingTaskListviewHistoriesEnumerator(base.GetEnumerator());
        }

        public class ReportingTaskListviewHistoriesEnumerator
        {

            private System.Collections.IEnumerator baseEnumerator;

            public ReportingTaskListviewHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ReportingTaskListviewHistory Current
            {
                get
                {
                    object Entry = baseEnumerator.Current;
                    // Each base entry is a DictionaryEntry whose Value is the history item.
                    return (ReportingTaskListviewHistory)((System.Collections.DictionaryEntry)Entry).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        public ReportingTaskListviewHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        private ReportingTaskListviewHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingTaskListviewHistory obj = null;
            ReportingTaskListviewHistoriesEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                obj = enumerator.Current;
                if ((obj != null))
                {
                    // The DateTime must match to the tick; a near match returns null.
                    if (obj.StampTime.Equals(TimeStamp))
                    {
                        return obj;
                    }
                }
            }

            return null;

        }

        public ReportingTaskListviewHistory GetHistoryByVersion(Int32 Version)
        {
            ReportingTaskListviewHistory obj = null;
            ReportingTaskListviewHistoriesEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                obj = enumerator.Current;
                if (obj.StampVersion == Version)
                {
                    return obj;
                }
            }

            return null;
        }

        protected internal ReportingTaskListviewHistory CreateMember(DataRow dr)
        {
            // The factory gets the Root and the parent, and RefreshStamp receives the row from
            // SelectHistoryIDs.
            ReportingTaskListviewHistory obj = m_Root.Factory.CreateReportingTaskListviewHistory(m_Root, m_Parent);
            if (obj != null)
                obj.RefreshStamp(dr);
            return obj;
        }

    }
}
