/*
 * Keeps the dialog's location view in step with the current selection, switching between icon-list
 * and tree appearances and filling the location tree on demand. The selection can be the
 * SelectedFolder or SelectedDirectory property, or the selectedFolder field holding a string
 * marker or a SharedComputerInfo. SetLocationIfChanged maps that selection to exploreLocation, and
 * that value picks the checked location button and the report list's column headers. In tree mode
 * FindAndFillChosenLocationInTreeView finds or builds the branch for the selection; FillTreeNode
 * adds children according to the type stored in each node's UserData, and SelectFoundNode selects
 * the result. The two appearances share the splitter position through splitterLoc, and the cached
 * drive and network lists are reused until a full RefreshDialog clears them.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using QuateTo.Controls;
using QuaneRaControls;
using SortOrder = System.Windows.Forms.SortOrder;
using AlnoLix.Controls;
using AlnoLix.ServerLibrary;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel;
using Strings = EltaNor.Forms.Resources.Strings;
using SharedNetwork;



namespace EltaNor.Forms
{
    /// <summary>
    /// OpenSaveAsDialog dialog window
    /// </summary>
    public partial class OpenSaveAsDialog : Form
    {
        /// <summary>
        /// Redraws the current location in whichever appearance is active. Icon modes refresh the
        /// checked location button and refill the content through FillTreeListing. Tree mode
        /// locates the selection in the tree and refreshes the path fields.
        /// </summary>
        private void UpdateAppearanceToLocation()
        {
            switch (appearanceType)
            {
                case AppearanceType.SmallIcons:
                case AppearanceType.LargeIcons:
                    // vyplni ikony zalozek podle aktualniho umisteni 
                    UpdateIconListButtons();
                    // vyplni obsah podle aktualniho umisteni
                    FillTreeListing(selectedFolder);
                    break;

                case AppearanceType.Tree:
                    FindAndFillChosenLocationInTreeView(false);
                    FillLocationPaths();
                    break;
                // An unrecognised appearance is reset to LargeIcons and the method calls itself
                // once more; the recursion ends because LargeIcons is handled by the first case.
                default:
                    appearanceType = AppearanceType.LargeIcons;
                    UpdateAppearanceToLocation();
                    break;

            }
        }

        /// <summary>
        /// Derives exploreLocation from the current selection. The checks run in order: a
        /// repository folder by its FolderType, then a file-system directory, then the network
        /// marker or a network computer. Everything else, including no selection at all, becomes My
        /// Computer. Each branch writes the field only when the value differs.
        /// </summary>
        private void SetLocationIfChanged()
        {
            if (SelectedFolder != null)
            {
                if (SelectedFolder.FolderType == FolderTypeEnum.GlobalFolder)
                {
                    if (exploreLocation != ExploreLocation.GlobalFolder)
                    {
                        exploreLocation = ExploreLocation.GlobalFolder;
                    }
                }
                else if (SelectedFolder.FolderType == FolderTypeEnum.UserHomeFolder ||
                         SelectedFolder.FolderType == FolderTypeEnum.UserLocalFolder)
                {
                    if (exploreLocation != ExploreLocation.LocalFolder)
                    {
                        exploreLocation = ExploreLocation.LocalFolder;
                    }
                }
                else if (SelectedFolder.FolderType == FolderTypeEnum.TemplateFolder)
                {
                    if (exploreLocation != ExploreLocation.TemplatesFolder)
                    {
                        exploreLocation = ExploreLocation.TemplatesFolder;
                    }
                }
                else
                {
                    // Any folder type other than global, user home, user local or template lands
                    // here.
                    if (exploreLocation != ExploreLocation.MyComputer)
                    {
                        exploreLocation = ExploreLocation.MyComputer;
                    }
                }
            }
            else if (SelectedDirectory != null)
            {
                // The documents test comes before the UNC test, so a documents folder that sits on
                // a share maps to MyDocuments, not MyNetwork.
                if (documentsFolder != null && ContainsSubPath(SelectedDirectory.FullName, documentsFolder.FullName, true))
                {
                    if (exploreLocation != ExploreLocation.MyDocuments)
                    {
                        exploreLocation = ExploreLocation.MyDocuments;
                    }
                }
                else if (SelectedDirectory.FullName.StartsWith(@"\\"))
                {
                    // A path starting with two backslashes, such as \\SRV\Docs\Reports, is a UNC
                    // path and is treated as a network location.
                    if (exploreLocation != ExploreLocation.MyNetwork)
                    {
                        exploreLocation = ExploreLocation.MyNetwork;
                    }
                }
                else
                {
                    if (exploreLocation != ExploreLocation.MyComputer)
                    {
                        exploreLocation = ExploreLocation.MyComputer;
                    }
                }
            }
            else if (selectedFolder as string == MY_NETWORK || selectedFolder is SharedComputerInfo)
            {
                if (exploreLocation != ExploreLocation.MyNetwork)
                {
                    exploreLocation = ExploreLocation.MyNetwork;
                }
            }
            else
            {
                if (exploreLocation != ExploreLocation.MyComputer)
                {
                    exploreLocation = ExploreLocation.MyComputer;
                }
            }//COMPUTER IS DEFAULT LOCATION ON ALL OTHER CASES
        }

        /// <summary>
        /// Checks the location button matching exploreLocation. It does not clear the other
        /// buttons, and a value with no case leaves all buttons untouched.
        /// </summary>
        private void UpdateIconListButtons()
        {
            switch (exploreLocation)
            {

                case ExploreLocation.GlobalFolder:
                    btnGlobal.Checked = true;
                    break;
                case ExploreLocation.LocalFolder:
                    btnLocal.Checked = true;
                    break;
                case ExploreLocation.TemplatesFolder:
                    btnTemplates.Checked = true;
                    break;
                case ExploreLocation.MyComputer:
                    btnMyComp.Checked = true;
                    break;
                case ExploreLocation.MyDocuments:
                    btnMyDocs.Checked = true;
                    break;
                case ExploreLocation.MyNetwork:
                    btnMyNet.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Sets the report list's column header texts, but only when iViewType is 1. Name and Type
        /// are fixed; the third and fourth columns depend on the location and on whether a
        /// directory is open. Inside a directory or share they show access time and full path, at
        /// the drive list label and free space, and at the network list host name and remark.
        /// </summary>
        private void UpdateColumnsInView()
        {
            if (iViewType == 1)
            {
                lvReports.Columns[0].Text = Strings.UIOpenSave_Column_Name;
                lvReports.Columns[1].Text = Strings.UIOpenSave_Column_Type;

                switch (exploreLocation)
                {
                    case ExploreLocation.GlobalFolder:
                    case ExploreLocation.LocalFolder:
                    case ExploreLocation.TemplatesFolder:
                        lvReports.Columns[2].Text = Strings.UIOpenSave_Column_Description;
                        lvReports.Columns[3].Text = Strings.UIOpenSave_Column_UniqueName;
                        break;
                    case ExploreLocation.MyComputer:
                    case ExploreLocation.MyDocuments:
                        if (SelectedDirectory != null)
                        {
                            lvReports.Columns[2].Text = Strings.UIOpenSave_Column_AccesTime;
                            lvReports.Columns[3].Text = Strings.UIOpenSave_Column_FullPath;
                        }
                        else
                        {
                            lvReports.Columns[2].Text = Strings.UIOpenSave_Column_Label;
                            lvReports.Columns[3].Text = Strings.UIOpenSave_Column_FreeSpace;
                        }
                        break;
                    case ExploreLocation.MyNetwork:
                        if (SelectedDirectory != null || selectedFolder is SharedComputerInfo)
                        {
                            lvReports.Columns[2].Text = Strings.UIOpenSave_Column_AccesTime;
                            lvReports.Columns[3].Text = Strings.UIOpenSave_Column_FullPath;
                        }
                        else
                        {
                            lvReports.Columns[2].Text = Strings.UIOpenSave_Column_Hostname;
                            lvReports.Columns[3].Text = Strings.UIOpenSave_Column_Remark;
                        }
                        break;
                    // Locations without defined headers blank all four columns through
                    // CleanColumnsInView.
                    default:
                        CleanColumnsInView();
                        break;
                }
                // The headers were just overwritten without sort arrows, so the arrow for the
                // sorted column is added back last.
                UpdateColumnsToSorting();
            }
        }


        /// <summary>
        /// Strips trailing spaces and arrows from every header, then appends three spaces and an
        /// arrow to the sorted column only. Example: with lastColumnIndexSort 2 and descending
        /// order, a header "Type   ▲" becomes "Type", and the header at index 2 gains "   ▼".
        /// </summary>
        private void UpdateColumnsToSorting()
        {
            int iIndex = lastColumnIndexSort;
            // When no sort is recorded (-1), the arrow goes on the first column.
            if (iIndex == -1)
            {
                iIndex = 0;
            }
            foreach (ColumnHeader ch in lvReports.Columns)
            {
                // TrimEnd with a character set removes any mix of trailing spaces, ▲ and ▼, so
                // repeated calls never stack arrows. A blank header of a single space is trimmed
                // to empty.
                ch.Text = ch.Text.TrimEnd(@"   ▼".ToCharArray()).TrimEnd(@"   ▲".ToCharArray());
                if (ch.Index == iIndex)
                {
                    string tmp = "";                       //▲▼
                    string sRes = ch.Text;
                    // With SortOrder.None neither branch runs, and the column is left without an
                    // arrow.
                    if (lastSortingOrder == SortOrder.Ascending)
                    {
                        tmp += @"   ▲";
                    }
                    else if (lastSortingOrder == SortOrder.Descending)
                    {
                        tmp += @"   ▼";
                    }
                    ch.Text = sRes + tmp;
                }

            }

        }

        /// <summary>
        /// Sets the four report headers to a single space, only when iViewType is 1; lvReports must
        /// have at least four columns.
        /// </summary>
        private void CleanColumnsInView()
        {
            if (iViewType == 1)
            {
                lvReports.Columns[0].Text = " ";
                lvReports.Columns[1].Text = " ";
                lvReports.Columns[2].Text = " ";
                lvReports.Columns[3].Text = " ";
            }

        }
        /// <summary>
        /// Refreshing whole dialog in all modes
        /// </summary>
        private void RefreshDialog(bool isFullRefresh = false)
        {
            // Does nothing until a location is selected. A full refresh first drops the cached
            // drive and network item lists, the shared-folder map and the network browser state.
            // The tree's My Computer and My Network branches then query drives and computers again
            // instead of reusing the lists.
            if (selectedFolder != null)
            {
                if (isFullRefresh)
                {
                    listMyComputer.Clear();
                    listMyNetwork.Clear();
                    _mapSharedFolders = null;
                    _netBrowser.Reset();
                }
                FillReportView(selectedFolder);
                RefreshTreeView();
                UpdateColumnsInView();
                UpdateButtonStates();
            }
        }

        /// <summary>
        /// Rebuilds the children of the selected tree node from scratch; without a selected node
        /// nothing happens.
        /// </summary>
        private void RefreshTreeView()
        {
            if (SelectedNode != null)
            {
                FillTreeNode(SelectedNode, true);
            }
        }

        /// <summary>
        /// Enables or disables every input, list, toolbar button and context-menu item together, so
        /// callers switch the whole dialog with one call.
        /// </summary>
        private void EnableAllComponents(
            bool bEnable)
        {
            cbName.Enabled = bEnable;
            cbType.Enabled = bEnable;
            tbDescription.Enabled = bEnable;

            cbTreeLocations.Enabled = bEnable;
            cbTreeLocationsTextBox.Enabled = bEnable;

            //ikona
            pbIcon.Enabled = bEnable;
            if (!bEnable)
            {
                pbIcon.BackColor = SystemColors.Control;
            }
            else
            {
                pbIcon.BackColor = SystemColors.Window;
            }

            //listy 
            lvbTreeLocations.Enabled = bEnable;
            tbLocationPath.Enabled = bEnable;
            lvReports.Enabled = bEnable;

            //vsechny prikazove buttony 
            ddbtnBack.Enabled = bEnable;
            btnLevelUp.Enabled = bEnable;
            btnRefresh.Enabled = bEnable;
            btnDelete.Enabled = bEnable;
            btnNewFolder.Enabled = bEnable;
            ddbtnView.Enabled = bEnable;

            // The global, local and templates buttons also need their folder to exist, and My
            // Documents needs documentsFolder. My Computer and My Network depend only on bEnable.
            btnGlobal.Enabled = bEnable && (globalFolder != null);
            btnLocal.Enabled = bEnable && (localFolder != null);
            btnTemplates.Enabled = bEnable && (templatesFolder != null);

            // In a save dialog the templates button is turned off for the data,
            // register-of-documents, files and descriptions report types. The same rule disables
            // the templates node in FillMainItemsInTreeStructures.
            if (IsSavingDialog && btnTemplates.Enabled)
            {
                btnTemplates.Enabled = ! ((reportType == ReportType.forData)
                    || (reportType == ReportType.forRegisterOfDocuments)
                    || (reportType == ReportType.forFiles)
                    || (reportType == ReportType.forDescriptions));
            }


            btnMyComp.Enabled = bEnable;
            btnMyDocs.Enabled = bEnable && documentsFolder != null;
            btnMyNet.Enabled = bEnable;

            // v contextove menu take
            mainContextMenu.Enabled = bEnable;
            cmiRefresh.Enabled = bEnable;
            cmiBack.Enabled = bEnable;
            cmiView.Enabled = bEnable;
            cmiNewFolder.Enabled = bEnable;
            cmiDelete.Enabled = bEnable;
            cmiAppearLarge.Enabled = bEnable;
            cmiAppearSmall.Enabled = bEnable;
            cmiAppearTree.Enabled = bEnable;

            // Disabling also clears the report list, while btnOpenSave is left enabled.
            if (!bEnable)
            {
                //odmazu vsechny itemy
                lvReports.Items.Clear();
                btnOpenSave.Enabled = true;
            }
        }

        /// <summary>
        /// Applies appearanceType to the layout. Clearing all three appearance menu items first
        /// keeps exactly one of them checked. Small icons use 16-pixel images with the text to the
        /// right; large icons use 32-pixel images above the text.
        /// </summary>
        private void OnChangedAppearance()
        {
            cmiAppearSmall.Checked = false;
            cmiAppearLarge.Checked = false;
            cmiAppearTree.Checked = false;

            switch (appearanceType)
            {
                case AppearanceType.SmallIcons:
                    OnIconListAppearanceSelected(16, TextImageRelation.ImageBeforeText, ContentAlignment.MiddleLeft);
                    cmiAppearSmall.Checked = true;
                    break;
                case AppearanceType.LargeIcons:
                    OnIconListAppearanceSelected(32, TextImageRelation.ImageAboveText, ContentAlignment.MiddleCenter);
                    cmiAppearLarge.Checked = true;
                    break;
                case AppearanceType.Tree:
                    OnTreeViewAppearanceSelected();
                    cmiAppearTree.Checked = true;
                    break;
                // An unknown value falls back to large icons and stores that choice, so later
                // calls see LargeIcons.
                default:
                    appearanceType = AppearanceType.LargeIcons;
                    OnIconListAppearanceSelected(32, TextImageRelation.ImageAboveText, ContentAlignment.MiddleCenter);
                    cmiAppearLarge.Checked = true;
                    break;

            }
            Invalidate();
        }

        /// <summary>
        /// metoda nastavi souhled dialogu s moznostmi TreeView vzhledu
        /// </summary>
        private void OnTreeViewAppearanceSelected()
        {
            // Hides the icon-list toolbar and its combo and icon controls, and shows the tree with
            // its path box.
            vToolStrip.Visible = false;
            cbTreeLocationsTextBox.Visible = false;
            pbIcon.Visible = false;
            cbTreeLocations.Visible = false;

            tbLocationPath.Visible = true;
            lvbTreeLocations.Visible = true;
            // The splitter becomes movable again and returns to splitterLoc, the distance saved
            // when icon-list mode was entered. The tree is then searched for the current
            // selection.
            splitContainer1.IsSplitterFixed = false;
            splitContainer1.SplitterDistance = splitterLoc;
            FindAndFillChosenLocationInTreeView(false);
        }

        /// <summary>
        /// metoda nastavi souhled dialogu s moznostmi  IconList vzhledu
        /// </summary>
        private void OnIconListAppearanceSelected(int iIconSize, TextImageRelation tir, ContentAlignment ca)
        {
            // The current splitter distance is saved to splitterLoc before the splitter is fixed
            // at 109, so switching back to tree mode restores the previous position.
            splitterLoc = splitContainer1.SplitterDistance;
            splitContainer1.SplitterDistance = 109;
            splitContainer1.IsSplitterFixed = true;

            lvbTreeLocations.Visible = false;
            tbLocationPath.Visible = false;

            vToolStrip.Visible = true;
            vToolStrip.ImageScalingSize = new Size(new Point(iIconSize, iIconSize));
            // Every toolbar item gets the same text-image relation and alignment, so the small and
            // large icon modes differ only in these arguments and the image size.
            foreach (ToolStripItem tsi in vToolStrip.Items)
            {
                tsi.TextImageRelation = tir;
                tsi.TextAlign = ca;
                tsi.ImageAlign = ca;
            }

            cbTreeLocations.Visible = true;
            cbTreeLocationsTextBox.Visible = true;
            pbIcon.Visible = true;
            SetButtonIcons(true);
            UpdateIconListButtons();
        }

        /// <summary>
        /// Vyplni ikonky zalozek pro TreeView typ dialogu
        /// </summary>
        private void FillMainItemsInTreeStructures()
        {
            // Rebuilds the whole top of the tree. All existing nodes are removed, and the
            // repository branch with the global, local and template folders is added unless
            // bFileSystemOnly is set. The desktop branch follows, or, with no desktop folder, the
            // documents, My Computer and My Network nodes go directly at the root.
            ldbLocations.RootNode.RemoveChilds(true);
            if (!bFileSystemOnly)
            {
                ITreeNode repositoryNode = ldbLocations.RootNode.AddChild(reportCatalog.UniqueName, repositoryIconList, false, false, 0);
                repositoryNode.UserData = reportCatalog;

                // The fourth argument is true only when the folder exists and has subfolders. A
                // missing folder still gets a node, but that node is disabled.
                ITreeNode globalNode = repositoryNode.AddChild(GlobalFolderLocalizedName, globalIconList, false, (globalFolder != null) && (globalFolder.Folders.Count > 0), 1);
                globalNode.UserData = globalFolder;
                globalNode.Disabled = (globalFolder == null);

                ITreeNode localNode = repositoryNode.AddChild(LocalFolderLocalizedName, localIconList, false, (localFolder != null) && (localFolder.Folders.Count > 0), 1);
                localNode.UserData = localFolder;
                localNode.Disabled = (localFolder == null);

                ITreeNode templatesNode = repositoryNode.AddChild(TemplateFolderLocalizedName, templatesIconList, false, (templatesFolder != null) && (templatesFolder.Folders.Count > 0), 1);
                templatesNode.UserData = templatesFolder;
                templatesNode.Disabled = (templatesFolder == null);

                // Templates stay disabled in a save dialog for these four report types, matching
                // the templates button rule in EnableAllComponents.
                if (IsSavingDialog && !templatesNode.Disabled)
                {
                    templatesNode.Disabled = (reportType == ReportType.forData)
                        || (reportType == ReportType.forRegisterOfDocuments)
                        || (reportType == ReportType.forFiles)
                        || (reportType == ReportType.forDescriptions);
                }


                // The repository node only groups its three folders: it cannot be selected, starts
                // opened and has its checkbox disabled.
                repositoryNode.IsSelectable = false;
                repositoryNode.Opened = true;
                repositoryNode.CheckBoxDisabled = true;

                repositoryNode.UserData = reportCatalog;
            }
            if (desktopFolder != null)
            {
                ITreeNode desktopNode = ldbLocations.RootNode.AddChild(Strings.UIOpenSave_MyDesktop, desktopIconList, false, false, 0);
                desktopNode.UserData = desktopFolder;

                if (documentsFolder != null)
                {
                    // Documents are probed with GetDirectories here. My Computer and My Network
                    // pass true without enumerating drives or computers, which FillTreeNode adds
                    // later.
                    ITreeNode myDocNode = desktopNode.AddChild(btnMyDocs.Text, myDocsIconList, false, (documentsFolder.GetDirectories().Length > 0), 1);
                    myDocNode.UserData = documentsFolder;
                }
                myCompNode = desktopNode.AddChild(btnMyComp.Text, myCompIconList, false, true, 1);
                myCompNode.UserData = MY_COMPUTER;
                myCompNode.Opened = false;
                myCompNode.CheckBoxDisabled = true;

                ITreeNode myNetNode = desktopNode.AddChild(btnMyNet.Text, myNetIconList, false, true, 1);
                myNetNode.UserData = MY_NETWORK;
                myNetNode.CheckBoxDisabled = true;

                // removeChilds is false, so the documents, computer and network entries just added
                // stay. FillTreeNode appends the desktop's own entries after them, according to
                // the type of desktopFolder.
                FillTreeNode(desktopNode, false);

                desktopNode.IsSelectable = true;
                desktopNode.Opened = true;
                desktopNode.CheckBoxDisabled = true;
            }
            else
            {
                if (documentsFolder != null)
                {
                    // Without a desktop folder, the same documents, computer and network nodes are
                    // added at the root instead, still at level 1.
                    ITreeNode myDocNode = ldbLocations.RootNode.AddChild(btnMyDocs.Text, myDocsIconList, false, (documentsFolder.GetDirectories().Length > 0), 1);
                    myDocNode.UserData = documentsFolder;
                }
                myCompNode = ldbLocations.RootNode.AddChild(btnMyComp.Text, myCompIconList, false, true, 1);
                myCompNode.UserData = MY_COMPUTER;
                myCompNode.Opened = false;
                myCompNode.CheckBoxDisabled = true;

                ITreeNode myNetNode = ldbLocations.RootNode.AddChild(btnMyNet.Text, myNetIconList, false, true, 1);
                myNetNode.UserData = MY_NETWORK;
                myNetNode.CheckBoxDisabled = true;
            }

            // Every node at every level is appended to mainTreeItemsList. FillTreeNode later
            // inserts drive nodes into this list directly after the My Computer node.
            foreach (ITreeNode itreeStructures in ldbLocations.GetNodes(0, int.MaxValue))
            {
                mainTreeItemsList.Add(itreeStructures);
            }
        }
        /// <summary>
        /// metoda vyplni celou vetev v treeView s podslozkami
        /// </summary>
        /// <param name="expandingNode"></param>
        /// <param name="removeChilds"></param>
        private void FillTreeNode(ITreeNode expandingNode, bool removeChilds)
        {

            //promenna pro zjisteni jestli se vyplnujici vetev s listem nepovislapuje
            Cursor currCursor = Cursor.Current;
            // Adds one level of children under expandingNode and chooses the source by the type of
            // its UserData. The sources are a repository IFolder's subfolders, a directory's or
            // drive root's subdirectories, a computer's shares, or the drive and computer lists
            // behind the MY_COMPUTER and MY_NETWORK markers. Children get the parent's level plus
            // one. A child that fails is skipped silently; a failure outside the per-child blocks
            // is reported as a warning.
            try
            {
                // The wait cursor is shown during enumeration and restored in finally, even when
                // an exception is reported.
                Cursor.Current = Cursors.WaitCursor;
                if (removeChilds)
                {
                    // With true, existing children are cleared first; with false, new children are
                    // appended after any already present.
                    expandingNode.RemoveChilds(true);
                }

                // folderIconList is the default icon; repository folders and drives replace it by
                // type.
                int[] tempImageIndex = folderIconList; // v pripade chyby nastavi iconu slozky
                int level = expandingNode.Level + 1;
                //pridani slozek v aktualnim adresari

                if (expandingNode.UserData is IFolder)
                {
                    IFolder explorerFolder = expandingNode.UserData as IFolder;
                    // Home and local folders share the local icon; other folder types keep the
                    // plain folder icon.
                    switch (explorerFolder.FolderType)
                    {
                        case FolderTypeEnum.UserHomeFolder:
                        case FolderTypeEnum.UserLocalFolder:
                            tempImageIndex = localIconList;
                            break;
                        case FolderTypeEnum.GlobalFolder:
                            tempImageIndex = globalIconList;
                            break;
                        case FolderTypeEnum.TemplateFolder:
                            tempImageIndex = templatesIconList;
                            break;
                    }

                    ITreeNode childNode = null;
                    foreach (IFolder icontent in explorerFolder.Folders)
                    {
                        try
                        {
                            if ((0 == 0) || ((icontent.Permission & ObjectPermissionAccess.Read) == ObjectPermissionAccess.Read))
                            {
                                // The flag passed is whether this subfolder has subfolders of its
                                // own. Storing the IFolder as UserData lets a later expansion
                                // reach this same branch.
                                childNode = expandingNode.AddChild(icontent.LocalizedName, tempImageIndex, false, (icontent.Folders.Count > 0), level);
                                childNode.UserData = icontent;
                            }
                        }
                        catch (Exception) { }
                    }

                }
                else if (expandingNode.UserData is DirectoryInfo)
                {
                    DirectoryInfo explorerDir = expandingNode.UserData as DirectoryInfo;
                    ITreeNode childNode = null;
                    foreach (DirectoryInfo sdir in explorerDir.GetDirectories())
                    {
                        try
                        {
                            // Hidden or system directories are never shown. Reading Attributes or
                            // calling GetDirectories on a child can throw, for example when access
                            // is denied, and then only that child is dropped.
                            if ((sdir.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden ||
                                (sdir.Attributes & FileAttributes.System) == FileAttributes.System)
                            {
                                continue;
                            }
                            else
                            {
                                childNode = expandingNode.AddChild(sdir.Name, tempImageIndex, false, (sdir.GetDirectories().Length > 0), level);

                                // Each child keeps its DirectoryInfo, so expanding it later goes
                                // through the directory branch again.
                                childNode.UserData = sdir;
                            }
                        }
                        catch (Exception) { }
                    }
                }
                else if (expandingNode.UserData is DriveInfo)
                {
                    // A drive is handled like a directory through its root: C:\ lists the
                    // subfolders of C:\ with the same hidden and system filter.
                    DirectoryInfo explorerDir = (expandingNode.UserData as DriveInfo).RootDirectory;
                    ITreeNode childNode = null;
                    foreach (DirectoryInfo sdir in explorerDir.GetDirectories())
                    {
                        try
                        {
                            if ((sdir.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden ||
                                (sdir.Attributes & FileAttributes.System) == FileAttributes.System)
                            {
                                continue;
                            }
                            else
                            {
                                childNode = expandingNode.AddChild(sdir.Name, tempImageIndex, false, (sdir.GetDirectories().Length > 0), level);

                                childNode.UserData = sdir;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (expandingNode.UserData is SharedComputerInfo)
                {
                    SharedComputerInfo computer = expandingNode.UserData as SharedComputerInfo;
                    if (computer == null)
                    {
                        return;
                    }

                    ITreeNode childNode = null;
                    foreach (SharedResourcesInfo shareOnComputer in computer.SharedResources)
                    {
                        if (shareOnComputer == null)
                        {
                            continue;
                        }

                        try
                        {
                            if (shareOnComputer != null)
                            {
                                // Builds a UNC path from the computer and share names; computer
                                // SRV and share Docs give \\SRV\Docs\. The share is listed only
                                // when that directory exists, and it is passed true without
                                // probing for subfolders.
                                string uncPath = @"\\" + computer.ComputerName + @"\" + shareOnComputer.SharedName + @"\";
                                DirectoryInfo shareDir = new DirectoryInfo(uncPath);

                                if (shareDir.Exists)
                                {
                                    childNode = expandingNode.AddChild(shareDir.Name, tempImageIndex, false, true, level);
                                    childNode.UserData = shareDir;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (expandingNode.UserData is string)
                {
                    if (expandingNode.UserData as string == MY_COMPUTER)
                    {
                        // indexIBefore is the position of the My Computer node in
                        // mainTreeItemsList, so each drive is inserted directly after the previous
                        // one. With the node at index 3, drives C: and D: land at 4 and 5. If the
                        // node is not in the list, IndexOf gives -1 and the drives start at index
                        // 0.
                        int indexIBefore = mainTreeItemsList.IndexOf(expandingNode);
                        ITreeNode myCompItem = null;

                        DriveInfo[] MyComputerItemsList;
                        // Drives already loaded into listMyComputer are reused from their Tag
                        // values, and only an empty cache queries DriveInfo.GetDrives. Items whose
                        // Tag is not a DriveInfo become null and are skipped below.
                        if (listMyComputer.Count > 0)
                        {
                            int i = 0;
                            MyComputerItemsList = new DriveInfo[listMyComputer.Count];
                            foreach (ListViewItem iteminList in listMyComputer)
                            {
                                MyComputerItemsList[i++] = iteminList.Tag as DriveInfo;
                            }
                        }
                        else
                        {
                            MyComputerItemsList = DriveInfo.GetDrives();
                        }

                        foreach (DriveInfo drives in MyComputerItemsList)
                        {
                            if (drives == null)
                                continue;
                            try
                            {
                                // Drive types without a case keep the icon left by the previous
                                // drive, or the folder icon for the first one.
                                switch (drives.DriveType)
                                {
                                    case DriveType.CDRom:
                                        tempImageIndex = dvdIconList;
                                        break;
                                    case DriveType.Fixed:
                                        tempImageIndex = hddIconList;
                                        break;
                                    case DriveType.Network:
                                        tempImageIndex = lanIconListOnline;
                                        break;
                                    case DriveType.Removable:
                                        tempImageIndex = flashIconList;
                                        break;
                                }
                                myCompItem = expandingNode.AddChild(drives.Name, tempImageIndex, false, true, level);

                                // A network drive is relabelled with the text GetMappedLocations
                                // stores under its name, such as Z:\; drives without an entry keep
                                // the drive name.
                                if (drives.DriveType == DriveType.Network)
                                {
                                    IDictionary<string, string> mappedLocations = GetMappedLocations();
                                    if (mappedLocations != null && mappedLocations.Count > 0 && mappedLocations.Keys.Contains(drives.Name))
                                    {
                                        myCompItem.Text = mappedLocations[drives.Name];
                                    }
                                }
                                // The drive is stored as UserData, so a later expansion takes the
                                // DriveInfo branch and lists its root folders.
                                myCompItem.UserData = drives;
                                //zmeni index pro dalsi vlozenou hodnotu aby byla za posledni pridanou
                                mainTreeItemsList.Insert(++indexIBefore, myCompItem);
                            }

                            catch (Exception)
                            {
                            }
                        }

                    }
                    else if (expandingNode.UserData as string == MY_NETWORK)
                    {
                        ITreeNode myNetItem = null;

                        List<SharedComputerInfo> networkItemsList;
                        // As with drives, the cached listMyNetwork items are reused, and only an
                        // empty cache asks _netBrowser for computers; null entries are skipped.
                        if (listMyNetwork.Count > 0)
                        {
                            networkItemsList = new List<SharedComputerInfo>(listMyNetwork.Count);
                            foreach (ListViewItem iteminList in listMyNetwork)
                            {
                                networkItemsList.Add(iteminList.Tag as SharedComputerInfo);
                            }
                        }
                        else
                        {
                            networkItemsList = _netBrowser.GetNetworkComputers();
                        }

                        foreach (SharedComputerInfo netResource in networkItemsList)
                        {
                            try
                            {
                                if (netResource != null)
                                {
                                    myNetItem = expandingNode.AddChild(netResource.ComputerName, lanIconListOnline, false, true, level);
                                    // Storing the computer as UserData lets a later FillTreeNode
                                    // call list its shares through the SharedComputerInfo branch.
                                    myNetItem.UserData = netResource;
                                }
                            }
                            catch (Exception)
                            {
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors outside the per-child handlers, such as enumerating an unreadable parent
                // directory, reach the user as a warning instead of propagating.
                appContext.Messages.Warning(e);
            }
            finally
            {
                //navrat zpetna kontrola klic se to stridalo standart a cursor wait
                Cursor.Current = currCursor;
            }

        }

        /// <summary>
        /// Metoda vyhleda a vybere shodny adresar podle predaneho 
        /// </summary>
        /// <param name="bReinitilize">Ikony jedou mohou ukazit jiny strom. e.g. na jedne ikone je jiny strom nez ke ladni ikone</param>
        private void FindAndFillChosenLocationInTreeView(bool bReinitilize)
        {

            // Selects the tree node for the current selection and builds the branch when needed;
            // with bReinitilize the top-level structure is rebuilt first. If the selected node
            // already shows the selection, it is reselected and refilled. If the selected node is
            // the selection's parent, the child is looked up inside it. Otherwise
            // FillAndExpandParentFolders supplies the parent node. With no selection, the global
            // folder node is chosen, or the desktop node in file-system-only mode.
            lvbTreeLocations.SuspendLayout();
            //vyplni zaklad locations pro dvourozmerny strom
            if (bReinitilize)
            {
                FillMainItemsInTreeStructures();
            }
            try
            {
                if (selectedFolder != null)
                {
                    if (SelectedFolder != null)
                    {
                        ITreeNode folderParentNode = null;
                        IFolder nodeFolderCheck = null;
                        if (SelectedNode != null)
                        {
                            nodeFolderCheck = SelectedNode.UserData as IFolder;
                        }

                        #region prochazim strom dokud nenajdu nejake nadrazene slozky
                        // For a repository folder only the selected node is compared. If it holds
                        // an IFolder that is neither the selection nor its parent,
                        // folderParentNode stays null and nothing is selected.
                        if (nodeFolderCheck != null)
                        {
                            if (CompareStrings(nodeFolderCheck.UniquePath, SelectedFolder.UniquePath, false))
                            {
                                // The same node is reselected through SelectFoundNode, which also
                                // refills its children.
                                SelectFoundNode(SelectedNode, (ITreeNode)SelectedNode.Parent);
                                return;
                            }
                            else if (SelectedFolder.Parent != null && CompareStrings(nodeFolderCheck.UniquePath, SelectedFolder.Parent.UniquePath, false))
                            {
                                folderParentNode = SelectedNode;
                            }
                        }
                        else
                        {
                            folderParentNode = FillAndExpandParentFolders(SelectedFolder);
                        }
                        #endregion


                        // GetNodeFromUserData looks for the node holding the selected folder under
                        // the parent; if it returns null, SelectFoundNode selects the parent
                        // instead.
                        if (folderParentNode != null)
                        {
                            //generuje strom pro rodice
                            ITreeNode foundNode = GetNodeFromUserData(folderParentNode, SelectedFolder);
                            //vybere to Node pokud je nenulove a generuje pro nej dalsi Nodes
                            SelectFoundNode(foundNode, folderParentNode);
                        }

                    }
                    else if (SelectedDirectory != null)
                    {
                        ITreeNode folderParentNode = null;
                        DirectoryInfo nodeDetailFolder = null;
                        if (SelectedNode != null)
                        {
                            if (SelectedNode.UserData is DirectoryInfo)
                            {
                                nodeDetailFolder = SelectedNode.UserData as DirectoryInfo;
                            }
                            else if (SelectedNode.UserData is DriveInfo)
                            {
                                nodeDetailFolder = (SelectedNode.UserData as DriveInfo).RootDirectory;
                            }
                            else if (SelectedNode.UserData is SharedComputerInfo
                                && SelectedDirectory.FullName.Contains((SelectedNode.UserData as SharedComputerInfo).ComputerName)
                                && SelectedDirectory.Parent == null)
                            {
                                // A computer node counts as the parent when the selected
                                // directory's path contains the computer name and the directory
                                // has no parent, as for a share root such as \\SRV\Docs\.
                                folderParentNode = SelectedNode;
                            }
                        }

                        #region prochazim strom dokud nenajdu nejake nadrazene slozky
                        if (folderParentNode == null)
                        {
                            // A directory that matches neither the selected node nor its parent
                            // falls back to FillAndExpandParentFolders.
                            if (nodeDetailFolder != null && CompareStrings(nodeDetailFolder.FullName, SelectedDirectory.FullName, false))
                            {
                                SelectFoundNode(SelectedNode, (ITreeNode)SelectedNode.Parent);
                                return;
                            }
                            else if (nodeDetailFolder != null && SelectedDirectory.Parent != null && CompareStrings(nodeDetailFolder.FullName, SelectedDirectory.Parent.FullName, false))
                            {
                                folderParentNode = SelectedNode;
                            }
                            else
                            {
                                folderParentNode = FillAndExpandParentFolders(SelectedDirectory);
                            }
                        }
                        #endregion

                        if (folderParentNode != null)
                        {
                            //generuje strom pro rodice
                            ITreeNode foundNode = GetNodeFromUserData(folderParentNode, SelectedDirectory, false);
                            //vybere to Node pokud je nenulove a generuje pro nej dalsi Nodes
                            SelectFoundNode(foundNode, folderParentNode);
                        }
                    }
                    else if (selectedFolder is SharedComputerInfo)
                    {
                        SharedComputerInfo computerSelectedFolder = selectedFolder as SharedComputerInfo;
                        // A network computer is matched by name against the selected node;
                        // otherwise its parent branch is built and searched.
                        if (SelectedNode != null && SelectedNode.UserData is SharedComputerInfo
                            && CompareStrings(computerSelectedFolder.ComputerName, (SelectedNode.UserData as SharedComputerInfo).ComputerName, false))
                        {
                            SelectFoundNode(SelectedNode, (ITreeNode)SelectedNode.Parent);
                            return;
                        }
                        else
                        {
                            ITreeNode folderParentNode = FillAndExpandParentFolders(computerSelectedFolder);

                            if (folderParentNode != null)
                            {
                                //generuje strom pro rodice
                                ITreeNode foundNode = GetNodeFromUserData(folderParentNode, computerSelectedFolder);
                                //vybere to Node pokud je nenulove a generuje pro nej dalsi Nodes
                                SelectFoundNode(foundNode, folderParentNode);
                            }
                        }
                    }
                    else if (selectedFolder as string == MY_COMPUTER)
                    {
                        // My Computer is reached through myCompNode, set when the tree is built.
                        // My Network is looked up by its text, which is btnMyNet.Text.
                        myCompNode.Selected = true;
                    }
                    else if (selectedFolder as string == MY_NETWORK)
                    {
                        ldbLocations.GetNode(btnMyNet.Text).Selected = true;
                    }
                }
                else
                {
                    if (!bFileSystemOnly)
                    {
                        ldbLocations.GetNode(GlobalFolderLocalizedName).Selected = true;
                    }
                    else
                    {
                        ldbLocations.GetNode(Strings.UIOpenSave_MyDesktop).Selected = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // ResumeLayout pairs with the SuspendLayout above on every path through the try,
                // including the early returns and the exceptions it catches.
                lvbTreeLocations.ResumeLayout();
            }
        }

        /// <summary>
        /// Clears every selected node and then handles the target. A non-null nodeToSelect gets its
        /// children refilled so they are current, is stored in selectedNode and is opened. When
        /// nodeToSelect is null, the parent node is selected instead and becomes selectedNode
        /// without a refill. The selection is then scrolled into view.
        /// </summary>
        private void SelectFoundNode(ITreeNode nodeToSelect, ITreeNode parentNode)
        {
            foreach (ITreeNode selectedItem in ldbLocations.GetSelection())
            {
                if (selectedItem.Selected)
                {
                    selectedItem.Selected = false;
                }
            }
            //znovu vyplni z vybranou slozku prazdny list, a otevre jej pokud nema child
            if (nodeToSelect != null)
            {
                //udela jeden krok ted jak je to nastaveno - z predchoziho parenta se stava tento krok
                FillTreeNode(nodeToSelect, true);
                selectedNode = nodeToSelect;
                nodeToSelect.Opened = true;
                if (!nodeToSelect.Selected)
                {
                    nodeToSelect.Selected = true;
                }
            }
            //zustane u parent node a znova jej vyplni
            else
            {
                if (!parentNode.Selected)
                {
                    parentNode.Selected = true;
                }
                selectedNode = parentNode;
            }
            ldbLocations.EnsureSelectionVisible();
        }
    }
}
