using System;
using System.Runtime.Serialization;

using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Represents database basic authentication. This authentication needs both username and password to be specified.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BasicAuthentication : DatabaseAuthentication
    {
        /// <summary>
        /// User password
        /// </summary>
        [DataMember]
        private SecuredString _password;

        /// <summary>
        /// Creates an instance of basic authentication with user name and its password.
        /// </summary>
        /// <param name="userName">Database user name</param>
        /// <param name="password">Database user password</param>
        public BasicAuthentication(string userName, string password) : base(userName)
        {
            // The base constructor has already stored the user name by this point, so validation
            // runs after it but still rejects null or whitespace names.
            ArgumentValidator.IsNotNullOrWhiteSpace(nameof(userName), userName);
            // The password is not validated, so an empty or null password is passed through to
            // SecuredString.
            _password = new SecuredString(password);
        }

        /// <summary>
        /// Gets the user password.
        /// </summary>
        public string Password => _password.Value;

        /// <summary>
        /// Gets the <see cref="AuthenticationMode.Basic"/> value;
        /// </summary>
        public override AuthenticationMode AuthenticationMode => AuthenticationMode.Basic;
    }
}
