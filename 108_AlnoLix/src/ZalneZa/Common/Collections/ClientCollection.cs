#region usings

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading;
using ZalneZa.Common.Collections.Storable;
using ZalneZa.Common.Extenders;

#endregion

namespace ZalneZa.Common.Collections
{
  /// <summary>
  /// This base class implements the local cache management as well as the 
  /// events to be fired in case the elements being changed. It is 
  /// effective as it knows about the single elements only, hence it does
  /// not enumerate all items to find an element with a given id.
  /// </summary>
  /// <typeparam name="TId">The type of the id of the element(s) being managed/cached.</typeparam>
  /// <typeparam name="TAdmin">The type of the element(s) being manages/cached</typeparam>
  /// <typeparam name="TContract">The type of the contract data</typeparam>
  [DebuggerDisplay("{DebuggerDisplay,nq}")]
  public abstract class ClientCollection<TId, TAdmin, TContract> : IDisposable
    where TAdmin : class
  {
    #region Constants

    /// <summary>
    /// All nested locks supporting default.
    /// This means that similar locks can be local injected into nested public calls.
    /// </summary>
    private const LockRecursionPolicy DefaultRecursionPolicy = LockRecursionPolicy.SupportsRecursion;

    #endregion

    #region Private members

    /// <summary>
    /// Keyed by id with the supplied comparer; a null comparer gives the dictionary default for
    /// TId.
    /// </summary>
    private readonly Dictionary<TId, TAdmin> _objects;

    private readonly ReaderWriterLockSlim _lock;
    private bool _isDirty;

    #endregion
    #region Ctor

    /// <summary>
    /// Default ctor using <see cref="DefaultRecursionPolicy"/>.
    /// </summary>
    protected ClientCollection(IEqualityComparer<TId> keyComparer)
      : this(keyComparer, DefaultRecursionPolicy)
    {
    }

    /// <summary>
    /// Default ctor.
    /// </summary>
    protected ClientCollection(IEqualityComparer<TId> keyComparer = null, LockRecursionPolicy policy = DefaultRecursionPolicy)
    {
      _lock = new ReaderWriterLockSlim(policy);
      _objects = new Dictionary<TId, TAdmin>(keyComparer);
      // Starts dirty so the first full read pulls every object from the server before answering.
      _isDirty = true;
    }

    #endregion

    #region IDisposable Implementation

    /// <summary>
    /// See <see cref="IDisposable"/>.
    /// </summary>
    public virtual void Dispose()
    {
      // The lock is disposed before the elements, so no other call may run on this collection once
      // Dispose has started.
      _lock.Dispose();

      // Dispose all elements if necessary (usually elements do not have to be disposed)
      foreach (TAdmin item in _objects.Values)
      {
        var disp = item as IDisposable;

        if (disp != null)
        {
          disp.Dispose();
        }
      }
    }

    #endregion

    #region ContractInvariantMethod

    [ContractInvariantMethod]
    private void ContractInvariantMethod()
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the object specified by id.
    /// </summary>
    public TAdmin this[TId id]
    {
      get
      {
        TAdmin result = Get(new GetByIdLoader(id));
        return result;
      }
    }

    /// <summary>
    /// Gets the objects server count.
    /// </summary>
    public int Count
    {
      get
      {
        // An upgradeable read lock is needed because EnsureLoaded may take the write lock to fill
        // the cache.
        using (Lock.UpgradeableReadLock())
        {
          EnsureLoaded();

          // once loaded we do not have to destinguish between local and server objects.
          return _objects.Count;
        }
      }
    }

    /// <summary>
    /// Gets the first element if there is only one or null.
    /// </summary>
    public TAdmin SingleOrNull
    {
      get
      {
        using (Lock.UpgradeableReadLock())
        {
          // Count runs EnsureLoaded, so First() sees a filled cache; with zero or two or more
          // objects the result is null.
          TAdmin result = Count == 1 ? _objects.Values.First() : default(TAdmin);
          return result;
        }
      }
    }

    /// <summary>
    /// Indicates whether the client can get a single object from the server.
    /// If it can, the client cache wont be filled with all objects once if a single object is requested.
    /// In case the client cache is already filled, no additional calls to the server will be performed.
    /// </summary>
    protected virtual bool IsLoadSingleSupported
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Returns true if the current thread has the write lock.
    /// </summary>
    protected bool IsWriteLockHeld
    {
      get
      {
        return Lock.IsWriteLockHeld;
      }
    }

    /// <summary>
    /// Returns true if the current thread has the read lock.
    /// </summary>
    protected bool IsReadLockHeld
    {
      get
      {
        return Lock.IsReadLockHeld;
      }
    }

    /// <summary>
    /// Returns true if the current thread has the upgradeable read lock.
    /// </summary>
    protected bool IsUpgradeableReadLockHeld
    {
      get
      {
        return Lock.IsUpgradeableReadLockHeld;
      }
    }

    /// <summary>
    /// Gets the lock that is protecting this instance.
    /// </summary>
    protected ReaderWriterLockSlim Lock
    {
      get
      {
        return _lock;
      }
    }

    /// <summary>
    /// IsFullyLoaded is shown as a fixed text, not the actual load state.
    /// </summary>
    private string DebuggerDisplay
    {
      get
      {
        var loaded = "<todo>";
        return string.Format("{0}: Count:{1} IsDirty:{2} IsFullyLoaded:{3}", GetType().Name, _objects.Count, _isDirty, loaded);
      }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Get an element by id.
    /// </summary>
    /// <param name="id">The identifier of the element to match</param>
    /// <returns>
    /// The element if the identifier matches at least one element or <c>Null</c> otherwise.
    /// </returns>
    protected TAdmin Get(TId id)
    {
      TAdmin result = Get(new GetByIdLoader(id));
      return result;
    }

    /// <summary>
    /// Get an element using a <see cref="ILoader"/>.
    /// </summary>
    /// <param name="loader">The loader to load and synchronize the element if missing</param>
    /// <returns>
    /// The first loader result if the predicate matches at least one element or <c>Null</c> otherwise.
    /// </returns>
    protected TAdmin Get(ILoader loader)
    {
      TAdmin result;

      using (Lock.UpgradeableReadLock())
      {
        // Try to return from local cache first.
        result = loader.GetLocal(this);
        // A null local result leads to a server call; a hit never contacts the server.
        if (result == null)
        {
          // With single load, one object is fetched and cached; otherwise the whole set is loaded,
          // and only while the cache is dirty.
          if (IsLoadSingleSupported)
          {
            using (Lock.WriteLock())
            {
              // Load one object from server
              TContract data = loader.LoadSingle(this);
              // A default contract means the server did not find the object, and result stays
              // null.
              if (!ReferenceEquals(data, default(TContract)))
              {
                // Update keys.
                TId id = GetId(data);
                // The id is read and written back so the cached contract carries the key it is
                // stored under.
                SetId(data, id);

                // Add local.
                result = AddLocal(data);
              }
            }
          }
          else
          {
            // Load all objects from server (no search on server side available).
            EnsureLoaded();

            // Second chance and returned always (no nulllable)
            result = loader.GetLocal(this);
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Gets all elements matching a condition as <see cref="IList{T}"/>.
    /// </summary>
    /// <param name="predicate">The condition to match</param>
    /// <returns>
    /// The results that match the condition.
    /// </returns>
    protected IEnumerable<TAdmin> GetAll(Func<TAdmin, bool> predicate)
    {
      var result = new List<TAdmin>();

      using (Lock.UpgradeableReadLock())
      {
        // Matches are copied into a new list while the lock is held, so callers can enumerate
        // after it is released.
        EnsureLoaded();

        // Use private variable directly.
        result.AddRange(_objects.Values.Where(predicate));
      }

      return result;
    }

    /// <summary>
    /// Gets an element from local cache using it's identifier.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    protected TAdmin GetLocal(TId id)
    {
      TAdmin result;
      // Must be called with a lock held; it reads the dictionary without locking.
      _objects.TryGetValue(id, out result);

      return result;
    }

    /// <summary>
    /// Gets the first element that matches the predicate from local cache or Null.
    /// </summary>
    /// <param name="predicate">The predicate.</param>
    /// <returns></returns>
    protected TAdmin GetLocal(Func<TAdmin, bool> predicate)
    {
      TAdmin result = _objects.Values.FirstOrDefault(predicate);
      return result;
    }

    /// <summary>
    /// Adds a new object to the data collection.
    /// </summary>
    /// <param name="data">the contract data to use</param>
    /// <returns>Admin object on success or Null otherwise</returns>
    protected TAdmin Add(TContract data)
    {
      return Add(data, null);
    }

    /// <summary>
    /// Adds a new object to the data collection using an predicate to prevent the object add.
    /// </summary>
    /// <param name="data">the contract data to use</param>
    /// <param name="canAdd">The predicate that has to return true to add the object.</param>
    /// <returns>Admin object on success or Null otherwise</returns>
    protected TAdmin Add(TContract data, Predicate<TAdmin> canAdd)
    {
      TAdmin result = default(TAdmin);

      try
      {
        using (Lock.UpgradeableReadLock())
        {
          // poor performance append.
          TAdmin obj = GetLocal(data);

          // The predicate receives the existing local object, or null when none exists, and can
          // veto the add in either case.
          if (canAdd != null && !canAdd(obj))
          {
            return result;
          }

          if (obj == null)
          {
            // The server call runs under the upgradeable lock only, so readers continue while it
            // is in progress.
            TId id = AddServer(data);

            // A default id means the server did not create the object, and no local entry is made.
            if (!EqualityComparer<TId>.Default.Equals(id, default(TId)))
            {
              using (Lock.WriteLock())
              {
                // Need to check for existance once more. This is absolutely necessary
                // in phases where the lock is released, although there is only one instance
                // of the current client and the current client is the same as the server.
                // This would happen with a naming service based remote communication.
                obj = GetLocal(data);
                // If another path cached the object during the server call, nothing is added and
                // the result stays null, so no New event fires.
                if (obj == null)
                {
                  SetId(data, id);
                  result = AddLocal(data);
                }
              }
            }
          }
          else
          {
            // default(TAdmin) because we do not signal a new element only an updated one
            using (Lock.WriteLock())
            {
              AddLocalExist(data);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // data.ToString() runs inside the catch, so a null data raises its own exception here
        // instead of the wrapped one.
        throw new ClientCollectionException(GetType(), ex, "Failed to add object. ObjectType:{0} ToString:{{{1}}}", typeof(TAdmin).Name, data.ToString()); 
      }

      // thumbs up & down
      if (result != null)
      {
        // The event fires after every lock is released, so handlers may call back into the
        // collection.
        FireChanged(EventType.New, result);
      }

      return result;
    }

    /// <summary>
    /// Adds a range of new object to the data collection using an predicate to prevent the object add.
    /// If local add is enough, better use <see cref="AddRangeLocal"/>, as this might cause a deadlock in the
    /// genuinly decendants.
    /// </summary>
    /// <param name="data">the contract data to use</param>
    /// <param name="canAddPredicate">The predicate that has to return true to add the object.</param>
    /// <returns>Enumerator with the admin objects. Can be less if the server does not return all instances. </returns>
    protected TAdmin[] AddRange(TContract[] data, Predicate<TAdmin> canAddPredicate = null)
    {
      var result = new List<TAdmin>();

      using (Lock.WriteLock())
      {
        // Each Add holds locks recursively and raises its events inside this write lock; a null
        // entry marks a contract that was not added.
        result.AddRange(data.Select(contract => Add(contract, canAddPredicate)));
      }

      return result.ToArray();
    }

    /// <summary>
    /// Adds a range of new object to the local data collection using an predicate to prevent the object add.
    /// </summary>
    /// <param name="data">the contract data to use</param>
    /// <param name="canAddPredicate">The predicate that has to return true to add the object.</param>
    /// <returns>Enumerator with the admin objects. Can be less if the server does not return all instances. </returns>
    protected TAdmin[] AddRangeLocal(TContract[] data, Predicate<TContract> canAddPredicate = null)
    {
      var result = new List<TAdmin>();
      using (Lock.WriteLock())
      {
        foreach (TContract contract in data)
        {
          TAdmin obj = default(TAdmin);
          if (canAddPredicate == null || canAddPredicate(contract))
          {
            obj = AddLocal(contract);
          }
          // Skipped or duplicate contracts leave a null entry, so the result array always has one
          // slot per input, in input order.
          result.Add(obj);
        }
      }

      // thumbs up & down
      foreach (var admin in result)
      {
        if (admin != null)
        {
          FireChanged(EventType.New, admin);
        }
      }

      return result.ToArray();
    }

    /// <summary>
    /// Adds an object to local list by contract data. 
    /// Note!!! This does not add the object to the db or to framework. 
    /// This should only called from the EntityServiceClient level.
    /// One-Way Lock:
    /// <see cref="Lock"/>
    /// </summary>
    /// <param name="data">Contract data.</param>
    /// <returns>Admin Object.</returns>
    private TAdmin AddLocal(TContract data)
    {
      TAdmin result = default(TAdmin);

      TId id = GetId(data);
      // A duplicate id is never overwritten; the existing entry stays and null is returned.
      if (!this._objects.ContainsKey(id))
      {
        result = Create(data);
        _objects.Add(id, result);
      }
      else
      {
        result = null;
      }

      if (result != null)
      {
        // The hook runs only for newly created entries, under the caller's lock.
        AddLocalAfter(result, data);
      }

      return result;
    }

    /// <summary>
    /// Will be triggered after successfull local add.
    /// </summary>
    protected virtual void AddLocalAfter(TAdmin obj, TContract data)
    {
    }

    /// <summary>
    /// Handles already existing objects in <see cref="Add(TContract, Predicate{TAdmin})"/>.
    /// This allows us to update existing objects. 
    /// </summary>
    /// <param name="data">Contract data.</param>
    protected virtual void AddLocalExist(TContract data)
    {
    }

    /// <summary>
    /// remove an object to the data collection. Identified by its id.
    /// </summary>
    /// <param name="data">the contract data to use</param>
    /// <returns>true on success or false otherwise</returns>
    protected bool Remove(TContract data)
    {
      bool result = Remove(new RemoveByIdRemover(data));
      return result;
    }

    /// <summary>
    /// remove an object to the data collection using a remover.
    /// </summary>
    /// <param name="remover">the contract remover to use</param>
    /// <returns>true on success or false otherwise</returns>
    protected bool Remove(IRemover remover)
    {
      bool result = false;
      TAdmin obj = default(TAdmin); // shortcut for event dispatching.

      try
      {
        using (Lock.UpgradeableReadLock())
        {
          // poor performance append.
          obj = remover.GetLocal(this);

          // The server remove and local remove are done only for objects present in the cache; an
          // uncached object returns false without contacting the server.
          if (obj != null)
          {
            using (Lock.WriteLock())
            {
              remover.RemoveServer(this);
              TContract localData = remover.GetRemoveLocalData(this);
              // A default contract from the remover skips the local removal, while the server
              // removal has already run.
              if (!ReferenceEquals(localData, default(TContract)))
              {
                RemoveLocal(localData);
              }
            }

            result = true;
          }
        }
      }
      catch (Exception ex)
      {
        throw new ClientCollectionException(GetType(), ex, "Failed to remove object. ObjectType:{0} ToString:{{{1}}}", typeof(TAdmin).Name, obj != null ? obj.ToString() : "<null>");
      }

      // thumbs up & down
      if (obj != null)
      {
        FireChanged(EventType.Remove, obj);
      }

      return result;
    }

    /// <summary>
    /// Removes an object from local cache using the contract data by its id.
    /// </summary>
    /// <param name="data">The contract data</param>
    private void RemoveLocal(TContract data)
    {
      if (RemoveLocalBefore(data))
      {
        TId id = GetId(data);
        _objects.Remove(id);
      }
    }

    /// <summary>
    /// This method will be called before deletion. If true is returned, the element will be removed.
    /// Note this will be called within a write lock.
    /// </summary>
    protected virtual bool RemoveLocalBefore(TContract data)
    {
      return true;
    }

    /// <summary>
    /// Handles the change event to get synchronous process for the collection.
    /// </summary>
    protected void OnChanged(EventType type, TContract data)
    {
      // The result stays null for unknown event types, and then no event is fired.
      TAdmin result = default(TAdmin); // default for event firing
      bool fireEvent = true;

      // check client filter
      if (!IsChangeDataValid(data))
      {
        return;
      }

      try
      {
        using (Lock.WriteLock())
        {
          // try to get admin from list with Id
          result = GetLocal(data);

          // handles events
          switch (type)
          {
            case EventType.New:
              // new object
              result = result == null ? AddLocal(data) : null;
              break;

            case EventType.Remove:
              // remove object from user list
              if (result != null)
              {
                RemoveLocal(data);
              }
              break;

            case EventType.Change:
              // update object
              IStorableWorker dbHandle = result as IStorableWorker;
              if (dbHandle != null)
              {
                // The object decides whether the change is worth an event; non-storable objects
                // fire Change without being updated.
                fireEvent = dbHandle.DoUpdate(new StorableUpdater(this, result, data));
              }
              break;

            default:
              result = default(TAdmin);
              break;
          }
        }
      }
      catch (Exception ex)
      {
        throw new ClientCollectionException(GetType(), ex, "Failed to change object. ObjectType:{0} ToString:{{{1}}}", typeof(TAdmin).Name, result != null ? result.ToString() : "<null>");
      }

      // thumbs up & down
      if (result != null)
      {
        if (fireEvent)
        {
          FireChanged(type, result);
        }
      }
    }

    /// <summary>
    /// Will be triggered on changes.
    /// Defaults to nothing. You should override to fire the notifications globally.
    /// </summary>
    /// <param name="type">Type of the modification.</param>
    /// <param name="obj">Item that has been changed.</param>
    protected virtual void FireChanged(EventType type, TAdmin obj)
    {
    }

    /// <summary>
    /// Loads a single object from source (if supported by source, see
    /// <see cref="IsLoadSingleSupported"/>.
    /// Defaults to returning the default contract value.
    /// </summary>
    /// <param name="id">Identifier of the requested object.</param>
    /// <returns>Contract object from source or Null if not found.</returns>
    protected virtual TContract LoadSingle(TId id)
    {
      return default(TContract);
    }

    /// <summary>
    /// Loads all objects once
    /// if they have not been loaded so far.
    /// </summary>
    private void EnsureLoaded()
    {
      // The dirty check runs without the write lock; callers hold the upgradeable lock, so only
      // one thread at a time can reach the reload.
      if (_isDirty)
      {
        using (Lock.WriteLock())
        {
          // The cache is rebuilt from scratch, so locally added objects not returned by the server
          // disappear.
          _objects.Clear();

          foreach (var data in ServerEnumerable)
          {
            AddLocal(data);
          }

          // Cleared only after every server contract was added, so an exception while loading
          // leaves the cache dirty and the next read retries.
          _isDirty = false;
        }
      }
    }

    /// <summary>
    /// Determines whether an object is available in local cache.
    /// Do NOT use this method without a lock!. Except IsLocal.
    /// </summary>
    protected bool IsLoaded(TId id)
    {
      using (Lock.ReadLock())
      {
        return _objects.ContainsKey(id);
      }
    }

    /// <summary>
    /// Clears the local cache but does NOT signal an event.
    /// Note, GC will (eventually) free local contracts, but owner is responsible to dispose instances.
    /// </summary>
    protected void ClearLocal()
    {
      using (Lock.WriteLock())
      {
        _objects.Clear();
        // Marking dirty makes the next full read reload everything from the server.
        _isDirty = true;
      }
    }

    /// <summary>
    /// Returns an enumerable of all cached objects. 
    /// No objects are excluded. This also returns objects
    /// that are disabled, expired or what ever.
    /// </summary>
    /// <returns>An enumerable with all cached objects.</returns>
    protected IEnumerable<TAdmin> GetEnumerable()
    {
      using (Lock.UpgradeableReadLock())
      {
        EnsureLoaded();

        // A copy of the values is taken while the lock is held, so callers can enumerate it after
        // the lock is released.
        return _objects.Values.ToList();
      }
    }

    #endregion

    #region Abstract methods

    /// <summary>
    /// Enumerator for server backed reading method.
    /// </summary>
    protected abstract IEnumerable<TContract> ServerEnumerable { get; }

    /// <summary>
    /// Gets the local object by its data id.
    /// </summary>
    /// <param name="data">Contract data object.</param>
    /// <returns>Admin object.</returns>
    protected abstract TAdmin GetLocal(TContract data);

    /// <summary>
    /// Adds the object to the server.
    /// </summary>
    /// <param name="data">data for the new object</param>
    /// <returns>the id of the new object</returns>
    protected abstract TId AddServer(TContract data);

    /// <summary>
    /// Creates the admin object from contract data raw pointer.
    /// </summary>
    /// <param name="data">Contract data.</param>
    /// <returns>Admin object.</returns>
    protected abstract TAdmin Create(TContract data);

    /// <summary>
    /// Removes an object from server.
    /// </summary>
    /// <param name="obj">Admin object to delete.</param>
    protected abstract void RemoveServer(TAdmin obj);

    /// <summary>
    /// Checks the contract data for being valid or release the local object.
    /// This method is called during client side storage update.
    /// It updates local storage using only allowed contract data.
    /// </summary>
    /// <param name="data">Stored contract data to test.</param>
    /// <returns>true if still allowed or false if not allowed</returns>
    protected abstract bool IsChangeDataValid(TContract data);

    /// <summary>
    /// Updates the local contract data to match the data part of the updated object.
    /// </summary>
    /// <param name="obj">The live (most present) object to update form</param>
    /// <param name="data">The stored contract data to update (if valid)</param>
    protected abstract void UpdateLocal(TAdmin obj, TContract data);

    /// <summary>
    /// Gets the identifier of the contract data object.
    /// </summary>
    /// <param name="data">The contract data to retrieve the id from.</param>
    /// <returns>the id of the contract data.</returns>
    protected abstract TId GetId(TContract data);

    /// <summary>
    /// Sets the identifier for a contract data object.
    /// </summary>
    /// <param name="data">The contract data to set the id.</param>
    /// <param name="id">The id for the contract data.</param>
    protected abstract void SetId(TContract data, TId id);

    #endregion

    #region Nested class: StorableUpdater

    private sealed class StorableUpdater : IStorableUpdater
    {
      private readonly ClientCollection<TId, TAdmin, TContract> _source;
      private readonly TAdmin _obj;
      private readonly TContract _data;

      internal StorableUpdater(ClientCollection<TId, TAdmin, TContract> source, TAdmin obj, TContract data)
      {
        _source = source;
        _obj = obj;
        _data = data;
      }

      public void Update()
      {
        _source.UpdateLocal(_obj, _data);
      }
    }

    #endregion

    #region Stuff for GetByIdLoader

    protected interface ILoader
    {
      TAdmin GetLocal<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>;

      TContract LoadSingle<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>;
    }

    private sealed class GetByIdLoader : ILoader
    {
      private readonly TId _id;

      internal GetByIdLoader(TId id)
      {
        _id = id;
      }

      public TAdmin GetLocal<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>
      {
        TAdmin result = source.GetLocal(_id);
        return result;
      }

      public TContract LoadSingle<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>
      {
        TContract result = source.LoadSingle(_id);
        return result;
      }
    }

    #endregion

    #region Stuff for RemoveByIdRemover

    protected interface IRemover
    {
      TAdmin GetLocal<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>;

      void RemoveServer<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>;

      TContract GetRemoveLocalData<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>;
    }

    private sealed class RemoveByIdRemover : IRemover
    {
      private readonly TContract _data;

      internal RemoveByIdRemover(TContract data)
      {
        _data = data;
      }

      public TAdmin GetLocal<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>
      {
        TAdmin result = source.GetLocal(_data);
        return result;
      }

      public void RemoveServer<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>
      {
        // The object is looked up again at remove time; Remove calls this only after GetLocal
        // found it.
        TAdmin obj = GetLocal(source);

        source.RemoveServer(obj);
      }

      public TContract GetRemoveLocalData<TCol>(TCol source)
        where TCol : ClientCollection<TId, TAdmin, TContract>
      {
        return _data;
      }
    }

    #endregion

    #region Nested class: EventType

    protected enum EventType
    {
      New,
      Remove,
      Change
    }

    #endregion
  }
}
