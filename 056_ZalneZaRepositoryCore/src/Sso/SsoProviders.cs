namespace ZalneZa.Repository.Core.Sso
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using ZalneZa.Common;
    using ZalneZa.Common.Application;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Security;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.SsoApi;
    using ZalneZa.Repository.SsoApi.Provider;

    /// <summary>
    /// Represents a set of authentication systems registered in a BI system 
    /// repository.
    /// </summary>
    internal sealed class SsoProviders : IEnumerable<SsoProvider>
    {
        #region Members

        /// <summary>
        /// List of registered providers.
        /// </summary>
        private Lazy<Dictionary<ObjectId, SsoProvider>> _providers;

        /// <summary>
        /// Hardcoded basic provider instance
        /// </summary>
        private List<SsoProvider> _basicProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviders"/> class
        /// for providers within the specified repository.
        /// </summary>
        /// <param name="ssoRepository">The repository where this provider
        /// list is defined.</param>
        /// <exception cref="ArgumentNullException">
        /// The specified parameter was a <b>null</b> reference.
        /// </exception>
        public SsoProviders(RepositoryBase ssoRepository)
        {
            // The basic system is built in memory and never read from or written to the database,
            // so it is always there, even in an empty repository.
            ArgumentValidator.IsNotNull("ssoRepository", ssoRepository);

            this.Repository = ssoRepository;
            _providers = new Lazy<Dictionary<ObjectId, SsoProvider>>(Load);
            _basicProvider = new List<SsoProvider> { new BasicSsoProvider() };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the repository with the definitions of the providers within 
        /// this collection.
        /// </summary>
        public RepositoryBase Repository { get; private set; }

        /// <summary>
        /// Gets the number of different security authentication systems defined.
        /// </summary>
        /// <returns>A integer number.</returns>
        public int Count { get { return _providers.Value.Count + 1; } }

        /// <summary>
        /// Gets the provider with the specified identifier.
        /// </summary>
        public SsoProvider this[ObjectId id]
        {
            get
            {
                ArgumentValidator.IsNotNull("id", id);

                // The basic system is answered before the lazy dictionary, so looking it up never
                // triggers a database load. An unknown id returns null rather than throwing.
                if (id == AuthenticationSystems.Basic.Id)
                {
                    return _basicProvider[0];
                }

                SsoProvider provider;
                _providers.Value.TryGetValue(id, out provider);
                return provider;
            }
        }

        /// <summary>
        /// Gets the provider with the specified definition.
        /// </summary>
        public SsoProvider this[SsoProviderDefinition provider]
        {
            get
            {
                ArgumentValidator.IsNotNull("provider", provider);

                if (provider == SsoProviderDefinitions.Basic)
                {
                    return _basicProvider[0];
                }

                // Definitions are compared by reference or by the type's equality. If nothing
                // matches, the result is null.
                return _providers.Value.Values.FirstOrDefault(p => p.Definition == provider);
            }
        }

        #endregion

        /// <summary>
        /// Clears the cache to enforce fetching security and authentication systems
        /// from repository database.
        /// </summary>
        public void Refresh()
        {
            // The old providers are dropped without Close, so loaded provider instances are not
            // closed here.
            _providers = new Lazy<Dictionary<ObjectId, SsoProvider>>(Load);
        }

        /// <summary>
        /// Adds a new provider to this repository.
        /// </summary>
        /// <param name="type">The provider type.</param>
        /// <returns>The provider added.</returns>
        /// <exception cref="SsoProviderAlreadyRegisteredException">
        /// The argument already points to an existing provider.
        /// </exception>
        /// <exception cref="SsoProviderRegisterException">The provider can
        /// not be saved to the repository.</exception>
        public SsoProvider Add(SsoProviderDefinition type)
        {
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("type", type);
            // The basic system lives only in memory, so it cannot be registered or deleted as a
            // stored provider.
            ArgumentValidator.IsNotSame("type", type, SsoProviderDefinitions.Basic, "Basic provider cannot be added explicitly.");

            // Duplicate detection uses the cached list. Registering the same type through another
            // SsoProviders instance is found only when saving to the database.
            if (_providers.Value.ContainsKey(type.Type.Id))
            {
                throw new SsoProviderAlreadyRegisteredException(GetType(), type.Type);
            }

            try
            {
                SsoProvider provider = new SsoProvider(this, type);
                // The provider enters the cache only after it has been saved, so a failed save
                // leaves the collection unchanged.
                provider.Save(true);
                _providers.Value.Add(type.Type.Id, provider);
                return provider;
            }
            catch (Exception e)
            {
                throw new SsoProviderRegisterException(GetType(), type.Type, e);
            }
        }

        /// <summary>
        /// Removes the specified provider from the available authentication
        /// systems.
        /// </summary>
        /// <param name="provider">The provider to remove.</param>
        /// <exception cref="ArgumentNullException">
        /// The specified object is a <b>null</b> reference.</exception>
        /// <exception cref="SsoProviderUnregisterException">
        /// The provider can not be deleted from repository.</exception>
        public void Remove(SsoProvider provider)
        {
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("provider", provider);
            ArgumentValidator.IsNotSame("type", provider.Definition, SsoProviderDefinitions.Basic, "Basic provider cannot be removed explicitly.");

            try
            {
                provider.Delete();
                // If Delete throws, the provider stays in the cache and its database changes are
                // rolled back with its transaction scope.
                _providers.Value.Remove(provider.Definition.Type.Id);
            }
            catch (Exception e)
            {
                throw new SsoProviderUnregisterException(GetType(), provider.Definition.Type, e);
            }
        }

        /// <summary>
        /// Ensures that all providers are up to date with their 
        /// supported installation versions present in repository.
        /// </summary>
        public void EnsureDatabaseConsistency()
        {
            try
            {
                // The first failing provider stops the loop. Providers before it have already been
                // saved in their own transactions.
                foreach (SsoProvider provider in _providers.Value.Values)
                {
                    provider.EnsureDbConsistency();
                }
            }
            catch (Exception e)
            {
                throw new SsoProviderException(GetType(), e, "Failed to upgrade authentication systems.");
            }
        }

        #region IEnumerable<SsoProvider> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="IEnumerator"/> object that can be 
        /// used to iterate through the collection.</returns>
        public IEnumerator<SsoProvider> GetEnumerator()
        {
            // Union removes duplicates, and the basic system always comes last.
            return _providers.Value.Values.Union(_basicProvider).GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="IEnumerator"/> object that can be 
        /// used to iterate through the collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the resources used by this object.
        /// </summary>
        public void Dispose()
        {
            // The providers are not reloaded just to dispose them. A Refresh after this makes the
            // collection loadable again.
            if (_providers.IsValueCreated)
            {
                foreach (SsoProvider provider in _providers.Value.Values)
                {
                    provider.Close();
                }

                _providers.Value.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Loads all registered security systems.
        /// </summary>
        private Dictionary<ObjectId, SsoProvider> Load()
        {
            Dictionary<ObjectId, SsoProvider> result = new Dictionary<ObjectId, SsoProvider>();

            // Since provider is supposed to behave differently for each DB version it can be registered for
            // Setup the collection as only whose installation versions matches a repository object's version.
            string filter = string.Format(
                "{0}='{1}'",
                ObjectDescriptors.SsoProviderEntry.Properties.IDVersion.Identifier, 
                Repository.CurrentDatabaseInterface.Id);
            var list = this.Repository.SelectObjects(
                        ObjectDescriptors.SsoProviderEntry,
                        filter,
                        DataLoadingType.AllRow,
                        DataReturnType.DataSet);

            if (list != null)
            {
                foreach (ArrayList record in list)
                {
                    ObjectId providerId = record[ObjectDescriptors.SsoProviderEntry.Properties.SSOType.Index].ToObjectId();
                    SsoProviderDefinition definition = SsoProviderDefinitions.Get(providerId);
                    // Unknown provider types are logged and skipped, not treated as errors, so one
                    // stale record does not stop the loading.
                    if (definition != null)
                    {
                        var provider = new SsoProvider(this, definition, record);
                        result.Add(providerId, provider);
                    }
                    else
                    {
                        ApplicationContext.Log.Error(GetType(), 2402, "SSO provider '{0}' is not a known provider. Ignoring.", providerId);
                    }
                }
            }

            // Register potentially missing providers
            filter = string.Format(
                "{0}<>'{1}'",
                ObjectDescriptors.SsoProviderEntry.Properties.IDVersion.Identifier,
                this.Repository.DatabaseInterfaces.OrderBy(iface => iface.Version).Last().Id);
            list = this.Repository.SelectObjects(
                        ObjectDescriptors.SsoProviderEntry,
                        filter,
                        DataLoadingType.AllRow,
                        DataReturnType.DataSet);

            if (list != null)
            {
                foreach (ArrayList record in list)
                {
                    ObjectId providerId = record[ObjectDescriptors.SsoProviderEntry.Properties.SSOType.Index].ToObjectId();
                    SsoProviderDefinition definition = SsoProviderDefinitions.Get(providerId);
                    if (definition != null)
                    {
                        // A system found in both queries keeps the instance made from the current
                        // interface record, which is more specific.
                        if (!result.ContainsKey(providerId))
                        {
                            var provider = new SsoProvider(this, definition, null);
                            result.Add(providerId, provider);
                        }
                    }
                    else
                    {
                        ApplicationContext.Log.Error(GetType(), 2402, "SSO provider '{0}' is not a known provider. Ignoring.", providerId);
                    }
                }
            }

            return result;
        }
    }
}
