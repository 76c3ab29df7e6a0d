using ZalneZa.Common;

namespace ZalneZa.Repository.SsoApi
{
	/// <summary>
	/// SSO member type.
	/// </summary>
	public enum SsoMemberType
	{
		/// <summary>
		/// SSO user.
		/// </summary>
		User = 1,
		/// <summary>
		/// SSO group.
		/// </summary>
		Group = 2,
	}

	/// <summary>
	/// SSO user.
	/// </summary>
	public sealed class SsoUser : SsoMember
	{
		/// <summary>
		/// Always sets the member type to User, so callers pass only the provider, name,
		/// description and identifier.
		/// </summary>
		public SsoUser(SsoProviderDefinition provider, string name, string description, string identifier)
			: base(SsoMemberType.User, provider, name, description, identifier)
		{ ; }
	}
}
