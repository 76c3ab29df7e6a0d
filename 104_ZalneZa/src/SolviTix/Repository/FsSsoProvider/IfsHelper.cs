using System.Linq;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.Sso;
using ZalneZa.Common.Security.Ifs;

namespace SolviTix.Repository.FsSsoProvider
{
    /// <summary>
    /// A helper class for mapping ifs users and groups to and from their sso equivalents.
    /// </summary>
    internal class IfsHelper
    {
        /// <summary>
        /// Maps a <see cref="User"/> to a <see cref="SsoUser"/>.
        /// </summary>
        /// <param name="user">The user to map.</param>
        /// <returns>The corresponding SSO user.</returns>
        public static SsoUser ToSsoUser(User user)
        {
            // parameters for identification and description
            string identification = GetIdentification(user);
            // The identification doubles as the unique attribute, so two users with the same
            // identification map to the same SSO user.
            string description = GetDescription(user);

            // create the ifs user
            return new SsoUser(
                SsoProviderDefinitions.DorverenFs, // SSO provider type
                identification, // identification
                description, // description
                identification); // unique attribute
        }

        /// <summary>
        /// Gets the identification for a given user.
        /// </summary>
        /// <param name="user">The user to get the identification for.</param>
        /// <returns>The user's FS identifier (identity2, or upn).</returns>
        public static string GetIdentification(User user)
        {
            // Identity2 wins whenever it is not null, even when it is empty. UPN is used only when
            // Identity2 is null.
            return user.Identity2 ?? user.UPN;
        }

        /// <summary>
        /// Gets the description for a given user.
        /// </summary>
        /// <param name="user">The user to get the description for.</param>
        /// <returns>The user's FS description (commonName).</returns>
        public static string GetDescription(User user)
        {
            return user.CommonName;
        }

        /// <summary>
        /// Maps a <see cref="Node"/> to a <see cref="SsoGroup"/>.
        /// </summary>
        /// <param name="group">The group to map.</param>
        /// <returns>The corresponding SSO group.</returns>
        public static SsoGroup ToSsoGroup(Node group)
        {
            // parameters for identification and description
            string identification = GetIdentification(group);
            // The role name is both the identification and the unique attribute, so renaming a
            // role in the service yields a different SSO group.
            string description = GetDescription(group);

            // create the ifs group
            return new SsoGroup(
                SsoProviderDefinitions.DorverenFs, // SSO provider type
                identification, // identification
                description, // description
                identification); // unique attribute
        }

        /// <summary>
        /// Gets the identification for a given node.
        /// </summary>
        /// <param name="node">The node to get the identification for.</param>
        /// <returns>The node's FS identifier (name).</returns>
        public static string GetIdentification(Node node)
        {
            // This is the same value FindRole matches on, ignoring case.
            return node.Name;
        }

        /// <summary>
        /// Gets the description for a given node.
        /// </summary>
        /// <param name="node">The node to get the description for.</param>
        /// <returns>The node's FS description (description).</returns>
        public static string GetDescription(Node node)
        {
            return node.Description;
        }
    }
}
