using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Collections
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class ClientCollectionBase<TId, TAdmin, TContract> : EasyDispose, IRefreshable, ILoadAsync
        where TAdmin : class
        where TContract : class
    {
        protected ClientCollectionBase(IEqualityComparer<TId> keyComparer = null)
        {
            this._serverEnumerated = false;
            this._keyComparer = keyComparer ?? EqualityComparer<TId>.Default;
            this._objects = new ConcurrentDictionary<TId, ObjectMetadata>(this._keyComparer);
        }

        private readonly IEqualityComparer<TId> _keyComparer;

        private readonly ConcurrentDictionary<TId, ObjectMetadata> _objects;

        /// <summary>
        /// Volatile because it is read outside the lock in EnsureLoaded, LoadAsyncInternal and Get.
        /// </summary>
        private volatile Boolean _serverEnumerated;
        private volatile Boolean _refreshed = false;
        private PageDescriptor _pageDescriptor;

        protected abstract IEnumerable<TContract> GetServerEnumerable();

        protected abstract TAdmin Create(TContract data);

        protected abstract TId AddServer(TContract data);

        protected abstract void RemoveServer(TAdmin obj);

        protected abstract Boolean UpdateLocal(TAdmin obj, TContract data);

        protected abstract TId GetId(TContract data);

        protected abstract void SetId(TContract data, TId id);

        public Int32 Count
        {
            get
            {
                // Reading the count triggers a full load.
                this.EnsureLoaded();
                return this._objects.Count;
            }
        }

        public TAdmin this[TId id]
        {
            get
            {
                ArgumentValidator.IsNotNull("id", id);
                return this.Get(id);
            }
        }

        public virtual DateTime? LastRefresh { get; set; }

        public virtual Boolean IsLoaded => this.ServerEnumerated;

        public virtual void Refresh()
        {
            this.Refresh(false);
        }

        /// <summary>
        /// High-level method with support of ClientCollectionBase mechanisms. Calls protected virtual <see cref="GetServerEnumerableAsync"/> method. Use it in client code.
        /// </summary>
        public virtual Task LoadAsync()
        {
            return this.LoadAsyncInternal();
        }

        protected virtual Boolean IsLoadSingleSupported => false;

        protected virtual Boolean IsDelayedAddSupported => false;

        /// <summary>
        /// Default Page Descriptor used for "GetAll" methods
        /// </summary>
        protected PageDescriptor PageDescriptor
        {
            get { return this._pageDescriptor; }

            set
            {
                if (value != null)
                {
                    Validation.Validation.Validate(value);
                }

                PageDescriptor oldValue;

                // Uses the same lock as loading, so a descriptor change cannot interleave with a
                // load. Refresh runs only when the value really changes, nulls included.
                lock (this._objects)
                {
                    oldValue = this._pageDescriptor;
                    this._pageDescriptor = value;
                    
                    if (false == Object.Equals(oldValue, value))
                    {
                        this.Refresh(false);
                    }
                }
            }
        }

        /// <summary>
        /// Low-Level method! Override this method to support async loading. Do no use this method on client side. Use <see cref="LoadAsync"/> instead.
        /// </summary>
        protected virtual Task<IEnumerable<TContract>> GetServerEnumerableAsync()
        {
            // The default runs the synchronous fetch on the caller's thread and returns a
            // completed task.
            return Task.FromResult(this.GetServerEnumerable());
        }

        /// <summary>
        /// Do not use. Will be deleted!
        /// </summary>
        [Obsolete]
        protected virtual TAdmin Create(TContract data, Boolean loaded)
        {
            return default(TAdmin);
        }

        protected virtual Task<TId> AddServerAsync(TContract data)
        {
            return Task.FromResult(this.AddServer(data));
        }

        protected virtual Task RemoveServerAsync(TAdmin obj)
        {
            this.RemoveServer(obj);
            return Task.FromResult(true);
        }

        protected virtual Boolean UpdateLocal(TContract data)
        {
            return this.TryUpdateLocal(data);
        }

        /// <summary>
        /// Refresh does not fetch unless forceLoad is set; it only makes the next access reload and
        /// diff.
        /// </summary>
        protected virtual void Refresh(Boolean forceLoad)
        {
            // Clearing _serverEnumerated forces the next EnsureLoaded to run. Setting _refreshed
            // makes that run remove and update entries, not just add them.
            this._serverEnumerated = false;
            this._refreshed = true;

            if (false == forceLoad)
            {
                // Mark all local objects as Need Refresh
                foreach (var m in this._objects.Values)
                {
                    // The mark makes Get reload this single item when IsLoadSingleSupported is
                    // set. It is cleared by an update or by a re-add of the same id.
                    m.Refresh = true;
                }
            }

            // If requested a full load immediately (user case)
            if (forceLoad)
            {
                // GetAll is not an iterator, so EnsureLoaded runs here at once even though the
                // returned sequence is discarded.
                this.GetAll();
            }

            this.LastRefresh = DateTime.UtcNow;
        }

        protected virtual TContract LoadSingle(TId id)
        {
            return default(TContract);
        }

        protected virtual void AddLocalAfter(TAdmin obj, TContract data)
        {
        }

        protected virtual void AddLocalExist(TContract data)
        {
        }

        protected virtual Boolean RemoveLocalBefore(TContract data)
        {
            return true;
        }

        protected virtual Boolean IsDataValid(TContract data)
        {
            return true;
        }

        protected virtual void OnLoaded()
        {
            this.LastRefresh = DateTime.UtcNow;
        }

        protected virtual void OnLocalDataCleared()
        {
        }

        protected virtual void FireChanged(EventType type, TAdmin obj)
        {
        }

        /// <summary>
        /// Disposes each cached item that implements IDisposable; the entries stay in the
        /// dictionary.
        /// </summary>
        protected override void DestroyManagedResources()
        {
            foreach (var m in this._objects.Values)
            {
                var disposable = m.Object as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Low-Level method! Override GetServerEnumerableAsync() instead. Client aplication must use LoadAsync().
        /// </summary>
        protected bool ServerEnumerated => this._serverEnumerated;

        /// <summary>
        /// High-Level method. Use it only for the read-only enumerables. If you're dealing with dynamically changing set of records, use versions of Get... that take a data predicate.
        /// </summary>
        protected IEnumerable<TAdmin> GetAll()
        {
            this.EnsureLoaded();

            // Without a descriptor, the order is the dictionary's rather than the server's. With
            // one, entries are sorted by their stored position: TryAdd uses 0, AddLocal uses
            // Int32.MaxValue, and ties keep dictionary order.
            if (this.PageDescriptor == null)
            {
                return this._objects.Values.Select(m => m.Object);
            }

            return this._objects.Values.OrderBy(m => m.Order).Select(v => v.Object);
        }

        protected IEnumerable<TAdmin> GetAll(Predicate<TAdmin> predicate)
        {
            ArgumentValidator.IsNotNull("predicate", predicate);

            this.EnsureLoaded();

            return this._objects.Values.Select(o => o.Object).Where(o => predicate(o));
        }

        /// <summary>
        /// When single loads are supported, this never triggers a full load. A missing id is
        /// fetched alone and added without a New event.
        /// </summary>
        protected TAdmin Get(TId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            // Some collections may support load of a single entity. It overrides local filters because of changing data.
            if (this.IsLoadSingleSupported)
            {
                ObjectMetadata objectMetadata;

                // If object is loaded - return right away, otherwise hit the server.
                if (this._objects.TryGetValue(id, out objectMetadata))
                {
                    if (objectMetadata.Refresh)
                    {
                        var data = this.LoadSingle(id);
                        if (data != null)
                        {
                            this.TryUpdateLocal(data);
                        }
                    }

                    // TryUpdateLocal changes the stored object in place, so this is the same
                    // instance, now updated.
                    return objectMetadata.Object;
                }
                else
                {
                    // Once the full list has been read, a missing id means the server does not
                    // have it, so no single load is attempted.
                    if (this._serverEnumerated == false)
                    {
                        var data = this.LoadSingle(id);
                        if (data != null)
                        {
                            return this.AddLocal(data, false);
                        }
                    }
                    else
                    {
                        // Do not load if already reached end of data.
                        return default(TAdmin);
                    }
                }
            }
            else
            {
                this.EnsureLoaded();

                return this.GetLocal(id);
            }

            return default(TAdmin);
        }

        protected TAdmin GetLocal(TId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            ObjectMetadata objectMetadata;
            if (this._objects.TryGetValue(id, out objectMetadata))
            {
                return objectMetadata.Object;
            }

            return default(TAdmin);
        }

        protected TAdmin GetLocal(Func<TAdmin, bool> predicate)
        {
            ArgumentValidator.IsNotNull("predicate", predicate);

            // Searches only what is cached; no load is triggered.
            var value = this._objects.Values.Select(v => v.Object).FirstOrDefault(predicate);

            return value;
        }

        protected IEnumerable<TAdmin> GetLocalAll(Func<TAdmin, bool> predicate)
        {
            ArgumentValidator.IsNotNull("predicate", predicate);

            // Copied to an array so later changes to the collection do not affect the caller's
            // result.
            var values = this._objects.Values.Select(v => v.Object).Where(predicate).ToArray();

            return values;
        }

        /// <summary>
        /// The factory runs only when nothing matches. A null contract returns null; otherwise the
        /// item is added locally with a New event, without a server call.
        /// </summary>
        protected TAdmin GetLocalOrAdd(Func<TAdmin, bool> predicate, Func<TContract> contractFactory)
        {
            ArgumentValidator.IsNotNull("predicate", predicate);
            ArgumentValidator.IsNotNull("contractFactory", contractFactory);

            var value = this._objects.Values.Select(v => v.Object).FirstOrDefault(predicate);
            if (value == null)
            {
                var contract = contractFactory();
                if (contract != null)
                {
                    return this.AddLocal(contract);
                }
            }

            return value;
        }

        /// <summary>
        /// High-Level method. Use if you don't want an overhead from server-roundtrip if object do exists.
        /// </summary>
        protected Boolean TryAdd(TId id, TAdmin obj)
        {
            ArgumentValidator.IsNotNull("id", id);
            ArgumentValidator.IsNotNull("obj", obj);

            // Never replaces an existing entry and never calls the server. Order 0 sorts the item
            // with the first server position.
            if (this._objects.TryAdd(id, new ObjectMetadata(obj, 0)))
            {
                this.FireChanged(EventType.New, obj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Low-Level method added for backward compatibility! Use it in UI only for adding a new element. Do NOT USE it for adding server data.
        /// This is not an interface method required for derived classes. Use AddAsync() instead. 
        /// </summary>
        protected TAdmin Add(TContract data)
        {
            // A non-null result means the object already exists or was delay-added, and the server
            // is not called. SetId must come before AddLocal because the local key is taken from
            // GetId(data).
            var obj = this.TryAdd(data);
            if (obj == null)
            {
                var id = this.AddServer(data);

                this.SetId(data, id);

                obj = this.AddLocal(data);
            }

            return obj;
        }

        /// <summary>
        /// Low-Level method. Circumvents the usage of PageDescriptors
        /// </summary>
        protected async Task<TAdmin> AddAsync(TContract data)
        {
            var obj = this.TryAdd(data);
            if (obj == null)
            {
                var id = await this.AddServerAsync(data);

                this.SetId(data, id);

                obj = this.AddLocal(data);
            }

            return obj;
        }

        /// <summary>
        /// Common method for removing an object on the server.
        /// Makes no changes to the client collection if the specified object does not get properly removed on the server.
        /// Do NOT use it for other purposes than removing an object permanently from the server.
        /// </summary>
        protected Boolean Remove(TId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            // Get may load the item first. The server removal happens before the local one, so if
            // the server call throws, the local state is left as it was. A false return after this
            // point still means the server call ran.
            var obj = this.Get(id);
            if (obj == null)
            {
                return false;
            }

            this.RemoveServer(obj);

            ObjectMetadata objectMetadata;
            if (this._objects.TryRemove(id, out objectMetadata))
            {
                this.FireChanged(EventType.Remove, obj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Low-Level method! Circumvents the usage of PageDescriptors
        /// </summary>
        protected async Task<Boolean> RemoveAsync(TId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            var obj = this.Get(id);
            if (obj == null)
            {
                return false;
            }

            await this.RemoveServerAsync(obj);

            ObjectMetadata objectMetadata;
            if (this._objects.TryRemove(id, out objectMetadata))
            {
                this.FireChanged(EventType.Remove, obj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// New is ignored until the full list is loaded, since that load will bring the item in.
        /// Change and Remove act on what is cached; Remove honours the RemoveLocalBefore veto.
        /// </summary>
        protected void OnChanged(EventType type, TContract data)
        {
            ArgumentValidator.IsNotNull("data", data);

            switch (type)
            {
                case EventType.New:
                {
                    if (this.ServerEnumerated)
                    {
                        if (this.IsDataValid(data))
                        {
                            this.AddLocal(data);
                        }
                    }
                    break;
                }
                case EventType.Change:
                {
                    this.TryUpdateLocal(data);
                    break;
                }
                case EventType.Remove:
                {
                    this.TryRemoveLocal(data);
                    break;
                }

                default:
                {
                    // Reached only for values outside the three named members.
                    throw new CommonException(this.GetType(), "Unsupported value '{0}' of type '{1}'", type, type.GetType().Name);
                }
            }
        }

        protected Boolean IsObjectLoaded(TId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            return this._objects.ContainsKey(id);
        }

        /// <summary>
        /// Raises no Remove events and disposes nothing; the next access reloads from the server.
        /// </summary>
        protected void ClearLocal()
        {
            this._serverEnumerated = false;
            this._objects.Clear();
            this.OnLocalDataCleared();
        }

        /// <summary>
        /// Equal ids only look up the entry. Otherwise the existing metadata, with its order and
        /// refresh mark, moves to the new key. No events are raised.
        /// </summary>
        protected bool ChangeIdLocal(TId before, TId after, out TAdmin adminObject)
        {
            ArgumentValidator.IsNotNull("before", before);
            ArgumentValidator.IsNotNull("after", after);

            adminObject = default(TAdmin);

            if (Object.Equals(before, after))
            {
                ObjectMetadata objectMetadata;
                if (this._objects.TryGetValue(after, out objectMetadata))
                {
                    adminObject = objectMetadata.Object;

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                ObjectMetadata objectMetadata;
                if (this._objects.TryGetValue(after, out objectMetadata))
                {
                    // Throws rather than overwrite another entry with the target id.
                    throw new InvalidOperationException(String.Format("Unable to change id to {0} because there is already object with this id.", after));
                }

                if (false == this._objects.TryRemove(before, out objectMetadata))
                {
                    return false;
                }

                adminObject = objectMetadata.Object;

                // Remove and add are separate steps, so this returns false if another thread
                // inserted the target id in between.
                return this._objects.TryAdd(after, objectMetadata);
            }
        }

        protected TAdmin AddLocal(TContract data, Boolean fireChanged = true)
        {
            // Int32.MaxValue places locally added items after all server-ordered ones when a
            // PageDescriptor is set. IsDataValid is not checked on this path.
            return this.AddLocalInternal(data, fireChanged, Int32.MaxValue).Object;
        }

        #region Events

        protected enum EventType
        {
            New,
            Remove,
            Change
        } ;

        #endregion

        public TAdmin SingleOrNull
        {
            get
            {
                // Count loads the collection first, so this never sees an unloaded state.
                if (Count == 1)
                {
                    return GetAll().FirstOrDefault();
                }

                return null;
            }
        }

        /// <summary>
        /// Loads caller-supplied data instead of the server's. If data was already loaded, it is
        /// treated as a refresh so entries absent from data are dropped.
        /// </summary>
        protected void Initialize(IEnumerable<TContract> data)
        {
            lock (this._objects)
            {
                // If server does not supports batch loading - we should set refreshed flag to perform object count checking at EnsureLoaded()
                
                if (this._serverEnumerated)
                {
                    this._refreshed = true;
                }

                this._serverEnumerated = false;

                this.EnsureLoaded(() => data);
            }
        }

        #region Implementation

        private TaskCompletionSource<Boolean> _asyncLoading;

        private void EnsureLoaded()
        {
            this.EnsureLoaded(this.GetServerEnumerable);
        }

        /// <summary>
        /// Double-checked load: the lock-free test is valid because _serverEnumerated is volatile
        /// and is set to true only after the dictionary is filled. The same lock guards
        /// PageDescriptor, Initialize and the async claim, and it is re-entrant, so Initialize can
        /// call in while already holding it.
        /// </summary>
        private void EnsureLoaded(Func<IEnumerable<TContract>> loader)
        {
            if (this._serverEnumerated)
            {
                return;
            }

            lock (this._objects)
            {
                if (this._serverEnumerated)
                {
                    return;
                }

                var list = loader().EmptyIfNull().ToList();

                // Positions come from the server list. If an id appears twice, the later index
                // wins: for ids [A, B, A], A gets 2 and B gets 1, and the key list holds each id
                // once.
                var orderByIdMap = new Dictionary<TId, Int32>(this._keyComparer);
                for (Int32 i = 0; i < list.Count; i++)
                {
                    var contract = list[i];

                    orderByIdMap[this.GetId(contract)] = i;
                }

                var idsServerEnumerable = orderByIdMap.Keys.ToList();

                // On refreshes and load by a certain client-side specified predicate, 
                // we'll need to ensure that the list of objects matches the server data.
                // This means we should remove objects not present in server enumerated.

                var serverEnumeratedById = list.ToLookup(d => this.GetId(d), this._keyComparer);

                // Only a refresh reconciles. It drops ids the server no longer returns and updates
                // those it still returns; a first load only adds. Removals here go by id, so the
                // RemoveLocalBefore veto is not consulted.
                if (this._refreshed)
                {
                    // Remove all local objects that are not present anymore on the server
                    foreach (var idToRemove in this._objects.Keys.Except(idsServerEnumerable, this._keyComparer))
                    {
                        this.TryRemoveLocal(idToRemove);
                    }

                    // Update local objects to reflect the server's state
                    foreach (var id in this._objects.Keys.Intersect(idsServerEnumerable, this._keyComparer))
                    {
                        // For a duplicated id, each contract is applied in turn, and all of them
                        // use that id's single order value.
                        foreach (var k in serverEnumeratedById[id])
                        {
                            this.TryUpdateLocal(k, orderByIdMap[id]);
                        }
                    }
                }

                // Add new objects that are not present locally
                foreach (var id in idsServerEnumerable.Except(this._objects.Keys, this._keyComparer))
                {
                    foreach (var k in serverEnumeratedById[id])
                    {
                        // New events fire only during a refresh; the first load adds silently. For
                        // a duplicated id, the second contract takes the existing-entry path of
                        // AddLocalInternal.
                        this.TryAddLocal(k, this._refreshed, orderByIdMap[id]);
                    }
                }

                // Order matters: _serverEnumerated is written last so other threads never see
                // "loaded" before the entries and the cleared _refreshed flag are in place.
                this._refreshed = false;
                this._serverEnumerated = true;
            }

            // Outside the lock

            this.OnLoaded();
        }

        private async Task LoadAsyncInternal()
        {
            #region Load Server Data async

            // Nothing to do if the server data is already loaded
            if (this._serverEnumerated)
            {
                return;
            }


            // Claim load to prevent duplicate calls.
            Task eventLoading = null;
            TaskCompletionSource<Boolean> myLoading = null;

            // Only the first caller creates the completion source and loads; every later caller
            // awaits that caller's task and gets its result or exception.
            lock (this._objects)
            {
                if (this._asyncLoading == null)
                {
                    this._asyncLoading = myLoading = new TaskCompletionSource<Boolean>();
                }
                else
                {
                    eventLoading = this._asyncLoading.Task;
                }
            }

            // If I have claimed…perform load
            if (myLoading != null)
            {
                try
                {
                    // The fetch runs outside the lock. EnsureLoaded re-checks _serverEnumerated,
                    // so data fetched here is ignored if another load finished first.
                    var data = await this.GetServerEnumerableAsync();

                    // Populate local data
                    this.EnsureLoaded(ld);

                    // ld - local delegate. Just to avoid call of this.LoadAsync() in client code
                    IEnumerable<TContract> ld()
                    {
                        return data;
                    }

                    myLoading.SetResult(true);
                }
                catch (Exception e)
                {
                    myLoading.SetException(e);
                    // The exception reaches both this caller and, through SetException, any caller
                    // waiting on the shared task.
                    throw;
                }
                finally
                {
                    lock (this._objects)
                    {
                        // Cleared in every case so a call after a failure can try again; after
                        // success, _serverEnumerated short-circuits later calls.
                        this._asyncLoading = null;
                    }
                }

                return;
            }

            if (eventLoading != null)
            {
                await eventLoading;
            }

            // I was waiting for someone else to finish the preload.
            // No other info can be needed here.

            #endregion
        }

        private ObjectMetadata AddLocalInternal(TContract data, Boolean fireChanged = true, Int32 order = Int32.MaxValue)
        {
            ArgumentValidator.IsNotNull("data", data);

            var added = false;
            // A new id creates the object and runs AddLocalAfter. An existing id keeps its object
            // unchanged and only runs AddLocalExist; the data is not applied through UpdateLocal.
            var objectMetadata = this._objects.AddOrUpdate(this.GetId(data),
                                                           key =>
                                                               {
                                                                   var obj = this.Create(data);
                                                                   added = true;
                                                                   this.AddLocalAfter(obj, data);

                                                                   return new ObjectMetadata(obj, order);
                                                               },
                                                           (key, existingObject) =>
                                                               {
                                                                   this.AddLocalExist(data);
                                                                   existingObject.Refresh = false;

                                                                   return existingObject;
                                                               }
                );

            if (added)
            {
                // We should notify a new object added. This is a data difference between what we have on client and on server. However, if server doesn't know about the change performed at UI, we should not fire the changed event. Special flag is used that allows to identify.

                if (fireChanged)
                {
                    this.FireChanged(EventType.New, objectMetadata.Object);
                }
            }

            return objectMetadata;
        }

        private Boolean TryRemoveLocal(TContract data)
        {
            // A false result from the hook keeps the entry, and no event is raised.
            if (false == this.RemoveLocalBefore(data))
            {
                return false;
            }

            ObjectMetadata objectMetadata;
            if (this._objects.TryRemove(this.GetId(data), out objectMetadata))
            {
                this.FireChanged(EventType.Remove, objectMetadata.Object);
                return true;
            }

            return false;
        }

        private Boolean TryRemoveLocal(TId id)
        {
            ObjectMetadata objectMetadata;
            if (this._objects.TryRemove(id, out objectMetadata))
            {
                this.FireChanged(EventType.Remove, objectMetadata.Object);
                return true;
            }

            return false;
        }

        private TAdmin TryAddLocal(TContract data, Boolean fireChanged, Int32 order)
        {
            // Invalid data is skipped and yields null rather than an exception.
            if (false == this.IsDataValid(data))
            {
                return null;
            }

            var wrapper = this.AddLocalInternal(data, fireChanged, order);

            return wrapper.Object;
        }

        /// <summary>
        /// The Refresh mark is cleared even when UpdateLocal reports no change. Order and the
        /// Change event are applied only on a reported change: an item moving from index 3 to 1
        /// with UpdateLocal returning false keeps Order 3.
        /// </summary>
        private Boolean TryUpdateLocal(TContract data, Int32? order = null)
        {
            if (false == this.IsDataValid(data))
            {
                return false;
            }

            ObjectMetadata objectMetadata;
            if (false == this._objects.TryGetValue(this.GetId(data), out objectMetadata))
            {
                return false;
            }

            objectMetadata.Refresh = false;
            if (this.UpdateLocal(objectMetadata.Object, data))
            {
                if (order.HasValue)
                {
                    objectMetadata.Order = order.Value;
                }

                this.FireChanged(EventType.Change, objectMetadata.Object);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an existing object, or with delayed add the locally added one; null tells Add
        /// and AddAsync to create the item on the server. Get may contact the server.
        /// </summary>
        private TAdmin TryAdd(TContract data)
        {
            ArgumentValidator.IsNotNull("data", data);

            var id = this.GetId(data);

            // Put entity in the collection only if Id is set.
            if (EqualityComparer<TId>.Default.Equals(id, default(TId)) == false)
            {
                var obj = this.Get(id);
                if (obj != null)
                {
                    this.AddLocalExist(data);
                    return obj;
                }
            }

            var success = default(TAdmin);

            // Delayed add added for backward compatibility with old behavior of the collections. It is not good and requires extra roundtrip to server.
            if (this.IsDelayedAddSupported)
            {
                // Delayed-add supported. This means that we can work with data in the collection before server-side commit completed. In this case we should make sure that data has a proper id assigned.
                if (EqualityComparer<TId>.Default.Equals(id, default(TId)))
                {
                    // With delayed add the item is stored before the server knows it, so it needs
                    // its final key now.
                    throw new CommonException(this.GetType(), "Id must be specified when using Delayed-Add");
                }

                // Populate entity into the list.
                success = this.AddLocal(data);
            }

            return success;
        }

        #endregion

        #region Debugging

        [DebuggerDisplay("{Object} : {Order}")]
        private class ObjectMetadata
        {
            /// <summary>
            /// Shared and mutable: Order and Refresh are changed in place by loads and updates.
            /// </summary>
            public ObjectMetadata(TAdmin o, Int32 order)
            {
                this.Object = o;
                this.Order = order;
                this.Refresh = false;
            }

            public TAdmin Object { get; private set; }

            public Int32 Order { get; set; }

            public Boolean Refresh { get; set; }
        }

        #region Debugging

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String DebuggerDisplay
        {
            get
            {
                return String.Format("{0}: Count = {1} ServerEnumerated = {2}", this.GetType().Name, this._objects.Count, this.ServerEnumerated);
            }
        }

        #endregion

        #endregion
    }
}
