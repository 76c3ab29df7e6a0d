using ZalneZa.Common.Security;
using ZalneZa.Repository.Metadata.Sso;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// Common <see cref="IRepository"/> extensions
    /// </summary>
    public static class RepositoryExtensions
    {
        /// <summary>
        /// Extension to the <see cref="IRepository"/> class, this method authenticates a Basic user.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns>The authenticated repository metadata.</returns>
        public static IRepositoryMetadata AuthenticateBasicUser(this IRepository repository, string userName, string password)
        {
            return(Authenticate(repository, AuthenticationSystems.Basic, userName, password));
        }

        /// <summary>
        /// Extension to the <see cref="IRepository"/> class, this method authenticates a
        /// user identified by the specified authentication system.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="system">The authentication system that recognizes the user.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns>The authenticated repository metadata.</returns>
        public static IRepositoryMetadata Authenticate(this IRepository repository, AuthenticationSystem system, string userName, string password)
        {
            //  Find the matching SSO provider
            ISsoProvider ssoProvider = repository.SsoProviders[system];

            // The null fourth argument is passed through unchanged; what it means depends on
            // IRepository.Authenticate.
            return(repository.Authenticate(ssoProvider, userName, password, null));
        }
    }
}
