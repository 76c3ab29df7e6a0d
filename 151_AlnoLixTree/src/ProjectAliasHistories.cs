using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// History records of a parent object, keyed by their StampVersion and filled once from the
    /// database on Init.
    /// </summary>
    public class ProjectAliasHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ProjectAliasHistories()
        {
            // All dictionary access goes through the IDictionary view of this instance.
            m_diction = this;
        }

        /// <summary>
        /// Determines whether the collection contains a Member with the key.
        /// </summary>
        /// <param name="key">Collection key.</param>
        /// <returns>True if a Member with the key exists, otherwise false.</returns>
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Initializes the collection with the history of the parent object.
        /// </summary>
        /// <param name="root">Root object.</param>
        /// <param name="Parent">Object whose history is loaded.</param>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null parent keeps whatever parent was set before, so Init can be called again with
            // null.
            if (Parent != null)
                m_Parent = Parent;
            InitializeCollection(); 
        }

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        /// <returns>True if collection was initialized in this call, otherwise false.</returns>
        protected virtual bool InitializeCollection()
        {
            // Loads only when the collection is empty, so later Init calls do not reload or add
            // duplicates.
            if (Count == 0)
            {
                GetMembers();
                return true;                
            }
            return false;
        }

        private void GetMembers()
        {            
            try
            {
                // The parent ID is passed as an upper-case string to the history query.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                ProjectAliasHistory Obj;
                foreach (DataRow dr in dt.Rows)
                {
                    Obj = CreateMember(dr);
                    if (Obj != null)
                        AddMemberToCollection(Obj);                    
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        internal void AddMemberToCollection(ProjectAliasHistory Obj)
        {                        
            // Keyed by StampVersion, so two rows with the same version make Add throw
            // ArgumentException.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Positional access walks the enumerator; cost grows with the index, and the result is
        /// null when the index is out of range.
        /// </summary>
        public ProjectAliasHistory this[int index]
        {
            get
            {
                int i = -1;
                ProjectAliasHistory returnNode = null;
                 ProjectAliasHistories.ProjectAliasHistoriesEnumerator ie = GetEnumerator();
                while (ie.MoveNext())
                {
                    i++;
                    returnNode = ie.Current;
                    if (i == index)
                        return returnNode;
                }
                return null;
            }
        }
        /// <summary>
        /// Enumerator class. Implements a strong One for the collection. (see MSDN documentation on custom collections)
        /// </summary>
        new public class ProjectAliasHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="baseEnum">Collection enumerator.</param>
            public ProjectAliasHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            /// <summary>
            /// Moves the enumerator to the next object in the collection.
            /// </summary>
            /// <returns>False if no more objects exists in the collection.</returns>
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Current collection member.
            /// </summary>
            public ProjectAliasHistory Current
            {
                get
                {
                    object item = baseEnumerator.Current;
                    // The base enumerator yields DictionaryEntry items, so the value has to be
                    // unwrapped here.
                    return (ProjectAliasHistory)((DictionaryEntry)item).Value;
                }
            }

            /// <summary>
            /// Reset enumerator.
            /// </summary>
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        private ProjectAliasHistories.ProjectAliasHistoriesEnumerator GetEnumerator()
        {
            ProjectAliasHistories.ProjectAliasHistoriesEnumerator en;
            en = new ProjectAliasHistories.ProjectAliasHistoriesEnumerator(base.GetEnumerator());
            return en;
        }

        /// <summary>
        /// Get collection member with the given time stamp.
        /// </summary>
        public ProjectAliasHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }
        /// <summary>
        /// Needs an exact DateTime match, including ticks; the first match in enumeration order is
        /// returned, or null.
        /// </summary>
        private ProjectAliasHistory TimeStamp(System.DateTime TimeStamp)
        {
            ProjectAliasHistory node = null;
            ProjectAliasHistories.ProjectAliasHistoriesEnumerator ie = GetEnumerator();
            while (ie.MoveNext())
            {
                node = ie.Current;
                if (node != null)
                {
                    if (node.StampTime.Equals(TimeStamp) == true)
                    {
                        return node;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Scans linearly and returns null when no record has that version.
        /// </summary>
        public ProjectAliasHistory GetHistoryByVersion(int Version)
        {
            ProjectAliasHistory node = null;
            ProjectAliasHistories.ProjectAliasHistoriesEnumerator ie = GetEnumerator();
            while (ie.MoveNext())
            {
                node = ie.Current;
                if (node.StampVersion == Version)
                {
                    return node;
                }
            }
            return null;
        }
        /// <summary>
        /// Factory method. Creates a new instance of ProjectAliasHistory.
        /// </summary>
        /// <param name="dr">DataRow with the ProjectAliasHistory properties.</param>
        /// <returns>ProjectAliasHistory instance.</returns>
        protected internal ProjectAliasHistory CreateMember(DataRow dr)
        {            
            ProjectAliasHistory Obj;
            // The factory may return null, and the caller then skips the row.
            Obj = m_Root.Factory.CreateProjectAliasHistory(m_Root, m_Parent);
            if (Obj != null)
                Obj.RefreshStamp(dr);

            return Obj;
        }
    }
}
