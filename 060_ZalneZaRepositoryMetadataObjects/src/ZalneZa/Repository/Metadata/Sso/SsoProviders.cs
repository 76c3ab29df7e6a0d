using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Threading;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Administration;
using ZalneZa.Repository.Metadata.Objects;
using PostSharp.Aspects;


namespace ZalneZa.Repository.Metadata.Sso
{
  /// <summary>
  /// Thread-safe cache of SSO providers keyed by provider type id, loaded from repository data on
  /// first access.
  /// </summary>
  internal class SsoProviders : ISsoProviders, ISsoProvidersEx
  {
    private ConcurrentDictionary<ObjectId, SsoProvider> _providers;
    private readonly object _syncRoot = new object();

    public SsoProviders(Repository repository)
    {
      Repository = repository;
    }

    public int Count
    {
      get { return Providers.Count; }
    }

    /// <summary>
    /// Null when no provider has the given id.
    /// </summary>
    public ISsoProvider this[ObjectId id]
    {
      get
      {
        SsoProvider result;
        Providers.TryGetValue(id, out result);
        return result;
      }
    }

    /// <summary>
    /// Linear scan over providers; null when no provider has the given type.
    /// </summary>
    public ISsoProvider this[AuthenticationSystem type]
    {
      get { return Providers.Values.FirstOrDefault(p => p.Type == type); }
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collections.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
    /// </returns>
    public IEnumerator<ISsoProvider> GetEnumerator()
    {
      return Providers.Values.GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
    /// </returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    /// <summary>
    /// Get provider by id.
    /// </summary>
    /// <param name="id">The provider id.</param>
    /// <returns>The provider or null if there is no provider with given id.</returns>
    [Log]
    ISsoProviderEx ISsoProvidersEx.this[ObjectId id]
    {
      get
      {
        SsoProvider result;
        Providers.TryGetValue(id, out result);
        return result;
      }
    }

    [Log]
    ISsoProviderEx ISsoProvidersEx.this[AuthenticationSystem type]
    {
      get { return Providers.Values.FirstOrDefault(p => p.Type == type); }
    }

    /// <summary>
    /// The first lookup gives a quick error for a known provider; the add below still tolerates a
    /// concurrent registration by keeping the existing entry.
    /// </summary>
    public ISsoProviderEx RegisterProvider(AuthenticationSystem type)
    {
      ArgumentValidator.IsNotNull("type", type);

      Repository.CheckPermission(GetType(), PermissionID.SsoPermission.AdministerSSO);

      SsoProvider existingProvider;
      if (Providers.TryGetValue(type.Id, out existingProvider))
        throw new SsoProviderAlreadyRegisteredException(GetType(), type);

      return TryAddProviderInternal(type.Id, () =>
        {
          // The store is written inside the add factory, so it runs only when the key is absent at
          // that moment.
          var data = Repository.AdminData.RegisterSsoProvider(type.Id);
          if (data == null)
            throw new SsoProviderNotRegisteredException(GetType(), type);

          // Cached authorization object types are dropped so the new provider's user and group
          // types are loaded.
          Repository.InvalidateAuthorizationObjectTypes();
          return data;
        });
    }

    [Log]
    IEnumerator<ISsoProviderEx> IEnumerable<ISsoProviderEx>.GetEnumerator()
    {
      return Providers.Values.GetEnumerator();
    }

    #region Private members
    
    /// <summary>
    /// Gets the repository reference.
    /// </summary>
    /// <value>
    /// The repository reference.
    /// </value>
    public Repository Repository { get; private set; }

    /// <summary>
    /// Gets the providers.
    /// </summary>
    /// <value>
    /// The providers.
    /// </value>
    private ConcurrentDictionary<ObjectId, SsoProvider> Providers
    {
      get
      {
        // Loaded once under the lock; duplicate ids from the data source keep the first
        // descriptor.
        return ThreadHelper.EnsureInitialized(ref _providers, () =>
          {
            var pr = new ConcurrentDictionary<ObjectId, SsoProvider>();

            foreach (SsoProviderDescriptor data in Repository.Data.GetSsoProviders())
            {
              pr.TryAdd(data.Type.Id, new SsoProvider(this, data));
            }

            return pr;
          }, _syncRoot);
      }
    }

    /// <summary>
    /// Removes the registration entry only when this call actually removed the provider, so a
    /// repeated unregister does nothing further.
    /// </summary>
    public void OnUnregister(ObjectId providerId)
    {
      SsoProvider ignoredResult;
      if (Providers.TryRemove(providerId, out ignoredResult))
        ((RepositoryRegistration)Repository.Registration).TryRemoveSsoProvider(providerId);
    }

    /// <summary>
    /// Adds a provider to the Providers if the specified key is not
    /// already in the Providers.
    /// </summary>
    /// <param name="providerId">The provider id.</param>
    /// <returns>The existing or added provider.</returns>
    internal SsoProvider TryAddProviderInternal(ObjectId providerId, SsoProviderDescriptor providerData)
    {
      return TryAddProviderInternal(providerId, () => providerData);
    }

    /// <summary>
    /// Adds a provider to the Providers if the specified key is not
    /// already in the Providers.
    /// </summary>
    /// <param name="providerId">The provider id.</param>
    /// <returns>The existing or added provider.</returns>
    internal SsoProvider TryAddProviderInternal(ObjectId providerId, Func<SsoProviderDescriptor> providerData)
    {
      // The add factory of AddOrUpdate may run on several threads before one wins, so this flag
      // only records that this call ran the factory.
      bool added = false;

      SsoProvider result = Providers.AddOrUpdate(
        key: providerId,
        addValueFactory: id =>
        {
          added = true;
          return new SsoProvider(this, providerData());
        },
        updateValueFactory: (id, existing) => existing);

      if (added)
      {
        ((RepositoryRegistration)Repository.Registration).TryAddSsoProvider(providerId);
        return result;
      }

      return result;
    }

    #endregion
  }
}
