using System;
using System.Resources;

namespace AlnoLix.Resource
{
	/// <summary>
	/// Lookup keys for message-box and status texts. As with the tooltip keys, each value equals
	/// its identifier and is inlined into callers at compile time, so a changed value only takes
	/// effect once the calling assemblies are rebuilt. Several texts noted beside the keys carry
	/// format placeholders such as {0} and {1}. If a resource text has more placeholders than the
	/// call site passes arguments, string formatting throws FormatException at run time.
	/// </summary>
	public class MessageIDs
	{
		/// <summary>
		/// Title and message keys come in pairs, one pair per busy box: assigning members and
		/// deleting members.
		/// </summary>
		public const string Msg_BusyBoxAssignMembers_Title = "Msg_BusyBoxAssignMembers_Title";
		public const string Msg_BusyBoxAssignMembers_Message = "Msg_BusyBoxAssignMembers_Message";
		public const string Msg_BusyBoxDeletingMembers_Title = "Msg_BusyBoxDeletingMembers_Title";
		public const string Msg_BusyBoxDeletingMembers_Message = "Msg_BusyBoxDeletingMembers_Message";
		/// <summary>
		/// Separate from Res_Msg_ConfirmPasswordError at the end of this class. The prefix is part
		/// of the key, so the two look up different resource entries.
		/// </summary>
		public const string Msg_ConfirmPasswordError = "Msg_ConfirmPasswordError";
		// You must use another password than your last used password.
		public const string Msg_SamePasswordError = "Msg_SamePasswordError";
		/// <summary>
		/// The value repeats the identifier's spelling exactly; the resource entry must match it
		/// letter for letter.
		/// </summary>
		public const string Msg_PasswordToLong = "Msg_PasswordToLong";
		// You changed the UI language. This change becomes effective at next program start.
		public const string Msg_Change_UILanguage = "Msg_Change_UILanguage";
		// No SSO-Provider,  with id - {0} was found within the SSO-Configuration
		public const string Msg_Sso_NoProviderWithThisGuid = "Msg_Sso_NoProviderWithThisGuid";
		// Error while retrieving info about user {0} ({1})
		public const string Msg_Error_PermissionOverview_GetUserInfo = "Msg_Error_PermissionOverview_GetUserInfo";
		/// <summary>
		/// Confirmation keys come in pairs that differ only in which side is plural, for example
		/// groups removed from one role versus one group removed from several roles. Pick the key
		/// that matches the selection.
		/// </summary>
		public const string Msg_ShouldTheManualGroupsBeRemovedFromTheRole = "Msg_ShouldTheManualGroupsBeRemovedFromTheRole";
		public const string Msg_ShouldTheManualGroupBeRemovedFromTheRoles = "Msg_ShouldTheManualGroupBeRemovedFromTheRoles";
		public const string Msg_ShouldTheSsoObjectsBeDeleted = "Msg_ShouldTheSsoObjectsBeDeleted";
		public const string Msg_ShouldTheManualGroupsBeDeleted = "Msg_ShouldTheManualGroupsBeDeleted";
		/// <summary>
		/// Same pairing for SSO objects and manual groups: many objects from one group, or one
		/// object from many groups.
		/// </summary>
		public const string Msg_ShouldTheSsoObjectsBeRemovedFromTheManualGroup = "Msg_ShouldTheSsoObjectsBeRemovedFromTheManualGroup";
		public const string Msg_ShouldTheSsoObjectBeRemovedFromTheManualGroups = "Msg_ShouldTheSsoObjectBeRemovedFromTheManualGroups";
		/// <summary>
		/// Same pairing for SSO objects and roles.
		/// </summary>
		public const string Msg_ShouldTheSsoObjectsBeRemovedFromTheRole = "Msg_ShouldTheSsoObjectsBeRemovedFromTheRole";
		public const string Msg_ShouldTheSsoObjectBeRemovedFromTheRoles = "Msg_ShouldTheSsoObjectBeRemovedFromTheRoles";
		// Click the Browse button and select a file
		public const string Msg_FileDoesNotExist = "Msg_FileDoesNotExist";
		/// <summary>
		/// Delete confirmations, one key per object kind. These use "Shall" where neighbouring keys
		/// use "Should", and that wording is part of the key.
		/// </summary>
		public const string Msg_ShallTheAleasBeDeleted = "Msg_ShallTheAleasBeDeleted";
		public const string Msg_ShallTheModelsBeDeleted = "Msg_ShallTheModelsBeDeleted";
		public const string Msg_ShallTheReportingsBeDeleted = "Msg_ShallTheReportingsBeDeleted";
		public const string Msg_Extended_Property_Exists = "Msg_Extended_Property_Exists";
		// Delete mediafile content
		public const string Msg_Delete_MediaContent = "Msg_Delete_MediaContent";
		// Should the selected authorization objects be deleted?
		public const string Msg_ShouldAuthorizationObjectsBeDeleted = "Msg_ShouldAuthorizationObjectsBeDeleted";
		// Should the authorization objects be <b>detached</b> from the roles below (the authorization objects remain created)?
		public const string Msg_RemoveAuthorizationObjectFromRoles = "Msg_RemoveAuthorizationObjectFromRoles";
		// Should the authorization object be <b>detached</b> from the role '{0}' (the authorization object remains created)?
		public const string Msg_RemoveAuthorizationObjectFromRole = "Msg_RemoveAuthorizationObjectFromRole";
		// Should the selected roles be deleted?
		public const string Msg_ShouldRolesBeDeleted = "Msg_ShouldRolesBeDeleted";
		// Should the selected authorization objects be <b>removed entirely</b> from objects in the repository (irrevocably - see below)? IMPORTANT: If the authorization objects are removed entirely the permissions and the associated roles are recomputed! If the authorization object is removed from the roles but keeps alive you should operate on the roles or permissions tabs!
		public const string Msg_AskRemoveAuthorizationObjectsFromRole = "Msg_AskRemoveAuthorizationObjectsFromRole";
		// Should the selected authorization object be <b>removed entirely</b> from objects in the repository (irrevocably - see below)? IMPORTANT: If the authorization object is removed from some permissions the role permissions are recomputed! If the authorization object is removed from the roles but keeps alive you should operate on the roles or permissions tabs!
		public const string Msg_AskRemoveAuthorizationObjectFromRole = "Msg_AskRemoveAuthorizationObjectFromRole";
		// Should the selected permissions be removed?
		public const string Msg_AskRemovePermissionsFromRole = "Msg_AskRemovePermissionsFromRole";
		// Should the selected permission be removed?
		public const string Msg_AskRemovePermissionFromRole = "Msg_AskRemovePermissionFromRole";
		// Should the selected permission be removed from parent objects?
		public const string Msg_AskRemovePermissionFromRoles = "Msg_AskRemovePermissionFromRoles";
		// Cannot add a configuration with the same name as an existing one.
		public const string Msg_Warning_SameConfiguration = "Msg_Warning_SameConfiguration";
		// No configuration available. Cannot perform operation without a valid configuration.
		public const string Msg_Error_ConnectionMissing = "Msg_Error_ConnectionMissing";
		// Primary configuration must have a valid Ini path and file name, please use Primary button to set Primary configuration.
		public const string Msg_Error_PrimaryConnectionMissing = "Msg_Error_PrimaryConnectionMissing";
		/// <summary>
		/// Configuration error keys with no text noted here. Their wording and any placeholders are
		/// defined only in the resource file, so check it before passing format arguments.
		/// </summary>
		public const string Msg_Error_ConfigFolder = "Msg_Error_ConfigFolder";
		public const string Msg_Error_ConfigFile = "Msg_Error_ConfigFile";
		public const string Msg_Error_ODBCLocator = "Msg_Error_ODBCLocator";
		// A new collaboration server will be created. The creation process takes several minutes.
		// You will get a message when the process ends.
		// 
		// Do you want to create the server now?
		public const string Msg_CreateCOS_Wait = "Msg_CreateCOS_Wait";
		/// <summary>
		/// Wait and success keys for the collaboration-server database exist once for creation and
		/// once for update. Msg_Update_COS_DB_Failed above covers the update failure.
		/// </summary>
		public const string Msg_UpdateCOS_Wait = "Msg_UpdateCOS_Wait";
		public const string Msg_Create_COS_DB_Succeeded = "Msg_Create_COS_DB_Succeeded";
		public const string Msg_Update_COS_DB_Succeeded = "Msg_Update_COS_DB_Succeeded";
		// Could not complete the update because of an error in the copy script.
		// Please report the source DB and version number to the support.
		public const string Msg_Update_COS_DB_Failed = "Msg_Update_COS_DB_Failed";
		// COP server created but failed to write a system configuration file.
		public const string Msg_Error_COS_DB_Registration_Failed = "Msg_Error_COS_DB_Registration_Failed";
		// Invalid server name
		public const string Msg_Error_InvalidServerName = "Msg_Error_InvalidServerName";
		// Select a server name from the list or enter a new one.
		public const string Msg_Error_SelectServerfromList = "Msg_Error_SelectServerfromList";
		// Invalid number format.
		public const string Msg_Error_Invalid_Number_Format = "Msg_Error_Invalid_Number_Format";
		// Replication area is invalid.
		// It should be only within the project registration directory.
		public const string Msg_Error_ReplicationArea_Invalid = "Msg_Error_ReplicationArea_Invalid";
		// Select valid file name
		public const string Msg_Error_SelectValidFile = "Msg_Error_SelectValidFile";
		// Collaboration server management path must be a root path
		public const string Msg_Error_Path = "Msg_Error_Path";
		// Invalid path
		public const string Msg_Error_InvalidPath = "Msg_Error_InvalidPath";
		/// <summary>
		/// Distinct from Msg_Error_InvalidTime below, which covers a start time after the end time;
		/// this key is for the date pair.
		/// </summary>
		public const string Msg_Error_EndDateBeforeStartDate = "Msg_Error_EndDateBeforeStartDate";
		// Database connection not supported.
		public const string Msg_Error_UnknownDatabaseProvider = "Msg_Error_UnknownDatabaseProvider";
		// Select OLEDB- MSSQL provider.
		public const string Msg_Error_Select_OLEDB_MSSQL_Provider = "Msg_Error_Select_OLEDB_MSSQL_Provider";
		// Select OLEDB- Oracle provider.
		public const string Msg_Error_Select_OLEDB_Oracle_Provider = "Msg_Error_Select_OLEDB_Oracle_Provider";
		// Invalid SSO Name
		public const string Msg_Error_Invalid_SSO_Name = "Msg_Error_Invalid_SSO_Name";
		// The comment is too long - please reduce it
		public const string Msg_Error_ValueToLarge = "Msg_Error_ValueToLarge";
		// Start time is after the end time
		public const string Msg_Error_InvalidTime = "Msg_Error_InvalidTime";
		/// <summary>
		/// Destination-selection errors, one for a collaboration-server target and one for a
		/// project target.
		/// </summary>
		public const string Msg_Error_Select_COS_Destination = "Msg_Error_Select_COS_Destination";
		public const string Msg_Error_Select_Project_Destination = "Msg_Error_Select_Project_Destination";
		// Data not sent; no repository connect
		public const string Msg_Error_RepositoryConnection_Disconnected = "Msg_Error_RepositoryConnection_Disconnected";
		// Credential list in BusinessObjects Enterprise registry corrupted.
		// Contact your administrator.
		public const string Msg_Error_CredentialLoadFromRegistry = "Msg_Error_CredentialLoadFromRegistry";
		// Error opening Business Objects Enterprise registry
		// Credentials not saved.  See registry administrator.
		public const string Msg_Error_CredentialSaveToRegistry = "Msg_Error_CredentialSaveToRegistry";
		// A role with the same name already exists - please rename!
		public const string Msg_RoleNameAlreadyExists = "Msg_RoleNameAlreadyExists";
		// Failed to refresh configuration list. Verify ini folder.
		public const string Msg_RefreshFailed = "Msg_RefreshFailed";
		// Delete all enterprise configurations unable to retrieve project names?
		public const string Msg_DeleteConfiguration = "Msg_DeleteConfiguration";
		// Remove all enterprise configurations unable to retrieve project names?
		public const string Msg_RemoveConfiguration = "Msg_RemoveConfiguration";
		// Failed to all remove enterprise configurations unable to retrieve project names.
		public const string Msg_RemoveConfigurationFailed = "Msg_RemoveConfigurationFailed";
		// Failed to all delete enterprise configurations unable to retrieve project names.
		public const string Msg_DeleteConfigurationFailed = "Msg_DeleteConfigurationFailed";
		// Failed to retrieve projects for select connection.
		public const string Msg_RefreshProjectsFailed = "Msg_RefreshProjectsFailed";
		// Rename Alea failed
		public const string Msg_RenameAleaFailed = "Msg_RenameAleaFailed";
		// Unable to connect to new enterprise configuration - not saved.
		public const string Msg_NewEnterpriseConfigurationFailed = "Msg_NewEnterpriseConfigurationFailed";
		// Connection identification of an additional enterprise configuration failed.
		public const string Msg_AddEnterpriseConfigurationFailed = "Msg_AddEnterpriseConfigurationFailed";
		// Can't connect to  the specified database.
		public const string Msg_Err_CantConnectNewDB = "Msg_Err_CantConnectNewDB";
		// This machine is not configured with all COSs defined in this INI file.
		// A connection can only be made to the other COSs if this file was also used to register them.
		public const string Msg_ConnectFailedWithoutCOSName = "Msg_ConnectFailedWithoutCOSName";
		// No type for search filter defined, so no SSO user could be searched! Request cancelled!
		public const string Msg_NoSsoSearchFilterTypeSpecified = "Msg_NoSsoSearchFilterTypeSpecified";
		// Objects with duplicate ObjectIDs were encountered. 
		// Resolve the duplicate issue using RepositoryAdministrator or Repository Manager.
		public const string Msg_TransferObject_ObjID_Replaced = "Msg_TransferObject_ObjID_Replaced";
		// {0} out of {1} objects successfully copied.  For details, view the progress by clicking the Detail button.
		public const string Msg_CopyFinishedSuccessfully = "Msg_CopyFinishedSuccessfully";
		// {0} out of {1} objects successfully imported.  For details, view the progress by clicking the Detail button.
		public const string Msg_ImportFinishedSuccessfully = "Msg_ImportFinishedSuccessfully";
		// {0} out of {1} objects successfully exported. For details, view the progress by clicking the Detail button.
		public const string Msg_ExportFinishedSuccessfully = "Msg_ExportFinishedSuccessfully";
		public const string Msg_ResetSsoDataLinkExplanation = "Msg_ResetSsoDataLinkExplanation";
		// There is no (external) SSO database defined at this project.
		public const string Msg_Sso_Properties_Database_RemoteSsoDatabaseNotDefined = "Msg_Sso_Properties_Database_RemoteSsoDatabaseNotDefined";
		// Displaying object history failed for {0} because {1}
		public const string Msg_ObjectHistory_Failed = "Msg_ObjectHistory_Failed";
		// The selected SQL-server couldn't connected succesfully. Check your password and ensure that the selected database is on the server! You may also check at the labels that the integrated security features are enabled as intended.
		public const string Msg_CreationWizard_BadConnectSqlServer = "Msg_CreationWizard_BadConnectSqlServer";
		// The selected Oracle server couldn't connected succesfully. Check your password and ensure that the selected database is on the selected server! You may also check at the labels that the integrated security features are enabled as intended.
		public const string Msg_CreationWizard_BadConnectOracleServer = "Msg_CreationWizard_BadConnectOracleServer";
		// Provide the administrative login credentials for the Oracle server!
		public const string Msg_OracleAdminNamePwdExplanation = "Msg_OracleAdminNamePwdExplanation";
		// Oracle database deletion cancelled!
		public const string Msg_OracleDatabaseDeletionCancelled = "Msg_OracleDatabaseDeletionCancelled";
		// Did not find the database driver library, TNSNames.ORA-file or the system environment variable: {0}. Ensure that you have installed the driver library for the database connection and that the system environment variable is pointing into that directory which has to contain the TNSNAMES.ORA and SQLNET.ORA files.
		public const string Msg_Error_MissingDatabaseDriver = "Msg_Error_MissingDatabaseDriver";
		// There is a newer version of the SSO-Provider available.
		public const string Msg_Newer_SSoProvider_Version = "Msg_Newer_SSoProvider_Version";
		// You (force disable) want to disable unsecure passwords within 'Password-Properties', Please ensure that all unsecure passwords you might have configured previoulsy are secure!
		public const string Msg_Error_PasswordForceWarning = "Msg_Error_PasswordForceWarning";
		// Version of 'Script to report static authorizations on objects, roles and permissions' is too old. Please request an updated version from the vendor.
		public const string Msg_OldScript = "Msg_OldScript";
		// Your script is requesting the same version as found in the metadata repository! Please run the scripts from the release tapes and verify that you did not make an mistake!
		public const string Msg_SameVersionInScript = "Msg_SameVersionInScript";
		// Invalid provider folder
		public const string Msg_InvalidProviderFolder = "Msg_InvalidProviderFolder";
		// Delete history entries at or before this time.
		public const string Msg_Delete_History_Entries = "Msg_Delete_History_Entries";
		// No custom log class specified.
		public const string Msg_Error_No_CustomLog_Class_Defined = "Msg_Error_No_CustomLog_Class_Defined";
		// A project with the same name already exists. Please choose another name.
		public const string Msg_ProjectExists = "Msg_ProjectExists";
		// An application with the same name already exists. Please choose another name.
		public const string Msg_APMExists = "Msg_APMExists";
		// One or more complex security filters were found. These could affect the performance of the application. Do you want to continue?
		public const string Msg_PermissionListing_Slow = "Msg_PermissionListing_Slow";
		// Preview failed.
		public const string Msg_MediaFile_Preview_Failed = "Msg_MediaFile_Preview_Failed";
		// No Preview available.
		public const string Msg_No_Preview = "Msg_No_Preview";
		// Attention: index.xml does not have max_length information.
		// Resaving without resource string file!
		public const string Msg_Attention_UseMaxLength = "Msg_Attention_UseMaxLength";
		// Connection closing was unsuccessful. The following exception occured:
		public const string Msg_Deactivate_DB_Interface_Failed = "Msg_Deactivate_DB_Interface_Failed";
		// Opening a new connection was unsuccessful. The following exception occured:
		public const string Msg_Activate_DB_Interface_Failed = "Msg_Activate_DB_Interface_Failed";
		// Connection successful.
		public const string Msg_DatabaseConnectionString_ConnectionSuccessful = "Msg_DatabaseConnectionString_ConnectionSuccessful";
		/// <summary>
		/// Keys from here to the end of the class have no text noted beside them. Their wording and
		/// placeholders live only in the resource entries.
		/// </summary>
		public const string Msg_DeleteSharedStrings = "Msg_DeleteSharedStrings";
		/// <summary>
		/// Status labels, one key per user state.
		/// </summary>
		public const string Msg_UserStatus_Active = "Msg_UserStatus_Active";
		public const string Msg_UserStatus_Disabled = "Msg_UserStatus_Disabled";
		public const string Msg_CannotRemoveLastPermissionFromUser = "Msg_CannotRemoveLastPermissionFromUser";
		/// <summary>
		/// Error keys for the force-checkin and force-undo-checkout actions.
		/// </summary>
		public const string Msg_Error_ForceCheckin = "Msg_Error_ForceCheckin";
		public const string Msg_Error_ForceUndoCheckout = "Msg_Error_ForceUndoCheckout";
		public const string Msg_Error_DeleteObsoleteObjects = "Msg_Error_DeleteObsoleteObjects";
		/// <summary>
		/// Outcome labels, one key per state: completed, error detected, running.
		/// </summary>
		public const string Msg_Completed_Successfully = "Msg_Completed_Successfully";
		public const string Msg_Error_Detected = "Msg_Error_Detected";
		public const string Msg_Running = "Msg_Running";
		public const string Msg_Error_CannotLoadOracleDriver = "Msg_Error_CannotLoadOracleDriver";
		public const string Msg_Error_IncorrectConnectionString = "Msg_Error_IncorrectConnectionString";
		// Invalid project file
		public const string Msg_Error_InvalidProjectFile = "Msg_Error_InvalidProjectFile";
		public const string Msg_OLAPRoleName = "Msg_OLAPRoleName";
		/// <summary>
		/// Same key text as Msg_ConfirmPasswordError except for the Res_ prefix. The two are
		/// separate entries, so rewording one leaves the other unchanged.
		/// </summary>
		public const string Res_Msg_ConfirmPasswordError = "Res_Msg_ConfirmPasswordError";
	}
}
