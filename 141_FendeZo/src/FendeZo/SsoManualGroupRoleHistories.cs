/*
 * Loads the stored history versions of one data object and offers them by position, by exact time
 * stamp or by version number, including to COM clients. Init records the parent and loads members
 * only while the collection is empty. GetMembers turns each row of the history-ID query into a
 * history object through CreateMember, which fills it from the row. Each member is keyed by its
 * StampVersion. Clear does nothing, so the first load is kept. Lookups walk a typed enumerator
 * over the underlying Hashtable.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;

namespace FendeZo
{
	/// <summary>
	/// The history collection object for data type SsoManualGroupRole.
	/// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("6322a1e3-507f-41b1-b193-776558d94c45")]
    [Description("The history collection object for data type SsoManualGroupRole")]
    [ComVisible(true)]
    public class SsoManualGroupRoleHistories : System.Collections.DictionaryBase
    {
            #region Privates
        /// <summary>
        /// Points at this same object through IDictionary, so Add goes through DictionaryBase's
        /// interface path with its validation and insert hooks.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// The data object whose history is listed. A null argument to Init leaves the earlier
        /// parent in place.
        /// </summary>
        private DataObjectBase m_Parent;
        #endregion 'privates


            #region Construction
        /// <summary>
        /// Only the root is stored here; members appear only after Init supplies a parent.
        /// </summary>
        internal SsoManualGroupRoleHistories(Root root)
        {
            m_diction = this;
            m_Root = root;

        }

        /// <summary>
        /// The range check comes first because an unchecked cast would wrap. For example,
        /// 4294967301 would become 5 and falsely match version 5, but here it returns false.
        /// </summary>
        [DispId(50000), Description("Tests if the member with the long/Key key is contained in this collection.")]
        public new bool Contains(long key)
        {
            // Keys are boxed ints from StampVersion, so the long key is narrowed to int before
            // the lookup.
            return key >= int.MinValue && key <= int.MaxValue && m_diction.Contains((int)key);
        }
        #endregion

            #region Collection methods

        /// <summary>
        /// With nothing ever removed, Count stays above zero after a non-empty load, so later Init
        /// calls keep the members they already have.
        /// </summary>
        [DispId(50001), Description("This method is empty and does nothing. It prevents from being executed.")]
        public new void Clear()
        {
        }

        /// <summary>
        /// Init the collection with the object related to the parent only
        /// </summary>

        [DispId(50002), Description("Init the collection with the object related to the parent only")]
        public void Init(DataObjectBase Parent)
        {
            // Any failure during loading, including a duplicate version key, reaches the caller as
            // a COMTreeException.
            try
            {
                if (Parent != null)
                {
                    m_Parent = Parent;
                }

                // Count is checked here and again in InitializeCollection. A subclass that
                // overrides InitializeCollection is still only called while the collection is
                // empty.
                if (this.Count == 0)
                    InitializeCollection();
            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }
        /// <summary>
        /// Initialize the collection if no members were found so far
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // A load that returned no rows leaves Count at 0, so the next Init queries the
            // database again.
            if (Count == 0)
            {

                GetMembers();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the members from the data base
        /// </summary>

        private void GetMembers()
        {
            try
            {

                // The query uses the parent's object type and its identification upper-cased. Each
                // returned row describes one history entry.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dt.Rows)
                {

                    // CreateMember gives each history the same root and parent, then fills its
                    // stamp fields from this row.
                    SsoManualGroupRoleHistory history = CreateMember(dr);
                    if (history != null)
                        AddMemberToCollection(history);

                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }


        /// <summary>
        /// Add a member to the collection
        /// </summary>
        internal void AddMemberToCollection(SsoManualGroupRoleHistory Obj)
        {
            // Members are keyed by StampVersion, so two rows with the same version make the
            // Hashtable throw ArgumentException.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Returns a SsoManualGroupRoleHistory object by index. Returns null if no SsoManualGroupRoleHistory with the given index was found.
        /// </summary>
        [DispId(50010), Description("Returns a SsoManualGroupRoleHistory by index. Returns null if no SsoManualGroupRoleHistory with the given index was found.")]
        public SsoManualGroupRoleHistory Item(int index)
        {
            // The counter starts at -1 so the first entry is index 0. Order follows the Hashtable,
            // not the order of the query rows. An index outside 0 to Count - 1 returns null.
            int i = -1;
            SsoManualGroupRoleHistory retVal = null;
            SsoManualGroupRoleHistoriesEnumerator enm = GetEnumerator();
            while (enm.MoveNext())
            {
                i++;
                retVal = enm.Current;
                if (i == index)
                {
                    return retVal;
                }
            }

            return null;

        }

        /// <summary>
        /// Wraps the base dictionary enumerator so callers get typed history objects instead of
        /// DictionaryEntry pairs.
        /// </summary>
        private SsoManualGroupRoleHistoriesEnumerator GetEnumerator()
        {
            return new SsoManualGroupRoleHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Returns a SsoManualGroupRoleHistory object by TimeStamp. Returns null if no SsoManualGroupRoleHistory with the correct timestamp was found.
        /// </summary>
        [DispId(50011), Description("Returns a SsoManualGroupRoleHistory by time stamp.Returns null if no SsoManualGroupRoleHistory with the correct timestamp was found.")]
        public SsoManualGroupRoleHistory ItemByTime(DateTime Index)
        {
            return TimeStamp(Index);
        }

        private SsoManualGroupRoleHistory TimeStamp(DateTime TimeStamp)
        {
            SsoManualGroupRoleHistory retVal = null;
            SsoManualGroupRoleHistoriesEnumerator enm = GetEnumerator();
            while (enm.MoveNext())
            {
                retVal = enm.Current;
                if (retVal != null)
                {
                    // DateTime.Equals compares ticks, so the stamp must match to the tick; a value
                    // differing by one millisecond finds nothing.
                    if (retVal.StampTime.Equals(TimeStamp))
                    {
                        return retVal;
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// Returns a SsoManualGroupRoleHistory object by version. Returns null if no SsoManualGroupRoleHistory with the given version was found.
        /// </summary>
        [DispId(50012), Description("Returns a SsoManualGroupRoleHistory by version. Returns null if no SsoManualGroupRoleHistory with the given version was found.")]
        public SsoManualGroupRoleHistory GetHistoryByVersion(int Version)
        {
            SsoManualGroupRoleHistory retVal = null;
            SsoManualGroupRoleHistoriesEnumerator enm = GetEnumerator();
            while (enm.MoveNext())
            {
                retVal = enm.Current;
                // This scans the values instead of using a keyed lookup. Since each version occurs
                // only once as a key, at most one entry can match.
                if (retVal.StampVersion == Version)
                {
                    return retVal;
                }
            }

            return null;

        }

        /// <summary>
        /// Creation of the specific collection object
        /// </summary>
        protected internal SsoManualGroupRoleHistory CreateMember(DataRow dr)
        {
            // The history is tied to this collection's root and parent before RefreshStamp reads
            // the row.
            SsoManualGroupRoleHistory obj = new SsoManualGroupRoleHistory(m_Root, m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }

            return obj;
        }

        #endregion

        /// <summary>
        /// A read-only cursor over the dictionary entries that exposes each value as a
        /// SsoManualGroupRoleHistory.
        /// </summary>
        public class SsoManualGroupRoleHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public SsoManualGroupRoleHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoManualGroupRoleHistory Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    // The cast holds as long as every entry was added through
                    // AddMemberToCollection.
                    DictionaryEntry entr = (DictionaryEntry)obj;
                    return (SsoManualGroupRoleHistory)entr.Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }

}
