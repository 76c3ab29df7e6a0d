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
    /// DataObject: ReportingBookFolderUserPermission
    /// base class for all ReportingObjectUserPermission operations
    /// </summary>
    public class ReportingBookFolderUserPermission : DataObjectBase
    {
        #region Internal constants
        /// <summary>
        /// CLASSNAME differs from OBJECT_TYPE, and ObjectType() returns OBJECT_TYPE, so this class
        /// reports itself as ReportingObjectUserPermission.
        /// </summary>
        internal const string CLASSNAME = "ReportingBookFolderUserPermission";
        internal const string OBJECT_TYPE = "ReportingObjectUserPermission";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

    ///<summary>
    ///Return the name of the property: "ID"
    ///<para>
    ///  The property type is: Guid
    ///  <para>Property ID described: Base member</para></para>
    ///</summary>
        public   static string Property_ID { get { return MEMBER_ID; } }
    ///<summary>
    ///Return the name of the property: "IDFolderReport"
    ///<para>
    ///  The property type is: Guid
    ///  <para>Property IDFolderReport described: Base member</para>
    ///    and is a relation to Class: ReportingBookFolder with cardinality 1..1</para>
    ///</summary>
        public   static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
    ///<summary>
    ///Return the name of the property: "IDAuthorizationObject"
    ///<para>
    ///  The property type is: Guid
    ///  <para>Property IDAuthorizationObject described: Base member</para>
    ///    and is a relation to Class: AuthorizationObject with cardinality 1..1</para>
    ///</summary>
        public   static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
    ///<summary>
    ///Return the name of the property: "IDPermission"
    ///<para>
    ///  The property type is: Guid
    ///  <para>Property IDPermission described: Base member</para>
    ///    and is a relation to Class: Permission with cardinality 1..1</para>
    ///</summary>
        public   static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }
        #endregion

        #region Datamember collection
        /// <summary>
        /// The four column names here must match those read in RefreshMember and written in
        /// UpdateMember.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new  StringCollection() {MEMBER_ID,
                                            MEMBER_IDFOLDERREPORT,
                                            MEMBER_IDAUTHORIZATIONOBJECT,
                                            MEMBER_IDPERMISSION};
        }
        #endregion

        #region Private member variables and default nonstatic values
        /// <summary>
        /// Cached ObjectId for Oid, created on first use from m_ID.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id;

        private Guid           m_ID;
        private Guid           m_IDFolderReport;
        private Guid           m_IDAuthorizationObject;
        private Guid           m_IDPermission;
        #endregion

        #region Constructor and factory methods
        /// <summary>
        /// Protected constructor for this class
        /// Called from factory method ClassFactory.CreateReportingBookFolderUserPermission()
        /// </summary>
        protected  internal  ReportingBookFolderUserPermission( DataCollectionBase<ReportingBookFolderUserPermission> Parent, bool ReadOnly) : base( Parent, ReadOnly)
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
        /// A permission record has no name of its own, so an empty string is returned and nothing
        /// is loaded.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty) return;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Clears the three relation keys back to Guid.Empty; m_ID is kept.
        /// </summary>
        protected  internal override void Clear()
        {
            base.Clear();
            m_IDFolderReport = System.Guid.Empty;
            m_IDAuthorizationObject = System.Guid.Empty;
            m_IDPermission = System.Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            return false;  // No lazy load properties
        }

        /// <summary>
        /// Every key is read through its string form into a Guid with DWConvertion.ToGuid.
        /// </summary>
        internal override void RefreshMember (System.Data.DataRow dr)
        {
            // Class ReportingBookFolderUserPermission Base member
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Class ReportingBookFolderUserPermission member
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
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
        /// Saves only when the record is valid and either checked out or new; there are no child
        /// collections to save afterwards.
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
        /// Reference to object collection History
        /// <para>
        /// The Object type returned is: ReportingBookFolderUserPermissionHistories
        /// </para>
        /// </summary>
        public   ReportingBookFolderUserPermissionHistories History { get { ReportingBookFolderUserPermissionHistories o = this.Root().Factory.CreateReportingBookFolderUserPermissionHistories( this.Root(), this); return o; } }

        /// <summary> 
        /// Base member
        /// Relation IDFolderReport--ReportingBookFolder
        /// <para>
        /// Read/Write
        /// </para>
        /// </summary>
        public   Guid ReportingBookFolderID
        {
            get { return m_IDFolderReport; }
            // The internal setter changes the key without CanChange or SetChanged, so the change
            // is not marked as a pending edit.
            internal set { m_IDFolderReport = value; }
        }

        /// <summary>
        /// ReportingBookFolder object
        /// Relation IDFolderReport--ReportingBookFolder
        /// <para>
        /// Type: AlnoLix.Tree.ReportingBookFolder
        /// </para>
        /// </summary>
        public   ReportingBookFolder ReportingBookFolder
        {
            get
            {
                // An empty key throws EmptyMemberPropertyException instead of returning null.
                if (m_IDFolderReport != System.Guid.Empty)
                {
                    // The root cache is tried first; on a miss the folder is loaded by ID with a
                    // filter that has the Guid in upper case and quoted.
                    ITreeBase o = this.Root().Cache.GetObject(m_IDFolderReport);
                    if (o is ReportingBookFolder) { return (ReportingBookFolder)o; } else { ReportingBookFolders z1 = this.Root().Factory.CreateReportingBookFolders( null, IsReadOnly); z1.Init(DataObjectBase.WC_PREFIX + "ID=" + '\'' + m_IDFolderReport.ToString().ToUpper() + '\''); ReportingBookFolder aa = z1[m_IDFolderReport]; return aa; }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBookFolder");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                // Accepts only a non-null folder from the same root; a null value or a folder from
                // another root throws before SetChanged is called.
                if (CanChange( true)) { if (value != null) { if (this.Root() == value.Root() ) { m_IDFolderReport = value.Identification(); } else { throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);}} else { throw new DWCoreEmptyArgumentException("ReportingBookFolder"); } SetChanged(); }
            }
        }

        /// <summary> 
        /// Base member
        /// Relation IDAuthorizationObject--AuthorizationObject
        /// <para>
        /// Read/Write
        /// </para>
        /// </summary>
        public   Guid AuthorizationObjectID
        {
            get { return m_IDAuthorizationObject; }
            internal set { m_IDAuthorizationObject = value; }
        }

        /// <summary>
        /// AuthorizationObject object
        /// Relation IDAuthorizationObject--AuthorizationObject
        /// <para>
        /// Type: AlnoLix.Tree.AuthorizationObject
        /// </para>
        /// </summary>
        public   AuthorizationObject AuthorizationObject
        {
            get
            {
                // Same lookup order as ReportingBookFolder: cache first, then a load by upper-case
                // ID, and an exception when the key is empty.
                if (m_IDAuthorizationObject != System.Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (o is AuthorizationObject) { return (AuthorizationObject)o; } else { AuthorizationObjects z1 = this.Root().Factory.CreateAuthorizationObjects( null, IsReadOnly); z1.Init(DataObjectBase.WC_PREFIX + "ID=" + '\'' + m_IDAuthorizationObject.ToString().ToUpper() + '\''); AuthorizationObject aa = z1[m_IDAuthorizationObject]; return aa; }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                // A null value or one from another root throws; only a folder... only an object
                // from the same root is stored and marked as changed.
                if (CanChange( true)) { if (value != null) { if (this.Root() == value.Root() ) { m_IDAuthorizationObject = value.Identification(); } else { throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);}} else { throw new DWCoreEmptyArgumentException("AuthorizationObject"); } SetChanged(); }
            }
        }

        /// <summary> 
        /// Base member
        /// Relation IDPermission--Permission
        /// <para>
        /// Read/Write
        /// </para>
        /// </summary>
        public   Guid PermissionID
        {
            get { return m_IDPermission; }
            internal set { m_IDPermission = value; }
        }

        /// <summary>
        /// Permission object
        /// Relation IDPermission--Permission
        /// <para>
        /// Type: AlnoLix.Tree.Permission
        /// </para>
        /// </summary>
        public   Permission Permission
        {
            get
            {
                // Same lookup order as the other relations, and an empty key throws.
                if (m_IDPermission != System.Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDPermission);
                    if (o is Permission) { return (Permission)o; } else { Permissions z1 = this.Root().Factory.CreatePermissions( null, IsReadOnly); z1.Init(DataObjectBase.WC_PREFIX + "ID=" + '\'' + m_IDPermission.ToString().ToUpper() + '\''); Permission aa = z1[m_IDPermission]; return aa; }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                // Permission must be non-null and belong to the same root, otherwise an exception
                // is thrown and nothing is marked as changed.
                if (CanChange( true)) { if (value != null) { if (this.Root() == value.Root() ) { m_IDPermission = value.Identification(); } else { throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);}} else { throw new DWCoreEmptyArgumentException("Permission"); } SetChanged(); }
            }
        }
        #endregion

    }

}
