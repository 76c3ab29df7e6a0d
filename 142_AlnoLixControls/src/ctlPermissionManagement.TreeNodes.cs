/*
 * Builds and refreshes the node hierarchies of the control's roles, permissions and SSO-object
 * list trees. In each tree, a top-level entry holds folders of related items. LoadRoles and
 * LoadPermissions fetch full lists from m_refDWCoreObject with fast load on. They suspend painting
 * and sorting of the target tree, add top-level nodes through CreateNode_RoleTree or
 * CreateNode_PermissionTree, and pump window messages at intervals so the progress count and stop
 * button stay live. Data nodes keep their data object in UserData, and folder nodes keep a
 * NodeTypesEnum value that the refresh code uses to find them. The RefreshNode_* methods rewrite a
 * node's columns in place and reconcile child folders by position, updating, appending or removing
 * children until they match the current lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Resources;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
using QuaneRaControls;
using QuateTo.Controls;

namespace AlnoLix.Controls
{
	public partial class ctlPermissionManagement : UserControl
	{
        #region Methods


        /// <summary>
        /// Load all Roles 
        /// </summary>
        private void LoadRoles()
        {
            // IsLoading stays true for the whole load; the finally block clears it and re-enables
            // the filters and buttons whether the load completes, is stopped or throws.
            this.IsLoading = true;

            try
            {
                // Both filter controls are disabled so their settings cannot be changed while
                // nodes are being added.
                m_refSsoObjectFilterControl.Enabled = false;
                m_refRolesNameFilterControl.Enabled = false;
                // Repaints the toolbar now, so the stop and refresh buttons show their new state
                // before the long loop blocks the UI thread between message pumps.
                this.tbarRoles.Refresh();
                this.tbtnRoles_StopLoading.Enabled = true;
                this.tbtnRoles_Refresh.Enabled = false;
                // Fast load is switched off again on both the normal path and the catch path.
                m_refDWCoreObject.ActivateFastLoad();
                ArrayList alstRoles = m_refDWCoreObject.GetRoles();
                // The status bar starts at 0 of the total before any node exists.
                this.SetStatusbar_Roles_CurrentCount (0, alstRoles.Count);
                this.m_refRolesListDocTree.RemoveAll();


                // Items use the normal window text colour only when the name filter matches
                // everything; with any narrower filter they are drawn in blue, so a filtered list
                // looks different from a full one.
                if (m_refRolesNameFilterControl.MatchAll)
                {
                    this.m_refRolesListViewTree.ItemFontColor = SystemColors.WindowText;
                }
                else
                {
                    this.m_refRolesListViewTree.ItemFontColor = Color.Blue;
                }

                // Update = false suspends repainting while nodes are added; it is set true only on
                // the iterations where a refresh is due.
                this.m_refRolesListDocTree.Update = false;

                // The current sort order is saved and sorting is switched off for the bulk insert;
                // the saved order is put back after the loop.
                QuaneRaControls.SortOrder sortingOrder = this.m_refRolesListDocTree.SortingOrder;
                this.m_refRolesListDocTree.SortingOrder = QuaneRaControls.SortOrder.None;

                for (int i = 0; i < alstRoles.Count; i++)
                {
                    CreateNode_RoleTree (alstRoles[i]);

                    // A refresh is due at every multiple of the update frequency and on the last
                    // item. For example, with 120 roles and a frequency of 50, refreshes happen at
                    // i = 0, 50, 100 and 119, showing 1, 51, 101 and 120 in the status bar.
                    if (i % this.SetTreeListUpdateFrequency(alstRoles.Count) == 0 || i == alstRoles.Count - 1)
                        this.m_refRolesListDocTree.Update = true;

                    if (this.m_refRolesListDocTree.Update)
                    {
                        this.SetStatusbar_Roles_CurrentCount (i + 1, alstRoles.Count);
                        // DoEvents processes pending window messages, so the tree repaints and
                        // input such as a click on the enabled stop button can be handled inside
                        // the loop.
                        Application.DoEvents();
                    }

                    // Reset after every iteration so painting stays suspended until the next
                    // refresh point.
                    this.m_refRolesListDocTree.Update = false;

                    if (this.m_StopLoading)
                    {
                        // Reports i + 1, which is the number of role nodes actually created,
                        // before leaving the loop early.
                        this.SetStatusbar_Roles_CurrentCount (i + 1, alstRoles.Count);
                        Application.DoEvents();
                        break;
                    }

                
                }

                // After a full pass the status bar shows total of total. After a stop, it keeps
                // the partial count set inside the loop.
                if (!this.m_StopLoading)
                {
                    this.SetStatusbar_Roles_CurrentCount (alstRoles.Count, alstRoles.Count);
                    Application.DoEvents();
                }

                // Toolbar states are worked out only after the nodes exist.
                this.SetToolbarButtonsState_Roles();
                m_refDWCoreObject.DeactivateFastLoad();
                // The saved sort order is restored and painting is turned back on, then the view
                // tree is redrawn once with all the new nodes.
                this.m_refRolesListDocTree.SortingOrder = sortingOrder;
                this.m_refRolesListDocTree.Update = true;
                this.m_refRolesListViewTree.Update();
            }
            catch (Exception err)
            {
                // Turns painting back on and ends fast load, so the tree is not left frozen after
                // a failure partway through the loop.
                this.m_refRolesListDocTree.Update = true;
                m_refDWCoreObject.DeactivateFastLoad();
                this.SetToolbarButtonsState_Roles();
                // Shows a localized warning together with the caught exception.
                this.ShowWarning(StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), err);
            }
            finally
            {
                this.tbtnRoles_StopLoading.Enabled = false;
                this.tbtnRoles_Refresh.Enabled = true;
                m_refSsoObjectFilterControl.Enabled = true;
                m_refRolesNameFilterControl.Enabled = true;
                this.IsLoading = false;
            }

          
        }


        /// <summary>
        /// Load all Permissions 
        /// </summary>
        private void LoadPermissions()
        {
            // Follows the same sequence as LoadRoles, but for the permissions tree and its toolbar
            // buttons; it disables and re-enables the same two filter controls.
            this.IsLoading = true;

            try
            {
                m_refSsoObjectFilterControl.Enabled = false;
                m_refRolesNameFilterControl.Enabled = false;
                this.tbarPermissions.Refresh();
                this.tbtnPermissions_StopLoading.Enabled = true;
                this.tbtnPermissions_Refresh.Enabled = false;
                m_refDWCoreObject.ActivateFastLoad();
                ArrayList alstPermissions = m_refDWCoreObject.GetPermissions();
                    
                this.m_refPermissionsListDocTree.RemoveAll();
                this.m_refPermissionsListDocTree.Update = false;
                QuaneRaControls.SortOrder sortingOrder = this.m_refPermissionsListDocTree.SortingOrder;
                this.m_refPermissionsListDocTree.SortingOrder = QuaneRaControls.SortOrder.None;

                for (int i = 0; i < alstPermissions.Count; i++)
                {
                    // Here the refresh flag is set before node i is created, so that refresh
                    // already includes node i. The last index always triggers a refresh, so after
                    // a full pass the status already reads total of total and no final update
                    // follows the loop.
                    if (i % this.SetTreeListUpdateFrequency(alstPermissions.Count) == 0 || i == alstPermissions.Count - 1)
                        this.m_refPermissionsListDocTree.Update = true;
                        
                    CreateNode_PermissionTree (alstPermissions[i] as Permission);

                    if (this.m_refPermissionsListDocTree.Update)
                    {
                        this.SetStatusbar_Permission_CurrentCount (i + 1, alstPermissions.Count);
                        Application.DoEvents();
                    }
                    this.m_refPermissionsListDocTree.Update = false;

                    // A stop exits without another status update, so the bar keeps the count from
                    // the last refresh. For example, with a frequency of 50 and a stop at i = 70,
                    // it still shows 51.
                    if (this.m_StopLoading)
                        break;
                }

                this.SetToolbarButtonsState_Permissions();
                m_refDWCoreObject.DeactivateFastLoad();
                this.m_refPermissionsListDocTree.SortingOrder = sortingOrder;
                this.m_refPermissionsListDocTree.Update = true;
                this.m_refPermissionsListViewTree.Update();
            }
            catch (Exception err)
            {
                m_refDWCoreObject.DeactivateFastLoad();
                this.m_refPermissionsListDocTree.Update = true;
                this.SetToolbarButtonsState_Permissions();
                this.ShowWarning(StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), err);
            }
            finally
            {
                this.tbtnPermissions_StopLoading.Enabled = false;
                this.tbtnPermissions_Refresh.Enabled = true;
                m_refSsoObjectFilterControl.Enabled = true;
                m_refRolesNameFilterControl.Enabled = true;
                this.IsLoading = false;
            }

          
        }




        /// <summary>
        /// Removes every "\n" and "\r" without inserting a separator, so "a\r\nb" becomes "ab" and
        /// multi-line text fits one column cell. sIn must not be null, because Replace is called on
        /// it directly.
        /// </summary>
        private string ReplaceLineFeedAndCarriageReturns (string sIn)
        {

            string sReturnValue = string.Empty;

            sReturnValue = sIn.Replace("\n", string.Empty);
            sReturnValue = sReturnValue.Replace("\r", string.Empty);

            return sReturnValue;

        }
                              


        /// <summary>
        /// AuthorizationObject
        /// </summary>
        private ITreeNode CreateNode_AuthObjectTree (AuthorizationObject ao)
        {
            ITreeNodeExt2 nodAuthObject = null;
            // With ranking shown, the node gets five columns: type, provider type, description, an
            // empty fourth column, and the preferred role in the fifth.
            if (m_ShowRoleRanking)
            {
                String strHelpRanking = m_refDWCoreObject.GetAuthorizationObjectPreferredRole(ao);

                nodAuthObject = (QuaneRaControls.ITreeNodeExt2)((QuaneRaControls.ITreeNodeExt2)this.m_refSsoObjectsListDocTree.RootNode).AddChild(ao.Name, new string[] {m_refDWCoreObject.GetAuthorizationObjectTypeDisplayName(ao), 
                                                                                                                                                          m_refDWCoreObject.GetAuthorizationObjectProviderTypeDisplayName(ao),
                                                                                                                                                          this.ReplaceLineFeedAndCarriageReturns (m_refDWCoreObject.GetAuthorizationObjectDescription(ao)),
                                                                                                                                                          string.Empty, strHelpRanking});

                // Column 5 becomes a combo box whose only item is the preferred role, which is
                // also the selected item.
                nodAuthObject.SetColumnType(5, QuaneRaControls.ColumnType.ComboBox);
                List<string> items = new List<string>();
                items.Add(strHelpRanking);
                nodAuthObject.SetComboItems(5, items);
                nodAuthObject.SetComboSelectedItem(5, strHelpRanking);
            }
            else
            {
                nodAuthObject = (QuaneRaControls.ITreeNodeExt2)((QuaneRaControls.ITreeNodeExt2)this.m_refSsoObjectsListDocTree.RootNode).AddChild(ao.Name, new string[] {m_refDWCoreObject.GetAuthorizationObjectTypeDisplayName(ao), 
                                                                                                                                                          m_refDWCoreObject.GetAuthorizationObjectProviderTypeDisplayName(ao),
                                                                                                                                                          this.ReplaceLineFeedAndCarriageReturns (m_refDWCoreObject.GetAuthorizationObjectDescription(ao)) });
            }
            ListViewNodeExtender.SetNodeIcon(nodAuthObject, m_refDWCoreObject.GetAuthorizationObjectImageIndex(ao));

            // UserData must be set before CreateNode_Roles runs. CreateNode_Role checks its
            // folder's parent's UserData and uses the multi-column role layout only when that
            // value is an AuthorizationObject.
            nodAuthObject.UserData = ao;

            // && binds tighter than ||, so with ranking shown every node is Regular. Otherwise,
            // static or initial objects are shown in Bold.
            if (ao.IsStatic == false && ao.IsInitial == false || m_ShowRoleRanking == true)
                nodAuthObject.ItemFontStyle = FontStyle.Regular;
            else
                nodAuthObject.ItemFontStyle = FontStyle.Bold;
            
            ArrayList alstRoles = m_refDWCoreObject.GetAuthorizationObjectRoles(ao);

            // The roles folder is the node's only child, and RefreshNode_AuthObjectTree finds it
            // at index 0. AuthObjTab = true gives role rows a fifth, empty column when ranking is
            // on, matching the combo column.
            CreateNode_Roles(nodAuthObject, alstRoles, m_ShowRoleRanking, true);

            return nodAuthObject;

        }


        /// <summary>
        /// update  AuthorizationObject node
        /// </summary>
        private void RefreshNode_AuthObjectTree (ITreeNodeExt2 nodAuthObject, AuthorizationObject ao)
        {

            // Reloads ao before its properties and roles are read, so the node reflects current
            // data.
            ao.Refresh(true);
            ArrayList alstRoles = m_refDWCoreObject.GetAuthorizationObjectRoles(ao);
            
            
            // Only the name and columns 1 to 3 are rewritten; the ranking columns, including the
            // combo, are left as they are.
            nodAuthObject.Text = ao.Name;
            nodAuthObject.SetColumnText(1, m_refDWCoreObject.GetAuthorizationObjectTypeDisplayName(ao));
            nodAuthObject.SetColumnText(2, m_refDWCoreObject.GetAuthorizationObjectProviderTypeDisplayName(ao));
            nodAuthObject.SetColumnText(3, this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetAuthorizationObjectDescription(ao)));
            nodAuthObject.UserData = ao;
            
            // Static or initial objects are Bold; on this path the ranking flag plays no part in
            // the choice.
            if (ao.IsStatic == false && ao.IsInitial == false)
                nodAuthObject.ItemFontStyle = FontStyle.Regular;
            else
                nodAuthObject.ItemFontStyle = FontStyle.Bold;

            
            
            ListViewNodeExtender.SetNodeIcon(nodAuthObject, m_refDWCoreObject.GetAuthorizationObjectImageIndex(ao));

                     
            ITreeNodeExt2 nodRoles = null;

            INodeCollection nodsChilds = nodAuthObject.GetChilds(1);

            // Takes the first child, which CreateNode_AuthObjectTree creates as the roles folder.
            nodRoles = nodsChilds[0] as ITreeNodeExt2;
            

            // Reconciles the role rows under that folder with the freshly fetched list.
            RefreshSubTree_Roles(nodRoles, alstRoles, this.m_refSsoObjectsListDocTree);

            
        }    



        /// <summary>
        /// create a new ROle node
        /// </summary>
        private ITreeNode CreateNode_RoleTree (object role)
        {

            // Reloads the role before its name, description and related lists are read.
            m_refDWCoreObject.RefreshRole(role);

            ITreeNodeExt2 nodRole = null;
            // With ranking, the role's ranking goes into a fourth column, after two empty columns
            // and the description.
            if (m_ShowRoleRanking)
                nodRole = (ITreeNodeExt2)((ITreeNodeExt2)this.m_refRolesListDocTree.RootNode).AddChild(m_refDWCoreObject.GetRoleName(role),
                                                                                        new string[] {String.Empty, String.Empty, this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetRoleDescription(role)), m_refDWCoreObject.GetRoleRanking(role)});
            else
                nodRole = (ITreeNodeExt2)((ITreeNodeExt2)this.m_refRolesListDocTree.RootNode).AddChild(m_refDWCoreObject.GetRoleName(role),
                                                                                        new string[] {String.Empty, String.Empty, this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetRoleDescription(role))});
            ListViewNodeExtender.SetNodeIcon(nodRole, SsoImages.Role);
            
            // The role node holds the role object itself; its two folder children hold
            // NodeTypesEnum values instead.
            nodRole.UserData = role;
            
            // role arrives as object and is cast to DataObjectBase; an object not derived from it
            // throws InvalidCastException. Static or initial roles are shown in Bold.
            if (((DataObjectBase)role).IsStatic == false && ((DataObjectBase)role).IsInitial == false)
                nodRole.ItemFontStyle = FontStyle.Regular;
            else
                nodRole.ItemFontStyle = FontStyle.Bold;

            
            // Both lists are fetched after RefreshRole, so they match the reloaded role.
            ArrayList alstAuthObjects = m_refDWCoreObject.GetRoleAuthorizationObjects(role);
            ArrayList alstPermissions = m_refDWCoreObject.GetRolePermissions(role);
            
            //create AuthObject list
            this.CreateNode_AuthObjects(nodRole, alstAuthObjects, m_ShowRoleRanking);

            //create Permission list
            this.CreateNode_Permissions(nodRole, alstPermissions, role, m_ShowRoleRanking);

            return nodRole;

        }



     
        /// <summary>
        /// update Role node
        /// </summary>
        private void RefreshNode_RoleTree (ITreeNodeExt2 nodRole, object role)
        {

            // Reloads the role first. Columns 1 to 3 are rewritten, but a ranking column 4 set at
            // creation is not updated here.
            m_refDWCoreObject.RefreshRole(role);
            nodRole.Text = m_refDWCoreObject.GetRoleName(role);
            nodRole.SetColumnText(1, String.Empty);
            nodRole.SetColumnText(2, String.Empty);
            nodRole.SetColumnText(3, this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetRoleDescription(role)));
            nodRole.UserData = role;
            
            if (((DataObjectBase)role).IsStatic == false && ((DataObjectBase)role).IsInitial == false)
                nodRole.ItemFontStyle = FontStyle.Regular;
            else
                nodRole.ItemFontStyle = FontStyle.Bold;


            // The two folders are found by their UserData tag, not by position, so their order
            // under the role does not matter.
            ITreeNodeExt2 nodAuthObjectsFolder = null;
            ITreeNodeExt2 nodPermissionsFolder = null;



            INodeCollection nodsChilds = nodRole.GetChilds(1);
            
            foreach(ITreeNodeExt2 itn in nodsChilds)
            {
                // Unboxes UserData to NodeTypesEnum, so every direct child of a role node must
                // carry such a value. Tags other than AuthObjects and Permissions are ignored, and
                // a folder that is not found stays null.
                switch((NodeTypesEnum)itn.UserData)
                {
                    case NodeTypesEnum.AuthObjects:
                        nodAuthObjectsFolder = itn;
                        break;

                    case NodeTypesEnum.Permissions:
                        nodPermissionsFolder = itn;
                        break;
                }

            }


            // The lists are fetched after RefreshRole has run, so they reflect the reloaded role.
            ArrayList alstAuthObjects = m_refDWCoreObject.GetRoleAuthorizationObjects(role);
            ArrayList alstPermissions = m_refDWCoreObject.GetRolePermissions(role);

            //update authobject 
            RefreshSubTree_AuthObjects (nodAuthObjectsFolder, alstAuthObjects, this.m_refRolesListDocTree);
            
            //update permissions
            RefreshSubTree_Permissions (nodPermissionsFolder, alstPermissions, role, this.m_refRolesListDocTree);
        }




        /// <summary>
        /// create a new Permission node
        /// </summary>
        private ITreeNodeExt2 CreateNode_PermissionTree (Permission p)
        {
            
            // The roles are fetched before the node is added; the node has one column, the
            // description with line breaks removed.
            ArrayList alstRoles = m_refDWCoreObject.GetPermissionRoles(p);
                        
            ITreeNodeExt2 nodPermission = (ITreeNodeExt2)((ITreeNodeExt2)this.m_refPermissionsListDocTree.RootNode).AddChild(m_refDWCoreObject.GetPermissionName(p),
                                                                                                                                        new string[] {this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetPermissionDescription(p))});
            ListViewNodeExtender.SetNodeIcon (nodPermission, SsoImages.Permission);
            
            // UserData is set before CreateNode_Roles, so role rows see a Permission rather than
            // an AuthorizationObject above their folder and get the one-column layout.
            nodPermission.UserData = p;

            // Ranking and AuthObjTab are both false; since the grandparent is not an
            // AuthorizationObject, CreateNode_Role would use one column anyway.
            CreateNode_Roles(nodPermission, alstRoles, false, false);

            return nodPermission;
        }



 
        /// <summary>
        /// update permission node
        /// </summary>
        private void RefreshNode_PermissionTree (ITreeNodeExt2 nodPermission, Permission p)
        {

            // Reloads p before its name, description and roles are read.
            p.Refresh(true);
            ArrayList alstRoles = m_refDWCoreObject.GetPermissionRoles(p);
                        
            nodPermission.Text = m_refDWCoreObject.GetPermissionName(p);
            nodPermission.SetColumnText(1, this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetPermissionDescription(p)));
            nodPermission.UserData = p;
            
            ITreeNodeExt2 nodRolesFolder = null;
            
            INodeCollection nodsChilds = nodPermission.GetChilds(1);

            // The roles folder is the only child CreateNode_PermissionTree creates, so it is taken
            // at index 0.
            nodRolesFolder = nodsChilds[0] as ITreeNodeExt2;
            
            RefreshSubTree_Roles (nodRolesFolder, alstRoles, m_refPermissionsListDocTree);


        }


        #region Roles Node
        
        /// <summary>
        /// Create List of role nodes
        /// </summary>
        private ITreeNodeExt2 CreateNode_Roles (ITreeNodeExt2 nodParent, ArrayList alstRoles, bool showRoleRanking, bool AuthObjTab)
        {

            // Adds the folder with the core object's display name, line breaks removed. Its
            // UserData is NodeTypesEnum.Roles, and the folder is returned to the caller.
            ITreeNodeExt2 nodRoles = (ITreeNodeExt2) nodParent.AddChild(ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetRolesFolderNodeDisplayName()));
            
            ListViewNodeExtender.SetNodeIcon(nodRoles, SsoImages.Folder);
            nodRoles.UserData = NodeTypesEnum.Roles;

            foreach (object objRole in alstRoles)
                CreateNode_Role (nodRoles, objRole, showRoleRanking, AuthObjTab);

            return nodRoles;

        }


        /// <summary>
        /// update all sub role nodes
        /// </summary>
        private void RefreshSubTree_Roles (ITreeNodeExt2 nodRoles, ArrayList alstRoles, ListDocTree docTree)
        {

            // Matches existing role rows to alstRoles by position, not by identity. For example,
            // with 2 nodes and 4 roles, rows 0 and 1 are rewritten and rows 2 and 3 are added;
            // with 5 nodes and 3 roles, rows 0 to 2 are rewritten and rows 4 and 3 are removed.
            INodeCollection nodsRoles = nodRoles.GetChilds(true);

            int rolesCount = nodsRoles.Count;

            for (int i = 0; i < alstRoles.Count; i++)
            {
                if (i < rolesCount)
                    RefreshNode_Role((ITreeNodeExt2) nodsRoles[i], alstRoles[i]);
                else
                    CreateNode_Role(nodRoles, alstRoles[i], this.m_ShowRoleRanking, true);
            }


            if (rolesCount > alstRoles.Count)
            {
                // Removes from the highest index down, so each index still names the node it named
                // before removal began.
                for (int i = rolesCount - 1; i >= alstRoles.Count; i--)
                    docTree.RemoveNode(((ITreeNodeExt2) nodsRoles[i]).ID, true);    
            }

            

        }
        
        

        /// <summary>
        /// create individual role mode
        /// </summary>
        private void CreateNode_Role (ITreeNodeExt2 nodParent, object role, bool showRoleRanking, bool AuthObjTab)
        {

            string name = m_refDWCoreObject.GetRoleName(role);
            string description = this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetRoleDescription(role));
            
            ITreeNodeExt2 nodRole = null;

            // nodParent must have a parent node. Under an AuthorizationObject, role rows get 3, 4
            // or 5 columns depending on ranking and AuthObjTab; under anything else they get one
            // description column.
            if ((nodParent.Parent as ITreeNode).UserData is AuthorizationObject)
            {
            
                if (showRoleRanking)
                {
                    String Ranking = m_refDWCoreObject.GetRoleRanking(role);
                if (AuthObjTab)
                    nodRole = (ITreeNodeExt2)nodParent.AddChild (name, new string[] {String.Empty, String.Empty, description, Ranking, string.Empty});
                else
                    nodRole = (ITreeNodeExt2)nodParent.AddChild (name, new string[] {String.Empty, String.Empty, description, Ranking});
                }
                else
                {
                    nodRole = (ITreeNodeExt2)nodParent.AddChild (name, new string[] {String.Empty, String.Empty, description});
                }
            }
            else
            {
                nodRole = (ITreeNodeExt2)nodParent.AddChild (name, new string[] {description});
            }
            // The role object is stored on the row so RefreshNode_Role and other code can read it
            // back.
            nodRole.UserData = role;
            ListViewNodeExtender.SetNodeIcon (nodRole, SsoImages.Role);

        }


        /// <summary>
        /// update individual role mode
        /// </summary>
        private void RefreshNode_Role (ITreeNodeExt2 nodRole, object role)
        {

            // Reloads the role before its name, description and ranking are read.
            m_refDWCoreObject.RefreshRole(role);

            nodRole.Text = m_refDWCoreObject.GetRoleName(role);

            String strHelpDescription = this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetRoleDescription(role));
            
            // The column count tells which layout CreateNode_Role used: 3 for no ranking, 4 for
            // ranking, 5 for ranking on the SSO-object tab (its fifth column is left as it is), 1
            // for the permission tree.
            if (nodRole.ColumnCount == 3)
            {
                nodRole.SetColumnText(1, String.Empty);
                nodRole.SetColumnText(2, String.Empty);
                nodRole.SetColumnText(3, strHelpDescription);
            }
            else if (nodRole.ColumnCount == 4 || nodRole.ColumnCount == 5)
            {
                nodRole.SetColumnText(1, String.Empty);
                nodRole.SetColumnText(2, String.Empty);
                nodRole.SetColumnText(3, strHelpDescription);
                nodRole.SetColumnText(4, m_refDWCoreObject.GetRoleRanking(role));
            }
            else
                nodRole.SetColumnText(1, strHelpDescription);


            
            nodRole.UserData = role;
            ListViewNodeExtender.SetNodeIcon(nodRole, SsoImages.Role);
        }


        #endregion


        #region AuthObject Node
        
        /// <summary>
        /// create list of AuthObjects
        /// </summary>
        private ITreeNodeExt2 CreateNode_AuthObjects (ITreeNodeExt2 nodParent, ArrayList alstAuthObjects, bool showRoleRanking)
        {

            // The folder caption comes from the string resources; its UserData tag lets
            // RefreshNode_RoleTree find it among the role's children.
            ITreeNodeExt2 nodAuthObjects = (ITreeNodeExt2) nodParent.AddChild(StringResource.Singleton.GetString("Cap_SsoObjectAssignment"));
            
            ListViewNodeExtender.SetNodeIcon(nodAuthObjects, SsoImages.Folder);
            nodAuthObjects.UserData = NodeTypesEnum.AuthObjects;

            // Refreshes the root's authorization-object collection once, before any child node is
            // built.
            this.m_refDWCoreObject.m_refDWCoreRoot.AuthorizationObjects.Refresh(true);
            int count = 0;
            Boolean isvalid = true;
            foreach (AuthorizationObject ao in alstAuthObjects)
            {
                // A stop request leaves the folder partly filled, and the folder is still
                // returned.
                if (m_StopLoading) break;
                isvalid = true;
                // Static objects are skipped unless ShowSystemUser is set.
                if (ao.IsStatic && (!this.ShowSystemUser))
                {
                    isvalid = false;
                }
                    
                if (isvalid)
                    {
                        CreateNode_AuthObject(nodAuthObjects, ao, showRoleRanking);
                        // count advances only for added nodes, so skipped static objects do not
                        // shift the refresh points. Messages are pumped after every added node.
                        if (count % this.SetTreeListUpdateFrequency(alstAuthObjects.Count) == 0) 
                        this.m_refSsoObjectsListDocTree.Update = true;
                        Application.DoEvents();
                        count++;
                }

            }
            return nodAuthObjects;

        }


        /// <summary>
        /// update AuthObject-List node
        /// </summary>
        private void RefreshSubTree_AuthObjects (ITreeNodeExt2 nodAuthObjects, ArrayList alstAuthObjects, ListDocTree docTree)
        {

            // Uses the same positional reconcile as RefreshSubTree_Roles. Here every entry in
            // alstAuthObjects gets a node, and there is no static filter or stop check.
            this.m_refDWCoreObject.m_refDWCoreRoot.AuthorizationObjects.Refresh(true);
            INodeCollection nodsAuthObjects = nodAuthObjects.GetChilds(true);

            int authObjectsCount = nodsAuthObjects.Count;
            
            for (int i = 0; i < alstAuthObjects.Count; i++)
            {
                if (i < authObjectsCount)
                    RefreshNode_AuthObject ((ITreeNodeExt2) nodsAuthObjects[i], alstAuthObjects[i] as AuthorizationObject );
                else
                    CreateNode_AuthObject(nodAuthObjects, (alstAuthObjects[i] as AuthorizationObject), this.m_ShowRoleRanking);
            }

            if (authObjectsCount > alstAuthObjects.Count)
            {
                for (int i = authObjectsCount - 1; i >= alstAuthObjects.Count; i--)
                    docTree.RemoveNode(((ITreeNodeExt2) nodsAuthObjects[i]).ID, true);    
            }


        }
        
        
        /// <summary>
        /// create a new AuthObject node
        /// </summary>
        private void CreateNode_AuthObject (ITreeNodeExt2 nodParent, AuthorizationObject ao, bool showRoleRanking)
        {

            ITreeNodeExt2 nodAuthObject = null;
            // With ranking, an empty fourth column is added, so the row has as many columns as a
            // ranked role row in the roles tree.
            if (showRoleRanking)
                nodAuthObject = (ITreeNodeExt2) nodParent.AddChild(ao.Name, new string[] {m_refDWCoreObject.GetAuthorizationObjectTypeDisplayName(ao), 
                                                                                      m_refDWCoreObject.GetAuthorizationObjectProviderTypeDisplayName(ao),
                                                                                      this.ReplaceLineFeedAndCarriageReturns (m_refDWCoreObject.GetAuthorizationObjectDescription(ao)), String.Empty});
            else
                nodAuthObject = (ITreeNodeExt2) nodParent.AddChild(ao.Name, new string[] {m_refDWCoreObject.GetAuthorizationObjectTypeDisplayName(ao), 
                                                                                      m_refDWCoreObject.GetAuthorizationObjectProviderTypeDisplayName(ao),
                                                                                      this.ReplaceLineFeedAndCarriageReturns (m_refDWCoreObject.GetAuthorizationObjectDescription(ao))});
            
            nodAuthObject.UserData = ao;
            ListViewNodeExtender.SetNodeIcon(nodAuthObject, m_refDWCoreObject.GetAuthorizationObjectImageIndex(ao));

        }


        /// <summary>
        /// update AuthObject node
        /// </summary>
        private void RefreshNode_AuthObject (ITreeNodeExt2 nodAuthObject, AuthorizationObject ao)
        {

            // Only the name and columns 1 to 3 are rewritten, and ao is not reloaded here; an
            // empty fourth column is left as it is.
            nodAuthObject.Text = ao.Name;
            nodAuthObject.SetColumnText(1, m_refDWCoreObject.GetAuthorizationObjectTypeDisplayName(ao));
            nodAuthObject.SetColumnText(2, m_refDWCoreObject.GetAuthorizationObjectProviderTypeDisplayName(ao));
            nodAuthObject.SetColumnText(3, this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetAuthorizationObjectDescription(ao)));
            nodAuthObject.UserData = ao;
            ListViewNodeExtender.SetNodeIcon(nodAuthObject, m_refDWCoreObject.GetAuthorizationObjectImageIndex(ao));
        }


        #endregion
                     


        #region Permissions Node
        
        /// <summary>
        /// create list of Permissions
        /// </summary>
        private ITreeNodeExt2 CreateNode_Permissions (ITreeNodeExt2 nodParent, ArrayList alstPermissions, object objrole, bool showRoleRanking)
        {

            // The folder is tagged NodeTypesEnum.Permissions. The foreach casts each entry to
            // Permission, so an entry of another type throws InvalidCastException.
            ITreeNodeExt2 nodPermissions = (ITreeNodeExt2) nodParent.AddChild(m_refDWCoreObject.GetPermissionsFolderNodeDisplayName());
            
            ListViewNodeExtender.SetNodeIcon(nodPermissions, SsoImages.Folder);
            nodPermissions.UserData = NodeTypesEnum.Permissions;

            foreach (Permission permission in alstPermissions)
            {
                CreateNode_Permission(nodPermissions, permission, objrole, showRoleRanking);
            }

            return nodPermissions;

        }


        /// <summary>
        /// update Permission-List node
        /// </summary>
        private void RefreshSubTree_Permissions (ITreeNodeExt2 nodPermissions, ArrayList alstPermissions, object objrole, ListDocTree docTree)
        {

            // Uses the same positional reconcile as RefreshSubTree_Roles; objrole is passed on so
            // each row's icon reflects that role.
            INodeCollection nodsPermission = nodPermissions.GetChilds(true);

            int permissionsCount = nodsPermission.Count;

            for (int i = 0; i < alstPermissions.Count; i++)
            {
                if (i < permissionsCount)
                    RefreshNode_Permission((ITreeNodeExt2) nodsPermission[i], (alstPermissions[i] as Permission), objrole);
                else
                    CreateNode_Permission(nodPermissions, (alstPermissions[i] as Permission), objrole, false);
            }

            if (permissionsCount > alstPermissions.Count)
            {
                for (int i = permissionsCount - 1; i >= alstPermissions.Count; i--)
                    docTree.RemoveNode(((ITreeNodeExt2) nodsPermission[i]).ID, true);    
            }


        }
                
      
        /// <summary>
        /// create a new Permission node
        /// </summary>
        private void CreateNode_Permission (ITreeNodeExt2 nodParent, Permission permission, object objrole, bool showRoleRanking)
        {

            ITreeNodeExt2 nodPermission = null;
            if (showRoleRanking)
                nodPermission = (ITreeNodeExt2) nodParent.AddChild(m_refDWCoreObject.GetPermissionName(permission), new string[] {String.Empty, String.Empty, this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetPermissionDescription(permission)), String.Empty});
            else
                nodPermission = (ITreeNodeExt2) nodParent.AddChild(m_refDWCoreObject.GetPermissionName(permission), new string[] {String.Empty, String.Empty, this.ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetPermissionDescription(permission))});
            
            nodPermission.UserData = permission;
            // The icon depends on the role the folder belongs to: a permission that is conditional
            // for objrole gets the conditional-permission icon.
            if (m_refDWCoreObject.IsPermissionConditional(objrole, permission))
                ListViewNodeExtender.SetNodeIcon (nodPermission, SsoImages.ConditionalPermission);
            else
                ListViewNodeExtender.SetNodeIcon (nodPermission, SsoImages.Permission);
        }


        #endregion

     
      

      
        #endregion



    }
}
