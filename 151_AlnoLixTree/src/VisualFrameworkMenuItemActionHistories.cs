/*
 * Holds the history entries of one parent data object, keyed by each entry's StampVersion. Init
 * stores the root and parent. While the collection is still empty, it queries the root's data
 * layer for the parent's history IDs and creates one entry per returned row through the root's
 * factory. Entries can then be looked up by position, by exact stamp time or by version. Each
 * lookup walks the collection through a typed enumerator over the DictionaryBase entries.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree {
    public class VisualFrameworkMenuItemActionHistories : DictionaryBase {
        /// <summary>
        /// Points at this object, so Add and Contains go through the IDictionary interface that
        /// DictionaryBase implements explicitly.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal VisualFrameworkMenuItemActionHistories() {
            m_diction = this;
        }
        public bool Contains(Int64 key) {
            return m_diction.Contains(key);
        }

        public void Clear() {
        }

        public void Init(Root root, DataObjectBase Parent) {
            m_Root = root;
            // A null Parent leaves any earlier parent in place instead of clearing it.
            if (Parent != null) {
                m_Parent = Parent;
            }
            InitializeCollection();
        }

        protected virtual bool InitializeCollection() {
            // Loads only while empty, so calling Init again on a filled collection neither
            // re-queries nor duplicates entries.
            if (this.Count == 0) {
                GetMembers();

                return true;
            }

            return false;
        }

        private void GetMembers() {
            try {
                // The parent's identification is upper-cased as a string before the query. Each
                // returned row drives one CreateMember call, and rows whose member comes back null
                // are skipped.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows) {
                    VisualFrameworkMenuItemActionHistory NewMember = CreateMember(dr);
                    if (NewMember != null) {
                        AddMemberToCollection(NewMember);
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        internal void AddMemberToCollection(VisualFrameworkMenuItemActionHistory Obj) {
            // IDictionary.Add throws ArgumentException if two rows produce the same StampVersion,
            // and the entries added before that row stay in the collection.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Position lookup: counts entries while enumerating and returns the one at index, or null
        /// when index is negative or not below Count. The order is that of the Hashtable behind
        /// DictionaryBase, not load order, so index 0 is not necessarily the oldest entry.
        /// </summary>
        public VisualFrameworkMenuItemActionHistory this[int index] {
            get {
                int counter = -1;
                VisualFrameworkMenuItemActionHistory retVal = null;
                VisualFrameworkMenuItemActionHistoriesEnumerator myEnumerator = GetEnumerator();
                while (myEnumerator.MoveNext()) {
                    counter++;
                    retVal = myEnumerator.Current;
                    if (counter == index)
                        return retVal;
                }
                return null;
            }
        }

        private VisualFrameworkMenuItemActionHistoriesEnumerator GetEnumerator() {
            return new VisualFrameworkMenuItemActionHistoriesEnumerator(base.GetEnumerator());
        }

        public class VisualFrameworkMenuItemActionHistoriesEnumerator {
            IEnumerator baseEnumerator;

            public VisualFrameworkMenuItemActionHistoriesEnumerator(IEnumerator baseEnum) {
                this.baseEnumerator = baseEnum;
            }
            public bool MoveNext() {
                return baseEnumerator.MoveNext();
            }
            public VisualFrameworkMenuItemActionHistory Current {
                get {
                    object i = baseEnumerator.Current;
                    // Each base item is a DictionaryEntry, and its Value is the history object
                    // stored by AddMemberToCollection.
                    return (VisualFrameworkMenuItemActionHistory)((DictionaryEntry)i).Value;
                }
            }
            public void Reset() {
                baseEnumerator.Reset();
            }
        }

        public VisualFrameworkMenuItemActionHistory this[DateTime Index] {
            get {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Returns the first entry whose StampTime equals the given time exactly, skipping null
        /// entries, or returns null when none matches.
        /// </summary>
        private VisualFrameworkMenuItemActionHistory TimeStamp(DateTime TimeStamp) {
            VisualFrameworkMenuItemActionHistory aHistory = null;
            VisualFrameworkMenuItemActionHistoriesEnumerator Enum = GetEnumerator();
            while (Enum.MoveNext()) {
                aHistory = Enum.Current;
                if (aHistory != null)
                    if (aHistory.StampTime.Equals(TimeStamp))
                        return aHistory;
            }
            return null;
        }

        /// <summary>
        /// Scans for the entry whose StampVersion equals Version and returns null when none does.
        /// </summary>
        public VisualFrameworkMenuItemActionHistory GetHistoryByVersion(int Version) {
            VisualFrameworkMenuItemActionHistory aHistory = null;
            VisualFrameworkMenuItemActionHistoriesEnumerator oEnumerator = GetEnumerator();
            while (oEnumerator.MoveNext()) {
                aHistory = oEnumerator.Current;
                if (aHistory.StampVersion == Version) {
                    return aHistory;
                }
            }
            return null;
        }

        protected internal VisualFrameworkMenuItemActionHistory CreateMember(DataRow dr) {
            // The factory receives the root and parent; only a non-null result gets its stamp data
            // from the row through RefreshStamp.
            VisualFrameworkMenuItemActionHistory NewObj = m_Root.Factory.CreateVisualFrameworkMenuItemActionHistory(m_Root, m_Parent);
            if (NewObj != null)
                NewObj.RefreshStamp(dr);
            return NewObj;
        }
    }
}
