/*
 * Loads the stored versions of one parent object as ReportingRoleAuthorizationObjectHistory items
 * and looks them up. Init records the Root and the parent, and only while the collection is empty
 * does GetMembers ask Root.Data for the parent's history rows. It builds one item per row through
 * the Root's factory and stores each item keyed by its StampVersion. Lookups by position, by exact
 * time stamp and by version all walk the same typed enumerator over the underlying hashtable. Init
 * must run before any lookup, because the collection starts out empty.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingRoleAuthorizationObjectHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Points at this instance, so adds and lookups go through DictionaryBase's IDictionary
        /// implementation, which runs its hooks and rejects a duplicate key.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingRoleAuthorizationObjectHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// Keys are the members' StampVersion values, so this tests whether a given version is
        /// loaded.
        /// </summary>
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Hides DictionaryBase.Clear with an empty body, so calling Clear on this type leaves the
        /// loaded versions in place.
        /// </summary>
        public new void Clear()
        {

        }

        /// <summary>
        /// A null Parent keeps the parent stored by an earlier Init.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;

            if (Parent != null)
                m_Parent = Parent;

            this.InitializeCollection();
        }
        protected virtual bool InitializeCollection()
        {
            // A non-empty collection counts as loaded, so a repeated Init does not query again. A
            // query that returns no rows leaves Count at 0, so the next Init queries once more.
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
                // The parent's identification is passed as an upper-case string together with its
                // object type.
                dtb = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ReportingRoleAuthorizationObjectHistory obj;
                foreach (DataRow dr in dtb.Rows)
                {
                    obj = CreateMember((dr));
                    // A null from the factory is skipped, so the collection can hold fewer items
                    // than the table has rows.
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

        internal void AddMemberToCollection(ReportingRoleAuthorizationObjectHistory Obj)
        {
            // Two rows with the same StampVersion make this Add throw ArgumentException, which
            // GetMembers rethrows to whoever called Init.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public ReportingRoleAuthorizationObjectHistory this[int index]
        {
            get
            {
                // This local Count shadows the collection's Count. Position follows hashtable
                // enumeration order, not version order. Index 2 returns the third entry
                // enumerated, and an index below 0 or at least the item count returns null.
                int Count = -1;
                ReportingRoleAuthorizationObjectHistory obj = null;
                ReportingRoleAuthorizationObjectHistoriesEnumerator enumerator = GetEnumerator();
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

        private ReportingRoleAuthorizationObjectHistoriesEnumerator GetEnumerator()
        {
            return new ReportingRoleAuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
        }

        public class ReportingRoleAuthorizationObjectHistoriesEnumerator
        {

            private System.Collections.IEnumerator baseEnumerator;

            public ReportingRoleAuthorizationObjectHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ReportingRoleAuthorizationObjectHistory Current
            {
                get
                {
                    object Entry = baseEnumerator.Current;
                    // The base enumerator yields DictionaryEntry pairs, and the history item is
                    // the Value.
                    return (ReportingRoleAuthorizationObjectHistory)((System.Collections.DictionaryEntry)Entry).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        public ReportingRoleAuthorizationObjectHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        private ReportingRoleAuthorizationObjectHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingRoleAuthorizationObjectHistory obj = null;
            ReportingRoleAuthorizationObjectHistoriesEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                obj = enumerator.Current;
                if ((obj != null))
                {
                    // DateTime equality compares ticks, so the stamp must match exactly; a time
                    // that differs by one millisecond gives null.
                    if (obj.StampTime.Equals(TimeStamp))
                    {
                        return obj;
                    }
                }
            }

            return null;

        }

        public ReportingRoleAuthorizationObjectHistory GetHistoryByVersion(Int32 Version)
        {
            ReportingRoleAuthorizationObjectHistory obj = null;
            ReportingRoleAuthorizationObjectHistoriesEnumerator enumerator = GetEnumerator();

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

        protected internal ReportingRoleAuthorizationObjectHistory CreateMember(DataRow dr)
        {
            // The factory receives the Root and the parent, and RefreshStamp is given the row
            // returned by SelectHistoryIDs.
            ReportingRoleAuthorizationObjectHistory obj = m_Root.Factory.CreateReportingRoleAuthorizationObjectHistory(m_Root, m_Parent);
            if (obj != null)
                obj.RefreshStamp(dr);
            return obj;
        }

    }
}
