/*
 * A collection of history objects for one parent DataObjectBase, stored in the DictionaryBase
 * hashtable and keyed by each member's StampVersion. Init records the Root and the parent, then
 * fills the collection once from the rows that Root.Data.SelectHistoryIDs returns. Each row
 * becomes a member through Root.Factory and RefreshStamp. Lookups by position, by StampTime and by
 * version all walk the typed enumerator, so each one is a linear scan.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Data;

    public class ApplicationPlanningPreferredRoleHistories : DictionaryBase
    {
        /// <summary>
        /// Holds this instance as IDictionary, so Add and Contains go through DictionaryBase's
        /// explicit interface members and into its inner Hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ApplicationPlanningPreferredRoleHistories()
        {
            this.m_diction = this;
        }

        public bool Contains(long key)
        {
            return this.m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Must run before any lookup or CreateMember, because m_Root is dereferenced there. A null
        /// Parent keeps any parent stored earlier.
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
        /// Loads only while the collection is empty, so a second Init does not add the same
        /// versions again. Returns whether a load was attempted. If the first query returned no
        /// rows, the next Init queries again.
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

        private void GetMembers()
        {
            try
            {
                // The parent's identification is passed as an upper-case string. One member is
                // built per returned row, and rows for which the factory gives null are skipped.
                DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in dt.Rows)
                {
                    ApplicationPlanningPreferredRoleHistory child = this.CreateMember(row);
                    if (child != null)
                    {
                        this.AddMemberToCollection(child);
                    }
                }
            }
            catch (Exception erreur)
            {
                throw erreur;
            }
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException when two rows produce the same StampVersion, and
        /// that exception ends GetMembers and reaches the caller of Init.
        /// </summary>
        internal void AddMemberToCollection(ApplicationPlanningPreferredRoleHistory Obj)
        {
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Positions follow the Hashtable's enumeration order, not insertion or version order.
        /// Example: with three members, index 2 returns the third one enumerated, while index 3 or
        /// -1 returns null.
        /// </summary>
        public ApplicationPlanningPreferredRoleHistory this[int index]
        {
            get
            {
                int i = -1;
                ApplicationPlanningPreferredRoleHistory Adr = null;
                ApplicationPlanningPreferredRoleHistoriesEnumerator Enumerator = this.GetEnumerator();
                while (Enumerator.MoveNext())
                {
                    i++;
                    Adr = Enumerator.Current;
                    if (i == index)
                    {
                        return Adr;
                    }
                }
                return null;
            }
        }

        private ApplicationPlanningPreferredRoleHistoriesEnumerator GetEnumerator()
        {
            return new ApplicationPlanningPreferredRoleHistoriesEnumerator(base.GetEnumerator());
        }

        public ApplicationPlanningPreferredRoleHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Returns the first enumerated member whose StampTime equals the argument, or null when
        /// none matches.
        /// </summary>
        private ApplicationPlanningPreferredRoleHistory TimeStamp(DateTime TimeStamp)
        {
            ApplicationPlanningPreferredRoleHistory Adr = null;
            ApplicationPlanningPreferredRoleHistoriesEnumerator Enumerator = this.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                Adr = Enumerator.Current;
                if ((Adr != null) && Adr.StampTime.Equals(TimeStamp))
                {
                    return Adr;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the values instead of looking up the version key, and returns null when no
        /// member's StampVersion matches.
        /// </summary>
        public ApplicationPlanningPreferredRoleHistory GetHistoryByVersion(int Version)
        {
            ApplicationPlanningPreferredRoleHistory Adr = null;
            ApplicationPlanningPreferredRoleHistoriesEnumerator Enumerator = this.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                Adr = Enumerator.Current;
                if (Adr.StampVersion == Version)
                {
                    return Adr;
                }
            }
            return null;
        }

        protected internal ApplicationPlanningPreferredRoleHistory CreateMember(DataRow dr)
        {
            ApplicationPlanningPreferredRoleHistory child = this.m_Root.Factory.CreateApplicationPlanningPreferredRoleHistory(this.m_Root, this.m_Parent);
            if (child != null)
            {
                child.RefreshStamp(dr);
            }
            return child;
        }

        public class ApplicationPlanningPreferredRoleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ApplicationPlanningPreferredRoleHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            /// <summary>
            /// DictionaryBase yields DictionaryEntry pairs. The key, which is the version, is
            /// dropped and only the value is cast back.
            /// </summary>
            public ApplicationPlanningPreferredRoleHistory Current
            {
                get
                {
                    object o = this.baseEnumerator.Current;
                    return (ApplicationPlanningPreferredRoleHistory)((DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
