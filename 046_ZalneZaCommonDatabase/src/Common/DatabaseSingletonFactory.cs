using System;
using System.Collections.Concurrent;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Base of the process-wide factories that create one object per key, on first request, and
    /// hand out that same object afterwards.
    /// </summary>
    public abstract class DatabaseSingletonFactory<TFactory, TKey, TObject> where TFactory : class
    {
        private static readonly object SyncRoot = new object();
        private static TFactory _instance;

        private readonly ConcurrentDictionary<TKey, Lazy<TObject>> _objects = new ConcurrentDictionary<TKey, Lazy<TObject>>();

        protected static TFactory GetInstance(Func<TFactory> create)
        {
            if (_instance == null)
            {
                lock (SyncRoot)
                {
                    if (_instance == null)
                        _instance = create();
                }
            }
            return _instance;
        }

        /// <summary>
        /// A key whose creation failed is forgotten, so the next request tries again.
        /// </summary>
        protected TObject GetOrAddObject(TKey key)
        {
            var entry = _objects.GetOrAdd(key, k => new Lazy<TObject>(() => CreateNewObject(k)));
            try
            {
                return entry.Value;
            }
            catch
            {
                Lazy<TObject> removed;
                _objects.TryRemove(key, out removed);
                throw;
            }
        }

        protected abstract TObject CreateNewObject(TKey key);
    }
}
