using System.Resources;

namespace AlnoLix.Resource
{
	/// <summary>
	/// Lookup keys for tooltip texts. Every value equals its own identifier, so a key can be found
	/// in the resource file by searching for the constant name. Being const, the values are copied
	/// into every calling assembly at compile time. Changing one means rebuilding the callers too,
	/// or they keep looking up the old key.
	/// </summary>
	public class TooltipIDs
	{
		/// <summary>
		/// Keys for the force-checkin view buttons. The compiler only checks that a caller spells
		/// the constant right; whether a matching resource entry exists shows up only at run time.
		/// </summary>
		public const string Tip_ForceCheckin_BTN_User = "Tip_ForceCheckin_BTN_User";
		/// <summary>
		/// Identifier and value share one spelling that differs from the neighbouring ForceCheckin
		/// keys. The resource entry must use this exact spelling, and a rename has to change
		/// constant and entry together.
		/// </summary>
		public const string Tip_ForceChechin_BTN_Object = "Tip_ForceChechin_BTN_Object";
		// Force checkin. 
		// Checks in the selected object/all objects in the selected branch/...
		public const string Tip_ForceCheckin_BTN_Checkin = "Tip_ForceCheckin_BTN_Checkin";
		public const string Tip_ForceCheckin_BTN_Undo = "Tip_ForceCheckin_BTN_Undo";
		public const string Tip_ForceCheckin_BTN_Properties = "Tip_ForceCheckin_BTN_Properties";
		public const string Tip_ForceCheckin_BTN_Refresh = "Tip_ForceCheckin_BTN_Refresh";
		public const string Tip_ForceCheckin_BTN_System = "Tip_ForceCheckin_BTN_System";
		public const string Tip_ForceCheckin_BTN_Help = "Tip_ForceCheckin_BTN_Help";
		/// <summary>
		/// Keys for the authorization-object pane of the repository security view. The same five
		/// role kinds (COS, Project, Model, Alea, Reporting) recur in the RoleNew,
		/// RoleAdd...Permission and PermissionAdd...Role sets below.
		/// </summary>
		public const string Tip_RepoSecurity_BTN_AuthObjHelp = "Tip_RepoSecurity_BTN_AuthObjHelp";
		public const string Tip_RepoSecurity_BTN_AuthObjCollapse = "Tip_RepoSecurity_BTN_AuthObjCollapse";
		public const string Tip_RepoSecurity_BTN_AuthObjExpand = "Tip_RepoSecurity_BTN_AuthObjExpand";
		public const string Tip_RepoSecurity_BTN_AuthObjAddCOSRole = "Tip_RepoSecurity_BTN_AuthObjAddCOSRole";
		public const string Tip_RepoSecurity_BTN_AuthObjAddProjectRole = "Tip_RepoSecurity_BTN_AuthObjAddProjectRole";
		public const string Tip_RepoSecurity_BTN_AuthObjAddModelRole = "Tip_RepoSecurity_BTN_AuthObjAddModelRole";
		public const string Tip_RepoSecurity_BTN_AuthObjAddAleaRole = "Tip_RepoSecurity_BTN_AuthObjAddAleaRole";
		public const string Tip_RepoSecurity_BTN_AuthObjAddReportingRole = "Tip_RepoSecurity_BTN_AuthObjAddReportingRole";
		public const string Tip_RepoSecurity_BTN_AuthObjRefresh = "Tip_RepoSecurity_BTN_AuthObjRefresh";
		public const string Tip_RepoSecurity_BTN_AuthObjDelete = "Tip_RepoSecurity_BTN_AuthObjDelete";
		public const string Tip_RepoSecurity_BTN_AuthObjEdit = "Tip_RepoSecurity_BTN_AuthObjEdit";
		// Bring the singly selected object in the listing view into the selected state!
		public const string Tip_PermissionListing_BTN_AuthPerm = "Tip_PermissionListing_BTN_AuthPerm";
		// Bring the singly selected object in the overview view into the selected state!
		public const string Tip_PermissionOverview_BTN_AuthPerm = "Tip_PermissionOverview_BTN_AuthPerm";
		/// <summary>
		/// Keys for the role pane. Each value must stay unique as well as each name, since two
		/// constants with the same value would resolve to the same text.
		/// </summary>
		public const string Tip_RepoSecurity_BTN_COSRoleNew = "Tip_RepoSecurity_BTN_COSRoleNew";
		public const string Tip_RepoSecurity_BTN_ProjectRoleNew = "Tip_RepoSecurity_BTN_ProjectRoleNew";
		public const string Tip_RepoSecurity_BTN_ModelRoleNew = "Tip_RepoSecurity_BTN_ModelRoleNew";
		public const string Tip_RepoSecurity_BTN_AleaRoleNew = "Tip_RepoSecurity_BTN_AleaRoleNew";
		public const string Tip_RepoSecurity_BTN_ReportingRoleNew = "Tip_RepoSecurity_BTN_ReportingRoleNew";
		public const string Tip_RepoSecurity_BTN_RoleEdit = "Tip_RepoSecurity_BTN_RoleEdit";
		public const string Tip_RepoSecurity_BTN_RoleHelp = "Tip_RepoSecurity_BTN_RoleHelp";
		public const string Tip_RepoSecurity_BTN_RoleDelete = "Tip_RepoSecurity_BTN_RoleDelete";
		public const string Tip_RepoSecurity_BTN_RoleConstraint = "Tip_RepoSecurity_BTN_RoleConstraint";
		public const string Tip_RepoSecurity_BTN_RoleRefresh = "Tip_RepoSecurity_BTN_RoleRefresh";
		public const string Tip_RepoSecurity_BTN_RoleCollapse = "Tip_RepoSecurity_BTN_RoleCollapse";
		public const string Tip_RepoSecurity_BTN_RoleExpand = "Tip_RepoSecurity_BTN_RoleExpand";
		public const string Tip_RepoSecurity_BTN_RoleAddAuthObj = "Tip_RepoSecurity_BTN_RoleAddAuthObj";
		public const string Tip_RepoSecurity_BTN_RoleAddSsoObj = "Tip_RepoSecurity_BTN_RoleAddSsoObj";
		public const string Tip_RepoSecurity_BTN_RoleAddCOSPermission = "Tip_RepoSecurity_BTN_RoleAddCOSPermission";
		public const string Tip_RepoSecurity_BTN_RoleAddProjectPermission = "Tip_RepoSecurity_BTN_RoleAddProjectPermission";
		public const string Tip_RepoSecurity_BTN_RoleAddModelPermission = "Tip_RepoSecurity_BTN_RoleAddModelPermission";
		public const string Tip_RepoSecurity_BTN_RoleAddAleaPermission = "Tip_RepoSecurity_BTN_RoleAddAleaPermission";
		public const string Tip_RepoSecurity_BTN_RoleAddReportingPermission = "Tip_RepoSecurity_BTN_RoleAddReportingPermission";
		/// <summary>
		/// Keys for the permission pane. Its Add...Role keys mirror the authorization-object pane's
		/// set, one per role kind.
		/// </summary>
		public const string Tip_RepoSecurity_BTN_PermissionEdit = "Tip_RepoSecurity_BTN_PermissionEdit";
		public const string Tip_RepoSecurity_BTN_PermissionHelp = "Tip_RepoSecurity_BTN_PermissionHelp";
		public const string Tip_RepoSecurity_BTN_PermissionDelete = "Tip_RepoSecurity_BTN_PermissionDelete";
		public const string Tip_RepoSecurity_BTN_PermissionConstraint = "Tip_RepoSecurity_BTN_PermissionConstraint";
		public const string Tip_RepoSecurity_BTN_PermissionRefresh = "Tip_RepoSecurity_BTN_PermissionRefresh";
		public const string Tip_RepoSecurity_BTN_PermissionCollapse = "Tip_RepoSecurity_BTN_PermissionCollapse";
		public const string Tip_RepoSecurity_BTN_PermissionExpand = "Tip_RepoSecurity_BTN_PermissionExpand";
		public const string Tip_RepoSecurity_BTN_PermissionAddCOSRole = "Tip_RepoSecurity_BTN_PermissionAddCOSRole";
		public const string Tip_RepoSecurity_BTN_PermissionAddProjectRole = "Tip_RepoSecurity_BTN_PermissionAddProjectRole";
		public const string Tip_RepoSecurity_BTN_PermissionAddModelRole = "Tip_RepoSecurity_BTN_PermissionAddModelRole";
		public const string Tip_RepoSecurity_BTN_PermissionAddAleaRole = "Tip_RepoSecurity_BTN_PermissionAddAleaRole";
		public const string Tip_RepoSecurity_BTN_PermissionAddReportingRole = "Tip_RepoSecurity_BTN_PermissionAddReportingRole";
		// Cancel the current refresh and cancel further calling methods.
		public const string Tip_CancelRefresh = "Tip_CancelRefresh";
		// Enable history for all objects in the listing
		public const string Tip_ManageHistory_EnableAll = "Tip_ManageHistory_EnableAll";
		// Disable history for all objects in the listing
		public const string Tip_ManageHistory_DisableAll = "Tip_ManageHistory_DisableAll";
		// Show/hide picture files.
		public const string Tip_ShowHide_PictureFiles = "Tip_ShowHide_PictureFiles";
		// Show/hide icon files.
		public const string Tip_ShowHide_IconFiles = "Tip_ShowHide_IconFiles";
		// Show/hide files of unknown platform.
		public const string Tip_ShowHide_UnknownFiles = "Tip_ShowHide_UnknownFiles";
		// Show column 'Name'.
		public const string Tip_Show_NameColumn = "Tip_Show_NameColumn";
		// Hide column 'Name'.
		public const string Tip_Hide_NameColumn = "Tip_Hide_NameColumn";
		// Show rows with no translations.
		public const string Tip_Show_EmptyRows = "Tip_Show_EmptyRows";
		// Hide rows with no translations.
		public const string Tip_Hide_EmptyRows = "Tip_Hide_EmptyRows";
		// Add
		// Add a row.
		public const string Tip_Add = "Tip_Add";
		// Delete
		// Delete all selected rows
		public const string Tip_Delete = "Tip_Delete";
		// Add/replace a string in the selected row.
		public const string Tip_Replace = "Tip_Replace";
		// Import strigs from a csv file.
		public const string Tip_Import = "Tip_Import";
		// Export displayed rows to a csv file.
		public const string Tip_Export = "Tip_Export";
		// Refresh view
		public const string Tip_Refresh = "Tip_Refresh";
		// Preview the selected row
		public const string Tip_Preview = "Tip_Preview";
		// Show/hide filter
		public const string Tip_ShowHide_Filters = "Tip_ShowHide_Filters";
		// Show/hide column
		public const string Tip_ShowHide = "Tip_ShowHide";
		// Display a form, where you can define values for the OLAP role.
		public const string Tip_AddLanguage = "Tip_AddLanguage";
		// Remove the selected OLAP role from the list
		public const string Tip_RemoveLanguage = "Tip_RemoveLanguage";
		// Properties
		public const string Tip_LanguageProperties = "Tip_LanguageProperties";
		// Save OLAPRoles
		public const string Tip_Save = "Tip_Save";
		// Delete All objects
		public const string Tip_ObsoleteUsersGroups_BTN_DeleteAll = "Tip_ObsoleteUsersGroups_BTN_DeleteAll";
		// Validates the repository agains missing SSO users and groups. If a user/group of a repository is not longer listed as a valid SSO user/group it will be listed under "SSO user/group".
		public const string Tip_ResetUserData_BTN_Validate = "Tip_ResetUserData_BTN_Validate";
		// Resets the selected SSO users/groups. That is, converts them into application user/groups, the SSO no longer relates to. 
		public const string Tip_ResetUserData_BTN_DeleteSelected = "Tip_ResetUserData_BTN_DeleteSelected";
		/// <summary>
		/// No text is noted beside this key; the displayed tooltip comes only from the resource
		/// entry of the same name.
		/// </summary>
		public const string Tip_ProtocolAdvancedCleaning_BTN_ExportProtocol = "Tip_ProtocolAdvancedCleaning_BTN_ExportProtocol";
	}
}
