/*
 * Security context for a single user. The base receives the parent of the user's permissions, the
 * user and the permissions. The icon is looked up by the user's SSO provider, and the user's own
 * permissions are created by adding the user to the user permissions.
 */
using AlnoLix.Controls;
using EltaNor.SecurityObjectModel;
using AlnoLix.ObjectModel;

namespace EltaNor.Forms
{
	internal class UserSecurityContext: SecurityContext
	{
		private SsoImageManager _ssoImageManager;

		public UserSecurityContext(IUser user, IUserPermissions up, SsoImageManager ssoImageManager)
			:base (up.Parent, user, up)
		{
			_ssoImageManager = ssoImageManager;
		}

		public override int Icon
		{
			get
			{
				return _ssoImageManager.GetImageIndex(SsoImageKind.User, (Entity as IUser).SsoType.ID);
			}
		}

		protected override IEntityPermissions CreateOwnPermissions()
		{
			return objectPermissions.UserPermissions.Add(Entity as IUser);
		}
	}
}
