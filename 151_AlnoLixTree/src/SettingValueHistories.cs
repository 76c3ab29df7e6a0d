/*
 * Keeps the recorded history versions of one parent object, keyed by StampVersion in the
 * DictionaryBase hashtable. Init stores the root and parent and, when the collection is empty,
 * GetMembers fetches the parent's history rows by object type and ID and turns each row into an
 * item through the factory. Items are found by position, exact StampTime or version, each by
 * walking a typed enumerator from the start.
 */
using System;
using System.Collections;
using AlnoLix.LogAPI;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    public class SettingValueHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        // Constructor
        internal SettingValueHistories()
            : base()
        {
            // Reaches DictionaryBase's explicit IDictionary Add and Contains through this
            // reference.
            this.m_diction = this;
        }

        public Boolean Contains(long key)
        {
            return this.m_diction.Contains(key);
        }

        /// <summary>
        /// Calling Clear on this type leaves every item in place. The base Clear still runs when
        /// called through a DictionaryBase or IDictionary reference.
        /// </summary>
        public new void Clear()
        {
            // Overrider Clear Function
        }

        /// <summary>
        /// Passing null keeps the previous parent; items are loaded only into an empty collection,
        /// so calling Init again does not duplicate them.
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
				// Relies on root and parent from Init and sends the parent's ID as an upper-case
				// GUID string; a null item from the factory is skipped.
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    SettingValueHistory item = CreateMember(dr);
                    if (item != null)
                        AddMemberToCollection(item);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(SettingValueHistory Obj)
        {
            // Two items with the same StampVersion make the hashtable's Add throw
            // ArgumentException.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        // Get values of collection by Index of collection items
        public SettingValueHistory this[int index]
        {
            // Position follows hashtable enumeration order, not the order rows were read. An index
            // below zero or at least Count returns null.
            get
            {
                int i = -1;
                SettingValueHistory CollectionItem = null;

                SettingValueHistoriesEnumerator vEnum = this.GetEnumerator();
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
        private SettingValueHistoriesEnumerator GetEnumerator()
        {
            return new SettingValueHistoriesEnumerator(base.GetEnumerator());
        }

        // Get by Stamptime
        public SettingValueHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        // Get By Timestamp
        private SettingValueHistory TimeStamp(DateTime TimeStamp)
        {
            // Uses DateTime.Equals, so StampTime must match to the tick; the first match is
            // returned, otherwise null.
            SettingValueHistory CollectionItem = null;

            SettingValueHistoriesEnumerator vEnum = this.GetEnumerator();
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
        /// Turns each DictionaryEntry of the wrapped enumerator into its history value on access.
        /// </summary>
        public class SettingValueHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            // Constructor
            public SettingValueHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            // Next
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            // CurrentItem
            public SettingValueHistory Current
            {
                get
                {
                    object o = this.baseEnumerator.Current;
                    return (SettingValueHistory)((DictionaryEntry)o).Value;
                }
            }

            // Reset
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }


        }
        /// <summary>
        /// Walks all items and returns the first with that StampVersion, or null.
        /// </summary>
        public SettingValueHistory GetHistoryByVersion(int Version)
        {
            SettingValueHistory CollectionItem = null;

            SettingValueHistoriesEnumerator vEnum = this.GetEnumerator();
            while (vEnum.MoveNext())
            {
                CollectionItem = vEnum.Current;
                if (CollectionItem.StampVersion == Version)
                    return CollectionItem;
            }
            return null;
        }

        protected internal SettingValueHistory CreateMember(System.Data.DataRow dr)
        {
            SettingValueHistory item = this.m_Root.Factory.CreateSettingValueHistory(this.m_Root, this.m_Parent);
            if (item != null)
                item.RefreshStamp(dr);
            return item;
        }

    }
}
