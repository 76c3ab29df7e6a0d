/*
 * Loads the stored history versions of one parent data object into a dictionary and answers
 * lookups over them. Init records the Root and the parent, and only while the collection is empty
 * it asks Root.Data.SelectHistoryIDs for rows matching the parent's object type and upper-cased
 * identification. Each row becomes a history object that Root.Factory builds and that is stamped
 * from that row, stored under its StampVersion. Lookups by position, by timestamp and by version
 * all walk the same typed enumerator linearly, and they see only what Init has loaded.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace AlnoLix.Tree
{
    public class ProjectSharedStringHistories : DictionaryBase
    {
        /// <summary>
        /// Same instance seen through IDictionary, because DictionaryBase implements Add and
        /// Contains explicitly and they are reachable only through the interface.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ProjectSharedStringHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// Checks the underlying dictionary for the given key; the keys are the StampVersion values
        /// stored by AddMemberToCollection.
        /// </summary>
        public Boolean Contains(Int64 key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        /// <summary>
        /// The first call must pass a non-null Parent: a null one leaves m_Parent as it was, and
        /// GetMembers reads the parent's ObjectType and Identification.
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
        /// Returns true only when it queried. A collection that already has members is left as is,
        /// so calling Init again does not reload it, while a query that returned no rows leaves
        /// Count at 0 and the next Init queries again.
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
                // The parent's Guid is passed to the data layer as an upper-case string.
                DataTable dtb = m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in dtb.Rows)
                {
                    // Rows for which the factory yields no object are skipped.
                    ProjectSharedStringHistory member = CreateMember(row);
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

        internal void AddMemberToCollection(ProjectSharedStringHistory Obj)
    	{
            // Keyed by StampVersion: two rows with the same version make Add throw
            // ArgumentException, which ends GetMembers partway with the earlier rows already
            // added.
            this.m_diction.Add(Obj.StampVersion, Obj);
    	}
        /// <summary>
        /// Positional access by walking the enumeration; num starts at -1 and is incremented before
        /// the comparison, so index 0 returns the first entry. Positions follow the enumeration
        /// order of the hashtable behind DictionaryBase, which is not guaranteed to match insertion
        /// or version order. An index below 0 or at or beyond Count returns null, e.g. with three
        /// members index 3 gives null.
        /// </summary>
        public AlnoLix.Tree.ProjectSharedStringHistory this[int index]
        {
            get
            {
                int num = -1;
                AlnoLix.Tree.ProjectSharedStringHistory Obj = null;
                AlnoLix.Tree.ProjectSharedStringHistories.ProjectSharedStringHistoriesEnumerator enumerator = this.GetEnumerator();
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

        private ProjectSharedStringHistoriesEnumerator GetEnumerator()
        {
            return new ProjectSharedStringHistoriesEnumerator(base.GetEnumerator());
        }
        public AlnoLix.Tree.ProjectSharedStringHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Returns the first member whose StampTime equals the argument under DateTime.Equals,
        /// which compares ticks, so the value must match to the tick; no match gives null.
        /// </summary>
        private AlnoLix.Tree.ProjectSharedStringHistory TimeStamp(DateTime TimeStamp)
        {
            AlnoLix.Tree.ProjectSharedStringHistory Obj = null;
            AlnoLix.Tree.ProjectSharedStringHistories.ProjectSharedStringHistoriesEnumerator enumerator = this.GetEnumerator();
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
        /// Linear scan by StampVersion; stored members are never null because AddMemberToCollection
        /// reads StampVersion from each before storing it.
        /// </summary>
        public AlnoLix.Tree.ProjectSharedStringHistory GetHistoryByVersion(int Version)
        {
            AlnoLix.Tree.ProjectSharedStringHistory Obj = null;
            AlnoLix.Tree.ProjectSharedStringHistories.ProjectSharedStringHistoriesEnumerator enumerator = this.GetEnumerator();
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
        /// The factory receives the Root and this collection's parent, and RefreshStamp copies the
        /// row into the new object; a null from the factory is handed back for GetMembers to skip.
        /// </summary>
        protected internal ProjectSharedStringHistory CreateMember(DataRow dr)
        {
            ProjectSharedStringHistory obj = m_Root.Factory.CreateProjectSharedStringHistory(m_Root, this.m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }
        #region Class ProjectSharedStringHistoriesEnumerator 

        /// <summary>
        /// Typed view over the base dictionary enumerator that yields the stored values instead of
        /// DictionaryEntry pairs; like any hashtable enumerator it becomes invalid if the
        /// collection changes, and Current throws before the first MoveNext or after the last.
        /// </summary>
        public class ProjectSharedStringHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ProjectSharedStringHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public Boolean MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public AlnoLix.Tree.ProjectSharedStringHistory Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // Items of the base enumerator are boxed DictionaryEntry values whose Key is
                    // the version and whose Value is the history object.
                    DictionaryEntry entry = (DictionaryEntry)o;
                    return (AlnoLix.Tree.ProjectSharedStringHistory)entry.Value;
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
