/*
 * Keeps loaded data rows in memory so repeated reads of the same object skip the loader callback.
 * Rows are keyed by object type, ID, loading type and return type. Both GetOrAdd overloads look
 * rows up first and send only misses to the caller's loader. Fresh rows go through AddOrUpdate.
 * Rows returned with DataReturnType.Minimal never enter the cache. Each entry records when it was
 * last read. An optional timer calls Compact to evict idle entries, and entries for lazily loaded
 * data can be held weakly when UseWeakReference is set.
 */
namespace ZalneZa.Repository.Core
{
    using ZalneZa.Common;
    using ZalneZa.Common.Utils;
    using ZalneZa.Log;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using Objects;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public class DataRowCache : EasyDispose
    {
        /// <summary>
        /// Values are Lazy so the entry, and the loader call inside it, is only built once the
        /// dictionary has settled which value it keeps for a key.
        /// </summary>
        private readonly ConcurrentDictionary<EntryKey, Lazy<CacheEntry>> _cachedData;
        private Timer _cacheExpirationTimer;
        private static readonly ILogger Logger = ZalneZa.Log.Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public DataRowCache()
        {
            _cachedData = new ConcurrentDictionary<EntryKey, Lazy<CacheEntry>>();
        }

        /// <summary>
        /// Gets or adds a set of rows to the cache.
        /// </summary>
        /// <param name="objectType">The object type of the rows.</param>
        /// <param name="loader">The callback method to retrieve the rows if they are not yet in the cache</param>
        /// <returns>A collection with the rows. It contains already cached data and any missing data that is returned by the <paramref name="loader"/>.</returns>
        public IEnumerable<ArrayList> GetOrAdd(ObjectDescriptor objectType, List<ObjectId> objectIds, DataLoadingType loadingType, DataReturnType returnType, Func<SelectionSettings, List<ArrayList>> loader)
        {
            // Already cached rows come first and freshly loaded rows after them, so the result is
            // not in the order of objectIds.
            List<ArrayList> cachedRows = new List<ArrayList>();
            List<ObjectId> missingObjects = new List<ObjectId>();
            foreach (ObjectId objectId in objectIds)
            {
                Lazy<CacheEntry> dataRow;
                ArrayList values;
                // A key that is present but whose Values is null (a weak entry whose row was
                // collected) counts as missing, so the row is loaded again.
                if (_cachedData.TryGetValue(new EntryKey(objectType, objectId, loadingType, returnType), out dataRow) && (values = dataRow.Value.Values) != null)
                {
                    cachedRows.Add(values);
                }
                else
                {
                    missingObjects.Add(objectId);
                }
            }

            if (missingObjects.Any())
            {
                // One loader call fetches every missing ID at once; each returned row is then
                // stored under the ID read from its own IdProperty column, not under the requested
                // ID.
                IEnumerable<ArrayList> newRows = loader(new SelectionSettings((IEnumerable<ObjectId>)missingObjects));
                if (newRows != null)
                {
                    foreach (ArrayList rowData in newRows)
                    {
                        cachedRows.Add(AddOrUpdate(rowData, objectType, loadingType, returnType));
                    }
                }
            }

            return cachedRows;
        }

        /// <summary>
        /// Gets or adds a set of rows to the cache.
        /// </summary>
        /// <param name="objectType">The object type of the rows.</param>
        /// <param name="objectId">The ID of the row.</param>
        /// <param name="loader">The callback method to retrieve the row if it is not yet in the cache</param>
        /// <returns>The row</returns>
        public ArrayList GetOrAdd(ObjectDescriptor objectType, ObjectId objectId, DataLoadingType loadingType, DataReturnType returnType, Func<ArrayList> loader)
        {
            // Minimal rows bypass the cache entirely, matching AddOrUpdate, which never stores
            // them either.
            if (returnType == DataReturnType.Minimal)
            {
                return loader();
            }

            try
            {
                EntryKey key = new EntryKey(objectType, objectId, loadingType, returnType);
                // PublicationOnly lets racing threads each run the loader, but only one result is
                // published; an exception from the loader is not cached, so a later call retries.
                Lazy<CacheEntry> lazyEntry = new Lazy<CacheEntry>(() => CreateNewEntry(objectId, loader(), loadingType, returnType), LazyThreadSafetyMode.PublicationOnly);
                Lazy<CacheEntry> cachedEntry = _cachedData.GetOrAdd(key, lazyEntry);
                ArrayList values = cachedEntry.Value.Values;
                // A null from an entry this call did not create means an older weak entry lost its
                // row, so the row is reloaded and the entry replaced; a null from this call's own
                // new entry is returned as is.
                if (values == null && cachedEntry != lazyEntry)
                {
                    return AddOrUpdate(loader(), objectType, loadingType, returnType);
                }

                return values;
            }
            catch (OverflowException ex)
            {
                Logger.Error(ex, "Cache overflow. Could not add cache entry for object '{0}' (ReturnType='{1}', lazy='{2}')", objectId, returnType, loadingType.ContainsLazyData());
                return loader();
            }
        }

        /// <summary>
        /// Add or update new rows to the cache
        /// </summary>
        /// <param name="dataRows">The rows to be added/updated.</param>
        /// <returns>The rows cached in the datarow cache</returns>
        public IEnumerable<ArrayList> AddOrUpdate(IEnumerable<ArrayList> dataRows, ObjectDescriptor objectType, DataLoadingType loadType, DataReturnType returnType)
        {
            if (dataRows == null)
            {
                return null;
            }

            // Deferred Select: nothing is cached until the caller enumerates the result, and
            // enumerating it twice stores every row twice.
            return dataRows.Select(rowData => AddOrUpdate(rowData, objectType, loadType, returnType));
        }

        /// <summary>
        /// Add or update a row to the cache
        /// </summary>
        /// <param name="dataRow">The row to be added/updated</param>
        /// <returns>The row cached in the datarow cache</returns>
        public ArrayList AddOrUpdate(ArrayList dataRow, ObjectDescriptor objectType, DataLoadingType loadType, DataReturnType returnType)
        {
            if (dataRow == null)
            {
                return null;
            }

            if (returnType == DataReturnType.Minimal)
            {
                return dataRow;  // Don't cache, since we only have data that cannot be linked to an object type
            }

            // The key is taken from the row itself, so the row must hold an ObjectId at the
            // IdProperty index or the cast throws.
            ObjectId objectId = (ObjectId)dataRow[ObjectProperties.IdProperty.Index];
            EntryKey key = new EntryKey(objectType, objectId, loadType, returnType);
            try
            {
                Lazy<CacheEntry> lazySingleEntry = new Lazy<CacheEntry>(() => CreateNewEntry(objectId, dataRow, loadType, returnType), true);
                // Both factories build the same kind of entry and differ only in the log line; the
                // updater replaces any existing entry for the key, so the newest row always wins.
                Lazy<CacheEntry> lazyEntryUpdater = new Lazy<CacheEntry>(() => CreateUpdateEntry(objectId, dataRow, loadType, returnType), true);  // Creates new entry if it doesn't exist, or updates the existing one
                // Value is read after the dictionary call, so the factory runs only for the Lazy
                // that was actually stored.
                CacheEntry singleEntry = _cachedData.AddOrUpdate(key, lazySingleEntry, (entryKey, entryData) => lazyEntryUpdater).Value;
                return singleEntry.Values;
            }
            catch (OverflowException ex)
            {
                Logger.Error(ex, "Cache overflow. Could not add/update cache entry for object '{0}' (ReturnType='{1}', lazy='{2}')", objectId, returnType, loadType.ContainsLazyData());
                return dataRow;
            }
        }

        /// <summary>
        /// Removes all cache entries for the specified objects.
        /// </summary>
        public void Remove(IEnumerable<ObjectId> objects)
        {
            // Count runs Remove for each ID and counts those for which at least one entry went
            // away, producing a single summary log line instead of one line per entry.
            int count = objects.Count(objectId => Remove(objectId, false));
            if (count > 0)
            {
                Logger.Debug("{0} objects removed from datarow cache.", count);
            }
        }

        public bool Remove(ObjectId objectId, bool log = true)
        {
            // Keys are matched on Id alone, so entries for that ID under every object type,
            // loading type and return type are all removed.
            IEnumerable<EntryKey> keysForObjectId = _cachedData.Keys.Where(key => key.Id == objectId).AsParallel();  // All entries for same object but with different returntype or loadtype
            bool removed = false;
            foreach (EntryKey key in keysForObjectId)
            {
                Lazy<CacheEntry> removedEntry;
                // TryRemove returning false just means another thread removed the key first; it
                // does not count as removed here.
                if (_cachedData.TryRemove(key, out removedEntry))
                {
                    if (log)
                    {
                        Logger.Debug("Removing datarow cache entry (Id={0}, ReturnType={1}, lazyloaded={2}", key.Id, key.ReturnType, key.LoadType.ContainsLazyData());
                    }

                    removed = true;
                }
            }

            return removed;
        }

        /// <summary>
        /// Removes all cache entries for the all objects.
        /// </summary>
        public void Clear()
        {
            _cachedData.Clear();
            Logger.Debug("Datarow cache cleared");
        }

        public void ActivateExpirationTimer(TimeSpan lifetime)
        {
            // Only one timer runs at a time; calling again replaces the schedule with the new
            // lifetime.
            if (_cacheExpirationTimer != null)
            {
                _cacheExpirationTimer.Dispose();
            }

            // Due time 0 starts a compaction at once, then repeats every fifth of the lifetime.
            // Lazy entries expire after the full lifetime, others after half; e.g. a 10-minute
            // lifetime runs Compact every 2 minutes and evicts lazy entries idle over 10 minutes
            // and others idle over 5.
            _cacheExpirationTimer = new Timer(state => Compact(lifetime, TimeSpan.FromMilliseconds(lifetime.TotalMilliseconds / 2)), null, 0L, (long)(lifetime.TotalMilliseconds / 5));
        }

        private void Compact(TimeSpan expirationIntervalLazyValues, TimeSpan expirationInterval)
        {
            // Expired keys are collected first and removed afterwards, so the dictionary is not
            // changed while it is being scanned.
            List<EntryKey> keysWithExpiredEntries = _cachedData.AsParallel().Where(entry => IsEntryExpired(entry, expirationIntervalLazyValues, expirationInterval)).Select(entry => entry.Key).ToList();
            Lazy<CacheEntry> dummy;
            foreach (EntryKey key in keysWithExpiredEntries.AsParallel())
            {
                _cachedData.TryRemove(key, out dummy);
            }

            Logger.Debug("Datarow cache compacted. Removing {0} expired objects.", keysWithExpiredEntries.Count());
        }

        private CacheEntry CreateNewEntry(ObjectId objectId, ArrayList rowData, DataLoadingType loadingType, DataReturnType returnType)
        {
            Logger.Debug("Adding datarow cache entry (Id={0}, ReturnType={1}, hasLazy={2}", objectId, returnType, loadingType.ContainsLazyData());
            return CreateEntry(rowData, loadingType);
        }

        private CacheEntry CreateUpdateEntry(ObjectId objectId, ArrayList rowData, DataLoadingType loadingType, DataReturnType returnType)
        {
            Logger.Debug("Updating datarow cache entry (Id={0}, ReturnType={1}, hasLazy={2}", objectId, returnType, loadingType.ContainsLazyData());
            return CreateEntry(rowData, loadingType);
        }

        private CacheEntry CreateEntry(ArrayList values, DataLoadingType loadingType)
        {
            // Weak entries need both the property set and a loading type with lazy data; changing
            // UseWeakReference affects only entries created afterwards.
            if (UseWeakReference && loadingType.ContainsLazyData())
            {
                return new CacheEntryWeak(values);
            }

            return new CacheEntryStrong(values);
        }

        private bool IsEntryExpired(KeyValuePair<EntryKey, Lazy<CacheEntry>> entry, TimeSpan expirationIntervalLazyValues, TimeSpan expirationInterval)
        {
            // TimeStamp is refreshed on every read of Values, so expiry measures time since last
            // access, not since creation.
            DateTime now = DateTime.UtcNow;
            // An entry whose Lazy has not run yet is still being loaded and is never evicted,
            // which also keeps this check from triggering a loader.
            if (!entry.Value.IsValueCreated)
            {
                return false;
            }

            if (entry.Key.LoadType.ContainsLazyData())
            {
                // TimeStamp is read directly rather than through Values, so checking expiry does
                // not itself refresh the entry.
                return (now - entry.Value.Value.TimeStamp) > expirationIntervalLazyValues;
            }

            return (now - entry.Value.Value.TimeStamp) > expirationInterval;
        }

        /// <summary>
        /// Only the timer is released; the cached rows stay in the dictionary.
        /// </summary>
        protected override void DestroyManagedResources()
        {
            if (_cacheExpirationTimer != null)
            {
                _cacheExpirationTimer.Dispose();
            }

            _cacheExpirationTimer = null;
        }

        /// <summary>
        /// Read when an entry is created, not when it is read back.
        /// </summary>
        public bool UseWeakReference { get; set; }

        /// <summary>
        /// Value key for the cache dictionary; ObjectType holds only the descriptor's MetadataType,
        /// so two descriptors with the same metadata type share entries.
        /// </summary>
        private struct EntryKey
        {
            public EntryKey(ObjectDescriptor objectType, ObjectId id, DataLoadingType loadType, DataReturnType returnType)
                : this()
            {
                Id = id;
                LoadType = loadType;
                ReturnType = returnType;
                ObjectType = objectType.MetadataType;
            }

            public ObjectId Id { get; private set; }
            private string ObjectType { get; set; }
            public DataLoadingType LoadType { get; private set; }
            public DataReturnType ReturnType { get; private set; }

            public override bool Equals(object obj)
            {
                if (!(obj is EntryKey))
                {
                    return false;
                }

                EntryKey other = (EntryKey)obj;
                if (!ObjectType.Equals(other.ObjectType))
                {
                    return false;
                }

                if (Id != other.Id)
                {
                    return false;
                }

                if (LoadType != other.LoadType)
                {
                    return false;
                }

                if (ReturnType != other.ReturnType)
                {
                    return false;
                }

                return true;
            }

            public override int GetHashCode()
            {
                // Hashing Id alone matches Equals and makes keys for one object differing only by
                // type, loading or return type land in the same bucket.
                return Id.GetHashCode();
            }

            public static bool operator ==(EntryKey a, EntryKey b)
            {
                return a.Equals(b);
            }

            public static bool operator !=(EntryKey a, EntryKey b)
            {
                return !(a == b);
            }
        }

        /// <summary>
        /// Base for cached rows; TimeStamp is the last access time that IsEntryExpired compares
        /// against.
        /// </summary>
        private abstract class CacheEntry
        {
            protected CacheEntry()
            {
            }

            public abstract ArrayList Values { get; protected set; }
            public DateTime TimeStamp { get; private set; }

            protected void UpdateTimestamp()
            {
                TimeStamp = DateTime.UtcNow;
            }
        }

        private sealed class CacheEntryStrong : CacheEntry
        {
            /// <summary>
            /// Volatile so a row written by one thread is seen by timer and reader threads.
            /// </summary>
            private volatile ArrayList _values;

            public CacheEntryStrong(ArrayList values)
            {
                Values = values;
            }

            public override ArrayList Values
            {
                get
                {
                    // Reading counts as use, keeping frequently read entries alive past Compact.
                    UpdateTimestamp();
                    return _values;
                }

                protected set
                {
                    UpdateTimestamp();
                    _values = value;
                }
            }
        }

        private sealed class CacheEntryWeak : CacheEntry
        {
            /// <summary>
            /// The row can be reclaimed once no caller holds it, after which Values returns null
            /// and GetOrAdd reloads it.
            /// </summary>
            private volatile WeakReference _values;

            public CacheEntryWeak(ArrayList values)
            {
                Values = values;
            }

            public override ArrayList Values
            {
                get
                {
                    if (_values != null)
                    {
                        UpdateTimestamp();
                        return _values.Target as ArrayList;
                    }

                    return null;
                }

                protected set
                {
                    // A null row is not stored, so the entry keeps returning null and is treated
                    // as missing.
                    if (value != null)
                    {
                        UpdateTimestamp();
                        _values = new WeakReference(value);
                    }
                }
            }
        }
    }
}
