/*
 * Extends the password hooks with callbacks for disabled accounts, bad login counts and failed
 * ticket or credential authentication. The alias fixes AuthenticationException to the repository's
 * own exception type.
 */
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Sso;
using AuthenticationException = ZalneZa.Repository.Common.Exceptions.AuthenticationException;

namespace ZalneZa.Repository.Metadata
{
    public interface IAuthenticationCallback : IPasswordCallback
    {
        void OnAccountDisabled(AccountDisabledException exception);

        void OnBadLoginCount(BadLoginCountException exception);

        void OnTicketAuthentificationFailed(AuthenticationException exception);

        /// <summary>
        /// The ref parameters let the implementer hand back a different provider, user name or
        /// password, alongside the bool result.
        /// </summary>
        bool OnAuthentificationFailed(IRepositoryRegistration registration, AuthenticationException exception, ref ISsoProvider authenticationSystem, ref string userName, ref string password);
    }
}
