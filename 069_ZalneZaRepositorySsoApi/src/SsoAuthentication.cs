using System.Collections.Generic;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.SsoApi
{
	/// <summary>
	/// Provides an SSO authentication result.
	/// </summary>
	public sealed class SsoAuthentication
	{
		/// <summary>
		/// Gets the user the authentication result is for.
		/// </summary>
		public SsoUser User { get; private set; }

        /// <summary>
        /// Gets the ticket produced by the authentication mechanism.
        /// </summary>
        public string SsoTicket { get; private set; }

		/// <summary>
		/// Gets the list of groups the user belongs to.
		/// </summary>
		public List<SsoGroup> Groups { get; private set; }

		/// <summary>
		/// Stores the authentication result (a user and list of groups).
		/// </summary>
		/// <param name="user">The user the authentication is for.</param>
		/// <param name="groups">The list of groups. Null can be passed to create an empty list.</param>
		public SsoAuthentication(SsoUser user, List<SsoGroup> groups)
            : this(user, groups, null)
		{   
		}

        /// <summary>
        /// Stores the authentication result (a user and list of groups).
        /// </summary>
        /// <param name="user">The user the authentication is for.</param>
        /// <param name="groups">The list of groups. Null can be passed to create an empty list.</param>
	    /// <param name="ssoTicket">Token ticket produced by authentication mechanism</param>
        public SsoAuthentication(SsoUser user, List<SsoGroup> groups, string ssoTicket)
        {
            // User is required; the ticket may be null, e.g. through the two-argument constructor.
            ArgumentValidator.IsNotNull("user", user);
            User = user;
            SsoTicket = ssoTicket;
            // Groups is never null, so callers may enumerate it without checking.
            Groups = groups ?? new List<SsoGroup>();
        }
    }
}
