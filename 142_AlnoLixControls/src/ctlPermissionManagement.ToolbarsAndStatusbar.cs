/*
 * Keeps the toolbar buttons, context menus and status bars of the three tabs (SSO objects, roles,
 * permissions) of the permission management control in step with what the user has selected. Each
 * SetToolbarButtonsState_* method first disables everything, counts the selected tree nodes by the
 * type of their UserData, and then turns on only the actions that fit that mix and the
 * IsAdministrator flag. The enabled context menu entries are gathered into one MenuItemType flag
 * set and applied in a single EnableMenuItem call at the end. The same methods bracket their work
 * with SetClientBusy and SetClientReady, and show a warning dialog if anything throws.
 * HandleTabIndexChange loads a tab's tree only the first time it is shown. The remaining members
 * raise HelpClicked for the right tab, format the status bar counts, pick a tree refresh frequency
 * and show the shared warning dialogs.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZalneZa.Repository.Sso;
using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.Tree;
using QuaneRaControls;


namespace AlnoLix.Controls
{
    public partial class ctlPermissionManagement : System.Windows.Forms.UserControl
    {
#region UI-Events

        private void ShowSsoObjectsHelp()
        {
            // The null check skips raising the event when no handler is attached, so the help
            // request is silently ignored in that case.
            if (HelpClicked != null)
            {
                // The tab value tells the subscriber which help topic belongs to the request; the
                // three help methods below differ only in this value.
                HelpClicked(this, new PermissionEventArgs(PermissionControlTab.SsoObjects));
            }
        }

        private void ShowRolesHelp()
        {
            if (HelpClicked != null)
            {
                HelpClicked(this, new PermissionEventArgs(PermissionControlTab.Roles));
            }
        }

        private void ShowDorverenRolesHelp()
        {
            if (HelpClicked != null)
            {
                HelpClicked(this, new PermissionEventArgs(PermissionControlTab.DorverenRoles));
            }
        }


        private void ShowPermissionsHelp()
        {
            if (HelpClicked != null)
            {
                HelpClicked(this, new PermissionEventArgs(PermissionControlTab.Permissions));
            }
        }

        private void ShowDeleteAdminPermissionWarning(string sMessage)
        {
            // Unlike ShowWarning below, this passes no exception and a null icon, so the dialog
            // shows only the given message.
            CommonBox.ShowWarning(m_strCommonBoxTitleText,
                sMessage,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                null);
        }
#endregion

#region Initialization

        /// <summary>
        /// Maps the number of objects to be loaded to a refresh step for the tree list, rising with
        /// the count.
        /// </summary>
        internal int SetTreeListUpdateFrequency(int iObjectCount)
        {
            // 25 is kept for a count of zero or any negative count, because none of the ranges
            // below match those values.
            int iFrequency = 25;
            // The ranges are half-open and contiguous, for example 50 gives 1, 51 gives 10, 300
            // gives 20, 1000 gives 50 and 1001 gives 250.
            if ((iObjectCount > 0) && (iObjectCount <= 50))
            {
                iFrequency = 1;
            }
            else if ((iObjectCount > 50) && (iObjectCount <= 200))
            {
                iFrequency = 10;
            }
            else if ((iObjectCount > 200) && (iObjectCount <= 500))
            {
                iFrequency = 20;
            }
            else if ((iObjectCount > 500) && (iObjectCount <= 1000))
            {
                iFrequency = 50;
            }
            else if (iObjectCount > 1000)
            {
                iFrequency = 250;
            }
            return (iFrequency);
        }
#endregion

        private void SetToolbarButtonsState_AuthObjects()
        {
            try
            {
                // The finally block calls SetClientReady on every exit, including the early return
                // for an empty selection and the exception path.
                DWFormsUtilities.SetClientBusy();
                //Zunächst blenden wir alle aus
                tbtnSsoObjects_Properties.Enabled = false;
                tbtnSsoObjects_PermissionOverView.Enabled = false;
                tbtnSsoObjects_Delete.Enabled = false;
                tbtnSsoObjects_AssignRole.Enabled = false;

                int SsoObjects = 0;
                int Project = 0;
                int Other = 0;

                // All menu items are turned off before anything is checked, so an item is only
                // enabled if a rule below adds its flag.
                m_ObjectContextMenu.DisableAllMenuItems();
                // Refresh and Help go into the flag set on every path that reaches EnableMenuItem.
                MenuItemType flags = MenuItemType.Refresh | MenuItemType.Help;

                //Es muss immer ein Item selektiert sein...
                //Ansonsten können wir die Toolbar sofort wieder ausblenden und verlassen die Methode.
                ITreeNodeCollection selectedNodes = m_refSsoObjectsListDocTree.GetSelection();
                // This return comes before EnableMenuItem, so with nothing selected every toolbar
                // button set above and every context menu item, Refresh and Help included, stay
                // disabled.
                if (selectedNodes.Count == 0)
                    return;

                //Sollte dies nur einmal der Fall sein dann klären wir jetzt erstmal welcher Kontext für Delete gewählt werden soll
                if (selectedNodes.Count == 1)
                {
                    ITreeNode selectedNode = selectedNodes[0];
                    // With exactly one node, an AuthorizationObject gets the "Delete" caption and
                    // any other node gets "Remove". The caption is set on both the toolbar tooltip
                    // and the context menu entry.
                    if (selectedNode.UserData is AuthorizationObject)
                    {
                        tbtnSsoObjects_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Delete");
                        m_ObjectContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Delete"));
                    }
                    else
                    {
                        tbtnSsoObjects_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Remove");
                        m_ObjectContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Remove"));
                    }
                }

                //Haben wir mehrere Nodes zu verarbeiten dann zählen wir mal wieviele Node-Typen wir haben...
                foreach (ITreeNode selectedNode in selectedNodes)
                {
                    // Every selected node falls into exactly one bucket, so SsoObjects + Project +
                    // Other always equals selectedNodes.Count. The checks below compare each
                    // bucket with that total to detect a selection of only one kind.
                    if (selectedNode.UserData is AuthorizationObject)
                    {
                        SsoObjects++;
                    }
                    else if (selectedNode.UserData is NodeTypesEnum)
                    {
                        Project++;
                    }
                    else
                    {
                        Other++;
                    }
                }

                //Wurden mehrere ausgewählt und alle sind autorisierte SSO-Objekte dann bestimmen wir welche der Aktionen verfügbar ist.
                if (SsoObjects == selectedNodes.Count)
                {
                    // Example: an administrator selects two SSO objects. SsoObjects is 2, which
                    // equals the count, so AssignRole is enabled. PermissionOverview is not,
                    // because the count is not 1.
                    foreach (ITreeNode selectedNode in selectedNodes)
                    {
                        //Property
                        if ((selectedNode.UserData is AuthorizationObject) && ((IsAdministrator) || (m_refDWCoreObject.m_refDWCoreRoot.User() == (AuthorizationObject)selectedNode.UserData)))
                        {
                            // A non-administrator gets here only when the single selected object
                            // equals the current user, and then only the permission overview is
                            // offered.
                            if (selectedNodes.Count == 1)
                            {
                                tbtnSsoObjects_PermissionOverView.Enabled = true;
                                flags |= MenuItemType.PermissionOverview;
                            }
                            if (IsAdministrator)
                            {
                                tbtnSsoObjects_AssignRole.Enabled = true;
                                flags |= MenuItemType.AssignProjectRole;
                            }
                        }
                    }
                }
                //Wurde nur ein Item ausgewählt und es ist ein SSO-Objekt had wir die Properties freigeben.
                if (selectedNodes.Count == 1)
                {
                    // Properties needs a single node that is either an SSO object or an Other
                    // node. It is enabled only for administrators, as the button state is assigned
                    // straight from IsAdministrator.
                    if ((SsoObjects == 1) || (Other == 1))
                    {
                        tbtnSsoObjects_Properties.Enabled = IsAdministrator;
                        if (IsAdministrator)
                            flags |= MenuItemType.Properties;
                    }
                }
                //Damit Toolbar-Button Delete nur aktiv wenn min ein Node ausgewählt ist.
                if (Other == selectedNodes.Count)
                {
                    tbtnSsoObjects_Delete.Enabled = IsAdministrator;
                    if (IsAdministrator)
                        flags |= MenuItemType.Delete;
                }
                //Wenn alle Nodes Rootnodes sind, dann Toolbar-Button und Context-Menu freigeben.
                if (Project == selectedNodes.Count)
                {
                    tbtnSsoObjects_AssignRole.Enabled = IsAdministrator;
                    if (IsAdministrator)
                        flags |= MenuItemType.AssignProjectRole;
                }
                // Applies the collected flags in one call, after all the rules above have run.
                m_ObjectContextMenu.EnableMenuItem(flags);
            }
            catch (Exception ex)
            {
                // Any exception while querying selection, user or roles ends the update with a
                // warning. Buttons already switched off stay off.
                ShowWarning(StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), ex);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void SetToolbarButtonsState_Roles()
        {
            try
            {
                // Each button starts disabled. Only the New buttons below and the rules after the
                // empty-selection check can turn them back on.
                tbtnRoles_New.Enabled = false;
                tbtnRoles_NewDorveren.Enabled = false;
                tbtnRoles_Properties.Enabled = false;
                tbtnRoles_Constraint.Enabled = false;
                tbtnRoles_Delete.Enabled = false;
                tbtnRoles_AssignSsoObjects.Enabled = false;
                tbtnRoles_AssignPermissions.Enabled = false;

                int SsoObjects = 0;
                int Permissions = 0;
                int Others = 0;
                int RootRep = 0;
                int RootArea = 0;

                // Here the menu is reset before SetClientBusy, unlike the SSO objects method. Both
                // still end in the same finally block.
                m_RoleContextMenu.DisableAllMenuItems();
                MenuItemType flags = MenuItemType.Refresh | MenuItemType.Help;

                DWFormsUtilities.SetClientBusy();

                ITreeNodeCollection selectedNodes = m_refRolesListDocTree.GetSelection();

                // The New buttons are set before the empty-selection return, so administrators can
                // create roles even when nothing is selected. NewDorveren also requires a user or
                // group provider to be registered.
                tbtnRoles_New.Enabled = IsAdministrator;
                // The provider lookups go through the core root on every selection change. An
                // exception thrown there is reported by the catch block below.
                tbtnRoles_NewDorveren.Enabled = IsAdministrator && ((m_refDWCoreObject.m_refDWCoreRoot.SsoManagement.Providers[SsoDefinition.Provider.User] != null)
                    || (m_refDWCoreObject.m_refDWCoreRoot.SsoManagement.Providers[SsoDefinition.Provider.Group] != null));
                //Es muss ein ein Item selektiert sein...
                //Ansonsten können wir die Toolbar sofort wieder ausblenden und verlassen die Methode.
                if (selectedNodes.Count == 0)
                    return;

                //Sollte dies nur einmal der Fall sein dann klären wir jetzt erstmal welcher Kontext für Delete gewählt werden soll
                if (selectedNodes.Count == 1)
                {
                    ITreeNode selectedNode = selectedNodes[0];
                    // Any of the four role types gets the "Delete" caption. A single user, group
                    // or permission shown under a role gets "Remove".
                    if (selectedNode.UserData is RepositoryRole || selectedNode.UserData is AleaRole || selectedNode.UserData is ReportingRole || selectedNode.UserData is ProjectRole)
                    {
                        tbtnRoles_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Delete");
                        m_RoleContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Delete"));
                    }
                    else
                    {
                        tbtnRoles_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Remove");
                        m_RoleContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Remove"));
                    }
                }

                //Haben wir mehrere Nodes zu verarbeiten dann zählen wir mal wieviele Node-Typen wir haben...
                foreach (ITreeNode selectedNode in selectedNodes)
                {
                    // Root nodes are split by their enum value: NodeTypesEnum.Roles counts as
                    // RootRep and every other value as RootArea. Nodes of no known type count as
                    // Others, which in this tree are the role nodes themselves.
                    if (selectedNode.UserData is AuthorizationObject)
                    {
                        SsoObjects++;
                    }
                    else if (selectedNode.UserData is Permission)
                    {
                        Permissions++;
                    }
                    else if (selectedNode.UserData is NodeTypesEnum)
                    {
                        // The cast is safe because the enclosing branch has already checked that
                        // UserData is a NodeTypesEnum.
                        if ((NodeTypesEnum)selectedNode.UserData == NodeTypesEnum.Roles)
                        {
                            RootRep++;
                        }
                        else
                        {
                            RootArea++;
                        }
                    }
                    else
                    {
                        Others++;
                    }
                }

                //Wurden mehrere ausgewählt und alle sind autorisierte SSO-Objekte dann bestimmen wir welche der Aktionen verfügbar ist.
                if (Others == selectedNodes.Count)
                {
                    // Because Others equals the count, the type test inside is true for every
                    // node. The outcome therefore depends only on IsAdministrator, which enables
                    // both assign actions together.
                    foreach (ITreeNode selectedNode in selectedNodes)
                    {
                        //Property
                        if ((!(selectedNode.UserData is AuthorizationObject)) && (!(selectedNode.UserData is Permission)) && (!(selectedNode.UserData is NodeTypesEnum)) && IsAdministrator)
                        {
                            tbtnRoles_AssignSsoObjects.Enabled = true;
                            flags |= MenuItemType.AssignUserGroup;
                            tbtnRoles_AssignPermissions.Enabled = true;
                            flags |= MenuItemType.AssignProjectPermission;
                        }
                    }
                }
                //Wurde nur ein Item ausgewählt und es ist ein SSO-Objekt had wir die Properties freigeben.
                if (selectedNodes.Count == 1)
                {
                    // As in the SSO objects tab, Properties needs exactly one node that is an SSO
                    // object or an Others node.
                    if ((SsoObjects == 1) || (Others == 1))
                    {
                        tbtnRoles_Properties.Enabled = IsAdministrator;
                        if (IsAdministrator)
                            flags |= MenuItemType.Properties;
                    }
                }

                //Damit Toolbar-Button Delete nur aktiv wenn min ein Node ausgewählt ist.
                if ((SsoObjects == selectedNodes.Count) || (Others == selectedNodes.Count) || (Permissions == selectedNodes.Count) || ((SsoObjects + Permissions) == selectedNodes.Count))
                {
                    tbtnRoles_Delete.Enabled = IsAdministrator;
                    if (IsAdministrator)
                        flags |= MenuItemType.Delete;
                }
                //Wenn alle Nodes Rootnodes sind, dann Toolbar-Button und Context-Menu freigeben.
                if (RootRep == selectedNodes.Count)
                {
                    tbtnRoles_AssignSsoObjects.Enabled = IsAdministrator;
                    if (IsAdministrator)
                        flags |= MenuItemType.AssignUserGroup;
                }
                //Wenn alle Nodes Rootnodes sind, dann Toolbar-Button und Context-Menu freigeben.
                if (RootArea == selectedNodes.Count)
                {
                    tbtnRoles_AssignPermissions.Enabled = IsAdministrator;
                    if (IsAdministrator)
                        flags |= MenuItemType.AssignProjectPermission;
                }
                // The constraint action also requires HasConstraints, so for non-constraint
                // permissions it stays off even for administrators.
                if ((Permissions == selectedNodes.Count) && HasConstraints)
                {
                    tbtnRoles_Constraint.Enabled = IsAdministrator;
                    if (IsAdministrator)
                        flags |= MenuItemType.PermissionConstraint;
                }

                // Applies the collected flags in one call, after every rule above has had its say.
                m_RoleContextMenu.EnableMenuItem(flags);
            }
            catch (Exception ex)
            {
                ShowWarning(StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), ex);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void SetToolbarButtonsState_Permissions()
        {
            try
            {
                //Zunächst blenden wir alle aus
                tbtnPermissions_Properties.Enabled = false;
                tbtnPermissions_Delete.Enabled = false;
                tbtnPermissions_AssignRoles.Enabled = false;

                int Permissions = 0;
                int Others = 0;
                int Root = 0;

                // Same reset-then-collect scheme as the other two tabs, using the permission tab's
                // own context menu.
                m_PermissionContextMenu.DisableAllMenuItems();
                MenuItemType flags = MenuItemType.Refresh | MenuItemType.Help;

                DWFormsUtilities.SetClientBusy();

                //Es muss immer min. ein Item selektiert sein...
                //Ansonsten können wir die Toolbar sofort wieder ausblenden und verlassen die Methode.
                ITreeNodeCollection selectedNodes = m_refPermissionsListDocTree.GetSelection();
                if (selectedNodes.Count == 0)
                    return;

                //Sollte dies nur einmal der Fall sein dann klären wir jetzt erstmal welcher Kontext für Delete gewählt werden soll
                if (selectedNodes.Count == 1)
                {
                    ITreeNode selectedNode = selectedNodes[0];
                    // Only a Permission node gets the "Delete" caption. Any other single node gets
                    // "Remove".
                    if (selectedNode.UserData is Permission)
                    {
                        tbtnPermissions_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Delete");
                        m_PermissionContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Delete"));
                    }
                    else
                    {
                        tbtnPermissions_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Remove");
                        m_PermissionContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Remove"));
                    }
                }

                //Haben wir mehrere Nodes zu verarbeiten dann zählen wir mal wieviele Node-Typen wir haben...
                foreach (ITreeNode selectedNode in selectedNodes)
                {
                    // The continue statements have no effect, since each branch is already the
                    // last statement of the loop body. Every node still lands in exactly one of
                    // Permissions, Root or Others.
                    if (selectedNode.UserData is Permission)
                    {
                        Permissions++;
                        continue;
                    }
                    else if (selectedNode.UserData is NodeTypesEnum)
                    {
                        Root++;
                        continue;
                    }
                    else
                    {
                        Others++;
                        continue;
                    }
                }

                //Wurden mehrere ausgewählt und alle sind autorisierte SSO-Objekte dann bestimmen wir welche der Aktionen verfügbar ist.
                if (Permissions == selectedNodes.Count)
                {
                    foreach (ITreeNode selectedNode in selectedNodes)
                    {
                        //Property
                        if ((selectedNode.UserData is Permission) && IsAdministrator)
                        {
                            tbtnPermissions_AssignRoles.Enabled = true;
                            flags |= MenuItemType.AssignProjectRole;
                        }
                    }
                }
                //Wurde nur ein Item ausgewählt und es ist ein SSO-Objekt had wir die Properties freigeben.
                if ((selectedNodes.Count == 1) && (Others == 1))
                {
                    tbtnPermissions_Properties.Enabled = IsAdministrator;
                    if (IsAdministrator)
                        flags |= MenuItemType.Properties;
                }

                //Damit Cache für Toolbar-Button Delete ist nur aktiv wenn min ein Node ausgewählt ist.
                if (Others == selectedNodes.Count)
                {
                    tbtnPermissions_Delete.Enabled = IsAdministrator;
                    if (IsAdministrator)
                        flags |= MenuItemType.Delete;
                }
                //Wenn alle Nodes Rootnodes sind, dann Toolbar-Button und Context-Menu freigeben.
                if (Root == selectedNodes.Count)
                {
                    tbtnPermissions_AssignRoles.Enabled = IsAdministrator;
                    if (IsAdministrator)
                        flags |= MenuItemType.AssignProjectRole;
                }
                m_PermissionContextMenu.EnableMenuItem(flags);
            }
            catch (Exception ex)
            {
                ShowWarning(StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), ex);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void SetStatusbar_SsoObjects_CurrentCount(int currentCount, int totalCount)
        {
            // Fills the resource template with the two counts in the order current, total.
            // Example: 10 and 250 are passed as "10" and "250".
            spnlSsoObjects_Current.Text =
                StringResource.Singleton.GetStringWithReplace("PermissionManagement_StatusBar_CurrentCount", new string[] { currentCount.ToString(), totalCount.ToString() });
        }

        private void ClearStatusbar_SsoObjects_CurrentCount()
        {
            // Emptying the panel text removes the count entirely, not just the numbers in it.
            spnlSsoObjects_Current.Text = string.Empty;
        }

        private void SetStatusbar_Roles_CurrentCount(int currentCount, int totalCount)
        {
            spnlRoles_Current.Text =
                StringResource.Singleton.GetStringWithReplace("PermissionManagement_StatusBar_CurrentCount", new string[] { currentCount.ToString(), totalCount.ToString() });
        }

        private void ClearStatusbar_Roles_CurrentCount()
        {
            spnlRoles_Current.Text = string.Empty;
        }

        private void SetStatusbar_Permission_CurrentCount(int currentCount, int totalCount)
        {
            spnlPermission_Current.Text =
                StringResource.Singleton.GetStringWithReplace("PermissionManagement_StatusBar_CurrentCount", new string[] { currentCount.ToString(), totalCount.ToString() });
        }

        private void ClearStatusbar_Permission_CurrentCount()
        {
            spnlPermission_Current.Text = string.Empty;
        }

        /// <summary>
        /// Each tab loads its data lazily. The load runs only while GetNodes(0, 0) on that tab's
        /// tree reports no nodes, so coming back to an already filled tab does not reload it.
        /// </summary>
        private void HandleTabIndexChange()
        {
            switch (tabMain.SelectedIndex)
            {
                case 0:
                    // SsoObjects
                    if (m_refSsoObjectsListDocTree.GetNodes(0, 0).Count == 0)
                    {
                        // Load data
                        m_StopLoading = false;
                        LoadAuthorizationObjects();
                        // m_InitComplete is set only after a load call returns; switching to an
                        // already loaded tab leaves it unchanged.
                        m_InitComplete = true;
                    }
                    break;
                case 1:
                    // Roles
                    if (m_refRolesListDocTree.GetNodes(0, 0).Count == 0)
                    {
                        // Load data
                        m_StopLoading = false;
                        LoadRoles();
                        m_InitComplete = true;
                    }
                    break;
                case 2:
                    // Permissions
                    if (m_refPermissionsListDocTree.GetNodes(0, 0).Count == 0)
                    {
                        // Load data
                        m_StopLoading = false;
                        LoadPermissions();
                        m_InitComplete = true;
                    }
                    break;
            }
            // This runs after every tab change, including an index outside 0 to 2 and tabs that
            // were already loaded.
            m_StopLoading = true;
        }

        private void ShowWarning(string message, Exception exception)
        {
            // The exception and the dialog icon are passed along with the common title, so the
            // dialog can show the error details as well as the message.
            CommonBox.ShowWarning(m_strCommonBoxTitleText,
                message,
                exception,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                m_refDialogIcon);
        }

        private void ShowCritical(string message, Exception exception)
        {
            // Same arguments as ShowWarning, but raises the critical variant of the common message
            // box.
            CommonBox.ShowCritical(m_strCommonBoxTitleText,
                message,
                exception,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                m_refDialogIcon);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called from a
            // finalizer. base.Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
