/*
 * Derives and renders, as XML tables, how an authorization object (a user or a group) gets its
 * permissions, either at repository level ("COS") or on one object such as a project, model,
 * report catalog, folder or report. A public Initialize… method records the kind of target, resets
 * state through Clear, sets the authorization object and the target, then runs GetCosData or
 * GetObjectData. Those fill the groups, roles, registered applications, permission list and
 * boolean matrices in a fixed order, because later steps size their arrays from earlier counts.
 * The Get…Xml methods read the matrices to build the mapping and result tables. The result table
 * reads _permissionResult, which only CreateColumnValues fills, so GetUserRolePermissionMappingXml
 * has to run before GetPermissionResultXml on the same instance.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Resources;

#endregion

namespace ZalneZa.Repository.Core.Permissions
{
    internal sealed class PermissionDerivation : PermissionBase
    {
        #region private inner types

        /// <summary>
        /// Kind of target chosen by the last Initialize… call. GetPermissions uses it to pick the
        /// permission type, and CreateUserRolePermissionMapping uses it to pick the root row
        /// caption. Folder and Report share the report-catalog permission type and caption.
        /// </summary>
        private enum InitializeType
        {
            Unknown,
            Cos,
            Project,
            Alea,
            Consolidation,
            VisualFramework,
            ReportCatalog,
            DashboardCatalog,
            Folder,
            Report,
            ModelingModel,
            DataLinkModel

        }

        /// <summary>
        /// Selects the caption that GetHeaderlineName writes at the top of each of the three XML
        /// tables.
        /// </summary>
        private enum HeadlineType
        {
            Unknown,
            UserGroupMapping,
            PermissionMapping,
            Result
        }

        /// <summary>
        /// Selects the caption of a header cell or row label through GetColumnHeaderName. Result
        /// also makes the caption bold in CreateColumnHeader and in both CreateRowHeader overloads.
        /// </summary>
        private enum ColumnHeaderType
        {
            Unknown,
            Blank,
            Cos,
            User,
            Group,
            Roles,
            Project,
            Alea,
            Consolidation,
            VisualFramework,
            ReportCatalog,
            DashboardCatalog,
            Folder,
            Report,
            Result,
            GeneralApplication,
            ModelingModel,
            DataLinkModel
        }

        #endregion

        /// <summary>
        /// Set before Clear in every Initialize… method and not reset by DoClear, so it stays valid
        /// for the loading and XML methods that run afterwards.
        /// </summary>
        private InitializeType _initializeType;

        /// <summary>
        /// True when the authorization object's type row has type "1". It picks User or Group
        /// labels and the wording of the user-group headline.
        /// </summary>
        private bool _isUser = true;
        /// <summary>
        /// Controls whether a column for the authorization object's own grants appears in the
        /// role-permission table. The COS overview and groups turn it off.
        /// </summary>
        private bool _showUser = true;

        /// <summary>
        /// The user or group whose permissions are derived; nearly every query filters on its Id.
        /// </summary>
        private CosPermissionObject _authObj;

        /// <summary>
        /// Roles sorted by name. Entry i is column i+1 of _treeRolePermission and
        /// _maxLevelOfPermission, and column i of _authorizationRole.
        /// </summary>
        private readonly ArrayList _roles = new ArrayList();
        /// <summary>
        /// Indexed [principal, role]. Row 0 is _authObj and row j+1 is Groups[j]; a cell is true
        /// where that principal is assigned the role.
        /// </summary>
        private bool[,] _authorizationRole;

        /// <summary>
        /// Registered applications sorted by name; entry k here has application index k+1 in
        /// _applicationIndex.
        /// </summary>
        private readonly ArrayList _regApps = new ArrayList();
        
        /// <summary>
        /// Folder chain from the folder nearest the report (index 0) up to the topmost folder below
        /// the catalog. GetParentObjects appends parents while it iterates.
        /// </summary>
        private readonly ArrayList _folders = new ArrayList();
        /// <summary>
        /// Maps an upper-cased application id to its 1-based index. Index 0 in the last dimension
        /// of the matrices means a grant not limited to any application.
        /// </summary>
        private readonly SortedList _applicationIndex = new SortedList();
        /// <summary>
        /// Slot k is true once some role grant is limited to application k. Slot 0 is set true up
        /// front, and GetPermissionResultXml shows columns only for applications whose flag is
        /// true.
        /// </summary>
        private bool[] _usedApplications;
        
        /// <summary>
        /// Report being inspected; when set, its level comes after all folder levels.
        /// </summary>
        private CosPermissionObject _report;

        /// <summary>
        /// True when _authObj or one of its groups holds a repository role that has the
        /// total-control permission. The result table then marks every permission as granted.
        /// </summary>
        private bool _hasTotalControl;
        /// <summary>
        /// Total-control permission loaded by GetTotalControl, or null when no permission row for
        /// it exists.
        /// </summary>
        private CosPermissionObject _totalControl;

        /// <summary>
        /// Indexed [level, column, permission, application]. Level 0 is the target object (or the
        /// COS), levels 1..n are folders from the topmost down, and n+1 is the report. Column 0
        /// holds _authObj's direct grants and column i+1 holds _roles[i]. Permission indexes
        /// Permissions, and application 0 means unrestricted. Example: the role at _roles[1]
        /// granting permission 5 on the second folder from the top, limited to application 1, sets
        /// [2, 2, 5, 1].
        /// </summary>
        private bool[,,,] _treeRolePermission;
        /// <summary>
        /// For each column, the deepest level that holds any grant, or -1 when the column has none.
        /// CreateColumnValues treats only that level as effective. Example: a role with grants at
        /// level 0 and at folder level 2 ends with 2.
        /// </summary>
        private int[] _maxLevelOfPermission;
        /// <summary>
        /// Indexed [permission, application]; collects effective grants. CreateColumnValues fills
        /// it while rendering, so it stays all false until a role-permission table has been built.
        /// </summary>
        private bool[,] _permissionResult;

        public PermissionDerivation(UserAuthentication userAuth, RepositoryAccess dataObject, string culture)
            : base(userAuth, dataObject, culture)
        {
        }

        /// <summary>
        /// Resets the loaded state so a later Initialize… call starts empty. _initializeType,
        /// _isUser and _hasTotalControl are not touched here. _showUser returns to true, and
        /// InitializeCosOverview or GetIsAuthorizationObjectAUser turn it off again.
        /// </summary>
        protected override void DoClear()
        {
            _authObj = null;
            _roles.Clear();
            _authorizationRole = null;

            _regApps.Clear();
            _applicationIndex.Clear();
            _usedApplications = null;

            _folders.Clear();
            _report = null;

            _totalControl = null;

            _treeRolePermission = null;
            _maxLevelOfPermission = null;

            _permissionResult = null;

            _showUser = true;
        }

        /// <summary>
        /// Repository-level overview with no target object, so PermissionObject is cleared. The
        /// user column is hidden because GetCosPermissionInfo loads only role grants. _showUser is
        /// set after Clear, because DoClear sets it back to true.
        /// </summary>
        public void InitializeCosOverview(ObjectId authObjId, string authObjName)
        {
            _initializeType = InitializeType.Cos;

            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            PermissionObject = null;

            _showUser = false;

            GetCosData();
        }

        /// <summary>
        /// Every object overview follows the same order: set the type before Clear so later steps
        /// see it, set the authorization object and the target, then load through GetObjectData.
        /// </summary>
        public void InitializeProjectOverview(ObjectId authObjId, string authObjName, ObjectId projectId, string projectName)
        {
            _initializeType = InitializeType.Project;

            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            PermissionObject = new CosPermissionObject(projectId, projectName);

            GetObjectData();
        }

        public void InitializeAleaOverview(ObjectId authObjId, string authObjName, ObjectId aleaId, string aleaName)
        {
            _initializeType = InitializeType.Alea;

            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            PermissionObject = new CosPermissionObject(aleaId, aleaName);

            GetObjectData();
        }

        public void InitializeReportCatalogOverview(ObjectId authObjId, string authObjName, ObjectId reportCatalogId, string reportCatalogName)
        {
            _initializeType = InitializeType.ReportCatalog;

            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            PermissionObject = new CosPermissionObject(reportCatalogId, reportCatalogName);

            GetObjectData();
        }

        public void InitializeConsolidationOverview(ObjectId authObjId, string authObjName, ObjectId consolidationId, string consolidationName)
        {
            _initializeType = InitializeType.Consolidation;

            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            PermissionObject = new CosPermissionObject(consolidationId, consolidationName);

            GetObjectData();
        }

        public void InitializeVisualFrameworkOverview(ObjectId authObjId, string authObjName, ObjectId visualFrameworkId, string visualFrameworkName)
        {
            _initializeType = InitializeType.VisualFramework;

            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            PermissionObject = new CosPermissionObject(visualFrameworkId, visualFrameworkName);

            GetObjectData();
        }

        /// <summary>
        /// The folder goes into _folders instead of PermissionObject. GetParentObjects walks up
        /// from it and sets PermissionObject to the owning catalog.
        /// </summary>
        public void InitializeReportFolderOverview(ObjectId authObjId, string authObjName, ObjectId reportFolderId, string reportFolderName)
        {
            _initializeType = InitializeType.Folder;

            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            _folders.Add(new CosPermissionObject(reportFolderId, reportFolderName));

            GetObjectData();
        }

        /// <summary>
        /// Only _report is set here. GetParentObjects adds its parent folder, the rest of the
        /// folder chain and the catalog.
        /// </summary>
        public void InitializeReportOverview(ObjectId authObjId, string authObjName, ObjectId reportId, string reportName)
        {
            _initializeType = InitializeType.Report;

            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            _report = new CosPermissionObject(reportId, reportName);

            GetObjectData();
        }

        /// <summary>
        /// The label shown for the target comes from a resource string rather than from the name
        /// argument.
        /// </summary>
        public void InitializeDashboardCatalogOverview(ObjectId authObjId, string authObjName, ObjectId dashboardCatalogId, string dashboardCatalogName)
        {
            _initializeType = InitializeType.DashboardCatalog;
            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            PermissionObject = new CosPermissionObject(dashboardCatalogId, Strings_Snapin.Label_WebFramework);
            GetObjectData();
        }

        public void InitializeModelingModelOverview(ObjectId authObjId, string authObjName, ObjectId modelingModelId, string modelingModelName)
        {
            _initializeType = InitializeType.ModelingModel;
            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            PermissionObject = new CosPermissionObject(modelingModelId, modelingModelName);
            GetObjectData();
        }

        public void InitializeDataLinkModelOverview(ObjectId authObjId, string authObjName, ObjectId dataLinkModelId, string dataLinkModelName)
        {
            _initializeType = InitializeType.DataLinkModel;

            Clear();

            _authObj = new CosPermissionObject(authObjId, authObjName);
            PermissionObject = new CosPermissionObject(dataLinkModelId, dataLinkModelName);

            GetObjectData();
        }
        

        /// <summary>
        /// Order matters here. The user/group check and the groups come first, because
        /// GetTotalControl and GetCosRoles compare against Groups. Applications are loaded before
        /// GetPermissions, which sizes _permissionResult by their count. Roles and permissions are
        /// loaded before GetCosPermissionInfo, which sizes _treeRolePermission from both.
        /// </summary>
        private void GetCosData()
        {
            GetIsAuthorizationObjectAUser();
            GetGroupsOfUser();
            GetTotalControl();
            GetRegApplications();
            GetCosRoles();
            GetUserGroupToCosRoleInfo();

            GetPermissions();
            GetCosPermissionInfo();
        }

        /// <summary>
        /// Same order as GetCosData, with GetParentObjects inserted before the roles. For folder
        /// and report overviews it sets PermissionObject, whose Id GetObjectRoles and
        /// GetUserGroupToObjectRoleInfo query.
        /// </summary>
        private void GetObjectData()
        {
            GetIsAuthorizationObjectAUser();
            GetGroupsOfUser();
            GetTotalControl();
            GetParentObjects();
            GetRegApplications();
            GetObjectRoles();
            GetUserGroupToObjectRoleInfo();

            GetPermissions();
            GetObjectPermissionInfo();
        }

        /// <summary>
        /// Returns the localized caption for a table; the user-group mapping caption mentions users
        /// only when _isUser is true. Unknown gives an empty string.
        /// </summary>
        private string GetHeaderlineName(HeadlineType headlineType)
        {
            string headlinename = string.Empty;

            switch (headlineType)
            {
                case HeadlineType.UserGroupMapping:
                    if (_isUser == true)
                    {
                        headlinename = Strings_Controls.Cap_UserGroupRoleMapping;
                    }
                    else
                    {
                        headlinename = Strings_Controls.Cap_GroupRoleMapping;
                    }
                    break;

                case HeadlineType.PermissionMapping:
                    headlinename = Strings_Controls.Cap_RolePermissionMapping;
                    break;

                case HeadlineType.Result:
                    headlinename = Strings_Controls.Cap_PermissionResult;
                    break;

                case HeadlineType.Unknown:
                    headlinename = string.Empty;
                    break;
            }

            return headlinename;
        }

        /// <summary>
        /// Maps a header kind to its caption. Blank yields a single space, so role columns after
        /// the first carry no repeated "Roles" caption. Cos uses a fixed text rather than a
        /// resource.
        /// </summary>
        private string GetColumnHeaderName(ColumnHeaderType columnType)
        {
            string columnname = string.Empty;

            switch (columnType)
            {
                case ColumnHeaderType.Blank:
                    columnname = " ";
                    break;

                case ColumnHeaderType.User:
                    columnname = Strings_Controls.Cap_User;
                    break;

                case ColumnHeaderType.Group:
                    columnname = Strings_Controls.Cap_Group;
                    break;

                case ColumnHeaderType.Roles:
                    columnname = Strings_Controls.Cap_Roles;
                    break;

                case ColumnHeaderType.Cos:
                    columnname = "COS";
                    break;

                case ColumnHeaderType.Project:
                    columnname = Strings_Controls.Cap_Project;
                    break;

                case ColumnHeaderType.Alea:
                    columnname = Strings_Controls.Cap_AleaHeader;
                    break;

                case ColumnHeaderType.Consolidation:
                    columnname = Strings_Controls.Cap_ConsolidationHeader;
                    break;

                case ColumnHeaderType.VisualFramework:
                    columnname = Strings_Controls.Cap_VisualFrameworkHeader;
                    break;

                case ColumnHeaderType.ReportCatalog:
                    columnname = Strings_Controls.Cap_ReportingHeader;
                    break;

                case ColumnHeaderType.DashboardCatalog:
                    columnname = Strings_Controls.Cap_DashboardHeader;
                    break;

                case ColumnHeaderType.Folder:
                    columnname = Strings_Controls.Cap_ReportingFolder;
                    break;

                case ColumnHeaderType.Report:
                    columnname = Strings_Controls.Cap_ReportingReport;
                    break;

                case ColumnHeaderType.Result:
                    columnname = Strings_Controls.Cap_Result;
                    break;

                case ColumnHeaderType.GeneralApplication:
                    columnname = Strings_Controls.Cap_GeneralApplication;
                    break;

                case ColumnHeaderType.ModelingModel:
                    columnname = Strings_Controls.Cap_ModelingModelHeader;
                    break;

                case ColumnHeaderType.DataLinkModel:
                    columnname = Strings_Controls.Cap_DataLinkModelHeader;
                    break;

                case ColumnHeaderType.Unknown:
                    columnname = string.Empty;
                    break;
            }

            return columnname;
        }

        /// <summary>
        /// Sets _hasTotalControl when any row linking an authorization object to a repository role
        /// with the total-control permission names _authObj or one of Groups, so Groups must be
        /// loaded first. The outer loop stops at the first group match but keeps scanning after a
        /// direct match; the flag ends true either way.
        /// </summary>
        private void GetTotalControl()
        {
            _hasTotalControl = false;
            string filter = string.Format("IDRole in (select IDRole from cRolePerm #NOLOCKHINT# where IDPerm = '{0}')", PermissionID.RepositoryPermission.TotalControl);
            List<ArrayList> permissions = Data.SelectObjects(ObjectDescriptors.AuthorizationObjectRepositoryRole, filter, DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
            if (permissions != null && permissions.Count > 0)
            {
                for (int i = 0; i < permissions.Count; i++)
                {
                    ObjectId id = DataConversion.ToObjectId(permissions[i][ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDAuthorizationObject.Index].ToString());
                    if (id == _authObj.Id)
                    {
                        _hasTotalControl = true;
                    }
                    else
                    {
                        // Compares the row's object with each group; a match ends both loops.
                        for (int j = 0; j < Groups.Count; j++)
                        {
                            if (id == ((CosPermissionObject)Groups[j]).Id)
                            {
                                _hasTotalControl = true;
                                break;
                            }
                        }
                        if (_hasTotalControl)
                        {
                            break;
                        }
                    }
                }
            }

            // Get TotalControl Permission
            _totalControl = null;
            // Loads the total-control permission with its XML definition for the current culture;
            // stays null when no such row exists.
            ArrayList permission = Data.SelectObject(ObjectDescriptors.Permission, PermissionID.RepositoryPermission.TotalControl, DataLoadingType.FullyLoaded, DataReturnType.Evaluate);
            if (permission != null)
            {
                _totalControl = new CosPermissionObject(DataConversion.ToObjectId(permission[ObjectProperties.IdProperty.Index].ToString()), permission[ObjectDescriptors.Permission.Properties.Name.Index].ToString(), permission[ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), Culture);
            }
        }

        /// <summary>
        /// Reads the authorization object's type row. Type "1" marks a user; anything else marks a
        /// group, which also hides the user column. If either row is missing, _isUser and _showUser
        /// keep their current values.
        /// </summary>
        private void GetIsAuthorizationObjectAUser()
        {
            // Is passed AuthObj authorization object or authorization group
            ArrayList rowAuthObj = Data.SelectObject(ObjectDescriptors.AuthorizationObject, _authObj.Id, DataLoadingType.LoadedWhenNeeded, DataReturnType.Overview);
            if (rowAuthObj != null)
            {
                ObjectId IDAuthorizationObjectType = new ObjectId(rowAuthObj[ObjectDescriptors.AuthorizationObject.Properties.IDAuthorizationObjectType.Index].ToString());
                ArrayList rowAuthObjType = Data.SelectObject(ObjectDescriptors.AuthorizationObjectType, IDAuthorizationObjectType, DataLoadingType.LoadedWhenNeeded, DataReturnType.Overview);
                if (rowAuthObjType != null)
                {
                    string type = rowAuthObjType[ObjectDescriptors.AuthorizationObjectType.Properties.Type.Index].ToString();
                    _isUser = (type == "1");
                    if (!_isUser)
                    {
                        _showUser = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the groups returned for _authObj to the base Groups list in name order. A
        /// SortedList keyed by name does the sorting, so two groups with the same name make Add
        /// throw ArgumentException.
        /// </summary>
        private void GetGroupsOfUser()
        {
            List<ArrayList> authorizationGroups = Data.GetAuthorizationObjects(UserAuth, _authObj.Id);
            if (authorizationGroups != null)
            {
                SortedList sorted = new SortedList();
                foreach (ArrayList row in authorizationGroups)
                {
                    ObjectId id = DataConversion.ToObjectId(row[ObjectProperties.IdProperty.Index].ToString());
                    string name = row[ObjectDescriptors.AuthorizationObject.Properties.Name.Index].ToString();

                    sorted.Add(name, new CosPermissionObject(id, name));
                }

                for (int i = 0; i < sorted.Count; i++)
                {
                    Groups.Add(sorted.GetByIndex(i));
                }
            }
        }

        /// <summary>
        /// Loads the roles of the target object that apply to _authObj, reading the name from
        /// column 0 and the id from column 1 of each row, and appends them to _roles sorted by
        /// name. It needs PermissionObject, which GetParentObjects sets for folder and report
        /// overviews.
        /// </summary>
        private void GetObjectRoles()
        {
            List<ArrayList> roles = Data.GetModelRolesInternal(UserAuth, PermissionObject.Id, _authObj.Id);
            if (roles != null)
            {
                SortedList sorted = new SortedList();
                foreach (ArrayList row in roles)
                {
                    string name = row[0].ToString();
                    sorted.Add(name, new CosPermissionObject(DataConversion.ToObjectId(row[1].ToString()), name));
                }

                for (int i = 0; i < sorted.Count; i++)
                {
                    _roles.Add(sorted.GetByIndex(i));
                }
            }
        }

        /// <summary>
        /// Builds a quoted, comma-separated, upper-cased list of the ids of _authObj and all its
        /// groups, such as 'A1','G7','G9'. It selects the repository roles assigned to any of them
        /// and keeps, sorted by name, those IsRoleVisible accepts.
        /// </summary>
        private void GetCosRoles()
        {
            // Walk through roles
            StringBuilder templist = new StringBuilder();
            templist.Append("'");
            templist.Append(_authObj.Id.ToString());
            templist.Append("'");
            for (int i = 0; i < Groups.Count; i++)
            {
                templist.Append(",'");
                templist.Append(((CosPermissionObject)Groups[i]).Id.ToString());
                templist.Append("'");
            }
            string filter = string.Format("@@ID in (select IDRole from cRoleAuthObj #NOLOCKHINT# where IDAuthObj in ({0}))", templist.ToString().ToUpper());
            List<ArrayList> roles = Data.SelectObjects(ObjectDescriptors.RepositoryRole, filter, DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
            if (roles != null)
            {
                SortedList sorted = new SortedList();
                foreach (ArrayList row in roles)
                {
                    string name = row[ObjectDescriptors.RepositoryRole.Properties.Name.Index].ToString();
                    sorted.Add(name, new CosPermissionObject(DataConversion.ToObjectId(row[ObjectProperties.IdProperty.Index].ToString()), name));
                }

                for (int i = 0; i < sorted.Count; i++)
                {
                    CosPermissionObject permObj = (CosPermissionObject)sorted.GetByIndex(i);
                    if (IsRoleVisible(permObj.Id))
                    {
                        _roles.Add(permObj);
                    }
                }
            }
        }

        /// <summary>
        /// Loads all registered applications sorted by name and numbers them from 1. Example:
        /// applications "Beta" and "Alpha" give Alpha index 1 and Beta index 2, and
        /// _usedApplications gets length 3 with only slot 0 true.
        /// </summary>
        private void GetRegApplications()
        {
            // Get Reg-Applications
            List<ArrayList> regApps = Data.SelectObjects(ObjectDescriptors.RegisterredApplication, new SelectionSettings(), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
            if (regApps != null)
            {
                SortedList sorted = new SortedList();
                foreach (ArrayList row in regApps)
                {
                    string name = row[ObjectDescriptors.RegisterredApplication.Properties.Name.Index].ToString();
                    sorted.Add(name, new CosPermissionObject(DataConversion.ToObjectId(row[ObjectProperties.IdProperty.Index].ToString()), name));
                }
                // Real Entrys from index 1 to x
                for (int i = 0; i < sorted.Count; i++)
                {
                    CosPermissionObject cosObj = (CosPermissionObject)sorted.GetByIndex(i);
                    _regApps.Add(cosObj);
                    _applicationIndex.Add(cosObj.Id.ToString().ToUpper(), i + 1);
                }
            }
            // Created even when no application rows come back, so slot 0 exists for the code that
            // follows.
            _usedApplications = new bool[_applicationIndex.Count + 1];
            _usedApplications[0] = true;
        }

        /// <summary>
        /// Builds the folder chain above a report or folder. The loop re-reads _folders.Count on
        /// each pass, so a parent appended inside the loop is visited next. The walk ends at a
        /// folder without a parent folder, whose catalog becomes PermissionObject. Example: report
        /// R in folder F2, in folder F1, in catalog C gives _folders [F2, F1] and PermissionObject
        /// C.
        /// </summary>
        private void GetParentObjects()
        {
            // Get Report
            if (_report != null)
            {
                // Tries the overview projection first and falls back to the evaluate projection
                // when it returns nothing.
                ArrayList reportdata = Data.SelectObject(ObjectDescriptors.ReportingReport, _report.Id, DataLoadingType.LoadedWhenNeeded, DataReturnType.Overview);
                if (reportdata == null)
                {
                    reportdata = Data.SelectObject(ObjectDescriptors.ReportingReport, _report.Id, DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                }

                if (reportdata != null)
                {
                    ObjectId parentfolderId = DataConversion.ToObjectId(reportdata[ObjectDescriptors.ReportingReport.Properties.IDReportingParentFolder.Index].ToString());
                    _folders.Add(new CosPermissionObject(parentfolderId, GetFolderName(parentfolderId)));
                }
            }

            // Get parents of Folders
            if (_folders.Count > 0)
            {
                for (int i = 0; i < _folders.Count; i++)
                {
                    // Folders are tried the other way round: the evaluate projection first, then
                    // the overview projection.
                    ArrayList folderdata = Data.SelectObject(ObjectDescriptors.ReportingFolder, ((CosPermissionObject)_folders[i]).Id, DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                    if (folderdata == null)
                    {
                        folderdata = Data.SelectObject(ObjectDescriptors.ReportingFolder, ((CosPermissionObject)_folders[i]).Id, DataLoadingType.LoadedWhenNeeded, DataReturnType.Overview);
                    }

                    if (folderdata != null)
                    {
                        // Parentfolder or Report
                        if (folderdata[ObjectDescriptors.ReportingFolder.Properties.IDReportingParentFolder.Index] != null)
                        {
                            ObjectId parentfolderId = DataConversion.ToObjectId(folderdata[ObjectDescriptors.ReportingFolder.Properties.IDReportingParentFolder.Index].ToString());
                            _folders.Add(new CosPermissionObject(parentfolderId, GetFolderName(parentfolderId)));
                        }
                        else
                        {
                            // No parent folder means this is the topmost folder, so its catalog id
                            // becomes the target for role and permission queries.
                            ObjectId catalogId = DataConversion.ToObjectId(folderdata[ObjectDescriptors.ReportingFolder.Properties.IDReporting.Index].ToString());
                            PermissionObject = new CosPermissionObject(catalogId, GetCatalogName(catalogId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the catalog's name, or an empty string when the catalog row is missing.
        /// </summary>
        private string GetCatalogName(ObjectId catalogId)
        {
            string catalogName = string.Empty;

            ArrayList catalogdata = Data.SelectObject(ObjectDescriptors.Reporting, catalogId, DataLoadingType.LoadedWhenNeeded, DataReturnType.Overview);
            if (catalogdata != null)
            {
                catalogName = catalogdata[ObjectDescriptors.Reporting.Properties.Name.Index].ToString();
            }
            return catalogName;
        }

        /// <summary>
        /// Prefers the folder's localized shared-string name in Culture for the current user. It
        /// falls back to the plain Name column when there is no shared-string id, the id is empty,
        /// or the lookup returns null or an empty string. Returns an empty string when the folder
        /// row is missing.
        /// </summary>
        private string GetFolderName(ObjectId folderId)
        {
            string folderName = string.Empty;

            ArrayList folderdata = Data.SelectObject(ObjectDescriptors.ReportingFolder, folderId, DataLoadingType.LoadedWhenNeeded, DataReturnType.Overview);
            if (folderdata != null)
            {
                bool hasLocalizedValue = false;
                if (folderdata[ObjectDescriptors.ReportingFolder.Properties.IDProjectNameSharedString.Index] != null)
                {
                    ObjectId idProjectNameSharedString = new ObjectId(folderdata[ObjectDescriptors.ReportingFolder.Properties.IDProjectNameSharedString.Index].ToString());
                    if (idProjectNameSharedString != ObjectId.Empty)
                    {
                        folderName = Data.Connector.GetStringValue(idProjectNameSharedString, Culture, RepositoryUserContext.UserDescriptor.Id);
                        if (folderName != null)
                        {
                            hasLocalizedValue = (folderName.Length > 0);
                        }
                    }
                }
                if (!hasLocalizedValue)
                {
                    folderName = folderdata[ObjectDescriptors.ReportingFolder.Properties.Name.Index].ToString();
                }
            }
            return folderName;
        }

        /// <summary>
        /// Loads all permissions once and picks out the no-rights and private-folder permissions.
        /// It then collects the permissions whose type matches the overview, plus general object
        /// permissions for any non-COS overview. The kept ones, sorted by name and filtered by
        /// IsPermissionVisible, go into Permissions, with PermissionsIndex mapping each upper-cased
        /// id to its position.
        /// </summary>
        private void GetPermissions()
        {
            // Get Permissions
            List<ArrayList> permissions = Data.SelectObjects(ObjectDescriptors.Permission, new SelectionSettings(), DataLoadingType.FullyLoaded, DataReturnType.Evaluate);
            if (permissions != null)
            {
                // Get WithoutRights Permission
                List<ArrayList> withoutright = permissions.Where(row => new ObjectId(row[ObjectProperties.IdProperty.Index].ToString()) == PermissionID.ObjectPermission.NoRights).ToList();
                if (withoutright.Count > 0)
                {
                    WithoutRight = new CosPermissionObject(DataConversion.ToObjectId(withoutright[0][ObjectProperties.IdProperty.Index].ToString()), withoutright[0][ObjectDescriptors.Permission.Properties.Name.Index].ToString(), withoutright[0][ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), Culture);
                }

                // Get PrivateFolder Permission
                List<ArrayList> privateFolder = permissions.Where(row => new ObjectId(row[ObjectProperties.IdProperty.Index].ToString()) == PermissionID.ObjectPermission.Createprivateadhocfolder).ToList();
                if (privateFolder.Count > 0)
                {
                    PrivateFolder = new CosPermissionObject(DataConversion.ToObjectId(privateFolder[0][ObjectProperties.IdProperty.Index].ToString()), privateFolder[0][ObjectDescriptors.Permission.Properties.Name.Index].ToString(), privateFolder[0][ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), Culture);
                }

                SortedList sorted = new SortedList();

                // Get Cos or specific Permissions
                ObjectId permisiontype = ObjectId.Empty;
                // Folder and Report share the report-catalog permission type; Unknown leaves the
                // type id empty.
                switch (_initializeType)
                {
                    case InitializeType.Cos:
                        permisiontype = PermissionTypeID.RepositoryPermission;
                        break;
                    case InitializeType.Project:
                        permisiontype = PermissionTypeID.ProjectPermission;
                        break;
                    case InitializeType.Alea:
                        permisiontype = PermissionTypeID.AleaPermission;
                        break;
                    case InitializeType.Consolidation:
                        permisiontype = PermissionTypeID.ApplicationDataPermission;
                        break;
                    case InitializeType.VisualFramework:
                        permisiontype = PermissionTypeID.VisualFrameworkPermission;
                        break;
                    case InitializeType.ReportCatalog:
                    case InitializeType.Folder:
                    case InitializeType.Report:
                        permisiontype = PermissionTypeID.ReportCatalogPermission;
                        break;
                    case InitializeType.DashboardCatalog:
                        permisiontype = PermissionTypeID.DashboardPermission;
                        break;
                    case InitializeType.ModelingModel:
                        permisiontype = PermissionTypeID.ModelingServicePermission;
                        break;
                    case InitializeType.DataLinkModel:
                        permisiontype = PermissionTypeID.DataLinkPermission;
                        break;

                }

                List<ArrayList> permslist = permissions.Where(row => new ObjectId(row[ObjectDescriptors.Permission.Properties.Type.Index].ToString()) == permisiontype).ToList();
                foreach (ArrayList row in permslist)
                {
                    ObjectId id = DataConversion.ToObjectId(row[ObjectProperties.IdProperty.Index].ToString());
                    string name = row[ObjectDescriptors.Permission.Properties.Name.Index].ToString();
                    // Walk through Folder, Reports
                    if (id == PrivateFolder.Id)
                    {
                        // The private-folder permission is kept only for folder and report-catalog
                        // overviews and skipped for all others.
                        if ((_initializeType == InitializeType.Folder) || (_initializeType == InitializeType.ReportCatalog))
                        {
                            sorted.Add(name, new CosPermissionObject(id, name, row[ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), Culture));
                        }
                    }
                    else
                    {
                        sorted.Add(name, new CosPermissionObject(id, name, row[ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), Culture));
                    }
                }

                // Object overviews also show general object permissions. Both lists share one
                // SortedList, so a name present in both makes Add throw.
                if (_initializeType != InitializeType.Cos)
                {
                    List<ArrayList> objsperms = permissions.Where(row => new ObjectId(row[ObjectDescriptors.Permission.Properties.Type.Index].ToString()) == PermissionTypeID.ObjectPermission).ToList();
                    foreach (ArrayList row in objsperms)
                    {
                        ObjectId id = DataConversion.ToObjectId(row[ObjectProperties.IdProperty.Index].ToString());
                        string name = row[ObjectDescriptors.Permission.Properties.Name.Index].ToString();
                        // Walk through Folder, Reports
                        if (id == PrivateFolder.Id)
                        {
                            if ((_initializeType == InitializeType.Folder) || (_initializeType == InitializeType.ReportCatalog))
                            {
                                sorted.Add(name, new CosPermissionObject(id, name, row[ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), Culture));
                            }
                        }
                        else
                        {
                            sorted.Add(name, new CosPermissionObject(id, name, row[ObjectDescriptors.Permission.Properties.XMLDefinition.Index].ToString(), Culture));
                        }
                    }
                }

                // The position in Permissions after filtering is the third index of
                // _treeRolePermission and the first index of _permissionResult. Example: if the
                // visible sorted names are Read and Write, Read is 0 and Write is 1.
                for (int i = 0; i < sorted.Count; i++)
                {
                    CosPermissionObject permObj = (CosPermissionObject)sorted.GetByIndex(i);
                    if (IsPermissionVisible(permObj.Id))
                    {
                        Permissions.Add(permObj);
                        PermissionsIndex.Add(permObj.Id.ToString().ToUpper(), Permissions.Count - 1);
                    }
                }

                // Sized after GetRegApplications has run; column 0 stands for unrestricted grants.
                _permissionResult = new bool[Permissions.Count, _applicationIndex.Count + 1];
            }
        }

        /// <summary>
        /// Fills _authorizationRole from the role-to-authorization-object rows of roles that belong
        /// to the target object: row 0 for _authObj, row j+1 for Groups[j], and column i for
        /// _roles[i]. Each cell is a separate LINQ scan over all rows, so the cost grows with roles
        /// × (groups + 1) × rows.
        /// </summary>
        private void GetUserGroupToObjectRoleInfo()
        {
            _authorizationRole = new bool[Groups.Count + 1, _roles.Count];
            string filter = string.Format("@@IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel = '{0}')", PermissionObject.Id.ToString().ToUpper());
            List<ArrayList> combModelRoles = Data.SelectObjects(ObjectDescriptors.ProjectOrModelRoleAuthorizationObject, filter, DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
            if (combModelRoles != null)
            {
                for (int i = 0; i < _roles.Count; i++)
                {
                    ObjectId roleid = ((CosPermissionObject)_roles[i]).Id;
                    List<ArrayList> foundmatches = combModelRoles.Where(row => new ObjectId(row[ObjectDescriptors.ProjectOrModelRoleAuthorizationObject.Properties.IDRole.Index].ToString()) == roleid && new ObjectId(row[ObjectDescriptors.ProjectOrModelRoleAuthorizationObject.Properties.IDAuthorizationObject.Index].ToString()) == _authObj.Id).ToList();
                    if (foundmatches.Count > 0)
                    {
                        _authorizationRole[0, i] = true;
                    }

                    for (int j = 0; j < Groups.Count; j++)
                    {
                        ObjectId groupid = ((CosPermissionObject)Groups[j]).Id;
                        foundmatches = combModelRoles.Where(row => new ObjectId(row[ObjectDescriptors.ProjectOrModelRoleAuthorizationObject.Properties.IDRole.Index].ToString()) == roleid && new ObjectId(row[ObjectDescriptors.ProjectOrModelRoleAuthorizationObject.Properties.IDAuthorizationObject.Index].ToString()) == groupid).ToList();
                        if (foundmatches.Count > 0)
                        {
                            _authorizationRole[j + 1, i] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the same matrix as the object variant, but from all repository-role assignments,
        /// loaded without a filter.
        /// </summary>
        private void GetUserGroupToCosRoleInfo()
        {
            _authorizationRole = new bool[Groups.Count + 1, _roles.Count];
            List<ArrayList> repositoryRoles = Data.SelectObjects(ObjectDescriptors.AuthorizationObjectRepositoryRole, new SelectionSettings(), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
            if (repositoryRoles != null)
            {
                for (int i = 0; i < _roles.Count; i++)
                {
                    ObjectId roleid = ((CosPermissionObject)_roles[i]).Id;
                    List<ArrayList> foundmatches = repositoryRoles.Where(row => new ObjectId(row[ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDRepositoryRole.Index].ToString()) == roleid && new ObjectId(row[ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDAuthorizationObject.Index].ToString()) == _authObj.Id).ToList();
                    if (foundmatches.Count > 0)
                    {
                        _authorizationRole[0, i] = true;
                    }

                    for (int j = 0; j < Groups.Count; j++)
                    {
                        ObjectId groupid = ((CosPermissionObject)Groups[j]).Id;
                        foundmatches = repositoryRoles.Where(row => new ObjectId(row[ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDRepositoryRole.Index].ToString()) == roleid && new ObjectId(row[ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDAuthorizationObject.Index].ToString()) == groupid).ToList();
                        if (foundmatches.Count > 0)
                        {
                            _authorizationRole[j + 1, i] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills _treeRolePermission and _maxLevelOfPermission for object overviews. First come
        /// _authObj's direct grants on the target, then role grants on the target with optional
        /// application limits, then direct grants on each folder and the report, then role grants
        /// on each folder and the report. Within each column, later steps write higher levels, so
        /// the max level ends as the deepest level that has a grant.
        /// </summary>
        private void GetObjectPermissionInfo()
        {
            // Level count is the target plus the folders plus the report. Example: a report under
            // two folders gives 1 + 2 + 1 = 4 levels.
            int list2Dim1 = 1 + _folders.Count;
            if (_report != null)
            {
                list2Dim1++;
            }

            _treeRolePermission = new bool[list2Dim1, _roles.Count + 1, Permissions.Count, _applicationIndex.Count + 1];
            _maxLevelOfPermission = new int[_roles.Count + 1];
            for (int i = 0; i < _maxLevelOfPermission.Length; i++)
            {
                _maxLevelOfPermission[i] = -1;
            }

            // User 
            List<ArrayList> rowsUserPermission = Data.SelectObjects(ObjectDescriptors.ProjectOrModelUserPermission, new SelectionSettings(ObjectDescriptors.ProjectOrModelUserPermission.Properties.IDProjectOrModel, PermissionObject.Id.ToString(), ObjectDescriptors.ProjectOrModelUserPermission.Properties.IDAuthorizationObject, _authObj.Id.ToString()), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
            if (rowsUserPermission != null)
            {
                // Direct grants on the target are stored at level 0, column 0, in the unrestricted
                // application slot.
                int dim1 = 0;
                int dim2 = 0;
                foreach (ArrayList row in rowsUserPermission)
                {
                    string idperm = row[ObjectDescriptors.ProjectOrModelUserPermission.Properties.IDPermission.Index].ToString().ToUpper();
                    if (PermissionsIndex.ContainsKey(idperm))
                    {
                        int dim3 = (int)PermissionsIndex[idperm];
                        _treeRolePermission[dim1, dim2, dim3, 0] = true;
                        _maxLevelOfPermission[dim2] = dim1;
                    }
                }
            }

            // Role
            int userdefault = 0;
            // userdefault is the role's column, i+1, because column 0 belongs to _authObj.
            for (int i = 0; i < _roles.Count; i++)
            {
                userdefault++;
                List<ArrayList> rowsPermission = Data.SelectObjects(ObjectDescriptors.ProjectOrModelRolePermission, new SelectionSettings(ObjectDescriptors.ProjectOrModelRolePermission.Properties.IDRole, ((CosPermissionObject)_roles[i]).Id.ToString()), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                if (rowsPermission != null)
                {
                    int dim1 = 0;
                    foreach (ArrayList row in rowsPermission)
                    {
                        // Id of the role-permission row, used to find the application limits of
                        // this single grant.
                        string idrole = row[ObjectProperties.IdProperty.Index].ToString().ToUpper();
                        string idperm = row[ObjectDescriptors.ProjectOrModelRolePermission.Properties.IDPermission.Index].ToString().ToUpper();
                        if (PermissionsIndex.ContainsKey(idperm))
                        {
                            int dim3 = (int)PermissionsIndex[idperm];
                            int dim4 = 0;

                            List<ArrayList> rowsModelRolePermission = Data.SelectObjects(ObjectDescriptors.RegisterredModelRolePermission, new SelectionSettings(ObjectDescriptors.RegisterredModelRolePermission.Properties.IDRolePerm, idrole), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                            if (rowsModelRolePermission != null)
                            {
                                foreach (ArrayList rowModelPerm in rowsModelRolePermission)
                                {
                                    string idregapp = rowModelPerm[ObjectDescriptors.RegisterredModelRolePermission.Properties.IDRegisterredApplication.Index].ToString().ToUpper();
                                    if (_applicationIndex.ContainsKey(idregapp))
                                    {
                                        // Each known application listed for the grant marks its
                                        // own slot and counts as used. dim4 keeps the last matched
                                        // index.
                                        dim4 = (int)_applicationIndex[idregapp];
                                        _usedApplications[dim4] = true;
                                        _treeRolePermission[dim1, userdefault, dim3, dim4] = true;
                                    }
                                }
                            }
                            // No known application limit means the grant applies to all
                            // applications and goes into slot 0. Example: a grant limited to
                            // applications 1 and 3 sets slots 1 and 3 and leaves slot 0 false.
                            if (dim4 == 0)
                            {
                                _treeRolePermission[dim1, userdefault, dim3, dim4] = true;
                            }
                            // Level 0 is the lowest level, so this stays the column's max only
                            // when no deeper grant is written later.
                            _maxLevelOfPermission[userdefault] = dim1;
                        }
                    }
                }
            }

            // Reports
            userdefault = 0;

            // Folders are walked from the end of _folders, the topmost folder, so level 1 is the
            // topmost folder and level n the folder nearest the report. Example: _folders [F2, F1]
            // gives F1 level 1 and F2 level 2.
            for (int i = _folders.Count - 1; i >= 0; i--)
            {
                userdefault++;
                List<ArrayList> rowsUser = Data.SelectObjects(ObjectDescriptors.ReportingObjectUserPermission, new SelectionSettings(ObjectDescriptors.ReportingObjectUserPermission.Properties.IDFolderReport, ((CosPermissionObject)_folders[i]).Id.ToString(), ObjectDescriptors.ReportingObjectUserPermission.Properties.IDAuthorizationObject, _authObj.Id.ToString()), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                if (rowsUser != null)
                {
                    foreach (ArrayList row in rowsUser)
                    {
                        string idperm = row[ObjectDescriptors.ReportingObjectUserPermission.Properties.IDPermission.Index].ToString().ToUpper();
                        if (PermissionsIndex.ContainsKey(idperm))
                        {
                            int dim3 = (int)PermissionsIndex[idperm];
                            // Grants on folders and the report are never limited to applications
                            // here; only slot 0 is written.
                            _treeRolePermission[userdefault, 0, dim3, 0] = true;
                            _maxLevelOfPermission[0] = userdefault;
                        }
                    }
                }
            }

            // The report level follows the last folder level because userdefault keeps counting.
            if (_report != null)
            {
                userdefault++;
                List<ArrayList> rowUser = Data.SelectObjects(ObjectDescriptors.ReportingObjectUserPermission, new SelectionSettings(ObjectDescriptors.ReportingObjectUserPermission.Properties.IDFolderReport, _report.Id.ToString(), ObjectDescriptors.ReportingObjectUserPermission.Properties.IDAuthorizationObject, _authObj.Id.ToString()), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                if (rowUser != null)
                {
                    foreach (ArrayList row in rowUser)
                    {
                        string idperm = row[ObjectDescriptors.ReportingObjectUserPermission.Properties.IDPermission.Index].ToString().ToUpper();
                        if (PermissionsIndex.ContainsKey(idperm))
                        {
                            int dim3 = (int)PermissionsIndex[idperm];
                            _treeRolePermission[userdefault, 0, dim3, 0] = true;
                            _maxLevelOfPermission[0] = userdefault;
                        }
                    }
                }
            }

            // Role grants on folders and the report: userdefault is again the role column, and
            // reportdefault counts levels exactly as in the direct-grant loops above.
            userdefault = 0;
            for (int j = 0; j < _roles.Count; j++)
            {
                userdefault++;
                int reportdefault = 0;

                for (int i = _folders.Count - 1; i >= 0; i--)
                {
                    reportdefault++;
                    List<ArrayList> rowUser = Data.SelectObjects(ObjectDescriptors.ReportingObjectRolePermission, new SelectionSettings(ObjectDescriptors.ReportingObjectRolePermission.Properties.IDFolderReport, ((CosPermissionObject)_folders[i]).Id.ToString(), ObjectDescriptors.ReportingObjectRolePermission.Properties.IDModelRole, ((CosPermissionObject)_roles[j]).Id.ToString()), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                    if (rowUser != null)
                    {
                        foreach (ArrayList row in rowUser)
                        {
                            string idperm = row[ObjectDescriptors.ReportingObjectRolePermission.Properties.IDPermission.Index].ToString().ToUpper();
                            if (PermissionsIndex.ContainsKey(idperm))
                            {
                                int dim3 = (int)PermissionsIndex[idperm];
                                _treeRolePermission[reportdefault, userdefault, dim3, 0] = true;
                                _maxLevelOfPermission[userdefault] = reportdefault;
                            }
                        }
                    }
                }

                if (_report != null)
                {
                    reportdefault++;

                    List<ArrayList> rowUser = Data.SelectObjects(ObjectDescriptors.ReportingObjectRolePermission, new SelectionSettings(ObjectDescriptors.ReportingObjectRolePermission.Properties.IDFolderReport, _report.Id.ToString(), ObjectDescriptors.ReportingObjectRolePermission.Properties.IDModelRole, ((CosPermissionObject)_roles[j]).Id.ToString()), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                    if (rowUser != null)
                    {
                        foreach (ArrayList row in rowUser)
                        {
                            string idperm = row[ObjectDescriptors.ReportingObjectRolePermission.Properties.IDPermission.Index].ToString().ToUpper();
                            if (PermissionsIndex.ContainsKey(idperm))
                            {
                                int dim3 = (int)PermissionsIndex[idperm];
                                _treeRolePermission[reportdefault, userdefault, dim3, 0] = true;
                                _maxLevelOfPermission[userdefault] = reportdefault;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a single-level matrix for the COS overview from repository-role grants, reading
        /// application limits the same way as GetObjectPermissionInfo. Column 0 receives no grants
        /// here, so its max level stays -1.
        /// </summary>
        private void GetCosPermissionInfo()
        {
            int list2Dim1 = 1;
            _treeRolePermission = new bool[list2Dim1, _roles.Count + 1, Permissions.Count, _applicationIndex.Count + 1];
            _maxLevelOfPermission = new int[_roles.Count + 1];
            for (int i = 0; i < _maxLevelOfPermission.Length; i++)
            {
                _maxLevelOfPermission[i] = -1;
            }
            int userdefault = 0;

            for (int i = 0; i < _roles.Count; i++)
            {
                userdefault++;
                List<ArrayList> rowsPermission = Data.SelectObjects(ObjectDescriptors.RepositoryRolePermission, new SelectionSettings(ObjectDescriptors.RepositoryRolePermission.Properties.IDRepositoryRole, ((CosPermissionObject)_roles[i]).Id.ToString()), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                if (rowsPermission != null)
                {
                    int dim1 = 0;
                    foreach (ArrayList row in rowsPermission)
                    {
                        string idrole = row[ObjectProperties.IdProperty.Index].ToString().ToUpper();
                        string idperm = row[ObjectDescriptors.RepositoryRolePermission.Properties.IDPermission.Index].ToString().ToUpper();
                        if (PermissionsIndex.ContainsKey(idperm))
                        {
                            int dim3 = (int)PermissionsIndex[idperm];
                            int dim4 = 0;

                            // Application limits are looked up by the id of the
                            // repository-role-permission row.
                            List<ArrayList> rowsModelRolePermission = Data.SelectObjects(ObjectDescriptors.RegisterredRolePermission, new SelectionSettings(ObjectDescriptors.RegisterredRolePermission.Properties.IDRepositoryRolePermission, idrole), DataLoadingType.LoadedWhenNeeded, DataReturnType.Evaluate);
                            if (rowsModelRolePermission != null)
                            {
                                foreach (ArrayList rowModelPerm in rowsModelRolePermission)
                                {
                                    string idregapp = rowModelPerm[ObjectDescriptors.RegisterredRolePermission.Properties.IDRegisterredApplication.Index].ToString().ToUpper();
                                    if (_applicationIndex.ContainsKey(idregapp))
                                    {
                                        dim4 = (int)_applicationIndex[idregapp];
                                        _usedApplications[dim4] = true;
                                        _treeRolePermission[dim1, userdefault, dim3, dim4] = true;
                                    }
                                }
                            }
                            if (dim4 == 0)
                            {
                                _treeRolePermission[dim1, userdefault, dim3, dim4] = true;
                            }
                            _maxLevelOfPermission[userdefault] = dim1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps text in a value element, escaping XML special characters such as &lt; and &amp;.
        /// </summary>
        private string CreateValue(string text)
        {
            StringBuilder content = new StringBuilder();
            content.Append("<value>");
            content.Append(System.Security.SecurityElement.Escape(text));
            content.Append("</value>");
            return content.ToString();
        }

        /// <summary>
        /// Same as CreateValue with a bold attribute; used for effective grants and Result
        /// captions.
        /// </summary>
        private string CreateBoldValue(string text)
        {
            StringBuilder content = new StringBuilder();
            content.Append("<value bold=\"1\">");
            content.Append(System.Security.SecurityElement.Escape(text));
            content.Append("</value>");
            return content.ToString();
        }

        /// <summary>
        /// A value without text carrying showimage="1"; the tables use it to mark assigned roles
        /// and granted permissions.
        /// </summary>
        private string CreateImageValue()
        {
            StringBuilder content = new StringBuilder();
            content.Append("<value showimage=\"1\">");
            content.Append("</value>");
            return content.ToString();
        }

        private string CreateEmptyValue()
        {
            StringBuilder content = new StringBuilder();
            content.Append("<value/>");
            return content.ToString();
        }

        private string CreateEmptyColumn()
        {
            StringBuilder content = new StringBuilder();
            content.Append("<column>");
            content.Append(CreateEmptyValue());
            content.Append("</column>");
            return content.ToString();
        }

        /// <summary>
        /// Header cell flagged as description, holding an empty value; it sits above the row-label
        /// columns.
        /// </summary>
        private string CreateDescriptionColumn()
        {
            StringBuilder content = new StringBuilder();
            content.Append("<column description=\"1\">");
            content.Append(CreateEmptyValue());
            content.Append("</column>");
            return content.ToString();
        }

        private string CreateImageColumn()
        {
            StringBuilder content = new StringBuilder();
            content.Append("<column>");
            content.Append(CreateImageValue());
            content.Append("</column>");
            return content.ToString();
        }

        /// <summary>
        /// One header cell holding the caption plus, when given, a second value with a name, such
        /// as the caption "Roles" above the first role's name.
        /// </summary>
        private string CreateColumnHeader(ColumnHeaderType columnType, string stringValue)
        {
            StringBuilder content = new StringBuilder();
            content.Append("<column>");
            if (columnType == ColumnHeaderType.Result)
            {
                content.Append(CreateBoldValue(GetColumnHeaderName(columnType)));
            }
            else
            {
                content.Append(CreateValue(GetColumnHeaderName(columnType)));
            }
            if (stringValue != null)
            {
                content.Append(CreateValue(stringValue));
            }
            content.Append("</column>");
            return content.ToString();
        }

        /// <summary>
        /// Emits two columns, the caption and the name, writing a single space when the name is
        /// null. The single-argument overload emits only the caption column, which is why the COS
        /// table header has one description column fewer.
        /// </summary>
        private string CreateRowHeader(ColumnHeaderType columnType, string stringValue)
        {
            StringBuilder content = new StringBuilder();
            content.Append("<column>");
            if (columnType == ColumnHeaderType.Result)
            {
                content.Append(CreateBoldValue(GetColumnHeaderName(columnType)));
            }
            else
            {
                content.Append(CreateValue(GetColumnHeaderName(columnType)));
            }
            content.Append("</column>");

            content.Append("<column>");
            if (stringValue != null)
            {
                content.Append(CreateValue(stringValue));
            }
            else
            {
                content.Append(CreateValue(" "));
            }
            content.Append("</column>");
            return content.ToString();
        }

        private string CreateRowHeader(ColumnHeaderType columnType)
        {
            StringBuilder content = new StringBuilder();
            content.Append("<column>");
            if (columnType == ColumnHeaderType.Result)
            {
                content.Append(CreateBoldValue(GetColumnHeaderName(columnType)));
            }
            else
            {
                content.Append(CreateValue(GetColumnHeaderName(columnType)));
            }
            content.Append("</column>");
            return content.ToString();
        }

        private string CreateHeadline(string text)
        {
            StringBuilder content = new StringBuilder();
            content.Append("<header>");
            content.Append(text);
            content.Append("</header>");
            return content.ToString();
        }

        /// <summary>
        /// Renders one cell for level dim1 and column dim2, listing every permission granted there.
        /// Unrestricted grants show by name; application-limited ones show the name followed by the
        /// application names in parentheses, such as "Write (Alpha,Beta)". When dim1 is the
        /// column's max level, entries are bold and also recorded in _permissionResult. A cell with
        /// no grants gets an empty value.
        /// </summary>
        private string CreateColumnValues(int dim1, int dim2)
        {
            // -1 means the column has no grant at all. It is mapped to level 0, where the
            // max-level check then fails (-1 is not 0), so nothing is bold or recorded.
            if (dim1 == -1)
            {
                dim1 = 0;
            }

            bool derivedvalue = (_maxLevelOfPermission[dim2] == dim1);
            StringBuilder column = new StringBuilder();
            column.Append("<column>");
            bool hasValue = false;
            for (int i = 0; i < Permissions.Count; i++)
            {
                string permissionString = ((CosPermissionObject)Permissions[i]).Name;
                // An unrestricted grant at this level takes the cell; the application slots for
                // the same permission are then not listed.
                if (_treeRolePermission[dim1, dim2, i, 0])
                {
                    hasValue = true;
                    if (derivedvalue)
                    {
                        _permissionResult[i, 0] = true;
                        column.Append(CreateBoldValue(permissionString));
                    }
                    else
                    {
                        // Grants at levels above the deepest one are listed in normal text only
                        // and do not count toward the result.
                        column.Append(CreateValue(permissionString));
                    }
                }
                else
                {
                    bool found = true;
                    StringBuilder appValue = new StringBuilder();
                    // Application slots run from 1 to _regApps.Count, matching _regApps[j - 1].
                    for (int j = 1; j < _regApps.Count + 1; j++)
                    {
                        if (_treeRolePermission[dim1, dim2, i, j])
                        {
                            hasValue = true;
                            if (found)
                            {
                                found = false;
                                appValue.Append(permissionString);
                                appValue.Append(" (");
                            }
                            else
                            {
                                appValue.Append(",");
                            }
                            appValue.Append(((CosPermissionObject)_regApps[j - 1]).Name);
                            if (derivedvalue)
                            {
                                _permissionResult[i, j] = true;
                            }
                        }
                    }
                    if (!found)
                    {
                        appValue.Append(")");
                        if (derivedvalue)
                        {
                            column.Append(CreateBoldValue(appValue.ToString()));
                        }
                        else
                        {
                            column.Append(CreateValue(appValue.ToString()));
                        }

                    }
                }
            }
            if (!hasValue)
            {
                column.Append(CreateEmptyValue());
            }
            column.Append("</column>");
            return column.ToString();
        }

        /// <summary>
        /// Builds the body rows of the role-permission table: one row for the target (or the COS),
        /// one per folder from the topmost down, and one for the report. Each row has a cell for
        /// _authObj when shown and one per role. userdefault follows the same level numbering as
        /// GetObjectPermissionInfo, so row k reads level k.
        /// </summary>
        private string CreateUserRolePermissionMapping()
        {
            StringBuilder content = new StringBuilder();

            // Root
            int userdefault = 0;
            content.Append("<row><columns>");

            ColumnHeaderType realType = ColumnHeaderType.Unknown;
            switch (_initializeType)
            {
                case InitializeType.Cos:
                    realType = ColumnHeaderType.Cos;
                    break;
                case InitializeType.Project:
                    realType = ColumnHeaderType.Project;
                    break;
                case InitializeType.ReportCatalog:
                case InitializeType.Folder:
                case InitializeType.Report:
                    realType = ColumnHeaderType.ReportCatalog;
                    break;
                case InitializeType.DashboardCatalog:
                    realType = ColumnHeaderType.DashboardCatalog;
                    break;
                case InitializeType.Alea:
                    realType = ColumnHeaderType.Alea;
                    break;
                case InitializeType.Consolidation:
                    realType = ColumnHeaderType.Consolidation;
                    break;
                case InitializeType.VisualFramework:
                    realType = ColumnHeaderType.VisualFramework;
                    break;
                case InitializeType.ModelingModel:
                    realType = ColumnHeaderType.ModelingModel;
                    break;
                case InitializeType.DataLinkModel:
                    realType = ColumnHeaderType.DataLinkModel;
                    break;
            }

            // Object rows carry the caption plus the target name. The COS has no target object, so
            // only the caption column is written.
            if (_initializeType != InitializeType.Cos)
            {
                if (PermissionObject != null)
                {
                    content.Append(CreateRowHeader(realType, PermissionObject.Name));
                }
                else
                {
                    content.Append(CreateRowHeader(realType, null));
                }
            }
            else
            {
                content.Append(CreateRowHeader(realType));
            }
            // Skipped for groups and for the COS overview; the header row drops the user column
            // under the same condition.
            if (_showUser)
            {
                content.Append(CreateColumnValues(userdefault, 0));
            }
            for (int j = 0; j < _roles.Count; j++)
            {
                content.Append(CreateColumnValues(userdefault, j + 1));
            }
            content.Append("</columns></row>");

            // Folders
            for (int i = _folders.Count - 1; i >= 0; i--)
            {
                userdefault++;
                content.Append("<row><columns>");
                content.Append(CreateRowHeader(ColumnHeaderType.Folder, ((CosPermissionObject)_folders[i]).Name));
                if (_showUser)
                {
                    content.Append(CreateColumnValues(userdefault, 0));
                }
                for (int j = 0; j < _roles.Count; j++)
                {
                    content.Append(CreateColumnValues(userdefault, j + 1));
                }
                content.Append("</columns></row>");
            }

            // Report
            if (_report != null)
            {
                userdefault++;
                content.Append("<row><columns>");
                content.Append(CreateRowHeader(ColumnHeaderType.Report, _report.Name));
                if (_showUser)
                {
                    content.Append(CreateColumnValues(userdefault, 0));
                }
                for (int j = 0; j < _roles.Count; j++)
                {
                    content.Append(CreateColumnValues(userdefault, j + 1));
                }
                content.Append("</columns></row>");
            }

            return content.ToString();
        }

        /// <summary>
        /// Adds a bold Result row in which each column is rendered at its own deepest level, so its
        /// cells hold exactly the effective grants. Only folder and report tables include it.
        /// </summary>
        private string CreateUserObjectRolePermissionResult()
        {
            StringBuilder content = new StringBuilder();

            // Root with derivation
            content.Append("<row><columns>");
            // Result row label with an empty name, giving the same two leading columns as the
            // other object rows.
            content.Append(CreateRowHeader(ColumnHeaderType.Result, string.Empty));
            if (_showUser)
            {
                content.Append(CreateColumnValues(_maxLevelOfPermission[0], 0));
            }
            for (int j = 0; j < _roles.Count; j++)
            {
                content.Append(CreateColumnValues(_maxLevelOfPermission[j + 1], j + 1));
            }
            content.Append("</columns></row>");

            return content.ToString();
        }

        /// <summary>
        /// Full table with a headline and all roles.
        /// </summary>
        public string GetUserGroupRoleMappingXml()
        {
            return GetUserGroupRoleMappingXml(false);
        }

        /// <summary>
        /// Table of which roles _authObj and each of its groups hold, with an image in each
        /// assigned cell. In reduced mode the headline is left out and only the supreme
        /// administrator role column is kept. The same role test is repeated in every row, so the
        /// cells stay aligned with the header.
        /// </summary>
        internal string GetUserGroupRoleMappingXml(bool reduced)
        {
            StringBuilder content = new StringBuilder();
            content.Append("<?xml version=\"1.0\"?>");
            content.Append("<data>");

            if (!reduced)
            {
                string headline = GetHeaderlineName(HeadlineType.UserGroupMapping);
                content.Append(CreateHeadline(headline));
            }

            content.Append("<rows>");
            content.Append("<row header=\"1\"><columns>");
            content.Append(CreateDescriptionColumn());
            content.Append(CreateDescriptionColumn());
            // Marks the first role column actually written. In reduced mode that need not be
            // _roles[0], so the "Roles" caption goes on whichever role column comes first.
            bool first = true;
            for (int i = 0; i < _roles.Count; i++)
            {
                if (!reduced || ((CosPermissionObject)_roles[i]).Id == DefaultRepositoryRole.SupremeAdministrator.Id)
                {
                    if (first)
                    {
                        content.Append(CreateColumnHeader(ColumnHeaderType.Roles, ((CosPermissionObject)_roles[i]).Name));
                        first = false;
                    }
                    else
                    {
                        content.Append(CreateColumnHeader(ColumnHeaderType.Blank, ((CosPermissionObject)_roles[i]).Name));
                    }
                }
            }
            content.Append("</columns></row>");

            // User

            content.Append("<row><columns>");
            if (_isUser)
            {
                content.Append(CreateRowHeader(ColumnHeaderType.User, _authObj.Name));
            }
            else
            {
                content.Append(CreateRowHeader(ColumnHeaderType.Group, _authObj.Name));
            }
            for (int j = 0; j < _roles.Count; j++)
            {
                if (!reduced || ((CosPermissionObject)_roles[j]).Id == DefaultRepositoryRole.SupremeAdministrator.Id)
                {
                    if (_authorizationRole[0, j])
                    {
                        content.Append(CreateImageColumn());
                    }
                    else
                    {
                        content.Append(CreateEmptyColumn());
                    }
                }
            }
            content.Append("</columns></row>");

            // Groups
            for (int j = 0; j < Groups.Count; j++)
            {
                // One row per group, in Groups order, which matches row j+1 of _authorizationRole.
                content.Append("<row><columns>");
                content.Append(CreateRowHeader(ColumnHeaderType.Group, ((CosPermissionObject)Groups[j]).Name));
                for (int k = 0; k < _roles.Count; k++)
                {
                    if (!reduced || ((CosPermissionObject)_roles[k]).Id == DefaultRepositoryRole.SupremeAdministrator.Id)
                    {
                        if (_authorizationRole[j + 1, k])
                        {
                            content.Append(CreateImageColumn());
                        }
                        else
                        {
                            content.Append(CreateEmptyColumn());
                        }
                    }
                }
                content.Append("</columns></row>");
            }

            content.Append("</rows>");
            content.Append("</data>");
            return content.ToString();
        }


        /// <summary>
        /// Role-permission table: a headline, a header row with user and role columns, then the
        /// per-level rows. Building it also fills _permissionResult for GetPermissionResultXml.
        /// </summary>
        public string GetUserRolePermissionMappingXml()
        {
            StringBuilder content = new StringBuilder();
            content.Append("<?xml version=\"1.0\"?>");
            content.Append("<data>");

            string headline = GetHeaderlineName(HeadlineType.PermissionMapping);
            content.Append(CreateHeadline(headline));

            content.Append("<rows>");
            content.Append("<row header=\"1\"><columns>");
            content.Append(CreateDescriptionColumn());

            // Object tables need a second description column because their row labels take two
            // columns.
            if (_initializeType != InitializeType.Cos)
            {
                content.Append(CreateDescriptionColumn());
            }

            if (_showUser)
            {
                content.Append(CreateColumnHeader(ColumnHeaderType.User, _authObj.Name));
            }

            for (int i = 0; i < _roles.Count; i++)
            {
                if (i == 0)
                {
                    content.Append(CreateColumnHeader(ColumnHeaderType.Roles, ((CosPermissionObject)_roles[i]).Name));
                }
                else
                {
                    content.Append(CreateColumnHeader(ColumnHeaderType.Blank, ((CosPermissionObject)_roles[i]).Name));
                }

            }
            content.Append("</columns></row>");

            switch (_initializeType)
            {
                case InitializeType.Cos:
                case InitializeType.Project:
                case InitializeType.Alea:
                case InitializeType.Consolidation:
                case InitializeType.VisualFramework:
                case InitializeType.ReportCatalog:
                case InitializeType.DashboardCatalog:
                case InitializeType.ModelingModel:
                case InitializeType.DataLinkModel:
                    content.Append(CreateUserRolePermissionMapping());
                    break;

                // Folder and report tables add a Result row showing the effective grants across
                // all levels.
                case InitializeType.Folder:
                case InitializeType.Report:
                    content.Append(CreateUserRolePermissionMapping());
                    content.Append(CreateUserObjectRolePermissionResult());
                    break;
            }



            content.Append("</rows>");
            content.Append("</data>");
            return content.ToString();
        }

        /// <summary>
        /// Result table with one row per permission except no-rights, one column for the general
        /// result, and one column per used application. A general grant or total control marks
        /// every cell of the row; an application cell is also marked by a grant limited to that
        /// application. It reads _permissionResult, so grants appear only after the role-permission
        /// table has been built.
        /// </summary>
        public string GetPermissionResultXml()
        {
            StringBuilder content = new StringBuilder();
            content.Append("<?xml version=\"1.0\"?>");
            content.Append("<data>");

            string headline = GetHeaderlineName(HeadlineType.Result);
            content.Append(CreateHeadline(headline));

            content.Append("<rows>");
            content.Append("<row header=\"1\"><columns>");

            content.Append("<column>");
            content.Append("<value>");
            content.Append(Strings_Controls.Sso_Node_PermissionsFolder);
            content.Append("</value>");
            content.Append("</column>");

            content.Append("<column>");
            content.Append("<value>");
            content.Append(Strings_Controls.Cap_Result);
            content.Append("</value>");
            content.Append("</column>");

            // Slot 0 is skipped; only applications flagged in _usedApplications get a column, and
            // the same test in each row keeps the cells aligned.
            for (int i = 1; i < _regApps.Count + 1; i++)
            {
                if (_usedApplications[i])
                {
                    content.Append("<column>");
                    content.Append("<value>");
                    content.Append(((CosPermissionObject)_regApps[i - 1]).Name);
                    content.Append("</value>");
                    content.Append("</column>");
                }
            }
            content.Append("</columns></row>");

            for (int j = 0; j < Permissions.Count; j++)
            {
                if (((CosPermissionObject)Permissions[j]).Id != WithoutRight.Id)
                {
                    content.Append("<row><columns>");
                    content.Append("<column>");
                    string permissionString = ((CosPermissionObject)Permissions[j]).Name;
                    content.Append(CreateBoldValue(permissionString));
                    content.Append("</column>");
                    // Example: with total control every cell in the row shows the image, even when
                    // no role grants the permission.
                    if (_permissionResult[j, 0] || _hasTotalControl)
                    {
                        content.Append(CreateImageColumn());
                    }
                    else
                    {
                        content.Append(CreateEmptyColumn());
                    }

                    for (int i = 1; i < _regApps.Count + 1; i++)
                    {
                        if (_usedApplications[i])
                        {
                            if (_permissionResult[j, i] || _permissionResult[j, 0] || _hasTotalControl)
                            {
                                content.Append(CreateImageColumn());
                            }
                            else
                            {
                                content.Append(CreateEmptyColumn());
                            }
                        }
                    }
                    content.Append("</columns></row>");
                }
            }
            content.Append("</rows>");
            content.Append("</data>");
            return content.ToString();
        }

        /// <summary>
        /// For object overviews where total control comes from a repository role, builds a separate
        /// COS-level derivation for the same authorization object. It returns that derivation's
        /// reduced mapping, which shows only the supreme administrator role assignments. Otherwise
        /// it returns null, including for the COS overview itself.
        /// </summary>
        public string GetUserGroupRoleMappingSupremeAdminXml()
        {
            string xml = null;

            if ((_initializeType != InitializeType.Cos) && (_hasTotalControl))
            {
                PermissionDerivation pd = new PermissionDerivation(UserAuth, Data, Culture);
                pd.InitializeCosOverview(_authObj.Id, _authObj.Name);
                xml = pd.GetUserGroupRoleMappingXml(true);
            }

            return xml;
        }
    }
}
