/*
 * Stores the recorded history entries of one parent data object in a DictionaryBase, each keyed by
 * its StampVersion. Init keeps the root and parent. If the collection is still empty, Init pulls
 * the parent's history rows from root.Data, creates one entry per row via root.Factory, and fills
 * it by RefreshStamp before adding it. Lookups by position, stamp time and version all iterate a
 * typed wrapper over the base enumerator, in Hashtable order. Init must come first, since loading
 * reads the stored root and parent.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using System.Collections;
using System.Collections.Generic;


namespace AlnoLix.Tree
{
    /// <summary>
    /// The VisualFrameworkUserSettingHistories contain a collection of using sub class.
    /// </summary>
    public class VisualFrameworkUserSettingHistories : System.Collections.DictionaryBase
    {
        #region Properties
        /// <summary>
        /// Uses this object's IDictionary view, so Add and Contains go through the inner Hashtable
        /// and DictionaryBase's OnValidate and OnInsert hooks.
        /// </summary>
        System.Collections.IDictionary m_diction = null;
        #endregion

        #region Biegraph-Constructor
        internal VisualFrameworkUserSettingHistories()
            : base()
        {
            m_diction = this;
        }
        #endregion

        #region Interface

        /// <summary>
        /// Looks for a key as AddMemberToCollection stores it, a StampVersion value.
        /// </summary>
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        private Root m_Root = null;

        private DataObjectBase m_Parent = null;

        public void Clear()
        {
        }

        /// <summary>
        /// A null Parent keeps the previously stored one. GetMembers queries through the parent, so
        /// it must not be null when loading.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;

            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
        }

        /// <summary>
        /// Loads only while the collection is empty and returns whether it did. A repeated Init
        /// therefore does not add the same versions again, which would make Add throw.
        /// </summary>
        virtual protected bool InitializeCollection()
        {
            if (this.Count == 0)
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
                // The parent is passed as its object type and its Guid in upper-case text.
                DataTable dtRunTimeData =
                    m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dtRunTimeData.Rows)
                {
                    // The row is ignored when the factory returns null.
                    VisualFrameworkUserSettingHistory obj = CreateMember(dr);
                    if (obj != null)
                    {
                        AddMemberToCollection(obj);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal void AddMemberToCollection(VisualFrameworkUserSettingHistory Obj)
        {
            // Keyed by StampVersion. A second entry with the same version makes Hashtable.Add
            // throw ArgumentException.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        public VisualFrameworkUserSettingHistory this[int index]
        {
            get
            {
                // Starting at -1 makes the first entry visited position 0. For example, index 1
                // returns the second entry visited. The order is Hashtable order, and an
                // out-of-range index gives null.
                int i = -1;
                VisualFrameworkUserSettingHistory HistoryToReturn = null;
                VisualFrameworkUserSettingHistoriesEnumerator iter = GetEnumerator();
                while (iter.MoveNext())
                {
                    i++;
                    HistoryToReturn = iter.Current;

                    if (i == index)
                    {
                        return HistoryToReturn;
                    }
                }
                return null;
            }
        }

        private VisualFrameworkUserSettingHistoriesEnumerator GetEnumerator()
        {
            // Hands the base enumerator, which yields DictionaryEntry items, to the typed wrapper.
            return new VisualFrameworkUserSettingHistoriesEnumerator(base.GetEnumerator());
        }

        public class VisualFrameworkUserSettingHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public VisualFrameworkUserSettingHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public VisualFrameworkUserSettingHistory Current
            {
                get
                {
                    object current = baseEnumerator.Current;
                    // Returns the entry's value as a history. It is valid only after MoveNext
                    // returned true, otherwise the base enumerator throws
                    // InvalidOperationException.
                    return (VisualFrameworkUserSettingHistory)((System.Collections.DictionaryEntry)current).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        public AlnoLix.Tree.VisualFrameworkUserSettingHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// Returns the first non-null entry whose StampTime equals the argument, or null.
        /// </summary>
        private VisualFrameworkUserSettingHistory TimeStamp(DateTime TimeStamp)
        {
            VisualFrameworkUserSettingHistory HistoryToReturn = null;
            VisualFrameworkUserSettingHistoriesEnumerator iter = GetEnumerator();
            while (iter.MoveNext())
            {
                HistoryToReturn = iter.Current;
                if (HistoryToReturn != null)
                {
                    if (HistoryToReturn.StampTime.Equals(TimeStamp))
                    {
                        return HistoryToReturn;
                    }
                }
            }
            return null;
        }

        public AlnoLix.Tree.VisualFrameworkUserSettingHistory GetHistoryByVersion(int Version)
        {
            // Matches StampVersion by walking the entries instead of using the key, and gives null
            // when no entry has that version.
            VisualFrameworkUserSettingHistory HistoryToReturn = null;
            VisualFrameworkUserSettingHistoriesEnumerator iter = GetEnumerator();
            while (iter.MoveNext())
            {
                HistoryToReturn = iter.Current;
                if (HistoryToReturn.StampVersion == Version)
                {
                    return HistoryToReturn;
                }
            }
            return null;
        }

        protected internal VisualFrameworkUserSettingHistory CreateMember(System.Data.DataRow dr)
        {
            // The factory binds the entry to the stored root and parent, and RefreshStamp loads it
            // from the row. A null entry is returned as is for GetMembers to skip.
            VisualFrameworkUserSettingHistory obj = m_Root.Factory.CreateVisualFrameworkUserSettingHistory(m_Root, m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }

        #endregion
    }
}
