/*
 * Builds and fills the three tabs of the control, which hold members, groups and roles. Each tab
 * has a list-view tree of top-level objects. Under each object are folder nodes for its
 * assignments, filled by queries on m_refDWCoreTreeWrapper. Toolbar buttons carry their action in
 * Tag. The New button's menu lists the registered providers. The members and groups filters are
 * loaded from and saved to the user's registry under the tree's CosID. m_refDWCoreTreeWrapper is
 * shared by everything here, so it must exist before filters, image lists or provider menus are
 * built.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.Tree;
using QuaneRaControls;
using ZalneZa.Repository.Sso;

namespace AlnoLix.Controls
{
	/// <summary>
	/// The trees of the control: the members, groups and roles tabs, each a list of top-level objects
	/// with folder nodes (tagged with their NodeTypesEnum) for the objects assigned to them; their
	/// toolbars, filters and the filter settings kept in the user's registry.
	/// </summary>
	public partial class ctlSso
	{
		#region Initialization

		/// <summary>
		/// The order matters here. LoadFilters needs the wrapper's Providers to build a default
		/// members filter. CreateTreeView reads the wrapper's SsoImageManager. The filter controls
		/// take the filter and visibility objects that LoadFilters has just set. m_InitComplete is
		/// set only after every step has run.
		/// </summary>
		private void InitializeControl()
		{
			m_refDWCoreTreeWrapper = new DWCoreTreeWrapper(m_refDWCoreTree);
			// Filters are loaded before SetFilters, so the wrapper receives either the stored
			// filters or the defaults.
			LoadFilters();
			m_refDWCoreTreeWrapper.SetFilters(m_refMembersFilter, m_refGroupsFilter);

			this.tabpMembers.Text = StringResource.Singleton.GetString("Sso_ObjectsTabTitle_UsersAndGroups");
			this.tabpGroups.Text = StringResource.Singleton.GetString("Sso_GroupsTabTitle");
			this.tabpRoles.Text = StringResource.Singleton.GetString("Sso_RolesTabTitle");

			m_refMembersListDocTree = new ListDocTree(DocDataMode.Object, 5);
			// Only the members tree is built with the extra user status column; the groups and
			// roles trees get four columns.
			m_refMembersListViewTree = CreateTreeView(m_refMembersListDocTree, pnlMembersTree, true);
			m_refMembersListViewTree.SelectionChanged += m_refMembersListViewTree_SelectionChanged;
			m_refMembersListViewTree.KeyDown += m_refMembersListViewTree_KeyDown;
			// Each tree gets its own context menu of a matching PermissionManagementType. All
			// three menus report to the same ContextMenu_Click handler.
			m_MemberContextMenu = new PermissionManagementContextMenu(PermissionManagementType.SSO_Object, ref m_refMembersListViewTree);
			m_MemberContextMenu.Click += new PermissionManagementContextMenu.ClickEventHandler(ContextMenu_Click);
			m_refMembersListViewTree.AttachContextMenu(m_MemberContextMenu);

			m_refGroupsListDocTree = new ListDocTree(DocDataMode.Object, 4);
			m_refGroupsListViewTree = CreateTreeView(m_refGroupsListDocTree, pnlGroupsTree, false);
			m_refGroupsListViewTree.SelectionChanged += m_refGroupsListViewTree_SelectionChanged;
			m_refGroupsListViewTree.KeyDown += m_refGroupsListViewTree_KeyDown;
			m_GroupContextMenu = new PermissionManagementContextMenu(PermissionManagementType.SSO_Group, ref m_refGroupsListViewTree);
			m_GroupContextMenu.Click += new PermissionManagementContextMenu.ClickEventHandler(ContextMenu_Click);
			m_refGroupsListViewTree.AttachContextMenu(m_GroupContextMenu);

			m_refRolesListDocTree = new ListDocTree(DocDataMode.Object, 4);
			m_refRolesListViewTree = CreateTreeView(m_refRolesListDocTree, pnlRolesTree, false);
			m_refRolesListViewTree.SelectionChanged += m_refRolesListViewTree_SelectionChanged;
			m_refRolesListViewTree.KeyDown += m_refRolesListViewTree_KeyDown;
			m_RoleContextMenu = new PermissionManagementContextMenu(PermissionManagementType.SSO_Role, ref m_refRolesListViewTree);
			m_RoleContextMenu.Click += new PermissionManagementContextMenu.ClickEventHandler(ContextMenu_Click);
			m_refRolesListViewTree.AttachContextMenu(m_RoleContextMenu);

			// Only the members and groups tabs have filter controls; the roles tab has none. The
			// members filter is offered the wrapper's provider list.
			m_refMembersFilterControl = new ctlSsoObjectFilter2(m_refMembersFilter, m_refDWCoreTreeWrapper.Providers);
			m_refMembersFilterControl.Search += new delegSearchSsoObjectFilter(m_refMembersFilterControl_Search);
			m_refMembersFilterControl.Save += new delegSaveSsoObjectFilter(m_refMembersFilterControl_Save);
			m_refMembersFilterControl.Dock = DockStyle.Fill;
			// The filter panel's visibility is restored from the stored or default control data
			// object.
			m_refMembersFilterControl.IsVisible = m_refSsoFilterControlDataObject.Visible;
			pnlMembersFilter.Controls.Add(m_refMembersFilterControl);

			m_refGroupsFilterControl = new ctlNameFilter(m_refGroupsFilter);
			m_refGroupsFilterControl.Search += new delegSearchNameFilter(m_refGroupsFilterControl_Search);
			m_refGroupsFilterControl.Save += new delegSaveNameFilter(m_refGroupsFilterControl_Save);
			m_refGroupsFilterControl.Dock = DockStyle.Fill;
			m_refGroupsFilterControl.IsVisible = m_refGroupsNameFilterControlDataObject.Visible;
			pnlGroupsFilter.Controls.Add(m_refGroupsFilterControl);

			// The selection-dependent buttons are disabled last, so every tab starts with only the
			// selection-free actions available.
			InitializeToolbars();
			InitializeImportMenu();
			DisableToolBarFunctionality();
			m_InitComplete = true;
		}

		/// <summary>
		/// Creates a multi-select, full-row tree view over the given document, sorted ascending,
		/// and docks it into the panel. Icons come from the wrapper's SsoImageManager. This is why
		/// the icon indices that AddNode receives (a member's SmallIconIndex, GroupIcon, RoleIcon)
		/// must refer to that image list.
		/// </summary>
		private ListViewTree CreateTreeView(ListDocTree doc, Panel panel, bool withStatus)
		{
			ListViewTree view = new ListViewTree(doc);
			view.Dock = DockStyle.Fill;
			view.Caption = false;
			view.Appearance = XPStyle.Disabled;
			view.BorderStyle = BorderStyle.Fixed3D;
			view.BackColor = SystemColors.Window;
			view.Header = true;
			view.SelectionMode = SelectionMode.MultiSimple;
			view.FullRowSelect = true;
			view.IconImageList = m_refDWCoreTreeWrapper.SsoImageManager.ImageList;
			view.MenuToolbarImageList = ImageManager.Singleton.ImageList;
			doc.SortingOrder = QuaneRaControls.SortOrder.Ascending;

			// Column 0 already exists and shows the node name. Columns 1 to 3 line up with the
			// three strings that AddNode passes for every node: type, provider and description.
			view.Columns[0].HeaderText = StringResource.Singleton.GetString("Sso_ColumnHeader_Name");
			view.Columns.AddColumn(1, StringResource.Singleton.GetString("Sso_ColumnHeader_Type"), 80);
			view.Columns.AddColumn(2, StringResource.Singleton.GetString("Sso_ColumnHeader_ProviderType"), 80);
			view.Columns.AddColumn(3, StringResource.Singleton.GetString("Sso_ColumnHeader_Description"), 180);
			// The status column is added only when withStatus is true, which happens only for the
			// members tree.
			if (withStatus)
			{
				view.Columns.AddColumn(4, StringResource.Singleton.GetString("Sso_ColumnHeader_UserStatus"), 80);
			}
			panel.Controls.Add(view);
			return view;
		}

		/// <summary>
		/// Each button's Tag holds its ToolbarButtonAction, so buttons on different tabs can share
		/// an action. The roles toolbar has no New and no filter toggle. On that toolbar, Delete
		/// uses the key for removing assignments. All three stop-loading buttons share the same
		/// roles tooltip key.
		/// </summary>
		private void InitializeToolbars()
		{
			SetButton(tbtnMembers_New, ToolbarButtonAction.New, Images.Add, "Sso_Toolbar_Objects_New");
			SetButton(tbtnMembers_Properties, ToolbarButtonAction.Properties, Images.Properties, "Sso_Toolbar_Objects_Properties");
			SetButton(tbtnMembers_Overview, ToolbarButtonAction.SecurityListing, Images.SecurityListing, "Sso_Toolbar_Objects_SecurityListing");
			SetButton(tbtnMembers_PermissionOverview, ToolbarButtonAction.PermissionOverview, Images.PermissionListing, "Sso_Toolbar_Objects_PermissionOverview");
			SetButton(tbtnMembers_Delete, ToolbarButtonAction.Delete, Images.Delete, "Sso_Toolbar_Objects_Delete");
			SetButton(tbtnMembers_Synchronize, ToolbarButtonAction.Synchronize, Images.ProcessRefresh, "Sso_Toolbar_Objects_Synchronize");
			SetButton(tbtnMembers_AddGroup, ToolbarButtonAction.AssignToGroup, Images.Group, "Sso_Toolbar_Objects_AssignGroups");
			SetButton(tbtnMembers_AddRole, ToolbarButtonAction.AssignToRole, Images.Role, "Sso_Toolbar_Objects_AssignRoles");
			SetButton(tbtnMembers_Expand, ToolbarButtonAction.Expand, Images.Expand, "Cap_Expand");
			SetButton(tbtnMembers_Collapse, ToolbarButtonAction.Collapse, Images.Collapse, "Cap_Collapse");
			SetButton(tbtnMembers_Search, ToolbarButtonAction.Search, Images.Search, "Sso_Toolbar_Objects_ToggleFilter");
			SetButton(tbtnMembers_Refresh, ToolbarButtonAction.Refresh, Images.Refresh, "Cap_Refresh");
			SetButton(tbtnMembers_StopLoading, ToolbarButtonAction.RefreshCancel, Images.RefreshCancel, "Sso_Toolbar_Roles_CancelRefresh");
			SetButton(tbtnMembers_Help, ToolbarButtonAction.Help, Images.Help, "Sso_Toolbar_Objects_Help");

			SetButton(tbtnGroups_New, ToolbarButtonAction.New, Images.Add, "Sso_Toolbar_Groups_New");
			SetButton(tbtnGroups_Properties, ToolbarButtonAction.Properties, Images.Properties, "Sso_Toolbar_Groups_Properties");
			SetButton(tbtnGroups_Delete, ToolbarButtonAction.Delete, Images.Delete, "Sso_Toolbar_Groups_Delete");
			SetButton(tbtnGroups_AssignMembers, ToolbarButtonAction.AssignToMember, Images.User, "Sso_Toolbar_Groups_AssignObjects");
			SetButton(tbtnGroups_AssignRoles, ToolbarButtonAction.AssignToRole, Images.Role, "Sso_Toolbar_Groups_AssignRoles");
			SetButton(tbtnGroups_Expand, ToolbarButtonAction.Expand, Images.Expand, "Cap_Expand");
			SetButton(tbtnGroups_Collapse, ToolbarButtonAction.Collapse, Images.Collapse, "Cap_Collapse");
			SetButton(tbtnGroups_Search, ToolbarButtonAction.Search, Images.Search, "Sso_Toolbar_Groups_ToggleFilter");
			SetButton(tbtnGroups_Refresh, ToolbarButtonAction.Refresh, Images.Refresh, "Cap_Refresh");
			SetButton(tbtnGroups_StopLoading, ToolbarButtonAction.RefreshCancel, Images.RefreshCancel, "Sso_Toolbar_Roles_CancelRefresh");
			SetButton(tbtnGroups_Help, ToolbarButtonAction.Help, Images.Help, "Sso_Toolbar_Groups_Help");

			SetButton(tbtnRoles_Properties, ToolbarButtonAction.Properties, Images.Properties, "Sso_Toolbar_Roles_Properties");
			SetButton(tbtnRoles_Delete, ToolbarButtonAction.Delete, Images.Delete, "Sso_Toolbar_Roles_RemoveAssignments");
			SetButton(tbtnRoles_AssignMembers, ToolbarButtonAction.AssignToMember, Images.User, "Sso_Toolbar_Roles_AssignObjects");
			SetButton(tbtnRoles_AssignGroups, ToolbarButtonAction.AssignToGroup, Images.Group, "Sso_Toolbar_Roles_AssignGroups");
			SetButton(tbtnRoles_Expand, ToolbarButtonAction.Expand, Images.Expand, "Cap_Expand");
			SetButton(tbtnRoles_Collapse, ToolbarButtonAction.Collapse, Images.Collapse, "Cap_Collapse");
			SetButton(tbtnRoles_Refresh, ToolbarButtonAction.Refresh, Images.Refresh, "Sso_Toolbar_Roles_Refresh");
			SetButton(tbtnRoles_StopLoading, ToolbarButtonAction.RefreshCancel, Images.RefreshCancel, "Sso_Toolbar_Roles_CancelRefresh");
			SetButton(tbtnRoles_Help, ToolbarButtonAction.Help, Images.Help, "Sso_Toolbar_Roles_Help");

			// All three toolbars share the ImageManager image list, because SetButton stores
			// Images values as plain indices into it.
			tbarMembers.ImageList = tbarGroups.ImageList = tbarRoles.ImageList = ImageManager.Singleton.ImageList;
			// The stop-loading buttons start disabled on every tab.
			tbtnMembers_StopLoading.Enabled = tbtnGroups_StopLoading.Enabled = tbtnRoles_StopLoading.Enabled = false;
		}

		/// <summary>
		/// The image index is the Images enum value cast to int. The tooltip is the localized
		/// string for the given resource key.
		/// </summary>
		private static void SetButton(ToolBarButton button, ToolbarButtonAction action, Images image, string tooltip)
		{
			button.Tag = action;
			button.ImageIndex = (int)image;
			button.ToolTipText = StringResource.Singleton.GetString(tooltip);
		}

		/// <summary>
		/// The New button's menu: a manual user, or the users and groups of each registered third-party
		/// provider.
		/// </summary>
		private void InitializeImportMenu()
		{
			// The menu is cleared first, so calling this again does not duplicate entries. The
			// provider flag is also reset before the providers are counted again.
			cmnuMembersImport.MenuItems.Clear();
			cmnuMembersImport.MenuItems.Add(StringResource.Singleton.GetString("Sso_Menu_CreateDecisionWareUser"), new EventHandler(MembersDecisionWareMenuItemClickHandler));
			m_IsThirdPartyProviderRegisterd = false;
			foreach (SsoProviderWrapper provider in m_refDWCoreTreeWrapper.Providers)
			{
				// A provider whose ID is Guid.Empty gets no import entry and does not count as a
				// third-party provider.
				if (provider.ID == Guid.Empty)
				{
					continue;
				}
				// The "XXX" placeholder in the localized text is replaced by the provider's
				// display name. The item's Tag keeps the provider, so the shared click handler can
				// tell which one was chosen.
				MenuItem item = new MenuItem(StringResource.Singleton.GetString("Sso_Menu_RegisterXXXUsersAndGroups").Replace("XXX", provider.DisplayName), new EventHandler(MembersImportMenuItemClickHandler));
				item.Tag = provider;
				cmnuMembersImport.MenuItems.Add(item);
				m_IsThirdPartyProviderRegisterd = true;
			}
		}

		/// <summary>
		/// Only the buttons that act on a selected node are disabled. New, Synchronize, Expand,
		/// Collapse, Search, Refresh and Help stay enabled.
		/// </summary>
		private void DisableToolBarFunctionality()
		{
			tbtnMembers_Properties.Enabled = false;
			tbtnMembers_Overview.Enabled = false;
			tbtnMembers_PermissionOverview.Enabled = false;
			tbtnMembers_Delete.Enabled = false;
			tbtnMembers_AddGroup.Enabled = false;
			tbtnMembers_AddRole.Enabled = false;
			tbtnGroups_Properties.Enabled = false;
			tbtnGroups_Delete.Enabled = false;
			tbtnGroups_AssignMembers.Enabled = false;
			tbtnGroups_AssignRoles.Enabled = false;
			tbtnRoles_Properties.Enabled = false;
			tbtnRoles_Delete.Enabled = false;
			tbtnRoles_AssignMembers.Enabled = false;
			tbtnRoles_AssignGroups.Enabled = false;
		}

		/// <summary>
		/// Redraws the three toolbars so that state changed during a load shows at once.
		/// </summary>
		private void RefreshToolbars()
		{
			tbarMembers.Refresh();
			tbarGroups.Refresh();
			tbarRoles.Refresh();
		}

		#endregion

		#region Nodes

		/// <summary>
		/// Line breaks are removed rather than replaced with spaces, so "a\r\nb" becomes "ab" and
		/// the description stays on one row.
		/// </summary>
		private string ReplaceLineFeedAndCarriageReturns(string sIn)
		{
			return sIn.Replace("\n", string.Empty).Replace("\r", string.Empty);
		}

		/// <summary>
		/// A member is enabled when its account is not disabled and the database date lies within its
		/// validity.
		/// </summary>
		private bool IsEnabled(SsoObject ssoObject, DateTime dbDate)
		{
			// A null object or a disabled account returns false before the validity is even
			// parsed.
			if (ssoObject == null || ssoObject.AccountDisabled)
			{
				return false;
			}
			// The validity is stored serialized on the object. It is checked against the date
			// passed in by the caller, not against the local clock.
			AlnoLix.Tools.SSO.ValidityDate validity = new AlnoLix.Tools.SSO.ValidityDate();
			validity.Deserialize(ssoObject.Validity);
			return validity.IsValidDate(dbDate);
		}

		/// <summary>
		/// Adds a child whose subitems follow the column order: type, provider, description. A null
		/// description becomes empty before line breaks are stripped. UserData keeps the domain
		/// object for later lookups.
		/// </summary>
		private ITreeNodeExt2 AddNode(ITreeNodeExt2 parent, string name, string type, string provider, string description, object userData, int icon)
		{
			ITreeNodeExt2 node = (ITreeNodeExt2)parent.AddChild(name, new string[] { type, provider, ReplaceLineFeedAndCarriageReturns(description ?? string.Empty) });
			node.UserData = userData;
			ListViewNodeExtender.SetNodeIcon(node, icon);
			return node;
		}

		private ITreeNodeExt2 AddFolder(ITreeNodeExt2 parent, string name, NodeTypesEnum type)
		{
			// A folder's label is localized and its columns are empty. Its UserData is a
			// NodeTypesEnum value rather than a domain object, which tells a folder apart from an
			// object node.
			ITreeNodeExt2 folder = (ITreeNodeExt2)parent.AddChild(StringResource.Singleton.GetString(name), new string[] { string.Empty, string.Empty, string.Empty });
			folder.UserData = type;
			ListViewNodeExtender.SetNodeIcon(folder, (int)SsoImages.Folder);
			return folder;
		}

		/// <summary>
		/// Groups and roles always use the Basic provider's image, whereas a member node uses its
		/// own SmallIconIndex.
		/// </summary>
		private int GroupIcon
		{
			get { return m_refDWCoreTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.Group, SsoDefinition.Provider.Basic); }
		}

		private int RoleIcon
		{
			get { return m_refDWCoreTreeWrapper.SsoImageManager.GetImageIndex(SsoImageKind.Role, SsoDefinition.Provider.Basic); }
		}

		private ITreeNodeExt2 CreateNode_SsoMember(ITreeNodeExt2 parent, SsoObject member)
		{
			// A member without a provider shows an empty provider column. RefreshNode_Member then
			// runs on the new node.
			ITreeNodeExt2 node = AddNode(parent, member.Name, member.TypeDisplayName, member.Provider == null ? string.Empty : member.Provider.DisplayName, member.Description, member, member.SmallIconIndex);
			RefreshNode_Member(node);
			return node;
		}

		private ITreeNodeExt2 CreateNode_SsoGroup(ITreeNodeExt2 parent, SsoManualGroup group)
		{
			return AddNode(parent, group.Name, string.Empty, string.Empty, group.Description, group, GroupIcon);
		}

		private ITreeNodeExt2 CreateNode_SsoRole(ITreeNodeExt2 parent, SsoRole role)
		{
			return AddNode(parent, role.Name, string.Empty, string.Empty, role.Description, role, RoleIcon);
		}

		/// <summary>
		/// A member of the members tab with its groups and roles.
		/// </summary>
		private ITreeNodeExt2 CreateNode_ObjectTree(SsoObject member)
		{
			ITreeNodeExt2 node = CreateNode_SsoMember((ITreeNodeExt2)m_refMembersListDocTree.RootNode, member);
			// Static or initial members are shown in bold; all others use the regular font.
			node.ItemFontStyle = (member.IsStatic || member.IsInitial) ? FontStyle.Bold : FontStyle.Regular;
			// Both folders are always added, even when the wrapper returns no groups or roles, so
			// a member may show empty folders.
			ITreeNodeExt2 groups = AddFolder(node, "Sso_Node_GroupsFolder", NodeTypesEnum.Groups);
			foreach (SsoManualGroup group in m_refDWCoreTreeWrapper.GetMemberGroups(member))
			{
				CreateNode_SsoGroup(groups, group);
			}
			ITreeNodeExt2 roles = AddFolder(node, "Sso_Node_RolesFolder", NodeTypesEnum.Roles);
			foreach (SsoRole role in m_refDWCoreTreeWrapper.GetMemberRoles(member))
			{
				CreateNode_SsoRole(roles, role);
			}
			return node;
		}

		/// <summary>
		/// A group of the groups tab with its members and roles.
		/// </summary>
		private ITreeNodeExt2 CreateNode_GroupTree(SsoManualGroup group)
		{
			ITreeNodeExt2 node = CreateNode_SsoGroup((ITreeNodeExt2)m_refGroupsListDocTree.RootNode, group);
			// In the groups tab, the members folder comes before the roles folder.
			ITreeNodeExt2 members = AddFolder(node, "Sso_Node_ObjectsFolder", NodeTypesEnum.Members);
			foreach (SsoObject member in m_refDWCoreTreeWrapper.GetGroupMembers(group))
			{
				CreateNode_SsoMember(members, member);
			}
			ITreeNodeExt2 roles = AddFolder(node, "Sso_Node_RolesFolder", NodeTypesEnum.Roles);
			foreach (SsoRole role in m_refDWCoreTreeWrapper.GetGroupRoles(group))
			{
				CreateNode_SsoRole(roles, role);
			}
			return node;
		}

		/// <summary>
		/// A role of the roles tab with its members and groups.
		/// </summary>
		private ITreeNodeExt2 CreateNode_RoleTree(SsoRole role)
		{
			ITreeNodeExt2 node = CreateNode_SsoRole((ITreeNodeExt2)m_refRolesListDocTree.RootNode, role);
			// In the roles tab, the members folder comes before the groups folder. The nested
			// member nodes are built with CreateNode_SsoMember, so they get the same columns and
			// refresh as top-level members.
			ITreeNodeExt2 members = AddFolder(node, "Sso_Node_ObjectsFolder", NodeTypesEnum.Members);
			foreach (SsoObject member in m_refDWCoreTreeWrapper.GetRoleMembers(role))
			{
				CreateNode_SsoMember(members, member);
			}
			ITreeNodeExt2 groups = AddFolder(node, "Sso_Node_GroupsFolder", NodeTypesEnum.Groups);
			foreach (SsoManualGroup group in m_refDWCoreTreeWrapper.GetRoleGroups(role))
			{
				CreateNode_SsoGroup(groups, group);
			}
			return node;
		}

		#endregion

		#region Authorization objects

		/// <summary>
		/// After members changed, the repository's authorization objects are brought in line with the
		/// SSO objects.
		/// </summary>
		public void TransferAuthorizationObjects()
		{
			// Synchronization runs only while m_TransferAuthorizationObjects is set and the tree
			// is connected. If the tree is not connected, the flag stays set, so a later call
			// tries again. A successful call clears it, so repeated calls do nothing until the
			// flag is set again.
			if (m_TransferAuthorizationObjects && m_refDWCoreTree != null && m_refDWCoreTree.Connected)
			{
				m_refDWCoreTree.SsoManagement.SynchronizeAuthenticationObjectsWithSso();
				m_TransferAuthorizationObjects = false;
			}
		}

		#endregion

		#region Filters

		private void LoadFilters()
		{
			// Every stored setting is keyed by this CosID, so each CosID keeps its own filters and
			// filter panel state.
			Guid cosID = m_refDWCoreTree.CosID;
			m_refMembersFilter = RegistryUserSettings.Singleton.GetSsoFilter2(cosID, null);
			if (m_refMembersFilter == null)
			{
				m_refMembersFilter = new SsoFilter2();
				// When no members filter is stored, the default matches "*" over all of the
				// wrapper's providers.
				m_refMembersFilter.Initialize("*", true, true, m_refDWCoreTreeWrapper.Providers, true, true, true);
			}
			m_refSsoFilterControlDataObject = RegistryUserSettings.Singleton.GetSsoFilterControlDataObject(cosID);
			if (m_refSsoFilterControlDataObject == null)
			{
				// When no panel state is stored, the members filter panel starts hidden at its
				// default width.
				m_refSsoFilterControlDataObject = new SsoFilterControlDataObject(false, ctlSsoObjectFilter2.Const_DefaultWidth);
			}
			m_refGroupsFilter = RegistryUserSettings.Singleton.GetNameFilter(cosID);
			if (m_refGroupsFilter == null)
			{
				// When no groups filter is stored, the default name filter matches "*".
				m_refGroupsFilter = new NameFilter("*");
			}
			m_refGroupsNameFilterControlDataObject = RegistryUserSettings.Singleton.GetNameFilterControlDataObject2(cosID);
			if (m_refGroupsNameFilterControlDataObject == null)
			{
				// When no panel state is stored, the groups filter panel starts hidden, at the
				// same default width as the members filter.
				m_refGroupsNameFilterControlDataObject = new NameFilterControlDataObject2(ctlSsoObjectFilter2.Const_DefaultWidth, false);
			}
		}

		/// <summary>
		/// Writes the current members filter under the tree's CosID.
		/// </summary>
		private void SaveSsoObjectsFilterToRegistry()
		{
			RegistryUserSettings.Singleton.Save(m_refDWCoreTree.CosID, m_refMembersFilter, null);
		}

		private void SaveGroupsFilterToRegistery()
		{
			// Writes the current groups filter under the same CosID.
			RegistryUserSettings.Singleton.Save(m_refDWCoreTree.CosID, m_refGroupsFilter, null);
		}

		private void GUI_ToggleMembersFilter()
		{
			// The visibility is toggled first and the resize handler is called by hand, so the
			// panel re-lays out at once. The new state is then saved straight away, so it survives
			// a restart.
			m_refMembersFilterControl.IsVisible = !m_refMembersFilterControl.IsVisible;
			pnlMembersTreeSplitterFilter_Resize(this, EventArgs.Empty);
			m_refSsoFilterControlDataObject.Visible = m_refMembersFilterControl.IsVisible;
			RegistryUserSettings.Singleton.Save(m_refDWCoreTree.CosID, m_refSsoFilterControlDataObject, null);
		}

		private void GUI_ToggleGroupsFilter()
		{
			// This works the same way as the members toggle, but for the groups name filter panel
			// and its own data object.
			m_refGroupsFilterControl.IsVisible = !m_refGroupsFilterControl.IsVisible;
			pnlGroupsTreeSplitterFilter_Resize(this, EventArgs.Empty);
			m_refGroupsNameFilterControlDataObject.Visible = m_refGroupsFilterControl.IsVisible;
			RegistryUserSettings.Singleton.Save(m_refDWCoreTree.CosID, m_refGroupsNameFilterControlDataObject, null);
		}

		#endregion
	}
}
