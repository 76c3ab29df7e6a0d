/*
 * Holds the history objects of one parent DataObjectBase in the DictionaryBase hashtable, keyed by
 * StampVersion. Init stores the Root and the parent, then loads once from
 * Root.Data.SelectHistoryIDs, turning each row into a member through Root.Factory and
 * RefreshStamp. Access by index, by StampTime or by version walks the nested enumerator linearly
 * and returns null when nothing matches.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Data;

    public class ApplicationPlanningRegisterredRolePermissionHistories : DictionaryBase
    {
        /// <summary>
        /// Refers to this instance through IDictionary, so Add and Contains use DictionaryBase's
        /// explicit interface members and its inner Hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ApplicationPlanningRegisterredRolePermissionHistories()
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
        /// Required before lookups or CreateMember, which read m_Root. Passing a null Parent keeps
        /// the previously stored one.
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
        /// Queries only when Count is zero, which keeps repeated Init calls from adding duplicates.
        /// The return value tells whether a load ran. An empty result leaves Count at zero, so a
        /// later Init queries again.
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
                // The parent is identified to the query by its type and its upper-cased
                // identification string. Rows for which the factory gives null add nothing.
                DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in dt.Rows)
                {
                    ApplicationPlanningRegisterredRolePermissionHistory child = this.CreateMember(row);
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
        /// A duplicate StampVersion makes Hashtable.Add throw ArgumentException, which stops the
        /// load part-way and propagates out of Init.
        /// </summary>
        internal void AddMemberToCollection(ApplicationPlanningRegisterredRolePermissionHistory Obj)
        {
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Counts through the enumeration, whose order is the Hashtable's and not the order of
        /// loading. Example: with two members, index 1 returns the second one enumerated, and index
        /// 2 or any negative index returns null.
        /// </summary>
        public ApplicationPlanningRegisterredRolePermissionHistory this[int index]
        {
            get
            {
                int i = -1;
                ApplicationPlanningRegisterredRolePermissionHistory Adr = null;
                ApplicationPlanningRegisterredRolePermissionHistoriesEnumerator Enumerator = this.GetEnumerator();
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

        private ApplicationPlanningRegisterredRolePermissionHistoriesEnumerator GetEnumerator()
        {
            return new ApplicationPlanningRegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
        }

        public ApplicationPlanningRegisterredRolePermissionHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Returns the first member whose StampTime equals the argument, or null when none does.
        /// </summary>
        private ApplicationPlanningRegisterredRolePermissionHistory TimeStamp(DateTime TimeStamp)
        {
            ApplicationPlanningRegisterredRolePermissionHistory Adr = null;
            ApplicationPlanningRegisterredRolePermissionHistoriesEnumerator Enumerator = this.GetEnumerator();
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
        /// Compares each member's StampVersion with the argument in enumeration order instead of
        /// using the key, and returns null when no member matches.
        /// </summary>
        public ApplicationPlanningRegisterredRolePermissionHistory GetHistoryByVersion(int Version)
        {
            ApplicationPlanningRegisterredRolePermissionHistory Adr = null;
            ApplicationPlanningRegisterredRolePermissionHistoriesEnumerator Enumerator = this.GetEnumerator();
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

        /// <summary>
        /// The factory builds the member with the stored Root and parent, and only its stamp comes
        /// from the row here. A null from the factory is returned unchanged.
        /// </summary>
        protected internal ApplicationPlanningRegisterredRolePermissionHistory CreateMember(DataRow dr)
        {
            ApplicationPlanningRegisterredRolePermissionHistory child = this.m_Root.Factory.CreateApplicationPlanningRegisterredRolePermissionHistory(this.m_Root, this.m_Parent);
            if (child != null)
            {
                child.RefreshStamp(dr);
            }
            return child;
        }

        public class ApplicationPlanningRegisterredRolePermissionHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ApplicationPlanningRegisterredRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Each underlying entry is a DictionaryEntry, whose version key is discarded while its
            /// value is cast to the history type.
            /// </summary>
            public ApplicationPlanningRegisterredRolePermissionHistory Current
            {
                get
                {
                    object o = this.baseEnumerator.Current;
                    return (ApplicationPlanningRegisterredRolePermissionHistory)((DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
