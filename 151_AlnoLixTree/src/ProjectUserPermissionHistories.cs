/*
 * Loads and holds the stored history snapshots of one parent data object, keyed by each snapshot's
 * StampVersion. Init records the Root and the parent. Only while the collection is empty, it asks
 * Root.Data.SelectHistoryIDs for rows matching the parent's object type and upper-cased
 * identification. For each row it builds one ProjectUserPermissionHistory through Root.Factory and
 * fills it with RefreshStamp. Lookups by position, by time stamp and by version all walk the same
 * typed enumerator over the underlying dictionary entries.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree {
    public class ProjectUserPermissionHistories : DictionaryBase {
        /// <summary>
        /// Refers to this same instance, so Contains and AddMemberToCollection go through the
        /// IDictionary view of the base dictionary.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ProjectUserPermissionHistories() {
            this.m_diction = this;
        }

        public bool Contains(Int64 key) {
            return this.m_diction.Contains(key);
        }

        new public void Clear() {

        }

        /// <summary>
        /// A null Parent keeps the previously stored parent, so on the first call Parent must be
        /// non-null, because GetMembers reads its type and identification.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent) {
            this.m_Root = root;

            if (Parent != null)
                this.m_Parent = Parent;

            InitializeCollection();
        }

        /// <summary>
        /// Loading happens only when Count is 0, so calling Init again on a filled collection
        /// neither reloads nor adds duplicates; the result tells whether a load ran.
        /// </summary>
        protected virtual bool InitializeCollection() {
            if (this.Count == 0) {
                this.GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers() {
            try {
                DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows) {
                    ProjectUserPermissionHistory obj = this.CreateMember(dr);
                    // Rows for which the factory returns null are skipped rather than stored.
                    if (obj != null)
                        this.AddMemberToCollection(obj);
                }

            }
            catch (Exception ex) {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ProjectUserPermissionHistory Obj) {
            // The key is StampVersion, so adding a second history with the same version makes the
            // dictionary throw ArgumentException.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Counts entries from 0 in enumeration order and returns the one at index; a negative
        /// index or one at or beyond Count yields null. The order is the hash table's, not version
        /// or insertion order, and each call walks from the start.
        /// </summary>
        new public ProjectUserPermissionHistory this[int index] {
            get {
                int i = -1;
                ProjectUserPermissionHistory obj = null;
                ProjectUserPermissionHistoriesEnumerator en = this.GetEnumerator();

                while (en.MoveNext()) {
                    i = i + 1;
                    obj = en.Current;
                    if (i == index)
                        return obj;
                }
                return null;
            }
        }

        new private ProjectUserPermissionHistoriesEnumerator GetEnumerator() {
            return new ProjectUserPermissionHistoriesEnumerator(base.GetEnumerator());
        }

        public ProjectUserPermissionHistory this[DateTime Index] {
            get {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// DateTime.Equals compares tick counts only, so a stamp differing by even a fraction of a
        /// second is not found and null is returned.
        /// </summary>
        private ProjectUserPermissionHistory TimeStamp(DateTime TimeStamp) {
            ProjectUserPermissionHistory objHistory = null;
            ProjectUserPermissionHistoriesEnumerator en = this.GetEnumerator();

            while (en.MoveNext()) {
                objHistory = en.Current;
                if (objHistory != null) {
                    if ((objHistory.StampTime.Equals(TimeStamp)))
                        return objHistory;
                }
            }
            return null;
        }

        public ProjectUserPermissionHistory GetHistoryByVersion(int Version) {
            ProjectUserPermissionHistory objHistory = null;
            ProjectUserPermissionHistoriesEnumerator en = this.GetEnumerator();

            while (en.MoveNext()) {
                objHistory = en.Current;
                if ((objHistory.StampVersion == Version))
                    return objHistory;
            }
            return null;
        }

        protected internal ProjectUserPermissionHistory CreateMember(DataRow dr) {
            ProjectUserPermissionHistory obj = this.m_Root.Factory.CreateProjectUserPermissionHistory(this.m_Root, this.m_Parent);
            if (obj != null)
                obj.RefreshStamp(dr);

            return obj;
        }

        /// <summary>
        /// Turns the DictionaryEntry items of the base enumerator into typed history values.
        /// </summary>
        public class ProjectUserPermissionHistoriesEnumerator {
            private IEnumerator baseEnumerator;

            public ProjectUserPermissionHistoriesEnumerator(IEnumerator baseEnum) {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext() {
                return baseEnumerator.MoveNext();
            }

            public ProjectUserPermissionHistory Current {
                get {
                    object obj = baseEnumerator.Current;
                    return (ProjectUserPermissionHistory)((DictionaryEntry)obj).Value;
                }
            }

            public void Reset() {
                baseEnumerator.Reset();
            }
        }
    }
}
