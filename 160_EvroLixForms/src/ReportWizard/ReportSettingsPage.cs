/*
 * A report wizard page where the user picks a standard destination folder, enters a name and
 * description, and may attach a style. On first activation it loads a folder browser from the
 * target connection and a style picker from the source connection, then selects the destination.
 * On every activation it rebuilds the style list when the available-styles object has changed.
 * Advancing validates the input, creates the report if it does not exist yet, and writes name,
 * description and style into the shared WizardPagesData. When an existing report is edited,
 * toggling the style checkbox changes its style at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;
using IReport = EltaNor.ObjectModel.bridaLor.IReport;

namespace EvroLix.Forms.ReportWizard
{
    /// <summary>
    /// Data for the following pages goes through _pageData, which Deactivate hands back as
    /// nextPageData when advancing.
    /// </summary>
    internal class ReportSettingsPage : UserControl, IWizardPage
    {
        WizardPagesData _pageData;
        /// <summary>
        /// Copied once from pageData.EditExisting; decides between editing the report already in
        /// _pageData and adding a new one from its Template.
        /// </summary>
        bool _editExisting;
        /// <summary>
        /// _connection is the source side, used for styles, help and the new-folder dialog;
        /// _targetConnection feeds only the destination folder browser.
        /// </summary>
        IApplicationConnection _connection;
		IApplicationConnection _targetConnection;
        /// <summary>
        /// Styles collection last loaded into the picker; Activate compares against it by
        /// reference, and its initial null forces the first load.
        /// </summary>
        IReportStyles _oldAvailableStyles;

        private System.ComponentModel.IContainer components;
        private Label labelDestinationFolder;
        private Label labelReportName;
        private Label lblDescription;
        private ReportBrowser reportBrowser;
        private ReportBrowserComboBox cbReportBrowser;
        private TextBox tbReportName;
        private TextBox textboxLongDescription;
        private CheckBox checkboxUseStyle;
        private Button btnCreate;

        // control handling
		internal ReportSettingsPage(ref WizardPagesData pageData, IApplicationConnection sourceConnection, IApplicationConnection targetConnection)
        {
            InitializeComponent();
            _pageData = pageData;
            _connection = sourceConnection;
            _editExisting = pageData.EditExisting;
			_targetConnection = targetConnection;
            _oldAvailableStyles = null;
            checkboxUseStyle.CheckedChanged += new EventHandler(checkboxUseStyle_CheckedChanged);
            reportBrowser.SelectionChanged += new EventHandler(reportBrowser_SelectionChanged);
        }
        #region IWizardPage implementation
        /// <summary>
        /// The order of the first-time calls matters: InitializeDestination selects items in the
        /// browsers InitializeForFirstTime has loaded, and InitializeTextsAndButton reads the
        /// resulting active folder.
        /// </summary>
        public void Activate(bool firstTime, object previousPageData)
        {
            if (firstTime)
            {
                InitializeForFirstTime();
                InitializeDestination(); // Afterwards the Folder is set in the WizardData
                InitializeTextsAndButton();
            }

            // Editing reads the styles from the report being edited, creating reads them from the
            // template.
            IReportStyles actualReportStyles;
            if (_editExisting)
            {
                actualReportStyles = ReportParameters.AvailableStyles;
            }
            else
            {
                actualReportStyles = _pageData.Template.ReportParameters.AvailableStyles;
            }

            // Revisiting with the same collection keeps the user's style selection; a different
            // object clears and refills the picker and resets the checkbox state.
            if (!ReferenceEquals(actualReportStyles, _oldAvailableStyles))
            {
                InitializeReportStyles(actualReportStyles);
                InitializeUseStyle(actualReportStyles);
                _oldAvailableStyles = actualReportStyles;
            }
        }

        public string Caption
        {
            get { return Resources.Strings.ReportWizard_Caption; }
        }

        /// <summary>
        /// The wait cursor is restored on each of the three return paths. Going back skips
        /// validation and always succeeds with no data.
        /// </summary>
        public bool Deactivate(bool advancing, out object nextPageData)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (advancing)
            {
                // Invalid input blocks advancing; ErrorText repeats the same checks in text form.
                if (!CheckEnteredValues())
                {
                    nextPageData = null;
                    Cursor.Current = oldCursor;
                    return false;
                }

                // if the report doesn't exist yet, create it
                if (!_editExisting && _pageData.Report == null)
                {
                    // Report stays set afterwards, so going back and advancing again does not add
                    // a second report.
                    _pageData.Report = _pageData.Folder.Reports.Add(tbReportName.Text, _pageData.Template);
                }

                // set report style
                if (checkboxUseStyle.Checked && cbReportBrowser.SelectedReports.Count != 0)
                {
                    // Applied only when the box is checked and a style is picked; for a new
                    // report, an unchecked box leaves whatever style the added report has. Both
                    // type checks run, so an object implementing both interfaces is assigned
                    // twice.
                    if (_pageData.Report is IReport)
                        (_pageData.Report as IReport).Style = cbReportBrowser.SelectedReports[0] as IReportStyle;
                    if (_pageData.Report is IReportTemplate)
                        (_pageData.Report as IReportTemplate).Style = cbReportBrowser.SelectedReports[0] as IReportStyle;
                }

                // apply localized name and long description
                _pageData.Report.Description = textboxLongDescription.Text;
                // Written on every advance, in edit mode too, after the earlier values were kept
                // in OldReportName and OldDescription.
                _pageData.Report.LocalizedName = tbReportName.Text;

                nextPageData = _pageData;
                Cursor.Current = oldCursor;
                return true;
            }
            else
            {
                nextPageData = null;
                Cursor.Current = oldCursor;
                return true;
            }
        }

        /// <summary>
        /// The page description differs between editing a report and saving a new one.
        /// </summary>
        public string Description
        {
            get
            {
                if (_editExisting)
                {
                    return Resources.Strings.ReportWizard_ReportSettings_DescEdit;
                }
                else
                {
                    return Resources.Strings.ReportWizard_ReportSettings_DescSave;
                }
            }
        }

        public bool ErrorInBox
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first failing check as text, or an empty string when all pass. The
        /// permission test is true when the folder grants nothing beyond Read: Read alone, or no
        /// bits at all, equals itself masked with Read, while Read plus any other bit does not. The
        /// name is not trimmed here, so a name of only spaces passes this check but fails on
        /// advance.
        /// </summary>
        public string ErrorText
        {
            get
            {
                // check target folder
                if (reportBrowser.ActiveFolder == null)
                    return Resources.Strings.ReportWizard_NoTargetFolderSelected;
                if (reportBrowser.ActiveFolder.Type != FolderType.Standard)
                    return Resources.Strings.ReportWizard_NoTargetFolderSelected;

                // check report name
                if (tbReportName.Text.Length == 0)
                    return Resources.Strings.ReportWizard_NoReportName;
                // The limits 255 and 200 match CheckEnteredValues and are passed into the
                // messages.
                if (tbReportName.Text.Length > 255)
                    return string.Format(Resources.Strings.Error_TooLongReportName, 255);

                // check report description
                if (textboxLongDescription.Text.Length > 200)
                    return string.Format(Resources.Strings.Error_TooLongReportDescription, 200);

                // check folder permissions
                if (!_editExisting && (_pageData.Folder.Permission == (_pageData.Folder.Permission & ObjectPermissionAccess.Read)))
                    return Resources.Strings.ReportWizard_NoPermissionToModifyFolder;

                // check if style selected
                if (checkboxUseStyle.Checked && cbReportBrowser.SelectedReports.Count < 1)
                    return Resources.Strings.ReportWizard_ReportSettings_SelectStyle;

                return string.Empty;
            }
        }

        public void ForEachAction(object parameter, bool isActive)
        {
        }

        public int NextPage
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// Help is opened through the source connection's parent with this page's help ID.
        /// </summary>
        public void OnHelp()
        {
            _connection.Parent.ApplicationHelp.Open(HelpIDs.hidRWCreateStep1ofn);
        }

        public int PreviousPage
        {
            get
            {
                return -1;
            }
        }

        public bool ShowFinishButton
        {
            get
            {
                return false;
            }
        }

        public bool ShowHelpButton
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Helper Functions
        /// <summary>
        /// Same checks as ErrorText, but the name is trimmed in place first, so the text box and
        /// the saved name lose outer spaces; a 260-character name with five trailing spaces passes
        /// at 255.
        /// </summary>
        bool CheckEnteredValues()
        {
            // check target folder
            if (reportBrowser.ActiveFolder == null)
                return false;
            if (reportBrowser.ActiveFolder.Type != FolderType.Standard)
                return false;

            // check report name
            tbReportName.Text = tbReportName.Text.Trim();
            if (tbReportName.Text.Length == 0 || tbReportName.Text.Length > 255)
                return false;

            // check report description
            if (textboxLongDescription.Text.Length > 200)
                return false;

            // check folder permissions
            if (!_editExisting && (_pageData.Folder.Permission == (_pageData.Folder.Permission & ObjectPermissionAccess.Read)))
                return false;

            // check if style selected
            if (checkboxUseStyle.Checked && cbReportBrowser.SelectedReports.Count < 1)
                return false;

            return true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null when Report is neither type; if it implements both, the template's parameters win
        /// because that check runs last.
        /// </summary>
        private IReportParameters ReportParameters
        {
            get
            {
                IReportParameters retVal = null;
                if (_pageData.Report is IReport)
                {
                    retVal = (_pageData.Report as IReport).ReportParameters;
                }
                if (_pageData.Report is IReportTemplate)
                {
                    retVal = (_pageData.Report as IReportTemplate).ReportParameters;
                }
                return retVal;
            }
        }

        /// <summary>
        /// The getter prefers IReport because it returns on the first match; the setter writes
        /// through both interfaces when both apply and does nothing for other types.
        /// </summary>
        private IReportStyle Style
        {
            get
            {
                if (_pageData.Report is IReport)
                {
                    return (_pageData.Report as IReport).Style;
                }
                if (_pageData.Report is IReportTemplate)
                {
                    return (_pageData.Report as IReportTemplate).Style;
                }
                return null;
            }
            set
            {
                if (_pageData.Report is IReport)
                {
                    (_pageData.Report as IReport).Style = value;
                }
                if (_pageData.Report is IReportTemplate)
                {
                    (_pageData.Report as IReportTemplate).Style = value;
                }
            }
        }
        #endregion
        #region Event Handling
        /// <summary>
        /// The Create button stays disabled while editing, matching the read-only destination set
        /// in InitializeDestination. Folder is overwritten only by a non-null selection, so
        /// clearing the selection keeps the last folder.
        /// </summary>
        void reportBrowser_SelectionChanged(object sender, EventArgs args)
        {
            if (!_editExisting)
            { // don't create if only the style will be changed
                btnCreate.Enabled = reportBrowser.ActiveFolder != null &&
                    reportBrowser.ActiveFolder.Type == FolderType.Standard;
            }

            if (reportBrowser.ActiveFolder != null)
            {
                _pageData.Folder = reportBrowser.ActiveFolder;
            }
        }

        /// <summary>
        /// For a new report the checkbox only enables the picker and the style is applied in
        /// Deactivate; when editing, checking applies the first picked style at once and unchecking
        /// clears it.
        /// </summary>
        void checkboxUseStyle_CheckedChanged(object sender, EventArgs args)
        {
            if (checkboxUseStyle.Checked)
            {
                cbReportBrowser.Enabled = true;
                if (_editExisting && cbReportBrowser.SelectedReports.Count > 0)
                {
                    Style = cbReportBrowser.SelectedReports[0] as IReportStyle; // apply style immediately
                }
            }
            else
            {
                cbReportBrowser.Enabled = false;
                if (_editExisting)
                {
                    Style = null; // remove style immediately
                }
            }
        }

        /// <summary>
        /// The browser is reloaded before selecting the new folder so the folder is present in the
        /// tree; the folder is also recorded in _pageData.
        /// </summary>
        private void btnCreate_Click(object s, EventArgs a)
        {
            if (reportBrowser.ActiveFolder != null && reportBrowser.ActiveFolder.Type == FolderType.Standard)
            {
                using (NewObjectForm nof = new NewObjectForm(_connection.Parent, reportBrowser.ActiveFolder))
                {
                    if (DialogResult.OK == nof.ShowDialog())
                    {
                        reportBrowser.Reload();
                        reportBrowser.SelectItem(nof.AddedFolder);
                        _pageData.AddToNewFolders(nof.AddedFolder);
                    }
                }
            }
        }
        #endregion

        #region Initialization Functions

        /// <summary>
        /// The destination browser shows and selects only standard folders of the target
        /// connection; the style picker shows style folders and report paths of the source
        /// connection and selects report paths.
        /// </summary>
        void InitializeForFirstTime()
        {
            reportBrowser.ApplicationConnection = _targetConnection;
            reportBrowser.Document.StructureMode = ReportingStructureMode.StandardFolder | ReportingStructureMode.None;
            reportBrowser.Document.SelectionStructureMode = ReportingStructureMode.StandardFolder;
            reportBrowser.Reload();

            cbReportBrowser.ApplicationConnection = _connection;
            cbReportBrowser.Document.StructureMode = ReportingStructureMode.StyleFolder
                | ReportingStructureMode.StandardReportPath | ReportingStructureMode.None;
            cbReportBrowser.Document.SelectionStructureMode = ReportingStructureMode.StandardReportPath;
            cbReportBrowser.Reload();
        }

        /// <summary>
        /// Chooses the start folder in this order: an existing Folder, the parent of an existing
        /// Report, or the first standard folder. In edit mode the browser becomes read-only, and
        /// only in the Report branch are the current name, description and style copied into the
        /// controls and the Old fields of _pageData.
        /// </summary>
        void InitializeDestination()
        {
            if (_editExisting)
            {
                reportBrowser.Document.ReadOnlySelect = true;
            }

            if (_pageData.Folder != null)
            {
                reportBrowser.SelectItem(_pageData.Folder);
            }
            else if (_pageData.Report != null)
            {
                reportBrowser.SelectItem(_pageData.Report.Parent);
                if (_editExisting)
                {
                    // The chained assignments fill the text box and the Old field with the same
                    // value.
                    _pageData.OldReportName = tbReportName.Text = _pageData.Report.LocalizedName;
                    _pageData.OldDescription = textboxLongDescription.Text = _pageData.Report.Description;
                    _pageData.OldReportStyle = Style;
                }
            }
            else
            {
                // select first cubeview folder
                reportBrowser.SelectFirstItem(ReportingStructureMode.StandardFolder);
                IFolder selectedFolder = reportBrowser.SelectedFolders[0];
                if (selectedFolder != null)
                {
                    _pageData.Folder = selectedFolder;
                }
            }
        }

        /// <summary>
        /// Replaces the picked entries with the given styles and reloads, so the picker lists
        /// exactly these.
        /// </summary>
        void InitializeReportStyles(IReportStyles availableStyles)
        {
            if (cbReportBrowser.Document.PickedReports != null)
            {
                cbReportBrowser.Document.PickedReports.Clear();
            }
            cbReportBrowser.Document.PickedReports.AddRange(availableStyles);
            cbReportBrowser.Reload();
        }

        // Sets if the checkbox 'Select style' is (en/dis)abled, (de/)as style will be used
        void InitializeUseStyle(IReportStyles availableStyles)
        {
            // With no styles the box is disabled and unchecked. Otherwise it is enabled; in edit
            // mode it is checked only when the report has a style and the picker can select it,
            // while for a new report its current state is kept.
            if (availableStyles.Count == 0)
            {
                checkboxUseStyle.Enabled = checkboxUseStyle.Checked = false;
            }
            else
            {
                checkboxUseStyle.Enabled = true;
                if (_editExisting)
                {
                    if (Style != null && cbReportBrowser.SelectItem(Style))
                    {
                        checkboxUseStyle.Checked = true;
                    }
                    else
                    {
                        checkboxUseStyle.Checked = false;
                    }
                }
            }
            // The picker is usable only when the box is both checked and enabled.
            cbReportBrowser.Enabled = (checkboxUseStyle.Checked && checkboxUseStyle.Enabled);
        }

        void InitializeTextsAndButton()
        {
            btnCreate.Text = Resources.Strings.ReportWizard_BtnCaptionNewFolder;

            // While editing, the new-folder button stays disabled; otherwise it follows the same
            // rule as reportBrowser_SelectionChanged.
            if (_editExisting)
            {
                btnCreate.Enabled = false;
            }
            else
            {
                btnCreate.Enabled = (reportBrowser.ActiveFolder != null) &&
                                (reportBrowser.ActiveFolder.Type == FolderType.Standard);
            }
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; texts, sizes and positions are applied from the resource file through
        /// ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportSettingsPage));
            this.labelDestinationFolder = new System.Windows.Forms.Label();
            this.labelReportName = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.reportBrowser = new EltaNor.Controls.ReportBrowser();
            this.cbReportBrowser = new EltaNor.Controls.ReportBrowserComboBox();
            this.tbReportName = new System.Windows.Forms.TextBox();
            this.textboxLongDescription = new System.Windows.Forms.TextBox();
            this.checkboxUseStyle = new System.Windows.Forms.CheckBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDestinationFolder
            // 
            resources.ApplyResources(this.labelDestinationFolder, "labelDestinationFolder");
            this.labelDestinationFolder.Name = "labelDestinationFolder";
            // 
            // labelReportName
            // 
            resources.ApplyResources(this.labelReportName, "labelReportName");
            this.labelReportName.Name = "labelReportName";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // reportBrowser
            // 
            this.reportBrowser.CheckboxSelectionMode = false;
            this.reportBrowser.CheckSpecialPermission = false;
            resources.ApplyResources(this.reportBrowser, "reportBrowser");
            this.reportBrowser.Name = "reportBrowser";
            // 
            // cbReportBrowser
            // 
            this.cbReportBrowser.CheckboxSelectionMode = false;
            this.cbReportBrowser.CheckSpecialPermission = false;
            resources.ApplyResources(this.cbReportBrowser, "cbReportBrowser");
            this.cbReportBrowser.Name = "cbReportBrowser";
            // 
            // tbReportName
            // 
            resources.ApplyResources(this.tbReportName, "tbReportName");
            this.tbReportName.Name = "tbReportName";
            // 
            // textboxLongDescription
            // 
            this.textboxLongDescription.AcceptsReturn = true;
            resources.ApplyResources(this.textboxLongDescription, "textboxLongDescription");
            this.textboxLongDescription.Name = "textboxLongDescription";
            // 
            // checkboxUseStyle
            // 
            resources.ApplyResources(this.checkboxUseStyle, "checkboxUseStyle");
            this.checkboxUseStyle.Name = "checkboxUseStyle";
            this.checkboxUseStyle.UseVisualStyleBackColor = true;
            // 
            // btnCreate
            // 
            resources.ApplyResources(this.btnCreate, "btnCreate");
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // ReportSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.checkboxUseStyle);
            this.Controls.Add(this.textboxLongDescription);
            this.Controls.Add(this.tbReportName);
            this.Controls.Add(this.cbReportBrowser);
            this.Controls.Add(this.reportBrowser);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.labelReportName);
            this.Controls.Add(this.labelDestinationFolder);
            this.Name = "ReportSettingsPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
