/*
 * Caches objects for one user session, keyed by an id together with the requested type, so one id
 * can hold a separate value for each type. Get and GetAsync return the cached value or build it
 * with the caller's factory, and TryGet only looks up. Disposal disposes the cached values that
 * implement IDisposable and then empties the cache.
 */
namespace ZalneZa.Repository.Metadata
{
    using ZalneZa.Common;
    using ZalneZa.Common.Extenders;
    using ZalneZa.Common.Utils;

    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Threading.Tasks;

    internal class UserSessionData : EasyDispose
    {
        /// <summary>
        /// The key pairs the id with typeof(TData), so Get&lt;A&gt;(id) and Get&lt;B&gt;(id) never
        /// see each other's values.
        /// </summary>
        private ConcurrentDictionary<Tuple<ObjectId, Type>, Object> _objects = new ConcurrentDictionary<Tuple<ObjectId, Type>, Object>();

        public UserSessionData(IRepositoryMetadata metadata)
        {
            this.Metadata = metadata;
        }

        public TData TryGet<TData>(ObjectId id)
        {
            return (TData)this._objects.Get(new Tuple<ObjectId, Type>(id, typeof(TData)));
        }

        public TData Get<TData>(ObjectId id, Func<TData> factory)
        {
            // Under contention ConcurrentDictionary.GetOrAdd may run the factory more than once,
            // but only one result is stored and returned to all callers.
            var result = this._objects.GetOrAdd(new Tuple<ObjectId, Type>(id, typeof(TData)), (k) => factory());
            return (TData)result;
        }

        public async Task<TData> GetAsync<TData>(ObjectId id, Func<Task<TData>> factory)
        {
            var key = new Tuple<ObjectId, Type>(id, typeof(TData));
            if (this._objects.TryGetValue(key, out var result))
            {
                return (TData)result;
            }

            // The factory is awaited outside the dictionary, so concurrent callers for a missing
            // key may each run it.
            var value = await factory();
            // If another caller stored the key first, TryAdd keeps that value, and this call still
            // returns its own newly built one.
            this._objects.TryAdd(key, value);
            return value;
        }

        public IRepositoryMetadata Metadata { get; set; }

        /// <summary>
        /// Object destruction method
        /// </summary>
        protected override void DestroyManagedResources()
        {
            foreach (IDisposable disposable in this._objects.Values.OfType<IDisposable>())
            {
                disposable.Dispose();
            }

            // Clearing after disposal means later lookups miss instead of returning disposed
            // objects.
            this._objects.Clear();

            base.DestroyManagedResources();
        }
    }
}
