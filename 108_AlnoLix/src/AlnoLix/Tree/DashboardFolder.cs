/*
 * Represents one stored folder in a tree of dashboard folders. RefreshMember fills the private
 * fields from a DataRow, the setters change them only when CanChange allows and then call
 * SetChanged, and UpdateMember writes them back into a row array. Related objects such as the
 * parent folder, the catalog and the shared strings are resolved by id, first from Root().Cache
 * and otherwise through a collection filtered on that one id. The child collections for
 * dashboards, subfolders, and user and role permissions are built on first access and kept in
 * fields. RefreshCollections, FreeUnchangedLazyProperties and UpdateWithChildCollections then act
 * only on the collections that were built.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Text;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class DashboardFolder : DataObjectBase
    {
        /// <summary>
        /// These names index the DataRow in RefreshMember and the column array in UpdateMember, so
        /// each one has to match a column of the backing table.
        /// </summary>
        internal static readonly string CLASSNAME = "DashboardFolder";
        internal static readonly string OBJECT_TYPE = "DashboardFolder";
        /// <summary>
        /// IsSsoMember returns this value, so this object type always reports false.
        /// </summary>
        internal static readonly Boolean OBJECTGROUP_SSO = false;
        internal static readonly string MEMBER_ID = "ID";
        internal static readonly string MEMBER_IDDASHBOARDPARENTFOLDER = "IDDashboardParentFolder";
        internal static readonly string MEMBER_IDDASHBOARDCATALOG = "IDDashboardCatalog";
        internal static readonly string MEMBER_NAME = "Name";
        internal static readonly string MEMBER_IDNAMEPROJECTSHAREDSTRING = "IDNameProjectSharedString";
        internal static readonly string MEMBER_IDDESCPROJECTSHAREDSTRING = "IDDescProjectSharedString";
        internal static readonly string MEMBER_CHILDORDER = "ChildOrder";
        /// <summary>
        /// Built from m_ID on the first read of Oid and reused on every later read.
        /// </summary>
        private ObjectId _id;
        /// <summary>
        /// Stays Guid.Empty until the object is identified; the child collection getters and
        /// RefreshCollections do nothing while it is empty.
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Guid.Empty stands for "no parent folder". It maps to and from DBNull in UpdateMember and
        /// RefreshMember, and makes DashboardParentFolder return null.
        /// </summary>
        private Guid m_IDDashboardParentFolder;
        private Guid m_IDDashboardCatalog;
        private String m_Name = "";
        private Guid m_IDNameProjectSharedString;
        private Guid m_IDDescProjectSharedString;
        private Double m_ChildOrder;
        /// <summary>
        /// Child collections stay null until their property is first read on an identified folder,
        /// and Clear sets them back to null.
        /// </summary>
        private Dashboards m_Dashboards;
        private DashboardFolders m_DashboardFolders;
        private DashboardFolderUserPermissions m_DashboardFolderUserPermissions;
        private DashboardFolderRolePermissions m_DashboardFolderRolePermissions;

        #region "Functions"
        /// <summary>
        /// Returns null for a null user or group and does no query. Otherwise the data layer
        /// returns the permission rows for this folder, the object-permission type and the caller,
        /// with whatIf passed through. Each row's ID becomes one equality clause, and the clauses
        /// are joined with " or ". Two rows A and B give WC_PREFIX+"ID='A' or "+WC_PREFIX+"ID='B'".
        /// </summary>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, Boolean whatIf)
        {
            if (userOrGroup == null)
            {
                return null;
            }
            Permissions result = this.Root().Factory.CreatePermissions(this, true);
            IDWCoreDataObject dataObject = Root().Data;
            // Ids are passed as upper-case Guid strings, the same form that every filter string in
            // this class uses.
            String id = this.Identification().ToString().ToUpper();
            String permissionTypeId = PermissionTypeID.ObjectPermission.ToString().ToUpper();
            String userOrGroupId = userOrGroup.Identification().ToString().ToUpper();
            // The using block disposes the DataTable once the condition has been built and handed
            // to result.Init.
            using (DataTable dataTable = dataObject.GetDashboardPermissions(id, permissionTypeId, userOrGroupId, whatIf))
            {
                StringBuilder permissionCondition = new StringBuilder();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    String where = WC_PREFIX + "ID='" + dataRow[MEMBER_ID].ToString().ToUpper() + "'";
                    if (permissionCondition.Length > 0)
                    {
                        permissionCondition.Append(" or ");
                    }
                    permissionCondition.Append(where);
                }
                String condition = permissionCondition.ToString();
                // With no rows the condition becomes "0=1", which no row satisfies. The
                // permissions collection is then empty rather than unfiltered.
                if (condition.Length <= 0)
                {
                    condition = "0=1";
                }
                result.Init(condition);
            }
            return result;
        }

        /// <summary>
        /// Works the same way as the user overload, but it queries the role permission rows. Here
        /// the role id comes before the permission type id in the data-layer call, the reverse of
        /// the user overload.
        /// </summary>
        public Permissions GetEffectivePermissions(ReportingRole role, Boolean whatIf)
        {
            if (role == null)
            {
                return null;
            }
            Permissions result = this.Root().Factory.CreatePermissions(this, true);
            IDWCoreDataObject dataObject = Root().Data;
            String id = this.Identification().ToString().ToUpper();
            String authorizationObjectId = role.Identification().ToString().ToUpper();
            String permissionTypeId = PermissionTypeID.ObjectPermission.ToString().ToUpper();
            using (DataTable dataTable = dataObject.GetDashboardRolePermissions(id, authorizationObjectId, permissionTypeId, whatIf))
            {
                StringBuilder permissionCondition = new StringBuilder();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    String where = WC_PREFIX + "ID='" + dataRow[MEMBER_ID].ToString().ToUpper() + "'";
                    if (permissionCondition.Length > 0)
                    {
                        permissionCondition.Append(" or ");
                    }
                    permissionCondition.Append(where);
                }
                String condition = permissionCondition.ToString();
                if (condition.Length <= 0)
                {
                    condition = "0=1";
                }
                result.Init(condition);
            }
            return result;
        }

        /// <summary>
        /// Returns null for a null user. Otherwise it builds a new collection of this folder's user
        /// permission rows, limited to the one authorization object. Unlike the
        /// DashboardFolderUserPermissions property, the result is not stored in a field, so each
        /// call creates and initialises its own collection.
        /// </summary>
        public DashboardFolderUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            if (user == null)
            {
                return null;
            }
            DashboardFolderUserPermissions result = this.Root().Factory.CreateDashboardFolderUserPermissions(this, IsReadOnly);
            String where = "(" + WC_PREFIX + "IDFolderOrDashboard='" + this.Identification().ToString().ToUpper() + "') and (" + WC_PREFIX + "IDAuthorizationObject='" + user.Identification().ToString().ToUpper() + "')";
            result.Init(where);
            return result;
        }

        /// <summary>
        /// A null permission gives false without asking the data layer.
        /// </summary>
        public Boolean GetInheritedPermission(Permission permission)
        {
            if (permission == null)
            {
                return false;
            }
            return GetInheritedPermission(permission.Oid);
        }

        /// <summary>
        /// The answer comes straight from the data layer for this folder's upper-cased id. The
        /// permission id is passed in its plain ToString form.
        /// </summary>
        public Boolean GetInheritedPermission(ObjectId permissionId)
        {
            IDWCoreDataObject dataObject = Root().Data;
            Boolean result = dataObject.HasDashboardPermission(this.Identification().ToString().ToUpper(), permissionId.ToString());
            return result;
        }
        #endregion "Functions"
        #region "Properties"
        /// <summary>
        /// Returns null when there is no parent id. A cache entry of the right type is returned
        /// directly. If the cache is empty for that id or holds another type, a collection filtered
        /// on the parent id is loaded and indexed by that id.
        /// </summary>
        public DashboardFolder DashboardParentFolder
        {
            get
            {
                if (m_IDDashboardParentFolder != Guid.Empty)
                {
                    ITreeBase treeBaseObject = Root().Cache.GetObject(m_IDDashboardParentFolder);
                    if (treeBaseObject is DashboardFolder)
                    {
                        return (DashboardFolder)treeBaseObject;
                    }
                    DashboardFolders objColl = Root().Factory.CreateDashboardFolders(null, IsReadOnly);
                    objColl.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDDashboardParentFolder.ToString().ToUpper() + "'");
                    return objColl[m_IDDashboardParentFolder];
                }
                return null;

            }
            // OnAccess runs first only when the root allows setters to refresh members. If
            // CanChange(true) is false, nothing changes and no exception is thrown. A null value
            // or a folder from another root throws before any field is touched and before
            // SetChanged runs. On success the parent id is set, the change is logged, and Parent
            // is set to the new parent's DashboardFolders collection. That collection is built on
            // demand and is null if the new parent has no id yet.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            this.m_IDDashboardParentFolder = value.Identification();
                            ApplicationContext.Log.Debug(this.GetType(), 101, "DashboardFolder {0} is changing Parent to {1}", this.Identification(), value.Identification());
                            Parent = value.DashboardFolders;
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ReportingParentFolder");
                    }
                    SetChanged();
                }
            }
        }
        #region "DataInfoMembers"

        /// <summary>
        /// These static properties expose the column-name constants, so callers can build filters
        /// without the internal fields.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        public static string Property_IDDashboardParentFolder
        {
            get
            {
                return MEMBER_IDDASHBOARDPARENTFOLDER;
            }
        }

        public static string Property_IDDashboardCatalog
        {
            get
            {
                return MEMBER_IDDASHBOARDCATALOG;
            }
        }

        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }

        public static string Property_IDNameProjectSharedString
        {
            get
            {
                return MEMBER_IDNAMEPROJECTSHAREDSTRING;
            }
        }

        public static string Property_IDDescProjectSharedString
        {
            get
            {
                return MEMBER_IDDESCPROJECTSHAREDSTRING;
            }
        }

        public static string Property_ChildOrder
        {
            get
            {
                return MEMBER_CHILDORDER;
            }
        }

        #endregion
        #endregion
        /// <summary>
        /// Lists the seven persisted columns. They are the same set that RefreshMember reads and
        /// UpdateMember writes, so a new column has to be added in all three places.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection properties = new StringCollection {
                MEMBER_ID,
                MEMBER_IDDASHBOARDPARENTFOLDER,
                MEMBER_IDDASHBOARDCATALOG,
                MEMBER_NAME,
                MEMBER_IDNAMEPROJECTSHAREDSTRING,
                MEMBER_IDDESCPROJECTSHAREDSTRING,
                MEMBER_CHILDORDER
            };
            return properties;
        }
        #region "Public"
        /// <summary>
        /// Passes the owning collection and the read-only flag to the base class. IsReadOnly is
        /// later passed on to every collection this object creates.
        /// </summary>
        protected internal DashboardFolder(DataCollectionBase<DashboardFolder> Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override Boolean IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Returns true, reporting that this type can have parents of more than one type.
        /// </summary>
        internal override Boolean MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Calls OnAccess before returning the name, the same way the Name getter does.
        /// </summary>
        public override String IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Does nothing for an unidentified folder. Only collections that were already created are
        /// refreshed; unloaded ones stay null and are built fresh on their next access.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
            {
                return;
            }
            if (this.m_Dashboards != null)
            {
                this.m_Dashboards.ForceRefresh();
            }
            if (this.m_DashboardFolders != null)
            {
                this.m_DashboardFolders.ForceRefresh();
            }
            if (this.m_DashboardFolderUserPermissions != null)
            {
                this.m_DashboardFolderUserPermissions.ForceRefresh();
            }
            if (this.m_DashboardFolderRolePermissions != null)
            {
                this.m_DashboardFolderRolePermissions.ForceRefresh();
            }
        }

        /// <summary>
        /// Returns true, which the base class receives for the name-uniqueness check.
        /// </summary>
        protected override Boolean MakeNameUnique()
        {
            return true;
        }

        /// <summary>
        /// Dropping the child collections to null makes the next property read rebuild each one
        /// with a filter on the current id.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDDashboardParentFolder = Guid.Empty;
            this.m_IDDashboardCatalog = Guid.Empty;
            this.m_Name = "";
            this.m_IDNameProjectSharedString = Guid.Empty;
            this.m_IDDescProjectSharedString = Guid.Empty;
            this.m_Dashboards = null;
            this.m_DashboardFolders = null;
            this.m_DashboardFolderUserPermissions = null;
            this.m_DashboardFolderRolePermissions = null;
        }

        /// <summary>
        /// Returns false, so this type reports that it does no lazy loading of its own members.
        /// </summary>
        internal override Boolean SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            if (!(dr[MEMBER_IDDASHBOARDPARENTFOLDER] is DBNull))
            {
                this.m_IDDashboardParentFolder = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDPARENTFOLDER].ToString());
            }
            else
            {
                this.m_IDDashboardParentFolder = Guid.Empty;
            }
            this.m_IDDashboardCatalog = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDCATALOG].ToString());
            this.m_Name = (String)dr[MEMBER_NAME];
            this.m_IDNameProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDNAMEPROJECTSHAREDSTRING].ToString());
            if (!(dr[MEMBER_IDDESCPROJECTSHAREDSTRING] is DBNull))
            {
                this.m_IDDescProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDDESCPROJECTSHAREDSTRING].ToString());
            }
            else
            {
                this.m_IDDescProjectSharedString = Guid.Empty;
            }
             

            this.m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
        }

        /// <summary>
        /// Each value goes into arr at the position that dt.Columns.IndexOf finds by name, so the
        /// array order follows the table schema, not the order used here. A missing column gives
        /// index -1, and the assignment then throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            // Guid.Empty is written as DBNull, the mirror of RefreshMember, so a folder with no
            // parent is stored with a NULL parent id and reads back as Guid.Empty.
            if (this.m_IDDashboardParentFolder == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDPARENTFOLDER)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDPARENTFOLDER)] = this.m_IDDashboardParentFolder;
            }
           arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDCATALOG)] = this.m_IDDashboardCatalog;
            
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(MEMBER_IDNAMEPROJECTSHAREDSTRING)] = this.m_IDNameProjectSharedString;
            if (this.m_IDDescProjectSharedString == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = this.m_IDDescProjectSharedString;
            }
             

            arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = this.m_ChildOrder;

        }

        /// <summary>
        /// Has no step to run after the members are written.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {
            Object value = this.IsValid;
        }

        /// <summary>
        /// Acts only when recursive is true, and then forwards to each child collection that was
        /// loaded. A non-recursive call changes nothing, since this type keeps no lazy members of
        /// its own.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
            if (recursive)
            {
                if (m_Dashboards != null)
                {
                    m_Dashboards.UnloadLazyProperties(true);
                }
                if (m_DashboardFolders != null)
                {
                    m_DashboardFolders.UnloadLazyProperties(true);
                }
                if (m_DashboardFolderUserPermissions != null)
                {
                    m_DashboardFolderUserPermissions.UnloadLazyProperties(true);
                }
                if (m_DashboardFolderRolePermissions != null)
                {
                    m_DashboardFolderRolePermissions.UnloadLazyProperties(true);
                }
            }
        }

        /// <summary>
        /// An invalid folder returns true and saves nothing. The folder's own row is saved only
        /// when it is checked out or new. Then role permissions and user permissions are saved, and
        /// those two are saved even when recursive is false. Dashboards and subfolders are saved
        /// only when recursive is true. The first failure returns false and skips the remaining
        /// steps, while the steps before it stay saved.
        /// </summary>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (Update(throwException) == false)
                    {
                        return false;
                    }
                }
                if (m_DashboardFolderRolePermissions != null)
                {
                    if (m_DashboardFolderRolePermissions.UpdateChilds(recursive, throwException) == false)
                    {
                        return false;
                    }
                }
                if (m_DashboardFolderUserPermissions != null)
                {
                    if (m_DashboardFolderUserPermissions.UpdateChilds(recursive, throwException) == false)
                    {
                        return false;
                    }
                }
                if (recursive && m_Dashboards != null)
                {
                    if (m_Dashboards.UpdateChilds(recursive, throwException) == false)
                    {
                        return false;
                    }
                }
                if (recursive && m_DashboardFolders != null)
                {
                    if (m_DashboardFolders.UpdateChilds(recursive, throwException) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #region "Read Members"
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
        /// Creates a new history collection on every read and keeps nothing, so callers that need
        /// it repeatedly should hold on to the result.
        /// </summary>
        public DashboardFolderHistories History
        {
            get
            {
                DashboardFolderHistories objColl = this.Root().Factory.CreateDashboardFolderHistories(this.Root(), this);
                return objColl;
            }
        }
        #endregion

        #region "Read/Write Members"
        /// <summary>
        /// Sets the raw id only. Unlike the DashboardParentFolder setter, it does not check the
        /// root, does not log, and does not move this folder to another Parent collection.
        /// </summary>
        public Guid IDDashboardParentFolder
        {
            get
            {
                OnAccess();
                return m_IDDashboardParentFolder;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_IDDashboardParentFolder = value;
                    SetChanged();
                }
            }
        }

        public Guid IDDashboardCatalog
        {
            get
            {
                OnAccess();
                return m_IDDashboardCatalog;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_IDDashboardCatalog = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Read-only lookup using the same steps as DashboardParentFolder: null for an empty id,
        /// then the cache, then a query filtered on that single id.
        /// </summary>
        public DashboardCatalog DashboardCatalog
        {
            get
            {
                if (m_IDDashboardCatalog != Guid.Empty)
                {
                    ITreeBase treeBaseObject = Root().Cache.GetObject(m_IDDashboardCatalog);
                    if (treeBaseObject is DashboardCatalog)
                    {
                        return (DashboardCatalog)treeBaseObject;
                    }
                    DashboardCatalogs objColl = Root().Factory.CreateDashboardCatalogs(null, IsReadOnly);
                    objColl.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDDashboardCatalog.ToString().ToUpper() + "'");
                    return objColl[m_IDDashboardCatalog];
                }
                return null;
            }
        }

        public String Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Neither accessor calls OnAccess. The internal setter does not call SetChanged, so
        /// assigning it alone does not mark the object as changed.
        /// </summary>
        public Guid NameProjectSharedStringID
        {
            get
            {
                return m_IDNameProjectSharedString;
            }
            internal set
            {
                m_IDNameProjectSharedString = value;
            }
        }

        /// <summary>
        /// A folder must have a name string. With an empty id the getter throws
        /// EmptyMemberPropertyException, whereas DescProjectSharedString returns null in that case.
        /// In the setter, a null value or one from another root throws.
        /// </summary>
        public ProjectSharedString NameProjectSharedString
        {
            get
            {
                OnAccess();
                if (m_IDNameProjectSharedString != Guid.Empty)
                {
                    ITreeBase treeBaseObject = Root().Cache.GetObject(m_IDNameProjectSharedString);
                    if (treeBaseObject is ProjectSharedString)
                    {
                        return (ProjectSharedString)treeBaseObject;
                    }
                    ProjectSharedStrings objColl = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
                    objColl.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDNameProjectSharedString.ToString().ToUpper() + "'");
                    return objColl[m_IDNameProjectSharedString];
                }
                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "NameProjectSharedString");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDNameProjectSharedString = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("NameProjectSharedString");
                    }

                    SetChanged();
                }
            }
        }

        public Guid DescProjectSharedStringID
        {
            get
            {
                return m_IDDescProjectSharedString;
            }
            internal set
            {
                m_IDDescProjectSharedString = value;
            }
        }

        /// <summary>
        /// Returns null when no description string is set. In the setter, a null value or one from
        /// another root clears the id to Guid.Empty instead of throwing, and SetChanged is still
        /// called.
        /// </summary>
        public ProjectSharedString DescProjectSharedString
        {
            get
            {
                OnAccess();
                if (m_IDDescProjectSharedString != Guid.Empty)
                {
                    ITreeBase treeBaseObject = Root().Cache.GetObject(m_IDDescProjectSharedString);
                    if (treeBaseObject is ProjectSharedString)
                    {
                        return (ProjectSharedString)treeBaseObject;
                    }
                    ProjectSharedStrings objColl = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
                    objColl.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDDescProjectSharedString.ToString().ToUpper() + "'");
                    return objColl[m_IDDescProjectSharedString];
                }
                return null;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDDescProjectSharedString = value.Identification();
                        }
                        else
                        {
                            m_IDDescProjectSharedString = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDDescProjectSharedString = Guid.Empty;
                    }

                    SetChanged();
                }
            }
        }

        public Double ChildOrder
        {
            get
            {
                OnAccess();
                return m_ChildOrder;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_ChildOrder = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Returns null while the folder has no id. The filter selects the dashboards whose parent
        /// folder column equals this id. Init receives !IsNew, so an unsaved folder initialises the
        /// collection with false.
        /// </summary>
        public Dashboards Dashboards
        {
            get
            {
                if (this.m_Dashboards == null && Identification() != Guid.Empty)
                {
                    this.m_Dashboards = this.Root().Factory.CreateDashboards(this, IsReadOnly);
                    this.m_Dashboards.Init(WC_PREFIX + MEMBER_IDDASHBOARDPARENTFOLDER + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_Dashboards;
            }
        }
        /// <summary>
        /// Subfolders are selected through the same parent folder column that this object's own
        /// DashboardParentFolder id is stored in. This is the collection that the
        /// DashboardParentFolder setter assigns as a child's Parent.
        /// </summary>
        public DashboardFolders DashboardFolders
        {
            get
            {
                if (this.m_DashboardFolders == null && Identification() != Guid.Empty)
                {
                    this.m_DashboardFolders = this.Root().Factory.CreateDashboardFolders(this, IsReadOnly);
                    this.m_DashboardFolders.Init(WC_PREFIX + MEMBER_IDDASHBOARDPARENTFOLDER + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_DashboardFolders;
            }
        }
        /// <summary>
        /// Filters on IDFolderOrDashboard for this folder only, with no authorization object
        /// restriction, unlike GetUserPermissions.
        /// </summary>
        public DashboardFolderUserPermissions DashboardFolderUserPermissions
        {
            get
            {
                if (this.m_DashboardFolderUserPermissions == null && Identification() != Guid.Empty)
                {
                    this.m_DashboardFolderUserPermissions = this.Root().Factory.CreateDashboardFolderUserPermissions(this, IsReadOnly);
                    this.m_DashboardFolderUserPermissions.Init(WC_PREFIX + "IDFolderOrDashboard" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_DashboardFolderUserPermissions;
            }
        }
        public DashboardFolderRolePermissions DashboardFolderRolePermissions
        {
            get
            {
                if (this.m_DashboardFolderRolePermissions == null && Identification() != Guid.Empty)
                {
                    this.m_DashboardFolderRolePermissions = this.Root().Factory.CreateDashboardFolderRolePermissions(this, IsReadOnly);
                    this.m_DashboardFolderRolePermissions.Init(WC_PREFIX + "IDFolderOrDashboard" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_DashboardFolderRolePermissions;
            }
        }
        #endregion
        #endregion
    }
}
