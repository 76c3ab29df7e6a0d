/*
 * Lays out three tabs, for authorization objects, roles and permissions, each with a toolbar, a
 * tree panel and a status bar. The first two tabs also have a filter panel beside the tree,
 * separated by a splitter. The handlers connect the trees to that layout: they choose a sorting
 * mode per column and manage the preferred-role combo in column 5 of the authorization object
 * tree. They also refresh toolbar state on selection change, run keyboard shortcuts gated by the
 * toolbar buttons, save the filter and reload on a filter search, and resize the tree beside the
 * filter. Shortcuts and toolbar share state only through the buttons' Enabled flags, which the
 * SetToolbarButtonsState methods set.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Tools;
using Microsoft.Win32;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.Resource;

using QuaneRaControls;

namespace AlnoLix.Controls {
	/// <summary>
	/// This control contains the permission management tools.
	/// </summary>
	public partial class ctlPermissionManagement : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Auto-generated onInit
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlPermissionManagement));
            tabMain = new TabControl();
            tabpSsoObjects = new TabPage();
            pnlSsoObjectsMain = new Panel();
            pnlSsoObjectsTreeSplitterFilter = new Panel();
            sptSsoObjects = new Splitter();
            pnlSsoObjectsFilter = new Panel();
            pnlSsoObjectsTree = new Panel();
            sbarSsoObjects = new StatusBar();
            spnlSsoObjects_Current = new StatusBarPanel();
            tbarSsoObjects = new ToolBar();
            tbtnSsoObjects_Properties = new ToolBarButton();
            tbtnSsoObjects_PermissionListing = new ToolBarButton();
            tbtnSsoObjects_PermissionOverView = new ToolBarButton();
            tbtnSsoObjects_Delete = new ToolBarButton();
            tbtnSsoObjects_Separator1 = new ToolBarButton();
            tbtnSsoObjects_AssignRole = new ToolBarButton();
            tbtnSsoObjects_Separator2 = new ToolBarButton();
            tbtnSsoObjects_Expand = new ToolBarButton();
            tbtnSsoObjects_Collapse = new ToolBarButton();
            tbtnSsoObjects_Separator3 = new ToolBarButton();
            tbtnSsoObjects_Search = new ToolBarButton();
            tbtnSsoObjects_Refresh = new ToolBarButton();
            tbtnSsoObjects_StopLoading = new ToolBarButton();
            tbtnSsoObjects_Help = new ToolBarButton();
            tabpRoles = new TabPage();
            pnlRolesMain = new Panel();
            pnlRolesTreeSplitterFilter = new Panel();
            sptRoles = new Splitter();
            pnlRolesFilter = new Panel();
            pnlRolesTree = new Panel();
            sbarRoles = new StatusBar();
            spnlRoles_Current = new StatusBarPanel();
            tbarRoles = new ToolBar();
            tbtnRoles_New = new ToolBarButton();
            tbtnRoles_Properties = new ToolBarButton();
            tbtnRoles_PermissionListing = new ToolBarButton();
            tbtnRoles_Constraint = new ToolBarButton();
            tbtnRoles_Delete = new ToolBarButton();
            tbtnRoles_Separator1 = new ToolBarButton();
            tbtnRoles_AssignSsoObjects = new ToolBarButton();
            tbtnRoles_AssignPermissions = new ToolBarButton();
            tbtnRoles_Separator2 = new ToolBarButton();
            tbtnRoles_Expand = new ToolBarButton();
            tbtnRoles_Collapse = new ToolBarButton();
            tbtnRoles_Separator3 = new ToolBarButton();
            tbtnRoles_Search = new ToolBarButton();
            tbtnRoles_Refresh = new ToolBarButton();
            tbtnRoles_StopLoading = new ToolBarButton();
            tbtnRoles_Help = new ToolBarButton();
            tabpPermissions = new TabPage();
            pnlPermissionMain = new Panel();
            sbarPermission = new StatusBar();
            spnlPermission_Current = new StatusBarPanel();
            pnlPermissionsTree = new Panel();
            tbarPermissions = new ToolBar();
            tbtnPermissions_Properties = new ToolBarButton();
            tbtnPermissions_PermissionListing = new ToolBarButton();
            tbtnPermissions_Delete = new ToolBarButton();
            tbtnPermissions_Separator1 = new ToolBarButton();
            tbtnPermissions_AssignRoles = new ToolBarButton();
            tbtnPermissions_Separator2 = new ToolBarButton();
            tbtnPermissions_Expand = new ToolBarButton();
            tbtnPermissions_Collapse = new ToolBarButton();
            tbtnPermissions_Separator3 = new ToolBarButton();
            tbtnPermissions_Refresh = new ToolBarButton();
            tbtnPermissions_StopLoading = new ToolBarButton();
            tbtnPermissions_Help = new ToolBarButton();
            lblHeader = new Label();
            tbtnRoles_NewDorveren = new ToolBarButton();
            tabMain.SuspendLayout();
            tabpSsoObjects.SuspendLayout();
            pnlSsoObjectsMain.SuspendLayout();
            pnlSsoObjectsTreeSplitterFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(spnlSsoObjects_Current)).BeginInit();
            tabpRoles.SuspendLayout();
            pnlRolesMain.SuspendLayout();
            pnlRolesTreeSplitterFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(spnlRoles_Current)).BeginInit();
            tabpPermissions.SuspendLayout();
            pnlPermissionMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(spnlPermission_Current)).BeginInit();
            SuspendLayout();
            // 
            // tabMain
            // 
            resources.ApplyResources(tabMain, "tabMain");
            tabMain.Controls.Add(tabpSsoObjects);
            tabMain.Controls.Add(tabpRoles);
            tabMain.Controls.Add(tabpPermissions);
            tabMain.Multiline = true;
            tabMain.Name = "tabMain";
            tabMain.SelectedIndex = 0;
            tabMain.SelectedIndexChanged += new EventHandler(tabMain_SelectedIndexChanged);
            tabMain.KeyDown += new KeyEventHandler(tabMain_KeyDown);
            // 
            // tabpSsoObjects
            // 
            tabpSsoObjects.Controls.Add(pnlSsoObjectsMain);
            tabpSsoObjects.Controls.Add(tbarSsoObjects);
            resources.ApplyResources(tabpSsoObjects, "tabpSsoObjects");
            tabpSsoObjects.Name = "tabpSsoObjects";
            // 
            // pnlSsoObjectsMain
            // 
            resources.ApplyResources(pnlSsoObjectsMain, "pnlSsoObjectsMain");
            pnlSsoObjectsMain.Controls.Add(pnlSsoObjectsTreeSplitterFilter);
            pnlSsoObjectsMain.Controls.Add(sbarSsoObjects);
            pnlSsoObjectsMain.Name = "pnlSsoObjectsMain";
            // 
            // pnlSsoObjectsTreeSplitterFilter
            // 
            resources.ApplyResources(pnlSsoObjectsTreeSplitterFilter, "pnlSsoObjectsTreeSplitterFilter");
            pnlSsoObjectsTreeSplitterFilter.Controls.Add(sptSsoObjects);
            pnlSsoObjectsTreeSplitterFilter.Controls.Add(pnlSsoObjectsFilter);
            pnlSsoObjectsTreeSplitterFilter.Controls.Add(pnlSsoObjectsTree);
            pnlSsoObjectsTreeSplitterFilter.Name = "pnlSsoObjectsTreeSplitterFilter";
            pnlSsoObjectsTreeSplitterFilter.Resize += new EventHandler(pnlSsoObjectsTreeSplitterFilter_Resize);
            // 
            // sptSsoObjects
            // 
            sptSsoObjects.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(sptSsoObjects, "sptSsoObjects");
            sptSsoObjects.Name = "sptSsoObjects";
            sptSsoObjects.TabStop = false;
            // 
            // pnlSsoObjectsFilter
            // 
            resources.ApplyResources(pnlSsoObjectsFilter, "pnlSsoObjectsFilter");
            pnlSsoObjectsFilter.BackColor = System.Drawing.SystemColors.Control;
            pnlSsoObjectsFilter.BorderStyle = BorderStyle.Fixed3D;
            pnlSsoObjectsFilter.Name = "pnlSsoObjectsFilter";
            // 
            // pnlSsoObjectsTree
            // 
            resources.ApplyResources(pnlSsoObjectsTree, "pnlSsoObjectsTree");
            pnlSsoObjectsTree.Name = "pnlSsoObjectsTree";
            // 
            // sbarSsoObjects
            // 
            resources.ApplyResources(sbarSsoObjects, "sbarSsoObjects");
            sbarSsoObjects.Name = "sbarSsoObjects";
            sbarSsoObjects.Panels.AddRange(new StatusBarPanel[] {
            spnlSsoObjects_Current});
            sbarSsoObjects.ShowPanels = true;
            sbarSsoObjects.SizingGrip = false;
            // 
            // spnlSsoObjects_Current
            // 
            spnlSsoObjects_Current.AutoSize = StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(spnlSsoObjects_Current, "spnlSsoObjects_Current");
            // 
            // tbarSsoObjects
            // 
            resources.ApplyResources(tbarSsoObjects, "tbarSsoObjects");
            tbarSsoObjects.Buttons.AddRange(new ToolBarButton[] {
            tbtnSsoObjects_Properties,
            tbtnSsoObjects_PermissionListing,
            tbtnSsoObjects_PermissionOverView,
            tbtnSsoObjects_Delete,
            tbtnSsoObjects_Separator1,
            tbtnSsoObjects_AssignRole,
            tbtnSsoObjects_Separator2,
            tbtnSsoObjects_Expand,
            tbtnSsoObjects_Collapse,
            tbtnSsoObjects_Separator3,
            tbtnSsoObjects_Search,
            tbtnSsoObjects_Refresh,
            tbtnSsoObjects_StopLoading,
            tbtnSsoObjects_Help});
            tbarSsoObjects.Divider = false;
            tbarSsoObjects.Name = "tbarSsoObjects";
            tbarSsoObjects.ButtonClick += new ToolBarButtonClickEventHandler(tbarSsoObjects_ButtonClick);
            // 
            // tbtnSsoObjects_Properties
            // 
            tbtnSsoObjects_Properties.Name = "tbtnSsoObjects_Properties";
            // 
            // tbtnSsoObjects_PermissionListing
            // 
            tbtnSsoObjects_PermissionListing.Name = "tbtnSsoObjects_PermissionListing";
            // 
            // tbtnSsoObjects_PermissionOverView
            // 
            tbtnSsoObjects_PermissionOverView.Name = "tbtnSsoObjects_PermissionOverView";
            // 
            // tbtnSsoObjects_Delete
            // 
            tbtnSsoObjects_Delete.Name = "tbtnSsoObjects_Delete";
            // 
            // tbtnSsoObjects_Separator1
            // 
            tbtnSsoObjects_Separator1.Name = "tbtnSsoObjects_Separator1";
            tbtnSsoObjects_Separator1.Style = ToolBarButtonStyle.Separator;
            // 
            // tbtnSsoObjects_AssignRole
            // 
            tbtnSsoObjects_AssignRole.Name = "tbtnSsoObjects_AssignRole";
            // 
            // tbtnSsoObjects_Separator2
            // 
            tbtnSsoObjects_Separator2.Name = "tbtnSsoObjects_Separator2";
            tbtnSsoObjects_Separator2.Style = ToolBarButtonStyle.Separator;
            // 
            // tbtnSsoObjects_Expand
            // 
            tbtnSsoObjects_Expand.Name = "tbtnSsoObjects_Expand";
            // 
            // tbtnSsoObjects_Collapse
            // 
            tbtnSsoObjects_Collapse.Name = "tbtnSsoObjects_Collapse";
            // 
            // tbtnSsoObjects_Separator3
            // 
            tbtnSsoObjects_Separator3.Name = "tbtnSsoObjects_Separator3";
            tbtnSsoObjects_Separator3.Style = ToolBarButtonStyle.Separator;
            // 
            // tbtnSsoObjects_Search
            // 
            tbtnSsoObjects_Search.Name = "tbtnSsoObjects_Search";
            tbtnSsoObjects_Search.Style = ToolBarButtonStyle.ToggleButton;
            // 
            // tbtnSsoObjects_Refresh
            // 
            tbtnSsoObjects_Refresh.Name = "tbtnSsoObjects_Refresh";
            // 
            // tbtnSsoObjects_StopLoading
            // 
            tbtnSsoObjects_StopLoading.Name = "tbtnSsoObjects_StopLoading";
            // 
            // tbtnSsoObjects_Help
            // 
            tbtnSsoObjects_Help.Name = "tbtnSsoObjects_Help";
            // 
            // tabpRoles
            // 
            tabpRoles.Controls.Add(pnlRolesMain);
            tabpRoles.Controls.Add(tbarRoles);
            resources.ApplyResources(tabpRoles, "tabpRoles");
            tabpRoles.Name = "tabpRoles";
            // 
            // pnlRolesMain
            // 
            resources.ApplyResources(pnlRolesMain, "pnlRolesMain");
            pnlRolesMain.Controls.Add(pnlRolesTreeSplitterFilter);
            pnlRolesMain.Controls.Add(sbarRoles);
            pnlRolesMain.Name = "pnlRolesMain";
            // 
            // pnlRolesTreeSplitterFilter
            // 
            resources.ApplyResources(pnlRolesTreeSplitterFilter, "pnlRolesTreeSplitterFilter");
            pnlRolesTreeSplitterFilter.Controls.Add(sptRoles);
            pnlRolesTreeSplitterFilter.Controls.Add(pnlRolesFilter);
            pnlRolesTreeSplitterFilter.Controls.Add(pnlRolesTree);
            pnlRolesTreeSplitterFilter.Name = "pnlRolesTreeSplitterFilter";
            pnlRolesTreeSplitterFilter.Resize += new EventHandler(pnlRolesTreeSplitterFilter_Resize);
            // 
            // sptRoles
            // 
            resources.ApplyResources(sptRoles, "sptRoles");
            sptRoles.Name = "sptRoles";
            sptRoles.TabStop = false;
            // 
            // pnlRolesFilter
            // 
            resources.ApplyResources(pnlRolesFilter, "pnlRolesFilter");
            pnlRolesFilter.BackColor = System.Drawing.SystemColors.Control;
            pnlRolesFilter.BorderStyle = BorderStyle.Fixed3D;
            pnlRolesFilter.Name = "pnlRolesFilter";
            // 
            // pnlRolesTree
            // 
            resources.ApplyResources(pnlRolesTree, "pnlRolesTree");
            pnlRolesTree.Name = "pnlRolesTree";
            // 
            // sbarRoles
            // 
            resources.ApplyResources(sbarRoles, "sbarRoles");
            sbarRoles.Name = "sbarRoles";
            sbarRoles.Panels.AddRange(new StatusBarPanel[] {
            spnlRoles_Current});
            sbarRoles.ShowPanels = true;
            sbarRoles.SizingGrip = false;
            // 
            // spnlRoles_Current
            // 
            spnlRoles_Current.AutoSize = StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(spnlRoles_Current, "spnlRoles_Current");
            // 
            // tbarRoles
            // 
            resources.ApplyResources(tbarRoles, "tbarRoles");
            tbarRoles.Buttons.AddRange(new ToolBarButton[] {
            tbtnRoles_New,
            tbtnRoles_NewDorveren,
            tbtnRoles_Properties,
            tbtnRoles_PermissionListing,
            tbtnRoles_Constraint,
            tbtnRoles_Delete,
            tbtnRoles_Separator1,
            tbtnRoles_AssignSsoObjects,
            tbtnRoles_AssignPermissions,
            tbtnRoles_Separator2,
            tbtnRoles_Expand,
            tbtnRoles_Collapse,
            tbtnRoles_Separator3,
            tbtnRoles_Search,
            tbtnRoles_Refresh,
            tbtnRoles_StopLoading,
            tbtnRoles_Help});
            tbarRoles.Divider = false;
            tbarRoles.Name = "tbarRoles";
            tbarRoles.ButtonClick += new ToolBarButtonClickEventHandler(tbarRoles_ButtonClick);
            // 
            // tbtnRoles_New
            // 
            tbtnRoles_New.Name = "tbtnRoles_New";
            // 
            // tbtnRoles_Properties
            // 
            tbtnRoles_Properties.Name = "tbtnRoles_Properties";
            // 
            // tbtnRoles_PermissionListing
            // 
            tbtnRoles_PermissionListing.Name = "tbtnRoles_PermissionListing";
            // 
            // tbtnRoles_Constraint
            // 
            tbtnRoles_Constraint.Name = "tbtnRoles_Constraint";
            // 
            // tbtnRoles_Delete
            // 
            tbtnRoles_Delete.Name = "tbtnRoles_Delete";
            // 
            // tbtnRoles_Separator1
            // 
            tbtnRoles_Separator1.Name = "tbtnRoles_Separator1";
            tbtnRoles_Separator1.Style = ToolBarButtonStyle.Separator;
            // 
            // tbtnRoles_AssignSsoObjects
            // 
            tbtnRoles_AssignSsoObjects.Name = "tbtnRoles_AssignSsoObjects";
            // 
            // tbtnRoles_AssignPermissions
            // 
            tbtnRoles_AssignPermissions.Name = "tbtnRoles_AssignPermissions";
            // 
            // tbtnRoles_Separator2
            // 
            tbtnRoles_Separator2.Name = "tbtnRoles_Separator2";
            tbtnRoles_Separator2.Style = ToolBarButtonStyle.Separator;
            // 
            // tbtnRoles_Expand
            // 
            tbtnRoles_Expand.Name = "tbtnRoles_Expand";
            // 
            // tbtnRoles_Collapse
            // 
            tbtnRoles_Collapse.Name = "tbtnRoles_Collapse";
            // 
            // tbtnRoles_Separator3
            // 
            tbtnRoles_Separator3.Name = "tbtnRoles_Separator3";
            tbtnRoles_Separator3.Style = ToolBarButtonStyle.Separator;
            // 
            // tbtnRoles_Search
            // 
            tbtnRoles_Search.Name = "tbtnRoles_Search";
            tbtnRoles_Search.Style = ToolBarButtonStyle.ToggleButton;
            // 
            // tbtnRoles_Refresh
            // 
            tbtnRoles_Refresh.Name = "tbtnRoles_Refresh";
            // 
            // tbtnRoles_StopLoading
            // 
            tbtnRoles_StopLoading.Name = "tbtnRoles_StopLoading";
            // 
            // tbtnRoles_Help
            // 
            tbtnRoles_Help.Name = "tbtnRoles_Help";
            // 
            // tabpPermissions
            // 
            tabpPermissions.Controls.Add(pnlPermissionMain);
            tabpPermissions.Controls.Add(tbarPermissions);
            resources.ApplyResources(tabpPermissions, "tabpPermissions");
            tabpPermissions.Name = "tabpPermissions";
            // 
            // pnlPermissionMain
            // 
            resources.ApplyResources(pnlPermissionMain, "pnlPermissionMain");
            pnlPermissionMain.Controls.Add(sbarPermission);
            pnlPermissionMain.Controls.Add(pnlPermissionsTree);
            pnlPermissionMain.Name = "pnlPermissionMain";
            // 
            // sbarPermission
            // 
            resources.ApplyResources(sbarPermission, "sbarPermission");
            sbarPermission.Name = "sbarPermission";
            sbarPermission.Panels.AddRange(new StatusBarPanel[] {
            spnlPermission_Current});
            sbarPermission.ShowPanels = true;
            sbarPermission.SizingGrip = false;
            // 
            // spnlPermission_Current
            // 
            spnlPermission_Current.AutoSize = StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(spnlPermission_Current, "spnlPermission_Current");
            // 
            // pnlPermissionsTree
            // 
            resources.ApplyResources(pnlPermissionsTree, "pnlPermissionsTree");
            pnlPermissionsTree.Name = "pnlPermissionsTree";
            // 
            // tbarPermissions
            // 
            resources.ApplyResources(tbarPermissions, "tbarPermissions");
            tbarPermissions.Buttons.AddRange(new ToolBarButton[] {
            tbtnPermissions_Properties,
            tbtnPermissions_PermissionListing,
            tbtnPermissions_Delete,
            tbtnPermissions_Separator1,
            tbtnPermissions_AssignRoles,
            tbtnPermissions_Separator2,
            tbtnPermissions_Expand,
            tbtnPermissions_Collapse,
            tbtnPermissions_Separator3,
            tbtnPermissions_Refresh,
            tbtnPermissions_StopLoading,
            tbtnPermissions_Help});
            tbarPermissions.Divider = false;
            tbarPermissions.Name = "tbarPermissions";
            tbarPermissions.ButtonClick += new ToolBarButtonClickEventHandler(tbarPermissions_ButtonClick);
            // 
            // tbtnPermissions_Properties
            // 
            tbtnPermissions_Properties.Name = "tbtnPermissions_Properties";
            // 
            // tbtnPermissions_PermissionListing
            // 
            tbtnPermissions_PermissionListing.Name = "tbtnPermissions_PermissionListing";
            // 
            // tbtnPermissions_Delete
            // 
            tbtnPermissions_Delete.Name = "tbtnPermissions_Delete";
            // 
            // tbtnPermissions_Separator1
            // 
            tbtnPermissions_Separator1.Name = "tbtnPermissions_Separator1";
            tbtnPermissions_Separator1.Style = ToolBarButtonStyle.Separator;
            // 
            // tbtnPermissions_AssignRoles
            // 
            tbtnPermissions_AssignRoles.Name = "tbtnPermissions_AssignRoles";
            // 
            // tbtnPermissions_Separator2
            // 
            tbtnPermissions_Separator2.Name = "tbtnPermissions_Separator2";
            tbtnPermissions_Separator2.Style = ToolBarButtonStyle.Separator;
            // 
            // tbtnPermissions_Expand
            // 
            tbtnPermissions_Expand.Name = "tbtnPermissions_Expand";
            // 
            // tbtnPermissions_Collapse
            // 
            tbtnPermissions_Collapse.Name = "tbtnPermissions_Collapse";
            // 
            // tbtnPermissions_Separator3
            // 
            tbtnPermissions_Separator3.Name = "tbtnPermissions_Separator3";
            tbtnPermissions_Separator3.Style = ToolBarButtonStyle.Separator;
            // 
            // tbtnPermissions_Refresh
            // 
            tbtnPermissions_Refresh.Name = "tbtnPermissions_Refresh";
            // 
            // tbtnPermissions_StopLoading
            // 
            tbtnPermissions_StopLoading.Name = "tbtnPermissions_StopLoading";
            // 
            // tbtnPermissions_Help
            // 
            tbtnPermissions_Help.Name = "tbtnPermissions_Help";
            // 
            // lblHeader
            // 
            resources.ApplyResources(lblHeader, "lblHeader");
            lblHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            lblHeader.Name = "lblHeader";
            // 
            // tbtnRoles_NewDorveren
            // 
            tbtnRoles_NewDorveren.Name = "tbtnRoles_NewDorveren";
            // 
            // ctlPermissionManagement
            // 
            BackColor = System.Drawing.SystemColors.Control;
            Controls.Add(lblHeader);
            Controls.Add(tabMain);
            MinimumSize = new Size(300, 0);
            Name = "ctlPermissionManagement";
            resources.ApplyResources(this, "$this");
            tabMain.ResumeLayout(false);
            tabpSsoObjects.ResumeLayout(false);
            tabpSsoObjects.PerformLayout();
            pnlSsoObjectsMain.ResumeLayout(false);
            pnlSsoObjectsTreeSplitterFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(spnlSsoObjects_Current)).EndInit();
            tabpRoles.ResumeLayout(false);
            tabpRoles.PerformLayout();
            pnlRolesMain.ResumeLayout(false);
            pnlRolesTreeSplitterFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(spnlRoles_Current)).EndInit();
            tabpPermissions.ResumeLayout(false);
            tabpPermissions.PerformLayout();
            pnlPermissionMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(spnlPermission_Current)).EndInit();
            ResumeLayout(false);
        }

		#region private void SsoObjectsListViewTree_ColumnSorting(object sender, QuaneRaControls.ListControlBoxCancelEventArgs e)
		/// <summary>
		/// Column 4 is compared as numbers, so e.g. "10" sorts after "9". All other columns use
		/// ANSI string comparison.
		/// </summary>
		private void SsoObjectsListViewTree_ColumnSorting(object sender, QuaneRaControls.ListControlBoxCancelEventArgs e)
		{
			// The mode comes from the tree's own SortColumnID rather than from e, and it is set
			// again on every sort request.
			if (m_refSsoObjectsListDocTree.SortColumnID == 4)
			{
				this.m_refSsoObjectsListDocTree.SortingMode =  QuaneRaControls.SortMode.NumericSortMode;
			}
			else
			{
				this.m_refSsoObjectsListDocTree.SortingMode = QuaneRaControls.SortMode.AnsiCompareMode;
			}
		}
		#endregion // <private methods>

		#region private void SsoObjectsListViewTree_ColumnSorted(object sender, QuaneRaControls.ListControlBoxSortEventArgs e)
		private void SsoObjectsListViewTree_ColumnSorted(object sender, QuaneRaControls.ListControlBoxSortEventArgs e)
		{
		}
		#endregion
		
		#region private void SsoObjectsListViewTree_NodeEdited(object sender, QuaneRaControls.ListControlTreeEventArgs e)
		/// <summary>
		/// After an edit, the combo is cut down to the chosen role, so the cell shows one item
		/// until the next edit reloads the effective roles.
		/// </summary>
		private void SsoObjectsListViewTree_NodeEdited(object sender, QuaneRaControls.ListControlTreeEventArgs e)
		{
			// Column 5 is the only column whose edit is stored; an edit of any other column ends
			// here unchanged.
			if (e.CurrentColumnID == 5)
			{
				QuaneRaControls.ITreeNodeExt2 tnExt2Node = e.Node as QuaneRaControls.ITreeNodeExt2;
				// These are the same checks as in NodeEditing, so only cells that were allowed to
				// open reach the store step.
				if (tnExt2Node.UserData is Tree.AuthorizationObject)
				{
					Tree.AuthorizationObject authorizationObject = (Tree.AuthorizationObject) (tnExt2Node.UserData);
					if (authorizationObject.AuthorizationObjectGroup == Tree.AuthorizationObject.AuthorizationObjectGroupEnum.AuthorizationObject)
					{
						// Read after the edit, this is the role the user picked.
						string strPreferredRole = (string) tnExt2Node.GetComboSelectedItem(5);
						System.Collections.Generic.List<string> combItems = new System.Collections.Generic.List<string>();
						combItems.Add(strPreferredRole);
						// The items are replaced before the selection is set, so the selected
						// value is one of the new items.
						tnExt2Node.SetComboItems(5, combItems);
						tnExt2Node.SetComboSelectedItem(5, strPreferredRole);
						try
						{
							// Any exception from storing the preferred role is swallowed. The cell
							// keeps showing the new role even if saving it failed.
							m_refDWCoreObject.SetAuthorizationObjectModelPreferredRole(authorizationObject, strPreferredRole);
						}
						catch (System.Exception)
						{
						}
					}
				}
			}
		}
		#endregion

		#region private void SsoObjectsListViewTree_NodeEditing(object sender, QuaneRaControls.ListControlTreeCancelEventArgs e)
		/// <summary>
		/// Column 5 is the preferred-role combo. Editing is cancelled for every other column and
		/// for nodes that are not plain authorization objects (e.g. groups), so only that one cell
		/// can be edited.
		/// </summary>
		private void SsoObjectsListViewTree_NodeEditing(object sender,QuaneRaControls.ListControlTreeCancelEventArgs e)
		{
			// Cancelling is the default, and it is lifted only for the one editable cell.
			e.CancelAction = true;
			if (e.CurrentColumnID == 5)
			{
				QuaneRaControls.ITreeNodeExt2 tnExt2Node = e.Node as QuaneRaControls.ITreeNodeExt2;
				if (tnExt2Node.UserData is Tree.AuthorizationObject)
				{
					Tree.AuthorizationObject authorizationObject = (Tree.AuthorizationObject) (tnExt2Node.UserData);
					if (authorizationObject.AuthorizationObjectGroup == Tree.AuthorizationObject.AuthorizationObjectGroupEnum.AuthorizationObject)
					{
						e.CancelAction = false;
						// The items and selection shown before this edit are kept, to compare
						// against the effective roles and to restore the selection after a refill.
						System.Array combIstems = tnExt2Node.GetComboItems(5);
						string strSelected = (string) tnExt2Node.GetComboSelectedItem(5);
						
						// Effective roles are fetched at every edit start, so the list follows
						// role changes made since the last edit.
						System.Collections.ArrayList effectiveRoles = m_refDWCoreObject.GetEffectiveRoleNames(authorizationObject);
						System.Collections.Generic.List<string> roles = new System.Collections.Generic.List<string>();

						// gültige Rolle überprüfen
						for (int i = 0; i < effectiveRoles.Count; i++)
						{
							// Each entry is cast to string, so a non-string entry throws
							// InvalidCastException out of the handler.
							roles.Add((string) (effectiveRoles[i]));
						}

						bool bNeedChange = true;
						// A length match alone is not enough. Every current item must also be
						// among the effective roles, e.g. items {A,B} against roles {A,C} still
						// need a change.
						if (combIstems.Length == roles.Count)
						{
							bNeedChange = false;
							for (int i = 0; i < combIstems.Length; i++)
							{
								// The loop does not stop early: it checks every item, and one
								// missing item is enough to force the refill.
								if (!roles.Contains((string) (combIstems.GetValue(i))))
								{
									bNeedChange = true;
								}
							}

						}

						// The combo is only refilled when its items differ from the effective
						// roles as a set, so an unchanged list keeps the current selection. With
						// no effective roles, the old items stay unchanged.
						if (bNeedChange && roles.Count>0)
						{
							tnExt2Node.SetComboItems(5, roles);
							// The previous selection is restored only if it is still an effective
							// role. Otherwise the combo is left with no selection after the
							// refill.
							if (roles.Contains(strSelected))
							{
								tnExt2Node.SetComboSelectedItem(5, strSelected);
							}
						}
						// This runs whenever the edit is allowed, whether or not the combo was
						// refilled.
						this.Focus();
					}
				}
			}
		}
		#endregion

		#region private void SsoObjectsListViewTree_ButtonSubControlClick(object sender, QuaneRaControls.ListControlTreeEventArgs e)
		private void SsoObjectsListViewTree_ButtonSubControlClick(object sender, QuaneRaControls.ListControlTreeEventArgs e)
		{

		}
		#endregion

		#region private void RolesListViewTree_ColumnSorting(object sender, QuaneRaControls.ListControlBoxCancelEventArgs e)
		/// <summary>
		/// Same rule as the authorization object tree: column 4 sorts numerically, all others as
		/// ANSI strings.
		/// </summary>
		private void RolesListViewTree_ColumnSorting(object sender, QuaneRaControls.ListControlBoxCancelEventArgs e)
		{
			// The rule is the same as for the authorization object tree, but it reads the roles
			// tree's own SortColumnID.
			if (m_refRolesListDocTree.SortColumnID == 4)
			{
				this.m_refRolesListDocTree.SortingMode =  QuaneRaControls.SortMode.NumericSortMode;
			}
			else
			{
				this.m_refRolesListDocTree.SortingMode = QuaneRaControls.SortMode.AnsiCompareMode;
			}
		}
		#endregion // <private methods>

		#region private void RolesListViewTree_ColumnSorted(object sender, QuaneRaControls.ListControlBoxSortEventArgs e)
		private void RolesListViewTree_ColumnSorted(object sender, QuaneRaControls.ListControlBoxSortEventArgs e)
		{
		}
		#endregion
		
		#region private void SsoObjectsListViewTree_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)

		/// <summary>
		/// Toolbar enablement follows the selection. The keyboard shortcuts also depend on it
		/// through the buttons' Enabled state.
		/// </summary>
		private void SsoObjectsListViewTree_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
		{
			SetToolbarButtonsState_AuthObjects();
		}
		#endregion

		#region private void m_refSsoObjectsListViewTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		/// <summary>
		/// Shortcuts act only when the matching toolbar button is enabled, so they obey the same
		/// selection rules as the toolbar. Alt+Enter opens properties, Delete deletes, Insert
		/// assigns a role, P opens the permission overview.
		/// </summary>
		private void m_refSsoObjectsListViewTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{		
			// Alt+Enter is tested first, so Enter without Alt falls through and does nothing here.
			if (e.Alt && e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				if (tbtnSsoObjects_Properties.Enabled)
				{
					Command_AuthorizationObject_Properties();
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				if (tbtnSsoObjects_Delete.Enabled)
				{
					Command_AuthorizationObject_Delete();
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Insert)
			{
				if (tbtnSsoObjects_AssignRole.Enabled)
				{
					Command_AuthorizationObject_AssignToRole();
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.P)
			{
				// Only KeyCode is tested for Delete, Insert and P, so these also fire with Shift
				// or Ctrl held. Alt+P lands here as well, because the first branch needs Return.
				if (tbtnSsoObjects_PermissionOverView.Enabled)
				{
					Command_PermissionOverview();
				}
			}

		}
		#endregion

		#region private void m_refRolesListViewTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		/// <summary>
		/// Uses the same gating as the authorization object tree, but has no P shortcut.
		/// </summary>
		private void m_refRolesListViewTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Alt && e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				if (tbtnRoles_Properties.Enabled)
				{
					Command_Role_Properties();
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				if (tbtnRoles_Delete.Enabled)
				{
					Command_Role_Delete();
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Insert)
			{
				// Insert is not exclusive. If both assign buttons are enabled, both commands run
				// one after the other.
				if (tbtnRoles_AssignSsoObjects.Enabled)
				{
					Command_Role_AssignToAuthorizationObjects();
				}
				if (tbtnRoles_AssignPermissions.Enabled)
				{
					Command_Role_AssignToPermissions();
				}
			}
		}
		#endregion

		#region private void m_refPermissionsListViewTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		/// <summary>
		/// Handles Alt+Enter, Delete and Insert only, and each one runs only while its button on
		/// the permissions toolbar is enabled.
		/// </summary>
		private void m_refPermissionsListViewTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Alt && e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				if (tbtnPermissions_Properties.Enabled)
				{
					Command_Permission_Properties();
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				if (tbtnPermissions_Delete.Enabled)
				{
					Command_Permission_Delete();
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Insert)
			{
				if (tbtnPermissions_AssignRoles.Enabled)
				{
					Command_Permission_AssignToRole();
				}
			}
		}
		#endregion
		
		#region private void RolesListViewTree_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
		/// <summary>
		/// Each tree updates only its own tab's toolbar.
		/// </summary>
		private void RolesListViewTree_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
		{
			SetToolbarButtonsState_Roles();
		}
		#endregion
		
		#region private void PermissionsListViewTree_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
		private void PermissionsListViewTree_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
		{
			SetToolbarButtonsState_Permissions();
		}
		#endregion

		#region private void SsoObjectFilterControl_Search(object sender, System.EventArgs e)
		private void SsoObjectFilterControl_Search(object sender, System.EventArgs e)
		{
			// The filter is saved before loading, so it persists even if the load is stopped part
			// way.
			SaveMembersFilterToRegistry();

			// Loading runs with the stop flag cleared and sets it again afterwards. The flag
			// therefore reads as stopped whenever no search load is running.
			m_StopLoading = false;
			// There is no finally block, so if LoadAuthorizationObjects throws, m_StopLoading
			// stays false.
			LoadAuthorizationObjects();
			m_StopLoading = true;
		}
		#endregion

		#region private void SsoObjectFilterControl_Save(object sender, System.EventArgs e)
		private void SsoObjectFilterControl_Save(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region private void RolesFilterControl_Search(object sender, System.EventArgs e)
		private void RolesFilterControl_Search(object sender, System.EventArgs e)
		{
			SaveRolesFilterToRegistery();

			// Same pattern as the authorization object search: the filter is saved first, and the
			// stop flag is cleared only while loading.
			m_StopLoading = false;
			// As on the authorization object tab, an exception from LoadRoles leaves m_StopLoading
			// false.
			LoadRoles();
			m_StopLoading = true;
		}
		#endregion

		#region private void RolesFilterControl_Save(object sender, System.EventArgs e)
		private void RolesFilterControl_Save(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region private void pnlSsoObjectsTreeSplitterFilter_Resize(object sender, System.EventArgs e)
		private void pnlSsoObjectsTreeSplitterFilter_Resize(object sender, System.EventArgs e)
		{
			// Resize can fire during layout before the filter control exists, so it is ignored
			// until then.
			if (m_refSsoObjectFilterControl == null)
			{
				return;
			}
            // This reads the filter control's stored IsVisible flag, not its Visible property.
            if (!m_refSsoObjectFilterControl.IsVisible)
			{
				// With the filter hidden, the tree takes the full panel width and the splitter
				// width is not subtracted.
				this.pnlSsoObjectsTree.Width = this.pnlSsoObjectsTreeSplitterFilter.Width;
			}
			else
			{
				// When the filter is visible, the tree gets the width left after 274 pixels and
				// the splitter. For example, a 1000 px panel with a 3 px splitter leaves 723 px
				// for the tree.
				this.pnlSsoObjectsTree.Width = this.pnlSsoObjectsTreeSplitterFilter.Width - 274 - this.sptSsoObjects.Width;
			}
		}
		#endregion

		#region private void pnlRolesTreeSplitterFilter_Resize(object sender, System.EventArgs e)
		private void pnlRolesTreeSplitterFilter_Resize(object sender, System.EventArgs e)
		{
			if (m_refRolesNameFilterControl == null)
			{
				return;
			}
            if (!m_refRolesNameFilterControl.IsVisible)
			{
				// As on the authorization object tab, a hidden filter gives the tree the full
				// width of the panel.
				this.pnlRolesTree.Width= this.pnlRolesTreeSplitterFilter.Width;
			}
			else
			{
				// The tree width is the panel width minus 274 pixels and the splitter width, the
				// same layout as the authorization object tab.
				this.pnlRolesTree.Width = this.pnlRolesTreeSplitterFilter.Width - 274 - this.sptRoles.Width;
			}
		}
		#endregion
	    #pragma warning restore 1591
    }
}
