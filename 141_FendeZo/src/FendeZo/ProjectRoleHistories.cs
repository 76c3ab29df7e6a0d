/*
 * Holds the history entries of one parent data object for COM clients, keyed by each entry's
 * StampVersion. Init stores the parent and, only while the collection is empty, asks
 * m_Root.Data.SelectHistoryIDs for the parent's history rows. CreateMember turns each row into a
 * ProjectRoleHistory. Lookups by position, time stamp or version all walk the same typed
 * enumerator, which unwraps the values of the underlying DictionaryBase table, so each lookup is a
 * linear scan.
 */
namespace FendeZo
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("02d11d9b-71fc-429e-a3c8-f8ab236b3b62")]
    [ComVisible(true)]
    [Description("The history collection object for data type ProjectRole")]
    public class ProjectRoleHistories : DictionaryBase
    {
        /// <summary>
        /// Points at this same instance, so Add and Contains go through DictionaryBase's
        /// IDictionary view and its OnValidate/OnInsert hooks.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// Set by Init; GetMembers reads its object type and identification, so it must be set
        /// before the first load.
        /// </summary>
        private DataObjectBase m_Parent;

        internal ProjectRoleHistories(Root root)
        {
            m_diction = this;
            m_Root = root;
        }

        [DispId(50000)]
        [Description("Tests if the member with the long/Key key is contained in this collection.")]
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Hides DictionaryBase.Clear with a no-op, so once filled the collection keeps its entries
        /// and a later Init will not reload them.
        /// </summary>
        [DispId(50001)]
        [Description("This method is empty and does nothing. It prevents from being executed.")]
        public new void Clear()
        {
        }

        [DispId(50002)]
        [Description("Init the collection with the object related to the parent only")]
        public void Init(DataObjectBase Parent)
        {
            try
            {
                // A null Parent keeps whatever parent was stored before; on a new collection
                // m_Parent then stays null, GetMembers fails, and the failure is rethrown wrapped
                // in COMTreeException.
                if (Parent != null)
                    m_Parent = Parent;
                InitializeCollection();
            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }

        protected virtual bool InitializeCollection()
        {
            // A non-empty collection is never refilled: a second Init returns false here without
            // reading the data again.
            if (Count != 0)
                return false;

            GetMembers();
            return true;
        }

        private void GetMembers()
        {
            // The parent's identification is turned into an upper-case string before it is passed,
            // with the object type, as the history filter.
            DataTable table = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
            foreach (DataRow row in table.Rows)
            {
                ProjectRoleHistory member = CreateMember(row);
                if (member != null)
                    AddMemberToCollection(member);
            }
        }

        internal void AddMemberToCollection(ProjectRoleHistory Obj)
        {
            // Keyed by StampVersion; a second entry with an equal version makes the underlying
            // Hashtable throw, which inside Init comes out as COMTreeException.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        [DispId(50010)]
        [Description("Returns a ProjectRoleHistory by index. Returns null if no ProjectRoleHistory with the given index was found.")]
        public ProjectRoleHistory Item(int index)
        {
            // Positions follow the Hashtable's enumeration order, not load order; index 0 is the
            // first entry enumerated, and a negative index or one at or past Count returns null.
            int position = -1;
            ProjectRoleHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                position++;
                if (position == index)
                    return enumerator.Current;
            }
            return null;
        }

        private new ProjectRoleHistoriesEnumerator GetEnumerator()
        {
            return new ProjectRoleHistoriesEnumerator(base.GetEnumerator());
        }

        [DispId(50011)]
        [Description("Returns a ProjectRoleHistory by time stamp.Returns null if no ProjectRoleHistory with the correct timestamp was found.")]
        public ProjectRoleHistory ItemByTime(DateTime Index)
        {
            return TimeStamp(Index);
        }

        private ProjectRoleHistory TimeStamp(DateTime stamp)
        {
            ProjectRoleHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                ProjectRoleHistory member = enumerator.Current;
                // Returns the first entry, in enumeration order, whose StampTime equals the given
                // value exactly.
                if (member != null && member.StampTime.Equals(stamp))
                    return member;
            }
            return null;
        }

        [DispId(50012)]
        [Description("Returns a ProjectRoleHistory by version. Returns null if no ProjectRoleHistory with the given version was found.")]
        public ProjectRoleHistory GetHistoryByVersion(int Version)
        {
            ProjectRoleHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                ProjectRoleHistory member = enumerator.Current;
                // Compares StampVersion, the same value used as the dictionary key, against
                // Version; the first match wins.
                if (member.StampVersion == Version)
                    return member;
            }
            return null;
        }

        protected internal ProjectRoleHistory CreateMember(DataRow dr)
        {
            // Each member gets the same root and parent as the collection, and RefreshStamp reads
            // the row into it before it is keyed.
            ProjectRoleHistory member = new ProjectRoleHistory(m_Root, m_Parent);
            member.RefreshStamp(dr);
            return member;
        }

        /// <summary>
        /// Typed wrapper over the dictionary enumerator, so callers get ProjectRoleHistory values
        /// instead of DictionaryEntry pairs.
        /// </summary>
        public class ProjectRoleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ProjectRoleHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ProjectRoleHistory Current
            {
                get
                {
                    // Each dictionary entry's Value is the history object; reading Current before
                    // MoveNext or after the end throws from the base enumerator.
                    return (ProjectRoleHistory)((DictionaryEntry)baseEnumerator.Current).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
