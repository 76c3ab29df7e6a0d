/*
 * Keeps the history records of one parent data object for COM callers, stored in DictionaryBase's
 * table under each record's StampVersion. Init sets the parent and, while nothing is loaded yet,
 * fetches the parent's history rows through m_Root.Data.SelectHistoryIDs. CreateMember builds a
 * RegisterredApplicationHistory for each row. Position, time stamp and version lookups each run a
 * linear scan over the typed enumerator, which pulls the value out of every dictionary entry.
 * Because Clear does nothing, the first successful load fixes the contents for the collection's
 * lifetime.
 */
namespace FendeZo
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("6bd14459-a0a2-45c0-9be3-09e8044d2ba0")]
    [ComVisible(true)]
    [Description("The history collection object for data type RegisterredApplication")]
    public class RegisterredApplicationHistories : DictionaryBase
    {
        /// <summary>
        /// Refers back to this instance, so adds and membership tests use DictionaryBase's
        /// IDictionary implementation with its validation hooks.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// Assigned in Init and read by GetMembers for the object type and identification of the
        /// histories to load.
        /// </summary>
        private DataObjectBase m_Parent;

        internal RegisterredApplicationHistories(Root root)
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
        /// Replaces DictionaryBase.Clear with an empty body, so entries can't be removed; a
        /// repeated Init finds Count above zero and keeps them.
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
                // Passing null leaves the earlier parent in place; if none was ever set, loading
                // fails and the error is rethrown as COMTreeException.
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
            // Returns false and reads nothing when members are already present; true means
            // GetMembers ran.
            if (Count != 0)
                return false;

            GetMembers();
            return true;
        }

        private void GetMembers()
        {
            // Identification is converted to an upper-case string and handed, with ObjectType, to
            // the data layer as the filter for history IDs.
            DataTable table = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
            foreach (DataRow row in table.Rows)
            {
                RegisterredApplicationHistory member = CreateMember(row);
                if (member != null)
                    AddMemberToCollection(member);
            }
        }

        internal void AddMemberToCollection(RegisterredApplicationHistory Obj)
        {
            // StampVersion is the key; adding a record whose version is already present throws
            // from the underlying table, and during Init that surfaces as COMTreeException.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        [DispId(50010)]
        [Description("Returns a RegisterredApplicationHistory by index. Returns null if no RegisterredApplicationHistory with the given index was found.")]
        public RegisterredApplicationHistory Item(int index)
        {
            // Counts entries in the table's enumeration order, which is hash order rather than
            // load order; for index 2 the third entry enumerated is returned, and an out-of-range
            // index yields null.
            int position = -1;
            RegisterredApplicationHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                position++;
                if (position == index)
                    return enumerator.Current;
            }
            return null;
        }

        private new RegisterredApplicationHistoriesEnumerator GetEnumerator()
        {
            return new RegisterredApplicationHistoriesEnumerator(base.GetEnumerator());
        }

        [DispId(50011)]
        [Description("Returns a RegisterredApplicationHistory by time stamp.Returns null if no RegisterredApplicationHistory with the correct timestamp was found.")]
        public RegisterredApplicationHistory ItemByTime(DateTime Index)
        {
            return TimeStamp(Index);
        }

        private RegisterredApplicationHistory TimeStamp(DateTime stamp)
        {
            RegisterredApplicationHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                RegisterredApplicationHistory member = enumerator.Current;
                // The first member whose StampTime equals the argument is returned; otherwise
                // null.
                if (member != null && member.StampTime.Equals(stamp))
                    return member;
            }
            return null;
        }

        [DispId(50012)]
        [Description("Returns a RegisterredApplicationHistory by version. Returns null if no RegisterredApplicationHistory with the given version was found.")]
        public RegisterredApplicationHistory GetHistoryByVersion(int Version)
        {
            RegisterredApplicationHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                RegisterredApplicationHistory member = enumerator.Current;
                // Version is matched against StampVersion, which is also the dictionary key; the
                // first match is returned.
                if (member.StampVersion == Version)
                    return member;
            }
            return null;
        }

        protected internal RegisterredApplicationHistory CreateMember(DataRow dr)
        {
            // The member shares the collection's root and parent, and RefreshStamp loads its stamp
            // data from the row.
            RegisterredApplicationHistory member = new RegisterredApplicationHistory(m_Root, m_Parent);
            member.RefreshStamp(dr);
            return member;
        }

        /// <summary>
        /// Wraps the dictionary's enumerator so iteration yields RegisterredApplicationHistory
        /// values rather than DictionaryEntry pairs.
        /// </summary>
        public class RegisterredApplicationHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public RegisterredApplicationHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public RegisterredApplicationHistory Current
            {
                get
                {
                    // Unboxes the DictionaryEntry and casts its Value; calling this before
                    // MoveNext or past the end throws from the base enumerator.
                    return (RegisterredApplicationHistory)((DictionaryEntry)baseEnumerator.Current).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
