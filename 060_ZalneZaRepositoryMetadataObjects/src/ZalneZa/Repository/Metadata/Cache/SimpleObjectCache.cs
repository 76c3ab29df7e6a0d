/*
 * Holds objects in a concurrent dictionary keyed by an id extracted through a caller-supplied
 * function, and fills it either from an initial batch or on demand through a factory. On each Get
 * the found entry is checked with the supplied validity predicate, and a stale entry is dropped
 * and rebuilt once. Replace and Invalidate give callers direct control over single entries. No
 * other bookkeeping is done, so entries stay until they are invalidated, replaced or cleared.
 */
namespace ZalneZa.Repository.Metadata.Cache
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Common.Extenders;
    using ZalneZa.Common.Validation;
    using ZalneZa.Log;

    /// <summary>
    /// Defines cache for simple objects, shich doesn't provide strong data consistency
    /// and compaction(when some object not longer referenced, we don't free resources)
    ///
    /// useful for small and not mutable entities (servers, enums, permissions, etc)
    /// </summary>
    internal class SimpleObjectCache<T> : IEnumerable<T> where T : class
    {
        /// <summary>
        /// Extracts the key for each object passed to the constructor; a null result means the
        /// object is skipped.
        /// </summary>
        private readonly Func<T, ObjectId> _idProvider;
        /// <summary>
        /// Decides on each Get whether a cached entry may still be returned; it is not applied to
        /// the initial batch.
        /// </summary>
        private readonly Func<T, bool> _isValid;

        private ConcurrentDictionary<ObjectId, T> _objects;
        
        private ILogger _log;

        public SimpleObjectCache(IEnumerable<T> objects,
            Func<T, ObjectId> idProvider,
            Func<T, bool> isValid)
        {
            ArgumentValidator.IsNotNull("idProvider", idProvider);

            _log = Logger.GetLogger(GetType());

            _idProvider = idProvider;
            _isValid = isValid;

            _objects = new ConcurrentDictionary<ObjectId, T>();
            // For duplicate ids the last object in the sequence wins; the earlier one is
            // overwritten after a warning is logged.
            foreach (T obj in objects.EmptyIfNull())
            {
                ObjectId id = _idProvider(obj);
                if (id == null)
                {
                    continue;
                }

                if (_objects.ContainsKey(id))
                {
                    _log.Warning(
                        "There is already object of type '{0}' with id = '{1}' defined in simple cache. " +
                        "This object will bre replaced by '{2}'",
                        typeof(T).Name,
                        id,
                        obj);
                }

                _objects[id] = obj;
            }
        }

        public bool Replace(ObjectId id, T newValue)
        {
            if (ObjectId.IsNullOrEmpty(id))
            {
                return false;
            }

            // Inserts or overwrites unconditionally, so the new value is stored whether or not the
            // id was cached before.
            _objects.AddOrUpdate(id, key => newValue, (k, v) => newValue);
            return true;
        }

        public bool Invalidate(ObjectId id)
        {
            if (ObjectId.IsNullOrEmpty(id))
            {
                return false;
            }

            return _objects.Remove(id);
        }

        /// <summary>
        /// Null or empty ids return null without consulting the factory. Otherwise the factory runs
        /// only when the id is absent, so preloaded entries are served without loading.
        /// </summary>
        public T Get(ObjectId id, Func<ObjectId, T> factory)
        {
            if (ObjectId.IsNullOrEmpty(id))
            {
                return null;
            }

            T result = _objects.GetOrAdd(id, factory);
            // A cached null value is returned as is, and the validity predicate is never called
            // with null.
            if (result == null)
            {
                return null;
            }

            if (!IsValid(result))
            {
                // The stale entry is removed and the factory is called again; this second result
                // is returned without being validated.
                Invalidate(id);
                return _objects.GetOrAdd(id, factory);
            }

            return result;
        }

        public void Clear()
        {
            _objects.Clear();
        }

        private bool IsValid(T found)
        {
            return _isValid(found);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates the dictionary's Values collection rather than the live key-value pairs.
            return _objects.Values.GetEnumerator();   
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
