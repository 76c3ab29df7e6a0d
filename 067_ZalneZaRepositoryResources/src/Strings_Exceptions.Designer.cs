namespace ZalneZa.Repository.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie Ihre .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings_Exceptions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_Exceptions() {
        }

        /// <summary>
        ///  Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalneZa.Repository.Resources.Strings.Exceptions", typeof(Strings_Exceptions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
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
        
        public static string Exp_AttachmentDataNotAccessible {
            get {
                return ResourceManager.GetString("Exp_AttachmentDataNotAccessible", resourceCulture);
            }
        }
        
        public static string Exp_AttachmentImportWrongVersion {
            get {
                return ResourceManager.GetString("Exp_AttachmentImportWrongVersion", resourceCulture);
            }
        }
        
        public static string Exp_AuthenticationTicketVersionException {
            get {
                return ResourceManager.GetString("Exp_AuthenticationTicketVersionException", resourceCulture);
            }
        }
        
        public static string Exp_AuthenticationToRepositoryFailed {
            get {
                return ResourceManager.GetString("Exp_AuthenticationToRepositoryFailed", resourceCulture);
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
        
        public static string Exp_CannotModifyRegistrationInUse {
            get {
                return ResourceManager.GetString("Exp_CannotModifyRegistrationInUse", resourceCulture);
            }
        }
        
        public static string Exp_CannotReadStorageData {
            get {
                return ResourceManager.GetString("Exp_CannotReadStorageData", resourceCulture);
            }
        }
        
        public static string Exp_CannotRemoveReferenceToSharedString {
            get {
                return ResourceManager.GetString("Exp_CannotRemoveReferenceToSharedString", resourceCulture);
            }
        }
        
        public static string Exp_CannotRemoveRegistrationInUse {
            get {
                return ResourceManager.GetString("Exp_CannotRemoveRegistrationInUse", resourceCulture);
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
        
        public static string Exp_DataRowIncomplete {
            get {
                return ResourceManager.GetString("Exp_DataRowIncomplete", resourceCulture);
            }
        }
        
        public static string Exp_DataRowMoreThanOne {
            get {
                return ResourceManager.GetString("Exp_DataRowMoreThanOne", resourceCulture);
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
        
        public static string Exp_DBCurrentInterfaceNotFound {
            get {
                return ResourceManager.GetString("Exp_DBCurrentInterfaceNotFound", resourceCulture);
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
        
        public static string Exp_DefaultLanguageMissingTranslations {
            get {
                return ResourceManager.GetString("Exp_DefaultLanguageMissingTranslations", resourceCulture);
            }
        }
        
        public static string Exp_DeletedCurrentlyLoggedOnUser {
            get {
                return ResourceManager.GetString("Exp_DeletedCurrentlyLoggedOnUser", resourceCulture);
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
        
        public static string Exp_DWCoreToolsCommonObjectStoreAlreadyExistException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsCommonObjectStoreAlreadyExistException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsCommonObjectStoreInUseException {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsCommonObjectStoreInUseException", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsCommonObjectStoreInvalid {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsCommonObjectStoreInvalid", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsCommonObjectStoreNotSoaCompliant {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsCommonObjectStoreNotSoaCompliant", resourceCulture);
            }
        }
        
        public static string Exp_DWCoreToolsCommonObjectStoreNotSoaCompliantConnecting {
            get {
                return ResourceManager.GetString("Exp_DWCoreToolsCommonObjectStoreNotSoaCompliantConnecting", resourceCulture);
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
        
        public static string Exp_Import_AttributeCannotBeEmpty {
            get {
                return ResourceManager.GetString("Exp_Import_AttributeCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Exp_Import_CannotFindRootXmlElement {
            get {
                return ResourceManager.GetString("Exp_Import_CannotFindRootXmlElement", resourceCulture);
            }
        }
        
        public static string Exp_Import_CannotFindXmlElement {
            get {
                return ResourceManager.GetString("Exp_Import_CannotFindXmlElement", resourceCulture);
            }
        }
        
        public static string Exp_Import_CannotImportIncrementalPackage {
            get {
                return ResourceManager.GetString("Exp_Import_CannotImportIncrementalPackage", resourceCulture);
            }
        }
        
        public static string Exp_Import_CannotReadXmlAttribute {
            get {
                return ResourceManager.GetString("Exp_Import_CannotReadXmlAttribute", resourceCulture);
            }
        }
        
        public static string Exp_Import_CannotReadXmlElement {
            get {
                return ResourceManager.GetString("Exp_Import_CannotReadXmlElement", resourceCulture);
            }
        }
        
        public static string Exp_Import_CannotResolveConflict {
            get {
                return ResourceManager.GetString("Exp_Import_CannotResolveConflict", resourceCulture);
            }
        }
        
        public static string Exp_Import_ConflictWrongRenameResolution {
            get {
                return ResourceManager.GetString("Exp_Import_ConflictWrongRenameResolution", resourceCulture);
            }
        }
        
        public static string Exp_Import_ElementCannotBeEmpty {
            get {
                return ResourceManager.GetString("Exp_Import_ElementCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Exp_Import_MissingManifest {
            get {
                return ResourceManager.GetString("Exp_Import_MissingManifest", resourceCulture);
            }
        }
        
        public static string Exp_Import_MissingProjectContent {
            get {
                return ResourceManager.GetString("Exp_Import_MissingProjectContent", resourceCulture);
            }
        }
        
        public static string Exp_Import_MultipleDashboardCatalogs {
            get {
                return ResourceManager.GetString("Exp_Import_MultipleDashboardCatalogs", resourceCulture);
            }
        }
        
        public static string Exp_Import_MultipleDataLinkModels {
            get {
                return ResourceManager.GetString("Exp_Import_MultipleDataLinkModels", resourceCulture);
            }
        }
        
        public static string Exp_Import_MultipleModelingModels {
            get {
                return ResourceManager.GetString("Exp_Import_MultipleModelingModels", resourceCulture);
            }
        }
        
        public static string Exp_Import_UnresolvedConflict {
            get {
                return ResourceManager.GetString("Exp_Import_UnresolvedConflict", resourceCulture);
            }
        }
        
        public static string Exp_ImportAttachmentsInvalidFormat {
            get {
                return ResourceManager.GetString("Exp_ImportAttachmentsInvalidFormat", resourceCulture);
            }
        }
        
        public static string Exp_ImportAttachmentsMissingEntry {
            get {
                return ResourceManager.GetString("Exp_ImportAttachmentsMissingEntry", resourceCulture);
            }
        }
        
        public static string Exp_ImportSessionNotInitialized {
            get {
                return ResourceManager.GetString("Exp_ImportSessionNotInitialized", resourceCulture);
            }
        }
        
        public static string Exp_ImportToPostgresNotAllowedException {
            get {
                return ResourceManager.GetString("Exp_ImportToPostgresNotAllowedException", resourceCulture);
            }
        }
        
        public static string Exp_InvalidAreaImportFileException {
            get {
                return ResourceManager.GetString("Exp_InvalidAreaImportFileException", resourceCulture);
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
        
        public static string Exp_InvalidObjectImportFileException {
            get {
                return ResourceManager.GetString("Exp_InvalidObjectImportFileException", resourceCulture);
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
        
        public static string Exp_LoadVisualizationObject_ErrorReadingFile {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_ErrorReadingFile", resourceCulture);
            }
        }
        
        public static string Exp_LoadVisualizationObject_Fail {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_Fail", resourceCulture);
            }
        }
        
        public static string Exp_LoadVisualizationObject_InvalidThumbnailImage {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_InvalidThumbnailImage", resourceCulture);
            }
        }
        
        public static string Exp_LoadVisualizationObject_MissingAuthor {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_MissingAuthor", resourceCulture);
            }
        }
        
        public static string Exp_LoadVisualizationObject_MissingJavascript {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_MissingJavascript", resourceCulture);
            }
        }
        
        public static string Exp_LoadVisualizationObject_MissingManifestFile {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_MissingManifestFile", resourceCulture);
            }
        }
        
        public static string Exp_LoadVisualizationObject_MissingNameParameter {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_MissingNameParameter", resourceCulture);
            }
        }
        
        public static string Exp_LoadVisualizationObject_MissingParameter {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_MissingParameter", resourceCulture);
            }
        }
        
        public static string Exp_LoadVisualizationObject_MissingThumbnailFile {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_MissingThumbnailFile", resourceCulture);
            }
        }
        
        public static string Exp_LoadVisualizationObject_MissingVersion {
            get {
                return ResourceManager.GetString("Exp_LoadVisualizationObject_MissingVersion", resourceCulture);
            }
        }
        
        public static string Exp_ManageLanguages_InvalidFileFormat {
            get {
                return ResourceManager.GetString("Exp_ManageLanguages_InvalidFileFormat", resourceCulture);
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
        
        public static string Exp_NotActivatedRequiredDatabaseInterface {
            get {
                return ResourceManager.GetString("Exp_NotActivatedRequiredDatabaseInterface", resourceCulture);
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
        
        public static string Exp_Postgres_AuthenticationFailedException {
            get {
                return ResourceManager.GetString("Exp_Postgres_AuthenticationFailedException", resourceCulture);
            }
        }
        
        public static string Exp_Postgres_InvalidDatabaseException {
            get {
                return ResourceManager.GetString("Exp_Postgres_InvalidDatabaseException", resourceCulture);
            }
        }
        
        public static string Exp_PropertyInvalidCharacter {
            get {
                return ResourceManager.GetString("Exp_PropertyInvalidCharacter", resourceCulture);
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
        
        public static string Exp_ReplicationNoDataException {
            get {
                return ResourceManager.GetString("Exp_ReplicationNoDataException", resourceCulture);
            }
        }
        
        public static string Exp_RepositoryNullException {
            get {
                return ResourceManager.GetString("Exp_RepositoryNullException", resourceCulture);
            }
        }
        
        public static string Exp_SaveVisualizationObject_ErrorWritingFile {
            get {
                return ResourceManager.GetString("Exp_SaveVisualizationObject_ErrorWritingFile", resourceCulture);
            }
        }
        
        public static string Exp_SaveVisualizationObject_Fail {
            get {
                return ResourceManager.GetString("Exp_SaveVisualizationObject_Fail", resourceCulture);
            }
        }
        
        public static string Exp_SaveVisualizationObject_MissingMainStream {
            get {
                return ResourceManager.GetString("Exp_SaveVisualizationObject_MissingMainStream", resourceCulture);
            }
        }
        
        public static string Exp_SaveVisualizationObject_MissingManifest {
            get {
                return ResourceManager.GetString("Exp_SaveVisualizationObject_MissingManifest", resourceCulture);
            }
        }
        
        public static string Exp_SaveVisualizationObject_MissingThumbnail {
            get {
                return ResourceManager.GetString("Exp_SaveVisualizationObject_MissingThumbnail", resourceCulture);
            }
        }
        
        public static string Exp_ServerPaused {
            get {
                return ResourceManager.GetString("Exp_ServerPaused", resourceCulture);
            }
        }
        
        public static string Exp_ServerStopped {
            get {
                return ResourceManager.GetString("Exp_ServerStopped", resourceCulture);
            }
        }
        
        public static string Exp_SharedStringCheckedOut {
            get {
                return ResourceManager.GetString("Exp_SharedStringCheckedOut", resourceCulture);
            }
        }
        
        public static string Exp_SharedStringImportDuplicatedElements {
            get {
                return ResourceManager.GetString("Exp_SharedStringImportDuplicatedElements", resourceCulture);
            }
        }
        
        public static string Exp_SharedStringValueCheckedOut {
            get {
                return ResourceManager.GetString("Exp_SharedStringValueCheckedOut", resourceCulture);
            }
        }
        
        public static string Exp_SharedStringWrongImportFileVersion {
            get {
                return ResourceManager.GetString("Exp_SharedStringWrongImportFileVersion", resourceCulture);
            }
        }
        
        public static string Exp_SharedStringXmlImportReadAttribute {
            get {
                return ResourceManager.GetString("Exp_SharedStringXmlImportReadAttribute", resourceCulture);
            }
        }
        
        public static string Exp_SharedStringXmlImportReadElement {
            get {
                return ResourceManager.GetString("Exp_SharedStringXmlImportReadElement", resourceCulture);
            }
        }
        
        public static string Exp_SharedStringXmlImportReadWorkSheetAttribute {
            get {
                return ResourceManager.GetString("Exp_SharedStringXmlImportReadWorkSheetAttribute", resourceCulture);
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
        
        public static string Exp_SQLServerProviderMissing {
            get {
                return ResourceManager.GetString("Exp_SQLServerProviderMissing", resourceCulture);
            }
        }
        
        public static string Exp_SQLServerWrongUsernamePassword {
            get {
                return ResourceManager.GetString("Exp_SQLServerWrongUsernamePassword", resourceCulture);
            }
        }
        
        public static string Exp_SsoLinkAuditInconsistent {
            get {
                return ResourceManager.GetString("Exp_SsoLinkAuditInconsistent", resourceCulture);
            }
        }
        
        public static string Exp_SsoLinkToSoaRepositoryException {
            get {
                return ResourceManager.GetString("Exp_SsoLinkToSoaRepositoryException", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_AlreadyRegistered {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_AlreadyRegistered", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_Authentication {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_Authentication", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_BpaNotValidDatabase {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_BpaNotValidDatabase", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_ConfigSaveException {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_ConfigSaveException", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_ConfigurationException {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_ConfigurationException", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_ConfigurationExceptionDetail {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_ConfigurationExceptionDetail", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_GroupsOfUser {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_GroupsOfUser", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_IfsConfigService {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_IfsConfigService", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_IfsNoAdminUser {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_IfsNoAdminUser", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_InvalidProviderType {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_InvalidProviderType", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_IssAttributeService {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_IssAttributeService", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_IssNoTenant {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_IssNoTenant", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_LdapInvalidAuthTypes {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_LdapInvalidAuthTypes", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_LdapInvalidCredentials {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_LdapInvalidCredentials", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_LdapInvalidRootDirectory {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_LdapInvalidRootDirectory", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_LdapInvalidServerAddress {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_LdapInvalidServerAddress", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_LdapMemberNotUnique {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_LdapMemberNotUnique", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_ListContexts {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_ListContexts", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_ListGroups {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_ListGroups", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_ListUsers {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_ListUsers", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_LoadException {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_LoadException", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_MemberNotValid {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_MemberNotValid", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_NotConfiguredException {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_NotConfiguredException", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_NotKnownException {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_NotKnownException", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_NotRegisteredException {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_NotRegisteredException", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_RegisterException {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_RegisterException", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_SearchMembers {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_SearchMembers", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_UnregisterException {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_UnregisterException", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_UsersOfGroup {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_UsersOfGroup", resourceCulture);
            }
        }
        
        public static string Exp_SsoProvider_WindowsInvalidAdminCredentials {
            get {
                return ResourceManager.GetString("Exp_SsoProvider_WindowsInvalidAdminCredentials", resourceCulture);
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
        
        public static string Exp_SsoSecurity_PasswordMismatch {
            get {
                return ResourceManager.GetString("Exp_SsoSecurity_PasswordMismatch", resourceCulture);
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
        
        public static string Exp_StorageAliasNotExists {
            get {
                return ResourceManager.GetString("Exp_StorageAliasNotExists", resourceCulture);
            }
        }
        
        public static string Exp_StorageSystemNotAccessible {
            get {
                return ResourceManager.GetString("Exp_StorageSystemNotAccessible", resourceCulture);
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
        
        public static string Exp_TicketAuthenticationToRepositoryFailed {
            get {
                return ResourceManager.GetString("Exp_TicketAuthenticationToRepositoryFailed", resourceCulture);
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
        
        public static string Exp_Tree_CheckedOutByAnotherUserException2 {
            get {
                return ResourceManager.GetString("Exp_Tree_CheckedOutByAnotherUserException2", resourceCulture);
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
        
        public static string Exp_Tree_CustomDataNotSupportedException {
            get {
                return ResourceManager.GetString("Exp_Tree_CustomDataNotSupportedException", resourceCulture);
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
        
        public static string Exp_Tree_FirstTimeCheckinRecursiveException {
            get {
                return ResourceManager.GetString("Exp_Tree_FirstTimeCheckinRecursiveException", resourceCulture);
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
        
        public static string Exp_Tree_MemberIsNotCheckedInException {
            get {
                return ResourceManager.GetString("Exp_Tree_MemberIsNotCheckedInException", resourceCulture);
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
        
        public static string Exp_Tree_ObjectProtectedException {
            get {
                return ResourceManager.GetString("Exp_Tree_ObjectProtectedException", resourceCulture);
            }
        }
        
        public static string Exp_Tree_UniqueNameProtectedByContent {
            get {
                return ResourceManager.GetString("Exp_Tree_UniqueNameProtectedByContent", resourceCulture);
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
        
        public static string Exp_WrongContentPackageType {
            get {
                return ResourceManager.GetString("Exp_WrongContentPackageType", resourceCulture);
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
