/*
 * Builds the three list trees of the permission management control (authorization objects, roles,
 * permissions), sets up their object and role filter panels, and fills the object tree from the
 * server. Each Init method creates a ListDocTree and a ListViewTree that wraps it, configures
 * columns, events and a PermissionManagementContextMenu, and then restores saved view state.
 * InitializeFilters calls LoadFilters, which reads filters and panel layout from
 * RegistryUserSettings keyed by the core object's CosID, and then builds the filter controls. The
 * toggle, show and hide methods resize the tree panels to open or close the filter panes and save
 * the layout back. LoadAuthorizationObjects needs both filter controls to exist, and it stops
 * early when StopLoad sets m_StopLoading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using QuateTo.Tools;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
using QuaneRaControls;
using SortOrder = QuaneRaControls.SortOrder;

namespace AlnoLix.Controls
{
    /// <summary>
    /// UserControl for permission management
    /// </summary>
    public partial class ctlPermissionManagement : UserControl
    {
        /// <summary>
        /// Init tree for objects
        /// </summary>
        private void InitSsoObjectsTree()
        {
            // With role ranking on, the objects doc starts with more columns because the ranking
            // and inherited-role columns are added further down.
            if (m_ShowRoleRanking)
            {
                m_refSsoObjectsListDocTree =
                    new ListDocTree(DocDataMode.Object, 5);   // Create ListDoc and start with 5 Columns
            }
            else
            {
                m_refSsoObjectsListDocTree =
                    new ListDocTree(DocDataMode.Object, 3);   // Create ListDoc and start with 3 Columns
            }
            // The view is configured from here on, but sorting settings and node data live on the
            // doc (m_refSsoObjectsListDocTree).
            m_refSsoObjectsListViewTree = new ListViewTree(m_refSsoObjectsListDocTree);   // Create ListView and connect it with ListDoc
            m_refSsoObjectsListViewTree.KeyDown += new KeyEventHandler(m_refSsoObjectsListViewTree_KeyDown);
            m_refSsoObjectsListViewTree.Dock = DockStyle.Fill;         // Dock the ListView
            pnlSsoObjectsTree.Controls.Add(m_refSsoObjectsListViewTree);                // Insert ListView into the FormControl
            m_refSsoObjectsListViewTree.UseStandardHelpIcons = true;   // Display standard messages for "Column or Item is empty"
            m_refSsoObjectsListViewTree.Caption = false;               // Disable visibility of Caption (MapBar)
            m_refSsoObjectsListViewTree.Appearance = XPStyle.Disabled;  // Disable XP mode
            m_refSsoObjectsListViewTree.BorderColor = SystemColors.MenuText;   // Set BorderColor 
            m_refSsoObjectsListViewTree.BorderStyle = BorderStyle.Fixed3D;     // Set BorderStyle (None | Fixed3D | FixedSingle)
            m_refSsoObjectsListViewTree.BackColor = SystemColors.Window;   // Sets the standard background-color
            m_refSsoObjectsListViewTree.Header = true;                 // Enable visibility of Header
            m_refSsoObjectsListViewTree.SelectionMode = SelectionMode.MultiSimple; // Set selection-mode
            m_refSsoObjectsListViewTree.FullRowSelect = true;          // Set full-row selection
            m_refSsoObjectsListViewTree.FitLastColumn = false;         // Fit last column of the headers to client.width
            // Node icons come from the core object's SSO image manager, while menu and toolbar
            // icons come from the shared ImageManager singleton.
            m_refSsoObjectsListViewTree.IconImageList = m_refDWCoreObject.SsoImageManager.ImageList;
            m_refSsoObjectsListViewTree.MenuToolbarImageList = ImageManager.Singleton.ImageList;

            // These are the starting sort settings; LoadAuthorizationObjects switches SortingOrder
            // to Sorted while it fills the tree and then puts this value back.
            m_refSsoObjectsListDocTree.SortingOrder = SortOrder.NeutralSorted;
            m_refSsoObjectsListDocTree.SortingMode = SortMode.FastSorting;
            m_refSsoObjectsListDocTree.AllowSubControls = true;

            // r is reused to point at each column node in turn while the headers are configured.
            IColumnNode r = null;

            // Set attributes for column 1

            r = m_refSsoObjectsListViewTree.Columns[0];
            // Column 0 already exists when the doc is created, so only its header text and colour
            // are set; every other column gets its header text through AddColumn.
            r.IsSortable = true;
            r.HeaderText = StringResource.Singleton.GetString("Cap_Name");   // Set text into column header 
            r.HeaderColor = SystemColors.ControlText;

            // Set attributes for column 1
            r = m_refSsoObjectsListViewTree.Columns.AddColumn(1, Resource.StringResource.Singleton.GetString("Sso_ColumnHeader_Type"), 80);
            r.IsSortable = true;
            r.HeaderColor = SystemColors.ControlText;

            // Set attributes for column 2
            r = m_refSsoObjectsListViewTree.Columns.AddColumn(2, Resource.StringResource.Singleton.GetString("Sso_ColumnHeader_ProviderType"), 80);
            r.IsSortable = true;
            r.HeaderColor = SystemColors.ControlText;


            // Set attributes for column 3
            r = m_refSsoObjectsListViewTree.Columns.AddColumn(3, Resource.StringResource.Singleton.GetString("Cap_Description"), 180);
            r.IsSortable = true;
            r.HeaderColor = SystemColors.ControlText;

            // Ranking mode adds a sortable ranking column (4) with its own comparer and sort
            // events, plus an unsortable inherited-role column (5), and turns on in-place editing
            // with NodeEditing/NodeEdited and sub-control button clicks.
            if (m_ShowRoleRanking)
            {
                // Set attributes for column 4
                r = m_refSsoObjectsListViewTree.Columns.AddColumn(4, Resource.StringResource.Singleton.GetString("Cap_RoleRanking"), 80);
                r.IsSortable = true;
                r.HeaderColor = SystemColors.ControlText;
                // The custom comparer is installed only in ranking mode; without ranking, the doc
                // sorts with its own default comparer.
                m_refSsoObjectsListDocTree.SortingComparer = new PermissionManagementComparer(m_refSsoObjectsListViewTree);
                m_refSsoObjectsListViewTree.ColumnSorted += SsoObjectsListViewTree_ColumnSorted;
                m_refSsoObjectsListViewTree.ColumnSorting += SsoObjectsListViewTree_ColumnSorting;

                // Set attributes for column 5
                r = m_refSsoObjectsListViewTree.Columns.AddColumn(5, Resource.StringResource.Singleton.GetString("Cap_InheritedRole"), 180);
                r.IsSortable = false;
                r.HeaderColor = SystemColors.ControlText;

                // This overrides the FullRowSelect = true set above, and only in ranking mode;
                // sub-columns and column editing are enabled for this mode alone.
                m_refSsoObjectsListViewTree.FullRowSelect = false;
                m_refSsoObjectsListViewTree.AllowSubColumns = true;
                m_refSsoObjectsListDocTree.AllowSubControls = true;
                m_refSsoObjectsListDocTree.AllowColumnEdit = true;
                m_refSsoObjectsListViewTree.NodeEdited += SsoObjectsListViewTree_NodeEdited;
                m_refSsoObjectsListViewTree.NodeEditing += SsoObjectsListViewTree_NodeEditing;
                m_refSsoObjectsListViewTree.ButtonSubControlClick +=
                    SsoObjectsListViewTree_ButtonSubControlClick;
            }

            // The selection handler is attached in both modes.
            m_refSsoObjectsListViewTree.SelectionChanged += SsoObjectsListViewTree_SelectionChanged;

            // create local context menu
            m_ObjectContextMenu = new PermissionManagementContextMenu(PermissionManagementType.Project_Object, ref m_refSsoObjectsListViewTree, m_refDWCoreObject);
            // Every tree's context menu raises the same ContextMenu_Click handler; the
            // PermissionManagementType passed to the constructor (Project_Object here) is what
            // tells the menus apart.
            m_ObjectContextMenu.Click += new PermissionManagementContextMenu.ClickEventHandler(ContextMenu_Click);
            m_refSsoObjectsListViewTree.AttachContextMenu(m_ObjectContextMenu);

            // The state key is the control's Name plus a per-tree suffix, so each tree keeps its
            // own saved state. The single field m_PersistControlState is overwritten by every Init
            // method, so once all three have run it holds the state object of the last tree built.
            m_PersistControlState =
                new PersistControlState(this.Name + "SsoObjectsTree", m_refSsoObjectsListViewTree, true);
            // The restore runs after every column has been added, so the sort column read on the
            // next line reflects the saved state.
            m_PersistControlState.RestoreControlState();
            // Column 4 exists only in ranking mode. If the restored sort column is the ranking
            // column, sorting changes from FastSorting to SortOnClick.
            if (m_ShowRoleRanking && m_refSsoObjectsListDocTree.SortColumnID == 4)
            {
                m_refSsoObjectsListDocTree.SortingMode = SortMode.SortOnClick;
            }
        }


        /// <summary>
        /// Init tree for roles
        /// </summary>
        protected void InitRolesTree()
        {
            // Roles get a ranking column but no inherited-role column, so the ranking case starts
            // the doc with 4 columns rather than the objects tree's 5.
            if (m_ShowRoleRanking)
            {
                m_refRolesListDocTree =
                    new ListDocTree(DocDataMode.Object, 4);   // Create ListDoc and start with 4 Columns
            }
            else
            {
                m_refRolesListDocTree =
                    new ListDocTree(DocDataMode.Object, 3);   // Create ListDoc and start with 3 Columns
            }
            m_refRolesListViewTree = new ListViewTree(m_refRolesListDocTree);   // Create ListView and connect it with ListDoc
            m_refRolesListViewTree.KeyDown += new KeyEventHandler(m_refRolesListViewTree_KeyDown);
            m_refRolesListViewTree.Dock = DockStyle.Fill;         // Dock the ListView
            pnlRolesTree.Controls.Add(m_refRolesListViewTree);                // Insert ListView into the FormControl

            m_refRolesListViewTree.UseStandardHelpIcons = true;   // Display standard messages for "Column or Item is empty"
            m_refRolesListViewTree.Caption = false;               // Disable visibility of Caption (MapBar)
            m_refRolesListViewTree.Appearance = XPStyle.Disabled;  // Disable XP mode
            m_refRolesListViewTree.BorderColor = SystemColors.MenuText;   // Set BorderColor 
            m_refRolesListViewTree.BorderStyle = BorderStyle.Fixed3D;     // Set BorderStyle (None | Fixed3D | FixedSingle)
            m_refRolesListViewTree.BackColor = SystemColors.Window;   // Sets the standard background-color
            m_refRolesListViewTree.Header = true;                 // Enable visibility of Header
            m_refRolesListViewTree.SelectionMode = SelectionMode.MultiSimple; // Set selection-mode
            m_refRolesListViewTree.FullRowSelect = true;          // Set full-row selection
            m_refRolesListViewTree.FitLastColumn = false;         // Fit last column of the headers to client.width
            m_refRolesListViewTree.IconImageList = m_refDWCoreObject.SsoImageManager.ImageList;
            m_refRolesListViewTree.MenuToolbarImageList = ImageManager.Singleton.ImageList;

            m_refRolesListDocTree.SortingOrder = SortOrder.NeutralSorted;
            m_refRolesListDocTree.SortingMode = SortMode.FastSorting;
            m_refRolesListDocTree.AllowSubControls = true;

            IColumnNode r = null;

            // Set attributes for column 1

            r = m_refRolesListViewTree.Columns[0];
            r.IsSortable = true;
            r.HeaderText = StringResource.Singleton.GetString("Cap_Name");   // Set text into column header 
            r.HeaderColor = SystemColors.ControlText;

            // Set attributes for column 1
            r = m_refRolesListViewTree.Columns.AddColumn(1, Resource.StringResource.Singleton.GetString("Sso_ColumnHeader_Type"), 80);
            r.IsSortable = true;
            r.HeaderColor = SystemColors.ControlText;

            // Set attributes for column 2
            r = m_refRolesListViewTree.Columns.AddColumn(2, Resource.StringResource.Singleton.GetString("Sso_ColumnHeader_ProviderType"), 80);
            r.IsSortable = true;
            r.HeaderColor = SystemColors.ControlText;


            // Set attributes for column 3
            r = m_refRolesListViewTree.Columns.AddColumn(3, Resource.StringResource.Singleton.GetString("Cap_Description"), 180);
            r.IsSortable = true;
            r.HeaderColor = SystemColors.ControlText;

            // Ranking mode for roles only adds the sortable ranking column with its comparer and
            // sort events. Unlike the objects tree, there is no inherited-role column, no cell
            // editing, and full-row selection stays on.
            if (m_ShowRoleRanking)
            {
                // Set attributes for column 4
                r = m_refRolesListViewTree.Columns.AddColumn(4, Resource.StringResource.Singleton.GetString("Cap_RoleRanking"), 80);
                r.IsSortable = true;
                r.HeaderColor = SystemColors.ControlText;
                m_refRolesListDocTree.SortingComparer = new PermissionManagementComparer(m_refRolesListViewTree);
                m_refRolesListViewTree.ColumnSorted += RolesListViewTree_ColumnSorted;
                m_refRolesListViewTree.ColumnSorting += RolesListViewTree_ColumnSorting;
            }
            // The selection handler is attached whether or not ranking is shown.
            m_refRolesListViewTree.SelectionChanged += RolesListViewTree_SelectionChanged;

            // create local context menu
            m_RoleContextMenu = new PermissionManagementContextMenu(PermissionManagementType.Project_Role, ref m_refRolesListViewTree, m_refDWCoreObject);
            // The click goes to the same shared handler as the other trees; this menu was created
            // with type Project_Role.
            m_RoleContextMenu.Click += new PermissionManagementContextMenu.ClickEventHandler(ContextMenu_Click);
            m_refRolesListViewTree.AttachContextMenu(m_RoleContextMenu);

            // The "InitRolesTree" suffix keeps this tree's saved state apart from the objects
            // tree, and the assignment replaces the state object stored in the field by
            // InitSsoObjectsTree.
            m_PersistControlState =
                new PersistControlState(this.Name + "InitRolesTree", m_refRolesListViewTree, true);
            m_PersistControlState.RestoreControlState();
            // The same rule as in the objects tree applies: a restored sort on ranking column 4
            // switches the roles doc to SortOnClick.
            if (m_ShowRoleRanking && m_refRolesListDocTree.SortColumnID == 4)
            {
                m_refRolesListDocTree.SortingMode = SortMode.SortOnClick;
            }
        }

        /// <summary>
        /// Init tree for permissions
        /// </summary>
        protected void InitPermissionsTree()
        {
            // Permissions have only a name and a description column, no ranking variant, and
            // SortingMode is never set, so the doc keeps its own default mode.
            m_refPermissionsListDocTree =
                 new ListDocTree(DocDataMode.Object, 1);   // Create ListDoc and start with 1 Column
            m_refPermissionsListViewTree = new ListViewTree(m_refPermissionsListDocTree);   // Create ListView and connect it with ListDoc
            m_refPermissionsListViewTree.KeyDown += new KeyEventHandler(m_refPermissionsListViewTree_KeyDown);
            m_refPermissionsListViewTree.Dock = DockStyle.Fill;         // Dock the ListView
            pnlPermissionsTree.Controls.Add(m_refPermissionsListViewTree);                // Insert ListView into the FormControl
            m_refPermissionsListViewTree.UseStandardHelpIcons = true;   // Display standard messages for "Column or Item is empty"
            m_refPermissionsListViewTree.Caption = false;               // Disable visibility of Caption (MapBar)
            m_refPermissionsListViewTree.Appearance = XPStyle.Disabled;  // Disable XP mode
            m_refPermissionsListViewTree.BorderColor = SystemColors.MenuText;   // Set BorderColor 
            m_refPermissionsListViewTree.BorderStyle = BorderStyle.Fixed3D;     // Set BorderStyle (None | Fixed3D | FixedSingle)
            m_refPermissionsListViewTree.BackColor = SystemColors.Window;   // Sets the standard background-color
            m_refPermissionsListViewTree.Header = true;                 // Enable visibility of Header
            m_refPermissionsListViewTree.SelectionMode = SelectionMode.MultiSimple; // Set selection-mode
            m_refPermissionsListViewTree.FullRowSelect = true;          // Set full-row selection
            m_refPermissionsListViewTree.FitLastColumn = false;         // Fit last column of the headers to client.width
            m_refPermissionsListViewTree.IconImageList = m_refDWCoreObject.SsoImageManager.ImageList;
            m_refPermissionsListViewTree.MenuToolbarImageList = ImageManager.Singleton.ImageList;

            m_refPermissionsListDocTree.SortingOrder = SortOrder.NeutralSorted;
            m_refPermissionsListDocTree.AllowSubControls = true;

            IColumnNode r = null;

            // Set attributes for column 1

            r = m_refPermissionsListViewTree.Columns[0];
            r.IsSortable = true;
            r.HeaderText = StringResource.Singleton.GetString("Cap_Name");   // Set text into column header 
            r.HeaderColor = SystemColors.ControlText;

            // Set attributes for column 2
            r = m_refPermissionsListViewTree.Columns.AddColumn(1, Resource.StringResource.Singleton.GetString("Cap_Description"), 180);
            r.IsSortable = true;
            r.HeaderColor = SystemColors.ControlText;
            // Only a selection handler is attached here; there are no sort or edit events for
            // permissions.
            m_refPermissionsListViewTree.SelectionChanged += PermissionsListViewTree_SelectionChanged;

            // create local context menu
            m_PermissionContextMenu =
                new PermissionManagementContextMenu(PermissionManagementType.Project_Permission,
                                                    ref m_refPermissionsListViewTree, m_refDWCoreObject);
            m_PermissionContextMenu.Click += new PermissionManagementContextMenu.ClickEventHandler(ContextMenu_Click);
            m_refPermissionsListViewTree.AttachContextMenu(m_PermissionContextMenu);

            // This replaces m_PersistControlState once more under its own key suffix.
            m_PersistControlState =
                new PersistControlState(this.Name + "InitPermissionsTree", m_refPermissionsListViewTree, true);
            m_PersistControlState.RestoreControlState();
        }

        /// <summary>
        /// Init filters
        /// </summary>
        private void InitializeFilters()
        {
            // LoadFilters must run first because both filter controls below are built from the
            // filter objects it fills in, with defaults when nothing is stored.
            LoadFilters();

            // The object filter control receives the filter, the providers and the full permission
            // list; LoadAuthorizationObjects later reads the permissions checked here through
            // GetCheckedPermissions and IsNoPermissionChecked.
            m_refSsoObjectFilterControl = new ctlSsoObjectFilter2(m_refSsoObjectFilter, m_refDWCoreObject.Providers, m_refDWCoreObject.GetPermissions());
            // Search and Save from the filter control are routed to this control's handlers.
            m_refSsoObjectFilterControl.Search += new delegSearchSsoObjectFilter(SsoObjectFilterControl_Search);
            m_refSsoObjectFilterControl.Save += new delegSaveSsoObjectFilter(SsoObjectFilterControl_Save);
            m_refSsoObjectFilterControl.Dock = DockStyle.Fill;                    // Dock ctlSsoObjectFilter-Control
            m_refSsoObjectFilterControl.IsVisible = true;
            // The system-user option is passed on so the filter control matches the ShowSystemUser
            // setting used when static objects are skipped during loading.
            m_refSsoObjectFilterControl.ShowSystemUserFilter = ShowSystemUser;
            pnlSsoObjectsFilter.Controls.Add(m_refSsoObjectFilterControl);      // Insert ctlSsoObjectFilter-Control into the FormControl

            // This restores the saved pane layout: a pane saved as visible reopens at its stored
            // width, otherwise it is collapsed.
            if (m_refSsoFilterControlDataObject.Visible)
            {
                ShowMembersFilter(m_refSsoFilterControlDataObject.Width);
            }
            else
            {
                HideMembersFilter();
            }

            // The roles pane uses a plain name filter instead of the SSO object filter.
            m_refRolesNameFilterControl = new ctlNameFilter(m_refRolesNameFilter);
            m_refRolesNameFilterControl.Search += new delegSearchNameFilter(RolesFilterControl_Search);
            m_refRolesNameFilterControl.Save += new delegSaveNameFilter(RolesFilterControl_Save);
            m_refRolesNameFilterControl.Dock = DockStyle.Fill;                    // Dock ctlNameFilter-Control
            m_refRolesNameFilterControl.IsVisible = true;
            pnlRolesFilter.Controls.Add(m_refRolesNameFilterControl);      // Insert ctlNameFilter-Control into the FormControl
            // Here ShowSystemUserFilter is set after the control is added to the panel, whereas
            // the objects filter sets it before.
            m_refRolesNameFilterControl.ShowSystemUserFilter = ShowSystemUser;

            // The roles pane layout is restored the same way as the object pane, from its own
            // stored data object.
            if (m_refNameFilterControlDataObject.Visible)
            {
                ShowRolesFilter(m_refNameFilterControlDataObject.Width);
            }
            else
            {
                HideRolesFilter();
            }
        }

        /// <summary>
        /// Load filters from the user settings
        /// </summary>
        private void LoadFilters()
        {
            // GetSsoFilter2
            m_refSsoObjectFilter = RegistryUserSettings.Singleton.GetSsoFilter2(m_refDWCoreObject.CosID, null);
            // A null result means no filter is stored for this CosID, so a default with pattern
            // "*" over all providers is created.
            if (m_refSsoObjectFilter == null)
            {
                m_refSsoObjectFilter = new SsoFilter2();
                m_refSsoObjectFilter.Initialize("*", true, true, m_refDWCoreObject.Providers, false, true, true);
            }
            // The pane layout is stored apart from the filter contents, and each has its own save
            // method.
            m_refSsoFilterControlDataObject = RegistryUserSettings.Singleton.GetSsoFilterControlDataObject(m_refDWCoreObject.CosID);
            if (m_refSsoFilterControlDataObject == null)
            {
                // The default width of 274 equals the minimum width that ShowMembersFilter
                // enforces.
                m_refSsoFilterControlDataObject = new SsoFilterControlDataObject(false, 274);
            }

            // GetNameFilter
            m_refRolesNameFilter = RegistryUserSettings.Singleton.GetNameFilter(m_refDWCoreObject.CosID);
            if (m_refRolesNameFilter == null)
            {
                // The default roles filter matches every name with "*".
                m_refRolesNameFilter = new NameFilter("*");
            }
            m_refNameFilterControlDataObject = RegistryUserSettings.Singleton.GetNameFilterControlDataObject2(m_refDWCoreObject.CosID);
            if (m_refNameFilterControlDataObject == null)
            {
                // This default also uses 274, the minimum applied by ShowRolesFilter, even though
                // the arguments come in a different order from the SSO data object's constructor.
                m_refNameFilterControlDataObject = new NameFilterControlDataObject2(274, false);
            }
        }

        /// <summary>
        /// Save filter
        /// </summary>
        private void SaveMembersFilterToRegistry()
        {
            // The Save overload is picked by the argument's type, and every save is keyed by the
            // core object's CosID, so each server connection keeps its own settings.
            RegistryUserSettings.Singleton.Save(m_refDWCoreObject.CosID, m_refSsoObjectFilter, null);
        }

        /// <summary>
        /// Save filter control data
        /// </summary>
        private void SaveMembersFilterControlToRegistry()
        {
            // The control's current visibility and LastWidth are copied into the data object
            // before saving, so the next LoadFilters restores the pane as it is now.
            m_refSsoFilterControlDataObject.Visible = m_refSsoObjectFilterControl.IsVisible;
            m_refSsoFilterControlDataObject.Width = m_refSsoObjectFilterControl.LastWidth;
            RegistryUserSettings.Singleton.Save(m_refDWCoreObject.CosID, m_refSsoFilterControlDataObject, null);
        }

        /// <summary>
        /// Toggle filter for objects
        /// </summary>
        private void GUI_ToggleMembersFilter()
        {
            // The client is marked busy for the toggle, and the finally block marks it ready again
            // even if resizing or saving throws.
            try
            {
                DWFormsUtilities.SetClientBusy();
                this.SuspendLayout();

                // The width is captured only while the pane is still visible, just before it is
                // hidden. Example: a visible pane 320 wide stores LastWidth = 320, and the next
                // toggle reopens it via ShowMembersFilter(320).
                if (m_refSsoObjectFilterControl.IsVisible)
                {
                    m_refSsoObjectFilterControl.LastWidth = m_refSsoObjectFilterControl.Width;
                }
                m_refSsoObjectFilterControl.IsVisible = !m_refSsoObjectFilterControl.IsVisible;
                if (m_refSsoObjectFilterControl.IsVisible)
                {
                    ShowMembersFilter(m_refSsoObjectFilterControl.LastWidth);
                    this.ResumeLayout(true);
                }
                else
                {
                    HideMembersFilter();
                    this.ResumeLayout(true);
                }

                // The layout is saved after every toggle, so the pane's state carries over into
                // the next session.
                SaveMembersFilterControlToRegistry();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Show objects filter with width
        /// </summary>
        private void ShowMembersFilter(int width)
        {
            // The splitter is enabled only while the filter pane is open.
            m_refSsoObjectFilterControl.IsVisible = true;
            m_refSsoObjectFilterControl.Enabled = true;
            sptSsoObjects.Enabled = true;
            // The tree panel takes the splitter container's width minus the filter width plus 6,
            // with 274 as the floor. Example: with a container 1000 wide, width 200 gives 1000 −
            // 274 = 726, and width 300 gives 1000 − 306 = 694.
            if (width <= 274)
            {
                // minimum width
                pnlSsoObjectsTree.Width = this.pnlSsoObjectsTreeSplitterFilter.Width - 274;
            }
            else
            {
                pnlSsoObjectsTree.Width = this.pnlSsoObjectsTreeSplitterFilter.Width - (width + 6);
            }
            // The search toolbar button stays pushed to match the pane's visibility.
            tbtnSsoObjects_Search.Pushed = true;
        }

        /// <summary>
        /// Hide objects filter
        /// </summary>
        private void HideMembersFilter()
        {
            m_refSsoObjectFilterControl.IsVisible = false;
            m_refSsoObjectFilterControl.Enabled = false;
            sptSsoObjects.Enabled = false;
            // When hidden, the tree panel fills the whole container width.
            pnlSsoObjectsTree.Width = pnlSsoObjectsTreeSplitterFilter.Width;
            tbtnSsoObjects_Search.Pushed = false;
        }

        /// <summary>
        /// Save roles filter
        /// </summary>
        private void SaveRolesFilterToRegistery()
        {
            RegistryUserSettings.Singleton.Save(m_refDWCoreObject.CosID, m_refRolesNameFilter, null);
        }

        /// <summary>
        /// Save roles filter control data
        /// </summary>
        private void SaveRolesFilterControlToRegistry()
        {
            m_refNameFilterControlDataObject.Visible = m_refRolesNameFilterControl.IsVisible;
            m_refNameFilterControlDataObject.Width = m_refRolesNameFilterControl.LastWidth;
            RegistryUserSettings.Singleton.Save(m_refDWCoreObject.CosID, m_refNameFilterControlDataObject, null);
        }

        /// <summary>
        /// Toggle filter for roles
        /// </summary>
        private void GUI_ToggleRolesFilter()
        {
            // Unlike the object pane toggle, this one does not set the client busy and uses no
            // try/finally.
            this.SuspendLayout();

            // As for the object pane, the width is stored only when the pane is about to be
            // hidden, so reopening restores it.
            if (m_refRolesNameFilterControl.IsVisible)
            {
                m_refRolesNameFilterControl.LastWidth = m_refRolesNameFilterControl.Width;
            }
            m_refRolesNameFilterControl.IsVisible = !m_refRolesNameFilterControl.IsVisible;
            if (m_refRolesNameFilterControl.IsVisible)
            {
                ShowRolesFilter(m_refRolesNameFilterControl.LastWidth);
            }
            else
            {
                HideRolesFilter();
            }
            this.ResumeLayout(true);

            // Visibility and width are saved after each toggle.
            SaveRolesFilterControlToRegistry();
        }

        /// <summary>
        /// Show roles filter with width
        /// </summary>
        private void ShowRolesFilter(int width)
        {
            m_refRolesNameFilterControl.IsVisible = true;
            m_refRolesNameFilterControl.Enabled = true;
            sptRoles.Enabled = true;
            // The sizing rule matches ShowMembersFilter: the tree gets the container width minus
            // 274 at or below the minimum, otherwise minus (width + 6).
            if (width <= 274)
            {
                // minimum width
                pnlRolesTree.Width = pnlRolesTreeSplitterFilter.Width - 274;
            }
            else
            {
                pnlRolesTree.Width = pnlRolesTreeSplitterFilter.Width - (width + 6);
            }
            tbtnRoles_Search.Pushed = true;
        }

        /// <summary>
        /// Hide roles filter
        /// </summary>
        private void HideRolesFilter()
        {
            m_refRolesNameFilterControl.IsVisible = false;
            m_refRolesNameFilterControl.Enabled = false;
            sptRoles.Enabled = false;
            // The hidden pane gives the tree panel the full container width, and the search button
            // is released.
            pnlRolesTree.Width = pnlRolesTreeSplitterFilter.Width;
            tbtnRoles_Search.Pushed = false;
        }

        /// <summary>
        /// Stop loading if possible
        /// </summary>
        public void StopLoad()
        {
            // The flag is polled once per item in LoadAuthorizationObjects. Because that loop
            // calls Application.DoEvents, a stop click can be handled while loading is still
            // running.
            m_StopLoading = true;
            // The null check lets StopLoad be called before a core object is set.
            if (m_refDWCoreObject != null)
            {
                m_refDWCoreObject.DeactivateFastLoad();
            }
        }

        /// <summary>
        /// Function for (re)loading of autorization-objects (users, groups, computers ...)
        /// This function will load all needed data from server which needed to display informations correct
        /// </summary>
        private void LoadAuthorizationObjects()
        {
            // IsLoading stays true for the whole load and is cleared in the outer finally, even
            // after an error.
            IsLoading = true;
            bool isObjectSelected = true;
            try
            {
                try
                {
                    // Both filters and Refresh are disabled and Stop is enabled for the duration;
                    // the toolbar is redrawn right away so the change shows before the
                    // long-running calls.
                    m_refSsoObjectFilterControl.Enabled = false;
                    m_refRolesNameFilterControl.Enabled = false;
                    tbarSsoObjects.Refresh();
                    tbtnSsoObjects_StopLoading.Enabled = true;
                    tbtnSsoObjects_Refresh.Enabled = false;

                    ArrayList alAuthObjects;   // List for loaded authorization-objects

                    // Fast load is turned on just before the objects are fetched. It is turned off
                    // again after the loop, in the catch block, and by StopLoad.
                    m_refDWCoreObject.TransferAuthenticationObjectsToAuthorization();
                    m_refDWCoreObject.ActivateFastLoad();
                    alAuthObjects = m_refDWCoreObject.GetAuthorizationObjects(); // Load all authorization-objects

                    // The status bar starts at 0 of the total number of fetched objects.
                    SetStatusbar_SsoObjects_CurrentCount(0, alAuthObjects.Count);

                    // The tree is cleared, and updates are switched off so that adding nodes does
                    // not redraw it each time.
                    m_refSsoObjectsListDocTree.RemoveAll();
                    m_refSsoObjectsListDocTree.Update = false;
                    // The current sort order is saved so it can be put back after loading; the
                    // error path in the catch block does not restore it.
                    SortOrder sao = m_refSsoObjectsListDocTree.SortingOrder;  // Save current sorting order-type
                    m_refSsoObjectsListDocTree.SortingOrder = SortOrder.Sorted; // Use normal sorting

                    // Items are drawn in the normal window-text colour only when the filter
                    // matches everything, and in blue otherwise.
                    if (m_refSsoObjectFilterControl.MatchAll)
                    {
                        m_refSsoObjectsListViewTree.ItemFontColor = SystemColors.WindowText;  // Show item in normal mode
                    }
                    else
                    {
                        m_refSsoObjectsListViewTree.ItemFontColor = Color.Blue;               // Show item in filter mode
                    }
                    var efficientPermissions = m_refSsoObjectFilterControl.GetCheckedPermissions();
                    var efficientPermissionCount = efficientPermissions.Count;
                    // The "none" pseudo-permission is counted as well, so checking every box gives
                    // permission count + 1. Example: with 4 permissions and all 5 boxes checked,
                    // no per-object check runs; with 3 boxes checked, each object's effective
                    // permissions are tested.
                    var mustCheckEfficientPermissions =
                        !(m_refDWCoreObject.GetPermissions().Count + 1 == efficientPermissionCount);
                    // take into account the built in "none" permission
                    int visibleListCount = 0;
                    // handle ssoobject list
                    for (int i = 0; i < alAuthObjects.Count; i++)
                    {
                        // The flag is reset for every object. Static objects are dropped unless
                        // ShowSystemUser is set.
                        isObjectSelected = true;
                        if ((alAuthObjects[i] as AuthorizationObject).IsStatic && !ShowSystemUser)
                        {
                            isObjectSelected = false;
                        }
                        if (isObjectSelected) // founded object match the filter settings
                        {
                            // check permissions
                            if (mustCheckEfficientPermissions)
                            {
                                // An object passes if any of its effective permissions is among
                                // the checked ones. Otherwise, if "no permission" is checked, it
                                // passes only when it has no effective permissions at all.
                                isObjectSelected = false;
                                var effectivePermissions = m_refDWCoreObject.GetEffectivePermissions(alAuthObjects[i] as AuthorizationObject);
                                foreach (var reqPermission in efficientPermissions)
                                {
                                    if (effectivePermissions.Contains(reqPermission))
                                    {
                                        isObjectSelected = true;
                                        break;
                                    }
                                }
                                if (!isObjectSelected && m_refSsoObjectFilterControl.IsNoPermissionChecked())
                                {
                                    isObjectSelected = (effectivePermissions.Count == 0);
                                }
                            }
                        }
                        if (isObjectSelected)
                        {
                            // The tree is redrawn on every Nth index (N from
                            // SetTreeListUpdateFrequency) and at the last index. The test only
                            // runs for objects that pass the filter, and i counts all fetched
                            // objects, so some refresh points are skipped.
                            if (i % SetTreeListUpdateFrequency(alAuthObjects.Count) == 0 ||
                                i == alAuthObjects.Count - 1)
                            {
                                m_refSsoObjectsListDocTree.Update = true;
                            }
                            // The node is added while Update is false, unless this index is a
                            // refresh point.
                            CreateNode_AuthObjectTree(alAuthObjects[i] as AuthorizationObject);

                            if (m_refSsoObjectsListDocTree.Update)
                            {
                                // At a refresh point the status bar shows the position in the full
                                // list (i + 1 of the total), and DoEvents lets the UI repaint and
                                // handle a stop click.
                                SetStatusbar_SsoObjects_CurrentCount(i + 1, alAuthObjects.Count);
                                Application.DoEvents();
                            }
                            visibleListCount++;
                            // Updates are switched off again after every node, so only refresh
                            // points redraw.
                            m_refSsoObjectsListDocTree.Update = false;
                        }

                        // The stop flag is checked after every object, filtered or not. The status
                        // bar keeps the position reached, and the loop exits with the nodes added
                        // so far left in place.
                        if (m_StopLoading)
                        {
                            SetStatusbar_SsoObjects_CurrentCount(i + 1, alAuthObjects.Count);
                            Application.DoEvents();
                            break;
                        }
                    }   // for

                    // After a full pass the status bar shows the visible count as both current and
                    // total; after a stop, the position from the break is left as it is.
                    if (!m_StopLoading)
                        SetStatusbar_SsoObjects_CurrentCount(visibleListCount, visibleListCount);

                    m_refDWCoreObject.DeactivateFastLoad();

                    // The sort order is restored before updates are re-enabled, so the tree is
                    // sorted and redrawn once with every node in it.
                    m_refSsoObjectsListDocTree.SortingOrder = sao;     // Restore sorting order
                    m_refSsoObjectsListDocTree.Update = true;
                    m_refSsoObjectsListViewTree.Update();
                    SetToolbarButtonsState_AuthObjects();
                }
                catch (Exception ex)
                {
                    // If an error occurs, redraw is re-enabled and fast load is turned off before
                    // the warning is shown, so the tree and the core object are not left in
                    // loading mode.
                    m_refSsoObjectsListDocTree.Update = true;
                    m_refDWCoreObject.DeactivateFastLoad();
                    SetToolbarButtonsState_AuthObjects();
                    ShowWarning(StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), ex);
                }
            }
            finally
            {
                // Toolbar buttons and filter controls are restored and IsLoading is cleared
                // whether the load finished, was stopped or failed.
                tbtnSsoObjects_StopLoading.Enabled = false;
                tbtnSsoObjects_Refresh.Enabled = true;
                m_refSsoObjectFilterControl.Enabled = true;
                m_refRolesNameFilterControl.Enabled = true;
                IsLoading = false;
            }
        }
    }
}
