/*
 * Keeps one user session's connection state and turns each web request into a command object from
 * the Commands namespace, runs it, and maps the outcome to files, return values and exceptions.
 * Nearly every public method builds a command, sets its InstanceId, calls Execute and then passes
 * the command to HandleExecuteCommandResult. That call throws on an error status and records any
 * report GUID. Report HTML that comes back is written to a per-session file in the shared working
 * folder, and its relative name is stored in CurrentReportFileName. A direct-link login runs
 * SetCosData, MakeContextUrl, SetProperties, SetLoginSessionVariables, DoLogin and
 * SetUserRegionalSettings in that order, and logout closes the instances in the session's
 * validInstances list and puts the fields back to the "Still unknown" values that
 * IsAlreadyLoggedOut checks. Real path, web path, working folder and the login counter are static,
 * so every constructed connector overwrites the paths seen by all sessions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Collections.Specialized;
using System.Web.Security;
using System.Web.Services;
using AlnoLix.LogAPI;
using EvroLix.WebServices.Application.Classes;
using AlnoLix.Tree;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;
using EvroLix.WebServices.Services;
using EvroLix.WebServices.Services.Credentials;
using ICredentialsFactory = EvroLix.WebServices.Services.Credentials.ICredentialsFactory;
using EltaNor.WindowsSecurity;
using EvroLix.WebServices.Application;

namespace EvroLix.WebServices
{
    /// <summary>
    /// This is the interface between onVision in .Net and the onVision OLEDB driver.
    /// </summary>
    /// 
    public class TORVODEXConnector
    {

        /// <summary>
        /// Suffix of every report HTML file that WriteHtmlIntoFile creates. The full name joins
        /// session ID, instance ID and timestamp with underscores, e.g.
        /// abc_1_142530123_report.html.
        /// </summary>
        private const string S_TORVODEX_ONVISION_REPORT_FILE_TAIL = "_report.html";

        private const string S_TORVODEX_ONVISION_CMD_CONTEXT_DATA = "ContextData";
        private const string S_TORVODEX_ONVISION_CMD_LOGIN = "Login";
        private const string S_TORVODEX_ONVISION_CMD_INFO_TREE = "InfoTree";
        private const string S_TORVODEX_ONVISION_CMD_LOAD_REPORT = "LoadReport";
        private const string S_TORVODEX_ONVISION_CMD_LOAD_REPORTSPECIAL = "LoadReportSpecial";
        private const string S_TORVODEX_ONVISION_CMD_ACT_INFO_POV_TREE = "ActInfoPovTree";
        private const string S_TORVODEX_ONVISION_CMD_ACT_INFO_LV_TREE = "ActInfoLvTree";
        private const string S_TORVODEX_ONVISION_CMD_GENERAL = "General";
        private const string S_TORVODEX_ONVISION_CMD_POV_SELECTION_CHANGE = "PovSelChange";
        private const string S_TORVODEX_ONVISION_CMD_LV_SELECTION_CHANGE = "ListViewSelChange";
        private const string S_TORVODEX_ONVISION_CMD_DRILL_JUMP = "DrillJump";
        private const string S_TORVODEX_ONVISION_CMD_DRILL_DOWN = "DrillDown";   
        private const string S_TORVODEX_ONVISION_CMD_BUTTON_CLICK = "ButtonClick";
        private const string S_TORVODEX_ONVISION_CMD_GET_DATABASES = "GetDatabases";
        private const string S_TORVODEX_ONVISION_CMD_CHANGE_ALIAS_PASSWORDS = "ChangeAliasPasswords";
        private const string S_TORVODEX_ONVISION_CMD_SET_DATABASES = "SetDatabases";
        private const string S_TORVODEX_ONVISION_CMD_CHANGE_TMP_ALIAS_PWDS = "ChangeTmpAliasPasswords";
        private const string S_TORVODEX_ONVISION_CMD_CHANGE_PASSWORD = "ChangePassword";
        private const string S_TORVODEX_ONVISION_CMD_WRITE_BACK = "WriteBack";
        private const string S_TORVODEX_ONVISION_CMD_GET_FAILED_CONN = "GetFailedConnections";
        private const string S_TORVODEX_ONVISION_CMD_PICKLIST_MEMBER_CHANGE = "PickListMemberChange";
        private const string S_TORVODEX_ONVISION_CMD_PICKLIST_MEMBER_COLLAPSE = "PickListMemberCollapse";
        private const string S_TORVODEX_ONVISION_CMD_PICKLIST_MEMBER_EXPAND = "PickListMemberExpand";
        private const string S_TORVODEX_ONVISION_CMD_FINISHJUMP_CLICK = "FinishJump";
        private const string S_TORVODEX_ONVISION_CMD_EXPORT_TO_EXCEL = "ExportToExcel";
        private const string S_TORVODEX_ONVISION_CMD_GET_PL_ATTRIBUTES = "GetPickListAttributes";
        private const string S_TORVODEX_ONVISION_CMD_PL_GET_ALL_ELEMENTS = "PickListGetAllElements";
        private const string S_TORVODEX_ONVISION_CMD_PL_EXPAND_ELEMENT_BY_NAME = "PickListExpandElementByName";
        private const string S_TORVODEX_ONVISION_CMD_PL_COLLAPSE_ELEMENT_BY_NAME = "PickListCollapseElementByName";
        private const string S_TORVODEX_ONVISION_CMD_PL_SELECT_ELEMENT_BY_NAME = "PickListSelectElementByName";
        private const string S_TORVODEX_ONVISION_CMD_PL_UNSELECT_ELEMENT_BY_NAME = "PickListDeSelectElementByName";
        private const string S_TORVODEX_ONVISION_CMD_PL_SELECT_ALL = "PickListSelectAll";
        private const string S_TORVODEX_ONVISION_CMD_PL_UNSELECT_ALL = "PickListDeSelectAll";
        private const string S_TORVODEX_ONVISION_CMD_PL_SORT = "PickListSort";
        private const string S_TORVODEX_ONVISION_CMD_PL_SEARCH = "PickListSearch";
        private const string S_TORVODEX_ONVISION_CMD_PL_SET_PICKED_ELEMENTS = "PickListSetPickedElementsInToList";
        private const string S_TORVODEX_ONVISION_CMD_PL_CANCEL = "PickListCancel";
        private const string S_TORVODEX_ONVISION_CMD_REGINALSETTINGS = "RegionalSettings";

        /// <summary>
        /// Folder name under the application's real path where report, PDF and export files go. The
        /// constructor appends it to RealPath, and the export methods build ./temp/ relative links
        /// that must match it.
        /// </summary>
        public const string Const_WorkingFolder = "temp";
        private const string _DEFAULT_INSTANCE_ID = "1";

        // Internal symbolic strings
        private const string c_strUnknown = "Unknown";
        /// <summary>
        /// Basic
        /// </summary>
        private const string c_strBasic = "Basic";
        /// <summary>
        /// Bpa
        /// </summary>
        private const string c_strDecisionWare = "DecisionWare";
        /// <summary>
        /// Windows
        /// </summary>
        private const string c_strWindows = "Windows";
        /// <summary>
        /// Kerberos
        /// </summary>
        private const string c_strKerberos = "Kerberos";
        /// <summary>
        /// Http
        /// </summary>
        private const string c_strHttp = "Http";

        /// <summary>
        /// String for working path is located in interface-function for session timeout handling.
        /// This method takes no input params and has no result.
        /// It needs to be static and global, so it must be located here.
        /// This static variable must be loaded in constructor
        /// </summary>
        private static string m_strWorkingFolderPath = "";

        // Internal variables
        /// <summary>
        /// decimal point representation 
        /// </summary>
        private string sDecimal;

        /// <summary>
        /// format representation 
        /// </summary>
        private string sDate;

        /// <summary>
        /// time format representation 
        /// </summary>
        private string sTime;

        /// <summary>
        /// list separator
        /// </summary>
        private string sList;

        /// <summary>
        /// thousand separator
        /// </summary>
        private string sThousand;

        /// <summary>
        /// short date
        /// </summary>
        private string sShortDate;

        /// <summary> 
        /// label describing the regional settings language 
        /// </summary>
        private string sLanguage;

        /// <summary>
        /// ISO format for representing currency 
        /// </summary>
        private string sCurrency;

        /// <summary>
        /// the lead zero for values => 0 or >=100 
        /// </summary>
        private bool bLzero;

        /// <summary>
        /// label for representing number of digits behind comma, range 0 to 5  
        /// </summary>
        private int iDigits;

        /// <summary>
        /// label indicating how the currency is placed
        /// </summary>
        private int iCurrency;

        /// <summary>
        /// label indicating how the time is placed, range 0 to 6 
        /// </summary>
        private int iTime;

        /// <summary>
        /// the lead zero for values hh:mm00 &lt; 10:00 
        /// </summary>
        private bool bTLzero;

        /// <summary>
        /// the used measure system: 0 = SI; 1 = Imperial; 2 = US 
        /// </summary>
        private int iMeasure;

        /// <summary>
        /// the timeshift if server and client do not use the same timezone 
        /// </summary>
        private double dTimeshift;
        /// <summary>
        /// Process-wide count of logins, shared by every session. DoLogin raises it, and only
        /// IncrementSessionCount and DecrementSessionCount change it, both under
        /// s_refSessionCountLock.
        /// </summary>
        private static int m_SessionCount = 0;
        /// <summary>
        /// Lock object for m_SessionCount, so that concurrent requests from different sessions do
        /// not lose increments or decrements.
        /// </summary>
        private static object s_refSessionCountLock = new object();
        /// <summary>
        /// Prefix of every temp file name this connector writes, so that files of different
        /// sessions in the shared working folder get different names. LogOut also builds its
        /// cleanup pattern from it.
        /// </summary>
        private string m_SessionID;
        /// <summary>
        /// Holds "Still unknown" until DoLogin sets the repository name. IsAlreadyLoggedOut and
        /// SetConnectionData treat that placeholder as not logged in.
        /// </summary>
        private string m_Repository;
        /// <summary>
        /// Set to an empty string by SetUseNTAuthentication. MakeContextUrl and SetProperties fill
        /// it only when NT authentication is off, and a non-NT logout sets it back to null, which
        /// IsAlreadyLoggedOut reads as logged out.
        /// </summary>
        private string m_User;
        /// <summary>
        /// getUserName prefers this name over m_User when NT authentication is on and this value is
        /// not empty.
        /// </summary>
        private string m_DisplayUser;
        /// <summary>
        /// Stored by SetProperties only when NT authentication is off.
        /// IsUserLoggedInWhileDirectLink compares a link's loginPassword against it to decide
        /// whether the link needs a new login.
        /// </summary>
        private string m_Password;
        /// <summary>
        /// Backs isUserLogedIn. GetRepositorySettings sets it after a successful settings load, and
        /// LogoutForLastInstance clears it in its finally block even when closing the instances
        /// fails.
        /// </summary>
        private bool m_UserLoginState;
        private int m_Job_Number;
        /// <summary>
        /// necessarry because it could be, that the user does not choose a report in his
        /// report tree, but a cellsheet or directlink is loaded into the session. Then the
        /// write back has no session to run and can not avoid multiple logins.
        /// </summary>
        public bool isExeStarted;
        /// <summary>
        /// Static physical application path with backslashes turned into slashes. Every constructor
        /// call overwrites it, and all sessions share it.
        /// </summary>
        private static string m_RealPath;
        /// <summary>
        /// Static virtual application path with a trailing slash, taken from APPL_MD_PATH by
        /// getWebPath and sent with the context data in MakeContextUrl.
        /// </summary>
        private static string m_WebUrl;

        /// <summary>
        /// this variable tells us whether the BrowserType has been initialized with the actual value.
        /// </summary>
        private bool m_browserTypeInitialized = false;
        /// <summary>
        /// Browser code such as MSIE;6.0; or NS;5; built by getBrowserType and sent to the server
        /// in MakeContextUrl.
        /// </summary>
        private string m_BrowserType;
        /// <summary>
        /// Used only while setStartUpValues parses the settings XML. It is set to null afterwards
        /// and again when the report tree reloads.
        /// </summary>
        private XmlDocument m_Xml_CurrentResult;
        /// <summary>
        /// Updated by HandleExecuteCommandResult whenever a successful command returns a non-empty
        /// report GUID. loadPDF falls back to it when no GUID is passed.
        /// </summary>
        private string m_CurrentReportGUID;
        /// <summary>
        /// Relative name of the last HTML file written for the current report. Methods set it to
        /// null before or during a command, so a failed call leaves no file name from the previous
        /// report.
        /// </summary>
        private string m_CurrentReportFileName;
        /// <summary>
        /// Copied from the HTTP user's IsAuthenticated flag. When it is true, user name and
        /// password from forms and links are not stored and getUserName returns the NT user fields.
        /// </summary>
        private bool m_UseNTAuthentication;

        /// <summary>
        /// Upper-cased language passed to the constructor. Culture starts as the same value.
        /// </summary>
        private string m_selectedLanguage;
        /// <summary>
        /// Whether the client shows the report tree. Construction and logout reset it to true, and
        /// the show_tree value read by setStartUpValues overwrites it.
        /// </summary>
        public bool showTree;
        /// <summary>
        /// Start report identifier from the login settings XML, cut to its last 36 characters. Null
        /// means no start report and is part of the logged-out state that IsAlreadyLoggedOut
        /// checks.
        /// </summary>
        private string m_StartReport = "";
        /// <summary>
        /// Project and report catalog name of the current login. Like m_Repository, they hold
        /// "Still unknown" while logged out, and DoLogin sets them before its command runs.
        /// </summary>
        private string m_ProjectName;
        private string m_ReportCatalogName;
        /// <summary>
        /// Last user-facing error text. It is set from login failures, settings failures and the
        /// onVisionInfo text of pick-list results, and cleared at the start of DoLogin.
        /// </summary>
        private string m_LastErrorText;
        /// <summary>
        /// Provider GUID string stored by SetProperties. It is sent with the database-listing
        /// commands, and SetConnectionData fills it from the session variables when it still holds
        /// the placeholder.
        /// </summary>
        private string m_AuthenticationSystemGuid;
        /// <summary>
        /// Provider name stored by SetCosData. IsUserLoggedInWhileDirectLink compares a link's
        /// loginAuthSys against it.
        /// </summary>
        private string m_AuthenticationSystemName;
        private string m_Culture;
        private System.Globalization.CultureInfo m_ciReportLanguage;

        /// <summary>
        /// Settings for the repository, project and catalog, looked up by GetRepositorySettings.
        /// SetUserRegionalSettings reads it, so it must be set first.
        /// </summary>
        private RepositorySettings m_refRepositorySettings;

        /// <summary>
        /// Result of the last GetPickListAllElements call, read from the isinverted element of that
        /// call's XML.
        /// </summary>
        private bool m_bPickListHierarchyIsInverted = false;
        
        #region properties

        public static int SessionCount
        {
            get { return m_SessionCount; }
        }

        /// <summary>
        /// the instance id used when no instance id is given
        /// </summary>
        public static string DEFAULT_INSTANCE_ID
        {
            // Always "1". GetInstanceIdForDirectLink uses it when a link gives no instance, or
            // gives a non-numeric one other than new.
            get { return "1"; }
        }

        public string selectedLanguage
        {
            get
            {
                return m_selectedLanguage;
            }
        }

        public string Culture
        {
            get { return m_Culture; }
        }

        // Resources Strings _ Helper Class to safely retrieve strings from resources
        internal System.Globalization.CultureInfo ReportLanguage
        {
            get { return m_ciReportLanguage; }
            set { m_ciReportLanguage = value; }
        }

        /// <summary>
        /// The current report GUID. This variable gets filled after every call of any action that
        /// calculates and loads a new report to the cellsheet.
        /// This variable will let us recalculate a report if the session is suddenly timed out.
        /// </summary>
        public string CurrentReportGUID
        {
            get { return m_CurrentReportGUID; }
            set { m_CurrentReportGUID = value; }
        }

        /// <summary>
        /// The current report file name. This variable is needed for TORVODEXTreeView to know which report to open.
        /// </summary>
        public string CurrentReportFileName
        {
            get { return m_CurrentReportFileName; }
            internal set { m_CurrentReportFileName = value; }
        }

        /// <summary>
        /// The user name. This is needed in the Standzalone Report Server for managing
        /// schedules in the report book filter screens.
        /// </summary>
        public string User
        {
            get { return m_User; }
            set { m_User = value; }
        }

        /// <summary>
        /// The working folder path for temporary files.
        /// </summary>
        public string WorkingFolderPath
        {
            get { return m_strWorkingFolderPath; }
        }

        /// <summary>
        /// The user display name for OLAP output.
        /// </summary>
        public string DisplayUser
        {
            get { return m_DisplayUser; }
            set { m_DisplayUser = value; }
        }

        /// <summary>
        /// Session Key is got by the calling class and must be given
        /// with each call of the library, because we have no session variables.
        /// Ones a session is logged in, every new call will get a new sessionID.
        /// </summary>
        public string SessionID
        {
            get { return m_SessionID; }
            set { m_SessionID = value; }
        }

        public string Repository
        {
            get { return m_Repository; }
        }

        /// <summary>
        /// This variable is useful when we are using NT Authentication and we should not sniff the login page!
        /// </summary>
        public bool useNTAuthentication
        {
            get { return m_UseNTAuthentication; }
        }

        /// <summary>
        /// make avaliable the information whether user is already login
        /// </summary>
        public bool isUserLogedIn
        {
            get { return m_UserLoginState; }
            set { m_UserLoginState = value; }
        }

        public string RealPath
        {
            get { return m_RealPath; }
        }

        public string WebPath
        {
            get { return m_WebUrl; }
        }


        public string ReportCatalogName
        {
            get { return m_ReportCatalogName; }
            set { m_ReportCatalogName = value; }
        }


        public string ProjectName
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }

        public string LastErrorText
        {
            get { return m_LastErrorText; }
        }

        public string AuthenticationSystemGuid
        {
            get { return m_AuthenticationSystemGuid; }
        }

        /// <summary>
        /// repository settings
        /// </summary>
        public RepositorySettings RepositorySettings
        {
            get { return m_refRepositorySettings; }
            set { m_refRepositorySettings = value; }
        }

        /// <summary>
        /// returns the ID of the start report
        /// </summary>
        public string StartReport
        {
            get
            {
                return m_StartReport;
            }
        }

        /// <summary>
        /// returns the ID of the start report without its path
        /// </summary>
        public string StartReportWithOutPath
        {
            // Strips everything up to and including the last backslash, e.g. reports\Sales\Q1
            // gives Q1. A value without a backslash, a null value or an empty value comes back
            // unchanged.
            get
            {
                string startReport = StartReport;

                if (!string.IsNullOrEmpty(startReport))
                {
                    int position = startReport.LastIndexOf("\\");
                    if (position >= 0)
                    {
                        startReport = startReport.Substring(position + 1);
                    }
                }

                return startReport;
            }
        }

        /// <summary>
        ///  Get the Browser type for further interaction with the client
        /// </summary>
        public string BrowserType(NameValueCollection serverVariables)
        {
            // Recomputes only while no non-empty user agent has been seen, because getBrowserType
            // sets m_browserTypeInitialized only in that case. The constructor has already made
            // one attempt.
            if (!m_browserTypeInitialized)
                m_BrowserType = getBrowserType(serverVariables);

            return m_BrowserType;
        }

        public bool PickListHierarchyIsInverted
        {
            get { return m_bPickListHierarchyIsInverted; }
        }

        #endregion properties

        #region constructors

        /// <summary>
        /// Initial constructor, called on any new CellSheet or Report Startup.
        /// </summary>
        /// <param name="sessionID"></param>
        public TORVODEXConnector(string sessionID, NameValueCollection serverVariables, string currentLanguage)
        {
            // Any failure here is logged and rethrown, so no half-built connector reaches the
            // caller. Examples are a null currentLanguage or a missing server variable.
            try
            {
                m_SessionID = sessionID;
                m_Repository = "Still unknown";
                m_User = null;
                m_Password = null;
                m_Job_Number = 0;

                // RealPath and the working folder are static, so this overwrites the paths every
                // other session sees. The folder path is RealPath plus temp with no separator
                // added, so it depends on RealPath ending in a slash.
                m_RealPath = getRealPath(serverVariables);
                m_strWorkingFolderPath = m_RealPath + TORVODEXConnector.Const_WorkingFolder;

                // Reads the browser code once at construction. Later calls to BrowserType reuse it
                // unless no user agent was present here.
                m_BrowserType = getBrowserType(serverVariables);
                // getWebPath throws when APPL_MD_PATH is absent, and that exception ends
                // construction through the catch below.
                m_WebUrl = getWebPath(serverVariables);

                // Start report, report GUID and report file name all start as null, which is part
                // of the state IsAlreadyLoggedOut reads as logged out.
                m_StartReport = null;
                m_CurrentReportGUID = null;
                m_CurrentReportFileName = null;
                showTree = true;

                // The user counts as logged in only after GetRepositorySettings succeeds.
                m_UserLoginState = false;

                // Runs after m_User was set to null and replaces it with an empty string. With NT
                // authentication off, IsAlreadyLoggedOut therefore reads a new connector as logged
                // in until a logout sets m_User back to null.
                SetUseNTAuthentication();
                // ToUpper on a null language throws, and the catch logs and rethrows that
                // exception.
                m_selectedLanguage = (currentLanguage).ToUpper();
                m_ReportCatalogName = "Still unknown";
                m_ProjectName = "Still unknown";
                m_LastErrorText = string.Empty;
                m_AuthenticationSystemGuid = "Still unkown";
                m_Culture = m_selectedLanguage;
                // keepSessionCommand sends nothing until MakeContextUrl sets this flag.
                this.isExeStarted = false;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw ex;
            }
        }

        public TORVODEXConnector()
        {
        }
        #endregion constructors

        /// <summary>
        /// Tells us whether the user is logged in via NT authentication
        /// </summary>
        private void SetUseNTAuthentication()
        {
            // Needs HttpContext.Current with a user. Both user name fields are cleared whatever
            // the authentication result.
            m_UseNTAuthentication = HttpContext.Current.User.Identity.IsAuthenticated;
            m_User = string.Empty;
            m_DisplayUser = string.Empty;
        }

        #region methods

        /// <summary>
        /// Sends the context data of the web application to the server and marks the server as started.
        /// </summary>
        /// <param name="loginName"></param>
        /// <param name="loginTimeout"></param>
        /// <param name="instanceId"></param>
        public void MakeContextUrl(string loginName, string loginTimeout, string instanceId)
        {
            try
            {
                // A null login name is rejected before anything is sent to the server.
                if (loginName == null)
                    throw new TORVODEXException();

                // Under NT authentication the login name is ignored, and m_User keeps what the NT
                // setup left in it.
                if (!m_UseNTAuthentication)
                    m_User = loginName;

                // Sends the web path, real path, browser code, the ASP.NET session timeout and the
                // LCID of the resource culture.
                Commands.ContextDataCommand command = new Commands.ContextDataCommand(m_WebUrl, m_RealPath, m_BrowserType, HttpContext.Current.Session.Timeout, Resources.Strings.Culture.LCID);
                command.Execute();
                this.HandleExecuteCommandResult(command);
                // Set only after the command succeeded. keepSessionCommand checks it, and logout
                // clears it again.
                this.isExeStarted = true;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        /// <summary>
        /// Logs in to the given project and report catalog with the ticket of the repository connection.
        /// </summary>
        public void DoLogin(string loginRepository, string loginProjectName, string loginProjectGUID, string loginReportCatalogName, string loginReportCatalogGUID, string instanceID, COSWrapper objCos)
        {
            // The names are stored before the command runs, so they are set even when the login
            // fails.
            m_Repository = loginRepository;
            m_ProjectName = loginProjectName;
            m_ReportCatalogName = loginReportCatalogName;

            // Logs in with the ticket held by objCos rather than with a user name and password.
            Commands.LoginWithTicketCommand command = new Commands.LoginWithTicketCommand(objCos.Ticket, loginProjectGUID, loginReportCatalogGUID);
            // Cleared so that text from an earlier failure does not survive a successful login.
            m_LastErrorText = string.Empty;
            string settingsXml = string.Empty;

            try
            {
                Commands.CommandStatus status;
                // settingsXml receives the settings XML even when the status is an error, so the
                // catch for database failures below can still apply it.
                command.Execute(out settingsXml, out status);
                this.HandleExecuteCommandResult(command);
                // Counted only after HandleExecuteCommandResult found no error, or in the
                // database-failure branch below.
                IncrementSessionCount();
            }
            catch (LoginCannotConnectToDBException ex)
            {
                // A database connection failure still counts the session and applies start-up
                // values and repository settings. The session state is then set up although the
                // exception still reaches the caller.
                Log.WriteDebug(ex);
                IncrementSessionCount();
                setStartUpValues(settingsXml);
                GetRepositorySettings(loginRepository, loginProjectName, loginReportCatalogName);
                throw;
            }
            catch (TORVODEXException ex)
            {
                // Other command failures keep the user message in LastErrorText and flag
                // showChangeAliasPasswords on the caught exception. A wrapped TORVODEXException is
                // then thrown.
                Log.WriteDebug(ex);
                m_LastErrorText = ex.getUserMessage();
                ex.showChangeAliasPasswords = true;
                throw new TORVODEXException(ex, true);
            }

            // Order matters here: start-up values first fill m_StartReport and showTree, then
            // GetRepositorySettings marks the user logged in.
            setStartUpValues(settingsXml);
            GetRepositorySettings(loginRepository, loginProjectName, loginReportCatalogName);
        }

        /// <summary>
        /// Loads the settings of the repository, project and report catalog the user is logged in to.
        /// </summary>
        public void GetRepositorySettings(string loginRepository, string loginProjectName, string loginReportCatalogName)
        {
            // Application-wide cache of settings objects. When it is absent, the settings command
            // still runs and the user is marked logged in, but m_refRepositorySettings keeps its
            // previous value.
            RepositorySettingsCollection settingsCollection = HttpContext.Current.Application["RepositorySettingsCollection"] as RepositorySettingsCollection;
            string settingsXml;
            Commands.RepositorySettingsCommand command = new Commands.RepositorySettingsCommand(HttpContext.Current.Session.Timeout);

            // Any status other than Success, including a warning, leads to the error path below.
            if (command.Execute(out settingsXml) == Commands.CommandStatus.Success)
            {
                // Cache key, e.g. Main/Sales/Standard for repository Main, project Sales and
                // catalog Standard.
                string settingsKey = loginRepository + "/" + loginProjectName + "/" + loginReportCatalogName;
                if (settingsCollection != null)
                    m_refRepositorySettings = settingsCollection.GetRepositorySettings(settingsKey, settingsXml);

                // Only a successful settings load marks the user logged in.
                isUserLogedIn = true;
                return;
            }

            // The command's error description becomes LastErrorText and the message of the thrown
            // exception.
            m_LastErrorText = command.ErrorDescription;
            throw new TORVODEXException(m_LastErrorText);
        }

        /// <summary>
        /// Sends the regional settings of the client, if the repository settings ask for them.
        /// </summary>
        /// <param name="instanceId"></param>
        public void SetUserRegionalSettings(string instanceId)
        {
            // Needs RepositorySettings from GetRepositorySettings and the regional fields from
            // SetProperties. A null RepositorySettings throws here.
            if (this.RepositorySettings.UseClientRegionalSettings)
            {
                // Passes all fifteen regional fields, in the order the command's constructor takes
                // them.
                Commands.RegionalSettingsCommand command = new Commands.RegionalSettingsCommand(sDecimal, sDate, sTime, sList, sThousand, sShortDate, sLanguage, sCurrency, bLzero, iDigits, iCurrency, iTime, bTLzero, iMeasure, dTimeshift);
                try
                {
                    command.Execute();
                    this.HandleExecuteCommandResult(command);
                }
                catch (TORVODEXException ex)
                {
                    // Command failures are rethrown wrapped with the flag set to true, the same
                    // wrapping DoLogin uses.
                    throw new TORVODEXException(ex, true);
                }
            }
        }

        /// <summary>
        /// Sets the login data and the regional settings of the user.
        /// </summary>
        public void SetProperties(string loginName, string loginPassword, string loginAuthSysGuid, string hNumber, string hDate, string hCurrency, string hArray, string hTimeshift, System.Globalization.CultureInfo cultureInfo)
        {
            // Under NT authentication the form's name and password are not stored.
            if (!m_UseNTAuthentication)
            {
                m_User = loginName;
                m_Password = loginPassword;
            }
            m_AuthenticationSystemGuid = loginAuthSysGuid;

            try
            {
                // The decimal separator is the character after the first 4 in hNumber, e.g. "1.4,"
                // gives ",". Without a 4, IndexOf gives -1 and the first character is taken. Only
                // a null hNumber, or a 4 in the last position, throws and falls back to the
                // culture.
                sDecimal = hNumber.Substring(hNumber.IndexOf("4", StringComparison.Ordinal) + 1, 1);
            }
            catch
            {
                sDecimal = cultureInfo.NumberFormat.NumberDecimalSeparator;
            }

            try
            {
                // The thousand separator uses the same scheme after the first 1, e.g. "1.4," gives
                // ".".
                sThousand = hNumber.Substring(hNumber.IndexOf("1", StringComparison.Ordinal) + 1, 1);
            }
            catch
            {
                sThousand = cultureInfo.NumberFormat.NumberGroupSeparator;
            }
            // A 2 in the thousand position becomes an empty separator.
            if (sThousand == "2")
                sThousand = "";

            try
            {
                // The list separator is the second character of hArray, e.g. "x;" gives ";". A
                // null value or one shorter than two characters falls back to the culture's list
                // separator.
                sList = hArray.Substring(1, 1);
            }
            catch
            {
                sList = cultureInfo.TextInfo.ListSeparator;
            }

            try
            {
                // These fields come from cultureInfo alone. A failure here is only logged and
                // leaves the remaining fields as they were.
                sDate = cultureInfo.DateTimeFormat.DateSeparator;
                sTime = cultureInfo.DateTimeFormat.TimeSeparator;
                sShortDate = cultureInfo.DateTimeFormat.ShortDatePattern;
                sLanguage = cultureInfo.ThreeLetterISOLanguageName;
                sCurrency = cultureInfo.NumberFormat.CurrencySymbol;
                iDigits = cultureInfo.NumberFormat.NumberDecimalDigits;
                iCurrency = cultureInfo.NumberFormat.CurrencyPositivePattern;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
            }

            try
            {
                // Parses with a dot as decimal separator whatever the server culture, e.g. "1.5"
                // gives 1.5. A null value gives 0 through Convert, and empty or non-numeric text
                // gives 0 through the catch.
                NumberFormatInfo numberFormat = new NumberFormatInfo();
                numberFormat.NumberDecimalSeparator = ".";
                dTimeshift = Convert.ToDouble(hTimeshift, numberFormat);
            }
            catch
            {
                dTimeshift = 0d;
            }

            // These fields get fixed values whatever the client sends: leading zero on, time
            // format 3, no time leading zero and measure system 0.
            bLzero = true;
            iTime = 3;
            bTLzero = false;
            iMeasure = 0;
        }

        /// <summary>
        /// Stores the login data in the session variables.
        /// </summary>
        public void SetLoginSessionVariables(string userName, string password, string repository, Guid providerGuid, string projectName, string projectGuid, string catalogName, string catalogGuid)
        {
            // The provider-specific factory builds credentials from provider GUID, user name and
            // password, and they are stored in the session with the other login data.
            ICredentialsFactory credentialsFactory = ServiceLocator.Instance.GetService<ICredentialsFactory>();
            TORVODEXSessionVariables.Instance.Credentials = credentialsFactory.CreateCredentials(providerGuid, userName, password);
            TORVODEXSessionVariables.Instance.LoginRepository = repository;
            TORVODEXSessionVariables.Instance.LoginProviderGUID = providerGuid.ToString();
            TORVODEXSessionVariables.Instance.LoginProjectName = projectName;
            TORVODEXSessionVariables.Instance.LoginProjectGUID = projectGuid;
            TORVODEXSessionVariables.Instance.LoginReportCatalogName = catalogName;
            TORVODEXSessionVariables.Instance.LoginReportCatalogGUID = catalogGuid;

            bool canAdministerSchedules = false;
            // The catalog list is fetched outside the try, so failures of that call reach the
            // caller. Below, the chosen catalog's CanAdministerSchedules flag is copied; a GUID
            // that does not parse, or no matching catalog, leaves it false.
            List<CosReportCatalog> cosReportCatalogs = TORVODEXSessionVariables.Instance.CurrentCOSWrapper.getCosReportCatalogsByProjectGuid(projectName, projectGuid);
            try
            {
                Guid catalogId = Guid.Parse(catalogGuid);
                foreach (CosReportCatalog cosReportCatalog in cosReportCatalogs)
                {
                    if (cosReportCatalog.ID == catalogId)
                    {
                        canAdministerSchedules = cosReportCatalog.CanAdministerSchedules;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
            }

            TORVODEXSessionVariables.Instance.LoginReportCatalogCanAdministerScheduledTasks = canAdministerSchedules;
        }

        /// <summary>
        /// Returns repository names list
        /// </summary>
        /// <returns></returns>
        public List<string> getRepositoryNames(COSWrapper cosWrapper, string providerGUID)
        {
            // The names come from one of three sources, in order of precedence: a configured
            // custom list, all registrations in the repository configuration when no provider GUID
            // is given, or the repositories for that provider.
            List<string> result = new List<string>();

            try
            {
                // H-031636  Multi repository support for MISOVWEB
                if (WebServicesEnvironment.Singleton.WSSettings.LoadRepositoryListFromXML)
                {
                    foreach (string i in WebServicesEnvironment.Singleton.WSSettings.CustomRepositoryList)
                        result.Add(i);
                }
                else if (string.IsNullOrEmpty(providerGUID))
                {
                    // Used only when no provider GUID is given. Each entry's ToString is taken as
                    // its name.
                    ArrayList repositories = GetRepositories(cosWrapper);
                    foreach (object repo in repositories)
                        result.Add(repo.ToString());
                }
                else
                    result = cosWrapper.GetRepositories(providerGUID);
            }
            catch (XmlException xmlE)
            {
                // Only XML errors are converted to TORVODEXException; other exceptions propagate
                // unchanged.
                Log.WriteDebug( xmlE);
                throw new TORVODEXException(xmlE.ToString());
            }

            // The list is sorted after every source, so callers always get the names in default
            // string order.
            result.Sort();
            return result;
        }

        /// <summary>
        /// Returns repository name only after analyizing "commonobjectstorename" element in onVision.xml file
        /// </summary>
        /// <returns></returns>
        public string getRepository()
        {
            string result = "";
            try
            {
                // Reads the configured common object store name. XML errors become
                // TORVODEXException.
                result = WebServicesEnvironment.Singleton.WSSettings.CommonObjectStoreName;
            }
            catch (XmlException xmlE)
            {
                Log.WriteDebug(xmlE);
                throw new TORVODEXException(xmlE.ToString());
            }
            return result;
        }//getRepository

        /// <summary> 
        /// loadStartReport is called, because the user (re)started the onVision JavaApplet. 
        /// This will load a report to be shown in the cellsheet.
        /// </summary>
        public string loadStartReport(string InstanceId)
        {
            string sRelativeReportFileName;

            // Returns null without contacting the server when no start report is set.
            if (m_StartReport != null && m_StartReport.Length > 0)
            {
                try
                {
                    // Loads by unique name only, with an empty GUID.
                    sRelativeReportFileName = loadReport(string.Empty, this.m_StartReport, InstanceId);
                }
                catch (CannotLoadReportException ex2)
                {
                    // Clearing m_StartReport stops the next call from retrying the same failing
                    // report. The caller gets CannotLoadStartReportException instead.
                    Log.WriteDebug( ex2);
                    //H-041087 reset start report to avoid loop
                    m_StartReport = string.Empty;

                    throw new CannotLoadStartReportException();

                }
                catch (GeneralExecuteCommandException ex)
                {
                    Log.WriteDebug(ex);
                    // A general command error is handled like a load failure: the start report is
                    // cleared and CannotLoadStartReportException is thrown.
                    m_StartReport = string.Empty;
                    throw new CannotLoadStartReportException();
                }
                catch (TORVODEXException ex)
                {
                    // A TORVODEX failure logs out every instance, because an empty instance id
                    // takes the full logout path in LogOut. The exception is then marked to show a
                    // reload button.
                    Log.WriteDebug(ex);
                    LogOut("");
                    ex.showReloadButton = true;
                    throw ex;
                }
                catch (Exception ex)
                {
                    Log.WriteDebug(ex);
                    m_StartReport = string.Empty;
                    // Any other failure also clears the start report and is reported as
                    // CannotLoadStartReportException.
                    throw new CannotLoadStartReportException();
                }
            }
            else
            {
                return null;
            }
            return sRelativeReportFileName;
        }

        /// <summary>
        /// This method loades a new report tree
        /// </summary>
        /// <param name="instanceId"></param>
        public void LoadRepositoryTree(string instanceId)
        {
            try
            {
                // Reloads the tree held in the session and drops any parsed settings document.
                TORVODEXSessionVariables.Instance.LodReportTree.Load();
                m_Xml_CurrentResult = null;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }
        //loadRepositoryTree()

        /// <summary> 
        /// This loadReport is called for the start report and for each report chosen in the tree.
        /// </summary>
        public string loadReport(string ReportGuid, string ReportUniqueName, string InstanceId)
        {
            try
            {
                string sRelativeHtmlFileName = string.Empty;

                // A new report starts with the cell-refresh flag and the save-dialog write-back
                // flag cleared in the session.
                TORVODEXSessionVariables.Instance.CellRefreshExecuted = false;
                TORVODEXSessionVariables.Instance.WriteBackBySaveDialogExecuted = false;

                Commands.LoadReportCommand command = new Commands.LoadReportCommand(ReportGuid, ReportUniqueName);
                command.InstanceId = InstanceId;
                // Cleared before running, so a failed load leaves no file name from the previous
                // report.
                this.CurrentReportFileName = null;

                string reportCommandResult = string.Empty;

                // Command errors surface in HandleExecuteCommandResult, and the report GUID of a
                // successful load is recorded there.
                command.Execute(out reportCommandResult);
                this.HandleExecuteCommandResult(command);

                try
                {
                    // A failure to write the file is reported as CannotLoadReportException with
                    // the report GUID, separate from the command errors raised just above.
                    sRelativeHtmlFileName = WriteHtmlIntoFile(reportCommandResult, InstanceId);
                    CurrentReportFileName = sRelativeHtmlFileName;
                }
                catch (Exception ex)
                {
                    Log.WriteDebug(ex);
                    throw new CannotLoadReportException(ReportGuid);
                }

                return (sRelativeHtmlFileName);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw ex;
            }
        }

        #region Render Report
        public string RenderReport(string RenderInfo, bool IsIWB, string LastCell, string Direction, string InstanceId)
        {
            try
            {
                // LastCell and Direction go to the command together with the render info.
                Commands.RenderReportCommand command = new Commands.RenderReportCommand(RenderInfo, LastCell, Direction);
                command.InstanceId = InstanceId;
                string sRelativeHtmlFileName = string.Empty;
                string reportCommandResult = string.Empty;

                command.Execute(out reportCommandResult);
                // Cleared after Execute but before the status check, so an error status leaves
                // CurrentReportFileName null.
                this.CurrentReportFileName = null;
                this.HandleExecuteCommandResult(command);

                try
                {
                    // The rendered result replaces the current report file.
                    sRelativeHtmlFileName = WriteHtmlIntoFile(reportCommandResult, InstanceId);
                    CurrentReportFileName = sRelativeHtmlFileName;
                }
                catch (Exception ex)
                {
                    Log.WriteDebug(ex);
                    throw new CannotLoadReportException(sRelativeHtmlFileName);
                }

                return (sRelativeHtmlFileName);
            }
            catch (GeneralExecuteCommandException ex)
            {
                Log.WriteDebug(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw ex;
            }
        }

        public string RenderRefreshedCells(string RenderInfo, string InstanceId)
        {
            try
            {
                // Uses the single-argument command and returns the command's raw output instead of
                // writing a file, so CurrentReportFileName keeps its value.
                Commands.RenderReportCommand command = new Commands.RenderReportCommand(RenderInfo);
                command.InstanceId = InstanceId;
                string reportCommandResult = string.Empty;

                command.Execute(out reportCommandResult);
                this.HandleExecuteCommandResult(command);

                return (reportCommandResult);
            }
            catch (GeneralExecuteCommandException ex)
            {
                Log.WriteDebug(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw ex;
            }
        }

        #endregion

        public WSDataProvider.DataSources GetBusinessDatabases(string InstanceId)
        {

            try
            {
                // The user name sent is empty unless NT authentication is on; see getUserName.
                WebServices.Commands.GetDatabasesCommand command = new WebServices.Commands.GetDatabasesCommand(this.m_AuthenticationSystemGuid, this.getUserName(), this.m_ProjectName, this.m_ReportCatalogName);
                XmlDocument cmdResult = new XmlDocument();
                string strResult = string.Empty;
                WebServices.Commands.CommandStatus status = WebServices.Commands.CommandStatus.None;

                // status is filled by the command, but success is decided only by
                // HandleExecuteCommandResult.
                command.Execute(out strResult, out status);
                string errors = this.HandleExecuteCommandResult(command);
                if (errors.Length == 0)
                    errors = "<nodata/>";

                // The result string is deserialized into DataSources. A failure to load it is
                // reported as CannotGetBusinessDatabasesException through the general catch.
                return WSDataProvider.XmlObject.Load<WSDataProvider.DataSources>(strResult);
            }
            catch (TORVODEXException misex)
            {
                Log.WriteDebug(misex);
                throw new CannotGetBusinessDatabasesException(misex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw new CannotGetBusinessDatabasesException(ex.Message);
            }
        }
        public WSDataProvider.DataSources GetFailedConnections(string InstanceId)
        {

            try
            {
                // Follows the same pattern as GetBusinessDatabases, with a command that lists
                // failed connections and its own wrapping exception.
                WebServices.Commands.GetFailedConnectionsCommand command = new WebServices.Commands.GetFailedConnectionsCommand(this.m_AuthenticationSystemGuid, this.getUserName(), this.m_ProjectName, this.m_ReportCatalogName);
                string strResult = string.Empty;
                command.Execute(out strResult);
                string errors = this.HandleExecuteCommandResult(command);
                if (errors.Length == 0)
                    errors = "<nodata/>";

                return WSDataProvider.XmlObject.Load<WSDataProvider.DataSources>(strResult);
            }
            catch (TORVODEXException misex)
            {
                Log.WriteDebug(misex);
                throw new CannotGetFailedDatabasesException(misex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw new CannotGetFailedDatabasesException(ex.Message);
            }
        }

        /// <summary>
        /// changePassword the user executes a report, and has a expired password. The TORVODEXClient calls this
        /// function with information of the old password and the new password 
        /// </summary>
        /// <param name="OldPassword"></param>
        /// <param name="NewPassword"></param>
        /// <param name="ConfirmedPassword"></param>
        /// <param name="InstanceId"></param>
        public void changePassword(string OldPassword, string NewPassword, string ConfirmedPassword, string InstanceId)
        {
            try
            {
                // ConfirmedPassword goes to the server as given, and no comparison with
                // NewPassword happens here.
                Commands.ChangePasswordCommand command = new Commands.ChangePasswordCommand(this.m_ProjectName, this.m_ReportCatalogName, OldPassword, NewPassword, ConfirmedPassword);

                command.Execute();
                // A server-side rejection surfaces from this call and is reported as
                // CannotChangePasswordException with the user message.
                this.HandleExecuteCommandResult(command);
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                throw new CannotChangePasswordException(ex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                throw new CannotChangePasswordException(ex.Message);
            }
        }
        /// <summary>
        /// Sets the BusinessDatabasesCollection 
        /// </summary>
        /// <param name="dataSources"></param>
        /// <param name="InstanceId"></param>
        public void SetDatabases(WSDataProvider.DataSources dataSources, string InstanceId)
        {
            try
            {
                // Sends the edited data sources for the current project and catalog.
                WebServices.Commands.SetDatabasesCommand command = new WebServices.Commands.SetDatabasesCommand(this.m_ProjectName, this.m_ReportCatalogName, dataSources);
                command.Execute();
                this.HandleExecuteCommandResult(command);
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                throw new CannotChangeBusinessDatabasePasswordsException(ex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                throw new CannotChangeBusinessDatabasePasswordsException(ex.Message);
            }
        }

        /// <summary>
        /// expandCollapseNode
        /// </summary>
        /// <param name="caller"></param>
        /// <param name="close"></param>
        /// <param name="InstanceId"></param>
        /// <param name="ListViewName"></param>
        /// <param name="ElementNumber"></param>
        /// <returns></returns>
        public string expandCollapseNode(string caller, bool close, string ListViewName, string ElementNumber, string InstanceId)
        {
            try
            {
                string xmlRvalue = string.Empty;
                Commands.CommandStatus status = Commands.CommandStatus.Error;
                Commands.InstanceDependantCommand command = null;

                // Exactly "POV" picks the point-of-view tree command. Any other caller, null
                // included, uses the list-view tree command.
                if (caller == "POV")
                {
                    // close sends the close action, otherwise open is sent.
                    command = new Commands.ActInfoPovTreeCommand(ListViewName, ElementNumber, close ? "close" : "open");
                }
                else
                {
                    command = new Commands.ActInfoLvTreeCommand(ListViewName, ElementNumber, close ? "close" : "open");
                }
                command.InstanceId = InstanceId;
                command.Execute(out xmlRvalue, out status);
                this.HandleExecuteCommandResult(command);
                // Returns the command's XML as it is, and no file is written.
                return xmlRvalue;
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                throw new CannotExpandCollapseNodeException(ex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw new CannotExpandCollapseNodeException(ex.Message);
            }
        }

        /// <summary>
        /// LogOut the user wants to logout with ther onVision reporting java client
        /// </summary>
        /// <param name="InstanceId"></param>
        public void LogOut(string InstanceId)
        {
            // A pending avoided second login absorbs exactly one LogOut call with a null instance
            // id and resets the flag. An empty string does not take this path.
            if (TORVODEXSessionVariables.Instance.SecondLoginAvoided && InstanceId == null)
            {
                TORVODEXSessionVariables.Instance.SecondLoginAvoided = false;
                return;
            }

            // Passes the working folder with a trailing slash and the pattern _session_instance to
            // the temp-file cleanup. With an empty instance id the pattern is _session_.
            WebServices.Application.Classes.Util.RemovePrefixFromTempFiles(
                TORVODEXConnector.m_strWorkingFolderPath + "/",
                "_" + this.SessionID + "_" + InstanceId);

            ArrayList arrInstances = TORVODEXSessionVariables.Instance.validInstances;
            // With at most one valid instance, or no instance id, the full logout runs. Otherwise
            // only the named instance is closed.
            if (arrInstances.Count <= 1 || string.IsNullOrEmpty(InstanceId))
                this.LogoutForLastInstance(arrInstances, InstanceId);
            else
            {
                for (int i = 0; i < arrInstances.Count; i++)
                {
                    if (arrInstances[i].Equals(InstanceId))
                    {
                        // The loop returns right after removing the entry, so it never continues
                        // over the changed list. An id that is not in the list closes nothing.
                        arrInstances.Remove(InstanceId);
                        Commands.CloseInstanceCommand command = new WebServices.Commands.CloseInstanceCommand();
                        command.InstanceId = InstanceId;
                        command.Execute();
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// This function will logout a session always.
        /// Used by LogOut, OnStart where the user should always be out of AnalyzerNet
        /// Thats why it is used by OnSessionEnd.
        /// </summary>
        private void LogoutForLastInstance(ArrayList InstanceArray, string CurrentInstanceId)
        {
            // The report tree is cleared first, even when the session turns out to be logged out
            // already.
            TORVODEXSessionVariables.Instance.LodReportTree.Clear();

            if (IsAlreadyLoggedOut())
                return;

            // If the one remaining instance belongs to another id, that instance keeps the session
            // and nothing is reset, e.g. list {"2"} with id "1".
            if (InstanceArray.Count == 1 && CurrentInstanceId != null && !InstanceArray[0].Equals(CurrentInstanceId))
                return;
            // otherwise we try to close all validInstances and logout

            m_Repository = "Still unknown";
            // Under NT authentication the user name is kept, since it comes from the Windows
            // identity.
            if (!m_UseNTAuthentication)
                m_User = null;

            m_Job_Number = 0;

            m_StartReport = null;
            showTree = true;

            try
            {
                int size = InstanceArray.Count;

                // Sends a CloseInstanceCommand for every instance in the list. The finally block
                // empties the list afterwards.
                for (int i = 0; i < size; i++)
                {
                    Commands.CloseInstanceCommand command = new Commands.CloseInstanceCommand();
                    command.InstanceId = (string)InstanceArray[i];
                    command.Execute();
                    Commands.CommandStatus status = command.Status;
                    InstanceArray.Remove(i);
                }

                // A missing wrapper in the session throws at the EndMISOVWEB call, and that
                // failure becomes LogoutFailedException.
                MISOVWEBWrapper MISOVWEB = HttpContext.Current.Session["MISOVWEBWrapper"] as MISOVWEBWrapper;

                System.Security.Principal.WindowsIdentity oWindowsIdentity = (System.Web.HttpContext.Current.Session["WindowsIdentity"] as System.Security.Principal.WindowsIdentity);

                // The identity slot and the stored credentials are cleared before the wrapper ends
                // its session with the identity that was read first.
                HttpContext.Current.Session["WindowsIdentity"] = (System.Security.Principal.WindowsIdentity)null;

                TORVODEXSessionVariables.Instance.Credentials = null;
                
                MISOVWEB.EndMISOVWEB(HttpContext.Current.Session.SessionID, oWindowsIdentity);
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                // The exception text, stack included, becomes the message of
                // LogoutFailedException.
                throw new LogoutFailedException(ex.ToString());
            }
            finally
            {
                // Runs whether or not closing succeeded, so the connector always ends logged out
                // with an empty instance list.
                isUserLogedIn = false;
                m_CurrentReportGUID = null;
                this.CurrentReportFileName = null;
                m_ReportCatalogName = "Still unknown";
                m_ProjectName = "Still unknown";
                this.isExeStarted = false;
                InstanceArray.Clear();
            }
        }//LogoutForLastInstance

        /// <summary>
        /// Checks all important connection data session variables if logout has been already executed.
        /// This situation happens always, when an user starts multiinstances and works with them, and when one instance is last in his validInstances and he chooses a new report. Then the TORVODEXConnector variables are always empty and a new login must be executed.
        /// </summary>
        /// <returns></returns>
        private bool IsAlreadyLoggedOut()
        {
            // Logged out means every connection field is back at its reset value. The user must be
            // null, checked only without NT authentication; there must be no start report, report
            // GUID or file name; and repository, project and catalog must equal "Still unknown",
            // compared case-insensitively.
            if (!m_UseNTAuthentication)
                if (m_User != null)
                    return false;
            if (m_StartReport != null)
                return false;
            if (m_CurrentReportGUID != null)
                return false;
            if (this.CurrentReportFileName != null)
                return false;
            if (string.Compare(m_Repository, "Still unknown", true) != 0)
                return false;
            if (string.Compare(m_ProjectName, "Still unknown", true) != 0)
                return false;
            if (string.Compare(m_ReportCatalogName, "Still unknown", true) != 0)
                return false;

            return true;
        }//IsAlreadyLoggedOut

        /// <summary>
        /// Returns the NT authentication user name
        /// </summary>
        /// <returns>NT authentication user name</returns>
        public string getNTUserName()
        {
            // Same result as getUserName, so it is empty when NT authentication is off.
            return getUserName();
        }

        /// <summary>
        /// Returns the language folder of the help files, "en" if there is no help for the selected language
        /// </summary>
        /// <returns></returns>
        public string GetHelpSubFolder()
        {
            // Takes the first two letters of the selected language, e.g. de-DE gives de.
            string language = WebServicesEnvironment.Singleton.WSSettings.SelectedLanguage;
            if (language != null && language.Length > 2)
                language = language.Substring(0, 2);

            if (string.IsNullOrEmpty(language))
                return "en";

            // The language is returned only when ~/Help/de/default.html, or the matching path for
            // another language, exists. Otherwise the result is en.
            string helpFolder = HttpContext.Current.Server.MapPath("~/Help/" + language + "/");
            if (Directory.Exists(helpFolder))
            {
                string helpFile = helpFolder + "default.html";
                if (File.Exists(helpFile))
                    return language;
            }

            return "en";
        }

        /// <summary>
        /// takes the connection data that is still unknown from the login session variables
        /// </summary>
        public void SetConnectionData()
        {
            // Only fields that still hold the exact placeholder are filled from the login session
            // variables. The comparison is ordinal, so case matters here, unlike in
            // IsAlreadyLoggedOut.
            if (string.CompareOrdinal("Still unknown", this.m_Repository) == 0)
                this.m_Repository = TORVODEXSessionVariables.Instance.LoginRepository;

            if (string.CompareOrdinal("Still unknown", this.m_ProjectName) == 0)
                this.m_ProjectName = TORVODEXSessionVariables.Instance.LoginProjectName;

            if (string.CompareOrdinal("Still unknown", this.m_ReportCatalogName) == 0)
                this.m_ReportCatalogName = TORVODEXSessionVariables.Instance.LoginReportCatalogName;

            if (string.CompareOrdinal("Still unknown", this.m_AuthenticationSystemGuid) == 0)
                this.m_AuthenticationSystemGuid = TORVODEXSessionVariables.Instance.LoginProviderGUID;
        }

        public string GetKeys(HttpRequest request, string key)
        {
            // The query string wins over form data. The result is null when the key is in neither.
            if (request.QueryString[key] != null)
                return request.QueryString[key];
            else if (request.Form[key] != null)
                return request.Form[key];

            return null;
        }

        public string DoDirectLink(DirectLink directLinkParameters, COSWrapper cosWrapper, int sessionLcid)
        {
            try
            {
                // A null link is rejected with the wrong-parameter message. As a general exception
                // it goes through the logout catch at the end.
                if (directLinkParameters == null)
                    throw new Exception(Resources.Strings.ERROR_WRONG_PARAMETER);

                // The instance id is resolved first, because login, report loading and file names
                // all depend on it.
                string instanceId = this.GetInstanceIdForDirectLink(directLinkParameters);

                // Logs in only when the session is not logged in, or when the link names other
                // credentials or targets than the current login.
                this.CheckLoginForDirectLink(directLinkParameters, cosWrapper, sessionLcid, instanceId);

                string bufferSelChange =
                    directLinkParameters.GetParameterValue("bufferSelChange");

                // The report lookup runs before the ReportTree check, so its exceptions apply to
                // every link that reaches this point.
                string reportGUID = this.GetReportGUIDForDirectLink(directLinkParameters, bufferSelChange, instanceId);

                // A ReportTree link only reloads the tree and returns an empty file name.
                if (DirectLink.IsParameterOn(directLinkParameters.GetParameterValue("ReportTree")))
                {
                    this.LoadRepositoryTree(instanceId);
                    return string.Empty;
                }

                // A buffered selection change also triggers loading without a report GUID.
                // GetReportGUIDForDirectLink returns an empty GUID in that case.
                bool hasToLoadReport = (reportGUID != null || bufferSelChange != null);
                if (hasToLoadReport)
                    return this.ExecuteLoadReportForDirectLink(directLinkParameters, reportGUID, instanceId);
                else
                {
                    Log.WriteDebug( Resources.Strings.ERROR_NOT_POSSIBLE_TO_CALCULATE_REPORT);
                    // When there is nothing to load, the current file name is returned, or an
                    // empty string.
                    return this.CurrentReportFileName ?? string.Empty;
                }
            }
            catch (LoginCannotConnectToDBException ex)
            {
                // Database failures, report load failures and single-catalog refusals pass on
                // without a logout, so the session stays as it is.
                Log.WriteDebug(ex);
                throw;
            }
            catch (CannotLoadReportException ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
            catch (DirectLinkSingleReportCatalogException ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
            catch (Exception ex)
            {
                try
                {
                    // Any other failure logs out all instances. A failure during that logout is
                    // only logged, so the original exception is the one rethrown.
                    this.LogOut(string.Empty);
                }
                catch (Exception logoutEx) { Log.WriteDebug(logoutEx); }
                Log.WriteDebug(ex);
                throw;
            }
        }

        private void CheckLoginForDirectLink(DirectLink directLinkParameters, COSWrapper cosWrapper, int sessionLcid, string instanceId)
        {
            if (!this.IsUserLoggedInWhileDirectLink(directLinkParameters))
                this.ExecuteLoginForDirectLink(directLinkParameters, cosWrapper, sessionLcid, instanceId);
        }

        private bool IsUserLoggedInWhileDirectLink(DirectLink directLinkParameters)
        {
            // A session that is not logged in needs a login whatever the link contains.
            if (!this.isUserLogedIn)
                return false;

            // Each of these is null when the link does not carry it, and a null value is not
            // compared below.
            string loginAuthSys = directLinkParameters.GetParameterValue("loginAuthSys");
            string name = directLinkParameters.GetParameterValue("loginName");
            // loginUserName is used when loginName is missing or empty.
            if (String.IsNullOrEmpty(name))
            {
                name = directLinkParameters.GetParameterValue("loginUserName");
            }
            string pw = directLinkParameters.GetParameterValue("loginPassword");
            string repository = directLinkParameters.GetParameterValue("loginRepository");
            string project = directLinkParameters.GetParameterValue("loginProject");
            string reportcatalog = directLinkParameters.GetParameterValue("loginReportCatalog");

            // Every parameter the link carries must match the current session, case-insensitively.
            // Any mismatch means a different login is asked for.
            if ((loginAuthSys != null && string.Compare(loginAuthSys, this.m_AuthenticationSystemName, StringComparison.OrdinalIgnoreCase) != 0) ||
                (name != null && string.Compare(name, this.m_User, StringComparison.OrdinalIgnoreCase) != 0) ||
                (pw != null && string.Compare(pw, this.m_Password, StringComparison.OrdinalIgnoreCase) != 0) ||
                (repository != null && string.Compare(repository, this.m_Repository, StringComparison.OrdinalIgnoreCase) != 0) ||
                (project != null && string.Compare(project, this.m_ProjectName, StringComparison.OrdinalIgnoreCase) != 0) ||
                (reportcatalog != null && string.Compare(reportcatalog, this.m_ReportCatalogName, StringComparison.OrdinalIgnoreCase) != 0)
               )
                if (DirectLink.IsParameterOn(directLinkParameters.GetParameterValue("SingleReportCatalog")))
                {
                    // With SingleReportCatalog on, switching this session to other credentials or
                    // another catalog is refused with an exception.
                    throw new DirectLinkSingleReportCatalogException();
                }
                else
                {
                    // Otherwise the link's instance is logged out, and false makes
                    // CheckLoginForDirectLink log in again.
                    this.LogOut(directLinkParameters.GetParameterValue("InstanceId"));
                    return false;
                }

            return true;
        }

        private string GetInstanceIdForDirectLink(DirectLink directLinkParameters)
        {
            // An empty or missing id becomes "1".
            string instanceId = directLinkParameters.GetParameterValue("InstanceId");
            if (string.IsNullOrEmpty(instanceId))
                instanceId = TORVODEXConnector.DEFAULT_INSTANCE_ID;

            try
            {
                // Numeric ids are normalized, e.g. 007 becomes 7.
                instanceId = (Convert.ToInt32(instanceId)).ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                instanceId = TORVODEXConnector.DEFAULT_INSTANCE_ID;
                // Only the literal new gets a fresh id. The search starts at the number of valid
                // instances plus one and counts up to the first unused id. Any other non-numeric
                // value gives "1".
                if (string.CompareOrdinal(directLinkParameters.GetParameterValue("InstanceId"), "new") == 0)
                {
                    ArrayList validInstances = TORVODEXSessionVariables.Instance.validInstances;
                    int nextAvailableId = validInstances.Count + 1;
                    // Example: with valid instances {"1","3"} the search starts at 3, finds it
                    // taken and returns 4.
                    while (validInstances.Contains(nextAvailableId.ToString(CultureInfo.InvariantCulture)))
                        nextAvailableId++;

                    instanceId = nextAvailableId.ToString(CultureInfo.InvariantCulture);
                }
            }
            return instanceId;
        }

        private void ExecuteLoginForDirectLink(DirectLink directLinkParameters,
            COSWrapper cosWrapper, int sessionLcid, string instanceId)
        {
            // username
            string loginName = this.GetUserNameForDirectLink(directLinkParameters);

            // user password
            string loginPassword = this.GetPasswordForDirectLink(directLinkParameters);

            // repository name
            String loginRepository = this.GetRepositoryForDirectLink(directLinkParameters);

            // provider name
            string loginAuthSys = this.GetProviderNameForDirectLink(directLinkParameters);

            // A link with neither repository nor provider cannot log in. The session is logged out
            // instead, and DoDirectLink carries on without a new login.
            if (loginRepository == null && loginAuthSys == null)
            {
                this.LogOut(string.Empty);
                return;
            }

            // provider guid
            string loginAuthSysGuid = this.GetProviderGuidForDirectLink(
                directLinkParameters, cosWrapper, loginRepository, loginAuthSys);

            // The repository wrapper gets repository, user, password, provider GUID and logon
            // parameters before the project and catalog lookups, which go through that wrapper.
            this.SetCosData(directLinkParameters, cosWrapper, loginRepository,
                loginName, loginPassword, loginAuthSys, loginAuthSysGuid);

            // project name
            string loginProject = this.GetProjectNameForDirectLink(directLinkParameters);

            // project guid
            string loginProjectGuid = this.GetProjectGuidForDirectLink(
                directLinkParameters, cosWrapper, loginProject);
            // A project name that matches no project, with no explicit GUID, stops the login.
            if (loginProjectGuid == null)
                throw new Exception(Resources.Strings.Ex_DirectlinkWrongProject);

            // project catalog name
            string loginReportCatalog = this.GetReportCatalogNameForDirectLink(directLinkParameters);

            // project catalog guid
            string loginReportCatalogGuid = this.GetReportCatalogGuidForDirectLink(
                directLinkParameters, cosWrapper, loginProject, loginProjectGuid, loginReportCatalog);
            // GetReportCatalogGuidByProjectGuid returns an empty string when no catalog matches,
            // so this check covers both an absent catalog name and an unknown one.
            if (string.IsNullOrEmpty(loginReportCatalogGuid))
                throw new Exception(Resources.Strings.Ex_DirectlinkWrongCatalog);

            // Context data is sent before the login command. MakeContextUrl throws when no user
            // name was found.
            this.MakeContextUrl(loginName, "-1", instanceId);

            // HN, HD, HC, HL and HT are passed by position as hNumber, hDate, hCurrency, hArray
            // and hTimeshift to SetProperties.
            string HN = directLinkParameters.GetParameterValue("HN");
            string HD = directLinkParameters.GetParameterValue("HD");
            string HC = directLinkParameters.GetParameterValue("HC");
            string HL = directLinkParameters.GetParameterValue("HL");
            string HT = directLinkParameters.GetParameterValue("HT");
            string CL = directLinkParameters.GetParameterValue("CL");

            // A CL culture name takes precedence over the session LCID; see setRegionalSettings.
            System.Globalization.CultureInfo ciRegionalSettings =
                this.setRegionalSettings(sessionLcid, CL);

            this.SetProperties(loginName, loginPassword, loginAuthSysGuid,
                HN, HD, HC, HL, HT, ciRegionalSettings);

            try
            {
                // Guid.Parse throws FormatException when the provider GUID string is not a GUID.
                // That exception is not caught here, and DoDirectLink then logs out.
                this.SetLoginSessionVariables(loginName, loginPassword, loginRepository, Guid.Parse(loginAuthSysGuid), loginProject, loginProjectGuid, loginReportCatalog, loginReportCatalogGuid);

                // Session variables are stored before DoLogin, so they are in place even when
                // DoLogin reports a database connection failure.
                this.DoLogin(loginRepository, loginProject, loginProjectGuid,
                        loginReportCatalog, loginReportCatalogGuid, instanceId, cosWrapper);
            }
            catch (LoginCannotConnectToDBException ex)
            {
                Log.WriteDebug(ex);
                throw;
            }

            // Runs only after DoLogin has loaded RepositorySettings. A database connection failure
            // skips it, because the catch above rethrows.
            this.SetUserRegionalSettings(instanceId);
        }

        private string GetUserNameForDirectLink(DirectLink directLinkParameters)
        {
            // Precedence of sources: federation service user for the link's repository, then the
            // NT user, then the SSO user, then loginName, then loginUserName. The last one may be
            // null.
            if (IFSProvider.IsFederationAuthentication)
            {
                // The repository parameter is read again here, since the federation user is looked
                // up per repository.
                string fsRepository = GetRepositoryForDirectLink(directLinkParameters);
                IFSProvider fsProvider = ServiceLocator.Instance.GetService<IFSProvider>();
                return fsProvider.GetUserName(fsRepository);
            }
            if (m_UseNTAuthentication)
            {
                return this.m_User;
            }
            if (Cas.Singleton.IsDorverenSsoEnabled())
                return Cas.Singleton.GetDorverenUserName();

            if (!string.IsNullOrEmpty(directLinkParameters.GetParameterValue("loginName")))
            {
                return directLinkParameters.GetParameterValue("loginName");
            }

            return directLinkParameters.GetParameterValue("loginUserName");
            
        }

        private string GetPasswordForDirectLink(DirectLink directLinkParameters)
        {
            // loginPW carries an encrypted password and is decrypted. It wins over the plain
            // loginPassword.
            string loginPW = directLinkParameters.GetParameterValue("loginPW");
            if (loginPW == null)
                loginPW = directLinkParameters.GetParameterValue("loginPassword");
            else
                loginPW = DecryptString(loginPW, GenerateKey());

            // A missing password becomes an empty string, so callers never get null.
            if (loginPW == null)
                loginPW = string.Empty;
            return loginPW;
        }

        private string GetRepositoryForDirectLink(DirectLink directLinkParameters)
        {
            string repository = directLinkParameters.GetParameterValue("loginRepository");
            return repository;
        }

        private string GetProviderNameForDirectLink(DirectLink directLinkParameters)
        {
            string providerName = directLinkParameters.GetParameterValue("loginAuthSys");
            return providerName;
        }

        private string GetProviderGuidForDirectLink(DirectLink directLinkParameters,
            COSWrapper cosWrapper, string repository, string provider)
        {
            // An explicit loginAuthSysGuid is used as given. Otherwise it is looked up by
            // repository and provider name.
            string guid = directLinkParameters.GetParameterValue("loginAuthSysGuid");
            if (guid == null)
                guid = this.getAuthenticationSystemGuid(repository, provider, cosWrapper);
            return guid;
        }

        private string GetProjectNameForDirectLink(DirectLink directLinkParameters)
        {
            string project = directLinkParameters.GetParameterValue("loginProject");
            // Null becomes empty, so later comparisons and lookups always get a string.
            return project ?? string.Empty;
        }

        private string GetProjectGuidForDirectLink(DirectLink directLinkParameters, COSWrapper cosWrapper, string project)
        {
            // An explicit GUID comes first. Otherwise a case-insensitive name lookup runs, and the
            // result stays null when no project matches.
            string guid = directLinkParameters.GetParameterValue("loginProjectGuid");
            if (guid == null)
            {
                CosProject cosProject = this.GetProjectByName(project, cosWrapper);
                if (cosProject != null)
                    guid = cosProject.Guid.ToString();
            }
            return guid;
        }

        private string GetReportCatalogNameForDirectLink(DirectLink directLinkParameters)
        {
            string catalog = directLinkParameters.GetParameterValue("loginReportCatalog");
            return catalog ?? string.Empty;
        }
        private string GetReportCatalogGuidForDirectLink(DirectLink directLinkParameters, COSWrapper cosWrapper, string project, string projectGuid, string reportcatalog)
        {
            // An explicit catalog GUID comes first. Otherwise the catalog is looked up by name
            // within the project, and that lookup gives an empty string when nothing matches.
            string guid = directLinkParameters.GetParameterValue("loginReportCatalogGuid");
            if (guid == null)
                guid = this.GetReportCatalogGuidByProjectGuid(project, projectGuid, reportcatalog, cosWrapper);
            return guid;
        }

        public void SetCosData(HttpRequest request, COSWrapper cosWrapper,
            string repository, ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials.ICredentials credentials)
        {
            Guid providerGuid;
            ZalneZa.Repository.Sso.SsoDefinition.Provider provider;
            ICredentialsFactory credentialsFactory = ServiceLocator.Instance.GetService<ICredentialsFactory>();
            // Gets provider GUID and provider type from the stored credentials through the
            // factory, then reuses the request-based overload with the credentials' user name and
            // password.
            credentialsFactory.GetProviderInfo(credentials, out providerGuid, out provider);
            
            this.SetCosData(request, cosWrapper, repository, credentials.UserName, credentials.Password, provider.ToString(), providerGuid.ToString());
        }

        private void SetCosData(HttpRequest request, COSWrapper cosWrapper,
            string repository, string username, string password,
            string provider, string providerGuid)
        {
            cosWrapper.COSName = repository;
            cosWrapper.UserName = username;
            cosWrapper.Password = password;
            cosWrapper.ProviderGuid = providerGuid;
            if (Cas.Singleton.IsDorverenSsoEnabled())
            {
                // With SSO enabled, the logon parameters are the string 1 followed by a proxy
                // ticket, and request parameters are ignored.
                cosWrapper.AdditionalLogonParameters = new string[] { "1",
                    Cas.Singleton.GetProxyTicket() };
            }
            else
            {
                // Without SSO, logonParameter1 to logonParameter20 from the request are used, or
                // null when none are present.
                cosWrapper.AdditionalLogonParameters =
                    this.GetAdditionalLogonParametersFromRequest(request);
            }

            // Stored for the provider comparison in IsUserLoggedInWhileDirectLink.
            this.m_AuthenticationSystemName = provider;
        }

        private void SetCosData(DirectLink directLinkParameters, COSWrapper cosWrapper,
            string repository, string username, string password,
            string provider, string providerGuid)
        {
            cosWrapper.COSName = repository;
            cosWrapper.UserName = username;
            cosWrapper.Password = password;
            cosWrapper.ProviderGuid = providerGuid;

            // Same as the request overload, except that the logon parameters come from the link
            // and the provider name is stored before the SSO branch.
            this.m_AuthenticationSystemName = provider;

            if (Cas.Singleton.IsDorverenSsoEnabled())
            {
                cosWrapper.AdditionalLogonParameters = new string[] { "1",
                    Cas.Singleton.GetProxyTicket() };
            }
            else
            {
                cosWrapper.AdditionalLogonParameters =
                    this.GetAdditionalLogonParametersFromRequest(directLinkParameters);
            }
        }

        public string GetReportGUIDForDirectLink(DirectLink directLinkParameter, string bufferSelChange, string instanceId)
        {
            string useStartReport = directLinkParameter.GetParameterValue("useStartReport");
            // useStartReport returns the start report, which may be null, and skips every other
            // parameter.
            if (DirectLink.IsParameterOn(useStartReport))
                return this.m_StartReport;

            // Without a buffered selection change, reportName takes precedence over reportGUID,
            // and one of them must be non-empty. With a buffered change, an empty GUID is
            // returned.
            if (string.IsNullOrEmpty(bufferSelChange))
            {
                string reportGUID;
                string reportName = directLinkParameter.GetParameterValue("reportName");
                if (!string.IsNullOrEmpty(reportName))
                {
                    // mapReportNameToGUID returns the name itself, so the report name is used as
                    // the identifier.
                    reportGUID = this.mapReportNameToGUID(reportName, instanceId);
                    if (string.IsNullOrEmpty(reportGUID))
                        throw new CannotLoadReportException(Resources.Strings.ERROR_INVALID_REPORT_NAME);
                }
                else
                {
                    reportGUID = directLinkParameter.GetParameterValue("reportGUID");
                    if (string.IsNullOrEmpty(reportGUID))
                        throw new CannotLoadReportException(Resources.Strings.ERROR_INVALID_REPORT_NAME);
                }
                return reportGUID;
            }
            else
                return string.Empty;
        }
        private string ExecuteLoadReportForDirectLink(DirectLink directLinkParameters, string reportGUID, string instanceId)
        {
            String[] ranges = null;
            String[] values = null;

            String rangesParam = directLinkParameters.GetParameterValue("Range");
            String valuesParam = directLinkParameters.GetParameterValue("Values");

            // Range and Values are used only together. Both are semicolon lists paired by
            // position, e.g. Range A1;B2 with Values 10;20.
            if (rangesParam != null && valuesParam != null)
            {
                // The values are HTML-decoded as a whole before splitting, so an encoded semicolon
                // also splits, and each piece is then HTML-encoded again.
                valuesParam = HttpContext.Current.Server.HtmlDecode(valuesParam);
                ranges = rangesParam.Split(new char[] { ';' });
                values = valuesParam.Split(new char[] { ';' });
                for (int i = 0; i < values.Length; i++)
                    values[i] =
                        HttpContext.Current.Server.HtmlEncode(values[i]);
            }

            // Cleared before running, so a failed load leaves no stale file name.
            this.CurrentReportFileName = null;
            string reportCommandResult;
            Commands.LoadReportSpecialCommand reportCommand =
                new Commands.LoadReportSpecialCommand(reportGUID, directLinkParameters, ranges, values);
            reportCommand.InstanceId = instanceId;
            // No HandleExecuteCommandResult call here, so the current report GUID is not updated
            // by this command.
            reportCommand.Execute(out reportCommandResult);

            // An empty result is replaced by a small HTML error page, so the client still gets a
            // file to show.
            if (string.IsNullOrEmpty(reportCommandResult))
                reportCommandResult =
                    "<html><body><center><b><br>Error!<br>" +
                    Resources.Strings.ERROR_REPORT_GUID_NOT_VALID + "</b></center></body></html>";

            string rvalPath;
            try
            {
                rvalPath = this.WriteHtmlIntoFile(reportCommandResult, instanceId);
                CurrentReportFileName = rvalPath;
                // The instance is added to the valid instances only after its HTML file was
                // written.
                this.AddDirectLinkInstanceIdToValidInstances(instanceId);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                string msgInvalidGuid = Resources.Strings.ERROR_NOT_POSSIBLE_TO_CALCULATE_REPORT;
                // The message is the fixed error text followed directly by the report GUID.
                throw new Exception(msgInvalidGuid + reportGUID);
            }
            return rvalPath;
        }

        private void AddDirectLinkInstanceIdToValidInstances(string instanceId)
        {
            // The flag stays true only when no entry equals the id, and only then is the id
            // appended, so the list gets no duplicates from here.
            ArrayList validInstances = TORVODEXSessionVariables.Instance.validInstances;
            bool isInstanceAlreadyIn = true;
            for (int i = 0; i < validInstances.Count; i++)
                if (validInstances[i].Equals(instanceId))
                {
                    isInstanceAlreadyIn = false;
                    break;
                }

            if (isInstanceAlreadyIn)
                validInstances.Add(instanceId);
        }

        private static string DecryptString(string inputString, string key)
        {
            // Input is underscore-separated decimal byte values with the first segment skipped,
            // e.g. x_12_200_7 gives the bytes 12, 200 and 7.
            if (inputString.Length == 0)
                return "";
            string[] splittedToBytes = inputString.Split("_".ToCharArray());

            // A segment outside 0 to 255, or one that is not a number, makes Convert.ToByte throw.
            byte[] baseBytes = new byte[splittedToBytes.Length - 1];
            for (int i = 1; i < splittedToBytes.Length; i++)
                baseBytes[i - 1] = Convert.ToByte(splittedToBytes[i]);

            System.Security.Cryptography.DESCryptoServiceProvider provider =
                new System.Security.Cryptography.DESCryptoServiceProvider();
            // The ASCII bytes of the key string serve as both DES key and IV. DES needs exactly
            // eight bytes, so a key of any other length throws.
            provider.Key = Encoding.ASCII.GetBytes(key);
            provider.IV = Encoding.ASCII.GetBytes(key);

            System.Security.Cryptography.ICryptoTransform decryptor = provider.CreateDecryptor();

            // TransformFinalBlock also removes the padding, and input that does not decrypt
            // cleanly throws.
            byte[] decodedBytes = decryptor.TransformFinalBlock(baseBytes, 0, baseBytes.Length);
            StringBuilder result = new StringBuilder();

            // Each decrypted byte becomes one char with the same code, so only single-byte text
            // comes back unchanged.
            for (int i = 0; i < decodedBytes.Length; i++)
                result.Append((char)decodedBytes[i]);

            return result.ToString();
        }

        /// <summary>
        /// Supplies the key string that DecryptString uses for both key and IV.
        /// </summary>
        private static string GenerateKey()
        {
            return "KEY_HERE";
        }
        #region DoWriteBack

        /// <summary>
        /// doWriteBack 
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="instanceId"></param>
        /// <param name="actionResult"></param>
        /// <returns></returns>
        public string DoWriteBack(System.Collections.Specialized.NameValueCollection keys, string instanceId, ref string actionResult)
        {
            try
            {
                // Cleared first, so the caller's ref value is empty on every exit, including the
                // early return.
                actionResult = string.Empty;

                System.Collections.Generic.List<Commands.WriteBackValue> values = this.GetWriteBackValues(keys);
                // With no e_grd fields there is nothing to write back: no command is sent and an
                // empty name is returned.
                if (values.Count == 0)
                    return string.Empty;

                Commands.WriteBackCommand command = new WebServices.Commands.WriteBackCommand(values);
                command.InstanceId = instanceId;
                string relativeHtmlFileName = string.Empty;
                string reportCommandResult;

                command.Execute(out reportCommandResult);

                string statusXml = this.HandleExecuteCommandResult(command);
                // The WebJump text from the status XML, if any, goes back to the caller through
                // actionResult.
                actionResult = this.GetActionResultFromXml(statusXml);

                // Only a non-empty result produces a new file. Otherwise an empty name is returned
                // and CurrentReportFileName keeps its value.
                if (!string.IsNullOrEmpty(reportCommandResult))
                {
                    try
                    {
                        relativeHtmlFileName = WriteHtmlIntoFile(reportCommandResult, instanceId);
                        CurrentReportFileName = relativeHtmlFileName;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteDebug(ex);
                        // A file write failure is turned into TORVODEXException so that the catch
                        // below reports it as CannotWriteBackException.
                        throw new TORVODEXException(ex.ToString());
                    }
                }

                return relativeHtmlFileName;
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                throw new CannotWriteBackException(ex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw new CannotWriteBackException(ex.Message);
            }
        }
        // WriteBack

        #endregion DoWriteBack

        /// <summary>
        /// The user clicks on a dimension (combo box) selection. this moethod will call onVision
        /// like working with dimensions.
        /// </summary>
        public string changeSelection(bool isPOV, string PovId, string Index, string InstanceId, ref string ActionResult)
        {
            try
            {
                ActionResult = string.Empty;

                Commands.InstanceDependantCommand command = null;
                // PovId and Index go either to the point-of-view selection command or to the
                // list-view one.
                if (isPOV)
                    command = new Commands.PovSelChangeCommand(PovId, Index);
                else
                    command = new Commands.ListViewSelChangeCommand(PovId, Index);
                command.InstanceId = InstanceId;

                string sRelativeHtmlFileName = string.Empty;
                string reportCommandResult = string.Empty;

                command.Execute(out reportCommandResult);

                string statusXml = this.HandleExecuteCommandResult(command);
                // The WebJump text of the status XML is handed back through ActionResult.
                ActionResult = this.GetActionResultFromXml(statusXml);

                // Only a non-empty result replaces the report file. An empty one returns an empty
                // name and keeps the current file.
                if (!string.IsNullOrEmpty(reportCommandResult))
                {
                    try
                    {
                        sRelativeHtmlFileName = WriteHtmlIntoFile(reportCommandResult, InstanceId);
                        CurrentReportFileName = sRelativeHtmlFileName;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteDebug(ex);
                        throw new TORVODEXException(ex.ToString());
                    }
                }

                return sRelativeHtmlFileName;
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                throw new CannotChangeSelectionException(ex.getUserMessage());
            }
            catch (Exception e)
            {
                Log.WriteDebug(e);
                throw new CannotChangeSelectionException(e.Message);
            }
        }

        /// <summary>
        /// This function communicates with MISOVWEB to inform it that a button has been clicked
        /// on the TORVODEX onVision JAVA plugin.
        /// </summary>
        /// <param name="ButtonName"></param>
        /// <param name="MouseButton"></param>
        /// <param name="ButtonMode"></param>
        /// <param name="WritebackCell"></param>
        /// <param name="InstanceId"></param>
        /// <param name="ActionResult"></param>
        /// <returns></returns>
        public string doButtonClick(string ButtonName, string MouseButton, int ButtonMode, string WritebackCell, string InstanceId, ref string ActionResult)
        {
            try
            {
                ActionResult = string.Empty;

                // Button name, mouse button, mode and write-back cell go to the server together.
                Commands.ButtonClickCommand command = new WebServices.Commands.ButtonClickCommand(ButtonName, MouseButton, ButtonMode, WritebackCell);
                command.InstanceId = InstanceId;
                string sRelativeHtmlFileName = string.Empty;
                string reportCommandResult = string.Empty;

                command.Execute(out reportCommandResult);

                string statusXml = this.HandleExecuteCommandResult(command);
                ActionResult = this.GetActionResultFromXml(statusXml);
                
                // As with selection changes, only a non-empty result is written to a new report
                // file.
                if (!string.IsNullOrEmpty(reportCommandResult))
                {
                    try
                    {
                        sRelativeHtmlFileName = WriteHtmlIntoFile(reportCommandResult, InstanceId);
                        CurrentReportFileName = sRelativeHtmlFileName;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteDebug(ex);
                        throw new TORVODEXException(ex.ToString());
                    }
                }

                return sRelativeHtmlFileName;
            }
            catch (TORVODEXException e)
            {
                Log.WriteDebug( e);
                throw new CannotDoButtonClickException(e.getUserMessage());
            }
            catch (Exception e)
            {
                Log.WriteDebug( e);
                throw new CannotDoButtonClickException(e.Message);
            }
        }
        // ButtonClick

        /// <summary>
        /// DbClick_TimeOut controlls whether a single or double click is made, and then evaluates the 
        /// </summary>
        /// <param name="ActionType"></param>
        /// <param name="CellPosition"></param>
        /// <param name="MouseButton"></param>
        /// <param name="InstanceId"></param>
        /// <param name="ActionResult"></param>
        /// <returns></returns>
        public string doAction(int ActionType, string CellPosition, string MouseButton, string InstanceId, ref string ActionResult)
        {
            try
            {
                Commands.InstanceDependantCommand command;
                // ActionType 1 is a drill jump, 6 a drag and drop, and any other value a drill
                // down.
                if (ActionType == 1)
                {
                    command = new Commands.DrillJumpCommand(CellPosition, MouseButton);
                }
                else if (ActionType == 6)
                {
                    // Example: C1_1-C1_3 becomes C1:1-C1:3, splits at the dash and loses each
                    // part's first character, giving from 1:1 and to 1:3. A position without a
                    // dash throws IndexOutOfRangeException.
                    string sCdoReportParameters = CellPosition.Replace("_", ":");
                    string[] sCdoReportParametersArray = sCdoReportParameters.Split(new char[] { '-' });
                    string sCdoFrom = sCdoReportParametersArray[0].Substring(1);
                    string sCdoTo = sCdoReportParametersArray[1].Substring(1);

                    //CellPosition is "C1_1-C1_3" , e.g. 
                    command = new Commands.DragDropCommand(sCdoFrom, sCdoTo);
                }
                else
                {
                    command = new Commands.DrillDownCommand(CellPosition);
                }
                command.InstanceId = InstanceId;

                string sRelativeHtmlFileName = string.Empty;
                string reportCommandResult = string.Empty;
                command.Execute(out reportCommandResult);

                string statusXml = this.HandleExecuteCommandResult(command);
                ActionResult = this.GetActionResultFromXml(statusXml);
                
                // Only a drag-and-drop result is written to a file. Drill jumps and drill downs
                // return an empty name and leave the report file unchanged.
                if (!string.IsNullOrEmpty(reportCommandResult) && string.Compare(command.Id, "DragDrop", true) == 0)
                {
                    try
                    {
                        sRelativeHtmlFileName = WriteHtmlIntoFile(reportCommandResult, InstanceId);
                        CurrentReportFileName = sRelativeHtmlFileName;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteDebug(ex);
                        throw new TORVODEXException(ex.ToString());
                    }
                }
                return sRelativeHtmlFileName;
            }
            catch (TORVODEXException torvodexEx)
            {
                Log.WriteDebug(torvodexEx);
                // Server errors are reported as drill jump failures for type 1 and as drill down
                // failures otherwise, drag and drop included.
                if (ActionType == 1)
                    throw new CannotDrillJumpException(torvodexEx.getUserMessage());
                else
                    throw new CannotDrillDownException(torvodexEx.getUserMessage());
            }
            catch (Exception e)
            {
                Log.WriteDebug(e);
                // Other exceptions are logged and rethrown without wrapping.
                throw e;
            }
        }

        ///<summary>
        ///This function is executed when the user finishes the 'target at cell' mode
        ///<param name="ButtonName"></param>
        ///<param name="Index"></param>
        ///<param name="InstanceId"></param>
        ///<param name="ActionResult"></param>
        ///<returns></returns>
        ///</summary>
        public string doFinishJump(string ButtonName, int Index, string InstanceId, ref string ActionResult)
        {
            try
            {
                // Sends the button name and the index as text.
                Commands.FinishJumpCommand command = new Commands.FinishJumpCommand(ButtonName, Index.ToString());
                command.InstanceId = InstanceId;
                string sRelativeHtmlFileName = string.Empty;
                string reportCommandResult = string.Empty;

                command.Execute(out reportCommandResult);

                string statusXml = this.HandleExecuteCommandResult(command);
                // ActionResult receives the WebJump text of the status XML.
                ActionResult = this.GetActionResultFromXml(statusXml);

				return sRelativeHtmlFileName;
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                throw new CannotFinishJumpException(ex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                throw new CannotFinishJumpException(ex.Message);
            }
        }
        // doFinishJump

        /// <summary>
        /// Send custom action request for any action type to onVISION
        /// </summary>
        public string doFinishAction(string Token, string Params, string InstanceId, bool ReloadReport, ref string ActionResult)
        {
            try
            {
                // Token and Params are passed through unchanged.
                Commands.FinishActionCommand command = new WebServices.Commands.FinishActionCommand(Token, Params);
                command.InstanceId = InstanceId;
                string relativeHtmlFileName = string.Empty;
                string reportCommandResult = string.Empty;

                command.Execute(out reportCommandResult);

                string statusXml = this.HandleExecuteCommandResult(command);
                ActionResult = this.GetActionResultFromXml(statusXml);

                if (!string.IsNullOrEmpty(reportCommandResult))
                {
                    try
                    {
                        // A result is written to a file only when ReloadReport is set. Otherwise
                        // it is dropped and an empty name returned.
                        if (ReloadReport)
                        {
                            relativeHtmlFileName = WriteHtmlIntoFile(reportCommandResult, InstanceId);
                            CurrentReportFileName = relativeHtmlFileName;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.WriteDebug(ex);
                        throw new TORVODEXException(ex.ToString());
                    }
                }

                return relativeHtmlFileName;
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                // Failures are reported as CannotFinishJumpException, the same type doFinishJump
                // uses.
                throw new CannotFinishJumpException(ex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw new CannotFinishJumpException(ex.Message);
            }
        }

        private string GetActionResultFromXml(string xmlResult)
        {
            try
            {
                // Returns the text of the first WebJump element anywhere in the document. Empty
                // text, no such element, or XML that is null or does not parse all give an empty
                // string.
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlResult);
                XmlNode node = doc.SelectSingleNode("//WebJump");
                if (node != null && node.InnerText.Length > 0)
                    return node.InnerText;
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
            }
            return string.Empty;
        }

        private string HandleExecuteCommandResult(Commands.Command command)
        {
            // Status check shared by the command methods after Execute. A null command gives an
            // empty string.
            if (command == null)
                return string.Empty;

            if (command.Status == Commands.CommandStatus.Error)
            {
                // An error that asks for the database connection manager becomes
                // LoginCannotConnectToDBException, which the login and direct-link code pass on
                // unchanged.
                if (command.Result.ShowDbConnectionManager)
                    throw new LoginCannotConnectToDBException();
                else
                {
                    // All other errors are joined with <br> into one
                    // GeneralExecuteCommandException message.
                    string errors = command.Result.GetCombinedErrors("<br>");
                    throw new GeneralExecuteCommandException(errors);
                }
            }
            else
            {
                //Save the current reportzip-guid
                if (!string.IsNullOrEmpty(command.Result.ReportGuid))
                    this.m_CurrentReportGUID = command.Result.ReportGuid;

                // Success and warning both end here. The report GUID is replaced only when the
                // command returned one, so commands without a report keep the previous GUID.
                return command.StatusXml;
            }
        }

        private string WriteHtmlIntoFile(string HtmlContent, string InstanceId)
        {
            //saves the html file and returns the file path
            string sRelativeHtmlFilePath = this.m_SessionID + "_" + InstanceId + "_" + getTimeStamp() + S_TORVODEX_ONVISION_REPORT_FILE_TAIL;
            // The relative name, e.g. abc_1_142530123_report.html, is what callers store and
            // return. The absolute path joins the static working folder with the platform
            // separator.
            string sAbsoluteReportFilePath = m_strWorkingFolderPath + Path.DirectorySeparatorChar + sRelativeHtmlFilePath;
            // CreateText overwrites any existing file of the same name.
            StreamWriter sw = File.CreateText(sAbsoluteReportFilePath);
            try
            {
                // Writes the UTF-8 byte order mark straight to the stream before any text, since
                // CreateText's UTF-8 encoding writes none itself.
                sw.BaseStream.WriteByte(0xEF);
                sw.BaseStream.WriteByte(0xBB);
                sw.BaseStream.WriteByte(0xBF);
                sw.Write(HtmlContent);
                sw.Close();
            }
            finally
            {
                if (sw != null)
                    ((IDisposable)sw).Dispose();
            }

            return sRelativeHtmlFilePath;
        }

        /// <summary>
        /// gets information, if the clientjava-layer has submitted write-back-values
        /// </summary>
        /// <param name="Keys"></param>
        /// <returns></returns>
        private List<Commands.WriteBackValue> GetWriteBackValues(NameValueCollection Keys)
        {
            List<Commands.WriteBackValue> values = new List<Commands.WriteBackValue>();
            Commands.WriteBackValue draft = null;

            //priority has the report-internal onditem parameter
            if (Keys != null)
            {
                // Expects at least three keys, with the immediate write-back values isIWB,
                // direction and cell as the last three. With fewer keys the index becomes negative
                // and indexing throws.
                int intKeysLength = Keys.AllKeys.Length;
                int intKeysIndex = intKeysLength - 3;

                // Example: keys ending isIWB=true, dir=down, cell=3:5 set the session's immediate
                // write-back flag, direction down and cell 3:5.
                if (Keys[intKeysIndex] != null && Keys.AllKeys[intKeysIndex].IndexOf("isIWB") > -1)
                {
                    TORVODEXSessionVariables.Instance.ImmediateWriteBackExecuted = Convert.ToBoolean(Keys[intKeysIndex]);
                    TORVODEXSessionVariables.Instance.ImmediateWriteBackDirection = Convert.ToString(Keys[intKeysIndex + 1]);
                    TORVODEXSessionVariables.Instance.ImmediateWriteBackCell = Convert.ToString(Keys[intKeysIndex + 2]);
                }

                // The key just before those three may be the isHidden flag, which marks a
                // write-back through the save dialog.
                intKeysIndex = intKeysIndex - 1;

                // Convert.ToBoolean accepts true or false text in any case.
                if (Keys[intKeysIndex] != null && Keys.AllKeys[intKeysIndex].IndexOf("isHidden") > -1)
                {
                    TORVODEXSessionVariables.Instance.WriteBackBySaveDialogExecuted = Convert.ToBoolean(Keys[intKeysIndex]);
                }

                for (int intKeysCounter = 0; intKeysCounter < intKeysLength; intKeysCounter++)
                {
                    // Every key containing e_grd is an edited cell named e_grd_n_m, e.g. e_grd_3_5
                    // with value 42 becomes WriteBackValue(3, 5, "42").
                    if (Keys.AllKeys[intKeysCounter].IndexOf("e_grd") > -1)
                    {
                        string kl = Keys.AllKeys[intKeysCounter].Replace("e_grd_", string.Empty);
                        // For an immediate write-back with no cell yet, the first edited key sets
                        // the cell, e.g. 3:5. Later keys do not change it, because the cell is no
                        // longer empty.
                        if (TORVODEXSessionVariables.Instance.ImmediateWriteBackExecuted &&
                            string.IsNullOrEmpty(TORVODEXSessionVariables.Instance.ImmediateWriteBackCell))
                            //sets current IWB cell to the real edited cell. Please not that for multiple iwbs the record will be overwritten, because the server throws always the results of the last iwb.
                            TORVODEXSessionVariables.Instance.ImmediateWriteBackCell = kl.Substring(0, kl.IndexOf("_")) + ":" + kl.Substring(kl.IndexOf("_") + 1);

                        draft = new WebServices.Commands.WriteBackValue(
                            Convert.ToInt32(kl.Substring(0, kl.IndexOf("_"))),
                            Convert.ToInt32(kl.Substring(kl.IndexOf("_") + 1)),
                            Keys[intKeysCounter]);

                        values.Add(draft);
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Prints the given report, or the current report, into a PDF file and returns its file name.
        /// </summary>
        /// <param name="InstanceId"></param>
        /// <param name="ReportGUID"></param>
        /// <returns></returns>
        public string loadPDF(string InstanceId, string ReportGUID)
        {
            try
            {
                string pdfFileName = string.Empty;
                Commands.ExecuteReportPrint command = new Commands.ExecuteReportPrint();
                command.InstanceId = InstanceId;

                // Without a GUID, the last report GUID recorded by HandleExecuteCommandResult is
                // printed.
                if (string.IsNullOrEmpty(ReportGUID))
                    ReportGUID = m_CurrentReportGUID;

                command.CurrentScheduledTask = null;
                // The full target path, e.g. <working folder>/_abc_1_142530123_<guid>.pdf.
                command.ReportFileName = GetReportFileName(ReportGUID, InstanceId);

                // The command reports the path of the file it produced through pdfFileName.
                Commands.CommandStatus status = command.Execute(out pdfFileName);
                if (status == Commands.CommandStatus.Success)
                {
                    // Only the file name of the reported path goes back to the caller.
                    pdfFileName = Path.GetFileName(pdfFileName);
                    return pdfFileName;
                }

                // Any status other than Success becomes CannotLoadPDFException with the command's
                // error text.
                throw new TORVODEXException(command.ErrorDescription);
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                throw new CannotLoadPDFException(ex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw new CannotLoadPDFException(ex.Message);
            }
        }

        private string GetReportFileName(string ReportID, string InstanceId)
        {
            string fileName = "_" + SessionID + "_" + InstanceId + "_" + getTimeStamp() + "_" + ReportID + ".pdf";
            string filePath = m_strWorkingFolderPath + Path.DirectorySeparatorChar + fileName;
            return filePath;
        }

        /// <summary>
        /// Writes the given export content into a file of the working folder and returns its relative path.
        /// </summary>
        public string GetExportReportContent(string DocumentName, string FileExtension, string Content, string InstanceId)
        {
            try
            {
                // The document name is stripped of special characters first, e.g. Sales Report,
                // v2.1 becomes Sales+Report+v21 and then
                // _abc_1_142530123_Sales+Report+v21_xml.xpt.
                string documentName = ReplaceSomeChars(DocumentName);
                string fileName = string.Format("_{0}_{1}_{2}_{3}_xml.xpt", m_SessionID, InstanceId, getTimeStamp(), documentName);
                string filePath = m_strWorkingFolderPath + "/" + fileName;

                // The content is written as given, and CreateFile returns false rather than
                // throwing when opening or writing fails.
                bool isCreated = CreateFile(filePath, Content);
                if (isCreated)
                {
                    // The relative link under ./temp/ matches Const_WorkingFolder.
                    string relativePath = "./temp/" + fileName;
                    return relativePath;
                }

                // A file that could not be created is reported as ExportToExcelFailedException
                // with the resource message.
                throw new TORVODEXException(Resources.Strings.ERROR_CANNOT_CREATE_ASP_FILE, false);
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                throw new ExportToExcelFailedException(ex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw new ExportToExcelFailedException(ex.Message);
            }
        }

        /// <summary>
        /// Exports the current report for Excel into a file of the working folder and returns its relative path.
        /// </summary>
        public string GetExportToExcelContent(string ReportName, string InstanceId)
        {
            try
            {
                // The file name is built from session, instance and timestamp.
                string fileName = string.Format("_{0}_{1}_{2}_report", m_SessionID, InstanceId, getTimeStamp());
                Commands.ExportToExcelCommand command = new Commands.ExportToExcelCommand();
                command.InstanceId = InstanceId;
                string exportContent = string.Empty;

                command.Execute(out exportContent);

                // A warning status still produces the export file. Only other statuses report an
                // export failure.
                if (command.Status == Commands.CommandStatus.Success || command.Status == Commands.CommandStatus.Warning)
                {
                    string filePath = m_strWorkingFolderPath + "/" + fileName + ".xpt";
                    bool isCreated = CreateFile(filePath, exportContent);
                    if (isCreated)
                    {
                        // The returned link points into ./temp/ with the .xpt extension added.
                        string relativePath = "./temp/" + fileName + ".xpt";
                        return relativePath;
                    }

                    throw new TORVODEXException(Resources.Strings.ERROR_CANNOT_CREATE_ASP_FILE, false);
                }

                throw new TORVODEXException(Resources.Strings.ERROR_CANNOT_EXPORT_REPORT_TO_XML, false);
            }
            catch (TORVODEXException ex)
            {
                Log.WriteDebug(ex);
                throw new ExportToExcelFailedException(ex.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw new ExportToExcelFailedException(ex.Message);
            }
        }

        private string ReplaceSomeChars(string s)
        {
            // Spaces become plus signs, ² and ³ become the digits 2 and 3, and the other listed
            // characters are removed. Anything not listed, slashes included, is kept.
            string result = s;
            result = result.Replace(" ", "+").Replace("§", "").Replace("$", "").Replace("%", "").Replace("&", "").Replace(";", "");
            result = result.Replace(",", "").Replace(".", "").Replace("#", "").Replace("'", "").Replace("*", "").Replace("ß", "");
            result = result.Replace("@", "").Replace("€", "").Replace("²", "2").Replace("³", "3").Replace("{", "").Replace("}", "");
            result = result.Replace("[", "").Replace("]", "").Replace("´", "").Replace("`", "");
            result = result.Replace("|", "").Replace("µ", "").Replace("~", "").Replace("°", "").Replace("^", "");
            return result;
        }

        private bool CreateFile(string FileName, string Content)
        {
            StreamWriter writer = null;
            try
            {
                // Overwrites any existing file and writes UTF-8 with the encoder's byte order
                // mark. Returns false when the file cannot be opened.
                writer = new StreamWriter(FileName, false, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                return false;
            }

            try
            {
                // A write failure is logged and gives false, and the writer is still closed by the
                // finally block.
                writer.Write(Content);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                return false;
            }
            finally
            {
                writer.Close();
            }

            return true;
        }

        /// <summary>
        /// If there is a COS token in the request and there are two additional parameters with the name "logonParameter1" and "logonParameter2"
        /// in the request, an array with the logon parameters will be returned. If there are no logon parameters in the request, null will be returned.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private string[] GetAdditionalLogonParametersFromRequest(HttpRequest request)
        {
            string parameter = null;
            SortedList<int, string> foundParameters = new SortedList<int, string>();
            // Scans logonParameter1 through logonParameter20 in the query string or form. Found
            // values stay ordered by number and gaps close up, e.g. logonParameter2 and
            // logonParameter5 give a two-element array.
            for (int i = 1; i <= 20; i++)
            {
                parameter = GetKeys(request, "logonParameter" + i.ToString());
                if (parameter != null && !foundParameters.ContainsKey(i))
                    foundParameters.Add(i, parameter);
            }
            // Null, not an empty array, when no parameter is present.
            if (foundParameters.Values.Count == 0)
                return null;

            string[] additionalLogonParameters = new string[foundParameters.Values.Count];
            for (int i = 0; i < foundParameters.Values.Count; i++)
                additionalLogonParameters[i] = foundParameters.Values[i];

            return additionalLogonParameters;
        }

        private string[] GetAdditionalLogonParametersFromRequest(DirectLink directLinkParameters)
        {
            // Same scan over the link's parameters, with the same ordering, gap closing and null
            // result.
            SortedList<int, string> foundParameters = new SortedList<int, string>();
            for (int i = 1; i <= 20; i++)
            {
                string name = "logonParameter" + i;
                string parameter = directLinkParameters.GetParameterValue(name);
                if (parameter != null && !foundParameters.ContainsKey(i))
                    foundParameters.Add(i, parameter);
            }
            if (foundParameters.Values.Count == 0)
                return null;

            string[] additionalLogonParameters = new string[foundParameters.Values.Count];
            for (int i = 0; i < foundParameters.Values.Count; i++)
                additionalLogonParameters[i] = foundParameters.Values[i];

            return additionalLogonParameters;
        }

        public static void IncrementSessionCount()
        {
            lock (s_refSessionCountLock)
            {
                // Counted under the shared lock, and the new value is logged.
                m_SessionCount++;

                Log.WriteDebug("TORVODEXConnector.m_SessionCount is incremented to " + m_SessionCount.ToString());
            }
        }

        public static void DecrementSessionCount()
        {
            lock (s_refSessionCountLock)
            {
                // Never goes below zero, so an extra decrement is ignored.
                if (m_SessionCount > 0)
                {
                    m_SessionCount--;

                    Log.WriteDebug("TORVODEXConnector.m_SessionCount is decremented to " + m_SessionCount.ToString());
                }
            }
        }
        #region static startup members
        /// <summary>
        /// setStartUpValues receives a custom xml returned by checkLogin()
        /// </summary>
        /// <param name="sSettingsXml"></param>
        public void setStartUpValues(string sSettingsXml)
        {
            try
            {
                this.m_Xml_CurrentResult = new XmlDocument();
                // Null or empty XML leaves an empty document. Both lookups then find nothing, and
                // start report and showTree keep their values.
                if (sSettingsXml != null && sSettingsXml.Length > 0)
                {
                    m_Xml_CurrentResult.LoadXml(sSettingsXml);
                }

                // Finds the first start_report element anywhere in the document, and an empty one
                // changes nothing.
                XmlNode theResult = m_Xml_CurrentResult.SelectSingleNode("//start_report");
                if (theResult != null && theResult.InnerText.Length > 0)
                {
                    m_StartReport = theResult.InnerText;
                    // Keeps the trailing 36 characters, the length of a hyphenated GUID string,
                    // e.g. a 40-character value loses its first four.
                    if (m_StartReport.Length > 36)
                        m_StartReport = m_StartReport.Substring(m_StartReport.Length - 36, 36);
                }

                theResult = m_Xml_CurrentResult.SelectSingleNode("//show_tree");
                // Convert.ToBoolean accepts true or false in any case.
                if (theResult != null && theResult.InnerText.Length > 0)
                    this.showTree = Convert.ToBoolean(theResult.InnerText);

                // The parsed document is dropped again, since it is needed only during this call.
                this.m_Xml_CurrentResult = null;
            }
            catch (XmlException xmlE)
            {
                Log.WriteDebug( xmlE);
                this.m_Xml_CurrentResult = null;
                throw new TORVODEXException(xmlE.ToString());
            }
        }

        /// <summary>
        /// getBrowserType returns the analyzed HTTP_USER_AGENT server variable
        /// </summary>
        /// <param name="serverVariables"></param>
        /// <returns></returns>
        private string getBrowserType(NameValueCollection serverVariables)
        {
            try
            {
                // get virtual path to repository
                string szUserAgent = serverVariables.Get("HTTP_USER_AGENT");

                // Example: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1) is cut from MSIE to
                // the next semicolon, giving MSIE 6.0;. Spaces and parentheses then become
                // semicolons, giving MSIE;6.0;.
                if (!string.IsNullOrEmpty(szUserAgent))
                {
                    int i = szUserAgent.ToUpper().LastIndexOf("MSIE");

                    if (i >= 0)
                    {
                        int k = szUserAgent.IndexOf(";", i, StringComparison.Ordinal);
                        // Without a semicolon after MSIE, the closing parenthesis ends the token
                        // instead.
                        if (k == -1)
                        {
                            k = szUserAgent.IndexOf(")", i, StringComparison.Ordinal);
                        }
                        // Without either end mark, the code falls back to MSIE;6.0;.
                        if (k == -1 || (k - i < 0) || i + (k - i + 1) > szUserAgent.Length)
                            szUserAgent = "MSIE;6.0;";
                        else
                        {
                            szUserAgent = szUserAgent.Substring(i, k - i + 1);
                            szUserAgent = szUserAgent.Replace(" ", ";");
                            szUserAgent = szUserAgent.Replace(")", ";");
                        }
                    }
                    else
                    {

                        // Other agents map by substring to fixed codes, tested in this order.
                        // Anything unmatched becomes NS;5;.
                        if (szUserAgent.IndexOf("Mozilla/4.7") >= 0)
                            szUserAgent = "NS;4;";
                        else if (szUserAgent.IndexOf("Netscape6") >= 0)
                            szUserAgent = "NS;6;";
                        else if (szUserAgent.IndexOf("Netscape/7") >= 0)
                            szUserAgent = "NS;7;";
                        else if (szUserAgent.IndexOf("Opera/6.") >= 0)
                            szUserAgent = "OP;6;";
                        else
                            szUserAgent = "NS;5;";
                    }

                    // this member variable indicates that the browsertype is set to the right value
                    m_browserTypeInitialized = true;

                    return szUserAgent;
                }

                // An empty or missing user agent gives an empty code and leaves the initialized
                // flag false, so BrowserType tries again later.
                return string.Empty;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw ex;
            }
        }

        private string getRealPath(NameValueCollection serverVariables)
        {
            // Example: C:\inetpub\app\ becomes C:/inetpub/app/. A missing APPL_PHYSICAL_PATH makes
            // Regex.Replace throw, and that exception is logged and rethrown.
            try
            {
                // get path to repository
                return Regex.Replace(serverVariables.Get("APPL_PHYSICAL_PATH"), @"\\", "/");
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw ex;
            }
        }

        private string getWebPath(NameValueCollection serverVariables)
        {

            // get virtual path to repository
            string fullWebPath = serverVariables["APPL_MD_PATH"];
            // Example: /LM/W3SVC/1/ROOT/app becomes /app/, and an application at the site root,
            // /LM/W3SVC/1/ROOT, becomes /. The search for /ROOT ignores case.
            int idx = fullWebPath.IndexOf("/ROOT", System.StringComparison.InvariantCultureIgnoreCase);
            string webpath = fullWebPath.Substring(idx + 5);

            // Appends a slash when the result is empty or does not end in one, so callers can
            // append file names directly.
            if (webpath.Length == 0 || webpath[webpath.Length - 1] != '/')
                webpath += '/';

            return webpath;
        }

        #endregion static startup members

        /// <summary>
        /// creates a timestamp string
        /// </summary>
        /// <returns></returns>
        public string getTimeStamp()
        {
            try
            {
                // Hours, minutes, seconds and milliseconds, e.g. 14:25:30.123 gives 142530123.
                // There is no date part, so names built from it repeat each day.
                string sVal = DateTime.Now.ToString("HHmmssfff");
                return sVal;
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                throw ex;
            }
        }

        /// <summary>
        /// mapReportNameToGUID returns the given report name, which is used as the report identifier.
        /// This method gets called when onVISION is started from an external application.
        /// example : ReportName="Report(COREOV.TUTORIALGET)"
        /// </summary>
        /// <param name="theReportName"></param>
        /// <param name="InstanceId"></param>
        /// <returns></returns>

        private string mapReportNameToGUID(string theReportName, string InstanceId)
        {
            // Returns its input unchanged.
            return theReportName;
        }

        /// <summary>
        /// Gets the user name. The returned name depends on the authentication type.
        /// </summary>
        /// <returns></returns>
        internal string getUserName()
        {
            // Under NT authentication the display name is preferred, then m_User. Otherwise the
            // result is always an empty string, even after a forms login.
            if (useNTAuthentication)
            {
                if (!string.IsNullOrEmpty(this.m_DisplayUser))
                    return this.m_DisplayUser;
                else
                    return this.m_User;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Calls AnalyzerNET-OWEB to check wether to keep alive the session
        /// </summary>
        /// <returns></returns>
        public bool isMISOVWEBAlive()
        {
            // Reads the wrapper from session state, and a missing wrapper throws
            // NullReferenceException.
            MISOVWEBWrapper MISOVWEB = HttpContext.Current.Session["MISOVWEBWrapper"] as MISOVWEBWrapper;

            return MISOVWEB.IsMISOVWEBAlive;
        }

        #region pickListHandling

        public ArrayList GetPickListAttributes(string instanceId)
        {
            try
            {
                Commands.GetPickListAttributesCommand command = new WebServices.Commands.GetPickListAttributesCommand();
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                // Returns the text of every attribute element in the result XML, in document
                // order.
                return this.GetPickListManagerCommandResultList(xmlResult, "attribute");
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public ArrayList GetPickListAllElements(string buttonName, string listDefinition, string instanceId)
        {
            try
            {
                Commands.PickListGetAllElementsCommand command = new WebServices.Commands.PickListGetAllElementsCommand(buttonName, listDefinition);
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                // Stores the inversion flag from the same XML before the elements are parsed, so
                // PickListHierarchyIsInverted reflects the last full load.
                this.m_bPickListHierarchyIsInverted = this.IsPickListManagerHierarchyInverted(xmlResult);
                return this.GetPickListManagerCommandResultList(xmlResult);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public ArrayList ExpandPickListElementByName(string buttonName, string elementName, string instanceId)
        {
            try
            {
                Commands.PickListExpandElementByNameCommand command = new WebServices.Commands.PickListExpandElementByNameCommand(buttonName, elementName);
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                // Returns the elements the server reports for the expanded node, parsed the same
                // way as a full load.
                return this.GetPickListManagerCommandResultList(xmlResult);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public bool CollapsePickListElementByName(string buttonName, string elementName, string instanceId)
        {
            try
            {
                Commands.PickListCollapseElementByNameCommand command = new WebServices.Commands.PickListCollapseElementByNameCommand(buttonName, elementName);
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                // Collapse, select, unselect and sort all return the boolean text of the first
                // result element, or false when there is none.
                return this.GetPickListManagerCommandResult(xmlResult);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public bool SelectPickListElementByName(string buttonName, string elementName, string instanceId)
        {
            try
            {
                Commands.PickListSelectElementByNameCommand command = new WebServices.Commands.PickListSelectElementByNameCommand(buttonName, elementName);
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                return this.GetPickListManagerCommandResult(xmlResult);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public bool UnselectPickListElementByName(string buttonName, string elementName, string instanceId)
        {
            try
            {
                Commands.PickListDeSelectElementByNameCommand command = new WebServices.Commands.PickListDeSelectElementByNameCommand(buttonName, elementName);
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                return this.GetPickListManagerCommandResult(xmlResult);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public bool SelectPickListAll(string buttonName, string instanceId)
        {
            try
            {
                Commands.PickListSelectAllCommand command = new WebServices.Commands.PickListSelectAllCommand(buttonName);
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                return this.GetPickListManagerCommandResult(xmlResult);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public bool UnselectPickListAll(string buttonName, string instanceId)
        {
            try
            {
                Commands.PickListDeSelectAllCommand command = new WebServices.Commands.PickListDeSelectAllCommand(buttonName);
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                return this.GetPickListManagerCommandResult(xmlResult);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public bool SortPickList(string buttonName, bool ascending, long sortBy, string instanceId)
        {
            try
            {
                // Sort direction and key are sent as invariant-culture text, e.g. True and 2.
                Commands.PickListSortCommand command = new WebServices.Commands.PickListSortCommand(buttonName, ascending.ToString(CultureInfo.InvariantCulture), sortBy.ToString(CultureInfo.InvariantCulture));
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                return this.GetPickListManagerCommandResult(xmlResult);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public ArrayList SearchPickList(string buttonName, string pattern, long searchBy, string instanceId)
        {
            try
            {
                Commands.PickListSearchCommand command = new WebServices.Commands.PickListSearchCommand(buttonName, pattern, searchBy.ToString(CultureInfo.InvariantCulture));
                command.InstanceId = instanceId;
                string xmlResult;

                command.Execute(out xmlResult);
                this.HandleExecuteCommandResult(command);
                // Search returns plain strings from element tags, not PickListItem objects.
                return GetPickListManagerCommandResultList(xmlResult, "element");
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        public bool SetPickedElementsIntoList(string buttonName, string instanceId)
        {
            try
            {
                Commands.PickListSetPickedElementsInToListCommand command = new WebServices.Commands.PickListSetPickedElementsInToListCommand(buttonName);
                command.InstanceId = instanceId;
                string reportCommandResult;

                command.Execute(out reportCommandResult);
                string statusXml = this.HandleExecuteCommandResult(command);

                // The report file is always rewritten after the picked elements are applied.
                CurrentReportFileName = this.WriteHtmlIntoFile(reportCommandResult, instanceId);

                // The boolean result comes from the type element of the status XML, and that call
                // also sets LastErrorText.
                return this.GetPickListManagerCommandResultType(statusXml);
            }
            catch (TORVODEXException torvodexEx)
            {
                Log.WriteDebug(torvodexEx);
                throw new SetPickedElementsIntoListFailedException(torvodexEx.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                throw;
            }
        }

        public bool CancelPickListManager(string buttonName, string instanceId)
        {
            try
            {
                Commands.PickListCancelCommand command = new WebServices.Commands.PickListCancelCommand(buttonName);
                command.InstanceId = instanceId;

                command.Execute();
                this.HandleExecuteCommandResult(command);
                // Returns true whenever no exception was thrown.
                return true;
            }
            catch (TORVODEXException torvodexEx)
            {
                Log.WriteDebug(torvodexEx);
                throw new CancelPickListFailedException(torvodexEx.getUserMessage());
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }

        private bool IsPickListManagerHierarchyInverted(string xmlFragment)
        {
            // Reads the first isinverted element and defaults to false when there is none. Text
            // that is not true or false throws.
            XmlTextReader tr = this.GetXmlTextReader(xmlFragment);
            bool isPickListHierarchyInverted = false;
            while (tr.Read())
            {
                if (tr.Name.Equals("isinverted"))
                {
                    isPickListHierarchyInverted = Convert.ToBoolean(tr.ReadString());
                    break;
                }
            }
            tr.Close();
            return isPickListHierarchyInverted;
        }

        /// <summary>
        /// returns whether the action was executed successfully
        /// </summary>
        /// <param name="xmlFragment"></param>
        /// <returns></returns>
        private bool GetPickListManagerCommandResult(string xmlFragment)
        {
            // Reads the first result element as a boolean and defaults to false.
            XmlTextReader tr = this.GetXmlTextReader(xmlFragment);
            bool result = false;
            while (tr.Read())
            {
                if (tr.Name.Equals("result"))
                {
                    result = Convert.ToBoolean(tr.ReadString());
                    break;
                }
            }
            tr.Close();
            return result;
        }

        private bool GetPickListManagerCommandResultType(string xmlFragment)
        {
            XmlTextReader tr = this.GetXmlTextReader(xmlFragment);
            bool result = false;
            string infoText = string.Empty;
            // Reads until a type element says Success or onVisionInfo, compared
            // case-insensitively, either of which gives true.
            while (tr.Read())
            {
                if (tr.Name.Equals("type"))
                {
                    string typeText = tr.ReadString();
                    if (string.Compare(typeText, "Success", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = true;
                        break;
                    }
                    else if (string.Compare(typeText, "onVisionInfo", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = true;
                        break;
                    }
                }
                else if (tr.Name.Equals("onVisionInfo"))
                {
                    // Text of onVisionInfo elements seen before that point is joined into
                    // infoText.
                    infoText += tr.ReadString();
                }
            }
            tr.Close();
            // LastErrorText is replaced on every call, even with an empty string.
            this.m_LastErrorText = infoText;
            return result;
        }

        private System.Collections.ArrayList GetPickListManagerCommandResultList(string xmlFragment)
        {
            XmlTextReader tr = this.GetXmlTextReader(xmlFragment);
            ArrayList resultList = new ArrayList();
            resultList.Clear();
            while (tr.Read())
            {
                // Each element must list exactly ten children in this order: display_name, unique
                // name, three attributes, level, flag, selected, index and parent index. Each Read
                // steps from the previous child's end onto the next one, so the order is fixed.
                if (tr.Name.Equals("element"))
                {
                    // An element whose first child is not display_name is skipped without creating
                    // an item.
                    tr.Read();
                    if (tr.Name.Equals("display_name"))
                    {
                        PickListItem newElement = new PickListItem(tr.ReadString());
                        tr.Read();
                        newElement.UniqueName = tr.ReadString();
                        tr.Read();
                        newElement.Attribut1 = tr.ReadString();
                        tr.Read();
                        newElement.Attribut2 = tr.ReadString();
                        tr.Read();
                        newElement.Attribut3 = tr.ReadString();
                        tr.Read();
                        newElement.Level = Convert.ToInt32(tr.ReadString());
                        tr.Read();
                        newElement.Flag = Convert.ToInt32(tr.ReadString());
                        tr.Read();
                        // Selected arrives as an integer, e.g. 1 gives true and 0 gives false.
                        newElement.Selected = Convert.ToBoolean(Convert.ToInt32(tr.ReadString()));
                        tr.Read();
                        newElement.Index = Convert.ToInt32(tr.ReadString());
                        tr.Read();
                        newElement.ParentIndex = Convert.ToInt32(tr.ReadString());
                        // Every element starts collapsed.
                        newElement.Expanded = false;
                        resultList.Add(newElement);
                    }
                    tr.Read();
                }
            }
            tr.Close();
            return resultList;
        }

        private System.Collections.ArrayList GetPickListManagerCommandResultList(string xmlFragment, string xmlTagName)
        {
            XmlTextReader tr = this.GetXmlTextReader(xmlFragment);
            ArrayList resultList = new ArrayList();
            resultList.Clear();
            while (tr.Read())
            {
                if (tr.Name.Equals(xmlTagName))
                {
                    resultList.Add(tr.ReadString());
                }
            }
            tr.Close();
            return resultList;
        }

        private XmlTextReader GetXmlTextReader(string xmlFragment)
        {
            NameTable nt = new NameTable();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(nt);
            XmlParserContext context =
                new XmlParserContext(nt, nsmgr, string.Empty, XmlSpace.None);
            // Parses the string as element content, so a fragment with several top-level elements
            // and no single root is accepted.
            XmlTextReader tr = new XmlTextReader(xmlFragment, XmlNodeType.Element, context);
            return tr;
        }
        #endregion pickListHandling

        /// <summary> 
        /// PickListMemberChange
        /// called in order to update the member element 
        /// </summary> 
        /// <param name="CellId"></param> 
        /// <param name="Index"></param> 
        /// <param name="InstanceId"></param> 
        public string PickListMemberChange(string CellId, string Index, string InstanceId)
        {
            // No wrapping around the command: its errors reach the caller as
            // HandleExecuteCommandResult throws them. Only file write errors become
            // TORVODEXException.
            Commands.PickListMemberChangeCommand command = new WebServices.Commands.PickListMemberChangeCommand(CellId, Index);
            command.InstanceId = InstanceId;
            string sRelativeHtmlFileName = string.Empty;
            string reportCommandResult = string.Empty;

            command.Execute(out reportCommandResult);
            this.HandleExecuteCommandResult(command);

            try
            {
                sRelativeHtmlFileName = WriteHtmlIntoFile(reportCommandResult, InstanceId);
                CurrentReportFileName = sRelativeHtmlFileName;
            }
            catch (Exception ex)
            {
                throw new TORVODEXException(ex.ToString());
            }

            return sRelativeHtmlFileName;
        }
        // PickListMemberChange

        /// <summary> 
        /// PickListMemberExpand
        /// This method is called in order to expand the in the 
        /// interpreters table area entered member entry. 
        /// </summary> 
        /// <param name="CellId"></param> 
        /// <param name="Index"></param> 
        /// <param name="InstanceId"></param> 
        public string PickListMemberExpand(string CellId, string Index, string InstanceId)
        {
            Commands.PickListMemberExpandCommand command = new WebServices.Commands.PickListMemberExpandCommand(CellId, Index);
            command.InstanceId = InstanceId;
            string sRelativeHtmlFileName = string.Empty;

            command.Execute();
            this.HandleExecuteCommandResult(command);

            try
            {
                // Expects the file session_instance_expand.htm in the working folder and renames
                // it to a timestamped name, e.g. abc_1_142530123_expand.htm, which is returned.
                sRelativeHtmlFileName =
                    this.m_SessionID + "_" + InstanceId + "_" + getTimeStamp() + "_expand.htm";

                // A missing source or an existing target makes File.Move throw, which is reported
                // as TORVODEXException. CurrentReportFileName is not changed.
                File.Move(
                    m_strWorkingFolderPath + "/" + this.m_SessionID + "_" + InstanceId + "_expand.htm",
                    m_strWorkingFolderPath + "/" + sRelativeHtmlFileName);
            }
            catch (Exception ex)
            {
                throw new TORVODEXException(ex.ToString());
            }


            return sRelativeHtmlFileName;
        }
        // PickListMemberExpand

        /// <summary> 
        /// PickListMemberCollapse
        /// This method is called in order to collapse the in the
        /// interpreters table area entered member entry.
        /// </summary> 
        /// <param name="CellId"></param> 
        /// <param name="Index"></param> 
        /// <param name="InstanceId"></param> 
        public void PickListMemberCollapse(string CellId, string Index, string InstanceId)
        {
            Commands.PickListMemberCollapseCommand command = new WebServices.Commands.PickListMemberCollapseCommand(CellId, Index);
            command.InstanceId = InstanceId;

            // Returns nothing, and only command errors are raised.
            command.Execute();
            this.HandleExecuteCommandResult(command);
        }
        // PickListMemberCollapse
        #region internal static methods

        private System.Collections.ArrayList GetRepositories(COSWrapper cosWrapper)
        {
            try
            {
                // Collects the names of all registrations in the wrapper's repository
                // configuration.
                ArrayList theCosRepositories = new ArrayList();
                theCosRepositories.Clear();
                AlnoLix.Tools.Configuration.IRepositoryRegistrations repositoryRegistrations =
                    cosWrapper.CosConfiguration.Registrations;

                foreach (AlnoLix.Tools.Configuration.IRepositoryRegistration registration in repositoryRegistrations)
                    theCosRepositories.Add(registration.Name);

                // Sorted here, and sorted again as strings by getRepositoryNames.
                theCosRepositories.Sort();

                return theCosRepositories;
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                throw ex;
            }
        }

        private CosProject GetProjectByName(string projectName, COSWrapper cosWrapper)
        {
            List<CosProject> cosProjects;
            try
            {
                try
                {
                    // A TORVODEXException from the project list is rethrown wrapped with the flag
                    // set to true. Any other failure is logged and rethrown.
                    cosProjects = cosWrapper.getCosProjects().CosProjects;
                }
                catch (TORVODEXException torvodexEx)
                {
                    Log.WriteDebug( torvodexEx);
                    throw new TORVODEXException(torvodexEx.Message, true);
                }

                // Case-insensitive match on the project name. The first match wins, and the result
                // is null when nothing matches.
                foreach (CosProject cosProject in cosProjects)
                    if (string.Compare(cosProject.Name.ToLower(), projectName.ToLower(), StringComparison.OrdinalIgnoreCase) == 0)
                        return cosProject;
                return null;
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                throw;
            }
        }

        #endregion internal static methods

        #region new instance funcs -------

        private string GetReportCatalogGuidByProjectGuid(string sProjectName, string sProjectGuid, string sReportCatalogName, COSWrapper oCosWrapper)
        {
            List<CosReportCatalog> cosReportCatalogs;
            try
            {
                // Case-insensitive match on the catalog name. The result is an empty string when
                // nothing matches, which ExecuteLoginForDirectLink treats as an error.
                cosReportCatalogs = oCosWrapper.getCosReportCatalogsByProjectGuid(sProjectName, sProjectGuid);
                foreach (CosReportCatalog cosReportCatalog in cosReportCatalogs)
                    if (string.Compare(cosReportCatalog.Name, sReportCatalogName, true) == 0)
                        return cosReportCatalog.ID.ToString();

                return "";
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the authentication sytem guid created from the authentication sytem object of the given repositroy.
        /// </summary>
        /// <param name="myRepository">the repostory</param>
        /// <param name="myProvider">the provider</param>
        /// <param name="theCosWrapper">the cosWrapper</param>
        /// <returns>the providers guid</returns>
        private string getAuthenticationSystemGuid(string myRepository, string myProvider, COSWrapper theCosWrapper)
        {
            try
            {
                // A provider whose name matches case-insensitively supplies its ProviderType as
                // the result.
                ZalneZa.Repository.Sso.ISsoProviderInformations providerInfos =
                    theCosWrapper.getSsoProvider(myRepository);

                foreach (ZalneZa.Repository.Sso.ISsoProviderInformation provider in providerInfos)
                    if (string.Compare(provider.Name, myProvider, true) == 0)
                        return provider.ProviderType.ToString();

                // Without a match, three provider names get fixed GUID strings.
                if (string.Compare(myProvider, "BPA", true) == 0) // for DecisionWare
                    return "4e2cdc96-3bd0-4825-adc1-98995d2e95e3";
                else if (string.Compare(myProvider, "Dorveren", true) == 0) //for Dorveren
                    return "0BAB2C5B-5054-4686-8B80-84474B7B76E5";
                else if (string.Compare(myProvider, "DorverenFs", true) == 0) //for DorverenFs
                    return "43A11889-6723-4AFB-A448-CF65668D98DA";
                // Every other provider name gets the zero GUID string.
                return ("00000000-0000-0000-0000-000000000000");
            }
            catch (Exception ex)
            {
                Log.WriteDebug( ex);
                throw ex;
            }
        }

        public System.Globalization.CultureInfo setRegionalSettings(
            int iSessionLCID, string sSessionLCID)
        {
            System.Globalization.CultureInfo cisetRegionalSettings;

            try
            {
                #region this works for .Net-cutures = new implementation for OAT configurations
                // A culture name from the link takes precedence over the numeric session LCID.
                if (sSessionLCID != null)
                {
                    int iTmpLcid = 0;

                    // Matching is exact and case-sensitive, e.g. de maps to 1031 and pt-br to
                    // 1046. Unlisted names such as en-gb, or other casing, go to the name-based
                    // constructor.
                    switch (sSessionLCID)
                    {
                        case "ar-sa":
                            iTmpLcid = 1025;
                            break;

                        case "bg":
                            iTmpLcid = 1026;
                            break;

                        case "ca":
                            iTmpLcid = 1027;
                            break;

                        case "zh-tw":
                            iTmpLcid = 1028;
                            break;

                        case "cs":
                            iTmpLcid = 1029;
                            break;

                        case "da":
                            iTmpLcid = 1030;
                            break;

                        case "de":
                            iTmpLcid = 1031;
                            break;

                        case "el":
                            iTmpLcid = 1032;
                            break;

                        case "en":     //CultureInfo does not support 2-digit neutral languages
                        case "en-us":
                            iTmpLcid = 1033;
                            break;

                        case "fi":
                            iTmpLcid = 1035;
                            break;

                        case "fr":
                            iTmpLcid = 1036;
                            break;

                        case "he":
                            iTmpLcid = 1037;
                            break;

                        case "hu":
                            iTmpLcid = 1038;
                            break;

                        case "it":
                            iTmpLcid = 1040;
                            break;

                        case "ja":
                            iTmpLcid = 1041;
                            break;

                        case "ko":
                            iTmpLcid = 1042;
                            break;

                        case "nl":
                            iTmpLcid = 1043;
                            break;

                        case "no":
                            iTmpLcid = 1044;
                            break;

                        case "pl":
                            iTmpLcid = 1045;
                            break;

                        case "pt-br":
                            iTmpLcid = 1046;
                            break;

                        case "ro":
                            iTmpLcid = 1048;
                            break;

                        case "ru":
                            iTmpLcid = 1049;
                            break;

                        case "hr":
                            iTmpLcid = 1050;
                            break;

                        case "sk":
                            iTmpLcid = 1051;
                            break;

                        case "sv":
                            iTmpLcid = 1053;
                            break;

                        case "th":
                            iTmpLcid = 1054;
                            break;

                        case "tr":
                            iTmpLcid = 1055;
                            break;

                        case "uk":
                            iTmpLcid = 1058;
                            break;

                        case "sl":
                            iTmpLcid = 1060;
                            break;

                        case "et":
                            iTmpLcid = 1061;
                            break;

                        case "lv":
                            iTmpLcid = 1062;
                            break;

                        case "lt":
                            iTmpLcid = 1063;
                            break;

                        case "eu":
                            iTmpLcid = 1069;
                            break;

                        case "zh-cn":
                            iTmpLcid = 2052;
                            break;

                        case "pt":
                            iTmpLcid = 2070;
                            break;

                        case "sr":
                            iTmpLcid = 2074;
                            break;

                        case "es":
                            iTmpLcid = 3082;
                            break;
                    }

                    // iTmpLcid stays 0 for unlisted names. CultureInfo(name, true) then uses the
                    // user-overridden settings of that culture.
                    if (iTmpLcid > 0)
                        cisetRegionalSettings = new System.Globalization.CultureInfo(iTmpLcid);
                    else
                        cisetRegionalSettings = new System.Globalization.CultureInfo(sSessionLCID, true);
                }
                else
                    cisetRegionalSettings = new System.Globalization.CultureInfo(iSessionLCID);
                #endregion this works for .Net-cutures = new implementation for OAT configurations
            }
            catch (Exception)
            {
                // An unknown culture name or LCID ends here with the session LCID. If that LCID is
                // itself invalid, this constructor throws out of the method.
                cisetRegionalSettings = new System.Globalization.CultureInfo(iSessionLCID);
                Log.WriteInfo(LogIDs.Exception);
            }

            return cisetRegionalSettings;
        }

        public void keepSessionCommand()
        {
            // Keep-alives are sent only after MakeContextUrl has run, and stop once logout clears
            // the flag.
            if (this.isExeStarted)
            {
                Commands.KeepAliveCommand command = new Commands.KeepAliveCommand();
                // The command's status is not checked, so a failed keep-alive raises nothing here.
                command.Execute();
            }
        }
        #endregion new instance funcs -------

        #endregion methods
    }
}
