/*
 * Holds the user name, password, extensions, provider id and application context for one sign-in
 * attempt. It is built either from a provider id plus an AuthenticationContext, which counts as a
 * plain password, or from an existing AuthenticationTicket, which does not count as a plain
 * password and is kept. IsManualUser and IsTicketAuthentication are computed from the stored
 * values on each read.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Sso;

namespace ZalneZa.Repository.Core.Authentication
{
    internal class AuthenticationCredentials
    {
        internal AuthenticationCredentials(
            ObjectId provider,
            AuthenticationContext authentication,
            bool isSystemUser,
            string applicationContext)
        {
            ProviderId = provider;
            UserName = authentication.UserName.Value;
            Password = authentication.Password.Value;
            // Select is deferred, so Extensions reads the context's extension values again on each
            // enumeration; when the context has no extensions the property is an empty array,
            // never null.
            Extensions = authentication.Extensions != null ? authentication.Extensions.Select(e => e.Value) : new string[0];
            IsSystemUser = isSystemUser;
            ApplicationContext = applicationContext;
            IsPlainPassword = true;
        }

        internal AuthenticationCredentials(AuthenticationTicket ticket, bool isSystemUser)
        {
            ProviderId = ticket.SsoProviderType;
            UserName =  ticket.Name;
            Password = ticket.Password;
            Extensions = new string[0];
            IsSystemUser = isSystemUser;
            ApplicationContext = ticket.ApplicationContext;
            IsPlainPassword = false;
            // Ticket is set only here, and the ticket is dereferenced above, so
            // IsTicketAuthentication is true exactly for credentials built by this constructor.
            Ticket = ticket;
        }

        public string UserName { get; private set; }
        public string Password { get; private set; }
        public IEnumerable<string> Extensions { get; private set; }
        public bool IsPlainPassword { get; private set; }
        public bool IsSystemUser { get; private set; }
        public string ApplicationContext { get; private set; }
        public ObjectId ProviderId { get; private set; }

        /// <summary>
        /// Neither constructor assigns this, so it stays null until other code sets it.
        /// </summary>
        public SsoProvider Provider { get; set; }

        public bool IsManualUser => ProviderId == AuthenticationSystems.Basic.Id;
        public bool IsTicketAuthentication => Ticket != null;
        public AuthenticationTicket Ticket { get; private set; }
    }
}
