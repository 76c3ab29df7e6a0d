/*
 * Holds the stored history versions of one parent object, keyed by StampVersion in the
 * DictionaryBase hashtable. Init records the root and parent. When the collection is empty,
 * GetMembers asks the root's data layer for the history rows of the parent's type and ID and turns
 * each row into an item through the factory. Items can then be found by position, by exact
 * StampTime or by version, each through a linear walk of a typed enumerator.
 */
using System;
using System.Collections;
using AlnoLix.LogAPI;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    public class ReportingRoleSettingHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        // Constructor
        internal ReportingRoleSettingHistories()
            : base()
        {
            // DictionaryBase implements IDictionary's Add and Contains explicitly, so the instance
            // is kept as an IDictionary to reach them.
            this.m_diction = this;
        }

        public Boolean Contains(long key)
        {
            return this.m_diction.Contains(key);
        }

        /// <summary>
        /// Hides DictionaryBase.Clear with an empty body, so calling Clear on this type keeps every
        /// item; a call through a DictionaryBase or IDictionary reference still reaches the base
        /// and empties it.
        /// </summary>
        public new void Clear()
        {
            // Overrider Clear Function
        }

        /// <summary>
        /// A null Parent leaves an earlier parent in place, and loading runs only while the
        /// collection is empty, so a second Init adds nothing.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;
            if (Parent != null)
                this.m_Parent = Parent;
            this.InitializeCollection();
        }

        protected virtual Boolean InitializeCollection()
        {
            if (this.Count == 0)
            {
                this.GetMembers();
                return true;
            }

            return false;
        }

        private void GetMembers()
        {
            try
            {
				// Needs m_Root and m_Parent already set. The parent's ID is passed as an
				// upper-case GUID string, and rows for which the factory returns null are skipped.
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    ReportingRoleSettingHistory item = CreateMember(dr);
                    if (item != null)
                        AddMemberToCollection(item);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ReportingRoleSettingHistory Obj)
        {
            // Hashtable keys must be unique, so two rows with the same StampVersion make Add throw
            // ArgumentException.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        // Get values of collection by Index of collection items
        public ReportingRoleSettingHistory this[int index]
        {
            // Counts from zero while walking the enumerator. Hashtable order is not insertion
            // order, so an index is only a position in the current enumeration, and a negative or
            // too-large index returns null.
            get
            {
                int i = -1;
                ReportingRoleSettingHistory CollectionItem = null;

                ReportingRoleSettingHistoriesEnumerator vEnum = this.GetEnumerator();
                while (vEnum.MoveNext())
                {
                    i++;
                    CollectionItem = vEnum.Current;
                    if (i == index)
                        return CollectionItem;
                }

                return null;
            }
        }

        // Get Enumerator
        private ReportingRoleSettingHistoriesEnumerator GetEnumerator()
        {
            return new ReportingRoleSettingHistoriesEnumerator(base.GetEnumerator());
        }

        // Get by Stamptime
        public ReportingRoleSettingHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        // Get By Timestamp
        private ReportingRoleSettingHistory TimeStamp(DateTime TimeStamp)
        {
            // Matches with DateTime.Equals, which compares ticks only, so the argument must equal
            // StampTime to the tick; the first match wins and no match gives null.
            ReportingRoleSettingHistory CollectionItem = null;

            ReportingRoleSettingHistoriesEnumerator vEnum = this.GetEnumerator();
            while (vEnum.MoveNext())
            {
                CollectionItem = vEnum.Current;

                if (CollectionItem != null)
                {
                    if (CollectionItem.StampTime.Equals(TimeStamp))
                        return CollectionItem;
                }
            }

            return null;
        }
        /// <summary>
        /// Wraps the hashtable enumerator and casts each DictionaryEntry value to the history type,
        /// leaving the keys hidden.
        /// </summary>
        public class ReportingRoleSettingHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            // Constructor
            public ReportingRoleSettingHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            // Next
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            // CurrentItem
            public ReportingRoleSettingHistory Current
            {
                get
                {
                    object o = this.baseEnumerator.Current;
                    return (ReportingRoleSettingHistory)((DictionaryEntry)o).Value;
                }
            }

            // Reset
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }


        }
        /// <summary>
        /// Scans every item and returns the first whose StampVersion equals Version, or null.
        /// </summary>
        public ReportingRoleSettingHistory GetHistoryByVersion(int Version)
        {
            ReportingRoleSettingHistory CollectionItem = null;

            ReportingRoleSettingHistoriesEnumerator vEnum = this.GetEnumerator();
            while (vEnum.MoveNext())
            {
                CollectionItem = vEnum.Current;
                if (CollectionItem.StampVersion == Version)
                    return CollectionItem;
            }
            return null;
        }

        /// <summary>
        /// Builds the item for the collection's own root and parent, then fills it from the row's
        /// stamp data.
        /// </summary>
        protected internal ReportingRoleSettingHistory CreateMember(System.Data.DataRow dr)
        {
            ReportingRoleSettingHistory item = this.m_Root.Factory.CreateReportingRoleSettingHistory(this.m_Root, this.m_Parent);
            if (item != null)
                item.RefreshStamp(dr);
            return item;
        }

    }
}
