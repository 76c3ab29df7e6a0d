#pragma warning disable 1591

namespace EvroLix.WebConfiguration {
	
	
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
    public sealed class Strings : QuateTo.Resources.UICultureResourceManager
    {
        /// <summary>
        /// The value equals the member name, as it does for almost every key below. Because these
        /// are const fields, their text is copied into each calling assembly at build time.
        /// Changing a value therefore means rebuilding the callers as well as editing the resource
        /// entry.
        /// </summary>
        public const string Msg_FailedToEvaluateProperty = "Msg_FailedToEvaluateProperty";
        public const string Msg_IISonVisionApplicationNotFound = "Msg_IISonVisionApplicationNotFound";
        
        // Capability Discovery
        public const string Cap_InternetInformationServices = "Cap_InternetInformationServices";
        /// <summary>
        /// Keys are grouped only by prefix. Nothing in this class enforces the grouping, and any
        /// key can be passed to either lookup method.
        /// </summary>
        public const string Cap_VirtualDirectory = "Cap_VirtualDirectory";
        public const string Cap_VirtualDirectoryPermissions = "Cap_VirtualDirectoryPermissions";
        public const string Cap_ApplicationConfiguration = "Cap_ApplicationConfiguration";
        public const string Cap_DirectorySecurity = "Cap_DirectorySecurity";
        public const string Cap_ApplicationPool = "Cap_ApplicationPool";
        public const string Cap_Recycling = "Cap_Recycling";
        public const string Cap_Performance = "Cap_Performance";
        public const string Cap_Health = "Cap_Health";
        public const string Cap_Identity = "Cap_Identity";
        
		/// <summary>
		/// The resource file needs an entry spelled exactly as the value. What a lookup returns for
		/// a key with no entry depends on the base class.
		/// </summary>
		public const string Const_OperatingSystem = "Const_OperatingSystem";
		public const string Const_OperatingSystemValueFormat = "Const_OperatingSystemValueFormat";
		public const string Const_ServicePackNotInstalled = "Const_ServicePackNotInstalled";
        public const string Const_InvalidOperatingSystem = "Const_InvalidOperatingSystem";
        public const string Const_DotNetFramework11MustBeInstalled = "Const_DotNetFramework11MustBeInstalled";
        public const string Const_True = "Const_True";
        public const string Const_False = "Const_False";
        public const string Const_Warning = "Const_Warning";
        public const string Const_Info = "Const_Info";
        public const string Const_Enabled = "Const_Enabled";
        public const string Const_Disabled = "Const_Disabled";
        
        // IIS Constants
        public const string IIS_VirtualDirectoryContentsSource = "IIS_VirtualDirectoryContentsSource";
        /// <summary>
        /// With GetStringWithParameters, the resource text for keys like these can take values
        /// through numbered placeholders such as {0}.
        /// </summary>
        public const string IIS_DirectoryLocatedOnThisComputer = "IIS_DirectoryLocatedOnThisComputer";
        public const string IIS_ShareLocatedOnAnotherComputer = "IIS_ShareLocatedOnAnotherComputer";
        public const string IIS_RedirectorToURL = "IIS_RedirectorToURL";
        public const string IIS_VirtualDirectoryLocalPath = "IIS_VirtualDirectoryLocalPath";
        public const string IIS_VirtualDirectoryLocalPathPermission_LogVisits = "IIS_VirtualDirectoryLocalPathPermission_LogVisits";
        public const string IIS_VirtualDirectoryLocalPathPermission_ContentIndexed = "IIS_VirtualDirectoryLocalPathPermission_ContentIndexed";
        public const string IIS_VirtualDirectoryLocalPathPermission_Read = "IIS_VirtualDirectoryLocalPathPermission_Read";
        public const string IIS_VirtualDirectoryLocalPathPermission_Write = "IIS_VirtualDirectoryLocalPathPermission_Write";
        public const string IIS_VirtualDirectoryLocalPathPermission_ScriptSourceAccess = "IIS_VirtualDirectoryLocalPathPermission_ScriptSourceAccess";
        public const string IIS_VirtualDirectoryLocalPathPermission_DirectoryBrowsing = "IIS_VirtualDirectoryLocalPathPermission_DirectoryBrowsing";
        public const string IIS_Documents_DefaultContentPage = "IIS_Documents_DefaultContentPage";
        public const string IIS_Msg_DefaultAspxIsDefaultPage = "IIS_Msg_DefaultAspxIsDefaultPage";
        public const string IIS_Msg_DefaultAspxIsNotDefaultPage = "IIS_Msg_DefaultAspxIsNotDefaultPage";
        public const string IIS_Msg_DefaultContentPageIsDisabled = "IIS_Msg_DefaultContentPageIsDisabled";
        public const string IIS_ApplicationName = "IIS_ApplicationName";
        public const string IIS_ApplicationExecutePermissions = "IIS_ApplicationExecutePermissions";
        public const string IIS_ApplicationExecutePermissions_None = "IIS_ApplicationExecutePermissions_None";
        public const string IIS_ApplicationExecutePermissions_ScriptOnly = "IIS_ApplicationExecutePermissions_ScriptOnly";
        public const string IIS_ApplicationExecutePermissions_ScriptAndExecutable = "IIS_ApplicationExecutePermissions_ScriptAndExecutable";
        public const string IIS_ApplicationPool = "IIS_ApplicationPool";
        public const string IIS_EnableSessionState = "IIS_EnableSessionState";
        public const string IIS_SessionTimeOut = "IIS_SessionTimeOut";
        public const string IIS_EnableBuffering = "IIS_EnableBuffering";
        public const string IIS_EnableParentPaths = "IIS_EnableParentPaths";
        public const string IIS_AspScriptLanguage = "IIS_AspScriptLanguage";
        public const string IIS_AspScriptTimeout = "IIS_AspScriptTimeout";
        public const string IIS_ApplicationExtension = "IIS_ApplicationExtension";
        public const string IIS_ApplicationExtensionTrue = "IIS_ApplicationExtensionTrue";
        public const string IIS_ApplicationExtensionFalse = "IIS_ApplicationExtensionFalse";
        public const string IIS_WebServiceExtensions = "IIS_WebServiceExtensions";
        public const string IIS_WebServiceExtension_ActiveServerPages = "IIS_WebServiceExtension_ActiveServerPages";
        public const string IIS_WebServiceExtension_AspNet = "IIS_WebServiceExtension_AspNet";
        public const string IIS_WebServiceExtension_Allowed = "IIS_WebServiceExtension_Allowed";
        public const string IIS_WebServiceExtension_Prohibited = "IIS_WebServiceExtension_Prohibited";
        public const string IIS_DirectorySecurity_AnonymousAuthentication = "IIS_DirectorySecurity_AnonymousAuthentication";
        public const string IIS_DirectorySecurity_IntegratedWindowsAuthentication = "IIS_DirectorySecurity_IntegratedWindowsAuthentication";
        public const string IIS_DirectorySecurity_DigestAuthentication = "IIS_DirectorySecurity_DigestAuthentication";
        public const string IIS_DirectorySecurity_BasicAuthentication = "IIS_DirectorySecurity_BasicAuthentication";
        public const string IIS_DirectorySecurity_DotNetPassportAuthentication = "IIS_DirectorySecurity_DotNetPassportAuthentication";
        public const string IIS_DirectorySecurity_AnonymousUserName = "IIS_DirectorySecurity_AnonymousUserName";
        public const string IIS_DirectorySecurity_AnonymousUserNamePassword = "IIS_DirectorySecurity_AnonymousUserNamePassword";
        public const string IIS_DirectorySecurity_Msg_UseLocalUsersOnly = "IIS_DirectorySecurity_Msg_UseLocalUsersOnly";
        public const string IIS_ApplicationProtection = "IIS_ApplicationProtection";
        /// <summary>
        /// This value has a doubled IIS_ prefix and so differs from the member name. The resource
        /// entry must be named with the value for the lookup to match.
        /// </summary>
        public const string IIS_ApplicationProtection_Low = "IIS_IIS_ApplicationProtection_Low";
        public const string IIS_ApplicationProtection_Medium = "IIS_ApplicationProtection_Medium";
        public const string IIS_ApplicationProtection_High = "IIS_ApplicationProtection_High";
        /// <summary>
        /// The name and the value share the spelling Recylce, and the resource entry must repeat
        /// that spelling exactly.
        /// </summary>
        public const string IIS_Recycle_RecylceWorkerProcess = "IIS_Recycle_RecylceWorkerProcess";
        public const string IIS_Recycle_WorkerProcessNumberOfRequests = "IIS_Recycle_WorkerProcessNumberOfRequests";
        public const string IIS_Recycle_RecycleTimes = "IIS_Recycle_RecycleTimes";
        public const string IIS_Recycle_MaximumVirtualMemory = "IIS_Recycle_MaximumVirtualMemory";
        public const string IIS_Recycle_MaximumUsedMemory = "IIS_Recycle_MaximumUsedMemory";
        public const string IIS_Performance_IdleTimeout = "IIS_Performance_IdleTimeout";
        public const string IIS_Performance_RequestQueueLimit = "IIS_Performance_RequestQueueLimit";
        public const string IIS_Performance_CPUMonitoring = "IIS_Performance_CPUMonitoring";
        public const string IIS_Performance_MaximumCPUUsagePercentage = "IIS_Performance_MaximumCPUUsagePercentage";
        public const string IIS_Performance_RefreshCPUUsage = "IIS_Performance_RefreshCPUUsage";
        public const string IIS_Performance_CPUUsageActions = "IIS_Performance_CPUUsageActions";
        public const string IIS_Performance_CPUUsageActions_NoAction = "IIS_Performance_CPUUsageActions_NoAction";
        public const string IIS_Performance_CPUUsageActions_Shutdown = "IIS_Performance_CPUUsageActions_Shutdown";
        public const string IIS_Performance_WebGardenMaximumWorkProcessCount = "IIS_Performance_WebGardenMaximumWorkProcessCount";
        public const string IIS_Health_HealthPinging = "IIS_Health_HealthPinging";
        public const string IIS_Health_RapidFailProtection = "IIS_Health_RapidFailProtection";
        public const string IIS_Health_RapidFailProtection_Failures = "IIS_Health_RapidFailProtection_Failures";
        public const string IIS_Health_RapidFailProtection_TimePeriod = "IIS_Health_RapidFailProtection_TimePeriod";
        public const string IIS_Health_WorkerProcessStartupTimeLimitInSeconds = "IIS_Health_WorkerProcessStartupTimeLimitInSeconds";
        public const string IIS_Health_WorkerProcessShutdownTimeLimitInSeconds = "IIS_Health_WorkerProcessShutdownTimeLimitInSeconds";
        public const string IIS_Identity_ApplicationPoolIdentity = "IIS_Identity_ApplicationPoolIdentity";
        public const string IIS_Identity_ApplicationPoolIdentity_LocalSystem = "IIS_Identity_ApplicationPoolIdentity_LocalSystem";
        public const string IIS_Identity_ApplicationPoolIdentity_LocalService = "IIS_Identity_ApplicationPoolIdentity_LocalService";
        public const string IIS_Identity_ApplicationPoolIdentity_NetworkService = "IIS_Identity_ApplicationPoolIdentity_NetworkService";
        public const string IIS_Identity_ApplicationPoolIdentity_Configurable = "IIS_Identity_ApplicationPoolIdentity_Configurable";
        public const string IIS_Identity_ApplicationPoolIdentity_UserName = "IIS_Identity_ApplicationPoolIdentity_UserName";
        public const string IIS_Identity_ApplicationPoolIdentity_UserPassword = "IIS_Identity_ApplicationPoolIdentity_UserPassword";
        public const string IIS_AspBufferingLimit = "IIS_AspBufferingLimit";

        // DCOM Constants
        public const string DCOM_IsAppRegistered = "DCOM_IsAppRegistered";
        /// <summary>
        /// The DCOM keys follow the same rule: the value equals the name and is used as the
        /// resource ID.
        /// </summary>
        public const string DCOM_ApplicationName = "DCOM_ApplicationName";
        public const string DCOM_ApplicationId = "DCOM_ApplicationId";
        public const string DCOM_ApplicationType = "DCOM_ApplicationType";
        public const string DCOM_AuthenticationLevel = "DCOM_AuthenticationLevel";
        public const string DCOM_LocalPath = "DCOM_LocalPath";
        public const string DCOM_LocationData = "DCOM_LocationData";
        public const string DCOM_LocationLocal = "DCOM_LocationLocal";
        public const string DCOM_LocationHost = "DCOM_LocationHost";
        public const string DCOM_SecurityLaunchPermissions = "DCOM_SecurityLaunchPermissions";
        public const string DCOM_SecurityAccessPermissions = "DCOM_SecurityAccessPermissions";
        public const string DCOM_SecurityConfigPermissions = "DCOM_SecurityConfigPermissions";
        public const string DCOM_SecurityUseDefault = "DCOM_SecurityUseDefault";
        public const string DCOM_SecurityCustom = "DCOM_SecurityCustom";
        public const string DCOM_Security_InvalidAccount = "DCOM_Security_InvalidAccount";
        public const string DCOM_Security_UnableToDetermineSettings = "DCOM_Security_UnableToDetermineSettings";
        public const string DCOM_Identity = "DCOM_Identity";
        public const string DCOM_IdentityInteractive = "DCOM_IdentityInteractive";
        public const string DCOM_IdentityLaunching = "DCOM_IdentityLaunching";
        public const string DCOM_IdentityAccount = "DCOM_IdentityAccount";
        public const string DCOM_AuthLvl_Default = "DCOM_AuthLvl_Default";
        public const string DCOM_AuthLvl_None = "DCOM_AuthLvl_None";
        public const string DCOM_AuthLvl_Connect = "DCOM_AuthLvl_Connect";
        public const string DCOM_AuthLvl_Call = "DCOM_AuthLvl_Call";
        public const string DCOM_AuthLvl_Packet = "DCOM_AuthLvl_Packet";
        public const string DCOM_AuthLvl_PacketIntegrity = "DCOM_AuthLvl_PacketIntegrity";
        public const string DCOM_AuthLvl_PacketPrivacy = "DCOM_AuthLvl_PacketPrivacy";
        public const string DCOM_AppType_LocalServer = "DCOM_AppType_LocalServer";
        public const string DCOM_DCOM = "DCOM_DCOM";
        public const string DCOM_Msg_MISOVWEBNotRegistered = "DCOM_Msg_MISOVWEBNotRegistered";
        public const string DCOM_General = "DCOM_General";
        public const string DCOM_Location = "DCOM_Location";
        public const string DCOM_Security = "DCOM_Security";
        public const string DCOM_Caption_Identity = "DCOM_Caption_Identity";
        
        // Backend
        public const string Error_ErrorKey = "Error_ErrorKey";
        /// <summary>
        /// Error_ keys are ordinary resource IDs; nothing in this class raises or catches errors
        /// with them.
        /// </summary>
        public const string Error_OSVersionInfo = "Error_OSVersionInfo";
        public const string Error_NETFrameworkVersionInfo = "Error_NETFrameworkVersionInfo";
        public const string Error_IISInfo = "Error_IISInfo";
        public const string Error_DCOMInfo = "Error_DCOMInfo";
        public const string Error_WorkingFolder_FolderDoesNotExist = "Error_WorkingFolder_FolderDoesNotExist";
        public const string WorkingFolder = "WorkingFolder";
        /// <summary>
        /// Inside Strings, an unqualified Path means this constant. Any code added to this class
        /// that needs System.IO.Path must write that name out in full.
        /// </summary>
        public const string Path = "Path";
        public const string WF_Security = "WF_Security";
        public const string WorkingFolder_CorrectPermissions = "WorkingFolder_CorrectPermissions";
        public const string WorkingFolder_InCorrectPermissions = "WorkingFolder_InCorrectPermissions";
        public const string User = "User";
        public const string LocalGroup = "LocalGroup";
        public const string Group_Msg_GroupDoesNotExist = "Group_Msg_GroupDoesNotExist";
        public const string Group_Msg_GroupExists = "Group_Msg_GroupExists";
        public const string Group_GroupProperties = "Group_GroupProperties";
        public const string User_Msg_UserDoesNotExist = "User_Msg_UserDoesNotExist";
        public const string User_UserMustChangePasswordAtNextLogon = "User_UserMustChangePasswordAtNextLogon";
        public const string User_UserCannotChangePassword = "User_UserCannotChangePassword";
        public const string User_PasswordNeverExpires = "User_PasswordNeverExpires";
        public const string User_AccountIsDisabled = "User_AccountIsDisabled";
        public const string User_UserProperties = "User_UserProperties";
        /// <summary>
        /// Error is a key of its own, separate from the Error_ keys above.
        /// </summary>
        public const string Error = "Error";
        public const string WindowsStation = "WindowsStation";
        public const string WindowsStation_Msg_OneWSWithMaximumResources = "WindowsStation_Msg_OneWSWithMaximumResources";
        public const string WindowsStation_Msg_OneWSBelowMaximumResources = "WindowsStation_Msg_OneWSBelowMaximumResources";
        public const string WindowsStation_Msg_ManyWindowsStations = "WindowsStation_Msg_ManyWindowsStations";
        public const string WindowsStation_DesktopHeaps = "WindowsStation_DesktopHeaps";
        public const string WindowsStation_DesktopHeapsValue = "WindowsStation_DesktopHeapsValue";

        // III7 Features
        public const string IIS_IIs7StaticContent = "IIS_IIs7StaticContent";
        /// <summary>
        /// The IIs7 keys are looked up the same way as the older IIS keys; the prefix only keeps
        /// their resource entries apart.
        /// </summary>
        public const string IIS_IIs7DefaultDocument = "IIS_IIs7DefaultDocument";
        public const string IIS_IIs7WindowsAuthentication = "IIS_IIs7WindowsAuthentication";
        public const string IIS_IIs7AnonymousAuthentication = "IIS_IIs7AnonymousAuthentication";
        public const string IIS_IIs7BasicAuthentication = "IIS_IIs7BasicAuthentication";
        public const string IIS_IIs7PhysicalPath = "IIS_IIs7PhysicalPath";
        public const string IIS_IIs7PhysicalPathCredentials = "IIS_IIs7PhysicalPathCredentials";
        public const string IIS_IIs7SpecificUser = "IIS_IIs7SpecificUser";
        public const string IIS_IIs7ApplicationUser = "IIS_IIs7ApplicationUser";
        public const string IIS_IIs7AnonymousUserName = "IIS_IIs7AnonymousUserName";
        public const string IIS_IIs7TheFeatureIsInstalled = "IIS_IIs7TheFeatureIsInstalled";
        public const string IIS_IIs7TheFeatureIsNotInstalled = "IIS_IIs7TheFeatureIsNotInstalled";
        public const string IIS_IIs7AspNetImpersonation = "IIS_IIs7AspNetImpersonation";
        public const string IIS_IIs7AspNetImpersonationType = "IIS_IIs7AspNetImpersonationType";
        public const string IIS_IIs7AuthenticatedUser = "IIS_IIs7AuthenticatedUser";
        public const string IIS_IIs7ApplicationPoolIdentity = "IIS_IIs7ApplicationPoolIdentity";
        public const string IIS_IIs7ManagedPipelineMode = "IIS_IIs7ManagedPipelineMode";
        public const string IIS_IIs7Classic = "IIS_IIs7Classic";
        public const string IIS_IIs7Integrated = "IIS_IIs7Integrated";
        public const string IIS_IIs7DotNetVersion = "IIS_IIs7DotNetVersion";
        public const string IIS_IIs7NoManagedCode = "IIS_IIs7NoManagedCode";
        public const string IIS_IIs7InternetInformationServices = "IIS_IIs7InternetInformationServices";
        public const string IIS_IIs7RequiredWindowsFeatures = "IIS_IIs7RequiredWindowsFeatures";
        public const string IIS_IIs7Security = "IIS_IIs7Security";
        public const string IIS_IIs7AuthenticationError = "IIS_IIs7AuthenticationError";
        public const string IIS_IIs7_Msg_AnonymousMustBeEnabled = "IIS_IIs7_Msg_AnonymousMustBeEnabled";
        public const string IIS_IIs7_Msg_AllAuthenticationsDisabled = "IIS_IIs7_Msg_AllAuthenticationsDisabled";
        public const string IIS_IIs7_Msg_MicrosoftMemoryManagementNotFound = "IIS_IIs7_Msg_MicrosoftMemoryManagementNotFound";

        /// <summary>
        /// Holds the one shared instance; it is null until Singleton is first read.
        /// </summary>
        static Strings static_ResourceManager;

        /// <summary>
        /// The constructor has no access modifier, so it is private and Singleton is the only way
        /// to get an instance. The ResourceManager base name must match the full name of the
        /// embedded resource in this assembly, or no entries are found.
        /// </summary>
        Strings() : base(new System.Resources.ResourceManager("EvroLix.WebConfiguration.Resources.Strings", System.Reflection.Assembly.GetExecutingAssembly()),null) {
        }

        /// <summary>
        /// Creates the instance on first access and returns that same instance on every later
        /// access.
        /// </summary>
        public static Strings Singleton {
            get {
                if ((static_ResourceManager == null)) {
                    static_ResourceManager = new Strings();
                }

                return static_ResourceManager;
            }
        }

        /// <summary>
        /// Returns the resource text unformatted, so placeholders such as {0} come back as written.
        /// </summary>
        public string GetStringByID(string id)
        {
            return GetString(id);
        }

        /// <summary>
        /// Fills the numbered placeholders in the looked-up template with the parameters in order.
        /// </summary>
        public string GetStringWithParameters(string id, params string[] parameters)
        {
            string template = GetString(id);

            try
            {
                // The string[] becomes string.Format's argument array through array covariance, so
                // parameters[0] fills {0}. For example, the template "Folder {0} missing" with
                // C:\x gives "Folder C:\x missing".
                return string.Format(template, parameters);
            }
            catch (System.Exception)
            {
                // Any exception returns the template unchanged, with its placeholders visible, so
                // callers never see a formatting error. An example is a FormatException when the
                // template uses {1} but only one parameter was given.
                return template;
            }
        }
    }
}
