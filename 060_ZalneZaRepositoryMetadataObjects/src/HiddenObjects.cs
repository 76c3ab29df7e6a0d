using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace ZalneZa.Repository.Metadata.Objects
{
	internal static class HiddenObjects
	{
		/// <summary>
		/// The system authorization object and the system SSO user are never visible. The
		/// AleaInternal pair is visible only in the Olap realm, and every other id is visible.
		/// </summary>
		public static bool IsVisible(ObjectId objectId)
		{
			// The system authorization object is not visible to the users
			if(objectId == DefaultAuthorizationObjectID.System)
			{
				return false;
			}

			// This user always exists in the Server, but only accessible/visible to the Server
			if(objectId == DefaultSsoObjectID.SsoUser.System)
			{
				return false;
			}

			// AleaInternal is visible in a Olap realm
			if(objectId == DefaultAuthorizationObjectID.AleaInternal)
			{
				return IsOlapApplicationRealm;
			}

			// This user always exists in the Server, AXD realm, but only accessible/visible to the Olap realm
			if(objectId == DefaultSsoObjectID.SsoUser.AleaInternal)
			{
				return IsOlapApplicationRealm;
			}

			return true;
		}

		private static bool IsOlapApplicationRealm
		{
			get { return ApplicationContext.Descriptor.Realm == ApplicationRealm.Olap; }
		}
	}
}
