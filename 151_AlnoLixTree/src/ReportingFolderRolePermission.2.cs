/*
 * Represents one stored link between a reporting folder, an authorization object and a permission.
 * Each of the three is held only as a Guid, and the link has its own Guid as identity.
 * RefreshMember fills the fields from a DataRow, and UpdateMember writes them back into a row
 * array by column name; both use the MEMBER_ constants that DataMembers also lists. The
 * object-typed properties resolve an id on demand, first from the root's cache and otherwise by
 * loading a collection filtered to that id. Their setters store only the target's id and mark the
 * object changed. Lazy loading is off and there are no child collections, so an update saves only
 * this object.
 */
using System;      
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    public class ReportingFolderRolePermission : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingFolderRolePermission";
        /// <summary>
        /// ObjectType, ObjectName and the exceptions thrown below report this value rather than
        /// CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectRolePermission";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names shared by DataMembers, RefreshMember and UpdateMember; changing one changes
        /// which DataRow column is read and written.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        /// <summary>
        /// m_ID is the identity returned by Identification and survives Clear; the other three are
        /// foreign ids, with Guid.Empty meaning not set.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDFolderReport;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDPermission;

        /// <summary>
        /// Static, so callers can name a column without holding an instance.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; }}
        public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
        public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
        public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }

        internal override StringCollection DataMembers()
        {
            // A new collection is built on every call, so a caller may modify the result without
            // affecting later calls.
            return new StringCollection() { MEMBER_ID, MEMBER_IDFOLDERREPORT, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDPERMISSION };
        }

        protected internal ReportingFolderRolePermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
    
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return ReportingFolderRolePermission.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return ReportingFolderRolePermission.OBJECTGROUP_SSO;

        }
        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            // Links carry no display name, and MakeNameUnique returns false, so there is no name
            // to keep unique.
            return string.Empty;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Empty because the object owns no child collections.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        #region Customer DataObjectBase
        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // The base state is cleared first, then the three foreign ids; m_ID is left as is, so
            // the object keeps its identity after clearing.
            base.Clear();
            m_IDFolderReport = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDPermission = Guid.Empty;
        }

        /// <summary>
        /// With lazy loading off, LoadLazy and FreeUnchangedLazyProperties have nothing to do,
        /// because every field arrives in RefreshMember.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
           // Each cell is read as text before conversion, so a DBNull cell reaches
           // DWConvertion.ToGuid as an empty string.
           m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
           m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
           m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
           m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Values are placed by the column's position in dt; a column missing from dt gives
            // IndexOf -1, and the assignment throws IndexOutOfRangeException.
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
            // make sure the class is alive (not deleted or moved to the trashcan)
            if (!this.IsValid)
                return;
        }

        //use own implementation if object requires lazy loading - first property access requires full refresh
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        ///<summary>
        ///This method is called by the Update method to allow child collections to update itself.
        ///</summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // make sure the class is alive (not deleted or moved to the trashcan)
            if (this.IsValid && (IsCheckedout || IsNew))
            {
                // Only a valid object that is checked out or new is saved; recursive is unused
                // because there are no child collections, so the result is just this Update's.
                if (!this.Update(throwException))
                {
                    return false;
                }
            }
            // An object with nothing to save counts as success.
            return true;
        }
        #endregion

        #region ManagementPermission
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public ReportingFolderRolePermissions Parent
        {
            get
            {
                // OnAccess runs before the cast; a null m_Parent gives null, and a parent of
                // another collection type throws InvalidCastException.
                this.OnAccess();
                return (ReportingFolderRolePermissions)m_Parent;
            }
        }

        public ReportingFolderRolePermissionHistories History
        {
            get
            {
                // A new history collection is built through the root's factory on every read, with
                // this object passed in, so callers wanting one instance should keep the result.
                ReportingFolderRolePermissionHistories histories = this.Root().Factory.CreateReportingFolderRolePermissionHistories(this.Root(), this);
                return histories;
            }
        }

        public Guid ReportingFolderID
        {
            get
            {
                return m_IDFolderReport;
            }
            // The internal setter writes the id directly, skipping the CanChange check, the root
            // check and SetChanged that the ReportingFolder setter performs.
            internal set
            {
                m_IDFolderReport = value;
            }
        }

        public ReportingFolder ReportingFolder    
        {
            get
            {
                if (m_IDFolderReport != Guid.Empty)
                {
                    // The cache is tried first, and only an object of the expected type is taken
                    // from it; a cache entry of another type falls through to the database load.
                    ITreeBase itreebase = this.Root().Cache.GetObject(m_IDFolderReport);
                    if (itreebase is ReportingFolder) return (ReportingFolder)itreebase;
                    // The fallback collection has no parent and this object's read-only flag, and
                    // is filtered to the single id; Guid.ToString puts the id in lowercase
                    // hyphenated form here.
                    ReportingFolders ReportingFolders = this.Root().Factory.CreateReportingFolders(null, this.IsReadOnly);
                    ReportingFolders.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString() + "'");
                    // The result comes from that collection's own indexer, so a row that is not
                    // found yields whatever it returns for a missing key.
                    return ReportingFolders[m_IDFolderReport];
                }
                // Reading the property while the id is Guid.Empty throws instead of returning
                // null.
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ReportingFolder");
            }
            set
            {
                // OnAccess runs before the change only when the root allows setters to refresh
                // members.
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();

                // When CanChange(true) returns false, the assignment is skipped without an
                // exception and nothing is marked changed.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // A folder from a different root is refused, and the exception carries
                        // both roots' CosID values.
                        if (this.Root() == value.Root())
                        {
                            // Only the id is stored; the getter resolves it again on each read.
                            m_IDFolderReport = value.Identification();
                        }
                        else
                        {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ReportingFolder");
                    }
                    // Reached only after a successful assignment, since both other branches throw.
                    this.SetChanged();
                }
            }
        }

        public Guid AuthorizationObjectID
        {
            get
            {
                return m_IDAuthorizationObject;
            }
            internal set
            {
                m_IDAuthorizationObject = value;
            }
        }

        public AuthorizationObject AuthorizationObject    
        {
            get
            {
                // Same resolution as ReportingFolder: an empty id throws, a cached
                // AuthorizationObject is returned, otherwise a new AuthorizationObjects collection
                // is loaded for this one id.
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase itreebase = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (itreebase is AuthorizationObject) return (AuthorizationObject)itreebase;
                    AuthorizationObjects AuthorizationObjects = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                    AuthorizationObjects.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString() + "'");
                    return AuthorizationObjects[m_IDAuthorizationObject];
                }
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "AuthorizationObject");
            }
            set
            {
                // Same guard as the ReportingFolder setter: null throws
                // DWCoreEmptyArgumentException, a foreign root throws, otherwise the id is stored
                // and SetChanged runs.
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    }
                    this.SetChanged();
                }
            }
        }

        public Guid PermissionID
        {
            get
            {
                return m_IDPermission;
            }
            internal set
            {
                m_IDPermission = value;
            }
        }

        public Permission Permission    
        {
            get
            {
                // Same resolution for the permission: cache first, then a Permissions collection
                // filtered to m_IDPermission, and an exception when the id is empty.
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase itreebase = this.Root().Cache.GetObject(m_IDPermission);
                    if (itreebase is Permission) return (Permission)itreebase;
                    Permissions Permissions = this.Root().Factory.CreatePermissions(null, this.IsReadOnly);
                    Permissions.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString() + "'");
                    return Permissions[m_IDPermission];
                }
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "Permission");
            }
            set
            {
                // Null, foreign-root and CanChange handling match the other two object setters.
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDPermission = value.Identification();
                        }
                        else
                        {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Permission");
                    }
                    this.SetChanged();
                }
            }
        }

        #endregion
    }
}
