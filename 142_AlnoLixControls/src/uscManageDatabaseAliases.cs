/*
 * Edits per-alias database login settings in an editable grid: connect, inherit, authentication
 * type, user name, password and the two store flags. In Administration mode the grid edits the
 * default, role or user entry picked in a tree on the left; in the other modes it edits one given
 * authorization object. Callers set the mode, Reporting and authorization object through the
 * constructor or the setters, then call Populate, which builds the child controls and fills the
 * grid. Save, Reload and Import do nothing until Populate has completed, and Export only writes a
 * file after it. Each grid row carries its DataSourceSetting as UserData, and a checksum taken
 * when the row is built is compared later to find edited rows. Cell enable/disable state decides
 * both what the user may edit and what is written back, and the host is consulted through events
 * for column visibility, alias visibility, save prompts and help.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls;
using AlnoLix.Tree;
using System.ComponentModel;
using System.Text;
using AlnoLix.Resource;
using AlnoLix.Global;
using ZalneZa.Repository.Sso;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Controls
{
    public class uscManageDatabaseAliases : UserControl
    {
        #region Handling events
        /// <summary>
        /// User will be asked when aliases are changed. Delegate can be used to handle ask dialog.
        /// </summary>
        public event OnMessageDialogDelegate OnMessageDialog;

        /// <summary>
        /// When user changes dataSource-Alias this event is fired.
        /// </summary>
        public event OnAliasValidateDelegate OnAliasValidate;

        /// <summary>
        /// This event is fired by this controll for each column to decide if it must be hidden
        /// </summary>
        public event OnColumnVisibleStateValidateDelegate OnColumnVisibleStateValidate;

        /// <summary>
        /// Fired when user modifies a value.
        /// </summary>
        public event OnModifiedStatusChangedDelegate OnModifiedStatusChanged;

        /// <summary>
        /// Fired when help is requested on this control or on the provider specific dialog.
        /// </summary>
        public event OnButtonHelp HelpClicked;
        #endregion Handling events

        #region Private members
        /// <summary>
        /// Caption written into the Specific cell when that cell is enabled. DisableListViewCell
        /// clears it again, so an empty Specific cell means no provider-specific dialog is offered
        /// for the row.
        /// </summary>
        const string specificButtonText = "...";
        private Reporting m_Reporting;
        private AuthorizationObject m_AuthorizationObject;
        private AuthenticationObjectInfos m_AuthObjData;
        /// <summary>
        /// Drives layout, grid columns, column widths and which fill path runs. It can be changed
        /// through the Mode setter, but the setter has to be called before Populate to take effect
        /// on the built controls.
        /// </summary>
        private ManageDatabaseAliasesMode eManageDatabaseAliasesMode;
        /// <summary>
        /// Data model of the alias grid. It is created together with m_refListViewTree in
        /// InitializeDatabaseAliasessListView; every fill method clears and refills its root node's
        /// children.
        /// </summary>
        private ListDocTree m_refListDocTree;
        /// <summary>
        /// View bound to m_refListDocTree and docked into panelDataSourceSettings. Its four event
        /// handlers are attached at creation and detached again in Dispose.
        /// </summary>
        private ListViewTree m_refListViewTree;
        /// <summary>
        /// Lazily filled by CurrentUser from the project root and never reset afterwards, even if
        /// Reporting is replaced.
        /// </summary>
        private AuthorizationObject m_User;
        /// <summary>
        /// Lazily filled by the Root property and, like m_User, kept for the lifetime of the
        /// control.
        /// </summary>
        private Root m_Root;
        /// <summary>
        /// Set only as the last step of InitializeControls, so a throw anywhere during setup leaves
        /// Save, Reload and Import as no-ops.
        /// </summary>
        private bool m_IsInitialized = false;
        /// <summary>
        /// Built on first use for the mode current at that moment and never rebuilt, so the per-row
        /// column types reflect the mode as it was when the grid was first created.
        /// </summary>
        private ColumnType[] defaultColumnsTypes;
        /// <summary>
        /// Baseline checksum per alias text, written when a row is built and after a successful
        /// save. CheckIfValuesChanged and Save compare each row's current checksum against this
        /// table; a row whose alias has no entry is never treated as changed.
        /// </summary>
        private Hashtable m_SaveCheck = new Hashtable();
        #endregion Private members

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Label textUserOrRole;
        private System.Windows.Forms.TreeView tvAuthObjects;
        private System.Windows.Forms.Panel panelDataSourceSettings;
        private System.Windows.Forms.Label textInheritedFrom;

        /// <summary>
        /// Called only from Populate, not from either constructor, so the control has no child
        /// controls until Populate runs. Sizes, positions and texts come from the resource file
        /// through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscManageDatabaseAliases));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.textUserOrRole = new System.Windows.Forms.Label();
            this.tvAuthObjects = new System.Windows.Forms.TreeView();
            this.panelDataSourceSettings = new System.Windows.Forms.Panel();
            this.textInheritedFrom = new System.Windows.Forms.Label();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.textUserOrRole);
            this.splitContainer.Panel1.Controls.Add(this.tvAuthObjects);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelDataSourceSettings);
            this.splitContainer.Panel2.Controls.Add(this.textInheritedFrom);
            // 
            // textUserOrRole
            // 
            resources.ApplyResources(this.textUserOrRole, "textUserOrRole");
            this.textUserOrRole.Name = "textUserOrRole";
            // 
            // tvAuthObjects
            // 
            resources.ApplyResources(this.tvAuthObjects, "tvAuthObjects");
            this.tvAuthObjects.Name = "tvAuthObjects";
            // 
            // panelDataSourceSettings
            // 
            resources.ApplyResources(this.panelDataSourceSettings, "panelDataSourceSettings");
            this.panelDataSourceSettings.Name = "panelDataSourceSettings";
            // 
            // textInheritedFrom
            // 
            resources.ApplyResources(this.textInheritedFrom, "textInheritedFrom");
            this.textInheritedFrom.Name = "textInheritedFrom";
            // 
            // uscManageDatabaseAliases
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "uscManageDatabaseAliases";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.uscManageDatabaseAliases_HelpRequested);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code

        #region Constructor
        /// <summary>
        /// Constructor of uscManageDatabaseAliases
        /// </summary>
        public uscManageDatabaseAliases(ManageDatabaseAliasesMode databaseAliasesMode, Reporting reporting, AuthorizationObject authorizationObject)
        {
            // Reporting is required in every mode, because both the tree and the grid are built
            // from its roles, project and data sources.
            if (reporting == null)
            {
                throw new ArgumentNullException("reporting");
            }

            // Administration mode may pass a null authorization object, since the entry to edit is
            // chosen later in the tree. Every other mode edits exactly this object and needs it.
            if (databaseAliasesMode != ManageDatabaseAliasesMode.Administration && authorizationObject == null)
            {
                throw new ArgumentNullException("authorizationObject");
            }

            this.eManageDatabaseAliasesMode = databaseAliasesMode;
            this.m_Reporting = reporting;
            this.m_AuthorizationObject = authorizationObject;
        }

        /// <summary>
        /// Leaves Reporting, the mode and the authorization object at their defaults. Reporting
        /// and, outside Administration mode, AuthorizationObject must be assigned through the
        /// setters before Populate; otherwise InitializeControls throws ArgumentNullException.
        /// </summary>
        public uscManageDatabaseAliases()
        {

        }
        #endregion Constructor

        #region Private methods
        /// <summary>
        /// Components are disposed first, then the base control, and finally the grid handlers are
        /// detached. The handler detach only happens when the grid was actually created, which
        /// requires Populate to have run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            if (m_refListViewTree != null)
            {
                m_refListViewTree.NodeEdited -= new EventHandler<ListControlTreeEventArgs>(m_refListViewTree_NodeEdited);
                m_refListViewTree.ButtonSubControlClick -= new EventHandler<ListControlTreeEventArgs>(m_refListViewTree_ButtonSubControlClick);
                m_refListViewTree.Resize -= new EventHandler(m_refListViewTree_Resize);
                m_refListViewTree.ColumnSizing -= new EventHandler<ListControlBoxCancelEventArgs>(m_refListViewTree_ColumnSizing);
            }
        }

        /// <summary>
        /// Repeats the constructor's checks because the parameterless constructor and the setters
        /// can leave Reporting or the authorization object unset. The grid is always built first
        /// because both fill paths write into it. Administration builds the tree, whose initial
        /// programmatic selection then loads the grid through AfterSelect. The user modes hide the
        /// tree and fill the grid directly. A mode outside both branches still gets an empty grid
        /// and is marked as initialized.
        /// </summary>
        private void InitializeControls()
        {
            if (m_Reporting == null)
            {
                throw new ArgumentNullException("m_Reporting");
            }

            if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.User || eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonFailure || eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonProperties)
            {
                if (m_AuthorizationObject == null)
                {
                    throw new ArgumentNullException("m_AuthorizationObject");
                }
            }

            InitializeDatabaseAliasessListView();

            if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.Administration)
            {
                // Admin
                InitializeGetAuthenticationObjectTreeView();
            }
            else if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.User ||
                     eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonFailure || eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonProperties)
            {
                // User
                RearangeControls();
                FillDatabaseAliasessListViewFromUserMode();
            }

            m_IsInitialized = true;
        }

        /// <summary>
        /// Only the three user-facing modes change the layout. The tree half of the split is
        /// collapsed, so the grid occupies the whole control.
        /// </summary>
        private void RearangeControls()
        {
            if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.User ||
               eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonFailure || eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonProperties)
            {
                splitContainer.Panel1Collapsed = true;

                // In LogonFailure and LogonProperties the panel is moved up to the label's top and
                // grown by the same amount, so its bottom edge stays put. For example, with the
                // panel at Top 40 and the label at Top 20, Height grows by 20 and Top becomes 20,
                // and the panel takes over the space where the label sat.
                if (eManageDatabaseAliasesMode != ManageDatabaseAliasesMode.User)
                {
                    panelDataSourceSettings.Height += panelDataSourceSettings.Top - textInheritedFrom.Top;
                    panelDataSourceSettings.Top = textInheritedFrom.Top;
                }
            }
        }

        /// <summary>
        /// Requests a fast-load object from the project root and, when one is returned, loads the
        /// listed tree object types through it in one call. A null result simply skips the load,
        /// and later reads fall back to whatever the root does without it. Each fill path pairs
        /// this with DeactivateFastLoad on its success path.
        /// </summary>
        public void ActivateFastLoad()
        {
            AlnoLix.ServerAPI.Database.IDWCoreFastLoad fl = Reporting.Root().ActivateFastLoad();

            if (null != fl)
            {
                string[] types = new string[] {
                           AlnoLix.Tree.SsoManualUser.ObjectName(),
                           AlnoLix.Tree.SsoCustomUser.ObjectName(),
                           AlnoLix.Tree.ProjectDataSource.ObjectName(),
                           AlnoLix.Tree.ProjectDataSourceSetting.ObjectName(),
                           AlnoLix.Tree.AuthorizationObject.ObjectName(),
                           AlnoLix.Tree.AuthorizationObjectType.ObjectName(),
                           AlnoLix.Tree.ReportingRole.ObjectName(),
                           AlnoLix.Tree.ReportingPreferredRole.ObjectName(),
                           AlnoLix.Tree.DatabaseProviderAuthentication.ObjectName()};
                fl.Load(true, types);
            }
        }

        private void DeactivateFastLoad()
        {
            Reporting.Root().DeactivateFastLoad();
        }

        /// <summary>
        /// HideSelection is turned off so the chosen entry stays highlighted while focus is in the
        /// grid. Both selection handlers are attached before the tree is filled, so the
        /// programmatic selection made at the end of the fill already triggers the save check and
        /// the grid load.
        /// </summary>
        private void InitializeGetAuthenticationObjectTreeView()
        {
            tvAuthObjects.HideSelection = false;
            tvAuthObjects.AfterSelect += new TreeViewEventHandler(tvAuthObjects_AfterSelect);
            tvAuthObjects.BeforeSelect += new TreeViewCancelEventHandler(tvAuthObjects_BeforeSelect);

            FillAuthenticationObjectTreeView();
        }

        /// <summary>
        /// Builds the full cached collection of editable entries, which Export writes to a file and
        /// Import reads back into. The groups are added in a fixed order: Default, then Roles, then
        /// persons, then one group per SSO provider. If m_AuthObjData is already set, that cached
        /// collection is returned unchanged. The cache is assigned only after every group has been
        /// built, so a throw leaves the previous cache value in place.
        /// </summary>
        private AuthenticationObjectInfos GetAuthenticationObjectInfos()
        {
            AuthenticationObjectInfos returnValue = new AuthenticationObjectInfos();
            // Type code compared against AuthorizationObjectType.Type below.
            // FillAuthenticationObjectTreeView compares against the same literal 1.
            int standardType = 1;

            try
            {
                ActivateFastLoad();

                if (m_AuthObjData == null)
                {
                    ActivateFastLoad();

                    DWCoreTreeWrapper oTreeWrapper = new DWCoreTreeWrapper(Root);

                    AuthenticationObjectInfo oAuthenticationObjectInfo = new AuthenticationObjectInfo(StringResource.Singleton.GetString("ManageDBAlias_Default"), AuthenticationObjectInfoType.Default);
                    oAuthenticationObjectInfo.Icon = ImageManager.Singleton.GetImage(Images.Security);
                    // The Default entry is keyed by the null object ID, the same ID that
                    // FillDatabaseAliasessListViewFromAdminMode looks up when the Default root
                    // node is selected.
                    oAuthenticationObjectInfo.AuthenticationObjects.Add(new Guid(DWCoreDefinition.NullObjectID), new DataSourceSettings(this.Reporting, OnAliasValidate == null));
                    returnValue.Add(oAuthenticationObjectInfo);

                    oAuthenticationObjectInfo = new AuthenticationObjectInfo(StringResource.Singleton.GetString("ManageDBAlias_Roles"), AuthenticationObjectInfoType.Role);
                    oAuthenticationObjectInfo.Icon = ImageManager.Singleton.GetImage(Images.Security);
                    if (this.Reporting.ReportingRoles.Count > 0)
                    {
                        foreach (ReportingRole oReportingRole in this.Reporting.ReportingRoles)
                        {
                            // Each role's settings are keyed by role ID, the ID that
                            // FillDatabaseAliasessListViewFromAdminMode reads from a role node's
                            // Tag.
                            oAuthenticationObjectInfo.AuthenticationObjects.Add(oReportingRole.ID, new DataSourceSettings(this.Reporting, oReportingRole, OnAliasValidate == null));
                        }
                    }
                    returnValue.Add(oAuthenticationObjectInfo);

                    oAuthenticationObjectInfo = new AuthenticationObjectInfo(StringResource.Singleton.GetString("ManageDBAlias_DecisionWareUser"), AuthenticationObjectInfoType.DecisionWareUser);
                    oAuthenticationObjectInfo.Icon = ImageManager.Singleton.GetImage(Images.User);

                    Hashtable htAuthTypes = new Hashtable();
                    ArrayList alAuthObj = new ArrayList();

                    ArrayList alActiveAuthObjs = new ArrayList();

                    // First pass collects the lowercased names of active objects that are either
                    // Person objects other than the one named "AleaInternal", or Public objects.
                    // The second pass tests membership by lowercased name rather than by object
                    // identity.
                    foreach (AuthorizationObject oAuthObj in Root.AuthorizationObjects)
                        if (oAuthObj.Active)
                            if ((oAuthObj.AuthorizationObjectTypeEnum == EAuthorizationObjectType.Person && oAuthObj.Name != "AleaInternal") || oAuthObj.AuthorizationObjectTypeEnum == EAuthorizationObjectType.Public)
                                alActiveAuthObjs.Add(oAuthObj.Name.ToLower());

                    AuthorizationObjectType oAOT = null;
                    Hashtable htAOT = new Hashtable();

                    foreach (AuthorizationObject oAuthObj in Root.AuthorizationObjects)
                    {
                        if (alActiveAuthObjs.Contains(oAuthObj.Name.ToLower()))
                        {
                            // Persons go straight into the person group. Every other passing
                            // object is bucketed by the SsoType of its authorization object type,
                            // and only when that type's Type equals standardType.
                            if (oAuthObj.AuthorizationObjectTypeEnum == EAuthorizationObjectType.Person)
                                oAuthenticationObjectInfo.AuthenticationObjects.Add(oAuthObj.ID, new DataSourceSettings(this.Reporting, oAuthObj, OnAliasValidate == null));
                            else
                            {
                                oAOT = null;
                                // htAOT memoizes type lookups per type ID, so each
                                // AuthorizationObjectType is fetched from Root.TypeInfo only once
                                // per build.
                                if (!htAOT.ContainsKey(oAuthObj.AuthorizationObjectTypeID))
                                {
                                    oAOT = Root.TypeInfo.AuthorizationObjectTypes[oAuthObj.AuthorizationObjectTypeID];
                                    htAOT.Add(oAuthObj.AuthorizationObjectTypeID, oAOT);
                                }
                                else
                                    oAOT = (AuthorizationObjectType)htAOT[oAuthObj.AuthorizationObjectTypeID];

                                if (oAOT.Type == standardType)
                                {
                                    if (htAuthTypes.ContainsKey(oAOT.SsoType))
                                    {
                                        alAuthObj = (ArrayList)htAuthTypes[oAOT.SsoType];
                                        alAuthObj.Add(oAuthObj);
                                    }
                                    else
                                    {
                                        alAuthObj = new ArrayList();
                                        alAuthObj.Add(oAuthObj);
                                        htAuthTypes.Add(oAOT.SsoType, alAuthObj);
                                    }
                                }
                            }
                        }
                    }

                    returnValue.Add(oAuthenticationObjectInfo);


                    // Adds one group per SSO provider, including providers with no matching
                    // objects, which then produce an empty group. The tree fill instead skips
                    // providers with no members.
                    for (int nProvider = 0; nProvider < Root.SsoManagement.Providers.Count; nProvider++)
                    {
                        string strHeader = StringResource.Singleton.GetStringWithReplace("ManageDBAlias_User", new string[] { this.Root.SsoManagement.Providers[nProvider].Name });
                        Image imgItemImage = this.Root.SsoManagement.Providers[nProvider].UserIconSmall;
                        oAuthenticationObjectInfo = new AuthenticationObjectInfo(strHeader, AuthenticationObjectInfoType.CustomUser);
                        oAuthenticationObjectInfo.Icon = imgItemImage;

                        Guid oProviderType = this.Root.SsoManagement.Providers[nProvider].ProviderType;

                        if (htAuthTypes.ContainsKey(oProviderType))
                        {
                            alAuthObj = (ArrayList)htAuthTypes[oProviderType];
                            foreach (AuthorizationObject oAuthObj in alAuthObj)
                            {
                                oAuthenticationObjectInfo.AuthenticationObjects.Add(oAuthObj.ID, new DataSourceSettings(this.Reporting, oAuthObj, OnAliasValidate == null));
                            }
                        }
                        returnValue.Add(oAuthenticationObjectInfo);
                    }

                    // Fast load is deactivated only on this success path; the cached branch and
                    // the exception path leave it as it is.
                    m_AuthObjData = returnValue;
                    DeactivateFastLoad();
                }
                else
                {
                    returnValue = m_AuthObjData;
                }
            }
            catch (Exception oException)
            {
                returnValue = null;
                throw oException;
            }

            return returnValue;
        }

        /// <summary>
        /// Rebuilds the whole left-hand tree and tries to reselect the previously selected entry by
        /// name. Roles appear under their own group, persons under the user group, and other
        /// objects under one group per SSO provider. Updates are suspended between BeginUpdate and
        /// EndUpdate while nodes are added. Setting SelectedNode at the end raises BeforeSelect and
        /// AfterSelect, and AfterSelect is what loads the grid.
        /// </summary>
        private void FillAuthenticationObjectTreeView()
        {
            string selectedItemText = string.Empty;
            TreeNode selectedNode = null;

            DWCoreTreeWrapper oTreeWrapper = null;

            try
            {
                ActivateFastLoad();

                oTreeWrapper = new DWCoreTreeWrapper(Root);
                // The current selection's text is kept so the same entry can be found again after
                // Clear. On the first fill nothing is selected yet, so the current user's name is
                // used instead.
                if (tvAuthObjects.SelectedNode != null)
                {
                    selectedItemText = tvAuthObjects.SelectedNode.Text;
                }
                else if (CurrentUser != null)
                {
                    selectedItemText = CurrentUser.Name;
                }

                tvAuthObjects.BeginUpdate();
                tvAuthObjects.Nodes.Clear();
                tvAuthObjects.ImageList = oTreeWrapper.SsoImageManager.ImageList;

                // The Default root uses the plain resource string as its key but shows it with a
                // leading underscore. That underscored Text is how
                // FillDatabaseAliasessListViewFromAdminMode, CheckIfValuesChanged, GetNodeCheckSum
                // and AddDataSourceSetting recognise this root among the level-0 nodes.
                TreeNode rootNode = tvAuthObjects.Nodes.Add(StringResource.Singleton.GetString("ManageDBAlias_Default"), "_" + StringResource.Singleton.GetString("ManageDBAlias_Default"), oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.User, ZalneZa.Repository.Sso.SsoDefinition.Provider.None));
                // Group nodes carry an AuthenticationObjectInfoType value as Tag, while leaf nodes
                // carry the role or authorization object. Code that reads Tag tells the two kinds
                // apart with type tests.
                rootNode.Tag = AuthenticationObjectInfoType.Default;
                rootNode.SelectedImageIndex = oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.User, ZalneZa.Repository.Sso.SsoDefinition.Provider.None);

                if (selectedItemText.ToLower() == "_" + StringResource.Singleton.GetString("ManageDBAlias_Default").ToLower())
                {
                    selectedNode = rootNode;
                }

                // The Roles group is only created when the reporting has at least one role, so an
                // empty Roles header never appears.
                if (this.Reporting.ReportingRoles.Count > 0)
                {
                    TreeNode childNode = tvAuthObjects.Nodes.Add(StringResource.Singleton.GetString("ManageDBAlias_Roles"), StringResource.Singleton.GetString("ManageDBAlias_Roles"), oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.Group, ZalneZa.Repository.Sso.SsoDefinition.Provider.None));
                    childNode.Tag = AuthenticationObjectInfoType.Role;
                    childNode.SelectedImageIndex = oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.Group, ZalneZa.Repository.Sso.SsoDefinition.Provider.None);
                    foreach (ReportingRole oReportingRole in this.Reporting.ReportingRoles)
                    {
                        // Matching is case-insensitive on the name. If several entries across the
                        // groups share the remembered name, the node added last becomes the one
                        // selected.
                        if (selectedItemText.ToLower() == oReportingRole.Name.ToLower())
                        {
                            selectedNode = AddNode(childNode, oReportingRole, oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.Group, ZalneZa.Repository.Sso.SsoDefinition.Provider.None));
                        }
                        else
                            AddNode(childNode, oReportingRole, oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.Group, ZalneZa.Repository.Sso.SsoDefinition.Provider.None));
                    }
                }

                // Unlike GetAuthenticationObjectInfos, which admits Public objects, this filter
                // admits objects whose type has Type 1. The tree and the export collection can
                // therefore contain different sets of non-person objects.
                List<string> alActiveAuthObjs = new List<string>();
                foreach (AuthorizationObject oAuthObj in Root.AuthorizationObjects)
                {
                    if (oAuthObj.Active)
                        if ((oAuthObj.AuthorizationObjectTypeEnum == EAuthorizationObjectType.Person && oAuthObj.Name != "AleaInternal") || oAuthObj.AuthorizationObjectType.Type == 1)
                            alActiveAuthObjs.Add(oAuthObj.Name.ToLower());
                }

                Dictionary<Guid, List<AuthorizationObject>> htAuthTypes = new Dictionary<Guid, List<AuthorizationObject>>();
                List<AuthorizationObject> alAuthObj;

                AuthorizationObjectType oAOT = null;

                Dictionary<Guid, AuthorizationObjectType> hsAOT = new Dictionary<Guid, AuthorizationObjectType>();

                {
                    TreeNode rootUserNode = tvAuthObjects.Nodes.Add(StringResource.Singleton.GetString("ManageDBAlias_DecisionWareUser"), StringResource.Singleton.GetString("ManageDBAlias_DecisionWareUser"), oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.User, ZalneZa.Repository.Sso.SsoDefinition.Provider.None));

                    rootUserNode.Tag = AuthenticationObjectInfoType.DecisionWareUser;
                    rootUserNode.SelectedImageIndex = oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.User, ZalneZa.Repository.Sso.SsoDefinition.Provider.None);

                    foreach (AuthorizationObject oAuthObj in Root.AuthorizationObjects)
                    {
                        if (alActiveAuthObjs.Contains(oAuthObj.Name.ToLower()))
                        {
                            if (oAuthObj.AuthorizationObjectTypeEnum == EAuthorizationObjectType.Person)
                            {
                                if (selectedItemText.ToLower() == oAuthObj.Name.ToLower())
                                {
                                    selectedNode = AddNode(rootUserNode, oAuthObj, oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.User, ZalneZa.Repository.Sso.SsoDefinition.Provider.None));
                                }
                                else
                                {
                                    AddNode(rootUserNode, oAuthObj, oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.User, ZalneZa.Repository.Sso.SsoDefinition.Provider.None));
                                }
                            }
                            else
                            {
                                // hsAOT memoizes type lookups per type ID. Only types with Type 1
                                // are bucketed under their SsoType for the provider groups below.
                                if (!hsAOT.ContainsKey(oAuthObj.AuthorizationObjectTypeID))
                                {
                                    oAOT = Root.TypeInfo.AuthorizationObjectTypes[oAuthObj.AuthorizationObjectTypeID];
                                    hsAOT.Add(oAuthObj.AuthorizationObjectTypeID, oAOT);
                                }
                                else
                                    oAOT = hsAOT[oAuthObj.AuthorizationObjectTypeID];

                                if (oAOT.Type == 1)
                                {
                                    if (htAuthTypes.ContainsKey(oAOT.SsoType))
                                    {
                                        alAuthObj = htAuthTypes[oAOT.SsoType];
                                        alAuthObj.Add(oAuthObj);
                                    }
                                    else
                                    {
                                        alAuthObj = new List<AuthorizationObject>();
                                        alAuthObj.Add(oAuthObj);
                                        htAuthTypes.Add(oAOT.SsoType, alAuthObj);
                                    }
                                }
                            }
                        }
                    }
                }

                {
                    TreeNode customUserNode;
                    ZalneZa.Repository.Sso.ISsoProviderInformations oProviderInfos = Root.SsoManagement.Providers;

                    {
                        int nProvider;
                        Guid oProviderType;
                        string strTreeNode;
                        int customUserImageIndex;
                        // A provider node is created only when at least one object was bucketed
                        // under its provider type. Inside the node, Public objects get the group
                        // icon and the rest get the user icon.
                        for (nProvider = 0; nProvider < oProviderInfos.Count; nProvider++)
                        {
                            oProviderType = oProviderInfos[nProvider].ProviderType;
                            if (htAuthTypes.ContainsKey(oProviderType))
                            {
                                strTreeNode = StringResource.Singleton.GetStringWithReplace("ManageDBAlias_User", new string[] { oProviderInfos[nProvider].Name });
                                customUserImageIndex = oTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.Server, oProviderType);
                                customUserNode = tvAuthObjects.Nodes.Add(strTreeNode, strTreeNode, customUserImageIndex);

                                customUserNode.Tag = AuthenticationObjectInfoType.CustomUser;
                                customUserNode.SelectedImageIndex = customUserImageIndex;
                                alAuthObj = htAuthTypes[oProviderType];
                                int nIndex;
                                foreach (AuthorizationObject oAuthObj in alAuthObj)
                                {
                                    nIndex = oTreeWrapper.SsoImageManager.GetImageIndex((oAuthObj.AuthorizationObjectTypeEnum == EAuthorizationObjectType.Public) ? SsoImageKind.Group : SsoImageKind.User, oProviderType);
                                    if (selectedItemText.ToLower() == oAuthObj.Name.ToLower())
                                    {
                                        selectedNode = AddNode(customUserNode, oAuthObj, nIndex);
                                    }
                                    else
                                        AddNode(customUserNode, oAuthObj, nIndex);
                                }
                            }
                        }
                        // TreeView.Sort orders the nodes by text, and ExpandAll shows every leaf.
                        // Both run before the selection is restored, so the restored node is
                        // visible.
                        tvAuthObjects.Sort();
                        tvAuthObjects.ExpandAll();


                        // Assigning SelectedNode raises BeforeSelect, which may prompt to save,
                        // and then AfterSelect, which loads the grid. When no remembered name
                        // matched, the grid keeps its previous contents.
                        if (selectedNode != null)
                            tvAuthObjects.SelectedNode = selectedNode;


                        tvAuthObjects.EndUpdate();

                        DeactivateFastLoad();
                    }
                }
            }
            catch (Exception oException)
            {
                throw oException;
            }
        }

        /// <summary>
        /// Creates a leaf whose Text is the role or object name and whose Tag is the object itself.
        /// The Tag is what AfterSelect, Save and the admin grid fill read back. An object of any
        /// other type gets an empty Text but is still attached.
        /// </summary>
        private TreeNode AddNode(TreeNode parentNode, object oAuthorizationObject, int ImageIndex)
        {
            TreeNode newChildNode = new TreeNode();

            newChildNode.SelectedImageIndex = ImageIndex;
            newChildNode.ImageIndex = ImageIndex;

            if (oAuthorizationObject is ReportingRole)
            {
                newChildNode.Text = (oAuthorizationObject as ReportingRole).Name;
            }
            else if (oAuthorizationObject is AuthorizationObject)
            {
                newChildNode.Text = (oAuthorizationObject as AuthorizationObject).Name;
            }
            newChildNode.Tag = oAuthorizationObject;
            parentNode.Nodes.Add(newChildNode);
            return newChildNode;
        }

        /// <summary>
        /// Name-only overload: the node gets text and icon but no Tag, so the admin grid fill and
        /// Save find no role or object on it.
        /// </summary>
        private TreeNode AddNode(TreeNode parentNode, string sName, int ImageIndex)
        {
            TreeNode newChildNode = new TreeNode();

            newChildNode.SelectedImageIndex = ImageIndex;
            newChildNode.ImageIndex = ImageIndex;

            newChildNode.Text = sName;
            parentNode.Nodes.Add(newChildNode);
            return newChildNode;
        }

        /// <summary>
        /// Creates the grid model and view, hooks the view's events, and adds the columns. Column 0
        /// holds the alias text and always exists. Every other column gets ID GetColumnID(type), so
        /// cell access goes by column type rather than by position. Sorting is fixed to ascending
        /// on the model, and FitLastColumn is turned on only in Administration mode.
        /// </summary>
        private void InitializeDatabaseAliasessListView()
        {
            m_refListDocTree = new ListDocTree(DocDataMode.ScrollData, GetColumnsCount());
            m_refListViewTree = new ListViewTree(m_refListDocTree);
            m_refListViewTree.Dock = DockStyle.Fill;
            panelDataSourceSettings.Controls.Add(m_refListViewTree);
            m_refListViewTree.UseStandardHelpIcons = true;
            m_refListViewTree.Caption = false;
            m_refListViewTree.Appearance = XPStyle.Native;
            m_refListViewTree.BorderStyle = BorderStyle.Fixed3D;
            m_refListViewTree.Header = true;
            m_refListViewTree.SelectionMode = System.Windows.Forms.SelectionMode.One;
            m_refListViewTree.HelpIcons = false;
            m_refListViewTree.FitLastColumn = eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.Administration;
            m_refListViewTree.ColumnLines = false;
            m_refListViewTree.FullColumnLines = false;
            m_refListViewTree.TreeLinesForRootItem = false;
            m_refListDocTree.SortingOrder = QuaneRaControls.SortOrder.Ascending;
            m_refListDocTree.AllowSubControls = true;
            m_refListDocTree.AllowColumnEdit = true;

            // Events
            m_refListViewTree.NodeEdited += new EventHandler<ListControlTreeEventArgs>(m_refListViewTree_NodeEdited);
            m_refListViewTree.ButtonSubControlClick += new EventHandler<ListControlTreeEventArgs>(m_refListViewTree_ButtonSubControlClick);
            m_refListViewTree.Resize += new EventHandler(m_refListViewTree_Resize);
            m_refListViewTree.ColumnSizing += new EventHandler<ListControlBoxCancelEventArgs>(m_refListViewTree_ColumnSizing);

            // Columns
            int connectAndInheritColWidth = 60;
            int authTypeAndUserAndPassColWidth = 90;

            IColumnNode oListViewColumn = m_refListViewTree.Columns[0];
            oListViewColumn.Width = 100;
            oListViewColumn.HeaderText = StringResource.Singleton.GetString("ManageDBAlias_Alias");
            // LogonFailure narrows the columns to 50 and 80 and adds a 270-wide Error column
            // before the others. Administration widens them to 80 and 110.
            if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonFailure)
            {
                connectAndInheritColWidth = 50; authTypeAndUserAndPassColWidth = 80;
                m_refListViewTree.Columns.AddColumn(GetColumnID(ManageDatabaseAliasesColumnType.Error), StringResource.Singleton.GetString("ManageDBAlias_ErrorColumn"), 270);
            }
            else if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.Administration)
            {
                connectAndInheritColWidth = 80; authTypeAndUserAndPassColWidth = 110;
            }

            m_refListViewTree.Columns.AddColumn(GetColumnID(ManageDatabaseAliasesColumnType.Connect), StringResource.Singleton.GetString("ManageDBAlias_Connect"), connectAndInheritColWidth);
            m_refListViewTree.Columns.AddColumn(GetColumnID(ManageDatabaseAliasesColumnType.Inherit), StringResource.Singleton.GetString("ManageDBAlias_Inherit"), connectAndInheritColWidth);
            m_refListViewTree.Columns.AddColumn(GetColumnID(ManageDatabaseAliasesColumnType.AuthenticationType), StringResource.Singleton.GetString("ManageDBAlias_AuthType"), authTypeAndUserAndPassColWidth);
            m_refListViewTree.Columns.AddColumn(GetColumnID(ManageDatabaseAliasesColumnType.UserName), StringResource.Singleton.GetString("ManageDBAlias_UserName"), authTypeAndUserAndPassColWidth);
            m_refListViewTree.Columns.AddColumn(GetColumnID(ManageDatabaseAliasesColumnType.StoreUserName), StringResource.Singleton.GetString("ManageDBAlias_StoreUserName"), connectAndInheritColWidth);
            m_refListViewTree.Columns.AddColumn(GetColumnID(ManageDatabaseAliasesColumnType.Password), StringResource.Singleton.GetString("ManageDBAlias_Password"), authTypeAndUserAndPassColWidth);
            m_refListViewTree.Columns.AddColumn(GetColumnID(ManageDatabaseAliasesColumnType.StorePassword), StringResource.Singleton.GetString("ManageDBAlias_StorePassword"), connectAndInheritColWidth);
            m_refListViewTree.Columns.AddColumn(GetColumnID(ManageDatabaseAliasesColumnType.Specific), StringResource.Singleton.GetString("ManageDBAlias_DriverSpecific"), 40);

            // Every column except the alias column (ID 0) is offered to the host through
            // OnColumnVisibleStateValidate, starting as visible. If no handler is attached the
            // column stays visible. A hidden column still exists and keeps its ID, so code that
            // reads or writes its cells keeps working.
            foreach (IColumnNode column in m_refListViewTree.Columns)
            {
                if (column.ID > 0)
                {
                    // fly events and let invoker decide if columns shoul be shown or not
                    OnColumnVisibleStateValidateEventArgs args = new OnColumnVisibleStateValidateEventArgs(GetColumnType(column.ID), true);
                    FireOnColumnVisibleStateValidate(args);
                    if (!args.IsColumnVisible)
                    {
                        column.Visible = false;
                    }
                    else
                    {
                        column.IsSortable =  false;
                        column.IsSizable = true;
                        column.HeaderColor = SystemColors.ControlText;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the grid for the node selected in the tree, using the settings
        /// AddDataSourceSetting just cached for it. A top-level node other than the Default root is
        /// a group header, and the grid stays empty for it. Role and object leaves resolve their ID
        /// from Tag; the Default root keeps the null object ID. The Default entry is stored under
        /// that same ID.
        /// </summary>
        private void FillDatabaseAliasessListViewFromAdminMode()
        {
            bool defaultNode = false;
            Guid oID = new Guid(DWCoreDefinition.NullObjectID);

            try
            {
                // The baseline table is cleared together with the rows, so checksums from the
                // previously selected entry cannot match aliases of the new one.
                m_SaveCheck.Clear();
                m_refListDocTree.RemoveAll();

                // Level 0 means a top-level node. Only the underscored Default root among them
                // shows rows, so the flag is set for every other header.
                if (this.tvAuthObjects.SelectedNode.Level == 0)
                {
                    defaultNode = true;
                    if (this.tvAuthObjects.SelectedNode.Text == "_" + StringResource.Singleton.GetString("ManageDBAlias_Default"))
                    {
                        defaultNode = false;
                    }
                }
                else if (this.tvAuthObjects.SelectedNode != null && this.tvAuthObjects.SelectedNode.Tag != null)
                {
                    if (this.tvAuthObjects.SelectedNode.Tag is ReportingRole)
                    {
                        oID = (this.tvAuthObjects.SelectedNode.Tag as ReportingRole).ID;
                    }
                    else if (this.tvAuthObjects.SelectedNode.Tag is AuthorizationObject)
                    {
                        oID = (this.tvAuthObjects.SelectedNode.Tag as AuthorizationObject).ID;
                    }
                }

                // The first group containing the ID supplies the settings. With m_AuthObjData
                // freshly built by AddDataSourceSetting there is exactly one group to search.
                if (!defaultNode && m_AuthObjData != null)
                {
                    DataSourceSettings oDataSourceSettings = null;
                    foreach (AuthenticationObjectInfo oAuthenticationObjectInfo in m_AuthObjData)
                    {
                        if (oAuthenticationObjectInfo.AuthenticationObjects.ContainsKey(oID))
                        {
                            oDataSourceSettings = oAuthenticationObjectInfo.AuthenticationObjects[oID] as DataSourceSettings;
                            break;
                        }
                    }

                    {
                        // For an OLAP reporting, only data sources whose provider has UseODBO set
                        // are shown. Any exception while following that chain of references hides
                        // the row instead of failing the whole fill.
                        bool bCurrentReportingIsOlap = m_Reporting.TypeEnum == EReportingType.Olap;
                        foreach (DataSourceSetting oDataSourceSetting in oDataSourceSettings.DataSourceSettingsStore)
                        {
                            // The label is overwritten for every setting, so it ends up showing
                            // the inherit source of the last setting enumerated.
                            this.textInheritedFrom.Text = StringResource.Singleton.GetString("ManageDBAlias_InheritedFrom") + " " + oDataSourceSetting.InheritObjectName;

                            if (oDataSourceSetting.Visible)
                            {
                                bool bVisible = true;

                                if (bCurrentReportingIsOlap)
                                {
                                    bVisible = false;

                                    try
                                    {
                                        bVisible = oDataSourceSetting.ProjectDataSourceSetting.ProjectDataSource.DatabaseProvider.UseODBO;
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                if (bVisible)
                                {
                                    CreateListViewNode(oDataSourceSetting);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds fresh settings for the given authorization object on every call, without using
        /// the m_AuthObjData cache. The host decides per alias, through OnAliasValidate, whether a
        /// row is shown and what error text it carries.
        /// </summary>
        private void FillDatabaseAliasessListViewFromUserMode()
        {
            try
            {
                m_SaveCheck.Clear();
                m_refListDocTree.RemoveAll();

                // Generate all needed aliases
                DataSourceSettings oDataSourceSettings = new DataSourceSettings(Reporting, m_AuthorizationObject, OnAliasValidate == null);

                foreach (DataSourceSetting oDataSourceSetting in oDataSourceSettings.DataSourceSettingsStore)
                {
                    // Whatever the host writes into Visible and ErrorDescription is copied onto
                    // the setting. The error text only appears in the LogonFailure mode's Error
                    // column.
                    OnAliasValidateEventArgs args = new OnAliasValidateEventArgs(oDataSourceSetting.Alias);
                    FireOnAliasValidate(args);
                    oDataSourceSetting.Visible = args.Visible;
                    oDataSourceSetting.ErrorDescription = args.ErrorDescription;
                    this.textInheritedFrom.Text = StringResource.Singleton.GetString("ManageDBAlias_InheritedFrom") + " " + oDataSourceSetting.InheritObjectName;

                    if (oDataSourceSetting.Visible)
                    {
                        CreateListViewNode(oDataSourceSetting);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Per-cell types applied to every new row. The LogonFailure array has one extra StringList
        /// entry for its Error column, giving 9 entries instead of 8.
        /// </summary>
        private void InitDefaultColumnsType()
        {
            if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonFailure)
                defaultColumnsTypes = new ColumnType[] {                     ColumnType.String, 
                                                                            ColumnType.String, 
                                                                            ColumnType.CheckBox,
                                                                            ColumnType.ComboBox,
                                                                            ColumnType.String,
                                                                            ColumnType.Password,
                                                                            ColumnType.String,
                                                                            ColumnType.Button,
                                                                            ColumnType.StringList};
            else
                defaultColumnsTypes = new ColumnType[] {                     ColumnType.String, 
                                                                            ColumnType.String, 
                                                                            ColumnType.CheckBox,
                                                                            ColumnType.ComboBox,
                                                                            ColumnType.String,
                                                                            ColumnType.Password,
                                                                            ColumnType.String,
                                                                            ColumnType.Button};
        }

        /// <summary>
        /// Returns 9 in LogonFailure mode and 8 otherwise. InitializeDatabaseAliasessListView
        /// passes this number to the ListDocTree constructor.
        /// </summary>
        private int GetColumnsCount()
        {
            if (defaultColumnsTypes == null)
                InitDefaultColumnsType();

            return defaultColumnsTypes.Length;
        }

        /// <summary>
        /// Converts the column type to its enum value, which is used as an array index. This is not
        /// the grid column ID, which is one higher.
        /// </summary>
        private ColumnType GetDefaultColumnType(ManageDatabaseAliasesColumnType columnIndex)
        {
            return GetDefaultColumnType((int)columnIndex);
        }

        private ColumnType GetDefaultColumnType(int columnIndex)
        {
            if (columnIndex > defaultColumnsTypes.Length)
            {
                throw new ArgumentException("Column index is out of range!");
            }

            if (defaultColumnsTypes == null)
                InitDefaultColumnsType();
            return defaultColumnsTypes[columnIndex];
        }

        /// <summary>
        /// The same array instance is handed to every row through SetColumnsType.
        /// </summary>
        private ColumnType[] GetDefaultColumnsTypes()
        {
            if (defaultColumnsTypes == null)
                InitDefaultColumnsType();
            return defaultColumnsTypes;
        }

        /// <summary>
        /// A cell counts as disabled when its column ID is in the row's DisabledColumns collection.
        /// DisableListViewCell and EnableListViewCell are the places in this control that add and
        /// remove these IDs.
        /// </summary>
        private bool IsColumnDisabled(ITreeNodeExt2 someNode, ManageDatabaseAliasesColumnType mdaColumn)
        {
            if (someNode == null)
            {
                throw new ArgumentNullException("someNode");
            }

            return someNode.DisabledColumns.Contains(GetColumnID(mdaColumn));
        }

        /// <summary>
        /// Adds one grid row for a setting, with the alias as its Text and the setting as UserData.
        /// Cell values and disabled states are applied in a fixed order, and the baseline checksum
        /// is taken last so it matches the freshly built row. Default rows cannot inherit. An
        /// inheriting row has every editable cell disabled and blank. A non-inheriting row gets its
        /// stored values and the login state for its authentication type.
        /// </summary>
        private ITreeNodeExt2 CreateListViewNode(DataSourceSetting oDataSourceSetting)
        {
            string sAlias = oDataSourceSetting.Alias;
            string nodeCheckSum = null;

            ITreeNodeExt2 oNode = null;

            oNode = m_refListDocTree.RootNode.AddChild(sAlias) as ITreeNodeExt2;

            oNode.SetColumnsType(GetDefaultColumnsTypes());
            oNode.UserData = oDataSourceSetting;

            // inherit
            if (oDataSourceSetting.Default)
            {
                DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.Inherit);
            }

            if (!oDataSourceSetting.Default)
            {
                oNode.SetCheckBoxCheck(GetColumnID(ManageDatabaseAliasesColumnType.Inherit), oDataSourceSetting.Inherit);
            }

            if (oDataSourceSetting.Inherit)
            {
                DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.Connect);
                DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.AuthenticationType);
                DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.UserName);
                DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.StoreUserName);
                DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.Password);
                DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.StorePassword);
                DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.Specific);
            }
            // The combo items must be set before SelectComboBoxItem, which only selects among
            // existing items.
            if (!oDataSourceSetting.Inherit)
            {
                oNode.SetCheckBoxCheck(GetColumnID(ManageDatabaseAliasesColumnType.Connect), oDataSourceSetting.Connect);

                oNode.SetComboItems(GetColumnID(ManageDatabaseAliasesColumnType.AuthenticationType), oDataSourceSetting.SupportedAuthenticationTypes);
                SelectComboBoxItem(oNode, oDataSourceSetting.AuthenticationType);

                // login state
                SetLoginData(oNode, oDataSourceSetting, oDataSourceSetting.AuthenticationType);
                SetLoginState(oNode, oDataSourceSetting, oDataSourceSetting.AuthenticationType);

                // Enabling Specific checks the provider and driver, so for some data sources this
                // call ends up disabling the cell instead.
                EnableListViewCell(oNode, ManageDatabaseAliasesColumnType.Specific);
            }

            // In LogonFailure mode an empty error description disables and blanks the Error cell.
            if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonFailure)
            {
                // errors
                if (!string.IsNullOrEmpty(oDataSourceSetting.ErrorDescription))
                {
                    oNode.SetColumnText(GetColumnID(ManageDatabaseAliasesColumnType.Error), oDataSourceSetting.ErrorDescription);
                }
                else
                {
                    DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.Error);
                }
            }

            // If two settings share an alias, only the first row's checksum becomes the baseline;
            // both rows are then compared against that one value.
            if (!m_SaveCheck.ContainsKey(sAlias))
            {
                nodeCheckSum = GetNodeCheckSum(oDataSourceSetting, oNode);
                m_SaveCheck.Add(sAlias, nodeCheckSum);
            }
            return oNode;
        }

        /// <summary>
        /// Selects the combo entry whose text equals the type's name, ignoring case. A null type
        /// blanks the cell text. A name with no matching entry leaves the current selection
        /// untouched.
        /// </summary>
        private void SelectComboBoxItem(ITreeNodeExt2 oNode, DatabaseAuthenticationType oDatabaseAuthenticationType)
        {
            if (oDatabaseAuthenticationType == null)
            {
                oNode.SetColumnText(GetColumnID(ManageDatabaseAliasesColumnType.AuthenticationType), string.Empty);
                return;
            }

            string sAuthType = oDatabaseAuthenticationType.Name;

            foreach (string sComboItem in oNode.GetComboItems(this.GetColumnID(ManageDatabaseAliasesColumnType.AuthenticationType)))
            {
                if (sComboItem.ToLower() == sAuthType.ToLower())
                {
                    oNode.SetComboSelectedItem(this.GetColumnID(ManageDatabaseAliasesColumnType.AuthenticationType), sComboItem);
                    return;
                }
            }
        }

        /// <summary>
        /// Finds the provider's authentication type by name, ignoring case. It returns null when no
        /// entry matches, including when the grid cell was empty. Callers treat null as "no login
        /// cells".
        /// </summary>
        private DatabaseAuthenticationType GetAuthenticationType(ProjectDataSource oProjectDataSource, string sAuthType)
        {
            foreach (DatabaseProviderAuthentication oDatabaseProviderAuthentication in oProjectDataSource.DatabaseProvider.DatabaseProviderAuthentications)
            {
                if (oDatabaseProviderAuthentication.DatabaseAuthenticationType.Name.ToLower() == sAuthType.ToLower())
                {
                    return oDatabaseProviderAuthentication.DatabaseAuthenticationType;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares every row's current checksum with its baseline and stops at the first
        /// difference. In Administration mode a group header other than the Default root never
        /// reports changes. Any exception during the check is swallowed and reported as "not
        /// changed", so HasValuesChanged, BeforeSelect and Export then skip the save prompt.
        /// </summary>
        private bool CheckIfValuesChanged()
        {
            bool bRet = false;

            string sKey;
            string newCheckSum;
            DataSourceSetting oDataSourceSetting = null;

            bool defaultNode = false;
            try
            {
                if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.Administration)
                {
                    if (tvAuthObjects.SelectedNode.Level == 0)
                    {
                        defaultNode = true;
                        if (this.tvAuthObjects.SelectedNode.Text == "_" + StringResource.Singleton.GetString("ManageDBAlias_Default"))
                        {
                            defaultNode = false;
                        }
                    }
                }

                if (!defaultNode)
                {
                    foreach (ITreeNodeExt2 oNode in m_refListDocTree.RootNode.GetChilds(true))
                    {
                        oDataSourceSetting = oNode.UserData as DataSourceSetting;

                        sKey = oNode.Text;
                        newCheckSum = GetNodeCheckSum(oDataSourceSetting, oNode);

                        if (m_SaveCheck.ContainsKey(sKey) && m_SaveCheck[sKey].ToString() != newCheckSum)
                        {
                            bRet = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
                // if exception occurs we'll say that values have not changed
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Builds a comparison string from the first seven column types (enum values 0 to 6) plus
        /// the provider-specific fields. A disabled cell contributes the word "disabled" instead of
        /// its value, so disabling a cell counts as a change even when its value was already blank.
        /// In Administration mode a group header yields an empty string.
        /// </summary>
        private string GetNodeCheckSum(DataSourceSetting oDataSourceSetting, ITreeNodeExt2 oNode)
        {
            StringBuilder hashKey = new StringBuilder();


            if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.Administration)
                if (tvAuthObjects.SelectedNode != null && tvAuthObjects.SelectedNode.Level == 0 &&
                   tvAuthObjects.SelectedNode.Text != "_" + StringResource.Singleton.GetString("ManageDBAlias_Default"))
                {
                    return string.Empty;
                }

            for (int j = 0; j < 7; j++)
            {
                if (IsColumnDisabled(oNode, (ManageDatabaseAliasesColumnType)j))
                {
                    hashKey.Append("disabled");
                }
                else
                {
                    hashKey.Append(GetColumnValue(oNode, (ManageDatabaseAliasesColumnType)j));
                }
            }

            // The client, language and event-agent values are edited in the provider dialog and
            // written straight into the setting object. Including them here is how those dialog
            // edits are detected and saved.
            hashKey.Append(oDataSourceSetting.SAPClient.ToLower());
            hashKey.Append(oDataSourceSetting.SAPLanguage.ToLower());
            hashKey.Append(oDataSourceSetting.AleaEventAgentState);

            // The whole string is lowercased. For example, a user name changed from "Admin" to
            // "admin" gives the same checksum, so that edit is neither reported as a change nor
            // saved.
            return hashKey.ToString().ToLower();
        }

        /// <summary>
        /// Column ID 0 is the alias column, so every column type is shifted up by one. For example,
        /// enum value 0 maps to ID 1 and enum value 6 maps to ID 7.
        /// </summary>
        private int GetColumnID(ManageDatabaseAliasesColumnType mdaColumn)
        {
            return (int)mdaColumn + 1;
        }

        /// <summary>
        /// Inverse of GetColumnID: ID 1 maps back to enum value 0. Passing the alias column's ID 0
        /// gives -1, which names no column type.
        /// </summary>
        private ManageDatabaseAliasesColumnType GetColumnType(int columnID)
        {
            return (ManageDatabaseAliasesColumnType)(columnID - 1);
        }

        /// <summary>
        /// Blanks the cell first (checkboxes are unchecked, text cells emptied), then marks it
        /// disabled. A cell that is already disabled is skipped. Because the value is lost,
        /// enabling the cell later shows it blank or unchecked unless the caller writes a value
        /// again.
        /// </summary>
        private void DisableListViewCell(ITreeNodeExt2 oNode, ManageDatabaseAliasesColumnType mdaColumn)
        {
            if (!IsColumnDisabled(oNode, mdaColumn))
            {
                switch (mdaColumn)
                {
                    case ManageDatabaseAliasesColumnType.Connect:
                    case ManageDatabaseAliasesColumnType.Inherit:
                    case ManageDatabaseAliasesColumnType.StoreUserName:
                    case ManageDatabaseAliasesColumnType.StorePassword:
                        oNode.SetCheckBoxCheck(GetColumnID(mdaColumn), false);
                        break;
                    case ManageDatabaseAliasesColumnType.UserName:
                    case ManageDatabaseAliasesColumnType.Password:
                    case ManageDatabaseAliasesColumnType.Specific:
                    case ManageDatabaseAliasesColumnType.Error:
                        oNode.SetColumnText(GetColumnID(mdaColumn), string.Empty);
                        break;
                    case ManageDatabaseAliasesColumnType.AuthenticationType:
                        oNode.SetColumnText(GetColumnID(mdaColumn), string.Empty);
                        break;
                }

                oNode.DisabledColumns.Add(GetColumnID(mdaColumn));
            }
        }

        /// <summary>
        /// Picks the provider-specific dialog tab by testing the uppercased provider name for
        /// substrings. The DialogTabs.Sap test runs before the DialogTabs.Alea test, so a name
        /// matching both gets Sap. A missing project data source or no match gives Undefined.
        /// </summary>
        private frmProviderSpecificInfo.DialogTabs GetProviderSpecificTabForDataSource(ITreeNodeExt2 someNode)
        {
            DataSourceSetting dataSourceSetting;
            dataSourceSetting = someNode.UserData as DataSourceSetting;
            frmProviderSpecificInfo.DialogTabs tabForDataSource = frmProviderSpecificInfo.DialogTabs.Undefined;
            if (dataSourceSetting.ProjectDataSourceSetting.ProjectDataSource != null)
            {
                string providerName = dataSourceSetting.ProjectDataSourceSetting.ProjectDataSource.DatabaseProvider.Name.ToUpper();
                if (providerName.ToUpper().Contains("SAP"))
                {
                    tabForDataSource = frmProviderSpecificInfo.DialogTabs.Sap;
                }
                else if (providerName.ToUpper().Contains("ALEA"))
                {
                    tabForDataSource = frmProviderSpecificInfo.DialogTabs.Alea;
                }
            }
            return tabForDataSource;
        }

        /// <summary>
        /// Reads the driver by deserializing the data source's XML into the Alea-specific property
        /// object.
        /// </summary>
        private AleaDriver GetAleaDataSourceDriver(ITreeNodeExt2 someNode)
        {
            DataSourceSetting dataSourceSetting;
            dataSourceSetting = someNode.UserData as DataSourceSetting;
            ProjectDataSourceDriverAleaSpecificProperties spProperties = new ProjectDataSourceDriverAleaSpecificProperties();
            spProperties.Deserialize(dataSourceSetting.ProjectDataSourceSetting.ProjectDataSource.XML);
            return spProperties.Driver;
        }

        /// <summary>
        /// Same as GetAleaDataSourceDriver, but reads the OlapDriver from the SAP-specific property
        /// object.
        /// </summary>
        private OlapDriver GetSapDataSourceDriver(ITreeNodeExt2 node)
        {
            DataSourceSetting dataSourceSetting;
            dataSourceSetting = node.UserData as DataSourceSetting;
            ProjectDataSourceDriverSapSpecificProperties spProperties = new ProjectDataSourceDriverSapSpecificProperties();
            spProperties.Deserialize(dataSourceSetting.ProjectDataSourceSetting.ProjectDataSource.XML);
            return spProperties.OlapDriver;
        }

        /// <summary>
        /// For most columns this only removes the disabled mark and leaves the value as it is. For
        /// Specific it first checks the provider. An Undefined tab, a DialogTabs.Sap source on the
        /// MSAS driver, or a DialogTabs.Alea source on the ODBO driver keeps or makes the cell
        /// disabled and returns. Any other source shows the button caption and is enabled.
        /// </summary>
        private void EnableListViewCell(ITreeNodeExt2 oNode, ManageDatabaseAliasesColumnType mdaColumn)
        {
            if (mdaColumn == ManageDatabaseAliasesColumnType.Specific)
            {
                frmProviderSpecificInfo.DialogTabs tabForDataSource = GetProviderSpecificTabForDataSource(oNode);

                if (tabForDataSource == frmProviderSpecificInfo.DialogTabs.Undefined)
                {
                    if (!IsColumnDisabled(oNode, ManageDatabaseAliasesColumnType.Specific))
                    {
                        DisableListViewCell(oNode, mdaColumn);
                    }
                    return;
                }
                else if (tabForDataSource == frmProviderSpecificInfo.DialogTabs.Sap)
                {
                    if (GetSapDataSourceDriver(oNode) == OlapDriver.MSAS)
                    {
                        DisableListViewCell(oNode, mdaColumn);
                        return;
                    }
                }
                else if (tabForDataSource == frmProviderSpecificInfo.DialogTabs.Alea)
                {
                    if (GetAleaDataSourceDriver(oNode) == AleaDriver.ODBO)
                    {
                        DisableListViewCell(oNode, mdaColumn);
                        return;
                    }
                }
                oNode.SetColumnText(GetColumnID(ManageDatabaseAliasesColumnType.Specific), specificButtonText);
            }
            oNode.DisabledColumns.Remove(GetColumnID(mdaColumn));
        }

        /// <summary>
        /// Only in LogonFailure and LogonProperties: a store flag that is off makes the matching
        /// user name or password cell editable, so a credential can be entered without being
        /// stored. GetLoginData then collects exactly these values.
        /// </summary>
        private void EnableEditsForPwdAndUsernameWhenStoreIsFalse(ITreeNodeExt2 oNode, bool storeUsername, bool storePassword)
        {
            if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonFailure || eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonProperties)
            {
                if (!storeUsername)
                {
                    EnableListViewCell(oNode, ManageDatabaseAliasesColumnType.UserName);
                }
                if (!storePassword)
                {
                    EnableListViewCell(oNode, ManageDatabaseAliasesColumnType.Password);
                }
            }
        }

        /// <summary>
        /// For a non-inheriting row the store flags come from the row's own checkboxes. For an
        /// inheriting row they come from the inherited setting; when there is none, nothing is
        /// enabled.
        /// </summary>
        private void EnableEditsForPwdAndUsernameWhenStoreIsFalse(ITreeNodeExt2 oNode, DataSourceSetting oDataSourceSetting)
        {
            if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonFailure || eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.LogonProperties)
            {
                if (!oDataSourceSetting.Inherit)
                {
                    EnableEditsForPwdAndUsernameWhenStoreIsFalse(oNode,
                        Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.StoreUserName)),
                        Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.StorePassword)));
                }
                else
                {
                    if (oDataSourceSetting.InheritedDataSourceSetting != null)
                    {
                        EnableEditsForPwdAndUsernameWhenStoreIsFalse(oNode, oDataSourceSetting.InheritedDataSourceSetting.StoreUserName, oDataSourceSetting.InheritedDataSourceSetting.StorePassword);
                    }
                }
            }
        }

        /// <summary>
        /// Enables the four login cells only for authentication types whose Enum is 1 or 5; for a
        /// null or any other type all four are disabled and blanked. After enabling, a user name or
        /// password cell whose store flag is off is disabled again. In the two logon modes that
        /// cell is then re-enabled for one-time entry.
        /// </summary>
        private void SetLoginState(ITreeNodeExt2 node, DataSourceSetting dataSourceSetting, DatabaseAuthenticationType databaseAuthenticationType)
        {
            ManageDatabaseAliasesColumnType[] loginDataCells = new ManageDatabaseAliasesColumnType[]{
            ManageDatabaseAliasesColumnType.UserName, 
            ManageDatabaseAliasesColumnType.Password,
            ManageDatabaseAliasesColumnType.StoreUserName,
            ManageDatabaseAliasesColumnType.StorePassword
            };
            if (databaseAuthenticationType != null)
            {
                if (databaseAuthenticationType.Enum == 1 ||
                   databaseAuthenticationType.Enum == 5)
                {
                    // The cells must be enabled before the checkbox reads below, because
                    // GetColumnValue throws for disabled cells.
                    ChangeCellsState(node, loginDataCells,
                        EnableListViewCell);

                    if (!Convert.ToBoolean(GetColumnValue(node, ManageDatabaseAliasesColumnType.StoreUserName)))
                    {
                        DisableListViewCell(node, ManageDatabaseAliasesColumnType.UserName);
                    }
                    if (!Convert.ToBoolean(GetColumnValue(node, ManageDatabaseAliasesColumnType.StorePassword)))
                    {
                        DisableListViewCell(node, ManageDatabaseAliasesColumnType.Password);
                    }
                    EnableEditsForPwdAndUsernameWhenStoreIsFalse(node, dataSourceSetting);
                    return;
                }
            }
            ChangeCellsState(node, loginDataCells, DisableListViewCell);
        }

        /// <summary>
        /// Writes the stored flags and, where a flag is set, the stored value into the row. This
        /// happens only for authentication types with Enum 1 or 5. Values whose store flag is off
        /// are not written, so those cells keep whatever text they had.
        /// </summary>
        private void SetLoginData(ITreeNodeExt2 oNode, DataSourceSetting oDataSourceSetting, DatabaseAuthenticationType oDatabaseAuthenticationType)
        {
            if (oDatabaseAuthenticationType != null)
            {
                if (oDatabaseAuthenticationType.Enum == 1 ||
                   oDatabaseAuthenticationType.Enum == 5)
                {

                    if (oDataSourceSetting.StoreUserName)
                    {
                        oNode.SetColumnText(GetColumnID(ManageDatabaseAliasesColumnType.UserName), oDataSourceSetting.UserName);
                        oNode.SetCheckBoxCheck(GetColumnID(ManageDatabaseAliasesColumnType.StoreUserName), true);
                    }
                    else
                    {
                        oNode.SetCheckBoxCheck(GetColumnID(ManageDatabaseAliasesColumnType.StoreUserName), false);
                    }

                    if (oDataSourceSetting.StorePassword)
                    {
                        oNode.SetColumnText(GetColumnID(ManageDatabaseAliasesColumnType.Password), oDataSourceSetting.Password);
                        oNode.SetCheckBoxCheck(GetColumnID(ManageDatabaseAliasesColumnType.StorePassword), true);
                    }
                    else
                    {
                        oNode.SetCheckBoxCheck(GetColumnID(ManageDatabaseAliasesColumnType.StorePassword), false);
                    }
                }
            }
        }

        /// <summary>
        /// Matches both EnableListViewCell and DisableListViewCell, so ChangeCellsState can apply
        /// either one to a list of columns.
        /// </summary>
        private delegate void ChangeCellStateDelegate(ITreeNodeExt2 oNode, ManageDatabaseAliasesColumnType mdaColumn);

        /// <summary>
        /// Signature of the HelpClicked event.
        /// </summary>
        public delegate void OnButtonHelp(object sender, EventArgs e);

        /// <summary>
        /// Applies the given enable or disable method to each column in array order.
        /// </summary>
        private void ChangeCellsState(ITreeNodeExt2 oNode, ManageDatabaseAliasesColumnType[] mdaColumns, ChangeCellStateDelegate changeCellStateDelegate)
        {
            foreach (ManageDatabaseAliasesColumnType mdaColumn in mdaColumns)
            {
                changeCellStateDelegate(oNode, mdaColumn);
            }
        }

        /// <summary>
        /// Returns a cell value as text. Checkbox cells give bool.ToString results ("True" or
        /// "False"), which callers turn back into booleans with Convert.ToBoolean. An empty
        /// authentication combo gives an empty string. A disabled cell throws, and so does any
        /// column type not listed in the switch.
        /// </summary>
        private string GetColumnValue(ITreeNodeExt2 oNode, ManageDatabaseAliasesColumnType mdaColumn)
        {
            string sRet = null;
            if (IsColumnDisabled(oNode, mdaColumn))
            {
                throw new ArgumentException("oNode");
            }

            switch (mdaColumn)
            {
                case ManageDatabaseAliasesColumnType.AuthenticationType:
                    object oAuth = oNode.GetComboSelectedItem(this.GetColumnID(mdaColumn));
                    if (oAuth != null)
                    {
                        sRet = (string)oAuth;
                    }
                    else
                        sRet = string.Empty;
                    break;
                case ManageDatabaseAliasesColumnType.UserName:
                case ManageDatabaseAliasesColumnType.Password:
                    sRet = oNode.GetColumnText(this.GetColumnID(mdaColumn));
                    break;
                case ManageDatabaseAliasesColumnType.Connect:
                case ManageDatabaseAliasesColumnType.Inherit:
                case ManageDatabaseAliasesColumnType.StoreUserName:
                case ManageDatabaseAliasesColumnType.StorePassword:
                    sRet = oNode.IsCheckBoxChecked(this.GetColumnID(mdaColumn)).ToString();
                    break;
            }
            if (sRet == null)
            {
                throw new ArgumentException("sRet");
            }
            return sRet;
        }

        #endregion Private methods

        #region Public methods
        /// <summary>
        /// Replacing Reporting does not reset the cached Root and CurrentUser, which stay tied to
        /// the first project they were read from.
        /// </summary>
        public Reporting Reporting
        {
            get
            {
                return this.m_Reporting;
            }
            set
            {
                this.m_Reporting = value;
            }
        }

        /// <summary>
        /// Write-only; must be set before Populate, because layout, columns and default column
        /// types are derived from the mode during setup.
        /// </summary>
        public ManageDatabaseAliasesMode Mode
        {
            set
            {
                this.eManageDatabaseAliasesMode = value;
            }
        }

        /// <summary>
        /// Write-only target object for the non-Administration modes. It must be non-null before
        /// Populate in those modes, and Save writes it onto every changed setting.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            set
            {
                this.m_AuthorizationObject = value;
            }
        }

        /// <summary>
        /// Read once from the project root and cached. FillAuthenticationObjectTreeView uses its
        /// name to preselect the user's entry on the first fill.
        /// </summary>
        public AuthorizationObject CurrentUser
        {
            get
            {
                if (m_User == null)
                {
                    m_User = Reporting.Project.Root().User();
                }
                return m_User;
            }
        }

        public Root Root
        {
            get
            {
                if (m_Root == null)
                {
                    m_Root = Reporting.Project.Root();
                }
                return m_Root;
            }
        }

        /// <summary>
        /// Recomputed on every read by walking all rows and building their checksums.
        /// </summary>
        public bool HasValuesChanged
        {
            get
            {
                return CheckIfValuesChanged();
            }
        }

        /// <summary>
        /// Builds the child controls and then fills them, so every configuration property must
        /// already be set when this is called.
        /// </summary>
        public void Populate()
        {
            InitializeComponent();
            InitializeControls();
        }

        /// <summary>
        /// Collects credentials for rows where a store checkbox is enabled and unchecked, that is,
        /// values the user typed for one use only. For example, with StoreUserName unchecked and
        /// StorePassword checked, the row yields the UserName flag, the typed user name and a null
        /// password. Rows with neither flag are left out of the result.
        /// </summary>
        public List<DataSourceLoginData> GetLoginData()
        {
            INodeCollection children = m_refListDocTree.RootNode.GetChilds(false);
            List<DataSourceLoginData> loginDataFromGrid = new List<DataSourceLoginData>();

            foreach (INode child in children)
            {
                ITreeNodeExt2 childData = child as ITreeNodeExt2;

                string username = null;
                string password = null;
                DataSourceLoginData.NotStoredData? storeConfig = null;

                // The enabled check comes first so that disabled store checkboxes, which were
                // blanked to unchecked, are not counted as "not stored".
                if (!IsColumnDisabled(childData, ManageDatabaseAliasesColumnType.StoreUserName)
                   && childData.IsCheckBoxChecked(this.GetColumnID(ManageDatabaseAliasesColumnType.StoreUserName)) == false)
                {
                    if (storeConfig.HasValue)
                        storeConfig |= DataSourceLoginData.NotStoredData.UserName;
                    else
                        storeConfig = DataSourceLoginData.NotStoredData.UserName;
                    username = childData.GetColumnText(this.GetColumnID(ManageDatabaseAliasesColumnType.UserName));
                }
                if (!IsColumnDisabled(childData, ManageDatabaseAliasesColumnType.StorePassword)
                   && childData.IsCheckBoxChecked(this.GetColumnID(ManageDatabaseAliasesColumnType.StorePassword)) == false)
                {
                    if (storeConfig.HasValue)
                        storeConfig |= DataSourceLoginData.NotStoredData.Password;
                    else
                        storeConfig = DataSourceLoginData.NotStoredData.Password;
                    password = childData.GetColumnText(this.GetColumnID(ManageDatabaseAliasesColumnType.Password));
                }

                if (storeConfig.HasValue)
                {
                    // The row Text is the alias, which identifies the data source in the returned
                    // item.
                    loginDataFromGrid.Add(new DataSourceLoginData(childData.Text, username, password, storeConfig));
                }
            }
            return loginDataFromGrid;
        }

        /// <summary>
        /// Trigger event if something is changed
        /// </summary>
        private void FireOnModifiedStatusChanged()
        {
            // Each Fire helper raises its event only when a handler is attached. Without handlers
            // the event args keep their initial values, for example a column stays visible.
            if (OnModifiedStatusChanged != null)
            {
                OnModifiedStatusChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Trigger message dialog event
        /// </summary>
        private void FireOnMessageDialog(OnMessageDialogEventArgs msgDialogArgs)
        {
            if (OnMessageDialog != null)
            {
                OnMessageDialog(this, msgDialogArgs);
            }
        }

        /// <summary>
        /// Trigger column visibility validation event
        /// </summary>
        private void FireOnColumnVisibleStateValidate(OnColumnVisibleStateValidateEventArgs args)
        {
            if (OnColumnVisibleStateValidate != null)
            {
                OnColumnVisibleStateValidate(this, args);
            }
        }

        private void FireOnAliasValidate(OnAliasValidateEventArgs args)
        {
            if (OnAliasValidate != null)
            {
                OnAliasValidate(this, args);
            }
        }

        /// <summary>
        /// Asks whether to save edits and returns true only when the answer is Cancel. BeforeSelect
        /// uses that return value to keep the current tree node. A Yes answer saves and returns
        /// false, as does No.
        /// </summary>
        public bool SaveWithQuestion()
        {
            OnMessageDialogEventArgs msgDialogArgs =
                new OnMessageDialogEventArgs(MessageDialogsTypes.SaveDialog, true, DialogResult.None, true);
            // fire event and handle save dialog
            FireOnMessageDialog(msgDialogArgs);

            // The handler can suppress the built-in prompt by clearing ShowDefaultDialog and
            // supplying CustomDialogResult itself. With the built-in box, Yes and Cancel change
            // the result. No leaves it at None, so it returns false.
            if (msgDialogArgs.ShowDefaultDialog)
            {
                QuateTo.Controls.CommonBoxResult boxResult = QuateTo.Controls.CommonBox.ShowWarning(StringResource.Singleton.GetString("ManageDBAlias_SaveQTitle"),
                   StringResource.Singleton.GetString("ManageDBAlias_SaveQText"),
                   QuateTo.Controls.CommonBoxButtons.YesNoCancel, null);
                if (boxResult == QuateTo.Controls.CommonBoxResult.Yes)
                {
                    msgDialogArgs.CustomDialogResult = DialogResult.Yes;
                }
                else if (boxResult == QuateTo.Controls.CommonBoxResult.Cancel)
                {
                    msgDialogArgs.CustomDialogResult = DialogResult.Cancel;
                }
                // The tree and control are repainted right after the modal box closes, so the area
                // it covered is redrawn before any save work starts.
                this.tvAuthObjects.Update();
                this.Invalidate();
                this.Update();
            }
            // check if invoker take control over saving dialog
            if (msgDialogArgs.CustomDialogResult == DialogResult.Yes)
            {
                Save();
            }
            else if (msgDialogArgs.CustomDialogResult == DialogResult.Cancel)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes back every row whose checksum differs from its baseline, and does nothing before
        /// Populate has completed. In Administration mode the role or object is taken from the
        /// selected tree node's Tag; otherwise the configured authorization object is used. After a
        /// successful save the baseline is updated and the cached collection is dropped, so the
        /// next export rebuilds it.
        /// </summary>
        public void Save()
        {
            string sKey = string.Empty;
            string newCheckSum = string.Empty;
            bool bInherit = false;
            bool bSaveRet = false;

            ReportingRole oReportingRole = null;
            AuthorizationObject oAuthorizationObject = null;
            try
            {
                if (m_IsInitialized)
                {
                    AlnoLix.Tools.DWFormsUtilities.SetClientBusy();

                    foreach (ITreeNodeExt2 oNode in m_refListDocTree.RootNode.GetChilds(true))
                    {
                        DataSourceSetting oDataSourceSetting = oNode.UserData as DataSourceSetting;
                        if (oDataSourceSetting != null)
                        {
                            ProjectDataSourceSetting oProjectDataSourceSetting = oDataSourceSetting.ProjectDataSourceSetting;
                            if (!oDataSourceSetting.Default)
                            {
                                // Default rows have a disabled Inherit cell, which GetColumnValue
                                // would reject, so they are treated as not inheriting.
                                bInherit = Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.Inherit));
                            }
                            else
                            {
                                bInherit = false;
                            }

                            sKey = oNode.Text;
                            newCheckSum = GetNodeCheckSum(oDataSourceSetting, oNode);

                            // Only rows with a recorded baseline and a different current checksum
                            // are saved; untouched rows cost no save call.
                            if (m_SaveCheck.ContainsKey(sKey) && m_SaveCheck[sKey].ToString() != newCheckSum)
                            {
                                DatabaseAuthenticationType oDatabaseAuthenticationType = null;

                                if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.Administration)
                                {
                                    if (this.tvAuthObjects.SelectedNode.Tag != null)
                                    {
                                        if (this.tvAuthObjects.SelectedNode.Tag is ReportingRole)
                                        {
                                            oReportingRole = this.tvAuthObjects.SelectedNode.Tag as ReportingRole;
                                        }
                                        else if (this.tvAuthObjects.SelectedNode.Tag is AuthorizationObject)
                                        {
                                            oAuthorizationObject = this.tvAuthObjects.SelectedNode.Tag as AuthorizationObject;
                                        }
                                    }
                                }
                                else
                                {
                                    oAuthorizationObject = m_AuthorizationObject;
                                }

                                // A non-inheriting row copies every editable cell onto the
                                // setting. Disabled cells are written as an empty string or false,
                                // so hidden login data is cleared rather than kept.
                                if (!bInherit)
                                {
                                    oDatabaseAuthenticationType = GetAuthenticationType(oProjectDataSourceSetting.ProjectDataSource, GetColumnValue(oNode, ManageDatabaseAliasesColumnType.AuthenticationType));

                                    oDataSourceSetting.ReportingRole = oReportingRole;
                                    oDataSourceSetting.AuthorizationObject = oAuthorizationObject;
                                    oDataSourceSetting.AuthenticationType = oDatabaseAuthenticationType;
                                    oDataSourceSetting.Inherit = bInherit;
                                    oDataSourceSetting.Connect = Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.Connect));

                                    if (IsColumnDisabled(oNode, ManageDatabaseAliasesColumnType.UserName))
                                    {
                                        oDataSourceSetting.UserName = string.Empty;
                                    }
                                    else
                                    {
                                        oDataSourceSetting.UserName = GetColumnValue(oNode, ManageDatabaseAliasesColumnType.UserName);
                                    }

                                    if (IsColumnDisabled(oNode, ManageDatabaseAliasesColumnType.StoreUserName))
                                    {
                                        oDataSourceSetting.StoreUserName = false;
                                    }
                                    else
                                    {
                                        oDataSourceSetting.StoreUserName = Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.StoreUserName));
                                    }

                                    if (IsColumnDisabled(oNode, ManageDatabaseAliasesColumnType.Password))
                                    {
                                        oDataSourceSetting.Password = string.Empty;
                                    }
                                    else
                                    {
                                        oDataSourceSetting.Password = GetColumnValue(oNode, ManageDatabaseAliasesColumnType.Password);
                                    }

                                    if (IsColumnDisabled(oNode, ManageDatabaseAliasesColumnType.StorePassword))
                                    {
                                        oDataSourceSetting.StorePassword = false;
                                    }
                                    else
                                    {
                                        oDataSourceSetting.StorePassword = Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.StorePassword));
                                    }
                                    bSaveRet = oDataSourceSetting.Save();
                                }
                                else
                                {
                                    // An inheriting row clears the owning role and object and
                                    // saves only the inherit flag. The remaining fields keep
                                    // whatever values the setting object already held.
                                    oDataSourceSetting.ReportingRole = null;
                                    oDataSourceSetting.AuthorizationObject = null;
                                    oDataSourceSetting.Inherit = bInherit;
                                    bSaveRet = oDataSourceSetting.Save();
                                }
                                // The baseline moves only when the save reports success, so a
                                // failed row still counts as changed afterwards.
                                if (bSaveRet)
                                {
                                    m_SaveCheck[sKey] = newCheckSum;
                                    m_AuthObjData = null;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs even when a save throws, so the client busy state set above is always
                // reset.
                AlnoLix.Tools.DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Rebuilds the tree (and through its selection the grid) in Administration mode, or
        /// rebuilds the grid in the other modes. Passing true drops the cached collection first.
        /// Before Populate has completed this does nothing.
        /// </summary>
        public void Reload(bool bClearCache)
        {
            if (m_IsInitialized)
            {
                if (bClearCache)
                {
                    m_AuthObjData = null;
                }

                if (eManageDatabaseAliasesMode == ManageDatabaseAliasesMode.Administration)
                {
                    // Administration
                    FillAuthenticationObjectTreeView();
                }
                else
                {
                    // User
                    FillDatabaseAliasessListViewFromUserMode();
                }

                this.Refresh();
            }
        }

        /// <summary>
        /// Saves pending edits after asking, then rebuilds the full collection from the repository
        /// and writes it to the file. Export uses the collection from GetAuthenticationObjectInfos
        /// because the cache may only hold the entry selected in the tree.
        /// </summary>
        public void Export(string fileNameToSaveXml)
        {
            try
            {
                AlnoLix.Tools.DWFormsUtilities.SetClientBusy();

                // Before export, check if a change has been made on this control in order to take this change into account
                if (CheckIfValuesChanged())
                {
                    // Save Change(s) if some. Ask for user confirmation in the same time
                    SaveWithQuestion();
                }

                // Control data may not be up to date because this refresh is not triggered by the user
                m_AuthObjData = null;
                GetAuthenticationObjectInfos();
                if (m_IsInitialized && m_AuthObjData != null)
                {
                    m_AuthObjData.Reporting = Reporting;
                    m_AuthObjData.Export(fileNameToSaveXml);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                AlnoLix.Tools.DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Fills the cache if it is empty, imports the file into it, then reloads with the cache
        /// cleared, so the tree and grid show the imported values. Before Populate has completed
        /// only the busy state is toggled.
        /// </summary>
        public void Import(string fileName)
        {
            try
            {
                AlnoLix.Tools.DWFormsUtilities.SetClientBusy();
                if (m_IsInitialized)
                {
                    if (m_AuthObjData == null)
                    {
                        GetAuthenticationObjectInfos();
                    }
                    m_AuthObjData.Reporting = Reporting;
                    m_AuthObjData.Import(fileName);
                    Reload(true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                AlnoLix.Tools.DWFormsUtilities.SetClientReady();
            }
        }

        #endregion Public methods

        #region Treeview Stuff
        /// <summary>
        /// Replaces the cache with a collection holding only the selected node's settings. For the
        /// underscored Default root this is the Default entry; for a leaf it is its role or
        /// authorization object. Group headers add nothing and leave the cache empty. The entry is
        /// keyed the same way FillDatabaseAliasessListViewFromAdminMode looks it up.
        /// </summary>
        private void AddDataSourceSetting(TreeNode oNode)
        {
            try
            {
                this.m_AuthObjData = new AuthenticationObjectInfos();

                if (this.tvAuthObjects.SelectedNode.Text == "_" + StringResource.Singleton.GetString("ManageDBAlias_Default"))
                {
                    AuthenticationObjectInfo oAuthenticationObjectInfo = new AuthenticationObjectInfo(oNode.Text, AuthenticationObjectInfoType.Default);
                    oAuthenticationObjectInfo.AuthenticationObjects.Add(new Guid(DWCoreDefinition.NullObjectID), new DataSourceSettings(this.Reporting, OnAliasValidate == null));
                    this.m_AuthObjData.Add(oAuthenticationObjectInfo);

                }
                else if (oNode.Tag is ReportingRole)
                {
                    AuthenticationObjectInfo oAuthenticationObjectInfo = new AuthenticationObjectInfo(oNode.Text, AuthenticationObjectInfoType.Role);
                    oAuthenticationObjectInfo.AuthenticationObjects.Add((oNode.Tag as ReportingRole).ID, new DataSourceSettings(this.Reporting, oNode.Tag as ReportingRole, OnAliasValidate == null));
                    this.m_AuthObjData.Add(oAuthenticationObjectInfo);
                }
                else if (oNode.Tag is AuthorizationObject)
                {
                    AuthenticationObjectInfo oAuthenticationObjectInfo = new AuthenticationObjectInfo(oNode.Text, AuthenticationObjectInfoType.Role);
                    oAuthenticationObjectInfo.AuthenticationObjects.Add((oNode.Tag as AuthorizationObject).ID, new DataSourceSettings(this.Reporting, oNode.Tag as AuthorizationObject, OnAliasValidate == null));
                    this.m_AuthObjData.Add(oAuthenticationObjectInfo);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Treeview Stuff

        #region uscManageDatabaseAliases Events

        private void m_refListViewTree_ColumnSizing(object sender, ListControlBoxCancelEventArgs e)
        {

        }

        private void m_refListViewTree_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the provider-specific dialog on the tab chosen for the row's data source, but only
        /// for clicks on an enabled Specific cell. On OK the dialog values go straight into the
        /// setting and the host is told about the change. They are saved later because
        /// GetNodeCheckSum includes these fields.
        /// </summary>
        private void m_refListViewTree_ButtonSubControlClick(object sender, ListControlTreeEventArgs e)
        {
            ITreeNodeExt2 oNode = e.Node as ITreeNodeExt2;
            
            if (e.CurrentColumnID == GetColumnID(ManageDatabaseAliasesColumnType.Specific)
                && !IsColumnDisabled(oNode, ManageDatabaseAliasesColumnType.Specific))
            {
                DataSourceSetting oDataSourceSetting = oNode.UserData as DataSourceSetting;
                frmProviderSpecificInfo oProviderSpecificFrm = null;
                oProviderSpecificFrm = new frmProviderSpecificInfo(GetProviderSpecificTabForDataSource(oNode));

                oProviderSpecificFrm.SAPClient = oDataSourceSetting.SAPClient;
                oProviderSpecificFrm.SAPLanguage = oDataSourceSetting.SAPLanguage;
                oProviderSpecificFrm.AleaEVAState = oDataSourceSetting.AleaEventAgentState;
                oProviderSpecificFrm.HelpClicked += new frmProviderSpecificInfo.OnButtonHelp(frmProviderSpecificInfo_OnButtonHelp);

                if (oProviderSpecificFrm.ShowDialog() == DialogResult.OK)
                {
                    oDataSourceSetting.SAPClient = oProviderSpecificFrm.SAPClient;
                    oDataSourceSetting.SAPLanguage = oProviderSpecificFrm.SAPLanguage;
                    oDataSourceSetting.AleaEventAgentState = oProviderSpecificFrm.AleaEVAState;
                    FireOnModifiedStatusChanged();
                }
            }
        }

        /// <summary>
        /// Before leaving the current entry, offers to save pending edits. A Cancel answer cancels
        /// the selection change and keeps the grid on the current entry.
        /// </summary>
        private void tvAuthObjects_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (CheckIfValuesChanged())
            {
                e.Cancel = SaveWithQuestion();
            }
        }

        /// <summary>
        /// Loads the grid for the newly selected entry: first the heading label, then the cache for
        /// that node, then the rows, then a modified notification to the host.
        /// </summary>
        private void tvAuthObjects_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e == null || e.Node == null)
                {
                    return;
                }

                AlnoLix.Tools.DWFormsUtilities.SetClientBusy();

                this.textUserOrRole.Text = StringResource.Singleton.GetString("ManageDBAlias_UserOrRole") + " " + e.Node.Text;
                AddDataSourceSetting(e.Node);
                FillDatabaseAliasessListViewFromAdminMode();
                FireOnModifiedStatusChanged();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                AlnoLix.Tools.DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Keeps dependent cells consistent after a cell edit and then tells the host something
        /// changed. A new authentication type re-applies the login state. The Inherit checkbox
        /// disables everything or restores the stored values. A store checkbox enables or disables
        /// its value cell.
        /// </summary>
        private void m_refListViewTree_NodeEdited(object sender, ListControlTreeEventArgs e)
        {
            ITreeNodeExt2 oNode = e.Node as ITreeNodeExt2;
            DataSourceSetting oDataSourceSetting = oNode.UserData as DataSourceSetting;
            DatabaseAuthenticationType oDatabaseAuthenticationType = null;
            ManageDatabaseAliasesColumnType nodeType = GetColumnType(e.CurrentColumnID);
            bool? newStorePasswordStateChecked = null;
            bool? newStoreUserNameStateChecked = null;
            switch (GetColumnType(e.CurrentColumnID))
            {
                case ManageDatabaseAliasesColumnType.AuthenticationType:
                    // The chosen combo text is resolved to a provider authentication type; no
                    // match gives null, which disables and blanks all four login cells.
                    oDatabaseAuthenticationType = GetAuthenticationType(oDataSourceSetting.ProjectDataSourceSetting.ProjectDataSource, GetColumnValue(oNode, ManageDatabaseAliasesColumnType.AuthenticationType));
                    SetLoginState(oNode, oDataSourceSetting, oDatabaseAuthenticationType);
                    break;
                case ManageDatabaseAliasesColumnType.Inherit:
                    if (oNode.IsCheckBoxChecked(this.GetColumnID(ManageDatabaseAliasesColumnType.Inherit)))
                    {
                        DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.Connect);
                        DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.AuthenticationType);
                        DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.UserName);
                        DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.StoreUserName);
                        DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.Password);
                        DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.StorePassword);
                        DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.Specific);
                    }
                    else
                    {
                        EnableListViewCell(oNode, ManageDatabaseAliasesColumnType.Connect);
                        EnableListViewCell(oNode, ManageDatabaseAliasesColumnType.AuthenticationType);
                        EnableListViewCell(oNode, ManageDatabaseAliasesColumnType.Specific);
                        // Unchecking Inherit refills Connect and the authentication combo from the
                        // stored setting. The earlier disable had cleared those cells.
                        oNode.SetCheckBoxCheck(GetColumnID(ManageDatabaseAliasesColumnType.Connect), oDataSourceSetting.Connect);

                        oNode.SetComboItems(GetColumnID(ManageDatabaseAliasesColumnType.AuthenticationType), oDataSourceSetting.SupportedAuthenticationTypes);
                        SelectComboBoxItem(oNode, oDataSourceSetting.AuthenticationType);

                        // login state
                        oDatabaseAuthenticationType = GetAuthenticationType(oDataSourceSetting.ProjectDataSourceSetting.ProjectDataSource, GetColumnValue(oNode, ManageDatabaseAliasesColumnType.AuthenticationType));
                        //need to reset these properties otherwise they mess up the checking logic
                        oDataSourceSetting.StorePassword = true;
                        oDataSourceSetting.StoreUserName = true;
                        oDataSourceSetting.Password = string.Empty;
                        oDataSourceSetting.UserName = string.Empty;
                        SetLoginState(oNode, oDataSourceSetting, oDatabaseAuthenticationType);
                    }
                    break;
                case ManageDatabaseAliasesColumnType.StoreUserName:
                    bool doesUseStoreUserName = Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.StoreUserName));
                    newStoreUserNameStateChecked = new Nullable<bool>(doesUseStoreUserName);
                    if (!doesUseStoreUserName)
                    {
                        // Disable StoreUserName -> disable username edit
                        DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.UserName);
                    }
                    else
                    {
                        // Enable StoreUserName -> enable username edit
                        EnableListViewCell(oNode, ManageDatabaseAliasesColumnType.UserName);
                    }

                    break;
                case ManageDatabaseAliasesColumnType.StorePassword:
                    bool doesUseStorePassword = Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.StorePassword));
                    newStorePasswordStateChecked = new Nullable<bool>(doesUseStorePassword);
                    if (!doesUseStorePassword)
                    {
                        // Disable StorePassword -> disable password edit
                        DisableListViewCell(oNode, ManageDatabaseAliasesColumnType.Password);
                    }
                    else
                    {
                        // Enable StorePassword -> enable password edit
                        EnableListViewCell(oNode, ManageDatabaseAliasesColumnType.Password);
                    }
                    break;
            }
            // enable for dataSources that already store login data
            if (nodeType == ManageDatabaseAliasesColumnType.StorePassword || nodeType == ManageDatabaseAliasesColumnType.StoreUserName)
            {
                bool inheritIsChecked = false;
                if (!oDataSourceSetting.Default)
                {
                    inheritIsChecked = Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.Inherit));
                }
                if (inheritIsChecked)
                {
                    EnableEditsForPwdAndUsernameWhenStoreIsFalse(oNode, oDataSourceSetting);
                }
                else
                {
                    // All controls that can change new state are changed
                    if (newStoreUserNameStateChecked == null)
                    {
                        newStoreUserNameStateChecked = Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.StoreUserName));
                    }
                    if (newStorePasswordStateChecked == null)
                    {
                        newStorePasswordStateChecked = Convert.ToBoolean(GetColumnValue(oNode, ManageDatabaseAliasesColumnType.StorePassword));
                    }
                    EnableEditsForPwdAndUsernameWhenStoreIsFalse(oNode,
                        newStoreUserNameStateChecked.Value,
                        newStorePasswordStateChecked.Value);
                }
            }
            FireOnModifiedStatusChanged();
        }

        #endregion uscManageDatabaseAliases Events

        /// <summary>
        /// Forwards both the F1 request on this control and the help button of the provider dialog
        /// to the host through HelpClicked; with no handler attached nothing happens.
        /// </summary>
        private void ShowHelp()
        {
            if (this.HelpClicked != null)
            {
                this.HelpClicked(this, new EventArgs());
            }
        }

        private void uscManageDatabaseAliases_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        private void frmProviderSpecificInfo_OnButtonHelp(object sender, EventArgs args)
        {
            ShowHelp();
        }
    }
}
