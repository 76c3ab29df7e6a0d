namespace ZalneZa.Repository.Metadata
{
    using System;
    using ZalneZa.Common;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Cache;
    using ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Metadata.Sso;

    /// <summary>
    /// One connected repository as the object model sees it: its data access, its class and bulk
    /// factories, its object cache and the metadata root of the user working on it.
    /// </summary>
    internal sealed partial class Repository : IRepository
    {
        private readonly Sso.SsoProviders _ssoProviders;

        internal Repository(RepositoryRegistration registration, IRepositoryAccess data, IRepositoryAdmin adminData)
        {
            Registration = registration;
            Data = data;
            AdminData = adminData;
            Factory = new ClassFactoryManager(this);
            BulkFactory = new BulkFactoryManager(this);
            Cache = new DataObjectsCache();
            IndexerThrowsException = true;
            _ssoProviders = new Sso.SsoProviders(this);
        }

        /// <summary>
        /// Gets the registration of the repository.
        /// </summary>
        internal RepositoryRegistration Registration { get; private set; }

        /// <summary>
        /// Gets the manager that loaded the repository.
        /// </summary>
        internal RepositoryManager Manager { get; set; }

        public ZalneZa.Repository.Common.DatabaseVersion DatabaseVersion
        {
            get { return Data.GetRepositoryDatabaseDescriptor().DatabaseSchemaVersion; }
        }

        /// <summary>
        /// Gets the repository's data access.
        /// </summary>
        internal IRepositoryAccess Data { get; private set; }

        /// <summary>
        /// Gets the repository's administration access.
        /// </summary>
        internal IRepositoryAdmin AdminData { get; private set; }

        internal ClassFactoryManager Factory { get; private set; }

        internal BulkFactoryManager BulkFactory { get; private set; }

        internal DataObjectsCache Cache { get; private set; }

        /// <summary>
        /// Gets the metadata root of the user working on the repository (set once the user is authenticated).
        /// </summary>
        internal IRepositoryMetadata Metadata { get; set; }

        /// <summary>
        /// Gets the authentication of the user working on the repository.
        /// </summary>
        internal UserAuthentication Authentication { get; set; }

        internal UserPermissionsCache UserPermissionsCache { get; set; }

        internal InvalidationQueue InvalidationQueue { get; set; }

        /// <summary>
        /// Gets or sets whether the collections' indexers throw for an unknown member instead of returning null.
        /// </summary>
        public bool IndexerThrowsException { get; set; }

        /// <summary>
        /// Gets or sets whether changed data is read from the user's private version.
        /// </summary>
        public bool IsPrivate { get; set; }

        public ISsoProviders SsoProviders
        {
            get { return _ssoProviders; }
        }

        public IRepositoryMetadata Authenticate(ISsoProvider ssoProvider, string userName, string password, IAuthenticationCallback callback)
        {
            return RepositoryLibraryUserContext.Authenticate(this, ssoProvider, userName, password, callback);
        }

        public event EventHandler<RepositoryClosedEventArgs> Closed;

        internal void OnClosed(RepositoryClosedEventArgs e)
        {
            var handler = Closed;
            if (handler != null)
                handler(this, e);
        }
    }
}
