/*
 * Two dictionary-backed collections load the version history of a parent data object and let
 * callers find entries by position, time stamp or version number. Init stores the Root and the
 * parent, then InitializeCollection fills the dictionary only while it is empty. During that load,
 * GetMembers asks Root.Data for history rows by the parent's object type and upper-cased
 * identification, CreateMember has Root.Factory build and stamp one history object per row, and
 * each is added keyed by its StampVersion. Lookups walk the entries with a typed enumerator that
 * unwraps DictionaryEntry values. ReportingBookReportHistories repeats the same logic for report
 * histories.
 */
using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
    #region "ReportingBookUserSettingHistories"

    /// <summary>
    /// m_Root and m_Parent must be set through Init before any load, because GetMembers
    /// dereferences both.
    /// </summary>
    public class ReportingBookUserSettingHistories : DictionaryBase
    {
        /// <summary>
        /// m_diction is this instance seen through IDictionary, because DictionaryBase implements
        /// Add and Contains on that interface explicitly; going through it keeps the base's
        /// OnValidate and OnInsert hooks in the path.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingBookUserSettingHistories()
        {
            // For Consume by Collection Dictionary
            this.m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        /// <summary>
        /// A null Parent leaves any earlier m_Parent in place, so a later Init with null reuses the
        /// previous parent, while Root is always replaced.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;

            if (Parent != null)
                m_Parent = Parent;

            InitializeCollection();
        }

        /// <summary>
        /// Returns true only when it loaded; a populated collection is left as is, so calling Init
        /// twice neither reloads nor duplicates entries.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            if (this.Count == 0)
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
                // The identification is turned into text and upper-cased before it is passed to
                // the query together with the object type.
                DataTable dtTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dtTable.Rows)
                {
                    ReportingBookUserSettingHistory Obj = this.CreateMember(dr);

                    // Rows for which the factory returns null are skipped, so Count can be smaller
                    // than the number of rows.
                    if (Obj != null)
                        AddMemberToCollection(Obj);
                }
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller, including the ArgumentException from a duplicate
                // version key; entries added before the failure stay in the dictionary.
                throw ex;
            }
        }

        internal void AddMemberToCollection(ReportingBookUserSettingHistory Obj)
        {
            // StampVersion is the key, so two rows with the same version cannot both be stored:
            // the second Add throws.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Position follows the enumeration order of the underlying hash table, not the load order
        /// or the version order. With three entries, index 2 gives the third one enumerated, while
        /// index 3 or -1 gives null.
        /// </summary>
        public ReportingBookUserSettingHistory this[int index]
        {
            get
            {
                int i = -1;
                ReportingBookUserSettingHistory result = null;

                ReportingBookUserSettingHistoriesEnumerator enumerator = this.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    i++;
                    result = enumerator.Current;

                    if (i == index)
                        return result;
                }

                return null;
            }
        }

        private ReportingBookUserSettingHistoriesEnumerator GetEnumerator()
        {
            return new ReportingBookUserSettingHistoriesEnumerator(base.GetEnumerator());
        }

        public ReportingBookUserSettingHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// DateTime.Equals matches on ticks only, so the argument must equal a stored StampTime
        /// exactly; the first match is returned, or null if none.
        /// </summary>
        private ReportingBookUserSettingHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingBookUserSettingHistory result = null;

            ReportingBookUserSettingHistoriesEnumerator enumerator = this.GetEnumerator();

            while (enumerator.MoveNext())
            {
                result = enumerator.Current;

                if (result != null)
                {
                    if (result.StampTime.Equals(TimeStamp))
                        return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Scans every entry comparing StampVersion with Version and returns null when none has
        /// that version.
        /// </summary>
        public ReportingBookUserSettingHistory GetHistoryByVersion(int Version)
        {
            ReportingBookUserSettingHistory result = null;

            ReportingBookUserSettingHistoriesEnumerator enumerator = this.GetEnumerator();

            while (enumerator.MoveNext())
            {
                result = enumerator.Current;

                if (result.StampVersion == Version)
                    return result;
            }

            return null;
        }

        /// <summary>
        /// The factory receives Root and the parent, then RefreshStamp fills the stamp data from
        /// the row; a null from the factory is passed back for GetMembers to skip.
        /// </summary>
        protected internal ReportingBookUserSettingHistory CreateMember(DataRow dr)
        {
            ReportingBookUserSettingHistory Obj = m_Root.Factory.CreateReportingBookUserSettingHistory(m_Root, m_Parent);

            if (Obj != null)
                Obj.RefreshStamp(dr);

            return Obj;
        }

        /// <summary>
        /// Typed wrapper over the base dictionary enumerator; MoveNext and Reset pass straight
        /// through to it.
        /// </summary>
        public class ReportingBookUserSettingHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ReportingBookUserSettingHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ReportingBookUserSettingHistory Current
            {
                get
                {
                    object Obj = baseEnumerator.Current;
                    // Each base item is a DictionaryEntry whose Value is the stored history, which
                    // this property casts and returns.
                    return (ReportingBookUserSettingHistory)((DictionaryEntry)Obj).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }

    #endregion "ReportingBookUserSettingHistories"

    #region "ReportingBookReportHistories"

    /// <summary>
    /// Follows the same loading and lookup rules as the user-setting collection, but builds its
    /// items with CreateReportingBookReportHistory.
    /// </summary>
    public class ReportingBookReportHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingBookReportHistories()
        {
            // For Consume by Collection Dictionary
            this.m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;

            if (Parent != null)
                m_Parent = Parent;

            // Loads only on the first Init that finds the collection empty.
            InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            if (this.Count == 0)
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
                // Uses the same query arguments as the user-setting collection, so for the same
                // parent both read the same history rows.
                DataTable dtTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dtTable.Rows)
                {
                    ReportingBookReportHistory Obj = this.CreateMember(dr);

                    if (Obj != null)
                        AddMemberToCollection(Obj);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ReportingBookReportHistory Obj)
        {
            // Keyed by StampVersion; a duplicate version makes Add throw and stops the load.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Same positional walk as the user-setting indexer, returning null for an out-of-range
        /// index.
        /// </summary>
        public ReportingBookReportHistory this[int index]
        {
            get
            {
                int i = -1;
                ReportingBookReportHistory result = null;

                ReportingBookReportHistoriesEnumerator enumerator = this.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    i++;
                    result = enumerator.Current;

                    if (i == index)
                        return result;
                }

                return null;
            }
        }

        private ReportingBookReportHistoriesEnumerator GetEnumerator()
        {
            return new ReportingBookReportHistoriesEnumerator(base.GetEnumerator());
        }

        public ReportingBookReportHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Exact tick match on StampTime; the first match wins.
        /// </summary>
        private ReportingBookReportHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingBookReportHistory result = null;

            ReportingBookReportHistoriesEnumerator enumerator = this.GetEnumerator();

            while (enumerator.MoveNext())
            {
                result = enumerator.Current;

                if (result != null)
                {
                    if (result.StampTime.Equals(TimeStamp))
                        return result;
                }
            }

            return null;
        }

        public ReportingBookReportHistory GetHistoryByVersion(int Version)
        {
            ReportingBookReportHistory result = null;

            ReportingBookReportHistoriesEnumerator enumerator = this.GetEnumerator();

            while (enumerator.MoveNext())
            {
                result = enumerator.Current;

                if (result.StampVersion == Version)
                    return result;
            }

            return null;
        }

        /// <summary>
        /// Builds a report history through the factory and stamps it from the row; GetMembers drops
        /// null results.
        /// </summary>
        protected internal ReportingBookReportHistory CreateMember(DataRow dr)
        {
            ReportingBookReportHistory Obj = m_Root.Factory.CreateReportingBookReportHistory(m_Root, m_Parent);

            if (Obj != null)
                Obj.RefreshStamp(dr);

            return Obj;
        }

        public class ReportingBookReportHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ReportingBookReportHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ReportingBookReportHistory Current
            {
                get
                {
                    object Obj = baseEnumerator.Current;
                    // Unwraps the DictionaryEntry Value to the report history stored by
                    // AddMemberToCollection.
                    return (ReportingBookReportHistory)((DictionaryEntry)Obj).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }

    #endregion "ReportingBookReportHistories"
}
