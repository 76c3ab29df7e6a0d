/*
 * Gathers the stored print-history versions of one reporting-folder object into a dictionary keyed
 * by StampVersion. Init stores the Root and the parent, then fills an empty collection. In that
 * step, Root.Data is asked for the parent's history rows, and Root.Factory turns each row into a
 * ReportingFolderPrintHistory stamped from that row. Entries are then found by scanning for a
 * version, an enumeration position or an exact stamp time, and null is returned when none fits.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.ServerAPI;
    using System;
    using System.Collections;
    using System.Data;
    using AlnoLix.Tree;

    public class ReportingFolderPrintHistories : DictionaryBase
    {
        /// <summary>
        /// Points at this same object as IDictionary, so Add and Contains reach DictionaryBase's
        /// interface members over its inner Hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingFolderPrintHistories()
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
        /// RefreshStamp runs before the entry is keyed by StampVersion in AddMemberToCollection. If
        /// the factory yields null, the null is returned and GetMembers leaves it out.
        /// </summary>
        protected internal ReportingFolderPrintHistory CreateMember(DataRow dr)
        {
            ReportingFolderPrintHistory history = this.m_Root.Factory.CreateReportingFolderPrintHistory(this.m_Root, this.m_Parent);
            if (history != null)
            {
                history.RefreshStamp(dr);
            }
            return history;
        }

        /// <summary>
        /// Hides the base enumerator only inside this class. Outside callers still get
        /// DictionaryBase's version, which yields DictionaryEntry pairs.
        /// </summary>
        private new ReportingFolderPrintHistories.ReportingFolderPrintHistoriesEnumerator GetEnumerator()
        {
            return new ReportingFolderPrintHistories.ReportingFolderPrintHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Walks every value instead of using the key. The first match on StampVersion is returned,
        /// or null after a full pass.
        /// </summary>
        public ReportingFolderPrintHistory GetHistoryByVersion(int Version)
        {
            ReportingFolderPrintHistory current = null;
            ReportingFolderPrintHistories.ReportingFolderPrintHistoriesEnumerator enumerator = this.GetEnumerator();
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
        /// Passing null for Parent keeps the previously stored parent, so the first call must
        /// supply one or GetMembers has nothing to query with.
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
        /// Returns true only when the collection was empty and a load was attempted. An empty
        /// result keeps Count at 0, so another Init queries again.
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

        internal void AddMemberToCollection(ReportingFolderPrintHistory Obj)
        {
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        private void GetMembers()
        {
            try
            {
                // The parent's identification is sent as an upper-cased string together with its
                // object type.
                DataTable table = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                ReportingFolderPrintHistory member = null;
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

        private ReportingFolderPrintHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingFolderPrintHistory current = null;
            ReportingFolderPrintHistories.ReportingFolderPrintHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                if (current != null)
                {
                    // Exact tick comparison with DateTimeKind ignored, so a timestamp one tick off
                    // gives no match.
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
        /// Counts entries in the Hashtable's own enumeration order, which is neither version nor
        /// insertion order. An index of -1 or one at or past Count returns null.
        /// </summary>
        public ReportingFolderPrintHistory this[int index]
        {
            get
            {
                int num = -1;
                ReportingFolderPrintHistory current = null;
                ReportingFolderPrintHistories.ReportingFolderPrintHistoriesEnumerator enumerator = this.GetEnumerator();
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

        public ReportingFolderPrintHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        public class ReportingFolderPrintHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ReportingFolderPrintHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ReportingFolderPrintHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    return (ReportingFolderPrintHistory)((DictionaryEntry)current).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
