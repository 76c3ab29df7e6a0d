namespace ZalneZa.Repository.Metadata
{
    using System;
    using ZalneZa.Repository.Metadata.Sso;

    /// <summary>
    /// A connected repository: the entry point from which users authenticate and get their metadata root.
    /// </summary>
    public interface IRepository
    {
        /// <summary>
        /// Gets the SSO providers registered in the repository.
        /// </summary>
        ISsoProviders SsoProviders { get; }

        /// <summary>
        /// Authenticates a user through the given SSO provider and returns the user's metadata root.
        /// </summary>
        IRepositoryMetadata Authenticate(ISsoProvider ssoProvider, string userName, string password, IAuthenticationCallback callback);

        /// <summary>
        /// Raised when the repository is closed.
        /// </summary>
        event EventHandler<RepositoryClosedEventArgs> Closed;
    }
}
