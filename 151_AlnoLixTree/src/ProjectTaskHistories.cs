/*
 * Holds the history versions of a parent object, loaded once into a dictionary keyed by
 * StampVersion, with lookups by position, exact timestamp and version. Loading starts from Init,
 * which records the Root and the parent and, through InitializeCollection, calls GetMembers only
 * if nothing has been loaded. GetMembers passes the parent's object type and upper-cased
 * identification to Root.Data.SelectHistoryIDs and turns each returned row into a history object
 * via CreateMember. The three lookups scan the same typed enumerator from the start on every call.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace AlnoLix.Tree
{
    public class ProjectTaskHistories : DictionaryBase
    {
        /// <summary>
        /// IDictionary view of this same instance, needed because DictionaryBase implements Add and
        /// Contains explicitly.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ProjectTaskHistories()
        {
            m_diction = this;
        }

        public Boolean Contains(Int64 key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        /// <summary>
        /// A null Parent keeps the previous m_Parent; since GetMembers reads the parent, callers
        /// must pass one at least on the first call.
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
        /// True means a query ran. An already filled collection is not reloaded, and a query that
        /// found no rows leaves it empty, so the next Init queries again.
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
                DataTable dtb = m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in dtb.Rows)
                {
                    // A null from CreateMember is dropped rather than stored.
                    ProjectTaskHistory member = CreateMember(row);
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

        internal void AddMemberToCollection(ProjectTaskHistory Obj)
    	{
            // Versions must be unique: a second member with the same StampVersion makes Add throw
            // ArgumentException and stops the load, with the earlier members kept.
            this.m_diction.Add(Obj.StampVersion, Obj);
    	}
        /// <summary>
        /// The index counts entries as the enumerator yields them, starting at 0 because num starts
        /// at -1 and is incremented first; hashtable order is not insertion or version order. A
        /// negative index, or one not below Count, returns null, e.g. index 5 among four members.
        /// </summary>
        public AlnoLix.Tree.ProjectTaskHistory this[int index]
        {
            get
            {
                int num = -1;
                AlnoLix.Tree.ProjectTaskHistory Obj = null;
                AlnoLix.Tree.ProjectTaskHistories.ProjectTaskHistoriesEnumerator enumerator = this.GetEnumerator();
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

        private ProjectTaskHistoriesEnumerator GetEnumerator()
        {
            return new ProjectTaskHistoriesEnumerator(base.GetEnumerator());
        }
        public AlnoLix.Tree.ProjectTaskHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Equality is DateTime.Equals on ticks, so only an exact timestamp matches; otherwise the
        /// result is null.
        /// </summary>
        private AlnoLix.Tree.ProjectTaskHistory TimeStamp(DateTime TimeStamp)
        {
            AlnoLix.Tree.ProjectTaskHistory Obj = null;
            AlnoLix.Tree.ProjectTaskHistories.ProjectTaskHistoriesEnumerator enumerator = this.GetEnumerator();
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
        /// Linear search for an equal StampVersion, giving null when it is absent.
        /// </summary>
        public AlnoLix.Tree.ProjectTaskHistory GetHistoryByVersion(int Version)
        {
            AlnoLix.Tree.ProjectTaskHistory Obj = null;
            AlnoLix.Tree.ProjectTaskHistories.ProjectTaskHistoriesEnumerator enumerator = this.GetEnumerator();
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
        /// Root.Factory builds the object for the parent of this collection, RefreshStamp fills it
        /// from the row, and a null from the factory is handed back for GetMembers to skip.
        /// </summary>
        protected internal ProjectTaskHistory CreateMember(DataRow dr)
        {
            ProjectTaskHistory obj = m_Root.Factory.CreateProjectTaskHistory(m_Root, this.m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }
        #region Class ProjectTaskHistoriesEnumerator 

        /// <summary>
        /// Yields typed values from the base enumerator's DictionaryEntry items. It shares that
        /// enumerator's rules, so it fails if the collection changes mid-walk or if Current is read
        /// outside a valid position.
        /// </summary>
        public class ProjectTaskHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ProjectTaskHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public Boolean MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public AlnoLix.Tree.ProjectTaskHistory Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    DictionaryEntry entry = (DictionaryEntry)o;
                    return (AlnoLix.Tree.ProjectTaskHistory)entry.Value;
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
