#pragma warning disable 1591

namespace AlnoLix.Resource {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings_Snapin {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_Snapin() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlnoLix.Resource.Strings.Snapin", typeof(Strings_Snapin).Assembly);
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
        
        public static string Error_AdvancedCleaning {
            get {
                return ResourceManager.GetString("Error_AdvancedCleaning", resourceCulture);
            }
        }
        
        public static string Error_AleaProperties {
            get {
                return ResourceManager.GetString("Error_AleaProperties", resourceCulture);
            }
        }
        
        public static string Error_CannotLoadExtensions {
            get {
                return ResourceManager.GetString("Error_CannotLoadExtensions", resourceCulture);
            }
        }

        public static string Error_ChangeServiceAdminCredentials {
            get {
                return ResourceManager.GetString("Error_ChangeServiceAdminCredentials", resourceCulture);
            }
        }

        public static string Error_ConsoleStart {
            get {
                return ResourceManager.GetString("Error_ConsoleStart", resourceCulture);
            }
        }
        
        public static string Error_ConsolidationProperties {
            get {
                return ResourceManager.GetString("Error_ConsolidationProperties", resourceCulture);
            }
        }
        
        public static string Error_CopyProject {
            get {
                return ResourceManager.GetString("Error_CopyProject", resourceCulture);
            }
        }
        
        public static string Error_CopyRepository {
            get {
                return ResourceManager.GetString("Error_CopyRepository", resourceCulture);
            }
        }
        
        public static string Error_CopySSO {
            get {
                return ResourceManager.GetString("Error_CopySSO", resourceCulture);
            }
        }
        
        public static string Error_CosNotFound {
            get {
                return ResourceManager.GetString("Error_CosNotFound", resourceCulture);
            }
        }
        
        public static string Error_CouldNotContactLogService {
            get {
                return ResourceManager.GetString("Error_CouldNotContactLogService", resourceCulture);
            }
        }
        
        public static string Error_CreateConfiguration {
            get {
                return ResourceManager.GetString("Error_CreateConfiguration", resourceCulture);
            }
        }
        
        public static string Error_DeleteAlea {
            get {
                return ResourceManager.GetString("Error_DeleteAlea", resourceCulture);
            }
        }
        
        public static string Error_DeleteConfiguration {
            get {
                return ResourceManager.GetString("Error_DeleteConfiguration", resourceCulture);
            }
        }
        
        public static string Error_DeleteEnterpriseConfigFiles {
            get {
                return ResourceManager.GetString("Error_DeleteEnterpriseConfigFiles", resourceCulture);
            }
        }
        
        public static string Error_DeleteProject {
            get {
                return ResourceManager.GetString("Error_DeleteProject", resourceCulture);
            }
        }
        
        public static string Error_DeleteRegistration {
            get {
                return ResourceManager.GetString("Error_DeleteRegistration", resourceCulture);
            }
        }
        
        public static string Error_DeleteReporting {
            get {
                return ResourceManager.GetString("Error_DeleteReporting", resourceCulture);
            }
        }
        
        public static string Error_DeleteRepositoryDatabase {
            get {
                return ResourceManager.GetString("Error_DeleteRepositoryDatabase", resourceCulture);
            }
        }
        
        public static string Error_EditRegistrationApplications {
            get {
                return ResourceManager.GetString("Error_EditRegistrationApplications", resourceCulture);
            }
        }
        
        public static string Error_EditRegistrationDefault {
            get {
                return ResourceManager.GetString("Error_EditRegistrationDefault", resourceCulture);
            }
        }
        
        public static string Error_ExportProject {
            get {
                return ResourceManager.GetString("Error_ExportProject", resourceCulture);
            }
        }
        
        public static string Error_ExportRegistration {
            get {
                return ResourceManager.GetString("Error_ExportRegistration", resourceCulture);
            }
        }
        
        public static string Error_ExportSSO {
            get {
                return ResourceManager.GetString("Error_ExportSSO", resourceCulture);
            }
        }
        
        public static string Error_ImportMedia {
            get {
                return ResourceManager.GetString("Error_ImportMedia", resourceCulture);
            }
        }
        
        public static string Error_ImportRegistration_CorruptFile {
            get {
                return ResourceManager.GetString("Error_ImportRegistration_CorruptFile", resourceCulture);
            }
        }
        
        public static string Error_ImportRegistration_NameExists {
            get {
                return ResourceManager.GetString("Error_ImportRegistration_NameExists", resourceCulture);
            }
        }
        
        public static string Error_ImportRegistration_NewerFileVersion {
            get {
                return ResourceManager.GetString("Error_ImportRegistration_NewerFileVersion", resourceCulture);
            }
        }
        
        public static string Error_ImportRegistration_UnknownError {
            get {
                return ResourceManager.GetString("Error_ImportRegistration_UnknownError", resourceCulture);
            }
        }
        
        public static string Error_ImportRepository {
            get {
                return ResourceManager.GetString("Error_ImportRepository", resourceCulture);
            }
        }
        
        public static string Error_InvalidImportFile {
            get {
                return ResourceManager.GetString("Error_InvalidImportFile", resourceCulture);
            }
        }
        
        public static string Error_InvalidNodeImport {
            get {
                return ResourceManager.GetString("Error_InvalidNodeImport", resourceCulture);
            }
        }
        
        public static string Error_ListConfigurations {
            get {
                return ResourceManager.GetString("Error_ListConfigurations", resourceCulture);
            }
        }
        
        public static string Error_ListDbAliases {
            get {
                return ResourceManager.GetString("Error_ListDbAliases", resourceCulture);
            }
        }
        
        public static string Error_ListFilters {
            get {
                return ResourceManager.GetString("Error_ListFilters", resourceCulture);
            }
        }
        
        public static string Error_ListLanguages {
            get {
                return ResourceManager.GetString("Error_ListLanguages", resourceCulture);
            }
        }
        
        public static string Error_ListMedia {
            get {
                return ResourceManager.GetString("Error_ListMedia", resourceCulture);
            }
        }
        
        public static string Error_ListProjects {
            get {
                return ResourceManager.GetString("Error_ListProjects", resourceCulture);
            }
        }
        
        public static string Error_ListRegistrations {
            get {
                return ResourceManager.GetString("Error_ListRegistrations", resourceCulture);
            }
        }
        
        public static string Error_ListSSO {
            get {
                return ResourceManager.GetString("Error_ListSSO", resourceCulture);
            }
        }
        
        public static string Error_ListWebServices {
            get {
                return ResourceManager.GetString("Error_ListWebServices", resourceCulture);
            }
        }
        
        public static string Error_NewAlea {
            get {
                return ResourceManager.GetString("Error_NewAlea", resourceCulture);
            }
        }
        
        public static string Error_NewFilter {
            get {
                return ResourceManager.GetString("Error_NewFilter", resourceCulture);
            }
        }
        
        public static string Error_NewProject {
            get {
                return ResourceManager.GetString("Error_NewProject", resourceCulture);
            }
        }
        
        public static string Error_NewRegistration {
            get {
                return ResourceManager.GetString("Error_NewRegistration", resourceCulture);
            }
        }
        
        public static string Error_NewReporting {
            get {
                return ResourceManager.GetString("Error_NewReporting", resourceCulture);
            }
        }
        
        public static string Error_PendingOperations {
            get {
                return ResourceManager.GetString("Error_PendingOperations", resourceCulture);
            }
        }
        
        public static string Error_ProjectPermissions {
            get {
                return ResourceManager.GetString("Error_ProjectPermissions", resourceCulture);
            }
        }
        
        public static string Error_ProjectProperties {
            get {
                return ResourceManager.GetString("Error_ProjectProperties", resourceCulture);
            }
        }
        
        public static string Error_ReadingRegistrationAttributes {
            get {
                return ResourceManager.GetString("Error_ReadingRegistrationAttributes", resourceCulture);
            }
        }
        
        public static string Error_RefreshAlea {
            get {
                return ResourceManager.GetString("Error_RefreshAlea", resourceCulture);
            }
        }
        
        public static string Error_RefreshConsolidations {
            get {
                return ResourceManager.GetString("Error_RefreshConsolidations", resourceCulture);
            }
        }
        
        public static string Error_RefreshReporting {
            get {
                return ResourceManager.GetString("Error_RefreshReporting", resourceCulture);
            }
        }
        
        public static string Error_RefreshVisualFrameworks {
            get {
                return ResourceManager.GetString("Error_RefreshVisualFrameworks", resourceCulture);
            }
        }
        
        public static string Error_RenameAlea {
            get {
                return ResourceManager.GetString("Error_RenameAlea", resourceCulture);
            }
        }
        
        public static string Error_RenameProject {
            get {
                return ResourceManager.GetString("Error_RenameProject", resourceCulture);
            }
        }
        
        public static string Error_RenameReporting {
            get {
                return ResourceManager.GetString("Error_RenameReporting", resourceCulture);
            }
        }
        
        public static string Error_ReportingPermissions {
            get {
                return ResourceManager.GetString("Error_ReportingPermissions", resourceCulture);
            }
        }
        
        public static string Error_ReportingProperties {
            get {
                return ResourceManager.GetString("Error_ReportingProperties", resourceCulture);
            }
        }
        
        public static string Error_ReportingSettings {
            get {
                return ResourceManager.GetString("Error_ReportingSettings", resourceCulture);
            }
        }
        
        public static string Error_RepositoryConnect {
            get {
                return ResourceManager.GetString("Error_RepositoryConnect", resourceCulture);
            }
        }
        
        public static string Error_RepositoryConnectSsoLink {
            get {
                return ResourceManager.GetString("Error_RepositoryConnectSsoLink", resourceCulture);
            }
        }
        
        public static string Error_RepositoryDatabaseProperties {
            get {
                return ResourceManager.GetString("Error_RepositoryDatabaseProperties", resourceCulture);
            }
        }
        
        public static string Error_RepositoryDisconnect {
            get {
                return ResourceManager.GetString("Error_RepositoryDisconnect", resourceCulture);
            }
        }
        
        public static string Error_RepositoryNotSupportedDatabase {
            get {
                return ResourceManager.GetString("Error_RepositoryNotSupportedDatabase", resourceCulture);
            }
        }
        
        public static string Error_RepositoryProperties {
            get {
                return ResourceManager.GetString("Error_RepositoryProperties", resourceCulture);
            }
        }
        
        public static string Error_ResetSsoDataLink {
            get {
                return ResourceManager.GetString("Error_ResetSsoDataLink", resourceCulture);
            }
        }
        
        public static string Error_ResetSsoDataLink_NoPermission {
            get {
                return ResourceManager.GetString("Error_ResetSsoDataLink_NoPermission", resourceCulture);
            }
        }
        
        public static string Error_SaveConfiguration {
            get {
                return ResourceManager.GetString("Error_SaveConfiguration", resourceCulture);
            }
        }
        
        public static string Error_SaveFilters {
            get {
                return ResourceManager.GetString("Error_SaveFilters", resourceCulture);
            }
        }
        
        public static string Error_SortChildObjects {
            get {
                return ResourceManager.GetString("Error_SortChildObjects", resourceCulture);
            }
        }
        
        public static string Error_SSOProperties {
            get {
                return ResourceManager.GetString("Error_SSOProperties", resourceCulture);
            }
        }
        
        public static string Error_SSOProviders {
            get {
                return ResourceManager.GetString("Error_SSOProviders", resourceCulture);
            }
        }
        
        public static string Error_SSOSettings {
            get {
                return ResourceManager.GetString("Error_SSOSettings", resourceCulture);
            }
        }
        
        public static string Error_VisualFrameworkProperties {
            get {
                return ResourceManager.GetString("Error_VisualFrameworkProperties", resourceCulture);
            }
        }
        
        public static string Error_WrongServiceCredentials {
            get {
                return ResourceManager.GetString("Error_WrongServiceCredentials", resourceCulture);
            }
        }
        
        public static string Info_ChildObjectsSorted {
            get {
                return ResourceManager.GetString("Info_ChildObjectsSorted", resourceCulture);
            }
        }
        
        public static string Info_DeleteRepositoryDatabase {
            get {
                return ResourceManager.GetString("Info_DeleteRepositoryDatabase", resourceCulture);
            }
        }
        
        public static string Info_ReclaimCertificate {
            get {
                return ResourceManager.GetString("Info_ReclaimCertificate", resourceCulture);
            }
        }
        
        public static string Label_AdministrationAccess {
            get {
                return ResourceManager.GetString("Label_AdministrationAccess", resourceCulture);
            }
        }
        
        public static string Label_All {
            get {
                return ResourceManager.GetString("Label_All", resourceCulture);
            }
        }
        
        public static string Label_Applications {
            get {
                return ResourceManager.GetString("Label_Applications", resourceCulture);
            }
        }
        
        public static string Label_Authentications {
            get {
                return ResourceManager.GetString("Label_Authentications", resourceCulture);
            }
        }
        
        public static string Label_Custom {
            get {
                return ResourceManager.GetString("Label_Custom", resourceCulture);
            }
        }
        
        public static string Label_DefaultRepository {
            get {
                return ResourceManager.GetString("Label_DefaultRepository", resourceCulture);
            }
        }
        
        public static string Label_NotAvailable {
            get {
                return ResourceManager.GetString("Label_NotAvailable", resourceCulture);
            }
        }
        
        public static string Label_Repository {
            get {
                return ResourceManager.GetString("Label_Repository", resourceCulture);
            }
        }
        
        public static string Label_Tenant {
            get {
                return ResourceManager.GetString("Label_Tenant", resourceCulture);
            }
        }
        
        public static string MenuText_Add {
            get {
                return ResourceManager.GetString("MenuText_Add", resourceCulture);
            }
        }
        
        public static string MenuText_AddRepositoryRegistration {
            get {
                return ResourceManager.GetString("MenuText_AddRepositoryRegistration", resourceCulture);
            }
        }
        
        public static string MenuText_ChangeAdminCredentials {
            get {
                return ResourceManager.GetString("MenuText_ChangeAdminCredentials", resourceCulture);
            }
        }
        
        public static string MenuText_EditRepositoryRegistration {
            get {
                return ResourceManager.GetString("MenuText_EditRepositoryRegistration", resourceCulture);
            }
        }
        
        public static string MenuText_Properties {
            get {
                return ResourceManager.GetString("MenuText_Properties", resourceCulture);
            }
        }
        
        public static string MenuText_Refresh {
            get {
                return ResourceManager.GetString("MenuText_Refresh", resourceCulture);
            }
        }
        
        public static string MenuText_Remove {
            get {
                return ResourceManager.GetString("MenuText_Remove", resourceCulture);
            }
        }
        
        public static string MenuText_RemoveRepositoryRegistration {
            get {
                return ResourceManager.GetString("MenuText_RemoveRepositoryRegistration", resourceCulture);
            }
        }
        
        public static string NodeText_Configurations {
            get {
                return ResourceManager.GetString("NodeText_Configurations", resourceCulture);
            }
        }
        
        public static string NodeText_Dependencies {
            get {
                return ResourceManager.GetString("NodeText_Dependencies", resourceCulture);
            }
        }
        
        public static string NodeText_Sources {
            get {
                return ResourceManager.GetString("NodeText_Sources", resourceCulture);
            }
        }
        
        public static string Question_DeleteAlea {
            get {
                return ResourceManager.GetString("Question_DeleteAlea", resourceCulture);
            }
        }
        
        public static string Question_DeleteConfiguration {
            get {
                return ResourceManager.GetString("Question_DeleteConfiguration", resourceCulture);
            }
        }
        
        public static string Question_DeleteEnterpriseConfigurationFiles {
            get {
                return ResourceManager.GetString("Question_DeleteEnterpriseConfigurationFiles", resourceCulture);
            }
        }
        
        public static string Question_DeleteFilters {
            get {
                return ResourceManager.GetString("Question_DeleteFilters", resourceCulture);
            }
        }
        
        public static string Question_DeleteProject {
            get {
                return ResourceManager.GetString("Question_DeleteProject", resourceCulture);
            }
        }
        
        public static string Question_DeleteReporting {
            get {
                return ResourceManager.GetString("Question_DeleteReporting", resourceCulture);
            }
        }
        
        public static string Question_DeleteReporting_NotEmpty {
            get {
                return ResourceManager.GetString("Question_DeleteReporting_NotEmpty", resourceCulture);
            }
        }
        
        public static string Question_DeleteRepository {
            get {
                return ResourceManager.GetString("Question_DeleteRepository", resourceCulture);
            }
        }
        
        public static string Question_DeleteRepositoryDatabase {
            get {
                return ResourceManager.GetString("Question_DeleteRepositoryDatabase", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
