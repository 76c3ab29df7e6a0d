/*
 * Keeps the history entries of a single parent data object in a dictionary keyed by stamp version
 * and fills it from the root's data layer on first Init. Loading asks the data layer for the
 * history rows of the parent's object type and upper-cased identification, has the root's factory
 * build one entry per row, stamps it from that row, and stores every non-null result. Position,
 * timestamp and version lookups scan the stored values in hashtable order through the nested typed
 * enumerator. Nothing is loaded until Init has supplied both root and parent.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Data;

    public class ApplicationParticipationEquityHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ApplicationParticipationEquityHistories()
        {
            // The base class exposes Add and Contains only through IDictionary, so this
            // self-reference is how the members below reach them.
            this.m_diction = this;
        }

        public bool Contains(long key)
        {
            return this.m_diction.Contains(key);
        }

        /// <summary>
        /// Has no body, so entries stay in place and the Count check in InitializeCollection keeps
        /// blocking a reload.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Passing null for Parent leaves any earlier parent in place; with no parent at all,
        /// GetMembers throws on its first parent call.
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
        /// Loads only into an empty collection and reports whether it did, so a second Init does
        /// not collide with versions already stored.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            if (base.Count == 0)
            {
                this.GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            // Errors from the data layer, the factory or a duplicate version are passed on to the
            // caller; entries stored before the failure remain.
            try
            {
                DataTable table = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in table.Rows)
                {
                    ApplicationParticipationEquityHistory obj2 = this.CreateMember(row);
                    // A null from the factory means the row is dropped.
                    if (obj2 != null)
                    {
                        this.AddMemberToCollection(obj2);
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        internal void AddMemberToCollection(ApplicationParticipationEquityHistory Obj)
        {
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        public ApplicationParticipationEquityHistory this[int index]
        {
            get
            {
                // The counter starts at -1 so that the first entry enumerated is index 0; index 1
                // on three entries returns the second one enumerated. Any index outside 0 to Count
                // - 1 returns null.
                int num = -1;
                ApplicationParticipationEquityHistory current = null;
                ApplicationParticipationEquityHistoriesEnumerator bEnumerator = this.GetEnumerator();
                while (bEnumerator.MoveNext())
                {
                    num++;
                    current = bEnumerator.Current;
                    if (num == index)
                    {
                        return current;
                    }
                }
                return null;
            }
        }

        private ApplicationParticipationEquityHistoriesEnumerator GetEnumerator() {
            return new ApplicationParticipationEquityHistoriesEnumerator(base.GetEnumerator());
        }

        public ApplicationParticipationEquityHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Compares stamp times for exact equality and returns the first entry enumerated that
        /// matches, or null when none does.
        /// </summary>
        private ApplicationParticipationEquityHistory TimeStamp(DateTime TimeStamp)
        {
            ApplicationParticipationEquityHistory current = null;
            ApplicationParticipationEquityHistoriesEnumerator bEnumerator = this.GetEnumerator();
            while (bEnumerator.MoveNext())
            {
                current = bEnumerator.Current;
                if ((current != null) && current.StampTime.Equals(TimeStamp))
                {
                    return current;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks every value instead of using the version key; values stored through
        /// AddMemberToCollection are never null, because adding reads their StampVersion.
        /// </summary>
        public ApplicationParticipationEquityHistory GetHistoryByVersion(int Version)
        {
            ApplicationParticipationEquityHistory current = null;
            ApplicationParticipationEquityHistoriesEnumerator bEnumerator = this.GetEnumerator();
            while (bEnumerator.MoveNext())
            {
                current = bEnumerator.Current;
                if (current.StampVersion == Version)
                {
                    return current;
                }
            }
            return null;
        }

        protected internal ApplicationParticipationEquityHistory CreateMember(DataRow dr)
        {
            ApplicationParticipationEquityHistory obj2 = this.m_Root.Factory.CreateApplicationParticipationEquityHistory(this.m_Root, this.m_Parent);
            if (obj2 != null)
            {
                obj2.RefreshStamp(dr);
            }
            return obj2;
        }

        public class ApplicationParticipationEquityHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ApplicationParticipationEquityHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ApplicationParticipationEquityHistory Current
            {
                get
                {
                    // Unwraps the value of the current DictionaryEntry; throws when positioned
                    // before the first item or after the last.
                    object current = this.baseEnumerator.Current;
                    return (ApplicationParticipationEquityHistory) ((DictionaryEntry) current).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
