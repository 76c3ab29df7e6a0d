/*
 * Keeps one Repository per registration id, connecting it through the service factory on first
 * request and reusing it until it is unloaded. Registrations, settings and service proxies are
 * built lazily and can be reset. Notifications from the service are routed to the loaded
 * repository they concern. _syncRoot guards only the repository map, so connecting and
 * initializing happen outside the lock. Close unloads every repository before disposing the
 * factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Administration;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// Owns the repositories loaded in this process, per registration, over the repository services of one
    /// <see cref="IRepositoryServiceFactory"/> (in-process: the engine's factory; no service channel).
    /// </summary>
    public partial class RepositoryManager : IRepositoryManager
    {
        /// <summary>
        /// Guards _repositories only; _registrations and _settings are assigned without it.
        /// </summary>
        private readonly object _syncRoot = new object();
        private readonly Dictionary<ObjectId, Repository> _repositories = new Dictionary<ObjectId, Repository>();
        private RepositoryRegistrations _registrations;
        private RepositorySettings _settings;

        /// <summary>
        /// Records the tenant current at construction as SystemTenant.
        /// </summary>
        public RepositoryManager(IRepositoryServiceFactory factory)
        {
            if (factory == null)
                throw new ArgumentNullException("factory");
            ProxyFactory = new RepositoryProxyFactory(factory);
            SystemTenant = UserContext.Tenant;
        }

        /// <summary>
        /// A manager on the repository client's configuration (ZalneZa.Repository.OldClient's ClientConfiguration):
        /// the client's repository service provider, which stands above this assembly, is created by name and
        /// passes the repository changes to this manager.
        /// </summary>
        public RepositoryManager(object configuration)
        {
            // A LibraryUserContext is created when no IRepositoryUserContext service exists; the
            // instance is not kept here, only its construction runs.
            if (UserContext.Service<IRepositoryUserContext>() == null)
                new LibraryUserContext();
            // Resolves the provider by assembly-qualified name with throwOnError true, so a
            // missing type throws here instead of yielding null.
            var type = Type.GetType("ZalneZa.Repository.OldClient.Service.RepositoryServiceProvider, ZalneZa.Repository.OldClient", true);
            // The NonPublic flag allows a non-public constructor. It receives the configuration
            // and a RepositoryChangeHandler bound to this manager.
            var factory = (IRepositoryServiceFactory)Activator.CreateInstance(type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null, new object[] { configuration, new RepositoryChangeHandler(this) }, null);
            ProxyFactory = new RepositoryProxyFactory(factory);
            SystemTenant = UserContext.Tenant;
        }

        /// <summary>
        /// The repository services the manager works through.
        /// </summary>
        public RepositoryProxyFactory ProxyFactory { get; private set; }

        public DatabaseVersion DatabaseVersion { get; set; }

        /// <summary>
        /// The tenant of the system (registry) administration: the tenant the manager was created in.
        /// </summary>
        public Tenant SystemTenant { get; private set; }

        /// <summary>
        /// The user the manager administers the repositories as (set once he is authenticated).
        /// </summary>
        public UserDescriptor PrimaryRepositoryUser { get; set; }

        public UserDescriptor GetPrimaryRepositoryUser(bool required)
        {
            // With required false, a null user is returned as it is.
            if (required && PrimaryRepositoryUser == null)
                throw new InvalidOperationException("No primary repository user is set.");
            return PrimaryRepositoryUser;
        }

        internal IEnumerable<Repository> Repositories
        {
            // Returns a copy taken under the lock, so callers can iterate while repositories are
            // loaded or unloaded.
            get { lock (_syncRoot) return _repositories.Values.ToList(); }
        }

        internal RepositorySettings RepositorySettings
        {
            // Built on first access and built again after Invalidate sets the field to null.
            get { return _settings ?? (_settings = new RepositorySettings(this)); }
        }

        public IRepositoryRegistrations Registrations
        {
            get { return InternalRegistrations; }
        }

        internal RepositoryRegistrations InternalRegistrations
        {
            // Created once with both service proxies; Invalidate refreshes it in place instead of
            // replacing it.
            get { return _registrations ?? (_registrations = new RepositoryRegistrations(this, ProxyFactory.RepositoryService, ProxyFactory.RepositoryServiceAdmin)); }
        }

        public IEnumerable<AuthenticationSystem> InstalledSsoProviders
        {
            // The primary user is not required, so null is sent when none is set.
            get { return ProxyFactory.RepositoryServiceAdmin.GetInstalledSsoProviders(GetPrimaryRepositoryUser(false)); }
        }

        public T Service<T>() where T : class
        {
            // Returns the first of registrations, settings and the manager itself that implements
            // T, or null when none does; InternalRegistrations is always built by the call.
            return (InternalRegistrations as T) ?? (RepositorySettings as T) ?? (this as T);
        }

        public IRepository GetRepository(IRepositoryRegistration registration)
        {
            return GetRepository(registration, null);
        }

        /// <summary>
        /// Connects the registration's repository on first use, as its system user; later calls answer the loaded one.
        /// </summary>
        public IRepository GetRepository(IRepositoryRegistration registration, Action<IRepository> initializeAction)
        {
            if (registration == null)
                throw new ArgumentNullException("registration");
            Repository repository;
            lock (_syncRoot)
            {
                if (_repositories.TryGetValue(registration.Id, out repository))
                {
                    // A cached repository has its inactivity timer restarted each time it is
                    // requested.
                    repository.RestartInactivityTimer();
                    return repository;
                }
            }
            // Connects outside the lock, as the internal system user with its stored encrypted
            // password.
            var result = ProxyFactory.Factory.ConnectRepository(new RepositoryConnectionDescriptor(registration.Id, RepositoryConstants.InternalSystemUsername, RepositoryConstants.InternalSystemPasswordEncrypted));
            // The registration must be a RepositoryRegistration for this cast; result.Access fills
            // both access arguments.
            repository = new Repository((RepositoryRegistration)registration, result.Access, result.Access);
            repository.Manager = this;
            // The initializer runs before the repository enters the map. If it throws, nothing is
            // stored.
            if (initializeAction != null)
                initializeAction(repository);
            lock (_syncRoot)
                _repositories[registration.Id] = repository;
            return repository;
        }

        public void UnloadAllRepositories()
        {
            // Iterates the snapshot from Repositories, so UnloadRepository can remove entries
            // during the loop.
            foreach (var repository in Repositories)
                UnloadRepository(repository.Registration, true);
        }

        public void UnloadRepository(IRepositoryRegistration registration, bool force = false)
        {
            Repository repository;
            lock (_syncRoot)
            {
                // Unknown registrations are ignored. The entry is removed under the lock before
                // logoff, so the repository is no longer found while it closes.
                if (!_repositories.TryGetValue(registration.Id, out repository))
                    return;
                _repositories.Remove(registration.Id);
            }
            RepositoryLibraryUserContext.Logoff(repository);
            // The handler is copied to a local so an unsubscription between the check and the call
            // cannot make it null.
            var handler = RepositoryClosed;
            if (handler != null)
                handler(this, new RepositoryClosedEventArgs(registration, SystemTenant));
        }

        public InfrastructureContracts CreateInfrastructureContracts()
        {
            return new RepositoryChangeContractNoMetrics(this);
        }

        public void RegisterInfrastructureContracts(object repositoryChange)
        {
            RegisterInfrastructureContracts((type, name) => { });
        }

        public void RegisterInfrastructureContracts(Action<Type, string> registrator)
        {
            // Registers IRepositoryChange under the name "RepositoryChange" with the caller's
            // registrator.
            registrator(typeof(IRepositoryChange), "RepositoryChange");
        }

        public void Close()
        {
            // Repositories are unloaded while the factory is still undisposed.
            UnloadAllRepositories();
            ProxyFactory.Factory.Dispose();
        }

        /// <summary>
        /// Drops what the manager read from the services, so it is read again on next use.
        /// </summary>
        public void Invalidate()
        {
            // Registrations are refreshed only if already built; settings are dropped and rebuilt
            // on next access.
            if (_registrations != null)
                _registrations.ForceRefresh();
            _settings = null;
        }

        internal void OnRegistrationChanged(CollectionChangeType change, RepositoryRegistrationAdminInfo registration)
        {
            // A new registration is only forwarded. For a removal, a loaded repository is unloaded
            // first. Every change, including a null registration, then goes to the registrations
            // with the system tenant.
            if (change != CollectionChangeType.New && registration != null)
            {
                Repository repository;
                lock (_syncRoot)
                    _repositories.TryGetValue(registration.Id, out repository);
                if (repository != null && change == CollectionChangeType.Remove)
                    UnloadRepository(repository.Registration, true);
            }
            InternalRegistrations.OnAdminRegistrationChanged(change, SystemTenant, registration);
        }

        internal void OnRepositoryObjectChanged(ObjectNotification notification)
        {
            Repository repository;
            lock (_syncRoot)
                _repositories.TryGetValue(notification.RepositoryId, out repository);
            // Notifications for repositories not loaded in this process are ignored.
            if (repository != null)
                repository.OnRepositoryObjectChanged(notification, true);
        }

        public event EventHandler<DataObjectOperationEventArgs> ObjectUpdated;
        public event EventHandler<DataObjectOperationEventArgs> ObjectCheckedout;
        public event EventHandler<DataObjectStateEventArgs> ObjectCheckedin;
        public event EventHandler<DataObjectStateEventArgs> ObjectUndoCheckout;
        public event EventHandler<DataObjectOperationEventArgs> ObjectDeleted;
        public event EventHandler<DataObjectOperationEventArgs> ObjectUndeleted;
        public event EventHandler<DataObjectEventArgs> ObjectRefreshed;
        public event EventHandler<DataObjectOperationEventArgs> ObjectInitialized;
        public event EventHandler<DataObjectOperationEventArgs> ObjectAdded;
        public event EventHandler<DataObjectOperationEventArgs> ObjectDataChanged;
        public event EventHandler<DataObjectOperationEventArgs> ObjectTerminating;
        public event EventHandler<RepositoryClosedEventArgs> RepositoryClosed;

        /// <summary>
        /// The repository services of the factory, taken once.
        /// </summary>
        public sealed class RepositoryProxyFactory
        {
            private IRepositoryService _service;
            private IRepositoryServiceAdmin _admin;

            internal RepositoryProxyFactory(IRepositoryServiceFactory factory)
            {
                Factory = factory;
            }

            public IRepositoryServiceFactory Factory { get; private set; }

            public IRepositoryService RepositoryService
            {
                // Each proxy is fetched from the factory on first access and reused afterwards.
                get { return _service ?? (_service = Factory.GetRepositoryService()); }
            }

            public IRepositoryServiceAdmin RepositoryServiceAdmin
            {
                get { return _admin ?? (_admin = Factory.GetRepositoryServiceAdministration()); }
            }
        }
    }
}
