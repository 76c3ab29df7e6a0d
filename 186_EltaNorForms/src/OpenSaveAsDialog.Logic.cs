/*
 * Drives the logic behind the open and save-as dialog. It restores the window layout and the last
 * browsed location from rkGeneral, and fills the report list from whichever source the current
 * location is: a catalog IFolder, a DirectoryInfo, a DriveInfo, a SharedComputerInfo, or the
 * MY_COMPUTER and MY_NETWORK marker strings. GetMainFolders sets globalFolder, localFolder,
 * templatesFolder and documentsFolder, and LoadLocalizedNames, UpdateButtonStates and
 * UpdateFormToLastLocation all read those fields. Navigation ends in FillReportView, which clears
 * the view, sends the work to a type-specific overload, and always rebuilds the name list, view
 * type and sort afterwards. Back navigation is kept in the bounded previousFolders list, and the
 * ddbtnBack menu is rebuilt from it each time it changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Policy;
using System.Windows.Forms;
using Microsoft.Win32;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms.Resources;
using EltaNor.ObjectModel;
using SharedNetwork;

namespace EltaNor.Forms
		{
      using ViewExecutor = EltaNor.ViewExecutor;
    public partial class OpenSaveAsDialog : Form
    {
        #region Private Methods

        #region Perform Logic

        /// <summary>
        /// Reads each stored setting with a built-in default for when no value exists, such as a
        /// 682x425 form and 123-pixel columns. Every value is unboxed straight to int, so the
        /// stored values must be integers.
        /// </summary>
        private void LoadSettings()
        {

            Rectangle rectWorking = Screen.GetWorkingArea(this);
            int locX = (int)rkGeneral.GetValue(OpenSaveAsDialog.formLocationX, 300);
            int locY = (int)rkGeneral.GetValue(OpenSaveAsDialog.formLocationY, 300);

            // Pulls the window back only when it would start within 5 pixels of the working area's
            // size. For example, with a width of 1920 a stored X of 1918 meets 1918 >= 1915 and
            // becomes 960. Smaller values are kept as stored.
            if (locX >= rectWorking.Width - 5)
            {
                locX = rectWorking.Width / 2;
            }
            if (locY >= rectWorking.Height - 5)
            {
                locY = rectWorking.Height / 2;
            }
            Location = new System.Drawing.Point(locX, locY);
            Width = (int)rkGeneral.GetValue(OpenSaveAsDialog.formWidth, 682);
            Height = (int)rkGeneral.GetValue(OpenSaveAsDialog.formHeight, 425);

            // Taken after Width and Height are applied, so the recorded list width matches the
            // restored form size.
            iLastWidth = lvReports.Width;
            columnsRealWidth[0] = (int)rkGeneral.GetValue(OpenSaveAsDialog.column0Width, 123);
            columnsRealWidth[1] = (int)rkGeneral.GetValue(OpenSaveAsDialog.column1Width, 123);
            columnsRealWidth[2] = (int)rkGeneral.GetValue(OpenSaveAsDialog.column2Width, 123);
            columnsRealWidth[3] = (int)rkGeneral.GetValue(OpenSaveAsDialog.column3Width, 123);

            // The stored view type is applied at once, while the splitter position below is only
            // kept in splitterLoc.
            iViewType = (int)rkGeneral.GetValue(OpenSaveAsDialog.listViewType, 0);
            ChangeViewType(iViewType, false);

            int sl = (int)rkGeneral.GetValue(OpenSaveAsDialog.splitterLocation, 109);
            splitterLoc = sl;

            // The stored number is cast directly to AppearanceType, with a default of 1, and
            // OnChangedAppearance then applies it.
            appearanceType = (AppearanceType)((int)rkGeneral.GetValue(OpenSaveAsDialog.selectedAppearance, 1));
            OnChangedAppearance();
        }

        /// <summary>
        /// For each of the three catalog roots, a root that exists supplies its own LocalizedName,
        /// and a missing root falls back to the resource string. If the root exists but its name is
        /// empty, the resource string is not used, and the property keeps whatever value it already
        /// had.
        /// </summary>
        private void LoadLocalizedNames()
        {
          if (globalFolder != null)
          {
            if (!string.IsNullOrEmpty(globalFolder.LocalizedName))
            {
              this.GlobalFolderLocalizedName = globalFolder.LocalizedName;
            }
          }
          else
          {
            if (!string.IsNullOrEmpty(Strings.UIOpenSave_FolderType_GlobalF))
            {
              this.GlobalFolderLocalizedName = Strings.UIOpenSave_FolderType_GlobalF;
            }
          }

          if (localFolder != null)
          {
            if (!string.IsNullOrEmpty(localFolder.LocalizedName))
            {
              this.LocalFolderLocalizedName = localFolder.LocalizedName;
            }
          }
          else
          {
            if (!string.IsNullOrEmpty(Strings.UIOpenSave_FolderType_LocalF))
            {
              this.LocalFolderLocalizedName = Strings.UIOpenSave_FolderType_LocalF;
            }
          }

          if (this.templatesFolder != null)
          {
            if (!string.IsNullOrEmpty(this.templatesFolder.LocalizedName))
            {
              this.TemplateFolderLocalizedName = this.templatesFolder.LocalizedName;
            }
          }
          else
          {
            if (!string.IsNullOrEmpty(Strings.UIOpenSave_FolderType_TemplatesF))
            {
              this.TemplateFolderLocalizedName = Strings.UIOpenSave_FolderType_TemplatesF;
            }
          }

          btnGlobal.Text = GlobalFolderLocalizedName;
          btnLocal.Text = LocalFolderLocalizedName;
          btnTemplates.Text = TemplateFolderLocalizedName;

          // Copies the view-menu captions from the drop-down buttons so the context menu always
          // reads the same as the toolbar.
          cmiSmallIcons.Text = ddbtnViewSmallIcons.Text;
          cmiLargeIcons.Text = ddbtnViewLargeIcons.Text;
          cmiTile.Text = ddbtnViewTile.Text;
          cmiList.Text = this.ddbtnViewList.Text;
          cmiDetails.Text = ddbtnViewDetails.Text;
        }

        /// <summary>
        /// Starts from DisableAppropriateButtons and then turns controls back on case by case, so
        /// the order matters: anything enabled before the early return below stays enabled.
        /// </summary>
        private void UpdateButtonStates()
        {
            DisableAppropriateButtons();

            // Back is usable whenever the history holds at least one earlier location.
            ddbtnBack.Enabled = previousFolders.Count > 0;
            cmiBack.Enabled = previousFolders.Count > 0;

            // enable the default button if its a report
            if (reportType == ReportType.AdHoc)
                checkDefault.Enabled = true;

            // A Formula report can only be marked default while a file-system directory is
            // selected, whereas AdHoc always allows it.
            if (reportType == ReportType.Formula)
                this.checkDefault.Enabled = (this.SelectedDirectory != null);
            // Neither a catalog folder nor a directory is selected here, as in the My Computer or
            // network views, so New Folder and Open/Save stay disabled. The raw selectedFolder
            // field is tested because it can hold a network computer, and from there the user may
            // still move up a level.
            if (SelectedFolder == null && SelectedDirectory == null)
            {
                if (selectedFolder is SharedComputerInfo)
                    btnLevelUp.Enabled = true;
                return;
            }

            btnNewFolder.Enabled = true;
            cmiNewFolder.Enabled = true;
            btnOpenSave.Enabled = true;

            IFolder folder = SelectedFolder;
            if (folder != null)
            {
                // The three catalog roots are top levels, so Level Up stays disabled there.
                if (folder != globalFolder && folder != localFolder && folder != templatesFolder)
                    btnLevelUp.Enabled = true;
                // Saving into the templates folder is refused for these four report types, while
                // other types such as Formula can still be saved there.
                if ((IsSavingDialog) && (folder.FolderType == FolderTypeEnum.TemplateFolder))
                {
                    if ((reportType == ReportType.AleaReport) ||
                        (reportType == ReportType.AdHoc) ||
                        (reportType == ReportType.DataLinkAdHoc) ||
                        (reportType == ReportType.Template))
                    {
                        btnOpenSave.Enabled = false;
                    }
                }
            }

            DirectoryInfo dir = SelectedDirectory;

            // Any existing directory can be left upwards, including a drive root.
            if ((dir != null) && dir.Exists)
                btnLevelUp.Enabled = true;

            // Delete follows list focus, so it is only offered when the selection was made in the
            // list itself.
            if (SelectedItem != null)
            {
                btnDelete.Enabled = lvReports.Focused;
                cmiDelete.Enabled = lvReports.Focused;
            }
        }

        /// <summary>
        /// Checks the save target in this order: an empty name, catalog insert permission, write
        /// access to the directory, and finally name characters. The first failure returns false.
        /// The error is cleared first so a message from an earlier attempt does not linger.
        /// </summary>
        private bool CheckSaveErrorProvider()
        {
            epReport.SetError(cbName, "");
            if (cbName.Text.Equals(string.Empty))
            {
                epReport.SetError(cbName, Strings.Msg_NoReportSelected);
                return false;
            }

            IFolder folder = SelectedFolder;

            // Permission is a bit mask, and saving needs the Insert bit set. If the mask lacks
            // that bit, the AND does not equal Insert and a warning box names the folder.
            if (folder != null && ((int)folder.Reports.Permission & (int)CollectionPermissionAccess.Insert) != (int)CollectionPermissionAccess.Insert)
            {
                appContext.Messages.Warning(Strings.Msg_NoAddReportPermission, folder.LocalizedName);
                return false;
            }

            DirectoryInfo dir = SelectedDirectory;

            // A null directory skips this check, which leaves the catalog-folder case to the
            // permission test above.
            if (dir != null && !HasUserPermissionToSaveFileInDirectory(dir))
            {
                epReport.SetError(cbName, Strings.UIOpenSave_EP_NoPermission);
                return false;
            }

            // ValidateName returns the name in the form it accepts, so any difference from what
            // the user typed means the name holds rejected characters. Exceptions are reported and
            // count as a failed check.
            if (_checkSpecialCharacters)
            {
                try
                {
                    string name = System.IO.Path.GetFileNameWithoutExtension(cbName.Text);
                    if (!this.CompareStrings(cbName.Text, this.ValidateName(cbName.Text), false))
                    {
                        epReport.SetError(cbName, Strings.UIOpenSave_MSG_INVALID_NAME);
                        return false;
                    }
                }
                catch (Exception theException)
                {
                    appContext.Messages.Error(theException);
                    return false;
                }
            }


            return true;
        }


        /// <summary>
        /// An empty message means the open can go ahead, and setting an empty error also clears the
        /// icon. newReport is only read when bFound is true.
        /// </summary>
        private bool CheckOpenErrorProvider(bool bFound)
        {
            string bOutput = string.Empty;
            if (!bFound)
                bOutput = Strings.Msg_SelectReport;
            else if (newReport.Type == ReportType.AleaReport
                      && !StartedWithAlea)
            {
                bOutput = Strings.UIOpenSave_EI_addin_needed;
            }

            epOpen.SetError(cbName, bOutput);
            return bOutput.Equals(string.Empty);
        }



        /// <summary>
        /// Uses two stages: first the declared permission set is compared with the current
        /// AppDomain grant, then a real file is written as a probe. A null or missing directory
        /// returns true without being checked, so callers must handle that case themselves.
        /// </summary>
        private bool HasUserPermissionToSaveFileInDirectory(DirectoryInfo dir)
        {
            if (dir != null && dir.Exists)
            {
                // Create an instance of FileIOPermission class and explicitly 
                // specify the operation type and the full path and the file name.
                try
                {
                    FileIOPermission fileIoPerm = new FileIOPermission(
                        FileIOPermissionAccess.Read | FileIOPermissionAccess.Write | FileIOPermissionAccess.Append,
                        dir.FullName);
                    System.Security.PermissionSet permSet = new System.Security.PermissionSet(PermissionState.None);
                    permSet.AddPermission(fileIoPerm);

                    if (!permSet.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet))
                        return false;

                    // Probes real write access by creating a scratch file in the folder;
                    // DeleteOnClose removes it when the stream closes, so nothing is left behind.
                    // The scratch file gets a unique name and is only ever newly created, so
                    // no existing file in the folder is touched.
                    using (System.IO.FileStream fs = new System.IO.FileStream(dir.FullName + @"\" + Guid.NewGuid().ToString("N") + ".tmp", System.IO.FileMode.CreateNew, System.Security.AccessControl.FileSystemRights.Modify, System.IO.FileShare.None, 8, System.IO.FileOptions.DeleteOnClose))
                    {
                        // Writing a line makes the probe exercise an actual write, not just file
                        // creation. Any exception from the probe returns false.
                        using (System.IO.TextWriter tw = new System.IO.StreamWriter(fs))
                        {
                            tw.WriteLine("Write");
                            tw.Close();
                        }
                        fs.Close();
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Searches depth-first by ID through the nested Folders collections and returns the first
        /// match in pre-order, or null. The parentFolder passed in is never compared itself, only
        /// its descendants.
        /// </summary>
        private IFolder FindFolder(IFolder parentFolder, Guid folderGuid)
        {
            IFolder resFolder = null;
            foreach (IFolder folder in parentFolder.Folders)
            {
                if ((folder != null) && folder.ID.Equals(folderGuid))
                {
                    resFolder = folder;
                    break;
                }

                // A miss in this branch leaves null and the loop moves on, so a later sibling can
                // still supply the match.
                resFolder = FindFolder(folder, folderGuid);
                if (resFolder != null)
                    break;
            }

            return resFolder;
        }

        /// <summary>
        /// When a report is given and not stored on Disk, opening its own folder takes priority.
        /// Otherwise the stored location is used. The stored selectedFolderUID string has two uses:
        /// catalog locations parse it as a folder GUID, and the file-system fallback below treats
        /// it as a directory path.
        /// </summary>
        private void UpdateFormToLastLocation(IReport report)
        {
            if (report != null && report.ReportLocation != ReportLocation.Disk)
                if (SelectFolderOfReport(report))
                    return;

            exploreLocation = (ExploreLocation)rkGeneral.GetValue(OpenSaveAsDialog.selectedLocation, 0);
            string strGuid = (string)rkGeneral.GetValue(OpenSaveAsDialog.selectedFolderUID, string.Empty);

            System.Guid folderGuid = System.Guid.Empty;
            IFolder folder = null;
            switch (exploreLocation)
            {
                // An unknown stored location defaults to the global folder, so the parsed GUID is
                // still looked up under globalFolder.
                case ExploreLocation.Unknown:
                    if (!bFileSystemOnly)
                    {
                        UncheckLocationButtons();
                        exploreLocation = ExploreLocation.GlobalFolder;
                        try
                        {
                            // Text that is not a GUID becomes Guid.Empty, and the root folder
                            // itself is then opened. For example, a stored GUID found two levels
                            // under globalFolder opens that subfolder, while unparsable text opens
                            // globalFolder.
                            folderGuid = new Guid(strGuid);
                        }
                        catch
                        {
                            folderGuid = Guid.Empty;
                        }
                        folder = globalFolder;
                    }
                    break;
                case ExploreLocation.GlobalFolder:
                    if (!bFileSystemOnly && globalFolder != null)
                    {
                        UncheckLocationButtons();
                        btnGlobal.Checked = true;
                        try
                        {
                            folderGuid = new Guid(strGuid);
                        }
                        catch
                        {
                            folderGuid = Guid.Empty;
                        }
                        folder = globalFolder;
                    }
                    break;
                case ExploreLocation.LocalFolder:
                    if (!bFileSystemOnly && localFolder != null)
                    {
                        UncheckLocationButtons();
                        btnLocal.Checked = true;
                        try
                        {
                            folderGuid = new Guid(strGuid);
                        }
                        catch
                        {
                            folderGuid = Guid.Empty;
                        }
                        folder = localFolder;
                    }
                    break;
                // Unlike the global and local cases, this case does not test bFileSystemOnly.
                case ExploreLocation.TemplatesFolder:
                    if (templatesFolder != null)
                    {
                        UncheckLocationButtons();
                        btnTemplates.Checked = true;
                        try
                        {
                            folderGuid = new Guid(strGuid);
                        }
                        catch
                        {
                            folderGuid = Guid.Empty;
                        }
                        folder = templatesFolder;
                    }
                    break;

                // The three file-system locations only set the button here. Their target is chosen
                // after the switch, because folder stays null for them.
                case ExploreLocation.MyComputer:
                    UncheckLocationButtons();
                    btnMyComp.Checked = true;
                    break;

                case ExploreLocation.MyDocuments:
                    UncheckLocationButtons();
                    btnMyDocs.Checked = true;
                    break;


                case ExploreLocation.MyNetwork:
                    UncheckLocationButtons();
                    btnMyNet.Checked = true;
                    break;
            }


            if (folder != null)
            {
                // If a stored GUID is no longer found under the root, the code falls back to the
                // root instead of failing.
                if (!System.Guid.Empty.Equals(folderGuid))
                {
                    IFolder newFolder = FindFolder(folder, folderGuid);
                    if (newFolder != null)
                    {
                        FolderChanged(newFolder, false);
                        return;
                    }
                }

                FolderChanged(folder, false);
                return;
            }

            // The default target is the documents folder, or My Computer when the documents folder
            // could not be resolved.
            object folderOrLocation = MY_COMPUTER;
            if (documentsFolder != null)
                folderOrLocation = documentsFolder;

            if (String.IsNullOrEmpty(strGuid))
            {
                if (exploreLocation == ExploreLocation.MyComputer)
                    folderOrLocation = MY_COMPUTER;
                if ((exploreLocation == ExploreLocation.MyDocuments) && (documentsFolder != null))
                    folderOrLocation = documentsFolder;
                // The network view is never restored directly. The dialog falls back to documents
                // or My Computer and moves the checked button to match.
                if (exploreLocation == ExploreLocation.MyNetwork)
                {
                    UncheckLocationButtons();
                    if (documentsFolder != null)
                    {
                        folderOrLocation = documentsFolder;
                        btnMyDocs.Checked = true;
                    }
                    else
                    {
                        folderOrLocation = MY_COMPUTER;
                        btnMyComp.Checked = true;
                    }
                }
            }
            else
            {
                // A stored path is only used if the directory still exists. Otherwise the default
                // target picked above stays.
                DirectoryInfo dir = new DirectoryInfo(strGuid);
                if (dir.Exists)
                    folderOrLocation = dir;
            }

            FolderChanged(folderOrLocation, false); ;
        }

        #region Tree creation

        private void InitializeComboBoxItems()
        {
            // Binds the combo box to a new list copied from mainTreeItemsList, so later changes to
            // that source list do not change the combo box.
            finalTreeList = new System.Collections.ArrayList(this.mainTreeItemsList);

            this.cbTreeLocations.DataSource = this.finalTreeList;
        }

        #endregion

        /// <summary>
        /// Returns true only when it actually navigated. A linked report stored as a file opens the
        /// directory that holds the file, and other reports open their catalog parent unless the
        /// dialog is file-system only.
        /// </summary>
        private bool SelectFolderOfReport(IReport report)
        {
            if (report == null)
                return false;

            if (report is ILinkedReport)
            {
                ILinkedReport linkReport = report as ILinkedReport;
                if (linkReport.ReportLocation == ReportLocation.File)
                {
                    FileInfo file = new FileInfo(linkReport.FileFullPath);
                    FolderChanged(file.Directory, false);
                    return true;
                }
            }

            if (!bFileSystemOnly)
            {
                IFolder parentFolder = report.Parent;
                if (parentFolder == null)
                    return false;

                FolderChanged(parentFolder, false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Routes the work to the overload that matches the runtime type of the target. Whatever
        /// the outcome, including a null target, an unsupported type or an exception, the finally
        /// block still rebuilds the name list, view type and sort, and restores the cursor.
        /// </summary>
        private bool FillReportView(object parentFolder)
        {
            System.Windows.Forms.Cursor crs = Cursor.Current;

            try
            {
                tbDescription.Text = "";
                tbDescription.Enabled = false;
                lvReports.Items.Clear();
                cbName.Items.Clear();
                // Sorting is turned off while items are added so the list does not re-sort on each
                // insert. The finally block restores lastSortingOrder.
                lvReports.Sorting = SortOrder.None;

                if (parentFolder == null)
                    return false;


                if (parentFolder is IFolder)
                {
                    lvReports.SuspendLayout();
                    Cursor.Current = Cursors.WaitCursor;
                    // The description box is only enabled for catalog folders, since catalog
                    // report rows carry a Description column.
                    tbDescription.Enabled = true;
                    return FillReportView(parentFolder as IFolder);
                }

                if (parentFolder is DirectoryInfo)
                {
                    lvReports.SuspendLayout();
                    Cursor.Current = Cursors.WaitCursor;
                    return FillReportView(parentFolder as DirectoryInfo);
                }

                if (parentFolder is DriveInfo)
                {
                    lvReports.SuspendLayout();

                    Cursor.Current = Cursors.WaitCursor;
                    DriveInfo drive = parentFolder as DriveInfo;

                    // A drive that is not ready, such as an empty removable drive, is reported and
                    // leaves the list empty.
                    if (!drive.IsReady)
                    {
                        appContext.Messages.Error(Strings.Error_DriveUnavailable, drive.VolumeLabel, drive.Name);
                        return false;
                    }

                    // RootDirectory is a DirectoryInfo, so this call goes straight to the
                    // DirectoryInfo overload and not back through this dispatcher.
                    return FillReportView(drive.RootDirectory);
                }

                if (parentFolder is SharedComputerInfo)
                {
                    return FillReportView(parentFolder as SharedComputerInfo);
                }

                if (parentFolder is string)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string name = parentFolder as string;
                    if (name == MY_COMPUTER)
                    {
                        // The drive list is built on the first visit. Later visits add the items
                        // cached in listMyComputer instead of listing the drives again.
                        if (listMyComputer.Count < 1)
                        {
                            foreach (DriveInfo drive in DriveInfo.GetDrives())
                            {
                                AddDrive(drive);
                            }
                        }
                        else
                        {
                            foreach (ListViewItem lv in listMyComputer)
                            {
                                lvReports.Items.Add(lv);
                            }
                        }
                        return true;
                    }

                    if (name == MY_NETWORK)
                    {
                        lvReports.SuspendLayout();
                        Cursor.Current = Cursors.WaitCursor;
                        // The network is browsed only while listMyNetwork is empty. Otherwise the
                        // cached items are shown, so computers added to the network later do not
                        // appear.
                        if (listMyNetwork.Count < 1)
                        {                      
                            List<SharedComputerInfo> comps = this._netBrowser.GetNetworkComputers();
                            foreach (SharedComputerInfo scomp in comps)
                            {
                                AddNetworkComp(scomp);
                            }

                        }
                        else
                        {
                            foreach (ListViewItem lv in listMyNetwork)
                            {
                                lvReports.Items.Add(lv);
                            }
                        }
                        return true;
                    }
                    return false;
                }
                return false;

            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Restoring sorting and then calling SortOutReportView re-sorts the finished list
                // by the last chosen column.
                lvReports.Sorting = lastSortingOrder;

                FillReportNames();
                ChangeViewType(iViewType, false);

                lvReports.ResumeLayout();
                lvReports.PerformLayout();
                SortOutReportView(lastColumnIndexSort, false);

                Cursor.Current = crs;
            }
        }

        /// <summary>
        /// Lists subfolders before reports. An exception stops the fill and returns false, and the
        /// items already added stay in the list.
        /// </summary>
        private bool FillReportView(IFolder parentFolder)
        {
            try
            {
              foreach (IFolder folder in parentFolder.Folders)
              {
                AddFolderItem(folder);
              }

              foreach (IReport report in parentFolder.Reports)
              {
                  AddReportItem(report);
              }
              return true;
            }
            catch (Exception)
            {
                return false;
            }

        }




        /// <summary>
        /// Directories and files are listed in two separate passes, and hidden or system entries
        /// are skipped. An error on a single entry is ignored so the rest still show, but if the
        /// subdirectories cannot be listed at all, the method returns false before any files are
        /// listed.
        /// </summary>
        private bool FillReportView(DirectoryInfo parentFolder)
        {
          try
          {
              foreach (DirectoryInfo folder in parentFolder.GetDirectories())
              {
                  try
                  {
                      if ((folder.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden ||
                          (folder.Attributes & FileAttributes.System) == FileAttributes.System)
                          continue;

                      AddFolderItem(folder);
                  }
                  catch { }
              }
          }
          catch (Exception)
          {
            return false;
          }

          try
          {
              foreach (FileInfo file in parentFolder.GetFiles())
              {
                  try
                  {
                      if ((file.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden ||
                          (file.Attributes & FileAttributes.System) == FileAttributes.System)
                          continue;

                      AddReportItem(file);
                  }
                  catch { }
              }
          }
          catch(Exception)
          {
            return false;
          }
          return true;
        }

        /// <summary>
        /// Builds a UNC path from the computer name and share name, such as \\HOST\Share\ for the
        /// share Share on HOST, and lists only the shares that exist as directories.
        /// </summary>
        private bool FillReportView(SharedComputerInfo sharedComp)
        {
            try
            {
                foreach (SharedResourcesInfo sharedRes in sharedComp.SharedResources)
                {
                    string path = @"\\" + sharedComp.ComputerName + @"\" + sharedRes.SharedName + @"\";
                    DirectoryInfo di = new DirectoryInfo(path);
                    if (di.Exists)
                        AddFolderItem(di);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the name list from scratch so it matches the rows now in the view, and skips
        /// folders. Shortcut rows are tagged with ShortcutInfo and not FileInfo, so they are not
        /// included here.
        /// </summary>
        private void FillReportNames()
        {
            cbName.SuspendLayout();
            cbName.Items.Clear();
            foreach (ListViewItem lvi in lvReports.Items)
            {
                if ((lvi.Tag is IReport) || (lvi.Tag is FileInfo))
                {
                    cbName.Items.Add(lvi.Text);
                }
            }
            cbName.ResumeLayout();
        }

        #endregion

        #region Handling form Fields and States
        /// <summary>
        /// In save mode, the caption, default name and type list all come from the report type
        /// being saved.
        /// </summary>
        private void FillSaveAsFormFields(ReportType rt)
        {
            this.Text = GetFormCaption(rt);
            cbName.Text = GetDefaultReportName(rt);
            fillReportType(rt);
        }

        /// <summary>
        /// Both branches add eleven filter entries in the same order, so a given index means the
        /// same category either way. The two lists differ only in the newer Excel extensions. Index
        /// 0, all supported reports, is preselected.
        /// </summary>
        private void FillOpenFormFields()
        {
          this.Text = Strings.OpenReport;
          cbName.Text = "";
          cbType.SuspendLayout();
          cbType.Items.Clear();

          if (bSupportXL2k7Formats)
          {
            cbType.Items.Add(Strings.UIOpenSave_SupportedReports + "(*.xml,*.alv,*.dar,*.xls,*.xlsx,*.xlsm,*.xlt,*.xltx,*.xltm,*.csv,*.txt)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_AdHoc + "(*.xml)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_AleaView + "(*.alv)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_DataLinkAdHoc + "(*.dar)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_Formula + "(*.xls,*.xlsx,*.xlsm)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_Templates + "(*.xlt,*.xltx,*.xltm)");
            cbType.Items.Add(Strings.UIOpenSave_FormulaReport_xml + "(*.xml)");
            cbType.Items.Add(Strings.UIOpenSave_FormulaReport_csv + "(*.csv)");
            cbType.Items.Add(Strings.UIOpenSave_FormulaReport_txt + "(*.txt)");
            cbType.Items.Add(Strings.UIOpenSave_FormulaReport_backup + "(*.xlk)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_AllFiles + "(*.*)");   
          }
          else
          {
            cbType.Items.Add(Strings.UIOpenSave_SupportedReports + "(*.xml,*.alv,*.dar,*.xls,*.xlt)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_AdHoc + "(*.xml)");       
            cbType.Items.Add(Strings.UIOpenSave_ReportType_AleaView + "(*.alv)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_DataLinkAdHoc + "(*.dar)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_Formula + "(*.xls)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_Templates + "(*.xlt)");
            cbType.Items.Add(Strings.UIOpenSave_FormulaReport_xml + "(*.xml)");
            cbType.Items.Add(Strings.UIOpenSave_FormulaReport_csv + "(*.csv)");
            cbType.Items.Add(Strings.UIOpenSave_FormulaReport_txt + "(*.txt)");
            cbType.Items.Add(Strings.UIOpenSave_FormulaReport_backup + "(*.xlk)");
            cbType.Items.Add(Strings.UIOpenSave_ReportType_AllFiles + "(*.*)");
          }

          cbType.SelectedIndex = 0;
          cbType.ResumeLayout();
        }

        /// <summary>
        /// Keeps the back history as a bounded list in oldest-to-newest order. A location is
        /// skipped when it is null, equals the target or equals the newest entry. When the list is
        /// full the oldest entry is dropped. For example, with a limit of 3 and history A,B,C,
        /// adding D leaves B,C,D.
        /// </summary>
        private void FillPreviousFolders(object prevFolder, object newFolder)
        {
            // These comparisons test object references, so two DirectoryInfo objects for the same
            // path count as different locations.
            if (prevFolder != null && prevFolder != newFolder)
            {
                if (previousFolders.Count > 0)
                {
                    if (prevFolder != previousFolders.Last.Value)
                    {
                        if (previousFolders.Count >= OpenSaveAsDialog.STACK_SIZE)
                        {
                            previousFolders.RemoveFirst();
                        }
                        previousFolders.AddLast(prevFolder);
                        UpdateBackBtnList();
                    }
                }
                else
                {
                    previousFolders.AddLast(prevFolder);
                    UpdateBackBtnList();
                }
            }
        }

        /// <summary>
        /// Rebuilds the Back menu in history order. Each item carries its target in Tag and shares
        /// one click handler, and entries of any other type get no item.
        /// </summary>
        private void UpdateBackBtnList()
        {
            ddbtnBack.DropDownItems.Clear();
            System.Collections.IEnumerator enumerator = previousFolders.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                IFolder folder = null;
                DirectoryInfo dir = null;
                SharedComputerInfo comp = null;
                if ((folder = enumerator.Current as IFolder) != null)
                {
                    ToolStripItem item = ddbtnBack.DropDownItems.Add(folder.LocalizedName);
                    item.Tag = folder;
                    item.Click += new System.EventHandler(this.ddbtnBack_DropDownItemClick);
                }
                else if ((dir = enumerator.Current as DirectoryInfo) != null)
                {
                    ToolStripItem item = ddbtnBack.DropDownItems.Add(dir.Name);
                    item.Tag = dir;
                    item.Click += new System.EventHandler(this.ddbtnBack_DropDownItemClick);
                }
                else if (enumerator.Current as string == OpenSaveAsDialog.MY_COMPUTER)
                {
                    ToolStripItem item = ddbtnBack.DropDownItems.Add(btnMyComp.Text);
                    item.Tag = OpenSaveAsDialog.MY_COMPUTER;
                    item.Click += new System.EventHandler(this.ddbtnBack_DropDownItemClick);
                }
                else if (enumerator.Current as string == OpenSaveAsDialog.MY_NETWORK)
                {
                    ToolStripItem item = ddbtnBack.DropDownItems.Add(btnMyNet.Text);
                    item.Tag = OpenSaveAsDialog.MY_NETWORK;
                    item.Click += new System.EventHandler(this.ddbtnBack_DropDownItemClick);
                }
                else if ((comp = enumerator.Current as SharedComputerInfo) != null)
                {
                    ToolStripItem item = ddbtnBack.DropDownItems.Add(comp.ComputerName);
                    item.Tag = comp;
                    item.Click += new System.EventHandler(this.ddbtnBack_DropDownItemClick);
                }
            }
        }
        #endregion

        #region Openning, Saving
        /// <summary>
        /// Finds the catalog roots by FolderType, and if a type occurs twice, the last one wins. If
        /// a special folder cannot be resolved, the error is swallowed and the field stays null,
        /// which callers such as UpdateFormToLastLocation test for.
        /// </summary>
        private void GetMainFolders()
        {
            if (!bFileSystemOnly)
            {
                foreach (IFolder folder in reportCatalog.Folders)
                {
                    if (folder.FolderType == FolderTypeEnum.GlobalFolder)
                        globalFolder = folder;
                    if (folder.FolderType == FolderTypeEnum.UserFolder)
                        localFolder = folder;
                    if (folder.FolderType == FolderTypeEnum.TemplateFolder)
                        templatesFolder = folder;
                }
            }

            try
            {
                documentsFolder = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
                desktopFolder = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));

            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Public logic methods
        /// <summary>
        /// Returns null for a file that the type filter rejects, an invalid shortcut, or a file
        /// with no icon (a negative index). A .lnk file gets icon 120 or 121 depending on whether
        /// its target is local, and other files get their icon and type text from
        /// GetIconIndexFromFileInfo through the ref argument.
        /// </summary>
        private ListViewItem AddReportItem(FileInfo file)
        {
            ListViewItem lvs = null;

            int iImageIndex = -1;
            if (FilterFilesBycbTypeAndExtensionSelection(file) == true)
            {

              string text = "";
              bool isLinkFile = this.CompareStrings(file.Extension, ".lnk", false);
              OpenSaveAsDialog.ShortcutInfo shortcutInfo = null;
              if (isLinkFile)
              {
                shortcutInfo = new ShortcutInfo(file);
                if (shortcutInfo == null || !shortcutInfo.IsValid)
                {
                  return null;
                }

                text = Strings.UIOpenSave_ReportType_Link;
                iImageIndex = shortcutInfo.TargetIsLocal ? 120 : 121;

              }
              else
              {
                iImageIndex = GetIconIndexFromFileInfo(file, ref text);
              }

              if (iImageIndex > -1)
              {
                // Rows and names drop the extension, so "Sales.xls" is listed as "Sales". The full
                // path sits in the last column.
                string sNoExtName = Path.GetFileNameWithoutExtension(file.Name);

                cbName.Items.Add(sNoExtName);
                ListViewItem lvi = lvReports.Items.Add(sNoExtName, iImageIndex);
                lvi.Tag = isLinkFile ? shortcutInfo : file;
                lvi.Name = sNoExtName;

                ListViewItem.ListViewSubItem item;

                item = lvi.SubItems.Add(text);
                // Each sub-item's Tag holds its column number, 1 to 3, with the name in column 0.
                item.Tag = 1;

                item = lvi.SubItems.Add(file.LastWriteTime.ToString(currentCulture));
                item.Tag = 2;

                item = lvi.SubItems.Add(file.FullName);
                item.Tag = 3;

                lvs = lvi;
              }
            }

            return lvs;
        }

        /// <summary>
        /// Builds a catalog report row with the same column layout as file rows: type, then
        /// Description, then UniqueName. Returns null when the filter rejects the report or no icon
        /// index is found.
        /// </summary>
        private ListViewItem AddReportItem(IReport report)
        {
          ListViewItem item = null;
          if (FilterIReportsBycbTypeAndExtensionSelection(report) == true)
          {
              string strReportTypeString = "";
              int iImageIndex = GetIconIndexFromIReport(report, ref strReportTypeString);


              if (iImageIndex > -1)
              {
                cbName.Items.Add(report.LocalizedName);

                item = lvReports.Items.Add(report.LocalizedName, iImageIndex);
                item.Tag = report;
                item.Name = report.LocalizedName;

                ListViewItem.ListViewSubItem subItem = null;

                subItem = item.SubItems.Add(strReportTypeString);
                subItem.Tag = 1;

                subItem = item.SubItems.Add(report.Description);
                subItem.Tag = 2;

                subItem = item.SubItems.Add(report.UniqueName);
                subItem.Tag = 3;

              }
            

          }
          return item;
        }
        #endregion
        #endregion
            }
}
