using System;
using QuateTo.Tools;

namespace AlnoLix.Resource
{
	/// <summary>
	/// Contains the resource identifiers that are needed by the client (typically applications) for accessing language-dependent resources.
	/// <para>
	/// These identifiers correspond to the entries in DWCommonApplicationResource.xml.
	/// </para>
	/// </summary>
	public class UserControlIDs
	{
		#region Security

		/// <summary>
		/// "Create DecisionWare User..."
		/// </summary>
		public const string Sso_Menu_CreateDecisionWareUser = @"Sso_Menu_CreateDecisionWareUser";

		/// <summary>
		/// "Security".
		/// </summary>
		public const string Sso_Title = @"Sso_Title";

		/// <summary>
		/// "Register %1 User(s)/Group(s)...".
		/// </summary>
		public const string Sso_Menu_RegisterXXXUsersAndGroups = @"Sso_Menu_RegisterXXXUsersAndGroups";

		/// <summary>
		/// "Users"
		/// </summary>
		public const string Sso_ObjectsTabTitle_Users = @"Sso_ObjectsTabTitle_Users";

		/// <summary>
		/// "Users and Groups"
		/// </summary>
		public const string Sso_ObjectsTabTitle_UsersAndGroups = @"Sso_ObjectsTabTitle_UsersAndGroups";

		/// <summary>
		/// "Groups"
		/// </summary>
		public const string Sso_GroupsTabTitle = @"Sso_GroupsTabTitle";

		/// <summary>
		/// "Roles"
		/// </summary>
		public const string Sso_RolesTabTitle = @"Sso_RolesTabTitle";

		/// <summary>
		/// "Name"
		/// </summary>
		public const string Sso_ColumnHeader_Name = @"Sso_ColumnHeader_Name";

		/// <summary>
		/// "Type"
		/// </summary>
		public const string Sso_ColumnHeader_Type = @"Sso_ColumnHeader_Type";

		/// <summary>
		/// "Type"
		/// </summary>
		public const string Sso_ColumnHeader_ProviderType = @"Sso_ColumnHeader_ProviderType";

		/// <summary>
		/// "Description"
		/// </summary>
		public const string Sso_ColumnHeader_Description = @"Sso_ColumnHeader_Description";

		/// <summary>
		/// "Status"
		/// </summary>
		public const string Sso_ColumnHeader_UserStatus = @"Sso_ColumnHeader_UserStatus";

		/// <summary>
		/// "Objects".
		/// </summary>
		public const string Sso_Node_ObjectsFolder = @"Sso_Node_ObjectsFolder";

		/// <summary>
		/// "Groups".
		/// </summary>
		public const string Sso_Node_GroupsFolder = @"Sso_Node_GroupsFolder";

		/// <summary>
		/// "Roles"
		/// </summary>
		public const string Sso_Node_RolesFolder = @"Sso_Node_RolesFolder";

		/// <summary>
		/// "Permission Rules"
		/// </summary>
		public const string Sso_Node_PermissionsFolder = @"Sso_Node_PermissionsFolder";

		/// <summary>
		/// "New DecisionWare User..."
		/// </summary>
		public const string Sso_Toolbar_Objects_New = @"Sso_Toolbar_Objects_New";

		/// <summary>
		/// "DecisionWare User Properties..."
		/// </summary>
		public const string Sso_Toolbar_Objects_Properties = @"Sso_Toolbar_Objects_Properties";

		/// <summary>
		/// "Security Listing..."
		/// </summary>
		public const string Sso_Toolbar_Objects_SecurityListing = @"Sso_Toolbar_Objects_SecurityListing";

		/// <summary>
		/// "Delete DecisionWare User/Group..."
		/// </summary>
		public const string Sso_Toolbar_Objects_Delete = @"Sso_Toolbar_Objects_Delete";

		/// <summary>
		/// "Permission Overview..."
		/// </summary>
		public const string Sso_Toolbar_Objects_PermissionOverview = @"Sso_Toolbar_Objects_PermissionOverview";

		/// <summary>
		/// "Authorization Granularity..."
		/// </summary>
		public const string Sso_Toolbar_Objects_Constraint = @"Sso_Toolbar_Objects_Constraint";

		/// <summary>
		/// "Assign to Group(s)..."
		/// </summary>
		public const string Sso_Toolbar_Objects_AssignGroups = @"Sso_Toolbar_Objects_AssignGroups";

		/// <summary>
		/// "Assign to Role(s)..."
		/// </summary>
		public const string Sso_Toolbar_Objects_AssignRoles = @"Sso_Toolbar_Objects_AssignRoles";

		/// <summary>
		/// "Search"
		/// </summary>
		public const string Sso_Toolbar_Objects_Search = @"Sso_Toolbar_Objects_Search";

		/// <summary>
		/// "Filter..."
		/// </summary>
		public const string Sso_Toolbar_Objects_ToggleFilter = @"Sso_Toolbar_Objects_ToggleFilter";

		/// <summary>
		/// "Help..."
		/// </summary>
		public const string Sso_Toolbar_Objects_Help = @"Sso_Toolbar_Objects_Help";

		/// <summary>
		/// "New Group..."
		/// </summary>
		public const string Sso_Toolbar_Groups_New = @"Sso_Toolbar_Groups_New";

		/// <summary>
		/// "Group Properties..."
		/// </summary>
		public const string Sso_Toolbar_Groups_Properties = @"Sso_Toolbar_Groups_Properties";

		/// <summary>
		/// "Delete Group..."
		/// </summary>
		public const string Sso_Toolbar_Groups_Delete = @"Sso_Toolbar_Groups_Delete";

		/// <summary>
		/// "Assign Users"
		/// </summary>
		public const string Sso_Toolbar_Groups_AssignObjects = @"Sso_Toolbar_Groups_AssignObjects";

		/// <summary>
		/// "Assign to Role(s)..."
		/// </summary>
		public const string Sso_Toolbar_Groups_AssignRoles = @"Sso_Toolbar_Groups_AssignRoles";

		/// <summary>
		/// "Search"
		/// </summary>
		public const string Sso_Toolbar_Groups_Search = @"Sso_Toolbar_Groups_Search";

		/// <summary>
		/// "Filter..."
		/// </summary>
		public const string Sso_Toolbar_Groups_ToggleFilter = @"Sso_Toolbar_Groups_ToggleFilter";

		/// <summary>
		/// "Help..."
		/// </summary>
		public const string Sso_Toolbar_Groups_Help = @"Sso_Toolbar_Groups_Help";

		/// <summary>
		/// "Role Properties..."
		/// </summary>
		public const string Sso_Toolbar_Roles_Properties = @"Sso_Toolbar_Roles_Properties";

		/// <summary>
		/// "Remove All Assignments"
		/// </summary>
		public const string Sso_Toolbar_Roles_RemoveAssignments = @"Sso_Toolbar_Roles_RemoveAssignments";

		/// <summary>
		/// "Assign Users..."
		/// </summary>
		public const string Sso_Toolbar_Roles_AssignObjects = @"Sso_Toolbar_Roles_AssignObjects";

		/// <summary>
		/// "Assign Groups..."
		/// </summary>
		public const string Sso_Toolbar_Roles_AssignGroups = @"Sso_Toolbar_Roles_AssignGroups";

		/// <summary>
		/// "Update Configuration"
		/// </summary>
		public const string Sso_Toolbar_Roles_Refresh = @"Sso_Toolbar_Roles_Refresh";

		/// <summary>
		/// "Cancel Update"
		/// </summary>
		public const string Sso_Toolbar_Roles_CancelRefresh = @"Sso_Toolbar_Roles_CancelRefresh";

		/// <summary>
		/// "Help..."
		/// </summary>
		public const string Sso_Toolbar_Roles_Help = @"Sso_Toolbar_Roles_Help";

		/// <summary>
		/// "Delete %%?".
		/// </summary>
		public const string Sso_Message_ObjectsConfirmDelete = @"Sso_Message_ObjectsConfirmDelete";

		/// <summary>
		/// "Delete group %%?".
		/// </summary>
		public const string Sso_Message_GroupsConfirmDelete = @"Sso_Message_GroupsConfirmDelete";

		/// <summary>
		/// "Assign Users".
		/// </summary>
		public const string Sso_AssignSsoObjectsDialog_Title = @"Sso_AssignSsoObjectsDialog_Title";

		/// <summary>
		/// "Available Users"
		/// </summary>
		public const string Sso_AssignSsoObjectsDialog_AvailableSsoObjects = @"Sso_AssignSsoObjectsDialog_AvailableSsoObjects";

		/// <summary>
		/// "Selected Users"
		/// </summary>
		public const string Sso_AssignSsoObjectsDialog_SelectedSsoObjects = @"Sso_AssignSsoObjectsDialog_SelectedSsoObjects";

		/// <summary>
		/// "Assign Groups".
		/// </summary>
		public const string Sso_AssignGroupsDialog_Title = @"Sso_AssignGroupsDialog_Title";

		/// <summary>
		/// "Available Groups".
		/// </summary>
		public const string Sso_AssignGroupsDialog_AvailableGroups = @"Sso_AssignGroupsDialog_AvailableGroups";

		/// <summary>
		/// "Selected Groups".
		/// </summary>
		public const string Sso_AssignGroupsDialog_SelectedGroups = @"Sso_AssignGroupsDialog_SelectedGroups";

		/// <summary>
		/// "Assign Roles"
		/// </summary>
		public const string Sso_AssignRolesDialog_Title = @"Sso_AssignRolesDialog_Title";

		/// <summary>
		/// "Available Roles"
		/// </summary>
		public const string Sso_AssignRolesDialog_AvailableRoles = @"Sso_AssignRolesDialog_AvailableRoles";

		/// <summary>
		/// "Selected Roles"
		/// </summary>
		public const string Sso_AssignRolesDialog_SelectedRoles = @"Sso_AssignRolesDialog_SelectedRoles";

		/// <summary>
		/// "Properties of %1 failed. %2".
		/// </summary>
		public const string Sso_Msg_PropertiesFailed = @"Sso_Msg_PropertiesFailed";

		/// <summary>
		/// "Creation of new user failed. %1".
		/// </summary>
		public const string Sso_Msg_NewUserFailed = @"Sso_Msg_NewUserFailed";

		/// <summary>
		/// "Creation of new member(s) failed. %1".
		/// </summary>
		public const string Sso_Msg_NewMemberFailed = @"Sso_Msg_NewMemberFailed";

		/// <summary>
		/// "Update of properties of DecisionWare user %1 failed. %2".
		/// </summary>
		public const string Sso_Msg_UserPropertiesFailed = @"Sso_Msg_UserPropertiesFailed";

		/// <summary>
		/// "Update of properties of member(s) failed. %1".
		/// </summary>
		public const string Sso_Msg_MemberPropertiesFailed = @"Sso_Msg_MemberPropertiesFailed";

		/// <summary>
		/// "Deletion of user(s) failed. %1".
		/// </summary>
		public const string Sso_Msg_UserDeleteFailed = @"Sso_Msg_UserDeleteFailed";

		/// <summary>
		/// "Deletion of member(s) failed. %1".
		/// </summary>
		public const string Sso_Msg_MemberDeleteFailed = @"Sso_Msg_MemberDeleteFailed";

		/// <summary>
		/// "Assignment of member(s) to group(s) failed. %1".
		/// </summary>
		public const string Sso_Msg_AssignMemberToGroupFailed = @"Sso_Msg_AssignMemberToGroupFailed";

		/// <summary>
		/// "Assignment of member(s) to role(s) failed. %1".
		/// </summary>
		public const string Sso_Msg_AssignMemberToRoleFailed = @"Sso_Msg_AssignMemberToRoleFailed";

		/// <summary>
		/// "Assignment of group(s) to role(s) failed. %1".
		/// </summary>
		public const string Sso_Msg_AssignGroupToRoleFailed = @"Sso_Msg_AssignGroupToRoleFailed";

		/// <summary>
		/// "Update of member-group assignments failed. %1".
		/// </summary>
		public const string Sso_Msg_RemoveMemberGroupAssignmentFailed = @"Sso_Msg_RemoveMemberGroupAssignmentFailed";

		/// <summary>
		/// "Update of member-role assignments failed. %1".
		/// </summary>
		public const string Sso_Msg_RemoveMemberRoleAssignmentFailed = @"Sso_Msg_RemoveMemberRoleAssignmentFailed";

		/// <summary>
		/// "Update of group-role assignments failed. %1".
		/// </summary>
		public const string Sso_Msg_RemoveGroupRoleAssignmentFailed = @"Sso_Msg_RemoveGroupRoleAssignmentFailed";

		/// <summary>
		/// "Creation of new group failed. %1".
		/// </summary>
		public const string Sso_Msg_NewGroupFailed = @"Sso_Msg_NewGroupFailed";

		/// <summary>
		/// "Update of properties of group %1 failed. %2".
		/// </summary>
		public const string Sso_Msg_GroupPropertiesFailed = @"Sso_Msg_GroupPropertiesFailed";

		/// <summary>
		/// "Deletion of group(s) failed. %1".
		/// </summary>
		public const string Sso_Msg_DeleteGroupFailed = @"Sso_Msg_DeleteGroupFailed";

		/// <summary>
		/// "Component(s) not available". 
		/// </summary>
		public const string Sso_Msg_CosNotReachable = @"Sso_Msg_CosNotReachable";

		#endregion Security

		#region ServerList

		/// <summary>
		/// "Toolbar_New".
		/// </summary>
		public const string ServerList_Toolbar_New = @"ServerList_Toolbar_New";

		/// <summary>
		/// "Toolbar_Delete".
		/// </summary>
		public const string ServerList_Toolbar_Delete = @"ServerList_Toolbar_Delete";

		/// <summary>
		/// "Toolbar_Properties".
		/// </summary>
		public const string ServerList_Toolbar_Properties = @"ServerList_Toolbar_Properties";

		/// <summary>
		/// "Toolbar_SetAsDefault".
		/// </summary>
		public const string ServerList_Toolbar_Default = @"ServerList_Toolbar_Default";

		/// <summary>
		/// "Toolbar_DefaultAdd".
		/// </summary>
		public const string ServerList_Toolbar_DefaultAdd = @"ServerList_Toolbar_DefaultAdd";

		#endregion ServerList

		#region SsoFilter

		/// <summary>
		/// "Filter"
		/// </summary>
		public const string SsoFilter_Header = @"SsoFilter_Header";

		/// <summary>
		/// "Name Criteria"
		/// </summary>
		public const string SsoFilter_NameCriteria = @"SsoFilter_NameCriteria";

		/// <summary>
		/// "Object Type"
		/// </summary>
		public const string SsoFilter_ObjectType = @"SsoFilter_ObjectType";

		/// <summary>
		/// "User"
		/// </summary>
		public const string SsoFilter_User = @"SsoFilter_User";

		/// <summary>
		/// "Group"
		/// </summary>
		public const string SsoFilter_Group = @"SsoFilter_Group";

		/// <summary>
		/// "SSO Providers"
		/// </summary>
		public const string SsoFilter_SsoProviders = @"SsoFilter_SsoProviders";

		/// <summary>
		/// "Search"
		/// </summary>
		public const string SsoFilter_Search = @"SsoFilter_Search";

		/// <summary>
		/// "Reset"
		/// </summary>
		public const string SsoFilter_Reset = @"SsoFilter_Reset";

		/// <summary>
		/// "Type of Insertion"
		/// </summary>
		public const string SsoFilter_TypeOfInsertion = @"SsoFilter_TypeOfInsertion";

		/// <summary>
		/// "Permission"
		/// </summary>
		public const string SsoFilter_Permissions = @"SsoFilter_Permissions";

		/// <summary>
		/// "No Permission"
		/// </summary>
		public const string SsoFilter_NoPermission = @"SsoFilter_NoPermission";

		/// <summary>
		/// "System Object"
		/// </summary>
		public const string SsoFilter_SystemObject = @"SsoFilter_SystemObject";

		/// <summary>
		/// "Initial Object"
		/// </summary>
		public const string SsoFilter_InitialObject = @"SsoFilter_InitialObject";

		/// <summary>
		/// "Custom Object"
		/// </summary>
		public const string SsoFilter_CustomObject = @"SsoFilter_CustomObject";

		/// <summary>
		/// "Select All"
		/// </summary>
		public const string SsoFilter_SelectAll = @"SsoFilter_SelectAll";

		/// <summary>
		/// "Deselect All"
		/// </summary>
		public const string SsoFilter_DeselectAll = @"SsoFilter_DeselectAll";

		#endregion SsoFilter

		#region PermissionManagement

		/// <summary>
		/// "<%1@TAG(ListCaption)%>: <%%1%%2@LIST(ListCount)%%>".
		/// </summary>
		public const string PermissionManagement_StatusBar_CurrentCount = @"PermissionManagement_StatusBar_CurrentCount";

		/// <summary>
		/// "User/Group".
		/// </summary>
		public const string PermissionManagement_Column_Type = @"PermissionManagement_Column_Type";

		/// <summary>
		/// "Provider Type".
		/// </summary>
		public const string PermissionManagement_Column_ProviderType = @"PermissionManagement_Column_ProviderType";

		/// <summary>
		/// "Users and Groups".
		/// </summary>
		public const string PermissionManagement_ObjectsTabText = @"PermissionManagement_ObjectsTabText";

		/// <summary>
		/// "Assign Available InfoRole(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_AssignDorverenRoleTitle = @"PermissionManagement_AssignDorverenRoleTitle";

		/// <summary>
		/// "Available InfoRole(s)".
		/// </summary>
		public const string PermissionManagement_AssignDorverenRoleAvailable = @"PermissionManagement_AssignDorverenRoleAvailable";

		/// <summary>
		/// "Selected Role".
		/// </summary>
		public const string PermissionManagement_AssignDorverenRoleSelected = @"PermissionManagement_AssignDorverenRoleSelected";

		/// <summary>
		/// "Roles".
		/// </summary>
		public const string PermissionManagement_RolesTabText = @"PermissionManagement_RolesTabText";

		/// <summary>
		/// "Permissions".
		/// </summary>
		public const string PermissionManagement_PermissionsTabText = @"PermissionManagement_PermissionsTabText";

		/// <summary>
		/// "Consolidation Overlay Server".
		/// </summary>
		public const string PermissionManagement_Header_COS = @"PermissionManagement_Header_COS";

		/// <summary>
		/// "Project".
		/// </summary>
		public const string PermissionManagement_Header_Project = @"PermissionManagement_Header_Project";

		/// <summary>
		/// "Alea".
		/// </summary>
		public const string PermissionManagement_Header_Alea = @"PermissionManagement_Header_Alea";

		/// <summary>
		/// "Report Catalog".
		/// </summary>
		public const string PermissionManagement_Header_ReportCatalog = @"PermissionManagement_Header_ReportCatalog";

		/// <summary>
		/// "Consolidation".
		/// </summary>
		public const string PermissionManagement_Header_Consolidation = @"PermissionManagement_Header_Consolidation";

		/// <summary>
		///  "User".
		/// </summary>
		public const string PermissionManagement_Node_User = @"PermissionManagement_Node_User";

		/// <summary>
		///  "Group".
		/// </summary>
		public const string PermissionManagement_Node_Group = @"PermissionManagement_Node_Group";

		/// <summary>
		/// "Unknown".
		/// </summary>
		public const string PermissionManagement_Node_Unknown = @"PermissionManagement_Node_Unknown";

		/// <summary>
		/// "Assign Available Users/Groups to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignSsoObjects = @"PermissionManagement_Title_AssignSsoObjects";

		/// <summary>
		/// "Available Users/Groups:".
		/// </summary>
		public const string PermissionManagement_Label_AvailableSsoObjects = @"PermissionManagement_Label_AvailableSsoObjects";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedSsoObjects = @"PermissionManagement_Label_SelectedSsoObjects";

		/// <summary>
		/// "Assign Available Permission(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignCOSPermissions = @"PermissionManagement_Title_AssignCOSPermissions";

		/// <summary>
		/// "Available Permissions:"
		/// </summary>
		public const string PermissionManagement_Label_AvailableCOSPermissions = @"PermissionManagement_Label_AvailableCOSPermissions";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedCOSPermissions = @"PermissionManagement_Label_SelectedCOSPermissions";

		/// <summary>
		/// "Consolidation Overlay Server Role Properties".
		/// </summary>
		public const string PermissionManagement_Title_CosRoleProperties = @"PermissionManagement_Title_CosRoleProperties";

		/// <summary>
		/// "Project Role Properties".
		/// </summary>
		public const string PermissionManagement_Title_ProjectRoleProperties = @"PermissionManagement_Title_ProjectRoleProperties";

		/// <summary>
		/// "Alea Role Properties".
		/// </summary>
		public const string PermissionManagement_Title_AleaRoleProperties = @"PermissionManagement_Title_AleaRoleProperties";

		/// <summary>
		/// "Report Catalog Role Properties".
		/// </summary>
		public const string PermissionManagement_Title_ReportCatalogRoleProperties = @"PermissionManagement_Title_ReportCatalogRoleProperties";

		/// <summary>
		/// "Consolidation Role Properties".
		/// </summary>
		public const string PermissionManagement_Title_ConsolidationRoleProperties = @"PermissionManagement_Title_ConsolidationRoleProperties";

		/// <summary>
		/// "New Consolidation Overlay Server Role".
		/// </summary>
		public const string PermissionManagement_Title_NewCosRole = @"PermissionManagement_Title_NewCosRole";

		/// <summary>
		/// "Assign Available Consolidation Overlay Server Role(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignCosRoles = @"PermissionManagement_Title_AssignCosRoles";

		/// <summary>
		/// "Available Consolidation Overlay Server Role(s):".
		/// </summary>
		public const string PermissionManagement_Label_AvailableCosRoles = @"PermissionManagement_Label_AvailableCosRoles";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedCosRoles = @"PermissionManagement_Label_SelectedCosRoles";

		/// <summary>
		/// "Assign Available Registered Application(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignRegisteredApplications = @"PermissionManagement_Title_AssignRegisteredApplications";

		/// <summary>
		/// "Available Registered Application(s):".
		/// </summary>
		public const string PermissionManagement_Label_AvailableRegisteredApplications = @"PermissionManagement_Label_AvailableRegisteredApplications";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedRegisteredApplications = @"PermissionManagement_Label_SelectedRegisteredApplications";

		/// <summary>
		/// "Assign Consolidation Overlay Server Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignCosRole = @"PermissionManagement_ToolbarButton_AssignCosRole";

		/// <summary>
		/// "New Consolidation Overlay Server Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_NewCosRole = @"PermissionManagement_ToolbarButton_NewCosRole";

		/// <summary>
		/// "New BI Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_NewDorverenRole = @"PermissionManagement_ToolbarButton_NewDorverenRole";

		/// <summary>
		/// "Assign Consolidation Overlay Server Permission...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignCosPermission = @"PermissionManagement_ToolbarButton_AssignCosPermission";

		/// <summary>
		/// "Consolidation Overlay Server Roles".
		/// </summary>
		public const string PermissionManagement_Node_CosRoles = @"PermissionManagement_Node_CosRoles";

		/// <summary>
		/// "Project Roles".
		/// </summary>
		public const string PermissionManagement_Node_ProjectRoles = @"PermissionManagement_Node_ProjectRoles";

		/// <summary>
		/// "Alea Roles".
		/// </summary>
		public const string PermissionManagement_Node_AleaRoles = @"PermissionManagement_Node_AleaRoles";

		/// <summary>
		/// "Report Catalog Roles".
		/// </summary>
		public const string PermissionManagement_Node_ReportCatalogRoles = @"PermissionManagement_Node_ReportCatalogRoles";

		/// <summary>
		/// "Consolidation Roles".
		/// </summary>
		public const string PermissionManagement_Node_ConsolidationRoles = @"PermissionManagement_Node_ConsolidationRoles";

		/// <summary>
		/// "Consolidation Overlay Server Permissions".
		/// </summary>
		public const string PermissionManagement_Node_CosPermissions = @"PermissionManagement_Node_CosPermissions";

		/// <summary>
		/// "Project Permissions".
		/// </summary>
		public const string PermissionManagement_Node_ProjectPermissions = @"PermissionManagement_Node_ProjectPermissions";

		/// <summary>
		/// "Alea Permissions".
		/// </summary>
		public const string PermissionManagement_Node_AleaPermissions = @"PermissionManagement_Node_AleaPermissions";

		/// <summary>
		/// "Report Catalog Permissions".
		/// </summary>
		public const string PermissionManagement_Node_ReportCatalogPermissions = @"PermissionManagement_Node_ReportCatalogPermissions";

		/// <summary>
		/// "Consolidation Permissions".
		/// </summary>
		public const string PermissionManagement_Node_ConsolidationPermissions = @"PermissionManagement_Node_ConsolidationPermissions";

		/// <summary>
		/// "Assign Available Project Permission(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignProjectPermissions = @"PermissionManagement_Title_AssignProjectPermissions";

		/// <summary>
		/// "Available Project Permissions:".
		/// </summary>
		public const string PermissionManagement_Label_AvailableProjectPermissions = @"PermissionManagement_Label_AvailableProjectPermissions";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedProjectPermissions = @"PermissionManagement_Label_SelectedProjectPermissions";

		/// <summary>
		/// "New Project Role".
		/// </summary>
		public const string PermissionManagement_Title_NewProjectRole = @"PermissionManagement_Title_NewProjectRole";

		/// <summary>
		///  "Assign Available Project Role(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignProjectRoles = @"PermissionManagement_Title_AssignProjectRoles";

		/// <summary>
		/// "Available Project Role(s):".
		/// </summary>
		public const string PermissionManagement_Label_AvailableProjectRoles = @"PermissionManagement_Label_AvailableProjectRoles";

		/// <summary>
		///  "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedProjectRoles = @"PermissionManagement_Label_SelectedProjectRoles";

		/// <summary>
		/// "Assign Project Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignProjectRole = @"PermissionManagement_ToolbarButton_AssignProjectRole";

		/// <summary>
		/// "New Project Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_NewProjectRole = @"PermissionManagement_ToolbarButton_NewProjectRole";

		/// <summary>
		/// "Assign Project Permission...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignProjectPermission = @"PermissionManagement_ToolbarButton_AssignProjectPermission";

		/// <summary>
		/// "Assign Available Alea Permission(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignAleaPermissions = @"PermissionManagement_Title_AssignAleaPermissions";

		/// <summary>
		/// "Available Alea Permissions:".
		/// </summary>
		public const string PermissionManagement_Label_AvailableAleaPermissions = @"PermissionManagement_Label_AvailableAleaPermissions";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedAleaPermissions = @"PermissionManagement_Label_SelectedAleaPermissions";

		/// <summary>
		/// "New Alea Role".
		/// </summary>
		public const string PermissionManagement_Title_NewAleaRole = @"PermissionManagement_Title_NewAleaRole";

		/// <summary>
		///  "Assign Available Alea Role(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignAleaRoles = @"PermissionManagement_Title_AssignAleaRoles";

		/// <summary>
		/// "Available Alea Role(s):".
		/// </summary>
		public const string PermissionManagement_Label_AvailableAleaRoles = @"PermissionManagement_Label_AvailableAleaRoles";

		/// <summary>
		///  "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedAleaRoles = @"PermissionManagement_Label_SelectedAleaRoles";

		/// <summary>
		/// "Assign Alea Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignAleaRole = @"PermissionManagement_ToolbarButton_AssignAleaRole";

		/// <summary>
		/// "New Alea Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_NewAleaRole = @"PermissionManagement_ToolbarButton_NewAleaRole";

		/// <summary>
		/// "Assign Alea Permission...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignAleaPermission = @"PermissionManagement_ToolbarButton_AssignAleaPermission";

		/// <summary>
		/// "Assign Available Report Catalog Permission(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignReportCatalogPermissions = @"PermissionManagement_Title_AssignReportCatalogPermissions";

		/// <summary>
		/// "Available Report Catalog Permissions:".
		/// </summary>
		public const string PermissionManagement_Label_AvailableReportCatalogPermissions = @"PermissionManagement_Label_AvailableReportCatalogPermissions";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedReportCatalogPermissions = @"PermissionManagement_Label_SelectedReportCatalogPermissions";

		/// <summary>
		/// "Assign Available Consolidation Permission(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignConsolidationPermissions = @"PermissionManagement_Title_AssignConsolidationPermissions";

		/// <summary>
		/// "Available Consolidation Permissions:"
		/// </summary>
		public const string PermissionManagement_Label_AvailableConsolidationPermissions = @"PermissionManagement_Label_AvailableConsolidationPermissions";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedConsolidationPermissions = @"PermissionManagement_Label_SelectedConsolidationPermissions";

		/// <summary>
		/// "Assign Available Report Catalog Role(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignReportCatalogRoles = @"PermissionManagement_Title_AssignReportCatalogRoles";

		/// <summary>
		/// "Available Report Catalog Role(s):".
		/// </summary>
		public const string PermissionManagement_Label_AvailableReportCatalogRoles = @"PermissionManagement_Label_AvailableReportCatalogRoles";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedReportCatalogRoles = @"PermissionManagement_Label_SelectedReportCatalogRoles";

		/// <summary>
		/// "Assign Available Consolidation Role(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignConsolidationRoles = @"PermissionManagement_Title_AssignConsolidationRoles";

		/// <summary>
		/// "Available Consolidation Role(s):".
		/// </summary>
		public const string PermissionManagement_Label_AvailableConsolidationRoles = @"PermissionManagement_Label_AvailableConsolidationRoles";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedConsolidationRoles = @"PermissionManagement_Label_SelectedConsolidationRoles";

		/// <summary>
		/// "New Report Catalog Role".
		/// </summary>
		public const string PermissionManagement_Title_NewReportCatalogRole = @"PermissionManagement_Title_NewReportCatalogRole";

		/// <summary>
		/// "New Consolidation Role".
		/// </summary>
		public const string PermissionManagement_Title_NewConsolidationRole = @"PermissionManagement_Title_NewConsolidationRole";

		/// <summary>
		/// "Assign Report Catalog Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignReportCatalogRole = @"PermissionManagement_ToolbarButton_AssignReportCatalogRole";

		/// <summary>
		/// "New Report Catalog Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_NewReportCatalogRole = @"PermissionManagement_ToolbarButton_NewReportCatalogRole";

		/// <summary>
		/// "Assign Report Catalog Permission...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignReportCatalogPermission = @"PermissionManagement_ToolbarButton_AssignReportCatalogPermission";

		/// <summary>
		/// "Assign Consolidation Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignConsolidationRole = @"PermissionManagement_ToolbarButton_AssignConsolidationRole";

		/// <summary>
		/// "New Consolidation Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_NewConsolidationRole = @"PermissionManagement_ToolbarButton_NewConsolidationRole";

		/// <summary>
		/// "Assign Consolidation Permission...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignConsolidationPermission = @"PermissionManagement_ToolbarButton_AssignConsolidationPermission";

		/// <summary>
		/// "<%1@TAG(ListCaption)%>: <%%1%%2@LIST(ListCount)%%> Users/Groups".
		/// </summary>
		public const string PermissionManagement_StatusBar_SsoObject_CurrentCount = @"PermissionManagement_StatusBar_SsoObject_CurrentCount";

		/// <summary>
		/// "Visual Framework".
		/// </summary>
		public const string PermissionManagement_Header_VisualFramework = @"PermissionManagement_Header_VisualFramework";

		/// <summary>
		/// "Assign Available Visual Framework Permission(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignVisualFrameworkPermissions = @"PermissionManagement_Title_AssignVisualFrameworkPermissions";

		/// <summary>
		/// "Available Visual Framework Permissions:".
		/// </summary>
		public const string PermissionManagement_Label_AvailableVisualFrameworkPermissions = @"PermissionManagement_Label_AvailableVisualFrameworkPermissions";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedVisualFrameworkPermissions = @"PermissionManagement_Label_SelectedVisualFrameworkPermissions";

		/// <summary>
		/// "Visual Framework Role Properties".
		/// </summary>
		public const string PermissionManagement_Title_VisualFrameworkRoleProperties = @"PermissionManagement_Title_VisualFrameworkRoleProperties";

		/// <summary>
		/// "New Visual Framework Role".
		/// </summary>
		public const string PermissionManagement_Title_NewVisualFrameworkRole = @"PermissionManagement_Title_NewVisualFrameworkRole";

		/// <summary>
		/// "Assign Available Visual Framework Role(s) to Selected Role".
		/// </summary>
		public const string PermissionManagement_Title_AssignVisualFrameworkRoles = @"PermissionManagement_Title_AssignVisualFrameworkRoles";

		/// <summary>
		/// "Available Visual Framework Role(s):".
		/// </summary>
		public const string PermissionManagement_Label_AvailableVisualFrameworkRoles = @"PermissionManagement_Label_AvailableVisualFrameworkRoles";

		/// <summary>
		/// "Selected Role:".
		/// </summary>
		public const string PermissionManagement_Label_SelectedVisualFrameworkRoles = @"PermissionManagement_Label_SelectedVisualFrameworkRoles";

		/// <summary>
		/// "Assign Visual Framework Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignVisualFrameworkRole = @"PermissionManagement_ToolbarButton_AssignVisualFrameworkRole";

		/// <summary>
		/// "New Visual Framework Role...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_NewVisualFrameworkRole = @"PermissionManagement_ToolbarButton_NewVisualFrameworkRole";

		/// <summary>
		/// "Assign Visual Framework Permission...".
		/// </summary>
		public const string PermissionManagement_ToolbarButton_AssignVisualFrameworkPermission = @"PermissionManagement_ToolbarButton_AssignVisualFrameworkPermission";

		/// <summary>
		/// "Visual Framework Roles".
		/// </summary>
		public const string PermissionManagement_Node_VisualFrameworkRoles = @"PermissionManagement_Node_VisualFrameworkRoles";

		/// <summary>
		/// "Visual Framework Permissions".
		/// </summary>
		public const string PermissionManagement_Node_VisualFrameworkPermissions = @"PermissionManagement_Node_VisualFrameworkPermissions";

		#endregion PermissionManagement

		#region TaskView

		/// <summary>
		/// "Tasks".
		/// 
		/// Used for resizable widgets.
		/// </summary>
		public const string TaskView_Caption_Tasks = @"TaskView_Caption_Tasks";
			
		#endregion TaskView

		#region History

		/// <summary>
		///  "Flag".
		/// </summary>
		public const string History_ColumnHeader_EnableDisable = @"History_ColumnHeader_EnableDisable";

		/// <summary>
		/// "Number".
		/// </summary>
		public const string History_ColumnHeader_Number = @"History_ColumnHeader_Number";

		/// <summary>
		/// "Drop Number".
		/// </summary>
		public const string History_ColumnHeader_DropNumber = @"History_ColumnHeader_DropNumber";

		#endregion History

		#region ExtendedProperty

		/// <summary>
		/// "New...".
		/// </summary>
		public const string Extended_Property_Toolbar_New = @"Extended_Property_Toolbar_New";

		#endregion ExtendedProperty

		#region Database

		/// <summary>
		/// "Default".
		/// </summary>
		public const string OracleConnectionType_Default = @"OracleConnectionType_Default";

		/// <summary>
		/// "Dedicated".
		/// </summary>
		public const string OracleConnectionType_Dedicated = @"OracleConnectionType_Dedicated";

		/// <summary>
		/// "Shared".
		/// </summary>
		public const string OracleConnectionType_Shared = @"OracleConnectionType_Shared";

		/// <summary>
		/// "Server name:".
		/// </summary>
		public const string OracleNamedPipe_ServerNameLabel = @"OracleNamedPipe_ServerNameLabel";

		/// <summary>
		/// "Pipe:".
		/// </summary>
		public const string OracleNamedPipe_PipeLabel = @"OracleNamedPipe_PipeLabel";

		/// <summary>
		/// "IPC Key:".
		/// </summary>
		public const string OracleIPC_KeyLabel = @"OracleIPC_KeyLabel";

		/// <summary>
		/// "Default".
		/// </summary>
		public const string OracleDBAPrivileg_Default = @"OracleDBAPrivileg_Default";

		/// <summary>
		/// "Oracle Connection String Builder".
		/// </summary>
		public const string OracleConnectionStringBuilderTitle = @"OracleConnectionStringBuilderTitle";

		/// <summary>
		/// "MS SQL Connection String Builder".
		/// </summary>
		public const string SqlConnectionStringBuilderTitle = @"SqlConnectionStringBuilderTitle";

		#endregion Database

		#region Language

		/// <summary>
		/// "Language:".
		/// </summary>
		public const string ManageLanguages_Language = @"ManageLanguages_Language";

		/// <summary>
		/// "Value of Language Variable".
		/// </summary>
		public const string ManageLanguages_ValueofLanguageVariable = @"ManageLanguages_ValueofLanguageVariable";


		/// <summary>
		/// "%1 string(s) selected to be deleted. The values are being permanently removed - are you sure you want to remove the shared string(s)?".
		/// </summary>
		public const string ManageLanguages_DeleteSharedString = @"ManageLanguages_DeleteSharedString";

		/// <summary>
		/// "Name".
		/// </summary>
		public const string ManageLanguages_ColumnName = @"ManageLanguages_ColumnName";

		/// <summary>
		/// "Shared/Unique".
		/// </summary>
		public const string ManageLanguages_ColumnStringType = @"ManageLanguages_ColumnStringType";

		/// <summary>
		/// "Select Default Language".
		/// </summary>
		public const string ManageLanguages_SelectDefaultLanguageDialogTitle = @"ManageLanguages_SelectDefaultLanguageDialogTitle";

		/// <summary>
		/// "Select the default language from the list. If the user's language cannot be determined, the default language will be used.".
		/// </summary>
		public const string ManageLanguages_SelectDefaultLanguageDialogDescription = @"ManageLanguages_SelectDefaultLanguageDialogDescription";

		/// <summary>
		/// "Export was successful. File is written to %1.".
		/// </summary>
		public const string ManageLanguages_Export_Message = @"ManageLanguages_Export_Message";

		/// <summary>
		/// "File written".
		/// </summary>
		public const string ManageLanguages_Export_Title = @"ManageLanguages_Export_Title";

		#endregion Language

		#region ManageConfigurationFiles

		/// <summary>
		/// "COS Overview".
		/// </summary>
		public const string ManageConfigurationFiles_COSOverView = @"ManageConfigurationFiles_COSOverView";

		/// <summary>
		/// "No [proj,COS,cat] server open".
		/// </summary>
		public const string ManageConfigurationFiles_COSOverViewEmpty = @"ManageConfigurationFiles_COSOverViewEmpty";

		#endregion

		#region ManageSettingsValue

		/// <summary>
		/// "(inherit default)".
		/// </summary>
		public const string ManageSettingsValue_InheritDefaultSettings = @"ManageSettingsValue_InheritDefaultSettings";

		#endregion

		#region LogServiceProperties

		/// <summary>
		/// "Not Installed".
		/// </summary>
		public const string LogServiceProperties_LogServiceStatus_NotInstalled = @"LogServiceProperties_LogServiceStatus_NotInstalled";

		/// <summary>
		/// "Stopped".
		/// </summary>
		public const string LogServiceProperties_LogServiceStatus_Stopped = @"LogServiceProperties_LogServiceStatus_Stopped";

		/// <summary>
		/// "Stop Pending".
		/// </summary>
		public const string LogServiceProperties_LogServiceStatus_StopPending = @"LogServiceProperties_LogServiceStatus_StopPending";

		/// <summary>
		/// "Running".
		/// </summary>
		public const string LogServiceProperties_LogServiceStatus_Running = @"LogServiceProperties_LogServiceStatus_Running";

		/// <summary>
		/// "Start Pending".
		/// </summary>
		public const string LogServiceProperties_LogServiceStatus_StartPending = @"LogServiceProperties_LogServiceStatus_StartPending";

		/// <summary>
		/// "Paused".
		/// </summary>
		public const string LogServiceProperties_LogServiceStatus_Paused = @"LogServiceProperties_LogServiceStatus_Paused";

		/// <summary>
		/// "Pause Pending".
		/// </summary>
		public const string LogServiceProperties_LogServiceStatus_PausePending = @"LogServiceProperties_LogServiceStatus_PausePending";

		/// <summary>
		/// "Continue Pending".
		/// </summary>
		public const string LogServiceProperties_LogServiceStatus_ContinuePending = @"LogServiceProperties_LogServiceStatus_ContinuePending";

		/// <summary>
		/// "&Start".
		/// </summary>
		public const string LogServiceProperties_Button_Start = @"LogServiceProperties_Button_Start";

		/// <summary>
		/// "S&top".
		/// </summary>
		public const string LogServiceProperties_Button_Stop = @"LogServiceProperties_Button_Stop";

		/// <summary>
		/// "Pa&use".
		/// </summary>
		public const string LogServiceProperties_Button_Pause = @"LogServiceProperties_Button_Pause";

		/// <summary>
		/// "&Continue".
		/// </summary>
		public const string LogServiceProperties_Button_Continue = @"LogServiceProperties_Button_Continue";

		#endregion LogServiceProperties

		#region ManageDBAlias

		/// <summary>
		/// "Inherited From:",
		/// </summary>
		public const string ManageDBAlias_InheritedFrom = @"ManageDBAlias_InheritedFrom";

		/// <summary>
		/// "User/Role",
		/// </summary>
		public const string ManageDBAlias_UserOrRole = @"ManageDBAlias_UserOrRole";

		/// <summary>
		/// "Default";
		/// </summary>
		public const string ManageDBAlias_Default = @"ManageDBAlias_Default";

		/// <summary>
		/// "Role"
		/// </summary>
		public const string ManageDBAlias_Roles = @"ManageDBAlias_Roles";

		/// <summary>
		/// "Security User",
		/// </summary>
		public const string ManageDBAlias_DecisionWareUser = @"ManageDBAlias_DecisionWareUser";

		/// <summary>
		/// "Connect",
		/// </summary>
		public const string ManageDBAlias_Connect = @"ManageDBAlias_Connect";

		/// <summary>
		/// "Inherit",
		/// </summary>
		public const string ManageDBAlias_Inherit = @"ManageDBAlias_Inherit";

		/// <summary>
		/// "Authentication Type",
		/// </summary>
		public const string ManageDBAlias_AuthType = @"ManageDBAlias_AuthType";

		/// <summary>
		/// "User Name",
		/// </summary>
		public const string ManageDBAlias_UserName = @"ManageDBAlias_UserName";

		/// <summary>
		/// "Store User Name",
		/// </summary>
		public const string ManageDBAlias_StoreUserName = @"ManageDBAlias_StoreUserName";

		/// <summary>
		/// "Password",
		/// </summary>
		public const string ManageDBAlias_Password = @"ManageDBAlias_Password";

		/// <summary>
		/// "Store Password",
		/// </summary>
		public const string ManageDBAlias_StorePassword = @"ManageDBAlias_StorePassword";

		/// <summary>
		/// "Driver Specific",
		/// </summary>
		public const string ManageDBAlias_DriverSpecific = @"ManageDBAlias_DriverSpecific";

		/// <summary>
		/// "Error",
		/// </summary>
		public const string ManageDBAlias_ErrorColumn = @"ManageDBAlias_ErrorColumn";

		/// <summary>
		/// "Unknown",
		/// </summary>
		public const string ManageDBAlias_Unknown = @"ManageDBAlias_Unknown";

		/// <summary>
		/// "Save before close?"
		/// </summary>
		public const string ManageDBAlias_SaveQTitle = @"ManageDBAlias_SaveQTitle";

		/// <summary>
		/// "Save changes before closing the database aliases window?"
		/// </summary>
		public const string ManageDBAlias_SaveQText = @"ManageDBAlias_SaveQText";

		/// <summary>
		/// "User"
		/// </summary>
		public const string ManageDBAlias_User = @"ManageDBAlias_User";

		/// <summary>
		/// "Alias"
		/// </summary>
		public const string ManageDBAlias_Alias = @"ManageDBAlias_Alias";

		/// <summary>
		/// "Whole project"
		/// </summary>
		public const string ManageDBAlias_ImportExportFilter = @"ManageDBAlias_ImportExportFilter";

		/// <summary>
		/// "Database aliases"
		/// </summary>
		public const string ManageDBAlias_Header = @"ManageDBAlias_Header";

		#endregion

		#region ResetUserData

		#region Labels

		/// <summary>
		/// "Unknown"
		/// </summary>
		public const string ResetUserData_Label_Unknown = @"ResetUserData_Label_Unknown";

		/// <summary>
		/// "Valid"
		/// </summary>
		public const string ResetUserData_Label_Valid = @"ResetUserData_Label_Valid";

		/// <summary>
		/// "Invalid"
		/// </summary>
		public const string ResetUserData_Label_Invalid = @"ResetUserData_Label_Invalid";

		/// <summary>
		/// "Inactive"
		/// </summary>
		public const string ResetUserData_Label_Inactive = @"ResetUserData_Label_Inactive";

		/// <summary>
		/// "Not available"
		/// </summary>
		public const string ResetUserData_Label_NotAvailable = @"ResetUserData_Label_NotAvailable";

		/// <summary>
		/// "Error detected"
		/// </summary>
		public const string ResetUserData_Label_ErrorDetected = @"ResetUserData_Label_ErrorDetected";

		#endregion Labels

		#region CheckListBoxes

		/// <summary>
		/// "Preference roles"
		/// </summary>
		public const string ResetUserData_ChkListBox_ObjOps_PrefRoles = @"ResetUserData_ChkListBox_ObjOps_PrefRoles";

		/// <summary>
		/// "User roles"
		/// </summary>
		public const string ResetUserData_ChkListBox_ObjOps_UserRoles = @"ResetUserData_ChkListBox_ObjOps_UserRoles";

		/// <summary>
		/// "User model settings"
		/// </summary>
		public const string ResetUserData_ChkListBox_ObjOps_UserModelSettings = @"ResetUserData_ChkListBox_ObjOps_UserModelSettings";

		/// <summary>
		/// "User reporting permissions"
		/// </summary>
		public const string ResetUserData_ChkListBox_ObjOps_UserReportingPerms = @"ResetUserData_ChkListBox_ObjOps_UserReportingPerms";

		/// <summary>
		/// "User reporting settings"
		/// </summary>
		public const string ResetUserData_ChkListBox_ObjOps_UserReportingSettings = @"ResetUserData_ChkListBox_ObjOps_UserReportingSettings";

		/// <summary>
		/// "User variable values"
		/// </summary>
		public const string ResetUserData_ChkListBox_ObjOps_UserVarValues = @"ResetUserData_ChkListBox_ObjOps_UserVarValues";

		/// <summary>
		/// "User global roles"
		/// </summary>
		public const string ResetUserData_ChkListBox_ObjOps_UserGlobalRoles = @"ResetUserData_ChkListBox_ObjOps_UserGlobalRoles";

		/// <summary>
		/// "User aliases"
		/// </summary>
		public const string ResetUserData_ChkListBox_ObjOps_UserAliases = @"ResetUserData_ChkListBox_ObjOps_UserAliases";

		#endregion CheckListBoxes

		#region Object Operation Tab

		/// <summary>
		/// "Project objects found which must be re-assigned:"
		/// </summary>
		public const string ResetUserData_Label_ObjectOperations = @"ResetUserData_Label_ObjectOperations";

		/// <summary>
		/// "Delete DecisionWare user from database?"
		/// </summary>
		public const string ResetUserData_ChkBox_DeleteAuthObj = @"ResetUserData_ChkBox_DeleteAuthObj";

		#endregion Object Operation Tab

		#endregion ResetUserData
	}
}
