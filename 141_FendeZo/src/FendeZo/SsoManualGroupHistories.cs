/*
 * Fetches the version history of one parent data object as SsoManualGroupHistory snapshots and
 * exposes lookup by position, by timestamp and by version. Init sets the parent and loads only
 * into an empty collection. GetMembers reads history rows from the root's data layer, CreateMember
 * stamps a snapshot from each row, and the snapshot is stored under its StampVersion. The three
 * lookups all walk a typed enumerator that unwraps DictionaryEntry values from the base hashtable.
 * They return null until Init has loaded rows.
 */
namespace FendeZo
{
    /// <summary>
    /// History collection of an SsoManualGroup object, keyed by version.
    /// </summary>
    [System.Runtime.InteropServices.Guid("622800c9-abf3-4811-9d51-5275ddf3fb6e")]
    [System.ComponentModel.Description("The history collection object for data type SsoManualGroup")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class SsoManualGroupHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// This instance as IDictionary. It is needed to reach the Add and Contains members that
        /// DictionaryBase implements explicitly on that interface.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        /// <summary>
        /// Gives access to the Data layer for the history query and is passed on to every snapshot.
        /// </summary>
        private Root m_Root;
        /// <summary>
        /// Parent object whose versions are loaded. Only Init assigns it, and snapshots share it.
        /// </summary>
        private DataObjectBase m_Parent;

        internal SsoManualGroupHistories(Root root)
        {
            m_diction = this;
            m_Root = root;
        }

        [System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection.")]
        [System.Runtime.InteropServices.DispId(50000)]
        public bool Contains(long key)
        {
            // Looks up the boxed long key in the hashtable without scanning.
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Uses new rather than override, so through a DictionaryBase reference the base Clear
        /// still empties the collection.
        /// </summary>
        [System.Runtime.InteropServices.DispId(50001)]
        [System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed.")]
        public new void Clear()
        {
        }

        [System.Runtime.InteropServices.DispId(50002)]
        [System.ComponentModel.Description("Init the collection with the object related to the parent only")]
        public void Init(DataObjectBase Parent)
        {
            try
            {
                // With a null Parent the old parent stays. If there never was one, GetMembers hits
                // a null dereference that Init wraps in COMTreeException.
                if (Parent != null)
                {
                    m_Parent = Parent;
                }
                // Runs a load only on an empty collection, so a later Init with another Parent
                // keeps the current members.
                InitializeCollection();
            }
            catch (System.Exception ex)
            {
                // Every error raised while loading is rethrown as a COMTreeException wrapping it,
                // duplicate version keys included.
                throw new COMTreeException(ex);
            }
        }

        protected virtual bool InitializeCollection()
        {
            // Reports whether a load ran. Init does not use this.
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
                // The identification text goes to the query in upper case. For example, "ab12" is
                // sent as "AB12".
                System.Data.DataTable historyTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                SsoManualGroupHistory history;
                foreach (System.Data.DataRow row in historyTable.Rows)
                {
                    history = CreateMember(row);
                    if (history != null)
                    {
                        // Two rows with the same StampVersion make Hashtable.Add throw
                        // ArgumentException, leaving the rows added before in place.
                        AddMemberToCollection(history);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(SsoManualGroupHistory Obj)
        {
            // The IDictionary path runs DictionaryBase's OnValidate and OnInsert hooks ahead of
            // the insert.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        [System.Runtime.InteropServices.DispId(50010)]
        [System.ComponentModel.Description("Returns a SsoManualGroupHistory by index. Returns null if no SsoManualGroupHistory with the given index was found.")]
        public SsoManualGroupHistory Item(int index)
        {
            // Positions count from zero in hashtable enumeration order, which does not follow
            // version or load order. For example, index 1 is returned on the second MoveNext.
            // Indexes outside 0 to Count-1 yield null.
            int position = -1;
            SsoManualGroupHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                position++;
                if (position == index)
                {
                    return enumerator.Current;
                }
            }
            return null;
        }

        private new SsoManualGroupHistoriesEnumerator GetEnumerator()
        {
            // The base enumerator yields DictionaryEntry items, and the wrapper turns each Value
            // into a typed snapshot.
            return new SsoManualGroupHistoriesEnumerator(base.GetEnumerator());
        }

        [System.ComponentModel.Description("Returns a SsoManualGroupHistory by time stamp.Returns null if no SsoManualGroupHistory with the correct timestamp was found.")]
        [System.Runtime.InteropServices.DispId(50011)]
        public SsoManualGroupHistory ItemByTime(System.DateTime Index)
        {
            return TimeStamp(Index);
        }

        private SsoManualGroupHistory TimeStamp(System.DateTime TimeStamp)
        {
            SsoManualGroupHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                SsoManualGroupHistory history = enumerator.Current;
                // DateTime.Equals compares ticks, so StampTime must equal the argument exactly.
                // The first such entry enumerated is returned.
                if (history != null && history.StampTime.Equals(TimeStamp))
                {
                    return history;
                }
            }
            return null;
        }

        [System.ComponentModel.Description("Returns a SsoManualGroupHistory by version. Returns null if no SsoManualGroupHistory with the given version was found.")]
        [System.Runtime.InteropServices.DispId(50012)]
        public SsoManualGroupHistory GetHistoryByVersion(int Version)
        {
            SsoManualGroupHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                SsoManualGroupHistory history = enumerator.Current;
                // Compares each StampVersion with the int argument in a linear walk, not through
                // the key.
                if (history.StampVersion == Version)
                {
                    return history;
                }
            }
            return null;
        }

        protected internal SsoManualGroupHistory CreateMember(System.Data.DataRow dr)
        {
            // Created with the collection's root and parent. RefreshStamp then loads the stamp
            // values from the row.
            SsoManualGroupHistory history = new SsoManualGroupHistory(m_Root, m_Parent);
            if (history != null)
            {
                history.RefreshStamp(dr);
            }
            return history;
        }

        /// <summary>
        /// Typed enumerator over the history entries of the collection.
        /// </summary>
        public class SsoManualGroupHistoriesEnumerator
        {
            /// <summary>
            /// The hashtable's own enumerator. Adding entries during a walk invalidates it.
            /// </summary>
            private System.Collections.IEnumerator baseEnumerator;

            public SsoManualGroupHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoManualGroupHistory Current
            {
                get
                {
                    object entry = baseEnumerator.Current;
                    // Reading this before the first MoveNext or past the end throws
                    // InvalidOperationException.
                    return (SsoManualGroupHistory)((System.Collections.DictionaryEntry)entry).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
