namespace AlnoLix.Tree {
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Data.OleDb;
    using System.Reflection;
    using System.Resources;
    using QuateTo.Tools;
    using AlnoLix.LogAPI;
    using AlnoLix.Replication;
    using AlnoLix.Resource;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerConnect;
    using AlnoLix.ServerLibrary;
    using AlnoLix.Tools;
    
    /// -------------------------------------------------------------------------------
    ///  Class	 : AlnoLix.Tree.ApplicationBookingAccounting
    /// 
    /// -------------------------------------------------------------------------------
    /// <summary>
    /// Description of ApplicationBookingAccounting.
    /// This object is part of the Parent Collection.
    ///   Parent Collection    : ApplicationBookingAccountings
    ///   Parent Collection Key: ID
    /// </summary>
    public class ApplicationBookingAccounting : DataObjectBase {
        
        
        internal const string CLASSNAME = "ApplicationBookingAccounting";
        
        internal const string OBJECT_TYPE = "ApplicationBookingAccounting";
        
        internal const bool OBJECTGROUP_SSO = false;
        
        /// <summary>Database column name for ID.</summary>
        internal const string MEMBER_ID = "ID";
        
        /// <summary>Database column name for IDApplicationBookingData.</summary>
        internal const string MEMBER_IDAPPLICATIONBOOKINGDATA = "IDApplicationBookingData";
        
        /// <summary>Database column name for RecordNumber.</summary>
        internal const string MEMBER_RECORDNUMBER = "RecordNumber";
        
        /// <summary>Database column name for Company.</summary>
        internal const string MEMBER_COMPANY = "Company";
        
        /// <summary>Database column name for InterCompany.</summary>
        internal const string MEMBER_INTERCOMPANY = "InterCompany";
        
        /// <summary>Database column name for Account.</summary>
        internal const string MEMBER_ACCOUNT = "Account";
        
        /// <summary>Database column name for Debit.</summary>
        internal const string MEMBER_DEBIT = "Debit";
        
        /// <summary>Database column name for Credit.</summary>
        internal const string MEMBER_CREDIT = "Credit";
        
        /// <summary>Database column name for IDApplicationAccountProperty.</summary>
        internal const string MEMBER_IDAPPLICATIONACCOUNTPROPERTY = "IDApplicationAccountProperty";
        
        /// <summary>Database column name for Inner.</summary>
        internal const string MEMBER_INNER = "Inner";
        
        /// <summary>Database column name for Schedule.</summary>
        internal const string MEMBER_SCHEDULE = "Schedule";
        
        /// <summary>Database column name for Detail.</summary>
        internal const string MEMBER_DETAIL = "Detail";
        
        /// <summary>Database column name for Segment1.</summary>
        internal const string MEMBER_SEGMENT1 = "Segment1";
        
        /// <summary>Database column name for PartnerSegment1.</summary>
        internal const string MEMBER_PARTNERSEGMENT1 = "PartnerSegment1";
        
        /// <summary>Database column name for Segment2.</summary>
        internal const string MEMBER_SEGMENT2 = "Segment2";
        
        /// <summary>Database column name for PartnerSegment2.</summary>
        internal const string MEMBER_PARTNERSEGMENT2 = "PartnerSegment2";
        
        /// <summary>Database column name for Segment3.</summary>
        internal const string MEMBER_SEGMENT3 = "Segment3";
        
        /// <summary>Database column name for PartnerSegment3.</summary>
        internal const string MEMBER_PARTNERSEGMENT3 = "PartnerSegment3";
        
        /// <summary>Database column name for Description.</summary>
        internal const string MEMBER_DESCRIPTION = "Description";
        
        /// <summary>Database column name for TaxIndex.</summary>
        internal const string MEMBER_TAXINDEX = "TaxIndex";
        
        /// <summary>Database column name for TaxRate.</summary>
        internal const string MEMBER_TAXRATE = "TaxRate";
        
        /// <summary>Database column name for Assignment.</summary>
        internal const string MEMBER_ASSIGNMENT = "Assignment";
        
        /// <summary>Database column name for RecType.</summary>
        internal const string MEMBER_RECTYPE = "RecType";
        
        /// <summary>Database column name for SystemIndex.</summary>
        internal const string MEMBER_SYSTEMINDEX = "SystemIndex";
        
        /// <summary>Database column name for TranslatedValue.</summary>
        internal const string MEMBER_TRANSLATEDVALUE = "TranslatedValue";
        
        /// <summary>Database column name for CurrencyRate.</summary>
        internal const string MEMBER_CURRENCYRATE = "CurrencyRate";
        
        /// <summary>Database column name for CurrencyCode.</summary>
        internal const string MEMBER_CURRENCYCODE = "CurrencyCode";
        
        /// <summary>Database column name for Detail1.</summary>
        internal const string MEMBER_DETAIL1 = "Detail1";
        
        private Properties m_Properties;
        
        private System.Guid m_ID;
        
        private System.Guid m_IDApplicationBookingData;
        
        private int m_RecordNumber;
        
        private string m_Company;
        
        private string m_InterCompany;
        
        private string m_Account = string.Empty;
        
        private double m_Debit;
        
        private double m_Credit;
        
        private System.Guid m_IDApplicationAccountProperty;
        
        private bool m_Inner;
        
        private string m_Schedule;
        
        private string m_Detail;
        
        private string m_Segment1;
        
        private string m_PartnerSegment1;
        
        private string m_Segment2;
        
        private string m_PartnerSegment2;
        
        private string m_Segment3;
        
        private string m_PartnerSegment3;
        
        private string m_Description;
        
        private DoubleValue m_TaxIndex = new DoubleValue(DoubleValue.DefaultValue, false);
        
        private DoubleValue m_TaxRate = new DoubleValue(DoubleValue.DefaultValue, false);
        
        private string m_Assignment;
        
        private IntValue m_RecType = new IntValue(IntValue.DefaultValue, false);
        
        private IntValue m_SystemIndex = new IntValue(IntValue.DefaultValue, false);
        
        private DoubleValue m_TranslatedValue = new DoubleValue(DoubleValue.DefaultValue, false);
        
        private DoubleValue m_CurrencyRate = new DoubleValue(DoubleValue.DefaultValue, false);
        
        private string m_CurrencyCode;
        
        private string m_Detail1;

        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_ID {
            get {
                return MEMBER_ID;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_IDApplicationBookingData {
            get {
                return MEMBER_IDAPPLICATIONBOOKINGDATA;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_RecordNumber {
            get {
                return MEMBER_RECORDNUMBER;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Company {
            get {
                return MEMBER_COMPANY;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_InterCompany {
            get {
                return MEMBER_INTERCOMPANY;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Account {
            get {
                return MEMBER_ACCOUNT;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Debit {
            get {
                return MEMBER_DEBIT;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Credit {
            get {
                return MEMBER_CREDIT;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_IDApplicationAccountProperty {
            get {
                return MEMBER_IDAPPLICATIONACCOUNTPROPERTY;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Inner {
            get {
                return MEMBER_INNER;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Schedule {
            get {
                return MEMBER_SCHEDULE;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Detail {
            get {
                return MEMBER_DETAIL;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Segment1 {
            get {
                return MEMBER_SEGMENT1;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_PartnerSegment1 {
            get {
                return MEMBER_PARTNERSEGMENT1;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Segment2 {
            get {
                return MEMBER_SEGMENT2;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_PartnerSegment2 {
            get {
                return MEMBER_PARTNERSEGMENT2;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Segment3 {
            get {
                return MEMBER_SEGMENT3;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_PartnerSegment3 {
            get {
                return MEMBER_PARTNERSEGMENT3;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Description {
            get {
                return MEMBER_DESCRIPTION;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_TaxIndex {
            get {
                return MEMBER_TAXINDEX;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_TaxRate {
            get {
                return MEMBER_TAXRATE;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Assignment {
            get {
                return MEMBER_ASSIGNMENT;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_RecType {
            get {
                return MEMBER_RECTYPE;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_SystemIndex {
            get {
                return MEMBER_SYSTEMINDEX;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_TranslatedValue {
            get {
                return MEMBER_TRANSLATEDVALUE;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_CurrencyRate {
            get {
                return MEMBER_CURRENCYRATE;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_CurrencyCode {
            get {
                return MEMBER_CURRENCYCODE;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties.Property_*
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Constant property name properties.
        /// Returns the original name of the class property as is defined in the Business Framework
        /// </summary>
        /// <returns>Name of the class property.</returns>
        public static string Property_Detail1 {
            get {
                return MEMBER_DETAIL1;
            }
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : DataMembers
        ///  Collection of all persistent DataMembers (DataColumns)
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Collection of all persistent DataMembers (DataColumns)
        /// </summary>
        /// <returns>StringCollection of all persistent DataMembers (DataColumns).</returns>
        internal override StringCollection DataMembers() {
            // The order of these names does not drive UpdateMember, which looks up each column by
            // name; every name here must still exist as a column, or reading and writing the row
            // fails.
            StringCollection stringCollection = new StringCollection() {
                        MEMBER_ID,
                        MEMBER_IDAPPLICATIONBOOKINGDATA,
                        MEMBER_RECORDNUMBER,
                        MEMBER_COMPANY,
                        MEMBER_INTERCOMPANY,
                        MEMBER_ACCOUNT,
                        MEMBER_DEBIT,
                        MEMBER_CREDIT,
                        MEMBER_IDAPPLICATIONACCOUNTPROPERTY,
                        MEMBER_INNER,
                        MEMBER_SCHEDULE,
                        MEMBER_DETAIL,
                        MEMBER_SEGMENT1,
                        MEMBER_PARTNERSEGMENT1,
                        MEMBER_SEGMENT2,
                        MEMBER_PARTNERSEGMENT2,
                        MEMBER_SEGMENT3,
                        MEMBER_PARTNERSEGMENT3,
                        MEMBER_DESCRIPTION,
                        MEMBER_TAXINDEX,
                        MEMBER_TAXRATE,
                        MEMBER_ASSIGNMENT,
                        MEMBER_RECTYPE,
                        MEMBER_SYSTEMINDEX,
                        MEMBER_TRANSLATEDVALUE,
                        MEMBER_CURRENCYRATE,
                        MEMBER_CURRENCYCODE,
                        MEMBER_DETAIL1};
            return stringCollection;
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : ApplicationBookingAccounting
        /// 
        ///  Creates a new <see cref="ApplicationBookingAccounting"/> instance.
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Creates a new <see cref="ApplicationBookingAccounting"/> instance.
        /// </summary>
        /// <remarks>Do not call this constructor directly, use <see cref="TreeFactory.CreateApplicationBookingAccounting"/> instead.</remarks>
        protected internal ApplicationBookingAccounting(DataCollectionBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly) {
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : Identification
        /// 
        ///  Primary key
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Primary key
        /// </summary>
        public override System.Guid Identification() {
            return m_ID;
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : Identification
        /// 
        ///  Sets the primary key.
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Sets the primary key.
        /// </summary>
        internal override void Identification(System.Guid ID) {
            m_ID = ID;
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : IdentificationColumn
        /// 
        ///  Name of the primary key Data Column.
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Name of the primary key Data Column.
        /// </summary>
        internal override string IdentificationColumn() {
            return MEMBER_ID;
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : IsSsoMember
        ///  return true if object have a corresponding SSO Object
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// return true if object have a corresponding SSO Object
        /// </summary>
        internal override bool IsSsoMember() {
            // This object has no SSO counterpart; the result matches OBJECTGROUP_SSO.
            return false;
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : MultipleParentType
        ///  Return true if Object can be parent of different Objects, false if object
        ///  can be only parent of one object
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Return true if Object can be parent of different Objects, false if object
        /// can be only parent of one object
        /// </summary>
        internal override bool MultipleParentType() {
            // Reported as true, so this object may belong to more than one kind of parent.
            return true;
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : IdentificationName
        ///  Name of the primary key for Display.
        ///  (This is not neccesarily the primary key of the corresponding database table).
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Name of the primary key for Display.
        /// </summary>
        public override string IdentificationName() {
            // There is no display name; callers get an empty string rather than null.
            return string.Empty;
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : ObjectType
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// backward compatibility to V 5, can be removed later
        /// </summary>
        public override string ObjectType() {
            return OBJECT_TYPE;
        }
        
        public static string ObjectName() {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Store all property objects
        /// </summary>
        protected override void UpdateProperties() {
            if ((this.m_Properties != null)) {
                this.m_Properties.Update();
            }
        }

        /// <summary>
        /// This function refreshs all child collections that are derived in the DW Object Model.
        /// This object has no child collections.
        /// </summary>
        protected override void RefreshCollections() {
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : MakeNameUnique
        /// 
        ///  If this property is accidently used, an empty description will be returned.
        ///(Use the (hardcoded) standard name in this object.
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// If this property is accidently used, an empty description will be returned.
        ///(Use the (hardcoded) standard name in this object.
        /// </summary>
        /// <returns>False</returns>
        protected override bool MakeNameUnique() {
            // Names are not made unique for this object, because it has no display name to
            // deduplicate.
            return false;
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : Clear
        ///  Clear every member of the Object. use initialization is there
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Clear every member of the Object. put the default value
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
			
            // The primary key m_ID is not reset here, so the object keeps its identity after
            // Clear.
            m_IDApplicationBookingData = System.Guid.Empty;
            m_RecordNumber = 0;
            m_Company = null;
            m_InterCompany = null;
            // Account is reset to an empty string rather than null, matching its field
            // initializer, because RefreshMember and the cast on load expect a non-null value.
            m_Account = string.Empty;
            m_Debit = 0;
            m_Credit = 0;
            m_IDApplicationAccountProperty = System.Guid.Empty;
            m_Inner = false;
            m_Schedule = null;
            m_Detail = null;
            m_Segment1 = null;
            m_PartnerSegment1 = null;
            m_Segment2 = null;
            m_PartnerSegment2 = null;
            m_Segment3 = null;
            m_PartnerSegment3 = null;
            m_Description = null;
            // The nullable numeric wrappers are put into the null state rather than replaced, so
            // references held by callers through the getters keep pointing at the same cleared
            // instance.
            m_TaxIndex.SetNull();
            m_TaxRate.SetNull();
            m_Assignment = null;
            m_RecType.SetNull();
            m_SystemIndex.SetNull();
            m_TranslatedValue.SetNull();
            m_CurrencyRate.SetNull();
            m_CurrencyCode = null;
            m_Detail1 = null;
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : SupportLazyLoading
        ///  if true, members can be loaded on demand.
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// if true, members can be loaded on demand.
        /// </summary>
        /// <returns>False</returns>
        internal override bool SupportLazyLoading() {
            // Every member is loaded at once by RefreshMember, so LoadLazy and
            // FreeUnchangedLazyProperties have nothing to do.
            return false;
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : RefreshMember
        ///  Initializes the members of this class from Datatable Values.
        /// -------------------------------------------------------------------------------
        /// <param name="dr">The data row from which the member values are initiated.</param>
        internal override void RefreshMember(DataRow dr) {
            // The key columns are read through their text form, so a DBNull key becomes the string
            // form of DBNull and relies on DWConvertion.ToGuid to handle it.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDApplicationBookingData = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGDATA].ToString());
            this.m_RecordNumber = System.Convert.ToInt32(dr[MEMBER_RECORDNUMBER]);
            if ((!(dr[MEMBER_COMPANY] is DBNull))) {
                this.m_Company = ((string)(dr[MEMBER_COMPANY]));
            }
            else {
                this.m_Company = null;
            }
            if ((!(dr[MEMBER_INTERCOMPANY] is DBNull))) {
                this.m_InterCompany = ((string)(dr[MEMBER_INTERCOMPANY]));
            }
            else {
                this.m_InterCompany = null;
            }
            // Account is cast straight to string with no DBNull check; a null column throws
            // InvalidCastException here, so Account must never be null in the row.
            this.m_Account = ((string)(dr[MEMBER_ACCOUNT]));
            this.m_Debit = System.Convert.ToDouble(dr[MEMBER_DEBIT]);
            this.m_Credit = System.Convert.ToDouble(dr[MEMBER_CREDIT]);
            this.m_IDApplicationAccountProperty = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONACCOUNTPROPERTY].ToString());
            // Inner goes through DWConvertion.ToBoolean and not a cast, so the column may be
            // stored as a non-boolean type.
            this.m_Inner = DWConvertion.ToBoolean(dr[MEMBER_INNER]);
            if ((!(dr[MEMBER_SCHEDULE] is DBNull))) {
                this.m_Schedule = ((string)(dr[MEMBER_SCHEDULE]));
            }
            else {
                this.m_Schedule = null;
            }
            if ((!(dr[MEMBER_DETAIL] is DBNull))) {
                this.m_Detail = ((string)(dr[MEMBER_DETAIL]));
            }
            else {
                this.m_Detail = null;
            }
            if ((!(dr[MEMBER_SEGMENT1] is DBNull))) {
                this.m_Segment1 = ((string)(dr[MEMBER_SEGMENT1]));
            }
            else {
                this.m_Segment1 = null;
            }
            if ((!(dr[MEMBER_PARTNERSEGMENT1] is DBNull))) {
                this.m_PartnerSegment1 = ((string)(dr[MEMBER_PARTNERSEGMENT1]));
            }
            else {
                this.m_PartnerSegment1 = null;
            }
            if ((!(dr[MEMBER_SEGMENT2] is DBNull))) {
                this.m_Segment2 = ((string)(dr[MEMBER_SEGMENT2]));
            }
            else {
                this.m_Segment2 = null;
            }
            if ((!(dr[MEMBER_PARTNERSEGMENT2] is DBNull))) {
                this.m_PartnerSegment2 = ((string)(dr[MEMBER_PARTNERSEGMENT2]));
            }
            else {
                this.m_PartnerSegment2 = null;
            }
            if ((!(dr[MEMBER_SEGMENT3] is DBNull))) {
                this.m_Segment3 = ((string)(dr[MEMBER_SEGMENT3]));
            }
            else {
                this.m_Segment3 = null;
            }
            if ((!(dr[MEMBER_PARTNERSEGMENT3] is DBNull))) {
                this.m_PartnerSegment3 = ((string)(dr[MEMBER_PARTNERSEGMENT3]));
            }
            else {
                this.m_PartnerSegment3 = null;
            }
            if ((!(dr[MEMBER_DESCRIPTION] is DBNull))) {
                this.m_Description = ((string)(dr[MEMBER_DESCRIPTION]));
            }
            else {
                this.m_Description = null;
            }
            // Nullable numeric columns map DBNull to the wrapper's null state rather than to zero,
            // so a stored 0 and a missing value stay distinct.
            if ((!(dr[MEMBER_TAXINDEX] is DBNull))) {
                this.m_TaxIndex.Value = System.Convert.ToDouble(dr[MEMBER_TAXINDEX]);
            }
            else {
                this.m_TaxIndex.SetNull();
            }
            if ((!(dr[MEMBER_TAXRATE] is DBNull))) {
                this.m_TaxRate.Value = System.Convert.ToDouble(dr[MEMBER_TAXRATE]);
            }
            else {
                this.m_TaxRate.SetNull();
            }
            if ((!(dr[MEMBER_ASSIGNMENT] is DBNull))) {
                this.m_Assignment = ((string)(dr[MEMBER_ASSIGNMENT]));
            }
            else {
                this.m_Assignment = null;
            }
            if ((!(dr[MEMBER_RECTYPE] is DBNull))) {
                this.m_RecType.Value = System.Convert.ToInt32(dr[MEMBER_RECTYPE]);
            }
            else {
                this.m_RecType.SetNull();
            }
            if ((!(dr[MEMBER_SYSTEMINDEX] is DBNull))) {
                this.m_SystemIndex.Value = System.Convert.ToInt32(dr[MEMBER_SYSTEMINDEX]);
            }
            else {
                this.m_SystemIndex.SetNull();
            }
            if ((!(dr[MEMBER_TRANSLATEDVALUE] is DBNull))) {
                this.m_TranslatedValue.Value = System.Convert.ToDouble(dr[MEMBER_TRANSLATEDVALUE]);
            }
            else {
                this.m_TranslatedValue.SetNull();
            }
            if ((!(dr[MEMBER_CURRENCYRATE] is DBNull))) {
                this.m_CurrencyRate.Value = System.Convert.ToDouble(dr[MEMBER_CURRENCYRATE]);
            }
            else {
                this.m_CurrencyRate.SetNull();
            }
            if ((!(dr[MEMBER_CURRENCYCODE] is DBNull))) {
                this.m_CurrencyCode = ((string)(dr[MEMBER_CURRENCYCODE]));
            }
            else {
                this.m_CurrencyCode = null;
            }
            if ((!(dr[MEMBER_DETAIL1] is DBNull))) {
                this.m_Detail1 = ((string)(dr[MEMBER_DETAIL1]));
            }
            else {
                this.m_Detail1 = null;
            }
        }

        /// <summary>
        /// This function is called to synchornize member data.
        /// data within the array 'arr' are written to the Database.
        /// Array elements may only be altered before the writing process starts.
        /// </summary>
        /// <param name="dt">Contains a copy of the Objects table in the database.</param>
        /// <param name="arr">Sequental array of Objects. Column matches the Datatable 'dt' column order.</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            // Each value is placed by looking up its column index by name, so the order of dt's
            // columns does not matter; a column missing from dt gives index -1 and the assignment
            // throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGDATA)] = this.m_IDApplicationBookingData;
            arr[dt.Columns.IndexOf(MEMBER_RECORDNUMBER)] = this.m_RecordNumber;
            // Null string members are written as null rather than DBNull.Value; how that is stored
            // depends on the code that writes arr to the database.
            arr[dt.Columns.IndexOf(MEMBER_COMPANY)] = this.m_Company;
            arr[dt.Columns.IndexOf(MEMBER_INTERCOMPANY)] = this.m_InterCompany;
            arr[dt.Columns.IndexOf(MEMBER_ACCOUNT)] = this.m_Account;
            arr[dt.Columns.IndexOf(MEMBER_DEBIT)] = this.m_Debit;
            arr[dt.Columns.IndexOf(MEMBER_CREDIT)] = this.m_Credit;
            arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONACCOUNTPROPERTY)] = this.m_IDApplicationAccountProperty;
            arr[dt.Columns.IndexOf(MEMBER_INNER)] = this.m_Inner;
            arr[dt.Columns.IndexOf(MEMBER_SCHEDULE)] = this.m_Schedule;
            arr[dt.Columns.IndexOf(MEMBER_DETAIL)] = this.m_Detail;
            arr[dt.Columns.IndexOf(MEMBER_SEGMENT1)] = this.m_Segment1;
            arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT1)] = this.m_PartnerSegment1;
            arr[dt.Columns.IndexOf(MEMBER_SEGMENT2)] = this.m_Segment2;
            arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT2)] = this.m_PartnerSegment2;
            arr[dt.Columns.IndexOf(MEMBER_SEGMENT3)] = this.m_Segment3;
            arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT3)] = this.m_PartnerSegment3;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            // Wrapper values in the null state are written as DBNull.Value, mirroring
            // RefreshMember, so a round trip keeps null distinct from zero.
            if (this.m_TaxIndex.Null) {
                arr[dt.Columns.IndexOf(MEMBER_TAXINDEX)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_TAXINDEX)] = this.m_TaxIndex.Value;
            }
            if (this.m_TaxRate.Null) {
                arr[dt.Columns.IndexOf(MEMBER_TAXRATE)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_TAXRATE)] = this.m_TaxRate.Value;
            }
            arr[dt.Columns.IndexOf(MEMBER_ASSIGNMENT)] = this.m_Assignment;
            if (this.m_RecType.Null) {
                arr[dt.Columns.IndexOf(MEMBER_RECTYPE)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_RECTYPE)] = this.m_RecType.Value;
            }
            if (this.m_SystemIndex.Null) {
                arr[dt.Columns.IndexOf(MEMBER_SYSTEMINDEX)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_SYSTEMINDEX)] = this.m_SystemIndex.Value;
            }
            if (this.m_TranslatedValue.Null) {
                arr[dt.Columns.IndexOf(MEMBER_TRANSLATEDVALUE)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_TRANSLATEDVALUE)] = this.m_TranslatedValue.Value;
            }
            if (this.m_CurrencyRate.Null) {
                arr[dt.Columns.IndexOf(MEMBER_CURRENCYRATE)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_CURRENCYRATE)] = this.m_CurrencyRate.Value;
            }
            arr[dt.Columns.IndexOf(MEMBER_CURRENCYCODE)] = this.m_CurrencyCode;
            arr[dt.Columns.IndexOf(MEMBER_DETAIL1)] = this.m_Detail1;
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : UpdateMemberFinished
        ///  Finalizing the Update of member data.
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Finalizing the Update of member data.
        /// </summary>
        protected override void UpdateMemberFinished() {
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : LoadLazy
        ///  Loads lazy members on access.
        ///  Indirection is not enabled in this object yet.
        /// -------------------------------------------------------------------------------
        /// <param name="dr">The data row from which the member values are initiated.</param>
        /// <param name="refresh">Tells if the member can be refreshed or not.</param>
        protected override void LoadLazy(DataRow dr, bool refresh) {
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : FreeUnchangedLazyProperties
        ///  Frees all memory allocated to lazy properties.
        ///  This object has no lazy properties.
        /// -------------------------------------------------------------------------------
        /// <param name="recursive">True to free all child object properties.</param>
        protected override void FreeUnchangedLazyProperties(bool recursive) {
        }

        /// -------------------------------------------------------------------------------
        ///  Function  : UpdateWithChildCollections
        /// -------------------------------------------------------------------------------
        /// <param name="recursive">Dependent objects will also be stored.</param>
        /// <param name="throwException">on error, an exception will be thrown.</param>
        /// <returns>true when routine was successful</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            // Invalid objects are skipped and still report success; a valid object is stored only
            // when it is checked out or new, and only a failed Update returns false.
            if (this.IsValid) {
                if ((this.IsCheckedout || this.IsNew)) {
                    // With throwException false a failed Update is reported through the return
                    // value instead of an exception.
                    if (!(this.Update(throwException))) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>Access to primary the ID value.</summary>
        public System.Guid ID {
            get {
                return this.m_ID;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Parent
        /// 
        ///  Accesses the Parent Collection class ApplicationBookingAccountings which holds this object as the Parent Collection
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Accesses the Parent Collection class ApplicationBookingAccountings which holds this object as the Parent Collection
        /// </summary>
        public ApplicationBookingAccountings Parent {
            get {
                // OnAccess runs before the parent is returned, so reading Parent triggers the same
                // access hook as reading a member.
                this.OnAccess();
                return ((ApplicationBookingAccountings)(m_Parent));
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : History
        /// 
        ///  Creates a <see cref="ApplicationBookingAccountingHistories"/> collection class instance.
        ///
        ///  This is a 'comfort' function for easy navigation in the Business Framework.
        ///
        ///  It could also done via TreeFactory.CreateApplicationBookingAccountingHistories(...).
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Creates a <see cref="ApplicationBookingAccountingHistories"/> collection class instance.
        ///
        /// This is a 'comfort' function for easy navigation in the Business Framework.
        ///
        /// It could also done via TreeFactory.CreateApplicationBookingAccountingHistories(...).
        /// </summary>
        public ApplicationBookingAccountingHistories History {
            get {
                // Builds a new history collection on every read; callers that need it repeatedly
                // should keep the result rather than read the property again.
                ApplicationBookingAccountingHistories result = this.Root().Factory.CreateApplicationBookingAccountingHistories(this.Root(), this);
                return result;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : Properties
        /// 
        ///  The object properties container of this class.
        /// 
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// The object properties container of this class.
        /// </summary>
        public Properties Properties {
            get {
                // Created on first use and kept; UpdateProperties only stores them when this
                // container exists, so an object whose Properties were never read writes no
                // properties.
                if ((this.m_Properties == null)) {
                    this.m_Properties = new Properties(this.Root());
                    this.m_Properties.Init(this);
                }
                return this.m_Properties;
            }
        }

        /// <summary>Access to member IDApplicationBookingData</summary>
        /// <value>IDApplicationBookingData</value>
        /// <returns>IDApplicationBookingData</returns>
        public System.Guid IDApplicationBookingData {
            get {
                this.OnAccess();
				
                return this.m_IDApplicationBookingData;
            }
            set {
                // The refresh on set only runs when the Root allows it; otherwise the setter
                // changes the loaded state as it is.
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                // CanChange decides whether the value is accepted; when it returns false the
                // assignment is dropped silently and the object is not marked changed.
                if (this.CanChange(true)) {
                    this.m_IDApplicationBookingData = value;
                    this.SetChanged();
                }
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : ApplicationBookingData
        /// 
        ///  Accesses the <see cref="ApplicationBookingData"/> instance which is pointed to by the Member (DataColumn)
        ///  IDApplicationBookingData. The instance is taken from the cache if possible,
        ///  otherwise it is loaded via the <see cref="TreeFactory"/>.
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Accesses the <see cref="ApplicationBookingData"/> instance which is pointed to by the Member (DataColumn)
        /// IDApplicationBookingData.
        /// </summary>
        /// <returns>The referenced object, or null if no reference is set.</returns>
        public ApplicationBookingData ApplicationBookingData {
            // Like ApplicationAccountProperty, this getter calls OnAccess before reading the key.
            get {
                this.OnAccess();
                // Prevent from Pointer against null
                if ((this.m_IDApplicationBookingData != System.Guid.Empty)) {
                    // get object from cache if possible
                    ITreeBase o = this.Root().Cache.GetObject(this.m_IDApplicationBookingData);
                    // The cache is keyed only by Guid, so an object of another type under the same
                    // key is ignored and the row is loaded through the factory.
                    if ((o is ApplicationBookingData)) {
                        return ((ApplicationBookingData)(o));
                    }
                    else {
                        ApplicationBookingDatas aos = this.Root().Factory.CreateApplicationBookingDatas(null, this.IsReadOnly);
                        // Upper-casing the Guid gives the ID a single text form in the where
                        // clause.
                        aos.Init((DataObjectBase.WC_PREFIX 
                                        + ("ID=\'" + this.m_IDApplicationBookingData.ToString().ToUpper() + "\'")));
                        return aos[this.m_IDApplicationBookingData];
                    }
                }
                else {
                    return null;
                }
            }
        }

        /// <summary>Access to member RecordNumber</summary>
        /// <value>RecordNumber</value>
        /// <returns>RecordNumber</returns>
        public int RecordNumber {
            get {
                this.OnAccess();
				
                return this.m_RecordNumber;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_RecordNumber = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Company</summary>
        /// <value>Company</value>
        /// <returns>Company</returns>
        public string Company {
            get {
                this.OnAccess();
				
                return this.m_Company;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Company = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member InterCompany</summary>
        /// <value>InterCompany</value>
        /// <returns>InterCompany</returns>
        public string InterCompany {
            get {
                this.OnAccess();
				
                return this.m_InterCompany;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_InterCompany = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Account</summary>
        /// <value>Account</value>
        /// <returns>Account</returns>
        public string Account {
            get {
                this.OnAccess();
				
                return this.m_Account;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Account = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Debit</summary>
        /// <value>Debit</value>
        /// <returns>Debit</returns>
        public double Debit {
            get {
                this.OnAccess();
				
                return this.m_Debit;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Debit = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Credit</summary>
        /// <value>Credit</value>
        /// <returns>Credit</returns>
        public double Credit {
            get {
                this.OnAccess();
				
                return this.m_Credit;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Credit = value;
                    this.SetChanged();
                }
            }
        }
        
        public EApplicationAccountProperty ApplicationAccountPropertyEnum {
            get {
                this.OnAccess();
                Type enumType = typeof(EApplicationAccountProperty);
                // Scans every public static field of the enum for an
                // EnumMetaIdentificationAttribute whose ID equals the stored key; the first match
                // wins, so two enum members with the same ID resolve to the one declared first.
                foreach(FieldInfo info in enumType.GetFields(BindingFlags.Static | BindingFlags.Public)) {
                    object [] attributes = info.GetCustomAttributes(false);
                    for( int i = 0; i < attributes.Length; i++ ) {
                        // The match is a case-sensitive string compare: the stored Guid is
                        // upper-cased, so an attribute ID written in lower case never matches and
                        // the getter falls through to Unknown.
                        if( attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute) && m_IDApplicationAccountProperty.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID ) {
                            EApplicationAccountProperty result = (EApplicationAccountProperty)info.GetValue(info);
                            return result;
                        }
                    }
                }
                // Reached when the stored key is Guid.Empty or no enum member carries a matching
                // ID; the getter never throws for an unmapped key.
                return EApplicationAccountProperty.Unknown;
            }

            // Only the first matching attribute matters in practice, but every
            // EnumMetaIdentificationAttribute on the field is applied in turn and each one calls
            // SetChanged; the last one wins.
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                // The enum field is looked up by name from value.ToString(); a value that is not a
                // named member (for example a cast integer with no field) yields null and the
                // setter leaves the key unchanged without marking the object changed.
                Type enumType = value.GetType();
                FieldInfo info = enumType.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
                if( info != null ) {
 					object [] attributes = info.GetCustomAttributes (false);
					for( int i = 0; i < attributes.Length; i++ ) {
						if (attributes[i].GetType () == typeof (EnumMetaIdentificationAttribute) ) { 
							// The attribute ID must parse as a Guid, or the Guid constructor
							// throws a FormatException. Unlike the other setters this path does
							// not call CanChange, so it writes the key even when the object would
							// refuse a change.
							m_IDApplicationAccountProperty = new System.Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                            this.SetChanged();
                        }
                    }
                }
            }
        }

        /// <summary>Access to the ApplicationAccountPropertyID value.</summary>
        public System.Guid ApplicationAccountPropertyID {
            // Unlike the other getters this one does not call OnAccess, so it returns whatever key
            // is currently held without triggering the access hook.
            get {
                return this.m_IDApplicationAccountProperty;
            }
            // Writes the key directly without CanChange or SetChanged, so a value set here is not
            // flagged as a change by this setter.
            internal set {
                this.m_IDApplicationAccountProperty = value;
            }
        }
        
        /// -------------------------------------------------------------------------------
        ///  Function  : ApplicationAccountProperty
        /// 
        ///  Accesses the <see cref="ApplicationAccountProperty"/> instance which is pointed to by the Member (DataColumn)
        ///  IDApplicationAccountProperty. The instance is taken from the cache if possible,
        ///  otherwise it is loaded via the <see cref="TreeFactory"/>.
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Accesses the <see cref="ApplicationAccountProperty"/> instance which is pointed to by the Member (DataColumn)
        /// IDApplicationAccountProperty.
        /// </summary>
        /// <returns>The referenced object; throws if no reference is set.</returns>
        public ApplicationAccountProperty ApplicationAccountProperty {
            get {
                this.OnAccess();
                // Prevent from Pointer against null
                if ((this.m_IDApplicationAccountProperty != System.Guid.Empty)) {
                    // get object from cache if possible
                    ITreeBase o = this.Root().Cache.GetObject(this.m_IDApplicationAccountProperty);
                    if ((o is ApplicationAccountProperty)) {
                        return ((ApplicationAccountProperty)(o));
                    }
                    else {
                        // The collection gets no parent and takes this object's read-only flag, so
                        // the loaded object is as editable as this one.
                        ApplicationAccountPropertys aos = this.Root().Factory.CreateApplicationAccountPropertys(null, this.IsReadOnly);
                        aos.Init((DataObjectBase.WC_PREFIX 
                                        + ("ID=\'" + this.m_IDApplicationAccountProperty.ToString().ToUpper() + "\'")));
                        // The collection is filtered by a where clause on the upper-cased ID and
                        // then indexed by the same Guid, so the result depends on that collection
                        // finding the row; the filter text is built from a Guid and holds no user
                        // text.
                        return aos[this.m_IDApplicationAccountProperty];
                    }
                }
                else {
                    // A missing account property is treated as an error: an empty key throws here,
                    // whereas ApplicationBookingData returns null for the same case.
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ApplicationAccountProperty");
                }
            }
			
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    if ((value != null)) {
                        // The referenced object must belong to the same Root, because only its
                        // Identification is stored and is later resolved through this Root's cache
                        // and factory; a different Root throws with both CosIDs.
                        if ((this.Root() == value.Root())) {
                            // Both are in the same cache thread. go on.
                            this.m_IDApplicationAccountProperty = value.Identification();
                        }
                        else {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else {
                        // Null cannot be assigned; clearing the reference would leave an empty key
                        // that the getter rejects.
                        throw new DWCoreEmptyArgumentException("ApplicationAccountProperty");
                    }
                    // Reached only when a key was stored, because both other branches throw first.
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Inner</summary>
        /// <value>Inner</value>
        /// <returns>Inner</returns>
        public bool Inner {
            get {
                this.OnAccess();
				
                return this.m_Inner;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Inner = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Schedule</summary>
        /// <value>Schedule</value>
        /// <returns>Schedule</returns>
        public string Schedule {
            get {
                this.OnAccess();
				
                return this.m_Schedule;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Schedule = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Detail</summary>
        /// <value>Detail</value>
        /// <returns>Detail</returns>
        public string Detail {
            get {
                this.OnAccess();
				
                return this.m_Detail;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Detail = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Segment1</summary>
        /// <value>Segment1</value>
        /// <returns>Segment1</returns>
        public string Segment1 {
            get {
                this.OnAccess();
				
                return this.m_Segment1;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Segment1 = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member PartnerSegment1</summary>
        /// <value>PartnerSegment1</value>
        /// <returns>PartnerSegment1</returns>
        public string PartnerSegment1 {
            get {
                this.OnAccess();
				
                return this.m_PartnerSegment1;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_PartnerSegment1 = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Segment2</summary>
        /// <value>Segment2</value>
        /// <returns>Segment2</returns>
        public string Segment2 {
            get {
                this.OnAccess();
				
                return this.m_Segment2;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Segment2 = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member PartnerSegment2</summary>
        /// <value>PartnerSegment2</value>
        /// <returns>PartnerSegment2</returns>
        public string PartnerSegment2 {
            get {
                this.OnAccess();
				
                return this.m_PartnerSegment2;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_PartnerSegment2 = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Segment3</summary>
        /// <value>Segment3</value>
        /// <returns>Segment3</returns>
        public string Segment3 {
            get {
                this.OnAccess();
				
                return this.m_Segment3;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Segment3 = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member PartnerSegment3</summary>
        /// <value>PartnerSegment3</value>
        /// <returns>PartnerSegment3</returns>
        public string PartnerSegment3 {
            get {
                this.OnAccess();
				
                return this.m_PartnerSegment3;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_PartnerSegment3 = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Description</summary>
        /// <value>Description</value>
        /// <returns>Description</returns>
        public string Description {
            get {
                this.OnAccess();
				
                return this.m_Description;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Description = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member TaxIndex</summary>
        /// <value>TaxIndex</value>
        /// <returns>TaxIndex</returns>
        public DoubleValue TaxIndex {
            get {
                this.OnAccess();
				
                return this.m_TaxIndex;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    // The wrapper instance itself is replaced, so a null value passed here would
                    // make later reads and UpdateMember throw when they access Null or Value.
                    this.m_TaxIndex = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member TaxRate</summary>
        /// <value>TaxRate</value>
        /// <returns>TaxRate</returns>
        public DoubleValue TaxRate {
            get {
                this.OnAccess();
				
                return this.m_TaxRate;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_TaxRate = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Assignment</summary>
        /// <value>Assignment</value>
        /// <returns>Assignment</returns>
        public string Assignment {
            get {
                this.OnAccess();
				
                return this.m_Assignment;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Assignment = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member RecType</summary>
        /// <value>RecType</value>
        /// <returns>RecType</returns>
        public IntValue RecType {
            get {
                this.OnAccess();
				
                return this.m_RecType;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_RecType = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member SystemIndex</summary>
        /// <value>SystemIndex</value>
        /// <returns>SystemIndex</returns>
        public IntValue SystemIndex {
            get {
                this.OnAccess();
				
                return this.m_SystemIndex;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_SystemIndex = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member TranslatedValue</summary>
        /// <value>TranslatedValue</value>
        /// <returns>TranslatedValue</returns>
        public DoubleValue TranslatedValue {
            get {
                this.OnAccess();
				
                return this.m_TranslatedValue;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_TranslatedValue = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member CurrencyRate</summary>
        /// <value>CurrencyRate</value>
        /// <returns>CurrencyRate</returns>
        public DoubleValue CurrencyRate {
            get {
                this.OnAccess();
				
                return this.m_CurrencyRate;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_CurrencyRate = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member CurrencyCode</summary>
        /// <value>CurrencyCode</value>
        /// <returns>CurrencyCode</returns>
        public string CurrencyCode {
            get {
                this.OnAccess();
				
                return this.m_CurrencyCode;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_CurrencyCode = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>Access to member Detail1</summary>
        /// <value>Detail1</value>
        /// <returns>Detail1</returns>
        public string Detail1 {
            get {
                this.OnAccess();
				
                return this.m_Detail1;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Detail1 = value;
                    this.SetChanged();
                }
            }
        }
    }
}
