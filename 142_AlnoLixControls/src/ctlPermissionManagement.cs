/*
 * Hosts a three-tab permission editor (objects, roles, permissions), each tab with its own
 * toolbar, tree panel and status bar. The constructor leaves the tab control and header hidden.
 * One of the InitializeFrom overloads must be called first: it wraps the given tree node in a
 * DWCoreObject and runs InitializeControl, which lays out panels and splitters, builds filters,
 * localizes captions, configures toolbars, builds the three trees and only then shows the UI.
 * LoadData comes after that and starts loading through the same path a tab switch uses.
 * Administrator and constraint checks go through the DWCoreObject and are cached on first read.
 */
#region Using Directives
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using QuateTo.Resources;
using QuateTo.Tools;
using QuaneRaControls;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Tree;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
#endregion
#region DorverenThirdParty
using ZalneZa.Repository.SsoApi;
#endregion
namespace AlnoLix.Controls
{
    public partial class ctlPermissionManagement : UserControl
    {
        #region Constructor
        /// <summary>
        /// Builds the designer components and leaves the control unbound: IsLoading is false and
        /// nothing is visible until an InitializeFrom overload runs.
        /// </summary>
        public ctlPermissionManagement()
        {
            InitializeComponent();
            this.IsLoading = false;
            // The tab control and header stay hidden until InitializeControl shows them, so a
            // control that is never bound shows an empty surface instead of half-configured tabs.
            this.tabMain.Visible = false;

            this.lblHeader.Visible = false;
        }

        #region Event Handlers

        /// <summary>
        /// Public event of delegate type OnButtonHelp that a host can subscribe to.
        /// </summary>
        public event OnButtonHelp HelpClicked;
        #endregion
        #endregion

        #region variables

        /// <summary>
        /// Starts as an empty, untyped ArrayList rather than null, so code that reads it does not
        /// need a null check.
        /// </summary>
        private ArrayList m_AssignObjects = new ArrayList();

        #region Private
        int m_MaxNumberOfPermissionToList = 100;
        /// <summary>
        /// Defaults to true; readable and writable through ShowSystemUser.
        /// </summary>
        private bool m_ShowSystemUser = true;
        #endregion

        #region Components
        private TabPage tabpSsoObjects;
        private TabPage tabpRoles;
        private TabPage tabpPermissions;
        private TabControl tabMain;
        private ToolBar tbarSsoObjects;
        private Panel pnlSsoObjectsFilter;
        private StatusBar sbarSsoObjects;
        private Panel pnlSsoObjectsTreeSplitterFilter;
        private Panel pnlSsoObjectsTree;
        private ToolBarButton tbtnSsoObjects_Properties;
        private ToolBarButton tbtnSsoObjects_Delete;
        private ToolBarButton tbtnSsoObjects_Separator1;
        private ToolBarButton tbtnSsoObjects_AssignRole;
        private ToolBarButton tbtnSsoObjects_Separator2;
        private ToolBarButton tbtnSsoObjects_Expand;
        private ToolBarButton tbtnSsoObjects_Collapse;
        private ToolBarButton tbtnSsoObjects_Separator3;
        private ToolBarButton tbtnSsoObjects_Search;
        private ToolBarButton tbtnSsoObjects_Refresh;
        private ToolBarButton tbtnSsoObjects_StopLoading;
        private ToolBarButton tbtnSsoObjects_Help;
        private Panel pnlSsoObjectsMain;
        private ToolBar tbarRoles;
        private StatusBarPanel spnlSsoObjects_Current;
        private Panel pnlRolesMain;
        private StatusBar sbarRoles;
        private Panel pnlRolesTreeSplitterFilter;
        private Panel pnlRolesTree;
        private Panel pnlRolesFilter;
        private StatusBarPanel spnlRoles_Current;
        private ToolBarButton tbtnRoles_New;
        private ToolBarButton tbtnRoles_Properties;
        private ToolBarButton tbtnRoles_Delete;
        private ToolBarButton tbtnRoles_Separator1;
        private ToolBarButton tbtnRoles_AssignSsoObjects;
        private ToolBarButton tbtnRoles_AssignPermissions;
        private ToolBarButton tbtnRoles_Separator2;
        private ToolBarButton tbtnRoles_Search;
        private ToolBarButton tbtnRoles_Refresh;
        private ToolBarButton tbtnRoles_StopLoading;
        private ToolBarButton tbtnRoles_Help;
        private ToolBarButton tbtnRoles_Expand;
        private ToolBarButton tbtnRoles_Collapse;
        private ToolBarButton tbtnRoles_Separator3;
        private ToolBar tbarPermissions;
        private ToolBarButton tbtnPermissions_Properties;
        private ToolBarButton tbtnPermissions_Delete;
        private ToolBarButton tbtnPermissions_Separator1;
        private ToolBarButton tbtnPermissions_AssignRoles;
        private ToolBarButton tbtnPermissions_Separator2;
        private ToolBarButton tbtnPermissions_Expand;
        private ToolBarButton tbtnPermissions_Collapse;
        private ToolBarButton tbtnPermissions_Separator3;
        private ToolBarButton tbtnPermissions_Refresh;
        private ToolBarButton tbtnPermissions_StopLoading;
        private ToolBarButton tbtnPermissions_Help;
        private Panel pnlPermissionsTree;
        private Container components;
        #endregion

        #region Input
        /// <summary>
        /// Plain pass-through to m_ShowSystemUser with no side effect, so setting it does not by
        /// itself reload or redraw any tree.
        /// </summary>
        public bool ShowSystemUser
        {
            get { return this.m_ShowSystemUser; }
            set { this.m_ShowSystemUser = value; }
        }
        #endregion
        #region Object

        #region DWCore Reference
        /// <summary>
        /// Stays null until an InitializeFrom overload assigns it through
        /// DWCoreObject.FactoryMethod; IsAdministrator, HasConstraints, InitializeControl and the
        /// toolbar tooltips all dereference it, so they require binding first.
        /// </summary>
        private DWCoreObject m_refDWCoreObject;
        #endregion
        #region Delete Confirm
        /// <summary>
        /// Created at the very end of InitializeControl from the DWCoreObject culture plus the
        /// stored title text and icon.
        /// </summary>
        private DeleteConfirmer m_refDeleteConfirmer;

        /// <summary>
        /// Set by each InitializeFrom overload before InitializeControl runs, because the
        /// DeleteConfirmer built there is constructed from it.
        /// </summary>
        private string m_strCommonBoxTitleText;

        /// <summary>
        /// Stored with the title text for the same reason: InitializeControl passes it to the
        /// DeleteConfirmer.
        /// </summary>
        private Icon m_refDialogIcon;

        #endregion
        #endregion

        #region SsoObject

        #region Tree
        /// <summary>
        /// The objects tab keeps a ListViewTree and a ListDocTree side by side; the roles and
        /// permissions tabs use the same pair.
        /// </summary>
        private ListViewTree m_refSsoObjectsListViewTree;
        private ListDocTree m_refSsoObjectsListDocTree;
        #endregion
        #region Filter
        private ctlSsoObjectFilter2 m_refSsoObjectFilterControl;
        /// <summary>
        /// This filter and m_refRolesNameFilter are the two objects InitializeControl passes to
        /// m_refDWCoreObject.SetFilters.
        /// </summary>
        private SsoFilter2 m_refSsoObjectFilter;
        private SsoFilterControlDataObject m_refSsoFilterControlDataObject;
        #endregion

        #endregion

        #region Roles

        #region Tree
        private ListViewTree m_refRolesListViewTree;
        private ListDocTree m_refRolesListDocTree;
        #endregion
        #region Filter
        private ctlNameFilter m_refRolesNameFilterControl;
        private NameFilter m_refRolesNameFilter;
        NameFilterControlDataObject2 m_refNameFilterControlDataObject;
        #endregion
        #endregion

        #region Persist State
        private PersistControlState m_PersistControlState;

        #endregion
        #region ContextMenu
        private PermissionManagementContextMenu m_ObjectContextMenu;
        private PermissionManagementContextMenu m_RoleContextMenu;
        private ToolBarButton tbtnSsoObjects_PermissionOverView;
        private ToolBarButton tbtnSsoObjects_PermissionListing;
        private ToolBarButton tbtnRoles_PermissionListing;
        private ToolBarButton tbtnPermissions_PermissionListing;
        private PermissionManagementContextMenu m_PermissionContextMenu;
        private Splitter sptSsoObjects;
        private Splitter sptRoles;
        #endregion

        #region Events
        private ListViewTree m_refPermissionsListViewTree;
        private Label lblHeader;
        private ListDocTree m_refPermissionsListDocTree;
        private bool m_InitComplete;
        private bool m_StopLoading;
        #endregion

        #region Assign Objects
        private frmAssignSsoObjects frmAssign;
        #endregion
        #endregion

        #region Field
        private frmProgressInfo m_Progress;

        private Panel pnlPermissionMain;
        private StatusBar sbarPermission;
        private StatusBarPanel spnlPermission_Current;
        /// <summary>
        /// m_IsAdmin and m_IsAdminSet work as a pair: the flag records whether the value has been
        /// computed yet, so false-because-unknown is not mixed up with false-because-not-admin.
        /// </summary>
        private bool m_IsAdmin;
        private bool m_IsAdminSet;
        /// <summary>
        /// Same value-plus-flag cache pattern as the administrator pair, used by HasConstraints.
        /// </summary>
        private bool m_HasConstraints;
        private bool m_HasConstraintsSet;
        private ToolBarButton tbtnRoles_Constraint;
        private ToolBarButton tbtnRoles_NewDorveren;
        /// <summary>
        /// Defaults to false and is set to true only by the Reporting overload of InitializeFrom.
        /// </summary>
        private bool m_ShowRoleRanking;
        #endregion
        #region Control
        /// <summary>
        /// Read-only view of m_InitComplete; this property never assigns it.
        /// </summary>
        public bool InitializeComplete
        {
            get { return m_InitComplete; }
        }

        /// <summary>
        /// Only this class can set it; the constructor starts it at false.
        /// </summary>
        public bool IsLoading { get; private set; }
        #endregion
        #region Properties
        
        /// <summary>
        /// Lazily asks the DWCoreObject once and caches the answer; later reads return m_IsAdmin
        /// without a new query. The InitializeFrom overloads do not clear m_IsAdminSet, so after
        /// rebinding to a different node the first cached answer is still returned.
        /// </summary>
        private bool IsAdministrator
        {
            get
            {
                if (!m_IsAdminSet)
                {
                    m_IsAdmin = m_refDWCoreObject.IsAdministrator();
                    m_IsAdminSet = true;
                }
                return m_IsAdmin;
            }
        }

        /// <summary>
        /// On first read, refreshes the root's registered applications and treats any registration
        /// as meaning constraints exist. For example, a count of 0 gives false and a count of 3
        /// gives true. The result is cached by the flag pair in the same way as IsAdministrator.
        /// </summary>
        private bool HasConstraints
        {
            get
            {
                if (!m_HasConstraintsSet)
                {
                    // Refresh runs before Count so that the count is taken on the reloaded
                    // collection and not on whatever it held before.
                    m_refDWCoreObject.m_refDWCoreRoot.RegisterredApplications.Refresh();
                    m_HasConstraints = m_refDWCoreObject.m_refDWCoreRoot.RegisterredApplications.Count > 0;
                    m_HasConstraintsSet = true;
                }
                return m_HasConstraints;
            }
        }
        #endregion

        #region Control
        #region Initialize
        /// <summary>
        /// Every InitializeFrom overload follows the same order: store title and icon, build the
        /// DWCoreObject through the FactoryMethod overload that matches the node type, then run
        /// InitializeControl. The first two steps must come before the last because
        /// InitializeControl reads all three.
        /// </summary>
        public void InitializeFrom(AlnoLix.Tree.Root root, string commonBoxTitlebarText, Icon dialogIcon)
        {
            this.m_strCommonBoxTitleText = commonBoxTitlebarText;
            this.m_refDialogIcon = dialogIcon;
            m_refDWCoreObject = DWCoreObject.FactoryMethod(root);
            InitializeControl();
        }

        public void InitializeFrom(AlnoLix.Tree.Project project, string commonBoxTitlebarText, Icon dialogIcon)
        {
            this.m_strCommonBoxTitleText = commonBoxTitlebarText;
            this.m_refDialogIcon = dialogIcon;
            m_refDWCoreObject = DWCoreObject.FactoryMethod(project);
            InitializeControl();
        }

        public void InitializeFrom(AlnoLix.Tree.Alea alea, string commonBoxTitlebarText, Icon dialogIcon)
        {
            this.m_strCommonBoxTitleText = commonBoxTitlebarText;
            this.m_refDialogIcon = dialogIcon;
            m_refDWCoreObject = DWCoreObject.FactoryMethod(alea);
            InitializeControl();
        }

        public void InitializeFrom(AlnoLix.Tree.ApplicationBookingStore consolidation, string commonBoxTitlebarText, Icon dialogIcon)
        {
            this.m_strCommonBoxTitleText = commonBoxTitlebarText;
            this.m_refDialogIcon = dialogIcon;
            m_refDWCoreObject = DWCoreObject.FactoryMethod(consolidation);
            InitializeControl();
        }

        public void InitializeFrom(AlnoLix.Tree.VisualFramework visualframework, string commonBoxTitlebarText, Icon dialogIcon)
        {
            this.m_strCommonBoxTitleText = commonBoxTitlebarText;
            this.m_refDialogIcon = dialogIcon;
            m_refDWCoreObject = DWCoreObject.FactoryMethod(visualframework);
            InitializeControl();
        }
        public void InitializeFrom(AlnoLix.Tree.Model model, string commonBoxTitlebarText, Icon dialogIcon)
        {
            this.m_strCommonBoxTitleText = commonBoxTitlebarText;
            this.m_refDialogIcon = dialogIcon;

            m_refDWCoreObject = DWCoreObject.FactoryMethod(model);
            InitializeControl();
        }

        /// <summary>
        /// Unlike the other overloads, this one also turns on m_ShowRoleRanking before
        /// InitializeControl, so every setup step that runs inside InitializeControl already sees
        /// it as true.
        /// </summary>
        public void InitializeFrom(AlnoLix.Tree.Reporting reportCatalog, string commonBoxTitlebarText, Icon dialogIcon)
        {
            m_ShowRoleRanking = true;
            this.m_strCommonBoxTitleText = commonBoxTitlebarText;
            this.m_refDialogIcon = dialogIcon;
            m_refDWCoreObject = DWCoreObject.FactoryMethod(reportCatalog);
            InitializeControl();
        }

        /// <summary>
        /// Hides the tabs and header again without clearing the DWCoreObject, the cached admin or
        /// constraint values, or the trees.
        /// </summary>
        public void InitializeDisconnected()
        {
            this.tabMain.Visible = false;
            this.lblHeader.Visible = false;
        }

        /// <summary>
        /// The order matters. Panels and splitters are set up first. InitializeFilters runs before
        /// SetFilters so that SetFilters is handed the filter fields as that step leaves them.
        /// LocalizeControl and InitializeToolbars read header and tooltip text from the bound
        /// DWCoreObject. The trees are built before the UI is made visible. The DeleteConfirmer is
        /// built last from the stored title and icon.
        /// </summary>
        private void InitializeControl()
        {
            InitializePanels();
            InitializeSplitters();
            InitializeFilters();
            m_refDWCoreObject.SetFilters(m_refSsoObjectFilter, m_refRolesNameFilter);
            LocalizeControl();
            InitializeToolbars();
            InitSsoObjectsTree();
            InitRolesTree();
            InitPermissionsTree();
            this.tabMain.Visible = true;
            this.lblHeader.Visible = true;
            // Control.Update forces any invalidated areas to repaint immediately, so the newly
            // shown tabs are drawn before the rest of the setup continues.
            this.Update();
            m_refDeleteConfirmer = new DeleteConfirmer(m_refDWCoreObject.Culture, m_strCommonBoxTitleText, m_refDialogIcon);
        }

        private void LocalizeControl()
        {
            // The header text comes from the bound DWCoreObject, so it depends on which node kind
            // was passed to InitializeFrom; the tab captions come from fixed resource keys.
            this.lblHeader.Text = m_refDWCoreObject.GetHeaderDisplayText();
            this.tabpSsoObjects.Text = StringResource.Singleton.GetString("PermissionManagement_ObjectsTabText");
            this.tabpRoles.Text = StringResource.Singleton.GetString("PermissionManagement_RolesTabText");
            this.tabpPermissions.Text = StringResource.Singleton.GetString("PermissionManagement_PermissionsTabText");
        }

        private void InitializeSplitters()
        {
            // With a Windows Forms Splitter, MinSize limits the docked tree panel and MinExtra
            // limits the space left for the filter side. For example, in a 600-pixel-wide tab the
            // tree panel can be dragged between 25 and 326 pixels.
            this.sptSsoObjects.MinSize = 25;
            this.sptSsoObjects.MinExtra = 274;
            this.sptRoles.MinSize = 25;
            this.sptRoles.MinExtra = 274;
        }

        private void InitializePanels()
        {
            // The tree panel docks left and the filter panel fills the rest. Bringing the Fill
            // panel to the front puts it last in dock layout order, so it takes only the space the
            // left-docked tree and splitter leave over instead of covering them.
            this.pnlSsoObjectsTree.Dock = DockStyle.Left;
            this.pnlSsoObjectsFilter.Dock = DockStyle.Fill;
            this.pnlSsoObjectsFilter.BringToFront();
            this.pnlSsoObjectsTreeSplitterFilter.Dock = DockStyle.Fill;
            this.pnlRolesTree.Dock = DockStyle.Left;
            this.pnlRolesFilter.Dock = DockStyle.Fill;
            this.pnlRolesFilter.BringToFront();
            this.pnlRolesTreeSplitterFilter.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Every button gets an image index into the shared ImageManager list, a tooltip and a
        /// ToolbarButtonAction in Tag. Buttons with the same action reuse the same image on every
        /// tab, and a click handler can read the action from Tag instead of comparing button
        /// identities.
        /// </summary>
        private void InitializeToolbars()
        {
            // Objects tab
            this.tbarSsoObjects.ImageList = ImageManager.Singleton.ImageList;
            this.tbtnSsoObjects_Properties.ImageIndex = 100;
            this.tbtnSsoObjects_Properties.ToolTipText = StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_AuthObjEdit");
            this.tbtnSsoObjects_Properties.Tag = ToolbarButtonAction.Properties;
            this.tbtnSsoObjects_PermissionListing.ImageIndex = 97;
            this.tbtnSsoObjects_PermissionListing.ToolTipText = StringResource.Singleton.GetString("Tip_PermissionListing_BTN_AuthPerm");
            this.tbtnSsoObjects_PermissionListing.Tag = ToolbarButtonAction.PermissionListing;
            this.tbtnSsoObjects_PermissionOverView.ImageIndex = 76;
            this.tbtnSsoObjects_PermissionOverView.ToolTipText = StringResource.Singleton.GetString("Tip_PermissionOverview_BTN_AuthPerm");
            this.tbtnSsoObjects_PermissionOverView.Tag = ToolbarButtonAction.PermissionOverview;
            this.tbtnSsoObjects_Delete.ImageIndex = 75;
            this.tbtnSsoObjects_Delete.ToolTipText = StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_AuthObjDelete");
            this.tbtnSsoObjects_Delete.Tag = ToolbarButtonAction.Delete;
            this.tbtnSsoObjects_AssignRole.ImageIndex = 105;
            // This tooltip comes from the DWCoreObject rather than the string resources, so it
            // varies with the bound node kind and requires m_refDWCoreObject to be set before
            // InitializeToolbars runs.
            this.tbtnSsoObjects_AssignRole.ToolTipText = m_refDWCoreObject.GetToolbarButtonTooltipText_SsoObjects_AssignRole();
            this.tbtnSsoObjects_AssignRole.Tag = ToolbarButtonAction.AssignToRole;
            this.tbtnSsoObjects_Expand.ImageIndex = 77;
            this.tbtnSsoObjects_Expand.ToolTipText = StringResource.Singleton.GetString("Cap_Expand");
            this.tbtnSsoObjects_Expand.Tag = ToolbarButtonAction.Expand;
            this.tbtnSsoObjects_Collapse.ImageIndex = 70;
            this.tbtnSsoObjects_Collapse.ToolTipText = StringResource.Singleton.GetString("Cap_Collapse");
            this.tbtnSsoObjects_Collapse.Tag = ToolbarButtonAction.Collapse;
            this.tbtnSsoObjects_Search.ImageIndex = 110;
            this.tbtnSsoObjects_Search.ToolTipText = StringResource.Singleton.GetString("Sso_Toolbar_Objects_ToggleFilter");
            this.tbtnSsoObjects_Search.Tag = ToolbarButtonAction.Search;
            this.tbtnSsoObjects_Refresh.ImageIndex = 102;
            this.tbtnSsoObjects_Refresh.ToolTipText = StringResource.Singleton.GetString("Cap_Refresh");
            this.tbtnSsoObjects_Refresh.Tag = ToolbarButtonAction.Refresh;
            this.tbtnSsoObjects_StopLoading.ImageIndex = 101;
            this.tbtnSsoObjects_StopLoading.ToolTipText = StringResource.Singleton.GetString("Sso_Toolbar_Roles_CancelRefresh");
            this.tbtnSsoObjects_StopLoading.Tag = ToolbarButtonAction.RefreshCancel;
            // The cancel button on each tab starts disabled; it only makes sense while a load is
            // in progress.
            this.tbtnSsoObjects_StopLoading.Enabled = false;
            this.tbtnSsoObjects_Help.ImageIndex = 83;
            this.tbtnSsoObjects_Help.ToolTipText = StringResource.Singleton.GetString("Cap_Help");
            this.tbtnSsoObjects_Help.Tag = ToolbarButtonAction.Help;

            // Roles tab
            this.tbarRoles.ImageList = ImageManager.Singleton.ImageList;
            this.tbtnRoles_New.ImageIndex = 91;
            // Both new-role tooltips come from the DWCoreObject, like the other assign tooltips,
            // rather than from a resource key.
            this.tbtnRoles_New.ToolTipText = m_refDWCoreObject.GetToolbarButtonTooltipText_Roles_New();
            this.tbtnRoles_New.Tag = ToolbarButtonAction.New;
            this.tbtnRoles_NewDorveren.ImageIndex = 60;
            this.tbtnRoles_NewDorveren.ToolTipText = m_refDWCoreObject.GetToolbarButtonTooltipText_Roles_NewDorveren();
            this.tbtnRoles_NewDorveren.Tag = ToolbarButtonAction.NewDorveren;
            this.tbtnRoles_Properties.ImageIndex = 100;
            this.tbtnRoles_Properties.ToolTipText = StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_RoleEdit");
            this.tbtnRoles_Properties.Tag = ToolbarButtonAction.Properties;
            this.tbtnRoles_PermissionListing.ImageIndex = 97;
            this.tbtnRoles_PermissionListing.ToolTipText = StringResource.Singleton.GetString("Tip_PermissionListing_BTN_AuthPerm");
            this.tbtnRoles_PermissionListing.Tag = ToolbarButtonAction.PermissionListing;
            this.tbtnRoles_Constraint.ImageIndex = 88;
            this.tbtnRoles_Constraint.ToolTipText = StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_RoleConstraint");
            this.tbtnRoles_Constraint.Tag = ToolbarButtonAction.PermissionConstraint;
            this.tbtnRoles_Delete.ImageIndex = 75;
            this.tbtnRoles_Delete.ToolTipText = StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_RoleDelete");
            this.tbtnRoles_Delete.Tag = ToolbarButtonAction.Delete;
            this.tbtnRoles_AssignSsoObjects.ImageIndex = 16;
            this.tbtnRoles_AssignSsoObjects.ToolTipText = StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_RoleAddSsoObj");
            this.tbtnRoles_AssignSsoObjects.Tag = ToolbarButtonAction.AssignToSsoObject;
            this.tbtnRoles_AssignPermissions.ImageIndex = 89;
            // This tooltip and the permissions-tab assign-role tooltip are also taken from the
            // bound DWCoreObject.
            this.tbtnRoles_AssignPermissions.ToolTipText = m_refDWCoreObject.GetToolbarButtonTooltipText_Roles_AssignPermission();
            this.tbtnRoles_AssignPermissions.Tag = ToolbarButtonAction.AssignToPermission;
            this.tbtnRoles_Expand.ImageIndex = 77;
            this.tbtnRoles_Expand.ToolTipText = StringResource.Singleton.GetString("Cap_Expand");
            this.tbtnRoles_Expand.Tag = ToolbarButtonAction.Expand;
            this.tbtnRoles_Collapse.ImageIndex = 70;
            this.tbtnRoles_Collapse.ToolTipText = StringResource.Singleton.GetString("Cap_Collapse");
            this.tbtnRoles_Collapse.Tag = ToolbarButtonAction.Collapse;
            this.tbtnRoles_Search.ImageIndex = 110;
            this.tbtnRoles_Search.ToolTipText = StringResource.Singleton.GetString("Sso_Toolbar_Objects_ToggleFilter");
            this.tbtnRoles_Search.Tag = ToolbarButtonAction.Search;
            this.tbtnRoles_Refresh.ImageIndex = 102;
            this.tbtnRoles_Refresh.ToolTipText = StringResource.Singleton.GetString("Cap_Refresh");
            this.tbtnRoles_Refresh.Tag = ToolbarButtonAction.Refresh;
            this.tbtnRoles_StopLoading.ImageIndex = 101;
            this.tbtnRoles_StopLoading.ToolTipText = StringResource.Singleton.GetString("Sso_Toolbar_Roles_CancelRefresh");
            this.tbtnRoles_StopLoading.Tag = ToolbarButtonAction.RefreshCancel;
            this.tbtnRoles_StopLoading.Enabled = false;
            this.tbtnRoles_Help.ImageIndex = 83;
            this.tbtnRoles_Help.ToolTipText = StringResource.Singleton.GetString("Cap_Help");
            this.tbtnRoles_Help.Tag = ToolbarButtonAction.Help;

            // Permissions tab
            this.tbarPermissions.ImageList = ImageManager.Singleton.ImageList;
            this.tbtnPermissions_Properties.ImageIndex = 100;
            this.tbtnPermissions_Properties.ToolTipText = StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_PermissionEdit");
            this.tbtnPermissions_Properties.Tag = ToolbarButtonAction.Properties;
            this.tbtnPermissions_PermissionListing.ImageIndex = 97;
            this.tbtnPermissions_PermissionListing.ToolTipText = StringResource.Singleton.GetString("Tip_PermissionListing_BTN_AuthPerm");
            this.tbtnPermissions_PermissionListing.Tag = ToolbarButtonAction.PermissionListing;
            this.tbtnPermissions_Delete.ImageIndex = 75;
            this.tbtnPermissions_Delete.ToolTipText = StringResource.Singleton.GetString("Tip_RepoSecurity_BTN_PermissionConstraint");
            this.tbtnPermissions_Delete.Tag = ToolbarButtonAction.Delete;
            this.tbtnPermissions_AssignRoles.ImageIndex = 105;
            this.tbtnPermissions_AssignRoles.ToolTipText = m_refDWCoreObject.GetToolbarButtonTooltipText_Permissions_AssignRole();
            this.tbtnPermissions_AssignRoles.Tag = ToolbarButtonAction.AssignToRole;
            this.tbtnPermissions_Expand.ImageIndex = 77;
            this.tbtnPermissions_Expand.ToolTipText = StringResource.Singleton.GetString("Cap_Expand");
            this.tbtnPermissions_Expand.Tag = ToolbarButtonAction.Expand;
            this.tbtnPermissions_Collapse.ImageIndex = 70;
            this.tbtnPermissions_Collapse.ToolTipText = StringResource.Singleton.GetString("Cap_Collapse");
            this.tbtnPermissions_Collapse.Tag = ToolbarButtonAction.Collapse;
            this.tbtnPermissions_Refresh.ImageIndex = 102;
            this.tbtnPermissions_Refresh.ToolTipText = StringResource.Singleton.GetString("Cap_Refresh");
            this.tbtnPermissions_Refresh.Tag = ToolbarButtonAction.Refresh;
            this.tbtnPermissions_StopLoading.ImageIndex = 101;
            this.tbtnPermissions_StopLoading.ToolTipText = StringResource.Singleton.GetString("Sso_Toolbar_Roles_CancelRefresh");
            this.tbtnPermissions_StopLoading.Tag = ToolbarButtonAction.RefreshCancel;
            this.tbtnPermissions_StopLoading.Enabled = false;
            this.tbtnPermissions_Help.ImageIndex = 83;
            this.tbtnPermissions_Help.ToolTipText = StringResource.Singleton.GetString("Cap_Help");
            this.tbtnPermissions_Help.Tag = ToolbarButtonAction.Help;

            // Runs after every button is configured, so the state it sets is the final one for all
            // three toolbars when setup ends.
            DisableToolBarFunctionality();
        }

        /// <summary>
        /// Turns off the properties, overview, delete, new, constraint and assign buttons on all
        /// tabs. Expand, Collapse, Search, Refresh, Help and the PermissionListing buttons stay
        /// enabled; the StopLoading buttons were disabled separately in InitializeToolbars.
        /// </summary>
        private void DisableToolBarFunctionality()
        {
            this.tbtnSsoObjects_Properties.Enabled = false;
            this.tbtnSsoObjects_PermissionOverView.Enabled = false;
            this.tbtnSsoObjects_Delete.Enabled = false;
            this.tbtnSsoObjects_AssignRole.Enabled = false;
            this.tbtnRoles_New.Enabled = false;
            this.tbtnRoles_NewDorveren.Enabled = false;
            this.tbtnRoles_Properties.Enabled = false;
            this.tbtnRoles_Constraint.Enabled = false;
            this.tbtnRoles_Delete.Enabled = false;
            this.tbtnRoles_AssignSsoObjects.Enabled = false;
            this.tbtnRoles_AssignPermissions.Enabled = false;
            this.tbtnPermissions_Properties.Enabled = false;
            this.tbtnPermissions_Delete.Enabled = false;
            this.tbtnPermissions_AssignRoles.Enabled = false;
        }
        #endregion
        #region Load

        /// <summary>
        /// Loading goes through HandleTabIndexChange, the same routine used when the active tab
        /// changes, so an initial load and a tab switch share one path; call it only after an
        /// InitializeFrom overload has bound the control.
        /// </summary>
        public void LoadData()
        {
            HandleTabIndexChange();
        }
        #endregion
        #endregion
    }
}
