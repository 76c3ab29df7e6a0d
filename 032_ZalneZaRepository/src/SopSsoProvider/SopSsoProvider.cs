/*
 * Implements a single sign-on provider with no external directory: the caller proves identity by
 * giving, as the password, a Base64 MD5 digest built from the user name and the identifier of one
 * fixed group. A successful login yields an SsoUser built from the name alone, plus membership in
 * that group, which is the only group the provider knows. The static EverySopUserGroup is shared
 * state: authentication, member validation, member lookup and group queries all return it or
 * compare against it. Users cannot be queried or listed, so user lookups give false or null. The
 * configure, validate and close hooks are empty.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.SopSsoProvider
{
    /// <summary>
    /// Represents an SSO provider, its provider, and its configuration.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The password is validated against the Base64 encoded MD5 hash of the user name and the identifier of the
    /// every S&amp;OP user group, separated by a pound sign.
    /// </para>
    /// </remarks>
    internal class SopSsoProvider : SsoProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SopSsoProvider"/> class.
        /// </summary>
        public SopSsoProvider() : base(SsoProviderDefinitions.DorverenSop)
        {
        }

        /// <summary>
        /// Gets the group every S&amp;OP user belongs to.
        /// </summary>
        /// <value>
        /// The every S&amp;OP user group.
        /// </value>
        public static readonly SsoGroup EverySopUserGroup = new SsoGroup(SsoProviderDefinitions.DorverenSop, "Every S&OP User", "Any S&OP user", "_EverySopUser");

        /// <summary>
        /// Is the user name used during authentication or not.
        /// </summary>
        /// <returns>
        /// <value>true </value>
        /// </returns>
        public override bool NeedsUserName
        {
            // A user name is required because it is part of the token hashed in
            // AuthenticateUserInternal.
            get { return true; }
        }

        /// <summary>
        /// Is the password used during authentication or not.
        /// </summary>
        /// <returns>
        /// <value>true </value>
        /// </returns>
        public override bool NeedsPassword
        {
            // A password is required because it carries the digest that AuthenticateUserInternal
            // checks.
            get { return true; }
        }

        /// <summary>
        /// Does the domain support a current user notion or not.
        /// </summary>
        /// <returns>
        /// true if yes, false if no.
        /// </returns>
        /// <remarks>
        /// A current user is an identifier that represents the current session's authenticated user if it exists.
        /// </remarks>
        public override bool SupportsCurrentUser { get { return false; } }

        /// <summary>
        /// Provides the method to create the configuration for this specific provider.
        /// </summary>
        /// <returns>
        /// A basic configuration object.  
        /// </returns>
        protected override SsoConfiguration CreateConfiguration()
        {
            // Returns a new configuration on every call.
            return new SopSsoProviderConfiguration();
        }

        /// <summary>
        /// Configures the internal.
        /// </summary>
        protected override void ConfigureInternal()
        {
        }

        /// <summary>
        /// Validates the configuration internal.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        protected override void ValidateConfigurationInternal(SsoConfiguration configuration)
        {
        }

        /// <summary>
        /// Authenticates the user internal.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="additionalData">The additional data.</param>
        /// <returns>A user session object if credentials are valid</returns>
        protected override SsoAuthentication AuthenticateUserInternal(string user, string password, params string[] additionalData)
        {
            // Calculate the md5 hash value of the concatentation of the users' name and the "every sop user's identifier as the access token password"
            // Separate the user name and group identifier using a pound sign to insure we do not overly collide the cat dog versus catdog example.
            var accessToken = string.Format("{0}#{1}", user, EverySopUserGroup.Identifier);
            // The token is hashed as UTF-8 bytes. For user cat, the hashed text is cat# followed
            // by the group's Identifier. A null user formats as an empty name, so only the # and
            // the identifier are hashed.
            var hashedToken = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(accessToken));
            var md52 = Convert.ToBase64String(hashedToken);
            // The != operator on strings compares ordinally and is case-sensitive, so a password
            // with different letter case fails. A null password also fails.
            if (password != md52)
            {
                // A mismatch is reported by throwing, not by returning null.
                throw new InvalidOperationException("MD5 hash is invalid.");
            }

            // No directory lookup takes place, so any name is accepted once its digest matches.
            // The name is passed twice.
            var databaseUser = new SsoUser(Provider, user, null, user);
            // Every authenticated user gets exactly this one group.
            var groups = new List<SsoGroup> { EverySopUserGroup };
            return new SsoAuthentication(databaseUser, groups);
        }

        /// <summary>
        /// Validates the member internal.
        /// </summary>
        /// <param name="member">The member.</param>
        /// <returns>
        /// true if the member is the every S&amp;OP user group
        /// </returns>
        protected override bool ValidateMemberInternal(SsoMember member)
        {
            var group = member as SsoGroup;
            if (group != null)
            {
                // Uses == against the shared static instance, not the identifier or name matching
                // that UpdateMemberInternal uses.
                return member == EverySopUserGroup;
            }

            var user = member as SsoUser;
            if (user != null)
            {
                return false;       // This provider does not support querying the user.
            }

            // Members that are neither groups nor users are rejected.
            return false;
        }

        /// <summary>
        /// Updates the member internal.
        /// </summary>
        /// <param name="member">The member.</param>
        /// <returns>
        /// Updated member or null if doesn't exist.
        /// </returns>
        protected override SsoMember UpdateMemberInternal(SsoMember member)
        {
            var group = member as SsoGroup;
            if (group != null)
            {
                // The identifier is tried first and the name second. Both comparisons are
                // case-insensitive and use the invariant culture.
                if (string.Equals(member.Identifier, EverySopUserGroup.Identifier, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Returns the shared static instance, not the caller's object, so later ==
                    // checks in ValidateMemberInternal succeed on it.
                    return EverySopUserGroup;
                }

                // Falls back to the name when the identifier differs. For example, a group named
                // every s&op user with any identifier still resolves here.
                if (string.Equals(member.Name, EverySopUserGroup.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return EverySopUserGroup;
                }
            }
            else
            {
                var user = member as SsoUser;
                if (user != null)
                {
                    return null;    // This provider does not support querying of the user
                }
            }

            // Groups matching neither field, and members of any other kind, yield null, meaning
            // not found.
            return null;
        }

        /// <summary>
        /// Gets the groups internal.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="member">The member.</param>
        /// <returns>
        /// A list of the groups associated with this user.
        /// </returns>
        protected override List<SsoGroup> GetGroupsInternal(string context, SsoMember member)
        {
            // Ignores both context and member. Each call builds a new one-element list, so a
            // caller can change its copy without affecting others.
            return new List<SsoGroup> { EverySopUserGroup };
        }

        /// <summary>
        /// Gets the users internal.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="group">The group.</param>
        /// <returns>
        /// Always null, querying users based on a group membership is not supported.
        /// </returns>
        protected override List<SsoUser> GetUsersInternal(string context, SsoGroup group)
        {
            // Returns null rather than an empty list, so callers must check for null.
            return null;
        }

        /// <summary>
        /// Closes the internal.
        /// </summary>
        protected override void CloseInternal()
        {
        }
    }
}
