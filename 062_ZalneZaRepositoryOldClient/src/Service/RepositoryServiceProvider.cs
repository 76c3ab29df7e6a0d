/*
 * Hosts a client's repository connections over one client configuration that every instance shares
 * statically. Each constructor sets up that shared configuration and builds the service,
 * administration and access-factory objects, then adds itself to the configuration's provider
 * list. Connection requests are checked against the configured registrations and served from a
 * per-registration cache. A repository is connected and created only when none is cached or the
 * cached one is destroyed. Disposal removes the provider from the list, force-closes every cached
 * repository and releases any user context it created.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core;
using ZalneZa.Repository.OldClient.Configuration;
using ZalneZa.Repository.Replication;
using ZalneZa.Repository.Resources;
using ZalneZa.Service.Common;

namespace ZalneZa.Repository.OldClient.Service
{
	internal class RepositoryServiceProvider : EasyDispose, IRepositoryServiceFactory, IRepositoryAccessFactory
	{
		#region Properties

		/// <summary>
		/// Every instance shares this value: the first constructor creates it only when it is
		/// absent, while the second replaces it for all providers.
		/// </summary>
		internal static ClientConfiguration ConfigurationSingleton { get; private set; }
		internal ClientConfiguration Configuration
		{
			get { return ConfigurationSingleton; }
		}
		internal IRepositoryChange RepositoryChange { get; private set; }
		internal RepositoryService Service { get; private set; }
		internal RepositoryServiceAdmin Administration { get; private set; }

		private RepositoryUserContext _userContext;
		private RepositoryAccessFactory _factory;
		private IRepositoryConfiguration _currentConfiguration;
		private ConcurrentDictionary<ObjectId, Repository> _repositories;
		private readonly object _activationLock = new object();
		#endregion

		#region Constructor

		public RepositoryServiceProvider(IRepositoryChange repositoryChange)
		{
			if (ConfigurationSingleton == null)
				ConfigurationSingleton = new ClientConfiguration();

			Initialize();

			ConfigurationSingleton.ServiceProviders.Add(this);
			RepositoryChange = repositoryChange;
		}

		/// <summary>
		/// The configuration is typed object, and anything that isn't a ClientConfiguration throws,
		/// null included.
		/// </summary>
		public RepositoryServiceProvider(object configuration, IRepositoryChange repositoryChange)
		{
			var clientConfiguration = configuration as ClientConfiguration;
			if (clientConfiguration == null)
				throw new RepositoryException(GetType(), "Client configuration must be provided.");

			ConfigurationSingleton = clientConfiguration;

			Initialize();

			ConfigurationSingleton.ServiceProviders.Add(this);
			RepositoryChange = repositoryChange;
		}

		private void Initialize()
		{
			// When no RepositoryUserContext is registered, this instance creates its own and
			// subscribes to session events; otherwise _userContext stays null and no handlers are
			// attached.
			if (UserContext.Service<RepositoryUserContext>() == null)
			{
				_userContext = new RepositoryUserContext(false);
				UserContext.ContextCreated += OnCreateSession;
				UserContext.ContextClosed += OnCloseSession;
			}

			Service = new RepositoryService(this);
			Administration = new RepositoryServiceAdmin(this);
			_factory = new RepositoryAccessFactory(Service, new ReplicationProvider(this));
			_repositories = new ConcurrentDictionary<ObjectId, Repository>();
		}
		#endregion

		#region Services factory

		public IRepositoryService GetRepositoryService()
		{
			return Service;
		}

		public IRepositoryServiceAdmin GetRepositoryServiceAdministration()
		{
			return Administration;
		}

		public RepositoryConnectionResult ConnectRepository(RepositoryConnectionDescriptor descriptor)
		{
			// Throws RepositoryRegistrationNotFound before anything is activated when no
			// configured registration has the descriptor's id.
			var registration = Configuration.RepositoryRegistrations.FirstOrDefault(item => item.Id == descriptor.RegistrationId);
			if (registration == null)
				throw new RepositoryRegistrationNotFound(GetType(), descriptor.RegistrationId);

			return GetOrActivateRepository(descriptor).Connection;
		}
		#endregion

		#region Repositories management

		public Repository GetConnectedRepository(ObjectId registrationId)
		{
			return _repositories.Get(registrationId);
		}

		internal void DisconnectRepository(ObjectId registrationId, bool force = false)
		{
			var repository = GetConnectedRepository(registrationId);
			// The entry is kept when TryClose returns false, so a repository that refuses to close
			// stays cached.
			if (repository != null && repository.TryClose(force))
			{
				_repositories.Remove(registrationId);
			}
		}

		internal Repository GetOrActivateRepository(RepositoryConnectionDescriptor descriptor)
		{
			Repository repository;
			// The lock makes the lookup and the creation one step; without it, two callers for the
			// same id could both connect and overwrite each other's entry.
			lock (_activationLock)
			{
				if ((!_repositories.TryGetValue(descriptor.RegistrationId, out repository))
					|| repository.RepositoryInitializer.IsDestroyed)
				{
					// Close possible disconnected repository
					if (repository != null)
						repository.TryClose(true);

					var result = _factory.ConnectRepository(descriptor);

					repository = new Repository(result);
					_repositories[descriptor.RegistrationId] = repository;
				}
				else
				{
					// This branch reuses a live repository: if Validate throws, the connection
					// count is not raised.
					var initializer = repository.RepositoryInitializer;
					if (initializer == null)
						throw new RepositoryException(GetType(), 2200, "Error creating connection to repository '{0}'", descriptor.RegistrationId);

					initializer.Validate(descriptor);
					repository.IncreaseConnectionsCount();
				}
			}

			return repository;
		}

		internal bool IsUsedBySsoLink(IRepositoryRegistrationOld registration)
		{
			// Returns true when the SSO link of any in-use cached repository targets this
			// registration's id.
			return _repositories.Values
				.Where(repository => repository.IsInUse)
				.Select(repository => repository.RepositoryAccess.GetSsoLink())
				.Any(@ssoLink => (ssoLink.RepositoryId == registration.Id));
		}

		internal void OnConfigurationChanged()
		{
			// Reset refreshed configuration
			_currentConfiguration = null;
		}

		/// <summary>
		/// The value is cached lazily; OnConfigurationChanged clears it so the next read fetches a
		/// fresh configuration.
		/// </summary>
		internal IRepositoryConfiguration CurrentConfiguration
		{
			get { return _currentConfiguration ?? (_currentConfiguration = Configuration.GetCurrentConfiguration()); }
		}
		#endregion

		#region Destructors

		protected override void DestroyManagedResources()
		{
			ConfigurationSingleton.ServiceProviders.Remove(this);

			// Each close is forced and its exceptions are swallowed, so one failing repository
			// doesn't stop the rest or the user-context release.
			foreach (var registration in _repositories.Values)
			{
				try
				{
					registration.TryClose(true);
				}
				catch (Exception)
				{
				}
			}

			_repositories = null;

			// Only a provider that created its own context unsubscribes and closes it.
			if (_userContext != null)
			{
				UserContext.ContextCreated -= OnCreateSession;
				UserContext.ContextClosed -= OnCloseSession;

				UserContext.Close(_userContext.Identity);
				_userContext = null;
			}
		}
		#endregion

		#region Events

		private void OnCreateSession(object sender, SessionEventArgs e)
		{
			// Sessions raised by this provider's own context are skipped; sessions from other
			// contexts are mirrored into it.
			if (!ReferenceEquals(sender, _userContext))
				_userContext.CreateSession(e.Session);
		}

		private void OnCloseSession(object sender, SessionEventArgs e)
		{
			if (!ReferenceEquals(sender, _userContext))
				_userContext.CloseSession(e.Session);
		}
		#endregion
	}
}
