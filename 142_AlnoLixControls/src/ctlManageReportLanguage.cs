using System;
using System.Collections;
using QuateTo.Controls;
using AlnoLix.Tree;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Controls
{
    using Setting = AlnoLix.Tree.Setting; // AlnoLix.Setting (016) is a namespace
    /// <summary>
    /// This class provides a report language tab.
    /// </summary>
    public class ctlManageReportLanguage : System.Windows.Forms.UserControl
    {
        #region Constants

        /// <summary>
        /// Name of the project variable created when the project has no variables. It is also the
        /// name preselected when no user setting points at another variable.
        /// </summary>
        private const string m_CURRENTLANGUAGEVARIABLE = "_CurrentLanguage";
        /// <summary>
        /// Name of the repository setting whose per-user value holds the ID of the project variable
        /// chosen to store the report language.
        /// </summary>
        private const string m_REPORTINGLANGUAGESETTINGNAME = "Reporting_LanguageVariable";

        #endregion

        #region Fields

        private System.ComponentModel.IContainer components;
        private ComboBox cbxLanguageVariables;
        private Label lblLanguageVariables;
        private Label lblReportLanguage;
        private ImageComboBox m_ImageComboBox = new ImageComboBox();
        private ImageList m_ImageList;
        private string m_ProjectVariableName = string.Empty;
        private string m_LanguageName = string.Empty;
        private Panel pnlReportLanguage;
        private Reporting m_Reporting;
        private Setting m_Setting;
        private AuthorizationObject m_UserAuthObject;
        private ReportingUserSetting m_LanguageReportingSetting;
        private ProjectVariableValue m_ProjectVariableValue;
        /// <summary>
        /// Stays true until both combo boxes are filled, so the selection changes made while
        /// filling them write nothing to the repository.
        /// </summary>
        private bool m_IsInitializing = true;

        #endregion Fields

        #region Construction & Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="oReporting">The reporting object whose language settings are managed.</param>
        public ctlManageReportLanguage(Reporting oReporting)
            : base()
        {
            // The designer controls must exist and the reporting object must be set before
            // InitializeControls, which reads both.
            InitializeComponent();
            this.m_Reporting = oReporting;
            this.InitializeControls();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager oResources = new System.ComponentModel.ComponentResourceManager(typeof(ctlManageReportLanguage));
            this.cbxLanguageVariables = new System.Windows.Forms.ComboBox();
            this.lblLanguageVariables = new System.Windows.Forms.Label();
            this.lblReportLanguage = new System.Windows.Forms.Label();
            this.pnlReportLanguage = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // cbxLanguageVariables
            // 
            this.cbxLanguageVariables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLanguageVariables.FormattingEnabled = true;
            oResources.ApplyResources(this.cbxLanguageVariables, "cbxLanguageVariables");
            this.cbxLanguageVariables.Name = "cbxLanguageVariables";
            this.cbxLanguageVariables.SelectedIndexChanged += new System.EventHandler(this.cbxLanguageVariables_SelectedIndexChanged);
            // 
            // lblLanguageVariables
            // 
            oResources.ApplyResources(this.lblLanguageVariables, "lblLanguageVariables");
            this.lblLanguageVariables.Name = "lblLanguageVariables";
            // 
            // lblReportLanguage
            // 
            oResources.ApplyResources(this.lblReportLanguage, "lblReportLanguage");
            this.lblReportLanguage.Name = "lblReportLanguage";
            // 
            // pnlReportLanguage
            // 
            oResources.ApplyResources(this.pnlReportLanguage, "pnlReportLanguage");
            this.pnlReportLanguage.Name = "pnlReportLanguage";
            // 
            // ctlManageReportLanguage
            // 
            oResources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbxLanguageVariables);
            this.Controls.Add(this.lblLanguageVariables);
            this.Controls.Add(this.lblReportLanguage);
            this.Controls.Add(this.pnlReportLanguage);
            this.Name = "ctlManageReportLanguage";
            this.HelpRequested += new HelpEventHandler(ctlManageReportLanguage_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Events

        /// <summary>
        /// Event to catch when a help button is pressed on the common dialog.
        /// </summary>
        public event HelpNotificationHandler OnLanguageSettingHelpHandler;

        #endregion Events

        #region Methods

        /// <summary>
        /// Initialize all controls.
        /// </summary>
        private void InitializeControls()
        {
            // Order matters. The data step sets the names the combo boxes preselect, and the
            // language box must exist before the variable box copies its width. The flag is
            // cleared only after both boxes are filled.
            this.m_ImageList = DWCoreCultureInfos.ImageList;
            this.InitializeData();
            this.InitializeImageComoBox();
            this.InitializeLanguageVariables();
            this.m_IsInitializing = false;
        }

        /// <summary>
        /// All needed data are prepared and initialized.
        /// </summary>
        private void InitializeData()
        {
            // Failures are shown, not thrown, so the control still opens with the default variable
            // name. This runs from the constructor, before the control has a parent, so the box
            // title is empty there.
            string sSettingValue = string.Empty;
            try
            {
                // Bulk-loads the settings and variables read below. The finally block always
                // deactivates it, also after an error.
                this.ActivateFastLoad();
                this.m_UserAuthObject = this.m_Reporting.Root().User();
                this.m_Setting = this.m_Reporting.Root().Settings[m_REPORTINGLANGUAGESETTINGNAME];

                // reads the user setting reporting.languagevariable and with the settingvalue the project variable was marked and the language name was selected
                if (this.m_Setting != null)
                {
                    // The list is refreshed first so the scan sees the stored state. The first
                    // user setting of this setting type is kept for later edits. If there is none,
                    // the field stays null and the setting value stays empty.
                    this.m_Reporting.ReportingUserSettings.Refresh();
                    for (int i = 0; i < this.m_Reporting.ReportingUserSettings.Count; i++)
                    {
                        ReportingUserSetting oReportiungUserSetting = this.m_Reporting.ReportingUserSettings[i];
                        if (oReportiungUserSetting.SettingID == this.m_Setting.ID)
                        {
                            this.m_LanguageReportingSetting = oReportiungUserSetting;
                            sSettingValue = oReportiungUserSetting.Value;
                            break;
                        }
                    }

                    // Only a project with no variables at all gets the default variable; existing
                    // other variables prevent its creation. The collection is refreshed even when
                    // the check-in fails.
                    if (this.m_Reporting.Project.ProjectVariables.Count == 0)
                    {
                        ProjectVariable oProjectVariable = this.m_Reporting.Project.ProjectVariables.Add();
                        oProjectVariable.Description = string.Empty;
                        oProjectVariable.Name = m_CURRENTLANGUAGEVARIABLE;
                        try
                        {
                            oProjectVariable.Checkin();
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                        finally
                        {
                            this.m_Reporting.Project.ProjectVariables.Refresh();
                        }
                    }
                    bool bFound = false;
                    foreach (ProjectVariable oProjectVariable in this.m_Reporting.Project.ProjectVariables)
                    {
                        // IDs are compared as text without regard to case. If the matched variable
                        // has no value for the current user, its name is still kept, the language
                        // name stays empty and the loop goes on.
                        if (oProjectVariable.ID.ToString().ToLower() == sSettingValue.ToLower())
                        {
                            this.m_ProjectVariableName = oProjectVariable.Name;
                            foreach (ProjectVariableValue oProjectVariableValue in oProjectVariable.ProjectVariableValues)
                            {
                                // There is no break here, so if the user owns several values, the
                                // last one wins.
                                if (oProjectVariableValue.AuthorizationObject == m_UserAuthObject)
                                {
                                    this.m_ProjectVariableValue = oProjectVariableValue;
                                    this.m_LanguageName = oProjectVariableValue.Content;
                                    bFound = true;
                                }
                            }
                            if (bFound)
                            {
                                break;
                            }
                        }
                    }
                }
                // if there is no language variable set in the current settings, it switch to the standard project variable.
                if (this.m_ProjectVariableName.Length == 0)
                {
                    this.m_ProjectVariableName = ctlManageReportLanguage.m_CURRENTLANGUAGEVARIABLE;
                }
            }
            catch (Exception e)
            {
                string sTitle = this.Parent != null ? this.Parent.Text : string.Empty;
                CommonBox.ShowCritical(sTitle, e.Message, null);
            }
            finally
            {
                this.DeactivateFastLoad();
            }
        }

        /// <summary>
        /// A image combobox is created and initialized. The project language will be readout and added into the image combobox.
        /// if a preselected language was detected the language will be selected in the combox.
        /// </summary>
        private void InitializeImageComoBox()
        {
            // Replaces the instance created with the field, and the panel is sized to the fixed
            // width of 400. The handler is attached before items are added, so it relies on
            // m_IsInitializing to ignore the selection set below.
            this.m_ImageComboBox = new ImageComboBox();
            this.m_ImageComboBox.SelectedIndexChanged += new EventHandler(m_ImageComboBox_SelectedIndexChanged);
            this.m_ImageComboBox.Width = 400;
            this.pnlReportLanguage.Width = this.m_ImageComboBox.Width;

            this.m_ImageComboBox.Anchor = this.pnlReportLanguage.Anchor;
            this.m_ImageComboBox.ImageList = this.m_ImageList;
            this.m_ImageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // Sorting reorders the items, so the preselected item is located by IndexOf after
            // adding, not by insertion position.
            this.m_ImageComboBox.Sorted = true;
            this.m_ImageComboBox.BeginUpdate();

            ImageComboBoxItem oImageComboBoxItemSelected = null;
            ImageComboBoxItem oImageComboBoxItem;
            foreach (ProjectLanguage oProjectLanguage in this.m_Reporting.Project.ProjectLanguages)
            {
                oImageComboBoxItem = this.CreateImageComboBoxItem(oProjectLanguage);
                // Languages with a null Value never match. Without a match, the first item in
                // sorted order is selected; with no languages, nothing is selected.
                if (oProjectLanguage.Value != null && oProjectLanguage.Value.ToString().ToLower() == this.m_LanguageName.ToLower())
                {
                    oImageComboBoxItemSelected = oImageComboBoxItem;
                }
                this.m_ImageComboBox.Items.Add(oImageComboBoxItem);
            }
            if ((this.m_ImageComboBox.Items.Count > 0) && (oImageComboBoxItemSelected != null))
            {
                this.m_ImageComboBox.SelectedIndex = this.m_ImageComboBox.Items.IndexOf(oImageComboBoxItemSelected);
            }
            else if ((this.m_ImageComboBox.Items.Count > 0) && (oImageComboBoxItemSelected == null))
            {
                this.m_ImageComboBox.SelectedIndex = 0;
            }
            this.m_ImageComboBox.EndUpdate();
            this.pnlReportLanguage.Controls.Add(this.m_ImageComboBox);
        }

        /// <summary>
        /// Is true if the user has ReportCatalogAdmin right to change the project variable value.
        /// </summary>
        /// <returns>true or false</returns>
        private bool HasPermission_ReportCatalogAdmin()
        {
            // Uses the Administer permission inherited on the reporting object.
            return this.m_Reporting.GetInheritedPermission(PermissionID.ObjectPermission.Administer);
        }

        /// <summary>
        /// The project variables _CurrentRole, _CurrentUser, _CurrentGroup, _SystemUser don't need to be presented in the combox
        /// </summary>
        /// <returns>ArrayList with project variables that should not be displayed.</returns>
        private ArrayList GetExcludeVariableList()
        {
            // ArrayList.Contains compares strings case-sensitively, so these names are hidden only
            // in exactly this spelling.
            ArrayList arrlReturnValue = new ArrayList() { "_CurrentRole", "_CurrentUser", "_CurrentGroup", "_SystemUser" };
            return arrlReturnValue;
        }

        /// <summary>
        /// A combobox for the project variables are created and initialized. Standard project variables 
        /// _Current_User, _Current_Group, _Current_Role, _SystemUser are removed and are not displayed.
        /// If a project variable was saved with the language variable the language variable is marked.
        /// </summary>
        private void InitializeLanguageVariables()
        {
            // Copies the language box width, so InitializeImageComoBox must run first.
            this.cbxLanguageVariables.Width = this.m_ImageComboBox.Width;
            this.cbxLanguageVariables.Sorted = true;
            this.cbxLanguageVariables.BeginUpdate();
            this.cbxLanguageVariables.DisplayMember = "Name";
            object oSelect = null;
            ArrayList arrlSelect = this.GetExcludeVariableList();
            foreach (ProjectVariable oProjectVariable in this.m_Reporting.Project.ProjectVariables)
            {
                if (!arrlSelect.Contains(oProjectVariable.Name))
                {
                    // Names are matched here without regard to case. If the wanted variable is
                    // excluded or absent, nothing is selected, and no language change is stored
                    // until a variable is picked.
                    if (oProjectVariable.Name.ToLower() == this.m_ProjectVariableName.ToLower())
                    {
                        oSelect = oProjectVariable;
                    }
                    this.cbxLanguageVariables.Items.Add(oProjectVariable);
                }
            }
            if ((this.cbxLanguageVariables.Items.Count > 0) && (oSelect != null))
            {
                this.cbxLanguageVariables.SelectedIndex = this.cbxLanguageVariables.Items.IndexOf((ProjectVariable)oSelect);
            }
            this.cbxLanguageVariables.EndUpdate();
            // Without the permission the list still shows the current variable but cannot be
            // changed.
            this.cbxLanguageVariables.Enabled = this.HasPermission_ReportCatalogAdmin();
        }

        /// <summary>
        /// An image combobox item is created and initialized with the standard values.
        /// </summary>
        /// <param name="oProjectLanguage">Project language obeject</param>
        /// <returns>return the created image combobox item.</returns>
        private ImageComboBoxItem CreateImageComboBoxItem(ProjectLanguage oProjectLanguage)
        {
            ImageComboBoxItem oImageComboBoxItem = new ImageComboBoxItem();
            oImageComboBoxItem.Text = oProjectLanguage.Name;
            oImageComboBoxItem.Tag = oProjectLanguage;
            // The culture's position in the DWCoreCultureInfos list is used as the index into
            // DWCoreCultureInfos.ImageList, so both must keep the same order.
            oImageComboBoxItem.ImageIndex = DWCoreCultureInfos.GetDWCoreCultureInfos().IndexOf(
                                            DWCoreCultureInfos.GetDWCoreCultureInfo(oProjectLanguage.Culture));
            return oImageComboBoxItem;
        }

        /// <summary>
        /// Activate the fast load from the datatree root
        /// </summary>
        private void ActivateFastLoad()
        {
            // When no fast load is returned, nothing is preloaded. DeactivateFastLoad is still
            // called from the finally block.
            IDWCoreFastLoad oFastLoad = this.m_Reporting.Project.Root().ActivateFastLoad();
            if (oFastLoad != null)
            {
                string[] sSubSetNames = new string[] { 
                              Setting.ObjectName()
                            , ReportingUserSetting.ObjectName()
                            , ProjectVariable.ObjectName()
                            , ProjectVariableValue.ObjectName()
                        };
                oFastLoad.Load(true, sSubSetNames);
            }
        }

        /// <summary>
        /// Deactivate the fast load from the data root
        /// </summary>
        private void DeactivateFastLoad()
        {
            this.m_Reporting.Project.Root().DeactivateFastLoad();
        }

        /// <summary>
        /// Reads the project variable value for the current user and the project variable.
        /// </summary>
        /// <param name="oVariable">Project variable object</param>
        /// <returns>if a project variable value for that user and that variable exists it returns the value object</returns>
        private ProjectVariableValue GetProjectVariableValueByUser(ProjectVariable oVariable)
        {
            // Returns the first value owned by the current user, or null if the user has none for
            // this variable.
            foreach (ProjectVariableValue oProjectVariableValue in oVariable.ProjectVariableValues)
            {
                if (oProjectVariableValue.AuthorizationObject == this.m_UserAuthObject)
                {
                    return oProjectVariableValue;
                }
            }
            return null;
        }

        /// <summary>
        /// Add the language is to the variable current_language and stores into the reporting user setting reporting.languagevariable to 
        /// access the current changed variable value
        /// </summary>
        /// <param name="oProjectVariable">Project variable object</param>
        /// <param name="sLanguageName">Language name</param>
        /// <returns>return true or the catched exception</returns>
        private bool AddProjectVariableValue(ProjectVariable oProjectVariable, string sLanguageName)
        {
            // Either returns true or throws; false is never returned. The user setting is created
            // or re-pointed before the new value is checked in, so a failing setting write leaves
            // the value unsaved. A newly created setting has no authorization object and stores
            // the variable ID as text.
            bool bSucceeded = false;
            try
            {
                ProjectVariableValue oProjectVariableValue = oProjectVariable.ProjectVariableValues.Add();
                oProjectVariableValue.Content = sLanguageName;
                oProjectVariableValue.AuthorizationObject = this.m_UserAuthObject;
                if (this.m_LanguageReportingSetting == null)
                {
                    ReportingUserSetting oReportingUserSetting = this.m_Reporting.ReportingUserSettings.Add();
                    oReportingUserSetting.AuthorizationObject = null;
                    oReportingUserSetting.Setting = this.m_Setting;
                    oReportingUserSetting.Value = oProjectVariableValue.ProjectVariable.ID.ToString();
                    oReportingUserSetting.Checkin(true);
                    this.m_LanguageReportingSetting = oReportingUserSetting;
                }
                else if (oProjectVariableValue.ProjectVariable.ID.ToString() != this.m_LanguageReportingSetting.Value)
                {
                    this.m_LanguageReportingSetting.Checkout(true);
                    this.m_LanguageReportingSetting.Value = oProjectVariableValue.ProjectVariable.ID.ToString();
                    this.m_LanguageReportingSetting.Checkin(true);
                }
                oProjectVariableValue.Checkin(true);
                bSucceeded = true;
            }
            catch (Exception e)
            {
                bSucceeded = false;
                throw e;
            }
            return bSucceeded;
        }

        /// <summary>
        /// Change the project variable value content and checking into the repository
        /// </summary>
        /// <param name="oProjectVariableValue">Project variable value object</param>
        /// <param name="sLanguageName">Sting oject with the language name</param>
        /// <returns>return true or the catched exception</returns>
        private bool EditProjectVariableValue(ProjectVariableValue oProjectVariableValue, string sLanguageName)
        {
            // Either returns true or throws. On failure the checkout is undone before rethrowing,
            // and the finally block checks the value in if it is still checked out.
            bool bSucceeded = false;
            try
            {
                oProjectVariableValue.Checkout(true);
                oProjectVariableValue.Content = sLanguageName;
                oProjectVariableValue.Checkin(true);
                bSucceeded = true;
            }
            catch (Exception e)
            {
                oProjectVariableValue.UndoCheckout();
                bSucceeded = false;
                throw e;
            }
            finally
            {
                if (oProjectVariableValue.IsCheckedout)
                {
                    oProjectVariableValue.Checkin();
                }
            }
            return bSucceeded;
        }

        /// <summary>
        /// Change the report user setting settingvalue
        /// </summary>
        /// <param name="sSettingID">String object with new setting id</param>
        /// <returns>return true or the catched exception</returns>
        private bool EditReportUserSetting(string sSettingID)
        {
            // Requires m_LanguageReportingSetting to be set, which the only caller checks. Returns
            // true or throws, with the same undo and final check-in as EditProjectVariableValue.
            bool bSucceeded = false;
            try
            {
                this.m_LanguageReportingSetting.Checkout(true);
                this.m_LanguageReportingSetting.Value = sSettingID;
                this.m_LanguageReportingSetting.Checkin(true);
                bSucceeded = true;
            }
            catch (Exception e)
            {
                this.m_LanguageReportingSetting.UndoCheckout();
                bSucceeded = false;
                throw e;
            }
            finally
            {
                if (this.m_LanguageReportingSetting.IsCheckedout)
                {
                    this.m_LanguageReportingSetting.Checkin();
                }
            }
            return bSucceeded;
        }

        #endregion

        #region EventHandling

        /// <summary>
        /// Project language is selected
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event object</param>
        private void m_ImageComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Writes only after initialization and only when a variable is selected. The current
            // user's existing value is edited, otherwise a new one is added. Errors are shown in a
            // box, not thrown.
            bool bSucceeded = false;
            try
            {
                if (!this.m_IsInitializing)
                {
                    ImageComboBoxItem oComboBoxItem = ((ImageComboBoxItem)(this.m_ImageComboBox.SelectedItem));
                    ProjectLanguage oProjectLanguage = (ProjectLanguage)oComboBoxItem.Tag;
                    if (this.cbxLanguageVariables.SelectedItem != null)
                    {
                        ProjectVariableValue oProjectVariableValue = this.GetProjectVariableValueByUser((ProjectVariable)this.cbxLanguageVariables.SelectedItem);
                        if (oProjectVariableValue != null)
                        {
                            bSucceeded = this.EditProjectVariableValue(oProjectVariableValue, oProjectLanguage.Value);
                        }
                        else
                        {
                            ProjectVariable oProjectVariable = (ProjectVariable)this.cbxLanguageVariables.SelectedItem;
                            if (oProjectVariable != null)
                            {
                                bSucceeded = this.AddProjectVariableValue(oProjectVariable, oProjectLanguage.Value);
                                if (bSucceeded)
                                {
                                    // Adding may create or re-point the user setting, so the
                                    // settings are reloaded.
                                    this.m_Reporting.ReportingUserSettings.Refresh();
                                }
                            }
                        }
                        // Shared strings are reloaded only after a successful write.
                        if (bSucceeded)
                        {
                            // reloads the project shared strings
                            this.m_Reporting.Project.ProjectSharedStrings.Refresh();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                CommonBox.ShowCritical(this.Parent.Text, exp.Message, null);
            }
        }

        /// <summary>
        /// Project variable for language is selected.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event object</param>
        private void cbxLanguageVariables_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only re-points an existing user setting, and only when the ID differs, compared
            // without case. Without a setting nothing is written here; the setting is created the
            // next time a language is chosen.
            try
            {
                if (!this.m_IsInitializing && (this.cbxLanguageVariables.SelectedItem != null))
                {
                    ProjectVariable oProjectVariable = (ProjectVariable)this.cbxLanguageVariables.SelectedItem;
                    // edit reporting user setting value with (new) oProjectVariable.ID if it is different from last saved reporting usersetting oLanguageReportingUserSetting
                    if (this.m_LanguageReportingSetting != null)
                    {
                        if (oProjectVariable.ID.ToString().ToLower() != m_LanguageReportingSetting.Value.ToLower())
                        {
                            // Edits the report user setting in case the setting ValueName changed
                            if (this.EditReportUserSetting(oProjectVariable.ID.ToString()))
                            {
                                this.m_Reporting.ReportingUserSettings.Refresh();
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                CommonBox.ShowCritical(this.Parent.Text, exp.Message, null);
            }
        }

        /// <summary>
        /// Help button is pressed
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="hlpevent">event object</param>
        private void ctlManageReportLanguage_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Forwards the HelpRequested event with empty EventArgs. Nothing happens when there
            // are no subscribers.
            if (OnLanguageSettingHelpHandler != null)
            {
                OnLanguageSettingHelpHandler(this, new EventArgs());
            }
        }

        #endregion EventHandling
    }
}
