using System;
using System.Collections.Specialized;
using ZalneZa.Common;
using System.Data;
using System.Data.SqlTypes;

using AlnoLix.Tools;
using AlnoLix.Properties;

namespace AlnoLix.Tree
{
    /// <summary>
    /// DataObject: ReportingScheduleDeliveryType
    /// base class for all ReportingScheduleDeliveryType operations
    /// </summary>
    public class ReportingScheduleDeliveryType : DataObjectBase
    {
        #region Internal constants
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text here, so ObjectType() and ObjectName()
        /// return the same value for this class.
        /// </summary>
        internal const string CLASSNAME = "ReportingScheduleDeliveryType";
        internal const string OBJECT_TYPE = "ReportingScheduleDeliveryType";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";

    ///<summary>
    ///Return the name of the property: "ID"
    ///<para>
    ///  The property type is: Guid
    ///  <para>Property ID described: Base member</para></para>
    ///</summary>
        public   static string Property_ID { get { return MEMBER_ID; } }
    ///<summary>
    ///Return the name of the property: "Name"
    ///<para>
    ///  The property type is: String
    ///  <para>Property Name described: Base member</para></para>
    ///</summary>
        public   static string Property_Name { get { return MEMBER_NAME; } }
    ///<summary>
    ///Return the name of the property: "Description"
    ///<para>
    ///  The property type is: String
    ///  <para>Property Description described: Base member</para></para>
    ///</summary>
        public   static string Property_Description { get { return MEMBER_DESCRIPTION; } }
    ///<summary>
    ///Return the name of the property: "Enum"
    ///<para>
    ///  The property type is: int32
    ///  <para>Property Enum described: Base member</para></para>
    ///</summary>
        public   static string Property_Enum { get { return MEMBER_ENUM; } }
        #endregion

        #region Datamember collection
        /// <summary>
        /// Lists the column names this record reads and writes; each entry must match a column that
        /// RefreshMember reads and UpdateMember fills.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new  StringCollection() {MEMBER_ID,
                                            MEMBER_NAME,
                                            MEMBER_DESCRIPTION,
                                            MEMBER_ENUM};
        }
        #endregion

        #region Private member variables and default nonstatic values
        /// <summary>
        /// Cached ObjectId for Oid, built on first use from m_ID and kept afterwards.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id;

        private Guid           m_ID;

        /// <summary>
        /// Name starts as an empty string rather than null, and Clear() resets it to empty as well,
        /// unlike Description, which may be null.
        /// </summary>
        private string           m_Name = "";
        private string           m_Description;
        private int            m_Enum;
        #endregion

        #region Constructor and factory methods
        /// <summary>
        /// Protected constructor for this class
        /// Called from factory method ClassFactory.CreateReportingScheduleDeliveryType()
        /// </summary>
        protected  internal  ReportingScheduleDeliveryType( DataCollectionBase<ReportingScheduleDeliveryType> Parent, bool ReadOnly) : base( Parent, ReadOnly)
        {
        }
        #endregion

        #region Public base overrides
        /// <summary>
        /// Returns the Identification of the DataObject. (NOT static, referis to objects in memory)
        /// </summary>
        public override System.Guid Identification()
        {
            return m_ID;
        }

        #endregion

        #region Internal base overrides

        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Calls OnAccess before returning the name so a record that is not yet loaded is filled in
        /// first.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        {
            return CLASSNAME;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// There are no child collections to refresh, so an empty ID simply returns and a set ID
        /// does nothing more.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty) return;
        }

        /// <summary>
        /// Returns false, so names of delivery types are not required to be unique.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets the value fields after base.Clear(); m_ID is left as it is.
        /// </summary>
        protected  internal override void Clear()
        {
            base.Clear();
            m_Name = "";
            m_Description = null;
            m_Enum = 0;
        }

        internal override bool SupportLazyLoading()
        {
            return false;  // No lazy load properties
        }

        /// <summary>
        /// The Name and Enum casts expect non-null column values; a DBNull in Name fails the string
        /// cast, and only Description maps DBNull to null.
        /// </summary>
        internal override void RefreshMember (System.Data.DataRow dr)
        {
            // Class ReportingScheduleDeliveryType Base member
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull) ) m_Description = (string)dr[MEMBER_DESCRIPTION]; else m_Description = null;
            // Convert.ToInt32 accepts numeric types other than Int32 coming from the provider, for
            // example a decimal 3 becomes 3.
            m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        /// <summary>
        /// Each value goes into the slot of arr found by column name, so the order of the columns
        /// in dt does not matter.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Class ReportingScheduleDeliveryType member
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid && dr == null)
                return;
        }

        protected override void FreeUnchangedLazyProperties( bool recursive)
        {
        }

        /// <summary>
        /// Writes only when the record is valid and either checked out or new; with nothing changed
        /// it returns true without saving.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            return true;
        }
        #endregion

        #region Properties, value and readonly

        /// <summary>
        /// Returns the unique object ID (PK) as a Guid
        /// </summary>
        public   Guid ID { get { return m_ID;} } 

        /// <summary>
        /// Returns the Primary Key value as an ObjectId
        /// </summary>
        public   ObjectId Oid
        {
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }

        /// <summary> 
        /// Base member
        /// <para>
        /// The property type is: String
        /// </para>
        /// </summary>
        public   string Name { get { OnAccess(); return m_Name; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange( true)) { m_Name = value; SetChanged(); } } }

        /// <summary> 
        /// Base member
        /// <para>
        /// The property type is: String
        /// </para>
        /// </summary>
        public   string Description { get { OnAccess(); return m_Description; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange( true)) { m_Description = value; SetChanged(); } } }

        /// <summary> 
        /// Base member
        /// <para>
        /// The property type is: int32
        /// </para>
        /// </summary>
        public   int Enum { get { OnAccess(); return m_Enum; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange( true)) { m_Enum = value; SetChanged(); } } }
        #endregion

        #region EnumGuid
        /// <summary>
        /// Reads the EnumMetaIdentificationAttribute on the enum field with the same name as
        /// enumKey and returns its ID as a Guid; Guid.Empty is returned when the field or the
        /// attribute is missing.
        /// </summary>
        public static Guid GetEnumID(EReportingScheduleDeliveryType enumKey) { Guid enumReturn = Guid.Empty; Type typ = enumKey.GetType(); var fields = typ.GetField(enumKey.ToString() , System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static); if (fields != null) { object[] nix = fields.GetCustomAttributes(false); for (var ix = 0; ix < nix.Length ; ix ++) { if (nix[ix].GetType() == typeof(EnumMetaIdentificationAttribute)) { enumReturn = new Guid(((EnumMetaIdentificationAttribute)nix[ix]).ID); break; }}}
        return enumReturn; }
        #endregion

    }

}
