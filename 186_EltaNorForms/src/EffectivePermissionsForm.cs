/*
 * Shows, for one repository object, which permissions a chosen user, group or role effectively
 * holds and where each one comes from. Initialize builds the context combo (user and group
 * branches for each SSO provider, plus one role branch) and a permission tree that leaves out
 * Key-type permissions. Picking a context entity computes its effective permissions, checks the
 * permissions it holds, and, for an authorization object, lists its effective roles and caches
 * each role's permissions. Picking a permission then lists the sources that grant it: the entity's
 * own entry, then any cached role that holds it. The form is the event sink for both the context
 * and permission documents, so each selection handler relies on state the other one sets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuaneRaControls;
using EltaNor.Forms.Resources;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.SecurityObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Controls;
using AlnoLix.Tree;

namespace EltaNor.Forms
{
	internal class EffectivePermissionsForm : Form, IEventCallbackCombo
	{
		private ListViewTree listViewPermissions;
		private ListViewTree listViewRoles;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnClose;
		private ListDocBase listDocContext;
		private ListViewCombo listViewContext;
		private ListDocTree listDocPermissions;
		private ListDocTree listDocRoles;
		private ListDocTree listDocRight;
		private ListViewTree listViewRight;
		private System.Windows.Forms.Label label4;

		private IApplicationConnection appConnection;
		private INamedRepositoryObject repositoryObject;
		/// <summary>
		/// The constructor stores the permissions it is given, but Initialize replaces them with
		/// the security subsystem's permissions for repositoryObject before any tree is filled.
		/// </summary>
		private IObjectPermissions permissions;
		/// <summary>
		/// Stays null until the selected context entity is an IAuthorizationObject. Permission
		/// selection skips the role scan while it is null.
		/// </summary>
		private IEnumerable<IRole> roles;
		/// <summary>
		/// Filled in the same loop that enumerates roles, so every role in roles has an entry,
		/// which the lookup in the permission branch needs. Add throws if roles yields the same
		/// role twice.
		/// </summary>
		private Dictionary<IRole, IPermissions> rolePermissions;
		private IPermissions effectivePermissions;
		SsoImageManager _imageManager;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EffectivePermissionsForm));
			this.label1 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.listViewContext = new ListViewCombo();
			this.listDocContext = new ListDocBase();
			this.listDocPermissions = new ListDocTree();
			this.listViewRight = new ListViewTree();
			this.listDocRight = new ListDocTree();
			this.listDocRoles = new ListDocTree();
			this.label4 = new System.Windows.Forms.Label();
			this.listViewPermissions = new ListViewTree();
			this.listViewRoles = new ListViewTree();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Name = "btnClose";
			// 
			// listViewContext
			// 
			this.listViewContext.Caption = false;
			resources.ApplyResources(this.listViewContext, "listViewContext");
			this.listViewContext.Name = "listViewContext";
			this.listViewContext.ShowNodeIconEdit = false;
			this.listViewContext.TreeLines = true;
			// 
			// listDocContext
			// 
			this.listDocContext.DataBufferSize = -1;
			this.listDocContext.ShowChildrensOfInvisibleNode = false;
			this.listDocContext.SortingComparer = null;
			this.listDocContext.SortingMode = SortMode.Automatic;
			this.listDocContext.SortingOrder = QuaneRaControls.SortOrder.Ascending;
			// 
			// listDocPermissions
			// 
			this.listDocPermissions.AllowNodeDraggingOut = false;
			this.listDocPermissions.ContinueEditWhenInvalidate = false;
			this.listDocPermissions.DataBufferSize = -1;
			this.listDocPermissions.ShowChildrensOfInvisibleNode = false;
			this.listDocPermissions.SortingComparer = null;
			// 
			// listViewRight
			// 
			this.listViewRight.Caption = false;
			this.listViewRight.CaptionText = "";
			resources.ApplyResources(this.listViewRight, "listViewRight");
			this.listViewRight.FitLastColumn = true;
			this.listViewRight.Header = true;
			this.listViewRight.HelpIcons = false;
			this.listViewRight.Name = "listViewRight";
			// 
			// listDocRight
			// 
			this.listDocRight.AllowNodeDraggingOut = false;
			this.listDocRight.ContinueEditWhenInvalidate = false;
			this.listDocRight.DataBufferSize = -1;
			this.listDocRight.ShowChildrensOfInvisibleNode = false;
			this.listDocRight.SortingComparer = null;
			this.listDocRight.SortingOrder = QuaneRaControls.SortOrder.Ascending;
			// 
			// listDocRoles
			// 
			this.listDocRoles.AllowNodeDraggingOut = false;
			this.listDocRoles.ContinueEditWhenInvalidate = false;
			this.listDocRoles.DataBufferSize = -1;
			this.listDocRoles.ShowChildrensOfInvisibleNode = false;
			this.listDocRoles.SortingComparer = null;
			this.listDocRoles.SortingOrder = QuaneRaControls.SortOrder.Ascending;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Name = "label4";
			// 
			// listViewPermissions
			// 
			this.listViewPermissions.Caption = false;
			this.listViewPermissions.CheckBoxes = true;
			resources.ApplyResources(this.listViewPermissions, "listViewPermissions");
			this.listViewPermissions.FitLastColumn = true;
			this.listViewPermissions.Header = true;
			this.listViewPermissions.HelpIcons = false;
			this.listViewPermissions.Name = "listViewPermissions";
			// 
			// listViewRoles
			// 
			this.listViewRoles.Caption = false;
			resources.ApplyResources(this.listViewRoles, "listViewRoles");
			this.listViewRoles.FitLastColumn = true;
			this.listViewRoles.Header = true;
			this.listViewRoles.HelpIcons = false;
			this.listViewRoles.Name = "listViewRoles";
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.listViewPermissions);
			this.splitContainer1.Panel2.Controls.Add(this.listViewRight);
			// 
			// splitContainer2
			// 
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
			this.splitContainer2.Panel2.Controls.Add(this.listViewRoles);
			// 
			// EffectivePermissionsForm
			// 
			this.AcceptButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.splitContainer2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listViewContext);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EffectivePermissionsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The image manager is created before Initialize runs, because Initialize hands its
		/// ImageList to every view.
		/// </summary>
		public EffectivePermissionsForm(IApplicationConnection applicationConnection, INamedRepositoryObject repoObject, IObjectPermissions objectPermissions, SecurityContext context)
		{
			appConnection = applicationConnection;
			repositoryObject = repoObject;
			permissions = objectPermissions;
			rolePermissions = new Dictionary<IRole, IPermissions>();
			_imageManager = SsoImageManager.Create(applicationConnection.Connection.Service<Root>());
			Initialize(context);
		}

		public bool SelectionChanging(ITreeNode newNode)
		{
			// The type comparison is exact, so only nodes whose UserData is exactly
			// AuthorizationNode are refused in the context list. Selections in every other
			// document go through.
			if (newNode.Document == listDocContext && newNode.UserData.GetType() == typeof(AuthorizationNode))
			{
				return false;
			}
			return true;
		}

		public void SelectionChanged(ITreeNode newNode)
		{
			if (newNode.Document == listDocContext)
			{
				Cursor.Current = Cursors.WaitCursor;
				// Turns off redraw while the role list is rebuilt. The finally block turns it back
				// on, including after the early return below.
				listDocRoles.Update = false;
				try
				{
					listViewRight.Columns.GetColumn(0).HeaderText = Strings.Text_SelectPermission;
					listViewRoles.Columns.GetColumn(0).HeaderText = string.Format(Strings.Text_SelectContext);
					// The panes are reset before the entity check, so selecting something that is
					// not a security entity leaves every pane empty instead of showing data from
					// the previous context.
					listDocRoles.RemoveAll();
					listDocRight.RemoveAll();
					// Clears the permission selection, so the sources pane cannot show results for
					// an entity that is no longer selected.
					listDocPermissions.SelectNode(-1);
					rolePermissions.Clear();
					effectivePermissions = null;
					roles = null;

					ISecurityEntity entity = newNode.UserData as ISecurityEntity;
					if (entity == null)
					{
						return;
					}
					effectivePermissions = permissions.GetEffectivePermissions(entity);
					// Only the root-level permission nodes are visited. A null entry for the
					// permission's ID means the entity does not hold it. For example, a held
					// permission gets icon 2 and is checked, and a missing one gets icon 3 and is
					// unchecked.
					foreach (ITreeNodeExt2 node in listDocPermissions.RootNode)
					{
						IPermission permission = node.UserData as IPermission;
						bool found = effectivePermissions[permission.ID] != null;
						node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = node.OpenedHighlightIcon = found ? 2 : 3;
						node.CheckState = found ? CheckboxState.Checked : CheckboxState.Unchecked;
					}

					IAuthorizationObject row = entity as IAuthorizationObject;
					if (row != null)
					{
						listViewRoles.Columns.GetColumn(0).HeaderText = string.Format(Strings.Text_ContextRoles, row.Name);
						// Roles are resolved against the project for project permissions, and
						// against the security root as a report catalog otherwise.
						roles = permissions.Type == SecurityObject.Project ? row.GetEffectiveRoles(repositoryObject as IProject) : row.GetEffectiveRoles(permissions.SecurityRoot as IReportCatalog);
						foreach (IRole role in roles)
						{
							ITreeNode node = listDocRoles.RootNode.AddChild(role.Name, false, 0);
							node.ToolTip = role.Description;
							node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = 1;
							rolePermissions.Add(role, permissions.GetEffectivePermissions(role));
						}
					}
				}
				finally
				{
					Cursor.Current = Cursors.Default;
					listDocRoles.Update = true;
				}
			}
			else if(newNode.Document == listDocPermissions)
			{
				Cursor.Current = Cursors.WaitCursor;
				listDocRight.Update = false;
				try
				{
					listDocRight.RemoveAll();
					listViewRight.Columns.GetColumn(0).HeaderText = Strings.Text_SelectPermission;

					ITreeNode contextNode = listDocContext.GetSelection().ActiveNode;
					ISecurityEntity entity = contextNode != null ? contextNode.UserData as ISecurityEntity : null;
					IPermission permission = newNode.UserData as IPermission;
					// The header keeps its placeholder text when no entity, permission or computed
					// effective set is available.
					if (permission == null || entity == null || effectivePermissions == null)
					{
						return;
					}
					listViewRight.Columns.GetColumn(0).HeaderText = string.Format(Strings.Text_PermissionInheritedFrom, permission.Name);
					// Sources are listed only for permissions the entity actually holds.
					if (effectivePermissions[permission.ID] != null)
					{
						IEntityPermissions entityPerms = null;
						ISecuritySubSystem securitySubSystem = permissions.Parent;
						if (entity is IRole)
						{
							// The entity's direct entry on this object is used first. If the role
							// has no entry here, the entry on its security parent is used instead;
							// if there is no parent, no self row is added.
							entityPerms = permissions.RolePermissions[entity as IRole];
							if (entityPerms == null)
							{
								IRepositoryObject parent = securitySubSystem.GetSecurityParent(repositoryObject, entity as IRole);
								if (parent != null)
								{
									entityPerms = securitySubSystem.GetPermissions(parent).RolePermissions[entity as IRole];
								}
							}
						}
						else
						{
							entityPerms = permissions.UserPermissions[entity as IUser];
							if (entityPerms == null)
							{
								IRepositoryObject parent = securitySubSystem.GetSecurityParent(repositoryObject, entity as IUser);
								if (parent != null)
								{
									entityPerms = securitySubSystem.GetPermissions(parent).UserPermissions[entity as IUser];
								}
							}
						}
						// The entity is listed as a source only if that entry grants this
						// permission ID. Its icon is 1 for a role and 6 for any other entity.
						if (entityPerms != null && entityPerms.Permissions[permission.ID] != null)
						{
							ITreeNode node = listDocRight.RootNode.AddChild(entity.Name, false, 0);
							node.ToolTip = entity.Description;
							node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = entity is IRole ? 1 : 6;
						}
						if (roles != null)
						{
							foreach (IRole role in roles)
							{
								// Each cached role that grants the permission is added as a
								// further source, after the entity itself.
								if (rolePermissions[role][permission.ID] != null)
								{
									ITreeNode node = listDocRight.RootNode.AddChild(role.Name, false, 0);
									node.ToolTip = role.Description;
									node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = 1;
								}
							}
						}
					}
				}
				finally
				{
					Cursor.Current = Cursors.Default;
					listDocRight.Update = true;
				}
			}
		}

		public void BranchOpening(ITreeNode node)
		{
			// Children are filled lazily, once. A branch that already has children is left alone,
			// so reopening it does not add the nodes twice.
			if (node.ChildCount > 0)
			{
				return;
			}
			LVHelper.FillGroupNode(node, permissions, _imageManager);
		}

		public void NodeAdded(ITreeNode node)
		{ }

		public void TextChanged(string newText)
		{ }

		public bool TextChanging(ref string newText)
		{
			return false;
		}

		public void BranchClosed(ITreeNode node)
		{ }

		public void BranchClosing(ITreeNode node)
		{ }

		public void BranchOpened(ITreeNode node)
		{ }

		public int NeedDynamicCount(ITreeNode node)
		{
			return 0;
		}

		public void NeedDynamicData(ITreeNode node, int startIndex, int count, QuaneRaControls.SortOrder sortOrder)
		{ }

		public string NeedTooltip(ITreeNode node)
		{
			return null;
		}

		public void NodeCheckStateChanged(ITreeNode node)
		{ }

		public void NodeDragged(ITreeNodeCollection nodes)
		{ }

		public System.Windows.Forms.IDataObject NodeDragging(ITreeNodeCollection nodes)
		{
			return null;
		}


		public IListBaseDocument Sender
		{
			set {  }
		}

		private void Initialize(SecurityContext context)
		{
			// The designer controls must exist before the documents and views below are wired
			// together.
			this.InitializeComponent();

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				ISecuritySubSystem securitySubSystem = appConnection.Connection.SecuritySubSystem as ISecuritySubSystem;
				// Loads this object's permissions from the connection's security subsystem,
				// replacing the set passed to the constructor.
				permissions = securitySubSystem.GetPermissions(repositoryObject);

				this.Text += " - " + LVHelper.GetRepositoryObjectName(this.repositoryObject);
				this.listDocContext.Events = this;
				// The context document sorts with this comparer; the other documents keep the
				// ascending order set in InitializeComponent.
				this.listDocContext.SortingComparer = LVHelper.AuthorizationComparer;
				this.listViewContext.IconImageList = _imageManager.ImageList;
				this.listViewContext.UsedDocument = this.listDocContext;

				this.listDocPermissions.Events = this;
				this.listViewPermissions.IconImageList = _imageManager.ImageList;
				this.listViewPermissions.UsedDocument = this.listDocPermissions;
				listViewPermissions.Columns.GetColumn(0).HeaderText = Strings.ColumnName_Permissions;
				listViewPermissions.Columns.GetColumn(0).IsSortable = true;

				this.listViewRight.IconImageList = _imageManager.ImageList;
				this.listViewRight.UsedDocument = this.listDocRight;
				listViewRight.Columns.GetColumn(0).IsSortable = true;
				listViewRight.Columns.GetColumn(0).HeaderText = Strings.Text_SelectPermission;

				this.listViewRoles.IconImageList = _imageManager.ImageList;
				this.listViewRoles.UsedDocument = this.listDocRoles;
				listViewRoles.Columns.GetColumn(0).IsSortable = true;
				listViewRoles.Columns.GetColumn(0).HeaderText = string.Format(Strings.Text_SelectContext);

				// Each SSO provider contributes a user branch and a group branch. The single role
				// branch is added with no provider.
				foreach (ISsoProvider provider in appConnection.Connection.SsoProviders)
				{
					LVHelper.AddGroupNode(listDocContext, AuthorizationNodeType.User, provider);
					LVHelper.AddGroupNode(listDocContext, AuthorizationNodeType.Group, provider);
				}
				LVHelper.AddGroupNode(listDocContext, AuthorizationNodeType.Role, null);
				foreach (IPermission permission in permissions.AvailablePermissions.Sorted)
				{
					// Key-type permissions are left out, and the remaining checkboxes are
					// disabled, so they only show what is held and cannot be edited.
					if (permission.Type != EltaNor.SecurityObjectModel.PermissionType.Key)
					{
						LVHelper.AddPermissionNode(listDocPermissions, permission).CheckBoxDisabled = true;
					}
				}

				// Starts on the entity from the supplied context, falling back to the current
				// user. If neither is found in the tree, nothing is selected and the panes keep
				// their placeholder headers.
				ITreeNode activeNode = LVHelper.FindAuthorizationNode(listDocContext, context.Entity);
				if (activeNode == null)
				{
					activeNode = LVHelper.FindAuthorizationNode(listDocContext, permissions.Parent.CurrentUser);
				}
				if (activeNode != null)
				{
					listDocContext.SelectNode(activeNode.ID, true, 0);
					listViewContext.Text = activeNode.Text;
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
