/*
 * Gathers the history versions of a parent data object into a dictionary keyed by each version's
 * StampVersion, and answers lookups by position, timestamp or version. Init stores the Root and
 * the parent, then InitializeCollection triggers GetMembers only on an empty collection.
 * GetMembers fetches rows through Root.Data.SelectHistoryIDs using the parent's object type and
 * upper-case identification, and CreateMember has Root.Factory build and stamp one history object
 * per row. All lookups share the typed enumerator and scan linearly.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace AlnoLix.Tree
{
    public class ProjectStringHierarchyMemberHistories : DictionaryBase
    {
        /// <summary>
        /// This instance typed as IDictionary; DictionaryBase implements the IDictionary members
        /// explicitly, so Add and Contains are only callable through this reference.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ProjectStringHierarchyMemberHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// Key test against the stored StampVersion keys.
        /// </summary>
        public Boolean Contains(Int64 key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Parent is kept only when non-null, and GetMembers dereferences it, so the first Init
        /// needs a real parent.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;

            if (Parent != null)
            {
                m_Parent = Parent;
            }
            this.InitializeCollection();
        }

        /// <summary>
        /// Queries only while Count is 0 and reports whether it did. A non-empty collection is
        /// never reloaded by a later Init, while an empty query result lets the next Init try
        /// again.
        /// </summary>
        protected virtual Boolean InitializeCollection()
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
                // The parent's Guid goes to the data layer as an upper-case string.
                DataTable dtb = m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in dtb.Rows)
                {
                    // Rows for which the factory yields no object are not stored.
                    ProjectStringHierarchyMemberHistory member = CreateMember(row);
                    if (member != null)
                    {
                        this.AddMemberToCollection(member);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
         }

        internal void AddMemberToCollection(ProjectStringHierarchyMemberHistory Obj)
    	{
            // A repeated StampVersion makes Add throw ArgumentException, which ends the load and
            // leaves the rows added before it in place.
            this.m_diction.Add(Obj.StampVersion, Obj);
    	}
        /// <summary>
        /// Walks the enumerator counting from -1, so index 0 is the first entry yielded; the order
        /// is that of the underlying hashtable, which is not guaranteed to follow insertion or
        /// version. A negative index, or one at least Count, gives null; e.g. with two members
        /// index 1 is the second entry yielded and index 2 is null.
        /// </summary>
        public AlnoLix.Tree.ProjectStringHierarchyMemberHistory this[int index]
        {
            get
            {
                int num = -1;
                AlnoLix.Tree.ProjectStringHierarchyMemberHistory Obj = null;
                AlnoLix.Tree.ProjectStringHierarchyMemberHistories.ProjectStringHierarchyMemberHistoriesEnumerator enumerator = this.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    num++;
                    Obj = enumerator.Current;
                    if (num == index)
                    {
                        return Obj;
                    }
                }
                return null;
            }
        }

        private ProjectStringHierarchyMemberHistoriesEnumerator GetEnumerator()
        {
            return new ProjectStringHierarchyMemberHistoriesEnumerator(base.GetEnumerator());
        }
        public AlnoLix.Tree.ProjectStringHierarchyMemberHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Matches StampTime with DateTime.Equals, that is equal ticks; the first match is
        /// returned, and none gives null.
        /// </summary>
        private AlnoLix.Tree.ProjectStringHierarchyMemberHistory TimeStamp(DateTime TimeStamp)
        {
            AlnoLix.Tree.ProjectStringHierarchyMemberHistory Obj = null;
            AlnoLix.Tree.ProjectStringHierarchyMemberHistories.ProjectStringHierarchyMemberHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Obj = enumerator.Current;
                if (Obj != null)
                {
                    if (Obj.StampTime.Equals(TimeStamp))
                    {
                        return Obj;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first member with an equal StampVersion, or null; stored values cannot be
        /// null because AddMemberToCollection reads StampVersion from each.
        /// </summary>
        public AlnoLix.Tree.ProjectStringHierarchyMemberHistory GetHistoryByVersion(int Version)
        {
            AlnoLix.Tree.ProjectStringHierarchyMemberHistory Obj = null;
            AlnoLix.Tree.ProjectStringHierarchyMemberHistories.ProjectStringHierarchyMemberHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Obj = enumerator.Current;
                if (Obj.StampVersion == Version)
                {
                    return Obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the object via Root.Factory for this collection's parent and fills it with
        /// RefreshStamp; a null result is returned unchanged and GetMembers skips it.
        /// </summary>
        protected internal ProjectStringHierarchyMemberHistory CreateMember(DataRow dr)
        {
            ProjectStringHierarchyMemberHistory obj = m_Root.Factory.CreateProjectStringHierarchyMemberHistory(m_Root, this.m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }
        #region Class ProjectStringHierarchyMemberHistoriesEnumerator 

        /// <summary>
        /// Wraps the base dictionary enumerator so Current yields the typed history value; changing
        /// the collection during a walk invalidates it, and reading Current before MoveNext or past
        /// the end throws.
        /// </summary>
        public class ProjectStringHierarchyMemberHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ProjectStringHierarchyMemberHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public Boolean MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public AlnoLix.Tree.ProjectStringHierarchyMemberHistory Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // Each base entry is a boxed DictionaryEntry whose Value holds the history
                    // object and whose Key holds its version.
                    DictionaryEntry entry = (DictionaryEntry)o;
                    return (AlnoLix.Tree.ProjectStringHierarchyMemberHistory)entry.Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion
    }
}
