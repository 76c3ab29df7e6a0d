/*
 * Holds the history entries of one parent data object, keyed by their stamp version and loaded
 * once from the root's data layer. Init stores the root and parent, then fills the collection only
 * while it is empty. GetMembers asks the data layer for history rows of the parent's type and
 * upper-cased identification, and the root's factory builds each entry from its row. Lookups by
 * position, time stamp or version all walk the same typed enumerator over the dictionary's
 * entries.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Data;

    public class ApplicationBookingModuleHistories : DictionaryBase
    {
        /// <summary>
        /// Points at this object so that Add and Contains go through DictionaryBase's IDictionary
        /// implementation, which stores into the inner hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ApplicationBookingModuleHistories()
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

        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;
            // A null parent keeps whatever parent was stored before, so a later Init can change
            // only the root.
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            this.InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            // Loading runs only on an empty collection, so calling Init again on a filled
            // collection does not reload or duplicate entries.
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
                // The parent must be set before this runs, because both its type and its
                // identification feed the query.
                DataTable table = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in table.Rows)
                {
                    ApplicationBookingModuleHistory member = this.CreateMember(row);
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

        internal void AddMemberToCollection(ApplicationBookingModuleHistory Obj)
        {
            // The stamp version is the key, so two rows with the same version make the hashtable's
            // Add throw an ArgumentException.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        public ApplicationBookingModuleHistory this[int index]
        {
            get
            {
                // Counting starts at -1 so the first entry visited is position 0. Positions follow
                // hashtable enumeration order, not load order, and a negative or too-large index
                // returns null.
                int num = -1;
                ApplicationBookingModuleHistory current = null;
                ApplicationBookingModuleHistoriesEnumerator enumerator = this.GetEnumerator();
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

        private ApplicationBookingModuleHistoriesEnumerator GetEnumerator()
        {
            return new ApplicationBookingModuleHistoriesEnumerator(base.GetEnumerator());
        }

        public ApplicationBookingModuleHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        private ApplicationBookingModuleHistory TimeStamp(DateTime TimeStamp)
        {
            ApplicationBookingModuleHistory current = null;
            ApplicationBookingModuleHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                // DateTime.Equals compares ticks, so only an exact stamp matches, and the first
                // match in enumeration order wins.
                if ((current != null) && current.StampTime.Equals(TimeStamp))
                {
                    return current;
                }
            }
            return null;

        }

        public ApplicationBookingModuleHistory GetHistoryByVersion(int Version)
        {
            ApplicationBookingModuleHistory current = null;
            ApplicationBookingModuleHistoriesEnumerator enumerator = this.GetEnumerator();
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

        protected internal ApplicationBookingModuleHistory CreateMember(DataRow dr)
        {
            // The factory may return null, in which case no stamp is read and GetMembers skips the
            // row.
            ApplicationBookingModuleHistory member = this.m_Root.Factory.CreateApplicationBookingModuleHistory(this.m_Root, this.m_Parent);
            if (member != null)
            {
                member.RefreshStamp(dr);
            }
            return member;
        }

        public class ApplicationBookingModuleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ApplicationBookingModuleHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ApplicationBookingModuleHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // Every base entry is a DictionaryEntry whose Value is the history object
                    // added by AddMemberToCollection.
                    return (ApplicationBookingModuleHistory)((DictionaryEntry)current).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
