/*
 * Handles the controls of the open/save dialog: a list view of reports, folders, directories,
 * drives, network computers and shortcuts, a tree view, a location combo box, text fields and
 * their context menus, plus helpers for names, captions, icons, mapped drives and saved settings.
 * Navigation from every source (Return, double click, tree selection, location combo, typed paths)
 * funnels into FolderChanged, which takes either an object or a path string. The click and key
 * handlers record the control or list cell they act on in selectedComponent, and the Copy, Paste
 * and sort menu items later read it. Layout state kept in appearanceType, splitterLoc and
 * lastSortingOrder is set here and written out by SaveSettings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using EltaNor.ObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using System.Drawing;
using QuateTo.Controls;
using QuateTo.Tools;
using EltaNor.SecurityObjectModel;
using AlnoLix.ObjectModel;
using System.Security.Permissions;
using EltaNor.Common;
using EltaNor.ObjectProperties;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tree;
using EltaNor.Forms.Resources;
using Agora.CommonUI;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Management;
using QuaneRaControls;
using SortOrder = System.Windows.Forms.SortOrder;

namespace EltaNor.Forms
{
    public partial class OpenSaveAsDialog : Form
    {

		#region Controls
		/// <summary>
		/// Key pressed event handler for files&folders view of Open/Save dialog 
		/// </summary>
		private void lvReports_KeyPressedOpen(object sender, KeyEventArgs e)
        {
            // Return on a container-like tag navigates into it; any other tag is treated as a
            // document to open, through the same path a double click takes.
            if (e.KeyCode == Keys.Return)
            {
                ListViewItem item = SelectedItem;
                if (item != null)
                {
                    // This list of navigable tag types must stay in step with the one in
                    // lvReportsItem_DoubleClickOpen, or the key and the mouse would behave
                    // differently for a new tag type.
                    if (item.Tag is IFolder || item.Tag is DirectoryInfo || item.Tag is DriveInfo || item.Tag is SharedNetwork.SharedComputerInfo || item.Tag is ShortcutInfo)
                        FolderChanged(item.Tag, false);
                    else
                    {
                        // The item's Name, not its Text, fills the name box;
                        // lvReportsItem_LabelChanged keeps both equal after a rename.
                        cbName.Text = item.Name;
                        // btnOpen_Click is called directly with null sender and arguments.
                        btnOpen_Click(null, null);
                    }

                }
            }//if (e.KeyCode == Keys.Return)
            else if (e.KeyCode == Keys.Apps)
            {
                // The Apps key rebuilds the menu state each time: items start disabled and the
                // sort marks mirror lastSortingOrder.
                cmiCopy.Enabled = false;
                cmiPaste.Enabled = false;
                cmiFullPathCopy.Enabled = false;
                cmiAscending.Checked = (lastSortingOrder == SortOrder.Ascending);
                cmiDescending.Checked = (lastSortingOrder == SortOrder.Descending);
                // selectedComponent is not changed on this path, so Copy acts on whatever it last
                // held and falls back to SelectedItem only when it holds none of the types
                // cmiCopy_Click handles.
                if (SelectedItem != null)
                {
                    mainContextMenu.Show(this.PointToScreen(SelectedItem.Position));
                    cmiFullPathCopy.Enabled = true;
                    cmiCopy.Enabled = true;
                }
            }
        }
		
		/// <summary>
		/// Double click event handler for files&folders view of Open/Save dialog 
		/// </summary>
        private void lvReportsItem_DoubleClickOpen(object sender, EventArgs e)
        {
			 ListViewItem item = SelectedItem;
			 if (item != null)
			{
				// Like the Return key handler, a double click also navigates into
				// SharedNetwork.SharedComputerInfo items.
				if (item.Tag is IFolder || item.Tag is DirectoryInfo || item.Tag is DriveInfo || item.Tag is SharedNetwork.SharedComputerInfo || item.Tag is ShortcutInfo)
					FolderChanged(item.Tag, false);
				else
				{
					cbName.Text = item.Name;
					btnOpen_Click(null, null);
				}
			}
        }
		
		/// <summary>
		/// Mouse click event handler for files&folders view of Open/Save dialog 
		/// </summary>
		private void lvReports_MouseClick(object sender, MouseEventArgs e)
        {
            // A click of any button resets the menu items; only a right click goes on to show the
            // menu and enable them.
            cmiCopy.Enabled = false;
            cmiPaste.Enabled = false;
            cmiFullPathCopy.Enabled = false;

            cmiAscending.Checked = (lastSortingOrder == SortOrder.Ascending);
            cmiDescending.Checked = (lastSortingOrder == SortOrder.Descending);
            if (e.Button == MouseButtons.Right)
            {
                mainContextMenu.Show(Cursor.Position);
                // The item and cell under the pointer are looked up from the click coordinates, so
                // Copy later copies exactly the clicked column's text.
                ListViewItem item = lvReports.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    cmiFullPathCopy.Enabled = true;
                    selectedComponent = item.GetSubItemAt(e.X, e.Y);


                }
                else
                {
                    // Clicking empty space clears selectedComponent, so Copy and Paste do nothing
                    // for that menu.
                    selectedComponent = null;
                }
					// Because selectedComponent is null whenever item is null, Copy is enabled
					// exactly when the click hit an item.
					cmiCopy.Enabled = ((item != null)
                                       || ((selectedComponent != null)
                                           && (!String.IsNullOrEmpty((selectedComponent as ListViewItem.ListViewSubItem).Text))));
            }

        }
		
		/// <summary>
		/// Mouse click event handler for Copy file or folder menu item 
		/// </summary>
		private void cmiCopy_Click(object sender, EventArgs e)
        {
			// Targets are tried in a fixed order: a list view cell, a text box, a combo box, and
			// only then the selected list item's text.
			if (selectedComponent is ListViewItem.ListViewSubItem)
			{
				ListViewItem.ListViewSubItem item = selectedComponent as ListViewItem.ListViewSubItem;
				// Setting the clipboard is skipped when it already holds the same text.
				if (Clipboard.GetText() == item.Text) return;
				Clipboard.SetText(item.Text);
				return;
			}
            if (selectedComponent is TextBox)
            {
                TextBox t = selectedComponent as TextBox;
                if (String.IsNullOrEmpty(t.Text)) return;
                Clipboard.SetText(t.Text);
                return;
            }
            if (selectedComponent is ComboBox)
            {
                ComboBox c = selectedComponent as ComboBox;
                if (String.IsNullOrEmpty(c.Text)) return;
                Clipboard.SetText(c.Text);
                return;
            }

            ListViewItem item1 = SelectedItem;
            if (item1 != null)
            {
                // An empty name or one already on the clipboard leaves the clipboard untouched.
                if (String.IsNullOrEmpty(item1.Text) || Clipboard.GetText() == item1.Text) return;
                Clipboard.SetText(item1.Text);
            }
        }
		
		/// <summary>
		/// Mouse click event handler for Full Copy Path file or folder menu item
		/// </summary>
        private void cmiFullPathCopy_Click(object sender, EventArgs e)
        {
            // The path depends on the tag type; for example a network computer whose host name is
            // srv1 yields \\srv1\. Tags of other types, such as ShortcutInfo, leave the path empty
            // and nothing is copied.
            ListViewItem item = SelectedItem;
            if (item != null)
            {
                string path = "";
                if (item.Tag is IFolder)
                    path = (item.Tag as IFolder).UniquePath;
                else if (item.Tag is DirectoryInfo)
                    path = (item.Tag as DirectoryInfo).FullName;
                else if (item.Tag is DriveInfo)
                    path = (item.Tag as DriveInfo).RootDirectory.FullName;
                else if (item.Tag is SharedNetwork.SharedComputerInfo)
                    path = "\\\\" + (item.Tag as SharedNetwork.SharedComputerInfo).HostEntry.HostName + @"\";
                else if (item.Tag is IReport)
                {
                    path = (item.Tag as IReport).UniquePath;
                }
                else if (item.Tag is System.IO.FileInfo)
                {
                    path = (item.Tag as System.IO.FileInfo).FullName;
                }
                // CompareStrings decides whether the clipboard already holds this path; if so, or
                // if no path was found, the clipboard is left as is.
                if (String.IsNullOrEmpty(path) || CompareStrings(Clipboard.GetText(), path, false)) return;
                Clipboard.SetText(path);
            }

        }
		
		/// <summary>
		/// Mouse click event handler for Paste file or folder menu item 
		/// </summary>
		private void cmiPaste_Click(object sender, EventArgs e)
        {
            // Paste only writes into a text box or combo box held in selectedComponent, which
            // updateContextMenuButtons sets; when a list view cell or nothing is held, the click
            // has no effect.
            if (String.IsNullOrEmpty(Clipboard.GetText())) return;
            if (selectedComponent is TextBox)
            {
                TextBox textBox = selectedComponent as TextBox;
                textBox.Text = Clipboard.GetText();
            }
            else if(selectedComponent is ComboBox)
            {
                ComboBox cmbBox = selectedComponent as ComboBox;
                cmbBox.Text = Clipboard.GetText();
            }
        }

		
		/// <summary>
		/// Mouse click event handler for Sort Ascending file or folder menu item 
		/// </summary>
		private void cmiAscending_Click(object sender, EventArgs e)
        {
            // Both sort items pass the current selectedComponent and the wanted order to
            // cmiSortClick.
            cmiSortClick(selectedComponent, SortOrder.Ascending);

        }
		
		/// <summary>
		/// Mouse click event handler for Sort Descending file or folder menu item 
		/// </summary>
		private void cmiDescending_Click(object sender, EventArgs e)
        {
            cmiSortClick(selectedComponent, SortOrder.Descending);
        }

		/// <summary>
		/// Label changed event handler for rename file or folder
		/// </summary>
        private void lvReportsItem_LabelChanged(object sender, LabelEditEventArgs e)
        {

            // A null, empty or whitespace-only label is ignored, leaving the item and the stored
            // object unchanged.
            if (String.IsNullOrEmpty(e.Label) || e.Label.Trim().Length == 0) return;
            string sNewName = e.Label;
            // ValidateName turns characters not allowed in file names into underscores, so "a/b"
            // becomes "a_b".
            sNewName = ValidateName(sNewName);

            // The renamed item is taken from the list view's FocusedItem, not from e.Item.
            ListViewItem eItem = (sender as ListView).FocusedItem;
            if (eItem != null)
            {
                // An unchanged name returns early so RenameItem is not called needlessly.
                if (eItem.Text == sNewName) return;
                eItem.Text = sNewName;
                // Text and Name are both set so later lookups by Name, such as filling the name
                // box, see the new name.
                eItem.Name = sNewName;
                RenameItem(eItem.Tag, sNewName);
                // Only documents (files and reports) copy the new name into the name box; renaming
                // a folder leaves it alone.
                if (eItem.Tag is FileInfo || eItem.Tag is IReport)
                    cbName.Text = sNewName;
            }
        }
		
		/// <summary>
		/// Selection changed event handler for files&folders view 
		/// </summary>
		private void lvReportsItem_SelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The detail fields are filled by tag type. A report with no parent gets a path built
            // from the root prefix, so a report named Sales shows as &:\Sales.
            ListViewItem item = SelectedItem;
            if (item != null)
            {
				if (item.Tag is IReport)
				{
					IReport report = item.Tag as IReport;
					cbName.Text = item.Name;
					tbDescription.Text = report.Description;
					tbLocationPath.Text = (report.Parent != null) ? report.Parent.LocalizedPath + report.LocalizedName : @"&:\" + report.LocalizedName;
				}
                else if (item.Tag is IFolder)
				{
					IFolder folder = item.Tag as IFolder;
					tbDescription.Text = folder.Description;
					tbLocationPath.Text = folder.LocalizedPath;
				}
                else if (item.Tag is FileInfo)
                {
                    cbName.Text = item.Name;
                    tbLocationPath.Text = (item.Tag as FileInfo).FullName;
                }
                else if (item.Tag is DirectoryInfo)
                {
                    tbLocationPath.Text = (item.Tag as DirectoryInfo).FullName;
                }
            }
            // Button states are refreshed even when the selection is now empty.
            UpdateButtonStates();
        }
		
		/// <summary>
		/// Click event handler for column 
		/// </summary>
        private void lvReports_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The clicked column's index is the sort key; the columns are refreshed afterwards.
            SortOutReportView(e.Column, true);
            UpdateColumnsInView();
        }

		/// <summary>
		/// Selection changed event handler for files extenstion combobox
		/// </summary>
        private void cbType_SelectionChanged(object sender, EventArgs e)
        {
            // The extension filter is rebuilt from the type combo, and the view is refilled only
            // when a folder is already selected.
            extenstions = GetAvailableExtenstionsFromcbType();
            if (selectedFolder != null)
            {
                FillReportView(selectedFolder);
            }
        }
		#endregion

		#region General functions
		
		/// <summary>
		/// Key down event handler for description textbox 
		/// when modify description of folder (document)
		/// </summary>
		private void tbDescription_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Return saves the description only when the object's permission flags include the
            // Modify bit.
            if (e.KeyCode == Keys.Return)
            {
                if (SelectedItem != null)
                {
                    if (SelectedItem.Tag is IFolder)
                    {
                        IFolder folder = SelectedItem.Tag as IFolder;
                        if ((folder.Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
                        {
                            folder.Description = tbDescription.Text;
                            folder.Update();
                        }
                    }
                    else if (SelectedItem.Tag is IReport)
                    {
                        IReport report = SelectedItem.Tag as IReport;
                        if ((report.Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
                        {
                            // An opened report's description cannot be changed: the user is told,
                            // the box is cleared and nothing is saved.
                            if (report.IsOpened)
                            {
                                appContext.Messages.Information(Resources.Strings.Msg_UIOpenSave_CannotChangeDescription);
                                tbDescription.Text = "";
                                lvReports.Focus();
                                return;
                            }
                            report.Description = tbDescription.Text;
                            report.Update();
                        }
                    }
                    // The third column of the selected item shows the new text; this also runs
                    // when the permission check skipped the save.
                    SelectedItem.SubItems[2].Text = tbDescription.Text;
                    lvReports.Focus();
                }
            }//if(e.KeyCode == Keys.Return)
            else if (e.KeyCode == Keys.Apps)
            {
                updateContextMenuButtons(sender);
            }
        }
		
		/// <summary>
		/// Check state changed event for backup report checkbox 
		/// </summary>
		private void checkDefault_CheckStateChanged(object sender, EventArgs e)
        {
            // Without a _cube the checkbox only records CreateBackup; with one, checking it
            // disables the dialog's components and unchecking re-enables them and refreshes the
            // dialog.
            if (_cube == null)
            {
                CreateBackup = (sender as CheckBox).Checked;
                return;
            }
            if ((sender as CheckBox).Checked)
            {
                EnableAllComponents(false);
            }
            else
            {
                EnableAllComponents(true);
                RefreshDialog(false);
            }
        }
		
		/// <summary>
		/// Mouse click event handler for show on right click
		/// change layout type dialog context menu
		/// </summary>
		private void vToolstrip_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                appearanceContextMenu.Show(Cursor.Position);
            }
        }
		
		/// <summary>
		/// Mouse click event handler for change layout type dialog context menu
		/// small icons menu item 
		/// </summary>
		private void cmiAppearSmall_click(object sender, EventArgs e)
        {
            // The chosen layout is stored in appearanceType, which SaveSettings later persists,
            // before the change is applied.
            appearanceType = AppearanceType.SmallIcons;
            OnChangedAppearance();
        }
		
		/// <summary>
		/// Mouse click event handler for change layout type dialog context menu
		/// larger icons menu item 
		/// </summary>
		private void cmiAppearLarge_click(object sender, EventArgs e)
        {
            appearanceType = AppearanceType.LargeIcons;
            OnChangedAppearance();
        }
		
		/// <summary>
		/// Mouse click event handler for change layout type dialog context menu
		/// Tree view layout menu item 
		/// </summary>
        private void cmiAppearTree_click(object sender, EventArgs e)
        {
            appearanceType = AppearanceType.Tree;
            OnChangedAppearance();
        }

		#region SplitContainer
		/// <summary>
		/// Saves new location
		/// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The splitter position is remembered only in tree layout, matching SaveSettings,
            // which writes it only in that layout.
            if (appearanceType == AppearanceType.Tree)
                splitterLoc = e.SplitX;
            lvReports.Focus();
        }
		#endregion
		
		#region Tree
		
		/// <summary>
		/// Mouse click event handler for clicking tree node of tree view
		/// </summary>
		private void treeNode_Clicked(object sender, ListControlEventArgs args)
        {
            // A click on the root (level 0) rebuilds the main tree items; any other node toggles
            // open or closed.
            if (args.Node.Level == 0)
            {
                FillMainItemsInTreeStructures();
            }
            else
            {
                args.Node.Opened = !args.Node.Opened;
            }
        }
		
		/// <summary>
		/// Double click event handler for double clicking tree node of tree view
		/// </summary>
        private void treeNode_DoubleClicked(object sender, ListControlEventArgs args)
        {
           
        }
		
		/// <summary>
		/// Expanding event handler for expanding tree node of tree view
		/// </summary>
		private void treeNode_Expanding(object sender, ListControlCancelEventArgs args)
        {
            // Root nodes are not filled on expand; deeper nodes are filled on demand through
            // FillTreeNode.
            if (args.Node.Level == 0)
                return;
            FillTreeNode(args.Node, true);
        }
		
		/// <summary>
		/// Closing event handler for as expanded closing tree node of tree view
		/// </summary>
        private void treeNode_Closing(object sender, ListControlCancelEventArgs args)
        {
            // Closing the root is ignored; other nodes are marked closed.
            if (args.Node.Level == 0)
                return;
            args.Node.Opened = false;
        }

		
		/// <summary>
		/// Selection event handler for selectining tree node of tree view
		/// </summary>
		private void treeNode_Selected(object sender, ListControlEventArgs args)
        {
            // Selecting a tree node navigates to the object stored in its UserData.
            FolderChanged(args.Node.UserData, false);
        }
		#endregion
		
		#region TreeLocation
		
		/// <summary>
		/// Measuring event handler for measuring tree items in combobox 
		/// </summary>
		private void cbTreeLocations_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Every entry of the location combo gets the same fixed size: STACK_SIZE high and 360
            // wide.
            e.ItemHeight = STACK_SIZE;
            e.ItemWidth = 360;
        }
		
		/// <summary>
		/// Draw item event handler for draw item in files path text box
		/// </summary>
		private void cbTreeLocations_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The defaults cover an empty list: no text, level 0 and the first folder icon.
            string sText = "";
            int nLevel = 0;
            Image image = lvbTreeLocations.IconImageList.Images[folderIconList[0]];
            ComboBox cb = sender as ComboBox;
            ComboBox.ObjectCollection items = cb.Items;
            bool bHighLighted = false;
			int hlItem = -1;
            if (items.Count > 0)
            {
                // Entries that are not tree nodes are not drawn at all.
                ITreeNode tn = items[e.Index] as ITreeNode;
                if (tn == null)
                    return;
                sText = tn.Text;
                nLevel = tn.Level;
                if (tn.UserData is IFolder)
                {
					// An IFolder entry is marked as current only when it is the same instance as
					// SelectedFolder.
					if ((tn.UserData as IFolder) == SelectedFolder)
                    {
                        hlItem = e.Index;
                        bHighLighted = true;
                    }
                }
                else if (tn.UserData is DirectoryInfo)
                {
                    if (SelectedDirectory != null && (tn.UserData as DirectoryInfo).FullName == SelectedDirectory.FullName)
                    {
                        hlItem = e.Index;
                        bHighLighted = true;
                    }

                }
                else if (tn.UserData is DriveInfo)
                {
                    // A drive always gets the highlighted image, but its row is filled as current
                    // only when the selected directory is that drive's root.
                    bHighLighted = true;
                    if (SelectedDirectory != null && (tn.UserData as DriveInfo).RootDirectory.FullName == SelectedDirectory.FullName)
                    {
                        hlItem = e.Index;
                    }
                }
                else if (tn.UserData as string == MY_COMPUTER)
                {
                    if (selectedFolder as string == MY_COMPUTER)
                    {
                        hlItem = e.Index;
                        bHighLighted = true;
                    }
                }
                else if (tn.UserData as string == MY_NETWORK)
                {
                    if (selectedFolder as string == MY_NETWORK)
                    {
                        hlItem = e.Index;
                        bHighLighted = true;
                    }

                }
                // The icon reflects the entry's type and whether it counts as highlighted.
                image = GetImageForLocation(tn.UserData, bHighLighted);
            }

            e.DrawBackground();
            // Indentation grows by 10 pixels per level: at level 2 the icon starts at x=21 and the
            // text at x=38, and the text width shrinks by the same indent plus STACK_SIZE.
            Rectangle r = new Rectangle(18 + 10 * nLevel, e.Bounds.Top + 1, e.Bounds.Width - (STACK_SIZE + 10 * nLevel), e.Bounds.Height - 2);
            // The highlight rectangle extends one pixel beyond the text rectangle on each side.
            Rectangle rhl = new Rectangle(r.X - 1, r.Y - 1, r.Width + 2, r.Height + 2);
            Rectangle rImage = new Rectangle(1 + 10 * nLevel, e.Bounds.Top + 1, 16, 16);
            System.Drawing.Font font = new System.Drawing.Font(Control.DefaultFont.FontFamily, 8.5f, FontStyle.Regular);
            // Highlight text colour is used for hot, selected or current-location rows so it stays
            // readable on the highlight fill.
            Brush brush = (((e.State & DrawItemState.HotLight) == DrawItemState.HotLight) || ((e.State & DrawItemState.Selected) == DrawItemState.Selected) || (hlItem == e.Index)) ? SystemBrushes.HighlightText : SystemBrushes.WindowText;

            e.Graphics.DrawImage(image, rImage);
            // Only the current-location row gets a filled highlight behind its text; the text
            // itself is drawn the same way in both branches.
            if (hlItem == e.Index)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, rhl);
                e.Graphics.DrawString(sText, font, brush, r);
            }
            else
            {
                e.Graphics.DrawString(sText, font, brush, r);
            }
            e.DrawFocusRectangle();
        }
	
		/// <summary>
		/// Data source changed event handler for location combobox
		/// </summary>
		private void cbTreeLocations_DataSourceChanged(object sender, EventArgs e)
        {

        }
		
		/// <summary>
		/// Show event handler for showing files path text box
		/// </summary>
		private void cbTreeLocations_OnDropDownOpened(object sender, EventArgs e)
        {


        }
		
		/// <summary>
		/// Mouse wheel event handler for rolling files path text box
		/// </summary>
		private void cbTreeLocations_MouseWheelMoved(object sender, MouseEventArgs e)
        {
			
        }
		
		/// <summary>
		/// Closing event handler for showing files path text box
		/// </summary>
		private void cbTreeLocations_OnDropDownClosed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Choosing an entry navigates to its UserData, except for nodes whose ID is 0.
        /// </summary>
        private void cbTreeLocations_SelectionChanged(object sender, EventArgs e)
        {
            ITreeNode tn = (sender as ComboBox).SelectedItem as ITreeNode;
            if (tn != null && tn.ID != 0)
            {
                FolderChanged(tn.UserData, false);
            }
        }
		/// <summary>
		/// Key down event handler for combobox header in files path text box  
		/// </summary>
		private void cbTreeLocationsTextBox_TextConfirmed(object sender, KeyEventArgs e)
        {
            // The typed location is trimmed and passed as a plain string, then focus returns to
            // the list view.
            if (e.KeyCode == Keys.Return)
            {
                string sLocation = cbTreeLocationsTextBox.Text.Trim();
                FolderChanged(sLocation, false);
                lvReports.Focus();
            }
        }

		
		/// <summary>
		/// Enter event handler for in files path text box header 
		/// </summary>
        private void cbTreeLocationsTextBox_Entered(object sender, EventArgs e)
        {

        }

        /// <summary>
		/// Text changed event handler for setting layout in tree item
		/// </summary>
		private void cbTreeLocationsTextBox_TextChanged(object sender, EventArgs e)
        {

        }
		#endregion
		
		#region Context menu items events processing
		#region Context menu for texts
		
		/// <summary>
		/// Mouse click event handler for context menu for text boxes:
		/// 1) name
		/// 2) path 
		/// 3) description
		/// </summary>
		private void TextFields_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click on a name, path or description field prepares the shared context menu
            // for that field.
            if (e.Button == MouseButtons.Right)
            {
                updateContextMenuButtons(sender);
                
            }
        }
		
		/// <summary>
		/// Key down event handler for context menu for text boxes:
		/// 1) name
		/// 2) path 
		/// 3) description
		/// </summary>
		private void TextFields_KeyPressed(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Apps)
            {
                updateContextMenuButtons(sender);
            }
        }
        
       
		/// <summary>
		/// Key down event handler for path text box
		/// </summary>
		private void tbLocationPath_TextConfirmed(object sender, KeyEventArgs e)
        {
            // Works like the location combo's text box: the trimmed path is passed to
            // FolderChanged and focus returns to the list view.
            if (e.KeyCode == Keys.Return)
            {
                string sLocation = tbLocationPath.Text.Trim();
                FolderChanged(sLocation, false);
                lvReports.Focus();
            }
        }

        #endregion

        /// <summary>
        /// Resets the menu items, then focuses the text control, selects all of its text and stores
        /// it in selectedComponent so Copy and Paste act on it. It does not show the menu itself.
        /// </summary>
        private void updateContextMenuButtons(object sender)
        {
            cmiCopy.Enabled = false;
            cmiPaste.Enabled = false;
            cmiFullPathCopy.Enabled = false;
            if (sender is TextBox)
            {
                TextBox textBox = sender as TextBox;
                if (textBox != null)
                {
                    textBox.Focus();
                    textBox.SelectAll();
                    UpdateButtonStates();

                    selectedComponent = textBox;
                    // Copy is enabled only when the text box has text.
                    cmiCopy.Enabled = !(String.IsNullOrEmpty(textBox.Text));
                }//if (sender is TextBox)
            }
            else if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    cb.Focus();
                    cb.SelectAll();
                    UpdateButtonStates();
                    selectedComponent = cb;
                    cmiCopy.Enabled = !(String.IsNullOrEmpty(cb.Text));
                }//if (sender is ComboBox)
            }
            // Paste depends only on whether the clipboard holds text, whatever the sender.
            cmiPaste.Enabled = !(String.IsNullOrEmpty(Clipboard.GetText()));

        }

        #region Event - OnResize/End
		
		/// <summary>
		/// Resize event handler for main window
		/// </summary>
		private void mainwindow_OnResize(object sender, EventArgs e)
        {
        }
		
		/// <summary>
		/// Resizeend event handler for main window
		/// </summary>
		private void mainwindow_OnResizeEnd(object sender, EventArgs e)
        {
            // When the two panels together are wider than the window, the left panel is shrunk:
            // for a window 800 wide, a left panel of 500 and a details panel of 400, the splitter
            // moves to 800-400-12 = 388, or to Panel1MinSize if that is larger.
            int wndWidth, pnlWidth, detailsPanelWidth;
            wndWidth = this.Size.Width;
            pnlWidth = splitContainer1.Panel1.Size.Width;
            detailsPanelWidth = splitContainer1.Panel2.Size.Width;
            if (pnlWidth + detailsPanelWidth > wndWidth)
            {
                splitContainer1.SplitterDistance = (wndWidth - detailsPanelWidth - 12) > splitContainer1.Panel1MinSize ? (wndWidth - detailsPanelWidth - 12) : splitContainer1.Panel1MinSize;
            }
            // splitterLoc is refreshed after every resize, whatever the layout.
            splitterLoc = splitContainer1.SplitterDistance;
        }
        #endregion
       #endregion
       #endregion

		#region OpenSaveAsDialog - Misc
		/// <summary>
		/// Return mounted shares folder
		/// </summary>
		private IDictionary<string, string> GetMappedLocations()
        {
            // The result is cached: only the first call queries WMI, and later calls return the
            // same dictionary.
            if (_mapSharedFolders != null) return _mapSharedFolders;
            _mapSharedFolders = new Dictionary<string, string>();

            String drive = "";
            String sharedfolder = "";
            String computerName = "";
            String[] spl = null;
            String strTmp = "";
            String strFullPath = "";
            ManagementClass networkFolders = new ManagementClass("Win32_NetworkConnection");
            ManagementObjectCollection networkFolders_Collect = networkFolders.GetInstances();

            try
            {
                ManagementObjectCollection.ManagementObjectEnumerator networkFolders_Enum = networkFolders_Collect.GetEnumerator();
                networkFolders_Enum.Reset();
                while (networkFolders_Enum.MoveNext())
                {
                    ManagementBaseObject networks_Instance = networkFolders_Enum.Current;
                    // Connections with no local drive letter are skipped, so only mapped drives
                    // are listed.
                    drive = Convert.ToString(networks_Instance.GetPropertyValue("LocalName")).Trim();
                    if (String.IsNullOrEmpty(drive)) continue;
                    strFullPath = drive + "\\";
                    // For a connection named \\server\share mapped to Z:, the parts are server and
                    // share, the share name is share, the computer part is \\server, and the entry
                    // "Z:\" maps to "share (\\server) (Z:)".
                    spl = networks_Instance.GetPropertyValue("Name").ToString().Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                    if ((spl != null) && (spl.Length >= 1))
                    {
                        sharedfolder = spl[spl.Length - 1].Replace(String.Format("({0})", drive), "").Trim();
                        computerName = networks_Instance.GetPropertyValue("Name").ToString().Replace("\\" + spl[spl.Length - 1], "").Trim();
                        strTmp = String.Format("{0} ({1}) ({2})", sharedfolder, computerName, drive);

                        // The first connection seen for a drive key wins; later duplicates are
                        // dropped.
                        if (!string.IsNullOrEmpty(strTmp) && !_mapSharedFolders.ContainsKey(strFullPath))
                            _mapSharedFolders.Add(strFullPath, strTmp);
                    }
                }
            }
            catch
            {
                // There is no shared folders
            }

            // An exception while enumerating ends the scan, and the entries gathered so far stay
            // cached.
            return _mapSharedFolders;
        }

		/// <summary>
		/// Validation assigned name 
		/// </summary>
        private string ValidateName(string sNewName)
        {
            // Null, empty or space-only names fall back to the default name for the current
            // reportType.
            if (string.IsNullOrEmpty(sNewName)) return GetDefaultReportName(reportType);
            // Only leading spaces are removed; trailing spaces and other whitespace stay.
            sNewName = sNewName.TrimStart(new char[] { ' ' });
            if (sNewName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length < 1) return GetDefaultReportName(reportType);
            // Each character the platform forbids in file names is replaced by an underscore.
            char[] chars = System.IO.Path.GetInvalidFileNameChars();
            foreach (char ch in chars)
                sNewName = sNewName.Replace(ch, '_');

            if (sNewName.StartsWith("&:"))
            {
                sNewName = "_" + sNewName.TrimStart("&:".ToCharArray());
            }

            return sNewName;
        }
		
		/// <summary>
		/// Return default name for report type
		/// </summary>
		private string GetDefaultReportName(ReportType rt)
        {
            // Each known report type maps to its localized default name; any other type gets the
            // unsupported-type text.
            switch (rt)
            {
                case ReportType.Query:
                    return Resources.Strings.UIOpenSave_ReportType_AdHoc;
                case ReportType.OlapReport:
                    return Resources.Strings.UIOpenSave_ReportType_DataLinkAdHoc;
                case ReportType.AleaView:
                    return Resources.Strings.UIOpenSave_ReportType_AleaView;
                case ReportType.Formula:
                    return Resources.Strings.UIOpenSave_ReportType_Formula;
                default:
                    return Resources.Strings.UIOpenSave_ReportType_Unsupported;
            }
        }
		
		/// <summary>
		/// Return form caption for report type
		/// </summary>
		private string GetFormCaption(ReportType rt)
        {
            // Report types without a caption of their own get an empty caption.
            switch (rt)
            {
                case ReportType.Query:
                    return Resources.Strings.Title_SaveAs_Adhoc;
                case ReportType.OlapReport:
                    return Resources.Strings.Title_SaveAs_DataLinkAdhoc;
                case ReportType.AleaView:
                    return Resources.Strings.Title_SaveAs_AleaAdhoc;
                case ReportType.Formula:
                    return Resources.Strings.Title_SaveAs_Excel;
                default:
                    return "";
            }
        }
		
		/// <summary>
		/// Setting buttons icons for files&folders view dialog
		/// </summary>
		private void SetButtonIcons(bool bPlainFolders)
        {
            // The toolbar icons come from the shared ImageManager; the location buttons also pass
            // its ColorDepth.
            btnNewFolder.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.FolderAdd16);
            btnDelete.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.ReportDelete16);
            ddbtnView.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.ToolsTableOptions16);
            btnRefresh.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.ReportHighlightActive16);
            ddbtnBack.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.BackLooked16);
            btnLevelUp.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.Back16);
            btnGlobal.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.Folder16, EltaNor.Controls.ImageManager.Singleton.ColorDepth);
            // The Local and Templates buttons are shown and given icons only when plain folders
            // are used; otherwise they are hidden.
            if (!bPlainFolders)
            {
                btnLocal.Visible = false;
                btnTemplates.Visible = false;
            }
            else
            {
                btnLocal.Visible = true;
                btnLocal.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.FolderLocal16, EltaNor.Controls.ImageManager.Singleton.ColorDepth);
                btnTemplates.Visible = true;
                btnTemplates.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.Report16, EltaNor.Controls.ImageManager.Singleton.ColorDepth);
            }
            btnMyComp.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.MyComputer16, EltaNor.Controls.ImageManager.Singleton.ColorDepth);
            btnMyDocs.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.MyDocuments16, EltaNor.Controls.ImageManager.Singleton.ColorDepth);
            btnMyNet.Image = EltaNor.Controls.ImageManager.Singleton.GetImage(Common.Images.NetworkNeighbor16, EltaNor.Controls.ImageManager.Singleton.ColorDepth);
        }
		
		/// <summary>
		/// Save registry key values
		/// </summary>
		private void SaveSettings()
        {
            // Every setting is written as a named value under rkGeneral, starting with the list
            // view type.
            rkGeneral.SetValue(listViewType, iViewType);
            IFolder folder = SelectedFolder;
            DirectoryInfo directory = SelectedDirectory;
            // Database folder locations store the folder ID; My Computer, My Network and My
            // Documents store the directory's full path; any other case stores an empty string.
            if (folder != null && (exploreLocation == ExploreLocation.GlobalFolder || exploreLocation == ExploreLocation.LocalFolder || exploreLocation == ExploreLocation.TemplatesFolder))
                rkGeneral.SetValue(selectedFolderUID, folder.ID.ToString());
            else if (directory != null && (exploreLocation == ExploreLocation.MyComputer || exploreLocation == ExploreLocation.MyNetwork || exploreLocation == ExploreLocation.MyDocuments))
                rkGeneral.SetValue(selectedFolderUID, directory.FullName);
            else
                rkGeneral.SetValue(selectedFolderUID, "");
            // The location is not written while browsing the network, so the previously saved
            // location is kept.
            if (exploreLocation != ExploreLocation.MyNetwork)
                rkGeneral.SetValue(selectedLocation, (int)exploreLocation);
            rkGeneral.SetValue(selectedAppearance, (int)appearanceType);
            if (appearanceType == AppearanceType.Tree)
                rkGeneral.SetValue(splitterLocation, splitterLoc);
            // Exactly four column widths are saved, so columnsRealWidth must hold at least four
            // entries.
            rkGeneral.SetValue(column0Width, columnsRealWidth[0]);
            rkGeneral.SetValue(column1Width, columnsRealWidth[1]);
            rkGeneral.SetValue(column2Width, columnsRealWidth[2]);
            rkGeneral.SetValue(column3Width, columnsRealWidth[3]);
            // The form's position and size are saved so the dialog can reopen where it was.
            rkGeneral.SetValue(formLocationX, (int)(this.Location.X));
            rkGeneral.SetValue(formLocationY, (int)(this.Location.Y));
            rkGeneral.SetValue(formWidth, this.Width);
            rkGeneral.SetValue(formHeight, this.Height);


        }
        #endregion

    }
}
