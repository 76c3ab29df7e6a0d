/*
 * Dispatches the permission-management control's user commands and holds the nested types those
 * commands use. Three toolbar handlers and one context-menu handler map a button Tag or a menu
 * item to a command method. Before each command they set m_StopLoading to true; before a list
 * reload they call DisableToolBarFunctionality and then set it to false. F1 and dialog help events
 * choose a help page from tabMain's selected index. The nested DeleteConfirmer builds a yes/no
 * warning from the selected tree nodes: a single list of names when every node is top-level, or
 * grouped relationship-removal messages, keyed by parent and child kind, once any node sits below
 * another.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using QuaneRaControls;
using AlnoLix.Tree;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Controls
{
    public partial class ctlPermissionManagement : UserControl
    {
        /// <summary>
        /// Enum for handling all possible permission control tabs.
        /// </summary>
        public enum PermissionControlTab
        {
            /// <summary>
            /// The first three values are compared with tabMain.SelectedIndex in the help handlers
            /// below, so SsoObjects and Roles pick their help by tab position.
            /// </summary>
            SsoObjects      = 0,
            Roles           = 1,
            DorverenRoles      = 2,
            Permissions     = 3,
            // Tabs the admin snap-in's (138) help handlers name; the control reports none of them.
            Select, Edit, Effective, Statistics, Ownership, AdvancedPermissions, Group, Users, Advanced,
            AppliedPermissions, ClassicPermissions, MergeClassicPermissions, ExplicitPermissions,
            RoleRight, RoleTargetComponent, UserGroup,
        }

        /// <summary>
        /// Toolbar buttons carry one of these values in Tag. Each handler unboxes Tag to this enum,
        /// and an action that a handler has no case for is ignored by that handler.
        /// </summary>
        private enum ToolbarButtonAction
        {
            New = 0,
            NewDorveren,
            Properties,
            PermissionListing,
            PermissionOverview,
            PermissionConstraint,
            Delete,
            AssignToRole,
            AssignToSsoObject,
            AssignToPermission,
            Expand,
            Collapse,
            Search,
            Refresh,
            RefreshCancel,
            Help,
        }

        #region Enums
        /// <summary>
        /// Helper ENUM for initialising the toolbars. 
        /// The nodestypes are defined in idx-order of the root children, i.e.
        /// the AONodes will get index 0, the Role Nodes index 1 and so on.
        /// UNKOWN must be excluded from the enum, because C# will just continue indexing
        /// if UNKOWN  is not set to a decent value (default would be 0).
        /// </summary>
        private enum NodeTypesEnum
        {
            AuthObjects            = 0,
            Roles              = 1,
            Permissions        = 2,

            Role                = 3,
            AuthObject          = 4,
            Permission          = 5,
        }
        #endregion Enums

        #region Delegates
        /// <summary>
        /// Handler for requests of the Help-Button.
        /// </summary>
        public delegate void OnButtonHelp(object sender, PermissionEventArgs e);
        #endregion Delegates

        #region ToolbarButtonEvents

        
        #region SsoObjects - Toolbar
        /// <summary>
        /// The Command-Event Handler of the SSO-LIST-Toolbar.
        /// Requests to delete, assign, refresh, search or show help
        /// authorization object(s) will be delegated to the regarding handler.
        /// The source of the commend will be determined from the expandend tab
        /// ("Sso-Users + Sso-Groups" | "Roles" | "Permissions").
        /// An error will be reported if toolbar help is pressed when the Permission-Tab is expandend.
        /// </summary>
        /// <param name="sender">The toolbar sender.</param>
        /// <param name="e"></param>
        private void tbarSsoObjects_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The cast unboxes e.Button.Tag, so a button whose Tag holds no ToolbarButtonAction
            // throws here. New, NewDorveren, PermissionConstraint, AssignToSsoObject and
            // AssignToPermission have no case in this toolbar and do nothing.
            switch ((ToolbarButtonAction)(e.Button.Tag))
            {
                case ToolbarButtonAction.Properties:
                    // Each command case sets m_StopLoading before calling its command. Expand,
                    // Collapse, Search and Help leave the flag as it is, and Refresh is the only
                    // case that clears it.
                    m_StopLoading = true;
                    Command_AuthorizationObject_Properties();
                    break;
                case ToolbarButtonAction.PermissionListing:
                    m_StopLoading = true;
                    Command_PermissionListing();
                    break;
                case ToolbarButtonAction.PermissionOverview:
                    m_StopLoading = true;
                    Command_PermissionOverview();
                    break;
                case ToolbarButtonAction.Delete:
                    m_StopLoading = true;
                    Command_AuthorizationObject_Delete();
                    break;
                case ToolbarButtonAction.AssignToRole:
                    m_StopLoading = true;
                    Command_AuthorizationObject_AssignToRole();
                    break;
                case ToolbarButtonAction.Expand:
                    // Expand and Collapse act only on the children of this tab's tree root and
                    // start no reload.
                    m_refSsoObjectsListDocTree.RootNode.ExpandChildren();
                    break;
                case ToolbarButtonAction.Collapse:
                    m_refSsoObjectsListDocTree.RootNode.CollapseChildren();
                    break;
                case ToolbarButtonAction.Search:
                    GUI_ToggleMembersFilter();
                    break;
                case ToolbarButtonAction.Refresh:
                    // tool bar functionality must be disabled (refresh + refresh cancel to prevent active refreshing.
                    DisableToolBarFunctionality();
                    // The flag is cleared after the toolbars are disabled and right before the
                    // reload, so the load starts with it false; RefreshCancel or any command case
                    // sets it back to true.
                    m_StopLoading = false;
                    LoadAuthorizationObjects();
                    break;
                // Cancel only raises the flag. It calls nothing and does not re-enable the
                // toolbars that the refresh disabled.
                case ToolbarButtonAction.RefreshCancel:
                    m_StopLoading = true;
                    break;
                case ToolbarButtonAction.Help:
                    ShowSsoObjectsHelp();
                    break;
            }
        }
        #endregion SsoObjects - Toolbar

        #region Roles - Toolbar
        /// <summary>
        /// The Command-Event Handler of the ROLE-LIST-Toolbar.
        /// Requests to create, edit, delete, assign, refresh, 
        /// search or show help role object(s) will be delegated to the regarding handler.
        /// The source of the commend will be determined from the expandend tab
        /// ("Sso-Users + Sso-Groups" | "Roles" | "Permissions").
        /// An error will be reported if toolbar help is pressed when the Permission-Tab is expandend.
        /// </summary>
        /// <param name="sender">The toolbar sender.</param>
        /// <param name="e"></param>
        private void tbarRoles_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Uses the same Tag unboxing as the SSO-object toolbar. This is the only toolbar with
            // cases for New, NewDorveren, PermissionConstraint, AssignToSsoObject and
            // AssignToPermission; PermissionOverview and AssignToRole do nothing here.
            switch ((ToolbarButtonAction)(e.Button.Tag))
            {
                case ToolbarButtonAction.New:
                    m_StopLoading = true;
                    Command_Role_New();
                    break;
                case ToolbarButtonAction.NewDorveren:
                    m_StopLoading = true;
                    Command_Role_NewDorveren();
                    break;
                case ToolbarButtonAction.Properties:
                    m_StopLoading = true;
                    Command_Role_Properties();
                    break;
                // PermissionConstraint here and in the role context menu both run
                // Command_Role_Constraint.
                case ToolbarButtonAction.PermissionConstraint:
                    m_StopLoading = true;
                    Command_Role_Constraint();
                    break;
                // PermissionListing runs the same shared command from all three toolbars,
                // whichever tab raised it.
                case ToolbarButtonAction.PermissionListing:
                    m_StopLoading = true;
                    Command_PermissionListing();
                    break;
                case ToolbarButtonAction.Delete:
                    m_StopLoading = true;
                    Command_Role_Delete();
                    break;
                case ToolbarButtonAction.AssignToSsoObject:
                    m_StopLoading = true;
                    Command_Role_AssignToAuthorizationObjects();
                    break;
                case ToolbarButtonAction.AssignToPermission:
                    m_StopLoading = true;
                    Command_Role_AssignToPermissions();
                    break;
                case ToolbarButtonAction.Expand:
                    m_refRolesListDocTree.RootNode.ExpandChildren();
                    break;
                case ToolbarButtonAction.Collapse:
                    m_refRolesListDocTree.RootNode.CollapseChildren();
                    break;
                case ToolbarButtonAction.Search:
                    GUI_ToggleRolesFilter();
                    break;
                case ToolbarButtonAction.Refresh:
                    // tool bar functionality must be disabled (refresh + refresh cancel to prevent active refreshing.
                    DisableToolBarFunctionality();
                    m_StopLoading = false;
                    // Each toolbar's Refresh calls its own loader: LoadAuthorizationObjects,
                    // LoadRoles or LoadPermissions.
                    LoadRoles();
                    break;
                case ToolbarButtonAction.RefreshCancel:
                    m_StopLoading = true;
                    break;
                case ToolbarButtonAction.Help:
                    ShowRolesHelp();
                    break;
            }
        }
        #endregion Roles - Toolbar

        #region Permissions - Toolbar
        /// <summary>
        /// The Command-Event Handler for the PERMISSIONS-Toolbar.
        /// Requests to show properties, delete, assign, refresh
        /// or show help permission object(s) will be delegated to the regarding handler.
        /// The source of the commend will be determined from the expandend tab
        /// ("Sso-Users + Sso-Groups" | "Roles" | "Permissions").
        /// An error will be reported if toolbar help is pressed when the Permission-Tab is expandend.
        /// </summary>
        /// <param name="sender">The toolbar sender.</param>
        /// <param name="e"></param>
        private void tbarPermissions_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Unlike the other two toolbars, this one has no Search case, and it also has none for
            // PermissionOverview, New or the role-only actions; those buttons do nothing here.
            switch ((ToolbarButtonAction)(e.Button.Tag))
            {
                case ToolbarButtonAction.Properties:
                    m_StopLoading = true;
                    Command_Permission_Properties();
                    break;
                case ToolbarButtonAction.PermissionListing:
                    m_StopLoading = true;
                    Command_PermissionListing();
                    break;
                case ToolbarButtonAction.Delete:
                    m_StopLoading = true;
                    Command_Permission_Delete();
                    break;
                case ToolbarButtonAction.AssignToRole:
                    m_StopLoading = true;
                    Command_Permission_AssignToRole();
                    break;
                case ToolbarButtonAction.Expand:
                    m_refPermissionsListDocTree.RootNode.ExpandChildren();
                    break;
                case ToolbarButtonAction.Collapse:
                    m_refPermissionsListDocTree.RootNode.CollapseChildren();
                    break;
                case ToolbarButtonAction.Refresh:
                    // tool bar functionality must be disabled (refresh + refresh cancel to prevent active refreshing.
                    DisableToolBarFunctionality();
                    m_StopLoading = false;
                    LoadPermissions();
                    break;
                case ToolbarButtonAction.RefreshCancel:
                    m_StopLoading = true;
                    break;
                case ToolbarButtonAction.Help:
                    ShowPermissionsHelp();
                    break;
            }
        }
        #endregion Permission - Toolbar
        #endregion ToolbarButtonEvents

        #region ContextMenuEvent
        /// <summary>
        /// Called when user has selected a menu item from context menu regarding permission management.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenu_Click(object sender, PermissionManagementContextMenuEventArgs e)
        {
            // Two-level dispatch: the management type picks the block and the menu item picks the
            // command. Commands match the toolbar handlers, including setting m_StopLoading first,
            // and an unlisted type or item does nothing.
            switch (e.PermissionManagementType)
            {
                case PermissionManagementType.Project_Object:
                    // The object menu offers no PermissionListing, Expand, Collapse or Search,
                    // although the SSO-object toolbar does.
                    switch (e.MenuItemType)
                    {
                        case MenuItemType.Properties:
                            m_StopLoading = true;
                            Command_AuthorizationObject_Properties();
                            break;
                        case MenuItemType.PermissionOverview:
                            m_StopLoading = true;
                            Command_PermissionOverview();
                            break;
                        case MenuItemType.Delete:
                            m_StopLoading = true;
                            Command_AuthorizationObject_Delete();
                            break;
                        // AssignProjectRole maps to the same command as the toolbar's
                        // AssignToRole.
                        case MenuItemType.AssignProjectRole:
                            m_StopLoading = true;
                            Command_AuthorizationObject_AssignToRole();
                            break;
                        case MenuItemType.Refresh:
                            // tool bar functionality must be disabled (refresh + refresh cancel to prevent active refreshing.
                            DisableToolBarFunctionality();
                            // Menu refresh follows the toolbar sequence: disable the toolbars,
                            // clear the flag, then reload this list.
                            m_StopLoading = false;
                            LoadAuthorizationObjects();
                            break;
                        case MenuItemType.Help:
                            ShowSsoObjectsHelp();
                            break;
                    }
                    break;
                case PermissionManagementType.Project_Role:
                    // The role menu has no New, NewDorveren or PermissionListing entries; those
                    // exist only on the role toolbar.
                    switch( e.MenuItemType)
                    {
                         case MenuItemType.Properties:
                            m_StopLoading = true;
                            Command_Role_Properties();
                            break;
                        case MenuItemType.PermissionConstraint:
                            m_StopLoading = true;
                            Command_Role_Constraint();
                            break;
                        case MenuItemType.Delete:
                            m_StopLoading = true;
                            Command_Role_Delete();
                            break;
                        // AssignUserGroup is the menu counterpart of the toolbar's
                        // AssignToSsoObject and runs the same command.
                        case MenuItemType.AssignUserGroup:
                            m_StopLoading = true;
                            Command_Role_AssignToAuthorizationObjects();
                            break;
                        case MenuItemType.AssignProjectPermission:
                            m_StopLoading = true;
                            Command_Role_AssignToPermissions();
                            break;
                        case MenuItemType.Refresh:
                            // tool bar functionality must be disabled (refresh + refresh cancel to prevent active refreshing.
                            DisableToolBarFunctionality();
                            m_StopLoading = false;
                            LoadRoles();
                            break;
                        case MenuItemType.Help:
                            ShowRolesHelp();
                            break;
                    }
                    break;
                case PermissionManagementType.Project_Permission:
                    // The permission menu runs the same commands as the permission toolbar, minus
                    // PermissionListing, Expand and Collapse.
                    switch (e.MenuItemType)
                    {
                        case MenuItemType.Properties:
                            m_StopLoading = true;
                            Command_Permission_Properties();
                            break;
                        case MenuItemType.Delete:
                            m_StopLoading = true;
                            Command_Permission_Delete();
                            break;
                        case MenuItemType.AssignProjectRole:
                            m_StopLoading = true;
                            Command_Permission_AssignToRole();
                            break;
                        case MenuItemType.Refresh:
                            // tool bar functionality must be disabled (refresh + refresh cancel to prevent active refreshing.
                            DisableToolBarFunctionality();
                            m_StopLoading = false;
                            LoadPermissions();
                            break;
                        case MenuItemType.Help:
                            ShowPermissionsHelp();
                            break;
                    } 
                    break;
            }
        }
        #endregion ContextMenuEvent

        #region TabPageEvents
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleTabIndexChange();
        }

        /// <summary>
        /// Acts only on F1 with no modifier; other keys, and F1 with Shift, Ctrl or Alt, pass
        /// through without any help shown.
        /// </summary>
        private void tabMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing the F1-key will bring up the context main helper window.
            if (e.KeyCode == Keys.F1
              && e.Modifiers == 0)
            {
                // SelectedIndex is matched against the PermissionControlTab values; the literal 2
                // here is the third tab, which gets the permissions help, although
                // PermissionControlTab gives 2 to DorverenRoles.
                switch (tabMain.SelectedIndex)
                {
                    // Selected indices other than 0, 1 and 2 match no case and show no help.
                    case (Int32)PermissionControlTab.SsoObjects:
                        ShowSsoObjectsHelp();
                        break;
                    case (Int32)PermissionControlTab.Roles:
                        ShowRolesHelp();
                        break;
                    case 2:
                        ShowPermissionsHelp();
                        break;
                }        
            }
        }
        #endregion TabPageEvents

        #region Confirm-Dialogs Events
        private void frmAssignSsoObjects_OnButtonHelp(object sender, EventArgs e)
        {
            // Chooses help by the currently selected tab, not by the dialog that raised the event,
            // using the same 0, 1, 2 mapping as the F1 handler.
            switch (tabMain.SelectedIndex)
            {
                case (Int32)PermissionControlTab.SsoObjects:
                    ShowSsoObjectsHelp();
                    break;
                case (Int32)PermissionControlTab.Roles:
                    ShowRolesHelp();
                    break;
                case 2:
                    ShowPermissionsHelp();
                    break;
            }
        }

        private void frmSelectNameDescriptionObjects_OnButtonHelp(object sender, EventArgs e)
        {
            // Has the same body and mapping as the handler above, so a change to one usually
            // belongs in both.
            switch (tabMain.SelectedIndex)
            {
                case (Int32)PermissionControlTab.SsoObjects:
                    ShowSsoObjectsHelp();
                    break;
                case (Int32)PermissionControlTab.Roles:
                    ShowRolesHelp();
                    break;
                case 2:
                    ShowPermissionsHelp();
                    break;
            }
        }

        private void frmSelectDorverenRoles_OnButtonHelp(object sender, System.EventArgs e)
        {
            // Unlike the other dialog handlers, this one ignores the selected tab and always shows
            // the Dorveren role help.
            ShowDorverenRolesHelp();
        }
        #endregion Confirm-Dialogs Events

        
        /// <summary>
        /// Event information of buttons of this control.
        /// </summary>
        public class PermissionEventArgs : EventArgs
        {
            #region Member Variables
            /// <summary>
            /// Set once in the constructor; the class offers no setter, so the tab stays fixed for
            /// the life of the event data.
            /// </summary>
            private PermissionControlTab m_Mode;
            #endregion Member Variables

            #region Constructor
            /// <summary>
            /// Constructor for PermissionEventArgs.
            /// </summary>
            /// <param name="permissionControlTab"></param>
            public PermissionEventArgs(PermissionControlTab permissionControlTab)
                : base()
            {
                m_Mode = permissionControlTab;
            }

            #endregion Constructor

            #region Properties / Methods
            /// <summary>
            /// The permission control tab of that pressing the button.
            /// </summary>
            public PermissionControlTab PermissionControlTab
            {
                #region Getter
                get { return m_Mode; }
                #endregion Getter
            }
            #endregion Properties / Methods
        }

        #region private classes
        /// <summary>
        /// Private class for delete confirmation.
        /// </summary>
        private class DeleteConfirmer
        {
            #region Const Members
            /// <summary>
            /// Serves three roles: it joins names, it marks a joined list as holding two or more
            /// entries when found past position 0, and it is where BuildListString breaks lines. A
            /// name that itself contains ", " is therefore treated as two entries.
            /// </summary>
            public const string Const_Separator = ", ";
            #endregion Const Members

            #region Private Members
            /// <summary>
            /// Passed to every warning box this instance shows.
            /// </summary>
            private Icon  m_Icon;
            private string m_strDeleteAuthorizationObjects       = string.Empty;
            private string m_strDeleteRoles                      = string.Empty;
            private string m_strRemoveAuthorizationObjectFromRoles   = string.Empty;
            private string m_strRemoveAuthorizationObjectFromRole = string.Empty;
            private string m_strRemoveAuthorizationObjectsFromRole = string.Empty;
            private string m_strRemovePermissionsFromRole         = string.Empty;
            private string m_strRemovePermissionFromRole          = string.Empty;
            private string m_strRemovePermissionFromRoles         = string.Empty;
            private string m_strTitle                             = string.Empty;
            /// <summary>
            /// Read only when naming Permission nodes, whose names are localized by this culture.
            /// </summary>
            private string m_strCulture = string.Empty;
            #endregion Private Members

            #region Constructor
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="culture"></param>
            /// <param name="messageBoxTitle"></param>
            /// <param name="messageBoxIcon"></param>
            public DeleteConfirmer(string culture, string messageBoxTitle, Icon messageBoxIcon )
            {
                // Templates are read once here. The two top-level delete templates are formatted
                // with one argument, and the six relationship templates with two.
                m_strDeleteAuthorizationObjects      = StringResource.Singleton.GetStringWithReplace("Msg_ShouldAuthorizationObjectsBeDeleted");
                m_strDeleteRoles                     = StringResource.Singleton.GetStringWithReplace("Msg_ShouldRolesBeDeleted");
                m_strRemoveAuthorizationObjectFromRoles  = StringResource.Singleton.GetStringWithReplace("Msg_RemoveAuthorizationObjectFromRoles");
                // This singular template serves both the AO_R and R_AO blocks, which both pass the
                // authorization object name first and the role name second.
                m_strRemoveAuthorizationObjectFromRole   = StringResource.Singleton.GetStringWithReplace("Msg_AskRemoveAuthorizationObjectFromRole");
                m_strRemoveAuthorizationObjectsFromRole   = StringResource.Singleton.GetStringWithReplace("Msg_AskRemoveAuthorizationObjectsFromRole");
                m_strRemovePermissionsFromRole        = StringResource.Singleton.GetStringWithReplace("Msg_AskRemovePermissionsFromRole");
                m_strRemovePermissionFromRole         = StringResource.Singleton.GetStringWithReplace("Msg_AskRemovePermissionFromRole");
                m_strRemovePermissionFromRoles        = StringResource.Singleton.GetStringWithReplace("Msg_AskRemovePermissionFromRoles");
                m_strTitle = messageBoxTitle;
                m_strCulture = culture;
                m_Icon = messageBoxIcon;
            }
            #endregion Constructor

            #region Properties / Methods
            #region ConfirmDelete
            /// <summary>
            /// Confirm delete operation for list view.
            /// </summary>
            /// <param name="nodes"></param>
            /// <returns>True to proceed operation, false to stop.</returns>
            public bool ConfirmDelete_AuthObjectTree(ITreeNodeCollection nodes)
            {
                // Builds the text in two tiers and then asks the user; returns true only when the
                // warning box returns Yes, and false for any other result.
                StringBuilder strbMessage = new StringBuilder();
                // Get message for deleted entries.
                strbMessage.Append(CreateMessage_DeleteParnets(nodes));
                // Get message for relationship to be deleted.
                if (strbMessage.Length == 0)
                {
                    // Runs only when the parent message came back empty, which happens as soon as
                    // any node has a node above it. A selection that holds any child node is
                    // therefore described entirely by relationship-removal messages.
                    strbMessage.Append(CreateMessage_DeleteChildren(nodes));
                }
                // Ask the user to delete sso object
                if (CommonBox.ShowWarning(m_strTitle, strbMessage.ToString(), CommonBoxButtons.YesNo,
                                        m_Icon) == CommonBoxResult.Yes)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Confirm rolete operation for list view.
            /// </summary>
            /// <param name="nodes"></param>
            /// <returns>True to proceed operation, false to stop.</returns>
            public bool ConfirmDelete_RoleTree(ITreeNodeCollection nodes)
            {
                // Same steps as ConfirmDelete_AuthObjectTree; the kind of tree changes nothing in
                // how the message is built.
                StringBuilder strbMessage = new StringBuilder();
                // Get message for deleted entries.
                strbMessage.Append(CreateMessage_DeleteParnets(nodes));
                // Get message for relationship to be deleted.
                if (strbMessage.Length == 0)
                {
                    strbMessage.Append(CreateMessage_DeleteChildren(nodes));
                }
                // Ask the user to delete sso object
                if (CommonBox.ShowWarning(m_strTitle, strbMessage.ToString(), CommonBoxButtons.YesNo,
                                        m_Icon) == CommonBoxResult.Yes)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Confirm delete operation for list view.
            /// </summary>
            /// <param name="nodes"></param>
            /// <returns>True to proceed operation, false to stop.</returns>
            public bool ConfirmDelete_PermissionTree(ITreeNodeCollection nodes)
            {
                // Same steps as the other two confirm methods; Permission nodes are named only in
                // the relationship messages.
                StringBuilder strbMessage = new StringBuilder();
                // Get message for deleted entries.
                strbMessage.Append(CreateMessage_DeleteParnets(nodes));
                // Get message for relationship to be deleted.
                if (strbMessage.Length == 0)
                {
                    strbMessage.Append(CreateMessage_DeleteChildren(nodes));
                }
                // Ask the user to delete sso object
                if (CommonBox.ShowWarning(m_strTitle, strbMessage.ToString(), CommonBoxButtons.YesNo,
                                        m_Icon) == CommonBoxResult.Yes)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Create warning messagebox for deleting an authorization object, role or permission from rolehierarchy.
            /// </summary>
            /// <param name="nodes"></param>
            /// <returns></returns>
            private string CreateMessage_DeleteParnets(ITreeNodeCollection nodes)
            {
                StringBuilder strbEntries = new StringBuilder();
                StringBuilder strbMessages = new StringBuilder();
                // Stays null until the first node of a known kind. That first kind chooses the
                // template, so later nodes of the other kind don't change it.
                string strMessage = null;
                // Holds the name of the latest matched node and is appended once for each node.
                string strBefore = string.Empty;

                foreach (ITreeNode node in nodes)
                {
                    // Stop if childNodes are concerned.
                    if (node.Parent.Parent != null)
                    {
                        // A single node below the top level discards everything collected so far.
                        // The empty string it returns makes the caller switch to relationship
                        // messages.
                        return string.Empty;
                    }
                    if (node.UserData is AuthorizationObject)
                    {
                        // Authorization objects choose the delete-objects template, and roles the
                        // delete-roles template.
                        strBefore = ((AuthorizationObject)node.UserData).Name;
                        if( strMessage == null )
                            strMessage = m_strDeleteAuthorizationObjects;
                    }
                    if (node.UserData is RepositoryRole
                        || node.UserData is ProjectRole
                        || node.UserData is ModelRole
                        || node.UserData is ReportingRole
                        || node.UserData is AleaRole
                        || node.UserData is ApplicationBookingStoreRole
                        || node.UserData is VisualFrameworkRole)
                    {
                        // The role classes are read through reflection on their public Name
                        // property, because each one is matched by its own type test.
                        strBefore = (string)node.UserData.GetType().GetProperty("Name").GetValue(node.UserData, null);
                        if (strMessage == null)
                            strMessage = m_strDeleteRoles;
                    }

                    // A separator goes before every name except the first, giving "A", then "A,
                    // B".
                    if (strbEntries.Length > 0)
                    {
                        strbEntries.Append(Const_Separator);
                    }
                    strbEntries.Append(strBefore);
                }
                // Example: roles R1 and R2 give the roles template formatted with "R1, R2",
                // followed by a blank line.
                strbMessages.AppendFormat(strMessage, strbEntries.ToString());
                strbMessages.Append("\n\n");

                return strbMessages.ToString();                
            }
            /// <summary>
            /// Create warning message box for deleting childrens.
            /// </summary>
            /// <param name="nodes"></param>
            /// <returns></returns>
            private string CreateMessage_DeleteChildren(ITreeNodeCollection nodes)
            {
                // Set up temporary hashtable for string concatenation
                Hashtable hashMessageBlocks = new Hashtable();
                Hashtable hashEntries = null;
                string strAfter = string.Empty;
                string strChild = string.Empty;
                string strChildPatentKey = string.Empty;
                StringBuilder strbMessages = new StringBuilder();

                foreach (ITreeNode node in nodes)
                {
                    // Fills strChild with the node's name, strChildPatentKey with the name of the
                    // node above it, and strAfter with the kind key, for example R_AO for an
                    // authorization object under a role.
                    GetParentChildKey(node, ref strChild, ref strChildPatentKey, ref strAfter);
                    // hashMessageBlocks groups by kind key and then by parent name; each inner
                    // value is a StringBuilder holding that parent's child names.
                    if (!(hashMessageBlocks.ContainsKey(strAfter)))
                    {
                        hashMessageBlocks.Add(strAfter, new Hashtable());
                    }
                    hashEntries = (Hashtable)hashMessageBlocks[strAfter];
                    // The first child of a parent starts a new builder and later ones get a
                    // separator first. Example: P1 and then P2 under role R leave "P1, P2" at R_P,
                    // then R.
                    if (!(hashEntries.ContainsKey(strChildPatentKey)))
                    {
                        hashEntries.Add(strChildPatentKey, new StringBuilder());
                    }
                    else
                    {
                        ((StringBuilder)hashEntries[strChildPatentKey]).Append(Const_Separator);
                    }
                    ((StringBuilder)hashEntries[strChildPatentKey]).Append(strChild);
                }

                // distinguish parents.
                Hashtable hashSubs = null;
                // Hashtable enumeration order is unspecified, so the message blocks, and the
                // parents within each block, don't follow the selection order.
                foreach (string strAfterKey in hashMessageBlocks.Keys)
                {
                    hashSubs = (Hashtable)hashMessageBlocks[strAfterKey];

                    // Only the four cross-kind keys produce text. A key with an empty part, from a
                    // node of no known kind, or a same-kind key adds nothing.
                    switch (strAfterKey)
                    {
                        // In this block the parent is an authorization object and the children are
                        // roles.
                        case "AO_R":
                            // max 2 entries per parents.
                            foreach (string strRoleKey in hashSubs.Keys)
                            {
                                // A separator past position 0 means two or more children. The
                                // plural template gets the parent name first and a bulleted child
                                // list second.
                                if (((StringBuilder)hashSubs[strRoleKey]).ToString().IndexOf(Const_Separator) > 0)
                                {
                                    strbMessages.AppendFormat(m_strRemoveAuthorizationObjectFromRoles, strRoleKey,
                                                              BuildListString("- ", ((StringBuilder)hashSubs[strRoleKey]).ToString()));
                                    strbMessages.Append("\n\n");
                                }
                                else
                                {
                                    // Single child: the authorization object name is argument 0
                                    // and the role name argument 1.
                                    strbMessages.AppendFormat(m_strRemoveAuthorizationObjectFromRole, strRoleKey,
                                                              ((StringBuilder)hashSubs[strRoleKey]).ToString());
                                    strbMessages.Append("\n\n");
                                }
                            }
                            break;
                        // Here the parent is a role and the children are authorization objects, so
                        // the child list or name comes first and the role name second.
                        case "R_AO":
                            foreach (string strRoleKey in hashSubs.Keys)
                            {
                                if (((StringBuilder)hashSubs[strRoleKey]).ToString().IndexOf(Const_Separator) > 0)
                                {
                                    strbMessages.AppendFormat(m_strRemoveAuthorizationObjectsFromRole,
                                                              BuildListString("- ", ((StringBuilder)hashSubs[strRoleKey]).ToString()),
                                                              strRoleKey);
                                    strbMessages.Append("\n\n");
                                }
                                else
                                {
                                    strbMessages.AppendFormat(m_strRemoveAuthorizationObjectFromRole,
                                                              ((StringBuilder)hashSubs[strRoleKey]).ToString(),
                                                              strRoleKey);
                                    strbMessages.Append("\n\n");
                                }
                            }
                            break;
                        // The parent is a role with permission children; the child text is
                        // argument 0 and the role name argument 1.
                        case "R_P":
                            foreach (string strAuthKey in hashSubs.Keys)
                            {
                                if (((StringBuilder)hashSubs[strAuthKey]).ToString().IndexOf(Const_Separator) > 0)
                                {
                                    strbMessages.AppendFormat(m_strRemovePermissionsFromRole,
                                                              BuildListString("- ", ((StringBuilder)hashSubs[strAuthKey]).ToString()), strAuthKey);
                                    strbMessages.Append("\n\n");
                                }
                                else
                                {
                                    strbMessages.AppendFormat(m_strRemovePermissionFromRole,
                                                              ((StringBuilder)hashSubs[strAuthKey]).ToString(), strAuthKey);
                                    strbMessages.Append("\n\n");
                                }
                            }
                            break;
                        // The parent is a permission with role children. The permission name comes
                        // first, so the singular template again gets permission then role, as in
                        // R_P.
                        case "P_R":
                            foreach (string strPermKey in hashSubs.Keys)
                            {
                                if (((StringBuilder)hashSubs[strPermKey]).ToString().IndexOf(Const_Separator) > 0)
                                {
                                    strbMessages.AppendFormat(m_strRemovePermissionFromRoles, strPermKey,
                                                              BuildListString("- ", ((StringBuilder)hashSubs[strPermKey]).ToString()));
                                    strbMessages.Append("\n\n");
                                }
                                else
                                {
                                    strbMessages.AppendFormat(m_strRemovePermissionFromRole, strPermKey,
                                                              ((StringBuilder)hashSubs[strPermKey]).ToString());
                                    strbMessages.Append("\n\n");
                                }
                            }
                            break;
                    }
                }
                // Empty when no node matched any of the four keys.
                return strbMessages.ToString();
            }

            /// <summary>
            /// Resubstitue markers for later multiple use and build resulting string
            /// </summary>
            /// <param name="sListEntry">String to be modified</param>
            /// <param name="sListSymbol">Symbol at beginning of each part of listcontent.</param>
            /// <returns></returns>
            private string BuildListString(string sListSymbol, string sListEntry)
            {
                // Example: "A, B" with "- " becomes "- A", a newline, then "- B".
                string sResult = sListSymbol;
                sResult += sListEntry.Replace(Const_Separator, "\n" + sListSymbol);
                return sResult;
            }

            /// <summary>
            /// Node that SubKey must be set in order to avoid getting "AO_AO" or "R_R" as parentChildKeys.
            /// </summary>
            /// <param name="node"></param>
            /// <param name="strChildName"></param>
            /// <param name="strParentName"></param>
            /// <param name="childParentKey"></param>
            /// <returns></returns>
            private void GetParentChildKey(ITreeNode node, ref string strChildName, ref string strParentName, ref string childParentKey)
            {
                // Both start empty, so a node of no known kind yields an empty part in the key.
                string subParent = string.Empty;
                string subChild = string.Empty;
                GetNameAndSubkey(node, ref strChildName, ref subChild);
                // The node above is taken as node.Parent.Parent, the same link that
                // CreateMessage_DeleteParnets tests for null.
                GetNameAndSubkey(node.Parent.Parent as ITreeNode, ref strParentName, ref subParent);

                // The key puts the parent first and the child second: an authorization object
                // under a role gives "R_AO", and a role under a permission gives "P_R".
                childParentKey = string.Format("{0}_{1}", subParent, subChild);
            }

            /// <summary>
            /// When UserData matches no kind, both ref values keep what they held, so the caller's
            /// name stays at the previous node's value.
            /// </summary>
            private void GetNameAndSubkey(ITreeNode node, ref string strName, ref string strSubkey)
            {
                if (node.UserData is AuthorizationObject)
                {
                    strName = ((AuthorizationObject)node.UserData).Name;
                    strSubkey = "AO";
                    return;
                }
                if (node.UserData is Permission)
                {
                    // Permission names are localized with the culture given to the constructor;
                    // the other kinds use their plain Name.
                    strName = ((Permission)node.UserData).NameByCulture(m_strCulture);
                    strSubkey = "P";
                    return;
                }
                // This list matches the one in CreateMessage_DeleteParnets.
                if (node.UserData is RepositoryRole
                    || node.UserData is ProjectRole
                    || node.UserData is ModelRole
                    || node.UserData is ReportingRole
                    || node.UserData is AleaRole
                    || node.UserData is ApplicationBookingStoreRole
                    || node.UserData is VisualFrameworkRole)
                {
                    strName = (string)node.UserData.GetType().GetProperty("Name").GetValue(node.UserData, null);
                    strSubkey = "R";
                }
            }
            #endregion ConfirmDelete
            #endregion Properties / Methods
        }
        #endregion private classes
    }
}
