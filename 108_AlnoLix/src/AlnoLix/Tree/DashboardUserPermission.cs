/*
 * Maps one permission-assignment row, which links a folder-or-dashboard ID, an authorization
 * object ID and a permission ID, to a tree object of type DashboardObjectUserPermission.
 * RefreshMember reads the four GUID columns from a DataRow, and UpdateMember writes them back by
 * column index. Each foreign key has a raw-ID property with an internal setter and an object
 * property. The object getter takes the target from the root cache or queries it by ID, and the
 * object setter checks the root and marks the row changed. With no child collections, saving
 * writes only this row.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
    /// <summary>
    /// DashboardUserPermission data object class
    /// </summary> 
    public class DashboardUserPermission : DataObjectBase
    {

        #region Class attributs (names)

        internal const string CLASSNAME = "DashboardUserPermission";
        /// <summary>
        /// Returned by both ObjectType() and ObjectName(); this string is not the same as
        /// CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "DashboardObjectUserPermission";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Column keys used by RefreshMember, UpdateMember and DataMembers, and returned by the
        /// static Property_ getters.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERORDASHBOARD = "IDFolderOrDashboard";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        #endregion

        /// <summary>
        /// Cache behind Oid, built from m_ID on first read and never reset by Identification(Guid)
        /// or Clear.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id = null;
        /// <summary>
        /// Primary key; a Guid.Empty value makes RefreshCollections return early.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDFolderOrDashboard;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDPermission;

        /// <summary>
        /// Gets the member name of ID
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }
        /// <summary>
        /// Gets the member name of IDFolderOrDashboard
        /// </summary>
        public static string Property_IDFolderOrDashboard
        {
            get
            {
                return MEMBER_IDFOLDERORDASHBOARD;
            }
        }
        /// <summary>
        /// Gets the member name of IDAuthorizationObject
        /// </summary>
        public static string Property_IDAuthorizationObject
        {
            get
            {
                return MEMBER_IDAUTHORIZATIONOBJECT;
            }
        }
        /// <summary>
        /// Gets the member name of IDPermission
        /// </summary>
        public static string Property_IDPermission
        {
            get
            {
                return MEMBER_IDPERMISSION;
            }
        }

        /// <summary>
        /// Lists the four column names in declaration order and builds a new StringCollection on
        /// every call.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection
            {
                    MEMBER_ID,
                    MEMBER_IDFOLDERORDASHBOARD,
                    MEMBER_IDAUTHORIZATIONOBJECT,
                    MEMBER_IDPERMISSION,
            };
        }

        #region Constructor

        /// <summary>
        /// Factory Constructor
        /// </summary>
        /// <param name="Parent">The parent DataCollectionBase</param>
        /// <param name="ReadOnly">read only flag</param>
        /// <returns>DashboardUserPermission</returns>
        protected internal DashboardUserPermission(
            DataCollectionBase<DashboardUserPermission> Parent,
            bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }


        #endregion

        #region Identification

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
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Always returns an empty string, because this type has no name member.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }
        #endregion

        #region Class attributs (Schema values)

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        #endregion

        #region Refresh

        /// <summary>
        /// The only step is the empty-ID check; there are no child collections, so the method has
        /// no effect either way.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty)
                return;

        }

        /// <summary>
        /// Make name unique
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// After the base reset, the three foreign keys go back to Guid.Empty while m_ID is left
        /// alone. From then on the Dashboard, AuthorizationObject and Permission getters throw
        /// EmptyMemberPropertyException until the keys are set again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            //set all the object property to nulll and its member to default value
            this.m_IDFolderOrDashboard = Guid.Empty;
            this.m_IDAuthorizationObject = Guid.Empty;
            this.m_IDPermission = Guid.Empty;
            
        }
        #endregion

        #region Loading

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Overwrites all four keys from the row. There is no DBNull branch, so each column's
        /// ToString text goes straight to DWConvertion.ToGuid.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDFolderOrDashboard = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERORDASHBOARD].ToString());
            this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            this.m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        /// <summary>
        /// Places each key at its column's index in dt; a missing column gives index -1 and an
        /// IndexOutOfRangeException, so dt must hold all four columns.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERORDASHBOARD)] =  m_IDFolderOrDashboard;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] =  m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] =  m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (!IsValid)
                return;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        #endregion

        #region Update

        /// <summary>
        /// Saves only this row, and only when IsCheckedout or IsNew holds. The method returns false
        /// only if Update fails, and true for an invalid object or one with nothing to save;
        /// recursive has no effect here.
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

        /// <summary>
        /// Gets the ID property as a Guid
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }
        public ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }
        /// <summary>
        /// Gets the History property as DashboardUserPermissionHistories type
        /// </summary>
        public DashboardUserPermissionHistories History
        {
            get
            {
                // Requests a new histories object from the factory on each read, with nothing
                // cached in this class.
                DashboardUserPermissionHistories a = Root().Factory.CreateDashboardUserPermissionHistories(Root(), this);
                return a;
            }
        }
        /// <summary>
        /// Gets or Sets the IDFolderOrDashboard property as a Guid
        /// </summary>
        public Guid DashboardID
        {
            get
            {
                return m_IDFolderOrDashboard;
            }
            // Writes the key directly, skipping CanChange and SetChanged, so this code does not
            // mark the row as changed.
            internal set
            {
                m_IDFolderOrDashboard = value;
            }
        }
        /// <summary>
        /// Gets the Dashboard property or Sets the IDFolderOrDashboard property.
        /// <see cref="DashboardID"/> 
        /// </summary>
        public Dashboard Dashboard
        {
            // Takes the object from Root().Cache when it is a Dashboard. Otherwise it initialises
            // a Dashboards collection, with a null parent and this object's read-only flag,
            // filtered on ID equal to the upper-case GUID text, and indexes it by that ID. An
            // empty key throws EmptyMemberPropertyException.
            get
            {
                if (m_IDFolderOrDashboard != Guid.Empty)
                {
                    ITreeBase a = Root().Cache.GetObject(m_IDFolderOrDashboard);
                    if (a is Dashboard)
                        return (Dashboard)a;
                    else
                    {
                        Dashboards c = Root().Factory.CreateDashboards(null, IsReadOnly);
                        c.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDFolderOrDashboard.ToString().ToUpper() + "'");
                        return c[m_IDFolderOrDashboard];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Dashboard");
                }
            }
            // OnAccess runs only when the root allows setters to refresh members, and nothing is
            // assigned if CanChange(true) returns false. A null value throws
            // DWCoreEmptyArgumentException before SetChanged runs, and a value from another root
            // throws InconsistentMemberPropertyException; both leave the stored key unchanged.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDFolderOrDashboard = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Dashboard");
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets or Sets the IDAuthorizationObject property as a Guid
        /// </summary>
        public Guid AuthorizationObjectID
        {
            get
            {
                return m_IDAuthorizationObject;
            }
            // Like DashboardID, this setter bypasses change tracking.
            internal set
            {
                m_IDAuthorizationObject = value;
            }
        }
        /// <summary>
        /// Gets the AuthorizationObject property or Sets the IDAuthorizationObject property.
        /// <see cref="AuthorizationObjectID"/> 
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            // Uses the same cache-then-query lookup as Dashboard, against AuthorizationObjects.
            get
            {
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase a = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (a is AuthorizationObject)
                        return (AuthorizationObject)a;
                    else
                    {
                        AuthorizationObjects c = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                        c.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return c[m_IDAuthorizationObject];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
                }
            }
            // Applies the same root and null checks as the Dashboard setter, storing only the
            // authorization object's ID.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDAuthorizationObject = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets or Sets the IDPermission property as a Guid
        /// </summary>
        public Guid PermissionID
        {
            get
            {
                return m_IDPermission;
            }
            // This internal setter also skips CanChange and SetChanged.
            internal set
            {
                m_IDPermission = value;
            }
        }
        /// <summary>
        /// Gets the Permission property or Sets the IDPermission property.
        /// <see cref="PermissionID"/> 
        /// </summary>
        public Permission Permission
        {
            // Uses the same cache-then-query lookup as Dashboard, against Permissions, and throws
            // EmptyMemberPropertyException for an empty key.
            get
            {
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase a = Root().Cache.GetObject(m_IDPermission);
                    if (a is Permission)
                        return (Permission)a;
                    else
                    {
                        Permissions c = Root().Factory.CreatePermissions(null, IsReadOnly);
                        c.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDPermission.ToString().ToUpper() + "'");
                        return c[m_IDPermission];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
                }
            }
            // Applies the same guard and checks as the other object setters; on success only the
            // permission's ID is kept and the row is marked changed.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDPermission = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Permission");
                    SetChanged();
                }
            }
        }
    }
}
