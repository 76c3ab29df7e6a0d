/*
 * Keeps the history entries of one parent object in a DictionaryBase keyed by each entry's
 * StampVersion. Init records the root and parent and triggers a load only when nothing is held
 * yet. The load asks Root.Data.SelectHistoryIDs for rows of the parent's object type and
 * upper-cased identification. Each row becomes an entry through the root's factory and
 * RefreshStamp. Lookups by position, time stamp or version walk the dictionary through the nested
 * enumerator, so each one is linear in the count.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Collections;
    using System.Data;

    public class ApplicationPlanningRoleHistories : DictionaryBase
    {
        /// <summary>
        /// Refers to the object itself, so Add and Contains use DictionaryBase's IDictionary
        /// implementation backed by its inner hashtable.
        /// </summary>
        private IDictionary m_diction;
        private DataObjectBase m_Parent;
        private Root m_Root;

        internal ApplicationPlanningRoleHistories()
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
        /// Passing a null Parent keeps whatever parent was set before. With no parent ever set,
        /// GetMembers throws NullReferenceException when it reads m_Parent.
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
        /// Returns true only when it loaded. A collection that already holds entries is left
        /// untouched and returns false.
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
        /// Null results from the factory are dropped. A repeated StampVersion across rows makes the
        /// dictionary Add throw ArgumentException, and that exception leaves Init.
        /// </summary>
        private void GetMembers()
        {
            try
            {
                DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    ApplicationPlanningRoleHistory Obj = this.CreateMember(dr);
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

        internal void AddMemberToCollection(ApplicationPlanningRoleHistory Obj)
        {
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// The position follows hashtable enumeration order, not insertion or version order. For
        /// two entries, index 1 gives the second one visited, and index 2 or -1 gives null.
        /// </summary>
        public ApplicationPlanningRoleHistory this[int index]
        {
            get
            {
                int I = -1;
                ApplicationPlanningRoleHistory ReturnValue = null;
                ApplicationPlanningRoleHistories.ApplicationPlanningRoleHistoriesEnumerator ObjectEnumerator = this.GetEnumerator();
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

        private ApplicationPlanningRoleHistoriesEnumerator GetEnumerator()
        {
            return new ApplicationPlanningRoleHistoriesEnumerator(base.GetEnumerator());
        }

        public ApplicationPlanningRoleHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Takes the first entry whose StampTime.Equals the requested value, with no closest-match
        /// fallback, and returns null otherwise.
        /// </summary>
        private ApplicationPlanningRoleHistory TimeStamp(DateTime TimeStamp)
        {
            ApplicationPlanningRoleHistory ReturnValue = null;
            ApplicationPlanningRoleHistories.ApplicationPlanningRoleHistoriesEnumerator ObjectEnumerator = this.GetEnumerator();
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
        /// Walks all entries comparing StampVersion with Version, although that value is also the
        /// dictionary key. Returns null when no entry matches.
        /// </summary>
        public ApplicationPlanningRoleHistory GetHistoryByVersion(int Version)
        {
            ApplicationPlanningRoleHistory ReturnValue = null;
            ApplicationPlanningRoleHistories.ApplicationPlanningRoleHistoriesEnumerator ObjectEnumerator = this.GetEnumerator();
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
        /// RefreshStamp has to load the stamp from the row before the entry is added, because
        /// AddMemberToCollection keys it by StampVersion.
        /// </summary>
        protected internal ApplicationPlanningRoleHistory CreateMember(DataRow dr)
        {
            ApplicationPlanningRoleHistory nApplicationPlanningRoleHistory;
            nApplicationPlanningRoleHistory = this.m_Root.Factory.CreateApplicationPlanningRoleHistory(this.m_Root, this.m_Parent);
            if (nApplicationPlanningRoleHistory != null)
            {
                nApplicationPlanningRoleHistory.RefreshStamp(dr);
            }
            return nApplicationPlanningRoleHistory;
        }

        /// <summary>
        /// Turns each DictionaryEntry from the base enumerator into its value, so callers get
        /// history entries directly. Reading Current before MoveNext, or after MoveNext returns
        /// false, throws.
        /// </summary>
        public class ApplicationPlanningRoleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ApplicationPlanningRoleHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ApplicationPlanningRoleHistory Current
            {
                get
                {
                    DictionaryEntry entry = (DictionaryEntry)this.baseEnumerator.Current;
                    return (ApplicationPlanningRoleHistory)entry.Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
