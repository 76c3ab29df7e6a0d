/*
 * Keeps OLAP query results (DataSets) in memory, keyed by alias, cube and MDX text, within a size
 * budget and with least-recently-used eviction. A single linked list holds the entries of every
 * alias, most recently used first. Each CacheAlias maps cube names to a CacheCube, and each
 * CacheCube maps MDX text to that entry's node in the shared list, so every removal must update
 * the dictionary, the list and the running size together. CacheMaximumSize must be set to a
 * positive value before ConnectAlias, which throws otherwise, and Get and Add do nothing for
 * aliases that were never connected.
 */
#define COMMON_DEBUG
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tools;
using EltaNor.Common.Extenders;
using ZalneZa.Common.Extenders;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.Common;
using EltaNor.Common.Resources;

namespace EltaNor.DatabaseObjectModel.Cache
{
   internal class OlapCache
   {
      /// <summary>
      /// Counts lookups per alias; every call to Hit or Miss is one calculation, and only Hit
      /// raises the hit count.
      /// </summary>
      internal sealed class HitCounter
      {
         private int _nCalls;
         private int _nHits;

         public HitCounter()
         {
            _nCalls = 0;
            _nHits = 0;
         }

         public void Hit()
         {
            _nCalls = _nCalls + 1;
            _nHits = _nHits + 1;
         }

         public void Miss()
         {
            _nCalls = _nCalls + 1;
         }

         public int Calculations { get { return _nCalls; } }
         public int Hits { get { return _nHits; } }
         /// <summary>
         /// Percentage of lookups that hit, e.g. 3 hits in 4 calls gives 75.0; with no calls yet
         /// this is 0.0/0.0, which is NaN.
         /// </summary>
         public double HitRatio { get { return ((double)_nHits / (double)_nCalls) * 100.00; } }
      }

      /// <summary>
      /// One cached result, remembered together with the alias, cube and MDX needed to find it
      /// again in the per-cube dictionaries when it is evicted from the shared list.
      /// </summary>
      internal sealed class CachedDataset
      {
         private DataSet _cachedObject;
         private string _aliasName;
         private string _cubeName;
         private string _mdx;
         private int _size;
         private bool _volatile;

         private DateTime _created;
         private DateTime _expiration;

         public CachedDataset(string aliasName, string cubeName, string mdx, DataSet cachedObject, int size, bool bVolatile)
         {
            _aliasName = aliasName;
            _cubeName = cubeName;
            _mdx = mdx;

            _cachedObject = cachedObject;
            _size = size;
            // Volatile entries are the data-dependent ones, dropped when a cube's data changes;
            // the others survive until its schema changes.
            _volatile = bVolatile;

            _created = DateTime.Now;
            // Expiry is fixed at creation and is not pushed back by later reads, so even a
            // frequently used entry lapses after DataSetExpirationTime minutes.
            _expiration = _created.AddMinutes(OlapCache.DataSetExpirationTime);
         }

         public string AliasName { get { return _aliasName; } }
         public string CubeName { get { return _cubeName; } }
         public string Mdx { get { return _mdx; } }
         public DataSet Object { get { return _cachedObject; } }
         public int Size { get { return _size; } }
         public bool Expired { get { return (DateTime.Now > _expiration); } }
         public bool Volatile { get { return _volatile; } }
      }

      /// <summary>
      /// Per-alias index from cube name to CacheCube, plus that alias's hit counter and the
      /// deadline of its next data and schema change check.
      /// </summary>
      internal sealed class CacheAlias
      {
         private string _aliasName;
         private OlapDatabase _database;
         private HitCounter _hitCounter;
         private Dictionary<string, CacheCube> _cubes;

         private DateTime _dataCheckExpiration;
         private StringComparer _stringComparer;

         public CacheAlias(string aliasName, OlapDatabase database)
         {
            _aliasName = aliasName;
            _database = database;
            _hitCounter = new HitCounter();
            _stringComparer = StringComparer.InvariantCultureIgnoreCase;
            // Cube names are matched case-insensitively, the same way Add compares them with the
            // database's cube names.
            _cubes = new Dictionary<string, CacheCube>(_stringComparer);

            // The first change check runs only after AliasDataCheckTime minutes, because a new
            // alias has nothing cached yet.
            _dataCheckExpiration = (DateTime.Now.AddMinutes(AliasDataCheckTime));
         }

         ~CacheAlias()
         {
            _cubes.Clear();
         }

         /// <summary>
         /// Counts a miss both when the cube has no entry here and when the cube exists but the MDX
         /// is not stored.
         /// </summary>
         public LinkedListNode<CachedDataset> Get(string mdx, string cubeName)
         {
            CacheCube cube = null;
            if (_cubes.TryGetValue(cubeName, out cube))
            {
               LinkedListNode<CachedDataset> node = cube.Get(mdx);
               if (node != null)
               {
                  _hitCounter.Hit();
                  return node;
               }
            }

            _hitCounter.Miss();
            return null;
         }

         /// <summary>
         /// Creates the CacheCube lazily, and only when the database has a cube whose unique name
         /// matches; otherwise it returns null and the node is not indexed under this alias.
         /// </summary>
         public LinkedListNode<CachedDataset> Add(string cubeName, LinkedListNode<CachedDataset> node)
         {
            CacheCube cube = null;
            if (!_cubes.TryGetValue(cubeName, out cube))
            {
               ICubes cubes = _database.Cubes;

               foreach (ICube cubex in cubes)
               {
                  if (_stringComparer.Compare(cubex.UniqueName, cubeName) == 0)
                  {
                     cube = new CacheCube(cubex);
                     _cubes.Add(cubeName, cube);
                     break;
                  }
               }
            }

            if (cube != null)
            {
               // The node is keyed by its own MDX text; the return value is the node it replaced,
               // if any, so the caller can take it out of the shared list.
               return cube.Add(node.Value.Mdx, node);
            }

            return null;
         }

         public LinkedListNode<CachedDataset> Remove(string mdx, string cubeName)
         {
            CacheCube cube = null;
            if (_cubes.TryGetValue(cubeName, out cube))
            {
               LinkedListNode<CachedDataset> node = cube.Remove(mdx);
               return node;
            }

            return null;
         }

         /// <summary>
         /// Clears datasets in every cube of this alias but leaves the CacheCube objects themselves
         /// registered.
         /// </summary>
         public void Clear(ref LinkedList<CachedDataset> cache, ref Int32 cacheSize, Boolean onlyVolatile)
         {
            var cubeNames = new String[_cubes.Count];
            _cubes.Keys.CopyTo(cubeNames, 0);
            foreach (String cubeName in cubeNames)
            {
               CacheCube cube = null;
               if (_cubes.TryGetValue(cubeName, out cube))
               {
                  cube.Clear(ref cache, ref cacheSize, onlyVolatile);
               }
            }
         }

         /// <summary>
         /// Runs at most once per AliasDataCheckTime minutes; cubes that have nothing cached here
         /// are skipped.
         /// </summary>
         public void CheckValidity(ref LinkedList<CachedDataset> cache, ref Int32 cacheSize)
         {
            DateTime now = DateTime.Now;
            if (_dataCheckExpiration < now)
            {
               // The deadline is moved forward before the scan, so the cubes are not queried again
               // on every Get during the next interval.
               _dataCheckExpiration = now.AddMinutes(AliasDataCheckTime);

               ICubes cubes = _database.Cubes;
               foreach (ICube cubex in cubes)
               {
                  CacheCube cube = null;

                  if (_cubes.TryGetValue(cubex.UniqueName, out cube))
                  {
                     // A newer data timestamp drops only the volatile entries, since static
                     // entries do not depend on cube data.
                     if (cube.LastDataUpdated < cubex.LastDataUpdate)
                     {
                        cube.Clear(ref cache, ref cacheSize, true);
                        _database.Root.ApplicationLog.Debug(
                           (LogId)CommonLogIds.CACHE_ACTIVITY_LOG_ID,
                           "Cache: Clearing data dependent list on cube '{0}' from the cache. Reason: Data changed.",
                           cubex.Caption);
                     }

                     // A newer schema timestamp drops every entry of the cube, volatile or not.
                     if (cube.LastSchemaUpdated < cubex.LastSchemaUpdate)
                     {
                        cube.Clear(ref cache, ref cacheSize, false);
                        _database.Root.ApplicationLog.Debug(
                           (LogId)CommonLogIds.CACHE_ACTIVITY_LOG_ID,
                           "Cache: Clearing all list on cube '{0}' from the cache. Reason: Schema changed.",
                           cubex.Caption);
                     }
                     // Storing the new timestamps makes sure the same change is not acted on at
                     // the next check.
                     cube.LastDataUpdated = cubex.LastDataUpdate;
                     cube.LastSchemaUpdated = cubex.LastSchemaUpdate;
                  }
               }
            }
         }

         public string HitRatio()
         {
            //needs to be preserved Percents value format to be parsed by  SystemPerformanceAdapter.ReadCPCacheHitRatio();
            return string.Format(@"Cache: Hit ratio for Alias ""{0}"" (only cacheable lists counted!): Calculations: {1}, Cache Hits: {2}, Percents: {3}%", _aliasName, _hitCounter.Calculations, _hitCounter.Hits, _hitCounter.HitRatio);
         }

         public HitCounter HitCounter { get { return _hitCounter; } }
         public Int32 CubesCount { get { return _cubes.Count; } }
         public DateTime DataCheckExpiration { get { return _dataCheckExpiration; } set { _dataCheckExpiration = value; } }
      }

      /// <summary>
      /// Per-cube index from MDX text to the entry's node in the shared list, together with the
      /// cube's last known data and schema timestamps.
      /// </summary>
      internal sealed class CacheCube
      {
         private string _cubeName;
         private Dictionary<string, LinkedListNode<CachedDataset>> _datasets;
         private DateTime _lastDataUpdated;
         private DateTime _lastSchemaUpdated;

         public CacheCube(ICube cube)
         {
            _cubeName = cube.UniqueName;
            // MDX keys use a culture-invariant comparison that is not case-insensitive, so queries
            // differing only in letter case are cached separately.
            _datasets = new Dictionary<string, LinkedListNode<CachedDataset>>(StringComparer.InvariantCulture);

            _lastDataUpdated = cube.LastDataUpdate;
            _lastSchemaUpdated = cube.LastSchemaUpdate;
         }

         ~CacheCube()
         {
            _datasets.Clear();
         }

         /// <summary>
         /// A key holding a null node is treated as absent and removed.
         /// </summary>
         public LinkedListNode<CachedDataset> Get(string mdx)
         {
            LinkedListNode<CachedDataset> node = null;
            if (_datasets.TryGetValue(mdx, out node))
            {
               if (node != null)
               {
                  return node;
               }
               _datasets.Remove(mdx);
            }
            return null;
         }

         /// <summary>
         /// Replaces any node already stored for the same MDX and returns that old node, or null
         /// when there was none.
         /// </summary>
         public LinkedListNode<CachedDataset> Add(string mdx, LinkedListNode<CachedDataset> node)
         {
            LinkedListNode<CachedDataset> oldNode = null;
            if (_datasets.TryGetValue(node.Value.Mdx, out oldNode))
            {
               _datasets.Remove(mdx);
            }

            _datasets.Add(mdx, node);
            return oldNode;
         }

         public LinkedListNode<CachedDataset> Remove(string mdx)
         {
            LinkedListNode<CachedDataset> node = null;
            if (_datasets.TryGetValue(mdx, out node))
            {
               _datasets.Remove(mdx);
               return node;
            }

            return null;
         }

         /// <summary>
         /// Iterates over a copy of the keys because removing entries while enumerating the
         /// dictionary's Keys would throw.
         /// </summary>
         public void Clear(ref LinkedList<CachedDataset> cache, ref Int32 cacheSize, Boolean onlyVolatile)
         {
            var mdx = new String[_datasets.Count];
            _datasets.Keys.CopyTo(mdx, 0);
            foreach (String mdxx in mdx)
            {
               LinkedListNode<CachedDataset> node = null;
               if (_datasets.TryGetValue(mdxx, out node))
               {
                  // With onlyVolatile set, static entries are kept; otherwise every entry is
                  // removed.
                  if (!onlyVolatile || node.Value.Volatile)
                  {
                     cache.Remove(node);
                     // Subtracting the entry's size here keeps the caller's running total equal to
                     // the sum of the entries still in the shared list.
                     cacheSize = cacheSize - node.Value.Size;
                     _datasets.Remove(mdxx);
                  }
               }
            }
         }

         public Int32 DatasetsCount { get { return _datasets.Count; } }
         public DateTime LastDataUpdated { get { return _lastDataUpdated; } set { _lastDataUpdated = value; } }
         public DateTime LastSchemaUpdated { get { return _lastSchemaUpdated; } set { _lastSchemaUpdated = value; } }
      }

      /// <summary>
      /// Both values are minutes: how often an alias checks for cube changes, and how long an entry
      /// lives.
      /// </summary>
      public const int AliasDataCheckTime = 2;
      public const int DataSetExpirationTime = 360;

      public OlapCache(IObjectModelRoot root)
      {
         _root = root;
         _aliases = new Dictionary<string, CacheAlias>(StringComparer.InvariantCultureIgnoreCase);
         _customCache = new LinkedList<CachedDataset>();
         // A budget of -1 marks the cache as unconfigured: ConnectAlias throws and Add rejects
         // every dataset.
         _cacheSize = -1;
         _currentSize = 0;
      }

      ~OlapCache()
      {
         _aliases.Clear();
         _customCache.Clear();
      }

      public DataSet Get(string mdx, string aliasName, string cubeName)
      {
         CacheAlias alias = null;
         if (!_aliases.TryGetValue(aliasName, out alias))
         {
            return null;
         }

         if (alias != null)
         {
            // The change check runs before the lookup, so entries made stale by data or schema
            // changes are not returned.
            alias.CheckValidity(ref _customCache, ref _currentSize);

            LinkedListNode<CachedDataset> node = alias.Get(mdx, cubeName);
            if (node != null)
            {
               // The node is unlinked first and then put back at the front when still valid, which
               // makes it the most recently used.
               _customCache.Remove(node); 
               if (!node.Value.Expired)
               {
                  _customCache.AddFirst(node);
                  return node.Value.Object;
               }

               // An expired entry is dropped from the index and from the size total, and the call
               // reports a miss by returning null.
               alias.Remove(mdx, cubeName);
               _currentSize = _currentSize - node.Value.Size;
            }
         }
         return null;
      }

      public Boolean Add(string aliasName, string cubeName, string mdx, DataSet dataSet, Int32 size, bool dataDependent)
      {
         CacheAlias alias = null;
         if (!_aliases.TryGetValue(aliasName, out alias))
         {
            return false;
         }

         // Datasets larger than half the budget are rejected, e.g. with a budget of 10 MB
         // (10485760) a size of 6000000 doubles to 12000000 and is refused; with a budget of -1,
         // no size of zero or more passes.
         if ((size * 2) > _cacheSize)
         {
            return false;
         }

         if (alias != null)
         {
            // Space is freed before the new entry goes in, so the entry just added is never chosen
            // for eviction.
            FreeSpace(size);

            var cachedDataset = new CachedDataset(aliasName, cubeName, mdx, dataSet, size, dataDependent);
            LinkedListNode<CachedDataset> newNode = null;
            newNode = _customCache.AddFirst(cachedDataset);
            _currentSize = _currentSize + size;

            LinkedListNode<CachedDataset> oldNode = null;
            // When the same MDX was already cached, the alias returns the replaced node, which
            // still sits in the shared list and still counts toward the size.
            oldNode = alias.Add(cubeName, newNode);

            // The old entry is unlinked and its size subtracted; Contains scans the whole list.
            if (oldNode != null && _customCache.Contains(oldNode.Value))
            {
               _customCache.Remove(oldNode);
               _currentSize = _currentSize - oldNode.Value.Size;
               _root.ApplicationLog.Debug((LogId)CommonLogIds.CACHE_ACTIVITY_LOG_ID, "Cache: Dataset updated in the cache.");
               return true;
            }
            else
            {
               _root.ApplicationLog.Debug((LogId)CommonLogIds.CACHE_ACTIVITY_LOG_ID, "Cache: Dataset added to the cache.");
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Evicts from the tail, the least recently used end, until the current size plus the
      /// requested size fits in the budget or the list is empty; e.g. budget 100, current 90,
      /// request 30 evicts until the current size is 70 or less.
      /// </summary>
      private void FreeSpace(Int32 size)
      {
         LinkedListNode<CachedDataset> node = null;
         while ((_currentSize + size) > _cacheSize && _customCache.Count > 0)
         {
            node = _customCache.Last;
            CacheAlias alias = null;
            // An entry whose alias has already been disconnected is still unlinked and its size
            // subtracted.
            if (_aliases.TryGetValue(node.Value.AliasName, out alias))
            {
               alias.Remove(node.Value.Mdx, node.Value.CubeName);
            }
            _currentSize = _currentSize - node.Value.Size;

            _customCache.RemoveLast();
            _root.ApplicationLog.Debug(
               (LogId)CommonLogIds.CACHE_ACTIVITY_LOG_ID,
               "Cache: Removing dataset. Reason: need free space. MDX definition: {0}",
               node.Value.Mdx.CutForLogging());
         }
      }

      //only Volatile or All Datasets in cube (Volatile + static)
      public string ClearAliasCache(String aliasName, bool onlyVolatile)
      {
         // Returns a message for the caller to log, or null when the alias is not connected; the
         // caller appends the reason.
         CacheAlias alias = null;
         if (_aliases.TryGetValue(aliasName, out alias))
         {
            alias.Clear(ref _customCache, ref _currentSize, onlyVolatile);
            string logMessage = string.Format(@"Cache: Clearing cache for Alias ""{0}""", aliasName);
            if (onlyVolatile)
            {
               logMessage += ", only lists depending on data. ";
            }

            return logMessage;
         }
         return null;
      }

      public string HitRatio(String aliasName)
      {
         CacheAlias alias = null;
         if (_aliases.TryGetValue(aliasName, out alias))
         {
            return alias.HitRatio();
         }
         return null;
      }

      /// <summary>
      /// Registers an alias once; a second call for the same name keeps the existing alias and
      /// ignores the database passed in.
      /// </summary>
      public void ConnectAlias(String aliasName, OlapDatabase db)
      {
         if (_cacheSize == -1)
         {
            String message = @"Cache: Size not initialized or set with invalid value!!!!";
            var exc = new DWCoreException(message);
            throw exc;
         }

         CacheAlias alias = null;
         if (_aliases.TryGetValue(aliasName, out alias))
         {
            return;
         }

         alias = new CacheAlias(aliasName, db);
         _aliases.Add(aliasName, alias);
      }

      public void DisconnectAlias(String aliasName)
      {
         // Every entry of the alias is cleared before it is unregistered, so its nodes leave the
         // shared list and the size total.
         String clearMessage = ClearAliasCache(aliasName, false);
         if (clearMessage != null)
         {
            _root.ApplicationLog.Debug((LogId)CommonLogIds.CACHE_ACTIVITY_LOG_ID, @"{0}Reason: Disconnecting Alias.", clearMessage);
         }

         // The hit ratio is logged before removal, while the alias's counter still exists.
         clearMessage = HitRatio(aliasName);
         if (clearMessage != null)
         {
            _root.ApplicationLog.Debug((LogId)CommonLogIds.CACHE_ACTIVITY_LOG_ID, clearMessage);
         }

         _aliases.Remove(aliasName);
      }

      /// <summary>
      /// Read as the budget, already scaled by 1024*1024; set in megabytes. Setting -1 disables the
      /// cache and forgets all aliases and entries, while zero and other negative values are
      /// ignored.
      /// </summary>
      public int CacheMaximumSize
      {
         get { return _cacheSize; }
         set
         {
            if (value == -1)
            {
               _cacheSize = value;
               _aliases.Clear();
               _customCache.Clear();
               _currentSize = 0;
            }
            else if (value > 0)
            {
               try
               {
                  // Checked multiplication turns an overflow into the reset below, e.g. 2048 gives
                  // 2^31, which does not fit in Int32, while 2047 fits.
                  _cacheSize = checked(value * 1024 * 1024);
                  if (_currentSize > _cacheSize)
                  {
                     // The excess is passed as the requested size, so eviction continues until the
                     // current size fits the budget minus that excess; e.g. budget 10, current 14
                     // evicts until the current size is 6 or less.
                     FreeSpace(_currentSize - _cacheSize);
                  }
               }
               catch (OverflowException)
               {
                  // On overflow the cache falls back to the unconfigured state and drops all
                  // aliases and entries.
                  _cacheSize = -1;
                  _aliases.Clear();
                  _customCache.Clear();
                  _currentSize = 0;

                  _root.ApplicationLog.Debug((LogId)CommonLogIds.CACHE_ACTIVITY_LOG_ID, "Cache size value is invalid!");
               }
            }
         }
      }

      public int CacheCurrentSize { get { return _currentSize; } }
      public bool IsActive { get { return _cacheSize > 0; } }
      internal IObjectModelRoot Root { get { return _root; } }

      private IObjectModelRoot _root;
      private Dictionary<string, CacheAlias> _aliases;
      /// <summary>
      /// The single list shared by all aliases, most recently used first; its tail is what
      /// FreeSpace evicts.
      /// </summary>
      private LinkedList<CachedDataset> _customCache;
      private Int32 _cacheSize;
      /// <summary>
      /// The sum of the Size values of all entries in the shared list, compared against _cacheSize.
      /// </summary>
      private Int32 _currentSize;
   }
}
