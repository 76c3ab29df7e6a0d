/*
 * Holds the history entries of one parent object, keyed by each entry's StampVersion. Init stores
 * the root and parent and, while the collection is empty, asks m_Root.Data.SelectHistoryIDs for
 * the rows matching the parent's object type and upper-cased identification. Each row becomes an
 * entry through the root's factory and RefreshStamp. The typed enumerator unwraps dictionary
 * entries, and the lookups by position, time stamp and version each walk it from the start and
 * return null when nothing matches.
 */
using System;
using System.Collections;

namespace AlnoLix.Tree
{
    public class ApplicationBookingStoreRoleHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Wraps the dictionary's enumerator so Current yields the stored history entry rather than
        /// a DictionaryEntry; the value is cast, so only history entries can be read back through
        /// it.
        /// </summary>
        public class ApplicationBookingStoreRoleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            public ApplicationBookingStoreRoleHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public ApplicationBookingStoreRoleHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    return (ApplicationBookingStoreRoleHistory)((DictionaryEntry)current).Value;
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
        internal ApplicationBookingStoreRoleHistories() : base()
        {
            // The inner dictionary is this object seen as IDictionary, so adds pass through the
            // DictionaryBase hooks into its inner table.
            m_diction = this;
        }
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }
        public void Clear()
        {
        }
        /// <summary>
        /// Must run before any lookup. A null Parent keeps whatever parent was stored earlier, and
        /// members load only while the collection is empty, so calling Init again on a filled
        /// collection does not reload it.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            InitializeCollection();
        }
        protected virtual bool InitializeCollection()
        {
            if (base.Count == 0)
            {
                GetMembers();
                return true;
            }
            else
            {
                return false;
            }
        }
        private void GetMembers()
        {
            try
            {
                System.Data.DataTable dts;
                // The identification is upper-cased before the query, so a Guid printed with a-f
                // digits is sent with A-F.
                dts = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ApplicationBookingStoreRoleHistory Obj;
                foreach (System.Data.DataRow dr in dts.Rows)
                {
                    Obj = CreateMember(dr);
                    // Rows for which the factory returns null are skipped.
                    if (Obj != null)
                    {
                        AddMemberToCollection(Obj);
                    }
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        internal void AddMemberToCollection(ApplicationBookingStoreRoleHistory Obj)
        {
            // Entries are keyed by StampVersion; IDictionary.Add throws ArgumentException when two
            // rows carry the same version.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        /// <summary>
        /// Position follows the inner Hashtable's enumeration order, which need not match load
        /// order. An index below 0, or at or past Count, returns null; for example, with three
        /// entries index 2 is the third one enumerated and index 3 gives null.
        /// </summary>
        public ApplicationBookingStoreRoleHistory this[int index]
        {
            get
            {
                int i = -1;
                ApplicationBookingStoreRoleHistory Obj = null;
                ApplicationBookingStoreRoleHistories.ApplicationBookingStoreRoleHistoriesEnumerator theEnumerator = GetEnumerator();
                while (theEnumerator.MoveNext())
                {
                    i++;
                    Obj = theEnumerator.Current;
                    if (i == index)
                    {
                        return Obj;
                    }
                }
                return null;
            }
        }
        private ApplicationBookingStoreRoleHistories.ApplicationBookingStoreRoleHistoriesEnumerator GetEnumerator()
        {
            return new ApplicationBookingStoreRoleHistories.ApplicationBookingStoreRoleHistoriesEnumerator(base.GetEnumerator());
        }
        public ApplicationBookingStoreRoleHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// Returns the first enumerated entry whose StampTime equals the given value exactly, or
        /// null.
        /// </summary>
        private ApplicationBookingStoreRoleHistory TimeStamp(DateTime TimeStamp)
        {
            ApplicationBookingStoreRoleHistory Obj = null;
            ApplicationBookingStoreRoleHistories.ApplicationBookingStoreRoleHistoriesEnumerator theEnumerator = GetEnumerator();
            while (theEnumerator.MoveNext())
            {
                Obj = theEnumerator.Current;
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
        /// Scans the values rather than using the key, comparing each StampVersion with the
        /// requested version.
        /// </summary>
        public ApplicationBookingStoreRoleHistory GetHistoryByVersion(int Version)
        {
            ApplicationBookingStoreRoleHistory Obj = null;
            ApplicationBookingStoreRoleHistories.ApplicationBookingStoreRoleHistoriesEnumerator theEnumerator = GetEnumerator();
            while (theEnumerator.MoveNext())
            {
                Obj = theEnumerator.Current;
                if (Obj.StampVersion == Version)
                {
                    return Obj;
                }
            }
            return null;
        }
        protected internal ApplicationBookingStoreRoleHistory CreateMember(System.Data.DataRow dr)
        {
            // The factory builds the entry for this root and parent, and RefreshStamp then fills
            // it from the row.
            ApplicationBookingStoreRoleHistory Obj = m_Root.Factory.CreateApplicationBookingStoreRoleHistory(m_Root, m_Parent);
            if (Obj != null)
                Obj.RefreshStamp(dr);
            return Obj;
        }
    }
}
