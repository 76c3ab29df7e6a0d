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

        /// <summary>
        /// Gets the registration of the repository.
        /// </summary>
        ZalneZa.Repository.Common.Metadata.IRepositoryRegistration Registration { get; }

        /// <summary>
        /// Gets or sets whether inserted names that already exist are made unique instead of refused.
        /// </summary>
        bool CreateUniqueNames { get; set; }

        /// <summary>
        /// Gets the schema version of the repository database.
        /// </summary>
        ZalneZa.Repository.Common.DatabaseVersion DatabaseVersion { get; }

        /// <summary>
        /// Gets whether security auditing is enabled in the repository database.
        /// </summary>
        bool AuditActive { get; }

        /// <summary>
        /// Gets the command timeout of the repository database.
        /// </summary>
        int CommandTimeout { get; }

        /// <summary>
        /// Works as the system user until the returned scope is disposed.
        /// </summary>
        IDisposable WithSystemUser();

        /// <summary>
        /// Whether the collections' name indexers throw for a missing name (otherwise they give null).
        /// </summary>
        bool IndexerThrowsException { get; set; }
    }
}
