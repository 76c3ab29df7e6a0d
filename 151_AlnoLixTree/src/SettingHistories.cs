/*
 * SettingHistories is a dictionary of SettingHistory items for one parent object, keyed by each
 * item's StampVersion. Init stores the root and the parent, and then loads items only while the
 * collection is empty. Loading queries m_Root.Data.SelectHistoryIDs with the parent's object type
 * and its upper-cased identification. It builds each item through the root factory and fills it
 * with RefreshStamp. Lookups by position, timestamp or version walk the dictionary through a typed
 * enumerator that unwraps DictionaryEntry values. ReportingScriptHistory and ReportingRoleHistory
 * copy one data row into fields in RefreshMember, and each of their getters calls GetMembers first
 * while Loaded is false.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.ServerConnect;
using QuateTo.Tools;

namespace AlnoLix.Tree
{
    #region Program

    #region SettingHistories
    #region Collection

    /// <summary>
    /// Collection for storing SettingHistory items  - Derived from Dictionary
    /// </summary>
    public class SettingHistories : System.Collections.DictionaryBase
    {
        #region members

        /// <summary>
        /// Holds this same instance typed as IDictionary, so calls through it reach the IDictionary
        /// members that DictionaryBase implements explicitly and that store into its inner table.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal SettingHistories()
        {
            // Without this assignment Contains and AddMemberToCollection would dereference null,
            // because DictionaryBase offers no public Add or Contains of its own.
            m_diction = this;
        }

        #endregion
        #region functions
        public bool Contains(Int64 key)
        {
            // The key is boxed as Int64, and a boxed key only matches a stored key of the same
            // boxed type and value.
            return m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent keeps whatever parent was stored before, and GetMembers later
            // dereferences m_Parent to build its query.
            if (Parent != null) m_Parent = Parent;
            // Init may be called again; a second call reloads nothing if the first call already
            // added items.
            InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {

            // Returns true whenever a load was attempted, even if the query gave zero rows and the
            // collection stays empty.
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
                // The parent's GUID is passed as an upper-case string together with its object
                // type name to select the history rows.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dt.Rows)
                {

                    SettingHistory Obj = CreateMember(dr);
                    // The factory may return null, and such rows are skipped rather than stored.
                    if (Obj != null)
                    {
                        AddMemberToCollection(Obj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(SettingHistory Obj)
        {
            // The Hashtable behind DictionaryBase throws ArgumentException on a duplicate key, so
            // two rows with the same StampVersion stop the load at the second one.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The List can be accessed by the index [].
        /// </summary>
        public SettingHistory this[int index]
        {
            get
            {
                // Counts positions in the table's enumeration order, which need not follow version
                // or insertion order. Each access walks from the start, and a negative or too
                // large index returns null; for example, with three items index 3 returns null.
                int i = -1;
                SettingHistory Obj = null;
                SettingHistoriesEnumerator enu = GetEnumerator();
                while (enu.MoveNext())
                {
                    i++;
                    Obj = enu.Current;
                    if (i == index) { return Obj; }
                }
                return null;
            }
        }

        private SettingHistoriesEnumerator GetEnumerator()
        {
            // The base enumerator yields DictionaryEntry objects, and the wrapper exposes only
            // their values.
            return new SettingHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// The List can be accessed by the index [].
        /// </summary>
        public SettingHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Return history item by object creation.
        /// </summary>
        private SettingHistory TimeStamp(DateTime TimeStamp)
        {
            // Linear scan that returns the first item in enumeration order whose StampTime equals
            // the argument.
            SettingHistory Hst = null;
            SettingHistoriesEnumerator enu = GetEnumerator();
            while (enu.MoveNext())
            {
                Hst = enu.Current;

                if (Hst != null)
                {
                    // DateTime.Equals compares ticks exactly, so a time that differs by a fraction
                    // of a second finds nothing and null is returned.
                    if (Hst.StampTime.Equals(TimeStamp)) { return Hst; }
                }
            }
            return null;
        }

        /// <summary>
        /// Return history item by object version. If history do not exists null is returned.
        /// </summary>
        public SettingHistory GetHistoryByVersion(int Version)
        {
            SettingHistory Hst = null;
            SettingHistoriesEnumerator enu = GetEnumerator();
            while (enu.MoveNext())
            {
                Hst = enu.Current;
                // Compares against the stored StampVersion by scanning every entry rather than by
                // a keyed lookup; with no match the method returns null.
                if (Hst.StampVersion == Version) { return Hst; }
            }
            return null;
        }
        #endregion

        #region create mambers

        protected internal SettingHistory CreateMember(DataRow dr)
        {
            SettingHistory Member;


            // The factory receives both the root and the current parent, so every member shares
            // the collection's parent.
            Member = m_Root.Factory.CreateSettingHistory(m_Root, m_Parent);


            if (Member != null)
            {
                // Stamp fields such as StampVersion and StampTime must be filled here, because
                // AddMemberToCollection reads StampVersion as the key right after.
                Member.RefreshStamp(dr);
            }
            return Member;
        }
        #endregion

        #region Enumerator
        /// <summary>
        /// Enumerator for collection of Setting objects =-  SettingHistory
        /// </summary>
        public class SettingHistoriesEnumerator
        {
            #region members

            /// <summary>
            /// Enumerator over the underlying dictionary; its Current is a DictionaryEntry.
            /// </summary>
            IEnumerator baseEnumerator;

            /// <summary>
            /// create new enumerator for collection instance of <c>SettingHistories</c>
            /// </summary>
            public SettingHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            #endregion
            #region functions
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            #endregion
            #region properties
            public SettingHistory Current
            {
                get
                {
                    object O = baseEnumerator.Current;
                    // Unwraps the entry's value. A value of another type throws
                    // InvalidCastException, and calling this before MoveNext or after the end
                    // throws as the base enumerator does.
                    return (SettingHistory)((System.Collections.DictionaryEntry)O).Value;
                }
            }

            public void Reset()
            {
                // Passes the reset to the base enumerator, so the next MoveNext starts from the
                // first entry again.
                baseEnumerator.Reset();
            }
            #endregion
        }
        #endregion
    }
    #endregion

    #endregion
    #region ReportingScriptHistory
    /// <summary>
    /// Class <c>ReportingScriptHistory</c> represent static class for accessing historical item of <c>ReportingScript</c> class.
    /// </summary>
    public class ReportingScriptHistory : HistoryBase
    {
        #region Members
        /// <summary>
        /// These fields hold values only after RefreshMember has run; the getters below trigger
        /// that load.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDReporting;
        private string m_Name;
        private string m_Description;
        private Guid m_IDReportingScriptLanguage;
        private Guid m_IDReportingScriptEvent;
        private string m_Script;

        internal ReportingScriptHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Name is cast directly, so a DBNull in that column throws InvalidCastException.
        /// Description and Script become null when their columns are DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
            m_Name = (String)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (String)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            m_IDReportingScriptLanguage = DWConvertion.ToGuid(dr["IDReportingScriptLanguage"]);
            m_IDReportingScriptEvent = DWConvertion.ToGuid(dr["IDReportingScriptEvent"]);
            if (!(dr["Script"] is DBNull))
            {
                m_Script = (String)dr["Script"];
            }
            else
            {
                m_Script = null;
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Object identification
        /// </summary>
        public Guid ID
        {
            get
            {
                if (!Loaded)
                {
                    // Same guard as every getter in this class: the first read loads the item, and
                    // later reads return the cached fields.
                    GetMembers();
                }
                return m_ID;
            }
        }

        /// <summary>
        /// Selecting impacted reporting
        /// </summary>
        public Guid IDReporting
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDReporting;
            }
        }

        /// <summary>
        /// Script identification in reporting
        /// </summary>
        public string Name
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Name;
            }
        }

        /// <summary>
        /// Script description
        /// </summary>
        public string Description
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Description;
            }
        }

        /// <summary>
        /// Language in which script is written (like C#, VisualBasic, etc.)
        /// </summary>
        public Guid IDReportingScriptLanguage
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDReportingScriptLanguage;
            }
        }

        /// <summary>
        /// Identifier of event which will process the script;
        /// </summary>
        public Guid IDReportingScriptEvent
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDReportingScriptEvent;
            }
        }

        /// <summary>
        /// storage for script;
        /// </summary>
        public string Script
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Script;
            }
        }

        #endregion
    }
    #endregion
    #region ReportingRoleHistory
    /// <summary>
    /// Class <c>ReportingRoleHistory</c> represent static class for accessing historical item of <c>ReportingRole</c> class.
    /// </summary>
    public class ReportingRoleHistory : HistoryBase
    {
        #region Members
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private string m_Name;
        private string m_Description;
        /// <summary>
        /// Starts with DoubleValue.DefaultValue and false, and RefreshMember later replaces the
        /// value or marks it null.
        /// </summary>
        private AlnoLix.Tree.DoubleValue m_ChildOrder = new AlnoLix.Tree.DoubleValue(AlnoLix.Tree.DoubleValue.DefaultValue, false);

        internal ReportingRoleHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Same row layout rules as the script history: Name must not be DBNull, while Description
        /// may be.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            m_Name = (String)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (String)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            if (!(dr["ChildOrder"] is DBNull))
            {
                m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
            }
            else
            {
                // A DBNull ChildOrder is kept as a null state on the same DoubleValue object, not
                // as a new instance.
                m_ChildOrder.SetNull();
            }
        }

        #endregion
        #region Properties
        /// <summary>
        /// Object identification
        /// </summary>
        public Guid ID
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        /// <summary>
        /// Project or Model identification.
        /// </summary>
        public Guid IDProjectOrModel
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDProjectOrModel;
            }
        }

        /// <summary>
        /// ReportingRole Name
        /// </summary>
        public string Name
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Name;
            }
        }

        /// <summary>
        /// ReportingRole Description
        /// </summary>
        public string Description
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Description;
            }
        }

        /// <summary>
        /// Order of child in connection to other childs with the same parent.
        /// </summary>
        public AlnoLix.Tree.DoubleValue ChildOrder
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                // Returns the same DoubleValue instance on every call, so a caller that changes it
                // changes the value this history item holds.
                return m_ChildOrder;
            }
        }

        #endregion
    }
    #endregion

    #endregion
}
