using System;
using EltaNor.SecurityObjectModel;
using AlnoLix.ObjectModel;

namespace EltaNor.Forms
{
	/// <summary>
	/// Designates a node that can be inserted into the list of authorization objects.
	/// </summary>
	internal class AuthorizationNode
	{
		public AuthorizationNode(AuthorizationNodeType type, ISsoProvider provider)
		{
			Type = type;
			SsoType = provider;
		}

		/// <summary>
		/// Gets the type of a new entity in the authorization panel
		/// </summary>
		public AuthorizationNodeType Type { get; private set;}

		/// <summary>
		/// Gets the system which will host the entity
		/// </summary>
		public ISsoProvider SsoType{ get; private set;}

		/// <summary>
		/// Gets the text to display in the list
		/// </summary>
		public string Text
		{
			get
			{
				switch (Type)
				{
					case AuthorizationNodeType.Role:
						return Resources.Strings.NodeName_Roles;
					case AuthorizationNodeType.Group:
						return string.Format(Resources.Strings.NodeName_SsoGroups, SsoType.Name);
					case AuthorizationNodeType.User:
						return string.Format(Resources.Strings.NodeName_SsoUsers, SsoType.Name);
					default:
						// An unknown node type gets an empty label.
						return "";
				}
			}
		}

		/// <summary>
		/// A role node accepts any role whatever its provider. Group and user nodes accept only
		/// entities of the matching kind from their own provider.
		/// </summary>
		public bool CanContain(ISecurityEntity entity)
		{
			if (Type == AuthorizationNodeType.Role)
				return entity is IRole;

			IAuthorizationObject aObj = entity as IAuthorizationObject;
			// Providers are compared by reference, so the entity must hold the same provider
			// object as this node.
			if (aObj != null && aObj.SsoType == SsoType)
				if (Type == AuthorizationNodeType.Group)
					return aObj.Type == SecurityEntityType.SsoGroup;
				else
					return aObj.Type == SecurityEntityType.SsoUser;
			return false;
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
