namespace ZalneZa.Repository.Core.Permissions {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Connector;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Resources;

    using ObjectDescriptors = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

    /// <summary>
    /// The permission effective list.
    /// </summary>
    internal class PermissionEffectiveList : PermissionBase
    {
        #region Structures

        /// <summary>
        /// The initialize type.
        /// </summary>
        private class InitializeType
        {
            /// <summary>
            /// Gets the PermissionType.
            /// </summary>
            public ObjectId PermissionType { get; private set; }

            /// <summary>
            /// Gets the AdministerPermissionId.
            /// </summary>
            public ObjectId AdministerPermissionId { get; private set; }

            /// <summary>
            /// Gets the PermissionTypeForAdmin.
            /// </summary>
            public ObjectId PermissionTypeForAdmin { get; private set; }

            /// <summary>
            /// Gets the ObjectType.
            /// </summary>
            public ObjectDescriptor ObjectType { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="InitializeType" /> class.
            /// </summary>
            /// <param name="permissionType">The permission type.</param>
            /// <param name="adminPermissionId">The admin permission id.</param>
            /// <param name="permissionTypeForAdmin">The permission type for admin.</param>
            /// <param name="objectType">Type of the object.</param>
            private InitializeType(ObjectId permissionType, ObjectId adminPermissionId, ObjectId permissionTypeForAdmin, ObjectDescriptor objectType)
            {
                this.PermissionType = permissionType;
                this.AdministerPermissionId = adminPermissionId;
                this.PermissionTypeForAdmin = permissionTypeForAdmin;
                this.ObjectType = objectType;
            }

            /// <summary>
            /// The get is administer.
            /// </summary>
            /// <param name="data">
            /// The data.
            /// </param>
            /// <param name="userAuth">
            /// The user auth.
            /// </param>
            /// <param name="objectId">
            /// The object id.
            /// </param>
            /// <param name="entityId">
            /// The entity id.
            /// </param>
            /// <param name="whatIf">
            /// The what if.
            /// </param>
            /// <returns>
            /// The <see cref="bool"/>.
            /// </returns>
            public bool GetIsAdminister(RepositoryAccess data, UserAuthentication userAuth, ObjectId objectId, ObjectId entityId, bool whatIf)
            {
                var result = data.GetUserOrGroupPermissions(userAuth, this.ObjectType, objectId, this.PermissionTypeForAdmin, entityId, whatIf);
                // Only exact membership of AdministerPermissionId counts. Any other permission in
                // the result, however broad, does not make the caller an administrator here.
                var isAdminister = result.Contains(this.AdministerPermissionId);

                return isAdminister;
            }

            /// <summary>
            /// The get effective permissions.
            /// </summary>
            /// <param name="data">
            ///     The data.
            /// </param>
            /// <param name="userAuth">
            ///     The user auth.
            /// </param>
            /// <param name="objectId">
            ///     The object id.
            /// </param>
            /// <param name="entityId">
            ///     The entity id.
            /// </param>
            /// <param name="whatIf">
            ///     The what if.
            /// </param>
            /// <returns>
            /// The <see cref="List{T}"/>.
            /// </returns>
            public List<ObjectId> GetEffectivePermissions(RepositoryAccess data, UserAuthentication userAuth, ObjectId objectId, ObjectId entityId, bool whatIf)
            {
                // The lookup uses PermissionType, the same type whose permissions GetPermissions
                // turned into columns. Ids in the result that match no column are ignored later by
                // the Set...PermissionResult methods.
                var result = data.GetUserOrGroupPermissions(userAuth, this.ObjectType, objectId, this.PermissionType, entityId, whatIf);

                return result;
            }

            /// <summary>
            /// Gets the cos overview.
            /// </summary>
            public static readonly InitializeType Cos = new InitializeType(PermissionTypeID.RepositoryPermission, PermissionID.RepositoryPermission.AdministerCOS, PermissionTypeID.RepositoryPermission, null);

            /// <summary>
            /// Gets the project overview.
            /// </summary>
            public static readonly InitializeType Project = new InitializeType(PermissionTypeID.ProjectPermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.Project);

            /// <summary>
            /// Gets the alea overview.
            /// </summary>
            public static readonly InitializeType Alea = new InitializeType(PermissionTypeID.AleaPermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.Alea);

            /// <summary>
            /// Gets the multidim store overview.
            /// </summary>
            public static readonly InitializeType Consolidation = new InitializeType(PermissionTypeID.ApplicationDataPermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.ApplicationBookingStore);

            /// <summary>
            /// Gets the Visual Framework overview.
            /// </summary>
            public static readonly InitializeType VisualFramework = new InitializeType(PermissionTypeID.VisualFrameworkPermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.VisualFramework);

            /// <summary>
            /// Gets the report catalog overview.
            /// </summary>
            public static readonly InitializeType ReportCatalog = new InitializeType(PermissionTypeID.ReportCatalogPermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.Reporting);

            /// <summary>
            /// Gets the report folder overview.
            /// </summary>
            public static readonly InitializeType Folder = new InitializeType(PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.ReportingFolder);

            /// <summary>
            /// Gets the report overview.
            /// </summary>
            public static readonly InitializeType Report = new InitializeType(PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.ReportingReport);

            /// <summary>
            /// Gets the dashboard overview.
            /// </summary>
            public static readonly InitializeType DashboardCatalog = new InitializeType(PermissionTypeID.DashboardPermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.DashboardCatalog);

            /// <summary>
            /// Gets the modeling model overview.
            /// </summary>
            public static readonly InitializeType ModelingModel = new InitializeType(PermissionTypeID.ModelingServicePermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.ModelingModel);

            /// <summary>
            /// Gets the data link model overview.
            /// </summary>
            public static readonly InitializeType DataLinkModel = new InitializeType(PermissionTypeID.DataLinkPermission, PermissionID.ObjectPermission.Administer, PermissionTypeID.ObjectPermission, ObjectDescriptors.DataLinkModel);
        }

        /// <summary>
        /// The value info.
        /// </summary>
        private struct ValueInfo
        {
            /// <summary>
            /// The _value type.
            /// </summary>
            private ValueType _valueType;

            /// <summary>
            /// The _message.
            /// </summary>
            private string _message;

            /// <summary>
            /// Initializes a new instance of the <see cref="ValueInfo"/> struct. 
            /// </summary>
            /// <param name="valType">
            /// The val type.
            /// </param>
            /// <param name="msg">
            /// The msg.
            /// </param>
            public ValueInfo(ValueType valType, string msg)
            {
                // A default ValueInfo has ValueType.False (0) and a null message. The permission
                // matrices rely on this, so any cell never set reads as "not held".
                this._valueType = valType;
                this._message = msg;
            }

            /// <summary>
            /// Gets or sets the value type.
            /// </summary>
            /// <value>
            /// The value type.
            /// </value>
            public ValueType ValueType
            {
                get
                {
                    return this._valueType;
                }

                set
                {
                    this._valueType = value;
                }
            }

            /// <summary>
            /// Gets or sets the message.
            /// </summary>
            /// <value>
            /// The message.
            /// </value>
            public string Message
            {
                get
                {
                    return this._message;
                }

                set
                {
                    this._message = value;
                }
            }
        }

        /// <summary>
        /// The authorization object comparer.
        /// </summary>
        private class AuthorizationObjectComparer : IComparer<ArrayList>
        {
            /// <summary>
            /// The compare.
            /// </summary>
            /// <param name="x">
            /// The x.
            /// </param>
            /// <param name="y">
            /// The y.
            /// </param>
            /// <returns>
            /// The <see cref="int"/>.
            /// </returns>
            public int Compare(ArrayList x, ArrayList y)
            {
                // Sorts by the Name column compared as text, using the current culture. This
                // ordering is the row order of the grid.
                return x[ObjectDescriptors.AuthorizationObject.Properties.Name.Index].ToString().CompareTo(y[ObjectDescriptors.AuthorizationObject.Properties.Name.Index].ToString());
            }
        }
        #endregion

        #region Enums

        /// <summary>
        /// The value type.
        /// </summary>
        private enum ValueType
        {
            /// <summary>
            /// The false.
            /// </summary>
            False = 0, 

            /// <summary>
            /// The true.
            /// </summary>
            True = 1, 

            /// <summary>
            /// The mismatch.
            /// </summary>
            Mismatch = 2
        }

        /// <summary>
        /// The column header type.
        /// </summary>
        private enum ColumnHeaderType
        {
            /// <summary>
            /// The unknown.
            /// </summary>
            Unknown = 0, 

            /// <summary>
            /// The blank.
            /// </summary>
            Blank = 1, 

            /// <summary>
            /// The user.
            /// </summary>
            User = 2, 

            /// <summary>
            /// The group.
            /// </summary>
            Group = 3, 

            /// <summary>
            /// The permission.
            /// </summary>
            Permission = 4
        }
        #endregion

        #region Members

        /// <summary>
        /// The _initialize type.
        /// </summary>
        private InitializeType _initializeType;

        /// <summary>
        /// The _is admin.
        /// </summary>
        private bool _isAdmin;

        /// <summary>
        /// The _filter.
        /// </summary>
        private List<ObjectId> _filter;

        /// <summary>
        /// The _users.
        /// </summary>
        private readonly ArrayList _users = new ArrayList();

        /// <summary>
        /// The _user permission.
        /// </summary>
        private ValueInfo[, ] _userPermission;

        /// <summary>
        /// The _group permission.
        /// </summary>
        private ValueInfo[, ] _groupPermission;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionEffectiveList" /> class.
        /// </summary>
        /// <param name="userAuth">The authentication object.</param>
        /// <param name="dataObject">The data access object.</param>
        /// <param name="culture">The culture.</param>
        public PermissionEffectiveList(UserAuthentication userAuth, RepositoryAccess dataObject, string culture)
            : base(userAuth, dataObject, culture)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// The do clear.
        /// </summary>
        protected override void DoClear()
        {
            // Groups, Permissions and PermissionsIndex are not reset here. Presumably the base
            // Clear resets them, since every Initialize call runs Clear before GetData appends to
            // them again.
            _users.Clear();
            _userPermission = null;
            _groupPermission = null;
        }

        /// <summary>
        ///     The clear filter.
        /// </summary>
        public void ClearFilter()
        {
            // A null filter means every active authorization object is listed. An empty list
            // instead means no rows at all.
            _filter = null;
        }

        /// <summary>
        /// The filter authorization objects.
        /// </summary>
        /// <param name="authObjectsId">
        /// The id of the list of authorization objects.
        /// </param>
        public void FilterAuthorizationObjects(List<ObjectId> authObjectsId)
        {
            // The list is kept by reference and read during the next Initialize call. Changes to
            // the list before then affect which rows appear.
            this._filter = authObjectsId;
        }

        /// <summary>
        /// The initialize cos overview.
        /// </summary>
        public void InitializeCosOverview()
        {
            // _initializeType must be set before Clear and GetData, because GetPermissions,
            // GetIsAdminister and GetEffectivePermissions all branch on it.
            this._initializeType = InitializeType.Cos;

            this.Clear();
            // A null PermissionObject marks the repository-wide case. GetEffectivePermissionsImpl
            // then queries with ObjectId.Empty.
            this.PermissionObject = null;
            this.GetData();
        }

        /// <summary>
        /// The initialize project overview.
        /// </summary>
        /// <param name="projectId">
        /// The project id.
        /// </param>
        /// <param name="projectName">
        /// The project name.
        /// </param>
        public void InitializeProjectOverview(ObjectId projectId, string projectName)
        {
            this._initializeType = InitializeType.Project;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(projectId, projectName);
            this.GetData();
        }

        /// <summary>
        /// The initialize alea overview.
        /// </summary>
        /// <param name="aleaId">
        /// The alea id.
        /// </param>
        /// <param name="aleaName">
        /// The alea name.
        /// </param>
        public void InitializeAleaOverview(ObjectId aleaId, string aleaName)
        {
            this._initializeType = InitializeType.Alea;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(aleaId, aleaName);
            this.GetData();
        }

        /// <summary>
        /// The initialize report catalog overview.
        /// </summary>
        /// <param name="reportCatalogId">
        /// The report catalog id.
        /// </param>
        /// <param name="reportCatalogName">
        /// The report catalog name.
        /// </param>
        public void InitializeReportCatalogOverview(ObjectId reportCatalogId, string reportCatalogName)
        {
            this._initializeType = InitializeType.ReportCatalog;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(reportCatalogId, reportCatalogName);
            this.GetData();
        }

        /// <summary>
        /// The initialize consolidation catalog overview.
        /// </summary>
        /// <param name="consolidationId">
        /// The consolidation catalog id.
        /// </param>
        /// <param name="consolidationName">
        /// The consolidation catalog name.
        /// </param>
        public void InitializeConsolidationOverview(ObjectId consolidationId, string consolidationName)
        {
            this._initializeType = InitializeType.Consolidation;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(consolidationId, consolidationName);
            this.GetData();
        }

        /// <summary>
        /// The initialize Visual Framework catalog overview.
        /// </summary>
        /// <param name="visualFrameworkId">
        /// The Visual Framework catalog id.
        /// </param>
        /// <param name="visualFrameworkName">
        /// The Visual Framework catalog name.
        /// </param>
        public void InitializeVisualFrameworkOverview(ObjectId visualFrameworkId, string visualFrameworkName)
        {
            this._initializeType = InitializeType.VisualFramework;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(visualFrameworkId, visualFrameworkName);
            this.GetData();
        }

        /// <summary>
        /// The initialize report folder overview.
        /// </summary>
        /// <param name="reportFolderId">
        /// The report folder id.
        /// </param>
        /// <param name="reportFolderName">
        /// The report folder name.
        /// </param>
        public void InitializeReportFolderOverview(ObjectId reportFolderId, string reportFolderName)
        {
            this._initializeType = InitializeType.Folder;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(reportFolderId, reportFolderName);
            this.GetData();
        }

        /// <summary>
        /// The initialize report overview.
        /// </summary>
        /// <param name="reportId">
        /// The report id.
        /// </param>
        /// <param name="reportName">
        /// The report name.
        /// </param>
        public void InitializeReportOverview(ObjectId reportId, string reportName)
        {
            this._initializeType = InitializeType.Report;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(reportId, reportName);
            this.GetData();
        }

        /// <summary>
        /// The initialize dashboard catalog overview.
        /// </summary>
        /// <param name="dashboardCatalogId">
        /// The dashboard catalog id.
        /// </param>
        /// <param name="dashboardCatalogName">
        /// The dashboard catalog name.
        /// </param>
        public void InitializeDashboardCatalogOverview(ObjectId dashboardCatalogId, string dashboardCatalogName)
        {
            this._initializeType = InitializeType.DashboardCatalog;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(dashboardCatalogId, dashboardCatalogName);
            this.GetData();
        }

        /// <summary>
        /// The initialize modeling model overview.
        /// </summary>
        /// <param name="modelingModelId">The modeling model id.</param>
        /// <param name="modelingModelName">The modeling model name.</param>
        public void InitializeModelingModelOverview(ObjectId modelingModelId, string modelingModelName)
        {
            this._initializeType = InitializeType.ModelingModel;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(modelingModelId, modelingModelName);
            this.GetData();
        }

        /// <summary>
        /// The initialize data link model overview.
        /// </summary>
        /// <param name="dataLinkModelId">The Data Link model id.</param>
        /// <param name="dataLinkModelName">The Data Linkmodel name.</param>
        public void InitializeDataLinkModelOverview(ObjectId dataLinkModelId, string dataLinkModelName)
        {
            this._initializeType = InitializeType.DataLinkModel;

            this.Clear();
            this.PermissionObject = new CosPermissionObject(dataLinkModelId, dataLinkModelName);
            this.GetData();
        }

        /// <summary>
        /// Gets all data through the BI repository service.        
        /// </summary>
        private void GetData()
        {
            // The order matters. Permissions must exist before the matrices are sized. _isAdmin
            // must be known before GetAuthorizationObjects decides which users and groups to
            // include. Both lists must be filled before GetEffectivePermissions allocates the
            // matrices.
            this.GetPermissions();
            this.GetIsAdminister();
            this.GetAuthorizationObjects();
            this.GetEffectivePermissions();
        }

        /// <summary>
        /// Gets a column header name.
        /// </summary>
        /// <param name="columnType">
        /// The column type.
        /// </param>
        /// <returns>
        /// A column header name.
        /// </returns>
        private string GetColumnHeaderName(ColumnHeaderType columnType)
        {
            // An enum value not handled below also gives an empty header.
            var result = string.Empty;

            switch (columnType)
            {
                case ColumnHeaderType.Blank:
                    // A single space rather than an empty string, so that every permission column
                    // after the first still gets a non-empty caption.
                    result = " ";
                    break;
                case ColumnHeaderType.User:
                    result = Strings_Controls.Cap_User;
                    break;
                case ColumnHeaderType.Group:
                    result = Strings_Controls.Cap_Group;
                    break;
                case ColumnHeaderType.Permission:
                    result = Strings_Controls.Cap_Permissions;
                    break;
                case ColumnHeaderType.Unknown:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gets the permissions.
        /// </summary>
        private void GetPermissions()
        {
            // The full permission catalogue is loaded once. All the filtering below is done in
            // memory on this one result.
            var permissionList = this.Data.SelectObjects(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.Permission, new SelectionSettings(), DataLoadingType.All, DataReturnType.Collection);
            if (permissionList != null)
            {
                // Gets the permission without rights.
                var permissionEntries = (from row in permissionList where new ObjectId(row[ObjectProperties.IdProperty.Index].ToString()) == PermissionID.ObjectPermission.NoRights select row).ToList();
                // If NoRights is missing from the catalogue, WithoutRight keeps whatever value it
                // had before. The later comparisons against WithoutRight.Id and PrivateFolder.Id
                // expect both to be set.
                if (permissionEntries.Count > 0)
                {
                    this.WithoutRight = new CosPermissionObject(
                        permissionEntries[0][ObjectProperties.IdProperty.Index].ToString().ToObjectId(), 
                        permissionEntries[0][ObjectDescriptors.Permission.Properties.Name.Index].ToString(), 
                        permissionEntries[0][ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), 
                        this.Culture);
                }

                permissionEntries = (from row in permissionList where new ObjectId(row[ObjectProperties.IdProperty.Index].ToString()) == PermissionID.ObjectPermission.Createprivateadhocfolder select row).ToList();
                if (permissionEntries.Count > 0)
                {
                    this.PrivateFolder = new CosPermissionObject(
                        permissionEntries[0][ObjectProperties.IdProperty.Index].ToString().ToObjectId(), 
                        permissionEntries[0][ObjectDescriptors.Permission.Properties.Name.Index].ToString(), 
                        permissionEntries[0][ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), 
                        this.Culture);
                }

                // The list is keyed by the permission's name, so columns come out in name order.
                // Add throws if two permissions with the same name reach it, for example one from
                // the specific type and one from ObjectPermission.
                var permissions = new SortedList();

                // Gets specific privilages.
                if (this._initializeType != InitializeType.Folder && this._initializeType != InitializeType.Report)
                {
                    permissionEntries = (from row in permissionList where new ObjectId(row[ObjectDescriptors.Permission.Properties.Type.Index].ToString()) == this._initializeType.PermissionType select row).ToList();
                    foreach (ArrayList row in permissionEntries)
                    {
                        var tid = row[ObjectProperties.IdProperty.Index].ToString().ToObjectId();
                        var tname = row[ObjectDescriptors.Permission.Properties.Name.Index].ToString();

                        // The create-private-adhoc-folder permission is shown only for folders and
                        // report catalogs. For every other type it is left out of the columns.
                        if (tid == this.PrivateFolder.Id)
                        {
                            // Folder can never be true in this block, because Folder is excluded
                            // by the enclosing condition. Only ReportCatalog passes here.
                            if (this._initializeType == InitializeType.Folder || this._initializeType == InitializeType.ReportCatalog)
                            {
                                permissions.Add(tname, new CosPermissionObject(tid, tname, row[ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), this.Culture));
                            }
                        }
                        else
                        {
                            permissions.Add(tname, new CosPermissionObject(tid, tname, row[ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), this.Culture));
                        }
                    }
                }

                // Adds the general object permissions, except the permission without rights.
                if (this._initializeType != InitializeType.Cos)
                {
                    permissionEntries = (from row in permissionList where new ObjectId(row[ObjectDescriptors.Permission.Properties.Type.Index].ToString()) == PermissionTypeID.ObjectPermission select row).ToList();
                    foreach (ArrayList row in permissionEntries)
                    {
                        var tid = row[ObjectProperties.IdProperty.Index].ToString().ToObjectId();
                        var tname = row[ObjectDescriptors.Permission.Properties.Name.Index].ToString();

                        // NoRights is never a column. Its effect shows as an empty row instead.
                        if (tid != this.WithoutRight.Id)
                        {
                            if (tid == this.PrivateFolder.Id)
                            {
                                if (this._initializeType == InitializeType.Folder || this._initializeType == InitializeType.ReportCatalog)
                                {
                                    permissions.Add(tname, new CosPermissionObject(tid, tname, row[ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), this.Culture));
                                }
                            }
                            else
                            {
                                permissions.Add(tname, new CosPermissionObject(tid, tname, row[ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), this.Culture));
                            }
                        }
                    }
                }

                // SortedList keeps the permissions in name order. Each permission's position in
                // Permissions becomes its column index, stored under the upper-cased id text.
                // Example: three visible permissions give index values 0, 1 and 2.
                for (var i = 0; i < permissions.Count; i++)
                {
                    var permission = (CosPermissionObject)permissions.GetByIndex(i);
                    // Permissions hidden by IsPermissionVisible get no column. Effective results
                    // for them are dropped when the matrices are filled.
                    if (this.IsPermissionVisible(permission.Id))
                    {
                        this.Permissions.Add(permission);
                        this.PermissionsIndex.Add(permission.Id.ToString().ToUpper(), this.Permissions.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// The get is administer.
        /// </summary>
        private void GetIsAdminister()
        {
            // The admin check is always made for the signed-in user, and on the repository as a
            // whole in the Cos case.
            this._isAdmin = _initializeType.GetIsAdminister(this.Data, this.UserAuth, this._initializeType == InitializeType.Cos ? ObjectId.Empty : this.PermissionObject.Id, this.UserAuth.User.Id, false);
        }

        /// <summary>
        /// The get authorization objects.
        /// </summary>
        private void GetAuthorizationObjects()
        {
            // Whether a filter is in use is decided once, from the value set by
            // FilterAuthorizationObjects or ClearFilter.
            var isFilter = !(this._filter == null);

            var authObjectTypes = new SortedList<ObjectId, string>();
            var authObjectTypeList = this.Data.SelectObjects(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AuthorizationObjectType, new SelectionSettings(), DataLoadingType.All, DataReturnType.Collection);
            if (authObjectTypeList != null)
            {
                foreach (ArrayList row in authObjectTypeList)
                {
                    var id = row[ObjectProperties.IdProperty.Index].ToString().ToObjectId();
                    var type = row[ObjectDescriptors.AuthorizationObjectType.Properties.Type.Index].ToString();

                    // Add throws if an id appears twice.
                    authObjectTypes.Add(id, type);
                }
            }

            var authObjectList = this.Data.SelectObjects(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AuthorizationObject, new SelectionSettings(), DataLoadingType.All, DataReturnType.Collection);
            if (authObjectList != null)
            {
                // Only active authorization objects become rows. The Active field must convert to
                // an integer.
                var authObjectEntries = (from row in authObjectList where Convert.ToInt32(row[ObjectDescriptors.AuthorizationObject.Properties.Active.Index]) == 1 select row).ToList();

                authObjectEntries.Sort(new AuthorizationObjectComparer());

                foreach (ArrayList authObject in authObjectEntries)
                {
                    var aoId = authObject[ObjectProperties.IdProperty.Index].ToString().ToObjectId();

                    var isShow = true;
                    if (isFilter)
                    {
                        isShow = this._filter.Contains(aoId);
                    }

                    if (isShow)
                    {
                        var aoAotId = authObject[ObjectDescriptors.AuthorizationObject.Properties.IDAuthorizationObjectType.Index].ToString().ToObjectId();
                        var aoName = authObject[ObjectDescriptors.AuthorizationObject.Properties.Name.Index].ToString();
                        // The indexer throws KeyNotFoundException if an authorization object
                        // points to a type that was not loaded. This includes the case where the
                        // type list came back null.
                        var type = authObjectTypes[aoAotId];

                        // User row.
                        if (type == "1")
                        {
                            if (this._isAdmin || aoId == this.UserAuth.User.AuthObjId)
                            {
                                this._users.Add(new CosPermissionObject(aoId, aoName));
                            }
                        }

                        // Group row.
                        if (type == "2" && this._isAdmin)
                        {
                            this.Groups.Add(new CosPermissionObject(aoId, aoName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The set the user permission result.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        private void SetUserPermissionResult(List<ObjectId> table, int user)
        {
            for (var i = 0; i < table.Count; i++)
            {
                var key = table[i].ToString();
                // The key is the id text as given, while PermissionsIndex was built from
                // upper-cased text. A match depends on ObjectId.ToString already producing that
                // form; ids that differ only in case are skipped.
                if (this.PermissionsIndex.Contains(key))
                {
                    var k = (int)this.PermissionsIndex[key];
                    // Only True is ever set here. Cells for permissions not returned stay False
                    // from the default.
                    this._userPermission[user, k] = new ValueInfo(ValueType.True, string.Empty);
                }
            }
        }

        /// <summary>
        /// The set the group permission result.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="group">
        /// The group.
        /// </param>
        private void SetGroupPermissionResult(List<ObjectId> table, int group)
        {
            for (var i = 0; i < table.Count; i++)
            {
                var key = table[i].ToString();
                if (this.PermissionsIndex.Contains(key))
                {
                    var k = (int)this.PermissionsIndex[key];
                    this._groupPermission[group, k] = new ValueInfo(ValueType.True, string.Empty);
                }
            }
        }

        /// <summary>
        /// The get effective permissions.
        /// </summary>
        private void GetEffectivePermissions()
        {
            // Rows follow the order of _users and Groups, and columns follow the order of
            // Permissions. Both lists must stay unchanged until the XML is built.
            this._userPermission = new ValueInfo[this._users.Count, this.Permissions.Count];
            this._groupPermission = new ValueInfo[this.Groups.Count, this.Permissions.Count];

            this.GetEffectivePermissionsImpl(this._users, this._userPermission, this.SetUserPermissionResult);
            this.GetEffectivePermissionsImpl(this.Groups, this._groupPermission, this.SetGroupPermissionResult);
        }

        /// <summary>
        /// The get effective permissions implementation.                
        /// </summary>
        /// <param name="usersOrgroups">
        /// The users orgroups.
        /// </param>
        /// <param name="permissionsMatrix">
        /// The permissions matrix.
        /// </param>
        /// <param name="setPermissionResult">
        /// The set Permission Result.
        /// </param>
        private void GetEffectivePermissionsImpl(ArrayList usersOrgroups, ValueInfo[, ] permissionsMatrix, Action<List<ObjectId>, int> setPermissionResult)
        {
            // A failed lookup affects only that one row. The loop goes on with the next user or
            // group.
            for (var i = 0; i < usersOrgroups.Count; i++)
            {
                var result = default(List<ObjectId>);

                try
                {
                    var authObjId = ((CosPermissionObject)usersOrgroups[i]).Id;
                    // The same target object is used for every row. Each row varies only by the
                    // authorization object being queried.
                    var objId = this.PermissionObject != null ? this.PermissionObject.Id : ObjectId.Empty;

                    result = this._initializeType.GetEffectivePermissions(this.Data, this.UserAuth, objId, authObjId, false);
                }
                catch (Exception ex)
                {
                    var key = string.Empty;
                    for (var j = 0; j < this.Permissions.Count; j++)
                    {
                        // Finds the innermost exception's message. The loop runs only in the first
                        // pass over j, because ex is already innermost after that. An exception
                        // with no inner one leaves the message empty.
                        for (; ex.InnerException != null; ex = ex.InnerException)
                        {
                            key = ex.InnerException.Message;
                        }

                        // Marks every column of the failed row as Mismatch, with the same message.
                        // result stays null, so the setter below is not called for this row.
                        permissionsMatrix[i, j] = new ValueInfo(ValueType.Mismatch, key);
                    }
                }

                if (result != null)
                {
                    setPermissionResult.Invoke(result, i);
                }
            }
        }

        /// <summary>
        /// The create value.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateValue(string text)
        {
            var xml = new StringBuilder();
            xml.Append("<value>");
            // The text is XML-escaped. Names containing characters such as <
            // or & are written as entity references.
            xml.Append(System.Security.SecurityElement.Escape(text));
            xml.Append("</value>");

            return xml.ToString();
        }

        /// <summary>
        /// The create mismatch value.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateMismatchValue()
        {
            var xml = new StringBuilder();
            xml.Append("<value bold=\"1\">");
            // A numeric character reference is used for the mismatch marker rather than the
            // literal character.
            xml.Append("&#63;");
            xml.Append("</value>");

            return xml.ToString();
        }

        /// <summary>
        /// The create image value.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateImageValue()
        {
            var xml = new StringBuilder();
            xml.Append("<value showimage=\"1\">");
            xml.Append("</value>");

            return xml.ToString();
        }

        /// <summary>
        /// The create bold value.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateBoldValue(string text)
        {
            var xml = new StringBuilder();
            xml.Append("<value bold=\"1\">");
            xml.Append(text);
            xml.Append("</value>");

            return xml.ToString();
        }

        /// <summary>
        /// The create empty value.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateEmptyValue()
        {
            var xml = new StringBuilder();
            xml.Append("<value/>");

            return xml.ToString();
        }

        /// <summary>
        /// The create empty column.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateEmptyColumn()
        {
            var xml = new StringBuilder();
            xml.Append("<column>");
            xml.Append(this.CreateEmptyValue());
            xml.Append("</column>");

            return xml.ToString();
        }

        /// <summary>
        /// The create Description column.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateDescriptionColumn()
        {
            var xml = new StringBuilder();
            xml.Append("<column description=\"1\">");
            xml.Append(this.CreateEmptyValue());
            xml.Append("</column>");

            return xml.ToString();
        }

        /// <summary>
        /// The create column.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateColumn(string text)
        {
            var xml = new StringBuilder();
            xml.Append("<column>");
            xml.Append(this.CreateValue(text));
            xml.Append("</column>");

            return xml.ToString();
        }

        /// <summary>
        /// The create mismatch column.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateMismatchColumn(string message)
        {
            var xml = new StringBuilder();
            // The message is XML-escaped before it is put into the attribute. A double quote or < in an
            // exception message is written as an entity reference.
            xml.Append("<column color=\"red\" message=\"{0}\">".Replace("{0}", System.Security.SecurityElement.Escape(message)));
            xml.Append(this.CreateMismatchValue());
            xml.Append("</column>");

            return xml.ToString();
        }

        /// <summary>
        /// The create image column.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateImageColumn()
        {
            var xml = new StringBuilder();
            xml.Append("<column>");
            xml.Append(this.CreateImageValue());
            xml.Append("</column>");

            return xml.ToString();
        }

        /// <summary>
        /// The create bold column.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateBoldColumn(string text)
        {
            var xml = new StringBuilder();
            xml.Append("<column>");
            xml.Append(this.CreateBoldValue(text));
            xml.Append("</column>");

            return xml.ToString();
        }

        /// <summary>
        /// The create column header.
        /// </summary>
        /// <param name="columnType">
        /// The column type.
        /// </param>
        /// <param name="stringValue">
        /// The string value.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateColumnHeader(ColumnHeaderType columnType, string stringValue)
        {
            var xml = new StringBuilder();
            xml.Append("<column>");
            xml.Append(this.CreateValue(this.GetColumnHeaderName(columnType)));

            // A null value gives a header column with only the caption. Otherwise the column holds
            // two values: the caption and the permission name.
            if (stringValue != null)
            {
                xml.Append(this.CreateValue(stringValue));
            }

            xml.Append("</column>");

            return xml.ToString();
        }

        /// <summary>
        /// The create row header.
        /// </summary>
        /// <param name="columnType">
        /// The column type.
        /// </param>
        /// <param name="stringValue">
        /// The string value.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateRowHeader(ColumnHeaderType columnType, string stringValue)
        {
            var xml = new StringBuilder();

            xml.Append("<column>");
            xml.Append(this.CreateValue(this.GetColumnHeaderName(columnType)));
            xml.Append("</column>");

            xml.Append("<column>");
            // A null name is shown as a single space, so the second header cell is never empty.
            xml.Append(stringValue != null ? this.CreateValue(stringValue) : this.CreateValue(" "));
            xml.Append("</column>");

            return xml.ToString();
        }

        /// <summary>
        /// The create headline.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string CreateHeadline(string text)
        {
            var xml = new StringBuilder();
            xml.Append("<header>");
            xml.Append(text);
            xml.Append("</header>");

            return xml.ToString();
        }

        /// <summary>
        /// Gets the user group permission effective mapping AS xml.
        /// </summary>
        /// <returns>
        /// The user group permission effective mapping AS XML.
        /// </returns>
        public string GetUserGroupPermissionMappingXml()
        {
            var xml = new StringBuilder();

            xml.Append("<?xml version=\"1.0\"?>");
            xml.Append("<data>");
            xml.Append("<rows>");
            // The header row starts with two description columns, one above the row-type caption
            // and one above the row-name cell of each body row, so the permission headers line up
            // with the matrix columns.
            xml.Append("<row header=\"1\"><columns>");
            xml.Append(this.CreateDescriptionColumn());
            xml.Append(this.CreateDescriptionColumn());

            for (var i = 0; i < this.Permissions.Count; i++)
            {
                // Only the first permission column carries the "Permissions" caption. The rest get
                // a blank caption above their own name.
                if (i == 0)
                {
                    xml.Append(this.CreateColumnHeader(ColumnHeaderType.Permission, ((CosPermissionObject)this.Permissions[i]).Name));
                }
                else
                {
                    xml.Append(this.CreateColumnHeader(ColumnHeaderType.Blank, ((CosPermissionObject)this.Permissions[i]).Name));
                }
            }

            xml.Append("</columns></row>");

            for (var i = 0; i < this._users.Count; i++)
            {
                xml.Append("<row><columns>");
                xml.Append(this.CreateRowHeader(ColumnHeaderType.User, ((CosPermissionObject)this._users[i]).Name));

                for (var j = 0; j < this.Permissions.Count; j++)
                {
                    // Each cell is checked in this order: Mismatch, then True, then anything else.
                    // A failed lookup therefore shows the red marker, never a held permission.
                    if (this._userPermission[i, j].ValueType == ValueType.Mismatch)
                    {
                        xml.Append(this.CreateMismatchColumn(this._userPermission[i, j].Message));
                    }
                    else if (this._userPermission[i, j].ValueType == ValueType.True)
                    {
                        xml.Append(this.CreateImageColumn());
                    }
                    else
                    {
                        xml.Append(this.CreateEmptyColumn());
                    }
                }

                xml.Append("</columns></row>");
            }

            for (var i = 0; i < this.Groups.Count; i++)
            {
                xml.Append("<row><columns>");
                xml.Append(this.CreateRowHeader(ColumnHeaderType.Group, ((CosPermissionObject)this.Groups[i]).Name));

                for (var j = 0; j < this.Permissions.Count; j++)
                {
                    if (this._groupPermission[i, j].ValueType == ValueType.Mismatch)
                    {
                        xml.Append(this.CreateMismatchColumn(this._groupPermission[i, j].Message));
                    }
                    else if (this._groupPermission[i, j].ValueType == ValueType.True)
                    {
                        xml.Append(this.CreateImageColumn());
                    }
                    else
                    {
                        xml.Append(this.CreateEmptyColumn());
                    }
                }

                xml.Append("</columns></row>");
            }

            xml.Append("</rows>");
            xml.Append("</data>");

            return xml.ToString();
        }
        #endregion
    }
}
