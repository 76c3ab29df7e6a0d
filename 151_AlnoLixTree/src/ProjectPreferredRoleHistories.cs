using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
     /// <summary>
    /// The ProjectPreferredRoleHistories class represents a dictionary of ProjectPreferredRoleHistory entries
    /// The Key value for the contents of the dictionary is the version of each entry (StampVersion)
    /// </summary>
    public class ProjectPreferredRoleHistories : DictionaryBase
    {
        /// <summary>
        /// Aliases this instance through its IDictionary view, so Add and Contains go through
        /// DictionaryBase and its key and value checks.
        /// </summary>
        private IDictionary m_diction;    // Holds the collection items

        private Root m_Root;
        private DataObjectBase m_Parent;

        //-------           Constructors                ---------//

        /// <summary>
        /// Creates a new, empty instance of a ProjectPreferredRoleHistory list
        /// </summary>
        internal ProjectPreferredRoleHistories()
        {
            m_diction = this;

        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {
            return;
        }

        /// <summary>
        /// This function initializes the collection in preparation to use the collection
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
                m_Parent = Parent;
            InitializeCollection();
        }

        /// <summary>
        /// This function initializes the collection
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Loading happens only while the collection is empty, so a second Init with entries
            // already present does not reload or refresh them.
            if (this.Count == 0)
            {
                GetMembers();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This function loads the collection items
        /// </summary>
        private void GetMembers()
        {
            try
            {
                // The parent identification is upper-cased before the lookup, so differently cased
                // identifiers select the same history rows.
                DataTable IDs = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ProjectPreferredRoleHistory obj;

                foreach (DataRow dr in IDs.Rows)
                {
                    obj = CreateMember(dr);
                    if (obj != null)
                    {
                        AddMemberToCollection(obj);
                    }
                }

            }
            catch (Exception e)
            {
                // Rethrowing the caught exception this way resets its stack trace to this method.
                throw e;
            }
        }

        /// <summary>
        /// This is a private function to add an object to the collection.
        /// </summary>
        internal void AddMemberToCollection(ProjectPreferredRoleHistory Obj)
        {
            // Keyed by StampVersion, so a second entry with the same version makes Add throw and
            // stops the rest of the load.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// This function returns an indexed member of the collection
        /// </summary>
        public ProjectPreferredRoleHistory this[int index]
        {
            get
            {
                // Starts at -1 so the first entry visited gets position 0; an index below zero or
                // past the end returns null instead of throwing.
                int count = -1;
                ProjectPreferredRoleHistory obj = null;

                // Position follows the hash table's enumeration order, not the version or
                // timestamp order.
                ProjectPreferredRoleHistoriesEnumerator iEnum = GetEnumerator();
                while (iEnum.MoveNext())
                {
                    count++;
                    obj = iEnum.Current;
                    if (count == index)
                    {
                        return obj;
                    }
                }

                return null;
            }
        }

        private ProjectPreferredRoleHistoriesEnumerator GetEnumerator()
        {
            return new ProjectPreferredRoleHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Lookup by exact DateTime equality, so a timestamp that differs in any tick finds no
        /// entry.
        /// </summary>
        public ProjectPreferredRoleHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// This function returns a history entry with the timestamp value given
        /// </summary>
        private ProjectPreferredRoleHistory TimeStamp(DateTime TimeStamp)
        {
            ProjectPreferredRoleHistory obj = null;

            ProjectPreferredRoleHistoriesEnumerator iEnum = GetEnumerator();
            while (iEnum.MoveNext())
            {
                obj = iEnum.Current;
                if (obj != null)
                {
                    if (obj.StampTime.Equals(TimeStamp))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This function returns a history event based on the version of the entry.
        /// </summary>
        public ProjectPreferredRoleHistory GetHistoryByVersion(Int32 Version)
        {
            ProjectPreferredRoleHistory obj = null;

            ProjectPreferredRoleHistoriesEnumerator iEnum = GetEnumerator();
            while (iEnum.MoveNext())
            {
                obj = iEnum.Current;
                // Unlike the timestamp lookup there is no null check, so a stored null value would
                // throw here.
                if (obj.StampVersion == Version)
                {
                    return obj;
                }
            }
            return null;
        }


        protected internal ProjectPreferredRoleHistory CreateMember(DataRow dr)
        {
            // A null from the factory is passed back unchanged, and GetMembers then skips that
            // row.
            ProjectPreferredRoleHistory obj = m_Root.Factory.CreateProjectPreferredRoleHistory(m_Root, m_Parent);
            if (obj != null)
                obj.RefreshStamp(dr);
            return obj;
        }

        public class ProjectPreferredRoleHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ProjectPreferredRoleHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public ProjectPreferredRoleHistory Current
            {
                get
                {
                    // The base enumerator yields DictionaryEntry pairs; only the stored value is
                    // handed out.
                    DictionaryEntry entry = (DictionaryEntry)baseEnumerator.Current;
                    return (ProjectPreferredRoleHistory)entry.Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

    }
}
