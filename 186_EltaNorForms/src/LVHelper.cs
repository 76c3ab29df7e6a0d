/*
 * Builds and searches the lists of a permission dialog. Group nodes, each carrying an
 * AuthorizationNode as user data, are added to a list document's root and filled on request with
 * roles, or with the groups or users of that node's SSO provider. FindAuthorizationNode finds an
 * entity's item by asking each group node whether it can hold the entity. The shared comparer puts
 * role group nodes after the other nodes and orders the rest by text.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using QuaneRaControls;
using EltaNor.SecurityObjectModel;
using ICore = AlnoLix.ObjectModel;
using AlnoLix.Controls;
using Controls = EltaNor.Controls;

namespace EltaNor.Forms
{
	/// <summary>
	/// This class implements some methods for List control customization.
	/// </summary>
	internal class LVHelper
	{
		#region Private data

		/// <summary>
		/// Created on the first read of AuthorizationComparer and reused by every later read.
		/// </summary>
		static IComparer authorizationComparer;
		#endregion //Private data

		/// <summary>
		/// Designates shared <see cref="IComparer"/> object used by authorization panel.
		/// </summary>
		public static IComparer AuthorizationComparer
		{
			get
			{
				if (authorizationComparer == null)
				{
					authorizationComparer = new AuthorizatonComparer();
				}
				return authorizationComparer;
			}
		}

		/// <summary>
		/// The name a permission dialog shows for the object: its localized name where it has one.
		/// </summary>
		public static string GetRepositoryObjectName(ICore.INamedRepositoryObject repositoryObject)
		{
			EltaNor.ObjectModel.ILocalizableRepositoryObject localizable = repositoryObject as EltaNor.ObjectModel.ILocalizableRepositoryObject;
			// Objects without a localized form fall back to their UniqueName.
			return localizable != null ? localizable.LocalizedName : repositoryObject.UniqueName;
		}

		/// <summary>
		/// Adds new node to the given <see cref="ListDocBase" /> object.
		/// </summary>
		/// <param name="ld">Indicates destination list document.</param>
		/// <param name="perm">Indicates data object to create a list item from.</param>
		/// <returns>Generated list item.</returns>
		public static ITreeNode AddPermissionNode(ListDocBase ld, IPermission perm)
		{
			// The permission becomes the node's user data, so it can be read back from the item.
			ITreeNode node = ld.RootNode.AddChild(perm.LocalizedName, false, 0, perm);
			node.ToolTip = perm.Description;
			node.StandardIcon =
				node.HighlightIcon =
				node.OpenedIcon =
				node.OpenedHighlightIcon = 2;
			node.HasCheckBox = true;
			return node;
		}

		public static ITreeNode AddGroupNode(ListDocBase ld, AuthorizationNodeType nodeType, ICore.ISsoProvider provider)
		{
			AuthorizationNode data = new AuthorizationNode(nodeType, provider);

			// The AuthorizationNode stored here is what FindAuthorizationNode, FillGroupNode and
			// the comparer read back from UserData.
			ITreeNode node = ld.RootNode.AddChild(data.Text, true, 0, data);
			node.StandardIcon =
				node.HighlightIcon =
				node.OpenedIcon =
				node.OpenedHighlightIcon = 0;

			return node;
		}

		public static ITreeNode FindAuthorizationNode(ListDocBase ld, ICore.ISecurityEntity entity)
		{
			// Only the top-level group nodes are checked here; their children are searched once a
			// matching group is found.
			foreach (ITreeNode node in ld.RootNode as INode)
			{
				AuthorizationNode data = node.UserData as AuthorizationNode;
				if (data.CanContain(entity))
				{
					// Only the first group node that accepts the entity is opened and searched.
					// The break ends the search there even when no child matches, so the method
					// then returns null.
					node.Opened = true;
					foreach (ITreeNode n in node as INode)
						if (n.UserData == entity)
							return n;
					break;
				}
			}
			return null;
		}

		public static void FillGroupNode(ITreeNode parent, IObjectPermissions permissions, SsoImageManager ssoImageManager)
		{
			// The wait cursor and the suspended document updates are both undone in the finally
			// block. This also happens on the early return for a parent without an
			// AuthorizationNode.
			Cursor.Current = Cursors.WaitCursor;
			parent.Document.Update = false;
			try
			{
				AuthorizationNode data = parent.UserData as AuthorizationNode;
				if(data == null)
					return;
				ITreeNode node;
				if (data.Type == AuthorizationNodeType.Role)
				{
					foreach (IRole role in permissions.AvailableRoles)
					{
						node = parent.AddChild(role.Name, false, 1, role);
						node.ToolTip = role.Description;

						node.StandardIcon =
						node.HighlightIcon =
						node.OpenedIcon =
						node.OpenedHighlightIcon = 1;
					}
				}
				else if(data.Type == AuthorizationNodeType.Group)
				{
					// Only groups whose SsoType is the same object as the node's provider are
					// listed.
					foreach (IGroup group in permissions.Parent.Groups)
					{
						if (group.SsoType == data.SsoType)
						{
							node = parent.AddChild(group.Name, false, 1, group);
							node.ToolTip = group.Description;
							Controls.ListViewExtender.SetNodeIcon(node, ssoImageManager.GetImageIndex(SsoImageKind.Group, data.SsoType.ID));
						}
					}
				}
				else
				{
					foreach (IUser user in permissions.Parent.Users)
					{
						if (user.SsoType == data.SsoType)
						{
							node = parent.AddChild(user.Name, false, 1, user);
							node.ToolTip = user.Description;
							Controls.ListViewExtender.SetNodeIcon(node, ssoImageManager.GetImageIndex(SsoImageKind.User, data.SsoType.ID));
						}
					}
				}
			}
			finally
			{
				parent.Document.Update = true;
				Cursor.Current = Cursors.Default;
			}
		}
	}

	internal class AuthorizatonComparer : IComparer
	{
		#region IComparer Members

		public int Compare(object x, object y)
		{
			ITreeNode xNode = x as ITreeNode;
			ITreeNode yNode = y as ITreeNode;
			// A pair that is not two tree nodes counts as equal.
			if (xNode == null || yNode == null) return 0;
			AuthorizationNode xNodeObj = xNode.UserData as AuthorizationNode;
			AuthorizationNode yNodeObj = yNode.UserData as AuthorizationNode;

			// For example, comparing a Role node with a Group node returns 1, so role nodes sort
			// after the others.
			if (xNodeObj != null
				&& xNodeObj.Type == AuthorizationNodeType.Role)
				return 1;

			if (yNodeObj != null
				&& yNodeObj.Type == AuthorizationNodeType.Role)
				return -1;


			// The comparison is case-sensitive because ignoreCase is false.
			return string.Compare(xNode.Text, yNode.Text, false);
		}

		#endregion
	}
}
