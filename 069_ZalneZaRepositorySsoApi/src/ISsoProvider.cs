using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.SsoApi
{
	/// <summary>
	/// SSO provider interface.
	/// </summary>
	public interface ISsoProvider
	{
		/// <summary>
		/// Authentication system type.
		/// </summary>
		AuthenticationSystem Type { get; }

		/// <summary>
		/// SSO group Type Id for the provider.
		/// </summary>
		ObjectId GroupTypeId { get; }

		/// <summary>
		/// SSO user Type Id for the provider.
		/// </summary>
		ObjectId UserTypeId { get; }

		/// <summary>
		/// A flag that shows that user authentication should
		/// receive login name.
		/// </summary>
		bool NeedsUserName { get; }

		/// <summary>
		/// A flag that shows that user authentication should
		/// receive password.
		/// </summary>
		bool NeedsPassword { get; }

		/// <summary>
		/// A flag that shows that we can get current user from the environment.
		/// </summary>
		bool SupportsCurrentUser { get; }

		/// <summary>
		/// A flag that shows that we should get all users from the registered groups.
		/// </summary>
		bool ShowUsersOfRegisteredGroups { get; }

		/// <summary>
		/// Gets type parameters expected for the method Configure (methods implementation).
		/// </summary>
		/// <returns>Collection of provider properties with their value type (for validation and serialization purposes; value is of basic type or string).</returns>
		List<Tuple<string, Type>> GetConfigurationProperties();

		/// <summary>
		/// Gets values of type properties.
		/// </summary>
		/// <returns>List of provider properties values (a tuple of property and its string representation).</returns>
		List<Tuple<string, string>> GetConfiguration();

		/// <summary>
		/// Validates parameters of the type and
		/// returns list of message strings if there are invalid parameters (empty list or null otherwise).
		/// </summary>
		/// <param name="values">Collection of parameters values (a tuple of property and its string representation).</param>
		/// <returns>List of messages (if there is a parameters with invalid values) or null.</returns>
		List<Tuple<string, string>> ValidateConfiguration(List<Tuple<string, string>> values);

		/// <summary>
		/// Transformers parameters of the type according to a specific interface version.
		/// </summary>
		/// <param name="interfaceVersion">Desired interface version.</param>
		/// <param name="values">Collection of parameters values (a tuple of property and its string representation).</param>
		/// <returns>Transformed parameters string.</returns>
		string TransformConfiguration(Version interfaceVersion, List<Tuple<string, string>> values);

		/// <summary>
		/// Configures the provider.
		/// </summary>
		/// <param name="parameters">Provider parameters string.</param>
		void Configure(string parameters);


		/// <summary>
		/// Authenticates user.
		/// </summary>
		/// <param name="user">User name.</param>
		/// <param name="password">User password.</param>
		/// <param name="additionalData">additional data.</param>
		/// <returns>The SSO authentication.</returns>
		SsoAuthentication AuthenticateUser(string user, string password, params string[] additionalData);

		/// <summary>
		/// Validates that the member is in the SSO repository.
		/// </summary>
		/// <param name="member">SSO member.</param>
		/// <returns>True, if it is.</returns>
		bool ValidateMember(SsoMember member);

		/// <summary>
		/// Updates the user passed as parameter with the properties of the member found in the SSO system
		/// </summary>
		/// <param name="member">SSO member.</param>
		/// <returns>The same member with additional properties pulled from the SSO Provider system.</returns>
		SsoMember UpdateMember(SsoMember member);

		/// <summary>
		/// Returns all valid contexts in the SSO system.
		/// </summary>
		/// <returns>All valid environments for this SSO Provider.</returns>
		IReadOnlyCollection<string> GetContexts();

		/// <summary>
		/// Gets all SSO groups.
		/// </summary>
		/// <param name="context">Environment type (such as LDAP OU, etc.).</param>
		/// <returns>Collection of SSO groups.</returns>
		IReadOnlyCollection<SsoGroup> GetGroups(string context);

		/// <summary>
		/// Gets all SSO users.
		/// </summary>
		/// <param name="context">Environment type (such as LDAP OU, etc.).</param>
		/// <returns>Collection of <see cref="SsoUser"/> objects.</returns>
		IReadOnlyCollection<SsoUser> GetUsers(string context);

		/// <summary>
		/// Gets users and groups members of a group.
		/// </summary>
		/// <param name="group">Group for with members are enumerated.</param>
		/// <returns>Collection of SsoUser and SsoGroup objects.</returns>
		IReadOnlyCollection<SsoMember> GetGroupMembers(SsoGroup group);

		/// <summary>
		/// Gets group where the user is a member of.
		/// </summary>
		/// <param name="user">SSO user.</param>
		/// <returns>Collection of SsoGroup objects.</returns>
		IReadOnlyCollection<SsoGroup> GetUserGroups(SsoUser user);

		/// <summary>
		/// Gets users and groups members that match the member passed as parameter.
		/// </summary>
		/// <param name="context">Environment type (such as LDAP OU, etc.).</param>
		/// <param name="example">SSO member.</param>
		/// <param name="searchUsersAndGroups">If true it searchs both users and groups; otherwise, it searchs users.</param>
		/// <param name="limit">Maximum number of results</param>
		/// <returns>Collection of SsoMember objects.</returns>
		IReadOnlyCollection<SsoMember> SearchMembers(string context, SsoMember example, bool searchUsersAndGroups, int limit);

		/// <summary>
		/// Cancels any operations currently being performed on current instance of provider.
		/// </summary>
		void Close();
	}
}
