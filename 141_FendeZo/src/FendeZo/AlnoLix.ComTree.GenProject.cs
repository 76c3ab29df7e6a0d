/*
 * Holds the history entries of one AleaRoleAuthorizationObject as a COM-visible dictionary keyed
 * by each entry's StampVersion. Init records the parent and, only while the collection is empty,
 * loads rows from m_Root.Data.SelectHistoryIDs for the parent's object type and upper-cased ID.
 * Each row becomes a history through CreateMember and is stored with AddMemberToCollection.
 * Lookups by version, position or time stamp then walk the stored entries through the nested
 * enumerator, which unwraps each DictionaryEntry value, and return null when nothing matches.
 */
namespace FendeZo
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using QuateTo.Tools;
    using AlnoLix.Replication;
    using AlnoLix.Resource;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerConnect;
    using AlnoLix.ServerLibrary;
    using AlnoLix.Tools;

    [ComVisible(true), Guid("e4829bf3-24e6-419f-840c-300273a1439d"), Description("The history collection object for data type AleaRoleAuthorizationObject"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class AleaRoleAuthorizationObjectHistories : DictionaryBase
    {
        /// <summary>
        /// Points at this same object, because DictionaryBase implements IDictionary explicitly;
        /// Add and Contains are reached through this interface reference.
        /// </summary>
        private IDictionary m_diction;
        /// <summary>
        /// Set by Init and handed to every created history. GetMembers calls its ObjectType and
        /// Identification, so a non-null parent must be given before the first load.
        /// </summary>
        private DataObjectBase m_Parent;
        /// <summary>
        /// Supplies the data access used by GetMembers and is passed to each history this
        /// collection creates.
        /// </summary>
        private Root m_Root;

        internal AleaRoleAuthorizationObjectHistories(Root root)
        {
            this.m_diction = this;
            this.m_Root = root;
        }

        /// <summary>
        /// Builds a history tied to this collection's root and parent, then fills its stamp fields
        /// from the given row.
        /// </summary>
        protected internal AleaRoleAuthorizationObjectHistory CreateMember(DataRow dr)
        {
            AleaRoleAuthorizationObjectHistory history = new AleaRoleAuthorizationObjectHistory(this.m_Root, this.m_Parent);
            if (history != null)
            {
                history.RefreshStamp(dr);
            }
            return history;
        }

        [Description("Returns a AleaRoleAuthorizationObjectHistory by version. Returns null if no AleaRoleAuthorizationObjectHistory with the given version was found."), DispId(0xc35c)]
        public AleaRoleAuthorizationObjectHistory GetHistoryByVersion(int Version)
        {
            AleaRoleAuthorizationObjectHistory current = null;
            // Linear scan that returns the first entry whose StampVersion equals Version. Versions
            // are also the dictionary keys, so at most one entry can match.
            AleaRoleAuthorizationObjectHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                if (current.StampVersion == Version)
                {
                    return current;
                }
            }
            return null;
        }

        [Description("This method is empty and does nothing. It prevents from being executed."), DispId(0xc351)]
        public void Clear()
        {
        }

        [Description("Tests if the member with the long/Key key is contained in this collection."), DispId(0xc350)]
        public bool Contains(long key)
        {
            return this.m_diction.Contains(key);
        }

        [DispId(0xc352), Description("Init the collection with the object related to the parent only")]
        public void Init(DataObjectBase Parent)
        {
            try
            {
                // A null Parent keeps the parent stored earlier instead of clearing it.
                if (Parent != null)
                {
                    this.m_Parent = Parent;
                }
                // Loads only while the collection is still empty, so a second Init with another
                // parent keeps the entries already loaded.
                this.InitializeCollection();
            }
            catch (Exception exception)
            {
                // Any failure of the load, including one from a duplicate version, reaches COM
                // callers as a COMTreeException.
                throw new COMTreeException(exception);
            }
        }

        internal void AddMemberToCollection(AleaRoleAuthorizationObjectHistory Obj)
        {
            // Keyed by StampVersion. A second entry with a version already present makes Add throw
            // an ArgumentException, which stops the load in GetMembers.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        private AleaRoleAuthorizationObjectHistoriesEnumerator GetEnumerator()
        {
            // DictionaryBase keeps its entries in a Hashtable, so the order of this enumeration is
            // neither insertion order nor version order.
            return new AleaRoleAuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
        }

        private void GetMembers()
        {
            try
            {
                // Fetches the history rows for the parent's object type and its ID as upper-case
                // text. Each row yields one entry.
                DataTable table = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in table.Rows)
                {
                    AleaRoleAuthorizationObjectHistory history = this.CreateMember(row);
                    if (history != null)
                    {
                        this.AddMemberToCollection(history);
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        [DispId(0xc35b), Description("Returns a AleaRoleAuthorizationObjectHistory by time stamp.Returns null if no AleaRoleAuthorizationObjectHistory with the correct timestamp was found.")]
        public AleaRoleAuthorizationObjectHistory ItemByTime(DateTime Index)
        {
            return this.TimeStamp(Index);
        }

        [Description("Returns a AleaRoleAuthorizationObjectHistory by index. Returns null if no AleaRoleAuthorizationObjectHistory with the given index was found."), DispId(0xc35a)]
        public AleaRoleAuthorizationObjectHistory Item(int index)
        {
            // Counting starts at -1 so that the first entry is position 0. For example, index 2
            // returns the third entry the enumerator yields, and a negative index or one at or
            // past Count returns null.
            int num = -1;
            AleaRoleAuthorizationObjectHistory current = null;
            AleaRoleAuthorizationObjectHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                num++;
                current = enumerator.Current;
                if (num == index)
                {
                    return current;
                }
            }
            return null;
        }

        protected virtual bool InitializeCollection()
        {
            // Returns true only when this call loaded members. A collection that already has
            // entries is left as it is.
            if (this.Count == 0)
            {
                this.GetMembers();
                return true;
            }
            return false;
        }

        private AleaRoleAuthorizationObjectHistory TimeStamp(DateTime TimeStamp)
        {
            AleaRoleAuthorizationObjectHistory current = null;
            AleaRoleAuthorizationObjectHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                if (current != null)
                {
                    DateTime stampTime = current.StampTime;
                    // Uses exact DateTime equality, so stamps that differ by a single tick do not
                    // match.
                    if (stampTime == TimeStamp)
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        public class AleaRoleAuthorizationObjectHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public AleaRoleAuthorizationObjectHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public AleaRoleAuthorizationObjectHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // The base enumeration yields DictionaryEntry pairs. The value is the history,
                    // and the key is its version.
                    return (AleaRoleAuthorizationObjectHistory) ((DictionaryEntry) current).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
