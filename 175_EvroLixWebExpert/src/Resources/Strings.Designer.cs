namespace EvroLix.WebExpert.Resources
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvroLix.WebExpert.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AswsGroup_Description {
            get {
                return ResourceManager.GetString("AswsGroup_Description", resourceCulture);
            }
        }

        internal static string AswsUser_Description {
            get {
                return ResourceManager.GetString("AswsUser_Description", resourceCulture);
            }
        }

        internal static string Button_Finish {
            get {
                return ResourceManager.GetString("Button_Finish", resourceCulture);
            }
        }

        internal static string Button_Next {
            get {
                return ResourceManager.GetString("Button_Next", resourceCulture);
            }
        }

        internal static string Cap_AboutProductDescription {
            get {
                return ResourceManager.GetString("Cap_AboutProductDescription", resourceCulture);
            }
        }

        internal static string Cap_AboutProductName {
            get {
                return ResourceManager.GetString("Cap_AboutProductName", resourceCulture);
            }
        }

        internal static string Cap_ApplicationName {
            get {
                return ResourceManager.GetString("Cap_ApplicationName", resourceCulture);
            }
        }

        internal static string Cap_BrowserIssuerCertificate {
            get {
                return ResourceManager.GetString("Cap_BrowserIssuerCertificate", resourceCulture);
            }
        }

        internal static string Cap_ConfigurationOf {
            get {
                return ResourceManager.GetString("Cap_ConfigurationOf", resourceCulture);
            }
        }

        internal static string Cap_Copyright {
            get {
                return ResourceManager.GetString("Cap_Copyright", resourceCulture);
            }
        }

        internal static string Cap_DefaultReportFileName {
            get {
                return ResourceManager.GetString("Cap_DefaultReportFileName", resourceCulture);
            }
        }

        internal static string Cap_Error {
            get {
                return ResourceManager.GetString("Cap_Error", resourceCulture);
            }
        }

        internal static string Cap_IFS_Discovery {
            get {
                return ResourceManager.GetString("Cap_IFS_Discovery", resourceCulture);
            }
        }

        internal static string Cap_IFS_DiscoveryFailed {
            get {
                return ResourceManager.GetString("Cap_IFS_DiscoveryFailed", resourceCulture);
            }
        }

        internal static string Cap_MicrosoftNetFramework {
            get {
                return ResourceManager.GetString("Cap_MicrosoftNetFramework", resourceCulture);
            }
        }

        internal static string Cap_OperatingSystem {
            get {
                return ResourceManager.GetString("Cap_OperatingSystem", resourceCulture);
            }
        }

        internal static string Cap_Property {
            get {
                return ResourceManager.GetString("Cap_Property", resourceCulture);
            }
        }

        internal static string Cap_Save {
            get {
                return ResourceManager.GetString("Cap_Save", resourceCulture);
            }
        }

        internal static string Cap_TextFiles {
            get {
                return ResourceManager.GetString("Cap_TextFiles", resourceCulture);
            }
        }

        internal static string Cap_Value {
            get {
                return ResourceManager.GetString("Cap_Value", resourceCulture);
            }
        }

        internal static string Cap_VersionFormat {
            get {
                return ResourceManager.GetString("Cap_VersionFormat", resourceCulture);
            }
        }

        internal static string Cap_WebServicesEnvironment {
            get {
                return ResourceManager.GetString("Cap_WebServicesEnvironment", resourceCulture);
            }
        }

        internal static string CertificateFileList {
            get {
                return ResourceManager.GetString("CertificateFileList", resourceCulture);
            }
        }

        internal static string Msg_AddDomainUsersToGroupWarning {
            get {
                return ResourceManager.GetString("Msg_AddDomainUsersToGroupWarning", resourceCulture);
            }
        }

        internal static string Msg_AskIIsReset {
            get {
                return ResourceManager.GetString("Msg_AskIIsReset", resourceCulture);
            }
        }

        internal static string Msg_AssignWindowsGroupDefaultDcomSettings {
            get {
                return ResourceManager.GetString("Msg_AssignWindowsGroupDefaultDcomSettings", resourceCulture);
            }
        }

        internal static string Msg_AswsNameAlreadyExists {
            get {
                return ResourceManager.GetString("Msg_AswsNameAlreadyExists", resourceCulture);
            }
        }

        internal static string Msg_Busy {
            get {
                return ResourceManager.GetString("Msg_Busy", resourceCulture);
            }
        }

        internal static string Msg_CasPtrServerEmptyString {
            get {
                return ResourceManager.GetString("Msg_CasPtrServerEmptyString", resourceCulture);
            }
        }

        internal static string Msg_CertificateGenericError {
            get {
                return ResourceManager.GetString("Msg_CertificateGenericError", resourceCulture);
            }
        }

        internal static string Msg_CertificateNameError {
            get {
                return ResourceManager.GetString("Msg_CertificateNameError", resourceCulture);
            }
        }

        internal static string Msg_ConfigurationFailed {
            get {
                return ResourceManager.GetString("Msg_ConfigurationFailed", resourceCulture);
            }
        }

        internal static string Msg_ConfigurationSucceeded {
            get {
                return ResourceManager.GetString("Msg_ConfigurationSucceeded", resourceCulture);
            }
        }

        internal static string Msg_CopyReportToClipboardFailed {
            get {
                return ResourceManager.GetString("Msg_CopyReportToClipboardFailed", resourceCulture);
            }
        }

        internal static string Msg_DiscoveringConfigurationService {
            get {
                return ResourceManager.GetString("Msg_DiscoveringConfigurationService", resourceCulture);
            }
        }

        internal static string Msg_DiscoveryConfigurationServiceUnsuccessful {
            get {
                return ResourceManager.GetString("Msg_DiscoveryConfigurationServiceUnsuccessful", resourceCulture);
            }
        }

        internal static string Msg_EmptyAswsName {
            get {
                return ResourceManager.GetString("Msg_EmptyAswsName", resourceCulture);
            }
        }

        internal static string Msg_EmptyCasApplicationName {
            get {
                return ResourceManager.GetString("Msg_EmptyCasApplicationName", resourceCulture);
            }
        }

        internal static string Msg_EmptyCertificate {
            get {
                return ResourceManager.GetString("Msg_EmptyCertificate", resourceCulture);
            }
        }

        internal static string Msg_EmptyGroupName {
            get {
                return ResourceManager.GetString("Msg_EmptyGroupName", resourceCulture);
            }
        }

        internal static string Msg_EmptyIfsApplicationName {
            get {
                return ResourceManager.GetString("Msg_EmptyIfsApplicationName", resourceCulture);
            }
        }

        internal static string Msg_EmptyIfsPortHttpNumber {
            get {
                return ResourceManager.GetString("Msg_EmptyIfsPortHttpNumber", resourceCulture);
            }
        }

        internal static string Msg_EmptyIfsPortHttpsNumber {
            get {
                return ResourceManager.GetString("Msg_EmptyIfsPortHttpsNumber", resourceCulture);
            }
        }

        internal static string Msg_EmptyIfsServerName {
            get {
                return ResourceManager.GetString("Msg_EmptyIfsServerName", resourceCulture);
            }
        }

        internal static string Msg_EmptyIssuerCertificate {
            get {
                return ResourceManager.GetString("Msg_EmptyIssuerCertificate", resourceCulture);
            }
        }

        internal static string Msg_EmptyPtrApplicationName {
            get {
                return ResourceManager.GetString("Msg_EmptyPtrApplicationName", resourceCulture);
            }
        }

        internal static string Msg_EmptyUserName {
            get {
                return ResourceManager.GetString("Msg_EmptyUserName", resourceCulture);
            }
        }

        internal static string Msg_EnvironmentNotOK {
            get {
                return ResourceManager.GetString("Msg_EnvironmentNotOK", resourceCulture);
            }
        }

        internal static string Msg_EnvironmentOK {
            get {
                return ResourceManager.GetString("Msg_EnvironmentOK", resourceCulture);
            }
        }

        internal static string Msg_FailedToCreateTheGroup {
            get {
                return ResourceManager.GetString("Msg_FailedToCreateTheGroup", resourceCulture);
            }
        }

        internal static string Msg_FailedToCreateTheUser {
            get {
                return ResourceManager.GetString("Msg_FailedToCreateTheUser", resourceCulture);
            }
        }

        internal static string Msg_FailedToDetermineAdminRights {
            get {
                return ResourceManager.GetString("Msg_FailedToDetermineAdminRights", resourceCulture);
            }
        }

        internal static string Msg_FalseMeans {
            get {
                return ResourceManager.GetString("Msg_FalseMeans", resourceCulture);
            }
        }

        internal static string Msg_GroupAlreadyExists {
            get {
                return ResourceManager.GetString("Msg_GroupAlreadyExists", resourceCulture);
            }
        }

        internal static string Msg_IFS_ValidateIFSServerUrlFailed {
            get {
                return ResourceManager.GetString("Msg_IFS_ValidateIFSServerUrlFailed", resourceCulture);
            }
        }

        internal static string Msg_IIs6_Wow64Disabled {
            get {
                return ResourceManager.GetString("Msg_IIs6_Wow64Disabled", resourceCulture);
            }
        }

        internal static string Msg_IIs664bit_Enable32on64 {
            get {
                return ResourceManager.GetString("Msg_IIs664bit_Enable32on64", resourceCulture);
            }
        }

        internal static string Msg_IIsNotInstalled {
            get {
                return ResourceManager.GetString("Msg_IIsNotInstalled", resourceCulture);
            }
        }

        internal static string Msg_InfoMeans {
            get {
                return ResourceManager.GetString("Msg_InfoMeans", resourceCulture);
            }
        }

        internal static string Msg_InvalidCharactersInAswsName {
            get {
                return ResourceManager.GetString("Msg_InvalidCharactersInAswsName", resourceCulture);
            }
        }

        internal static string Msg_InvalidCharactersInGroupName {
            get {
                return ResourceManager.GetString("Msg_InvalidCharactersInGroupName", resourceCulture);
            }
        }

        internal static string Msg_InvalidCharactersInUserName {
            get {
                return ResourceManager.GetString("Msg_InvalidCharactersInUserName", resourceCulture);
            }
        }

        internal static string Msg_Login_ContextDataCommandFailed {
            get {
                return ResourceManager.GetString("Msg_Login_ContextDataCommandFailed", resourceCulture);
            }
        }

        internal static string Msg_Login_LogOnCommandFailed {
            get {
                return ResourceManager.GetString("Msg_Login_LogOnCommandFailed", resourceCulture);
            }
        }

        internal static string Msg_Login_LogoutCommandFailed {
            get {
                return ResourceManager.GetString("Msg_Login_LogoutCommandFailed", resourceCulture);
            }
        }

        internal static string Msg_Login_NoCosAvailable {
            get {
                return ResourceManager.GetString("Msg_Login_NoCosAvailable", resourceCulture);
            }
        }

        internal static string Msg_Login_NoOnVisionProject {
            get {
                return ResourceManager.GetString("Msg_Login_NoOnVisionProject", resourceCulture);
            }
        }

        internal static string Msg_Login_WebHostStartStopSuccess {
            get {
                return ResourceManager.GetString("Msg_Login_WebHostStartStopSuccess", resourceCulture);
            }
        }

        internal static string Msg_NoWebServicesWebApplicationFound {
            get {
                return ResourceManager.GetString("Msg_NoWebServicesWebApplicationFound", resourceCulture);
            }
        }

        internal static string Msg_NoWebSiteInIIS {
            get {
                return ResourceManager.GetString("Msg_NoWebSiteInIIS", resourceCulture);
            }
        }

        internal static string Msg_NoWebSiteSelected {
            get {
                return ResourceManager.GetString("Msg_NoWebSiteSelected", resourceCulture);
            }
        }

        internal static string Msg_OS_Win2000NotSupported {
            get {
                return ResourceManager.GetString("Msg_OS_Win2000NotSupported", resourceCulture);
            }
        }

        internal static string Msg_ReadEnvironmentPropertiesFailed {
            get {
                return ResourceManager.GetString("Msg_ReadEnvironmentPropertiesFailed", resourceCulture);
            }
        }

        internal static string Msg_SaveReportFailed {
            get {
                return ResourceManager.GetString("Msg_SaveReportFailed", resourceCulture);
            }
        }

        internal static string Msg_ServerOrPortOrDomainError {
            get {
                return ResourceManager.GetString("Msg_ServerOrPortOrDomainError", resourceCulture);
            }
        }

        internal static string Msg_StartedWithoutAdminPermissions {
            get {
                return ResourceManager.GetString("Msg_StartedWithoutAdminPermissions", resourceCulture);
            }
        }

        internal static string Msg_StartedWithoutAdminPermissionsWin2008Vista7 {
            get {
                return ResourceManager.GetString("Msg_StartedWithoutAdminPermissionsWin2008Vista7", resourceCulture);
            }
        }

        internal static string Msg_StartingConfiguration {
            get {
                return ResourceManager.GetString("Msg_StartingConfiguration", resourceCulture);
            }
        }

        internal static string Msg_SupportedCommandLineParameters {
            get {
                return ResourceManager.GetString("Msg_SupportedCommandLineParameters", resourceCulture);
            }
        }

        internal static string Msg_TrueMeans {
            get {
                return ResourceManager.GetString("Msg_TrueMeans", resourceCulture);
            }
        }

        internal static string Msg_UserAlreadyExists {
            get {
                return ResourceManager.GetString("Msg_UserAlreadyExists", resourceCulture);
            }
        }

        internal static string Msg_WarningMeans {
            get {
                return ResourceManager.GetString("Msg_WarningMeans", resourceCulture);
            }
        }

        internal static string Msg_WebApplicationAlreadyExists {
            get {
                return ResourceManager.GetString("Msg_WebApplicationAlreadyExists", resourceCulture);
            }
        }
    }
}
