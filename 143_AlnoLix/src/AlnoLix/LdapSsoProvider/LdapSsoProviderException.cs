/*
 * Adds an LdapExceptionType, defaulting to General, to the standard SSO provider exception.
 * Constructors that take args run string.Format first, while those without args pass the message
 * through as is.
 */
using System;

namespace AlnoLix.LdapSsoProvider
{
    /// <summary>
    /// The exception that is thrown when an error occurs in SSO Ldap provider.
    /// </summary>
    [Serializable()]
    internal class LdapSsoProviderException : ZalneZa.Repository.SsoProvider.SsoProviderException
    {
        internal LdapExceptionType LdapExceptionType { get; private set; }

        public LdapSsoProviderException(string message,
                    LdapExceptionType ldapExceptionType = LdapExceptionType.General)
            : base(message)
        {
            this.LdapExceptionType = ldapExceptionType;
        }

        /// <summary>
        /// A call with only a message binds to the optional-parameter constructor above, because a
        /// normal-form match beats a params expansion, so formatting happens only when args are
        /// given.
        /// </summary>
        public LdapSsoProviderException(string message, params object[] args) :
                                                    this(string.Format(message, args), LdapExceptionType.General)
        { }

        public LdapSsoProviderException(LdapExceptionType ldapExceptionType, string message, params object[] args) : base(string.Format(message, args))
        {
            this.LdapExceptionType = ldapExceptionType;
        }

        public LdapSsoProviderException(Exception innerException, string message,
            LdapExceptionType ldapExceptionType = LdapExceptionType.General)
            : base(innerException, message)
        {
            this.LdapExceptionType = ldapExceptionType;
        }

        /// <summary>
        /// Forwards to the next constructor with General as the type.
        /// </summary>
        public LdapSsoProviderException(Exception innerException, string message, params object[] args) : this(innerException, LdapExceptionType.General, message, args) { }
        public LdapSsoProviderException(Exception innerException, LdapExceptionType ldapExceptionType, string message, params object[] args) : base(innerException, string.Format(message, args))
        {
            this.LdapExceptionType = ldapExceptionType;
        }
    }
}
