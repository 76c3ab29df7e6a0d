/*
 * Builds a collection of version snapshots of one parent data object from database rows, and looks
 * them up by position, timestamp or version. Init stores the parent. While the collection is still
 * empty, GetMembers asks the root's data layer for the parent's history rows, turns each row into
 * an AleaRolePermissionHistory through CreateMember, and stores it keyed by StampVersion. Every
 * lookup walks a typed enumerator that unwraps the DictionaryEntry values of the base hashtable.
 * Until Init has loaded rows, each lookup returns null.
 */
namespace FendeZo
{
    /// <summary>
    /// History collection of an AleaRolePermission object, keyed by version.
    /// </summary>
    [System.Runtime.InteropServices.Guid("d70069f3-bc14-4a04-aa7b-fa67d484bd30")]
    [System.ComponentModel.Description("The history collection object for data type AleaRolePermission")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class AleaRolePermissionHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// This instance seen as IDictionary. DictionaryBase implements Add and Contains explicitly
        /// on that interface, so they are reached through this cast, and entries land in the base
        /// InnerHashtable.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        /// <summary>
        /// Supplies the Data layer that is queried for history rows, and is passed to every history
        /// created.
        /// </summary>
        private Root m_Root;
        /// <summary>
        /// The object whose history is loaded. Only Init sets it, and each created member shares
        /// it.
        /// </summary>
        private DataObjectBase m_Parent;

        internal AleaRolePermissionHistories(Root root)
        {
            m_diction = this;
            m_Root = root;
        }

        [System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection.")]
        [System.Runtime.InteropServices.DispId(50000)]
        public bool Contains(long key)
        {
            // Delegates to the hashtable lookup with the key boxed as a long, so no entries are
            // scanned.
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Hides DictionaryBase.Clear with new rather than override. A call made through a
        /// DictionaryBase reference therefore still reaches the base Clear and empties the
        /// collection.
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
                // A null Parent leaves m_Parent as it was. If no parent was ever set, GetMembers
                // dereferences null, and that exception reaches the caller wrapped in
                // COMTreeException.
                if (Parent != null)
                {
                    m_Parent = Parent;
                }
                // Loads only when the collection is empty, so repeating Init on a filled
                // collection keeps the old members even if Parent changed.
                InitializeCollection();
            }
            catch (System.Exception ex)
            {
                // Any failure during loading surfaces as a COMTreeException wrapping the original,
                // including a duplicate version key.
                throw new COMTreeException(ex);
            }
        }

        protected virtual bool InitializeCollection()
        {
            // Returns true when a load ran and false when members already existed. Init ignores
            // the result.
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
                // The identification is sent as upper-case text. For example, text "ab12" is sent
                // as "AB12".
                System.Data.DataTable historyTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                AleaRolePermissionHistory history;
                foreach (System.Data.DataRow row in historyTable.Rows)
                {
                    history = CreateMember(row);
                    if (history != null)
                    {
                        // A second row with the same StampVersion makes Hashtable.Add throw
                        // ArgumentException, which stops the load with the earlier rows already
                        // stored.
                        AddMemberToCollection(history);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(AleaRolePermissionHistory Obj)
        {
            // Adding through the IDictionary view runs DictionaryBase's OnValidate and OnInsert
            // hooks before the entry is stored.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        [System.ComponentModel.Description("Returns a AleaRolePermissionHistory by index. Returns null if no AleaRolePermissionHistory with the given index was found.")]
        [System.Runtime.InteropServices.DispId(50010)]
        public AleaRolePermissionHistory Item(int index)
        {
            // Counts zero-based positions in enumeration order, which follows the hashtable's
            // buckets and need not match version or load order. For example, index 2 is returned
            // on the third MoveNext. A negative index, or one at or past Count, never matches, so
            // null comes back.
            int position = -1;
            AleaRolePermissionHistoriesEnumerator enumerator = GetEnumerator();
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

        private new AleaRolePermissionHistoriesEnumerator GetEnumerator()
        {
            // base.GetEnumerator yields DictionaryEntry items, and the wrapper casts each Value
            // back to the history type.
            return new AleaRolePermissionHistoriesEnumerator(base.GetEnumerator());
        }

        [System.Runtime.InteropServices.DispId(50011)]
        [System.ComponentModel.Description("Returns a AleaRolePermissionHistory by time stamp.Returns null if no AleaRolePermissionHistory with the correct timestamp was found.")]
        public AleaRolePermissionHistory ItemByTime(System.DateTime Index)
        {
            return TimeStamp(Index);
        }

        private AleaRolePermissionHistory TimeStamp(System.DateTime TimeStamp)
        {
            AleaRolePermissionHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                AleaRolePermissionHistory history = enumerator.Current;
                // DateTime.Equals compares ticks only, so StampTime must match to the tick. The
                // first match in enumeration order wins.
                if (history != null && history.StampTime.Equals(TimeStamp))
                {
                    return history;
                }
            }
            return null;
        }

        [System.ComponentModel.Description("Returns a AleaRolePermissionHistory by version. Returns null if no AleaRolePermissionHistory with the given version was found.")]
        [System.Runtime.InteropServices.DispId(50012)]
        public AleaRolePermissionHistory GetHistoryByVersion(int Version)
        {
            AleaRolePermissionHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                AleaRolePermissionHistory history = enumerator.Current;
                // A linear scan that compares the int version against each StampVersion, rather
                // than a keyed lookup.
                if (history.StampVersion == Version)
                {
                    return history;
                }
            }
            return null;
        }

        protected internal AleaRolePermissionHistory CreateMember(System.Data.DataRow dr)
        {
            // The new member shares the collection's root and parent. RefreshStamp then fills its
            // stamp fields from the row.
            AleaRolePermissionHistory history = new AleaRolePermissionHistory(m_Root, m_Parent);
            if (history != null)
            {
                history.RefreshStamp(dr);
            }
            return history;
        }

        /// <summary>
        /// Typed enumerator over the history entries of the collection.
        /// </summary>
        public class AleaRolePermissionHistoriesEnumerator
        {
            /// <summary>
            /// Enumerator of the base hashtable. Adding entries during a walk makes its next
            /// MoveNext throw.
            /// </summary>
            private System.Collections.IEnumerator baseEnumerator;

            public AleaRolePermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public AleaRolePermissionHistory Current
            {
                get
                {
                    object entry = baseEnumerator.Current;
                    // Reading Current before the first MoveNext or after the last one throws
                    // InvalidOperationException from the hashtable enumerator.
                    return (AleaRolePermissionHistory)((System.Collections.DictionaryEntry)entry).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
