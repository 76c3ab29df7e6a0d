/*
 * Keeps one user's state for the web application in a single object stored in the ASP.NET session.
 * The object is reached through the static Instance property, which only reads the session entry
 * and never creates it, so other code must construct the object and store it under the key that
 * Instance reads. The constructor creates the connector, which stays fixed for the object's life,
 * and gives every other field except the lazily built report tree its starting value. Almost every
 * other member is a plain get/set pair with no checks. Together they carry flags, selections and
 * texts between requests for login, the book and folder print wizards, writeback, pick lists and
 * direct links.
 */
namespace EvroLix.WebServices
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Web;
    using EvroLix.ReportDialogs.PropertyBags;
    using EvroLix.WSDataProvider;
    using EvroLix.WSDataProvider.Books;
    using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;

    /*****************************************************************************************************/
    public class TORVODEXSessionVariables
    {
        #region Properties TORVODEX intern
        /// <summary>
        /// Stays null until the LodReportTree getter first runs. The constructor does not touch it,
        /// so the tree is built on demand rather than when the session object is created.
        /// </summary>
        private LodReportTree m_refLodReportTree = null;
        /// <summary>
        /// Assigned once in the constructor and exposed without a setter, so every caller of
        /// CurrentTorvodexConnector in this session works against the same connector object.
        /// </summary>
        private TORVODEXConnector m_torvodexConnector = null;
        /// <summary>
        /// Starts null and is only filled through the CurrentCOSWrapper setter, so readers must
        /// allow for a missing wrapper until some caller has assigned one.
        /// </summary>
        private COSWrapper m_cosWrapper = null;

        /// <summary>
        /// LastException and LastButOneException are two independent slots. Nothing here moves the
        /// last exception into the older slot, so a caller that wants a two-deep history must copy
        /// LastException across before overwriting it.
        /// </summary>
        private TORVODEXException m_LastException = null;
        private TORVODEXException m_LastButOneException = null;
        /// <summary>
        /// Starts null and holds whatever provider information a caller last stored. Nothing here
        /// refreshes it when the connection or login changes.
        /// </summary>
        private ZalneZa.Repository.Sso.ISsoProviderInformations m_CurrentProviders = null;
        /// <summary>
        /// The wizard settings, the two report books and the folder print ranges all start null and
        /// are filled only through their setters, so each read must allow for null.
        /// </summary>
        private FolderSettings m_BookPrintWizardSettings = null;
        private ReportBook m_BookPrintWizardCurrentReportBook = null;
        private ReportBook m_ReportBookForScheduler = null;
        private RangeList m_FolderPrintRanges = null;
        private DataSources m_CurrentDataSources = null;
        /// <summary>
        /// Starts null rather than as an empty list, so a caller must assign a list before adding
        /// to it through the getter.
        /// </summary>
        private List<string> m_BookPrintWizardListCheckedReports = null;
        /// <summary>
        /// These connection and error flags all start false and change only when a setter is
        /// called. None of them is reset automatically after being read.
        /// </summary>
        private bool m_ShowLogin = false;
        private bool m_LoginControlIsVisible = false;
        private bool m_IsLoginException = false;
        private bool m_IsError = false;
        private bool m_ChangedAlias = false;
        private bool m_SkipAfterConnectionFailed = false;
        private bool m_CancelAfterConnectionFailed = false;
        private bool m_DirectLinkFailed = false;
        private bool m_ShowFailedConnections = false;

        /// <summary>
        /// Returns null in three cases: there is no HTTP context (for example, code running outside
        /// a request), the request has no session, or the session holds no object of this type
        /// under the key. It never creates or stores an instance.
        /// </summary>
        public static TORVODEXSessionVariables Instance
        {
            get
            {
                System.Web.HttpContext context = System.Web.HttpContext.Current;

                // Both checks are needed: HttpContext.Current is null outside a request, and
                // Session is null when the handler has no session state enabled.
                if ((context == null) || (context.Session == null))
                {
                    return null;
                }

                // The as cast gives null both when the key is absent and when an object of another
                // type is stored there, so callers cannot tell the two cases apart. The key text
                // must match the one used wherever the object is stored.
                TORVODEXSessionVariables msv = context.Session["mySessionVariables"] as TORVODEXSessionVariables;
                return msv;
            }
        }

        /// <summary>
        /// The TORVODEXConnector is built only here. CurrentTorvodexConnector has no setter, so one connector
        /// serves the whole lifetime of this object.
        /// </summary>
        public TORVODEXSessionVariables(string theSessionID, NameValueCollection theServerVariables, string theCurrentLanguage)
        {
            // The session ID, server variables and language go only to the connector and are not
            // kept in fields here, so this object cannot report them later.
            m_torvodexConnector = new TORVODEXConnector(theSessionID, theServerVariables, theCurrentLanguage);
            m_cosWrapper = null;

            // These assignments repeat the field initializers. Initializers run before the
            // constructor body, so if the two ever disagree, the value written here is the one
            // that holds.
            m_LastException = null;
            m_LastButOneException = null;
            m_CurrentProviders = null;
            m_BookPrintWizardSettings = null;
            m_BookPrintWizardCurrentReportBook = null;
            m_ReportBookForScheduler = null;
            m_FolderPrintRanges = null;
            m_CurrentDataSources = null;
            m_BookPrintWizardListCheckedReports = null;
            m_ShowLogin = false;
            m_LoginControlIsVisible = false;
            m_IsLoginException = false;
            m_IsError = false;
            m_ChangedAlias = false;
            m_SkipAfterConnectionFailed = false;
            m_CancelAfterConnectionFailed = false;
            m_DirectLinkFailed = false;
            m_ShowFailedConnections = false;
            // Most flags start false, but a few start true: IsFirstLogin here,
            // BookPrintWizardShowWizard below, and all ten ShowXxxButtonByDirectLink flags.
            m_isFirstLogin = true;
            m_executingLogin = false;
            m_bIsReportBookGivenWithinWizard = false;
            m_bIsFolderPrintLayoutControlInitialized = false;
            m_bHasPrintFolderToReloadRanges = false;
            m_bShowStartReport = false;
            m_bSetNewPasswordExecuted = false;
            m_bSetNewPasswordCanceled = false;
            m_bUseCosWrapperAccount = false;
            m_bUseStoredPassword = false;
            m_bContinueLogin = false;
            m_bExecuteFolderPrintAction = false;
            m_bBookPrintWizardShowWizard = true;
            m_bBookPrintWizardSelectReportsIsInitialized = false;
            m_bBookPrintWizardUseCurrentReport = false;
            m_bGetReportBookSettingsError = false;
            m_bSecondLoginAvoided = false;
            m_bIsFailedConnectionDialogOpen = false;
            m_bCellRefreshExecuted = false;
            m_bWriteBackBySaveDialogExecuted = false;
            m_bBookPrintWizardCalledFromScheduledTaskManager = false;
            m_bBookPrintIsGlobalReportBook = false;
            m_bLoginReportCatalogCanAdministerScheduledTasks = false;
            m_bImmediateWriteBackExecuted = false;

            m_sImmediateWritebackCell = string.Empty;
            m_sImmediateWritebackDirection = string.Empty;
            // Credentials is the only login value set to null here. The surrounding strings start
            // empty, so string checks should test for empty unless a setter may have stored null.
            m_StoredPassword = string.Empty;
            m_Credentials = null;
            m_LoginProjectGUID = string.Empty;
            m_LoginProjectName = string.Empty;
            m_LoginReportCatalogGUID = string.Empty;
            m_LoginReportCatalogName = string.Empty;
            m_LoginProviderGUID = string.Empty;
            m_LoginRepository = string.Empty;
            m_PickListReturnValue = string.Empty;
            m_PickListButtonName = string.Empty;
            m_PickListIsNetscape = string.Empty;
            m_GeneralErrorMessage = string.Empty;
            m_sBookPrintWizardSelectedReportBookGuid = string.Empty;
            m_sFolderPrintSelectedReportGuid = string.Empty;
            m_sFolderPrintSelectedRangeGuid = string.Empty;
            m_sFolderPrintSelectElementCurrentValue = string.Empty;
            m_sFolderPrintSelectElementType = string.Empty;
            m_sBookPrintOutputFileName = string.Empty;
            m_sBookPrintOutputFileExtension = string.Empty;
            m_sCurrentInstanceIdWhileBookPrintWizard = string.Empty;
            m_sCurrentActionCell = string.Empty;
            // The count starts at -1, which is kept apart from a real count of zero, so code can
            // tell whether a count has been stored yet.
            m_DBConnectionCount = -1;
            // The wizard starts at the Invalid step until a caller sets
            // CurrentBookPrintWizardStep.
            m_iCurrentBookPrintWizardStep = BookPrintWizardStep.Invalid;
            // Unlike the other collections, the instance list starts as a new empty ArrayList, so
            // validInstances can be read and added to at once unless a setter replaces it with
            // null.
            m_Instances = new ArrayList();
            // Stays null until a caller assigns a member list for the select-member dialog.
            m_SelectMemberDialogList = null;
            m_bSelectMemberDialogClosedWithOK = false;
            m_sSelectMemberDialogSelectedMember = string.Empty;
            m_sExportReportInfo = string.Empty;
            m_sRenderInfo = string.Empty;

            m_selectedReportTreeReportID = string.Empty;

            // Every direct-link button flag starts true, so each button counts as shown until its
            // setter turns it off.
            m_blnShowLogoffButtonByDirectLink = true;
            m_blnShowBackButtonByDirectLink = true;
            m_blnShowWritebackButtonByDirectLink = true;
            m_blnShowExcelButtonByDirectLink = true;
            m_blnShowPDFButtonByDirectLink = true;
            m_blnShowExportWizardButtonByDirectLink = true;
            m_blnShowPasswordButtonByDirectLink = true;
            m_blnShowAliasButtonByDirectLink = true;
            m_blnShowScheduleTasksManagerButtonByDirectLink = true;
            m_blnShowHelpButtonByDirectLink = true;

            // The only flag in the direct-link group that starts false.
            m_blnSkipSkipButton = false;
        }

        /// <summary>
        /// Builds the tree on the first read and returns the same object afterwards. There is no
        /// setter, so this getter never returns null and the tree lives as long as this session
        /// object.
        /// </summary>
        public LodReportTree LodReportTree
        {
            get
            {
                if (null == m_refLodReportTree)
                {
                    m_refLodReportTree = new LodReportTree();
                }

                return m_refLodReportTree;
            }
        }

        /// <summary>
        /// Read-only, so replacing the connector means constructing and storing a new session
        /// object.
        /// </summary>
        public TORVODEXConnector CurrentTorvodexConnector
        {
            get
            {
                return m_torvodexConnector;
            }
        }

        /// <summary>
        /// The setter accepts null, so readers should check the wrapper before use.
        /// </summary>
        public COSWrapper CurrentCOSWrapper
        {
            get
            {
                return m_cosWrapper;
            }

            set
            {
                m_cosWrapper = value;
            }
        }

        public TORVODEXException LastException
        {
            get
            {
                return m_LastException;
            }

            set
            {
                m_LastException = value;
            }
        }

        public TORVODEXException LastButOneException
        {
            get
            {
                return m_LastButOneException;
            }

            set
            {
                m_LastButOneException = value;
            }
        }

        public ZalneZa.Repository.Sso.ISsoProviderInformations CurrentProviders
        {
            get
            {
                return m_CurrentProviders;
            }

            set
            {
                m_CurrentProviders = value;
            }
        }

        public FolderSettings BookPrintWizardSettings
        {
            get
            {
                return m_BookPrintWizardSettings;
            }

            set
            {
                m_BookPrintWizardSettings = value;
            }
        }

        public ReportBook BookPrintWizardCurrentReportBook
        {
            get
            {
                return m_BookPrintWizardCurrentReportBook;
            }

            set
            {
                m_BookPrintWizardCurrentReportBook = value;
            }
        }

        public ReportBook ReportBookForScheduler
        {
            get
            {
                return m_ReportBookForScheduler;
            }

            set
            {
                m_ReportBookForScheduler = value;
            }
        }

        public List<string> BookPrintWizardListCheckedReports
        {
            get
            {
                return m_BookPrintWizardListCheckedReports;
            }

            set
            {
                m_BookPrintWizardListCheckedReports = value;
            }
        }

        public RangeList FolderPrintRanges
        {
            get
            {
                return m_FolderPrintRanges;
            }

            set
            {
                m_FolderPrintRanges = value;
            }
        }

        /// <summary>
        /// The setter clears the field and then stores value, so the net result is the same as a
        /// plain assignment; null is accepted.
        /// </summary>
        public DataSources CurrentDataSources
        {
            get
            {
                return m_CurrentDataSources;
            }

            set
            {
                m_CurrentDataSources = null;
                m_CurrentDataSources = value;
            }
        }

        /// <summary>
        /// ShowLogin, LoginControlIsVisible, IsLoginException and IsError are separate flags with
        /// no link between them, so setting one never changes another.
        /// </summary>
        public bool ShowLogin
        {
            get
            {
                return m_ShowLogin;
            }

            set
            {
                m_ShowLogin = value;
            }
        }

        public bool LoginControlIsVisible
        {
            get
            {
                return m_LoginControlIsVisible;
            }

            set
            {
                m_LoginControlIsVisible = value;
            }
        }

        public bool IsLoginException
        {
            get
            {
                return m_IsLoginException;
            }

            set
            {
                m_IsLoginException = value;
            }
        }

        public bool IsError
        {
            get
            {
                return m_IsError;
            }

            set
            {
                m_IsError = value;
            }
        }

        /// <summary>
        /// Set only through this setter and not cleared automatically. A caller that acts on it
        /// must reset it itself.
        /// </summary>
        public bool ChangedAlias
        {
            get
            {
                return m_ChangedAlias;
            }

            set
            {
                m_ChangedAlias = value;
            }
        }

        /// <summary>
        /// SkipAfterConnectionFailed and CancelAfterConnectionFailed are independent and can both
        /// be true at once, so callers decide which one takes precedence.
        /// </summary>
        public bool SkipAfterConnectionFailed
        {
            get
            {
                return m_SkipAfterConnectionFailed;
            }

            set
            {
                m_SkipAfterConnectionFailed = value;
            }
        }

        public bool CancelAfterConnectionFailed
        {
            get
            {
                return m_CancelAfterConnectionFailed;
            }

            set
            {
                m_CancelAfterConnectionFailed = value;
            }
        }

        public bool DirectLinkFailed
        {
            get
            {
                return m_DirectLinkFailed;
            }

            set
            {
                m_DirectLinkFailed = value;
            }
        }

        public bool ShowFailedConnections
        {
            get
            {
                return m_ShowFailedConnections;
            }

            set
            {
                m_ShowFailedConnections = value;
            }
        }
        #endregion Properties TORVODEX intern

        #region Properties Login
        /// <summary>
        /// Starts true in both the initializer and the constructor. Nothing in this class sets it
        /// to false; only the IsFirstLogin setter can.
        /// </summary>
        private bool m_isFirstLogin = true;
        private bool m_executingLogin = false;
        private bool m_bIsReportBookGivenWithinWizard = false;
        private bool m_bIsFolderPrintLayoutControlInitialized = false;
        private bool m_bHasPrintFolderToReloadRanges = false;
        private bool m_bShowStartReport = false;
        private bool m_bSetNewPasswordExecuted = false;
        private bool m_bSetNewPasswordCanceled = false; // this is neccessary because Cancel does not let a "->" in the url, but the wizards are depending on it
        private bool m_bUseCosWrapperAccount = false;
        private bool m_bUseStoredPassword = false;
        private bool m_bContinueLogin = false;

        /// <summary>
        /// Holds the string exactly as given to the StoredPassword setter and starts empty.
        /// UseStoredPassword is a separate flag and does not change when this is set.
        /// </summary>
        private string m_StoredPassword = string.Empty;
        private ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials.ICredentials m_Credentials = null;

        /// <summary>
        /// The login GUID and name strings start empty, not null, in both the initializers and the
        /// constructor, and are never checked for format when set.
        /// </summary>
        private string m_LoginProjectGUID = string.Empty;
        private string m_LoginProjectName = string.Empty;
        private string m_LoginReportCatalogGUID = string.Empty;
        private string m_LoginReportCatalogName = string.Empty;
        private string m_LoginProviderGUID = string.Empty;
        private string m_LoginRepository = string.Empty;

        public string LoginRepository
        {
            get
            {
                return m_LoginRepository;
            }

            set
            {
                m_LoginRepository = value;
            }
        }

        public string LoginProjectGUID
        {
            get
            {
                return m_LoginProjectGUID;
            }

            set
            {
                m_LoginProjectGUID = value;
            }
        }

        public string LoginProjectName
        {
            get
            {
                return m_LoginProjectName;
            }

            set
            {
                m_LoginProjectName = value;
            }
        }

        public string LoginReportCatalogGUID
        {
            get
            {
                return m_LoginReportCatalogGUID;
            }

            set
            {
                m_LoginReportCatalogGUID = value;
            }
        }

        /// <summary>
        /// Its backing field is declared in the print wizard region further down, not with the
        /// other login fields, and it starts false.
        /// </summary>
        public bool LoginReportCatalogCanAdministerScheduledTasks
        {
            get
            {
                return m_bLoginReportCatalogCanAdministerScheduledTasks;
            }

            set
            {
                m_bLoginReportCatalogCanAdministerScheduledTasks = value;
            }
        }

        public string LoginReportCatalogName
        {
            get
            {
                return m_LoginReportCatalogName;
            }

            set
            {
                m_LoginReportCatalogName = value;
            }
        }

        public string LoginProviderGUID
        {
            get
            {
                return m_LoginProviderGUID;
            }

            set
            {
                m_LoginProviderGUID = value;
            }
        }

        public bool IsFirstLogin
        {
            get
            {
                return m_isFirstLogin;
            }

            set
            {
                m_isFirstLogin = value;
            }
        }

        public bool ExecutingLogin
        {
            get
            {
                return m_executingLogin;
            }

            set
            {
                m_executingLogin = value;
            }
        }

        public bool IsReportBookGivenWithinWizard
        {
            get
            {
                return m_bIsReportBookGivenWithinWizard;
            }

            set
            {
                m_bIsReportBookGivenWithinWizard = value;
            }
        }

        public bool IsFolderPrintLayoutControlInitialized
        {
            get
            {
                return m_bIsFolderPrintLayoutControlInitialized;
            }

            set
            {
                m_bIsFolderPrintLayoutControlInitialized = value;
            }
        }

        public bool HasPrintFolderToReloadRanges
        {
            get
            {
                return m_bHasPrintFolderToReloadRanges;
            }

            set
            {
                m_bHasPrintFolderToReloadRanges = value;
            }
        }

        public bool ShowStartReport
        {
            get
            {
                return m_bShowStartReport;
            }

            set
            {
                m_bShowStartReport = value;
            }
        }

        /// <summary>
        /// SetNewPasswordExecuted and SetNewPasswordCanceled are independent, so a caller can set
        /// both, and neither resets the other.
        /// </summary>
        public bool SetNewPasswordExecuted
        {
            get
            {
                return m_bSetNewPasswordExecuted;
            }

            set
            {
                m_bSetNewPasswordExecuted = value;
            }
        }

        public bool SetNewPasswordCanceled
        {
            get
            {
                return m_bSetNewPasswordCanceled;
            }

            set
            {
                m_bSetNewPasswordCanceled = value;
            }
        }

        /// <value>Used to decide whether a connection to the DB will be established using the credentials of the COS wrapper account
        /// (login, serverID, encrypted password) or those of the current user (his OS username, without serverId and without password).</value>
        public bool UseCosWrapperAccount
        {
            get
            {
                return m_bUseCosWrapperAccount;
            }

            set
            {
                m_bUseCosWrapperAccount = value;
            }
        }

        /// <summary>
        /// Only a flag; the password itself is in StoredPassword, and nothing here ties the two
        /// together.
        /// </summary>
        public bool UseStoredPassword
        {
            get
            {
                return m_bUseStoredPassword;
            }

            set
            {
                m_bUseStoredPassword = value;
            }
        }

        public bool ContinueLogin
        {
            get
            {
                return m_bContinueLogin;
            }

            set
            {
                m_bContinueLogin = value;
            }
        }

        public string StoredPassword
        {
            get
            {
                return m_StoredPassword;
            }

            set
            {
                m_StoredPassword = value;
            }
        }

        /// <summary>
        /// Starts null; the setter stores whatever reference it is given.
        /// </summary>
        public ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials.ICredentials Credentials
        {
            get
            {
                return m_Credentials;
            }

            set
            {
                m_Credentials = value;
            }
        }

        /// <summary>
        /// Each ShowXxxButtonByDirectLink property reads and writes its own field, declared in the
        /// print wizard region below, and starts true.
        /// </summary>
        public bool ShowLogoffButtonByDirectLink
        {
            get
            {
                return m_blnShowLogoffButtonByDirectLink;
            }

            set
            {
                m_blnShowLogoffButtonByDirectLink = value;
            }
        }

        public bool ShowBackButtonByDirectLink
        {
            get
            {
                return m_blnShowBackButtonByDirectLink;
            }

            set
            {
                m_blnShowBackButtonByDirectLink = value;
            }
        }

        public bool ShowWritebackButtonByDirectLink
        {
            get
            {
                return m_blnShowWritebackButtonByDirectLink;
            }

            set
            {
                m_blnShowWritebackButtonByDirectLink = value;
            }
        }

        public bool ShowExcelButtonByDirectLink
        {
            get
            {
                return m_blnShowExcelButtonByDirectLink;
            }

            set
            {
                m_blnShowExcelButtonByDirectLink = value;
            }
        }

        public bool ShowPDFButtonByDirectLink
        {
            get
            {
                return m_blnShowPDFButtonByDirectLink;
            }

            set
            {
                m_blnShowPDFButtonByDirectLink = value;
            }
        }

        public bool ShowExportWizardButtonByDirectLink
        {
            get
            {
                return m_blnShowExportWizardButtonByDirectLink;
            }

            set
            {
                m_blnShowExportWizardButtonByDirectLink = value;
            }
        }

        public bool ShowPasswordButtonByDirectLink
        {
            get
            {
                return m_blnShowPasswordButtonByDirectLink;
            }

            set
            {
                m_blnShowPasswordButtonByDirectLink = value;
            }
        }

        public bool ShowAliasButtonByDirectLink
        {
            get
            {
                return m_blnShowAliasButtonByDirectLink;
            }

            set
            {
                m_blnShowAliasButtonByDirectLink = value;
            }
        }

        public bool ShowScheduleTasksManagerButtonByDirectLink
        {
            get
            {
                return m_blnShowScheduleTasksManagerButtonByDirectLink;
            }

            set
            {
                m_blnShowScheduleTasksManagerButtonByDirectLink = value;
            }
        }

        public bool ShowHelpButtonByDirectLink
        {
            get
            {
                return m_blnShowHelpButtonByDirectLink;
            }

            set
            {
                m_blnShowHelpButtonByDirectLink = value;
            }
        }
        #endregion Properties Login

        #region PickListProps
        /// <summary>
        /// All three pick-list values are strings that start empty, including PickListIsNetscape,
        /// so callers compare its text rather than treat it as a bool.
        /// </summary>
        private string m_PickListReturnValue = string.Empty;
        private string m_PickListButtonName = string.Empty;
        private string m_PickListIsNetscape = string.Empty;

        public string PickListReturnValue
        {
            get
            {
                return m_PickListReturnValue;
            }

            set
            {
                m_PickListReturnValue = value;
            }
        }

        public string PickListButtonName
        {
            get
            {
                return m_PickListButtonName;
            }

            set
            {
                m_PickListButtonName = value;
            }
        }

        public string PickListIsNetscape
        {
            get
            {
                return m_PickListIsNetscape;
            }

            set
            {
                m_PickListIsNetscape = value;
            }
        }
        #endregion PickListProps

        /// <summary>
        /// The backing field is declared just below in the next region. It starts empty and holds
        /// whatever text the last setter stored.
        /// </summary>
        public string GeneralErrorMessage
        {
            get
            {
                return m_GeneralErrorMessage;
            }

            set
            {
                m_GeneralErrorMessage = value;
            }
        }

        #region BookPrintWizard/FolderPrintWizard Special Properties

        private string m_GeneralErrorMessage = string.Empty;

        private string m_sBookPrintWizardSelectedReportBookGuid = string.Empty;
        private string m_sFolderPrintSelectedReportGuid = string.Empty;
        private string m_sFolderPrintSelectedRangeGuid = string.Empty;
        private string m_sFolderPrintSelectElementCurrentValue = string.Empty;
        private string m_sFolderPrintSelectElementType = string.Empty;

        private string m_sBookPrintOutputFileName = string.Empty;
        private string m_sBookPrintOutputFileExtension = string.Empty;

        private string m_sCurrentInstanceIdWhileBookPrintWizard = string.Empty;
        private string m_sCurrentActionCell = string.Empty;

        private int m_DBConnectionCount = -1;       // how many DB connections are already defined

        private bool m_bExecuteFolderPrintAction = false;
        private bool m_bBookPrintWizardShowWizard = true;                // need to show the Print properties  of last print before printing anything again

        private bool m_bBookPrintWizardSelectReportsIsInitialized = false; // need this to determine first load and further loads for new ranges

        private bool m_bBookPrintWizardUseCurrentReport = false;
        private bool m_bGetReportBookSettingsError = false;

        private bool m_bSecondLoginAvoided = false;
        private bool m_bIsFailedConnectionDialogOpen = false;
        private bool m_bCellRefreshExecuted = false;

        private BookPrintWizardStep m_iCurrentBookPrintWizardStep = BookPrintWizardStep.Invalid;

        private bool m_bWriteBackBySaveDialogExecuted = false;

        private bool m_bBookPrintWizardCalledFromScheduledTaskManager = false;
        private bool m_bBookPrintIsGlobalReportBook = false;

        private bool m_bLoginReportCatalogCanAdministerScheduledTasks = false;

        private bool m_bImmediateWriteBackExecuted = false;
        private string m_sImmediateWritebackCell = string.Empty;
        private string m_sImmediateWritebackDirection = string.Empty;

        /// <summary>
        /// Set here and again in the constructor. The list is untyped, so its elements come back as
        /// object and need a cast.
        /// </summary>
        private ArrayList m_Instances = new ArrayList();

        /// <summary>
        /// The dialog's member list, OK flag and selected member are separate fields, so a caller
        /// must set all three to record one dialog result.
        /// </summary>
        private List<Member> m_SelectMemberDialogList = null;
        private bool m_bSelectMemberDialogClosedWithOK = false;
        private string m_sSelectMemberDialogSelectedMember = string.Empty;

        private string m_sExportReportInfo = string.Empty;
        private string m_sRenderInfo = string.Empty;

        private string m_selectedReportTreeReportID = string.Empty;

        private bool m_blnShowLogoffButtonByDirectLink = true;
        private bool m_blnShowBackButtonByDirectLink = true;
        private bool m_blnShowWritebackButtonByDirectLink = true;
        private bool m_blnShowExcelButtonByDirectLink = true;
        private bool m_blnShowPDFButtonByDirectLink = true;
        private bool m_blnShowExportWizardButtonByDirectLink = true;
        private bool m_blnShowPasswordButtonByDirectLink = true;
        private bool m_blnShowAliasButtonByDirectLink = true;
        private bool m_blnShowScheduleTasksManagerButtonByDirectLink = true;
        private bool m_blnShowHelpButtonByDirectLink = true;

        private bool m_blnSkipSkipButton = false;
        #endregion

        #region BookPrintWizardSpecial Properties

        /// <summary>
        /// The selected GUIDs below are kept as strings, start empty and are not checked for GUID
        /// format when set.
        /// </summary>
        public string BookPrintWizardSelectedReportBookGuid
        {
            get
            {
                return m_sBookPrintWizardSelectedReportBookGuid;
            }

            set
            {
                m_sBookPrintWizardSelectedReportBookGuid = value;
            }
        }

        public string FolderPrintSelectedReportGuid
        {
            get
            {
                return m_sFolderPrintSelectedReportGuid;
            }

            set
            {
                m_sFolderPrintSelectedReportGuid = value;
            }
        }

        public string FolderPrintSelectedRangeGuid
        {
            get
            {
                return m_sFolderPrintSelectedRangeGuid;
            }

            set
            {
                m_sFolderPrintSelectedRangeGuid = value;
            }
        }

        public string FolderPrintSelectElementCurrentValue
        {
            get
            {
                return m_sFolderPrintSelectElementCurrentValue;
            }

            set
            {
                m_sFolderPrintSelectElementCurrentValue = value;
            }
        }

        public string FolderPrintSelectElementType
        {
            get
            {
                return m_sFolderPrintSelectElementType;
            }

            set
            {
                m_sFolderPrintSelectElementType = value;
            }
        }

        public string CurrentInstanceIdWhileBookPrintWizard
        {
            get
            {
                return m_sCurrentInstanceIdWhileBookPrintWizard;
            }

            set
            {
                m_sCurrentInstanceIdWhileBookPrintWizard = value;
            }
        }

        public string CurrentActionCell
        {
            get
            {
                return m_sCurrentActionCell;
            }

            set
            {
                m_sCurrentActionCell = value;
            }
        }

        /// <summary>
        /// Returns -1 until a caller stores a count.
        /// </summary>
        public int DBConnectionCount
        {
            get
            {
                return m_DBConnectionCount;
            }

            set
            {
                m_DBConnectionCount = value;
            }
        }
        public bool ExecuteFolderPrintAction
        {
            get
            {
                return m_bExecuteFolderPrintAction;
            }

            set
            {
                m_bExecuteFolderPrintAction = value;
            }
        }
        /// <summary>
        /// Unlike the other wizard flags, this one starts true, so the first read returns true
        /// before any caller has set it.
        /// </summary>
        public bool BookPrintWizardShowWizard
        {
            get
            {
                return m_bBookPrintWizardShowWizard;
            }

            set
            {
                m_bBookPrintWizardShowWizard = value;
            }
        }
        public bool BookPrintWizardSelectReportsIsInitialized
        {
            get
            {
                return m_bBookPrintWizardSelectReportsIsInitialized;
            }

            set
            {
                m_bBookPrintWizardSelectReportsIsInitialized = value;
            }
        }
        public bool BookPrintWizardUseCurrentReport
        {
            get
            {
                return m_bBookPrintWizardUseCurrentReport;
            }

            set
            {
                m_bBookPrintWizardUseCurrentReport = value;
            }
        }

        /// <summary>
        /// BookPrintWizardCalledFromScheduledTaskManager and BookPrintIsGlobalReportBook start
        /// false and are independent of the wizard step and of each other.
        /// </summary>
        public bool BookPrintWizardCalledFromScheduledTaskManager
        {
            get
            {
                return m_bBookPrintWizardCalledFromScheduledTaskManager;
            }

            set
            {
                m_bBookPrintWizardCalledFromScheduledTaskManager = value;
            }
        }

        public bool BookPrintIsGlobalReportBook
        {
            get
            {
                return m_bBookPrintIsGlobalReportBook;
            }

            set
            {
                m_bBookPrintIsGlobalReportBook = value;
            }
        }

        public bool GetReportBookSettingsError
        {
            get
            {
                return m_bGetReportBookSettingsError;
            }

            set
            {
                m_bGetReportBookSettingsError = value;
            }
        }

        /// <summary>
        /// Like the other flags in this region, it starts false and stays set until a caller clears
        /// it; reading it does not reset it.
        /// </summary>
        public bool SecondLoginAvoided
        {
            get
            {
                return m_bSecondLoginAvoided;
            }

            set
            {
                m_bSecondLoginAvoided = value;
            }
        }

        public bool IsFailedConnectionDialogOpen
        {
            get
            {
                return m_bIsFailedConnectionDialogOpen;
            }

            set
            {
                m_bIsFailedConnectionDialogOpen = value;
            }
        }

        public bool CellRefreshExecuted
        {
            get
            {
                return m_bCellRefreshExecuted;
            }

            set
            {
                m_bCellRefreshExecuted = value;
            }
        }
        #endregion BookPrintWizardSpecial Properties

        /// <summary>
        /// Like the other ...Executed flags, it starts false and stays true after being set until a
        /// caller writes false again.
        /// </summary>
        public bool WriteBackBySaveDialogExecuted
        {
            get
            {
                return m_bWriteBackBySaveDialogExecuted;
            }

            set
            {
                m_bWriteBackBySaveDialogExecuted = value;
            }
        }

        public bool ImmediateWriteBackExecuted
        {
            get
            {
                return m_bImmediateWriteBackExecuted;
            }

            set
            {
                m_bImmediateWriteBackExecuted = value;
            }
        }

        /// <summary>
        /// The cell and direction are kept as strings that start empty. ImmediateWriteBackExecuted
        /// is a separate flag and is not changed by storing them.
        /// </summary>
        public string ImmediateWriteBackCell
        {
            get
            {
                return m_sImmediateWritebackCell;
            }

            set
            {
                m_sImmediateWritebackCell = value;
            }
        }

        public string ImmediateWriteBackDirection
        {
            get
            {
                return m_sImmediateWritebackDirection;
            }

            set
            {
                m_sImmediateWritebackDirection = value;
            }
        }

        /// <summary>
        /// Lists of all currently loaded instances
        /// </summary>
        public ArrayList validInstances
        {
            get
            {
                return m_Instances;
            }

            // Replacing the list drops the one built in the constructor, and assigning null makes
            // later reads return null.
            set
            {
                m_Instances = value;
            }
        }

        public List<Member> SelectMemberDialogList
        {
            get
            {
                return m_SelectMemberDialogList;
            }

            set
            {
                m_SelectMemberDialogList = value;
            }
        }
        public bool SelectMemberDialogClosedWithOK
        {
            get
            {
                return m_bSelectMemberDialogClosedWithOK;
            }

            set
            {
                m_bSelectMemberDialogClosedWithOK = value;
            }
        }
        public string SelectMemberDialogSelectedMember
        {
            get
            {
                return m_sSelectMemberDialogSelectedMember;
            }

            set
            {
                m_sSelectMemberDialogSelectedMember = value;
            }
        }

        /// <summary>
        /// The property names differ from their backing fields: ExtendedActionExportReportInfo uses
        /// m_sExportReportInfo, and ExtendedActionRenderInfo uses m_sRenderInfo. Both start empty.
        /// </summary>
        public string ExtendedActionExportReportInfo
        {
            get
            {
                return m_sExportReportInfo;
            }

            set
            {
                m_sExportReportInfo = value;
            }
        }

        public string ExtendedActionRenderInfo
        {
            get
            {
                return m_sRenderInfo;
            }

            set
            {
                m_sRenderInfo = value;
            }
        }

        /// <summary>
        /// The output file name and extension are stored apart and never joined here; both start
        /// empty.
        /// </summary>
        public string BookPrintOutputFileExtension
        {
            get
            {
                return m_sBookPrintOutputFileExtension;
            }

            set
            {
                m_sBookPrintOutputFileExtension = value;
            }
        }
        public string BookPrintOutputFileName
        {
            get
            {
                return m_sBookPrintOutputFileName;
            }

            set
            {
                m_sBookPrintOutputFileName = value;
            }
        }

        /// <summary>
        /// Id of currently selected Report in Report Tree
        /// </summary>
        public string SelectedReportTreeReportID
        {
            get
            {
                return m_selectedReportTreeReportID;
            }

            set
            {
                m_selectedReportTreeReportID = value;
            }
        }
        #region Wizard Steps

        /// <summary>
        /// Current step of BookPrintWizard
        /// </summary>
        public BookPrintWizardStep CurrentBookPrintWizardStep
        {
            get
            {
                return m_iCurrentBookPrintWizardStep;
            }

            // The setter does no range check, so any BookPrintWizardStep value, including one
            // outside the declared members, can be stored.
            set
            {
                m_iCurrentBookPrintWizardStep = value;
            }
        }

        #endregion

        #region DirectlinkStuff

        /// <summary>
        /// Starts false in both the initializer and the constructor. It is kept with the
        /// direct-link settings but is not one of the ShowXxxButtonByDirectLink flags.
        /// </summary>
        public bool SkipSkipButton
        {
            get
            {
                return m_blnSkipSkipButton;
            }

            set
            {
                m_blnSkipSkipButton = value;
            }
        }

        #endregion
    }
}
