/*
 * Provides a static logging front end for the web services. Each public Write method takes a lock
 * on the Log type, builds a message and sends it to LogRouter.Singleton with a numeric id and a
 * level. The overloads that take an id turn a LogIDs value into a fixed English template through
 * GetLogString. Some of them also fill the template's placeholders. All of them put a session
 * marker from GetCurrentSessionString in front of the text. Each entry is tagged with the Windows
 * account name from GetIdentityName, and each method catches the exceptions raised while building
 * or writing an entry, so a failed write just leaves no entry and the caller carries on.
 */
using System;
using System.Security.Principal;
using System.Threading;
using System.Web;
using AlnoLix.LogAPI;
using AlnoLix.Tools.Log;

namespace EvroLix.WebServices
{
    /// <summary>
    /// All methods call the LogRouter to write the information.
    /// The methods use several properties and methods of the onVision-Web-Service 
    /// to get all needed information.
    /// 
    /// In case of any error the methods catch an exception and simply do not write
    /// the information.
    /// 
    /// All methods are not reentrant, that means that there is no other thread allowed
    /// to use any method until the method has returned. It is realized by a lock on
    /// the type.
    /// </summary>
    public sealed class Log
    {
        #region Constant parameters
        // Data to read the resources from an EN file
        private const string ResourceIDPrefix = "Log_";
        private const string ConstantPrefix = "c_sLog_";
        /// <summary>
        /// Templates with placeholders such as {0} and {1} are filled only by the overloads that
        /// take parameters. The overloads without parameters write them with the braces left in the
        /// text.
        /// </summary>
        private const string c_sLog_CAPCtrlCallFunction = "Calling method {0} in ChangeAliasPasswordsControl.ascx.cs function {1}";
        private const string c_sLog_CAPCtrlEnterFunction = "Entering function {0} in ChangeAliasPasswordsControl.ascx.cs";
        private const string c_sLog_CAPCtrlError = "Error {0} in ChangeAliasPasswordsControl.ascx.cs function {1}";
        private const string c_sLog_CAPCtrlLeaveFunction = "Leaving function {0} in ChangeAliasPasswordsControl.ascx.cs";
        private const string c_sLog_CAPCtrlShowData = "Showing data in ChangeAliasPasswordsControl.ascx.cs function {0}";
        /// <summary>
        /// The {0} here receives the configuration text, which the written entry shows between the
        /// ^^ markers on either side.
        /// </summary>
        private const string c_sLog_ConfigurationFileContents = "Configuration file contents: ^^{0}^^";
        /// <summary>
        /// Verbatim string literal. It has no backslashes, so the @ prefix does not change the
        /// text, and the single quotes around {0} appear around whatever value is substituted.
        /// </summary>
        private const string c_sLog_ConfigurationFileLoadedSuccessfully = @"Configuration file loaded successfully from '{0}'";
        private const string c_sLog_COSCreateInstance = "Create instance of class COSWrapper";
        private const string c_sLog_COSCreateRoot = "Create root object for {0}";
        /// <summary>
        /// {0} receives whatever the caller passes as the connection result, turned into text by
        /// string.Format.
        /// </summary>
        private const string c_sLog_COSEndConnecting = "Connecting to Repository returns {0}";
        private const string c_sLog_COSError = "Error in class COSWrapper: {0}";
        private const string c_sLog_COSFoundCurrentCOS = "Found current used Repository: {0}";
        private const string c_sLog_COSFoundNoSsoProviderInfo = "Found no SsoProviderInformation object, null is returned";
        private const string c_sLog_COSFoundSsoProviderInfo = "Found SsoProviderInformation object: {0}";
        private const string c_sLog_COSGetAllProjects = "Get all projects for {0}";
        private const string c_sLog_COSGetAllReportCatalogs = "Get all report catalogs for {0}";
        private const string c_sLog_COSGetAllSsoProvider = "Get all Sso Provider for {0}";
        private const string c_sLog_COSGetCurrentCOS = "Get current used Repository";
        private const string c_sLog_COSGetFoundProject = "Found project {0}";
        private const string c_sLog_COSGetProjectByGuid = "Get project identified by {0}";
        private const string c_sLog_COSGetSsoProviderInfo = "Get current used SsoProviderInformation object for {0}";
        private const string c_sLog_COSLoginWithoutProvider = "Log on to Repository without using provider";
        private const string c_sLog_COSLoginWithProvider = "Log on to Repository with using provider";
        private const string c_sLog_COSLogout = "Logout to Repository";
        private const string c_sLog_COSStartConnecting = "Start connecting to current Repository";
        private const string c_sLog_CPCtrlSubmitClicked = "Calling ChangePasswords in ChangePasswordControl.ascx.cs";
        private const string c_sLog_CreateTitleBarButton = "Creating Image button {0} for titlebar";
        private const string c_sLog_DontShowStartReport = "Start report will not be used";
        private const string c_sLog_DontShowTree = "Report tree will not be shown";
        private const string c_sLog_EmptyChangeControlSelection = "Selection of a control has changed in empty.aspx.cs";
        private const string c_sLog_EmptyChangeCOSPassword = "Change password in empty.aspx.cs";
        private const string c_sLog_EmptyChangeDbAliasPasswords = "Change DB alias passwords in empty.aspx.cs";
        private const string c_sLog_EmptyChangePOVSelection = "POV selection has changed in empty.aspx.cs";
        private const string c_sLog_EmptyDirectLinkFailure = "Failure during execution of DirectLink in empty.aspx.cs";
        private const string c_sLog_EmptyExecuteButtonClick = "Execute ButtonClick operation in empty.aspx.cs";
        private const string c_sLog_EmptyExecuteDirectLink = "Execute DirectLink in empty.aspx.cs";
        private const string c_sLog_EmptyExecuteDoAction = "DoAction will be executed in empty.aspx.cs";
        private const string c_sLog_EmptyExecuteFinishJump = "Execute FinishJump operation in empty.aspx.cs";
        private const string c_sLog_EmptyExecuteGoBack = "Execute GoBack functionality in empty.aspx.cs Page_Load() function";
        private const string c_sLog_EmptyExecuteWriteBack = "Execute write back functionality in empty.aspx.cs Page_Load() function";
        private const string c_sLog_EmptyExportToExcel = "Performing export to excel in empty.aspx.cs";
        private const string c_sLog_EmptyHandleDynamicListView = "Handle dynamic list viw operation in empty.aspx.cs";
        private const string c_sLog_EmptyHandleError = "Handle Error in empty.aspx.cs";
        private const string c_sLog_EmptyLoadPdf = "Load Pdf in empty.aspx.cs Page_Load() function";
        private const string c_sLog_EmptyLoadReport = "Load report in empty.aspx.cs Page_Load() function";
        private const string c_sLog_EmptyLogout = "Performing Logout in empty.aspx.cs";
        private const string c_sLog_EmptyPreparePortalIntegration = "Prepare portal integration in empty.aspx.cs";
        /// <summary>
        /// Written through WriteInfo or WriteError with one parameter, the received command text
        /// replaces {0}. Through the overloads without parameters, the literal {0} stays in the
        /// entry.
        /// </summary>
        private const string c_sLog_EmptyReceiveUnknownCommand = "Received unkown command in empty.aspx.cs Page_Load() function: {0}";
        private const string c_sLog_EmptyRestart = "Performing Restart in empty.aspx.cs";
        private const string c_sLog_EmptySaveValuePortalIntegration = "Save value for the portal integration in empty.aspx.cs";
        private const string c_sLog_EmptyShowLoginControl = "Make LoginControl visible in empty.aspx.cs Page_Load() function";
        private const string c_sLog_EmptyShowPickListManagerResult = "Show result of pick list manager in empty.aspx.cs";
        private const string c_sLog_EmptyShowReport = "Show report {0} in empty.aspx.cs";
        private const string c_sLog_EmptyShutdown = "Performing Shutdown in empty.aspx.cs";
        private const string c_sLog_EmptyThrowError = "Following error is thrown in empty.aspx.cs: {0}";
        private const string c_sLog_EnableTitleBarForPdfLoad = "Enable title bar button for pdf load";
        private const string c_sLog_EnteringAddAuthenticationSystems = "Entering LoginControl.ascx.cs addAuthenticationSystems() function";
        private const string c_sLog_EnteringApplicationStart = "Entering Global.asax Application_Start() function";
        private const string c_sLog_EnteringDoConnect = "Entering LoginControl.ascx.cs doConnect() function";
        private const string c_sLog_EnteringEmptyPageLoad = "Entering empty.aspx.cs Page_Load() function";
        private const string c_sLog_EnteringFillProjects = "Entering LoginControl.ascx.cs fillProjects() function";
        private const string c_sLog_EnteringFillReportCatalogs = "Entering LoginControl.ascx.cs fillReportCatalogs() function";
        private const string c_sLog_EnteringLoginControlPageLoad = "Entering LoginControl.ascx.cs Page_Load() function";
        private const string c_sLog_EnteringOnAuthenticationSystemChanged = "Entering LoginControl.ascx.cs OnAuthenticationSystemChanged() function";
        private const string c_sLog_EnteringOnPasswordChanged = "Entering LoginControl.ascx.cs OnPasswordChanged() function";
        private const string c_sLog_EnteringOnProjectChanged = "Entering LoginControl.ascx.cs OnProjectChanged() function";
        private const string c_sLog_EnteringOnReportCatalogChanged = "Entering LoginControl.ascx.cs OnReportCatalogChanged() function";
        private const string c_sLog_EnteringOnRepositoryChanged = "Entering LoginControl.ascx.cs OnRepositoryChanged() function";
        private const string c_sLog_EnteringSessionStartFunction = "Entering Session_Start() function";
        private const string c_sLog_EnteringTitleBarPageLoad = "Entering titlebar.aspx.cs Page_Load() function";
        private const string c_sLog_EnteringTitlebarPdfLoad = "Entering titlebar.aspx.cs loadPDF() function";
        private const string c_sLog_ErrorCtrlDoReload = "Start reloading in ErrorControl.ascx.cs";
        private const string c_sLog_ErrorCtrlGetException = "Getting exceptiopn in ErrorControl.ascx.cs";
        private const string c_sLog_ErrorCtrlPageLoadEnter = "Entering Page_Load inErrorControl.ascx.cs";
        private const string c_sLog_ErrorCtrlPageLoadLeave = "Entering Page_Load in ErrorControl.ascx.cs";
        private const string c_sLog_ErrorCtrlShowException = "Showing exception in ErrorControl.ascx.cs";
        /// <summary>
        /// Verbatim string with no placeholder, so it comes out the same whichever overload writes
        /// it.
        /// </summary>
        private const string c_sLog_ErrorIISAnonymousAccessFailed = @"Error: Windows authentication is not defined, although the flag useWindowsAuthentication is set. Please check the authentication mode of the IIS.";
        /// <summary>
        /// Has two placeholders. GetLocalizedMessage already adds its own Session=... prefix, so an
        /// entry written with this id carries that prefix plus whatever the caller passes as the
        /// first argument.
        /// </summary>
        private const string c_sLog_Info = "Info from Session {0}: {1}";
        private const string c_sLog_InitiateLoadTree = "Initiating the loading of the report tree";
        private const string c_sLog_LeavingAddAuthenticationSystems = "Leaving LoginControl.ascx.cs addAuthenticationSystems() function";
        private const string c_sLog_LeavingApplicationStart = "Leaving Global.asax Application_Start() function";
        private const string c_sLog_LeavingDoConnect = "Leaving LoginControl.ascx.cs doConnect() function";
        private const string c_sLog_LeavingEmptyPageLoad = "Leaving empty.aspx.cs Page_Load() function";
        private const string c_sLog_LeavingFillProjects = "Leaving LoginControl.ascx.cs fillProjects() function";
        private const string c_sLog_LeavingFillReportCatalogs = "Leaving LoginControl.ascx.cs fillReportCatalogs() function";
        private const string c_sLog_LeavingLoginControlPageLoad = "Leaving LoginControl.ascx.cs Page_Load() function";
        private const string c_sLog_LeavingOnAuthenticationSystemChanged = "Leaving LoginControl.ascx.cs OnAuthenticationSystemChanged() function";
        private const string c_sLog_LeavingOnPasswordChanged = "Leaving LoginControl.ascx.cs OnPasswordChanged() function";
        private const string c_sLog_LeavingOnProjectChanged = "Leaving LoginControl.ascx.cs OnProjectChanged() function";
        private const string c_sLog_LeavingOnReportCatalogChanged = "Leaving LoginControl.ascx.cs OnReportCatalogChanged() function";
        private const string c_sLog_LeavingOnRepositoryChanged = "Leaving LoginControl.ascx.cs OnRepositoryChanged() function";
        private const string c_sLog_LeavingSessionStartFunction = "Leaving Session_Start() function";
        private const string c_sLog_LeavingTitleBarPageLoad = "Leaving titlebar.aspx.cs Page_Load() function";
        private const string c_sLog_LeavingTitlebarPdfLoad = "Leaving titlebar.aspx.cs loadPDF() function";
        private const string c_sLog_LoginCantConnectToCOS = "Cannot connect to Repository because of following reason: {0}";
        private const string c_sLog_LoginCantGetProject = "Cannot get project because of following reason: {0}";
        private const string c_sLog_LoginFail = "Log on fails. Please see information above.";
        private const string c_sLog_LoginPageLoadError = "Error in LoginControl.ascx.cs Page_Load() function: {0}";
        private const string c_sLog_LoginStart = "Log on process starts now.";
        private const string c_sLog_LoginSuccess = "Log on succeeded";
        private const string c_sLog_MISOVWEB_DocumentClass_Creation_Failed = "MISOVWEB DocumentClass creation failed!. This exception was thrown: {0}";
        private const string c_sLog_MISOVWEB_DocumentClass_Creation_Succeeded = "MISOVWEB DocumentClass creation succeeded.";
        private const string c_sLog_MISOVWEB_ReleaseCOMObject_Failed = "System.Runtime.InteropServices.Marshal.ReleaseComObject on MISOVWEB DocumentClass object failed!. This exception was thrown: {0}";
        private const string c_sLog_MISOVWEB_ReleaseCOMObject_Succeeded = "System.Runtime.InteropServices.Marshal.ReleaseComObject on MISOVWEB DocumentClass object succeeded.";
        private const string c_sLog_MISOVWEBCommandException = "MISOVWEB ExectueCommand threw this exception: {0}";
        private const string c_sLog_MISOVWEBCommandIsReceived = "The following MISOVWEB command is received: {0}";
        private const string c_sLog_MISOVWEBCommandIsSent = "The following MISOVWEB command is sent: {0}";
        /// <summary>
        /// Constant text with no placeholder. It is written unchanged after the session prefix.
        /// </summary>
        private const string c_sLog_NoCurrentProvider = "TORVODEXSessionVariables.Instance.CurrentProviders = null!!!";
        private const string c_sLog_PLMCancelClicked = "PickListManager.aspx.cs: Cancel clicked";
        private const string c_sLog_PLMCollapse = "PickListManager.aspx.cs: collapsing {0}";
        private const string c_sLog_PLMError = "Error in PickListManager.aspx.cs: {0}";
        private const string c_sLog_PLMExpand = "PickListManager.aspx.cs: expanding {0}";
        private const string c_sLog_PLMGetAttributeValue = "PickListManager.aspx.cs: getting attribute value";
        private const string c_sLog_PLMOKClicked = "PickListManager.aspx.cs: OK clicked}";
        private const string c_sLog_PLMReadQuerystring = "PickListManager.aspx.cs: reading querystring {0}";
        private const string c_sLog_PLMSearch = "PickListManager.aspx.cs: looking for items that contains {0}";
        private const string c_sLog_PLMSelect = "PickListManager.aspx.cs: selecting {0}";
        private const string c_sLog_PLMSelectAll = "PickListManager.aspx.cs: selecting all items";
        private const string c_sLog_PLMSelectionChanged = "PickListManager.aspx.cs: selection changed for {0}";
        private const string c_sLog_PLMSetData = "PickListManager.aspx.cs: setting data";
        private const string c_sLog_PLMShowInitialPickList = "PickListManager.aspx.cs: showing initial pick list";
        private const string c_sLog_PLMShowPickList = "PickListManager.aspx.cs: showing pick list";
        private const string c_sLog_PLMSortAsc = "PickListManager.aspx.cs: sorting ascending";
        private const string c_sLog_PLMSortDesc = "PickListManager.aspx.cs: sorting descending";
        private const string c_sLog_PLMStartCollapse = "PickListManager.aspx.cs: starting collapse operation for {0}";
        private const string c_sLog_PLMStartExpand = "PickListManager.aspx.cs: starting expand operation for {0}";
        private const string c_sLog_PLMStartSearch = "PickListManager.aspx.cs: starting search operation";
        private const string c_sLog_PLMStartSelect = "PickListManager.aspx.cs: starting select operation for {0}";
        private const string c_sLog_PLMUnselectAll = "PickListManager.aspx.cs: unselecting all items";
        /// <summary>
        /// {0} is filled by the caller's first parameter, independently of the session prefix that
        /// GetLocalizedMessage adds in front of the whole text.
        /// </summary>
        private const string c_sLog_Session_EnteringSessionEnd = "The session '{0}' is entering 'Session_End'";
        private const string c_sLog_SessionStartFunctionException = "The following exception was caught in Session_Start: {0}";
        private const string c_sLog_ShowStartReport = "Start report will be used: {0}";
        private const string c_sLog_ShowTree = "Report tree will be shown";
        private const string c_sLog_SuccessCtrlShowMessage = "Show success message in SuccessControl.ascx.cs";
        private const string c_sLog_SuPICallOnVisionWebServices = "exfm_starter.aspx.cs: calling onVision web services: {0}";
        private const string c_sLog_SuPICollectData = "exfm_starter.aspx.cs: collecting data";
        private const string c_sLog_SuPIConnectWebService = "exfm_starter.aspx.cs: connecting web services to get user name and password";
        private const string c_sLog_SuPICreateOVWSCall = "exfm_starter.aspx.cs: creating call to onVision web services";
        private const string c_sLog_SuPIError = "Error in exfm_starter.aspx.cs: {0}";
        private const string c_sLog_SuPIGetLoginName = "exfm_starter.aspx.cs: getting log on name";
        private const string c_sLog_SuPIGetPassword = "exfm_starter.aspx.cs: getting password";
        private const string c_sLog_TreeCtrlLoadTree = "Loading tree in RepositoryTreeControl.ascx.cs";
        private const string c_sLog_UsingAllCOS = "Using all registered Repositorys";
        private const string c_sLog_UsingUserDefinedCOS = "Using user defined Repository";
        private const string c_sLog_UsingUserDefinedProject = "Using user defined project";
        private const string c_sLog_UsingUserDefinedReportCatalog = "Using user defined report catalog";
        /// <summary>
        /// {0} takes the user name supplied by the caller through a parameterised overload.
        /// </summary>
        private const string c_sLog_CosWrapperChangePassword = "Have to change password for user {0}";
        private const string c_sLog_EmptyPageQueryString = "Empty.aspx Page_Load query string = {0}";
        private const string c_sLog_TitlebarPageQueryString = "titlebar.aspx Page_Load query string = {0}";
        private const string c_sLog_EmptySelectPickListManagerElement = "Select/Unselect element {0} in pick list manager (empty.aspx.cs)";
        private const string c_sLog_EmptyExecuteFinishAction = "Execute FinishAction operation in empty.aspx.cs";
        /// <summary>
        /// These start and ready pairs carry no placeholders. They are written the same whether or
        /// not parameters are passed, because string.Format ignores arguments the pattern does not
        /// use.
        /// </summary>
        private const string c_sLog_AddingDorverenSSOAuthenticationSystem = "Start with adding DorverenSSO provider";
        private const string c_sLog_AddingDorverenSSOAuthenticationSystemFinished = "Ready with adding DorverenSSO provider";
        private const string c_sLog_StartingAddingDorverenSSORepositories = "Start with adding Dorveren SSO repositories";
        private const string c_sLog_AddingDorverenSSORepositoriesFinished = "Ready with adding Dorveren SSO repositories";
        private const string c_sLog_AddingAllDorverenSSORepositories = "Start with adding all Dorveren SSO repositories";
        private const string c_sLog_AllDorverenSSORepositoriesAdded = "Ready with adding all Dorveren SSO repositories";
        private const string c_sLog_AddingAllProjectsForDorverenSSO = "Start with adding all project for an Dorveren SSO repository";
        private const string c_sLog_AllProjectsForDorverenSSOAdded = "Ready with adding all project for an Dorveren SSO repository";
        private const string c_sLog_AddingAllReportCatalogsForDorverenSSO = "Start with adding all report catalogs";
        private const string c_sLog_AllReportCatalogsForDorverenSSOAdded = "Ready with adding all report catalogs";

        // Web service messages 
        private const string c_sLog_WSObjectModelEnteredRequestRepositories = "Entered WSObjectModel.GetRepositories";
        /// <summary>
        /// Entry markers for the web service object model. Each has no placeholder and its own case
        /// in GetLogString.
        /// </summary>
        private const string c_sLog_WSObjectModelEnteredRequestProjects = "Entered WSObjectModel.GetProjects";
        private const string c_sLog_WSObjectModelEnteredRequestReportCatalogs = "Entered WSObjectModel.GetReportCatalogs";
        private const string c_sLog_WSObjectModelEnteredRequestReportRootRecursive = "Entered WSObjectModel.GetReportRootRecursive";
        private const string c_sLog_WSObjectModelEnteredRequestReportRoot = "Entered WSObjectModel.GetReportRoot";
        private const string c_sLog_WSObjectModelEnteredRequestReport = "Entered WSObjectModel.GetReportRoot";
        private const string c_sLog_WSObjectModelEnteredLogIn = "Entered WSObjectModel.GetLogIn";
        private const string c_sLog_WSObjectModelEnteredLogOut = "Entered WSObjectModel.GetLogOut";
        private const string c_sLog_WSObjectModelEnteredPrepareLogIn = "Entered WSObjectModel.PrepareLogIn";

        // Report tree handler
        private const string c_sLog_ReportTreeHandlerEnteredCtor = "Entered ReportTreeHandler.ctor";
        /// <summary>
        /// Entry markers for the report tree handler. Like the group above, they take no parameters
        /// and map one to one in GetLogString.
        /// </summary>
        private const string c_sLog_ReportTreeHandlerEnteredLoadRoot = "Entered ReportTreeHandler.LoadRoot";
        private const string c_sLog_ReportTreeHandlerEnteredLoad = "Entered ReportTreeHandler.Load";
        private const string c_sLog_ReportTreeHandlerEnteredSetupNode = "Entered ReportTreeHandler.SetupNode";
        private const string c_sLog_ReportTreeHandlerEnteredLoadSubNodes = "Entered ReportTreeHandler.LoadSubNodes";
        private const string c_sLog_ReportTreeHandlerEnteredLoadChildren = "Entered ReportTreeHandler.LoadChildren";
        private const string c_sLog_ReportTreeHandlerEnteredGetCulture = "Entered ReportTreeHandler.GetCulture";

        // Exceptions
        private const string c_sLog_WSObjectModelUserIsNotLoggedInException = "User is not logged in.";

        // Version
        private const string c_sLog_ShowVersion = "Version: {0}";

        #endregion // constant parameters


        #region Constructors and destructor

        // Prevent creation of an instance, because it is an utility class
        private Log()
        {
        }

        #endregion


        #region Message functions

        #region Timed message functions

        /// <summary>
        /// Hands the IDisposable from LogRouter.Singleton.WriteTime straight to the caller, or null
        /// if that call throws. The message is passed unchanged: there is no template lookup, no
        /// session prefix and no identity name on this path. A caller that wraps the result in a
        /// using statement copes with null, because C# skips Dispose for a null resource.
        /// </summary>
        public static IDisposable WriteTimed(LogIDs id, string message)
        {
            // This lock on typeof(Log) is the same one every other method here takes, so only one
            // thread at a time builds or writes an entry. It is released when the method returns,
            // before the caller disposes the returned object.
            lock (typeof(Log))
            {
                try
                {
                    // Casting to int passes the enum's underlying number, so the router receives
                    // the numeric id rather than the member name.
                    return LogRouter.Singleton.WriteTime((int)id, message);
                }
                catch(ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                    // Do not let an exception from the logging function get into the caller
                }

                // Reached only after one of the catches ran. For a thread abort the runtime raises
                // the exception again at the end of its catch block, so in practice only ordinary
                // failures return null here.
                return null;
            }
        }

        /// <summary>
        /// Works like the two-argument overload, but values go to WriteTime along with the message.
        /// This class does no formatting on this path, so how the values combine with the message
        /// is decided by the router.
        /// </summary>
        public static IDisposable WriteTimed(LogIDs id, string message, params object[] values)
        {
            // Same shared lock as the other methods, so a timed entry is never started while
            // another thread is writing.
            lock (typeof(Log))
            {
                try
                {
                    // values is passed through as the params array. An empty call site gives an
                    // empty array, not null.
                    return LogRouter.Singleton.WriteTime((int)id, message, values);
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                    // Do not let an exception from the logging function get into the caller
                }

                // Null tells the caller that no timed entry was started.
                return null;
            }
        }

        #endregion // Timed message functions


        #region Normal message functions

        /// <summary>
        /// Looks up the fixed template for logID, puts the session marker in front and writes it at
        /// LogLevelType.Error. This is the only method here that uses that level. Placeholders in
        /// the template stay unfilled because this overload takes no parameters.
        /// </summary>
        public static void WriteCriticalError(LogIDs logID)
        {
            // Shared lock. The helpers called below lock the same object again, which the owning
            // thread may do without blocking.
            lock (typeof(Log))
            {
                try
                {
                    // Arguments are evaluated left to right before Write runs: first the identity
                    // name, then the localized text. Both helpers catch their own failures, so an
                    // exception that reaches the catch here comes from LogRouter.Singleton or its
                    // Write call.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)logID, LogLevelType.Error, GetLocalizedMessage(logID));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes at LogLevelType.Warning, so its entries share that level with WriteWarning. Only
        /// WriteCriticalError uses LogLevelType.Error.
        /// </summary>
        public static void WriteError(LogIDs logID)
        {
            // Same type-wide lock as all other writers.
            lock (typeof(Log))
            {
                try
                {
                    // Any braces in the template are written literally, because
                    // GetLocalizedMessage(LogIDs) does not call string.Format.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)logID, LogLevelType.Warning, GetLocalizedMessage(logID));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Fills the template's placeholders from parameters in order. Example:
        /// LogIDs.LoginCantConnectToCOS with "timeout", in session abc with InstanceId 7, gives
        /// "Session=abc[7] Cannot connect to Repository because of following reason: timeout".
        /// </summary>
        public static void WriteError(LogIDs logID, params string[] parameters)
        {
            lock (typeof(Log))
            {
                try
                {
                    // If parameters has fewer entries than the highest placeholder needs,
                    // string.Format throws inside GetLocalizedMessage. The fallback text naming
                    // the id is then written instead, and it has no session prefix.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)logID, LogLevelType.Warning, GetLocalizedMessage(logID, parameters));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes the caller's text as it is, under the generic LogIDs.Error id at
        /// LogLevelType.Warning. Unlike WriteDebug(string), no session prefix is added, so the text
        /// alone does not tie the entry to a session.
        /// </summary>
        public static void WriteError(string message)
        {
            lock (typeof(Log))
            {
                try
                {
                    // The text is not run through string.Format, so braces in message cannot cause
                    // a format failure.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)LogIDs.Error, LogLevelType.Warning, message);
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes the fixed template for logID at LogLevelType.Warning.
        /// </summary>
        public static void WriteWarning(LogIDs logID)
        {
            // Same shared lock; WriteWarning and WriteError(LogIDs) build identical entries apart
            // from the id passed in.
            lock (typeof(Log))
            {
                try
                {
                    // Placeholders in the template stay literal, as in every overload without
                    // parameters.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)logID, LogLevelType.Warning, GetLocalizedMessage(logID));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes the template for logID at LogLevelType.Info, with the session prefix and without
        /// filling placeholders.
        /// </summary>
        public static void WriteInfo(LogIDs logID)
        {
            // Shared lock keeps this entry from interleaving with entries from other threads.
            lock (typeof(Log))
            {
                try
                {
                    // The identity name is read on the calling thread, so it reflects that
                    // thread's Windows identity at the moment of the call.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)logID, LogLevelType.Info, GetLocalizedMessage(logID));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The Info-level counterpart of WriteError(LogIDs, string[]). It takes the same formatting
        /// path and falls back the same way when formatting fails.
        /// </summary>
        public static void WriteInfo(LogIDs logID, params string[] parameters)
        {
            lock (typeof(Log))
            {
                try
                {
                    // An empty parameters array formats a template without placeholders unchanged.
                    // A template that has placeholders throws and gives the fallback text instead.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)logID, LogLevelType.Info, GetLocalizedMessage(logID, parameters));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes the template for logID at LogLevelType.Debug; braces are left unfilled.
        /// </summary>
        public static void WriteDebug(LogIDs logID)
        {
            lock (typeof(Log))
            {
                try
                {
                    // Same argument order as the other writers: identity first, then the localized
                    // text.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)logID, LogLevelType.Debug, GetLocalizedMessage(logID));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Skips the template lookup. The text goes out under LogIDs.Debug with only the session
        /// prefix in front, so braces in debugMessage are written literally and never cause a
        /// format failure.
        /// </summary>
        public static void WriteDebug(string debugMessage)
        {
            lock (typeof(Log))
            {
                try
                {
                    // string.Concat treats a null debugMessage as empty, so a null argument still
                    // produces an entry holding just the session prefix.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)LogIDs.Debug, LogLevelType.Debug, string.Concat(GetCurrentSessionString(), debugMessage));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The template for logID is not used at all. logID only sets the numeric id of the entry,
        /// and the text is the session prefix followed by debugMessage.
        /// </summary>
        public static void WriteDebug(LogIDs logID, string debugMessage)
        {
            lock (typeof(Log))
            {
                try
                {
                    // Differs from WriteDebug(string) only in the numeric id given to the router.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)logID, LogLevelType.Debug, string.Concat(GetCurrentSessionString(), debugMessage));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// This method retrieves the exception information of an exception and calls the corresponding WriteDebug(string)
        /// method.
        /// </summary>
        /// <param name="exception">Exception that should be sent to Log API</param>
        public static void WriteDebug(Exception exception)
        {
            // Same shared lock as every other writer.
            lock (typeof(Log))
            {
                try
                {
                    // Don't log thread abort exceptions.
                    if(exception is ThreadAbortException)
                    {
                        // Returning from inside the lock block still releases the monitor, so
                        // skipping a thread abort leaves the lock free.
                        return;
                    }

                    // exception.ToString() includes the type, message, stack trace and any inner
                    // exceptions. A null exception makes this call throw NullReferenceException,
                    // which the catch below swallows, so nothing is logged. The entry goes under
                    // LogIDs.ExceptionDebug.
                    LogRouter.Singleton.Write(Log.GetIdentityName(), (int)LogIDs.ExceptionDebug, LogLevelType.Debug, string.Concat(GetCurrentSessionString(), exception.ToString()));
                }
                catch (ThreadAbortException)
                {
                    // Don't do any logging, because of a thread abort.
                    // This runs in a simple managed thread context only.
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion // Normal write functions

        #endregion // Message functions


        #region Helper functions

        /// <summary>
        /// Builds the session prefix plus the raw template, leaving braces as written. Example:
        /// LoginSuccess in session abc with no InstanceId in the query string gives "Session=abc[-]
        /// Log on succeeded".
        /// </summary>
        private static string GetLocalizedMessage(LogIDs id)
        {
            // When called from a Write method, the thread already holds this lock. C# locks are
            // reentrant for the owning thread, so taking it again does not block.
            lock (typeof(Log))
            {
                // Both paths below assign this variable, so the empty initial value is never
                // returned.
                string sMessage = "";
                try
                {
                    sMessage = string.Concat(GetCurrentSessionString(), GetLogString(id));
                }
                catch (Exception)
                {
                    // The fallback has no session prefix. It names the enum member, or shows the
                    // bare number when the value is not a defined member.
                    sMessage = string.Format("No localized string resource with ID= '{0}'", id.ToString());
                }

                return sMessage;
            }
        }

        /// <summary>
        /// Formats the template with the caller's parameters and puts the session prefix in front.
        /// It is used by the WriteError and WriteInfo overloads that take parameters.
        /// </summary>
        private static string GetLocalizedMessage(LogIDs id, params string[] parameters)
        {
            lock (typeof(Log))
            {
                string sMessage = "";

                try
                {
                    // The pattern is fetched before the prefix, but only the pattern goes through
                    // string.Format.
                    string sMessagePattern = GetLogString(id);
                    // The prefix is added outside string.Format, so braces inside a session id or
                    // InstanceId value are never read as placeholders.
                    sMessage = GetCurrentSessionString();
                    // A string[] converts to object[] through array covariance, so each string
                    // fills one placeholder: {0} gets parameters[0] and {1} gets parameters[1].
                    // Extra entries are ignored, and a null array makes string.Format throw and
                    // leads to the fallback.
                    sMessage += string.Format(sMessagePattern, parameters);
                }
                catch (Exception)
                {
                    // Any formatting failure ends here, and the session prefix built above is
                    // discarded with it.
                    sMessage = string.Format("No localized string resource with ID= '{0}'", id.ToString());
                }

                // Returns either the formatted entry or the fallback. It never returns the empty
                // initial value.
                return sMessage;
            }
        }

        /// <summary>
        /// Returns "Session=&lt;session&gt;[&lt;instance&gt;] ", whose trailing space separates it
        /// from the message. Each part has its own markers: "?" when the HTTP context, request or
        /// session is absent, "!" when reading it throws, and "-" for a missing or empty InstanceId
        /// query value.
        /// </summary>
        private static string GetCurrentSessionString()
        {
            // Object locking
            lock (typeof(Log))
            {
                // "!!" survives only if the outer catch runs before the inner blocks have assigned
                // a marker.
                string instanceID = "!!";
                string sessionID = "!!";

                try
                {
                    // Get instance ID
                    try
                    {
                        // HttpContext.Current belongs to the current request thread. Outside a
                        // request, such as on a background thread, it is null and the "?" marker
                        // is used.
                        if (HttpContext.Current != null
                            && HttpContext.Current.Request != null
                            && HttpContext.Current.Request.QueryString != null)
                        {
                            // NameValueCollection.Get returns null when the key is absent, so both
                            // a missing and an empty InstanceId lead to "-".
                            var instanceIDString = HttpContext.Current.Request.QueryString.Get("InstanceId");

                            if (string.IsNullOrEmpty(instanceIDString))
                            {
                                // Example: a request without ?InstanceId=... in session abc yields
                                // "Session=abc[-] ".
                                instanceID = "-";
                            }
                            else
                            {
                                instanceID = instanceIDString;
                            }
                        }
                        else
                        {
                            instanceID = "?";
                        }
                    }
                    catch
                    {
                        // Reading Request can throw where ASP.NET does not allow it, as during
                        // Application_Start. The instance part then shows "!" while the session
                        // part is still tried separately.
                        instanceID = "!";
                    }

                    // Get session id
                    try
                    {
                        if (HttpContext.Current != null
                            && HttpContext.Current.Session != null)
                        {
                            // Session is null when no session state is available for the request.
                            // That case falls to the else branch and shows "?".
                            sessionID = HttpContext.Current.Session.SessionID;
                        }
                        else
                        {
                            sessionID = "?";
                        }
                    }
                    catch
                    {
                        // A failure here does not affect the instance marker already found, so the
                        // two parts can show different markers.
                        sessionID = "!";
                    }

                    // Return format
                    return string.Format("Session={0}[{1}] ", sessionID, instanceID);
                }
                catch (Exception)
                {
                    // Uses the same format as the normal return, with whatever markers were
                    // assigned before the failure.
                    return string.Format("Session={0}[{1}] ", sessionID, instanceID);
                }
            }
        }

        /// <summary>
        /// Returns single string containing the log entry for the passed LogIDs enum
        /// (logging and EXxml messages).
        /// </summary>
        /// <param name="id">ID for the requested string is probably string id of resource file</param>
        /// <returns>String containing text for logging</returns>
        private static string GetLogString(LogIDs id)
        {
            // Maps each LogIDs member to its constant. Members without a case fall out of the
            // switch to the fallback text at the end.
            switch (id)
            {
                // Login
                case LogIDs.LoginSuccess:
                    // Constant text; the session prefix is the only varying part of this entry.
                    return c_sLog_LoginSuccess;

                case LogIDs.LoginFail:
                    return c_sLog_LoginFail;

                // Application start
                case LogIDs.EnteringApplicationStart:
                    return c_sLog_EnteringApplicationStart;

                case LogIDs.ConfigurationFileLoadedSuccessfully:
                    // The template has a {0}. Through the overloads that take parameters it
                    // receives the first argument, otherwise it stays literal.
                    return c_sLog_ConfigurationFileLoadedSuccessfully;

                case LogIDs.LeavingApplicationStart:
                    return c_sLog_LeavingApplicationStart;
                
                case LogIDs.ConfigurationFileContents:
                    // Pairs with the ^^-enclosed template, so the first parameter is the
                    // configuration text.
                    return c_sLog_ConfigurationFileContents;

                // Command
                case LogIDs.MISOVWEBCommandIsSent:
                    return c_sLog_MISOVWEBCommandIsSent;

                case LogIDs.MISOVWEBCommandIsReceived:
                    return c_sLog_MISOVWEBCommandIsReceived;

                // Session start function
                case LogIDs.EnteringSessionStartFunction:
                    return c_sLog_EnteringSessionStartFunction;

                case LogIDs.LeavingSessionStartFunction:
                    return c_sLog_LeavingSessionStartFunction;

                case LogIDs.SessionStartFunctionException:
                    // The exception text is expected as the first string parameter, because the
                    // parameterised overloads accept only strings.
                    return c_sLog_SessionStartFunctionException;

                // Login control page load
                case LogIDs.LoginStart:
                    return c_sLog_LoginStart;

                case LogIDs.LoginPageLoadError:
                    return c_sLog_LoginPageLoadError;

                case LogIDs.LoginCantGetProjects:
                    // The LogIDs member is plural while the constant name is singular; the mapping
                    // is by this case, not by name.
                    return c_sLog_LoginCantGetProject;

                case LogIDs.EnteringLoginControlPageLoad:
                    return c_sLog_EnteringLoginControlPageLoad;

                case LogIDs.LeavingLoginControlPageLoad:
                    return c_sLog_LeavingLoginControlPageLoad;

                case LogIDs.UsingUserDefinedCOS:
                    return c_sLog_UsingUserDefinedCOS;

                case LogIDs.UsingUserDefinedProject:
                    return c_sLog_UsingUserDefinedProject;

                case LogIDs.UsingUserDefinedReportCatalog:
                    return c_sLog_UsingUserDefinedReportCatalog;

                case LogIDs.UsingAllCOS:
                    return c_sLog_UsingAllCOS;
                    
                // Login control event handler
                case LogIDs.EnteringOnRepositoryChanged:
                    return c_sLog_EnteringOnRepositoryChanged;

                case LogIDs.LeavingOnRepositoryChanged:
                    return c_sLog_LeavingOnRepositoryChanged;

                case LogIDs.EnteringOnAuthenticationSystemChanged:
                    return c_sLog_EnteringOnAuthenticationSystemChanged;

                case LogIDs.LeavingOnAuthenticationSystemChanged:
                    return c_sLog_LeavingOnAuthenticationSystemChanged;

                case LogIDs.EnteringOnProjectChanged:
                    return c_sLog_EnteringOnProjectChanged;

                case LogIDs.LeavingOnProjectChanged:
                    return c_sLog_LeavingOnProjectChanged;

                case LogIDs.EnteringOnReportCatalogChanged:
                    return c_sLog_EnteringOnReportCatalogChanged;

                case LogIDs.LeavingOnReportCatalogChanged:
                    return c_sLog_LeavingOnReportCatalogChanged;

                case LogIDs.EnteringOnPasswordChanged:
                    return c_sLog_EnteringOnPasswordChanged;

                case LogIDs.LeavingOnPasswordChanged:
                    return c_sLog_LeavingOnPasswordChanged;

                case LogIDs.ShowTree:
                    return c_sLog_ShowTree;

                case LogIDs.ShowStartReport:
                    return c_sLog_ShowStartReport;

                case LogIDs.DontShowTree:
                    return c_sLog_DontShowTree;

                case LogIDs.DontShowStartReport:
                    return c_sLog_DontShowStartReport;

                // Login control DoConnect() method
                case LogIDs.EnteringDoConnect:
                    return c_sLog_EnteringDoConnect;

                case LogIDs.LeavingDoConnect:
                    return c_sLog_LeavingDoConnect;

                // Login control FillProjects() method
                case LogIDs.EnteringFillProjects:
                    return c_sLog_EnteringFillProjects;

                case LogIDs.LeavingFillProjects:
                    return c_sLog_LeavingFillProjects;

                // Login control FillReportCatalogs() method
                case LogIDs.EnteringFillReportCatalogs:
                    return c_sLog_EnteringFillReportCatalogs;

                case LogIDs.LeavingFillReportCatalogs:
                    return c_sLog_LeavingFillReportCatalogs;

                case LogIDs.LoginCantConnectToCOS:
                    // Takes one parameter for the reason text; written without parameters, the {0}
                    // remains visible.
                    return c_sLog_LoginCantConnectToCOS;

                // Login control AddAuthenticationSystems() method
                case LogIDs.EnteringAddAuthenticationSystems:
                    return c_sLog_EnteringAddAuthenticationSystems;

                case LogIDs.LeavingAddAuthenticationSystems:
                    return c_sLog_LeavingAddAuthenticationSystems;

                // titlebar.aspx Page_Load page
                case LogIDs.EnteringTitleBarPageLoad:
                    return c_sLog_EnteringTitleBarPageLoad;

                case LogIDs.LeavingTitleBarPageLoad:
                    return c_sLog_LeavingTitleBarPageLoad;
                    
                case LogIDs.CreateTitleBarButton:
                    return c_sLog_CreateTitleBarButton;

                // titlebar.aspx loadPDF() method
                case LogIDs.EnteringTitlebarPdfLoad:
                    return c_sLog_EnteringTitlebarPdfLoad;

                case LogIDs.EnableTitleBarForPdfLoad:
                    return c_sLog_EnableTitleBarForPdfLoad;

                case LogIDs.LeavingTitlebarPdfLoad:
                    return c_sLog_LeavingTitlebarPdfLoad;

                // empty.aspx Page_Load page
                case LogIDs.EnteringEmptyPageLoad:
                    return c_sLog_EnteringEmptyPageLoad;

                case LogIDs.EmptyShowLoginControl:
                    return c_sLog_EmptyShowLoginControl;

                case LogIDs.EmptyLoadReport:
                    return c_sLog_EmptyLoadReport;

                case LogIDs.EmptyExecuteGoBack:
                    return c_sLog_EmptyExecuteGoBack;

                case LogIDs.EmptyLoadPdf:
                    return c_sLog_EmptyLoadPdf;

                case LogIDs.EmptyReceiveUnknownCommand:
                    // The unknown command is filled into {0} when passed as a parameter.
                    return c_sLog_EmptyReceiveUnknownCommand;

                case LogIDs.EmptyExecuteWriteBack:
                    return c_sLog_EmptyExecuteWriteBack;

                case LogIDs.LeavingEmptyPageLoad:
                    return c_sLog_LeavingEmptyPageLoad;

                case LogIDs.EmptyPreparePortalIntegration:
                    return c_sLog_EmptyPreparePortalIntegration;

                case LogIDs.EmptySaveValuePortalIntegration:
                    return c_sLog_EmptySaveValuePortalIntegration;

                case LogIDs.EmptyHandleError:
                    return c_sLog_EmptyHandleError;

                case LogIDs.EmptyExecuteDirectLink:
                    return c_sLog_EmptyExecuteDirectLink;

                case LogIDs.EmptyDirectLinkFailure:
                    return c_sLog_EmptyDirectLinkFailure;

                case LogIDs.EmptyShowReport:
                    return c_sLog_EmptyShowReport;

                case LogIDs.EmptyShowPickListManagerResult:
                    return c_sLog_EmptyShowPickListManagerResult;

                case LogIDs.EmptyThrowError:
                    // The error text fills {0}; without parameters the literal braces are written.
                    return c_sLog_EmptyThrowError;

                case LogIDs.EmptyHandleDynamicListView:
                    return c_sLog_EmptyHandleDynamicListView;

                case LogIDs.EmptyLogout:
                    return c_sLog_EmptyLogout;

                case LogIDs.EmptyShutdown:
                    return c_sLog_EmptyShutdown;

                case LogIDs.EmptyRestart:
                    return c_sLog_EmptyRestart;

                case LogIDs.EmptyChangePOVSelection:
                    return c_sLog_EmptyChangePOVSelection;

                case LogIDs.EmptyChangeControlSelection:
                    return c_sLog_EmptyChangeControlSelection;

                case LogIDs.EmptyExecuteDoAction:
                    return c_sLog_EmptyExecuteDoAction;

                case LogIDs.EmptyExecuteButtonClick:
                    return c_sLog_EmptyExecuteButtonClick;

                case LogIDs.EmptyExecuteFinishJump:
                    return c_sLog_EmptyExecuteFinishJump;

                case LogIDs.EmptyChangeCOSPassword:
                    return c_sLog_EmptyChangeCOSPassword;

                case LogIDs.EmptyChangeDbAliasPasswords:
                    return c_sLog_EmptyChangeDbAliasPasswords;

                case LogIDs.EmptyExportToExcel:
                    return c_sLog_EmptyExportToExcel;

                // CAPCtrl myMethod functions
                case LogIDs.CAPCtrlEnterFunction:
                    // The CAPCtrl templates take the function name, and some take a second value,
                    // in parameter order.
                    return c_sLog_CAPCtrlEnterFunction;
 
                case LogIDs.CAPCtrlLeaveFunction:
                    return c_sLog_CAPCtrlLeaveFunction;

                case LogIDs.CAPCtrlError:
                    return c_sLog_CAPCtrlError;

                case LogIDs.CAPCtrlCallFunction:
                    return c_sLog_CAPCtrlCallFunction;

                case LogIDs.CAPCtrlShowData:
                    return c_sLog_CAPCtrlShowData;
                
                // CPCtrl myMethod functions
                case LogIDs.CPCtrlSubmitClicked:
                    return c_sLog_CPCtrlSubmitClicked;

                // ErrorCtrl myMethod functions
                case LogIDs.ErrorCtrlPageLoadEnter:
                    return c_sLog_ErrorCtrlPageLoadEnter;

                case LogIDs.ErrorCtrlGetException:
                    return c_sLog_ErrorCtrlGetException;

                case LogIDs.ErrorCtrlShowException:
                    return c_sLog_ErrorCtrlShowException;

                case LogIDs.ErrorCtrlPageLoadLeave:
                    return c_sLog_ErrorCtrlPageLoadLeave;

                case LogIDs.ErrorCtrlDoReload:
                    return c_sLog_ErrorCtrlDoReload;

                // Success control
                case LogIDs.SuccessCtrlShowMessage:
                    return c_sLog_SuccessCtrlShowMessage;

                // Report tree
                case LogIDs.InitiateLoadTree:
                    return c_sLog_InitiateLoadTree;

                case LogIDs.TreeCtrlLoadTree:
                    return c_sLog_TreeCtrlLoadTree;

                // exfm_starter.aspx.cs
                case LogIDs.SuPICollectData:
                    return c_sLog_SuPICollectData;

                case LogIDs.SuPIError:
                    // The error text goes into {0} when passed as a parameter.
                    return c_sLog_SuPIError;

                case LogIDs.SuPIConnectWebService:
                    return c_sLog_SuPIConnectWebService;

                case LogIDs.SuPIGetLoginName:
                    return c_sLog_SuPIGetLoginName;

                case LogIDs.SuPIGetPassword:
                    return c_sLog_SuPIGetPassword;

                case LogIDs.SuPICreateOVWSCall:
                    return c_sLog_SuPICreateOVWSCall;

                case LogIDs.SuPICallOnVisionWebServices:
                    return c_sLog_SuPICallOnVisionWebServices;
                
                // PickListManager.aspx.cs

                case LogIDs.PLMReadQuerystring:
                    // The query string is passed in as the first parameter.
                    return c_sLog_PLMReadQuerystring;

                case LogIDs.PLMSetData:
                    return c_sLog_PLMSetData;

                case LogIDs.PLMStartExpand:
                    return c_sLog_PLMStartExpand;

                case LogIDs.PLMStartCollapse:
                    return c_sLog_PLMStartCollapse;

                case LogIDs.PLMStartSelect:
                    return c_sLog_PLMStartSelect;

                case LogIDs.PLMStartSearch:
                    return c_sLog_PLMStartSearch;

                case LogIDs.PLMShowInitialPickList:
                    return c_sLog_PLMShowInitialPickList;

                case LogIDs.PLMShowPickList:
                    return c_sLog_PLMShowPickList;

                case LogIDs.PLMGetAttributeValue:
                    return c_sLog_PLMGetAttributeValue;

                case LogIDs.PLMSelectAll:
                    return c_sLog_PLMSelectAll;

                case LogIDs.PLMUnselectAll:
                    return c_sLog_PLMUnselectAll;

                case LogIDs.PLMSelectionChanged:
                    return c_sLog_PLMSelectionChanged;

                case LogIDs.PLMExpand:
                    return c_sLog_PLMExpand;

                case LogIDs.PLMCollapse:
                    return c_sLog_PLMCollapse;

                case LogIDs.PLMSortDesc:
                    return c_sLog_PLMSortDesc;

                case LogIDs.PLMSortAsc:
                    return c_sLog_PLMSortAsc;

                case LogIDs.PLMSelect:
                    return c_sLog_PLMSelect;

                case LogIDs.PLMSearch:
                    return c_sLog_PLMSearch;

                case LogIDs.PLMOKClicked:
                    return c_sLog_PLMOKClicked;

                case LogIDs.PLMCancelClicked:
                    return c_sLog_PLMCancelClicked;

                case LogIDs.PLMError:
                    return c_sLog_PLMError;

                // Repositroy
                case LogIDs.COSError:
                    // Paired with the parameterised overloads, the COS templates take the
                    // repository or object text as their first parameter.
                    return c_sLog_COSError;

                case LogIDs.COSFoundCurrentCOS:
                    return c_sLog_COSFoundCurrentCOS;

                case LogIDs.COSGetSsoProviderInfo:
                    return c_sLog_COSGetSsoProviderInfo;

                case LogIDs.COSFoundSsoProviderInfo:
                    return c_sLog_COSFoundSsoProviderInfo;

                case LogIDs.COSFoundNoSsoProviderInfo:
                    return c_sLog_COSFoundNoSsoProviderInfo;

                case LogIDs.COSCreateInstance:
                    return c_sLog_COSCreateInstance;

                case LogIDs.COSStartConnecting:
                    return c_sLog_COSStartConnecting;

                case LogIDs.COSGetCurrentCOS:
                    return c_sLog_COSGetCurrentCOS;

                case LogIDs.COSCreateRoot:
                    return c_sLog_COSCreateRoot;

                case LogIDs.COSLoginWithProvider:
                    return c_sLog_COSLoginWithProvider;

                case LogIDs.COSLoginWithoutProvider:
                    return c_sLog_COSLoginWithoutProvider;

                case LogIDs.COSEndConnecting:
                    return c_sLog_COSEndConnecting;

                case LogIDs.COSLogout:
                    return c_sLog_COSLogout;

                case LogIDs.COSGetAllSsoProvider:
                    return c_sLog_COSGetAllSsoProvider;

                case LogIDs.COSGetAllProjects:
                    return c_sLog_COSGetAllProjects;

                case LogIDs.COSGetProjectByGuid:
                    return c_sLog_COSGetProjectByGuid;

                case LogIDs.COSGetFoundProject:
                    return c_sLog_COSGetFoundProject;

                case LogIDs.COSGetAllReportCatalogs:
                    return c_sLog_COSGetAllReportCatalogs;

                case LogIDs.ErrorIISAnonymousAccessFailed:
                    // The only template in this switch stored as a verbatim string. It has no
                    // placeholder.
                    return c_sLog_ErrorIISAnonymousAccessFailed;

                case LogIDs.MISOVWEB_DocumentClass_Creation_Succeeded:
                    return c_sLog_MISOVWEB_DocumentClass_Creation_Succeeded;

                case LogIDs.MISOVWEB_DocumentClass_Creation_Failed:
                    return c_sLog_MISOVWEB_DocumentClass_Creation_Failed;

                case LogIDs.MISOVWEB_ReleaseCOMObject_Succeeded:
                    return c_sLog_MISOVWEB_ReleaseCOMObject_Succeeded;

                case LogIDs.MISOVWEB_ReleaseCOMObject_Failed:
                    return c_sLog_MISOVWEB_ReleaseCOMObject_Failed;

                case LogIDs.Session_EnteringSessionEnd:
                    return c_sLog_Session_EnteringSessionEnd;

                case LogIDs.Info:
                    // Carries its own {0} and {1}, filled in parameter order after the automatic
                    // session prefix.
                    return c_sLog_Info;

                case LogIDs.MISOVWEBCommandException:
                    return c_sLog_MISOVWEBCommandException;

                case LogIDs.NoCurrentProvider:
                    return c_sLog_NoCurrentProvider;

                case LogIDs.CosWrapperChangePassword:
                    // {0} is the user name given by the caller.
                    return c_sLog_CosWrapperChangePassword;

                case LogIDs.EmptyPageQueryString:
                    return c_sLog_EmptyPageQueryString;

                case LogIDs.TitlebarPageQueryString:
                    return c_sLog_TitlebarPageQueryString;

                case LogIDs.EmptySelectPickListManagerElement:
                    return c_sLog_EmptySelectPickListManagerElement;

                case LogIDs.EmptyExecuteFinishAction:
                    return c_sLog_EmptyExecuteFinishAction;

                // LoadTree feature - web services
                case LogIDs.AddingDorverenSSOAuthenticationSystem:
                    // The following start and ready ids all map to constant texts without
                    // placeholders.
                    return c_sLog_AddingDorverenSSOAuthenticationSystem;
                case LogIDs.AddingDorverenSSOAuthenticationSystemFinished:
                    return c_sLog_AddingDorverenSSOAuthenticationSystemFinished;
                case LogIDs.StartingAddingDorverenSSORepositories:
                    return c_sLog_StartingAddingDorverenSSORepositories;
                case LogIDs.AddingDorverenSSORepositoriesFinished:
                    return c_sLog_AddingDorverenSSORepositoriesFinished;
                case LogIDs.AddingAllDorverenSSORepositories:
                    return c_sLog_AddingAllDorverenSSORepositories;
                case LogIDs.AllDorverenSSORepositoriesAdded:
                    return c_sLog_AllDorverenSSORepositoriesAdded;
                case LogIDs.AddingAllProjectsForDorverenSSO:
                    return c_sLog_AddingAllProjectsForDorverenSSO;
                case LogIDs.AllProjectsForDorverenSSOAdded:
                    return c_sLog_AllProjectsForDorverenSSOAdded;
                case LogIDs.AddingAllReportCatalogsForDorverenSSO:
                    return c_sLog_AddingAllReportCatalogsForDorverenSSO;
                case LogIDs.AllReportCatalogsForDorverenSSOAdded:
                    return c_sLog_AllReportCatalogsForDorverenSSOAdded;

                // Web services
                case LogIDs.WSObjectModelEnteredRequestRepositories:
                    // Each web service entry marker maps to its own constant; none takes
                    // parameters.
                    return c_sLog_WSObjectModelEnteredRequestRepositories;
                case LogIDs.WSObjectModelEnteredRequestProjects:
                    return c_sLog_WSObjectModelEnteredRequestProjects;
                case LogIDs.WSObjectModelEnteredRequestReportCatalogs:
                    return c_sLog_WSObjectModelEnteredRequestReportCatalogs;
                case LogIDs.WSObjectModelEnteredRequestReportRootRecursive:
                    return c_sLog_WSObjectModelEnteredRequestReportRootRecursive;
                case LogIDs.WSObjectModelEnteredRequestReportRoot:
                    return c_sLog_WSObjectModelEnteredRequestReportRoot;
                case LogIDs.WSObjectModelEnteredRequestReport:
                    return c_sLog_WSObjectModelEnteredRequestReport;
                case LogIDs.WSObjectModelEnteredLogIn:
                    return c_sLog_WSObjectModelEnteredLogIn;
                case LogIDs.WSObjectModelEnteredLogOut:
                    return c_sLog_WSObjectModelEnteredLogOut;
                case LogIDs.WSObjectModelEnteredPrepareLogIn:
                    return c_sLog_WSObjectModelEnteredPrepareLogIn;
                case LogIDs.WSObjectModelUserIsNotLoggedInException:
                    // Returned like any other template, so it is written with the session prefix
                    // at whatever level the chosen Write method uses.
                    return c_sLog_WSObjectModelUserIsNotLoggedInException;

                // Report tree handler
                case LogIDs.ReportTreeHandlerEnteredCtor:
                    // Report tree handler markers, one case per constant.
                    return c_sLog_ReportTreeHandlerEnteredCtor;
                case LogIDs.ReportTreeHandlerEnteredLoadRoot:
                    return c_sLog_ReportTreeHandlerEnteredLoadRoot;
                case LogIDs.ReportTreeHandlerEnteredLoad:
                    return c_sLog_ReportTreeHandlerEnteredLoad;
                case LogIDs.ReportTreeHandlerEnteredSetupNode:
                    return c_sLog_ReportTreeHandlerEnteredSetupNode;
                case LogIDs.ReportTreeHandlerEnteredLoadSubNodes:
                    return c_sLog_ReportTreeHandlerEnteredLoadSubNodes;
                case LogIDs.ReportTreeHandlerEnteredLoadChildren:
                    return c_sLog_ReportTreeHandlerEnteredLoadChildren;
                case LogIDs.ReportTreeHandlerEnteredGetCulture:
                    return c_sLog_ReportTreeHandlerEnteredGetCulture;

                // Version
                case LogIDs.ShowVersion:
                    // {0} receives the version text from the first parameter.
                    return c_sLog_ShowVersion;
            }

            // GetLocalizedMessage puts the session marker in front of this text, unlike its own
            // fallbacks. A value with no defined member name, such as a cast number, is shown as
            // that number.
            return string.Format("No localized string resource with ID= '{0}'", id.ToString());
        }

        private static string GetIdentityName()
        {
            try
            {
                // WindowsIdentity.GetCurrent() reads the thread's token each time it is called, so
                // the name can change between calls when impersonation starts or ends.
                return WindowsIdentity.GetCurrent().Name;
            }
            catch (Exception)
            {
                // Lets the entry still be written with "?" when the identity cannot be read.
                return "?";
            }
        }

        #endregion // Helper functions
    }
}
