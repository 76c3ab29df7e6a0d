/*
 * Holds one permission record that links a reporting book folder, an authorization object and a
 * permission by their GUIDs, as a data object owned by a parent collection. RefreshMember copies
 * the four GUID columns of a DataRow into private fields, and UpdateMember writes those fields
 * back into a row array by column position. The object-valued properties turn a stored GUID into
 * an object: they look in the root's cache first and otherwise load a one-item collection filtered
 * on that ID. Their setters check that the object may change and that the value shares this
 * object's root, then store only its ID and mark this object changed.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using AlnoLix.Tools;

    public class ReportingBookFolderUserPermission : DataObjectBase
    {
        /// <summary>
        /// CLASSNAME differs from OBJECT_TYPE; ObjectType and ObjectName both report OBJECT_TYPE,
        /// not the class name.
        /// </summary>
        internal const string CLASSNAME = "ReportingBookFolderUserPermission";
        internal const string OBJECT_TYPE = "ReportingObjectUserPermission";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These four column names are shared by DataMembers, RefreshMember and UpdateMember, so
        /// renaming one must be done here to keep reads and writes on the same column.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        /// <summary>
        /// Stays Guid.Empty until Identification(Guid) or RefreshMember assigns it.
        /// </summary>
        private Guid m_ID = Guid.Empty;
        private Guid m_IDFolderReport;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDPermission;

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
        public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
        public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }

        /// <summary>
        /// A new collection is built on each call, so callers may modify the result without
        /// affecting later calls.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
            {
                MEMBER_ID,
                MEMBER_IDFOLDERREPORT,
                MEMBER_IDAUTHORIZATIONOBJECT,
                MEMBER_IDPERMISSION
            };
        }

        protected internal ReportingBookFolderUserPermission(DataCollectionBase Parent, Boolean ReadOnly) :
            base(Parent, ReadOnly)
        {
        }

        public override Guid Identification() { return m_ID; }

        /// <summary>
        /// The only internal way to set the ID besides RefreshMember; ID has no setter.
        /// </summary>
        internal override void Identification(Guid ID) { m_ID = ID; }

        internal override string IdentificationColumn() { return ReportingBookFolderUserPermission.MEMBER_ID; }

        internal override bool IsSsoMember() { return ReportingBookFolderUserPermission.OBJECTGROUP_SSO; }

        internal override bool MultipleParentType() { return true; }

        /// <summary>
        /// With an empty name and MakeNameUnique returning false, no name-uniqueness logic applies
        /// to this record.
        /// </summary>
        public override string IdentificationName() { return string.Empty; }

        public override string ObjectType() { return ReportingBookFolderUserPermission.OBJECT_TYPE; }

        public static string ObjectName() { return ReportingBookFolderUserPermission.OBJECT_TYPE; }

        protected override void RefreshCollections()
        {
        }
        protected override bool MakeNameUnique() { return false; }

        /// <summary>
        /// Only the three link IDs are reset here; m_ID is left to whatever base.Clear does.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDFolderReport = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDPermission = Guid.Empty;
        }

        internal override bool SupportLazyLoading() { return false; }

        /// <summary>
        /// Each value goes through ToString before conversion, so the column's stored type does not
        /// matter as long as its text converts to a Guid; a missing column makes the DataRow
        /// indexer throw.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[ReportingBookFolderUserPermission.MEMBER_ID].ToString());
            m_IDFolderReport = DWConvertion.ToGuid(dr[ReportingBookFolderUserPermission.MEMBER_IDFOLDERREPORT].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[ReportingBookFolderUserPermission.MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[ReportingBookFolderUserPermission.MEMBER_IDPERMISSION].ToString());
        }

        /// <summary>
        /// IndexOf returns -1 for a missing column, and writing at -1 throws, so the table must
        /// contain all four columns.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(ReportingBookFolderUserPermission.MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(ReportingBookFolderUserPermission.MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
            arr[dt.Columns.IndexOf(ReportingBookFolderUserPermission.MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(ReportingBookFolderUserPermission.MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Nothing is loaded lazily, matching SupportLazyLoading returning false.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh) { if (this.IsValid) { } }
        protected override void FreeUnchangedLazyProperties(bool recursive) { }

        /// <summary>
        /// There are no child collections, so recursive is not used; only this object is saved, and
        /// only when it is valid and either checked out or new. It returns false solely when Update
        /// fails, and true when nothing needed saving.
        /// </summary>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            if (this.IsValid && (this.IsCheckedout || this.IsNew))
            {
                if (!this.Update(throwException))
                { return false; }
            }
            return true;
        }

        #region Properties

        public Guid ID
        { get { return m_ID; } }

        public ReportingBookFolderUserPermissions Parent
        {
            get
            {
                // OnAccess runs before the cast, so any access handling happens even when the cast
                // then fails on a parent of another collection type.
                OnAccess();
                return (ReportingBookFolderUserPermissions)m_Parent;
            }
        }

        public ReportingBookFolderUserPermissionHistories History
        {
            get
            {
                // A fresh history collection is created through the factory on every read, scoped
                // to this record and its root.
                ReportingBookFolderUserPermissionHistories o = (this.Root().Factory.CreateReportingBookFolderUserPermissionHistories(this.Root(), this));
                return o;
            }
        }

        public Guid ReportingBookFolderID
        {
            get { return (m_IDFolderReport); }
            // Unlike the ReportingBookFolder setter, this internal setter skips CanChange, the
            // root check and SetChanged.
            internal set { m_IDFolderReport = value; }
        }

        public ReportingBookFolder ReportingBookFolder
        {
            get
            {
                // An empty ID means no folder is linked, which ends in
                // EmptyMemberPropertyException instead of a query.
                if (m_IDFolderReport != Guid.Empty)
                {
                    ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDFolderReport);
                    // A cached object of another type under the same GUID is ignored and the
                    // folder is loaded from the collection instead.
                    if (cachedObject is ReportingBookFolder)
                    { return (ReportingBookFolder)cachedObject; }
                    ReportingBookFolders ao = this.Root().Factory.CreateReportingBookFolders(null, this.IsReadOnly);
                    // The GUID is written upper-case into the filter text, for example ID='0A1B…'
                    // for a lower-case stored value.
                    ao.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
                    return ao[m_IDFolderReport];
                }
                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingBookFolder");
            }
            set
            {
                // When the root allows it, OnAccess runs before the change check, so any refresh
                // of this object happens before the new ID is assigned.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // When CanChange(true) returns false, nothing is stored and SetChanged is not
                // called.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // Only objects from the same root instance are accepted, so the stored ID
                        // always refers to an object in this tree; a different root throws with
                        // both root IDs.
                        if (ReferenceEquals(this.Root(), value.Root()))
                        { m_IDFolderReport = value.Identification(); }
                        else
                        { throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID); }
                    }
                    else
                    { throw new DWCoreEmptyArgumentException("ReportingBookFolder"); }
                    // Reached only after an ID was stored, because both failing branches throw.
                    this.SetChanged();
                }
            }
        }

        public Guid AuthorizationObjectID
        {
            get { return (m_IDAuthorizationObject); }
            internal set { m_IDAuthorizationObject = value; }
        }

        /// <summary>
        /// Resolves and assigns the same way as ReportingBookFolder, using m_IDAuthorizationObject
        /// and the AuthorizationObjects collection.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (cachedObject is AuthorizationObject)
                    { return (AuthorizationObject)cachedObject; }
                    AuthorizationObjects ao = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                    ao.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return ao[m_IDAuthorizationObject];
                }
                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (ReferenceEquals(this.Root(), value.Root()))
                        { m_IDAuthorizationObject = value.Identification(); }
                        else
                        { throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID); }
                    }
                    else
                    { throw new DWCoreEmptyArgumentException("AuthorizationObject"); }
                    this.SetChanged();
                }
            }
        }

        public Guid PermissionID
        {
            get { return (m_IDPermission); }
            internal set { m_IDPermission = value; }
        }

        /// <summary>
        /// Resolves and assigns the same way as ReportingBookFolder, using m_IDPermission and the
        /// Permissions collection.
        /// </summary>
        public Permission Permission
        {
            get
            {
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDPermission);
                    if (cachedObject is Permission)
                    { return (Permission)cachedObject; }
                    Permissions ao = this.Root().Factory.CreatePermissions(null, this.IsReadOnly);
                    ao.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return ao[m_IDPermission];
                }
                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (ReferenceEquals(this.Root(), value.Root()))
                        { m_IDPermission = value.Identification(); }
                        else
                        { throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID); }
                    }
                    else
                    { throw new DWCoreEmptyArgumentException("Permission"); }
                    this.SetChanged();
                }
            }
        }

        #endregion
    }
}
