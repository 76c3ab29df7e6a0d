/*
 * Builds XML tables that show how an authorization object (a user or a group) gets its
 * permissions. The scope is either the repository as a whole (the Cos overview) or one project,
 * Alea, consolidation, visual framework, report catalog, dashboard catalog, report folder or
 * report. One of the Initialize methods must run first: it clears the shared state, loads names,
 * groups, roles, registered applications and permissions through IDWCoreDataObject, and fills the
 * role and permission matrices. The Get...Xml methods then render those matrices as data, rows,
 * row, columns, column and value markup. GetPermissionResultXml reads _permissionResult, which is
 * filled only while GetUserRolePermissionMappingXml renders, so that method has to run first on
 * the same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Security.Principal;
using System.Web;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerLibrary
{
	//******************************************************************
	// Permission Derivations

	public class PermissionDerivation
	{
		#region Internal Classes

		/// <summary>
		/// Holds an id and a display name for every item shown in the tables: the authorization
		/// object, groups, roles, registered applications, permissions, folders, reports and the
		/// top object.
		/// </summary>
		private class CosObject
		{
			/// <summary>
			/// The raw name as passed in or as taken from the permission XML; it is read only
			/// through Name, which encodes it.
			/// </summary>
			readonly string _cosName;

			/// <summary>
			/// Constructs this instance.
			/// </summary>
			public CosObject(Guid id, string name)
			{
				this.Id = id; 
				_cosName = name;	
			}

			/// <summary>
			/// Constructs this instance.
			/// </summary>
			public CosObject(Guid id, string name, string xml, string culture)
			{
				this.Id = id;
				// The name comes from the DisplayName entry of the permission XML for the given
				// culture. PermissionXml.Name keeps the plain name when the XML has no such entry
				// or cannot be parsed.
				_cosName = PermissionXml.Name(name, xml, culture);
			}


			/// <summary>
			/// Gets the id.
			/// </summary>
			/// <value></value>
			public Guid Id
			{ 
				get; 
				private set;
			}

			/// <summary>
			/// Gets the name.
			/// </summary>
			/// <value></value>
			public string Name
			{
                // The rendering methods write names straight between XML tags, so encoding stops
                // characters such as & or < in a name from breaking the markup.
                get { return HttpUtility.HtmlEncode(_cosName); } 
			}
		}
		#endregion


		/// <summary>
		/// Data access layer used for every lookup; its culture also selects localized folder,
		/// report and permission names.
		/// </summary>
		private IDWCoreDataObject _data;
		private string _culture = string.Empty;
		/// <summary>
		/// _isUser is true when the authorization object has the user type. _showUser decides
		/// whether the object's own column appears in the permission mapping; it is turned off for
		/// the Cos overview and for objects that are not users.
		/// </summary>
		private bool _isUser = true;
		private bool _showUser = true;

		/// <summary>
		/// These lists are filled in name order, and a member's position in its list is the index
		/// used for it in the arrays below.
		/// </summary>
		private ArrayList _groups = new ArrayList();
		private ArrayList _roles = new ArrayList();
		private ArrayList _regApps = new ArrayList();
		private ArrayList _folders = new ArrayList();
		private ArrayList	_permissions = new ArrayList();
		/// <summary>
		/// Maps an upper-case permission id to its position in _permissions; ids not in this map
		/// are ignored when the matrix is filled.
		/// </summary>
		private SortedList _permissionsIndex = new SortedList();
		/// <summary>
		/// Maps an upper-case registered application id to its 1-based position in _regApps. Slot 0
		/// in every application dimension stands for a permission that is not limited to any
		/// application.
		/// </summary>
		private SortedList _applicationIndex = new SortedList();

		private InitializeType _initializeType;
		private CosObject _authObj;
		/// <summary>
		/// _authorizationRole[a, r]: row 0 is the authorization object itself, row g + 1 is
		/// _groups[g], and r indexes _roles. A cell is true when that principal holds that role.
		/// </summary>
		private bool[,] _authorizationRole;
		private CosObject _object;
		private CosObject _report;
		private CosObject _withoutRight;
		private CosObject _privateFolder;
		private bool _hasTotalControl;
		private CosObject _totalControl;
		/// <summary>
		/// _usedApplications[i] is true for each application slot named by any role permission;
		/// slot 0 is always true. Only used slots get a column in the result table.
		/// </summary>
		private bool[] _usedApplications;
		/// <summary>
		/// _treeRolePermission[level, column, permission, application]. Level 0 is the top object,
		/// then the folders from the root down, then the report. Column 0 is the authorization
		/// object and column r + 1 is _roles[r]. Example: a report in folder F2 inside F1 of
		/// catalog C gives C = 0, F1 = 1, F2 = 2 and the report = 3.
		/// </summary>
		private bool[, , ,] _treeRolePermission;
		/// <summary>
		/// For each column, the deepest level that received any permission, or -1 when none did.
		/// The permissions at that level count as the column's result.
		/// </summary>
		private int[] _maxLevelOfPermission;
		/// <summary>
		/// _permissionResult[permission, application]: the permissions that come out as effective,
		/// set as a side effect of CreateColumnValues and read by GetPermissionResultXml.
		/// </summary>
		private bool[,] _permissionResult;
		/// <summary>
		/// The role that the reduced user/group role mapping keeps; every other role column is left
		/// out there.
		/// </summary>
		private static Guid CosRoleSupremeAdministrator = new Guid("3953A654-7DD2-4187-9ED0-83DFE731EE2C");



		#region Database Schema

		/// <summary>
		/// Object and mapping names passed to SelectObject and SelectObjects.
		/// </summary>
		private const string ObjectAuthorization = "AuthorizationObject";
		private const string ObjectAuthorizationType = "AuthorizationObjectType";
		private const string ObjectReport = "ReportingReport";
		private const string ObjectFolder = "ReportingFolder";
		private const string ObjectCatalog = "Reporting";
		private const string ObjectDashboardCatalog = "DashboardCatalog";
		private const string ObjectConsolidation = "ApplicationBookingStore";
		private const string ObjectVisualFramework = "VisualFramework";
		private const string ObjectProject = "Project";
		private const string ObjectAlea = "Alea";
		private const string ObjectPermission = "Permission";
		private const string ObjectRegapplication = "RegisterredApplication";
		private const string ObjectCosRole = "RepositoryRole";

		private const string MapObjectRoleAuth = "ModelRoleAuthorizationObject";
		private const string MapObjectUserPerm = "ProjectOrModelUserPermission";
		private const string MapObjectRolePerm = "ProjectOrModelRolePermission";
	
		private const string MapFolderReportRolePerm = "ReportingObjectRolePermission";
		private const string MapFolderReportUserPerm = "ReportingObjectUserPermission";

		private const string MapCosRoleAuth = "AuthorizationObjectRepositoryRole";
		private const string MapCosRolePerm = "RepositoryRolePermission";

		private const string MapCosRegPermApp = "RegisterredRolePermission";
		private const string MapObjectRegPermApp = "RegisterredModelRolePermission";

		/// <summary>
		/// Column names read from the returned DataTables and used in the where and filter strings.
		/// </summary>
		private const string IdParentFolder = "IDReportingParentFolder";
		private const string IdCatalog = "IDReporting";
		private const string IdProject = "IDProject";
		private const string IdRole = "IDRole";
		private const string IdRepositoryRole = "IDRepositoryRole";
		private const string IdAuthorization = "IDAuthorizationObject";
		private const string IdAuthorizationType = "IDAuthorizationObjectType";
		private const string IdFolderReport = "IDFolderReport";
		private const string IdCatalogRole = "IDModelRole";
		private const string IdPermission = "IDPermission";
		private const string IdRegApplication = "IDRegisterredApplication";
		private const string IdProjectModel = "IDProjectOrModel";
		private const string IdObjectRolePerm = "IDRolePerm";
		private const string IdCosRolePerm = "IDRepositoryRolePermission";

		private const string Id = "ID";
		private const string Name = "Name";
		private const string Type = "Type";
		private const string XmlDefinition = "XMLDefinition";
		private const string IdSharedString = "IDProjectNameSharedString";

		/// <summary>
		/// Fixed permission ids that the code looks up or excludes by id.
		/// </summary>
		private const string NoRightPermission = "5D5AFDFB-A7C0-4367-9A29-6B8FB8CA1510";
		private const string PrivateFolderPermission = "B3078E6E-0072-48AD-9DEF-15E6E95D76E0";
		private const string TotalControlPermission = "C8E8B35B-F918-4EC0-91D1-C6FD87683B62";
		private const string UseAdHocPermission = "8A6FA59F-BC1D-4EA4-9255-67E15C1E5338";
		private const string PrivateAdHocPermission = "B3078E6E-0072-48AD-9DEF-15E6E95D76E0";
		private const string PublicAdHocPermission = "DAC22F4B-BDAB-4161-BE57-71173EF3C8A2";

		/// <summary>
		/// Values of the permission Type column. GetPermissions picks one by overview kind and adds
		/// ObjectPermissionType for every overview except Cos.
		/// </summary>
		private const string CosPermissionType = "C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F";
		private const string ObjectPermissionType = "2B0A30EA-E817-419A-9F18-067F9B658AA0";
		private const string ProjectPermissionType = "BC499A06-9120-40FF-A14B-30AA5A199554";
		private const string AleaPermissionType = "9B23562E-BE72-4CDF-A97C-D5CD65660D8C";
		private const string ConsolidationPermissionType = "F5C5D539-D8E6-42A6-8364-BB9C5DF012BF";
		private const string VisualFrameworkPermissionType = "F03C8294-E44A-47E1-9866-4710CDD8E61C";
		private const string CatalogPermissionType = "D0EBF788-393A-4C4D-997F-99B022538488";
		private const string DashboardCatalogPermissionType = "785DA6AE-1BF7-4469-81FA-04C507591D66";

		/// <summary>
		/// Values of the Type column of an authorization object type; only UserType is tested.
		/// </summary>
		private const string UserType = "1";
		private const string GroupType = "2";

		#endregion

		#region Query

		/// <summary>
		/// Where-clause templates filled with string.Format. The @@ and #NOLOCKHINT# tokens are
		/// passed unchanged to SelectObjects. Filter1 and Filter2 are DataTable.Select expressions
		/// applied to rows already in memory.
		/// </summary>
		private const string QueryObjectRoles = "@@IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel = '{0}')";
		private const string QueryCosRoles = "@@ID in (select IDRole from cRoleAuthObj #NOLOCKHINT# where IDAuthObj in ({0}))";
		private const string QueryAuthObjIdTotalControl = "IDRole in (select IDRole from cRolePerm #NOLOCKHINT# where IDPerm = '{0}')";
		private const string Query1 = "@@{0}='{1}'";
		private const string Query2 = "@@{0}='{1}' and @@{2}='{3}'";
		private const string Filter1 = "{0}='{1}'";
		private const string Filter2 = "{0}='{1}' and {2}='{3}'";

		#endregion

		#region Constraints

		/// <summary>
		/// Markup pieces the tables are built from: data, an optional header, rows, then row,
		/// columns, column and value, with attributes for header rows, description cells, bold text
		/// and image cells.
		/// </summary>
		private const string XmlHeader = "<?xml version=\"1.0\"?>";
		private const string XmlDataStart = "<data>";
		private const string XmlDataStop = "</data>";

		private const string XmlHeadLinesStart = "<header>";
		private const string XmlHeadLinesStop = "</header>";

		private const string XmlRowsStart = "<rows>";
		private const string XmlRowsStop = "</rows>";

		private const string XmlRowStart = "<row><columns>";
		private const string XmlRowHeaderStart = "<row header=\"1\"><columns>";
		private const string XmlRowStop = "</columns></row>";

		private const string XmlColumnStart = "<column>";
		private const string XmlColumnGreyStart = "<column description=\"1\">";
		private const string XmlColumnStop = "</column>";

		private const string XmlValueStart = "<value>";
		private const string XmlValueStartBold = "<value bold=\"1\">";
		private const string XmlValueStartImage = "<value showimage=\"1\">";
		private const string XmlValueStop = "</value>";
		private const string XmlValueEmpty = "<value/>";
		private const string XmlYes = "&#x2713;";

		#endregion

		/// <summary>
		/// The kind of overview chosen by the last Initialize call. It selects the permission type,
		/// the row header label and which tables are built.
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
			Report
		}

		/// <summary>
		/// Picks the table caption in GetHeaderlineName; Unknown yields an empty caption.
		/// </summary>
		private enum HeadlineType
		{
			Unknown,
			UserGroupMapping,
			PermissionMapping,
			Result
		}

		/// <summary>
		/// Picks the label text in GetColumnHeaderName. Result is the only label rendered bold by
		/// the header helpers.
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
			GeneralApplication
		}

        public PermissionDerivation(IDWCoreDataObject dataObject)
		{
			_data = dataObject;
			// The culture is read once here and used for every localized name this instance loads.
			_culture = _data.Culture();

			Clear();
		}

		/// <summary>
		/// Resets the lists, indexes and arrays that the Initialize methods fill, so one instance
		/// can be initialized again for another object. _hasTotalControl is set afresh by
		/// GetTotalControl.
		/// </summary>
		private void Clear()
		{
			_authObj = null;
			_groups.Clear();
			_roles.Clear();
			_authorizationRole = null;

			_regApps.Clear();
			_applicationIndex.Clear();
			_usedApplications = null;

			_object = null;
			_folders.Clear();
			_report = null;

			_withoutRight = null;
			_privateFolder = null;
			_totalControl = null;
			_permissions.Clear();
			_permissionsIndex.Clear();
			_treeRolePermission = null;
			_maxLevelOfPermission = null;
			_permissionResult = null;
		}


		/// <summary>
		/// Initializes the cos overview.
		/// </summary>
		/// <param name="authObjId">The authorization obj id.</param>
		public void InitializeCosOverview(Guid authObjId)
		{
			// The type is set before loading because GetPermissions and the rendering switch on
			// it.
			_initializeType = InitializeType.Cos;

			Clear();

			// The authorization object's name is loaded first because it is used in the row and
			// column headers of every table.
			_authObj = new CosObject(authObjId, GetAuthorizationObjectName(authObjId));

			// A Cos overview has no top object. The object's own column is hidden because
			// GetCosPermissionInfo fills only role columns.
			_object = null;
			_showUser = false;

			GetCosData();
		}

		/// <summary>
		/// Initializes the project overview.
		/// </summary>
		/// <param name="authObjId">The authorization obj id.</param>
		/// <param name="projectId">The project id.</param>
		public void InitializeProjectOverview(Guid authObjId, Guid projectId)
		{
			_initializeType = InitializeType.Project;

			Clear();

			_authObj = new CosObject(authObjId, GetAuthorizationObjectName(authObjId));
			// The project, Alea, report catalog, dashboard catalog, consolidation and visual
			// framework overviews all follow this pattern. The named object becomes level 0, and
			// GetObjectData loads the groups, roles, permissions and matrices.
			_object = new CosObject(projectId, GetProjectName(projectId));

			GetObjectData();
		}

		/// <summary>
		/// Initializes the alea overview.
		/// </summary>
		/// <param name="authObjId">The authorization obj id.</param>
		/// <param name="aleaId">The alea id.</param>
		public void InitializeAleaOverview(Guid authObjId, Guid aleaId)
		{
			_initializeType = InitializeType.Alea;

			Clear();

			_authObj = new CosObject(authObjId, GetAuthorizationObjectName(authObjId));
			_object = new CosObject(aleaId, GetAleaName(aleaId));

			GetObjectData();
		}

		/// <summary>
		/// Initializes the report catalog overview.
		/// </summary>
		/// <param name="authObjId">The authorization obj id.</param>
		/// <param name="reportCatalogId">The report catalog id.</param>
		public void InitializeReportCatalogOverview(Guid authObjId, Guid reportCatalogId)
		{
			_initializeType = InitializeType.ReportCatalog;

			Clear();

			_authObj = new CosObject(authObjId, GetAuthorizationObjectName(authObjId));
			_object = new CosObject(reportCatalogId, GetCatalogName(reportCatalogId));

			GetObjectData();
		}

		/// <summary>
		/// Initializes the dashboard catalog overview.
		/// </summary>
		/// <param name="authObjId">The authorization obj id.</param>
		/// <param name="dashboardCatalogId">The dashboard catalog id.</param>
		public void InitializeDashboardCatalogOverview(Guid authObjId, Guid dashboardCatalogId)
		{
			_initializeType = InitializeType.DashboardCatalog;

			Clear();

			_authObj = new CosObject(authObjId, GetAuthorizationObjectName(authObjId));
			_object = new CosObject(dashboardCatalogId, GetDashboardCatalogName(dashboardCatalogId));

			GetObjectData();
		}

		/// <summary>
		/// Initializes the consolidation overview.
		/// </summary>
		/// <param name="authObjId">The authorization obj id.</param>
		/// <param name="consolidationId">The consolidation id.</param>
		public void InitializeConsolidationOverview(Guid authObjId, Guid consolidationId)
		{
			_initializeType = InitializeType.Consolidation;

			Clear();

			_authObj = new CosObject(authObjId, GetAuthorizationObjectName(authObjId));
			_object = new CosObject(consolidationId, GetConsolidationName(consolidationId));

			GetObjectData();
		}

		/// <summary>
		/// Initializes the visual framework overview.
		/// </summary>
		/// <param name="authObjId">The authorization obj id.</param>
		/// <param name="visualFrameworkId">The visual framework id.</param>
		public void InitializeVisualFrameworkOverview(Guid authObjId, Guid visualFrameworkId)
		{
			_initializeType = InitializeType.VisualFramework;

			Clear();

			_authObj = new CosObject(authObjId, GetAuthorizationObjectName(authObjId));
			_object = new CosObject(visualFrameworkId, GetVfName(visualFrameworkId));

			GetObjectData();
		}

		/// <summary>
		/// Initializes the report folder overview.
		/// </summary>
		/// <param name="authObjId">The authorization obj id.</param>
		/// <param name="reportFolderId">The report folder id.</param>
		public void InitializeReportFolderOverview(Guid authObjId, Guid reportFolderId)
		{
			_initializeType = InitializeType.Folder;

			Clear();

			_authObj = new CosObject(authObjId, GetAuthorizationObjectName(authObjId));
			// For a folder the top object is not known yet. GetParentObjects walks up from this
			// folder and sets _object to the catalog it belongs to.
			_folders.Add(new CosObject(reportFolderId, GetFolderName(reportFolderId)));

			GetObjectData();
		}

		/// <summary>
		/// Initializes the report overview.
		/// </summary>
		/// <param name="authObjId">The authorization obj id.</param>
		/// <param name="reportId">The report id.</param>
		public void InitializeReportOverview(Guid authObjId, Guid reportId)
		{
			_initializeType = InitializeType.Report;

			Clear();

			_authObj = new CosObject(authObjId, GetAuthorizationObjectName(authObjId));
			// The report's parent folders and its catalog are found later by GetParentObjects,
			// which starts from _report.
			_report = new CosObject(reportId, GetReportName(reportId));

			GetObjectData();
		}


		/// <summary>
		/// Order matters. Groups must be known before total control and the role lookups, and roles
		/// before the role mapping. Applications and permissions must be loaded before the
		/// permission matrix is sized with their counts.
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
		/// Same order as GetCosData, with GetParentObjects added so the folder chain and _object
		/// exist before the object roles and permissions are read.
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
		/// Returns the Name column of the authorization object, or an empty string when no row
		/// matches the id.
		/// </summary>
		private string GetAuthorizationObjectName(Guid authorizationId)
		{
			string result = string.Empty;

			// register in case module not started regular
			try
			{
                ((DWCoreDataObject)_data).RegisterAuthorizationObjectInternal(authorizationId.ToString().ToUpper());
			}
			catch (Exception) { }

			// Any exception from the registration call above, including a failed cast when _data
			// is not a DWCoreDataObject, is swallowed, so this lookup always runs.
			using (DataTable data = _data.SelectObject(ObjectAuthorization, authorizationId.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					result = data.Rows[0][Name].ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// Like the other plain name lookups below, this returns the Name column of the first
		/// matching row, or an empty string when the id is not found.
		/// </summary>
		private string GetProjectName(Guid projectId)
		{
			string result = string.Empty;
			using (DataTable data = _data.SelectObject(ObjectProject, projectId.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					result = data.Rows[0][Name].ToString();
				}
			}
			return result;
		}

		private string GetAleaName(Guid aleaId)
		{
			string result = string.Empty;
			using (DataTable data = _data.SelectObject(ObjectAlea, aleaId.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					result = data.Rows[0][Name].ToString();
				}
			}
			return result;
		}

		private string GetCatalogName(Guid catalogId)
		{
			string result = string.Empty;
			using (DataTable data = _data.SelectObject(ObjectCatalog, catalogId.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					result = data.Rows[0][Name].ToString();
				}
			}
			return result;
		}

		private string GetDashboardCatalogName(Guid catalogId)
		{
			string result = string.Empty;
			using (DataTable data = _data.SelectObject(ObjectDashboardCatalog, catalogId.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					result = data.Rows[0][Name].ToString();
				}
			}
			return result;
		}

		private string GetConsolidationName(Guid consolidationId)
		{
			string result = string.Empty;
			using (DataTable data = _data.SelectObject(ObjectConsolidation, consolidationId.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					result = data.Rows[0][Name].ToString();
				}
			}
			return result;
		}

		private string GetVfName(Guid visualFrameworkId)
		{
			string result = string.Empty;
			using (DataTable data = _data.SelectObject(ObjectVisualFramework, visualFrameworkId.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					result = data.Rows[0][Name].ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// Folder and report names prefer the localized shared string named by
		/// IDProjectNameSharedString. The Name column is used when that id is null or empty, or
		/// when the lookup returns null or an empty string.
		/// </summary>
		private string GetFolderName(Guid folderId)
		{
			string result = string.Empty;
			using (DataTable data = _data.SelectObject(ObjectFolder, folderId.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					bool hasName = false;
					if (!(data.Rows[0][IdSharedString] is DBNull))
					{
						string id = data.Rows[0][IdSharedString].ToString();
						if (id.Length > 0)
						{
							result = _data.GetStringValue(id, _culture);
							if (result != null)
							{
								hasName = result.Length > 0;
							}
						}
					}
					if (!hasName)
					{
						result = data.Rows[0][Name].ToString();
					}
				}
			}
			return result;
		}

		private string GetReportName(Guid reportId)
		{
			string result = string.Empty;
			using (DataTable data = _data.SelectObject(ObjectReport, reportId.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					bool hasName = false;
					if (!(data.Rows[0][IdSharedString] is DBNull))
					{
						string id = data.Rows[0][IdSharedString].ToString();
						if (id.Length > 0)
						{
							result = _data.GetStringValue(id, _culture);
							if (result != null)
							{
								hasName = result.Length > 0;
							}
						}
					}
					if (!hasName)
					{
						result = data.Rows[0][Name].ToString();
					}
				}
			}
			return result;
		}

		private string GetHeaderlineName(HeadlineType headlineType)
		{
			string result = string.Empty;

			switch (headlineType)
			{
				case HeadlineType.UserGroupMapping:
					// _isUser chooses between the user-and-group caption and the group-only
					// caption.
					if (_isUser)
					{
						result = Strings_Controls.Cap_UserGroupRoleMapping;
					}
					else
					{
						result = Strings_Controls.Cap_GroupRoleMapping;
					}
					break;

				case HeadlineType.PermissionMapping:
					result = Strings_Controls.Cap_RolePermissionMapping;
					break;

				case HeadlineType.Result:
					result = Strings_Controls.Cap_PermissionResult;
					break;

				case HeadlineType.Unknown:
					result = string.Empty;
					break;
			}
			return result;
		}

		private string GetColumnHeaderName(ColumnHeaderType columnType)
		{
			string result = string.Empty;

			switch (columnType)
			{
				// Blank yields a single space rather than an empty string, so the value element
				// still carries text.
				case ColumnHeaderType.Blank:
					result = " ";
					break;

				case ColumnHeaderType.User:
					result = Strings_Controls.Cap_User;
					break;

				case ColumnHeaderType.Group:
					result = Strings_Controls.Cap_Group;
					break;

				case ColumnHeaderType.Roles:
					result = Strings_Controls.Cap_Roles;
					break;

				// COS is a fixed label, not taken from the localized strings.
				case ColumnHeaderType.Cos:
					result = "COS"; 
					break;

				case ColumnHeaderType.Project:
					result = Strings_Controls.Cap_Project;
					break;

				case ColumnHeaderType.Alea:
					result = Strings_Controls.Cap_AleaHeader;
					break;

				case ColumnHeaderType.Consolidation:
					result = Strings_Controls.Cap_ConsolidationHeader;
					break;

				case ColumnHeaderType.VisualFramework:
					result = Strings_Controls.Cap_VisualFrameworkHeader;
					break;

				case ColumnHeaderType.ReportCatalog:
					result = Strings_Controls.Cap_ReportingHeader;
					break;

				case ColumnHeaderType.DashboardCatalog:
					result = Strings_Controls.Cap_DashboardHeader;
					break;

				case ColumnHeaderType.Folder:
					result = Strings_Controls.Cap_ReportingFolder;
					break;

				case ColumnHeaderType.Report:
					result = Strings_Controls.Cap_ReportingReport;
					break;

				case ColumnHeaderType.Result:
					result = Strings_Controls.Cap_Result;
					break;

				case ColumnHeaderType.GeneralApplication:
					result = Strings_Controls.Cap_GeneralApplication;
					break;

				case ColumnHeaderType.Unknown:
					result = string.Empty;
					break;
			}
			return result;
		}



		/// <summary>
		/// Sets _hasTotalControl when the authorization object, or any of its groups, is assigned a
		/// repository role that grants the total control permission. Needs _groups filled first.
		/// </summary>
		private void GetTotalControl()
		{
			_hasTotalControl = false;

			string whereClause = string.Format(QueryAuthObjIdTotalControl, TotalControlPermission);

			// Each row pairs a repository role that has the total control permission with an
			// authorization object. Once a row matches the object or one of its groups, the flag
			// stays true and the scan stops.
			using (DataTable data = _data.SelectObjects(MapCosRoleAuth, whereClause, string.Empty, false))
			{
				for (int index = 0; index < data.Rows.Count; index++)
				{
					Guid authorizationId = DWConvertion.ToGuid(data.Rows[index][IdAuthorization].ToString());

					if (authorizationId == _authObj.Id)
					{
						_hasTotalControl = true;
					}
					else
					{
						for (int groupIndex = 0; groupIndex < _groups.Count; groupIndex++)
						{
							if (authorizationId == ((CosObject)_groups[groupIndex]).Id)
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

			_totalControl = null;
			// Also loads the total control permission itself with its localized name, using the
			// same true flag that GetPermissions uses for permission rows.
			using (DataTable data = _data.SelectObject(ObjectPermission, TotalControlPermission, true))
			{
				if (data.Rows.Count > 0)
				{
					_totalControl = new CosObject(DWConvertion.ToGuid(data.Rows[0][Id].ToString()), data.Rows[0][Name].ToString(), data.Rows[0][XmlDefinition].ToString(), _culture);
				}
			}
		}

		/// <summary>
		/// Reads the object's type record; a Type value of "1" marks a user. Any other value turns
		/// off both _isUser and the object's own column. Nothing changes when either row is
		/// missing.
		/// </summary>
		private void GetIsAuthorizationObjectAUser()
		{
			using (DataTable data = _data.SelectObject(ObjectAuthorization, _authObj.Id.ToString(), false))
			{
				if (data.Rows.Count > 0)
				{
					string type = data.Rows[0][IdAuthorizationType].ToString().ToUpper();
					using (DataTable dataType = _data.SelectObject(ObjectAuthorizationType, type, false))
					{
						if (dataType.Rows.Count > 0)
						{
							string typeValue = dataType.Rows[0][Type].ToString();
							_isUser = (typeValue == UserType);
							if (!_isUser)
							{
								_showUser = false;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Groups are keyed by name in a SortedList, so _groups ends up in name order. Two groups
		/// with the same name would make SortedList.Add throw.
		/// </summary>
		private void GetGroupsOfUser()
		{
			using (DataTable data = _data.GetAuthorizationGroups(_authObj.Id.ToString()))
			{
				SortedList list = new SortedList();
				foreach (DataRow dataRow in data.Rows)
				{
					Guid id = DWConvertion.ToGuid(dataRow[0].ToString());
					string name = GetAuthorizationObjectName(id);
					list.Add(name, new CosObject(id, name));
				}
				for (int index = 0; index < list.Count; index++)
				{
					_groups.Add(list.GetByIndex(index));
				}
			}
		}

		/// <summary>
		/// Roles of the top object that are available for this authorization object, sorted by name
		/// into _roles. A duplicate role name makes SortedList.Add throw.
		/// </summary>
		private void GetObjectRoles()
		{
			using (DataTable data = _data.GetModelRoles(_object.Id.ToString(), _authObj.Id.ToString()))
			{
				SortedList list = new SortedList();
				foreach (DataRow dataRow in data.Rows)
				{
					string name = dataRow[Name].ToString();
					list.Add(name, new CosObject(DWConvertion.ToGuid(dataRow[Id].ToString()), name));
				}
				for (int index = 0; index < list.Count; index++)
				{
					_roles.Add(list.GetByIndex(index));
				}
			}
		}

		/// <summary>
		/// Builds a quoted, comma-separated id list such as 'A','G1','G2' from the object and each
		/// of its groups, upper-cased. It then selects the repository roles assigned to any of
		/// them, in name order.
		/// </summary>
		private void GetCosRoles()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("'");
			builder.Append(_authObj.Id.ToString());
			builder.Append("'");
			for (int i = 0; i < _groups.Count; i++)
			{
				builder.Append(",'");
				builder.Append(((CosObject)_groups[i]).Id.ToString());
				builder.Append("'");
			}

			string whereClause = string.Format(QueryCosRoles, builder.ToString().ToUpper());

			using (DataTable data = _data.SelectObjects(ObjectCosRole, whereClause, string.Empty, false))
			{
				SortedList list = new SortedList();
				foreach (DataRow dataRow in data.Rows)
				{
					string name = dataRow[Name].ToString();
					list.Add(name, new CosObject(DWConvertion.ToGuid(dataRow[Id].ToString()), name));
				}
				for (int index = 0; index < list.Count; index++)
				{
					_roles.Add(list.GetByIndex(index));
				}
			}
		}

		/// <summary>
		/// Loads every registered application, sorted by name. _applicationIndex gives each one the
		/// slot index + 1, leaving slot 0 for permissions that hold for all applications. Example:
		/// applications B and A get slots A = 1 and B = 2.
		/// </summary>
		private void GetRegApplications()
		{
			using (DataTable data = _data.SelectObjects(ObjectRegapplication, string.Empty, string.Empty, false))
			{
				SortedList list = new SortedList();
				foreach (DataRow dataRow in data.Rows)
				{
					string name = dataRow[Name].ToString();
					list.Add(name, new CosObject(DWConvertion.ToGuid(dataRow[Id].ToString()), name));
				}
				for (int index = 0; index < list.Count; index++)
				{
					CosObject regApp = (CosObject)list.GetByIndex(index);
					_regApps.Add(regApp);
					_applicationIndex.Add(regApp.Id.ToString().ToUpper(), index + 1);
				}
			}
			// One extra slot for the general entry, which is always shown.
			_usedApplications = new bool[_applicationIndex.Count + 1];
			_usedApplications[0] = true;
		}

		/// <summary>
		/// Builds the folder chain for folder and report overviews. For the other overviews _report
		/// is null and _folders is empty, so nothing happens.
		/// </summary>
		private void GetParentObjects()
		{
			if (_report != null)
			{
				using (DataTable data = _data.SelectObject(ObjectReport, _report.Id.ToString(), false))
				{
					if (data.Rows.Count > 0)
					{
						Guid id = DWConvertion.ToGuid(data.Rows[0][IdParentFolder].ToString());
						_folders.Add(new CosObject(id, GetFolderName(id)));
					}
				}
			}
			// _folders grows while this loop runs, so each added parent is visited in turn until a
			// folder without a parent is reached; that folder's catalog becomes _object. The list
			// ends up ordered from the starting folder up to the root.
			if (_folders.Count > 0)
			{
				for (int index = 0; index < _folders.Count; index++)
				{
					using (DataTable data = _data.SelectObject(ObjectFolder, ((CosObject)_folders[index]).Id.ToString(), false))
					{
						if (data.Rows.Count > 0)
						{
							if (!(data.Rows[0][IdParentFolder] is DBNull))
							{
								Guid id = DWConvertion.ToGuid(data.Rows[0][IdParentFolder].ToString());
								_folders.Add(new CosObject(id, GetFolderName(id)));
							}
							else
							{
								Guid id = DWConvertion.ToGuid(data.Rows[0][IdCatalog].ToString());
								_object = new CosObject(id, GetCatalogName(id));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads all permission rows once and filters them in memory with DataTable.Select.
		/// </summary>
		private void GetPermissions()
		{
			using (DataTable data = _data.SelectObjects(ObjectPermission, string.Empty, string.Empty, true))
			{
				// The no-right and private folder permissions are kept aside by id, whatever the
				// overview type.
				string filter = string.Format(Filter1, Id, NoRightPermission);
				DataRow[] rows = data.Select(filter);
				if (rows.Length > 0)
				{
					_withoutRight = new CosObject(DWConvertion.ToGuid(rows[0][Id].ToString()), rows[0][Name].ToString(), rows[0][XmlDefinition].ToString(), _culture);
				}

				filter = string.Format(Filter1, Id, PrivateFolderPermission);
				rows = data.Select(filter);
				if (rows.Length > 0)
				{
					_privateFolder = new CosObject(DWConvertion.ToGuid(rows[0][Id].ToString()), rows[0][Name].ToString(), rows[0][XmlDefinition].ToString(), _culture);
				}

				// The permission type depends on the overview; report catalog, folder and report
				// overviews all use the catalog type.
				SortedList list = new SortedList();
				string typeValue = string.Empty;
				switch (_initializeType)
				{
					case InitializeType.Cos:
						typeValue = CosPermissionType;
						break;
					case InitializeType.Project:
						typeValue = ProjectPermissionType;
						break;
					case InitializeType.Alea:
						typeValue = AleaPermissionType;
						break;
					case InitializeType.Consolidation:
						typeValue = ConsolidationPermissionType;
						break;
					case InitializeType.VisualFramework:
						typeValue = VisualFrameworkPermissionType;
						break;
					case InitializeType.ReportCatalog:
					case InitializeType.Folder:
					case InitializeType.Report:
						typeValue = CatalogPermissionType;
						break;
					case InitializeType.DashboardCatalog:
						typeValue = DashboardCatalogPermissionType;
						break;
				}
				filter = string.Format(Filter1, Type, typeValue);
				rows = data.Select(filter);
				foreach (DataRow dataRow in rows)
				{
					Guid id = DWConvertion.ToGuid(dataRow[Id].ToString());
					string name = dataRow[Name].ToString();
					// The private folder permission is added to the sorted list only in folder and
					// report catalog overviews.
					if (id == _privateFolder.Id)
					{
						if (_initializeType == InitializeType.Folder || _initializeType == InitializeType.ReportCatalog)
						{
							list.Add(name, new CosObject(id, name, dataRow[XmlDefinition].ToString(), _culture));
						}
					}
					else
					{
						list.Add(name, new CosObject(id, name, dataRow[XmlDefinition].ToString(), _culture));
					}
				}




				// Every overview except Cos also lists permissions of the general object type,
				// merged into the same name-sorted list. A name already in the list would make
				// SortedList.Add throw.
				if (_initializeType != InitializeType.Cos)
				{
					filter = string.Format(Filter1, Type, ObjectPermissionType);
					rows = data.Select(filter);
					foreach (DataRow dataRow in rows)
					{
						Guid id = DWConvertion.ToGuid(dataRow[Id].ToString());
						string name = dataRow[Name].ToString();
						if (id == _privateFolder.Id)
						{
							if (_initializeType == InitializeType.Folder || _initializeType == InitializeType.ReportCatalog)
							{
								list.Add(name, new CosObject(id, name, dataRow[XmlDefinition].ToString(), _culture));
							}
						}
						else
						{
							list.Add(name, new CosObject(id, name, dataRow[XmlDefinition].ToString(), _culture));
						}
					}
				}

				// The three ad hoc permission ids are left out. The remaining permissions get
				// positions 0 to n-1 in name order, and _permissionsIndex maps each upper-case id
				// to its position.
				for (int index = 0; index < list.Count; index++)
				{
					CosObject permission = (CosObject)list.GetByIndex(index);
					if (permission.Id != new Guid(UseAdHocPermission)
					&&  permission.Id != new Guid(PublicAdHocPermission)
					&&  permission.Id != new Guid(PrivateAdHocPermission))
					{
						_permissions.Add(permission);
						_permissionsIndex.Add(permission.Id.ToString().ToUpper(), _permissions.Count - 1);
					}
				}
				// Sized by permission count and application slots; every cell stays false until
				// the mapping is rendered.
				_permissionResult = new bool[_permissions.Count, _applicationIndex.Count + 1];
			}
		}

		private void GetUserGroupToObjectRoleInfo()
		{
			// Marks which roles the object itself (row 0) and each of its groups (row g + 1) holds
			// on the top object.
			_authorizationRole = new bool[_groups.Count + 1, _roles.Count];

			// Role mappings are restricted to the roles of the top object. The loaded rows are
			// then filtered once per role and principal with upper-case ids.
			string keyWhereClause = string.Format(QueryObjectRoles, ((CosObject)_object).Id.ToString().ToUpper());
			using (DataTable data = _data.SelectObjects(MapObjectRoleAuth, keyWhereClause, string.Empty, false))
			{

				for (int roleIndex = 0; roleIndex < _roles.Count; roleIndex++)
				{
					string roleId = ((CosObject)_roles[roleIndex]).Id.ToString().ToUpper();

					string filter = string.Format(Filter2, IdRole, roleId, IdAuthorization, _authObj.Id.ToString().ToUpper());
					{
						DataRow[] rows = data.Select(filter);
						if (rows.Length > 0)
						{
							_authorizationRole[0, roleIndex] = true;
						}
						for (int authorizationIndex = 0; authorizationIndex < _groups.Count; authorizationIndex++)
						{
							string authId = ((CosObject)_groups[authorizationIndex]).Id.ToString().ToUpper();
							filter = string.Format(Filter2, IdRole, roleId, IdAuthorization, authId);
							rows = data.Select(filter);
							if (rows.Length > 0)
							{
								_authorizationRole[authorizationIndex + 1, roleIndex] = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as GetUserGroupToObjectRoleInfo but for repository roles. The whole mapping table
		/// is loaded and filtered in memory.
		/// </summary>
		private void GetUserGroupToCosRoleInfo()
		{
			_authorizationRole = new bool[_groups.Count + 1, _roles.Count];

			using (DataTable data = _data.SelectObjects(MapCosRoleAuth, string.Empty, string.Empty, false))
			{

				for (int roleIndex = 0; roleIndex < _roles.Count; roleIndex++)
				{
					string roleId = ((CosObject)_roles[roleIndex]).Id.ToString().ToUpper();

					string filter = string.Format(Filter2, IdRepositoryRole, roleId, IdAuthorization, _authObj.Id.ToString().ToUpper());
					{
						DataRow[] rows = data.Select(filter);
						if (rows.Length > 0)
						{
							_authorizationRole[0, roleIndex] = true;
						}
						for (int authorizationIndex = 0; authorizationIndex < _groups.Count; authorizationIndex++)
						{
							string authId = ((CosObject)_groups[authorizationIndex]).Id.ToString().ToUpper();
							filter = string.Format(Filter2, IdRepositoryRole, roleId, IdAuthorization, authId);
							rows = data.Select(filter);
							if (rows.Length > 0)
							{
								_authorizationRole[authorizationIndex + 1, roleIndex] = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills _treeRolePermission for object overviews in five passes. They cover direct
		/// permissions on the top object, role permissions on the top object with their application
		/// limits, direct permissions on each folder and on the report, and role permissions on
		/// each folder and on the report.
		/// </summary>
		private void GetObjectPermissionInfo()
		{
			// One level for the top object, one per folder and one for the report. Example: two
			// folders and a report give 4 levels.
			int dim0Length = 1 + _folders.Count;
			if (_report != null)
			{
				dim0Length = dim0Length + 1;
			}
			_treeRolePermission = new bool[dim0Length, _roles.Count + 1, _permissions.Count, _applicationIndex.Count + 1];
			_maxLevelOfPermission = new int[_roles.Count + 1];
			// -1 means no permission was found for that column at any level.
			for (int index = 0; index < _maxLevelOfPermission.Length; index++)
			{
				_maxLevelOfPermission[index] = -1;
			}

			// Direct permissions of the authorization object on the top object go to level 0,
			// column 0, general application slot.
			string whereClause = string.Format(Query2, IdProjectModel, ((CosObject)_object).Id.ToString().ToUpper(), IdAuthorization, _authObj.Id.ToString().ToUpper());
			int index0;
			int index1;
			using (DataTable data = _data.SelectObjects(MapObjectUserPerm, whereClause, string.Empty, false))
			{
				index0 = 0;
				index1 = 0;
				foreach (DataRow dataRow in data.Rows)
				{
					string permId = dataRow[IdPermission].ToString().ToUpper();
					if (_permissionsIndex.ContainsKey(permId))
					{
						int permIndex = (int)_permissionsIndex[permId];
						_treeRolePermission[index0, index1, permIndex, 0] = true;
						_maxLevelOfPermission[index1] = index0;
					}
				}
			}

			// Role permissions on the top object. index1 is the role's column, one more than its
			// position in _roles.
			index1 = 0;
			for (int roleIndex = 0; roleIndex < _roles.Count; roleIndex++)
			{
				index1++;
				whereClause = string.Format(Query1, IdRole, ((CosObject)_roles[roleIndex]).Id.ToString().ToUpper());
				using (DataTable data = _data.SelectObjects(MapObjectRolePerm, whereClause, string.Empty, false))
				{
					index0 = 0;
					foreach (DataRow dataRow in data.Rows)
					{
						string rolePermId = dataRow[Id].ToString().ToUpper();
						string permId = dataRow[IdPermission].ToString().ToUpper();
						if (_permissionsIndex.ContainsKey(permId))
						{
							int permIndex = (int)_permissionsIndex[permId];
							// appIndex ends as the last matching application slot. If no
							// application row matches, it stays 0 and the permission is stored as
							// general. Example: a role permission limited to the applications in
							// slots 2 and 3 marks only those two slots.
							int appIndex = 0;
							whereClause = string.Format(Query1, IdObjectRolePerm, rolePermId);
							using (DataTable data2 = _data.SelectObjects(MapObjectRegPermApp, whereClause, string.Empty, false))
							{
								foreach (DataRow dataRow2 in data2.Rows)
								{
									string appId = dataRow2[IdRegApplication].ToString().ToUpper();
									if (_applicationIndex.ContainsKey(appId))
									{
										appIndex = (int)_applicationIndex[appId];
										_usedApplications[appIndex] = true;
										_treeRolePermission[index0, index1, permIndex, appIndex] = true;
									}
								}
							}
							if (appIndex == 0)
							{
								_treeRolePermission[index0, index1, permIndex, appIndex] = true;
							}
							_maxLevelOfPermission[index1] = index0;
						}
					}
				}
			}

			// Direct permissions per folder. _folders is walked from its end, the root, so level 1
			// is the root folder and the deepest folder gets the highest level.
			index0 = 0;
			index1 = 0;
			for (int folderIndex = _folders.Count - 1; folderIndex >= 0; folderIndex--)
			{
				index0++;
				whereClause = string.Format(Query2, IdFolderReport, ((CosObject)_folders[folderIndex]).Id.ToString().ToUpper(), IdAuthorization, _authObj.Id.ToString().ToUpper());
				using (DataTable data = _data.SelectObjects(MapFolderReportUserPerm, whereClause, string.Empty, false))
				{
					foreach (DataRow dataRow in data.Rows)
					{
						string permId = dataRow[IdPermission].ToString().ToUpper();
						if (_permissionsIndex.ContainsKey(permId))
						{
							int permIndex = (int)_permissionsIndex[permId];
							_treeRolePermission[index0, index1, permIndex, 0] = true;
							// For each column, levels are visited in ascending order, so the last
							// assignment leaves the deepest level holding a permission.
							_maxLevelOfPermission[index1] = index0;
						}
					}
				}
			}

			// The report sits one level below the deepest folder; index0 continues from the folder
			// loop.
			if (_report != null)
			{
				index0++;
				whereClause = string.Format(Query2, IdFolderReport, ((CosObject)_report).Id.ToString().ToUpper(), IdAuthorization, ((CosObject)_authObj).Id.ToString().ToUpper());
				using (DataTable data = _data.SelectObjects(MapFolderReportUserPerm, whereClause, string.Empty, false))
				{
					foreach (DataRow dataRow in data.Rows)
					{
						string permId = dataRow[IdPermission].ToString().ToUpper();
						if (_permissionsIndex.ContainsKey(permId))
						{
							int permIndex = (int)_permissionsIndex[permId];
							_treeRolePermission[index0, index1, permIndex, 0] = true;
							_maxLevelOfPermission[index1] = index0;
						}
					}
				}
			}

			// Role permissions per folder and on the report, with the same level numbering as
			// above. These entries always go to the general application slot.
			index1 = 0;
			for (int roleIndex = 0; roleIndex < _roles.Count; roleIndex++)
			{
				index1++;
				index0 = 0;
				for (int folderIndex = _folders.Count - 1; folderIndex >= 0; folderIndex--)
				{
					index0++;
					whereClause = string.Format(Query2, IdFolderReport, ((CosObject)_folders[folderIndex]).Id.ToString().ToUpper(), IdCatalogRole, ((CosObject)_roles[roleIndex]).Id.ToString().ToUpper());
					using (DataTable data = _data.SelectObjects(MapFolderReportRolePerm, whereClause, string.Empty, false))
					{
						foreach (DataRow dataRow in data.Rows)
						{
							string permId = dataRow[IdPermission].ToString().ToUpper();
							if (_permissionsIndex.ContainsKey(permId))
							{
								int permIndex = (int)_permissionsIndex[permId];
								_treeRolePermission[index0, index1, permIndex, 0] = true;
								_maxLevelOfPermission[index1] = index0;
							}
						}
					}
				}
				if (_report != null)
				{
					index0++;
					whereClause = string.Format(Query2, IdFolderReport, ((CosObject)_report).Id.ToString().ToUpper(), IdCatalogRole, ((CosObject)_roles[roleIndex]).Id.ToString().ToUpper());
					using (DataTable data = _data.SelectObjects(MapFolderReportRolePerm, whereClause, string.Empty, false))
					{
						foreach (DataRow dataRow in data.Rows)
						{
							string permId = dataRow[IdPermission].ToString().ToUpper();
							if (_permissionsIndex.ContainsKey(permId))
							{
								int permIndex = (int)_permissionsIndex[permId];
								_treeRolePermission[index0, index1, permIndex, 0] = true;
								_maxLevelOfPermission[index1] = index0;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Cos version of the matrix: a single level, with only role columns filled from the
		/// repository role permissions. Column 0 therefore keeps -1 in _maxLevelOfPermission.
		/// </summary>
		private void GetCosPermissionInfo()
		{
			int dim0Length = 1;
			_treeRolePermission = new bool[dim0Length, _roles.Count + 1, _permissions.Count, _applicationIndex.Count + 1];
			_maxLevelOfPermission = new int[_roles.Count + 1];
			for (int index = 0; index < _maxLevelOfPermission.Length; index++)
			{
				_maxLevelOfPermission[index] = -1;
			}


			int index1 = 0;
			for (int roleIndex = 0; roleIndex < _roles.Count; roleIndex++)
			{
				index1++;
				string whereClause = string.Format(Query1, IdRepositoryRole, ((CosObject)_roles[roleIndex]).Id.ToString().ToUpper());
				using (DataTable data = _data.SelectObjects(MapCosRolePerm, whereClause, string.Empty, false))
				{
					int index0 = 0;
					foreach (DataRow dataRow in data.Rows)
					{
						string rolePermId = dataRow[Id].ToString().ToUpper();
						string permId = dataRow[IdPermission].ToString().ToUpper();
						if (_permissionsIndex.ContainsKey(permId))
						{
							int permIndex = (int)_permissionsIndex[permId];
							// Same application rule as in GetObjectPermissionInfo: when no
							// application row matches, the permission is stored in the general
							// slot 0.
							int appIndex = 0;
							whereClause = string.Format(Query1, IdCosRolePerm, rolePermId);
							using (DataTable data2 = _data.SelectObjects(MapCosRegPermApp, whereClause, string.Empty, false))
							{
								foreach (DataRow dataRow2 in data2.Rows)
								{
									string appId = dataRow2[IdRegApplication].ToString().ToUpper();
									if (_applicationIndex.ContainsKey(appId))
									{
										appIndex = (int)_applicationIndex[appId];
										_usedApplications[appIndex] = true;
										_treeRolePermission[index0, index1, permIndex, appIndex] = true;
									}
								}
							}
							if (appIndex == 0)
							{
								_treeRolePermission[index0, index1, permIndex, appIndex] = true;
							}
							_maxLevelOfPermission[index1] = index0;
						}
					}
				}
			}

		}	// GetCosPermissionInfo

		/// <summary>
		/// The Create helpers wrap text in value and column tags. The text is inserted without
		/// escaping, so names come in already encoded by CosObject.Name.
		/// </summary>
		private string CreateValue(string text)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlValueStart);
			builder.Append(text);
			builder.Append(XmlValueStop);

			return builder.ToString();
		}

		private string CreateBoldValue(string text)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlValueStartBold);
			builder.Append(text);
			builder.Append(XmlValueStop);

			return builder.ToString();
		}

		/// <summary>
		/// An empty value carrying the showimage attribute; used for the checked cells in the
		/// mapping and result tables.
		/// </summary>
		private string CreateImageValue()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlValueStartImage);
			builder.Append(XmlValueStop);
			
			return builder.ToString();
		}

		private string CreateEmptyValue()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlValueEmpty);

			return builder.ToString();
		}

		private string CreateEmptyColumn()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlColumnStart);
            builder.Append(CreateEmptyValue());
			builder.Append(XmlColumnStop);

			return builder.ToString();
		}

		/// <summary>
		/// An empty column carrying the description attribute; used for the corner cells above the
		/// row headers.
		/// </summary>
		private string CreateDescriptionColumn()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlColumnGreyStart);
            builder.Append(CreateEmptyValue());
			builder.Append(XmlColumnStop);

			return builder.ToString();
		}

		private string CreateColumn(string text)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlColumnStart);
			builder.Append(CreateValue(text));
			builder.Append(XmlColumnStop);

			return builder.ToString();
		}

		private string CreateBoldColumn(string text)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlColumnStart);
			builder.Append(CreateBoldValue(text));
			builder.Append(XmlColumnStop);

			return builder.ToString();
		}

		private string CreateImageColumn()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlColumnStart);
			builder.Append(CreateImageValue());
			builder.Append(XmlColumnStop);

			return builder.ToString();
		}

		/// <summary>
		/// One column holding the type label and, when a name is given, the name as a second value
		/// in the same column.
		/// </summary>
		private string CreateColumnHeader(ColumnHeaderType columnType, string stringValue)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlColumnStart);
			if (columnType == ColumnHeaderType.Result)
			{
				builder.Append(CreateBoldValue(GetColumnHeaderName(columnType)));
			}
			else
			{
				builder.Append(CreateValue(GetColumnHeaderName(columnType)));
			}
			if (stringValue != null)
			{
				builder.Append(CreateValue(stringValue));
			}
			builder.Append(XmlColumnStop);

			return builder.ToString();
		}

		/// <summary>
		/// Two columns: the type label, then the name, or a single space when the name is null.
		/// Pairs with the two description columns at the top of a table.
		/// </summary>
		private string CreateRowHeader(ColumnHeaderType columnType, string stringValue)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlColumnStart);
			if (columnType == ColumnHeaderType.Result)
			{
				builder.Append(CreateBoldValue(GetColumnHeaderName(columnType)));
			}
			else
			{
				builder.Append(CreateValue(GetColumnHeaderName(columnType)));
			}
			builder.Append(XmlColumnStop);
			builder.Append(XmlColumnStart);
			if (stringValue != null)
			{
				builder.Append(CreateValue(stringValue));
			}
			else
			{
				builder.Append(CreateValue(" "));
			}
			builder.Append(XmlColumnStop);

			return builder.ToString();
		}

		/// <summary>
		/// A single-column row header, used by the Cos overview, which has no object name.
		/// </summary>
		private string CreateRowHeader(ColumnHeaderType columnType)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlColumnStart);
			if (columnType == ColumnHeaderType.Result)
			{
				builder.Append(CreateBoldValue(GetColumnHeaderName(columnType)));
			}
			else
			{
				builder.Append(CreateValue(GetColumnHeaderName(columnType)));
			}
			builder.Append(XmlColumnStop);

			return builder.ToString();
		}

		private string CreateHeadline(string text)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlHeadLinesStart);
			builder.Append(text);
			builder.Append(XmlHeadLinesStop);

			return builder.ToString();
		}

		/// <summary>
		/// Renders one cell for level dim1 and column dim2. General permissions are listed by name,
		/// and application-limited ones as Name (App1,App2). A dim1 of -1, which the result row
		/// passes for a column with no permissions, is read as level 0.
		/// </summary>
		private string CreateColumnValues(int dim1, int dim2)
		{
			if (dim1 == -1)
			{
				dim1 = 0;
			}
			// When this level is the column's deepest level with a permission, its values are bold
			// and are copied into _permissionResult. This is the only place that fills that array.
			bool columnHasResult = (_maxLevelOfPermission[dim2] == dim1);
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlColumnStart);
			bool isAnyValue = false;
			for (int index0 = 0; index0 < _permissions.Count; index0++)
			{
				string permName = ((CosObject)_permissions[index0]).Name;
				// A general permission is shown once by name, and its application-specific
				// entries, if any, are not listed.
				if (_treeRolePermission[dim1, dim2, index0, 0])
				{
					isAnyValue = true;
					if (columnHasResult)
					{
						_permissionResult[index0, 0] = true;
						builder.Append(CreateBoldValue(permName));
					}
					else
					{
						builder.Append(CreateValue(permName));
					}
				}
				else
				{
					bool addPermissionName = true;
					StringBuilder sb = new StringBuilder();
					// Example: permission Read limited to applications A and C becomes "Read
					// (A,C)".
					for (int index = 1; index < _regApps.Count + 1; index++)
					{
						if (_treeRolePermission[dim1, dim2, index0, index])
						{
							isAnyValue = true;
							if (addPermissionName)
							{
								addPermissionName = false;
								sb.Append(permName);
								sb.Append(" (");
							}
							else
							{
								sb.Append(",");
							}
							sb.Append(((CosObject)_regApps[index - 1]).Name);
							if (columnHasResult)
							{
								_permissionResult[index0, index] = true;
							}
						}
					}
					if (!addPermissionName)
					{
						sb.Append(")");
						if (columnHasResult)
						{
							builder.Append(CreateBoldValue(sb.ToString()));
						}
						else
						{
							builder.Append(CreateValue(sb.ToString()));
						}
					}
				}
			}
			// A cell with nothing set gets an empty value, so the column element is never empty.
			if (!isAnyValue)
			{
				builder.Append(CreateEmptyValue());
			}
			builder.Append(XmlColumnStop);

			return builder.ToString();
		}

		/// <summary>
		/// Builds one row per level: the top object first, then the folders from the root down,
		/// then the report. Each row has the object's column when _showUser is set, plus one column
		/// per role.
		/// </summary>
		private string CreateUserRolePermissionMapping()
		{
			StringBuilder builder = new StringBuilder();
			int index0 = 0;

			builder.Append(XmlRowStart);
			ColumnHeaderType headerType = ColumnHeaderType.Unknown;
			// Folder and report overviews label level 0 as a report catalog, because
			// GetParentObjects set _object to the catalog.
			switch (_initializeType)
			{
				case InitializeType.Cos:
					headerType = ColumnHeaderType.Cos;
					break;
				case InitializeType.Project:
					headerType = ColumnHeaderType.Project;
					break;
				case InitializeType.ReportCatalog:
				case InitializeType.Folder:
				case InitializeType.Report:
					headerType = ColumnHeaderType.ReportCatalog;
					break;
				case InitializeType.DashboardCatalog:
					headerType = ColumnHeaderType.DashboardCatalog;
					break;
				case InitializeType.Alea:
					headerType = ColumnHeaderType.Alea;
					break;
				case InitializeType.Consolidation:
					headerType = ColumnHeaderType.Consolidation;
					break;
				case InitializeType.VisualFramework:
					headerType = ColumnHeaderType.VisualFramework;
					break;
			}
			if (_initializeType != InitializeType.Cos)
			{
				// _object stays null in a folder or report overview when the folder chain ends
				// without a catalog; the header then shows a blank name.
				if (_object != null)
				{
					builder.Append(CreateRowHeader(headerType, _object.Name));
				}
				else
				{
					builder.Append(CreateRowHeader(headerType, null));
				}
			}
			else
			{
				builder.Append(CreateRowHeader(headerType));
			}
			if (_showUser)
			{
				builder.Append(CreateColumnValues(index0, 0));
			}
			for (int index1 = 0; index1 < _roles.Count; index1++)
			{
				builder.Append(CreateColumnValues(index0, index1 + 1));
			}
			builder.Append(XmlRowStop);

			// index0 continues upward from 0, matching the level numbering used when the matrix
			// was filled.
			for (int index = _folders.Count - 1; index >= 0; index--)
			{
				index0++;
				builder.Append(XmlRowStart);
				builder.Append(CreateRowHeader(ColumnHeaderType.Folder, ((CosObject)_folders[index]).Name));
				if (_showUser)
				{
					builder.Append(CreateColumnValues(index0, 0));
				}
				for (int index1 = 0; index1 < _roles.Count; index1++)
				{
					builder.Append(CreateColumnValues(index0, index1 + 1));
				}
				builder.Append(XmlRowStop);
			}

			if (_report != null)
			{
				index0++;
				builder.Append(XmlRowStart);
				builder.Append(CreateRowHeader(ColumnHeaderType.Report, _report.Name));
				if (_showUser)
				{
					builder.Append(CreateColumnValues(index0, 0));
				}
				for (int index = 0; index < _roles.Count; index++)
				{
					builder.Append(CreateColumnValues(index0, index + 1));
				}
				builder.Append(XmlRowStop);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Result row for folder and report overviews. Each column is rendered at its deepest
		/// level, so its cell shows the bold, effective permissions.
		/// </summary>
		private string CreateUserObjectRolePermissionResult()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(XmlRowStart);

			builder.Append(CreateRowHeader(ColumnHeaderType.Result, string.Empty));
			if (_showUser)
			{
				builder.Append(CreateColumnValues(_maxLevelOfPermission[0], 0));
			}
			for (int index = 0; index < _roles.Count; index++)
			{
				builder.Append(CreateColumnValues(_maxLevelOfPermission[index + 1], index + 1));
			}
			builder.Append(XmlRowStop);

			return builder.ToString();

		}

		public string GetUserGroupRoleMappingXml()
		{
			return GetUserGroupRoleMappingXml(false);
		}

		/// <summary>
		/// reduced drops the caption and keeps only the CosRoleSupremeAdministrator role columns.
		/// The same test is repeated for the header and every row so that cells stay aligned with
		/// their headers.
		/// </summary>
		internal string GetUserGroupRoleMappingXml(bool reduced)
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(XmlHeader);

			builder.Append(XmlDataStart);

			if (!reduced)
			{
				string headlineText = GetHeaderlineName(HeadlineType.UserGroupMapping);
				builder.Append(CreateHeadline(headlineText));
			}
			builder.Append(XmlRowsStart);

			builder.Append(XmlRowHeaderStart);
			// Two description columns cover the label and name columns of each row header below.
			builder.Append(CreateDescriptionColumn());
			builder.Append(CreateDescriptionColumn());

			bool isFirst = true;
			// Only the first role shown gets the Roles label; the others use a blank label above
			// their name.
			for (int roleIndex = 0; roleIndex < _roles.Count; roleIndex++)
			{
				if (!reduced || (((CosObject)_roles[roleIndex]).Id == CosRoleSupremeAdministrator))
				{
					if (isFirst)
					{
						builder.Append(CreateColumnHeader(ColumnHeaderType.Roles, ((CosObject)_roles[roleIndex]).Name));
						isFirst = false;
					}
					else
					{
						builder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ((CosObject)_roles[roleIndex]).Name));
					}
				}
			}
			builder.Append(XmlRowStop);

			builder.Append(XmlRowStart);
			// Row 0 of _authorizationRole belongs to the authorization object itself; group rows
			// follow in _groups order.
			if (_isUser)
			{
				builder.Append(CreateRowHeader(ColumnHeaderType.User, _authObj.Name));
			}
			else
			{
				builder.Append(CreateRowHeader(ColumnHeaderType.Group, _authObj.Name));
			}

			for (int roleIndex = 0; roleIndex < _roles.Count; roleIndex++)
			{
				if (!reduced || (((CosObject)_roles[roleIndex]).Id == CosRoleSupremeAdministrator))
				{
					if (_authorizationRole[0, roleIndex])
					{
						builder.Append(CreateImageColumn());
					}
					else
					{
						builder.Append(CreateEmptyColumn());
					}
				}
			}
			builder.Append(XmlRowStop);

			for (int authorizationIndex = 0; authorizationIndex < _groups.Count; authorizationIndex++)
			{
				builder.Append(XmlRowStart);
				builder.Append(CreateRowHeader(ColumnHeaderType.Group, ((CosObject)_groups[authorizationIndex]).Name));
				for (int roleIndex = 0; roleIndex < _roles.Count; roleIndex++)
				{
					if (!reduced || (((CosObject)_roles[roleIndex]).Id == CosRoleSupremeAdministrator))
					{
						if (_authorizationRole[authorizationIndex + 1, roleIndex])
						{
							builder.Append(CreateImageColumn());
						}
						else
						{
							builder.Append(CreateEmptyColumn());
						}
					}
				}
				builder.Append(XmlRowStop);
			}
			builder.Append(XmlRowsStop);

			builder.Append(XmlDataStop);

			return builder.ToString();
		}

		/// <summary>
		/// Builds the role/permission table for the current overview. Calling it also fills
		/// _permissionResult, which GetPermissionResultXml reads.
		/// </summary>
		public string GetUserRolePermissionMappingXml()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(XmlHeader);
			builder.Append(XmlDataStart);

			string headlineText = GetHeaderlineName(HeadlineType.PermissionMapping);
			builder.Append(CreateHeadline(headlineText));

			builder.Append(XmlRowsStart);

			builder.Append(XmlRowHeaderStart);
			builder.Append(CreateDescriptionColumn());
			// The Cos row header has one column instead of two, so one description column is left
			// out to keep the header aligned.
			if (_initializeType != InitializeType.Cos)
			{
				builder.Append(CreateDescriptionColumn());
			}
			if (_showUser)
			{
				builder.Append(CreateColumnHeader(ColumnHeaderType.User, _authObj.Name));
			}
			for (int roleIndex = 0; roleIndex < _roles.Count; roleIndex++)
			{
				if (roleIndex == 0)
				{
					builder.Append(CreateColumnHeader(ColumnHeaderType.Roles, ((CosObject)_roles[roleIndex]).Name));
				}
				else
				{
					builder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ((CosObject)_roles[roleIndex]).Name));
				}
			}
			builder.Append(XmlRowStop);

			switch (_initializeType)
			{
				case InitializeType.Cos:
				case InitializeType.Project:
				case InitializeType.Alea:
				case InitializeType.Consolidation:
				case InitializeType.VisualFramework:
				case InitializeType.ReportCatalog:
				case InitializeType.DashboardCatalog:
					builder.Append(CreateUserRolePermissionMapping());
					break;

				// Folder and report overviews add a result row that shows each column's deepest
				// level.
				case InitializeType.Folder:
				case InitializeType.Report:
					builder.Append(CreateUserRolePermissionMapping());
					builder.Append(CreateUserObjectRolePermissionResult());
					break;
			}
			builder.Append(XmlRowsStop);

			builder.Append(XmlDataStop);

			return builder.ToString();
		}

		/// <summary>
		/// Builds the effective permission table: a general Result column and one column per used
		/// application. It reads _permissionResult, so without an earlier
		/// GetUserRolePermissionMappingXml call on this instance only total control can check a
		/// cell.
		/// </summary>
		public string GetPermissionResultXml()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(XmlHeader);
			builder.Append(XmlDataStart);

			string headlineText = GetHeaderlineName(HeadlineType.Result);
			builder.Append(CreateHeadline(headlineText));

			builder.Append(XmlRowsStart);

			builder.Append(XmlRowHeaderStart);
			builder.Append(XmlColumnStart);
			builder.Append(XmlValueStart);
			builder.Append(Strings_Controls.Sso_Node_PermissionsFolder);
			builder.Append(XmlValueStop);
			builder.Append(XmlColumnStop);
			builder.Append(XmlColumnStart);
			builder.Append(XmlValueStart);
			builder.Append(Strings_Controls.Cap_Result);
			builder.Append(XmlValueStop);
			builder.Append(XmlColumnStop);
			for (int index = 1; index < _regApps.Count + 1; index++)
			{
				if (_usedApplications[index])
				{
					builder.Append(XmlColumnStart);
					builder.Append(XmlValueStart);
					builder.Append(((CosObject)_regApps[index - 1]).Name);
					builder.Append(XmlValueStop);
					builder.Append(XmlColumnStop);
				}
			}
			builder.Append(XmlRowStop);

			for (int permIndex = 0; permIndex < _permissions.Count; permIndex++)
			{
                // the 'No right' permission is not shown in the result
                if (((CosObject)_permissions[permIndex]).Id != _withoutRight.Id) {
                    builder.Append(XmlRowStart);
                    builder.Append(XmlColumnStart);
                    string permName = ((CosObject)_permissions[permIndex]).Name;
                    builder.Append(CreateBoldValue(permName));
                    builder.Append(XmlColumnStop);
                    // Total control checks every cell of the row.
                    if (_permissionResult[permIndex, 0] || _hasTotalControl) {
                        builder.Append(CreateImageColumn());
                    } else {
                        builder.Append(CreateEmptyColumn());
                    }
            
                    for (int index = 1; index < _regApps.Count + 1; index++) {
                        if (_usedApplications[index]) {
                            // An application cell is checked for an application-specific result, a
                            // general result or total control.
                            if (_permissionResult[permIndex, index] || _permissionResult[permIndex, 0] || _hasTotalControl) {
                                builder.Append(CreateImageColumn());
                            } else {
                                builder.Append(CreateEmptyColumn());
                            }
                        }
                    }
                    builder.Append(XmlRowStop);
                }
			}

			builder.Append(XmlRowsStop);

			builder.Append(XmlDataStop);

			return builder.ToString();
		}

		/// <summary>
		/// Returns null for the Cos overview or when total control is not set. Otherwise it builds
		/// a separate Cos overview for the same authorization object and returns that instance's
		/// reduced user/group role mapping, leaving this instance's state unchanged.
		/// </summary>
		public string GetUserGroupRoleMappingSupremeAdminXml()
		{
			string result = null;

			if (_initializeType != InitializeType.Cos && _hasTotalControl)
			{
				PermissionDerivation permissionDerivation = new PermissionDerivation(_data);
				permissionDerivation.InitializeCosOverview(_authObj.Id);
				result = permissionDerivation.GetUserGroupRoleMappingXml(true);
			}

			return result;
		}
	}
}
