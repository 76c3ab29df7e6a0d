/*
 * Declares two classes that hold only public string constants, one per key, with each key's text
 * nearly always identical to the constant's own identifier. ResourceIDs gathers the Cap_, Ref_ and
 * Res_ keys, and ButtonIDs gathers the Btn_ keys. Neither class has fields that change, methods or
 * constructors of its own, so there is no shared state and no call order to respect. Because C#
 * copies const values into every assembly that reads them at compile time, changing a key's text
 * here only reaches a caller once that caller is rebuilt, while a caller left unbuilt keeps
 * looking up the old text.
 */
using System.Resources;

namespace AlnoLix.Resource {
  /// <summary>
  /// All ressource IDs used in this ressource DLL
  /// </summary>
  public class ResourceIDs {

    #region Const
    /// <summary>
    /// Res_Provider_Other keeps the Res_ prefix inside its text, unlike most of the Res_ constants
    /// further down, so the key looked up through this constant is exactly "Res_Provider_Other".
    /// </summary>
    public const string Res_Provider_Other = "Res_Provider_Other";


    /// <summary>
    /// From here on, each Cap_ constant's text is spelled exactly like its identifier. To add a
    /// key, declare a new constant whose text repeats its name. The compiler rejects a repeated
    /// identifier but not repeated text, so two constants given the same text would silently
    /// resolve to one entry; keep the text distinct as well.
    /// </summary>
    public const string Cap_Permission_Listing = "Cap_Permission_Listing";
    public const string Cap_Permission_Effective = "Cap_Permission_Effective";
    public const string Cap_Security_Listing = "Cap_Security_Listing";
    public const string Cap_COS_MMC_Title = "Cap_COS_MMC_Title";
    public const string Cap_RegistrationName = "Cap_RegistrationName";
    public const string Cap_Combined = "Cap_Combined";
    public const string Cap_Help = "Cap_Help";
    /// <summary>
    /// Cap_OK is a different key from ButtonIDs.Btn_OK because the text differs in its prefix. The
    /// same holds for Cap_Cancel, Cap_Close, Cap_Help and Cap_Refresh against their Btn_ twins, so
    /// each pair reaches two separate entries.
    /// </summary>
    public const string Cap_OK = "Cap_OK";
    public const string Cap_Cancel = "Cap_Cancel";
    public const string Cap_Yes = "Cap_Yes";
    public const string Cap_No = "Cap_No";
    /// <summary>
    /// Cap_User and Cap_Group, declared further down, are separate keys from these plural forms.
    /// Likewise Cap_Role and Cap_Roles differ by one letter, and a lookup gets whichever one it was
    /// given.
    /// </summary>
    public const string Cap_Users = "Cap_Users";
    public const string Cap_Groups = "Cap_Groups";
    public const string Cap_Roles = "Cap_Roles";
    public const string Cap_Role = "Cap_Role";
    public const string Cap_SSORoles = "Cap_SSORoles";
    public const string Cap_Permissions = "Cap_Permissions";
    public const string Cap_Security = "Cap_Security";
    public const string Cap_GlobalSetting = "Cap_GlobalSetting";
    /// <summary>
    /// These keys run in the order they are declared here, but a const carries no position. Any
    /// form that lists them in this order has to write that order itself.
    /// </summary>
    public const string Cap_AccountDisabled = "Cap_AccountDisabled";
    public const string Cap_PasswordNeverExpires = "Cap_PasswordNeverExpires";
    public const string Cap_UserMustChangePassword = "Cap_UserMustChangePassword";
    public const string Cap_FailedLoginAttemps = "Cap_FailedLoginAttemps";
    /// <summary>
    /// Renaming only the identifier leaves the looked-up text unchanged, so callers keep working
    /// after a rebuild. Editing only the text changes which entry every caller reaches.
    /// </summary>
    public const string Cap_PasswordSetting = "Cap_PasswordSetting";
    public const string Cap_PasswordExpiration = "Cap_PasswordExpiration";
    public const string Cap_LastPasswordChange = "Cap_LastPasswordChange";
    public const string Cap_ValidStartDate = "Cap_ValidStartDate";
    public const string Cap_ValidEndDate = "Cap_ValidEndDate";
    /// <summary>
    /// Cap_MinPasswordLength and Cap_MaxPasswordLength are two independent keys. Nothing here links
    /// them or limits the values a caller shows under them.
    /// </summary>
    public const string Cap_MinPasswordLength = "Cap_MinPasswordLength";
    public const string Cap_MaxPasswordLength = "Cap_MaxPasswordLength";
    public const string Cap_PasswordPeriod = "Cap_PasswordPeriod";
    public const string Cap_MaxNumberOfRepeatedChars = "Cap_MaxNumberOfRepeatedChars";
    public const string Cap_MaxNumberOfPasswordHistory = "Cap_MaxNumberOfPasswordHistory";
    public const string Cap_PasswordCaseSensitive = "Cap_PasswordCaseSensitive";
    public const string Cap_AllowUsernameAsPassword = "Cap_AllowUsernameAsPassword";
    public const string Cap_PasswordRequiresLowerCaseChar = "Cap_PasswordRequiresLowerCaseChar";
    public const string Cap_PasswordRequiresUpperCaseChar = "Cap_PasswordRequiresUpperCaseChar";
    public const string Cap_PasswordRequiresNumberChar = "Cap_PasswordRequiresNumberChar";
    public const string Cap_PasswordRequiresSpecialChar = "Cap_PasswordRequiresSpecialChar";
    /// <summary>
    /// Cap_SSOPermissions here and Cap_SSOPermission further down differ only by the final letter,
    /// so they are separate keys.
    /// </summary>
    public const string Cap_SSOPermissions = "Cap_SSOPermissions";
    public const string Cap_Description = "Cap_Description";
    public const string Cap_RoleRanking = "Cap_RoleRanking";
    public const string Cap_InheritedRole = "Cap_InheritedRole";
    public const string Cap_NewUser = "Cap_NewUser";
    public const string Cap_NewGroup = "Cap_NewGroup";
    public const string Cap_Delete = "Cap_Delete";
    public const string Cap_Result = "Cap_Result";
    public const string Cap_GeneralApplication = "Cap_GeneralApplication";
    public const string Cap_UserGroupRoleMapping = "Cap_UserGroupRoleMapping";
    public const string Cap_GroupRoleMapping = "Cap_GroupRoleMapping";
    public const string Cap_RolePermissionMapping = "Cap_RolePermissionMapping";
    public const string Cap_PermissionResult = "Cap_PermissionResult";
    public const string Cap_Rename = "Cap_Rename";
    public const string Cap_Refresh = "Cap_Refresh";
    public const string Cap_RefreshAll = "Cap_RefreshAll";
    public const string Cap_Preview = "Cap_Preview";
    public const string Cap_Expand = "Cap_Expand";
    public const string Cap_Collapse = "Cap_Collapse";
    public const string Cap_Remove = "Cap_Remove";
    public const string Cap_RemoveLanguage = "Cap_RemoveLanguage";
    public const string Cap_AddLanguage = "Cap_AddLanguage";
    public const string Cap_Add = "Cap_Add";
    /// <summary>
    /// The text keeps the exact letter case of the identifier, with a lower-case second word, as
    /// Cap_Selectall, Cap_Unselectall and Cap_Selectfile also do. Whether a lookup ignores case is
    /// decided by whatever reads the key, not by this class.
    /// </summary>
    public const string Cap_Selectfolder = "Cap_Selectfolder";
    public const string Cap_SSOPermission = "Cap_SSOPermission"; 
    public const string Cap_Selectall = "Cap_Selectall";
    public const string Cap_Unselectall = "Cap_Unselectall";
    public const string Cap_Name = "Cap_Name";
    public const string Cap_Project = "Cap_Project";

    /// <summary>
    /// Five keys for header and item texts. Cap_VisualFrameworkHeader is declared separately near
    /// the end of the class.
    /// </summary>
    public const string Cap_AleaHeader = "Cap_AleaHeader";
    public const string Cap_ConsolidationHeader = "Cap_ConsolidationHeader";
    public const string Cap_ReportingHeader = "Cap_ReportingHeader";
    public const string Cap_ReportingFolder = "Cap_ReportingFolder";
    public const string Cap_ReportingReport = "Cap_ReportingReport";

    /// <summary>
    /// Cap_SelectSSOObjects is a separate key from Cap_SelectUsers and Cap_SelectGroups, not a
    /// combination of them.
    /// </summary>
    public const string Cap_SelectSSOObjects = "Cap_SelectSSOObjects";
    public const string Cap_SelectUsers = "Cap_SelectUsers";
    public const string Cap_SelectGroups = "Cap_SelectGroups";

    public const string Cap_ConnectionProperties = "Cap_ConnectionProperties";
    public const string Cap_Selectfile = "Cap_Selectfile";

    public const string Cap_CreateObjectWizardBusyMessage = "Cap_CreateObjectWizardBusyMessage";

    /// <summary>
    /// Cap_NewCommonObjectStoreRegistration and Cap_RegistrationProperties sit beside
    /// Cap_RegistrationName further up, yet each is an independent key.
    /// </summary>
    public const string Cap_NewCommonObjectStoreRegistration = "Cap_NewCommonObjectStoreRegistration";
    public const string Cap_RegistrationProperties = "Cap_RegistrationProperties";

    public const string Cap_DetailedObject = "Cap_DetailedObject";
    public const string Cap_Property = "Cap_Property";

    /// <summary>
    /// Cap_PublicObject and Cap_PrivateObject are a pair of distinct keys with no shared value.
    /// </summary>
    public const string Cap_PublicObject = "Cap_PublicObject";
    public const string Cap_PrivateObject = "Cap_PrivateObject";

    public const string Cap_DisplayName = "Cap_DisplayName";
    public const string Cap_Options = "Cap_Options";
    public const string Cap_CopyOptions = "Cap_CopyOptions";
    public const string Cap_Username = "Cap_Username";
    public const string Cap_New = "Cap_New";

    public const string Cap_Type = "Cap_Type";
    public const string Cap_Primary = "Cap_Primary";
    public const string Cap_Enabled = "Cap_Enabled";

    public const string Cap_ConnectionString = "Cap_ConnectionString";
    public const string Cap_PermissionsManagement = "Cap_PermissionsManagement";
    public const string Cap_Close = "Cap_Close";
    public const string Cap_TicketExpiration = "Cap_TicketExpiration";
    public const string Cap_TestConnection = "Cap_TestConnection";

    /// <summary>
    /// Keys in this run are mostly either a plural noun, such as Cap_Models, or a New-prefixed
    /// form, such as Cap_NewModel. The two forms are distinct keys even where the nouns match.
    /// </summary>
    public const string Cap_Models = "Cap_Models";
    public const string Cap_NewModel = "Cap_NewModel";
    public const string Cap_ManagePermissions = "Cap_ManagePermissions";
    public const string Cap_ReorganizeSortedParentChildRelations = "Cap_ReorganizeSortedParentChildRelations";
    public const string Cap_NewProject = "Cap_NewProject";
    public const string Cap_Reportings = "Cap_Reportings";
    public const string Cap_ManageStrings = "Cap_ManageStrings";
    public const string Cap_ManageMediaFiles = "Cap_ManageMediaFiles";
    public const string Cap_ManageDatabaseAliases = "Cap_ManageDatabaseAliases";
    public const string Cap_NewReporting = "Cap_NewReporting";
    public const string Cap_Consolidations = "Cap_Consolidations";
    public const string Cap_CommonObjectStores = "Cap_CommonObjectStores";
    public const string Cap_CommonObjectStoreRegistrations = "Cap_CommonObjectStoreRegistrations";
    public const string Cap_UtilityNode = "Cap_UtilityNode";
    public const string Cap_ServerList = "Cap_ServerList";
    public const string Cap_Local_Machine = "Cap_Local_Machine";
    /// <summary>
    /// Five Cap_Copy_ keys end in _Data. The spaces after some of these declarations are outside
    /// the string literal and do not alter the key text.
    /// </summary>
    public const string Cap_Copy_COS_Data = "Cap_Copy_COS_Data"; 
    public const string Cap_Copy_AllProjects_Data = "Cap_Copy_AllProjects_Data"; 
    public const string Cap_Copy_SingleProject_Data = "Cap_Copy_SingleProject_Data"; 
    public const string Cap_Copy_UserManagement_Data = "Cap_Copy_UserManagement_Data"; 
    public const string Cap_Copy_AleaPerm_Data = "Cap_Copy_AleaPerm_Data"; 

    /// <summary>
    /// Cap_View_DatabaseInfo is distinct from Cap_ViewDatabaseInfo_Header declared later. One has
    /// an underscore after View and the other has none, so the two must not be swapped.
    /// </summary>
    public const string Cap_View_DatabaseInfo = "Cap_View_DatabaseInfo";
    public const string Cap_New_ALEA_Management = "Cap_New_ALEA_Management";
    public const string Cap_Current_User = "Cap_Current_User";
    public const string Cap_Filters = "Cap_Filters";
    public const string Cap_New_Filter = "Cap_New_Filter";


    /// <summary>
    /// Cap_Log and its three _User, _Server and _Service variants are four separate keys.
    /// Cap_Debug_Output is separate from the Cap_Debug key declared further down.
    /// </summary>
    public const string Cap_Log = "Cap_Log";
    public const string Cap_Log_User = "Cap_Log_User";
    public const string Cap_Log_Server = "Cap_Log_Server";
    public const string Cap_Log_Service = "Cap_Log_Service";
    public const string Cap_Debug_Output = "Cap_Debug_Output";

    public const string Cap_SingleSignOn = "Cap_SingleSignOn";

    /// <summary>
    /// Cap_View followed by four keys, Cap_LargeIcons, Cap_SmallIcons, Cap_List and Cap_Detail,
    /// each resolving on its own.
    /// </summary>
    public const string Cap_View = "Cap_View";
    public const string Cap_LargeIcons = "Cap_LargeIcons";
    public const string Cap_SmallIcons = "Cap_SmallIcons";
    public const string Cap_List = "Cap_List";
    public const string Cap_Detail = "Cap_Detail";



    /// <summary>
    /// Five Roles keys cover Reporting, Repository, Project, Model and Alea, plus
    /// Cap_AleaPermissions. The permission keys for the other four scopes follow after the
    /// assignment keys.
    /// </summary>
    public const string Cap_AuthorizationObjects = "Cap_AuthorizationObjects";
    public const string Cap_ReportingRoles = "Cap_ReportingRoles";
    public const string Cap_RepositoryRoles = "Cap_RepositoryRoles";
    public const string Cap_ProjectRoles = "Cap_ProjectRoles";
    public const string Cap_ModelRoles = "Cap_ModelRoles";
    public const string Cap_AleaRoles = "Cap_AleaRoles";
    public const string Cap_AleaPermissions = "Cap_AleaPermissions";

    /// <summary>
    /// Five role-assignment keys in the order Reporting, Repository, Project, Model, Alea. The
    /// permission-assignment keys below use a different order, so code that pairs the two groups
    /// must match them by name, not by position.
    /// </summary>
    public const string Cap_ReportingRolesAssignments = "Cap_ReportingRolesAssignments";
    public const string Cap_RepositoryRolesAssignments = "Cap_RepositoryRolesAssignments";
    public const string Cap_ProjectRolesAssignments = "Cap_ProjectRolesAssignments";
    public const string Cap_ModelRolesAssignments = "Cap_ModelRolesAssignments";
    public const string Cap_AleaRolesAssignments = "Cap_AleaRolesAssignments";
    public const string Cap_SsoObjectAssignment = "Cap_SsoObjectAssignment";

    /// <summary>
    /// Five permission-assignment keys in the order Repository, Project, Reporting, Model, Alea,
    /// which differs from the role-assignment order above.
    /// </summary>
    public const string Cap_RepositoryPermissionsAssignments = "Cap_RepositoryPermissionsAssignments";
    public const string Cap_ProjectPermissionsAssignments = "Cap_ProjectPermissionsAssignments";
    public const string Cap_ReportingPermissionsAssignments = "Cap_ReportingPermissionsAssignments";
    public const string Cap_ModelPermissionsAssignments = "Cap_ModelPermissionsAssignments";
    public const string Cap_AleaPermissionsAssignments = "Cap_AleaPermissionsAssignments";

    /// <summary>
    /// Four permission keys. The Alea counterpart is Cap_AleaPermissions in the roles group above,
    /// not a key in this run.
    /// </summary>
    public const string Cap_RepositoryPermissions = "Cap_RepositoryPermissions";
    public const string Cap_ProjectPermissions = "Cap_ProjectPermissions";
    public const string Cap_ModelPermissions = "Cap_ModelPermissions";
    public const string Cap_ReportingPermissions = "Cap_ReportingPermissions";

    /// <summary>
    /// Four blocks of five removal keys follow, each in the fixed order COS, Project, Alea, Model,
    /// ReportCatalog. They differ only in Role versus Roles and Permission versus Permissions. For
    /// example, Cap_RemoveCOSRoleAssignment and Cap_RemoveCOSRolesAssignment differ by one letter
    /// and reach different entries.
    /// </summary>
    public const string Cap_RemoveCOSRoleAssignment = "Cap_RemoveCOSRoleAssignment";
    public const string Cap_RemoveProjectRoleAssignment = "Cap_RemoveProjectRoleAssignment";
    public const string Cap_RemoveAleaRoleAssignment = "Cap_RemoveAleaRoleAssignment";
    public const string Cap_RemoveModelRoleAssignment = "Cap_RemoveModelRoleAssignment";
    public const string Cap_RemoveReportCatalogRoleAssignment = "Cap_RemoveReportCatalogRoleAssignment";

    /// <summary>
    /// The plural-role block, one letter away from the singular block above, keeps the same
    /// five-scope order.
    /// </summary>
    public const string Cap_RemoveCOSRolesAssignment = "Cap_RemoveCOSRolesAssignment";
    public const string Cap_RemoveProjectRolesAssignment = "Cap_RemoveProjectRolesAssignment";
    public const string Cap_RemoveAleaRolesAssignment = "Cap_RemoveAleaRolesAssignment";
    public const string Cap_RemoveModelRolesAssignment = "Cap_RemoveModelRolesAssignment";
    public const string Cap_RemoveReportCatalogRolesAssignment = "Cap_RemoveReportCatalogRolesAssignment";

    /// <summary>
    /// The singular-permission block uses the same five-scope order as the role blocks.
    /// </summary>
    public const string Cap_RemoveCOSPermissionAssignment = "Cap_RemoveCOSPermissionAssignment";
    public const string Cap_RemoveProjectPermissionAssignment = "Cap_RemoveProjectPermissionAssignment";
    public const string Cap_RemoveAleaPermissionAssignment = "Cap_RemoveAleaPermissionAssignment";
    public const string Cap_RemoveModelPermissionAssignment = "Cap_RemoveModelPermissionAssignment";
    public const string Cap_RemoveReportCatalogPermissionAssignment = "Cap_RemoveReportCatalogPermissionAssignment";

    /// <summary>
    /// The plural-permission block completes the four-by-five set, so it holds twenty removal keys
    /// in all.
    /// </summary>
    public const string Cap_RemoveCOSPermissionsAssignment = "Cap_RemoveCOSPermissionsAssignment";
    public const string Cap_RemoveProjectPermissionsAssignment = "Cap_RemoveProjectPermissionsAssignment";
    public const string Cap_RemoveAleaPermissionsAssignment = "Cap_RemoveAleaPermissionsAssignment";
    public const string Cap_RemoveModelPermissionsAssignment = "Cap_RemoveModelPermissionsAssignment";
    public const string Cap_RemoveReportCatalogPermissionsAssignment = "Cap_RemoveReportCatalogPermissionsAssignment";


    /// <summary>
    /// A mixed run: user and group kinds, Cap_Language, Cap_Unknown and five media kinds.
    /// Cap_MediaType, declared much later, is a separate key from these five.
    /// </summary>
    public const string Cap_User = "Cap_User";
    public const string Cap_Language = "Cap_Language";
    public const string Cap_WindowsUser = "Cap_WindowsUser";
    public const string Cap_WindowsGroup = "Cap_WindowsGroup";
    public const string Cap_Group = "Cap_Group";
    public const string Cap_Unknown = "Cap_Unknown";
    public const string Cap_Animation = "Cap_Animation";
    public const string Cap_Movie = "Cap_Movie";
    public const string Cap_Picture = "Cap_Picture";
    public const string Cap_Icon = "Cap_Icon";
    public const string Cap_Sound = "Cap_Sound";
    /// <summary>
    /// Five property keys for Alea, Consolidation, Model, Reporting and Project. The role and
    /// permission property keys below use other scope orders.
    /// </summary>
    public const string Cap_AleaProperties = "Cap_AleaProperties";
    public const string Cap_ConsolidationProperties = "Cap_ConsolidationProperties";
    public const string Cap_ModelProperties = "Cap_ModelProperties";
    public const string Cap_ReportingProperties = "Cap_ReportingProperties";
    public const string Cap_ProjectProperties = "Cap_ProjectProperties";

    public const string Cap_AuthorizationObjectProperties = "Cap_AuthorizationObjectProperties";
    /// <summary>
    /// Five New-role keys in the order Repository, Project, Alea, Model, Reporting. The
    /// role-properties block that follows keeps this same order.
    /// </summary>
    public const string Cap_NewRepositoryRole = "Cap_NewRepositoryRole";
    public const string Cap_NewProjectRole = "Cap_NewProjectRole";
    public const string Cap_NewAleaRole = "Cap_NewAleaRole";
    public const string Cap_NewModelRole = "Cap_NewModelRole";
    public const string Cap_NewReportingRole = "Cap_NewReportingRole";

    /// <summary>
    /// The role-property keys mirror the New-role keys above one for one and in the same order.
    /// </summary>
    public const string Cap_RepositoryRoleProperties = "Cap_RepositoryRoleProperties";
    public const string Cap_ProjectRoleProperties = "Cap_ProjectRoleProperties";
    public const string Cap_AleaRoleProperties = "Cap_AleaRoleProperties";
    public const string Cap_ModelRoleProperties = "Cap_ModelRoleProperties";
    public const string Cap_ReportingRoleProperties = "Cap_ReportingRoleProperties";

    /// <summary>
    /// The permission-property keys run Repository, Project, Model, Reporting, Alea, a different
    /// order from the role blocks. Cap_UserProperties closes the run.
    /// </summary>
    public const string Cap_RepositoryPermissionProperties = "Cap_RepositoryPermissionProperties";
    public const string Cap_ProjectPermissionProperties = "Cap_ProjectPermissionProperties";
    public const string Cap_ModelPermissionProperties = "Cap_ModelPermissionProperties";
    public const string Cap_ReportingPermissionProperties = "Cap_ReportingPermissionProperties";
    public const string Cap_AleaPermissionProperties = "Cap_AleaPermissionProperties";
    public const string Cap_UserProperties = "Cap_UserProperties";

    /// <summary>
    /// Four keys related to choosing a server, each resolved independently.
    /// </summary>
    public const string Cap_Select_Server = "Cap_Select_Server";
    public const string Cap_Specify_DBServer = "Cap_Specify_DBServer";
    public const string Cap_Type_Server_Name = "Cap_Type_Server_Name";
    public const string Cap_Select_Server_From_List = "Cap_Select_Server_From_List";

    /// <summary>
    /// Cap_Replication_Specify_Destination here and Cap_Replication_Select_Destination further down
    /// are different keys. They differ in the verb, not only in spelling.
    /// </summary>
    public const string Cap_Replication_Specify_Destination = "Cap_Replication_Specify_Destination";
    public const string Cap_Replication_Available_Targets = "Cap_Replication_Available_Targets";

    /// <summary>
    /// Cap_GroupProperties, Cap_RoleProperties and Cap_PermissionProperties have no scope in the
    /// name and are distinct from the scoped property keys above.
    /// </summary>
    public const string Cap_GroupProperties = "Cap_GroupProperties";
    public const string Cap_RoleProperties = "Cap_RoleProperties";
    public const string Cap_PermissionProperties = "Cap_PermissionProperties";

    public const string Cap_TextFile = "Cap_TextFile";
    public const string Cap_Specify_Folder = "Cap_Specify_Folder";
    /// <summary>
    /// Cap_Off through Cap_Debug are six keys declared in the order Off, CriticalError, Error,
    /// Warning, Info, Debug. Being plain strings, they carry no numeric severity, so any ranking
    /// between them must come from the code that uses them.
    /// </summary>
    public const string Cap_SystemEventLog = "Cap_SystemEventLog";
    public const string Cap_Off = "Cap_Off";
    public const string Cap_CriticalError = "Cap_CriticalError";
    public const string Cap_Error = "Cap_Error";
    public const string Cap_Warning = "Cap_Warning";
    public const string Cap_Info = "Cap_Info";
    public const string Cap_Debug = "Cap_Debug";
    public const string Cap_Enterprise = "Cap_Enterprise";
    public const string Cap_Create_COS_Wizard = "Cap_Create_COS_Wizard";
    public const string Cap_Update_COS = "Cap_Update_COS";
    /// <summary>
    /// Cap_Log_Properties and Cap_LogService_Properties are separate keys, one with an underscore
    /// between Log and Properties and one without.
    /// </summary>
    public const string Cap_Log_Properties = "Cap_Log_Properties";
    public const string Cap_Log_Custom = "Cap_Log_Custom";
    public const string Cap_LogProperties_BrowseFolder = "Cap_LogProperties_BrowseFolder";
    public const string Cap_LogProperties_SelectAssembly = "Cap_LogProperties_SelectAssembly";
    public const string Cap_LogService_Properties = "Cap_LogService_Properties";

    public const string Cap_Replication_ClickFinish_ImportProject = "Cap_Replication_ClickFinish_ImportProject";
    public const string Cap_Level = "Cap_Level";

    /// <summary>
    /// Export keys: file and path prompts, then Cap_Exporting_Data, which is distinct from the
    /// shorter Cap_Exporting declared later.
    /// </summary>
    public const string Cap_Replication_SpecifyExportFile = "Cap_Replication_SpecifyExportFile";
    public const string Cap_Replication_SpecifyExportPath = "Cap_Replication_SpecifyExportPath";
    public const string Cap_Exporting_Data = "Cap_Exporting_Data";

    public const string Cap_Replication_ClickFinishExport = "Cap_Replication_ClickFinishExport";
    public const string Cap_Replication_Export_Path = "Cap_Replication_Export_Path";
    public const string Cap_Replication_Export_File = "Cap_Replication_Export_File";

    /// <summary>
    /// Per-content export keys for SSO, AleaPerm, Project, ProjectSharedMedias and Alea. Each is
    /// its own entry, with no naming rule that derives one from another.
    /// </summary>
    public const string Cap_Replication_Select_Export_Destination = "Cap_Replication_Select_Export_Destination";
    public const string Cap_Replication_ClickFinish_ExportSSO = "Cap_Replication_ClickFinish_ExportSSO";
    public const string Cap_Replication_ClickFinish_ExportAleaPerm = "Cap_Replication_ClickFinish_ExportAleaPerm";
    public const string Cap_Replication_Export_SSOFile = "Cap_Replication_Export_SSOFile";

    public const string Cap_Replication_ClickFinish_ExportProject = "Cap_Replication_ClickFinish_ExportProject";
    public const string Cap_Replication_Export_ProjectFile = "Cap_Replication_Export_ProjectFile";
    public const string Cap_Replication_Export_ProjectSharedMediasFile = "Cap_Replication_Export_ProjectSharedMediasFile";
    public const string Cap_Replication_Export_AleaFile = "Cap_Replication_Export_AleaFile";

    public const string Cap_Replication_SpecifyImportFile = "Cap_Replication_SpecifyImportFile";

    /// <summary>
    /// The text of Cap_Role_Assigments is spelled exactly like its identifier, and a lookup uses
    /// that spelling as it stands.
    /// </summary>
    public const string Cap_User_Assignments = "Cap_User_Assignments";
    public const string Cap_Group_Assignments = "Cap_Group_Assignments";
    public const string Cap_Role_Assigments = "Cap_Role_Assigments";
    public const string Cap_SSOPermissionAssignments = "Cap_SSOPermissionAssignments";
    public const string Cap_IDs = "Cap_IDs";

    public const string Cap_RenameAlea = "Cap_RenameAlea";
    public const string Cap_RenameProject = "Cap_RenameProject";
    public const string Cap_RenameReporting = "Cap_RenameReporting";

    public const string Cap_Filter_Properties = "Cap_Filter_Properties";

    /// <summary>
    /// Cap_ExportFile and Cap_ImportFile are short general keys, distinct from the longer
    /// Cap_Replication_ export and import keys.
    /// </summary>
    public const string Cap_Replication_Select_Destination = "Cap_Replication_Select_Destination"; 
    public const string Cap_Replication_Select_Project = "Cap_Replication_Select_Project"; 
    public const string Cap_Replication_New_Name_Alea = "Cap_Replication_New_Name_Alea"; 
    public const string Cap_Replication_New_Name_Project = "Cap_Replication_New_Name_Project"; 
    public const string Cap_ExportFile = "Cap_ExportFile"; 
    public const string Cap_ImportFile = "Cap_ImportFile";

    /// <summary>
    /// Cap_Replication_SpecifyOptions and Cap_Replication_SpecifyOptions2 are two separate keys.
    /// The trailing digit is part of the text, not an index into anything.
    /// </summary>
    public const string Cap_Replication_SpecifyOptions = "Cap_Replication_SpecifyOptions";
    public const string Cap_Replication_SpecifyOptions2 = "Cap_Replication_SpecifyOptions2";
    public const string Cap_SelectRoles = "Cap_SelectRoles";
    public const string Cap_ViewDatabaseInfo_Header = "Cap_ViewDatabaseInfo_Header";


    /// <summary>
    /// Import keys mirror the export set: a general import key, a finish key, file-path and source
    /// keys, then per-content selection keys for SSO, AleaPerm, Project, ProjectSharedMedia and
    /// Alea.
    /// </summary>
    public const string Cap_Importing_Data = "Cap_Importing_Data";
    public const string Cap_Replication_ClickFinishImport = "Cap_Replication_ClickFinishImport";
    public const string Cap_Replication_Import_FilePath = "Cap_Replication_Import_FilePath";
    public const string Cap_Replication_Select_Source = "Cap_Replication_Select_Source";
    public const string Cap_Replication_Select_Importfile = "Cap_Replication_Select_Importfile";
    public const string Cap_Replication_ClickFinish_ImportSSO = "Cap_Replication_ClickFinish_ImportSSO"; 
    public const string Cap_Replication_Select_SSOImportFile = "Cap_Replication_Select_SSOImportFile"; 
    public const string Cap_Replication_ClickFinish_ImportAleaPerm = "Cap_Replication_ClickFinish_ImportAleaPerm"; 
    public const string Cap_Replication_Select_ProjectImportFile = "Cap_Replication_Select_ProjectImportFile"; 
    public const string Cap_Replication_Select_ProjectSharedMediaImportFile = "Cap_Replication_Select_ProjectSharedMediaImportFile"; 
    public const string Cap_Replication_Select_AleaImportFile = "Cap_Replication_Select_AleaImportFile";
    
    public const string Cap_New_Report_Management = "Cap_New_Report_Management"; 
    public const string Cap_Report_Management_Properties = "Cap_Report_Management_Properties";

    /// <summary>
    /// Save-user and import-type keys. Yes and No, and Merge, Replace and ReplaceDriver, are each
    /// separate entries, and nothing here ties them into one choice.
    /// </summary>
    public const string Cap_Replication_SaveUserSettings = "Cap_Replication_SaveUserSettings";
    public const string Cap_Replication_ImportTypeSettings = "Cap_Replication_ImportTypeSettings";
    public const string Cap_Replication_SaveUserYes = "Cap_Replication_SaveUserYes"; 
    public const string Cap_Replication_ImportMerge = "Cap_Replication_ImportMerge";
    public const string Cap_Replication_ImportReplace = "Cap_Replication_ImportReplace";
    public const string Cap_Replication_ImportReplaceDriver = "Cap_Replication_ImportReplaceDriver";
    public const string Cap_Replication_SaveUserNo ="Cap_Replication_SaveUserNo";
    public const string Cap_Replication_ClickFinish = "Cap_Replication_ClickFinish";
    /// <summary>
    /// A mixed run. Cap_Copying, Cap_Exporting and Cap_Importing are distinct from
    /// Cap_Exporting_Data and Cap_Importing_Data above.
    /// </summary>
    public const string Cap_Global = "Cap_Global";
    public const string Cap_ResetSsoDataLink = "Cap_ResetSsoDataLink";
    public const string Cap_OracleDeleteDatabase = "Cap_OracleDeleteDatabase";
    public const string Cap_OracleAdminNamePwd = "Cap_OracleAdminNamePwd";
    public const string Cap_DatabaseObject =  "Cap_DatabaseObject";
    public const string Cap_OldScript = "Cap_OldScript";
    public const string Cap_InvalidProviderFolder = "Cap_InvalidProviderFolder";
    public const string Cap_Extended_Property_Exists= "Cap_Extended_Property_Exists";
    public const string Cap_Copying = "Cap_Copying"; 
    public const string Cap_Exporting = "Cap_Exporting"; 
    public const string Cap_Importing = "Cap_Importing"; 


    /// <summary>
    /// Keys for setting names, values and inheritance, plus two keys named All for the project and
    /// report-catalog scopes.
    /// </summary>
    public const string Cap_Standard = "Cap_Standard";
    public const string Cap_Value = "Cap_Value";
    public const string Cap_Inherit = "Cap_Inherit";
    public const string Cap_PreferredRole = "Cap_PreferredRole";
    public const string Cap_NameOfSetting = "Cap_NameOfSetting";
    public const string Cap_AllProjects = "Cap_AllProjects";
    public const string Cap_AllReportCatalogs = "Cap_AllReportCatalogs";
    public const string Cap_WebService = "Cap_WebService";

    /// <summary>
    /// Logon and service settings keys. Cap_LogOn_Any_COS, Cap_LogOn_All_COS and
    /// Cap_LogOn_Defined_COS are three distinct keys, and Cap_COS is a fourth, separate one.
    /// </summary>
    public const string Cap_General = "Cap_General";
    public const string Cap_LogOn = "Cap_LogOn";
    public const string Cap_TORVODEX_OnVision_WebServices_Configuration = "Cap_TORVODEX_OnVision_WebServices_Configuration";
    public const string Cap_TORVODEX_OnVision_WebServices_StartIIS_Info = "Cap_TORVODEX_OnVision_WebServices_StartIIS_Info";
    public const string Cap_UserInterfaceLanguage = "Cap_UserInterfaceLanguage";
    public const string Cap_SessionTimeOut = "Cap_SessionTimeOut";
    public const string Cap_SessionTimeOutHint = "Cap_SessionTimeOutHint";
    public const string Cap_Show_In_Logon_Page = "Cap_Show_In_Logon_Page";
    public const string Cap_Allow_Manual_Logon = "Cap_Allow_Manual_Logon";
    public const string Cap_Use_WebServices_Dispatcher = "Cap_Use_WebServices_Dispatcher";
    public const string Cap_Dispatcher_URL = "Cap_Dispatcher_URL";
    public const string Cap_LogOn_Any_COS = "Cap_LogOn_Any_COS";
    public const string Cap_LogOn_All_COS = "Cap_LogOn_All_COS";
    public const string Cap_LogOn_Defined_COS = "Cap_LogOn_Defined_COS";
    public const string Cap_COS = "Cap_COS";
    public const string Cap_Restart_IIS = "Cap_Restart_IIS";
    


    /// <summary>
    /// The Ref_ keys also keep their prefix inside the text, so, for example, Ref_AleaRootNode
    /// looks up "Ref_AleaRootNode".
    /// </summary>
    public const string Ref_SnapinAboutDescription = "Ref_SnapinAboutDescription";
    public const string Ref_AleaRootNode = "Ref_AleaRootNode";
    public const string Ref_AboutDialogTitle = "Ref_AboutDialogTitle";

    /// <summary>
    /// Unlike most keys in this class, six Res_ constants here have text without the Res_ prefix.
    /// Res_WrongDBVersion holds "WrongDBVersion", so a lookup through it searches for
    /// WrongDBVersion, not Res_WrongDBVersion. Res_Basic_Authentication, between them, keeps its
    /// prefix.
    /// </summary>
    public const string Res_WrongDBVersion = "WrongDBVersion";
    public const string Res_Basic_Authentication = "Res_Basic_Authentication";
    /// <summary>
    /// The five Res_Parameter constants likewise drop Res_ from their text. For example,
    /// Res_ParameterWrongID resolves to "ParameterWrongID". Adding a similar key requires choosing
    /// deliberately whether its text carries the prefix.
    /// </summary>
    public const string Res_ParameterRowColumnMissing = "ParameterRowColumnMissing";
    public const string Res_ParameterBadSchema = "ParameterBadSchema";
    public const string Res_ParameterRowColumnNameMismatch = "ParameterRowColumnNameMismatch";
    public const string Res_ParameterRowColumnTypeMismatch = "ParameterRowColumnTypeMismatch";
    public const string Res_ParameterWrongID = "ParameterWrongID";

    /// <summary>
    /// Five Ref_SsoSearchFilter_ keys, each resolved on its own. The shared prefix does not group
    /// them in any way the code can see.
    /// </summary>
    public const string Ref_SsoSearchFilter_Description = "Ref_SsoSearchFilter_Description";
    public const string Ref_SsoSearchFilter_NameDescription = "Ref_SsoSearchFilter_NameDescription";
    public const string Ref_SsoSearchFilter_NameExample = "Ref_SsoSearchFilter_NameExample";
    public const string Ref_SsoSearchFilter_ExampleLink = "Ref_SsoSearchFilter_ExampleLink";
    public const string Ref_SsoSearchFilter_TypeDescription = "Ref_SsoSearchFilter_TypeDescription";
    
    /// <summary>
    /// Keys used around searching and settings. Cap_SSOLink here is distinct from
    /// Cap_ResetSsoDataLink above.
    /// </summary>
    public const string Cap_Search = "Cap_Search";
    public const string Cap_Clear = "Cap_Clear";
    public const string Cap_Stop = "Cap_Stop";
    public const string Cap_Settings = "Cap_Settings";
    public const string Cap_SupportedInterfaces = "Cap_SupportedInterfaces";
    public const string Cap_SSOLink = "Cap_SSOLink";
    public const string Cap_NotSet = "Cap_NotSet";
    public const string Cap_SetToOracle = "Cap_SetToOracle";
    public const string Cap_SetToSQLServer = "Cap_SetToSQLServer";
    public const string Cap_RegisteredSSOProviders = "Cap_RegisteredSSOProviders";
    public const string Cap_SsoObjectName = "Cap_SsoObjectName";
    public const string Cap_NewerDBSchema = "Cap_NewerDBSchema";
    public const string Cap_Delete_History_Entries = "Cap_Delete_History_Entries";
    /// <summary>
    /// Four Ref_ status-bar keys in CurrentCount and TotalCount pairs for two tabs. Any number
    /// shown with them has to be supplied by the caller.
    /// </summary>
    public const string Ref_SsoObjectTab_StatusBar_CurrentCount = "Ref_SsoObjectTab_StatusBar_CurrentCount";
    public const string Ref_SsoObjectTab_StatusBar_TotalCount = "Ref_SsoObjectTab_StatusBar_TotalCount";
    public const string Ref_RoleTab_StatusBar_CurrentCount = "Ref_RoleTab_StatusBar_CurrentCount";
    public const string Ref_RoleTab_StatusBar_TotalCount = "Ref_RoleTab_StatusBar_TotalCount";
    public const string Ref_Snapin_LocalMachine_NewService = "Ref_Snapin_LocalMachine_NewService";
    public const string Ref_Snapin_LocalMachine_ServiceProperties = "Ref_Snapin_LocalMachine_ServiceProperties";
    public const string Cap_Newer_SsoProvider_Version = "Cap_Newer_SsoProvider_Version";

    public const string Cap_MediaType = "Cap_MediaType";


    /// <summary>
    /// Two independent keys for an existing project and an existing APM entry.
    /// </summary>
    public const string Cap_ProjectExists = "Cap_ProjectExists";
    public const string Cap_APMExists = "Cap_APMExists";

    /// <summary>
    /// Cap_VisualFrameworkHeader belongs with the other header keys in meaning but is declared
    /// here. Declaration position has no effect on lookup.
    /// </summary>
    public const string Cap_VisualFrameworkHeader = "Cap_VisualFrameworkHeader";
    public const string Cap_VisualFrameworks = "Cap_VisualFrameworks";
    public const string Cap_VisualFrameworkProperties = "Cap_VisualFrameworkProperties";

    public const string Cap_EveryProcess = "Cap_EveryProcess";

    /// <summary>
    /// Keys that name columns or fields of an SSO object record. Each is separate from similar
    /// general keys such as Cap_Type and Cap_Name.
    /// </summary>
    public const string Cap_SSOTypeName = "Cap_SSOTypeName";
    public const string Cap_Identifier = "Cap_Identifier";
    public const string Cap_ObjectType = "Cap_ObjectType";
    public const string Cap_ObjectID = "Cap_ObjectID";
    public const string Cap_DirectRegistration = "Cap_DirectRegistration";
    public const string Cap_ValidationStatus = "Cap_ValidationStatus";

    /// <summary>
    /// Cap_Module, Cap_Status and Cap_TimeStamp are three independent keys.
    /// </summary>
    public const string Cap_Module = "Cap_Module";
    public const string Cap_Status = "Cap_Status";
    public const string Cap_TimeStamp = "Cap_TimeStamp";

    /// <summary>
    /// Cap_AdminExtensions is the last key in ResourceIDs. Keys added later can go anywhere in the
    /// class, because no code here depends on their order.
    /// </summary>
    public const string Cap_AdminExtensions = "Cap_AdminExtensions";
    #endregion

  }

  /// <summary>
  /// All button IDs used in AlnoLix.Resource
  /// </summary>
  /// <remarks>
  /// The following are the list of Button types supported:
  ///  Btn_OK, Btn_Cancel, Btn_Close, Btn_Help, Btn_Apply, 
  ///  Btn_Copy, Btn_Next, Btn_Back, Btn_Finish, Btn_Abort
  /// </remarks>
  public class ButtonIDs {
    #region OK, Cancel, Help -buttons
    /// <summary>
    /// Btn_ keys, like the Cap_ keys, hold text equal to their identifiers. They differ from the
    /// matching Cap_ keys only by prefix, and therefore reach separate entries.
    /// </summary>
    public const string Btn_OK = "Btn_OK";
    public const string Btn_Cancel = "Btn_Cancel";
    public const string Btn_Close = "Btn_Close";
    public const string Btn_Help = "Btn_Help";
    public const string Btn_Apply = "Btn_Apply";

    /// <summary>
    /// Btn_Copy, Btn_Next, Btn_Back, Btn_Finish and Btn_Abort follow the same rule as the five
    /// above them.
    /// </summary>
    public const string Btn_Copy = "Btn_Copy";
    public const string Btn_Next = "Btn_Next";
    public const string Btn_Back = "Btn_Back";
    public const string Btn_Finish = "Btn_Finish";
    public const string Btn_Abort = "Btn_Abort";
    #endregion

    /// <summary>
    /// Btn_Refresh and Btn_Save lie outside the region but belong to the same class and resolve the
    /// same way. Region markers only fold the code in the editor and do not change membership or
    /// behaviour.
    /// </summary>
    public const string Btn_Refresh = "Btn_Refresh";
    public const string Btn_Save = "Btn_Save";
  }

}
