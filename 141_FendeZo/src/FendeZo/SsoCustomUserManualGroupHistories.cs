/*
 * Loads the stored versions of one parent data object as SsoCustomUserManualGroupHistory snapshots
 * and lets callers find them by enumeration position, timestamp or version. Init records the
 * parent and triggers a load, but only while the collection holds nothing. GetMembers queries the
 * root's data layer for the parent's history rows, CreateMember turns each row into a stamped
 * snapshot, and AddMemberToCollection files it under its StampVersion. Lookups share one typed
 * enumerator that unwraps the hashtable's DictionaryEntry values. Before Init has loaded rows,
 * they all return null.
 */
namespace FendeZo
{
    /// <summary>
    /// History collection of an SsoCustomUserManualGroup object, keyed by version.
    /// </summary>
    [System.Runtime.InteropServices.Guid("1618a085-b291-4410-b9f4-72968c9b34c9")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("The history collection object for data type SsoCustomUserManualGroup")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class SsoCustomUserManualGroupHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// IDictionary view of this object. DictionaryBase implements Contains and Add explicitly
        /// on that interface, so calls go through this reference into the base InnerHashtable.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        /// <summary>
        /// Provides the Data layer for the history query and is handed to each snapshot.
        /// </summary>
        private Root m_Root;
        /// <summary>
        /// Parent whose history is listed. Init assigns it, and each snapshot receives it.
        /// </summary>
        private DataObjectBase m_Parent;

        internal SsoCustomUserManualGroupHistories(Root root)
        {
            m_diction = this;
            m_Root = root;
        }

        [System.Runtime.InteropServices.DispId(50000)]
        [System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection.")]
        public bool Contains(long key)
        {
            // A hashtable lookup on the key boxed as a long, with no scan of the entries.
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Declared with new, so it only replaces Clear for callers holding this class's type.
        /// Through a DictionaryBase reference the base Clear still runs.
        /// </summary>
        [System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed.")]
        [System.Runtime.InteropServices.DispId(50001)]
        public new void Clear()
        {
        }

        [System.Runtime.InteropServices.DispId(50002)]
        [System.ComponentModel.Description("Init the collection with the object related to the parent only")]
        public void Init(DataObjectBase Parent)
        {
            try
            {
                // A null Parent keeps the previously stored parent. With none stored, the query in
                // GetMembers fails on null and the caller receives a COMTreeException.
                if (Parent != null)
                {
                    m_Parent = Parent;
                }
                // Skipped when members exist, so a later Init with a different Parent does not
                // replace the loaded snapshots.
                InitializeCollection();
            }
            catch (System.Exception ex)
            {
                // Load failures of any kind, such as two rows sharing a version, come back wrapped
                // in COMTreeException.
                throw new COMTreeException(ex);
            }
        }

        protected virtual bool InitializeCollection()
        {
            // True means a load ran, false means the collection already had members. Init discards
            // this value.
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
                // Sends the parent's object type and its identification text in upper case. For
                // example, "ab12" becomes "AB12".
                System.Data.DataTable historyTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                SsoCustomUserManualGroupHistory history;
                foreach (System.Data.DataRow row in historyTable.Rows)
                {
                    history = CreateMember(row);
                    if (history != null)
                    {
                        // Stored by StampVersion. A repeated version throws ArgumentException from
                        // Hashtable.Add and ends the loop with earlier rows kept.
                        AddMemberToCollection(history);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(SsoCustomUserManualGroupHistory Obj)
        {
            // Going through the IDictionary view triggers DictionaryBase's OnValidate and OnInsert
            // hooks before insertion.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        [System.ComponentModel.Description("Returns a SsoCustomUserManualGroupHistory by index. Returns null if no SsoCustomUserManualGroupHistory with the given index was found.")]
        [System.Runtime.InteropServices.DispId(50010)]
        public SsoCustomUserManualGroupHistory Item(int index)
        {
            // The position is zero-based and follows the hashtable's enumeration order, which is
            // not tied to version or load order. For example, index 0 is the first entry
            // enumerated. Negative or too-large indexes return null.
            int position = -1;
            SsoCustomUserManualGroupHistoriesEnumerator enumerator = GetEnumerator();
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

        private new SsoCustomUserManualGroupHistoriesEnumerator GetEnumerator()
        {
            // Wraps the base enumerator, whose items are DictionaryEntry pairs, so callers get
            // typed values.
            return new SsoCustomUserManualGroupHistoriesEnumerator(base.GetEnumerator());
        }

        [System.ComponentModel.Description("Returns a SsoCustomUserManualGroupHistory by time stamp.Returns null if no SsoCustomUserManualGroupHistory with the correct timestamp was found.")]
        [System.Runtime.InteropServices.DispId(50011)]
        public SsoCustomUserManualGroupHistory ItemByTime(System.DateTime Index)
        {
            return TimeStamp(Index);
        }

        private SsoCustomUserManualGroupHistory TimeStamp(System.DateTime TimeStamp)
        {
            SsoCustomUserManualGroupHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                SsoCustomUserManualGroupHistory history = enumerator.Current;
                // DateTime.Equals matches on ticks alone, so an exact StampTime is needed. Ties
                // resolve to the first entry enumerated.
                if (history != null && history.StampTime.Equals(TimeStamp))
                {
                    return history;
                }
            }
            return null;
        }

        [System.Runtime.InteropServices.DispId(50012)]
        [System.ComponentModel.Description("Returns a SsoCustomUserManualGroupHistory by version. Returns null if no SsoCustomUserManualGroupHistory with the given version was found.")]
        public SsoCustomUserManualGroupHistory GetHistoryByVersion(int Version)
        {
            SsoCustomUserManualGroupHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                SsoCustomUserManualGroupHistory history = enumerator.Current;
                // Walks every entry and compares versions one by one instead of using the
                // hashtable key.
                if (history.StampVersion == Version)
                {
                    return history;
                }
            }
            return null;
        }

        protected internal SsoCustomUserManualGroupHistory CreateMember(System.Data.DataRow dr)
        {
            // The snapshot gets the same root and parent as the collection. RefreshStamp then
            // reads its stamp data from the row.
            SsoCustomUserManualGroupHistory history = new SsoCustomUserManualGroupHistory(m_Root, m_Parent);
            if (history != null)
            {
                history.RefreshStamp(dr);
            }
            return history;
        }

        /// <summary>
        /// Typed enumerator over the history entries of the collection.
        /// </summary>
        public class SsoCustomUserManualGroupHistoriesEnumerator
        {
            /// <summary>
            /// Enumerator of the base hashtable. It becomes invalid if entries are added while
            /// walking.
            /// </summary>
            private System.Collections.IEnumerator baseEnumerator;

            public SsoCustomUserManualGroupHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoCustomUserManualGroupHistory Current
            {
                get
                {
                    object entry = baseEnumerator.Current;
                    // Throws InvalidOperationException when read before the first MoveNext or
                    // after the end.
                    return (SsoCustomUserManualGroupHistory)((System.Collections.DictionaryEntry)entry).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
