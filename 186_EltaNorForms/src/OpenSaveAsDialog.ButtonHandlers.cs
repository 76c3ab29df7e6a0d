/*
 * Sets up the open/save-as form and handles its buttons and list events. A static factory builds
 * the form and then calls either the save initializer or the open initializer. Each one wires the
 * main button, list double-click and Enter key to its own handler, fills the form fields, opens a
 * per-mode registry key under the current user and loads settings from it. InitializeExt, which
 * takes a file-system-only flag, configures the quick-access buttons, the locations tree and the
 * locations combo box. Every navigation handler goes through FolderChanged, and a back history is
 * kept in step with the back button's drop-down items. The save and open handlers set DialogResult
 * and the newReport field, and reset DialogResult to None to keep the form open when validation or
 * creation fails.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using SortOrder = System.Windows.Forms.SortOrder;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using EltaNor.Controls;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.Plain;
using EltaNor.OlapObjectModel;
using EltaNor.Forms.Resources;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Text;
using IListControlNode = QuaneRaControls.INode;

namespace EltaNor.Forms
{
    /// <summary>
    /// Implements the OpenSaveAs dialog for ALEA.
    /// </summary>
    public partial class OpenSaveAsDialog : System.Windows.Forms.Form
    {
        #region Methods

        #region Initialization



        /// <summary>
        /// Initializes the form
        /// </summary>
        private void InitializeExt(bool bFileSysOnly)
        {
            // Giving the cancel button a DialogResult makes a click close the form with Cancel
            // without any handler.
            btnCancel.DialogResult = DialogResult.Cancel;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            

            // Associate a main context menu
            tbLocationPath.ContextMenuStrip = mainContextMenu;

            // Make the global, local, and templates buttons visible or not
            btnGlobal.Enabled = ((globalFolder != null) && !bFileSysOnly) ? true : false;
            btnLocal.Enabled = ((localFolder != null) && !bFileSysOnly) ? true : false;
            btnTemplates.Enabled = ((templatesFolder != null) && !bFileSysOnly) ? true : false;
            // Unlike the three repository buttons above, this one ignores bFileSysOnly and depends
            // only on documentsFolder being set.
            btnMyDocs.Enabled = !(documentsFolder == null);

            // Set reports view list.            
            this.lvReports.ArrangeIcons(System.Windows.Forms.ListViewAlignment.Left);
            this.lvReports.AutoArrange = true;
            this.lvReports.LargeImageList = ImageManager.Singleton.GetImageList(2);
            this.lvReports.SmallImageList = ImageManager.Singleton.ImageList;

            // The comparer is seeded with lastColumnIndexSort and lastSortingOrder, so list items
            // are ordered by that column and direction from the start.
            lvReports.ListViewItemSorter = new ReportViewItemComparer(lastColumnIndexSort, lastSortingOrder);

            // epReport marks cbName with an icon at its right edge, with no padding and no
            // blinking; cbName_TextChanged clears and sets its message.
            epReport = new ErrorProvider();
            epReport.SetIconAlignment(cbName, ErrorIconAlignment.MiddleRight);
            epReport.SetIconPadding(cbName, 0);
            epReport.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            // Textbox location path
            this.tbLocationPath.KeyDown
                += new KeyEventHandler(tbLocationPath_TextConfirmed);

            // Tile view items.
            cmiTile.Enabled = false;
            // The tile view is both disabled and hidden in the context menu and in the view
            // drop-down, so ddbtnViewTile_Click cannot be reached through these two controls.
            cmiTile.Visible = false;
            ddbtnViewTile.Enabled = false;
            ddbtnViewTile.Visible = false;

            //TreeView
            ldbLocations.LoadPlainData = true;
            
            // InitializeTreeView works on the ldbLocations field directly, which is the same
            // object passed here, after LoadPlainData has been set on it.
            InitializeTreeView(ldbLocations);

            lvbTreeLocations.CheckBoxes = false;
            lvbTreeLocations.IconImageList = ImageManager.Singleton.ImageList;
            lvbTreeLocations.UsedDocument = ldbLocations;
            lvbTreeLocations.InitialIndent = 0;
            lvbTreeLocations.TreeLinesForRootItem = false;
            lvbTreeLocations.Indent = 15;
            // The tree raises click, cancellable branch-opening and selection events; its mouse
            // click shares the handler used by the toolstrip.
            lvbTreeLocations.NodeClicked += new EventHandler<ListControlEventArgs>(treeNode_Clicked);
            lvbTreeLocations.BranchOpening += new EventHandler<ListControlCancelEventArgs>(treeNode_Expanding);
            lvbTreeLocations.SelectionChanged += new EventHandler<ListControlEventArgs>(treeNode_Selected);
            lvbTreeLocations.MouseClick += new System.Windows.Forms.MouseEventHandler(vToolstrip_MouseClick);
            // A new empty list is allocated each time this method runs.
            mainTreeItemsList = new ArrayList();

            // ComboBox
            cbTreeLocations.DrawItem += new DrawItemEventHandler(cbTreeLocations_DrawItem);
            cbTreeLocations.MeasureItem += new MeasureItemEventHandler(cbTreeLocations_MeasureItem);
            cbTreeLocations.SelectionChangeCommitted +=
                              new EventHandler(cbTreeLocations_SelectionChanged);
            cbTreeLocations.DataSourceChanged += new EventHandler(cbTreeLocations_DataSourceChanged);
            cbTreeLocations.DropDown +=new EventHandler(cbTreeLocations_OnDropDownOpened);
            cbTreeLocations.DropDownClosed +=new EventHandler(cbTreeLocations_OnDropDownClosed);
            cbTreeLocationsTextBox.AutoSize = false;
            cbTreeLocationsTextBox.Height = 15;
            // Two KeyDown handlers are attached to the same text box, and they run in the order
            // they were added: confirmation first, then TextFields_KeyPressed.
            cbTreeLocationsTextBox.KeyDown += new KeyEventHandler(cbTreeLocationsTextBox_TextConfirmed);
            cbTreeLocationsTextBox.KeyDown += new KeyEventHandler(TextFields_KeyPressed);
            // The copy items start disabled; the Apps-key handler below enables copy and full-path
            // copy only when a list item is selected.
            cmiCopy.Enabled = false;
            cmiPaste.Enabled = false;
            cmiFullPathCopy.Enabled = false;

            // load locations names            
            LoadLocalizedNames();

            // load comboBox items
            FillMainItemsInTreeStructures();
            // The localized location names are loaded first, then the main tree items are filled,
            // and the combo box items are built last.
            InitializeComboBoxItems();
        }
        /// <summary>
        /// Initialize TreeView, call in initialization after
        /// creation of document conent
        /// </summary>
        private void InitializeTreeView(ListDocBase listDocBase)
        {
            // The root node can be selected, shows no usable checkbox and starts open, yet is not
            // flagged as a parent.
            ldbLocations.RootNode.IsSelectable = true;
            ldbLocations.RootNode.CheckBoxDisabled = true;
            ldbLocations.RootNode.Opened = true;
            ldbLocations.RootNode.IsParent = false;
            // Each kind of location gets a four-entry array of indexes into the shared image list.
            // Some kinds repeat one index in all four slots, and others alternate two; the global
            // and plain folder kinds use the same pair.
            repositoryIconList = new int[4] { 80, 80, 80, 80 };
            globalIconList = new int[4] { 41, 43, 41, 43 };
            localIconList = new int[4] { 54, 53, 54, 53 };
            templatesIconList = new int[4] { 100, 99, 100, 99 };
            desktopIconList = new int[4] { 30, 30, 30, 30 };
            folderIconList = new int[4] { 41, 43, 41, 43 };
            myCompIconList = new int[4] { 57, 57, 57, 57 };
            myNetIconList = new int[4] { 59, 59, 59, 59 };
            myDocsIconList = new int[4] { 58, 58, 58, 58 };
            hddIconList = new int[4] { 47, 47, 47, 47 };
            lanIconListOnline = new int[4] { 51, 51, 51, 51 };
            lanIconListOffline = new int[4] { 50, 50, 50, 50 };
            dvdIconList = new int[4] { 32, 32, 32, 32 };
            flashIconList = new int[4] { 39, 39, 39, 39 };
        }

        /// <summary>
        /// Initializes the view for save as dialog.
        /// </summary>
        public void SaveAsInitializeExt()
        {            
            // With UseMnemonic off, an ampersand in the button text is shown as-is instead of
            // marking an access key.
            btnOpenSave.Text = Strings.UIOpenSave_SaveButton;
            btnOpenSave.UseMnemonic = false;
            // Set the events managers
            btnOpenSave.Click += new System.EventHandler(this.btnSave_Click);
            lvReports.DoubleClick += new System.EventHandler(this.lvReportsItem_DoubleClickSave);
            lvReports.KeyDown += new KeyEventHandler(this.lvReports_KeyPressedSave);
            // The form fields are filled for the report type given to the constructor.
            FillSaveAsFormFields(reportType);
            // This re-evaluates the templates button against the bFileSystemOnly field, overriding
            // what InitializeExt set from its parameter.
            this.btnTemplates.Enabled = ((templatesFolder != null) && !bFileSystemOnly);
            if (IsSavingDialog)
            {
                // When saving, templates stay unavailable for the Table, Query, ComplexTable and
                // Strings types. For example, saving a Query disables the button even when a
                // templates folder exists.
                if (this.btnTemplates.Enabled)
                    this.btnTemplates.Enabled = ((this.reportType != ReportType.Table) &&
                                                   (this.reportType != ReportType.Query) &&
                                                   (this.reportType != ReportType.ComplexTable) &&
                                                   (this.reportType != ReportType.Strings));
            }

            // Open registry folder 
            StringBuilder szKeyName = new StringBuilder(appContext.ApplicationInfo.RegistryRoot +
                                                        appContext.ApplicationInfo.ShortVersion);
            // The key path is the application registry root followed by the short version and this
            // suffix. CreateSubKey opens the key if it exists or creates it.
            szKeyName.Append("\\axlc\\General\\SaveAsUI");
            rkGeneral = Registry.CurrentUser.CreateSubKey(szKeyName.ToString());
            // Debug.Assert is checked only in debug builds; in release builds a null key passes
            // through silently.
            Debug.Assert(rkGeneral != null);
            // Load general settings
            LoadSettings();
            // Focus goes to the name box, although the Shown handler later moves it to the list.
            this.cbName.Select();
        }

        /// <summary>
        /// Initializes the view for the open dialog.
        /// </summary>
        public void OpenInitializeExt()
        {
            epOpen = new ErrorProvider();
            epOpen.SetIconAlignment(cbName, ErrorIconAlignment.MiddleRight);
            // The open mode has its own error provider, separate from epReport, with a padding of
            // 2 pixels.
            epOpen.SetIconPadding(cbName, 2);
            epOpen.BlinkRate = 500;
            epOpen.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            btnOpenSave.Text = Strings.UIOpenSave_OpenButton;
            btnOpenSave.UseMnemonic = false;
            // Set the events managers
            btnOpenSave.Click += new System.EventHandler(this.btnOpen_Click);
            lvReports.DoubleClick += new System.EventHandler(this.lvReportsItem_DoubleClickOpen);
            lvReports.KeyDown += new KeyEventHandler(this.lvReports_KeyPressedOpen);
            FillOpenFormFields();

            // Open registry folder 
            StringBuilder szKeyName = new StringBuilder(appContext.ApplicationInfo.RegistryRoot +
                                                        appContext.ApplicationInfo.ShortVersion);
            // A separate key from the save-as one keeps the open dialog's settings apart.
            szKeyName.Append("\\axlc\\General\\OpenUI");
            rkGeneral = Registry.CurrentUser.CreateSubKey(szKeyName.ToString());
            Debug.Assert(rkGeneral != null);
            // Load general settings
            LoadSettings();            
            cbName.Select();
        }

        /// <summary>
        /// Creates a SaveAs dialog.
        /// </summary>
        public static OpenSaveAsDialog CreateSaveAsDialog(IApplicationContext context,
                                                          ReportType reportType,
                                                          bool supportsXL2k7Format)
        {
            // The constructor runs first and SaveAsInitializeExt then attaches the save handlers,
            // so the caller gets a form ready to show.
            OpenSaveAsDialog saveAsDialog = new OpenSaveAsDialog(context, reportType, supportsXL2k7Format, true);
            saveAsDialog.SaveAsInitializeExt();
            return saveAsDialog;
        }

        /// <summary>
        /// Creates an Open dialog.
        /// </summary>
        public static OpenSaveAsDialog CreateOpenDialog(IApplicationContext context, bool supportsXL2k7Format, bool startedWithAlea)
        {
            // The report type is Undefined here because opening takes the type from the chosen
            // report, or from the file extension through GetReportTypeFromExtension.
            OpenSaveAsDialog openDialog =
                new OpenSaveAsDialog(context, ReportType.Undefined, supportsXL2k7Format, false);
            openDialog.OpenInitializeExt();
            // StartedWithAlea is assigned after OpenInitializeExt has run, so that initializer
            // sees the property's earlier value.
            openDialog.StartedWithAlea = startedWithAlea;
            return openDialog;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">if true, performs the standard managed object clean-up</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization,
            // and the base form is always disposed afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Events handlers


        #region Dialog

        private void OpenSaveDialog_Shown(object sender, EventArgs e)
        {
            // The form restores the last location for newReport, sets the button states, and then
            // moves focus to the list.
            UpdateFormToLastLocation(newReport);
            UpdateButtonStates();
            lvReports.Focus();
        }

        private void OpenSaveDialog_Close(object sender, EventArgs e)
        {
            // Settings are written back when the form closes, using the registry key opened by the
            // mode initializer.
            SaveSettings();
        }

        #endregion

        #region Action Buttons

        /// <summary>
        /// Saves the report under the given name (cbName)
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This flag is set on entry, and several failure paths below clear it again before
                // returning.
                bAlreadySaving = true;

                // If a cube is present and the default box is checked, the ad-hoc XML is stored as
                // the cube's default view instead of a report being created. This branch returns
                // before DialogResult is set to OK.
                if ((_cube != null) && (checkDefault.Checked))
                {
                    ICubeSettings rep = _cube.Settings;
                    if ((rep != null) && (rep.DefaultView != null))
                    {
                        // An existing default view is replaced only after the user confirms;
                        // answering No leaves everything unchanged.
                        CommonBoxResult result = CommonBox.ShowWarning(
                                    appContext.ApplicationInfo.LongName,
                                    Strings.OverWiteDefault, CommonBoxButtons.YesNo, null);
                        if (result == CommonBoxResult.No)
                            return;
                    }

                    // A cube with no settings yet gets an entry added under its parent database's
                    // OLAP settings, keyed by the cube's unique name.
                    if (rep == null)
                    {
                        IOlapDatabaseAlias olapDbAlias = _cube.Parent as IOlapDatabaseAlias;

                        rep = olapDbAlias.OlapSettings.CubeSettings.Add(_cube.UniqueName);
                    }

                    rep.DefaultView = _adHocXml;
                    rep.Update();
                    string sNameView = string.Format(Strings.DefaultSaved, _cube.DisplayName);
                    CommonBox.ShowInfo(appContext.ApplicationInfo.LongName, sNameView, null);
                    // Clearing and disabling the checkbox means a second click on the button goes
                    // on to the normal report save.
                    checkDefault.Checked = false;
                    checkDefault.Enabled = false;
                    return;
                }

                // The result is set to OK up front, and each path that must keep the form open
                // puts it back to None.
                this.DialogResult = DialogResult.OK;
                if (!CheckSaveErrorProvider())
                {
                    this.DialogResult = DialogResult.None;
                    bAlreadySaving = false;
                    return;
                }
                bool exist = false;
                object tag = null;
                // An existing entry is one whose Name, without extension and trimmed, matches the
                // typed text. For example, an item named "Sales.xls" matches "Sales". Only report
                // and file items count, and the first match wins.
                foreach (ListViewItem item in lvReports.Items)
                {
                    if ((CompareStrings(Path.GetFileNameWithoutExtension(item.Name).Trim(), cbName.Text, false)) &&
                        ((item.Tag is IReport) || (item.Tag is FileInfo)))
                    {
                        tag = item.Tag;
                        exist = true;
                        break;
                    }
                }

                if (exist)
                {
                    // The user is asked whether to replace the existing entry, with Yes, No or
                    // Cancel.
                    QuestionResult replace =
                        appContext.Messages.Question(QuestionButtons.YesNoCancel, Strings.Msg_ReportExists, cbName.Text);

                    // Cancel keeps the dialog open and clears any chosen report.
                    if (replace == QuestionResult.Cancel)
                    {
                        this.newReport = null;
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    // Any answer other than Cancel or Yes skips this block and continues to the
                    // creation steps below.
                    if (replace == QuestionResult.Yes)
                    {
                        IReport reportTag = tag as IReport;
                        if (reportTag != null)
                        {
                            // An existing report of another type is deleted and control falls
                            // through to create a new one. If the delete fails, the dialog closes
                            // with Cancel and no report.
                            if (reportType != reportTag.Type)
                            {
                                if (!reportTag.Delete())
                                {
                                    newReport = null;
                                    DialogResult = DialogResult.Cancel;
                                    return;
                                }
                            }
                            else
                            {
                                // An existing report of the same type becomes the result as-is,
                                // and the dialog closes with OK.
                                newReport = reportTag;
                                return;
                            } 
                        }
                        FileInfo fileInfo = tag as FileInfo;
                        if (fileInfo != null)
                        {
                            string filename = fileInfo.FullName;
                            try
                            {
                                // An existing file is wrapped as an unbound report of the
                                // requested type at its current path. Any failure here closes the
                                // dialog with Cancel instead of showing an error.
                                newReport = UnboundReportFactory.CreateUnboundReportInstance(filename, reportType, false);                               
                                newReport.Description = tbDescription.Text;
                                return;                                
                            }
                            catch (Exception)
                            {
                                newReport = null;
                                bAlreadySaving = false;
                                DialogResult = DialogResult.Cancel;
                                return;
                            }
                        }
                    }
                }
                // Creation prefers a repository folder, then a file-system directory. With neither
                // one selected, only the saving flag is cleared.
                if (SelectedFolder != null)
                {
                    IFolder folder = SelectedFolder;
                    string name = cbName.Text;
                    string extension = Path.GetExtension(name);
                    // When the typed extension is not accepted by the type combo selection, the
                    // selected type's extension is used. For example, "Budget.txt" under a filter
                    // that rejects ".txt" is passed with the selected extension.
                    if (!FilterReportsBycbTypeAndExtensionSelection(extension))
                        extension = GetSelectedExtensionIncbType();
                    try
                    {
                        newReport = CreateIReportInFolder(folder, reportType, name,
                                                          tbDescription.Text, extension);
                    }
                    catch (CollectionAddException)
                    {
                        // The message stack is cleared before the nesting-limit error is shown,
                        // and the form stays open so another folder can be chosen.
                        appContext.MessageStack.Clear();
                        appContext.Messages.Error(Strings.Report_Saving_Error_Nesting_Level_Reached);
                        this.DialogResult = DialogResult.None;
                        bAlreadySaving = false;
                        return;
                    }
                }
                else if (SelectedDirectory != null)
                {
                    DirectoryInfo directory = SelectedDirectory;
                    string filename = "";
                    string name = cbName.Text;
                    // A separator is added only when the directory path lacks a trailing
                    // backslash. For example, "C:\Data" and "Report" give "C:\Data\Report" plus
                    // the selected extension, while "C:\" gives "C:\Report". An accepted typed
                    // extension is kept and nothing is appended.
                    if (FilterReportsBycbTypeAndExtensionSelection(Path.GetExtension(name)))
                    {
                        filename = directory.FullName + //appendes a '/' or not
                        (directory.FullName.EndsWith(@"\") ? "" : Path.DirectorySeparatorChar.ToString()) +
                         cbName.Text;
                    }
                    else
                    {
                        filename = directory.FullName + //appendes a '/' or not
                        (directory.FullName.EndsWith(@"\") ? "" : Path.DirectorySeparatorChar.ToString()) +
                         cbName.Text + GetSelectedExtensionIncbType();
                    }
                    // This call has no local try, so a failure lands in the outer catch, which
                    // keeps the form open and reports the error.
                    newReport = UnboundReportFactory.CreateUnboundReportInstance(filename, reportType, false);
                    newReport.Description = tbDescription.Text;
                }
                else
                {
                    bAlreadySaving = false;
                    return;
                }
            }
            catch (Exception exc)
            {
                // Any other failure clears the flag, keeps the form open and shows the exception.
                bAlreadySaving = false;
                this.DialogResult = DialogResult.None;
                appContext.Messages.Error(Strings.Msg_CreateReportFailed, exc);
            }
        }

        private void btnOpen_Click(object sender, System.EventArgs e)
        {
            // OK is assigned first, and CheckOpenErrorProvider at the end decides from found
            // whether to keep the form open.
            this.DialogResult = DialogResult.OK;
            bool found = false;
            // A selected item takes priority over the typed name. A report tag is used directly, a
            // file tag becomes an unbound report typed from its extension, and any other tag
            // leaves found false.
            if (SelectedItem != null)
                if (SelectedItem.Tag as IReport != null)
                {
                    this.newReport = SelectedItem.Tag as IReport;
                    found = true;
                }
                else
                {
                    FileInfo file = SelectedItem.Tag as FileInfo;
                    if (file != null)
                    {
                        this.newReport = UnboundReportFactory.CreateUnboundReportInstance(file.FullName,
                                                                           GetReportTypeFromExtension(file), false);
                        newReport.Description = tbDescription.Text;
                        found = true;
                    }
                }
            else
                if (!String.IsNullOrEmpty(cbName.Text))
                    foreach (ListViewItem item in lvReports.Items)
                    {
                        if (CompareStrings(item.Text, cbName.Text, false))
                        {
                            if (item.Tag as IReport != null)
                            {
                                this.newReport = item.Tag as IReport;
                                found = true;
                                break;
                            }
                            else
                            {
                                FileInfo file = item.Tag as FileInfo;
                                if (file != null)
                                {
                                    this.newReport = UnboundReportFactory.CreateUnboundReportInstance(file.FullName,
                                                                                       GetReportTypeFromExtension(file), false);
                                    newReport.Description = tbDescription.Text;
                                    found = true;
                                }
                                break;
                            }
                        }
                    }
            // CheckOpenErrorProvider receives whether a report was found and decides from that
            // whether the dialog stays open.
            if (!CheckOpenErrorProvider(found))
                this.DialogResult = DialogResult.None;
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // The help topic is fixed for this dialog in both open and save modes.
            appContext.ApplicationHelp.Open(HelpIDs.OpenSaveAs);
        }

        #endregion

        #region Navigation Buttons

        /// <summary>
        /// Go back to the previous folder.
        /// </summary>
        private void ddbtnBack_Click(object sender, System.EventArgs e)
        {
            // With an empty history, there is nothing to go back to.
            if (previousFolders.Count < 1)
            {
                return;
            }
            // The last history entry is the most recent one. It is removed together with the last
            // drop-down item, so the two lists stay the same length and order.
            object previous = previousFolders.Last.Value;
            if (previous != null)
            {
                previousFolders.RemoveLast();
                ddbtnBack.DropDownItems.RemoveAt(ddbtnBack.DropDownItems.Count - 1);

                // Back navigation passes true to FolderChanged, while the forward navigation
                // handlers in this file pass false.
                FolderChanged(previous, true);
            }
        }

        /// <summary>
        /// Check if the item is tagged.
        /// </summary>
        private void ddbtnBack_DropDownItemClick(object sender, System.EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
            {
                return;
            }
            object tag = item.Tag;
            if (tag == null)
            {
                return;
            }
            // The clicked entry and every newer one are removed from the end backwards, popping
            // one history entry per item. For example, with five items, clicking index 2 removes
            // indexes 4, 3 and 2 and pops three entries, then navigates to the clicked tag.
            for (int i = ddbtnBack.DropDownItems.IndexOf(item), j = ddbtnBack.DropDownItems.Count - 1; j >= i; j--)
            {
                ddbtnBack.DropDownItems.RemoveAt(j);
                previousFolders.RemoveLast();
            }
            FolderChanged(tag, true);
        }

        /// <summary>
        /// Optains the parent folder of current folder and navigates to it
        /// </summary>
        private void btnLevelUp_Click(object sender, System.EventArgs e)
        {
            // In the repository, going up moves to the parent folder; at the root there is no
            // parent and nothing happens.
            if (SelectedFolder != null)
            {
                IFolder parent = SelectedFolder.Parent;
                if (parent != null)
                {
                    FolderChanged(parent, false);
                }
            }
            else if (SelectedDirectory != null)
            {
                // At a directory root, a path starting with two backslashes goes to its network
                // computer if one is found, otherwise to the network view. A drive root goes to
                // the computer view.
                if (SelectedDirectory.Parent == null)
                {
                    if (SelectedDirectory.FullName.StartsWith(@"\\"))
                    {
                        //On IP address
                        SharedNetwork.SharedComputerInfo computer = null;
                        if (GetComputerFromIpOrName(SelectedDirectory.FullName, out computer))
                        {
                            FolderChanged(computer, false);
                        }
                        else
                        {
                            FolderChanged(MY_NETWORK, false);
                        }
                    }
                    else
                        FolderChanged(MY_COMPUTER, false);
                }
                else
                {
                    FolderChanged(SelectedDirectory.Parent, false);
                }
            }
            else if (selectedFolder is SharedNetwork.SharedComputerInfo)
            {
                FolderChanged(MY_NETWORK, false);
            }
        }

        /// <summary>
        /// Recharges the current folder.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // A repository folder is reloaded from its source first, unless the dialog is limited
            // to the file system.
            if (!bFileSystemOnly && SelectedFolder != null)
            {
                SelectedFolder.Refresh();
            }
            // The argument is true only when the sender's exact type is ToolStripButton or
            // ToolStripMenuItem; subclasses of either do not match.
            Type type = sender.GetType();
            RefreshDialog(((type == typeof(ToolStripButton)) || (type == typeof(ToolStripMenuItem))));
        }

        /// <summary>
        /// Deletes the report/folder selected.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (SelectedItem != null)
            {
                ListViewItem item = SelectedItem;
                if (item.Tag != null)
                {
                    string aux = Strings.Msg_NodeDeleting;
                    // Deleting a report whose parent is a template folder adds an extra warning to
                    // the confirmation text.
                    if (item.Tag is IReport && (item.Tag as IReport).Parent.FolderType == FolderTypeEnum.Template)
                        aux += "\n\n" + Strings.MB_Warning_Delete_Template;
                    if (appContext.Messages.Question(aux, item.Name) == QuestionResult.Yes)
                    {
                        // The previous cursor is saved so the finally block can restore it on
                        // every path.
                        Cursor c = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;
                        try
                        {
                            if (item.Tag is IFolder)
                            {
                                IFolder folder = item.Tag as IFolder;
                                // A non-empty folder needs a second confirmation, and any answer
                                // but Yes aborts. Returning from inside the try still runs
                                // the finally block, so the dialog is refreshed and the cursor
                                // restored.
                                if (folder.Folders.Count > 0 || folder.Reports.Count > 0)
                                {
                                    if (appContext.Messages.Question(Strings.Msg_NoneEmptyFolderDeleting, item.Name)
                                        != QuestionResult.Yes)
                                    {
                                        return;
                                    }
                                }
                                folder.Delete();
                                item.Remove();
                            }
                            else if (item.Tag is IReport)
                            {
                                (item.Tag as IReport).Delete();
                                item.Remove();
                            }
                            else if (item.Tag is FileInfo)
                            {
                                (item.Tag as FileInfo).Delete();
                                item.Remove();
                            }
                            else if (item.Tag is DirectoryInfo)
                            {
                                DirectoryInfo directory = item.Tag as DirectoryInfo;
                                // A directory with any files or subfolders needs a second
                                // confirmation; reports and files are deleted after the first one
                                // only.
                                if (directory.GetFileSystemInfos().Length > 0)
                                {
                                    if (appContext.Messages.Question(Strings.Msg_NoneEmptyFolderDeleting, item.Name)
                                        != QuestionResult.Yes)
                                    {
                                        return;
                                    }
                                }
                                DeleteDir(directory);
                                item.Remove();
                            }
                        }
                        catch (Exception exc)
                        {
                            // Failures are reported, and the finally block still refreshes the
                            // list and restores the cursor.
                            appContext.Messages.Error(Strings.Msg_RemoveFailed, exc);
                        }
                        finally
                        {
                            RefreshDialog(false);
                            Cursor.Current = c;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new folder in the current one.
        /// </summary>
        private void btnNewFolder_Click(object sender, System.EventArgs e)
        {
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // No folder can be created in the computer or network views; both values are typed
                // as string, so == compares their text.
                if ((selectedFolder is string) &&
                    ((selectedFolder as string == MY_COMPUTER) || (selectedFolder as string == MY_NETWORK)))
                {
                    return;
                }
                if (SelectedFolder != null)
                {
                    IFolderCollection folders = SelectedFolder.Folders;
                    if (folders != null)
                    {
                        try
                        {
                            // A repository folder is added with the default name and its list
                            // label is put straight into edit mode, so the user can rename it.
                            IFolder newfolder = folders.Add(Strings.Text_Folder_NewName, string.Empty, null);
                            ListViewItem item = AddFolderItem(newfolder);
                            item.BeginEdit();
                        }
                        catch (CollectionAddException)
                        {
                            appContext.MessageStack.Clear();
                            appContext.Messages.Error(Strings.Folder_Creation_Error_Nesting_Level_Reached);
                            return;
                        }
                    }
                }
                else if (SelectedDirectory != null)
                {
                    string path = SelectedDirectory.FullName +
                        (SelectedDirectory.FullName.EndsWith(@"\") ? "" : Path.DirectorySeparatorChar.ToString()) +
                         Strings.Text_Folder_NewName;

                    // A number suffix starting at 2 is added until the path is free. For example,
                    // if "New Folder" and "New Folder (2)" already exist, the result is "New
                    // Folder (3)".
                    int j = 2;
                    string extra = "";
                    while (Directory.Exists(path + extra))
                    {
                        extra = " (" + (j++) + ")";
                    }

                    DirectoryInfo newFolder = new DirectoryInfo(path + extra);
                    newFolder.Create();
                    ListViewItem item = AddFolderItem(newFolder);
                    // The new directory is created on disk before its item is added and put into
                    // label edit.
                    item.BeginEdit();

                }
            }
            catch (Exception exc)
            {
                appContext.Messages.Error(Strings.Msg_NewFolderFailed, exc);
            }
            finally
            {
                Cursor.Current = c;
            }
        }

        #region View menu and buttons click

        private void ddbtnViewSmallIcons_Click(object sender, System.EventArgs e)
        {
            // The column widths are saved only when leaving the details view, because that view is
            // the only one that shows them. The other view handlers below repeat this step.
            if (iViewType == TYPE_DETAILS)
            {
                // Store the columns width if previously the type was details only
                for (int i = 0; i < this.lvReports.Columns.Count; i++)
                {
                    columnsRealWidth[i] = this.lvReports.Columns[i].Width;
                }
            }
            // The second argument is true in every view handler here.
            ChangeViewType(TYPE_SMALLICON, true);
        }

        private void ddbtnViewLargeIcons_Click(object sender, System.EventArgs e)
        {
            if (iViewType == TYPE_DETAILS)
            {
                // Store the columns width if previously the type was details only
                for (int i = 0; i < this.lvReports.Columns.Count; i++)
                {
                    columnsRealWidth[i] = this.lvReports.Columns[i].Width;
                }
            }
            ChangeViewType(TYPE_LARGEICON, true);
        }

        private void ddbtnViewTile_Click(object sender, System.EventArgs e)
        {
            if (iViewType == TYPE_DETAILS)
            {
                // Store the columns width if previously the type was details only
                for (int i = 0; i < this.lvReports.Columns.Count; i++)
                {
                    columnsRealWidth[i] = this.lvReports.Columns[i].Width;
                }
            }
            ChangeViewType(TYPE_TILE, true);
        }

        private void ddbtnViewList_Click(object sender, System.EventArgs e)
        {
            if (iViewType == TYPE_DETAILS)
            {
                // Store the columns width if previously the type was details only
                for (int i = 0; i < this.lvReports.Columns.Count; i++)
                {
                    columnsRealWidth[i] = this.lvReports.Columns[i].Width;
                }
            }
            ChangeViewType(TYPE_LIST, true);
        }

        private void ddbtnViewDetails_Click(object sender, System.EventArgs e)
        {
            // Note: The columns width is stored when the columns change of size
            ChangeViewType(TYPE_DETAILS, true);
        }


        #endregion

        #region Quickaccess buttons

        /// <summary>
        /// Goes to the global folder.
        /// </summary>
        private void btnGlobal_Click(object sender, System.EventArgs e)
        {
            // The quick-access handlers navigate like other forward moves. A null destination
            // cannot come from these buttons, because InitializeExt disables them when their
            // folder is missing.
            FolderChanged(globalFolder, false);
        }

        #region localFolder section
        /// <summary>
        /// Goes to the local folder.
        /// </summary>
        private void btnLocal_Click(object sender, System.EventArgs e)
        {
            FolderChanged(localFolder, false);
        }
        #endregion

        /// <summary>
        /// Goes to the templates folder.
        /// </summary>
        private void btnTemplates_Click(object sender, System.EventArgs e)
        {
            FolderChanged(templatesFolder, false);
        }
        #region My Computer section

        /// <summary>
        /// Goes to my computer.
        /// </summary>
        private void btnMyComp_Click(object sender, System.EventArgs e)
        {
            FolderChanged(MY_COMPUTER, false);
        }

        #endregion

        #region My Network section

        /// <summary>
        /// Goes to my network.
        /// </summary>
        private void btnMyNet_Click(object sender, System.EventArgs e)
        {
            FolderChanged(MY_NETWORK, false);
        }
        #endregion

        #region My documents section

        /// <summary>
        /// Goes to the current user documents folder.
        /// </summary>
        private void btnMyDocs_Click(object sender, System.EventArgs e)
        {
            // The documents button is disabled when documentsFolder is null, so this passes a set
            // folder.
            FolderChanged(documentsFolder, false);
        }
        #endregion

        #endregion

        #endregion

        #region save as combobox name validator

        /// <summary>
        /// Called when the text in the cbName(ComboBox) text changes for caling ths ValidateName method.
        /// </summary>
        private void cbName_TextChanged(object sender, EventArgs e)
        {
            // The error is cleared first and set again only when ValidateName returns text that
            // differs from what was typed.
            epReport.SetError(cbName, "");
            if (!CompareStrings(cbName.Text, ValidateName(cbName.Text), false))
            {
                epReport.SetError(cbName, Strings.UIOpenSave_MSG_INVALID_NAME);
            }
        }
        #endregion

        #region lvReports Events Handlers

        /// <summary>
        /// The item is selected and double-clicked to save.
        /// </summary>
        private void lvReportsItem_DoubleClickSave(object sender, System.EventArgs e)
        {
            ListViewItem item = SelectedItem;
            if (item != null)
            {
                // Tags that can be navigated into (repository folders, directories, drives,
                // network computers and shortcuts) open the location. Any other item copies its
                // Name into cbName and runs the save handler with null arguments.
                if (item.Tag as IFolder != null || item.Tag as DirectoryInfo != null
                    || item.Tag as DriveInfo != null || item.Tag as SharedNetwork.SharedComputerInfo != null
                    || item.Tag as OpenSaveAsDialog.ShortcutInfo != null)
                {
                    FolderChanged(item.Tag, false);
                }
                else
                {
                    this.cbName.Text = item.Name;
                    btnSave_Click(null, null);
                }
            }
        }

        /// <summary>
        /// An item of the list is selected and Enter key was pressed to save.
        /// </summary>
        private void lvReports_KeyPressedSave(object sender, KeyEventArgs e)
        {
            // Enter behaves exactly like a double-click on the selected item.
            if (e.KeyCode == Keys.Return)
            {
                ListViewItem item = SelectedItem;
                if (item != null)
                {
                    if (item.Tag as IFolder != null || item.Tag as DirectoryInfo != null
                        || item.Tag as DriveInfo != null || item.Tag as SharedNetwork.SharedComputerInfo != null
                        || item.Tag as OpenSaveAsDialog.ShortcutInfo != null)
                    {
                        FolderChanged(item.Tag, false);
                    }
                    else
                    {
                        this.cbName.Text = item.Name;
                        btnSave_Click(null, null);
                    }
                }
            }
            else if (e.KeyCode == Keys.Apps)
            {
                // The Apps key resets the copy items and sets the sort checkmarks from
                // lastSortingOrder. The menu opens at the selected item, with copy and full-path
                // copy enabled, only when an item is selected.
                cmiCopy.Enabled = false;
                cmiPaste.Enabled = false;
                cmiFullPathCopy.Enabled = false;
                cmiAscending.Checked = (lastSortingOrder == SortOrder.Ascending);
                cmiDescending.Checked = (lastSortingOrder == SortOrder.Descending);
                if (SelectedItem != null)
                {
                    mainContextMenu.Show(PointToScreen(SelectedItem.Position));
                    cmiFullPathCopy.Enabled = true;
                    cmiCopy.Enabled = true;
                }
            }
        }
        #endregion lvReports Events Handlers


        #endregion
        #endregion
    }
}
