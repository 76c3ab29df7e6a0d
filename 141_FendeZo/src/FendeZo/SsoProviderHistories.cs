/*
 * Holds the history entries of one parent data object as SsoProviderHistory objects in a
 * DictionaryBase keyed by each entry's StampVersion. Init records the parent and, only while the
 * collection is empty, asks the root's data layer for the parent's history rows. CreateMember
 * turns each row into a member. Lookups by position, time stamp and version each walk the same
 * typed enumerator over the underlying hashtable and return null when nothing matches.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FendeZo
{
	[Description("The history collection object for data type SsoProvider")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("33eaf7a4-e9a7-49a4-bba2-db4a746dfb1a")]
    public class SsoProviderHistories : DictionaryBase
    {
        /// <summary>
        /// The instance itself as IDictionary, so Add and Contains go through DictionaryBase's
        /// interface members onto its inner hashtable.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private FendeZo.Root m_Root;
        /// <summary>
        /// Owner whose histories are loaded; Init replaces it only with a non-null argument, so
        /// Init(null) keeps the previous owner.
        /// </summary>
        private FendeZo.DataObjectBase m_Parent;
        internal SsoProviderHistories(FendeZo.Root root)
        {
            m_diction = this;
            this.m_Root = root;
        }
		
        [DispId(50000)]
        [Description("Tests if the member with the long/Key key is contained in this collection.")]
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Calling Clear through a SsoProviderHistories reference leaves loaded entries in place.
        /// Because InitializeCollection loads only an empty collection, repeated Init calls do not
        /// reload them either.
        /// </summary>
        [DispId(50001)]
        [Description("This method is empty and does nothing. It prevents from being executed.")]
        public void Clear()
        {
        }
        
        [DispId(50002)]
        [Description("Init the collection with the object related to the parent only")]
        public void Init(FendeZo.DataObjectBase Parent)
        {
            // Failures, such as a null m_Parent on the first load or a duplicate version, reach
            // the COM caller as a COMTreeException.
            try
            {
                if (Parent != null)
                {
                    this.m_Parent = Parent;
                }
                
                InitializeCollection();
            }
            catch (System.Exception e)
            {
                throw new COMTreeException(e);
            }
        }

        protected virtual bool InitializeCollection()
        {
            // The first Init on an empty collection loads and returns true, while a filled
            // collection returns false unchanged. A query with no rows leaves Count at 0, so the
            // next Init queries again.
            switch (Count)
            {
                case 0:
                {
                    GetMembers();

                    return true;
                }
                default:
                {
                    return false;
                }
            }
        }


        private void GetMembers()
        {
            System.Data.DataTable dt;
            try
            {
                // Rows are selected by the parent's object type and its identification as an
                // upper-case string.
                dt = this.m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
            
                SsoProviderHistory obj;
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    obj = CreateMember(dr);
                    if (obj != null)
                    {
                        // A second row with the same StampVersion makes the hashtable Add throw,
                        // ending the load with the earlier rows kept.
                        AddMemberToCollection(obj);
                    }
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        internal void AddMemberToCollection(SsoProviderHistory Obj)
        {
            m_diction.Add(Obj.StampVersion, Obj);
        }

        [DispId(50010)]
        [Description("Returns a SsoProviderHistory by index. Returns null if no SsoProviderHistory with the given index was found.")]
        public FendeZo.SsoProviderHistory Item(int index)
        {
            // Starts at -1 so the first entry visited is index 0, and Item(2) returns the third.
            // Order is the hashtable's, not version or time order, and an index out of range
            // returns null.
            int i = -1;
            SsoProviderHistory p = null;
            SsoProviderHistories.SsoProviderHistoriesEnumerator e = GetEnumerator();
            while (e.MoveNext())
            {
                i++;
                p = e.Current;
                if (i == index)
                {
                    return p;
                }
            }
            return null;
        }

        private SsoProviderHistories.SsoProviderHistoriesEnumerator GetEnumerator()
        {
            return new SsoProviderHistories.SsoProviderHistoriesEnumerator(base.GetEnumerator());
        }

        public class SsoProviderHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            public SsoProviderHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public SsoProviderHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // Each item is a DictionaryEntry whose Value is the SsoProviderHistory added
                    // under its version.
                    return (SsoProviderHistory)(((DictionaryEntry)current).Value);
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }

        [DispId(50011)]
        [Description("Returns a SsoProviderHistory by time stamp." +
        "Returns null if no SsoProviderHistory with the correct timestamp was found.")]
        public FendeZo.SsoProviderHistory ItemByTime(DateTime Index)
        {
            return this.TimeStamp(Index);
        }
        private FendeZo.SsoProviderHistory TimeStamp(DateTime TimeStamp)
        {
            FendeZo.SsoProviderHistory p = null;

            FendeZo.SsoProviderHistories.SsoProviderHistoriesEnumerator e = GetEnumerator();
            while (e.MoveNext())
            {
                p = e.Current;
                if (p != null)
                {
                    // Only an exact Equals match counts, and the first match in hashtable order is
                    // returned.
                    if (p.StampTime.Equals(TimeStamp)==true)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        [DispId(50012)]
        [Description("Returns a SsoProviderHistory by version. " +
		"Returns null if no SsoProviderHistory with the given version was found.")]
		public FendeZo.SsoProviderHistory GetHistoryByVersion(int Version)
		{
            FendeZo.SsoProviderHistory p = null;

            FendeZo.SsoProviderHistories.SsoProviderHistoriesEnumerator e = GetEnumerator();
            while (e.MoveNext())
            {
                p = e.Current;
                if (p.StampVersion == Version)
                {
                    return p;
                }
            }
            return null;
		}

        protected internal FendeZo.SsoProviderHistory CreateMember(System.Data.DataRow dr)
        {
            FendeZo.SsoProviderHistory obj;
            // The new entry shares this collection's root and parent; RefreshStamp then fills it
            // from the row.
            obj = new FendeZo.SsoProviderHistory(m_Root, m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }
    }
}
