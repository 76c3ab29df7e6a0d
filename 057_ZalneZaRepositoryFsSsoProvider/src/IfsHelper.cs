using ZalneZa.Common.Security.Ifs;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.FsSsoProvider
{
	/// <summary>
	/// Maps identity service users and role nodes to SSO members; identifier and name get the same
	/// value.
	/// </summary>
	internal class IfsHelper
	{
		/// <summary>
		/// Converts a <b>User</b> to its <see cref="SsoUser"/> counterpart.
		/// </summary>
		public static SsoUser ToSsoUser(User user)
		{
			return new SsoUser(SsoProviderDefinitions.DorverenFs, GetIdentification(user), GetDescription(user), GetIdentification(user));
		}

		/// <summary>
		/// Converts a <b>User</b> to its unified SSO representation.
		/// </summary>
		public static string GetIdentification(User user)
		{
			// Identity2 is preferred; UPN is used only when Identity2 is null, not when it is
			// empty.
			return user.Identity2 ?? user.UPN;
		}

		/// <summary>
		/// Converts a <b>User</b> to its unified SSO representation.
		/// </summary>
		public static string GetDescription(User user)
		{
			return user.CommonName;
		}

		/// <summary>
		/// Converts a <b>Node</b> to its <see cref="SsoGroup"/> counterpart.
		/// </summary>
		public static SsoGroup ToSsoGroup(Node group)
		{
			return new SsoGroup(SsoProviderDefinitions.DorverenFs, GetIdentification(group), GetDescription(group), GetIdentification(group));
		}

		/// <summary>
		/// Converts a <b>Node</b> to its unified SSO representation.
		/// </summary>
		public static string GetIdentification(Node node)
		{
			// Roles are identified by name, so FindRole receives names as identifiers.
			return node.Name;
		}

		/// <summary>
		/// Converts a <b>Node</b> to its unified SSO representation.
		/// </summary>
		public static string GetDescription(Node node)
		{
			return node.Description;
		}
	}
}
