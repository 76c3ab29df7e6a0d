using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using QuateTo.Resources;
using QuateTo.Tools;
using QuateTo.Controls;
using QuaneRaControls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
using ZalneZa.Repository.SsoApi;


namespace AlnoLix.Controls
{
    /// <summary>
    /// Control for administration of users, groups and roles.
    /// </summary>
    public partial class ctlSso : System.Windows.Forms.UserControl, ISsoProviderHelp
    {
        // A repeat of the delegate that ctlSso.NestedTypes.cs declares (the copy that builds).
#if REPEATED_ONBUTTONHELP
        public delegate void OnButtonHelp();
#endif
        public event OnButtonHelp HelpClicked;

        /// <summary>
        /// MinValue makes the first GetDBDate call always reach the database, because MinValue plus
        /// one minute is always earlier than the current time.
        /// </summary>
        private System.DateTime m_CurrentDate = DateTime.MinValue;
        private System.Collections.ArrayList m_AssignObjects = new System.Collections.ArrayList();
        private bool m_ShowSystemUser = true;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.ContextMenu cmnuMembersImport;
        private System.Windows.Forms.ToolBarButton tbtnGroups_New;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Delete;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Separator1;
        private System.Windows.Forms.ToolBarButton tbtnGroups_AssignMembers;
        private System.Windows.Forms.ToolBarButton tbtnGroups_AssignRoles;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Separator2;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Expand;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Collapse;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Separator3;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Search;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Refresh;
        private System.Windows.Forms.ToolBarButton tbtnGroups_StopLoading;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Help;
        private System.Windows.Forms.ToolBarButton tbtnRoles_Delete;
        private System.Windows.Forms.ToolBarButton tbtnRoles_Separator1;
        private System.Windows.Forms.ToolBarButton tbtnRoles_AssignMembers;
        private System.Windows.Forms.ToolBarButton tbtnRoles_AssignGroups;
        private System.Windows.Forms.ToolBarButton tbtnRoles_Separator2;
        private System.Windows.Forms.ToolBarButton tbtnRoles_Expand;
        private System.Windows.Forms.ToolBarButton tbtnRoles_Collapse;
        private System.Windows.Forms.ToolBarButton tbtnRoles_Separator3;
        private System.Windows.Forms.ToolBarButton tbtnRoles_Refresh;
        private System.Windows.Forms.ToolBarButton tbtnRoles_StopLoading;
        private System.Windows.Forms.ToolBarButton tbtnRoles_Help;
        private System.Windows.Forms.ToolBarButton tbtnGroups_Properties;
        private System.Windows.Forms.ToolBarButton tbtnRoles_Properties;

        private System.Windows.Forms.ToolBarButton tbtnMembers_New;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Properties;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Delete;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Separator1;
        private System.Windows.Forms.ToolBarButton tbtnMembers_AddGroup;
        private System.Windows.Forms.ToolBarButton tbtnMembers_AddRole;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Separator2;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Expand;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Collapse;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Separator3;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Search;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Refresh;
        private System.Windows.Forms.ToolBarButton tbtnMembers_StopLoading;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Help;
        private System.Windows.Forms.Splitter sptMembers;
        private System.Windows.Forms.Splitter sptGroups;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabpMembers;
        private System.Windows.Forms.ToolBar tbarMembers;
        private System.Windows.Forms.Panel pnlMembersFilter;
        private System.Windows.Forms.Panel pnlMembersMain;
        private System.Windows.Forms.Panel pnlMembersTreeSplitterFilter;
        private System.Windows.Forms.StatusBar sbarMembers;
        private System.Windows.Forms.StatusBarPanel spnlMembersCurrentCount;
        private System.Windows.Forms.TabPage tabpGroups;
        private System.Windows.Forms.ToolBar tbarGroups;
        private System.Windows.Forms.Panel pnlGroupsMain;
        private System.Windows.Forms.Panel pnlGroupsTreeSplitterFilter;
        private System.Windows.Forms.Panel pnlGroupsFilter;
        private System.Windows.Forms.StatusBar sbarGroups;
        private System.Windows.Forms.StatusBarPanel spnlGroupsCurrentCount;
        private System.Windows.Forms.TabPage tabpRoles;
        private System.Windows.Forms.ToolBar tbarRoles;
        private System.Windows.Forms.Panel pnlMembersTree;
        private System.Windows.Forms.Panel pnlGroupsTree;

        // Container for controls.
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Tree control for the control "Members".
        /// </summary>
        private ListViewTree m_refMembersListViewTree;
        /// <summary>
        /// Wrapper class for the tree control in list mode for the control "Members".
        /// </summary>
        private ListDocTree m_refMembersListDocTree;
        /// <summary>
        /// Filter control between the toolbar and the tree for the control "Members".
        /// </summary>
        private ctlSsoObjectFilter2 m_refMembersFilterControl;
        /// <summary>
        /// Filter Settings for the control "Members".
        /// </summary>
        private SsoFilter2 m_refMembersFilter;
        /// <summary>
        /// Container for data to handle the filter control for the control "Members".
        /// </summary>
        private SsoFilterControlDataObject m_refSsoFilterControlDataObject;

        /// <summary>
        /// Tree control for the control "Groups".
        /// </summary>
        private ListViewTree m_refGroupsListViewTree;
        /// <summary>
        /// Wrapper class for the tree control in list mode for the control "Groups".
        /// </summary>
        private ListDocTree m_refGroupsListDocTree;
        /// <summary>
        /// Filter control between the toolbar and the tree for the control "Groups".
        /// </summary>
        private ctlNameFilter m_refGroupsFilterControl;
        /// <summary>
        /// Filter settings for the control "Groups".
        /// </summary>
        private NameFilter m_refGroupsFilter;
        /// <summary>
        /// Container for data to handle the filter control for the control "Groups".
        /// </summary>
        private NameFilterControlDataObject2 m_refGroupsNameFilterControlDataObject;

        /// <summary>
        /// Tree control for the control "Roles".
        /// </summary>
        private ListViewTree m_refRolesListViewTree;
        /// <summary>
        /// Wrapper class for the tree control in list mode for the control "Roles".
        /// </summary>
        private ListDocTree m_refRolesListDocTree;

        /// <summary>
        /// Data object for sytem administration.
        /// </summary>
        private AlnoLix.Tree.Root m_refDWCoreTree;
        /// <summary>
        /// Wrapper class for System administration.
        /// </summary>
        private DWCoreTreeWrapper m_refDWCoreTreeWrapper;

        /// <summary>
        /// Manges the confirmation of deletes.
        /// </summary>
        private DeleteConfirmer m_refDeleteConfirmer;

        private string m_strProductName;
        private Icon m_refDialogIcon;
        private String m_strCulture;

        /// <summary>
        /// Holds the default DateTime until GetDBDate has fetched the database time at least once,
        /// so readers must not treat it as a real server time before that.
        /// </summary>
        private System.DateTime m_DBDate = new DateTime();

        /// <summary>
        /// State und Event Handling me control opening
        /// </summary>
        private PersistControlState m_PersistControlState;

        /// <summary>
        /// Remembers if just one server is configured, if the PersistControlState isn't available
        /// </summary>
        private bool m_TransferAuthorizationObjects = false;

        /// <summary>
        /// The PermissionManagementContextMenu for the Users (To Groups and To Roles
        /// </summary>
        private PermissionManagementContextMenu m_MemberContextMenu;

        /// <summary>
        /// The PermissionManagementContextMenu for the Groups (To Roles)
        /// </summary>
        private PermissionManagementContextMenu m_GroupContextMenu;
        private System.Windows.Forms.ToolBarButton tbtnMembers_PermissionOverview;
        /// <summary>
        /// The PermissionManagementContextMenu for the Roles (To Groups and To Users)
        /// </summary>
        private PermissionManagementContextMenu m_RoleContextMenu;

        /// <summary>
        /// Indicates if the provider is loaded.
        /// </summary>
        private bool m_IsThirdPartyProviderRegisterd = false;

        #region Designer Components
        private bool m_InitComplete = false;
        #endregion

        #region BackgroungWorker Members
        /// <summary>
        /// One-way flag. StopLoad only sets it to true and nothing here clears it, so once loading
        /// is stopped it stays stopped for the life of this control.
        /// </summary>
        private bool m_StopLoading = false;
        #endregion

        private Panel pnlRolesTree;
        private StatusBar statusBar1;
        private Panel pnlRolesMain;
        private StatusBar sbarRoles;
        private StatusBarPanel spnlRolesCurrentCount;

        private frmAssignSsoObjects frmAssign;
        private AlnoLix.Controls.frmProgressInfo m_Progress;

        private bool m_IsAdmin = false;
        private bool m_IsAdminSet = false;
        private bool m_IsCanChangePasswordSet = false;
        private bool m_IsCanChangePassword;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Overview;
        private System.Windows.Forms.ToolBarButton tbtnMembers_Synchronize;
        /// <summary>
        /// message class
        /// </summary>
        private SsoMessages messages;

        #region Component Designer generated code
        /// <summary>
        /// The order in which the tab pages are added to tabMain (Members, Groups, Roles) fixes the
        /// SelectedIndex values 0, 1 and 2 that LoadControl passes on, so reordering the pages
        /// changes which tab each index stands for.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlSso));
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabpMembers = new System.Windows.Forms.TabPage();
            this.tbarMembers = new System.Windows.Forms.ToolBar();
            this.tbtnMembers_New = new System.Windows.Forms.ToolBarButton();
            this.cmnuMembersImport = new System.Windows.Forms.ContextMenu();
            this.tbtnMembers_Properties = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Overview = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Delete = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Separator1 = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_AddGroup = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_AddRole = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Separator2 = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Expand = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Collapse = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Separator3 = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Search = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Refresh = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_StopLoading = new System.Windows.Forms.ToolBarButton();
            this.tbtnMembers_Help = new System.Windows.Forms.ToolBarButton();
            this.pnlMembersMain = new System.Windows.Forms.Panel();
            this.pnlMembersTreeSplitterFilter = new System.Windows.Forms.Panel();
            this.pnlMembersFilter = new System.Windows.Forms.Panel();
            this.sptMembers = new System.Windows.Forms.Splitter();
            this.pnlMembersTree = new System.Windows.Forms.Panel();
            this.sbarMembers = new System.Windows.Forms.StatusBar();
            this.spnlMembersCurrentCount = new System.Windows.Forms.StatusBarPanel();
            this.tabpGroups = new System.Windows.Forms.TabPage();
            this.tbarGroups = new System.Windows.Forms.ToolBar();
            this.tbtnGroups_New = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Properties = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Delete = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Separator1 = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_AssignMembers = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_AssignRoles = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Separator2 = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Expand = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Collapse = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Separator3 = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Search = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Refresh = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_StopLoading = new System.Windows.Forms.ToolBarButton();
            this.tbtnGroups_Help = new System.Windows.Forms.ToolBarButton();
            this.pnlGroupsMain = new System.Windows.Forms.Panel();
            this.pnlGroupsTreeSplitterFilter = new System.Windows.Forms.Panel();
            this.pnlGroupsFilter = new System.Windows.Forms.Panel();
            this.sptGroups = new System.Windows.Forms.Splitter();
            this.pnlGroupsTree = new System.Windows.Forms.Panel();
            this.sbarGroups = new System.Windows.Forms.StatusBar();
            this.spnlGroupsCurrentCount = new System.Windows.Forms.StatusBarPanel();
            this.tabpRoles = new System.Windows.Forms.TabPage();
            this.pnlRolesMain = new System.Windows.Forms.Panel();
            this.sbarRoles = new System.Windows.Forms.StatusBar();
            this.spnlRolesCurrentCount = new System.Windows.Forms.StatusBarPanel();
            this.pnlRolesTree = new System.Windows.Forms.Panel();
            this.tbarRoles = new System.Windows.Forms.ToolBar();
            this.tbtnRoles_Properties = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_Delete = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_Separator1 = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_AssignMembers = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_AssignGroups = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_Separator2 = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_Expand = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_Collapse = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_Separator3 = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_Refresh = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_StopLoading = new System.Windows.Forms.ToolBarButton();
            this.tbtnRoles_Help = new System.Windows.Forms.ToolBarButton();
            this.lblHeader = new System.Windows.Forms.Label();
            this.tbtnMembers_PermissionOverview = new System.Windows.Forms.ToolBarButton();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.tbtnMembers_Synchronize = new System.Windows.Forms.ToolBarButton();
            this.tabMain.SuspendLayout();
            this.tabpMembers.SuspendLayout();
            this.pnlMembersMain.SuspendLayout();
            this.pnlMembersTreeSplitterFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnlMembersCurrentCount)).BeginInit();
            this.tabpGroups.SuspendLayout();
            this.pnlGroupsMain.SuspendLayout();
            this.pnlGroupsTreeSplitterFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnlGroupsCurrentCount)).BeginInit();
            this.tabpRoles.SuspendLayout();
            this.pnlRolesMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnlRolesCurrentCount)).BeginInit();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Controls.Add(this.tabpMembers);
            this.tabMain.Controls.Add(this.tabpGroups);
            this.tabMain.Controls.Add(this.tabpRoles);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            this.tabMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabMain_KeyDown);
            // 
            // tabpMembers
            // 
            this.tabpMembers.Controls.Add(this.tbarMembers);
            this.tabpMembers.Controls.Add(this.pnlMembersMain);
            resources.ApplyResources(this.tabpMembers, "tabpMembers");
            this.tabpMembers.Name = "tabpMembers";
            // 
            // tbarMembers
            // 
            resources.ApplyResources(this.tbarMembers, "tbarMembers");
            this.tbarMembers.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbtnMembers_New,
            this.tbtnMembers_Properties,
            this.tbtnMembers_Overview,
            this.tbtnMembers_Delete,
            this.tbtnMembers_Synchronize,
            this.tbtnMembers_Separator1,
            this.tbtnMembers_AddGroup,
            this.tbtnMembers_AddRole,
            this.tbtnMembers_Separator2,
            this.tbtnMembers_Expand,
            this.tbtnMembers_Collapse,
            this.tbtnMembers_Separator3,
            this.tbtnMembers_Search,
            this.tbtnMembers_Refresh,
            this.tbtnMembers_StopLoading,
            this.tbtnMembers_Help});
            this.tbarMembers.Divider = false;
            this.tbarMembers.Name = "tbarMembers";
            this.tbarMembers.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbarMembers_ButtonClick);
            // 
            // tbtnMembers_New
            // 
            this.tbtnMembers_New.DropDownMenu = this.cmnuMembersImport;
            this.tbtnMembers_New.Name = "tbtnMembers_New";
            // 
            // tbtnMembers_Properties
            // 
            this.tbtnMembers_Properties.Name = "tbtnMembers_Properties";
            // 
            // tbtnMembers_Overview
            // 
            this.tbtnMembers_Overview.Name = "tbtnMembers_Overview";
            // 
            // tbtnMembers_Delete
            // 
            this.tbtnMembers_Delete.Name = "tbtnMembers_Delete";
            // 
            // tbtnMembers_Separator1
            // 
            this.tbtnMembers_Separator1.Name = "tbtnMembers_Separator1";
            this.tbtnMembers_Separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnMembers_AddGroup
            // 
            this.tbtnMembers_AddGroup.Name = "tbtnMembers_AddGroup";
            // 
            // tbtnMembers_AddRole
            // 
            this.tbtnMembers_AddRole.Name = "tbtnMembers_AddRole";
            // 
            // tbtnMembers_Separator2
            // 
            this.tbtnMembers_Separator2.Name = "tbtnMembers_Separator2";
            this.tbtnMembers_Separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnMembers_Expand
            // 
            this.tbtnMembers_Expand.Name = "tbtnMembers_Expand";
            // 
            // tbtnMembers_Collapse
            // 
            this.tbtnMembers_Collapse.Name = "tbtnMembers_Collapse";
            // 
            // tbtnMembers_Separator3
            // 
            this.tbtnMembers_Separator3.Name = "tbtnMembers_Separator3";
            this.tbtnMembers_Separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnMembers_Search
            // 
            this.tbtnMembers_Search.Name = "tbtnMembers_Search";
            this.tbtnMembers_Search.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // tbtnMembers_Refresh
            // 
            this.tbtnMembers_Refresh.Name = "tbtnMembers_Refresh";
            // 
            // tbtnMembers_StopLoading
            // 
            this.tbtnMembers_StopLoading.Name = "tbtnMembers_StopLoading";
            // 
            // tbtnMembers_Help
            // 
            this.tbtnMembers_Help.Name = "tbtnMembers_Help";
            // 
            // pnlMembersMain
            // 
            resources.ApplyResources(this.pnlMembersMain, "pnlMembersMain");
            this.pnlMembersMain.Controls.Add(this.pnlMembersTreeSplitterFilter);
            this.pnlMembersMain.Controls.Add(this.sbarMembers);
            this.pnlMembersMain.Name = "pnlMembersMain";
            // 
            // pnlMembersTreeSplitterFilter
            // 
            this.pnlMembersTreeSplitterFilter.Controls.Add(this.pnlMembersFilter);
            this.pnlMembersTreeSplitterFilter.Controls.Add(this.sptMembers);
            this.pnlMembersTreeSplitterFilter.Controls.Add(this.pnlMembersTree);
            resources.ApplyResources(this.pnlMembersTreeSplitterFilter, "pnlMembersTreeSplitterFilter");
            this.pnlMembersTreeSplitterFilter.Name = "pnlMembersTreeSplitterFilter";
            this.pnlMembersTreeSplitterFilter.Resize += new System.EventHandler(this.pnlMembersTreeSplitterFilter_Resize);
            // 
            // pnlMembersFilter
            // 
            this.pnlMembersFilter.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMembersFilter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.pnlMembersFilter, "pnlMembersFilter");
            this.pnlMembersFilter.Name = "pnlMembersFilter";
            // 
            // sptMembers
            // 
            this.sptMembers.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.sptMembers, "sptMembers");
            this.sptMembers.Name = "sptMembers";
            this.sptMembers.TabStop = false;
            // 
            // pnlMembersTree
            // 
            resources.ApplyResources(this.pnlMembersTree, "pnlMembersTree");
            this.pnlMembersTree.Name = "pnlMembersTree";
            // 
            // sbarMembers
            // 
            resources.ApplyResources(this.sbarMembers, "sbarMembers");
            this.sbarMembers.Name = "sbarMembers";
            this.sbarMembers.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.spnlMembersCurrentCount});
            this.sbarMembers.ShowPanels = true;
            this.sbarMembers.SizingGrip = false;
            // 
            // spnlMembersCurrentCount
            // 
            this.spnlMembersCurrentCount.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(this.spnlMembersCurrentCount, "spnlMembersCurrentCount");
            // 
            // tabpGroups
            // 
            this.tabpGroups.Controls.Add(this.tbarGroups);
            this.tabpGroups.Controls.Add(this.pnlGroupsMain);
            resources.ApplyResources(this.tabpGroups, "tabpGroups");
            this.tabpGroups.Name = "tabpGroups";
            // 
            // tbarGroups
            // 
            resources.ApplyResources(this.tbarGroups, "tbarGroups");
            this.tbarGroups.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbtnGroups_New,
            this.tbtnGroups_Properties,
            this.tbtnGroups_Delete,
            this.tbtnGroups_Separator1,
            this.tbtnGroups_AssignMembers,
            this.tbtnGroups_AssignRoles,
            this.tbtnGroups_Separator2,
            this.tbtnGroups_Expand,
            this.tbtnGroups_Collapse,
            this.tbtnGroups_Separator3,
            this.tbtnGroups_Search,
            this.tbtnGroups_Refresh,
            this.tbtnGroups_StopLoading,
            this.tbtnGroups_Help});
            this.tbarGroups.Divider = false;
            this.tbarGroups.Name = "tbarGroups";
            this.tbarGroups.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbarGroups_ButtonClick);
            // 
            // tbtnGroups_New
            // 
            this.tbtnGroups_New.Name = "tbtnGroups_New";
            // 
            // tbtnGroups_Properties
            // 
            this.tbtnGroups_Properties.Name = "tbtnGroups_Properties";
            // 
            // tbtnGroups_Delete
            // 
            this.tbtnGroups_Delete.Name = "tbtnGroups_Delete";
            // 
            // tbtnGroups_Separator1
            // 
            this.tbtnGroups_Separator1.Name = "tbtnGroups_Separator1";
            this.tbtnGroups_Separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnGroups_AssignMembers
            // 
            this.tbtnGroups_AssignMembers.Name = "tbtnGroups_AssignMembers";
            // 
            // tbtnGroups_AssignRoles
            // 
            this.tbtnGroups_AssignRoles.Name = "tbtnGroups_AssignRoles";
            // 
            // tbtnGroups_Separator2
            // 
            this.tbtnGroups_Separator2.Name = "tbtnGroups_Separator2";
            this.tbtnGroups_Separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnGroups_Expand
            // 
            this.tbtnGroups_Expand.Name = "tbtnGroups_Expand";
            // 
            // tbtnGroups_Collapse
            // 
            this.tbtnGroups_Collapse.Name = "tbtnGroups_Collapse";
            // 
            // tbtnGroups_Separator3
            // 
            this.tbtnGroups_Separator3.Name = "tbtnGroups_Separator3";
            this.tbtnGroups_Separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnGroups_Search
            // 
            this.tbtnGroups_Search.Name = "tbtnGroups_Search";
            this.tbtnGroups_Search.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // tbtnGroups_Refresh
            // 
            this.tbtnGroups_Refresh.Name = "tbtnGroups_Refresh";
            // 
            // tbtnGroups_StopLoading
            // 
            this.tbtnGroups_StopLoading.Name = "tbtnGroups_StopLoading";
            // 
            // tbtnGroups_Help
            // 
            this.tbtnGroups_Help.Name = "tbtnGroups_Help";
            // 
            // pnlGroupsMain
            // 
            resources.ApplyResources(this.pnlGroupsMain, "pnlGroupsMain");
            this.pnlGroupsMain.Controls.Add(this.pnlGroupsTreeSplitterFilter);
            this.pnlGroupsMain.Controls.Add(this.sbarGroups);
            this.pnlGroupsMain.Name = "pnlGroupsMain";
            // 
            // pnlGroupsTreeSplitterFilter
            // 
            this.pnlGroupsTreeSplitterFilter.Controls.Add(this.pnlGroupsFilter);
            this.pnlGroupsTreeSplitterFilter.Controls.Add(this.sptGroups);
            this.pnlGroupsTreeSplitterFilter.Controls.Add(this.pnlGroupsTree);
            resources.ApplyResources(this.pnlGroupsTreeSplitterFilter, "pnlGroupsTreeSplitterFilter");
            this.pnlGroupsTreeSplitterFilter.Name = "pnlGroupsTreeSplitterFilter";
            this.pnlGroupsTreeSplitterFilter.Resize += new System.EventHandler(this.pnlGroupsTreeSplitterFilter_Resize);
            // 
            // pnlGroupsFilter
            // 
            this.pnlGroupsFilter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.pnlGroupsFilter, "pnlGroupsFilter");
            this.pnlGroupsFilter.Name = "pnlGroupsFilter";
            // 
            // sptGroups
            // 
            resources.ApplyResources(this.sptGroups, "sptGroups");
            this.sptGroups.Name = "sptGroups";
            this.sptGroups.TabStop = false;
            // 
            // pnlGroupsTree
            // 
            resources.ApplyResources(this.pnlGroupsTree, "pnlGroupsTree");
            this.pnlGroupsTree.Name = "pnlGroupsTree";
            // 
            // sbarGroups
            // 
            resources.ApplyResources(this.sbarGroups, "sbarGroups");
            this.sbarGroups.Name = "sbarGroups";
            this.sbarGroups.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.spnlGroupsCurrentCount});
            this.sbarGroups.ShowPanels = true;
            this.sbarGroups.SizingGrip = false;
            // 
            // spnlGroupsCurrentCount
            // 
            this.spnlGroupsCurrentCount.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(this.spnlGroupsCurrentCount, "spnlGroupsCurrentCount");
            // 
            // tabpRoles
            // 
            this.tabpRoles.Controls.Add(this.pnlRolesMain);
            this.tabpRoles.Controls.Add(this.tbarRoles);
            resources.ApplyResources(this.tabpRoles, "tabpRoles");
            this.tabpRoles.Name = "tabpRoles";
            // 
            // pnlRolesMain
            // 
            resources.ApplyResources(this.pnlRolesMain, "pnlRolesMain");
            this.pnlRolesMain.Controls.Add(this.sbarRoles);
            this.pnlRolesMain.Controls.Add(this.pnlRolesTree);
            this.pnlRolesMain.Name = "pnlRolesMain";
            // 
            // sbarRoles
            // 
            resources.ApplyResources(this.sbarRoles, "sbarRoles");
            this.sbarRoles.Name = "sbarRoles";
            this.sbarRoles.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.spnlRolesCurrentCount});
            this.sbarRoles.ShowPanels = true;
            this.sbarRoles.SizingGrip = false;
            // 
            // spnlRolesCurrentCount
            // 
            this.spnlRolesCurrentCount.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(this.spnlRolesCurrentCount, "spnlRolesCurrentCount");
            // 
            // pnlRolesTree
            // 
            resources.ApplyResources(this.pnlRolesTree, "pnlRolesTree");
            this.pnlRolesTree.Name = "pnlRolesTree";
            // 
            // tbarRoles
            // 
            resources.ApplyResources(this.tbarRoles, "tbarRoles");
            this.tbarRoles.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbtnRoles_Properties,
            this.tbtnRoles_Delete,
            this.tbtnRoles_Separator1,
            this.tbtnRoles_AssignMembers,
            this.tbtnRoles_AssignGroups,
            this.tbtnRoles_Separator2,
            this.tbtnRoles_Expand,
            this.tbtnRoles_Collapse,
            this.tbtnRoles_Separator3,
            this.tbtnRoles_Refresh,
            this.tbtnRoles_StopLoading,
            this.tbtnRoles_Help});
            this.tbarRoles.Divider = false;
            this.tbarRoles.Name = "tbarRoles";
            this.tbarRoles.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbarRoles_ButtonClick);
            // 
            // tbtnRoles_Properties
            // 
            this.tbtnRoles_Properties.Name = "tbtnRoles_Properties";
            // 
            // tbtnRoles_Delete
            // 
            this.tbtnRoles_Delete.Name = "tbtnRoles_Delete";
            // 
            // tbtnRoles_Separator1
            // 
            this.tbtnRoles_Separator1.Name = "tbtnRoles_Separator1";
            this.tbtnRoles_Separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnRoles_AssignMembers
            // 
            this.tbtnRoles_AssignMembers.Name = "tbtnRoles_AssignMembers";
            // 
            // tbtnRoles_AssignGroups
            // 
            this.tbtnRoles_AssignGroups.Name = "tbtnRoles_AssignGroups";
            // 
            // tbtnRoles_Separator2
            // 
            this.tbtnRoles_Separator2.Name = "tbtnRoles_Separator2";
            this.tbtnRoles_Separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnRoles_Expand
            // 
            this.tbtnRoles_Expand.Name = "tbtnRoles_Expand";
            // 
            // tbtnRoles_Collapse
            // 
            this.tbtnRoles_Collapse.Name = "tbtnRoles_Collapse";
            // 
            // tbtnRoles_Separator3
            // 
            this.tbtnRoles_Separator3.Name = "tbtnRoles_Separator3";
            this.tbtnRoles_Separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnRoles_Refresh
            // 
            this.tbtnRoles_Refresh.Name = "tbtnRoles_Refresh";
            // 
            // tbtnRoles_StopLoading
            // 
            this.tbtnRoles_StopLoading.Name = "tbtnRoles_StopLoading";
            // 
            // tbtnRoles_Help
            // 
            this.tbtnRoles_Help.Name = "tbtnRoles_Help";
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblHeader.Name = "lblHeader";
            // 
            // tbtnMembers_PermissionOverview
            // 
            this.tbtnMembers_PermissionOverview.Name = "tbtnMembers_PermissionOverview";
            // 
            // statusBar1
            // 
            resources.ApplyResources(this.statusBar1, "statusBar1");
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.ShowPanels = true;
            this.statusBar1.SizingGrip = false;
            // 
            // tbtnMembers_Synchronize
            // 
            this.tbtnMembers_Synchronize.Name = "tbtnMembers_Synchronize";
            // 
            // ctlSso
            // 
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.tabMain);
            this.MinimumSize = new System.Drawing.Size(300, 0);
            this.Name = "ctlSso";
            resources.ApplyResources(this, "$this");
            this.tabMain.ResumeLayout(false);
            this.tabpMembers.ResumeLayout(false);
            this.tabpMembers.PerformLayout();
            this.pnlMembersMain.ResumeLayout(false);
            this.pnlMembersTreeSplitterFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spnlMembersCurrentCount)).EndInit();
            this.tabpGroups.ResumeLayout(false);
            this.tabpGroups.PerformLayout();
            this.pnlGroupsMain.ResumeLayout(false);
            this.pnlGroupsTreeSplitterFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spnlGroupsCurrentCount)).EndInit();
            this.tabpRoles.ResumeLayout(false);
            this.tabpRoles.PerformLayout();
            this.pnlRolesMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spnlRolesCurrentCount)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region initialisation and localization methods
        /// <summary>
        /// Constructor. All needed fields are initialized.
        /// </summary>
        public ctlSso()
        {
            // Only the designer layout is built here. The control has no data tree, messages or
            // culture until Initialize is called.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="dwCoreRoot">
        /// The data object for sytem administration.
        /// </param>
        /// <param name="ssoMessages">
        /// Message class
        /// </param>
        public void Initialize(AlnoLix.Tree.Root dwCoreRoot, 
            SsoMessages ssoMessages,
            String productName, 
            Icon dialogIcon, 
            String culture)
        {
            // The fields are assigned before Localize and InitializeControl run, because Localize
            // reads m_strCulture for the resource lookup and must not see a null culture.
            m_refDWCoreTree = dwCoreRoot;
            m_strProductName = productName;
            m_refDialogIcon = dialogIcon;
            m_strCulture = culture;
            messages = ssoMessages;
            // Localization runs before InitializeControl, so the header text is already set when
            // the tabs are built.
            this.Localize();
            // The delete confirmer is created only after this call, so InitializeControl must not
            // use m_refDeleteConfirmer.
            this.InitializeControl();

            // Create a delete confirmer object.
            m_refDeleteConfirmer = new DeleteConfirmer(m_strProductName, m_strCulture, m_refDialogIcon);
        }

        /// <summary>
        /// localize all controls
        /// </summary>
        private void Localize()
        {
            // Set the Header label text.
            this.lblHeader.Text = StringResource.Singleton.GetString( "Sso_Title", m_strCulture);
        }
        #endregion

        #region Loading methods
        /// <summary>
        /// Gets the system database date against the application server to determine when the session was loggend out.
        /// This method checks the system database date at most once per minute.
        /// </summary>
        private void GetDBDate()
        {
            // Check system database date per minute.
            DateTime dtmpCompareDate = m_CurrentDate;
            // Throttles the database round trip to at most one per minute. For example, if the
            // last fetch was at 10:00:30, the next one happens on the first call at or after
            // 10:01:30, and calls in between keep the cached m_DBDate.
            dtmpCompareDate = dtmpCompareDate.AddMinutes(1);

            // Get the time from the database.
            if ((dtmpCompareDate <= DateTime.Now))
            {
                // m_refDWCoreTreeWrapper must already be set when this runs, because there is no
                // null check here. If the call throws, m_CurrentDate is not updated, so the next
                // call tries again instead of waiting a minute.
                m_DBDate = m_refDWCoreTreeWrapper.IDWCoreDataObject.GetCurrentDBTime();

                // Set the current time.
                m_CurrentDate = DateTime.Now; 
            }
        }

        /// <summary>
        /// Loads only the tab that is currently selected, which is the Members tab (index 0) unless
        /// the selection has been changed.
        /// </summary>
        public void LoadControl()
        {
            this.HandleTabChange(this.tabMain.SelectedIndex);
        }

        public void StopLoad()
        {
            // Guards against repeated requests, so DeactivateFastLoad is called at most once per
            // control.
            if (m_StopLoading == false)
            {
                m_StopLoading = true;

                // StopLoad may be called before the wrapper exists. In that case only the flag is
                // set, and because the flag is already true, later calls will not reach
                // DeactivateFastLoad either.
                if (this.m_refDWCoreTreeWrapper != null)
                {
                    this.m_refDWCoreTreeWrapper.DeactivateFastLoad();
                }
            }
        }

        public void SaveUserSettings()
        {
        }

        #endregion
    }
}
