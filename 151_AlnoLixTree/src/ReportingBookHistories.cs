/*
 * Collects the history entries of one parent data object, keyed by each entry's StampVersion. Init
 * stores the root and parent. If the collection is empty, it asks the root's data layer for the
 * parent's history IDs, builds one entry per row through the root's factory and stamps each from
 * its row. Init must run before any lookup, because loading uses the stored root and parent.
 * Lookups by position, time stamp or version all walk the entries through a typed enumerator.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.ServerAPI;
    using AlnoLix.Tools;
    using System;
    using System.Collections;
    using System.Data;

    public class ReportingBookHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingBookHistories()
        {
            // m_diction is this same object seen through IDictionary, so Add and Contains act on
            // DictionaryBase's own dictionary.
            this.m_diction = this;
        }

        public bool Contains(long key)
        {
            return this.m_diction.Contains(key);
        }

        public new void Clear()
        {
        }

        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;
            // A null Parent keeps any parent set earlier. If none was ever set, GetMembers fails
            // when it reads m_Parent.
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            this.InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            // Loads only into an empty collection, so a second Init does not add entries twice.
            // The return value tells whether a load was attempted.
            if (this.Count == 0)
            {
                this.GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            try
            {
                DataTable table = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                ReportingBookHistory history;
                foreach (DataRow row in table.Rows)
                {
                    history = this.CreateMember(row);
                    if (history != null)
                    {
                        this.AddMemberToCollection(history);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal void AddMemberToCollection(ReportingBookHistory Obj)
        {
            // Add throws if two rows give the same StampVersion, because dictionary keys must be
            // unique.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        public new ReportingBookHistory this[int index]
        {
            get
            {
                // The position is counted along the dictionary's enumeration order, which need not
                // be the load order. Any index out of range, a negative one included, returns null
                // instead of throwing.
                int num = -1;
                ReportingBookHistory current = null;
                ReportingBookHistoriesEnumerator enumerator = this.GetEnumerator();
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

        private new ReportingBookHistoriesEnumerator GetEnumerator()
        {
            return new ReportingBookHistoriesEnumerator(base.GetEnumerator());
        }

        public ReportingBookHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        private ReportingBookHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingBookHistory current = null;
            ReportingBookHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                if (current != null)
                {
                    // DateTime.Equals compares ticks exactly. The first matching entry is
                    // returned, and null when none matches.
                    if (current.StampTime.Equals(TimeStamp))
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        public ReportingBookHistory GetHistoryByVersion(int Version)
        {
            ReportingBookHistory current = null;
            ReportingBookHistoriesEnumerator enumerator = this.GetEnumerator();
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

        protected internal ReportingBookHistory CreateMember(DataRow dr)
        {
            // The factory may return null, and GetMembers then skips the row. Otherwise the entry
            // receives only its stamp from the row here.
            ReportingBookHistory history = this.m_Root.Factory.CreateReportingBookHistory(this.m_Root, this.m_Parent);
            if (history != null)
            {
                history.RefreshStamp(dr);
            }
            return history;
        }

        public class ReportingBookHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            
            public ReportingBookHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ReportingBookHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // Base entries are DictionaryEntry pairs. Current unwraps the value and casts
                    // it to ReportingBookHistory.
                    return (ReportingBookHistory) ((DictionaryEntry) current).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
