/*
 * Loads and indexes the stored history versions of one reporting-folder object. Init records the
 * Root and the parent. When the collection is empty, GetMembers asks Root.Data for the parent's
 * history rows, has Root.Factory build a ReportingFolderHistory per row and adds each one keyed by
 * StampVersion. Lookups scan the entries by version, position or exact stamp time, and return null
 * when nothing matches.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.ServerAPI;
    using System;
    using System.Collections;
    using System.Data;
    using AlnoLix.Tree;

    public class ReportingFolderHistories : DictionaryBase
    {
        /// <summary>
        /// The collection itself typed as IDictionary, so Add and Contains go through
        /// DictionaryBase's interface members on its inner Hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingFolderHistories()
        {
            this.m_diction = this;
        }

        public bool Contains(long key)
        {
            return this.m_diction.Contains(key);
        }

        public new void Clear()
        {
        }

        /// <summary>
        /// The stamp is read from the row here, before AddMemberToCollection keys the entry by
        /// StampVersion. A null from the factory is returned as is, and GetMembers skips it.
        /// </summary>
        protected internal ReportingFolderHistory CreateMember(DataRow dr)
        {
            ReportingFolderHistory history = this.m_Root.Factory.CreateReportingFolderHistory(this.m_Root, this.m_Parent);
            if (history != null)
            {
                history.RefreshStamp(dr);
            }
            return history;
        }

        private new ReportingFolderHistories.ReportingFolderHistoriesEnumerator GetEnumerator()
        {
            return new ReportingFolderHistories.ReportingFolderHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Linear scan over the values rather than a key lookup. The first entry whose StampVersion
        /// equals Version is returned, otherwise null.
        /// </summary>
        public ReportingFolderHistory GetHistoryByVersion(int Version)
        {
            ReportingFolderHistory current = null;
            ReportingFolderHistories.ReportingFolderHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                if (current.StampVersion == Version)
                {
                    return current;
                }
            }
            return null;
        }

        /// <summary>
        /// A null Parent keeps the one from an earlier Init, so the first call needs a non-null
        /// Parent for GetMembers to query with.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            this.InitializeCollection();
        }

        /// <summary>
        /// Loads only into an empty collection and reports whether it tried. A query that returns
        /// no rows leaves Count at 0, so the next Init queries again.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            if (this.Count == 0)
            {
                this.GetMembers();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A second history with the same StampVersion makes Add throw ArgumentException, because
        /// the Hashtable rejects duplicate keys.
        /// </summary>
        internal void AddMemberToCollection(ReportingFolderHistory Obj)
        {
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        private void GetMembers()
        {
            try
            {
                DataTable table = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                ReportingFolderHistory member = null;
                foreach (DataRow row in table.Rows)
                {
                    member = this.CreateMember(row);
                    if (member != null)
                    {
                        this.AddMemberToCollection(member);
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private ReportingFolderHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingFolderHistory current = null;
            ReportingFolderHistories.ReportingFolderHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                if (current != null)
                {
                    // DateTime.Equals compares ticks only: a stamp one tick off does not match,
                    // and DateTimeKind is ignored.
                    if (current.StampTime.Equals(TimeStamp))
                    {
                        return current;
                    }
                    continue;
                }
            }
            return null;
        }

        /// <summary>
        /// Position follows the Hashtable's enumeration order, not version order or insertion
        /// order, so index 0 is whichever entry the table yields first. A negative or too large
        /// index returns null.
        /// </summary>
        public ReportingFolderHistory this[int index]
        {
            get
            {
                int num = -1;
                ReportingFolderHistory current = null;
                ReportingFolderHistories.ReportingFolderHistoriesEnumerator enumerator = this.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    num++;
                    current = enumerator.Current;
                    if (num == index)
                    {
                        return current;
                    }
                }
                return null;
            }
        }

        public ReportingFolderHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        public class ReportingFolderHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ReportingFolderHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ReportingFolderHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    return (ReportingFolderHistory)((DictionaryEntry)current).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
