/*
 * Holds the history entries of one parent object in a DictionaryBase keyed by each entry's
 * StampVersion. Init stores the root and parent, then loads only if the collection is empty.
 * Loading asks Root.Data.SelectHistoryIDs for rows matching the parent's object type and
 * upper-cased identification. Each row becomes an entry through the root's factory and
 * RefreshStamp. Lookups by position, time stamp or version all walk the dictionary through the
 * nested enumerator, so each one costs time in proportion to the count.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Collections;
    using System.Data;

    public class ApplicationPlanningHistories : DictionaryBase
    {
        /// <summary>
        /// Points at the object itself, so Add and Contains go through DictionaryBase's IDictionary
        /// implementation and its inner hashtable.
        /// </summary>
        private IDictionary m_diction;
        private DataObjectBase m_Parent;
        private Root m_Root;

        internal ApplicationPlanningHistories()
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
        /// A null Parent keeps any earlier parent. If no parent was ever set, GetMembers
        /// dereferences a null m_Parent and throws NullReferenceException.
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
        /// Loads only when empty, so a second Init on a filled collection keeps the existing
        /// entries and returns false.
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

        /// <summary>
        /// Rows for which the factory returns null are skipped. Two rows with the same StampVersion
        /// make the dictionary Add throw ArgumentException, which propagates out of Init.
        /// </summary>
        private void GetMembers()
        {
            try
            {
                DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    ApplicationPlanningHistory Obj = this.CreateMember(dr);
                    if (Obj != null)
                    {
                        this.AddMemberToCollection(Obj);
                    }
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal void AddMemberToCollection(ApplicationPlanningHistory Obj)
        {
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Counts entries in the hashtable's enumeration order, which is not insertion or version
        /// order. With three entries, index 2 returns the third one visited, and index 3 or any
        /// negative index returns null.
        /// </summary>
        public ApplicationPlanningHistory this[int index]
        {
            get
            {
                int I = -1;
                ApplicationPlanningHistory ReturnValue = null;
                ApplicationPlanningHistories.ApplicationPlanningHistoriesEnumerator ObjectEnumerator = this.GetEnumerator();
                while (ObjectEnumerator.MoveNext())
                {
                    I++;
                    ReturnValue = ObjectEnumerator.Current;
                    if (I == index)
                    {
                        return ReturnValue;
                    }
                }
                return null;
            }
        }

        private ApplicationPlanningHistoriesEnumerator GetEnumerator()
        {
            return new ApplicationPlanningHistoriesEnumerator(base.GetEnumerator());
        }

        public ApplicationPlanningHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Returns the first entry whose StampTime.Equals the given value. There is no nearest-time
        /// search, and the result is null when nothing matches.
        /// </summary>
        private ApplicationPlanningHistory TimeStamp(DateTime TimeStamp)
        {
            ApplicationPlanningHistory ReturnValue = null;
            ApplicationPlanningHistories.ApplicationPlanningHistoriesEnumerator ObjectEnumerator = this.GetEnumerator();
            while (ObjectEnumerator.MoveNext())
            {
                ReturnValue = ObjectEnumerator.Current;
                if ((ReturnValue != null) && ReturnValue.StampTime.Equals(TimeStamp))
                {
                    return ReturnValue;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans every entry instead of using the dictionary key, comparing StampVersion with
        /// Version, and returns null when none matches.
        /// </summary>
        public ApplicationPlanningHistory GetHistoryByVersion(int Version)
        {
            ApplicationPlanningHistory ReturnValue = null;
            ApplicationPlanningHistories.ApplicationPlanningHistoriesEnumerator ObjectEnumerator = this.GetEnumerator();
            while (ObjectEnumerator.MoveNext())
            {
                ReturnValue = ObjectEnumerator.Current;
                if (ReturnValue.StampVersion == Version)
                {
                    return ReturnValue;
                }
            }
            return null;
        }

        /// <summary>
        /// RefreshStamp must fill the stamp before AddMemberToCollection runs, because the
        /// dictionary key is read from StampVersion.
        /// </summary>
        protected internal ApplicationPlanningHistory CreateMember(DataRow dr)
        {
            ApplicationPlanningHistory nApplicationPlanningHistory;
            nApplicationPlanningHistory = this.m_Root.Factory.CreateApplicationPlanningHistory(this.m_Root, this.m_Parent);
            if (nApplicationPlanningHistory != null)
            {
                nApplicationPlanningHistory.RefreshStamp(dr);
            }
            return nApplicationPlanningHistory;
        }

        /// <summary>
        /// Unwraps each DictionaryEntry to its value, so callers see history entries rather than
        /// key-value pairs. Current fails if read before MoveNext or after MoveNext returns false.
        /// </summary>
        public class ApplicationPlanningHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ApplicationPlanningHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ApplicationPlanningHistory Current
            {
                get
                {
                    DictionaryEntry entry = (DictionaryEntry)this.baseEnumerator.Current;
                    return (ApplicationPlanningHistory)entry.Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
