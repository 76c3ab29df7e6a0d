/*
 * Builds per-user, per-parent caches of IdProvider entries and stores them in the user's session
 * data under the parent's id. The first request for a parent loads all its objects in one batch
 * (sync or async), and adds a null placeholder for every available id that returned no data, so
 * later lookups for those ids hit the cache. A single-object load runs only on a cache miss or
 * after a stale entry is dropped. Subclasses supply the data loading and the construction of real
 * and null entries.
 */
namespace ZalneZa.Repository.Metadata.Cache
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using ZalneZa.Common;
    using ZalneZa.Common.Extenders;
    using ZalneZa.Common.Validation;
    using ZalneZa.Log;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects;

    internal abstract class UserObjectsFactory<T, TObject, TParent>
        where T : IdProvider<TObject> 
        where TObject : DataObjectBase
        where TParent : DataObjectBase
    {
        private ILogger _log; 

        protected UserObjectsFactory()
        {
            _log = Logger.GetLogger(GetType());
        }

        /// <summary>
        /// Returns null for a null or empty id, or when the cached entry holds no object or an
        /// invalid one, because the result is read through IdProvider.Object.
        /// </summary>
        public TObject GetCachedUserObject(
            UserSessionData sessionData,
            TParent parent,
            ObjectId objectId)
        {
            ArgumentValidator.IsNotNull("sessionData", sessionData);
            
            if (ObjectId.IsNullOrEmpty(objectId))
            {
                return null;
            }
            
            // Obtaining the cache may trigger the full batch load for this parent; the per-id
            // factory runs only if the id is still absent afterwards.
            T result = GetCache(sessionData, parent).Get(objectId, id => GetUserData(parent, objectId));
            if (result == null)
            {
                return null;
            }

            return result.Object;
        }

        public SimpleObjectCache<T> GetCache(UserSessionData sessionData, TParent parent)
        {
            ArgumentValidator.IsNotNull("sessionData", sessionData);
            ArgumentValidator.IsNotNull("parent", parent);
            ArgumentValidator.IsNotNullOrEmpty("parent.Id", parent.Id);

            // The cache is keyed in the session by parent.Id, so all parents sharing an id share
            // one cache for this user session.
            return sessionData.Get(parent.Id, () => CreateCache(parent));
        }
      
        /// <summary>
        /// Same lookup as GetCache, but an absent cache is built through the async batch load.
        /// </summary>
        public Task<SimpleObjectCache<T>> GetCacheAsync(UserSessionData sessionData, TParent parent)
        {
            ArgumentValidator.IsNotNull("sessionData", sessionData);
            ArgumentValidator.IsNotNull("parent", parent);
            ArgumentValidator.IsNotNullOrEmpty("parent.Id", parent.Id);

            return sessionData.GetAsync(parent.Id, () => CreateCacheAsync(parent));
        }

        public bool Invalidate(UserSessionData sessionData, TParent parent, ObjectId id)
        {
            ArgumentValidator.IsNotNull("sessionData", sessionData);

            // Unlike the getters, this only looks up an existing cache and never creates one, so
            // invalidating before any load returns false.
            SimpleObjectCache<T> cache = sessionData.TryGet<SimpleObjectCache<T>>(parent.Id);
            if (cache == null)
            {
                return false;
            }

            return cache.Invalidate(id);
        }

        public bool Replace(UserSessionData sessionData, TParent parent, ObjectId id, T newValue)
        {
            ArgumentValidator.IsNotNull("sessionData", sessionData);

            // Also looks up only an existing cache; Replace fails with false rather than creating
            // one.
            SimpleObjectCache<T> cache = sessionData.TryGet<SimpleObjectCache<T>>(parent.Id);
            if (cache == null)
            {
                return false;
            }

            return cache.Replace(id, newValue);
        }

        protected abstract TypedObjectData GetObject(TParent parent, ObjectId objectId);

        protected abstract List<TypedObjectData> GetObjects(TParent parent);

        protected virtual Task<List<TypedObjectData>> GetObjectsAsync(TParent parent)
        {
            // Default runs the synchronous GetObjects and wraps its result in a completed task;
            // subclasses can override it with a truly asynchronous load.
            return Task.FromResult(GetObjects(parent));
        }

        protected abstract T CreateObject(TParent parent, ObjectId userObjectId, TypedObjectData data);

        /// <summary>
        /// Builds the placeholder entry for an id that has no data for this user.
        /// </summary>
        protected abstract T CreateNullObject(TParent parent, ObjectId id);

        /// <summary>
        /// Ids that must each end up with an entry after a batch load; those absent from the loaded
        /// data get null placeholders.
        /// </summary>
        protected abstract IEnumerable<ObjectId> GetAvailableObjects(TParent parent);

        private SimpleObjectCache<T> CreateCache(TParent parent)
        {
            return new SimpleObjectCache<T>(
                GetUserObjects(parent),
                GetId,
                IsValid);
        }

        private async Task<SimpleObjectCache<T>> CreateCacheAsync(TParent parent)
        {
            return new SimpleObjectCache<T>(
                await GetUserObjectsAsync(parent),
                GetId,
                IsValid);
        }

        private T GetUserData(TParent parent, ObjectId objectId)
        {
            TypedObjectData data = GetObject(parent, objectId);
            if (data == null)
            {
                _log.Debug(
                    "Null session user value loaded for object '{0}' and user '{1}'. Type: {2}",
                    objectId,
                    parent.CurrentUser.Name,
                    typeof(TObject).Name);

                return CreateNullObject(parent, objectId);
            }

            _log.Debug(
                "Session user value loaded for object '{0}' and user '{1}'. Type: {2}",
                objectId,
                parent.CurrentUser.Name,
                typeof(TObject).Name);

            // The id passed to CreateObject is read from the row at the Id property's index, not
            // taken from the requested objectId.
            return CreateObject(parent, (ObjectId)data.Data[ObjectProperties.IdProperty.Index], data);
        }

        private IEnumerable<T> GetUserObjects(TParent parent)
        {
            // get as is, without processing values
            List<TypedObjectData> result = GetObjects(parent).EmptyIfNull().ToList();
            return GetUserObjects(parent, result);
        }

        private async Task<IEnumerable<T>> GetUserObjectsAsync(TParent parent)
        {
            // get as is, without processing values
            List<TypedObjectData> result = (await GetObjectsAsync(parent)).EmptyIfNull().ToList();
            return GetUserObjects(parent, result);
        }

        private static bool IsValid(T obj)
        {
            return obj.IsValid;
        }

        private static ObjectId GetId(T obj)
        {
            // Returning null for a null entry makes the SimpleObjectCache constructor skip it.
            return obj == null ? null : obj.Id;
        }

        private IEnumerable<T> GetUserObjects(TParent parent, IEnumerable<TypedObjectData> serverData)
        {
            // Entries that CreateObject returns as null are dropped before any ids are compared.
            var items = serverData.Select(d => CreateObject(parent,(ObjectId)d.Data[ObjectProperties.IdProperty.Index], d))
                .Where(d => d != null)
                .ToList();

            // For example, with available ids {A, B, C} and loaded entries for A and C, one null
            // placeholder is created for B, and the log reports 2 defined and 1 null values.
            var nulls = GetAvailableObjects(parent).Except(items.Select(s => s.Id)).Select(id => CreateNullObject(parent, id)).ToList();

            _log.Debug(
                "User session values loaded for user '{0}' in batch. Defined values '{1}', null values {2}. Type: {3}",
                parent.CurrentUser.Name,
                items.Count,
                nulls.Count,
                typeof(TObject).Name);

            // Loaded entries come first and placeholders after them; the cache constructor keeps
            // the last entry for any duplicate id.
            return items.Concat(nulls);
        }
    }
}
