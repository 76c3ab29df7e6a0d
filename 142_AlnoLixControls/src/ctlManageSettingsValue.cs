/*
 * Hosts a tabbed editor for report settings at global, role and user level, plus report languages,
 * with a toolbar for refresh, help and an IIS restart. InitializeFrom must be called once after
 * construction: it stores the message sink and the Reporting object, captions the tabs and
 * toolbar, and builds the global tab, while the role, user and language editors are built the
 * first time their tab is selected. Role and user tabs show inherited values, so building one
 * first builds the levels above it, and generation counters decide when those inherited values
 * must be reloaded. Help requests from any child editor or from the toolbar are re-raised from
 * this control through its four public help events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using System.Diagnostics;
using System.IO;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
    public partial class ctlManageSettingsValue : UserControl
    {
        /// <summary>
        /// Each value is stored in a toolbar button's Tag, so the click handler tells the buttons
        /// apart by action rather than by position.
        /// </summary>
        private enum ToolbarButtonAction
        {
            Refresh,
            Help,
            Restart_IIS
        }

        /// <summary>
        /// Message sink given to InitializeFrom and passed to every settings tab; restartIIS also
        /// uses it for information, errors and the exception stack.
        /// </summary>
        private IMessages messages;
        /// <summary>
        /// One child editor per tab page; the global one is built in InitTabs, and the role and
        /// user ones stay null until their page is first selected.
        /// </summary>
        private ctlManageSettingsValueTab m_globalTab;
        private ctlManageSettingsValueTab m_roleTab;
        private ctlManageSettingsValueTab m_userTab;
        private ctlManageReportLanguage m_reportLang;
        private Reporting m_Reporting;
        /// <summary>
        /// Global generation for which the role tab last loaded inherited values; because it starts
        /// at 0, the first visit reloads unless the global tab still reports 0.
        /// </summary>
        private int roleValuesGeneration = 0;
        /// <summary>
        /// Combined global-plus-role generation for which the user tab last loaded inherited
        /// values, compared in HandleTabChange.
        /// </summary>
        private int userValuesGeneration = 0;

        /// <summary>
        /// Each event is raised with this control as sender when help is asked for on the matching
        /// page, whether by the child editor or by the toolbar Help button.
        /// </summary>
        public event HelpNotificationHandler OnGlobalSettingHelpHandler;
        public event HelpNotificationHandler OnRoleSettingHelpHandler;
        public event HelpNotificationHandler OnUserSettingHelpHandler;
        public event HelpNotificationHandler OnLanguageSettingHelpHandler;

        public ctlManageSettingsValue()
        {
            InitializeComponent();
        }

        #region Public Procedures
        /// <summary>
        /// Must run before the control is used: the toolbar Tags, tab captions and global tab all
        /// come from here, and m_Reporting must be set before InitTabs reads its TypeEnum.
        /// </summary>
        public void InitializeFrom(IMessages messages, Reporting report)
        {
            lblHeader.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Report_Management_Properties");
            this.messages = messages;
            m_Reporting = report;
            InitializeControl();
            InitializeToolbar();
            InitTabs();
        }
        #endregion

        #region Private Procedures

        private void InitializeToolbar()
        {
            toolBar1.ImageList = AlnoLix.Resource.ImageManager.Singleton.ImageList;

            tbbRefresh.ImageIndex = (int)AlnoLix.Resource.Images.Refresh;
            tbbRefresh.ToolTipText = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Refresh");
            tbbRefresh.Tag = ToolbarButtonAction.Refresh;

            tbbIISRestart.ImageIndex = (int)AlnoLix.Resource.Images.ProgramConfiguration;
            tbbIISRestart.ToolTipText = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Restart_IIS");
            tbbIISRestart.Tag = ToolbarButtonAction.Restart_IIS;

            tbbHelp.ImageIndex = (int)AlnoLix.Resource.Images.Help;
            tbbHelp.ToolTipText = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Help");
            tbbHelp.Tag = ToolbarButtonAction.Help;
        }

        private void InitializeControl()
        {
            tabpGlobal.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Global");
            tabpRole.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Role");
            tabpUser.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_User");
            tabpLanguages.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Language");
        }

        private void InitTabs()
        {
            // The global editor is built eagerly because page 0 is the one shown first;
            // InitGlobalTabSettings later finds it non-null and leaves it in place.
            m_globalTab = new ctlManageSettingsValueTab(messages, SettingsValueTab.Global, m_Reporting);
            m_globalTab.OnGlobalSettingHelpHandler += new HelpNotificationHandler(globalTab_OnGlobalSettingHelpHandler);
            tabpGlobal.Controls.Add(m_globalTab);
            tabpGlobal.Controls[0].Dock = DockStyle.Fill;
            m_globalTab.InitCompleteControl();

            // External reportings get no languages page, which leaves three tabs, so case 3 in
            // HandleTabChange and in the toolbar handler is not reached for them.
            if (m_Reporting.TypeEnum == Tree.EReportingType.Ext)
            {
                tabMain.Controls.Remove(tabpLanguages);
            }
        }

        /// <summary>
        /// Builds the global editor only when it is missing; clearing the page first keeps
        /// Controls[0] pointing at the new editor so the Dock setting applies to it.
        /// </summary>
        private void InitGlobalTabSettings()
        {
            if (m_globalTab == null)
            {
                tabpGlobal.Controls.Clear();
                m_globalTab = new ctlManageSettingsValueTab(messages, SettingsValueTab.Global, m_Reporting);
                m_globalTab.OnGlobalSettingHelpHandler += new HelpNotificationHandler(globalTab_OnGlobalSettingHelpHandler);
                tabpGlobal.Controls.Add(m_globalTab);
                tabpGlobal.Controls[0].Dock = DockStyle.Fill;
                m_globalTab.InitCompleteControl();
            }
        }

        /// <summary>
        /// Same lazy pattern as the global editor, but the global editor is ensured first because
        /// the role tab needs its data to inherit from.
        /// </summary>
        private void InitRoleTabSettings()
        {
            //require data from global tab
            InitGlobalTabSettings();
            if (m_roleTab == null)
            {
                tabpRole.Controls.Clear();
                m_roleTab = new ctlManageSettingsValueTab(messages, SettingsValueTab.Role, m_Reporting);
                m_roleTab.OnRoleSettingHelpHandler += new HelpNotificationHandler(roleTab_OnRoleSettingHelpHandler);
                tabpRole.Controls.Add(m_roleTab);
                tabpRole.Controls[0].Dock = DockStyle.Fill;
                m_roleTab.InitCompleteControl();
            }
        }

        /// <summary>
        /// InitRoleTabSettings in turn ensures the global editor, so after this call all three
        /// settings editors exist.
        /// </summary>
        private void InitUserTabSettings()
        {
            //require data from global & role tab
            InitRoleTabSettings();
            if (m_userTab == null)
            {
                tabpUser.Controls.Clear();
                m_userTab = new ctlManageSettingsValueTab(messages, SettingsValueTab.User, m_Reporting);
                m_userTab.OnUserSettingHelpHandler += new HelpNotificationHandler(userTab_OnUserSettingHelpHandler);
                tabpUser.Controls.Add(m_userTab);
                tabpUser.Controls[0].Dock = DockStyle.Fill;
                m_userTab.InitCompleteControl();
            }
        }

        /// <summary>
        /// Runs on every tab switch: it builds the selected page if needed and reloads inherited
        /// values when a level above has changed since the last visit.
        /// </summary>
        private void HandleTabChange(int tabIndex)
        {
            int _gen = 0;
            switch (tabMain.SelectedIndex)
            {
                case 0:
                    InitGlobalTabSettings();
                    break;
                case 1:
                    InitRoleTabSettings();
                    // Example: global at 2 with the cached value at 1 makes the role tab reload
                    // and cache 2; a later visit with global still at 2 does nothing.
                    _gen = m_globalTab.ValuesGeneration;
                    if (roleValuesGeneration != _gen)
                    {
                        m_roleTab.LoadInheritedValues();
                        roleValuesGeneration = _gen;
                    }
                    break;
                case 2:
                    InitUserTabSettings();
                    // User values depend on both upper levels, so the two generations are summed;
                    // with global at 2 and role at 3 the key is 5, and a reload happens only when
                    // 5 differs from userValuesGeneration.
                    _gen = m_globalTab.ValuesGeneration + m_roleTab.ValuesGeneration;
                    if (userValuesGeneration != _gen)
                    {
                        m_userTab.LoadInheritedValues();
                        userValuesGeneration = _gen;
                    }
                    break;
                case 3:
                    // The languages editor is built once, on the first visit; after that only the
                    // toolbar Refresh replaces it.
                    if (m_reportLang == null)
                    {
                        m_reportLang = new ctlManageReportLanguage(m_Reporting);
                        m_reportLang.OnLanguageSettingHelpHandler += new HelpNotificationHandler(reportLang_OnLanguageSettingHelpHandler);
                        tabpLanguages.Controls.Add(m_reportLang);
                        tabpLanguages.Controls[0].Dock = DockStyle.Fill;
                    }
                    break;
            }
        }
        #endregion

        #region Event Handler

        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleTabChange(tabMain.SelectedIndex);
        }

        /// <summary>
        /// Each of these four handlers re-raises a child's help request from this control with a
        /// new EventArgs and does nothing when nothing has subscribed; the toolbar Help button
        /// calls them directly as well.
        /// </summary>
        private void reportLang_OnLanguageSettingHelpHandler(object sender, EventArgs e)
        {
            if (OnLanguageSettingHelpHandler != null)
            {
                OnLanguageSettingHelpHandler(this,new EventArgs());
            }
        }

        private void userTab_OnUserSettingHelpHandler(object sender, EventArgs e)
        {
            if (OnUserSettingHelpHandler != null)
            {
                OnUserSettingHelpHandler(this, new EventArgs());
            }
        }

        private void roleTab_OnRoleSettingHelpHandler(object sender, EventArgs e)
        {
            if (OnRoleSettingHelpHandler != null)
            {
                OnRoleSettingHelpHandler(this, new EventArgs());
            }
        }

        private void globalTab_OnGlobalSettingHelpHandler(object sender, EventArgs e)
        {
            if (OnGlobalSettingHelpHandler != null)
            {
                OnGlobalSettingHelpHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Starts iisreset.exe from the Windows system folder and does not wait for it to finish;
        /// if the file is absent the user is told to install IIS, and any exception is added to
        /// messages.Stack before an error message is shown.
        /// </summary>
        private void restartIIS()
        {
            try
            {
                string commonPathFiles = Environment.GetFolderPath(Environment.SpecialFolder.System);
                if (File.Exists(commonPathFiles + "\\iisreset.exe"))
                {
                    Process procTest = new Process();
                    ProcessStartInfo startInfoTest = new ProcessStartInfo();
                    startInfoTest.FileName = commonPathFiles + "\\iisreset.exe";
                    procTest.StartInfo = startInfoTest;
                    procTest.Start();
                }
                else
                {
                    messages.Information(Resource.Strings_Controls.Info_InstallIIS);
                }
            }
            catch (Exception exc)
            {
                messages.Stack.Add(exc);
                messages.Error(Resource.Strings_Controls.Error_RestartIIS);
            }
        }
        #endregion

        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The Tag casts rely on InitializeToolbar having run. Restart IIS is handled before,
            // and apart from, the selected tab; the per-tab switches below have no case for it, so
            // nothing else happens for that button.
            if ((ToolbarButtonAction)e.Button.Tag == ToolbarButtonAction.Restart_IIS)
            {
                restartIIS();
            }
            // Refresh and Help act on whichever page is selected; the role and user editors used
            // here were built when their page was selected.
            switch (tabMain.SelectedIndex)
            {
                case 0://global

                    switch ((ToolbarButtonAction)e.Button.Tag)
                    {
                        case ToolbarButtonAction.Refresh:
                            m_globalTab.RefreshControl();
                            break;
                        case ToolbarButtonAction.Help:
                            globalTab_OnGlobalSettingHelpHandler(this, new EventArgs());
                            break;
                    }
                    break;
                case 1://role

                    switch ((ToolbarButtonAction)e.Button.Tag)
                    {
                        case ToolbarButtonAction.Refresh:
                            m_roleTab.RefreshControl();
                            break;
                        case ToolbarButtonAction.Help:
                            roleTab_OnRoleSettingHelpHandler(this, new EventArgs());
                            break;
                    }
                    break;
                case 2://user

                    switch ((ToolbarButtonAction)e.Button.Tag)
                    {
                        case ToolbarButtonAction.Refresh:
                            m_userTab.RefreshControl();
                            break;
                        case ToolbarButtonAction.Help:
                            userTab_OnUserSettingHelpHandler(this, new EventArgs());
                            break;
                    }
                    break;
                case 3://languages

                    switch ((ToolbarButtonAction)e.Button.Tag)
                    {
                        case ToolbarButtonAction.Refresh:
                            // Refresh on the languages page discards the editor and builds a new
                            // one, wiring its help event again, instead of calling a refresh
                            // method on it.
                            tabpLanguages.Controls.Clear();
                            m_reportLang = new ctlManageReportLanguage(m_Reporting);
                            m_reportLang.OnLanguageSettingHelpHandler += new HelpNotificationHandler(reportLang_OnLanguageSettingHelpHandler);
                            tabpLanguages.Controls.Add(m_reportLang);
                            tabpLanguages.Controls[0].Dock = DockStyle.Fill;
                            break;
                        case ToolbarButtonAction.Help:
                            reportLang_OnLanguageSettingHelpHandler(this, new EventArgs());
                            break;
                    }
                    break;
            }
        }
    }
}
