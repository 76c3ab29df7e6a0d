/*
 * Hosts a user control that edits a web service application's settings, kept in a settings file
 * found through WebServiceSetting, and the sessionState timeout in the web application's
 * web.config, whose folder is read from the registry. Init must be called after construction. It
 * creates a default settings file if none exists, fills the connection list and combo from the
 * machine's repository registrations, and loads the stored values while isInitialize holds back
 * saving in some handlers. After that, most control events write their change into the shared
 * settings object and save the file at once, reporting failures through IMessages. Connecting to a
 * registration logs in, caches its projects and report catalogs in an AvailableCOS item and logs
 * out again, so the combos can be refilled without reconnecting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using Microsoft.Win32;
using System.Xml;
using System.Globalization;
using AlnoLix.Resource;
using AlnoLix.Tools;
using QuateTo.Tools;
using QuateTo.Controls;
using QuateTo.Tools.Authentication;
using AlnoLix.Tools.Configuration;
using ZalneZa.Repository.Sso;

namespace AlnoLix.Controls
{
    public class ctlWebServiceSettings : UserControl
    {
        #region private const

        /// <summary>
        /// Registry key under HKLM whose WebApplicationPath value gives the web application folder;
        /// the constructor appends "web.config" to it directly, so the stored path must already end
        /// with a separator.
        /// </summary>
        private const string Const_RegistryPathWebServices = @"Software\TORVODEX AG\OlapStudio\WebServices\Default Application ID\";
        /// <summary>
        /// Element name searched for in web.config; LoadSettings reads it and
        /// nupTimeOut_ValueChanged writes the first element of this name.
        /// </summary>
        private const string Const_SessionState = "sessionState";
        /// <summary>
        /// Attribute of the sessionState element that holds the session timeout shown in
        /// nupTimeOut.
        /// </summary>
        private const string Const_TimeOut = "timeout";

        #endregion

        #region Help Events

        /// <summary>
        /// Each help event is a private field exposed only through add/remove accessors, so hosts
        /// can subscribe while only this control can raise it; this one is raised when F1 is
        /// pressed on the General tab.
        /// </summary>
        private event HelpNotificationHandler OnGeneralHelpNotification;
        public event HelpNotificationHandler OnGeneralHelpEvent
        {
            add { OnGeneralHelpNotification += value; }
            remove { OnGeneralHelpNotification -= value; }
        }
        /// <summary>
        /// Raised from tabpLogOn_HelpRequested when help is requested on the log-on tab.
        /// </summary>
        private event HelpNotificationHandler OnLogonHelpNotification;
        public event HelpNotificationHandler OnLogonHelpEvent
        {
            add { OnLogonHelpNotification += value; }
            remove { OnLogonHelpNotification -= value; }
        }

        /// <summary>
        /// Raised both by the toolbar Help button and by help requested on the control itself.
        /// </summary>
        private event HelpNotificationHandler OnHelpNotification;
        public event HelpNotificationHandler OnHelpEvent
        {
            add { OnHelpNotification += value; }
            remove { OnHelpNotification -= value; }
        }
        #endregion

        #region public const, variables
        /// <summary>
        /// Signature shared by the three help events; the control passes itself as sender and an
        /// empty EventArgs.
        /// </summary>
        public delegate void HelpNotificationHandler(object sender, EventArgs e);
        /// <summary>
        /// Shared in-memory copy of the settings file; LoadSettings replaces it with the loaded
        /// instance, and the event handlers change it and save it back to m_strFileName.
        /// </summary>
        private WebServiceSetting settings = new WebServiceSetting();
        /// <summary>
        /// True from construction until Init finishes. The combo, connect and timeout handlers skip
        /// their work while it is set, so values assigned during loading are not written back.
        /// cboCOSName_SelectedIndexChanged also sets and clears it around its own placeholder
        /// updates.
        /// </summary>
        private bool isInitialize = true;
        /// <summary>
        /// Sentinel item meaning "no project filter": it appears in cboProjectName as
        /// "&lt;caption&gt;" and maps to string.Empty in settings and in
        /// AvailableCOS.CurrentProject.
        /// </summary>
        private string Const_AllProjects = "<" + StringResource.Singleton.GetString("Cap_AllProjects") + ">";
        /// <summary>
        /// Sentinel item meaning "no report catalog filter"; it maps to string.Empty in
        /// settings.ReportCatalogName and AvailableCOS.CurrentRC.
        /// </summary>
        private string Const_AllRC = "<" + StringResource.Singleton.GetString("Cap_AllReportCatalogs") + ">";
        #endregion

        #region private variables
        /// <summary>
        /// Supplied by Init and used by every catch block to record the exception and show an
        /// error, so it is null before Init runs.
        /// </summary>
        private IMessages messages;
        /// <summary>
        /// Counts ItemChecked events that lvAvailableCOS_ItemChecked ignored; handling only starts
        /// once the count exceeds the number of list items.
        /// </summary>
        private int isInitCountForAvailableCOS = 0;
        /// <summary>
        /// Settings file path: the first entry returned by
        /// WebServiceSetting.GetAvailableWSSettings.
        /// </summary>
        private string m_strFileName;
        /// <summary>
        /// Full path of the web application's web.config, built from the registry value plus
        /// "web.config".
        /// </summary>
        private string m_strFileNameWebConfig;
        #endregion

        #region designer variables
        private System.ComponentModel.IContainer components = null;
        private ErrorProvider errorProvider1;
        private Panel panel1;
        private Label lblInformation;
        private TabControl tabMain;
        private TabPage tabpLogOn;
        private CheckBox cbShowInLogInPage;
        private RadioButton rbUseAllCOS;
        private Button btnConnectCOS;
        private ListView lvAvailableCOS;
        private ComboBox cboRCName;
        private ComboBox cboProjectName;
        private ComboBox cboCOSName;
        private Label lblReportCatalog;
        private Label lblProject;
        private Label lblCOS;
        private RadioButton rbLogOnDefinedCOS;
        private RadioButton rbLogOnAnyCOS;
        private TabPage tabpGeneral;
        private NumericUpDown nupTimeOut;
        private Label lblSessionTimeOut;
        private TextBox txtDispatcherURL;
        private Label lblDispatcherURL;
        private CheckBox cbUseWSDispatcher;
        private ComboBox cboCultures;
        private Label lblUserInterfaceLanguage;
        private Label lblHeader;
        private Panel pnlToolbar;
        private ToolBar tbar;
        private CheckBox cbAllowManualLogon;
        private Panel pnlOption;
        private GroupBox groupBox1;
        private Label lblHint;
        #endregion

        #region constructor
        /// <summary>
        /// Resolves both file paths first, then builds the designer controls; localizing and
        /// toolbar setup must follow InitializeComponent because they assign to controls it
        /// creates.
        /// </summary>
        public ctlWebServiceSettings()
        {
            m_strFileName = WebServiceSetting.GetAvailableWSSettings()[0];
            m_strFileNameWebConfig = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Const_RegistryPathWebServices).GetValue("WebApplicationPath") + "web.config";
            InitializeComponent();
            LocalizeControl();
            InitializeToolbar();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Must be called once before the control is used. The order matters: the COS combo and
        /// list must be filled before LoadSettings tries to check and select entries in them.
        /// Clearing isInitialize last lets later user changes be saved.
        /// </summary>
        public void Init(IMessages messages)
        {
            this.messages = messages;
            // A missing settings file is replaced by a default-constructed WebServiceSetting so
            // that WebServiceSetting.LoadSettings in LoadSettings has a file to read.
            if (!File.Exists(m_strFileName))
            {
                WebServiceSetting lv_wss = new WebServiceSetting();
                lv_wss.SaveSettings(m_strFileName);
            }

            LoadAvailableCOS();
            LoadSettings();

            isInitialize = false;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Replaces the designer captions with strings from the shared StringResource, looked up by
        /// resource key.
        /// </summary>
        private void LocalizeControl()
        {
            btnConnectCOS.Text = StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_Connect");
            tabpGeneral.Text = StringResource.Singleton.GetString("Cap_General");
            tabpLogOn.Text = StringResource.Singleton.GetString("Cap_LogOn");
            cbAllowManualLogon.Text = StringResource.Singleton.GetString("Cap_Allow_Manual_Logon");
            lblCOS.Text = StringResource.Singleton.GetString("Cap_COS");
            lblDispatcherURL.Text = StringResource.Singleton.GetString("Cap_Dispatcher_URL");
            lblHeader.Text = StringResource.Singleton.GetString("Cap_TORVODEX_OnVision_WebServices_Configuration");
            lblInformation.Text = StringResource.Singleton.GetString("Cap_TORVODEX_OnVision_WebServices_StartIIS_Info");
            lblProject.Text = StringResource.Singleton.GetString("Cap_Project");
            lblReportCatalog.Text = StringResource.Singleton.GetString("Cap_ReportingHeader");
            lblUserInterfaceLanguage.Text = StringResource.Singleton.GetString("Cap_UserInterfaceLanguage");
            lblSessionTimeOut.Text = StringResource.Singleton.GetString("Cap_SessionTimeOut");
            lblHint.Text = StringResource.Singleton.GetString("Cap_SessionTimeOutHint");
            rbUseAllCOS.Text = StringResource.Singleton.GetString("Cap_LogOn_All_COS");
            rbLogOnAnyCOS.Text = StringResource.Singleton.GetString("Cap_LogOn_Any_COS");
            rbLogOnDefinedCOS.Text = StringResource.Singleton.GetString("Cap_LogOn_Defined_COS");
            cbShowInLogInPage.Text = StringResource.Singleton.GetString("Cap_Show_In_Logon_Page");
            cbUseWSDispatcher.Text = StringResource.Singleton.GetString("Cap_Use_WebServices_Dispatcher");
        }

        /// <summary>
        /// Builds the toolbar at run time: Restart IIS, a separator, then Help. Each action button
        /// stores a ToolbarButtonAction in Tag, which tbar_ButtonClick casts back to pick the
        /// action.
        /// </summary>
        private void InitializeToolbar()
        {
            tbar.ButtonClick += new ToolBarButtonClickEventHandler(tbar_ButtonClick);
            tbar.ImageList = Resource.ImageManager.Singleton.ImageList;
            tbar.AutoSize = true;

            ToolBarButton bnRestartIIS = new ToolBarButton();
            bnRestartIIS.ImageIndex = (int)Images.SettingsAdmin;
            bnRestartIIS.ToolTipText = StringResource.Singleton.GetString("Cap_Restart_IIS");
            bnRestartIIS.Tag = ToolbarButtonAction.Restart_IIS;

            ToolBarButton bnInformation = new ToolBarButton();
            bnInformation.ImageIndex = (int)Images.InfoIcon;
            bnInformation.ToolTipText = StringResource.Singleton.GetString("Cap_Help");
            bnInformation.Tag = ToolbarButtonAction.Help;

            ToolBarButton bnSeparator1 = new ToolBarButton();
            bnSeparator1.Style = ToolBarButtonStyle.Separator;

            tbar.Buttons.Add(bnRestartIIS);
            tbar.Buttons.Add(bnSeparator1);
            tbar.Buttons.Add(bnInformation);
        }

        /// <summary>
        /// Values kept in the toolbar buttons' Tag properties to identify which button was clicked.
        /// </summary>
        private enum ToolbarButtonAction
        {
            Restart_IIS,
            Help
        }

        /// <summary>
        /// Adds each registered repository connection twice: as an AvailableCOS object in
        /// cboCOSName, and as a list item in lvAvailableCOS whose Name and Text are the
        /// registration name, so LoadSettings can look items up by key.
        /// </summary>
        private void LoadAvailableCOS()
        {
            foreach (IRepositoryRegistration ConnectionObject in DWCoreConfiguration.Singleton.MachineConfiguration.Registrations)
            {
                AvailableCOS lv_ac = new AvailableCOS(ConnectionObject);
                cboCOSName.Items.Add(lv_ac);
                ListViewItem lvi = new ListViewItem();
                lvi.Name = lv_ac.ToString();
                lvi.Text = lv_ac.ToString();
                lvAvailableCOS.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Moves stored values into the controls. Several assignments raise change events, and
        /// handlers without an isInitialize check (culture, dispatcher, show-in-logon, radio
        /// buttons) save the settings file while loading runs.
        /// </summary>
        private void LoadSettings()
        {
            // Without a web.config the timeout cannot be stored, so the editor is disabled instead
            // of failing later in nupTimeOut_ValueChanged.
            if (File.Exists(m_strFileNameWebConfig))
            {
                // Streams through the whole document; if several sessionState elements exist, the
                // last numeric timeout wins. The value must lie within the designer range of 1 to
                // 525601 to be accepted by the NumericUpDown.
                using (XmlReader reader = XmlReader.Create(m_strFileNameWebConfig))
                {
                    while (reader.Read())
                    {
                        if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == Const_SessionState))
                        {
                            string strValue = reader.GetAttribute(Const_TimeOut);
                            if (DWConvertion.IsNumeric(strValue))
                            {
                                nupTimeOut.Value = decimal.Parse(strValue);
                            }
                        }
                    }
                    reader.Close();
                }
            }
            else
            {
                nupTimeOut.Enabled = false;
            }

            // Replaces the default settings object created at field initialization with the one
            // read from the settings file.
            this.settings = WebServiceSetting.LoadSettings(m_strFileName);


            cboCultures.Items.AddRange(UILanguages.LanguageNodes.ToArray());
            // Falls back to the first language node when the stored culture name is not among the
            // known UI languages.
            cboCultures.SelectedItem = UILanguages.GetNode(settings.CurrentCulture) ?? UILanguages.LanguageNodes.First();
            cbShowInLogInPage.Checked = settings.ShowInLogInPage;
            cbUseWSDispatcher.Checked = settings.UseDispatcher;
            // The dispatcher URL is shown in both cases; only whether it can be edited depends on
            // the dispatcher check box.
            if (cbUseWSDispatcher.Checked)
            {
                txtDispatcherURL.Enabled = true;
                txtDispatcherURL.Text = settings.DispatcherURL;
            }
            else
            {
                txtDispatcherURL.Enabled = false;
                txtDispatcherURL.Text = settings.DispatcherURL;
            }

            // Checks the list items whose key matches a stored COS name, so the "any COS" list
            // reflects the saved selection.
            foreach (string strValue in settings.AvailableCOS)
            {
                if (lvAvailableCOS.Items.ContainsKey(strValue))
                {
                    lvAvailableCOS.Items[strValue].Checked = true;
                }

                if (cboCOSName.Items.Contains(strValue))
                {
                    cboCOSName.SelectedItem = strValue;
                }
            }

            // Keeps at least one connection checked, the same rule lvAvailableCOS_ItemChecked
            // enforces when the user unchecks items; with an empty list nothing is checked.
            if ((lvAvailableCOS.CheckedItems.Count == 0) && (lvAvailableCOS.Items.Count > 0))
            {
                lvAvailableCOS.Items[0].Checked = true;
            }

            if (lvAvailableCOS.Items.Count > 0)
            {
                // Selecting index 0 raises cboCOSName_SelectedIndexChanged with isInitialize still
                // true, which only fills placeholder project and catalog entries and does not
                // save.
                if ((cboCOSName.SelectedIndex < 0) && (cboCOSName.Items.Count > 0))
                {
                    cboCOSName.SelectedIndex = 0;
                    // In single-COS mode, the item whose name equals the saved COS name gets the
                    // saved project and catalog copied in before it is selected, so the selection
                    // handler shows those names; for example, saved COS "Prod" with project
                    // "Sales" puts "Sales" into that item's CurrentProject.
                    if (settings.SingleCOSLogIn)
                    {
                        foreach (AvailableCOS ac in cboCOSName.Items)
                        {
                            if (ac.ToString() == settings.COSName)
                            {
                                if (settings.ProjectName != string.Empty)
                                {
                                    ac.CurrentProject = settings.ProjectName;
                                }
                                if (settings.ReportCatalogName != string.Empty)
                                {
                                    ac.CurrentRC = settings.ReportCatalogName;
                                }
                                cboCOSName.SelectedItem = ac;
                                break;
                            }
                        }
                    }
                }

                // Project and catalog combos stay disabled until a connection supplies real lists;
                // for now they only show the saved name or the "all" sentinel.
                cboProjectName.Enabled = false;
                if (settings.ProjectName != string.Empty)
                {
                    ((AvailableCOS)cboCOSName.SelectedItem).CurrentProject = settings.ProjectName;
                    cboProjectName.Items.Add(settings.ProjectName);
                    cboProjectName.SelectedText = settings.ProjectName;
                }
                else
                {
                    ((AvailableCOS)cboCOSName.SelectedItem).CurrentProject = string.Empty;
                    cboProjectName.Items.Add(Const_AllProjects);
                    cboProjectName.SelectedText = Const_AllProjects;
                }

                cboRCName.Enabled = false;
                if (settings.ReportCatalogName != string.Empty)
                {
                    ((AvailableCOS)cboCOSName.SelectedItem).CurrentRC = settings.ReportCatalogName;
                    cboRCName.Items.Add(settings.ReportCatalogName);
                    cboRCName.SelectedText = settings.ReportCatalogName;
                }
                else
                {
                    ((AvailableCOS)cboCOSName.SelectedItem).CurrentRC = string.Empty;
                    cboRCName.Items.Add(Const_AllRC);
                    cboRCName.SelectedText = Const_AllRC;
                }
            }

            // rbUseAllCOS is already checked by the designer, so checking it again raises no
            // CheckedChanged and SetLogOnSettings has to be called directly. Checking either other
            // radio raises its handler, which calls SetLogOnSettings itself.
            if (settings.UseAllAvailableCOS)
            {
                rbUseAllCOS.Checked = true;
                SetLogOnSettings();
            }
            else if (settings.SingleCOSLogIn)
            {
                rbLogOnDefinedCOS.Checked = true;
            }
            else
            {
                rbLogOnAnyCOS.Checked = true;
            }

            // The designer starts this box checked, so assigning true raises no event; the panel
            // state is therefore set here directly rather than left to the CheckedChanged handler.
            cbAllowManualLogon.Checked = settings.AllowManualLogon;
            pnlOption.Enabled = cbAllowManualLogon.Checked;
        }

        /// <summary>
        /// Rebuilds the catalog combo for one project from the cached COSInfo of the selected
        /// connection: the "all" sentinel first, then that project's catalogs. The combo is enabled
        /// only if the project has at least one catalog. The remembered CurrentRC is reselected if
        /// still present, else index 0 (the sentinel). Changing the selection raises
        /// cboRCName_SelectedIndexChanged.
        /// </summary>
        private void LoadRCCombo(string projName)
        {
            AvailableCOS ac = (AvailableCOS)cboCOSName.SelectedItem;
            cboRCName.Items.Clear();
            cboRCName.Items.Add(Const_AllRC);
            foreach (COSInfo COSI in ac.COSInfo)
            {
                if (COSI.ProjectName == projName)
                {
                    if (COSI.ReportCatalogs.Length > 0)
                    {
                        cboRCName.Enabled = true;
                        cboRCName.Items.AddRange(COSI.ReportCatalogs);
                    }
                    else
                    {
                        cboRCName.Enabled = false;
                    }
                }
            }

            if ((ac.CurrentRC != string.Empty) && (cboRCName.Items.Contains(ac.CurrentRC)))
            {
                cboRCName.SelectedItem = ac.CurrentRC;
            }
            else
            {
                cboRCName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Applies the chosen log-on mode to the control states, rebuilds settings.AvailableCOS and
        /// saves. It is called from the three radio handlers and from LoadSettings. Only "any COS"
        /// uses the list view, and only "defined COS" uses the connect button and the three combos.
        /// </summary>
        private void SetLogOnSettings()
        {
            try
            {
                lvAvailableCOS.Enabled = rbLogOnAnyCOS.Checked;
                btnConnectCOS.Enabled = rbLogOnDefinedCOS.Checked;
                cbShowInLogInPage.Enabled = rbLogOnDefinedCOS.Checked;
                btnConnectCOS.Enabled = rbLogOnDefinedCOS.Checked;
                cboCOSName.Enabled = rbLogOnDefinedCOS.Checked;
                cboProjectName.Enabled = rbLogOnDefinedCOS.Checked;
                cboRCName.Enabled = rbLogOnDefinedCOS.Checked;

                // In defined mode, a connection whose projects are already cached can be edited
                // directly, while one without cached info needs Connect first, so its project and
                // catalog combos stay disabled.
                if (rbLogOnDefinedCOS.Checked)
                {
                    if (((AvailableCOS)cboCOSName.SelectedItem).InfoLoaded)
                    {
                        cboCOSName.Enabled = true;
                        btnConnectCOS.Enabled = false;
                        cboProjectName.Enabled = true;
                        cboRCName.Enabled = true;
                    }
                    else
                    {
                        cboCOSName.Enabled = rbLogOnDefinedCOS.Checked;
                        btnConnectCOS.Enabled = rbLogOnDefinedCOS.Checked;
                        cboProjectName.Enabled = false;
                        cboRCName.Enabled = false;
                    }
                    // Choosing all projects or all catalogs forces the connection to be shown on
                    // the logon page; only a specific project and catalog let the user decide, in
                    // which case the stored preference is restored.
                    if ((string)cboProjectName.SelectedItem == Const_AllProjects ||
                        (string)cboRCName.SelectedItem == Const_AllRC)
                    {
                        cbShowInLogInPage.Checked = true;
                        cbShowInLogInPage.Enabled = false;
                    }
                    else
                    {
                        cbShowInLogInPage.Checked = settings.ShowInLogInPage;
                        cbShowInLogInPage.Enabled = true;
                    }
                }

                // settings.AvailableCOS holds names only in "any COS" mode: it is rebuilt from the
                // checked list items, and cleared for the other two modes.
                if (rbLogOnAnyCOS.Checked)
                {
                    settings.AvailableCOS.Clear();
                    foreach (ListViewItem lvi in lvAvailableCOS.CheckedItems)
                    {
                        settings.AvailableCOS.Add(lvi.Text);
                    }
                }
                else
                {
                    settings.AvailableCOS.Clear();
                }

                // With no registrations at all, only "use all COS" remains possible. If it was not
                // yet checked, this raises rbUseAllCOS_CheckedChanged, which calls this method
                // again; that nested call finds the radio already checked, so it stops there.
                if (lvAvailableCOS.Items.Count == 0)
                {
                    rbLogOnAnyCOS.Enabled = false;
                    rbLogOnDefinedCOS.Enabled = false;
                    rbUseAllCOS.Checked = true;
                }

                settings.SaveSettings(m_strFileName);
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// Removes the "one COS must be selected" error marker from the list view.
        /// </summary>
        private void ClearErrorProvider()
        {
            errorProvider1.SetError(lvAvailableCOS, string.Empty);
        }

        /// <summary>
        /// Starts iisreset.exe from the Windows system folder without waiting for it to finish; if
        /// the file is absent, an information message asks for IIS to be installed.
        /// </summary>
        private void RestartIIS()
        {
            try
            {
                string lv_strSystemPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
                if (File.Exists(lv_strSystemPath + "\\iisreset.exe"))
                {
                    Process iisreset = new Process();
                    iisreset.StartInfo.FileName = lv_strSystemPath + "\\iisreset.exe";
                    iisreset.Start();
                }
                else
                {
                    messages.Information(Strings_Controls.Info_InstallIIS);
                }
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_RestartIIS);
            }
        }
        #endregion

        #region internal class COSInfo
        /// <summary>
        /// Immutable pair of a project name and the names of its report catalogs, built by
        /// ConnectToDB; ToString returns the project name.
        /// </summary>
        internal class COSInfo
        {
            private string m_strProjectName;
            private string[] m_strReportCatalogs;

            public COSInfo(string ProjectName, string[] ReportCatalogs)
            {
                m_strProjectName = ProjectName;
                m_strReportCatalogs = ReportCatalogs;
            }

            public string ProjectName
            {
                get { return m_strProjectName; }
            }

            public string[] ReportCatalogs
            {
                get { return m_strReportCatalogs; }
            }

            public override string ToString()
            {
                return m_strProjectName;
            }
        }
        #endregion

        #region internal class AvailableCOS
        /// <summary>
        /// Combo item for one repository registration; its display text is the registration name.
        /// After a successful ConnectToDB it caches the projects with catalogs and sets InfoLoaded.
        /// It also remembers the project and catalog chosen for it, where string.Empty means all.
        /// </summary>
        internal class AvailableCOS
        {
            /// <summary>
            /// Registration this item wraps, exposed through GetCOS and used for logging in.
            /// </summary>
            IRepositoryRegistration m_cos;
            /// <summary>
            /// Null until ConnectToDB stores the filtered project list; check InfoLoaded before
            /// reading it.
            /// </summary>
            COSInfo[] m_cosInfo = null;
            bool m_infoLoaded = false;
            /// <summary>
            /// Project chosen for this connection, or string.Empty for all projects; kept per item
            /// so switching connections in the combo restores each one's choice.
            /// </summary>
            private string m_strCurrentProject = string.Empty;
            /// <summary>
            /// Catalog chosen for this connection, or string.Empty for all catalogs.
            /// </summary>
            private string m_strurrentRC = string.Empty;

            public AvailableCOS(IRepositoryRegistration COS)
            {
                m_cos = COS;
            }

            public IRepositoryRegistration GetCOS
            {
                get { return m_cos; }
            }

            public COSInfo[] COSInfo
            {
                get { return m_cosInfo; }
                set { m_cosInfo = value; }
            }

            public bool InfoLoaded
            {
                get { return m_infoLoaded; }
                set { m_infoLoaded = value; }
            }

            public string CurrentProject
            {
                get { return m_strCurrentProject; }
                set { m_strCurrentProject = value; }
            }

            public string CurrentRC
            {
                get { return m_strurrentRC; }
                set { m_strurrentRC = value; }
            }

            public override string ToString()
            {
                return m_cos.Name;
            }
        }
        #endregion

        #region Eventhandler
        /// <summary>
        /// Dispatches toolbar clicks by the ToolbarButtonAction stored in the button's Tag. The
        /// client is marked busy during the action, and the finally block restores it even when the
        /// action throws.
        /// </summary>
        private void tbar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                switch ((ToolbarButtonAction)e.Button.Tag)
                {
                    case ToolbarButtonAction.Restart_IIS:
                        RestartIIS();
                        break;
                    case ToolbarButtonAction.Help:
                        if (OnHelpNotification != null)
                            OnHelpNotification(this, new EventArgs());
                        break;
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Stores the culture name of the selected language node, for example "de-DE", and saves at
        /// once; it also runs when LoadSettings sets the initial selection.
        /// </summary>
        private void cboCultures_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                settings.CurrentCulture = (cboCultures.SelectedItem as NodeItem<CultureInfo>).Value.Name;
                settings.SaveSettings(m_strFileName);
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// Only saves the current settings; it reads no control value.
        /// </summary>
        private void cbEnablePDFPrint_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                settings.SaveSettings(m_strFileName);
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// Editing the URL is allowed only while the dispatcher is in use; the URL text itself
        /// stays in the settings either way.
        /// </summary>
        private void cbUseWSDispatcher_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                settings.UseDispatcher = cbUseWSDispatcher.Checked;
                txtDispatcherURL.Enabled = cbUseWSDispatcher.Checked;
                settings.SaveSettings(m_strFileName);
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// The whole log-on options panel depends on this box, so unchecking it disables every COS
        /// option while keeping their stored values.
        /// </summary>
        private void cbAllowManualLogon_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                settings.AllowManualLogon = cbAllowManualLogon.Checked;
                pnlOption.Enabled = cbAllowManualLogon.Checked;
                settings.SaveSettings(m_strFileName);
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// Records the user's choice; SetLogOnSettings and the combo handlers may also set this
        /// box, which raises this handler and saves the forced value.
        /// </summary>
        private void cbShowInLogInPage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                settings.ShowInLogInPage = cbShowInLogInPage.Checked;
                settings.SaveSettings(m_strFileName);
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// Saves on every text change, so each keystroke writes the settings file.
        /// </summary>
        private void txtDispatcherURL_TextChanged(object sender, EventArgs e)
        {
            try
            {
                settings.DispatcherURL = txtDispatcherURL.Text;
                settings.SaveSettings(m_strFileName);
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// CheckedChanged fires both when this radio is checked and when it is unchecked; the mode
        /// flags change only on check, but the control states are refreshed in both cases.
        /// </summary>
        private void rbLogOnAnyCOS_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLogOnAnyCOS.Checked)
            {
                settings.SingleCOSLogIn = false;
                settings.UseAllAvailableCOS = false;
            }
            SetLogOnSettings();
        }

        /// <summary>
        /// Same pattern as the other radio handlers: flags on check, refresh of the control states
        /// on every change.
        /// </summary>
        private void rbUseAllCOS_CheckedChanged(object sender, EventArgs e)
        {
            if (rbUseAllCOS.Checked)
            {
                settings.UseAllAvailableCOS = true;
                settings.SingleCOSLogIn = false;
            }
            SetLogOnSettings();
        }

        /// <summary>
        /// Besides switching to single-COS mode, it copies the selected connection's name and its
        /// remembered project and catalog into the settings, which also happens when this radio is
        /// being unchecked. With no selected connection, the cast yields null and the error is
        /// reported through messages.
        /// </summary>
        private void rbLogOnDefinedCOS_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbLogOnDefinedCOS.Checked)
                {
                    settings.UseAllAvailableCOS = false;
                    settings.SingleCOSLogIn = true;
                }

                SetLogOnSettings();

                AvailableCOS ac = (AvailableCOS)cboCOSName.SelectedItem;
                settings.COSName = ac.GetCOS.Name;
                settings.ProjectName = ac.CurrentProject;
                settings.ReportCatalogName = ac.CurrentRC;
                settings.SaveSettings(m_strFileName);
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// On a user change, the catalog combo is rebuilt for the new project before the choice is
        /// recorded. Picking the "all" sentinel stores string.Empty, disables the catalog combo and
        /// forces the logon-page option on.
        /// </summary>
        private void cboProjectName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!isInitialize)
                {
                    string lv_strProjectName = (string)cboProjectName.SelectedItem;
                    LoadRCCombo(lv_strProjectName);
                    ((AvailableCOS)cboCOSName.SelectedItem).CurrentProject = (lv_strProjectName == Const_AllProjects ? string.Empty : lv_strProjectName);
                    if (lv_strProjectName == Const_AllProjects)
                    {
                        settings.ProjectName = string.Empty;
                        cboRCName.Enabled = false;
                        cbShowInLogInPage.Checked = true;
                        cbShowInLogInPage.Enabled = false;
                    }
                    else
                    {
                        settings.ProjectName = lv_strProjectName;
                    }
                    settings.SaveSettings(m_strFileName);
                }
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// Maps the "all" sentinel to string.Empty in both the connection item and the settings; a
        /// specific catalog unlocks the show-in-logon option, while "all" forces it on and locks
        /// it.
        /// </summary>
        private void cboRCName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!isInitialize)
                {
                    string lv_strRCName = (string)cboRCName.SelectedItem;
                    ((AvailableCOS)cboCOSName.SelectedItem).CurrentRC = (lv_strRCName == Const_AllRC ? string.Empty : lv_strRCName);
                    settings.ReportCatalogName = (lv_strRCName == Const_AllRC ? string.Empty : lv_strRCName);
                    if (lv_strRCName != Const_AllRC)
                    {
                        cbShowInLogInPage.Enabled = true;
                    }
                    else
                    {
                        cbShowInLogInPage.Checked = true;
                        cbShowInLogInPage.Enabled = false;
                    }
                    settings.SaveSettings(m_strFileName);
                }
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// Persists the newly selected connection with its remembered project and catalog unless
        /// loading is in progress. With cached info, it rebuilds the project list and reselects the
        /// remembered project, which raises the project handler and rebuilds the catalogs.
        /// Otherwise it shows single placeholder entries until Connect is used.
        /// </summary>
        private void cboCOSName_SelectedIndexChanged(object sender, EventArgs e)
        {
            AvailableCOS ac = (AvailableCOS)cboCOSName.SelectedItem;
            try
            {
                if (!isInitialize)
                {
                    settings.COSName = ac.GetCOS.Name;
                    settings.ProjectName = ac.CurrentProject;
                    settings.ReportCatalogName = ac.CurrentRC;
                    settings.SaveSettings(m_strFileName);
                }

                if (ac.InfoLoaded)
                {
                    btnConnectCOS.Enabled = false;
                    cboProjectName.Items.Clear();
                    cboProjectName.Items.Add(Const_AllProjects);
                    foreach (COSInfo coi in ac.COSInfo)
                    {
                        cboProjectName.Items.Add(coi.ProjectName);
                    }

                    cboProjectName.SelectedItem = (ac.CurrentProject == string.Empty ? Const_AllProjects : ac.CurrentProject);
                    cboProjectName.Enabled = true;
                    cboRCName.Enabled = true;
                }
                else
                {
                    btnConnectCOS.Enabled = true;
                    cboProjectName.Items.Clear();
                    cboProjectName.Enabled = false;
                    cboRCName.Items.Clear();
                    cboRCName.Enabled = false;

                    // Set while the placeholder entries are selected so the project and catalog
                    // handlers ignore them; otherwise the project handler would call LoadRCCombo
                    // on an item whose COSInfo is still null.
                    isInitialize = true;

                    // The connection that matches the saved COS shows the saved project and
                    // catalog names; any other shows the names remembered on its item, or the
                    // "all" sentinels.
                    if (ac.GetCOS.Name == settings.COSName)
                    {
                        if (settings.ProjectName != string.Empty)
                        {
                            cboProjectName.Items.Add(settings.ProjectName);
                        }
                        else
                        {
                            cboProjectName.Items.Add(Const_AllProjects);
                        }
                        cboProjectName.SelectedIndex = 0;

                        if (settings.ReportCatalogName != string.Empty)
                        {
                            cboRCName.Items.Add(settings.ReportCatalogName);
                        }
                        else
                        {
                            cboRCName.Items.Add(Const_AllRC);
                        }
                        cboRCName.SelectedIndex = 0;
                    }
                    else
                    {
                        if (ac.CurrentProject != string.Empty)
                        {
                            cboProjectName.Items.Add(ac.CurrentProject);
                        }
                        else
                        {
                            cboProjectName.Items.Add(Const_AllProjects);
                        }
                        cboProjectName.SelectedIndex = 0;

                        if (ac.CurrentRC != string.Empty)
                        {
                            cboRCName.Items.Add(ac.CurrentRC);
                        }
                        else
                        {
                            cboRCName.Items.Add(Const_AllRC);
                        }
                        cboRCName.SelectedIndex = 0;
                    }

                    if (!isInitialize)
                    {
                        if ((string)cboProjectName.SelectedItem == Const_AllProjects ||
                        (string)cboRCName.SelectedItem == Const_AllRC)
                        {
                            cbShowInLogInPage.Checked = true;
                            cbShowInLogInPage.Enabled = false;
                        }
                        else
                        {
                            cbShowInLogInPage.Checked = settings.ShowInLogInPage;
                            cbShowInLogInPage.Enabled = true;
                        }
                    }
                    // Cleared unconditionally, including when the flag was already true on entry,
                    // as happens when LoadSettings selects the first connection.
                    isInitialize = false;
                }
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_SaveWebSettings);
            }
        }

        /// <summary>
        /// Logs in to the selected connection to fetch its projects. Stored credentials are tried
        /// first; without them, the login box is shown once before trying. Each DWCoreException
        /// reports an error and reopens the login box. isConnectionSuccessful also ends the loop
        /// when the user cancels, and in that case the button is enabled again for another attempt.
        /// </summary>
        private void btnConnectCOS_Click(object sender, EventArgs e)
        {
            try
            {
                if (!isInitialize)
                {
                    btnConnectCOS.Enabled = false;
                    bool isConnectionSuccessful = false;
                    CosLoginBox lv_lb = null;

                    IRepositoryRegistration selConnectionObject = ((AvailableCOS)cboCOSName.SelectedItem).GetCOS;
                    COSLoginControlProviders clcp = AlnoLix.Tree.Root.GetCOSLoginControlProviders(selConnectionObject);

                    AuthenticationRegistryManager authRM = new AuthenticationRegistryManager();
                    AuthenticationCredentials credential = authRM.GetAuthenticationCredentials(selConnectionObject);

                    if (credential.Load())
                    {
                        while (!isConnectionSuccessful)
                        {
                            try
                            {
                                ConnectToDB(credential);
                                isConnectionSuccessful = true;
                            }
                            catch (DWCoreException lv_err)
                            {
                                messages.Stack.Add(lv_err);
                                messages.Error(Strings_Controls.Error_ConnectRepository);
                                lv_lb = new CosLoginBox(credential, clcp, null);
                                // A result other than OK means the user gave up; the loop ends
                                // through the same flag even though no connection was made.
                                if (System.Windows.Forms.DialogResult.OK != lv_lb.ShowDialog())
                                {
                                    isConnectionSuccessful = true;
                                    btnConnectCOS.Enabled = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        lv_lb = new CosLoginBox(credential, clcp, null);
                        lv_lb.ShowDialog();
                        while (!isConnectionSuccessful)
                        {
                            try
                            {
                                ConnectToDB(credential);
                                isConnectionSuccessful = true;
                            }
                            catch (DWCoreException lv_err)
                            {
                                messages.Stack.Add(lv_err);
                                messages.Error(Strings_Controls.Error_ConnectRepository);
                                lv_lb = new CosLoginBox(credential, clcp, null);
                                if (System.Windows.Forms.DialogResult.OK != lv_lb.ShowDialog())
                                {
                                    isConnectionSuccessful = true;
                                    btnConnectCOS.Enabled = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (AlnoLix.ServerLibrary.SSOSecurityValidatorException lv_ssoEx)
            {
                messages.Stack.Add(lv_ssoEx);
                messages.Error(Strings_Controls.Error_ConnectRepository);
            }
            catch (Exception lv_err)
            {
                messages.Stack.Add(lv_err);
                messages.Error(Strings_Controls.Error_ConnectRepository);
            }
        }

        /// <summary>
        /// Logs in with the credentials, reads every project and its report catalogs, stores the
        /// filtered result in the selected AvailableCOS and logs out. A DWCoreException thrown here
        /// makes the caller show the login box again.
        /// </summary>
        private void ConnectToDB(AuthenticationCredentials credential)
        {
            AvailableCOS ac = (AvailableCOS)cboCOSName.SelectedItem;
            Guid ssoProviderType = credential.SsoProviderType;
            string user = credential.UserName;
            string password = credential.Password;

            bool blOpened = false;
            AlnoLix.Tree.Root root = new AlnoLix.Tree.Root();

            // When SsoProviderType equals Guid.Empty, the plain user-name and password login is
            // used; any other value must match a custom SSO provider registered for this
            // connection.
            if (ssoProviderType == System.Guid.Empty)
            {
                blOpened = root.Login(ac.GetCOS, user, password);
            }
            else
            {
                bool blSsoProvFound = false;
                IEnumerable<ISsoProviderInformation> ssoProvs = AlnoLix.Tree.Root.GetCustomSsoProviders(ac.GetCOS);
                foreach (ISsoProviderInformation ssoProvInfo in ssoProvs)
                {
                    if (ssoProvInfo.ProviderType == ssoProviderType)
                    {
                        blSsoProvFound = true;

                        blOpened = root.Login(ac.GetCOS, ssoProvInfo, user, password, null);
                        break;
                    }
                }

                // An unknown provider type is raised as DWCoreException so btnConnectCOS_Click
                // treats it like a failed login and prompts again; the GUID appears in upper case
                // in the message.
                if (!blSsoProvFound)
                {
                    throw new DWCoreException(StringResource.Singleton.GetStringWithReplace("Msg_Sso_NoProviderWithThisGuid", ssoProviderType.ToString().ToUpper()));
                }
            }


            // When Login returns false, nothing is changed and the method returns normally.
            if (blOpened)
            {
                cboProjectName.Items.Clear();
                cboProjectName.Items.Add(Const_AllProjects);
                COSInfo[] coi = new COSInfo[root.Projects.Count];
                int intCntProj = 0;
                foreach (AlnoLix.Tree.Project project in root.Projects)
                {
                    // Sized to all reportings, then only those of the report catalog type are
                    // packed to the front. For example, 5 reportings with 2 catalogs give intCntRC
                    // = 2 and a trimmed array of length 2.
                    string[] strRCs = new string[project.Reportings.Count];
                    int intCntRC = 0;
                    foreach (AlnoLix.Tree.Reporting rc in project.Reportings)
                    {
                        if (rc.TypeEnum == AlnoLix.Tree.EReportingType.TORVODEX_AG_REPORT_CATALOG)
                        {
                            strRCs[intCntRC] = rc.Name;
                            intCntRC++;
                        }
                    }
                    // Projects without any report catalog are left out of both the cache and the
                    // project combo.
                    if (intCntRC > 0)
                    {
                        string[] strRepC = new string[intCntRC];
                        for (int i = 0; i < intCntRC; i++)
                        {
                            strRepC[i] = strRCs[i];
                        }
                        coi[intCntProj] = new COSInfo(project.Name, strRepC);
                        cboProjectName.Items.Add(project.Name);
                        intCntProj++;
                    }
                }

                // Trims the array, which was sized to all projects, down to the projects that were
                // kept.
                COSInfo[] resultCOSI = new COSInfo[intCntProj];
                for (int i = 0; i < intCntProj; i++)
                {
                    resultCOSI[i] = coi[i];
                }

                ac.COSInfo = resultCOSI;
                ac.InfoLoaded = true;

                // This tests the unfiltered project count. Setting a selection raises
                // cboProjectName_SelectedIndexChanged, which rebuilds the catalog combo from the
                // cache just stored and saves.
                if (root.Projects.Count > 0)
                {
                    cboProjectName.Enabled = true;

                    // A remembered project that the server no longer lists falls back to the "all
                    // projects" sentinel at index 0.
                    if ((ac.CurrentProject == string.Empty) ||
                        (!cboProjectName.Items.Contains(ac.CurrentProject)))
                    {
                        cboProjectName.SelectedIndex = 0;
                    }
                    else
                    {
                        cboProjectName.SelectedItem = ac.CurrentProject;
                    }
                }
                else
                {
                    cboProjectName.Enabled = false;
                    cboProjectName.SelectedIndex = 0;
                }

                // The login is kept only long enough to read the project tree; later combo changes
                // use the cached COSInfo.
                root.Logout();
            }
        }

        /// <summary>
        /// Keeps the settings list of allowed connections in step with the check boxes and refuses
        /// to let the last checked item be unchecked. Events are ignored until
        /// isInitCountForAvailableCOS exceeds the item count: with 3 items, the first 4 events only
        /// raise the counter from 0 to 4, and the fifth is handled.
        /// </summary>
        private void lvAvailableCOS_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (isInitCountForAvailableCOS > lvAvailableCOS.Items.Count)
            {
                try
                {
                    string itemName = e.Item.Text;
                    if (e.Item.Checked)
                    {
                        if (lvAvailableCOS.CheckedItems.Count > 1)
                        {
                            ClearErrorProvider();
                        }
                        // Names are added only in "any COS" mode, the only mode in which
                        // SetLogOnSettings keeps AvailableCOS filled; duplicates are skipped.
                        if (!settings.AvailableCOS.Contains(itemName) && rbLogOnAnyCOS.Checked)
                        {
                            settings.AvailableCOS.Add(itemName);
                        }
                    }
                    else
                    {
                        // CheckedItems is already updated here, so a count of 0 means the user
                        // just unchecked the last item. Re-checking it raises this handler again
                        // through the checked branch, and the error marker stays until a second
                        // item is checked.
                        if (lvAvailableCOS.CheckedItems.Count == 0)
                        {
                            errorProvider1.SetError(lvAvailableCOS, StringResource.Singleton.GetString("Err_One_COS_must_be_selected"));
                            e.Item.Checked = true;
                        }
                        else if (settings.AvailableCOS.Contains(itemName))
                        {
                            settings.AvailableCOS.Remove(itemName);
                        }
                    }
                    settings.SaveSettings(m_strFileName);
                }
                catch (Exception err)
                {
                    messages.Stack.Add(err);
                    messages.Error(Strings_Controls.Error_SaveWebSettings);
                }
            }
            else
            {
                isInitCountForAvailableCOS++;
            }
        }

        /// <summary>
        /// With MultiSelect off, selecting a row toggles its check box, so clicking the row text
        /// works like clicking the box. This raises lvAvailableCOS_ItemChecked.
        /// </summary>
        private void lvAvailableCOS_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                e.Item.Checked = !e.Item.Checked;
            }
        }

        /// <summary>
        /// Raises the log-on help event when help is requested on the log-on tab; nothing happens
        /// without subscribers.
        /// </summary>
        private void tabpLogOn_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (OnLogonHelpNotification != null)
                OnLogonHelpNotification(this, new EventArgs());
        }

        /// <summary>
        /// Raises the general help event for help requested on the General tab.
        /// </summary>
        private void tabpGeneral_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (OnGeneralHelpNotification != null)
                OnGeneralHelpNotification(this, new EventArgs());
        }

        /// <summary>
        /// Raises the control-level help event, the same one the toolbar Help button raises.
        /// </summary>
        private void ctlWebServiceSettings_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (OnHelpNotification != null)
                OnHelpNotification(this, new EventArgs());
        }

        /// <summary>
        /// Writes the new timeout straight into web.config rather than the settings file. The
        /// document is loaded with no XmlResolver, so external resources are not fetched. A missing
        /// sessionState element or timeout attribute throws, and the error is reported.
        /// </summary>
        private void nupTimeOut_ValueChanged(object sender, EventArgs e)
        {
            if (!isInitialize)
            {
                try
                {
                    XmlDocument conf = new XmlDocument();
                    conf.XmlResolver = null;
                    conf.Load(m_strFileNameWebConfig);
                    // With the NumericUpDown's default of no decimal places, the decimal converts
                    // to a whole number such as "20".
                    conf.GetElementsByTagName(Const_SessionState)[0].Attributes[Const_TimeOut].Value = nupTimeOut.Value.ToString();
                    conf.Save(m_strFileNameWebConfig);
                }
                catch (Exception err)
                {
                    messages.Stack.Add(err);
                    messages.Error(Strings_Controls.Error_SaveWebSettings);
                }
            }
        }

        /// <summary>
        /// Same steps as RestartIIS, except that a missing iisreset.exe is shown as an error rather
        /// than as information.
        /// </summary>
        private void llblResetIIS_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string lv_strSystemPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
                if (File.Exists(lv_strSystemPath + "\\iisreset.exe"))
                {
                    Process iisreset = new Process();
                    iisreset.StartInfo.FileName = lv_strSystemPath + "\\iisreset.exe";
                    iisreset.Start();
                }
                else
                {
                    messages.Error(Strings_Controls.Info_InstallIIS);
                }
            }
            catch (Exception err)
            {
                messages.Stack.Add(err);
                messages.Error(Strings_Controls.Error_RestartIIS);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer container, which owns the ErrorProvider, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlWebServiceSettings));
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblHeader = new System.Windows.Forms.Label();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabpLogOn = new System.Windows.Forms.TabPage();
            this.pnlOption = new System.Windows.Forms.Panel();
            this.rbUseAllCOS = new System.Windows.Forms.RadioButton();
            this.rbLogOnAnyCOS = new System.Windows.Forms.RadioButton();
            this.cbShowInLogInPage = new System.Windows.Forms.CheckBox();
            this.rbLogOnDefinedCOS = new System.Windows.Forms.RadioButton();
            this.lblCOS = new System.Windows.Forms.Label();
            this.btnConnectCOS = new System.Windows.Forms.Button();
            this.lblProject = new System.Windows.Forms.Label();
            this.lvAvailableCOS = new System.Windows.Forms.ListView();
            this.lblReportCatalog = new System.Windows.Forms.Label();
            this.cboRCName = new System.Windows.Forms.ComboBox();
            this.cboCOSName = new System.Windows.Forms.ComboBox();
            this.cboProjectName = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbAllowManualLogon = new System.Windows.Forms.CheckBox();
            this.tabpGeneral = new System.Windows.Forms.TabPage();
            this.lblHint = new System.Windows.Forms.Label();
            this.nupTimeOut = new System.Windows.Forms.NumericUpDown();
            this.lblSessionTimeOut = new System.Windows.Forms.Label();
            this.txtDispatcherURL = new System.Windows.Forms.TextBox();
            this.lblDispatcherURL = new System.Windows.Forms.Label();
            this.cbUseWSDispatcher = new System.Windows.Forms.CheckBox();
            this.cboCultures = new System.Windows.Forms.ComboBox();
            this.lblUserInterfaceLanguage = new System.Windows.Forms.Label();
            this.lblInformation = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlToolbar = new System.Windows.Forms.Panel();
            this.tbar = new System.Windows.Forms.ToolBar();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tabMain.SuspendLayout();
            this.tabpLogOn.SuspendLayout();
            this.pnlOption.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabpGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupTimeOut)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblHeader.Name = "lblHeader";
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Controls.Add(this.tabpLogOn);
            this.tabMain.Controls.Add(this.tabpGeneral);
            this.tabMain.MinimumSize = new System.Drawing.Size(300, 400);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            // 
            // tabpLogOn
            // 
            this.tabpLogOn.Controls.Add(this.pnlOption);
            this.tabpLogOn.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabpLogOn, "tabpLogOn");
            this.tabpLogOn.Name = "tabpLogOn";
            this.tabpLogOn.UseVisualStyleBackColor = true;
            this.tabpLogOn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.tabpLogOn_HelpRequested);
            // 
            // pnlOption
            // 
            resources.ApplyResources(this.pnlOption, "pnlOption");
            this.pnlOption.Controls.Add(this.rbUseAllCOS);
            this.pnlOption.Controls.Add(this.rbLogOnAnyCOS);
            this.pnlOption.Controls.Add(this.cbShowInLogInPage);
            this.pnlOption.Controls.Add(this.rbLogOnDefinedCOS);
            this.pnlOption.Controls.Add(this.lblCOS);
            this.pnlOption.Controls.Add(this.btnConnectCOS);
            this.pnlOption.Controls.Add(this.lblProject);
            this.pnlOption.Controls.Add(this.lvAvailableCOS);
            this.pnlOption.Controls.Add(this.lblReportCatalog);
            this.pnlOption.Controls.Add(this.cboRCName);
            this.pnlOption.Controls.Add(this.cboCOSName);
            this.pnlOption.Controls.Add(this.cboProjectName);
            this.pnlOption.Name = "pnlOption";
            // 
            // rbUseAllCOS
            // 
            resources.ApplyResources(this.rbUseAllCOS, "rbUseAllCOS");
            this.rbUseAllCOS.AutoEllipsis = true;
            this.rbUseAllCOS.Checked = true;
            this.rbUseAllCOS.Name = "rbUseAllCOS";
            this.rbUseAllCOS.TabStop = true;
            this.rbUseAllCOS.UseVisualStyleBackColor = true;
            this.rbUseAllCOS.CheckedChanged += new System.EventHandler(this.rbUseAllCOS_CheckedChanged);
            // 
            // rbLogOnAnyCOS
            // 
            resources.ApplyResources(this.rbLogOnAnyCOS, "rbLogOnAnyCOS");
            this.rbLogOnAnyCOS.AutoEllipsis = true;
            this.rbLogOnAnyCOS.Name = "rbLogOnAnyCOS";
            this.rbLogOnAnyCOS.UseVisualStyleBackColor = true;
            this.rbLogOnAnyCOS.CheckedChanged += new System.EventHandler(this.rbLogOnAnyCOS_CheckedChanged);
            // 
            // cbShowInLogInPage
            // 
            resources.ApplyResources(this.cbShowInLogInPage, "cbShowInLogInPage");
            this.cbShowInLogInPage.Name = "cbShowInLogInPage";
            this.cbShowInLogInPage.UseVisualStyleBackColor = true;
            this.cbShowInLogInPage.CheckedChanged += new System.EventHandler(this.cbShowInLogInPage_CheckedChanged);
            // 
            // rbLogOnDefinedCOS
            // 
            resources.ApplyResources(this.rbLogOnDefinedCOS, "rbLogOnDefinedCOS");
            this.rbLogOnDefinedCOS.AutoEllipsis = true;
            this.rbLogOnDefinedCOS.Name = "rbLogOnDefinedCOS";
            this.rbLogOnDefinedCOS.UseVisualStyleBackColor = true;
            this.rbLogOnDefinedCOS.CheckedChanged += new System.EventHandler(this.rbLogOnDefinedCOS_CheckedChanged);
            // 
            // lblCOS
            // 
            resources.ApplyResources(this.lblCOS, "lblCOS");
            this.lblCOS.Name = "lblCOS";
            // 
            // btnConnectCOS
            // 
            resources.ApplyResources(this.btnConnectCOS, "btnConnectCOS");
            this.btnConnectCOS.Name = "btnConnectCOS";
            this.btnConnectCOS.UseVisualStyleBackColor = true;
            this.btnConnectCOS.Click += new System.EventHandler(this.btnConnectCOS_Click);
            // 
            // lblProject
            // 
            resources.ApplyResources(this.lblProject, "lblProject");
            this.lblProject.Name = "lblProject";
            // 
            // lvAvailableCOS
            // 
            resources.ApplyResources(this.lvAvailableCOS, "lvAvailableCOS");
            this.lvAvailableCOS.CheckBoxes = true;
            this.lvAvailableCOS.FullRowSelect = true;
            this.lvAvailableCOS.HideSelection = false;
            this.lvAvailableCOS.MultiSelect = false;
            this.lvAvailableCOS.Name = "lvAvailableCOS";
            this.lvAvailableCOS.UseCompatibleStateImageBehavior = false;
            this.lvAvailableCOS.View = System.Windows.Forms.View.List;
            this.lvAvailableCOS.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvAvailableCOS_ItemChecked);
            this.lvAvailableCOS.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvAvailableCOS_ItemSelectionChanged);
            // 
            // lblReportCatalog
            // 
            resources.ApplyResources(this.lblReportCatalog, "lblReportCatalog");
            this.lblReportCatalog.Name = "lblReportCatalog";
            // 
            // cboRCName
            // 
            resources.ApplyResources(this.cboRCName, "cboRCName");
            this.cboRCName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRCName.FormattingEnabled = true;
            this.cboRCName.Name = "cboRCName";
            this.cboRCName.SelectedIndexChanged += new System.EventHandler(this.cboRCName_SelectedIndexChanged);
            // 
            // cboCOSName
            // 
            resources.ApplyResources(this.cboCOSName, "cboCOSName");
            this.cboCOSName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCOSName.FormattingEnabled = true;
            this.cboCOSName.Name = "cboCOSName";
            this.cboCOSName.SelectedIndexChanged += new System.EventHandler(this.cboCOSName_SelectedIndexChanged);
            // 
            // cboProjectName
            // 
            resources.ApplyResources(this.cboProjectName, "cboProjectName");
            this.cboProjectName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProjectName.FormattingEnabled = true;
            this.cboProjectName.Name = "cboProjectName";
            this.cboProjectName.SelectedIndexChanged += new System.EventHandler(this.cboProjectName_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbAllowManualLogon);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbAllowManualLogon
            // 
            resources.ApplyResources(this.cbAllowManualLogon, "cbAllowManualLogon");
            this.cbAllowManualLogon.Checked = true;
            this.cbAllowManualLogon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllowManualLogon.Name = "cbAllowManualLogon";
            this.cbAllowManualLogon.UseVisualStyleBackColor = true;
            this.cbAllowManualLogon.CheckedChanged += new System.EventHandler(this.cbAllowManualLogon_CheckedChanged);
            // 
            // tabpGeneral
            // 
            this.tabpGeneral.Controls.Add(this.lblHint);
            this.tabpGeneral.Controls.Add(this.nupTimeOut);
            this.tabpGeneral.Controls.Add(this.lblSessionTimeOut);
            this.tabpGeneral.Controls.Add(this.txtDispatcherURL);
            this.tabpGeneral.Controls.Add(this.lblDispatcherURL);
            this.tabpGeneral.Controls.Add(this.cbUseWSDispatcher);
            this.tabpGeneral.Controls.Add(this.cboCultures);
            this.tabpGeneral.Controls.Add(this.lblUserInterfaceLanguage);
            resources.ApplyResources(this.tabpGeneral, "tabpGeneral");
            this.tabpGeneral.Name = "tabpGeneral";
            this.tabpGeneral.UseVisualStyleBackColor = true;
            this.tabpGeneral.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.tabpGeneral_HelpRequested);
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.Name = "lblHint";
            // 
            // nupTimeOut
            // 
            resources.ApplyResources(this.nupTimeOut, "nupTimeOut");
            this.nupTimeOut.Maximum = new decimal(new int[] {
            525601,
            0,
            0,
            0});
            this.nupTimeOut.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupTimeOut.Name = "nupTimeOut";
            this.nupTimeOut.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupTimeOut.ValueChanged += new System.EventHandler(this.nupTimeOut_ValueChanged);
            // 
            // lblSessionTimeOut
            // 
            resources.ApplyResources(this.lblSessionTimeOut, "lblSessionTimeOut");
            this.lblSessionTimeOut.Name = "lblSessionTimeOut";
            // 
            // txtDispatcherURL
            // 
            resources.ApplyResources(this.txtDispatcherURL, "txtDispatcherURL");
            this.txtDispatcherURL.Name = "txtDispatcherURL";
            this.txtDispatcherURL.TextChanged += new System.EventHandler(this.txtDispatcherURL_TextChanged);
            // 
            // lblDispatcherURL
            // 
            resources.ApplyResources(this.lblDispatcherURL, "lblDispatcherURL");
            this.lblDispatcherURL.AutoEllipsis = true;
            this.lblDispatcherURL.Name = "lblDispatcherURL";
            // 
            // cbUseWSDispatcher
            // 
            resources.ApplyResources(this.cbUseWSDispatcher, "cbUseWSDispatcher");
            this.cbUseWSDispatcher.AutoEllipsis = true;
            this.cbUseWSDispatcher.Name = "cbUseWSDispatcher";
            this.cbUseWSDispatcher.UseVisualStyleBackColor = true;
            this.cbUseWSDispatcher.CheckedChanged += new System.EventHandler(this.cbUseWSDispatcher_CheckedChanged);
            // 
            // cboCultures
            // 
            resources.ApplyResources(this.cboCultures, "cboCultures");
            this.cboCultures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCultures.FormattingEnabled = true;
            this.cboCultures.Name = "cboCultures";
            this.cboCultures.SelectedIndexChanged += new System.EventHandler(this.cboCultures_SelectedIndexChanged);
            // 
            // lblUserInterfaceLanguage
            // 
            resources.ApplyResources(this.lblUserInterfaceLanguage, "lblUserInterfaceLanguage");
            this.lblUserInterfaceLanguage.Name = "lblUserInterfaceLanguage";
            // 
            // lblInformation
            // 
            resources.ApplyResources(this.lblInformation, "lblInformation");
            this.lblInformation.Name = "lblInformation";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.pnlToolbar);
            this.panel1.Controls.Add(this.lblInformation);
            this.panel1.Controls.Add(this.tabMain);
            this.panel1.Controls.Add(this.lblHeader);
            this.panel1.Name = "panel1";
            // 
            // pnlToolbar
            // 
            resources.ApplyResources(this.pnlToolbar, "pnlToolbar");
            this.pnlToolbar.Controls.Add(this.tbar);
            this.pnlToolbar.Name = "pnlToolbar";
            // 
            // tbar
            // 
            resources.ApplyResources(this.tbar, "tbar");
            this.tbar.Divider = false;
            this.tbar.Name = "tbar";
            // 
            // ctlWebServiceSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Name = "ctlWebServiceSettings";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ctlWebServiceSettings_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tabMain.ResumeLayout(false);
            this.tabpLogOn.ResumeLayout(false);
            this.pnlOption.ResumeLayout(false);
            this.pnlOption.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabpGeneral.ResumeLayout(false);
            this.tabpGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupTimeOut)).EndInit();
            this.panel1.ResumeLayout(false);
            this.pnlToolbar.ResumeLayout(false);
            this.pnlToolbar.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
