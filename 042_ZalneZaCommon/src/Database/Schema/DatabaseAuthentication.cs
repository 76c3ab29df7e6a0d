using System;
using System.Diagnostics;
using System.Runtime.Serialization;

using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Represents database authentication.
    /// </summary>
    [Serializable]
    [DataContract]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    [KnownType(typeof(WindowsAuthentication))]
    [KnownType(typeof(BasicAuthentication))]
    public abstract class DatabaseAuthentication
    {
        /// <summary>
        /// User identity used to distinguish the user from others (e.g. in the system).
        /// This may be a user name using basic authentication or empty using Windows authentication.
        /// </summary>
        [DataMember]
        private SecuredString _userIdentity;

        /// <summary>
        /// Gets the authentication mode of the database authentication. This mode describes the way
        /// of user authentication. Possible options are based on the underlying database (i.e. which
        /// provider was used to connect to the database).
        /// </summary>
        public abstract AuthenticationMode AuthenticationMode { get; }

        /// <summary>
        /// Initializes a user identity used to distinguish the user from others (e.g. in the system).
        /// This may be a user name using basic authentication or empty using Windows authentication.
        /// </summary>
        /// <param name="userIdentity">User identity</param>
        protected DatabaseAuthentication(string userIdentity)
        {
            // The identity is wrapped in a SecuredString even when empty, so UserIdentity can
            // always read _userIdentity.Value after construction.
            _userIdentity = new SecuredString(userIdentity);
        }

        /// <summary>
        /// Gets the user identity used to distinguish the user from others (e.g. in the system).
        /// This may be a user name using basic authentication or empty using Windows authentication.
        /// </summary>
        public string UserIdentity => _userIdentity.Value;

        /// <summary>
        /// Helper method for creating windows authentication.
        /// </summary>
        public static WindowsAuthentication Windows()
        {
            return new WindowsAuthentication();
        }

        /// <summary>
        /// Hidden from the debugger's member list; used only through the DebuggerDisplay attribute
        /// on the class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"UserIdentity = '{_userIdentity.Value}' ({AuthenticationMode})";

        /// <summary>
        /// Helper method for creating windows authentication with specific identity.
        /// </summary>
        /// <param name="identity">User identity</param>
        public static WindowsAuthentication Windows(string identity)
        {
            // Use this overload when a Windows login needs a specific identity instead of the
            // default one.
            return new WindowsAuthentication(identity);
        }

        /// <summary>
        /// Helper method for creating basic database authentication.
        /// </summary>
        /// <param name="userName">Database user name</param>
        /// <param name="password">Database user password</param>
        public static BasicAuthentication Basic(string userName, string password)
        {
            return new BasicAuthentication(userName, password);
        }
    }
}
