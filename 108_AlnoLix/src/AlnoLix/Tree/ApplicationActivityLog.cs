using AlnoLix.Tools;
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
namespace AlnoLix.Tree {
    /// <summary>
    /// This object contains the data from DW table: ApplicationActivityLog
    /// </summary>
    public class ApplicationActivityLog : DataObjectBase { 
        #region Constructors

        /// <summary>
        /// Returned by both ObjectType() and ObjectName(), so it is the type name that appears in
        /// exceptions raised for this object.
        /// </summary>
        internal const string CLASSNAME = "ApplicationActivityLog";
        internal const string OBJECT_TYPE = "ApplicationActivityLog";
        /// <summary>
        /// Returned by IsSsoMember(). False means log entries are not treated as members of the SSO
        /// object group.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECT = "IDProject";
        internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
        internal const string MEMBER_USERID = "UserID";
        internal const string MEMBER_TIME = "Time";
        internal const string MEMBER_ACTION = "Action";
        internal const string MEMBER_RESULTVALUE = "ResultValue";
        internal const string MEMBER_REFERENCE = "Reference";
        internal const string MEMBER_MODULE = "Module";
        internal const string MEMBER_YEAR = "Year";
        internal const string MEMBER_PERIOD = "Period";
        internal const string MEMBER_SCENARIO = "Scenario";
        internal const string MEMBER_GROUPINFO = "GroupInfo";
        internal const string MEMBER_EXTENDEDINFO = "ExtendedInfo";
        internal const string MEMBER_COMPUTER = "Computer";
        internal const string MEMBER_IPADRESS = "IPAdress";
        #region Properties

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_IDApplicationBookingStore { get { return MEMBER_IDAPPLICATIONBOOKINGSTORE; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_UserID { get { return MEMBER_USERID; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_Time { get { return MEMBER_TIME; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_Action { get { return MEMBER_ACTION; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_ResultValue { get { return MEMBER_RESULTVALUE; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_Reference { get { return MEMBER_REFERENCE; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_Module { get { return MEMBER_MODULE; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_Year { get { return MEMBER_YEAR; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_Period { get { return MEMBER_PERIOD; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_Scenario { get { return MEMBER_SCENARIO; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_GroupInfo { get { return MEMBER_GROUPINFO; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_ExtendedInfo { get { return MEMBER_EXTENDEDINFO; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_Computer { get { return MEMBER_COMPUTER; } }

        /// <summary>
        /// Controlled constant value for the property.  Useful for QueryAPI
        /// </summary>
        public static string Property_IPAdress { get { return MEMBER_IPADRESS; } }

        #endregion

        /// <summary>
        /// Column names used both to read and to write a row. RefreshMember and UpdateMember look
        /// columns up by these same names, so a renamed constant must match the table column and
        /// stay in this list.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers() {
            return new StringCollection() {
                MEMBER_ID,
                MEMBER_IDPROJECT,
                MEMBER_IDAPPLICATIONBOOKINGSTORE,
                MEMBER_USERID,
                MEMBER_TIME,
                MEMBER_ACTION,
                MEMBER_RESULTVALUE,
                MEMBER_REFERENCE,
                MEMBER_MODULE,
                MEMBER_YEAR,
                MEMBER_PERIOD,
                MEMBER_SCENARIO,
                MEMBER_GROUPINFO,
                MEMBER_EXTENDEDINFO,
                MEMBER_COMPUTER,
                MEMBER_IPADRESS,
            };
        }

        #endregion
        /// <summary>
        /// Defaults to the construction time. Clear() does not reset it, so a cleared entry keeps
        /// its last time until RefreshMember or the Time setter overwrites it.
        /// </summary>
        private System.DateTime m_Time = System.DateTime.Now;
        #region Fields

        /// <summary>
        /// The member is one of the required primary keys belonging to the object
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id = null;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_ID = System.Guid.Empty;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_IDProject = System.Guid.Empty;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_IDApplicationBookingStore = System.Guid.Empty;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_UserID = System.Guid.Empty;

        /// <summary>
        /// .No Information
        /// </summary>
        private int m_Action = 0;

        /// <summary>
        /// .No Information
        /// </summary>
        private int m_ResultValue = 0;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_Reference = System.Guid.Empty;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_Module = null;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_Year = null;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_Period = null;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_Scenario = null;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_GroupInfo = null;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_ExtendedInfo = null;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_Computer = null;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_IPAdress = null;

        #endregion

        protected internal ApplicationActivityLog(DataCollectionBase<ApplicationActivityLog> Parent,
                                     bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// The identity is m_ID. It is set only through Identification(Guid) or RefreshMember,
        /// since the ID property has no setter.
        /// </summary>
        public override System.Guid Identification() { return m_ID; }

        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn() { return ApplicationActivityLog.MEMBER_ID; }

        internal override bool IsSsoMember() { return ApplicationActivityLog.OBJECTGROUP_SSO; }

        internal override bool MultipleParentType() { return true; }

        /// <summary>
        /// Returns the name needed to identify the instance.  For log readability
        /// </summary>
        public override string IdentificationName() {
            // Log entries have no readable name, so log lines that use IdentificationName show
            // nothing for them.
            return "";
        }

        /// <summary>
        /// Returns the object type, used mainly when raising an exception
        /// </summary>
        public override string ObjectType() { return CLASSNAME; }

        /// <summary>
        /// Returns the object type, used mainly when raising an exception
        /// </summary>
        public static string ObjectName() { return CLASSNAME; }

        /// <summary>
        /// Refreshes the collections owned by this object, initiation of the
        /// collection containing child objects.
        /// </summary>
        protected override void RefreshCollections() {
        }

        /// <summary>
        /// If this function returns true, a function call to MakeUniqueName
        /// for this object will trigger a fetch from the DW of all child objects
        /// for the parent of this object and a comparison will be made
        /// </summary>
        protected override bool MakeNameUnique() {
            // False means MakeUniqueName never fetches sibling entries to compare names, which
            // matches IdentificationName being empty.
            return false;
        }

        /// <summary>
        /// Clears out all the members in this object
        /// </summary>
        protected internal override void Clear() {
            // The base class is cleared first. m_ID and m_Time are left unchanged here, so the
            // entry keeps its identity and its time.
            base.Clear();

            m_IDProject = System.Guid.Empty;

            m_IDApplicationBookingStore = System.Guid.Empty;

            m_UserID = System.Guid.Empty;

            m_Action = 0;

            m_ResultValue = 0;

            m_Reference = System.Guid.Empty;

            m_Module = null;

            m_Year = null;

            m_Period = null;

            m_Scenario = null;

            m_GroupInfo = null;

            m_ExtendedInfo = null;

            m_Computer = null;

            m_IPAdress = null;
        }

        internal override bool SupportLazyLoading() {
            // Lazy loading is off, so every column is read at once in RefreshMember, and LoadLazy
            // has nothing to fill in.
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // ID, IDApplicationBookingStore, UserID, Time, Action and ResultValue are read without
            // a DBNull check. A NULL in these columns makes the conversion or cast throw, so the
            // row must supply them.
            m_ID = DWConvertion.ToGuid(dr[ApplicationActivityLog.MEMBER_ID].ToString());
			//.Checking for NULL value and using the correct Constructor
            if (!(dr[ApplicationActivityLog.MEMBER_IDPROJECT] is DBNull)) {m_IDProject = DWConvertion.ToGuid(dr[ApplicationActivityLog.MEMBER_IDPROJECT].ToString());} else {m_IDProject = System.Guid.Empty;}

            m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[ApplicationActivityLog.MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());

            m_UserID = DWConvertion.ToGuid(dr[ApplicationActivityLog.MEMBER_USERID].ToString());

            // A direct cast, so the column must arrive as a DateTime. A string or DBNull value
            // throws InvalidCastException.
            m_Time = ((System.DateTime)dr[ApplicationActivityLog.MEMBER_TIME]);

            m_Action = System.Convert.ToInt32(dr[ApplicationActivityLog.MEMBER_ACTION]);

            m_ResultValue = System.Convert.ToInt32(dr[ApplicationActivityLog.MEMBER_RESULTVALUE]);

			//.Checking for NULL value and using the correct Constructor
            if (!(dr[ApplicationActivityLog.MEMBER_REFERENCE] is DBNull)) {m_Reference = DWConvertion.ToGuid(dr[ApplicationActivityLog.MEMBER_REFERENCE].ToString());} else {m_Reference = System.Guid.Empty;}

			//.Checking for NULL value and using the correct Constructor
            if (!(dr[ApplicationActivityLog.MEMBER_MODULE] is DBNull)) {m_Module = ((System.String)dr[ApplicationActivityLog.MEMBER_MODULE]);} else {m_Module = null;}

			//.Checking for NULL value and using the correct Constructor
            if (!(dr[ApplicationActivityLog.MEMBER_YEAR] is DBNull)) {m_Year = ((System.String)dr[ApplicationActivityLog.MEMBER_YEAR]);} else {m_Year = null;}

			//.Checking for NULL value and using the correct Constructor
            if (!(dr[ApplicationActivityLog.MEMBER_PERIOD] is DBNull)) {m_Period = ((System.String)dr[ApplicationActivityLog.MEMBER_PERIOD]);} else {m_Period = null;}

			//.Checking for NULL value and using the correct Constructor
            if (!(dr[ApplicationActivityLog.MEMBER_SCENARIO] is DBNull)) {m_Scenario = ((System.String)dr[ApplicationActivityLog.MEMBER_SCENARIO]);} else {m_Scenario = null;}

			//.Checking for NULL value and using the correct Constructor
            if (!(dr[ApplicationActivityLog.MEMBER_GROUPINFO] is DBNull)) {m_GroupInfo = ((System.String)dr[ApplicationActivityLog.MEMBER_GROUPINFO]);} else {m_GroupInfo = null;}

			//.Checking for NULL value and using the correct Constructor
            if (!(dr[ApplicationActivityLog.MEMBER_EXTENDEDINFO] is DBNull)) {m_ExtendedInfo = ((System.String)dr[ApplicationActivityLog.MEMBER_EXTENDEDINFO]);} else {m_ExtendedInfo = null;}

			//.Checking for NULL value and using the correct Constructor
            if (!(dr[ApplicationActivityLog.MEMBER_COMPUTER] is DBNull)) {m_Computer = ((System.String)dr[ApplicationActivityLog.MEMBER_COMPUTER]);} else {m_Computer = null;}

			//.Checking for NULL value and using the correct Constructor
			if (!(dr[ApplicationActivityLog.MEMBER_IPADRESS] is DBNull)) {m_IPAdress = ((System.String)dr[ApplicationActivityLog.MEMBER_IPADRESS]);} else {m_IPAdress = null;}
        }

        /// <summary>
        /// Used only for inserting and updating
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            // Each value is placed by looking up the column position by name. A column missing
            // from dt gives IndexOf -1, and the assignment then throws.
            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_ID)] = m_ID;

			//.Checking for NULL value to use right construtor
            if(m_IDProject == System.Guid.Empty)
            {
                arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_IDPROJECT)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_IDPROJECT)] = m_IDProject;
            }

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_USERID)] = m_UserID;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_TIME)] = m_Time;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_ACTION)] = m_Action;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_RESULTVALUE)] = m_ResultValue;

			//.Checking for NULL value to use right construtor
            if(m_Reference == System.Guid.Empty)
            {
                arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_REFERENCE)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_REFERENCE)] = m_Reference;
            }

            // String members are placed as they are. A null string goes into the array as a null
            // reference, not as DBNull.Value.
            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_MODULE)] = m_Module;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_YEAR)] = m_Year;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_PERIOD)] = m_Period;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_SCENARIO)] = m_Scenario;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_GROUPINFO)] = m_GroupInfo;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_EXTENDEDINFO)] = m_ExtendedInfo;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_COMPUTER)] = m_Computer;

            arr[dt.Columns.IndexOf(ApplicationActivityLog.MEMBER_IPADRESS)] = m_IPAdress;

        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool temp = IsValid;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Only a valid entry that is checked out or new is written. Any other state returns
            // true with no database call, and false comes only from a failed Update.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    bool update = Update(throwException);
                    if (!update)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #region Public properties
        /// <summary>
        /// Key member, object identity
        /// </summary>
        public System.Guid ID { get { return m_ID; } }

        /// <summary>
        ///  Same as the ID property but in ObjectId format
        /// </summary>
        public global::ZalneZa.Common.ObjectId Oid{
            get{
                // Created once from m_ID and cached. A later Identification(Guid) call does not
                // rebuild it, so Oid keeps the first ID it saw.
                if(_id == null)
                    _id = new global::ZalneZa.Common.ObjectId(m_ID);
                return _id;
            }
        }

        /// <summary>
        /// FK to AlnoLix.Tree.Project
        /// </summary>
        public System.Guid IDProject {
            get {
                // OnAccess runs before the field is returned, the same as in every getter of this
                // class.
                OnAccess();
                return m_IDProject;
            }
            set {
                // The member is refreshed before a write only when the root allows it. If
                // CanChange(true) refuses the change, the value is dropped without notice and
                // nothing is marked changed.
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_IDProject = value;

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// FK to AlnoLix.Tree.ApplicationBookingStore
        /// </summary>
        public System.Guid IDApplicationBookingStore {
            get {
                OnAccess();
                return m_IDApplicationBookingStore;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_IDApplicationBookingStore = value;
            
                    // After the store ID changes, the entry is moved into the
                    // ApplicationActivityLogs collection of the new store. The move happens only
                    // when that store resolves and the current parent is a different collection.
                    if(this.ApplicationBookingStore != null  && !this.Parent.Equals(ApplicationBookingStore.ApplicationActivityLogs))
                    {
                        //The grid is showing this object in the wrong list
                        ApplicationContext.Log.Debug(this.GetType(), 101, "ApplicationActivityLog {0} is changing Parent to {1}", Identification(), ApplicationBookingStore.Identification());
                        this.Parent = ApplicationBookingStore.ApplicationActivityLogs; 
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Property to obtain object by Foreigned Identification, IDApplicationBookingStore.
        /// Can return null reference
        /// </summary>
        public AlnoLix.Tree.ApplicationBookingStore ApplicationBookingStore { 
            get {
                // Guid.Empty means no store, and null is returned without a lookup.
                if(m_IDApplicationBookingStore != System.Guid.Empty)
                {
                    // The root cache is tried first. The database is queried only when the cache
                    // has no ApplicationBookingStore under this ID.
                    ITreeBase dob = Root().Cache.GetObject(m_IDApplicationBookingStore);
                    if(dob is AlnoLix.Tree.ApplicationBookingStore)
                        return (AlnoLix.Tree.ApplicationBookingStore)dob;
                    else
                    {
                        AlnoLix.Tree.ApplicationBookingStores coll = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
                        // The ID is filtered as uppercase text, for example a WC_PREFIX +
                        // "ID='1A2B…'" clause. The new collection uses this entry's read-only
                        // flag.
                        coll.Init(WC_PREFIX + "ID='"+ m_IDApplicationBookingStore.ToString().ToUpper() +"'");
                        // This can still be null when no row matches the ID.
                        return coll[m_IDApplicationBookingStore];
                    }
                }
                return null;
            }
        }

        public System.Guid UserID {
            get {
                OnAccess();
                return m_UserID;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_UserID = value;

                    SetChanged();
                }
            }
        }

        public System.DateTime Time {
            get {
                OnAccess();
                return m_Time;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_Time = value;

                    SetChanged();
                }
            }
        }

        public int Action {
            get {
                OnAccess();
                return m_Action;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_Action = value;

                    SetChanged();
                }
            }
        }

        public int ResultValue {
            get {
                OnAccess();
                return m_ResultValue;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_ResultValue = value;

                    SetChanged();
                }
            }
        }

        public System.Guid Reference {
            get {
                OnAccess();
                return m_Reference;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_Reference = value;

                    SetChanged();
                }
            }
        }

        public string Module {
            get {
                OnAccess();
                return m_Module;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_Module = value;
                    SetChanged();
                }
            }
        }

        public string Year {
            get {
                OnAccess();
                return m_Year;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_Year = value;
                    SetChanged();
                }
            }
        }

        public string Period {
            get {
                OnAccess();
                return m_Period;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_Period = value;
                    SetChanged();
                }
            }
        }

        public string Scenario {
            get {
                OnAccess();
                return m_Scenario;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_Scenario = value;
                    SetChanged();
                }
            }
        }

        public string GroupInfo {
            get {
                OnAccess();
                return m_GroupInfo;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_GroupInfo = value;
                    SetChanged();
                }
            }
        }

        public string ExtendedInfo {
            get {
                OnAccess();
                return m_ExtendedInfo;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_ExtendedInfo = value;
                    SetChanged();
                }
            }
        }

        public string Computer {
            get {
                OnAccess();
                return m_Computer;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_Computer = value;
                    SetChanged();
                }
            }
        }

        public string IPAdress {
            get {
                OnAccess();
                return m_IPAdress;
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                     OnAccess();

                if (CanChange(true)) {
                    m_IPAdress = value;
                    SetChanged();
                }
            }
        }

        #endregion


    }
}
