/*
 * Holds one ApplicationParticipationReserve record as typed fields and moves it between ADO.NET
 * rows and the object. RefreshMember reads a DataRow into the m_ fields, turning DBNull into null
 * strings or null IntValue members. UpdateMember writes the same fields into an object array,
 * placing each value at the index of its column in a DataTable. Property getters call OnAccess
 * before returning a field. Setters call OnAccess only when the root allows it, then store the
 * value and call SetChanged only when CanChange(true) succeeds. The MEMBER_ constants are the
 * column names that DataMembers, RefreshMember, UpdateMember and the static Property_ getters all
 * share.
 */
namespace AlnoLix.Tree {
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using AlnoLix.LogAPI;
    using AlnoLix.Tools;


    /// <summary>
    /// Class that exposes all data members from the database object: ApplicationParticipationReserve.
    /// </summary>
    public class ApplicationParticipationReserve : DataObjectBase {
        internal const string CLASSNAME = "ApplicationParticipationReserve";
        /// <summary>
        /// Returned by both the instance ObjectType and the static ObjectName, so code with or
        /// without an instance gets the same type string.
        /// </summary>
        internal const string OBJECT_TYPE = "ApplicationParticipationReserve";

        /// <summary>
        /// Returned unchanged by IsSsoMember, so this object type always reports false there.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Each MEMBER_ constant is the exact column key used in RefreshMember (dr[...]) and
        /// UpdateMember (dt.Columns.IndexOf), and is listed in DataMembers; changing a value
        /// changes which database column is read and written.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPARTCHANGE = "IDPartChange";
        internal const string MEMBER_RESERVENUMBER = "ReserveNumber";
        internal const string MEMBER_ACCOUNT = "Account";
        internal const string MEMBER_CONTRAACCOUNT = "ContraAccount";
        internal const string MEMBER_VALUE = "Value";
        internal const string MEMBER_AMORTIZATION = "Amortization";
        internal const string MEMBER_AMORTIZATIONTYPE = "AmortizationType";
        internal const string MEMBER_AMORTIZATIONSTARTYEAR = "AmortizationStartYear";
        internal const string MEMBER_AMORTIZATIONSTARTPERIOD = "AmortizationStartPeriod";
        internal const string MEMBER_AMORTIZATIONENDYEAR = "AmortizationEndYear";
        internal const string MEMBER_AMORTIZATIONENDPERIOD = "AmortizationEndPeriod";
        internal const string MEMBER_CLOSED = "Closed";
        internal const string MEMBER_DETAILACCOUNT = "DetailAccount";
        internal const string MEMBER_DETAILCONTRAACCOUNT = "DetailContraAccount";
        internal const string MEMBER_SEGMENT1 = "Segment1";
        internal const string MEMBER_PARTNERSEGMENT1 = "PartnerSegment1";
        internal const string MEMBER_SEGMENT2 = "Segment2";
        internal const string MEMBER_PARTNERSEGMENT2 = "PartnerSegment2";
        internal const string MEMBER_SEGMENT3 = "Segment3";
        internal const string MEMBER_PARTNERSEGMENT3 = "PartnerSegment3";
        internal const string MEMBER_AMORTLEVEL = "AmortLevel";
        internal const string MEMBER_RESERVEACCOUNT = "ReserveAccount";
        
        /// <summary>
        /// Created on first use by the Properties getter; while it stays null, UpdateProperties has
        /// nothing to store.
        /// </summary>
        private Properties m_Properties;
        /// <summary>
        /// Object identity, set by RefreshMember and by Identification(Guid); the Clear override
        /// below does not reset it itself.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDPartChange;
        private Int32 m_ReserveNumber;
        private String m_Account;
        private String m_ContraAccount;
        private Double m_Value;
        private Double m_Amortization;
        private Int32 m_AmortizationType;
        /// <summary>
        /// Built when the object is constructed, so RefreshMember and Clear can call SetNull on it
        /// without a null check; UpdateMember turns its Null state into DBNull.
        /// </summary>
        private IntValue m_AmortizationStartYear = new IntValue(IntValue.DefaultValue, false);
        /// <summary>
        /// Nullable string columns are held as null when the row had DBNull, and written back as
        /// null by UpdateMember.
        /// </summary>
        private String m_AmortizationStartPeriod;
        private IntValue m_AmortizationEndYear = new IntValue(IntValue.DefaultValue, false);
        private String m_AmortizationEndPeriod;
        /// <summary>
        /// Read through DWConvertion.ToBoolean rather than a cast; Clear sets it to false.
        /// </summary>
        private Boolean m_Closed;
        private String m_DetailAccount;
        private String m_DetailContraAccount;
        private String m_Segment1;
        private String m_PartnerSegment1;
        private String m_Segment2;
        private String m_PartnerSegment2;
        private String m_Segment3;
        private String m_PartnerSegment3;
        private String m_AmortLevel;
        private String m_ReserveAccount;

        /// <summary>
        /// Public methods to retrieve the data members names.
        /// <para/>
        /// Use this names when querying child collection.
        /// </summary>
        public static String Property_ID { get { return MEMBER_ID; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_IDPartChange { get { return MEMBER_IDPARTCHANGE; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_ReserveNumber { get { return MEMBER_RESERVENUMBER; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_Account { get { return MEMBER_ACCOUNT; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_ContraAccount { get { return MEMBER_CONTRAACCOUNT; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_Value { get { return MEMBER_VALUE; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_Amortization { get { return MEMBER_AMORTIZATION; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_AmortizationType { get { return MEMBER_AMORTIZATIONTYPE; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_AmortizationStartYear { get { return MEMBER_AMORTIZATIONSTARTYEAR; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_AmortizationStartPeriod { get { return MEMBER_AMORTIZATIONSTARTPERIOD; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_AmortizationEndYear { get { return MEMBER_AMORTIZATIONENDYEAR; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_AmortizationEndPeriod { get { return MEMBER_AMORTIZATIONENDPERIOD; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_Closed { get { return MEMBER_CLOSED; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_DetailAccount { get { return MEMBER_DETAILACCOUNT; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_DetailContraAccount { get { return MEMBER_DETAILCONTRAACCOUNT; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_Segment1 { get { return MEMBER_SEGMENT1; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_PartnerSegment1 { get { return MEMBER_PARTNERSEGMENT1; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_Segment2 { get { return MEMBER_SEGMENT2; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_PartnerSegment2 { get { return MEMBER_PARTNERSEGMENT2; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_Segment3 { get { return MEMBER_SEGMENT3; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_PartnerSegment3 { get { return MEMBER_PARTNERSEGMENT3; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_AmortLevel { get { return MEMBER_AMORTLEVEL; } }
        /// <summary>
        /// Public methods to retrieve the data members names.
        /// </summary>
        public static String Property_ReserveAccount { get { return MEMBER_RESERVEACCOUNT; } }
        /// <summary>
        /// Builds a new StringCollection on each call, listing all 23 column names in the order the
        /// fields are declared; callers may change the returned collection without affecting later
        /// calls.
        /// </summary>
        internal override StringCollection DataMembers() {
            return
            new StringCollection() {
            MEMBER_ID,
            MEMBER_IDPARTCHANGE,
            MEMBER_RESERVENUMBER,
            MEMBER_ACCOUNT,
            MEMBER_CONTRAACCOUNT,
            MEMBER_VALUE,
            MEMBER_AMORTIZATION,
            MEMBER_AMORTIZATIONTYPE,
            MEMBER_AMORTIZATIONSTARTYEAR,
            MEMBER_AMORTIZATIONSTARTPERIOD,
            MEMBER_AMORTIZATIONENDYEAR,
            MEMBER_AMORTIZATIONENDPERIOD,
            MEMBER_CLOSED,
            MEMBER_DETAILACCOUNT,
            MEMBER_DETAILCONTRAACCOUNT,
            MEMBER_SEGMENT1,
            MEMBER_PARTNERSEGMENT1,
            MEMBER_SEGMENT2,
            MEMBER_PARTNERSEGMENT2,
            MEMBER_SEGMENT3,
            MEMBER_PARTNERSEGMENT3,
            MEMBER_AMORTLEVEL,
            MEMBER_RESERVEACCOUNT            };
        }
        /// <summary>
        /// Internal constructor for the class
        /// <para/>
        /// Use factory methods instead
        /// </summary>
        protected internal ApplicationParticipationReserve(DataCollectionBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly) {
        }
        /// <summary>
        /// Retrieve an unique indentification for the object.
        /// </summary>
        /// <returns>
        /// Returns the Global Unique Identifier for the object.
        /// </returns>
        public override Guid Identification() {
            // Returns the field directly without OnAccess, unlike most property getters, so it
            // works before the row has been loaded.
            return m_ID;
        }
        /// <summary>
        /// The only way to assign the ID from inside the assembly; the public ID property has no
        /// setter.
        /// </summary>
        internal override void Identification(Guid ID) {
            m_ID = ID;
        }
        /// <summary>
        /// Tells the base class which column carries the identity, the same "ID" key that
        /// RefreshMember and UpdateMember use.
        /// </summary>
        internal override string IdentificationColumn() {
            return MEMBER_ID;
        }
        internal override bool IsSsoMember() {
            return OBJECTGROUP_SSO;
        }
        internal override bool MultipleParentType() {
            return true;
        }
        /// <summary>
        /// Retrieve an indentification for the object that can be presented to the end-user.
        /// </summary>
        /// <returns>
        /// Returns a string value containing the name of the object.
        /// </returns>
        public override string IdentificationName() {
            // This type has no display name, so callers showing the object to a user get an empty
            // string and must build a label from other members.
            return string.Empty;
        }
        /// <summary>
        /// Retrieve the type of the class instance
        /// </summary>
        /// <returns>
        /// Returns a string representing the type of the object.
        /// </returns>
        public override string ObjectType() {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// Retrieve the type of the class instance
        /// </summary>
        /// <returns>
        /// Returns a string representing the type of the object.
        /// </returns>
        public static string ObjectName() {
            // Static twin of ObjectType, usable when no instance exists, for example when choosing
            // a collection type.
            return OBJECT_TYPE;
        }
        /// <summary>
        /// Store the properties of the object if required.
        /// </summary>
        protected override void UpdateProperties() {
            // The null check skips the store when the Properties getter was never used on this
            // instance, so untouched objects do not create or save a property set.
            if (m_Properties != null) {
                m_Properties.Update();
            }
        }
        /// <summary>
        /// When executed invalidates cached collections.
        /// </summary>
        protected override void RefreshCollections() {
        }

        /// <summary>
        /// Implemented in descendents if required. Make difference name unique.
        /// </summary>
        /// <returns>True if the name was changed properly.</returns>
        protected override bool MakeNameUnique() {
            // There is no name member here, so nothing is renamed and the method reports failure
            // with false.
            return false;
        }

        /// <summary>
        /// Clear all the data members for the class.
        /// </summary>
        protected internal override void Clear() {
            // The base reset runs first, then every member except m_ID and m_Properties is set
            // back to its empty value: Guid.Empty, 0, false or null.
            base.Clear();
            m_IDPartChange = System.Guid.Empty;
            m_ReserveNumber = 0;
            m_Account = null;
            m_ContraAccount = null;
            m_Value = 0;
            m_Amortization = 0;
            m_AmortizationType = 0;
            // SetNull keeps the IntValue instance and only marks it null, so UpdateMember will
            // later write DBNull for this column.
            m_AmortizationStartYear.SetNull();
            m_AmortizationStartPeriod = null;
            m_AmortizationEndYear.SetNull();
            m_AmortizationEndPeriod = null;
            m_Closed = false;
            m_DetailAccount = null;
            m_DetailContraAccount = null;
            m_Segment1 = null;
            m_PartnerSegment1 = null;
            m_Segment2 = null;
            m_PartnerSegment2 = null;
            m_Segment3 = null;
            m_PartnerSegment3 = null;
            m_AmortLevel = null;
            m_ReserveAccount = null;
        }
        internal override bool SupportLazyLoading() {
            // With lazy loading off, RefreshMember loads every member at once and LoadLazy has
            // nothing to fetch.
            return false;
        }
        internal override void RefreshMember(DataRow dr) {
            // Both Guid columns are read through their string form and DWConvertion.ToGuid, so the
            // column may hold a Guid or its text.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDPartChange = DWConvertion.ToGuid(dr[MEMBER_IDPARTCHANGE].ToString());
            // ReserveNumber, Value, Amortization and AmortizationType are read with no DBNull
            // check; System.Convert throws InvalidCastException on DBNull, so these columns must
            // always hold a value.
            m_ReserveNumber = System.Convert.ToInt32(dr[MEMBER_RESERVENUMBER]);
            // Pattern for every nullable text column: DBNull becomes null, any other value is cast
            // to string, which throws InvalidCastException if the column holds a non-string type.
            if ((dr[MEMBER_ACCOUNT] is System.DBNull ) == false) {
            m_Account = ((string)(dr[MEMBER_ACCOUNT]));
            }
            else {
                m_Account = null;
            }
            if ((dr[MEMBER_CONTRAACCOUNT] is System.DBNull ) == false) {
            m_ContraAccount = ((string)(dr[MEMBER_CONTRAACCOUNT]));
            }
            else {
                m_ContraAccount = null;
            }
            m_Value = System.Convert.ToDouble(dr[MEMBER_VALUE]);
            m_Amortization = System.Convert.ToDouble(dr[MEMBER_AMORTIZATION]);
            m_AmortizationType = System.Convert.ToInt32(dr[MEMBER_AMORTIZATIONTYPE]);
            // A non-null year goes through Convert.ToInt32, so a short or decimal 7 is stored as
            // 7; DBNull instead marks the existing IntValue null.
            if ((dr[MEMBER_AMORTIZATIONSTARTYEAR] is System.DBNull ) == false) {
            m_AmortizationStartYear.Value = System.Convert.ToInt32(dr[MEMBER_AMORTIZATIONSTARTYEAR]);
            }
            else {
                m_AmortizationStartYear.SetNull();
            }
            if ((dr[MEMBER_AMORTIZATIONSTARTPERIOD] is System.DBNull ) == false) {
            m_AmortizationStartPeriod = ((string)(dr[MEMBER_AMORTIZATIONSTARTPERIOD]));
            }
            else {
                m_AmortizationStartPeriod = null;
            }
            // Same handling as the start year: a value is converted to Int32 and stored, DBNull
            // marks the IntValue null.
            if ((dr[MEMBER_AMORTIZATIONENDYEAR] is System.DBNull ) == false) {
            m_AmortizationEndYear.Value = System.Convert.ToInt32(dr[MEMBER_AMORTIZATIONENDYEAR]);
            }
            else {
                m_AmortizationEndYear.SetNull();
            }
            if ((dr[MEMBER_AMORTIZATIONENDPERIOD] is System.DBNull ) == false) {
            m_AmortizationEndPeriod = ((string)(dr[MEMBER_AMORTIZATIONENDPERIOD]));
            }
            else {
                m_AmortizationEndPeriod = null;
            }
            // Closed has no DBNull branch of its own; any null handling happens inside
            // DWConvertion.ToBoolean.
            m_Closed = DWConvertion.ToBoolean(dr[MEMBER_CLOSED]);
            if ((dr[MEMBER_DETAILACCOUNT] is System.DBNull ) == false) {
            m_DetailAccount = ((string)(dr[MEMBER_DETAILACCOUNT]));
            }
            else {
                m_DetailAccount = null;
            }
            if ((dr[MEMBER_DETAILCONTRAACCOUNT] is System.DBNull ) == false) {
            m_DetailContraAccount = ((string)(dr[MEMBER_DETAILCONTRAACCOUNT]));
            }
            else {
                m_DetailContraAccount = null;
            }
            if ((dr[MEMBER_SEGMENT1] is System.DBNull ) == false) {
            m_Segment1 = ((string)(dr[MEMBER_SEGMENT1]));
            }
            else {
                m_Segment1 = null;
            }
            if ((dr[MEMBER_PARTNERSEGMENT1] is System.DBNull ) == false) {
            m_PartnerSegment1 = ((string)(dr[MEMBER_PARTNERSEGMENT1]));
            }
            else {
                m_PartnerSegment1 = null;
            }
            if ((dr[MEMBER_SEGMENT2] is System.DBNull ) == false) {
            m_Segment2 = ((string)(dr[MEMBER_SEGMENT2]));
            }
            else {
                m_Segment2 = null;
            }
            if ((dr[MEMBER_PARTNERSEGMENT2] is System.DBNull ) == false) {
            m_PartnerSegment2 = ((string)(dr[MEMBER_PARTNERSEGMENT2]));
            }
            else {
                m_PartnerSegment2 = null;
            }
            if ((dr[MEMBER_SEGMENT3] is System.DBNull ) == false) {
            m_Segment3 = ((string)(dr[MEMBER_SEGMENT3]));
            }
            else {
                m_Segment3 = null;
            }
            if ((dr[MEMBER_PARTNERSEGMENT3] is System.DBNull ) == false) {
            m_PartnerSegment3 = ((string)(dr[MEMBER_PARTNERSEGMENT3]));
            }
            else {
                m_PartnerSegment3 = null;
            }
            if ((dr[MEMBER_AMORTLEVEL] is System.DBNull ) == false) {
            m_AmortLevel = ((string)(dr[MEMBER_AMORTLEVEL]));
            }
            else {
                m_AmortLevel = null;
            }
            if ((dr[MEMBER_RESERVEACCOUNT] is System.DBNull ) == false) {
            m_ReserveAccount = ((string)(dr[MEMBER_RESERVEACCOUNT]));
            }
            else {
                m_ReserveAccount = null;
            }
        }
        /// <summary>
        /// Fills arr at the position of each column in dt; every MEMBER_ column must exist in dt,
        /// because IndexOf returns -1 for a missing name and arr[-1] throws
        /// IndexOutOfRangeException, and arr must be at least as long as dt.Columns.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            // The ID is written along with the data so the row keeps its identity when saved.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPARTCHANGE)] = m_IDPartChange;
            arr[dt.Columns.IndexOf(MEMBER_RESERVENUMBER)] = m_ReserveNumber;
            // String fields are stored as they are, null included, with no DBNull substitution,
            // unlike the two IntValue members below.
            arr[dt.Columns.IndexOf(MEMBER_ACCOUNT)] = m_Account;
            arr[dt.Columns.IndexOf(MEMBER_CONTRAACCOUNT)] = m_ContraAccount;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATION)] = m_Amortization;
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONTYPE)] = m_AmortizationType;
            // The IntValue's Null flag picks the value: a null end or start year writes
            // DBNull.Value, while a year holding 7 writes the Int32 7.
            if (m_AmortizationStartYear.Null) {
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTYEAR)] = System.DBNull.Value;
            } else {
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTYEAR)] = m_AmortizationStartYear.Value;
            }
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTPERIOD)] = m_AmortizationStartPeriod;
            if (m_AmortizationEndYear.Null) {
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDYEAR)] = System.DBNull.Value;
            } else {
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDYEAR)] = m_AmortizationEndYear.Value;
            }
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDPERIOD)] = m_AmortizationEndPeriod;
            // Written as a .NET bool; the column must accept that type.
            arr[dt.Columns.IndexOf(MEMBER_CLOSED)] = m_Closed;
            arr[dt.Columns.IndexOf(MEMBER_DETAILACCOUNT)] = m_DetailAccount;
            arr[dt.Columns.IndexOf(MEMBER_DETAILCONTRAACCOUNT)] = m_DetailContraAccount;
            arr[dt.Columns.IndexOf(MEMBER_SEGMENT1)] = m_Segment1;
            arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT1)] = m_PartnerSegment1;
            arr[dt.Columns.IndexOf(MEMBER_SEGMENT2)] = m_Segment2;
            arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT2)] = m_PartnerSegment2;
            arr[dt.Columns.IndexOf(MEMBER_SEGMENT3)] = m_Segment3;
            arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT3)] = m_PartnerSegment3;
            arr[dt.Columns.IndexOf(MEMBER_AMORTLEVEL)] = m_AmortLevel;
            arr[dt.Columns.IndexOf(MEMBER_RESERVEACCOUNT)] = m_ReserveAccount;
        }
        /// <summary>
        /// Called by the base class after UpdateMember; this type has no follow-up work to do.
        /// </summary>
        protected override void UpdateMemberFinished() {
        }
        protected override void LoadLazy(DataRow dr, bool refresh) {
            // IsValid is checked but the body is empty, because SupportLazyLoading returns false
            // and there are no lazy members to load.
            if (IsValid)
            {
            }
        }
        /// <summary>
        /// No lazy properties exist, so there is nothing to free at any depth.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive) {
        }
        /// <summary>
        /// Has no child collections to save, so it saves only this object, and only when it is
        /// valid and either checked out or new.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            if (IsValid) {
                if (IsCheckedout || IsNew)
                {
                    // Update's throwException flag decides whether a failed save throws or returns
                    // false; false is passed on here so the caller can stop.
                    if (Update(throwException) == false)
                    {
                        return false;
                    }
                }
            }
            // An invalid object, or a valid one neither checked out nor new, is skipped and still
            // counts as success.
            return true;
        }

#region Properties

        /// <summary>Getter for ID ((GUID))</summary>
        /// <returns>Returns ID</returns>
        public Guid ID {
            // Returns the field without calling OnAccess, like Identification().
            get {
                return m_ID;
            }
        }

        /// <summary>Getter for Parent ((ApplicationParticipationReserves))
        /// <returns>Returns Parent</returns></summary>
        public ApplicationParticipationReserves Parent {
            get {
                // OnAccess runs before the parent is read; the explicit cast throws
                // InvalidCastException if m_Parent holds a collection of another type.
                OnAccess();
                return ((ApplicationParticipationReserves)(m_Parent));
            }
        }

        /// <summary>Getter for History ((ApplicationParticipationReserveHistories))
        /// <returns>Returns History</returns></summary>
        public ApplicationParticipationReserveHistories History {
            get {
            	// A new history collection is built through the root's factory on every access,
            	// with this object as owner; callers who need it more than once should keep the
            	// returned reference.
            	ApplicationParticipationReserveHistories history = this.Root().Factory.CreateApplicationParticipationReserveHistories(this.Root(), this);
                return history;
            }
        }

        /// <summary>Getter for Properties ((Properties))
        /// <returns>Returns Properties</returns></summary>
        public Properties Properties {
            get {
                // Created and bound to this object with Init(this) on first access, then cached;
                // later calls return the same instance, which UpdateProperties saves.
                if ((m_Properties == null)) {
                    m_Properties = new Properties(this.Root());
                    m_Properties.Init(this);
                }
                return m_Properties;
            }
        }

        /// <summary>Getter for IDPartChange ((Value part of Guid))
        /// <returns>Returns IDPartChange</returns></summary>
        public Guid IDPartChange {
            get {
                // Getters call OnAccess before reading a field so that the base class can make
                // sure the member values are current.
                OnAccess();
                return m_IDPartChange;
            }
            set {
                // Setters call OnAccess only when the root's AllowSetterToRefreshMember is set;
                // otherwise the new value is written without first refreshing the object.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // When CanChange(true) returns false, the value is not stored and SetChanged is
                // not called, so the object keeps its old value and is not marked as changed.
                if (CanChange(true)) {
                    m_IDPartChange = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for PartChange ((Reference ApplicationParticipationChange))
        /// <returns>Returns PartChange</returns></summary>
        public ApplicationParticipationChange PartChange {
            get {
                // Reads m_IDPartChange directly without OnAccess, unlike the IDPartChange getter;
                // Guid.Empty means there is no reference, and null is returned.
                if (m_IDPartChange != Guid.Empty) {
                    // The root cache is checked first; the collection query below runs only when
                    // the Guid is missing from the cache or maps to an object of another type.
                    ITreeBase cc = this.Root().Cache.GetObject(m_IDPartChange);
                    if (cc is ApplicationParticipationChange)
                    {
                        return ((ApplicationParticipationChange)(cc));
                    } else {
                        // A new parentless ApplicationParticipationChanges collection is created
                        // with this object's read-only flag, so the loaded reference is read-only
                        // whenever this object is.
                        ApplicationParticipationChanges col = this.Root().Factory.CreateApplicationParticipationChanges(null, this.IsReadOnly);
                        // The filter compares ID with the upper-cased Guid text, so
                        // 0f8fad5b-d9cb-469f-a165-70867728950e becomes
                        // ID='0F8FAD5B-D9CB-469F-A165-70867728950E' after WC_PREFIX.
                        col.Init((DataObjectBase.WC_PREFIX + ("ID=\'" + (m_IDPartChange.ToString().ToUpper() + "\'"))));
                        // The result comes from the collection's Guid indexer after Init has
                        // loaded the filtered rows.
                        return col[m_IDPartChange];
                    }
                }
                return null;
            }
        }

        /// <summary>Getter for ReserveNumber ()
        /// <returns>Returns ReserveNumber</returns></summary>
        public Int32 ReserveNumber {
            get {
                OnAccess();
                return m_ReserveNumber;
            }
            // Same setter contract as IDPartChange: optional OnAccess, then the value is stored
            // and SetChanged is called only if CanChange(true) passes.
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_ReserveNumber = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for Account ()
        /// <returns>Returns Account</returns></summary>
        public String Account {
            get {
                OnAccess();
                return m_Account;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_Account = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for ContraAccount ()
        /// <returns>Returns ContraAccount</returns></summary>
        public String ContraAccount {
            get {
                OnAccess();
                return m_ContraAccount;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_ContraAccount = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for Value ()
        /// <returns>Returns Value</returns></summary>
        public Double Value {
            get {
                OnAccess();
                return m_Value;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // Stored as given; UpdateMember later writes the double to the Value column
                // without any rounding.
                if (CanChange(true)) {
                    m_Value = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for Amortization ()
        /// <returns>Returns Amortization</returns></summary>
        public Double Amortization {
            get {
                OnAccess();
                return m_Amortization;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_Amortization = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for AmortizationType ()
        /// <returns>Returns AmortizationType</returns></summary>
        public Int32 AmortizationType {
            get {
                OnAccess();
                return m_AmortizationType;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_AmortizationType = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for AmortizationStartYear ()
        /// <returns>Returns AmortizationStartYear</returns></summary>
        public IntValue AmortizationStartYear {
            get {
                OnAccess();
                return m_AmortizationStartYear;
            }
            // The IntValue reference is replaced by the assigned one; assign an IntValue marked
            // null to clear the year, because UpdateMember checks its Null flag.
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_AmortizationStartYear = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for AmortizationStartPeriod ()
        /// <returns>Returns AmortizationStartPeriod</returns></summary>
        public String AmortizationStartPeriod {
            get {
                OnAccess();
                return m_AmortizationStartPeriod;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_AmortizationStartPeriod = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for AmortizationEndYear ()
        /// <returns>Returns AmortizationEndYear</returns></summary>
        public IntValue AmortizationEndYear {
            get {
                OnAccess();
                return m_AmortizationEndYear;
            }
            // Same as the start year: the assigned IntValue replaces the field, and its Null flag
            // decides between DBNull and an Int32 when the object is saved.
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_AmortizationEndYear = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for AmortizationEndPeriod ()
        /// <returns>Returns AmortizationEndPeriod</returns></summary>
        public String AmortizationEndPeriod {
            get {
                OnAccess();
                return m_AmortizationEndPeriod;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_AmortizationEndPeriod = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for Closed ()
        /// <returns>Returns Closed</returns></summary>
        public Boolean Closed {
            get {
                OnAccess();
                return m_Closed;
            }
            // Setting Closed follows the same CanChange and SetChanged contract; the bool is
            // written as-is by UpdateMember.
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_Closed = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for DetailAccount ()
        /// <returns>Returns DetailAccount</returns></summary>
        public String DetailAccount {
            get {
                OnAccess();
                return m_DetailAccount;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_DetailAccount = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for DetailContraAccount ()
        /// <returns>Returns DetailContraAccount</returns></summary>
        public String DetailContraAccount {
            get {
                OnAccess();
                return m_DetailContraAccount;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_DetailContraAccount = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for Segment1 ()
        /// <returns>Returns Segment1</returns></summary>
        public String Segment1 {
            // Segment1 to Segment3 and their Partner counterparts follow the same string contract:
            // a null value is stored as null and written back to the column by UpdateMember.
            get {
                OnAccess();
                return m_Segment1;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_Segment1 = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for PartnerSegment1 ()
        /// <returns>Returns PartnerSegment1</returns></summary>
        public String PartnerSegment1 {
            get {
                OnAccess();
                return m_PartnerSegment1;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_PartnerSegment1 = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for Segment2 ()
        /// <returns>Returns Segment2</returns></summary>
        public String Segment2 {
            get {
                OnAccess();
                return m_Segment2;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_Segment2 = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for PartnerSegment2 ()
        /// <returns>Returns PartnerSegment2</returns></summary>
        public String PartnerSegment2 {
            get {
                OnAccess();
                return m_PartnerSegment2;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_PartnerSegment2 = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for Segment3 ()
        /// <returns>Returns Segment3</returns></summary>
        public String Segment3 {
            get {
                OnAccess();
                return m_Segment3;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_Segment3 = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for PartnerSegment3 ()
        /// <returns>Returns PartnerSegment3</returns></summary>
        public String PartnerSegment3 {
            get {
                OnAccess();
                return m_PartnerSegment3;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_PartnerSegment3 = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for AmortLevel ()
        /// <returns>Returns AmortLevel</returns></summary>
        public String AmortLevel {
            get {
                OnAccess();
                return m_AmortLevel;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_AmortLevel = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Getter for ReserveAccount  ()
        /// <returns>Returns ReserveAccount </returns></summary>
        public String ReserveAccount {
            // Last mapped member; like the others, it must stay in step with
            // MEMBER_RESERVEACCOUNT, DataMembers, RefreshMember, UpdateMember and Clear when
            // columns change.
            get {
                OnAccess();
                return m_ReserveAccount;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) {
                    m_ReserveAccount = value;
                    SetChanged();
                }
            }
        }
#endregion Properties
    }
}
