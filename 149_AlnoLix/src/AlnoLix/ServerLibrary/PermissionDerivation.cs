/*
 * Builds XML tables that explain which permissions an authorization object (a user or a group)
 * receives, either from repository roles (the COS view) or for one project, Alea, consolidation,
 * visual framework, report catalog, report folder or report. One of the public Initialize methods
 * must run first. It clears the previous state, names the authorization object and the target, and
 * runs a fixed chain of Get* steps. These load groups, roles, registered applications and
 * permissions through IDWCoreDataObject into indexed lists and bool arrays held in fields. The XML
 * builders then read those arrays, but GetUserRolePermissionMappingXML also marks the final
 * per-permission results in m_PermissionResult, which GetPermissionResultXML reads, so that call
 * must come first. Names pass through the nested CosObject, which HTML-encodes them, while
 * PermissionXML picks a culture-specific display name out of a permission's XML definition.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// All state lives in instance fields that each Initialize call rebuilds, so an instance always
    /// reports on the last object it was initialized for; GetUserGroupRoleMappingSupremeAdminXML
    /// builds a second instance to get the repository-role view next to an object view.
    /// </summary>
    public class PermissionDerivation
    {
        #region MemberVariables

        // the data object
        private IDWCoreDataObject	m_Data;
        /// <summary>
        /// Culture name read once from the data object; it selects resource strings, the
        /// shared-string names of folders and reports, and permission display names.
        /// </summary>
        private string m_Culture = String.Empty;

        // Constants
            // Objects
        private const string		OBJECT_AUTHORIZATION				= "AuthorizationObject";
        /// <summary>
        /// Object type names handed to SelectObject and SelectObjects of the data object; the
        /// mapping names further down are passed the same way to read link tables.
        /// </summary>
        private const string		OBJECT_AUTHORIZATIONTYPE			= "AuthorizationObjectType";
        private const string		OBJECT_REPORT				    	= "ReportingReport";
        private const string		OBJECT_FOLDER				    	= "ReportingFolder";
        private const string		OBJECT_CATALOG					    = "Reporting";
        private const string		OBJECT_CONSOLIDATION				= "ApplicationBookingStore";
        private const string		OBJECT_VISUALFRAMEWORK				= "VisualFramework";
        private const string		OBJECT_PROJECT						= "Project";
        private const string		OBJECT_ALEA							= "Alea";
        private const string		OBJECT_PERMISSION					= "Permission";
        private const string		OBJECT_REGAPPLICATION				= "RegisterredApplication";
        private const string		OBJECT_COSROLE						= "RepositoryRole";

            // Mappings
        private const string		MAP_OBJECTROLEAUTH					= "ModelRoleAuthorizationObject";
        private const string		MAP_OBJECTUSERPERM					= "ProjectOrModelUserPermission";
        private const string		MAP_OBJECTROLEPERM					= "ProjectOrModelRolePermission";
        private const string		MAP_FOLDERREPORT_ROLEPERM			= "ReportingObjectRolePermission";
        private const string		MAP_FOLDERREPORT_USERPERM			= "ReportingObjectUserPermission";
        /// <summary>
        /// Links authorization objects to repository roles; GetTotalControl reads only the links
        /// picked by its query, while GetUserGroupToCOSRoleInfo loads the table whole and filters
        /// in memory.
        /// </summary>
        private const string		MAP_COSROLEAUTH						= "AuthorizationObjectRepositoryRole";
        private const string		MAP_COSROLEPERM						= "RepositoryRolePermission";
        /// <summary>
        /// Registered-application links of repository-role permissions, read by
        /// GetCOSPermissionInfo; the next constant holds the same kind of links for object-role
        /// permissions, read by GetObjectPermissionInfo.
        /// </summary>
        private const string		MAP_COSREGPERMAPP					= "RegisterredRolePermission";
        private const string		MAP_OBJECTREGPERMAPP				= "RegisterredModelRolePermission";


            // Columns in the table of the tree above
        private const string		IDPARENTFOLDER						= "IDReportingParentFolder";
        /// <summary>
        /// Column names read from the rows the data object returns; the same names are put into the
        /// QUERY and FILTER strings below.
        /// </summary>
        private const string		IDCATALOG							= "IDReporting";
        private const string		IDPROJECT							= "IDProject";
        private const string		IDROLE								= "IDRole";
        private const string		IDREPOSITORYROLE					= "IDRepositoryRole";
        private const string		IDAUTHORIZATION						= "IDAuthorizationObject";
        private const string		IDAUTHORIZATIONTYPE					= "IDAuthorizationObjectType";
        private const string		IDFOLDER_REPORT						= "IDFolderReport";
        private const string		IDCATALOGROLE						= "IDModelRole";
        private const string		IDPERMISSION						= "IDPermission";
        private const string		IDREGAPPLICATION					= "IDRegisterredApplication";
        private const string		IDPROJECT_MODEL						= "IDProjectOrModel";
        private const string		IDOBJECTROLEPERM					= "IDRolePerm";
        private const string		IDCOSROLEPERM						= "IDRepositoryRolePermission";
        private const string		ID									= "ID";
        private const string		NAME								= "Name";
        private const string		TYPE								= "Type";
        private const string		XMLDEFINITION						= "XMLDefinition";
        private const string		IDSHAREDSTRING					    = "IDProjectNameSharedString";

            // Permissions
        private const string		NORIGHT_PERMISSION					= "5D5AFDFB-A7C0-4367-9A29-6B8FB8CA1510";
        /// <summary>
        /// Permission ids are compared as these upper-case GUID strings in DataTable filters and as
        /// Guid values elsewhere; GetPermissions lists this permission only in folder and catalog
        /// overviews.
        /// </summary>
        private const string		PRIVATEFOLDER_PERMISSION			= "B3078E6E-0072-48AD-9DEF-15E6E95D76E0";
        private const string		TOTALCONTROL_PERMISSION				= "C8E8B35B-F918-4EC0-91D1-C6FD87683B62";
        /// <summary>
        /// This id and the two below are dropped from m_Permissions in GetPermissions, so none of
        /// the three shows up in any table built from that list.
        /// </summary>
        private const string		USEADHOC_PERMISSION					= "8A6FA59F-BC1D-4EA4-9255-67E15C1E5338";
        private const string		PRIVATEADHOC_PERMISSION				= "B3078E6E-0072-48AD-9DEF-15E6E95D76E0";
        private const string		PUBLICADHOC_PERMISSION				= "DAC22F4B-BDAB-4161-BE57-71173EF3C8A2";

            // PermissionType
        private const string		COS_PERMISSIONTYPE					= "C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F";
        /// <summary>
        /// The type matching the overview is always listed; this object type is added to every
        /// overview except COS.
        /// </summary>
        private const string		OBJECT_PERMISSIONTYPE				= "2B0A30EA-E817-419A-9F18-067F9B658AA0";
        private const string		PROJECT_PERMISSIONTYPE				= "BC499A06-9120-40FF-A14B-30AA5A199554";
        private const string		ALEA_PERMISSIONTYPE					= "9B23562E-BE72-4CDF-A97C-D5CD65660D8C";
        private const string		CONSOLIDATION_PERMISSIONTYPE		= "F5C5D539-D8E6-42A6-8364-BB9C5DF012BF";
        private const string		VISUALFRAMEWORK_PERMISSIONTYPE		= "F03C8294-E44A-47E1-9866-4710CDD8E61C";
        /// <summary>
        /// One permission type serves report catalog, folder and report overviews alike.
        /// </summary>
        private const string		CATALOG_PERMISSIONTYPE				= "D0EBF788-393A-4C4D-997F-99B022538488";
            // Types
        private const string		USER_TYPE							= "1";
        private const string		GROUP_TYPE							= "2";

            // Queries
        private const string		QUERY_OBJECTROLES					= "@@IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel = '{0}')";
        /// <summary>
        /// {0} takes the quoted, comma-separated id list built in GetCOSRoles; the other markers in
        /// these strings are passed on to the data layer as they stand.
        /// </summary>
        private const string		QUERY_COSROLES						= "@@ID in (select IDRole from cRoleAuthObj #NOLOCKHINT# where IDAuthObj in ({0}))";
        /// <summary>
        /// GetTotalControl formats this with TOTALCONTROL_PERMISSION to pick the role links whose
        /// role holds that permission.
        /// </summary>
        private const string		QUERY_AUTHOBJID_TOTALCONTROL		= "IDRole in (select IDRole from cRolePerm #NOLOCKHINT# where IDPerm = '{0}')";

        /// <summary>
        /// QUERY strings are conditions sent to SelectObjects, FILTER strings are DataTable.Select
        /// expressions run on rows already loaded; both take a column name and then its value, in
        /// pairs.
        /// </summary>
        private const string		QUERY1						        = "@@{0}='{1}'";
        private const string		QUERY2						        = "@@{0}='{1}' and @@{2}='{3}'";
        private const string		FILTER1						        = "{0}='{1}'";
        private const string		FILTER2						        = "{0}='{1}' and {2}='{3}'";

            // Xml
        private const string		XML_HEADER					        = "<?xml version=\"1.0\"?>";
        /// <summary>
        /// Together these build a document made of a data element, an optional header, then rows,
        /// each row holding columns, each column holding value elements; the first row of each
        /// table carries the header attribute.
        /// </summary>
        private const string		XML_DATASTART				        = "<data>";
        private const string		XML_DATASTOP					    = "</data>";
        private const string		XML_HEADLINESTART				    = "<header>";
        private const string		XML_HEADLINESTOP				    = "</header>";
        private const string		XML_ROWSSTART				        = "<rows>";
        private const string		XML_ROWSSTOP					    = "</rows>";
        private const string		XML_ROWSTART					    = "<row><columns>";
        private const string		XML_ROWHEADERSTART				    = "<row header=\"1\"><columns>";
        private const string		XML_ROWSTOP					        = "</columns></row>";
        private const string		XML_COLUMNSTART				        = "<column>";
        /// <summary>
        /// The description attribute marks the empty cells above the row-label columns in a header
        /// row.
        /// </summary>
        private const string		XML_COLUMNGREYSTART			        = "<column description=\"1\">";
        private const string		XML_COLUMNSTOP				        = "</column>";
        private const string		XML_VALUESTART				        = "<value>";
        /// <summary>
        /// Bold marks the Result label and the permissions that count as the final result;
        /// showimage marks a checked cell and carries no text.
        /// </summary>
        private const string		XML_VALUESTARTBOLD			        = "<value bold=\"1\">";
        private const string		XML_VALUESTARTIMAGE			        = "<value showimage=\"1\">";
        private const string		XML_VALUESTOP					    = "</value>";
        private const string		XML_VALUEEMPTY				        = "<value/>";
        private const string		XML_YES						        = "&#x2713;";

        // The authentication the derivation is to be done for
        private CosObject			m_AuthObj					        = null;
        // Groups where the user is a member of
        private ArrayList			m_Groups					        = new ArrayList();
        // Roles the properties of m_AuthObj and its Groups
        private ArrayList			m_Roles						        = new ArrayList();
        /// <summary>
        /// Indexed [holder, role]: holder 0 is m_AuthObj itself and holder g+1 is m_Groups[g]; an
        /// entry is true when that holder is linked to the role at the same index in m_Roles.
        /// </summary>
        private bool[,]				m_AuthorizationRole			        = null;
        // Is the AuthorizationObject a user or a group
        private bool				m_bIsUser					        = true;
        /// <summary>
        /// Whether the permission tables get a column for m_AuthObj's own permissions; it is turned
        /// off for groups and for the COS overview.
        /// </summary>
        private bool				m_bShowUser					        = true;
        // the applications that the roles belong to
        private ArrayList			m_RegApps					        = new ArrayList();
        /// <summary>
        /// Maps an application id, as an upper-case string, to its index in the application
        /// dimension of the arrays; index 0 is the general application, so registered applications
        /// start at 1 in name order.
        /// </summary>
        private SortedList			m_ApplicationIndex			        = new SortedList();
        /// <summary>
        /// One flag per application index; index 0 is set at allocation, any other once some role
        /// permission is registered in that application. GetPermissionResultXML shows only flagged
        /// application columns.
        /// </summary>
        private bool[]				m_UsedApplications			        = null;

        // The object the derivation is done for
        private CosObject			m_Object					        = null;
        // A list of the folders till the top of the tree
        private ArrayList			m_Folders					        = new ArrayList();
        // The report if needed
        private CosObject			m_Report					        = null;
        // Don't show the nonactive permissions
        private CosObject			m_NoRight					        = null;
        // Don't show the private folder
        private CosObject			m_PrivateFolder				        = null;

        // Has it a total control permission
        private bool				m_HasTotalControl			        = false;
        /// <summary>
        /// The total-control permission with its localized name, filled by GetTotalControl; null
        /// when that permission row is missing.
        /// </summary>
        private CosObject			m_TotalControl				        = null;

        // The permissions
        private ArrayList			m_Permissions				        = new ArrayList();
        // We need that for the array m_TreeRolePermission
        private SortedList			m_PermissionsIndex			        = new SortedList();

        // userPermissions, rolePermission, permissions
        private bool[,,,]			m_TreeRolePermission		        = null;
        // the last line per role
        private int[]				m_MaxLevelOfPermission		        = null;
        // the permissions per role and application
        private bool[,]				m_PermissionResult			        = null;

        // the type of overview that should be generated
        private InitializeType      m_InitializeType                    = InitializeType.Unknown;


        // the types of headlines
        private enum HeadlineType
        {
            /// <summary>
            /// Unknown gives an empty caption in GetHeaderlineName; each other member selects the
            /// caption of one of the three tables.
            /// </summary>
            Unknown,
            UserGroupMapping,
            PermissionMapping,
            Result,
        }
        // the types of columnheader
        private enum ColumnHeaderType
        {
            Unknown,
            /// <summary>
            /// Blank labels every role column after the first with a single space, so only the
            /// first role column shows the Roles caption.
            /// </summary>
            Blank,
            COS,
            User,
            Group,
            Roles,
            Project,
            Alea,
            Consolidation,
            VisualFramework,
            ReportCatalog,
            Folder,
            Report,
            Result,
            GeneralApplication,
        }

        // the allowed types for PermissionMA
        private enum InitializeType
        {
            /// <summary>
            /// Set by each Initialize method; it selects the permission type in GetPermissions, the
            /// first-row label and the row set in the XML builders.
            /// </summary>
            Unknown,
            COS,
            Project,
            Alea,
            Consolidation,
            VisualFramework,
            ReportCatalog,
            Folder,
            Report
        }


        /// <summary>
        /// In reduced mode GetUserGroupRoleMappingXML keeps only this role's column.
        /// </summary>
        private static Guid COSROLE_SUPREMEADMINISTRATOR = new Guid("3953A654-7DD2-4187-9ED0-83DFE731EE2C");

        #endregion MemberVariables


        #region ConstructKill
        /// <summary>
        /// Construction
        /// </summary>
        public PermissionDerivation(IDWCoreDataObject	DataObject)
        {
            // set variables
            m_Data				= DataObject;
            // Read once here, so the instance renders in whatever culture the data object reported
            // at construction.
            m_Culture           = m_Data.Culture();
            // clear for safety
            Clear();
        }
        // Clear for new permission derivation
        private void Clear()
        {
            // authentication
            m_AuthObj				= null;
            // Each Initialize method calls Clear before loading, so an instance can be reused:
            // collections are emptied in place and the derived arrays go back to null until the
            // Get* steps allocate them again.
            m_Groups.Clear();
            m_Roles.Clear();
            m_AuthorizationRole		= null;
            m_RegApps.Clear();
            m_ApplicationIndex.Clear();
            m_UsedApplications		= null;

            // object tree
            m_Object				= null;
            m_Folders.Clear();
            m_Report				= null;

            // permissions
            m_NoRight				= null;
            m_PrivateFolder			= null;
            m_TotalControl			= null;

            m_Permissions.Clear();
            m_PermissionsIndex.Clear();
            m_TreeRolePermission	= null;
            m_MaxLevelOfPermission	= null;

            m_PermissionResult		= null;
        }
        #endregion ConstructKill


        #region publicMethods
        /// <summary>
        /// Repository-wide overview: there is no target object, so m_Object stays null and only
        /// repository roles and COS-type permissions are loaded.
        /// </summary>
        public void InitializeCOSOverview(Guid AuthObjID)
        {
            // Clear does not reset m_InitializeType, so setting it before Clear is enough;
            // GetPermissions and the XML builders read it later.
            m_InitializeType = InitializeType.COS;
            Clear();

            m_AuthObj      = new CosObject(AuthObjID, GetAuthorizationObjectName(AuthObjID));
            m_Object       = null;
            // No user column in this view; GetCOSPermissionInfo fills only the role columns, value
            // 1 and up.
            m_bShowUser    = false;

            GetCOSData();
        }

        /// <summary>
        /// All object overviews share GetObjectData; they differ only in m_InitializeType and in
        /// how the target's name is looked up.
        /// </summary>
        public void InitializeProjectOverview(Guid AuthObjID, Guid ProjectID)
        {
            m_InitializeType = InitializeType.Project;
            Clear();
            m_AuthObj      = new CosObject(AuthObjID, GetAuthorizationObjectName(AuthObjID));
            m_Object       = new CosObject(ProjectID, GetProjectName(ProjectID));

            GetObjectData();
        }
        public void InitializeAleaOverview(Guid AuthObjID, Guid AleaID)
        {
            m_InitializeType = InitializeType.Alea;
            Clear();
            m_AuthObj      = new CosObject(AuthObjID, GetAuthorizationObjectName(AuthObjID));
            m_Object       = new CosObject(AleaID, GetAleaName(AleaID));

            GetObjectData();
        }
        public void InitializeReportCatalogOverview(Guid AuthObjID, Guid ReportCatalogID)
        {
            m_InitializeType = InitializeType.ReportCatalog;
            Clear();
            m_AuthObj      = new CosObject(AuthObjID, GetAuthorizationObjectName(AuthObjID));
            m_Object       = new CosObject(ReportCatalogID, GetCatalogName(ReportCatalogID));

            GetObjectData();
        }
        public void InitializeConsolidationOverview(Guid AuthObjID, Guid ConsolidationID)
        {
            m_InitializeType = InitializeType.Consolidation;
            Clear();
            m_AuthObj      = new CosObject(AuthObjID, GetAuthorizationObjectName(AuthObjID));
            m_Object       = new CosObject(ConsolidationID, GetConsolidationName(ConsolidationID));

            GetObjectData();
        }
        public void InitializeVisualFrameworkOverview(Guid AuthObjID, Guid vfID)
        {
            m_InitializeType = InitializeType.VisualFramework;
            Clear();
            m_AuthObj      = new CosObject(AuthObjID, GetAuthorizationObjectName(AuthObjID));
            m_Object       = new CosObject(vfID, GetVFName(vfID));

            GetObjectData();
        }
        /// <summary>
        /// The chosen folder goes in at index 0; m_Object stays null until GetParentObjects walks
        /// up to the catalog and sets it.
        /// </summary>
        public void InitializeReportFolderOverview(Guid AuthObjID, Guid ReportFolderID)
        {
            m_InitializeType = InitializeType.Folder;
            Clear();
            m_AuthObj      = new CosObject(AuthObjID, GetAuthorizationObjectName(AuthObjID));
            m_Folders.Add(new CosObject(ReportFolderID, GetFolderName(ReportFolderID)));

            GetObjectData();
        }
        /// <summary>
        /// Only the report is known here; GetParentObjects adds its parent folder, that folder's
        /// ancestors and finally the catalog as m_Object.
        /// </summary>
        public void InitializeReportOverview(Guid AuthObjID, Guid ReportID)
        {
            m_InitializeType = InitializeType.Report;

            Clear();
            m_AuthObj      = new CosObject(AuthObjID, GetAuthorizationObjectName(AuthObjID));
            m_Report       = new CosObject(ReportID, GetReportName(ReportID));

            GetObjectData();
        }
        #endregion publicMethods


        #region privateMethods
        #region getInformation
        /// <summary>
        /// Order matters: the user/group flag and groups come first because total control and role
        /// lookup check the groups, and applications are loaded before permissions because
        /// GetPermissions sizes m_PermissionResult from m_ApplicationIndex.
        /// </summary>
        private void GetCOSData()
        {
            GetIsAuthorizationObjectAUser();
            GetGroupsOfUser();
            GetTotalControl();
            GetRegApplications();
            GetCOSRoles();
            GetUserGroupToCOSRoleInfo();
            GetPermissions();
            GetCOSPermissionInfo();
        }
        // get all the information
        private void GetObjectData()
        {
            // Same chain as GetCOSData plus GetParentObjects, which must run before GetObjectRoles
            // because folder and report overviews only get m_Object from the parent walk.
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
        /// Registers the object with the data object first, then returns the Name column of its
        /// first row, or an empty string when the id has no row.
        /// </summary>
        private string GetAuthorizationObjectName(Guid AuthorizationID)
        {
            string	name = String.Empty;

            // make sure we're registered
            try
            {
                ((DWCoreDataObject)m_Data).RegisterAuthorizationObjectInternal(AuthorizationID.ToString().ToUpper());
            }
            catch(Exception ex)
            {
                // A failed registration, including a data object that is not a DWCoreDataObject,
                // is only written to debug output and the name lookup still runs.
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }

            // get the name
            using(DataTable objects = m_Data.SelectObject(OBJECT_AUTHORIZATION, AuthorizationID.ToString(), false))
            {
                if(objects.Rows.Count > 0)
                {
                    name = objects.Rows[0][NAME].ToString();
                }
            }
            return name;
        }
        /// <summary>
        /// Same pattern as the Alea, catalog, consolidation and visual framework lookups below:
        /// Name column of the first row, empty string when the id has no row.
        /// </summary>
        private string GetProjectName(Guid ProjectID)
        {
            string	name = String.Empty;

            // get the name
            using(DataTable	objects = m_Data.SelectObject(OBJECT_PROJECT, ProjectID.ToString(), false))
            {
                if(objects.Rows.Count > 0)
                {
                    name = objects.Rows[0][NAME].ToString();
                }
            }
            return name;
        }
        private string GetAleaName(Guid AleaID)
        {
            string	name = String.Empty;

            // get the name
            using(DataTable	objects = m_Data.SelectObject(OBJECT_ALEA, AleaID.ToString(), false))
            {
                if(objects.Rows.Count > 0)
                {
                    name = objects.Rows[0][NAME].ToString();
                }
            }
            return name;
        }
        private string GetCatalogName(Guid CatalogID)
        {
            string	name = String.Empty;

            // get the name
            using(DataTable	objects = m_Data.SelectObject(OBJECT_CATALOG, CatalogID.ToString(), false))
            {
                if(objects.Rows.Count > 0)
                {
                    name = objects.Rows[0][NAME].ToString();
                }
            }
            return name;
        }
        private string GetConsolidationName(Guid ConsolidationID)
        {
            string	name = String.Empty;

            // get the name
            using(DataTable	objects = m_Data.SelectObject(OBJECT_CONSOLIDATION, ConsolidationID.ToString(), false))
            {
                if(objects.Rows.Count > 0)
                {
                    name = objects.Rows[0][NAME].ToString();
                }
            }
            return name;
        }
        private string GetVFName(Guid vfID)
        {
            string	name = String.Empty;

            // get the name
            using(DataTable	objects = m_Data.SelectObject(OBJECT_VISUALFRAMEWORK, vfID.ToString(), false))
            {
                if(objects.Rows.Count > 0)
                {
                    name = objects.Rows[0][NAME].ToString();
                }
            }
            return name;
        }
        /// <summary>
        /// Prefers the localized shared string named by IDProjectNameSharedString in m_Culture; the
        /// plain Name column is used when that id is DBNull or empty, or when the lookup gives null
        /// or an empty string.
        /// </summary>
        private string GetFolderName(Guid FolderID)
        {
            string	name = String.Empty;

            // get the name
            using(DataTable	objects = m_Data.SelectObject(OBJECT_FOLDER, FolderID.ToString(), false))
            {
                if(objects.Rows.Count > 0)
                {
                    bool found = false;
                    if ((objects.Rows[0][IDSHAREDSTRING] is DBNull) == false)
                    {
                        string	value = objects.Rows[0][IDSHAREDSTRING].ToString();
                        if (value.Length > 0)
                        {
                            // A null or empty result leaves found false, so the fallback below
                            // still runs.
                            name = m_Data.GetStringValue(value, m_Culture);
                            if(name != null)
                                found = name.Length > 0;
                        }
                    }
                    if (found == false)
                    {
                        name = objects.Rows[0][NAME].ToString();
                    }
                }
            }
            return name;
        }
        /// <summary>
        /// Resolves the name the same way as GetFolderName: shared string in m_Culture first, Name
        /// column as fallback.
        /// </summary>
        private string GetReportName(Guid ReportID)
        {
            string	name = String.Empty;

            // get the name
            using(DataTable objects = m_Data.SelectObject(OBJECT_REPORT, ReportID.ToString(), false))
            {
                if(objects.Rows.Count > 0)
                {
                    bool found = false;
                    if ((objects.Rows[0][IDSHAREDSTRING] is DBNull) == false)
                    {
                        string	value = objects.Rows[0][IDSHAREDSTRING].ToString();
                        if (value.Length > 0)
                        {
                            name = m_Data.GetStringValue(value, m_Culture);
                            if(name != null)
                                found = name.Length > 0;
                        }
                    }
                    if (found == false)
                    {
                        name = objects.Rows[0][NAME].ToString();
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Picks the caption at the top of each table; the user-group mapping caption depends on
        /// whether m_AuthObj turned out to be a user or a group.
        /// </summary>
        private string  GetHeaderlineName(HeadlineType headlineType)
        {
            string	value = String.Empty;

            switch(headlineType)
            {
                case HeadlineType.UserGroupMapping:
                    if (m_bIsUser)
                    {
                        value = StringResource.Singleton.GetString("Cap_UserGroupRoleMapping", m_Culture);
                    }
                    else
                    {
                        value = StringResource.Singleton.GetString("Cap_GroupRoleMapping", m_Culture);
                    }
                    break;
                case HeadlineType.PermissionMapping:
                    value = StringResource.Singleton.GetString("Cap_RolePermissionMapping", m_Culture);
                    break;
                case HeadlineType.Result:
                    value = StringResource.Singleton.GetString("Cap_PermissionResult", m_Culture);
                    break;
                case HeadlineType.Unknown:
                    value = String.Empty;
                    break;
            }
            return value;
        }
        /// <summary>
        /// Gives the localized label for a row or column header from StringResource in m_Culture;
        /// Unknown and any unlisted value give an empty string.
        /// </summary>
        private string GetColumnHeaderName(ColumnHeaderType columnType)
        {
            string	value = String.Empty;

            switch(columnType)
            {
                case ColumnHeaderType.Blank:
                    // A single space rather than an empty string, so Blank headers still hold
                    // text.
                    value = " ";
                    break;
                case ColumnHeaderType.User:
                    value = StringResource.Singleton.GetString("Cap_User", m_Culture);
                    break;
                case ColumnHeaderType.Group:
                    value = StringResource.Singleton.GetString("Cap_Group", m_Culture);
                    break;
                case ColumnHeaderType.Roles:
                    value = StringResource.Singleton.GetString("Cap_Roles", m_Culture);
                    break;
                case ColumnHeaderType.COS:
                    // This label is a literal and is not localized.
                    value = "COS";
                    break;
                case ColumnHeaderType.Project:
                    value = StringResource.Singleton.GetString("Cap_Project", m_Culture);
                    break;
                case ColumnHeaderType.Alea:
                    value = StringResource.Singleton.GetString("Cap_AleaHeader", m_Culture);
                    break;
                case ColumnHeaderType.Consolidation:
                    value = StringResource.Singleton.GetString("Cap_ConsolidationHeader", m_Culture);
                    break;
                case ColumnHeaderType.VisualFramework:
                    value = StringResource.Singleton.GetString("Cap_VisualFrameworkHeader", m_Culture);
                    break;
                case ColumnHeaderType.ReportCatalog:
                    value = StringResource.Singleton.GetString("Cap_ReportingHeader", m_Culture);
                    break;
                case ColumnHeaderType.Folder:
                    value = StringResource.Singleton.GetString("Cap_ReportingFolder", m_Culture);
                    break;
                case ColumnHeaderType.Report:
                    value = StringResource.Singleton.GetString("Cap_ReportingReport", m_Culture);
                    break;
                case ColumnHeaderType.Result:
                    value = StringResource.Singleton.GetString("Cap_Result", m_Culture);
                    break;
                case ColumnHeaderType.GeneralApplication:
                    value = StringResource.Singleton.GetString("Cap_GeneralApplication", m_Culture);
                    break;
                case ColumnHeaderType.Unknown:
                    value = String.Empty;
                    break;
            }
            return value;
        }

        /// <summary>
        /// Sets m_HasTotalControl when m_AuthObj or one of its groups is linked to a role holding
        /// the total-control permission, then loads that permission's display object. The flag
        /// checks every cell of the result table and gates the supreme-administrator view.
        /// </summary>
        private void GetTotalControl()
        {
            m_HasTotalControl = false;

            string	condition = String.Format(QUERY_AUTHOBJID_TOTALCONTROL, TOTALCONTROL_PERMISSION);
            using(DataTable authRoles = m_Data.SelectObjects(MAP_COSROLEAUTH, condition, string.Empty, false))
            {
                for (int i = 0; i < authRoles.Rows.Count; i++)
                {
                    Guid id = DWConvertion.ToGuid(authRoles.Rows[i][IDAUTHORIZATION].ToString());
                    // A direct link of m_AuthObj counts, and so does a link of any group; this
                    // depends on GetGroupsOfUser having filled m_Groups first.
                    if(id == m_AuthObj.ID)
                    {
                        m_HasTotalControl = true;
                    }
                    else
                    {
                        for (int j = 0; j < m_Groups.Count; j++)
                        {
                            if(id == ((CosObject)m_Groups[j]).ID)
                            {
                                m_HasTotalControl = true;
                                break;
                            }
                        }
                        if(m_HasTotalControl)
                        {
                            break;
                        }
                    }
                }
            }
            // This part runs whether or not the flag was set; it reads the permission row by id.
            m_TotalControl = null;
            using(DataTable permissions = m_Data.SelectObject(OBJECT_PERMISSION, TOTALCONTROL_PERMISSION, true))
            {
                if(permissions.Rows.Count > 0)
                {
                    m_TotalControl = new CosObject(DWConvertion.ToGuid(permissions.Rows[0][ID].ToString()), permissions.Rows[0][NAME].ToString(), permissions.Rows[0][XMLDEFINITION].ToString(), m_Culture);
                }
            }
        }

        /// <summary>
        /// Follows the object's authorization type id to the type row and compares its Type value;
        /// if either row is missing, m_bIsUser and m_bShowUser keep their current values.
        /// </summary>
        private void GetIsAuthorizationObjectAUser()
        {
            using(DataTable userInformations = m_Data.SelectObject(OBJECT_AUTHORIZATION, m_AuthObj.ID.ToString(), false))
            {
                if(userInformations.Rows.Count > 0)
                {
                    string autID = userInformations.Rows[0][IDAUTHORIZATIONTYPE].ToString().ToUpper();
                    using(DataTable type = m_Data.SelectObject(OBJECT_AUTHORIZATIONTYPE, autID, false))
                    {
                        if(type.Rows.Count > 0)
                        {
                            string typeName = type.Rows[0][TYPE].ToString();
                            // Only USER_TYPE counts as a user; any other Type value makes the
                            // object a group.
                            m_bIsUser = typeName == USER_TYPE;

                            if(m_bIsUser == false)
                            {
                                // A group gets no own column in the permission tables, only its
                                // row in the user-group mapping table.
                                m_bShowUser = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills m_Groups with the groups that GetAuthorizationGroups returns for m_AuthObj, sorted
        /// by name; each name lookup also registers the group through GetAuthorizationObjectName.
        /// </summary>
        private void GetGroupsOfUser()
        {
            // get the groups of the user
            using(DataTable groups = m_Data.GetAuthorizationGroups(m_AuthObj.ID.ToString()))
            {
                SortedList		sortGroups = new SortedList();

                foreach(DataRow group in groups.Rows)
                {
                    // The first column of each returned row holds the group id.
                    Guid	groupID = DWConvertion.ToGuid(group[0].ToString());

                    string	name = GetAuthorizationObjectName(groupID);

                    // Keyed by name so groups come out in name order; SortedList.Add throws
                    // ArgumentException if two groups share a name.
                    sortGroups.Add(name, new CosObject(groupID, name));
                }
                for (int groupIndex = 0; groupIndex < sortGroups.Count; groupIndex++)
                {
                    m_Groups.Add((CosObject)sortGroups.GetByIndex(groupIndex));
                }
            }
        }
        /// <summary>
        /// Asks the data object for the roles of m_Object that apply to m_AuthObj and stores them
        /// in name order; SortedList.Add throws if two roles share a name.
        /// </summary>
        private void GetObjectRoles()
        {
            // get the roles which are available to this object for the user
            using(DataTable roles = m_Data.GetModelRoles(m_Object.ID.ToString(), m_AuthObj.ID.ToString()))
            {
                SortedList		sortRoles = new SortedList();

                foreach(DataRow role in roles.Rows)
                {
                    string	name = role[NAME].ToString();
                    sortRoles.Add(name, new CosObject(DWConvertion.ToGuid(role[ID].ToString()), name));
                }
                for (int roleIndex = 0; roleIndex < sortRoles.Count; roleIndex++)
                {
                    m_Roles.Add((CosObject)sortRoles.GetByIndex(roleIndex));
                }
            }
        }
        /// <summary>
        /// Loads the repository roles linked to m_AuthObj or any of its groups and appends them to
        /// m_Roles in name order.
        /// </summary>
        private void GetCOSRoles()
        {
            // get the roles which are availale to the user
            StringBuilder	authObjIDs = new StringBuilder();
            authObjIDs.Append("'");
            authObjIDs.Append(m_AuthObj.ID.ToString());
            authObjIDs.Append("'");
            for(int groupIndex = 0; groupIndex < m_Groups.Count; groupIndex++)
            {
                authObjIDs.Append(",'");
                authObjIDs.Append(((CosObject)m_Groups[groupIndex]).ID.ToString());
                authObjIDs.Append("'");
            }
            // For an object with two groups the list reads 'A','B','C' with the object's id first;
            // the whole list is upper-cased before it fills the IN clause.
            string	condition = string.Format(QUERY_COSROLES, authObjIDs.ToString().ToUpper());
            using(DataTable roles = m_Data.SelectObjects(OBJECT_COSROLE, condition, string.Empty, false))
            {
                SortedList		sortRoles = new SortedList();

                foreach(DataRow role in roles.Rows)
                {
                    string	name = role[NAME].ToString();
                    sortRoles.Add(name, new CosObject(DWConvertion.ToGuid(role[ID].ToString()), name));
                }
                for (int roleIndex = 0; roleIndex < sortRoles.Count; roleIndex++)
                {
                    m_Roles.Add((CosObject)sortRoles.GetByIndex(roleIndex));
                }
            }
        }
        /// <summary>
        /// Loads every registered application, sorts them by name and gives each an index starting
        /// at 1. For applications named B and A, A gets 1 and B gets 2, and m_UsedApplications has
        /// length 3.
        /// </summary>
        private void GetRegApplications()
        {
            // get the applications in which the rolepermissions are registerred as user
            using(DataTable	applications = m_Data.SelectObjects(OBJECT_REGAPPLICATION, string.Empty, string.Empty, false))
            {
                SortedList		sortApps = new SortedList();

                foreach(DataRow application in applications.Rows)
                {
                    string	name = application[NAME].ToString();
                    sortApps.Add(name, new CosObject(DWConvertion.ToGuid(application[ID].ToString()), name));
                }
                for(int appIndex = 0; appIndex < sortApps.Count; appIndex++)
                {
                    CosObject	app = (CosObject)sortApps.GetByIndex(appIndex);
                    m_RegApps.Add(app);
                    // appIndex + 1 keeps index 0 free for the general application in every array
                    // that has an application dimension.
                    m_ApplicationIndex.Add(app.ID.ToString().ToUpper(), appIndex + 1);
                }
            }
            // create helper
            m_UsedApplications = new bool[m_ApplicationIndex.Count + 1];
            m_UsedApplications[0] = true;   // general permission is always there
        }
        /// <summary>
        /// Builds the folder chain for folder and report overviews and sets m_Object to their
        /// catalog; for the other overviews m_Report is null and m_Folders empty, so nothing
        /// happens.
        /// </summary>
        private void GetParentObjects()
        {
            // if we have a report, get the folder beneath into the list and into select statement
            if(m_Report != null)
            {
                using(DataTable reports = m_Data.SelectObject(OBJECT_REPORT, m_Report.ID.ToString(), false))
                {
                    if(reports.Rows.Count > 0)
                    {
                        Guid	folderID = DWConvertion.ToGuid(reports.Rows[0][IDPARENTFOLDER].ToString());
                        m_Folders.Add(new CosObject(folderID, GetFolderName(folderID)));
                    }
                }
            }

            // if we have a folder, get the parents
            if(m_Folders.Count > 0)
            {
                // m_Folders grows inside this loop and Count is re-read each pass, so the walk
                // goes upward one parent at a time and ends with the list ordered from the nearest
                // folder to the top folder. If a folder row is missing the walk stops there.
                for(int i = 0; i < m_Folders.Count; i++)
                {
                    using(DataTable folders = m_Data.SelectObject(OBJECT_FOLDER, ((CosObject)m_Folders[i]).ID.ToString(), false))
                    {
                        if(folders.Rows.Count > 0)
                        {
                            // is there a higher level
                            if((folders.Rows[0][IDPARENTFOLDER] is DBNull) == false)
                            {
                                Guid	folderID = DWConvertion.ToGuid(folders.Rows[0][IDPARENTFOLDER].ToString());
                                m_Folders.Add(new CosObject(folderID, GetFolderName(folderID)));
                            }
                            else
                            {
                                // A folder with no parent is the top of the tree; its catalog
                                // becomes m_Object, which the later role and permission queries
                                // use.
                                Guid	catalogID = DWConvertion.ToGuid(folders.Rows[0][IDCATALOG].ToString());
                                m_Object = new CosObject(catalogID, GetCatalogName(catalogID));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads every permission once and filters in memory, keeping the types that fit the
        /// overview; the kept permissions form m_Permissions, ordered by the Name column. Also sets
        /// m_NoRight and m_PrivateFolder and allocates m_PermissionResult.
        /// </summary>
        private void GetPermissions()
        {
            string	filter;
            // load all relevant permissions. It is a shorter list which is sorted as we want it and that prevents us from databases which do not distinguish between different types of same name
            using(DataTable	permissions = m_Data.SelectObjects(OBJECT_PERMISSION, string.Empty, string.Empty, true))
            {
                // get information about the noright permission. It might not be available
                DataRow[]	rows;
                // Both special permissions are looked up before the type filter, so they are known
                // whatever type they belong to.
                filter = String.Format(FILTER1, ID, NORIGHT_PERMISSION);
                rows = permissions.Select(filter);
                if(rows.Length > 0)
                {
                    m_NoRight = new CosObject(DWConvertion.ToGuid(rows[0][ID].ToString()), rows[0][NAME].ToString(), rows[0][XMLDEFINITION].ToString(), m_Culture);
                }
                // get information about the privatefolder permission. It might not be available
                filter = String.Format(FILTER1, ID, PRIVATEFOLDER_PERMISSION);
                rows = permissions.Select(filter);
                if(rows.Length > 0)
                {
                    m_PrivateFolder = new CosObject(DWConvertion.ToGuid(rows[0][ID].ToString()), rows[0][NAME].ToString(), rows[0][XMLDEFINITION].ToString(), m_Culture);
                }

                // sort the permissions
                SortedList	permissionList = new SortedList();
                string		pType = string.Empty;
                // Unknown leaves pType empty, so the type filter below compares Type with an empty
                // string.
                switch (m_InitializeType)
                {
                    case InitializeType.COS:
                        pType = COS_PERMISSIONTYPE;
                        break;
                    case InitializeType.Project:
                        pType = PROJECT_PERMISSIONTYPE;
                        break;
                    case InitializeType.Alea:
                        pType = ALEA_PERMISSIONTYPE;
                        break;
                    case InitializeType.Consolidation:
                        pType = CONSOLIDATION_PERMISSIONTYPE;
                        break;
                    case InitializeType.VisualFramework:
                        pType = VISUALFRAMEWORK_PERMISSIONTYPE;
                        break;
                    case InitializeType.ReportCatalog:
                    case InitializeType.Folder:
                    case InitializeType.Report:
                        pType = CATALOG_PERMISSIONTYPE;
                        break;
                }

                filter = String.Format(FILTER1, TYPE, pType);
                rows = permissions.Select(filter);
                foreach(DataRow row in rows)
                {
					Guid	id = DWConvertion.ToGuid(row[ID].ToString());
					string	name = row[NAME].ToString();
                    // The private-folder permission is listed only for Folder and ReportCatalog
                    // overviews; in any other overview its row is skipped.
                    if(m_PrivateFolder != null && id == m_PrivateFolder.ID)
                    {
                        if(m_InitializeType == InitializeType.Folder || m_InitializeType == InitializeType.ReportCatalog)
                        {
                            permissionList.Add(name, new CosObject(id, name, row[XMLDEFINITION].ToString(), m_Culture));
                        }
                    }
                    else
                    {
                        permissionList.Add(name, new CosObject(id, name, row[XMLDEFINITION].ToString(), m_Culture));
                    }
                }

                // COS overviews list only COS-type permissions; every other overview adds the
                // object-type permissions to the same sorted list, and a Name already present
                // there makes SortedList.Add throw.
                if(m_InitializeType != InitializeType.COS)
                {
                    filter = String.Format(FILTER1, TYPE, OBJECT_PERMISSIONTYPE);
                    rows = permissions.Select(filter);
                    foreach(DataRow row in rows)
                    {
                        Guid	id = DWConvertion.ToGuid(row[ID].ToString());
                        string	name = row[NAME].ToString();
                        if(m_PrivateFolder != null && id == m_PrivateFolder.ID)
                        {
                            if(m_InitializeType == InitializeType.Folder || m_InitializeType == InitializeType.ReportCatalog)
                            {
                                permissionList.Add(name, new CosObject(id, name, row[XMLDEFINITION].ToString(), m_Culture));
                            }
                        }
                        else
                        {
                            permissionList.Add(name, new CosObject(id, name, row[XMLDEFINITION].ToString(), m_Culture));
                        }
                    }
                }


                // Fill up data structures
                for(int i = 0; i < permissionList.Count; i++)
                {
                    CosObject	cos = (CosObject)permissionList.GetByIndex(i);
                    // These ids are left out of m_Permissions, so they get no index and no row in
                    // any table.
                    if(cos.ID.Equals(new Guid(USEADHOC_PERMISSION)))
                    {
                        continue;
                    }
                    if(cos.ID.Equals(new Guid(PUBLICADHOC_PERMISSION)))
                    {
                        continue;
                    }
                    if(cos.ID.Equals(new Guid(PRIVATEADHOC_PERMISSION)))
                    {
                        continue;
                    }
                    // add it
                    m_Permissions.Add(cos);

                    
                    // The index maps the upper-case id string to the position in m_Permissions,
                    // which is the permission dimension of the arrays; ids read from link rows are
                    // upper-cased before lookup and unknown ids are ignored.
                    m_PermissionsIndex.Add(cos.ID.ToString().ToUpper(), m_Permissions.Count - 1);
                }
                // Sized [permissions, applications + 1], which needs m_ApplicationIndex to be
                // filled by GetRegApplications beforehand.
                m_PermissionResult = new bool[m_Permissions.Count, m_ApplicationIndex.Count + 1];
            }
        }
        /// <summary>
        /// Fills m_AuthorizationRole for object roles: for each role, row 0 says whether m_AuthObj
        /// itself is linked to it and row g+1 whether group g is. The link rows are loaded once and
        /// filtered in memory.
        /// </summary>
        private void GetUserGroupToObjectRoleInfo()
        {
            // to speed up
            m_AuthorizationRole = new bool[m_Groups.Count + 1, m_Roles.Count];
            // we should have some information


            // get the roles
            string	conditionProjectModel = String.Format(QUERY_OBJECTROLES, m_Object.ID.ToString().ToUpper());
            // The condition narrows the loaded links to roles tied to m_Object through the
            // subquery.
            using(DataTable	authRoles = m_Data.SelectObjects(MAP_OBJECTROLEAUTH, conditionProjectModel, string.Empty, false))
            {
                string		filterString;
                string		roleID, userID;
                // for all roles
                for(int roleIndex = 0; roleIndex < m_Roles.Count; roleIndex++)
                {
                    roleID = ((CosObject)m_Roles[roleIndex]).ID.ToString().ToUpper();
                    // is the user in relation
                    filterString = String.Format(FILTER2, IDROLE, roleID , IDAUTHORIZATION , m_AuthObj.ID.ToString().ToUpper());
                    // One in-memory filter per role and holder; any matching row marks the link,
                    // extra duplicates change nothing.
                    DataRow[] rows = authRoles.Select(filterString);
                    if(rows.Length > 0)
                    {
                        m_AuthorizationRole[0, roleIndex] = true;
                    }

                    // are any of the groups in relation
                    for(int groupIndex = 0; groupIndex < m_Groups.Count; groupIndex++)
                    {
                        // create name to look for here
                        userID = ((CosObject)m_Groups[groupIndex]).ID.ToString().ToUpper();

                        // is it there
                        filterString = String.Format(FILTER2, IDROLE, roleID, IDAUTHORIZATION, userID);
                        rows = authRoles.Select(filterString);
                        if(rows.Length > 0)
                        {
                            m_AuthorizationRole[groupIndex + 1, roleIndex] = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same filling as GetUserGroupToObjectRoleInfo, but for repository roles: the whole link
        /// table is loaded without a condition and matched on IDRepositoryRole instead of IDRole.
        /// </summary>
        private void GetUserGroupToCOSRoleInfo()
        {
            // to speed up
            m_AuthorizationRole = new bool[m_Groups.Count + 1, m_Roles.Count];
            // we should have some information

            // get the roles
            using(DataTable	authRoles = m_Data.SelectObjects(MAP_COSROLEAUTH, string.Empty, string.Empty, false))
            {
                string		filterString;
                string		roleID, userID;
                // for all roles
                for(int roleIndex = 0; roleIndex < m_Roles.Count; roleIndex++)
                {
                    roleID = ((CosObject)m_Roles[roleIndex]).ID.ToString().ToUpper();
                    // is the user in relation
                    filterString = String.Format(FILTER2, IDREPOSITORYROLE, roleID , IDAUTHORIZATION , m_AuthObj.ID.ToString().ToUpper());
                    // True when any row links this repository role to m_AuthObj directly.
                    DataRow[] rows = authRoles.Select(filterString);
                    if(rows.Length > 0)
                    {
                        m_AuthorizationRole[0, roleIndex] = true;
                    }

                    // are any of the groups in relation
                    for(int groupIndex = 0; groupIndex < m_Groups.Count; groupIndex++)
                    {
                        // create name to look for here
                        userID = ((CosObject)m_Groups[groupIndex]).ID.ToString().ToUpper();

                        // is it there
                        filterString = String.Format(FILTER2, IDREPOSITORYROLE, roleID, IDAUTHORIZATION, userID);
                        rows = authRoles.Select(filterString);
                        if(rows.Length > 0)
                        {
                            m_AuthorizationRole[groupIndex + 1, roleIndex] = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills m_TreeRolePermission as [level, holder, permission, application] for object
        /// overviews. Level 0 is the object itself, then the folders from the top down, then the
        /// report; holder 0 is m_AuthObj and holder r+1 is m_Roles[r].
        /// m_MaxLevelOfPermission[holder] ends at the deepest level where that holder has any
        /// permission.
        /// </summary>
        private void GetObjectPermissionInfo()
        {
	        int treeCount = 1 + m_Folders.Count;
	        if(m_Report != null)
	        {
		        treeCount++;
	        }
	        // Example: a report under two folders gives m_Folders of count 2, so treeCount is 1 +
	        // 2 + 1 = 4 levels, 0 to 3.
	        m_TreeRolePermission = new bool[treeCount, (m_Roles.Count + 1), m_Permissions.Count, (m_ApplicationIndex.Count + 1)];
	        m_MaxLevelOfPermission = new int[m_Roles.Count + 1];
	        for(int i = 0; i < m_MaxLevelOfPermission.Length; i++)
	        {
		        // -1 marks a holder with no permission at any level; CreateColumnValues then marks
		        // nothing as result for it.
		        m_MaxLevelOfPermission[i] = -1;
	        }

            // User	
            string			conditionUser = string.Format(QUERY2, IDPROJECT_MODEL, m_Object.ID.ToString().ToUpper(), IDAUTHORIZATION, m_AuthObj.ID.ToString().ToUpper());
            using(DataTable	permissions	= m_Data.SelectObjects(MAP_OBJECTUSERPERM, conditionUser, string.Empty, false))
            {
                int	permissionIndex;
                int tree        = 0;
                int value       = 0;
	            // Direct permissions of m_AuthObj on the object go to level 0, holder 0, general
	            // application only; an empty result leaves that slice false.
	            foreach(DataRow row in permissions.Rows)	// Loop through all, even if there are no rows
	            {
                    {
		                // fill the right array
                        string	newID = row[IDPERMISSION].ToString().ToUpper();
                        if(m_PermissionsIndex.ContainsKey(newID))
                        {
                            permissionIndex = (int)m_PermissionsIndex[newID];
                            m_TreeRolePermission[tree, value, permissionIndex, 0] = true;
                            // check if a new highest order has been set
                            m_MaxLevelOfPermission[value] = tree;
                        }
                    }
	            }
            }
	        // go through the roles
	        {
		        // value is the holder index; it starts at 0 and is raised before each role, so
		        // role r writes to holder r + 1.
		        int value = 0;

		        // userrolepermission
                for(int valueIndex = 0; valueIndex < m_Roles.Count; ++valueIndex)
                {
                    {
                        ++value;
                        // get the permission row groups
                        int tree = 0;
                        // All permissions held by the role at object level, one query per role.
                        string conditionRolePerm = String.Format(QUERY1, IDROLE, ((CosObject)m_Roles[valueIndex]).ID.ToString().ToUpper());
    			        using(DataTable	rolePermissions = m_Data.SelectObjects(MAP_OBJECTROLEPERM, conditionRolePerm, string.Empty, false))
                        {
				            int	permissionIndex;
                            foreach(DataRow rolePermission in rolePermissions.Rows)
				            {
					            string	rolePermID		= rolePermission[ID].ToString().ToUpper();
					            string	permissionID	= rolePermission[IDPERMISSION].ToString().ToUpper();
                                if(m_PermissionsIndex.ContainsKey(permissionID))
                                {
					                permissionIndex = (int)m_PermissionsIndex[permissionID];
                                    // Stays 0 when the role permission has no link to a known
                                    // registered application. Example: a permission linked to the
                                    // applications at indexes 1 and 2 sets those two cells and not
                                    // the general one; with no known link only the general cell is
                                    // set.
                                    int application = 0;						// enough to be done once = general application

					                string	conditionPermAppl = String.Format(QUERY1, IDOBJECTROLEPERM, rolePermID);
					                using(DataTable	modelRoleRegPermApp = m_Data.SelectObjects(MAP_OBJECTREGPERMAPP, conditionPermAppl, string.Empty, false))
					                {
						                foreach(DataRow application2 in modelRoleRegPermApp.Rows)
						                {
							                string applID = application2[IDREGAPPLICATION].ToString().ToUpper();
							                if(m_ApplicationIndex.ContainsKey(applID))
							                {
								                application											= (int)m_ApplicationIndex[applID];
								                m_UsedApplications[application]						= true;
								                m_TreeRolePermission[tree, value, permissionIndex, application] = true;
							                }
						                }
					                }
						            // permission where the permission is registered in general app
					                if(application == 0)
					                {
					                    // Reached only when no registered application matched, so
					                    // a permission is shown either per application or as
					                    // general, not both.
					                    m_TreeRolePermission[tree, value, permissionIndex, application]	= true;
					                }

					                // check if a new highest order has been set
					                m_MaxLevelOfPermission[value] = tree;
                                }
            	            }
                        }
                    }
                }

		        // for all the permissions of folders, beginning with the parent folder--> not in the tree
		        {
		            // Levels are counted again from 0 here; the loop raises tree before each
		            // folder, so folders start at level 1.
		            int tree = 0;
                    // folder permissions for the user
                    for(int folderIndex = m_Folders.Count - 1; folderIndex >= 0; folderIndex--)
                    {
		                // tree counts up while folderIndex counts down, so the top folder, the
		                // last in m_Folders, is level 1 and the folder nearest the target gets the
		                // highest folder level; CreateUserRolePermissionMapping emits rows in the
		                // same order.
		                ++tree;
                        value = 0;
                        string	conditionFolderPerm = String.Format(QUERY2, IDFOLDER_REPORT, ((CosObject)m_Folders[folderIndex]).ID.ToString().ToUpper(), IDAUTHORIZATION, m_AuthObj.ID.ToString().ToUpper());
    			        using(DataTable	folderUserPerm = m_Data.SelectObjects(MAP_FOLDERREPORT_USERPERM, conditionFolderPerm, string.Empty, false))
                        {
				            int permissionIndex;
                            foreach(DataRow folderUserPermRow in folderUserPerm.Rows)
				            {
					            string	newID = folderUserPermRow[IDPERMISSION].ToString().ToUpper();
                                if(m_PermissionsIndex.ContainsKey(newID))
                                {
                                    permissionIndex = (int)m_PermissionsIndex[newID];
					                // set that this permission occurs
					                m_TreeRolePermission[tree, value, permissionIndex, 0] = true;
					                // check if a new highest order has been set
					                m_MaxLevelOfPermission[value] = tree;
                                }
				            }
                        }
                    }
                    // folder on same level
                    if(m_Report != null)
                    {
		                // The report takes the level right after the last folder and, like the
		                // folders, gets direct user permissions for the general application only.
		                ++tree;
                        value = 0;
                        string	conditionReportPerm = String.Format(QUERY2, IDFOLDER_REPORT, m_Report.ID.ToString().ToUpper(), IDAUTHORIZATION, m_AuthObj.ID.ToString().ToUpper());
    			        using(DataTable	reportUserPerm = m_Data.SelectObjects(MAP_FOLDERREPORT_USERPERM, conditionReportPerm, string.Empty, false))
                        {
				            int permissionIndex;
                            foreach(DataRow reportUserPermRow in reportUserPerm.Rows)
				            {
					            string	newID = reportUserPermRow[IDPERMISSION].ToString().ToUpper();
                                if(m_PermissionsIndex.ContainsKey(newID))
                                {
                                    permissionIndex = (int)m_PermissionsIndex[newID];
					                // set that this permission occurs
					                m_TreeRolePermission[tree, value, permissionIndex, 0] = true;
					                // check if a new highest order has been set
					                m_MaxLevelOfPermission[value] = tree;
                                }
				            }
                        }
                    }
                }

                // folderrolepermission for all roles and the folders
                {
                    // Folder and report permissions of each role, general application only; holder
                    // numbering restarts so role r again writes to holder r + 1.
                    value = 0;
                    // for all roles
                    for(int valueIndex = 0; valueIndex < m_Roles.Count; ++valueIndex)
                    {
		                ++value;
                        int tree = 0;
                        // for all folders
                        for(int folderIndex = m_Folders.Count - 1; folderIndex >= 0; folderIndex--)
                        {
		                    ++tree;
						    // Role links are matched on IDModelRole in the same link table, where
						    // the user links above use IDAuthorizationObject.
						    string	conditionFolderPerm = String.Format(QUERY2, IDFOLDER_REPORT, ((CosObject)m_Folders[folderIndex]).ID.ToString().ToUpper(), IDCATALOGROLE, ((CosObject)m_Roles[valueIndex]).ID.ToString().ToUpper());
    					    using(DataTable	folderRolePerm = m_Data.SelectObjects(MAP_FOLDERREPORT_ROLEPERM, conditionFolderPerm, string.Empty, false))
                            {
					            int permissionIndex;
                                foreach(DataRow folderRolePermRow in folderRolePerm.Rows)
					            {
						            string newID = folderRolePermRow[IDPERMISSION].ToString().ToUpper();
                                    if(m_PermissionsIndex.ContainsKey(newID))
                                    {
                                        permissionIndex = (int)m_PermissionsIndex[newID];
						                m_TreeRolePermission[tree, value, permissionIndex, 0] = true;
						                m_MaxLevelOfPermission[value] = tree;
                                    }
					            }
                            }
                        }
                        // only show reports for non-projects
                        if(m_Report != null)
                        {
		                    ++tree;
						    string	conditionReportPerm = String.Format(QUERY2, IDFOLDER_REPORT, m_Report.ID.ToString().ToUpper(), IDCATALOGROLE, ((CosObject)m_Roles[valueIndex]).ID.ToString().ToUpper());
    					    using(DataTable	reportRolePerm = m_Data.SelectObjects(MAP_FOLDERREPORT_ROLEPERM, conditionReportPerm, string.Empty, false))
                            {
					            int permissionIndex;
                                foreach(DataRow reportRolePermRow in reportRolePerm.Rows)
					            {
						            string newID = reportRolePermRow[IDPERMISSION].ToString().ToUpper();
                                    if(m_PermissionsIndex.ContainsKey(newID))
                                    {
                                        permissionIndex = (int)m_PermissionsIndex[newID];
						                m_TreeRolePermission[tree, value, permissionIndex, 0] = true;
						                m_MaxLevelOfPermission[value] = tree;
                                    }
					            }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills m_TreeRolePermission for the COS overview with a single level 0, from
        /// repository-role permissions and their registered applications. Holder 0 and
        /// m_MaxLevelOfPermission[0] are left untouched, which matches m_bShowUser being false
        /// here.
        /// </summary>
        private void GetCOSPermissionInfo()
        {
	        int tree = 1;
	        // tree is 1 here only as the size of the level dimension; inside the loop it is reset
	        // to 0, the single level.
	        m_TreeRolePermission = new bool[tree, (m_Roles.Count + 1), m_Permissions.Count, (m_ApplicationIndex.Count + 1)];
	        m_MaxLevelOfPermission = new int[m_Roles.Count + 1];
	        for(int i = 0; i < m_MaxLevelOfPermission.Length; i++)
	        {
		        m_MaxLevelOfPermission[i] = -1;
	        }

		    // userrolepermission
		    {
			    int value = 0;
			    // go through the roles
			    for(int valueIndex = 0; valueIndex < m_Roles.Count; ++valueIndex)
			    {
				    ++value;
				    tree = 0;
				    // get the permission row groups
				    string	conditionRolePerm = String.Format(QUERY1, IDREPOSITORYROLE, ((CosObject)m_Roles[valueIndex]).ID.ToString().ToUpper());
				    using(DataTable	rolePermissions = m_Data.SelectObjects(MAP_COSROLEPERM, conditionRolePerm, string.Empty, false))
				    {
					    int  permissionIndex;
					    int  application;
					    foreach(DataRow rolePermission in rolePermissions.Rows)
					    {
						    string	rolePermID			= rolePermission[ID].ToString().ToUpper();
						    string	permissionID		= rolePermission[IDPERMISSION].ToString().ToUpper();
					        if(m_PermissionsIndex.ContainsKey(permissionID))
					        {
						        permissionIndex = (int)m_PermissionsIndex[permissionID];
						        // prepare for application
						        application = 0;						// enough to be done once = general application

						        // Need to get the applications to get the permission. There might be none and values are set to general application
						        string	conditionCOSrole = String.Format(QUERY1, IDCOSROLEPERM, rolePermID);
						        // Same application rule as in GetObjectPermissionInfo: cells are
						        // set per known registered application, and the general cell only
						        // when none matched.
						        using(DataTable	modelRoleRegPermApp = m_Data.SelectObjects(MAP_COSREGPERMAPP, conditionCOSrole, string.Empty, false))
						        {
							        foreach(DataRow application2 in modelRoleRegPermApp.Rows)
							        {
								        string applID = application2[IDREGAPPLICATION].ToString().ToUpper();
								        if(m_ApplicationIndex.ContainsKey(applID))
								        {
									        application											= (int)m_ApplicationIndex[applID];
									        m_UsedApplications[application]						= true;
									        m_TreeRolePermission[tree, value, permissionIndex, application] = true;
								        }
							        }
						        }
						        // permission where the permission is registered in general app
						        if(application == 0)
						        {
						            m_TreeRolePermission[tree, value, permissionIndex, application]	= true;
						        }

						        // check if a new highest order has been set
						        m_MaxLevelOfPermission[value] = tree;
					        }
				        }
				    }
			    }
            }
        }
        #endregion getInformation


        #region buildupByRows

        // create a single value
        private string CreateValue(string Text)
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_VALUESTART);
            // Text is inserted as it is; names from CosObject arrive HTML-encoded, while resource
            // strings are added without encoding.
            sb.Append(Text);
            sb.Append(XML_VALUESTOP);
            return sb.ToString();
        }
        private string CreateBoldValue(string Text)
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_VALUESTARTBOLD);
            sb.Append(Text);
            sb.Append(XML_VALUESTOP);
            return sb.ToString();
        }
        /// <summary>
        /// A checked cell: the showimage attribute on an empty value element carries the mark.
        /// </summary>
        private string CreateImageValue()
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_VALUESTARTIMAGE);
            sb.Append(XML_VALUESTOP);
            return sb.ToString();
        }
        private string CreateEmptyValue()
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_VALUEEMPTY);
            return sb.ToString();
        }
        // create a column without a value
        private string CreateEmptyColumn()
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_COLUMNSTART);
            sb.Append(CreateEmptyValue());
            sb.Append(XML_COLUMNSTOP);
            return sb.ToString();
        }
        /// <summary>
        /// Same empty cell as CreateEmptyColumn but flagged with the description attribute; header
        /// rows use it above the row-label columns.
        /// </summary>
        private string CreateDescriptionColumn()
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_COLUMNGREYSTART);
            sb.Append(CreateEmptyValue());
            sb.Append(XML_COLUMNSTOP);
            return sb.ToString();
        }
        private string CreateColumn(string Text)
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_COLUMNSTART);
            sb.Append(CreateValue(Text));
            sb.Append(XML_COLUMNSTOP);
            return sb.ToString();
        }
        private string CreateBoldColumn(string Text)
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_COLUMNSTART);
            sb.Append(CreateBoldValue(Text));
            sb.Append(XML_COLUMNSTOP);
            return sb.ToString();
        }
        private string CreateImageColumn()
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_COLUMNSTART);
            sb.Append(CreateImageValue());
            sb.Append(XML_COLUMNSTOP);
            return sb.ToString();
        }

        // create a column header
        private string CreateColumnHeader(ColumnHeaderType columnType, string stringValue)
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_COLUMNSTART);
            // The Result caption is bold, every other caption plain; the optional second value,
            // such as a role name, goes in the same column below the caption.
            if(columnType == ColumnHeaderType.Result)
            {
                sb.Append(CreateBoldValue(GetColumnHeaderName(columnType)));
            }
            else
            {
                sb.Append(CreateValue(GetColumnHeaderName(columnType)));
            }
            if(stringValue != null)
            {
                sb.Append(CreateValue(stringValue));
            }
            sb.Append(XML_COLUMNSTOP);
            return sb.ToString();
        }
        /// <summary>
        /// Writes two columns, the caption and the object's name, the latter a single space when
        /// null; the headers of these tables reserve two description columns to line up with it.
        /// </summary>
        private string CreateRowHeader(ColumnHeaderType columnType, string stringValue)
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_COLUMNSTART);
            if(columnType == ColumnHeaderType.Result)
            {
                sb.Append(CreateBoldValue(GetColumnHeaderName(columnType)));
            }
            else
            {
                sb.Append(CreateValue(GetColumnHeaderName(columnType)));
            }
            sb.Append(XML_COLUMNSTOP);
            sb.Append(XML_COLUMNSTART);
            if(stringValue != null)
            {
                sb.Append(CreateValue(stringValue));
            }
            else
            {
                sb.Append(CreateValue(" "));
            }
            sb.Append(XML_COLUMNSTOP);
            return sb.ToString();
        }
        /// <summary>
        /// One-column variant, used for the COS first row, which has no object name and only one
        /// description column in the header.
        /// </summary>
        private string CreateRowHeader(ColumnHeaderType columnType)
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_COLUMNSTART);
            if(columnType == ColumnHeaderType.Result)
            {
                sb.Append(CreateBoldValue(GetColumnHeaderName(columnType)));
            }
            else
            {
                sb.Append(CreateValue(GetColumnHeaderName(columnType)));
            }
            sb.Append(XML_COLUMNSTOP);
            return sb.ToString();
        }

        private string CreateHeadline(string Text)
        {
            StringBuilder sb= new StringBuilder();

            // build the data
            sb.Append(XML_HEADLINESTART);
            sb.Append(Text);
            sb.Append(XML_HEADLINESTOP);
            return sb.ToString();
        }


        /// <summary>
        /// Renders one cell for level Dim1 and holder Dim2: each permission set for the general
        /// application shows its name, otherwise the names of the applications it is set for in
        /// brackets, as in Name (A,B). At the holder's deepest level the entries are bold and
        /// copied into m_PermissionResult, which GetPermissionResultXML reads later.
        /// </summary>
        private string CreateColumnValues(int Dim1, int Dim2)
        {
	        // make dim1 always positive
	        if(Dim1 == -1)
	        {
		        // Maps a -1 level, a holder with no permission anywhere, to level 0; resultSet
		        // then compares -1 with 0 and stays false, so nothing is marked.
		        Dim1 = 0;
	        }
	        // see if we check the result
	        bool resultSet = m_MaxLevelOfPermission[Dim2] == Dim1;

	        // process all the permissions
            StringBuilder	sb	= new StringBuilder();
            sb.Append(XML_COLUMNSTART);
	        bool			found = false;
	        for(int Dim3 = 0; Dim3 < m_Permissions.Count; ++Dim3)
	        {
                // get the name of the permission
                string permName = ((CosObject)m_Permissions[Dim3]).Name;
		        // A general entry hides any application entries of the same permission at this
		        // level.
		        if(m_TreeRolePermission[Dim1, Dim2, Dim3, 0] == true)	// if valid on the gen layer
		        {
			        found = true;
			        // add the name
			        if(resultSet)	// only dark, if it is the final result
			        {
				        m_PermissionResult[Dim3, 0] = true;
                        sb.Append(CreateBoldValue(permName));
			        }
			        else
			        {
                        sb.Append(CreateValue(permName));
			        }
		        }
		        else
		        { 
			        bool first = true;
                    StringBuilder   appFound = new StringBuilder();

			        // Dim4 runs over the registered applications only; index 0, the general one,
			        // was handled above.
			        for(int Dim4 = 1; Dim4 < m_RegApps.Count + 1; ++Dim4)
                    {
				        if(m_TreeRolePermission[Dim1, Dim2, Dim3, Dim4] == true)
				        {
					        found = true;

					        if(first)
					        {
						        first = false;
						        appFound.Append(permName);
						        appFound.Append(" (");
					        }
					        else
					        {
						        appFound.Append(",");
					        }
					        appFound.Append(((CosObject)m_RegApps[Dim4 - 1]).Name);
					        if(resultSet)	// if the result is to be built
					        {
						        m_PermissionResult[Dim3, Dim4] = true;
					        }
				        }
			        }

			        if(first == false)	// some data have been found
			        {
				        appFound.Append(")");
				        if(resultSet)	// if result
				        {
                            sb.Append(CreateBoldValue(appFound.ToString()));
				        }
				        else
				        {
                            sb.Append(CreateValue(appFound.ToString()));
				        }
			        }
		        }
	        }
	        // when nothing has been found, we do not have to show words and use an empty field
	        if(found == false)
	        {
                // A cell with no permission at all gets one empty value so the column is never
                // empty.
                sb.Append(CreateEmptyValue());
	        }
    		sb.Append(XML_COLUMNSTOP);           

	        // return the row
	        return sb.ToString();
        }
        // user role permission mapping
        private string CreateUserRolePermissionMapping()
        {
	        // Writes one row per level in the same order GetObjectPermissionInfo numbered them:
	        // the object (or COS) at level 0, then folders from the top down, then the report.
	        // Each row has the user cell if shown and one cell per role.
	        StringBuilder sb = new StringBuilder();
	        int operation = 0;
            sb.Append(XML_ROWSTART);
            ColumnHeaderType    columnHeaderType = ColumnHeaderType.Unknown;
            switch (m_InitializeType)
            {
                case InitializeType.COS:
                    columnHeaderType = ColumnHeaderType.COS;
                    break;
                case InitializeType.Project:
                    columnHeaderType = ColumnHeaderType.Project;
                    break;
                case InitializeType.ReportCatalog:
                case InitializeType.Folder:
                case InitializeType.Report:
                    columnHeaderType = ColumnHeaderType.ReportCatalog;
                    break;
                case InitializeType.Alea:
                    columnHeaderType = ColumnHeaderType.Alea;
                    break;
                case InitializeType.Consolidation:
                    columnHeaderType = ColumnHeaderType.Consolidation;
                    break;
                case InitializeType.VisualFramework:
                    columnHeaderType = ColumnHeaderType.VisualFramework;
                    break;
            }
            // Object overviews label the first row with the object's name in a second column; COS
            // uses the one-column header to match its single description column.
            if (m_InitializeType != InitializeType.COS)
            {
                if (m_Object != null)
                {
                    sb.Append(CreateRowHeader(columnHeaderType, m_Object.Name));
                }
                else
                {
                    sb.Append(CreateRowHeader(columnHeaderType, null));
                }
            }
            else
            {
                sb.Append(CreateRowHeader(columnHeaderType));
            }
	        // The user cell is only written when the header has a user column, so holder 0 of a
	        // group or of COS never enters m_PermissionResult.
	        if(m_bShowUser)
	        {
		        sb.Append(CreateColumnValues(operation, 0));
	        }
	        for(int role = 0; role < m_Roles.Count; role++)
	        {
		        sb.Append(CreateColumnValues(operation, role + 1));
	        }
	        sb.Append(XML_ROWSTOP);
	        // objectfolders
            {
	            operation = 0;
                // Reverse walk so row numbers match tree levels: the top folder is operation 1.
                for(int folderIndex = m_Folders.Count - 1; folderIndex >= 0; folderIndex--)
                {
		            ++operation;
                    sb.Append(XML_ROWSTART);
                    sb.Append(CreateRowHeader(ColumnHeaderType.Folder, ((CosObject)m_Folders[folderIndex]).Name));
		            if(m_bShowUser)
		            {
			            sb.Append(CreateColumnValues(operation, 0));
		            }
		            for(int role = 0; role < m_Roles.Count; role++)
		            {
			            sb.Append(CreateColumnValues(operation, role + 1));
		            }
		            sb.Append(XML_ROWSTOP);
                }
	            // The report row follows the folders, with the next level number.
	            if(m_Report != null)
	            {
		            ++operation;
                    sb.Append(XML_ROWSTART);
                    sb.Append(CreateRowHeader(ColumnHeaderType.Report, m_Report.Name));
		            if(m_bShowUser)
		            {
			            sb.Append(CreateColumnValues(operation, 0));
		            }
		            for(int role = 0; role < m_Roles.Count; role++)
		            {
			            sb.Append(CreateColumnValues(operation, role + 1));
		            }
		            sb.Append(XML_ROWSTOP);
	            }
            }
	        return sb.ToString();
        }
        // permission result
        private string CreateUserObjectRolePermissionResult()
        {
	        // Extra Result row for folder and report overviews: each holder's cell shows its
	        // deepest level, so the row gathers what each holder ends up with.
	        StringBuilder sb = new StringBuilder();

            sb.Append(XML_ROWSTART);
            sb.Append(CreateRowHeader(ColumnHeaderType.Result, String.Empty));
	        if(m_bShowUser)
	        {
		        // The stored deepest level may be -1; CreateColumnValues maps that to level 0 and
		        // marks nothing.
		        sb.Append(CreateColumnValues(m_MaxLevelOfPermission[0], 0));
	        }
	        for(int role = 0; role < m_Roles.Count; role++)
	        {
		        sb.Append(CreateColumnValues(m_MaxLevelOfPermission[(role + 1)], role + 1));
	        }
	        sb.Append(XML_ROWSTOP);
	        return sb.ToString();
        }




        // create whole xml
        public string GetUserGroupRoleMappingXML()
        {
            // Full table with its headline; the internal overload with reduced set is used only
            // for the supreme-administrator view.
            return GetUserGroupRoleMappingXML(false);
        }
        /// <summary>
        /// Table of checks showing which of m_Roles are linked to m_AuthObj and to each of its
        /// groups, read from m_AuthorizationRole; with reduced set the headline is left out and
        /// only the supreme-administrator role column remains.
        /// </summary>
        internal string GetUserGroupRoleMappingXML(bool reduced)
        {
            StringBuilder	sb = new StringBuilder();

            // global data
            sb.Append(XML_HEADER);
            sb.Append(XML_DATASTART);

            // headline
            string	value;
            if(reduced == false)
            {
                value = GetHeaderlineName(HeadlineType.UserGroupMapping);
                sb.Append(CreateHeadline(value));
            }

            // global datarows
            sb.Append(XML_ROWSSTART);

            // heading
            sb.Append(XML_ROWHEADERSTART);
            // the description column
            sb.Append(this.CreateDescriptionColumn());
            // Two description cells line up with the two columns written by each CreateRowHeader
            // below.
            sb.Append(this.CreateDescriptionColumn());
            // the roles
            bool	first = true; 
            for(int j = 0; j < m_Roles.Count; j++)
            {
                // The same skip appears in all three role loops, so header and body cells stay
                // aligned.
                if((reduced == true) && (((CosObject)m_Roles[j]).ID != COSROLE_SUPREMEADMINISTRATOR))
                {
                    continue;
                }
                if(first == true)
                {
                    sb.Append(CreateColumnHeader(ColumnHeaderType.Roles, ((CosObject)m_Roles[j]).Name));
                    first = false;
                }
                else
                {
                    sb.Append(CreateColumnHeader(ColumnHeaderType.Blank, ((CosObject)m_Roles[j]).Name));
                }
            }
            sb.Append(XML_ROWSTOP);
            // the authorization object
            sb.Append(XML_ROWSTART);
            // The object's own row is labelled User or Group depending on its type, and reads
            // holder row 0 of m_AuthorizationRole.
            if(m_bIsUser)
            {
                sb.Append(CreateRowHeader(ColumnHeaderType.User, m_AuthObj.Name));
            }
            else
            {
                sb.Append(CreateRowHeader(ColumnHeaderType.Group, m_AuthObj.Name));
            }
            for(int j = 0; j < m_Roles.Count; j++)
            {
                if((reduced == true) && (((CosObject)m_Roles[j]).ID != COSROLE_SUPREMEADMINISTRATOR))
                {
                    continue;
                }
                if(m_AuthorizationRole[0, j])
                {
                    sb.Append(CreateImageColumn());
                }
                else
                {
                    sb.Append(CreateEmptyColumn());
                }
            }
            sb.Append(XML_ROWSTOP);

            // the authorization structure
            for(int i = 0; i < m_Groups.Count; i++)
            {
                sb.Append(XML_ROWSTART);
                sb.Append(CreateRowHeader(ColumnHeaderType.Group, ((CosObject)m_Groups[i]).Name));

                for(int j = 0; j < m_Roles.Count; j++)
                {
                    if((reduced == true) && (((CosObject)m_Roles[j]).ID != COSROLE_SUPREMEADMINISTRATOR))
                    {
                        continue;
                    }
                    // Group i reads holder row i + 1, because row 0 belongs to m_AuthObj.
                    if(m_AuthorizationRole[(i + 1), j])
                    {
                        sb.Append(CreateImageColumn());
                    }
                    else
                    {
                        sb.Append(CreateEmptyColumn());
                    }
                }
                sb.Append(XML_ROWSTOP);
            }

            sb.Append(XML_ROWSSTOP);
            sb.Append(XML_DATASTOP);

            return sb.ToString();
        }
        /// <summary>
        /// Table of the permissions each holder has at each level, built from m_TreeRolePermission.
        /// As it renders it also fills m_PermissionResult, so it must run before
        /// GetPermissionResultXML.
        /// </summary>
        public string GetUserRolePermissionMappingXML()
        {
            StringBuilder	sb = new StringBuilder();

            // global data
            sb.Append(XML_HEADER);
            sb.Append(XML_DATASTART);

            // headline
            string	value = GetHeaderlineName(HeadlineType.PermissionMapping);
            sb.Append(CreateHeadline(value));

            // global datarows
            sb.Append(XML_ROWSSTART);

            // heading
            sb.Append(XML_ROWHEADERSTART);
            // the description column
            sb.Append(this.CreateDescriptionColumn());
            // One description cell for COS, two otherwise, matching the row-header width
            // CreateUserRolePermissionMapping uses.
            if (m_InitializeType != InitializeType.COS)
            {
                sb.Append(this.CreateDescriptionColumn());
            }
            // the authorization object
            if(m_bShowUser)
            {
                // The user column header appears under the same condition as the user cells,
                // keeping columns aligned.
                sb.Append(CreateColumnHeader(ColumnHeaderType.User, m_AuthObj.Name));
            }
            // the roles
            for(int j = 0; j < m_Roles.Count; j++)
            {
                if(j == 0)
                {
                    sb.Append(CreateColumnHeader(ColumnHeaderType.Roles, ((CosObject)m_Roles[j]).Name));
                }
                else
                {
                    sb.Append(CreateColumnHeader(ColumnHeaderType.Blank, ((CosObject)m_Roles[j]).Name));
                }
            }
            sb.Append(XML_ROWSTOP);

            // Only folder and report overviews get the extra Result row; the other types have a
            // single level, where each row cell is already the result.
            switch(m_InitializeType)
            {
                case InitializeType.COS:
                case InitializeType.Project:
                case InitializeType.Alea:
                case InitializeType.Consolidation:
                case InitializeType.VisualFramework:
                case InitializeType.ReportCatalog:
                    sb.Append(CreateUserRolePermissionMapping());
                    break;
                case InitializeType.Folder:
                case InitializeType.Report:
                    sb.Append(CreateUserRolePermissionMapping());
                    sb.Append(CreateUserObjectRolePermissionResult());
                    break;
            }


            sb.Append(XML_ROWSSTOP);
            sb.Append(XML_DATASTOP);

            return sb.ToString();
        }
        /// <summary>
        /// Summary table: one row per permission except the no-right one, a general column and one
        /// column per application that any role permission used. Cells are checked from
        /// m_PermissionResult, so GetUserRolePermissionMappingXML must have run first or every cell
        /// is empty unless total control is set.
        /// </summary>
        public string GetPermissionResultXML()
        {
            StringBuilder	sb = new StringBuilder();

            // global data
            sb.Append(XML_HEADER);
            sb.Append(XML_DATASTART);

            // headline
            string	value = GetHeaderlineName(HeadlineType.Result);
            sb.Append(CreateHeadline(value));

            // global datarows
            sb.Append(XML_ROWSSTART);

            // heading
            sb.Append(XML_ROWHEADERSTART);
            // folder
            sb.Append(XML_COLUMNSTART);
            sb.Append(XML_VALUESTART);
            sb.Append(StringResource.Singleton.GetString("Sso_Node_PermissionsFolder", m_Culture));
            sb.Append(XML_VALUESTOP);
            sb.Append(XML_COLUMNSTOP);
            // permission name
            sb.Append(XML_COLUMNSTART);
            sb.Append(XML_VALUESTART);
            sb.Append(StringResource.Singleton.GetString("Cap_Result", m_Culture));
            sb.Append(XML_VALUESTOP);
            sb.Append(XML_COLUMNSTOP);
            // the applications
            for(int app = 1; app < (m_RegApps.Count + 1); ++app)
            {
                // Unused applications get no column; the same test is repeated in the body rows to
                // keep columns aligned.
                if(m_UsedApplications[app])
                {
                    sb.Append(XML_COLUMNSTART);
                    sb.Append(XML_VALUESTART);
                    sb.Append(((CosObject)m_RegApps[app - 1]).Name);
                    sb.Append(XML_VALUESTOP);
                    sb.Append(XML_COLUMNSTOP);
                }
            }
            sb.Append(XML_ROWSTOP);

            for(int perm = 0; perm < m_Permissions.Count; ++perm)
            {
                // The no-right permission is never listed; when it was not found every permission
                // is.
                if(m_NoRight == null || ((CosObject)m_Permissions[perm]).ID != m_NoRight.ID)
                {
                    // create a line
                    sb.Append(XML_ROWSTART);
                    // who has what folder - not there in adhoc roles, which should be readonly
                    sb.Append(XML_COLUMNSTART);
                    string	permName = ((CosObject)m_Permissions[perm]).Name;
                    sb.Append(CreateBoldValue(permName));
                    sb.Append(XML_COLUMNSTOP);
                    // Total control checks every cell, whatever the roles give.
                    if(m_PermissionResult[perm, 0] || m_HasTotalControl)
                    {
                        sb.Append(CreateImageColumn());
                    }
                    else
                    {
                        sb.Append(CreateEmptyColumn());
                    }
                    // application specific
                    for(int app = 1; app < (m_RegApps.Count + 1); ++app)
                    {
                        if(m_UsedApplications[app])
                        {
                            // A general result also checks every application column of that
                            // permission.
                            if(m_PermissionResult[perm, app] || m_PermissionResult[perm, 0] || m_HasTotalControl)
                            {
                                sb.Append(CreateImageColumn());
                            }
                            else
                            {
                                sb.Append(CreateEmptyColumn());
                            }
                        }
                    }
                    sb.Append(XML_ROWSTOP);
                }
            }


            sb.Append(XML_ROWSSTOP);
            sb.Append(XML_DATASTOP);

            return sb.ToString();
        }
        /// <summary>
        /// For an object overview where m_AuthObj has total control, returns the reduced
        /// repository-role mapping showing only the supreme-administrator role; otherwise returns
        /// null.
        /// </summary>
        public string GetUserGroupRoleMappingSupremeAdminXML()
        {
            string		result	= null;
            // compute only, if there is total control, that is having the right to modify cos
            if((m_InitializeType != InitializeType.COS) && (m_HasTotalControl == true))
            {
                // Supreme Administrator
                PermissionDerivation	adminPM = new PermissionDerivation(m_Data);
                // The second instance shares m_Data and runs the whole COS chain for the same
                // object, so this instance's state stays untouched.
                adminPM.InitializeCOSOverview(m_AuthObj.ID);
                result = adminPM.GetUserGroupRoleMappingXML(true);
            }
            return result;
        }






        // inner class representing the combination of ID and Name of objects
        private class CosObject
        {
            /// <summary>
            /// Pairs an id with a name for roles, groups, folders, applications and permissions.
            /// </summary>
            private Guid	m_ID;
            private string	m_Name;

            public CosObject(Guid ID, string Name)
            {
                m_ID	= ID;
                m_Name	= Name;
            }

            /// <summary>
            /// Permission variant: the stored name is the display name from the XML definition in
            /// the given culture, or Name when none is found.
            /// </summary>
            public CosObject(Guid ID, string Name, string Xml, string Culture)
            {
                m_ID	= ID;
                m_Name = PermissionXML.Name(Name, Xml, Culture);
            }

            public Guid ID
            {
                get
                {
                    return m_ID;
                }
            }
            public string Name
            {
                get
                {
                    // Encoded on every read, so names can go straight into the XML strings built
                    // above.
                    return System.Web.HttpUtility.HtmlEncode(m_Name);
                }
            }
        }
        ///////////////////////////////////////////////////
        // Access to permission information within the XML
        internal class PermissionXML
        {
	        // construction
	        private PermissionXML()
	        {
	        }

            // Access methods

            // get the name from the xml node or factory
            public static string Name(string Name, string XML, string culture)
            {
                // Returns the culture-specific DisplayName from the definition when one is found,
                // otherwise the given Name; null XML or any parse error also returns Name.
                string	value = Name;
                if(XML != null)
                {
                    try
                    {
                        XmlDocument		document = new XmlDocument();
                        document.XmlResolver = null;
                        document.LoadXml(XML);
                        // Only a root element named Permission is searched, and only the first
                        // DisplayName child is used.
                        if((document != null) && (document.DocumentElement.Name == OBJECT_PERMISSION))
                        {
                            for(int i = 0; i < document.DocumentElement.ChildNodes.Count; i++)
                            {
                                if(document.DocumentElement.ChildNodes[i].Name == "DisplayName")
                                {
                                    // GetValue returns null when no culture node matches, and ??
                                    // then keeps the current value.
                                    value = GetValue(document.DocumentElement.ChildNodes[i], culture) ?? value;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                return value;
            }

            // get the description frm the xml node or factory
            public static string Description(string Description, string XML, string culture)
            {
                // Same lookup as Name but for the Description child, falling back to the given
                // description.
                string	value = Description;
                if(XML != null)
                {
                    try
                    {
                        XmlDocument		document = new XmlDocument();
                        document.XmlResolver = null;
                        document.LoadXml(XML);
                        if((document != null) && (document.DocumentElement.Name == OBJECT_PERMISSION))
                        {
                            for(int i = 0; i < document.DocumentElement.ChildNodes.Count; i++)
                            {
                                if(document.DocumentElement.ChildNodes[i].Name == "Description")
                                {
                                    value = GetValue(document.DocumentElement.ChildNodes[i], culture) ?? value;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                return value;
            }

            ////////////////////////////////////////////////////////////////////
            // the static worker functions
            // search the displayname particular to the user's language

            // sub-operations
            private static string GetValue(XmlNode node, string culture)
            {
                // Finds the child of node named after the culture, trying in turn the exact
                // culture, its parent culture, then en, and returns its inner text, or null when
                // none exists. A null or empty culture means the current UI culture of the thread.
                string		value = null;
                string		realCulture = culture;
                if(realCulture == null)
                {
                    realCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                }
                else if (realCulture.Length == 0)
                {
                    realCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                }

                // see if the required is available
                XmlNode	specificNode;
                // The culture name is used as an element name, so a node such as de-DE is matched
                // directly.
                specificNode = node.SelectSingleNode(realCulture);
                // if there is no such node, try to get a culture, which might fit
                if(specificNode == null)
                {
                    try
                    {
                        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture(realCulture);
                        if(ci != null)
                        {
                            // Example: for de-AT with no de-AT node, the parent culture of the
                            // specific culture is de, so a de node is tried next; a culture name
                            // CreateSpecificCulture rejects only goes to debug output.
                            specificNode = node.SelectSingleNode(ci.Parent.Name);
                        }
                    }
                    catch(Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine(ex.Message);
                    }
                }
                // as a last chance make it english
                if(specificNode == null)
                {
                    // Last fallback before returning null.
                    specificNode = node.SelectSingleNode("en");
                }
                // found something to translate, use it
                if(specificNode != null)
                {
                    value = specificNode.InnerText;
                }
                return	value;
            }
        }
        #endregion buildupByRows
        #endregion privateMethods
    }
}
