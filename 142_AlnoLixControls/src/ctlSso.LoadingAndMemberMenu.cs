/*
 * Keeps three list trees (members, groups, roles) in step with data fetched through
 * m_refDWCoreTreeWrapper, and handles the actions of the member context menu. The RefreshNode_*
 * methods reconcile a parent node's children against a list: children with a matching ID are
 * refreshed in place, list items with no matching child get a new node, and children whose ID is
 * no longer in the list are removed through the ListDocTree. The Load* methods disable both filter
 * controls, swap the stop and refresh buttons, and switch the wrapper into fast-load mode. They
 * then clear and refill a list with drawing suspended and sorting off, and restore both
 * afterwards; m_StopLoading can end a load early. The member actions run between SetClientBusy and
 * SetClientReady and report failures through LOG and ShowWarning.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalneZa.Repository.SsoApi;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Tree;
using QuaneRaControls;
using QuateTo.Resources;
using WinForms = global::System.Windows.Forms;

namespace AlnoLix.Controls
{
	public partial class ctlSso : System.Windows.Forms.UserControl, ISsoProviderHelp
	{
		#region Member Szenarien

		/// <summary>
		/// Reconciles in two passes and compares every child with every list item. Each child's
		/// UserData must be an SsoManualGroup, or the cast yields null and reading ID throws.
		/// Example: children with IDs {1,2} and a list {2,3}: node 2 is refreshed, a node for 3 is
		/// created, then node 1 is removed.
		/// </summary>
		private void RefreshNode_ManualGroups(ITreeNodeExt2 nodManualGroups, ArrayList alstToBeAssignedRoles, ListDocTree docTree)
		{
			bool blnCreateNewNode = true;
			INodeCollection nodesManualGroups = nodManualGroups.GetChilds(true);

			//Hinzufügen von in der Rollentabelle vorhandenen Roles im Nodebaum
			foreach (SsoManualGroup refManualGroup in alstToBeAssignedRoles)
			{
				// Reset for each list item; it stays true only if no existing child carries the
				// same ID.
				blnCreateNewNode = true;

				foreach (ITreeNodeExt2 nodManualGroup in nodesManualGroups)
				{
					// IDs are compared as text with ignoreCase true, so IDs whose string forms
					// differ only in letter case still match.
					if (String.Compare((refManualGroup.ID).ToString(),
						((nodManualGroup.UserData as SsoManualGroup).ID).ToString(), true) == 0)
					{
						this.RefreshNode_ManualGroup(nodManualGroup);
						blnCreateNewNode = false;
						break;
					}
				}

				if (blnCreateNewNode == true)
				{
					CreateNode_SsoGroup(nodManualGroups, refManualGroup);
				}
			}

			//Löschen von Nodes die nicht mehr in der _alstToBeAssignedRoles
			nodesManualGroups = nodManualGroups.GetChilds(true);

			{
				// Children are read again after the creation pass, so new nodes are included; they
				// always match and are kept. Nodes to drop are collected first and removed
				// afterwards, so the collection is not changed while it is being enumerated.
				ArrayList alstNodesToRemove = new ArrayList();

				{
					foreach (ITreeNodeExt2 nodRole in nodesManualGroups)
					{
						blnCreateNewNode = true;

						foreach (SsoManualGroup refManualGroup in alstToBeAssignedRoles)
						{
							if (String.Compare((refManualGroup.ID).ToString(),
								((nodRole.UserData as SsoManualGroup).ID).ToString(), true) == 0)
							{
								blnCreateNewNode = false;
								break;
							}
						}

						if (blnCreateNewNode == true)
						{
							alstNodesToRemove.Add(nodRole);
						}
					}

					foreach (ITreeNodeExt2 nodeToRemove in alstNodesToRemove)
					{
						docTree.RemoveNode(nodeToRemove.ID, true);
					}
				}
			}
		}

		/// <summary>
		/// The node text becomes the group name. Column 3 gets the description, with null treated
		/// as an empty string and the text passed through ReplaceLineFeedAndCarriageReturns first.
		/// </summary>
		private void RefreshNode_ManualGroup(ITreeNodeExt2 nodManualGroup)
		{
			// Name
			nodManualGroup.Text =
				(nodManualGroup.UserData as SsoManualGroup).Name;

			// Description
			string strDescription = string.Empty;
			{
				if ((nodManualGroup.UserData as SsoManualGroup).Description != null)
				{
					strDescription = (nodManualGroup.UserData as SsoManualGroup).Description;
				}
			}
			nodManualGroup.SetColumnText(3, ReplaceLineFeedAndCarriageReturns(strDescription));
		}

		#endregion //Member Szenarien

		#region Role Szenarien

		/// <summary>
		/// Same two-pass reconciliation as RefreshNode_ManualGroups, for children whose UserData is
		/// an SsoRole; matches go to RefreshNode_Role and new items to CreateNode_SsoRole.
		/// </summary>
		private void RefreshNode_Roles(ITreeNodeExt2 nodRoles, ArrayList alstToBeAssignedRoles, ListDocTree docTree)
		{
			bool blnCreateNewNode = true;
			INodeCollection nodesRoles = nodRoles.GetChilds(true);

			//Hinzufügen von in der Rollentabelle vorhandenen Roles im Nodebaum
			foreach (SsoRole refRole in alstToBeAssignedRoles)
			{
				blnCreateNewNode = true;

				foreach (ITreeNodeExt2 nodRole in nodesRoles)
				{
					if (String.Compare((refRole.ID).ToString(),
						((nodRole.UserData as SsoRole).ID).ToString(), true) == 0)
					{
						this.RefreshNode_Role(nodRole);
						blnCreateNewNode = false;
						break;
					}
				}

				if (blnCreateNewNode == true)
				{
					CreateNode_SsoRole(nodRoles, refRole);
				}
			}

			//Löschen von Nodes die nicht mehr in der _alstToBeAssignedRoles
			nodesRoles = nodRoles.GetChilds(true);

			{
				// Collected first, then removed, so the child collection is not modified during
				// enumeration.
				ArrayList alstNodesToRemove = new ArrayList();

				{
					foreach (ITreeNodeExt2 nodRole in nodesRoles)
					{
						blnCreateNewNode = true;

						foreach (SsoRole refRole in alstToBeAssignedRoles)
						{
							if (String.Compare((refRole.ID).ToString(),
								((nodRole.UserData as SsoRole).ID).ToString(), true) == 0)
							{
								blnCreateNewNode = false;
								break;
							}
						}

						if (blnCreateNewNode == true)
						{
							alstNodesToRemove.Add(nodRole);
						}
					}

					foreach (ITreeNodeExt2 nodeToRemove in alstNodesToRemove)
					{
						docTree.RemoveNode(nodeToRemove.ID, true);
					}
				}
			}
		}
		/// <summary>
		/// Role counterpart of RefreshNode_ManualGroup: name into the node text, description (null
		/// as empty) into column 3.
		/// </summary>
		private void RefreshNode_Role(ITreeNodeExt2 roleNode)
		{
			// Name
			roleNode.Text =
				(roleNode.UserData as SsoRole).Name;

			// Description
			string strDescription = string.Empty;
			{
				if ((roleNode.UserData as SsoRole).Description != null)
				{
					strDescription = (roleNode.UserData as SsoRole).Description;
				}
			}
			roleNode.SetColumnText(3, ReplaceLineFeedAndCarriageReturns(strDescription));
		}

		#endregion //Role Szenarien

		#region SsoObject Szenarien

		/// <summary>
		/// Same reconciliation for SsoObject members. Each matched node goes through
		/// RefreshNode_Member, which calls GetDBDate, so refreshing n existing members calls it n
		/// times.
		/// </summary>
		private void RefreshNode_Members(ITreeNodeExt2 nodMembers, ArrayList alstToBeAssignedMembers, ListDocTree docTree)
		{
			bool blnCreateNewNode = true;
			INodeCollection nodesMembers = nodMembers.GetChilds(true);

			//Hinzufügen von in der Rollentabelle vorhandenen Roles im Nodebaum
			foreach (SsoObject refSsoObject in alstToBeAssignedMembers)
			{
				blnCreateNewNode = true;

				foreach (ITreeNodeExt2 nodMember in nodesMembers)
				{
					if (String.Compare((refSsoObject.ID).ToString(),
						((nodMember.UserData as SsoObject).ID).ToString(), true) == 0)
					{
						this.RefreshNode_Member(nodMember);
						blnCreateNewNode = false;
						break;
					}
				}

				if (blnCreateNewNode == true)
				{
					CreateNode_SsoMember(nodMembers, refSsoObject);
				}
			}

			//Löschen von Nodes die nicht mehr in der _alstToBeAssignedRoles
			nodesMembers = nodMembers.GetChilds(true);

			{
				ArrayList alstNodesToRemove = new ArrayList();

				{
					foreach (ITreeNodeExt2 nodMember in nodesMembers)
					{
						blnCreateNewNode = true;

						foreach (SsoObject refSsoObject in alstToBeAssignedMembers)
						{
							if (String.Compare((refSsoObject.ID).ToString(),
								((nodMember.UserData as SsoObject).ID).ToString(), true) == 0)
							{
								blnCreateNewNode = false;
								break;
							}
						}

						if (blnCreateNewNode == true)
						{
							alstNodesToRemove.Add(nodMember);
						}
					}

					foreach (ITreeNodeExt2 nodeToRemove in alstNodesToRemove)
					{
						docTree.RemoveNode(nodeToRemove.ID, true);
					}
				}
			}
		}

		/// <summary>
		/// Besides name and description, this writes an active or disabled status text into column
		/// 4.
		/// </summary>
		private void RefreshNode_Member(ITreeNodeExt2 memberNode)
		{
			// Name
			memberNode.Text =
				(memberNode.UserData as SsoObject).Name;

			// Description
			string strDescription = string.Empty;
			if ((memberNode.UserData as SsoObject).Description != null)
			{
				strDescription = (memberNode.UserData as SsoObject).Description;
			}
			memberNode.SetColumnText(3, ReplaceLineFeedAndCarriageReturns(strDescription));

			// enabled
			GetDBDate();

			// GetDBDate is called just before, and IsEnabled decides the status from the member
			// and the m_DBDate field.
			bool blnEnabled = IsEnabled(memberNode.UserData as SsoObject, m_DBDate);

			if (blnEnabled)
			{
				memberNode.SetColumnText(4, AlnoLix.Resource.StringResource.Singleton.GetString("Msg_UserStatus_Active"));
			}
			else
			{
				memberNode.SetColumnText(4, AlnoLix.Resource.StringResource.Singleton.GetString("Msg_UserStatus_Disabled"));
			}
		}

		#endregion //SsoObject Szenarien

		#region Methods

		/// <summary>
		/// Refills the members list from GetSsoObjects. The out count is not read;
		/// alstSsoObjects.Count drives the loop and the status bar. forceTansfer is stored in
		/// m_TransferAuthorizationObjects inside finally, so TransferAuthorizationObjects runs
		/// after a full load, a stopped load and a failed load.
		/// </summary>
		private void LoadSsoObjects(Boolean forceTansfer)
		{

			#region local declaration

			// Decides per object whether a node is created for it.
			Boolean blnUserListContainsData = true;

			#endregion //local declaration

			try
			{
				#region UI refrehsing

				this.tbarMembers.Refresh();

				this.m_refMembersFilterControl.Enabled = false;
				this.m_refGroupsFilterControl.Enabled = false;

				this.tbtnMembers_StopLoading.Enabled = true;
				this.tbtnMembers_Refresh.Enabled = false;
				this.RefreshToolbars();

				#endregion //UI refrehsing

				// Fast-load mode is switched off again both after the normal path and in the catch
				// block.
				this.m_refDWCoreTreeWrapper.ActivateMembersFastLoad();


				int intSsoObjectCount;

				ArrayList alstSsoObjects = 
					this.m_refDWCoreTreeWrapper.GetSsoObjects(out intSsoObjectCount);

				// The status bar starts at 0 of the total before any node exists.
				this.SetStatusbar_SsoObjects_CurrentCount(0, alstSsoObjects.Count);

				// The old nodes are removed first, then drawing is suspended for the bulk insert.
				this.m_refMembersListDocTree.RemoveAll();
				this.m_refMembersListDocTree.Update = false;

				// The current sort order is saved and sorting is turned off while inserting, then
				// restored after the loop.
				QuaneRaControls.SortOrder SortingOrder = this.m_refMembersListDocTree.SortingOrder;
				this.m_refMembersListDocTree.SortingOrder = QuaneRaControls.SortOrder.None;

				// With MatchAll false the items are drawn in blue, otherwise in the system window
				// text color.
				if (this.m_refMembersFilterControl.MatchAll == true)
				{
					this.m_refMembersListViewTree.ItemFontColor = System.Drawing.SystemColors.WindowText;
				}
				else
				{
					this.m_refMembersListViewTree.ItemFontColor = System.Drawing.Color.Blue;
				}

				#region Hinzufügen der SsoObject

				for (int i = 0; i < alstSsoObjects.Count; i++)
				{
					blnUserListContainsData = true;
					// Static objects get no node unless ShowSystemUser is true; skipped objects
					// still advance i and still check the stop flag.
					if ((alstSsoObjects[i] as SsoObject).IsStatic && ShowSystemUser == false)
					{
						blnUserListContainsData = false;
					}
					#region Hinzufügen der Node in Liste
					if (blnUserListContainsData == true)
					{
						// Drawing is re-enabled only on every Nth item, N from
						// SetTreeListUpdateFrequency(total), and on the last item. Example: if
						// that returns 50 for 1000 objects, the tree redraws at i = 0, 50, …, 950
						// and 999, and the status bar shows 1, 51, … of 1000.
						if (i % SetTreeListUpdateFrequency(alstSsoObjects.Count) == 0 || i == alstSsoObjects.Count - 1)
						{
							this.m_refMembersListDocTree.Update = true;
						}

						this.CreateNode_ObjectTree(alstSsoObjects[i] as SsoObject);


						if (this.m_refMembersListDocTree.Update == true)
						{
							this.SetStatusbar_SsoObjects_CurrentCount(i + 1, alstSsoObjects.Count);
							// DoEvents processes pending UI messages here, which is how a click on
							// the stop button can set m_StopLoading while the loop runs.
							Application.DoEvents();
						}

						this.m_refMembersListDocTree.Update = false;
					}
					#endregion //Hinzufügen der Node in Liste

					#region checks if loading should be interruped
					// Checked after every object, shown or skipped; the flag is not reset in this
					// method.
					if (this.m_StopLoading == true)
					{
						break;
					}
					#endregion //checks if loading should be interruped
				}

				#endregion //Hinzufügen der SsoObject

				#region rebuild the Selection

				// Selection-dependent state is rebuilt once the list is filled.
				this.MembersSelectionChange();

				#endregion //rebuild the Selection

				this.m_refDWCoreTreeWrapper.DeactivateFastLoad();
				// Sorting is restored only after all inserts, then drawing is re-enabled and the
				// view repainted.
				this.m_refMembersListDocTree.SortingOrder = SortingOrder;
				this.m_refMembersListDocTree.Update = true;

				this.m_refMembersListViewTree.Update();
			}
			catch (Exception e)
			{
				// On failure, drawing is re-enabled and fast-load is switched off before the error
				// is logged and shown.
				this.m_refMembersListDocTree.Update = true;
				this.m_refDWCoreTreeWrapper.DeactivateFastLoad();

				LOG.WriteError(e);
				ShowWarning(
					StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), e);
			}
			finally
			{
				m_TransferAuthorizationObjects = forceTansfer;
				this.TransferAuthorizationObjects();
				this.tbtnMembers_StopLoading.Enabled = false;
				this.tbtnMembers_Refresh.Enabled = true;

				this.m_refMembersFilterControl.Enabled = true;
				this.m_refGroupsFilterControl.Enabled = true;
			}
		}

		/// <summary>
		/// Same load pattern as LoadSsoObjects for SsoManualGroup items, with no filtering of
		/// static entries and no authorization transfer; intgroupsCount is not read.
		/// </summary>
		internal void LoadGroups()
		{
			try
			{
				#region UI refrehsing

				this.tbarGroups.Refresh();

				this.m_refMembersFilterControl.Enabled = false;
				this.m_refGroupsFilterControl.Enabled = false;

				this.tbtnGroups_StopLoading.Enabled = true;
				this.tbtnGroups_Refresh.Enabled = false;

				#endregion //UI refrehsing

				this.m_refDWCoreTreeWrapper.ActivateGroupsFastLoad();

				int intgroupsCount;

				ArrayList refGroups = 
					this.m_refDWCoreTreeWrapper.GetGroups(out intgroupsCount);

				this.SetStatusbar_Groups_CurrentCount(0, refGroups.Count);


				#region Befüllen der ListBox für Gruppen

				//ListViewTree
				this.m_refGroupsListDocTree.RemoveAll();
				this.m_refGroupsListDocTree.Update = false;

				QuaneRaControls.SortOrder SortingOrder = this.m_refGroupsListDocTree.SortingOrder;
				this.m_refGroupsListDocTree.SortingOrder = QuaneRaControls.SortOrder.None;

				if (this.m_refGroupsFilterControl.MatchAll == true)
				{
					this.m_refGroupsListViewTree.ItemFontColor = System.Drawing.SystemColors.WindowText;
				}
				else
				{
					this.m_refGroupsListViewTree.ItemFontColor = System.Drawing.Color.Blue;
				}

				for (int i = 0; i < refGroups.Count; i++)
				{
					// Same throttling as the members load: redraw, status bar and DoEvents only on
					// every Nth group and on the last one.
					if (i % SetTreeListUpdateFrequency(refGroups.Count) == 0 || i == refGroups.Count - 1)
					{
						this.m_refGroupsListDocTree.Update = true;
					}

					this.CreateNode_GroupTree((refGroups[i] as SsoManualGroup));

					if (this.m_refGroupsListDocTree.Update == true)
					{
						this.SetStatusbar_Groups_CurrentCount(i + 1, refGroups.Count);
						Application.DoEvents();
					}

					this.m_refGroupsListDocTree.Update = false;

					// Checked after each group, so a stop keeps the groups added so far.
					if (this.m_StopLoading == true)
					{
						break;
					}
				}
				#endregion // ENDE: Befüllen der ListBox für Gruppen

				this.GroupsSelectionChange();
				this.m_refDWCoreTreeWrapper.DeactivateFastLoad();

				this.m_refGroupsListDocTree.SortingOrder = SortingOrder;
				this.m_refGroupsListDocTree.Update = true;

				this.m_refGroupsListViewTree.Update();
			}
			catch (Exception e)
			{
				this.m_refGroupsListDocTree.Update = true;
				this.m_refDWCoreTreeWrapper.DeactivateFastLoad();

				LOG.WriteError(e);
				ShowWarning(
					StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), e);
			}
			finally
			{
				this.tbtnGroups_StopLoading.Enabled = false;
				this.tbtnGroups_Refresh.Enabled = true;

				this.m_refMembersFilterControl.Enabled = true;
				this.m_refGroupsFilterControl.Enabled = true;
			}
		}

		/// <summary>
		/// Same pattern for roles, with no count and no throttling. Drawing stays off for the whole
		/// loop, while the status bar and DoEvents run after every role, so the nodes appear only
		/// when drawing is switched on after the loop.
		/// </summary>
		internal void LoadRoles()
		{
			try
			{
				#region UI refrehsing

				this.tbarRoles.Refresh();

				this.m_refMembersFilterControl.Enabled = false;
				this.m_refGroupsFilterControl.Enabled = false;

				this.tbtnRoles_StopLoading.Enabled = true;
				this.tbtnRoles_Refresh.Enabled = false;

				#endregion //UI refrehsing

				this.m_refDWCoreTreeWrapper.ActivateRolesFastLoad();

				ArrayList refRoles = 
					this.m_refDWCoreTreeWrapper.GetRoles();

				#region Befüllen der ListBox für Rollen

				//ListViewTree

				this.m_refRolesListDocTree.RemoveAll();
				this.m_refRolesListDocTree.Update = false;

				QuaneRaControls.SortOrder SortingOrder = this.m_refRolesListDocTree.SortingOrder;
				this.m_refRolesListDocTree.SortingOrder = QuaneRaControls.SortOrder.None;

				// Every role is inserted with the status bar set to i + 1 of the total.
				for (int i = 0; i < refRoles.Count; i++)
				{
					this.CreateNode_RoleTree(refRoles[i] as SsoRole);

					this.SetStatusbar_Roles_CurrentCount(i + 1, refRoles.Count);
					Application.DoEvents();

					if (this.m_StopLoading == true)
					{
						break;
					}
				}
				#endregion //Befüllen der ListBox für Rollen

				this.RolesSelectionChange();
				this.m_refDWCoreTreeWrapper.DeactivateFastLoad();
				this.m_refRolesListDocTree.SortingOrder = SortingOrder;
				this.m_refRolesListDocTree.Update = true;

				this.m_refRolesListViewTree.Update();
			}
			catch (Exception e)
			{
				this.m_refRolesListDocTree.Update = true;
				this.m_refDWCoreTreeWrapper.DeactivateFastLoad();

				LOG.WriteError(e);
				ShowWarning(
					StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), e);
			}
			finally
			{
				this.tbtnRoles_StopLoading.Enabled = false;
				this.tbtnRoles_Refresh.Enabled = true;

				this.m_refMembersFilterControl.Enabled = true;
				this.m_refGroupsFilterControl.Enabled = true;
			}
		}
		#endregion //Methods

		#region Events

		#region Member Contextmenu

		/// <summary>
		/// Creates a manual user through the wrapper and shows frmManualUser in add mode. Only
		/// after OK is m_TransferAuthorizationObjects set and a node built from
		/// CreateManualUserSsoObject. The node is moved to the top and made the only selection,
		/// then handed to Members_NewManualUser2. After Cancel no node is added. SetClientReady
		/// runs in finally on every path.
		/// </summary>
		private void Members_NewManualUser()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				SsoManualUser refManualUser = null;

				try
				{
					#region create new SsoObject

					refManualUser = this.m_refDWCoreTreeWrapper.CreateManualUser();
				}
				catch (Exception e)
				{
					LOG.WriteError(e);
					ShowWarning(StringResource.Singleton.GetString("Sso_Msg_NewUserFailed"), e);
					// This return still passes through the outer finally, so the client is set
					// ready again.
					return;
				}

				#endregion //create new SsoObject

				#region show user form

				try
				{
					frmManualUser frm = new frmManualUser(FormMode.Add, refManualUser, true, this.m_refDWCoreTreeWrapper, this.m_refDialogIcon, this.m_strProductName);

					// The form's help button is routed to frmManualUser_OnButtonHelp.
					frm.HelpClicked += new frmManualUser.OnButtonHelp(frmManualUser_OnButtonHelp);
					#region show form

					if (frm.ShowDialog() == DialogResult.OK)
						#endregion //show form
					{
						#region state tansfer to the dwcroe

						try
						{
							this.m_TransferAuthorizationObjects = true;
						}
						catch (Exception e)
						{
							LOG.WriteError(e);
							ShowWarning(StringResource.Singleton.GetString("Sso_Msg_NewUserFailed"), e);
							return;
						}

						#endregion //state tansfer to the dwcroe

						ITreeNodeExt2 nodObject = this.CreateNode_ObjectTree(this.m_refDWCoreTreeWrapper.CreateManualUserSsoObject(refManualUser));

						#region unselected all items

						// Every other selected node is deselected first, so the new user ends up
						// as the only selection.
						foreach (ITreeNodeExt2 nod in this.m_refMembersListDocTree.GetSelection())
						{
							nod.Selected = false;
						}

						#endregion //unselected all items

						// Moving the node to index 0 of its own parent puts the new user first in
						// the list.
						nodObject.MoveNode(nodObject.Parent, 0);
						nodObject.Selected = true;

						this.m_refMembersListViewTree.Focus();

						this.MembersSelectionChange();
						this.ClearStatusbar_SsoObjects_CurrentCount();

						#region Aktivieren des Edit Bearbeiten

						this.Members_NewManualUser2(nodObject);

						#endregion //Aktivieren des Edit Bearbeiten

						// Runs last, so the node shows name, description and status as they stand
						// after Members_NewManualUser2.
						this.RefreshNode_Member(nodObject);
					}
				}
				catch (Exception e)
				{
					LOG.WriteError(e);
					ShowWarning(StringResource.Singleton.GetString("Sso_Msg_NewUserFailed"), e);
				}

				#endregion //show user form
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Asks the wrapper to add members from the given provider, passing the messages field and
		/// this control. The earlier selection is cleared once, then each returned object gets a
		/// node that is moved to the top and selected. Each node is handed to
		/// Members_NewManualUser2 and sets m_TransferAuthorizationObjects.
		/// </summary>
		private void Members_NewThridPartyMember(SsoProviderWrapper ssoProvider)
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				System.Collections.ArrayList alstSsoObjects = null;

				#region create new SsoObject

				alstSsoObjects = m_refDWCoreTreeWrapper.AddProviderMembers(ssoProvider, messages, this);

				#endregion //create new SsoObject

				#region add SsoObject to users table
				{
					ITreeNodeExt2 nodObject;

					#region unselected all items

					foreach (ITreeNodeExt2 nod in m_refMembersListDocTree.GetSelection())
					{
						nod.Selected = false;
					}

					#endregion //unselected all items

					// A null result makes this loop throw, and the general catch below reports it
					// with the generic new-member message.
					foreach (SsoObject _user in alstSsoObjects)
					{
						nodObject = CreateNode_ObjectTree(_user);
						// Each node goes to index 0 in turn, so the last returned member ends up
						// first, and all new members stay selected.
						nodObject.MoveNode(nodObject.Parent, 0);
						nodObject.Selected = true;

						m_refMembersListViewTree.Focus();

						MembersSelectionChange();
						ClearStatusbar_SsoObjects_CurrentCount();

						#region Aktivieren des Edit Bearbeiten

						Members_NewManualUser2(nodObject);

						#endregion //Aktivieren des Edit Bearbeiten

						#region state tansfer to the dwcroe

						m_TransferAuthorizationObjects = true;
						#endregion //state tansfer to the dwcroe
					}
				}
				#endregion //add SsoObject to users table
			}
			catch (ZalneZa.Repository.Sso.DWCoreSsoProviderNotValidAuthentication ex)
			{
				// Authentication failures show their own message text without the exception; every
				// other error shows the generic new-member text.
				LOG.WriteError(ex);
				ShowWarning(ex.Message, null);
			}
			catch (Exception e)
			{
				LOG.WriteError(e);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_NewMemberFailed"), e);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Works on the first selected node only, fetched again by ID. An SsoObject wrapping an
		/// SsoManualUser opens the manual user properties, and any other SsoObject the custom
		/// user/group properties; either way Members_Properties2 follows. An SsoManualGroup goes to
		/// GroupProperties and then Members_Properties3. An empty selection returns early, still
		/// through finally.
		/// </summary>
		private void Members_Properties()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				ITreeNodeCollection refTreeNodeSelection = this.m_refMembersListDocTree.GetSelection();

				if (refTreeNodeSelection.Count == 0)
				{
					return;
				}

				ITreeNodeExt2 refSelectedNode =
					(ITreeNodeExt2)this.m_refMembersListDocTree.GetNode(
					refTreeNodeSelection[0].ID);

				if (refSelectedNode != null)
				{

					if (refSelectedNode.UserData is SsoObject)
					{
						if ((refSelectedNode.UserData as SsoObject).DWCoreTreeNativeObject is SsoManualUser)
						{
							this.SsoManualUserProperties(refSelectedNode);
						}
						else
						{
							SsoCustomUserGroupProperties(refSelectedNode);
						}

						this.Members_Properties2(refSelectedNode);
					}

					// Separate from the SsoObject check; UserData of any other type leads to no
					// action.
					if (refSelectedNode.UserData is SsoManualGroup)
					{
						this.GroupProperties(refSelectedNode);
						this.Members_Properties3(refSelectedNode.UserData as SsoManualGroup);
					}
				}
			}
			catch (Exception e)
			{
				LOG.WriteError(e);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_PropertiesFailed"), e);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// The listing dialog opens only when m_refDWCoreTree is set; otherwise nothing happens.
		/// Failures reuse the properties-failed message.
		/// </summary>
		private void Members_SecurityListing()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				if (this.m_refDWCoreTree != null)
				{
					frmListing refFrmListing = new frmListing(this.m_refDWCoreTree.SsoManagement);
					refFrmListing.ShowDialog();
				}
			}
			catch (Exception e)
			{
				LOG.WriteError(e);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_PropertiesFailed"), e);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		private void Members_PermissionOverview()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();


				MessageBox.Show("TBD");
			}
			catch (Exception e)
			{
				LOG.WriteError(e);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_PropertiesFailed"), e);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		#endregion //Member Contextmenu

		#endregion //Events
	}
}
