/*
 * Keeps loaded metadata objects in one cache keyed by ObjectId and hands them back typed as the
 * caller's requested subclass. Every lookup goes through the private Convert step, which either
 * throws on a type mismatch or yields null, depending on the checkTypeConsistency flag. The class
 * itself holds no state beyond the wrapped cache, so clearing, compacting, disposing and
 * enumerating are all forwarded to it.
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
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects;

    internal class DataObjectsCache : IDisposable, IEnumerable<DataObjectBase>
    {
        /// <summary>
        /// Single backing store for all objects; every public member of this class reads or changes
        /// it.
        /// </summary>
        private Cache<ObjectId, DataObjectBase> _cache;

        public DataObjectsCache()
        {
            _cache = new Cache<ObjectId, DataObjectBase>();
        }

        public void AddObject(DataObjectBase dataObject)
        {
            // The key is taken from the object's own Id, so a later GetObject or RemoveObject with
            // that id reaches this entry.
            _cache.Add(dataObject.Id, dataObject);
        }

        public TObject GetObject<TObject>(ObjectId objectId, bool checkTypeConsistency = true) where TObject : DataObjectBase
        {
            DataObjectBase dataObject = _cache.Get(objectId);
            if (dataObject == null)
            {
                // A cache miss yields null without calling Convert, so a missing object never
                // triggers the type-consistency exception.
                return default(TObject);
            }

            return Convert<TObject>(dataObject, checkTypeConsistency);
        }

        /// <summary>
        /// Returns true whenever the id is present in the cache, even if the out value ends up null
        /// because the type did not match (with checking off) or because IsVisibleToMe rejected the
        /// user; false means only that the id was not cached.
        /// </summary>
        public bool GetObjectIfVisible<TObject>(
            UserDescriptor user,
            ObjectId objectId,
            out TObject dataObject,
            bool checkTypeConsistency = true) where TObject : DataObjectBase
        {
            DataObjectBase dataObjectBase = _cache.Get(objectId);
            if (dataObjectBase == null)
            {
                dataObject = default(TObject);
                return false;
            }

            dataObject = Convert<TObject>(dataObjectBase, checkTypeConsistency);
            // The visibility check runs only on a successfully converted object, since a null from
            // Convert has nothing to test.
            if (dataObject != null && !dataObject.IsVisibleToMe(user))
            {
                dataObject = default(TObject);
            }

            return true;
        }

        public TObject GetOrAddObject<TObject>(
            ObjectId objectId,
            Func<TObject> dataObjectFactory, 
            bool checkTypeConsistency = true) where TObject : DataObjectBase
        {
            // The factory is handed to the wrapped cache, and conversion happens after the fact,
            // so the stored object can differ from TObject if it was already cached under another
            // type.
            DataObjectBase dataObject = _cache.GetOrAddObject(objectId, dataObjectFactory);
            return dataObject == null ? default(TObject) : Convert<TObject>(dataObject, checkTypeConsistency);
        }

        public void RemoveObject(ObjectId objectId)
        {
            _cache.Remove(objectId);
        }

        public void Clear()
        {
            _cache.Clear();
        }

        public void Compact()
        {
            _cache.Compact();
        }

        public void Dispose()
        {
            _cache.Dispose();
        }

        public IEnumerator<DataObjectBase> GetEnumerator()
        {
            return _cache.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Uses an "as" cast: when the cached object is not a TObject, it throws
        /// InconsistentDataException (naming the id, the actual type and the requested type) if
        /// checking is on, and otherwise returns null.
        /// </summary>
        private TObject Convert<TObject>(DataObjectBase dataObject, bool checkTypeConsistency)
            where TObject : DataObjectBase
        {
            var result = dataObject as TObject;
            if (result == null)
            {
                if (checkTypeConsistency)
                {
                    throw new Exceptions.InconsistentDataException(
                        GetType(),
                        "Data object type inconsistency. " +
                        "Type of the object '{0}' in cache is '{1}', but required type is '{2}'.",
                        dataObject.Id,
                        dataObject.GetType(),
                        typeof(TObject));
                }
            }

            return result;
        }
    }
}
