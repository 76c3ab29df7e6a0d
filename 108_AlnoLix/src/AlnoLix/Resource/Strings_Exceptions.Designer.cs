namespace AlnoLix.Resource {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings_Exceptions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_Exceptions() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlnoLix.Resource.Strings.Exceptions", typeof(Strings_Exceptions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Exp_ArgumentEmpty {
            get {
                return ResourceManager.GetString("Exp_ArgumentEmpty", resourceCulture);
            }
        }
        
        public static string Exp_ArgumentNotSupported {
            get {
                return ResourceManager.GetString("Exp_ArgumentNotSupported", resourceCulture);
            }
        }
        
        public static string Exp_AuthenticationTicketVersionException {
            get {
                return ResourceManager.GetString("Exp_AuthenticationTicketVersionException", resourceCulture);
            }
        }
        
        public static string Exp_BothConnectionsMissingException {
            get {
                return ResourceManager.GetString("Exp_BothConnectionsMissingException", resourceCulture);
            }
        }
        
        public static string Exp_CannotEditStaticUserException {
            get {
                return ResourceManager.GetString("Exp_CannotEditStaticUserException", resourceCulture);
            }
        }
        
        public static string Exp_CheckoutTableMissingException {
            get {
                return ResourceManager.GetString("Exp_CheckoutTableMissingException", resourceCulture);
            }
        }
        
        public static string Exp_ConfigurationLinksRemoveException {
            get {
                return ResourceManager.GetString("Exp_ConfigurationLinksRemoveException", resourceCulture);
            }
        }
        
        public static string Exp_ConnectionReadOnly {
            get {
                return ResourceManager.GetString("Exp_ConnectionReadOnly", resourceCulture);
            }
        }
        
        public static string Exp_ContentReplicationVersionMismatchException2 {
            get {
                return ResourceManager.GetString("Exp_ContentReplicationVersionMismatchException2", resourceCulture);
            }
        }
        
        public static string Exp_CouldNotLocateResource {
            get {
                return ResourceManager.GetString("Exp_CouldNotLocateResource", resourceCulture);
            }
        }
        
        public static string Exp_CustomAuthenticationException {
            get {
                return ResourceManager.GetString("Exp_CustomAuthenticationException", resourceCulture);
            }
        }
        
        public static string Exp_DataSourceSettings_InvalidImportFile {
            get {
                return ResourceManager.GetString("Exp_DataSourceSettings_InvalidImportFile", resourceCulture);
            }
        }
        
        public static string Exp_DataSourceSettings_WrongExportFileVersion {
            get {
                return ResourceManager.GetString("Exp_DataSourceSettings_WrongExportFileVersion", resourceCulture);
            }
        }
        
        public static string Exp_DBOutOfDate {
            get {
                return ResourceManager.GetString("Exp_DBOutOfDate", resourceCulture);
            }
        }
        
        public static string Exp_DBOutOfDate_New {
            get {
                return ResourceManager.GetString("Exp_DBOutOfDate_New", resourceCulture);
            }
        }
        
        public static string Exp_DbTransactionNotStarted {
            get {
                return ResourceManager.GetString("Exp_DbTransactionNotStarted", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreCharacterNotAllowedException {
            get {
                return ResourceManager.GetString("Exp_DWCoreCharacterNotAllowedException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreConnectionStringBuilder_InvalidParameter {
            get {
                return ResourceManager.GetString("Exp_DWCoreConnectionStringBuilder_InvalidParameter", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreCopyDataToDesignerException_NoDatabaseConnected {
            get {
                return ResourceManager.GetString("Exp_DWCoreCopyDataToDesignerException_NoDatabaseConnected", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreCopyDataToDesignerException_NoSourceDataSet {
            get {
                return ResourceManager.GetString("Exp_DWCoreCopyDataToDesignerException_NoSourceDataSet", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreCopyDataToDesignerException_SourceDataNotFound {
            get {
                return ResourceManager.GetString("Exp_DWCoreCopyDataToDesignerException_SourceDataNotFound", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreCopyDataToDesignerException_TargetDataNotFound {
            get {
                return ResourceManager.GetString("Exp_DWCoreCopyDataToDesignerException_TargetDataNotFound", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreCopyDataToDesignerException_WrongSourceDataFileVersion {
            get {
                return ResourceManager.GetString("Exp_DWCoreCopyDataToDesignerException_WrongSourceDataFileVersion", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreCulterInfo_CultureNotPartOfCollection {
            get {
                return ResourceManager.GetString("Exp_DWCoreCulterInfo_CultureNotPartOfCollection", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreDeadlockInDatabaseException {
            get {
                return ResourceManager.GetString("Exp_DWCoreDeadlockInDatabaseException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreDeleteAdminPermissionException {
            get {
                return ResourceManager.GetString("Exp_DWCoreDeleteAdminPermissionException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreMethodIsObsoleteException {
            get {
                return ResourceManager.GetString("Exp_DWCoreMethodIsObsoleteException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSharedStringGrid_NewContentToLong {
            get {
                return ResourceManager.GetString("Exp_DWCoreSharedStringGrid_NewContentToLong", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoCASError {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoCASError", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderAlreadyRegistered {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderAlreadyRegistered", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderDiferentType {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderDiferentType", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderException {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderFileMissingException {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderFileMissingException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderFileNotImplemented {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderFileNotImplemented", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderFileNotValidException {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderFileNotValidException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderIDUnknown {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderIDUnknown", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderNotLoaded {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderNotLoaded", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderNotRegistered {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderNotRegistered", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderNotSaved {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderNotSaved", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderNotUnregistered {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderNotUnregistered", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderNotUpdated {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderNotUpdated", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderNotValidAuthentication {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderNotValidAuthentication", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderOlderVersion {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderOlderVersion", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreSsoProviderRegisterDiferentType {
            get {
                return ResourceManager.GetString("Exp_DWCoreSsoProviderRegisterDiferentType", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsCommonObjectStoreAlreadyExistException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsCommonObjectStoreAlreadyExistException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsConfigurationBadLogFilterMatchException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsConfigurationBadLogFilterMatchException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsConfigurationBadLogFilterValueException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsConfigurationBadLogFilterValueException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsConfigurationEmptyConnectionStringException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsConfigurationEmptyConnectionStringException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsConfigurationFilterIDInvalidException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsConfigurationFilterIDInvalidException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsConfigurationFilterIDOverflowException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsConfigurationFilterIDOverflowException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsConfigurationInvalidName {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsConfigurationInvalidName", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsInvalidComputerForLogServiceException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsInvalidComputerForLogServiceException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsInvalidPortNumberException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsInvalidPortNumberException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsInvalidRegistryAccessException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsInvalidRegistryAccessException", resourceCulture);
            }
        }
        
        public static string Exp_FastLoadException {
            get {
                return ResourceManager.GetString("Exp_FastLoadException", resourceCulture);
            }
        }
        
        public static string Exp_InvalidConfigurationVersionException {
            get {
                return ResourceManager.GetString("Exp_InvalidConfigurationVersionException", resourceCulture);
            }
        }
        
        public static string Exp_InvalidConnectionTypeException {
            get {
                return ResourceManager.GetString("Exp_InvalidConnectionTypeException", resourceCulture);
            }
        }
        
        public static string Exp_InvalidDataAdapterTypeException {
            get {
                return ResourceManager.GetString("Exp_InvalidDataAdapterTypeException", resourceCulture);
            }
        }
        
        public static string Exp_InvalidFileOrPathNameException {
            get {
                return ResourceManager.GetString("Exp_InvalidFileOrPathNameException", resourceCulture);
            }
        }
        
        public static string Exp_InvalidImportFileException {
            get {
                return ResourceManager.GetString("Exp_InvalidImportFileException", resourceCulture);
            }
        }
        
        public static string Exp_InvalidMaximumFileCountException {
            get {
                return ResourceManager.GetString("Exp_InvalidMaximumFileCountException", resourceCulture);
            }
        }
        
        public static string Exp_InvalidMaximumFileSizeException {
            get {
                return ResourceManager.GetString("Exp_InvalidMaximumFileSizeException", resourceCulture);
            }
        }
        
        public static string Exp_InvalidServiceUrlException {
            get {
                return ResourceManager.GetString("Exp_InvalidServiceUrlException", resourceCulture);
            }
        }
        
        public static string Exp_Library_CannotReconnect {
            get {
                return ResourceManager.GetString("Exp_Library_CannotReconnect", resourceCulture);
            }
        }
        
        public static string Exp_Library_InvalidObjectType {
            get {
                return ResourceManager.GetString("Exp_Library_InvalidObjectType", resourceCulture);
            }
        }
        
        public static string Exp_Library_NoConnection {
            get {
                return ResourceManager.GetString("Exp_Library_NoConnection", resourceCulture);
            }
        }
        
        public static string Exp_Library_NoObjectList {
            get {
                return ResourceManager.GetString("Exp_Library_NoObjectList", resourceCulture);
            }
        }
        
        public static string Exp_Library_UserIDNotSet {
            get {
                return ResourceManager.GetString("Exp_Library_UserIDNotSet", resourceCulture);
            }
        }
        
        public static string Exp_ManageLanguages_InvalidImportfile {
            get {
                return ResourceManager.GetString("Exp_ManageLanguages_InvalidImportfile", resourceCulture);
            }
        }
        
        public static string Exp_ManageLanguages_UnknowImportLanguage {
            get {
                return ResourceManager.GetString("Exp_ManageLanguages_UnknowImportLanguage", resourceCulture);
            }
        }
        
        public static string Exp_ManageLanguages_WrongExcelXmlFormat {
            get {
                return ResourceManager.GetString("Exp_ManageLanguages_WrongExcelXmlFormat", resourceCulture);
            }
        }
        
        public static string Exp_ManageLanguages_WrongProject {
            get {
                return ResourceManager.GetString("Exp_ManageLanguages_WrongProject", resourceCulture);
            }
        }
        
        public static string Exp_MissingConnection {
            get {
                return ResourceManager.GetString("Exp_MissingConnection", resourceCulture);
            }
        }
        
        public static string Exp_MissingPermissionException {
            get {
                return ResourceManager.GetString("Exp_MissingPermissionException", resourceCulture);
            }
        }
        
        public static string Exp_MissingRepository {
            get {
                return ResourceManager.GetString("Exp_MissingRepository", resourceCulture);
            }
        }
        
        public static string Exp_NoAdministrationAccessToRegistrationServiceException {
            get {
                return ResourceManager.GetString("Exp_NoAdministrationAccessToRegistrationServiceException", resourceCulture);
            }
        }
        
        public static string Exp_NotConnectedException {
            get {
                return ResourceManager.GetString("Exp_NotConnectedException", resourceCulture);
            }
        }
        
        public static string Exp_ObjectAlreadyExistImportException {
            get {
                return ResourceManager.GetString("Exp_ObjectAlreadyExistImportException", resourceCulture);
            }
        }
        
        public static string Exp_ObjectExportException {
            get {
                return ResourceManager.GetString("Exp_ObjectExportException", resourceCulture);
            }
        }
        
        public static string Exp_ObjectImportException {
            get {
                return ResourceManager.GetString("Exp_ObjectImportException", resourceCulture);
            }
        }
        
        public static string Exp_Obsolete_Oracle_Server {
            get {
                return ResourceManager.GetString("Exp_Obsolete_Oracle_Server", resourceCulture);
            }
        }
        
        public static string Exp_Obsolete_SQL_Server {
            get {
                return ResourceManager.GetString("Exp_Obsolete_SQL_Server", resourceCulture);
            }
        }
        
        public static string Exp_OracleAccountLocked {
            get {
                return ResourceManager.GetString("Exp_OracleAccountLocked", resourceCulture);
            }
        }
        
        public static string Exp_OracleListenerNotSet {
            get {
                return ResourceManager.GetString("Exp_OracleListenerNotSet", resourceCulture);
            }
        }
        
        public static string Exp_OracleProviderMissing {
            get {
                return ResourceManager.GetString("Exp_OracleProviderMissing", resourceCulture);
            }
        }
        
        public static string Exp_OracleServicenameNotSet {
            get {
                return ResourceManager.GetString("Exp_OracleServicenameNotSet", resourceCulture);
            }
        }
        
        public static string Exp_OracleStoppedOrPaused {
            get {
                return ResourceManager.GetString("Exp_OracleStoppedOrPaused", resourceCulture);
            }
        }
        
        public static string Exp_OracleWrongUsernamePassword {
            get {
                return ResourceManager.GetString("Exp_OracleWrongUsernamePassword", resourceCulture);
            }
        }
        
        public static string Exp_OutdatedSsoProviderException {
            get {
                return ResourceManager.GetString("Exp_OutdatedSsoProviderException", resourceCulture);
            }
        }
        
        public static string Exp_ParameterRowMissing {
            get {
                return ResourceManager.GetString("Exp_ParameterRowMissing", resourceCulture);
            }
        }
        
        public static string Exp_ParameterRowMoreThanOne {
            get {
                return ResourceManager.GetString("Exp_ParameterRowMoreThanOne", resourceCulture);
            }
        }
        
        public static string Exp_PasswordNullException {
            get {
                return ResourceManager.GetString("Exp_PasswordNullException", resourceCulture);
            }
        }
        
        public static string Exp_PasswordTooLargeException {
            get {
                return ResourceManager.GetString("Exp_PasswordTooLargeException", resourceCulture);
            }
        }
        
        public static string Exp_PermissionNotSet {
            get {
                return ResourceManager.GetString("Exp_PermissionNotSet", resourceCulture);
            }
        }
        
        public static string Exp_PropertyLengthIsEmpty {
            get {
                return ResourceManager.GetString("Exp_PropertyLengthIsEmpty", resourceCulture);
            }
        }
        
        public static string Exp_PropertyLengthIsTooLong {
            get {
                return ResourceManager.GetString("Exp_PropertyLengthIsTooLong", resourceCulture);
            }
        }
        
        public static string Exp_ReadonlyConfigurationException {
            get {
                return ResourceManager.GetString("Exp_ReadonlyConfigurationException", resourceCulture);
            }
        }
        
        public static string Exp_RegistrationServiceAccessException {
            get {
                return ResourceManager.GetString("Exp_RegistrationServiceAccessException", resourceCulture);
            }
        }
        
        public static string Exp_RegistrationServiceCertificateException {
            get {
                return ResourceManager.GetString("Exp_RegistrationServiceCertificateException", resourceCulture);
            }
        }
        
        public static string Exp_ReplicationConnectNotInitializedException {
            get {
                return ResourceManager.GetString("Exp_ReplicationConnectNotInitializedException", resourceCulture);
            }
        }
        
        public static string Exp_RepositoryNullException {
            get {
                return ResourceManager.GetString("Exp_RepositoryNullException", resourceCulture);
            }
        }
        
        public static string Exp_SidConversionException {
            get {
                return ResourceManager.GetString("Exp_SidConversionException", resourceCulture);
            }
        }
        
        public static string Exp_SourceConnectionInitException {
            get {
                return ResourceManager.GetString("Exp_SourceConnectionInitException", resourceCulture);
            }
        }
        
        public static string Exp_SourceConnectionMissingException {
            get {
                return ResourceManager.GetString("Exp_SourceConnectionMissingException", resourceCulture);
            }
        }
        
        public static string Exp_SourceSettingsNotCheckedInException {
            get {
                return ResourceManager.GetString("Exp_SourceSettingsNotCheckedInException", resourceCulture);
            }
        }
        
        public static string Exp_SourceTableMissingException {
            get {
                return ResourceManager.GetString("Exp_SourceTableMissingException", resourceCulture);
            }
        }
        
        public static string Exp_SQLServerAuthentication {
            get {
                return ResourceManager.GetString("Exp_SQLServerAuthentication", resourceCulture);
            }
        }
        
        public static string Exp_SQLServerDatabaseNotExisting {
            get {
                return ResourceManager.GetString("Exp_SQLServerDatabaseNotExisting", resourceCulture);
            }
        }
        
        public static string Exp_SQLServerPaused {
            get {
                return ResourceManager.GetString("Exp_SQLServerPaused", resourceCulture);
            }
        }
        
        public static string Exp_SQLServerProviderMissing {
            get {
                return ResourceManager.GetString("Exp_SQLServerProviderMissing", resourceCulture);
            }
        }
        
        public static string Exp_SQLServerStopped {
            get {
                return ResourceManager.GetString("Exp_SQLServerStopped", resourceCulture);
            }
        }
        
        public static string Exp_SQLServerWrongUsernamePassword {
            get {
                return ResourceManager.GetString("Exp_SQLServerWrongUsernamePassword", resourceCulture);
            }
        }
        
        public static string Exp_SsoProviderArgumentException {
            get {
                return ResourceManager.GetString("Exp_SsoProviderArgumentException", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_AccountDisabled {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_AccountDisabled", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_AccountWillBeDisabled {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_AccountWillBeDisabled", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_BadLoginCount {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_BadLoginCount", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_LowerCaseCharacter {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_LowerCaseCharacter", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_NumericCharacter {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_NumericCharacter", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_PasswordCaseSensitive {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_PasswordCaseSensitive", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_PasswordForceChange {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_PasswordForceChange", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_PasswordHistory {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_PasswordHistory", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_PasswordLifeTime {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_PasswordLifeTime", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_PasswordMaxLenght {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_PasswordMaxLenght", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_PasswordMinLenght {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_PasswordMinLenght", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_SpecialCharacter {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_SpecialCharacter", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_TooManyRepeatedCharacters {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_TooManyRepeatedCharacters", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_UpperCaseCharacter {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_UpperCaseCharacter", resourceCulture);
            }
        }
        
        public static string Exp_SsoSecurity_UserNamePasswordIdentical {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_UserNamePasswordIdentical", resourceCulture);
            }
        }
        
        public static string Exp_StringValueIsTooLongException {
            get {
                return ResourceManager.GetString("Exp_StringValueIsTooLongException", resourceCulture);
            }
        }
        
        public static string Exp_TargetAuthObjNotUpdatedException {
            get {
                return ResourceManager.GetString("Exp_TargetAuthObjNotUpdatedException", resourceCulture);
            }
        }
        
        public static string Exp_TargetConnectionInitException {
            get {
                return ResourceManager.GetString("Exp_TargetConnectionInitException", resourceCulture);
            }
        }
        
        public static string Exp_TargetConnectionMissingException {
            get {
                return ResourceManager.GetString("Exp_TargetConnectionMissingException", resourceCulture);
            }
        }
        
        public static string Exp_TargetSettingsNotCheckedInException {
            get {
                return ResourceManager.GetString("Exp_TargetSettingsNotCheckedInException", resourceCulture);
            }
        }
        
        public static string Exp_TargetTableMissingException {
            get {
                return ResourceManager.GetString("Exp_TargetTableMissingException", resourceCulture);
            }
        }
        
        public static string Exp_TargetUserNotUpdatedException {
            get {
                return ResourceManager.GetString("Exp_TargetUserNotUpdatedException", resourceCulture);
            }
        }
        
        public static string Exp_TicketCorruptException {
            get {
                return ResourceManager.GetString("Exp_TicketCorruptException", resourceCulture);
            }
        }
        
        public static string Exp_TicketDeserializationException {
            get {
                return ResourceManager.GetString("Exp_TicketDeserializationException", resourceCulture);
            }
        }
        
        public static string Exp_TicketExpiredException {
            get {
                return ResourceManager.GetString("Exp_TicketExpiredException", resourceCulture);
            }
        }
        
        public static string Exp_TicketNullException {
            get {
                return ResourceManager.GetString("Exp_TicketNullException", resourceCulture);
            }
        }
        
        public static string Exp_TicketSerializationException {
            get {
                return ResourceManager.GetString("Exp_TicketSerializationException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_CheckedOutByAnotherUserException {
            get {
                return ResourceManager.GetString("Exp_Tree_CheckedOutByAnotherUserException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_ClassFactoryAlreadySetException {
            get {
                return ResourceManager.GetString("Exp_Tree_ClassFactoryAlreadySetException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_ClassFactoryAlreadyUsedException {
            get {
                return ResourceManager.GetString("Exp_Tree_ClassFactoryAlreadyUsedException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_CollectionIsReadOnlyException_Add {
            get {
                return ResourceManager.GetString("Exp_Tree_CollectionIsReadOnlyException_Add", resourceCulture);
            }
        }
        
        public static string Exp_Tree_CollectionIsReadOnlyException_Checkout {
            get {
                return ResourceManager.GetString("Exp_Tree_CollectionIsReadOnlyException_Checkout", resourceCulture);
            }
        }
        
        public static string Exp_Tree_DeletedMemberStillReferencedException {
            get {
                return ResourceManager.GetString("Exp_Tree_DeletedMemberStillReferencedException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_EmptyMemberPropertyException {
            get {
                return ResourceManager.GetString("Exp_Tree_EmptyMemberPropertyException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_InconsistentMemberPropertyException_ID {
            get {
                return ResourceManager.GetString("Exp_Tree_InconsistentMemberPropertyException_ID", resourceCulture);
            }
        }
        
        public static string Exp_Tree_InconsistentMemberPropertyException_Name {
            get {
                return ResourceManager.GetString("Exp_Tree_InconsistentMemberPropertyException_Name", resourceCulture);
            }
        }
        
        public static string Exp_Tree_InconsistentMemberPropertyException_Root {
            get {
                return ResourceManager.GetString("Exp_Tree_InconsistentMemberPropertyException_Root", resourceCulture);
            }
        }
        
        public static string Exp_Tree_InconsistentMemberPropertyException_Type {
            get {
                return ResourceManager.GetString("Exp_Tree_InconsistentMemberPropertyException_Type", resourceCulture);
            }
        }
        
        public static string Exp_Tree_InvalidDatabaseProviderTypeException {
            get {
                return ResourceManager.GetString("Exp_Tree_InvalidDatabaseProviderTypeException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_InvalidMemberException {
            get {
                return ResourceManager.GetString("Exp_Tree_InvalidMemberException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_MemberAlreadyDeletedException {
            get {
                return ResourceManager.GetString("Exp_Tree_MemberAlreadyDeletedException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_MemberAlreadyExistsException {
            get {
                return ResourceManager.GetString("Exp_Tree_MemberAlreadyExistsException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_MemberDoesNotExistOrIsNotAccessibleException {
            get {
                return ResourceManager.GetString("Exp_Tree_MemberDoesNotExistOrIsNotAccessibleException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_MemberIsNotCheckedOutException {
            get {
                return ResourceManager.GetString("Exp_Tree_MemberIsNotCheckedOutException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_MemberIsNotDeletedException {
            get {
                return ResourceManager.GetString("Exp_Tree_MemberIsNotDeletedException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_MethodClearCannotBeProcessedException {
            get {
                return ResourceManager.GetString("Exp_Tree_MethodClearCannotBeProcessedException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_NotLoggedInException {
            get {
                return ResourceManager.GetString("Exp_Tree_NotLoggedInException", resourceCulture);
            }
        }
        
        public static string Exp_UnknownCustomAuthenticationException {
            get {
                return ResourceManager.GetString("Exp_UnknownCustomAuthenticationException", resourceCulture);
            }
        }
        
        public static string Exp_UnknownDatabaseStructure {
            get {
                return ResourceManager.GetString("Exp_UnknownDatabaseStructure", resourceCulture);
            }
        }
        
        public static string Exp_UnknownSSOException {
            get {
                return ResourceManager.GetString("Exp_UnknownSSOException", resourceCulture);
            }
        }
        
        public static string Exp_UnsupportedProviderTypeException {
            get {
                return ResourceManager.GetString("Exp_UnsupportedProviderTypeException", resourceCulture);
            }
        }
        
        public static string Exp_UserNameNullException {
            get {
                return ResourceManager.GetString("Exp_UserNameNullException", resourceCulture);
            }
        }
        
        public static string Exp_ValueIsNullOrEmptyException {
            get {
                return ResourceManager.GetString("Exp_ValueIsNullOrEmptyException", resourceCulture);
            }
        }
        
        public static string Exp_VersionMismatchException {
            get {
                return ResourceManager.GetString("Exp_VersionMismatchException", resourceCulture);
            }
        }
        
        public static string Exp_WrongRepositoryException {
            get {
                return ResourceManager.GetString("Exp_WrongRepositoryException", resourceCulture);
            }
        }
        
        public static string Exp_WrongUsernamePasswordException {
            get {
                return ResourceManager.GetString("Exp_WrongUsernamePasswordException", resourceCulture);
            }
        }
    }
}
