using System;

namespace AlnoLix.Resource
{
	/// <summary>
	/// Définit les ids des menus.
	/// </summary>
	public class MenuIDs
	{	
		#region Défintion des ids des menus
		/// <summary>
		/// Property.
		/// </summary>
		public const string Mnu_Properties = "Mnu_Properties";

		/// <summary>
		/// Assign Cos Roles to selected SSO Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_AssignCOSRoles  = "Mnu_ManagePermissions_Sso_AssignCOSRoles";

		/// <summary>
		/// Assign Project Roles to selected SSO Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_AssignProjectRoles = "Mnu_ManagePermissions_Sso_AssignProjectRoles";

		/// <summary>
		/// Assign Alea Roles to selected SSO Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_AssignAleaRoles = "Mnu_ManagePermissions_Sso_AssignAleaRoles";
			
		/// <summary>
		/// Assign Model Roles to selected SSO Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_AssignModelRoles = "Mnu_ManagePermissions_Sso_AssignModelRoles";

		/// <summary>
		/// Assign Report Catalog Roles to selected SSO Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_AssignReportCatalogRoles = "Mnu_ManagePermissions_Sso_AssignReportCatalogRoles";

		/// <summary>
		/// Remove selected Cos Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveCOSRole = "Mnu_ManagePermissions_Sso_RemoveCOSRole";

		/// <summary>
		/// Remove selected Project Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveProjectRole = "Mnu_ManagePermissions_Sso_RemoveProjectRole";

		/// <summary>
		/// Remove selected Alea Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveAleaRole = "Mnu_ManagePermissions_Sso_RemoveAleaRole";
			
		/// <summary>
		/// Remove selected Model Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveModelRole = "Mnu_ManagePermissions_Sso_RemoveModelRole";

		/// <summary>
		/// Remove Report Catalog Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveReportCatalogRole = "Mnu_ManagePermissions_Sso_RemoveReportCatalogRole";

		/// <summary>
		/// Remove selected Cos Roles.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveCOSRoles = "Mnu_ManagePermissions_Sso_RemoveCOSRoles";

		/// <summary>
		/// Remove selected Project Roles.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveProjectRoles = "Mnu_ManagePermissions_Sso_RemoveProjectRoles";

		/// <summary>
		/// Remove selected Alea Roles.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveAleaRoles = "Mnu_ManagePermissions_Sso_RemoveAleaRoles";
			
		/// <summary>
		/// Remove selected Model Roles.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveModelRoles = "Mnu_ManagePermissions_Sso_RemoveModelRoles";

		/// <summary>
		/// Remove selected Report Catalog Roles
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_RemoveReportCatalogRoles = "Mnu_ManagePermissions_Sso_RemoveReportCatalogRoles";

		/// <summary>
		/// Refresh.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_Refresh = "Mnu_ManagePermissions_Sso_Refresh";

		/// <summary>
		/// Cancel Refresh.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_CancelRefresh = "Mnu_ManagePermissions_Sso_CancelRefresh";

		/// <summary>
		/// Properties.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_Properties = "Mnu_ManagePermissions_Sso_Properties";
				
		/// <summary>
		/// Help.
		/// </summary>
		public const string Mnu_ManagePermissions_Sso_Help = "Mnu_ManagePermissions_Sso_Help";

		/// <summary>
		/// New CosRole to selected Role Node.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_NewCosRole = "Mnu_ManagePermissions_Role_NewCosRole";

		/// <summary>
		/// New Project to selected Project Node.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_NewProjectRole = "Mnu_ManagePermissions_Role_NewProjectRole";

		/// <summary>
		/// New Alea to selected Alea Node.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_NewAleaRole = "Mnu_ManagePermissions_Role_NewAleaRole";

		/// <summary>
		/// New Model to selected Model Node.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_NewModelRole = "Mnu_ManagePermissions_Role_NewModelRole";
		/// <summary>
		/// New Report Catalog to selected Catalog Node.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_NewReportCatalogRole = "Mnu_ManagePermissions_Role_NewReportCatalogRole";		
		/// <summary>
		/// Deletes the selected Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_Delete = "Mnu_ManagePermissions_Role_Delete";		
		/// <summary>		
		/// Remove.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_Remove = "Mnu_ManagePermissions_Role_Remove";

		/// <summary>
		/// Assign SSO Objects to selected Role Objects.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_AssignSsoObjects = "Mnu_ManagePermissions_Role_AssignSsoObjects";

		/// <summary>
		/// Assign Cos Permissions to selected Role Objects.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_AssignCosPermissions  = "Mnu_ManagePermissions_Role_AssignCosPermissions";

		/// <summary>
		/// Assign Project Permissions to selected Role Objects.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_AssignProjectPermissions  = "Mnu_ManagePermissions_Role_AssignProjectPermissions";

		/// <summary>
		/// Assign Alea Permissions to selected Role Objects.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_AssignAleaPermissions  = "Mnu_ManagePermissions_Role_AssignAleaPermissions";

		/// <summary>
		/// Assign Model Permissions to selected Role Objects.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_AssignModelPermissions  = "Mnu_ManagePermissions_Role_AssignModelPermissions";

		/// <summary>
		/// Assign Report Catalog Permissions to selected Role Objects;
		/// </summary>
		public const string Mnu_ManagePermissions_Role_AssignReportCatalogPermissions  = "Mnu_ManagePermissions_Role_AssignReportCatalogPermissions";

		/// <summary>
		/// Remove selected SSO Object.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveSsoObject = "Mnu_ManagePermissions_Role_RemoveSsoObject";

		/// <summary>
		/// Remove selected SSO Objects.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveSsoObjects  = "Mnu_ManagePermissions_Role_RemoveSsoObjects";

		/// <summary>
		/// Remove selected Cos Permission.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveCosPermission = "Mnu_ManagePermissions_Role_RemoveCosPermission";

		/// <summary>
		/// Remove selected Cos Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveCosPermissions = "Mnu_ManagePermissions_Role_RemoveCosPermissions";

		/// <summary>
		/// Remove selected Project Permission.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveProjectPermission = "Mnu_ManagePermissions_Role_RemoveProjectPermission";

		/// <summary>
		/// Remove selected Project Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveProjectPermissions = "Mnu_ManagePermissions_Role_RemoveProjectPermissions";

		/// <summary>
		/// Remove selected Alea Permission.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveAleaPermission = "Mnu_ManagePermissions_Role_RemoveAleaPermission";

		/// <summary>
		/// Remove selected Alea Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveAleaPermissions = "Mnu_ManagePermissions_Role_RemoveAleaPermissions";

		/// <summary>
		/// Remove selected Model Permission.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveModelPermission = "Mnu_ManagePermissions_Role_RemoveModelPermission";

		/// <summary>
		/// Remove selected Model Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveModelPermissions = "Mnu_ManagePermissions_Role_RemoveModelPermissions";

		/// <summary>
		/// Remove selected Report Catalog Permission.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveReportCatalogPermission = "Mnu_ManagePermissions_Role_RemoveReportCatalogPermission";
		/// <summary>
		/// Remove selected Report Catalog Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_RemoveReportCatalogPermissions = "Mnu_ManagePermissions_Role_RemoveReportCatalogPermissions";
		/// <summary>
		/// Refresh.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_Refresh = "Mnu_ManagePermissions_Role_Refresh";

		/// <summary>
		/// Properties.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_Properties = "Mnu_ManagePermissions_Role_Properties";
				
		/// <summary>
		/// Help.
		/// </summary>
		public const string Mnu_ManagePermissions_Role_Help = "Mnu_ManagePermissions_Role_Help";

		/// <summary>
		/// Assign Cos Roles to selected Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_AssignCosRoles = "Mnu_ManagePermissions_Permission_AssignCosRoles";

		/// <summary>
		/// Assign Project Roles to selected Permission.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_AssignProjectRoles = "Mnu_ManagePermissions_Permission_AssignProjectRoles";

		/// <summary>
		/// Assign Alea Roles to selected Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_AssignAleaRoles = "Mnu_ManagePermissions_Permission_AssignAleaRoles";

		/// <summary>
		/// Assign Model Roles to selected Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_AssignModeRoles = "Mnu_ManagePermissions_Permission_AssignModeRoles";
		/// <summary>
		/// Assign Report Catalog Roles to selected Permissions.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_AssignReportCatalogRoles = "Mnu_ManagePermissions_Permission_AssignReportCatalogRoles";		
		/// <summary>
		/// Remove selected Cos Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveCosRole = "Mnu_ManagePermissions_Permission_RemoveCosRole";

		/// <summary>
		/// Remove selected Cos Roles.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveCosRoles = "Mnu_ManagePermissions_Permission_RemoveCosRoles";

		/// <summary>
		/// Remove selected Project Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveProjectRole = "Mnu_ManagePermissions_Permission_RemoveProjectRole";

		/// <summary>
		/// Remove selected Project Roles.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveProjectRoles = "Mnu_ManagePermissions_Permission_RemoveProjectRoles";

		/// <summary>
		/// Remove selected Alea Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveAleaRole = "Mnu_ManagePermissions_Permission_RemoveAleaRole";

		/// <summary>
		/// Remove selected Alea Roles.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveAleaRoles = "Mnu_ManagePermissions_Permission_RemoveAleaRoles";

		/// <summary>
		/// Remove selected Model Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveModelRole = "Mnu_ManagePermissions_Permission_RemoveModelRole";

		/// <summary>
		/// Remove selected Model Roles.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveModelRoles = "Mnu_ManagePermissions_Permission_RemoveModelRoles";
		/// <summary>
		/// Remove selected Report Catalog Role.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveReportCatalogRole = "Mnu_ManagePermissions_Permission_RemoveReportCatalogRole";
		/// <summary>
		/// Remove selected Report Catalog Roles.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_RemoveReportCatalogRoles = "Mnu_ManagePermissions_Permission_RemoveReportCatalogRoles";		
		/// <summary>
		/// Properties.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_Properties = "Mnu_ManagePermissions_Permission_Properties";	
		/// <summary>
		/// Refresh.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_Refresh = "Mnu_ManagePermissions_Permission_Refresh";
				
		/// <summary>
		/// Help.
		/// </summary>
		public const string Mnu_ManagePermissions_Permission_Help = "Mnu_ManagePermissions_Permission_Help";

		/// <summary>
		/// Properties.
		/// </summary>
		public const string Mnu_Snapin_Properties = "Mnu_Snapin_Properties";

		/// <summary>
		/// Snapin Node the context menu item About.
		/// </summary>
		public const string Mnu_Snapin_RootNode_About  = "Mnu_Snapin_RootNode_About";
               
		/// <summary>
		/// Snapin Node the context menu item Options.
		/// </summary>
		public const string Mnu_Snapin_RootNode_Options  = "Mnu_Snapin_RootNode_Options";

		/// <summary>
		/// Snapin Node the context menu item Language.
		/// </summary>
		public const string Mnu_Snapin_RootNode_Language  = "Mnu_Snapin_RootNode_Language";
		/// <summary>
		/// User Extension Node the context menu item Dependencies.
		/// </summary>
		public const string Mnu_Snapin_UserNode_Dependencies = "Mnu_Snapin_UserNode_Dependencies";
		/// <summary>
		/// Client machine Extension Node the context menu item Dependencies.
		/// </summary>
		public const string Mnu_Snapin_MachineNode_Dependencies = "Mnu_Snapin_MachineNode_Dependencies";

		/// <summary>
		/// Client machine Extension Node the context menu item AssignProcesses.
		/// </summary>
		public const string Mnu_Snapin_MachineNode_AssignProcesses = "Mnu_Snapin_MachineNode_AssignProcesses";

		/// <summary>
		/// Enterprise Root Node the context menu item New.
		/// </summary>
		public const string Mnu_Snapin_EnterpriseRootNode_New  = "Mnu_Snapin_EnterpriseRootNode_New";

		/// <summary>
		/// Enterprise Root Node the context menu item Add.
		/// </summary>
		public const string Mnu_Snapin_EnterpriseRootNode_Add  = "Mnu_Snapin_EnterpriseRootNode_Add";

		/// <summary>
		/// Enterprise Node the context menu item Dependencies.
		/// </summary>
		public const string Mnu_Snapin_EnterpriseNode_Dependencies  = "Mnu_Snapin_EnterpriseNode_Dependencies";

		/// <summary>
		/// Enterprise Node the context menu item Properties.
		/// </summary>
		public const string Mnu_Snapin_EnterpriseNode_Properties  = "Mnu_Snapin_EnterpriseNode_Properties";

		/// <summary>
		/// Enterprise Node the context menu item Remove.
		/// </summary>
		public const string Mnu_Snapin_EnterpriseNode_Remove  = "Mnu_Snapin_EnterpriseNode_Remove";

		/// <summary>
		/// Enterprise Node the context menu item Delete.
		/// </summary>
		public const string Mnu_Snapin_EnterpriseNode_Delete  = "Mnu_Snapin_EnterpriseNode_Delete";

		/// <summary>
		/// Registration Root Node the context menu item New.
		/// </summary>
		public const string Mnu_Snapin_RegistrationsRootNode_New  = "Mnu_Snapin_RegistrationsRootNode_New";

		/// <summary>
		/// Registration Root Node the context menu item New wizard.
		/// </summary>
		public const string Mnu_Snapin_RegistrationsRootNode_NewWizard  = "Mnu_Snapin_RegistrationsRootNode_NewWizard";

		/// <summary>
		/// Import.
		/// </summary>
		public const string Mnu_Snapin_RegistrationsRootNode_Import	= "Mnu_Snapin_RegistrationsRootNode_Import";

		/// <summary>
		/// Create Database.
		/// </summary>
		public const string Mnu_Snapin_RegistrationsRootNode_CreateCos  = "Mnu_Snapin_RegistrationsRootNode_CreateCos";

		/// <summary>
		/// UpdateRegistrations.
		/// </summary>
		public const string Mnu_Snapin_RegistrationsRootNode_UpdateRegistrations  = "Mnu_Snapin_RegistrationsRootNode_UpdateRegistrations";

		/// <summary>
		/// Filters Root Node the context menu item New.
		/// </summary>
		public const string Mnu_Snapin_FiltersRootNode_New  = "Mnu_Snapin_FiltersRootNode_New";

		/// <summary>
		/// Filters Root Node the context menu item Enable All.
		/// </summary>
		public const string Mnu_Snapin_FiltersRootNode_EnableFilters  = "Mnu_Snapin_FiltersRootNode_EnableFilters";

		/// <summary>
		/// Filters Root Node the context menu item Disable All.
		/// </summary>
		public const string Mnu_Snapin_FiltersRootNode_DisableFilters  = "Mnu_Snapin_FiltersRootNode_DisableFilters";

		/// <summary>
		/// Registration Node the context menu item Properties.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_Properties  = "Mnu_Snapin_RegistrationNode_Properties";

		/// <summary>
		/// Registration Node the context menu item Delete.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_Delete  = "Mnu_Snapin_RegistrationNode_Delete";

		/// <summary>
		/// Registration the context menu item Export Registration.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_ExportRegistration  = "Mnu_Snapin_RegistrationNode_ExportRegistration";

		/// <summary>
		/// Registration Node the context menu item Connect.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_Connect  = "Mnu_Snapin_RegistrationNode_Connect";

		/// <summary>
		/// Registration Node the context menu item Disconnect.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_Disconnect  = "Mnu_Snapin_RegistrationNode_Disconnect";

		/// <summary>
		/// Registration Node the context menu item Manage Permissions.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_ManagePermissions  = "Mnu_Snapin_RegistrationNode_ManagePermissions";

		/// <summary>
		/// Registration Node the context menu item Manage Pending Operations.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_ManagePendingOperations  = "Mnu_Snapin_RegistrationNode_ManagePendingOperations";

		/// <summary>
		/// Registration Node the context menu item sort.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_SortObjects  = "Mnu_Snapin_RegistrationNode_SortObjects";

		/// <summary>
		/// Registration Node the context menu item Export.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_Export  = "Mnu_Snapin_RegistrationNode_Export";

		/// <summary>
		/// Registration Node the context menu item Import.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_Import  = "Mnu_Snapin_RegistrationNode_Import";

		/// <summary>
		/// Registration Node the context menu item Copy.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_Copy  = "Mnu_Snapin_RegistrationNode_Copy";

		/// <summary>
		/// Registration Node the context menu item View Database Info.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_ViewDatabaseInfo  = "Mnu_Snapin_RegistrationNode_ViewDatabaseInfo";

		/// <summary>
		/// Registration Node the context menu item Update Database.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_UpdateDatabase  = "Mnu_Snapin_RegistrationNode_UpdateDatabase";

		/// <summary>
		/// Registration Node the context menu item Delete Database.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_DeleteDatabase  = "Mnu_Snapin_RegistrationNode_DeleteDatabase";

		/// <summary>
		/// Registration Node the context menu item Custom Object Type Properties.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_CosProperties  = "Mnu_Snapin_RegistrationNode_CosProperties";

		/// <summary>
		/// Registration Node the context menu item Object History.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_ObjectHistory  = "Mnu_Snapin_RegistrationNode_ObjectHistory";

		/// <summary>
		/// Registration Node the context menu item Object Extended.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_ObjectExtendedProperty = "Mnu_Snapin_RegistrationNode_ObjectExtendedProperty";

		/// <summary>
		/// Registration Node the context menu item Object Authorization Object Manager.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_AuthObjManager = "Mnu_Snapin_RegistrationNode_AuthObjManager";

		/// <summary>
		/// Registration Node the context menu item View HelpTopic.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_View_HelpTopic = "Mnu_Snapin_RegistrationNode_View_HelpTopic";

		/// <summary>
		/// Registration Node the context menu item View Permission Management.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_View_PermissionManagement = "Mnu_Snapin_RegistrationNode_View_PermissionManagement";
		/// <summary>
		/// Sso Node the context menu item Properties.
		/// </summary>
		public const string Mnu_Snapin_SsoNode_Properties  = "Mnu_Snapin_SsoNode_Properties";

		/// <summary>
		/// Sso Node the context menu item Providers.
		/// </summary>
		public const string Mnu_Snapin_SsoNode_Providers  = "Mnu_Snapin_SsoNode_Providers";

		/// <summary>
		/// Sso Node the context menu item DWSecurity.
		/// </summary>
		public const string Mnu_Snapin_SsoNode_DWSecurity  = "Mnu_Snapin_SsoNode_DWSecurity";

		/// <summary>
		/// Sso Node the context menu item Export.
		/// </summary>
		public const string Mnu_Snapin_SsoNode_Export  = "Mnu_Snapin_SsoNode_Export";

		/// <summary>
		/// Sso Node the context menu item Import.
		/// </summary>
		public const string Mnu_Snapin_SsoNode_Import  = "Mnu_Snapin_SsoNode_Import";

		/// <summary>
		/// Sso Node the context menu item Copy.
		/// </summary>
		public const string Mnu_Snapin_SsoNode_Copy  = "Mnu_Snapin_SsoNode_Copy";

		/// <summary>
		/// Project Root Node the context menu item New.
		/// </summary>
		public const string Mnu_Snapin_ProjectsRootNode_New  = "Mnu_Snapin_ProjectsRootNode_New";

		/// <summary>
		/// Project Root Node the context menu item Import Project.
		/// </summary>
		public const string Mnu_Snapin_ProjectsRootNode_ImportProject  = "Mnu_Snapin_ProjectsRootNode_ImportProject";

		/// <summary>
		/// Project Root Node the context menu item Refresh.
		/// </summary>
		public const string Mnu_Snapin_ProjectsRootNode_Refresh  = "Mnu_Snapin_ProjectsRootNode_Refresh";

		/// <summary>
		/// Root Node the context menu item Export.
		/// </summary>
		public const string Mnu_Snapin_ProjectsRootNode_Export  = "Mnu_Snapin_ProjectsRootNode_Export";

		/// <summary>
		/// Root Node the context menu item Import.
		/// </summary>
		public const string Mnu_Snapin_ProjectsRootNode_Import  = "Mnu_Snapin_ProjectsRootNode_Import";

		/// <summary>
		/// Root Node the context menu item Copy.
		/// </summary>
		public const string Mnu_Snapin_ProjectsRootNode_Copy  = "Mnu_Snapin_ProjectsRootNode_Copy";

		/// <summary>
		/// Project Node the context menu item ManagePermissions.
		/// </summary>
		public const string Mnu_Snapin_ProjectNode_ManagePermissions  = "Mnu_Snapin_ProjectNode_ManagePermissions";

		/// <summary>
		/// Project Node the context menu item Properties.
		/// </summary>
		public const string Mnu_Snapin_ProjectNode_Properties  = "Mnu_Snapin_ProjectNode_Properties";

		/// <summary>
		/// Project Node the context menu item Refresh Models.
		/// </summary>
		public const string Mnu_Snapin_ProjectNode_Refresh  = "Mnu_Snapin_ProjectNode_Refresh";

		/// <summary>
		/// Project Node the context menu item Delete Project.
		/// </summary>
		public const string Mnu_Snapin_ProjectNode_Delete  = "Mnu_Snapin_ProjectNode_Delete";

		/// <summary>
		/// Project Node the context menu item Rename.
		/// </summary>
		public const string Mnu_Snapin_ProjectNode_Rename  = "Mnu_Snapin_ProjectNode_Rename";

		/// <summary>
		/// Project Node the context menu item Export Project.
		/// </summary>
		public const string Mnu_Snapin_ProjectNode_Export  = "Mnu_Snapin_ProjectNode_Export";

		/// <summary>
		/// Project Node the context menu item Copy Project.
		/// </summary>
		public const string Mnu_Snapin_ProjectNode_Copy  = "Mnu_Snapin_ProjectNode_Copy";

		/// <summary>
		/// Project Node the context menu item Manage Media Files. Like every id in this class, the
		/// value is the field name spelled out, so the constant and the string read the same. Being
		/// a const, the string is copied into each assembly that uses it when that assembly is
		/// compiled, so changing the value here only takes effect once those assemblies are
		/// rebuilt.
		/// </summary>
		public const string Mnu_Snapin_ProjectNode_ManageMediaFiles = "Mnu_Snapin_ProjectNode_ManageMediaFiles";

		/// <summary>
		/// Project Shared Medias Node the context menu item Export. It pairs with the Import id
		/// below. Its value differs from Mnu_Snapin_ProjectNode_Export only by the node part, so
		/// code that tells menu items apart by this string must compare the whole value, not just
		/// the trailing command name.
		/// </summary>
		public const string Mnu_Snapin_ProjectSharedMediasNode_Export = "Mnu_Snapin_ProjectSharedMediasNode_Export";

		/// <summary>
		/// Project Shared Medias Node the context menu item Import. It is the counterpart of the
		/// Export id above and follows the same Mnu_Snapin_&lt;Node&gt;_&lt;Command&gt; pattern, so
		/// the node name has to stay in the string to keep it apart from the other Import ids in
		/// this class.
		/// </summary>
		public const string Mnu_Snapin_ProjectSharedMediasNode_Import = "Mnu_Snapin_ProjectSharedMediasNode_Import";

		/// <summary>
		/// Alea Root Node the context menu item New.
		/// </summary>
		public const string Mnu_Snapin_AleaRootNode_New  = "Mnu_Snapin_AleaRootNode_New";

		/// <summary>
		/// Alea Root Node the context menu item Import.
		/// </summary>
		public const string Mnu_Snapin_AleaRootNode_Import  = "Mnu_Snapin_AleaRootNode_Import";

		/// <summary>
		/// Alea Root Node the context menu item Refresh.
		/// </summary>
		public const string Mnu_Snapin_AleaRootNode_Refresh  = "Mnu_Snapin_AleaRootNode_Refresh";

		/// <summary>
		/// Alea Node the context menu item Properties.
		/// </summary>
		public const string Mnu_Snapin_AleaNode_Properties  = "Mnu_Snapin_AleaNode_Properties";

		/// <summary>
		/// Alea Node the context menu item Delete.
		/// </summary>
		public const string Mnu_Snapin_AleaNode_Delete  = "Mnu_Snapin_AleaNode_Delete";

		/// <summary>
		/// Alea Node the context menu item Rename.
		/// </summary>
		public const string Mnu_Snapin_AleaNode_Rename  = "Mnu_Snapin_AleaNode_Rename";

		/// <summary>
		/// Alea Node the context menu item Copy. Mnu_Snapin_ProjectNode_Copy,
		/// Mnu_Snapin_RegistrationNode_Copy and Mnu_Snapin_SsoNode_Copy end in the same command
		/// name, so this value stays unique only through its AleaNode part. As a const it is copied
		/// into the calling code at compile time.
		/// </summary>
		public const string Mnu_Snapin_AleaNode_Copy  = "Mnu_Snapin_AleaNode_Copy";

		/// <summary>
		/// Alea Node the context menu item Export. Like Copy above, it shares its command name with
		/// the Export ids of other nodes, and only the node part of the string tells them apart.
		/// </summary>
		public const string Mnu_Snapin_AleaNode_Export  = "Mnu_Snapin_AleaNode_Export";

		/// <summary>
		/// Consolidation Node the context menu item Properties.
		/// </summary>
		public const string Mnu_Snapin_ConsolidationNode_Properties  = "Mnu_Snapin_ConsolidationNode_Properties";

		/// <summary>
		/// Report Catalog Root Node the context menu item New. The root node id carries RootNode in
		/// its string, while the per-catalog ids further down use ReportCatalog with no Node
		/// suffix. Lookups must use these exact strings, since a value built from the pattern would
		/// not match them.
		/// </summary>
		public const string Mnu_Snapin_ReportCatalogRootNode_New  = "Mnu_Snapin_ReportCatalogRootNode_New";

		/// <summary>
		///  Catalog Root Node the context menu item Refresh.
		/// </summary>
		public const string Mnu_Snapin_ReportCatalogRootNode_Refresh  = "Mnu_Snapin_ReportCatalogRootNode_Refresh";

		/// <summary>
		/// Consolidation Root Node the context menu item Refresh. It sits apart from
		/// Mnu_Snapin_ConsolidationNode_Properties, and the two differ only in the Root part, so a
		/// match on a prefix such as Mnu_Snapin_Consolidation would catch both.
		/// </summary>
		public const string Mnu_Snapin_ConsolidationRootNode_Refresh  = "Mnu_Snapin_ConsolidationRootNode_Refresh";

		/// <summary>
		/// ReportCatalog Node the context menu item Properties.
		/// </summary>
		public const string Mnu_Snapin_ReportCatalog_Properties  = "Mnu_Snapin_ReportCatalog_Properties";

		/// <summary>
		/// ReportCatalog Node the context menu item Delete Catalog.
		/// </summary>
		public const string Mnu_Snapin_ReportCatalog_Delete  = "Mnu_Snapin_ReportCatalog_Delete";

		/// <summary>
		/// ReportCatalog Node the context menu item Rename.
		/// </summary>
		public const string Mnu_Snapin_ReportCatalog_Rename  = "Mnu_Snapin_ReportCatalog_Rename";

		/// <summary>
		/// Registration Node the context menu item Reset Sso Data Link.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_ResetSsoDataLink = "Mnu_Snapin_RegistrationNode_ResetSsoDataLink";

		/// <summary>
		/// Registration Node the context menu item AdvancedCleaning.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_AdvancedCleaning = "Mnu_Snapin_RegistrationNode_AdvancedCleaning";

		/// <summary>
		/// Registration Node the context menu item ManageDBInterfaces.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_ManageDBInterfaces = "Mnu_Snapin_RegistrationNode_ManageDBInterfaces";

		/// <summary>
		/// Registration Node the context menu item ManageHistory.
		/// </summary>
		public const string Mnu_Snapin_RegistrationNode_ManageHistory = "Mnu_Snapin_RegistrationNode_ManageHistory";

		/// <summary>
		/// Visual Framework Root Node the context menu item Refresh. It differs from
		/// Mnu_Snapin_VisualFrameworkNode_Properties only in the Root part. Because this is a
		/// const, callers get a copy of the string when they are compiled, so renaming the value
		/// means rebuilding every assembly that reads it.
		/// </summary>
		public const string Mnu_Snapin_VisualFrameworkRootNode_Refresh = "Mnu_Snapin_VisualFrameworkRootNode_Refresh";

		/// <summary>
		/// VisualFramework Node the context menu item Properties.
		/// </summary>
		public const string Mnu_Snapin_VisualFrameworkNode_Properties  = "Mnu_Snapin_VisualFrameworkNode_Properties";

		/// <summary>
		/// Registration node the context menu item Add.
		/// </summary>
		public const string Mnu_Snapin_RegistrationService_Add  = "Mnu_Snapin_RegistrationService_Add";

		/// <summary>
		/// Registration View the context menu item View.
		/// </summary>
		public const string Mnu_Snapin_ResultView_View  = "Mnu_Snapin_ResultView_View";

		/// <summary>
		/// Registration View the context menu item Large Icons.
		/// </summary>
		public const string Mnu_Snapin_ResultView_LargeIcons  = "Mnu_Snapin_ResultView_LargeIcons";

		/// <summary>
		/// Registration View the context menu item Small Icons.
		/// </summary>
		public const string Mnu_Snapin_ResultView_SmallIcons  = "Mnu_Snapin_ResultView_SmallIcons";

		/// <summary>
		/// Registration View the context menu item List.
		/// </summary>
		public const string Mnu_Snapin_ResultView_List  = "Mnu_Snapin_ResultView_List";

		/// <summary>
		/// Registration View the context menu item Details.
		/// </summary>
		public const string Mnu_Snapin_ResultView_Details  = "Mnu_Snapin_ResultView_Details";

		/// <summary>
		/// Registration View the context menu item New Filter.
		/// </summary>
		public const string Mnu_Snapin_ResultView_Filter_New  = "Mnu_Snapin_ResultView_Filter_New";

		/// <summary>
		/// Registration Node the context menu item Enable Filter.
		/// </summary>
		public const string Mnu_Snapin_ResultView_Filter_Enable  = "Mnu_Snapin_ResultView_Filter_Enable";

		/// <summary>
		/// Registration Node the context menu item Disable Filter.
		/// </summary>
		public const string Mnu_Snapin_ResultView_Filter_Disable  = "Mnu_Snapin_ResultView_Filter_Disable";

		/// <summary>
		/// Filter Node the context menu item Delete Filter.
		/// </summary>
		public const string Mnu_Snapin_ResultView_Filter_Delete  = "Mnu_Snapin_ResultView_Filter_Delete";

		/// <summary>
		/// Filter Node the context menu item Rename.
		/// </summary>
		public const string Mnu_Snapin_ResultView_Filter_Rename  = "Mnu_Snapin_ResultView_Filter_Rename";

		/// <summary>
		/// Filter Node the context menu item Properties.
		/// </summary>
		public const string Mnu_Snapin_ResultView_Filter_Properties  = "Mnu_Snapin_ResultView_Filter_Properties";

		/// <summary>
		/// Filter Node the context menu item Help.
		/// </summary>
		public const string Mnu_Snapin_ResultView_Filter_Help  = "Mnu_Snapin_ResultView_Filter_Help";

		/// <summary>
		/// ForceCheckin node the context menu item delete lock.
		/// </summary>
		public const string Mnu_ForceCheckin_Checkin  = "Mnu_ForceCheckin_Checkin";

		/// <summary>
		/// ForceCheckin node the context menu item undo checked out.
		/// </summary>
		public const string Mnu_ForceCheckin_Undo  = "Mnu_ForceCheckin_Undo";

		/// <summary>
		/// ForceCheckin node the context menu item expand.
		/// </summary>
		public const string Mnu_ForceCheckin_Expand  = "Mnu_ForceCheckin_Expand";

		/// <summary>
		/// ForceCheckin node the context menu item collapse.
		/// </summary>
		public const string Mnu_ForceCheckin_Collapse  = "Mnu_ForceCheckin_Collapse";

		/// <summary>
		/// ForceCheckin node the context menu item refresh.
		/// </summary>
		public const string Mnu_ForceCheckin_Refresh  = "Mnu_ForceCheckin_Refresh";

		/// <summary>
		/// ForceCheckin node the context menu item properties.
		/// </summary>
		public const string Mnu_ForceCheckin_Properties  = "Mnu_ForceCheckin_Properties";

		/// <summary>
		/// ForceCheckin node the context menu item help.
		/// </summary>
		public const string Mnu_ForceCheckin_Help  = "Mnu_ForceCheckin_Help";

		/// <summary>
		/// ObsoleteUsersGroups node the context menu item delete.
		/// </summary>
		public const string Mnu_ObsoleteUsersGroups_Delete  = "Mnu_ObsoleteUsersGroups_Delete";

		/// <summary>
		/// ObsoleteUsersGroups node the context menu item refresh.
		/// </summary>
		public const string Mnu_ObsoleteUsersGroups_Refresh  = "Mnu_ObsoleteUsersGroups_Refresh";

		/// <summary>
		/// ObsoleteUsersGroups node the context menu item help.
		/// </summary>
		public const string Mnu_ObsoleteUsersGroups_Help  = "Mnu_ObsoleteUsersGroups_Help";

		/// <summary>
		/// ResetUserData node the context menu item Delete.
		/// </summary>
		public const string Mnu_ResetUserData_Delete = "Mnu_ResetUserData_Delete";

		/// <summary>
		/// ResetUserData node the context menu item Refresh.
		/// </summary>
		public const string Mnu_ResetUserData_Refresh = "Mnu_ResetUserData_Refresh";

		/// <summary>
		/// ResetUserData node the context menu item Help.
		/// </summary>
		public const string Mnu_ResetUserData_Help = "Mnu_ResetUserData_Help";

		/// <summary>
		/// ResetUserData node the context menu item Validate.
		/// </summary>
		public const string Mnu_ResetUserData_Validate = "Mnu_ResetUserData_Validate";

		/// <summary>
		/// ProtocolAdvancedCleaning node the context menu item ExportProtocol.
		/// </summary>
		public const string Mnu_ProtocolAdvancedCleaning_ExportProtocol = "Mnu_ProtocolAdvancedCleaning_ExportProtocol";
		/// <summary>
		/// ProtocolAdvancedCleaning node the context menu item Refresh.
		/// </summary>
		public const string Mnu_ProtocolAdvancedCleaning_Refresh = "Mnu_ProtocolAdvancedCleaning_Refresh";

		/// <summary>
		/// ProtocolAdvancedCleaning node the context menu item Help.
		/// </summary>
		public const string Mnu_ProtocolAdvancedCleaning_Help = "Mnu_ProtocolAdvancedCleaning_Help";
		#endregion
	}
}
