/*
 * Loads the stored history versions of one data object and offers them by position, by exact time
 * stamp or by version number, including to COM clients. Init records the parent, and
 * InitializeCollection queries the history IDs only while the collection is empty. GetMembers
 * builds one history per result row through CreateMember and adds it under its StampVersion. Clear
 * does nothing, so members loaded once are kept. Lookups walk a typed enumerator over the
 * underlying Hashtable.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;

namespace FendeZo
{
	/// <summary>
	/// The history collection object for data type SsoManualUser.
	/// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("b790b93d-4ab0-46e1-9e99-ccdff7773bec")]
    [Description("The history collection object for data type SsoManualUser")]
    [ComVisible(true)]
    public class SsoManualUserHistories : System.Collections.DictionaryBase
    {
            #region privates
        /// <summary>
        /// Points at this same object through IDictionary, so Add goes through DictionaryBase's
        /// interface path with its validation and insert hooks.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// The data object whose history is listed. It is replaced only when Init receives a
        /// non-null parent.
        /// </summary>
        private DataObjectBase m_Parent;
        #endregion 'privates

            #region Construction
        /// <summary>
        /// Only the root is stored here; the collection stays empty until Init supplies a parent.
        /// </summary>
        internal SsoManualUserHistories(Root root)
        {
            m_diction = this;
            m_Root = root;

        }

        [DispId(50000), Description("Tests if the member with the long/Key key is contained in this collection.")]
        public new bool Contains(long key)
        {
            return m_diction.Contains(key);
        }
        #endregion

            #region Collection methods



        /// <summary>
        /// Since nothing is ever removed, the first non-empty load stays in place and later Init
        /// calls do not query again.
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
            // Errors from loading, such as a duplicate version or a missing parent on the first
            // call, are rethrown as COMTreeException.
            try
            {
                if (Parent != null)
                {
                    m_Parent = Parent;
                }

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
            // An empty result leaves Count at 0, so a later Init queries the database again.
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
                // The query uses the parent's object type and its upper-cased identification, and
                // yields one row per stored history entry.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dt.Rows)
                {
                    // CreateMember ties the history to this root and parent and fills its stamp
                    // fields from the row.
                    SsoManualUserHistory history = CreateMember(dr);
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
        internal void AddMemberToCollection(SsoManualUserHistory Obj)
        {

            // Keying by StampVersion means a repeated version makes the Hashtable throw
            // ArgumentException, which stops the load part way through.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Returns a SsoManualUserHistory object by index. Returns null if no SsoManualUserHistory with the given index was found.
        /// </summary>
        [DispId(50010), Description("Returns a SsoManualUserHistory by index. Returns null if no SsoManualUserHistory with the given index was found.")]
        public SsoManualUserHistory Item(int index)
        {
            // Counting starts at -1 so the first entry is index 0. Positions follow Hashtable
            // enumeration order, not row order, and out-of-range indexes return null.
            int i = -1;
            SsoManualUserHistory retVal = null;
            SsoManualUserHistoriesEnumerator enm = GetEnumerator();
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
        /// Wraps the base dictionary enumerator so lookups receive typed history objects.
        /// </summary>
        private SsoManualUserHistoriesEnumerator GetEnumerator()
        {
            return new SsoManualUserHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Returns a SsoManualUserHistory object by TimeStamp. Returns null if no SsoManualUserHistory with the correct timestamp was found.
        /// </summary>
        [DispId(50011), Description("Returns a SsoManualUserHistory by time stamp.Returns null if no SsoManualUserHistory with the correct timestamp was found.")]
        public SsoManualUserHistory ItemByTime(DateTime Index)
        {
            return TimeStamp(Index);
        }

        private SsoManualUserHistory TimeStamp(DateTime TimeStamp)
        {
            SsoManualUserHistory retVal = null;
            SsoManualUserHistoriesEnumerator enm = GetEnumerator();
            while (enm.MoveNext())
            {
                retVal = enm.Current;
                if (retVal != null)
                {
                    // The stamp must equal the argument to the tick, so a time that is only close
                    // finds nothing and returns null.
                    if (retVal.StampTime.Equals(TimeStamp))
                    {
                        return retVal;
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// Returns a SsoManualUserHistory object by version. Returns null if no SsoManualUserHistory with the given version was found.
        /// </summary>
        [DispId(50012), Description("Returns a SsoManualUserHistory by version. Returns null if no SsoManualUserHistory with the given version was found.")]
        public SsoManualUserHistory GetHistoryByVersion(int Version)
        {
            SsoManualUserHistory retVal = null;
            SsoManualUserHistoriesEnumerator enm = GetEnumerator();
            while (enm.MoveNext())
            {
                retVal = enm.Current;
                // This is a linear scan over the values. Since versions are the dictionary keys,
                // at most one entry can match.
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
        protected internal SsoManualUserHistory CreateMember(DataRow dr)
        {
            // The new history shares this collection's root and parent; RefreshStamp then copies
            // the row's stamp data into it.
            SsoManualUserHistory obj = new SsoManualUserHistory(m_Root, m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }

            return obj;
        }

        #endregion

        /// <summary>
        /// A read-only cursor over the dictionary entries that returns each value as a
        /// SsoManualUserHistory.
        /// </summary>
        public class SsoManualUserHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public SsoManualUserHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoManualUserHistory Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    // The cast relies on every entry having been added through
                    // AddMemberToCollection.
                    DictionaryEntry entr = (DictionaryEntry)obj;
                    return (SsoManualUserHistory)entr.Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }

}
