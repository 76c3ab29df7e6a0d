/*
 * Keeps two in-memory caches: tree objects keyed by their Guid, and the last time each object type
 * name was marked. A timer set up in the constructor compacts both caches every five minutes and
 * logs their sizes. The timer callback runs on a thread-pool thread, so it can overlap with calls
 * that use the caches. Dispose stops the timer first and then empties both caches.
 */
using System;
using System.Threading;
using AlnoLix.TreeCache;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    internal sealed class CacheManager : IDisposable
    {
        #region Infinite WaitHandle

        /// <summary>
        /// Its Handle always reports InvalidHandle and cannot be set. One shared instance is made
        /// on first use and passed to Timer.Dispose.
        /// </summary>
        private class InvalidWaitHandle : WaitHandle
        {
            static InvalidWaitHandle _instance;
            InvalidWaitHandle() { ; }

            static public WaitHandle Instance 
            { 
                get { return _instance ?? (_instance = new InvalidWaitHandle()); } 
            }

            [Obsolete]
            public override IntPtr Handle
            {
                get { return InvalidHandle; }
                set { throw new InvalidOperationException(); }
            }
        }

        #endregion

        // cache expiration interval (in milliseconds)
        private const Int32 CacheExpirationInterval = 300000;

        private Cache _cacheObjects;
        private Cache _cacheTypes;
        private Timer _cacheTimer;
      
        public CacheManager()
        {
            _cacheObjects = new Cache();
            _cacheTypes = new Cache();
            // The due time and the period are both 300000 ms, so the first compaction runs five
            // minutes after construction and then every five minutes.
            _cacheTimer = new Timer((state) => 
            {
                // Periodically, compact cache
                this.CompactCaches(); 
            }, null, CacheExpirationInterval, CacheExpirationInterval);
        }

        #region Clear

        public void Clear()
        {
            _cacheObjects.Clear();
            _cacheTypes.Clear();
        }

        #endregion

        #region Object opererations

        public void AddObject(ITreeBase Object)
        {
            _cacheObjects.Insert(Object.Identification(), Object);
        }

        public ITreeBase GetObject(Guid ID)
        {
            return (ITreeBase)_cacheObjects.Get(ID);
        }

        public void RemoveObject(Guid id)
        {
            _cacheObjects.Remove(id);
        }

        #endregion

        #region Type operations

        public void ObjectTypeSetTime(String type)
        {
            _cacheTypes.Insert(type, DateTime.Now, CacheItemLifetime.Permanent);
        }

        /// <summary>
        /// Returns true only when a time is recorded for the type and that time, moved back 15
        /// seconds, is later than time. Example: a recorded 10:00:30 becomes 10:00:15, so 10:00:10
        /// gives true and 10:00:20 gives false. A type with no recorded time gives false.
        /// </summary>
        public Boolean ObjectTypeIsTimeNewer(String type, DateTime time) 
        {
            Object t = _cacheTypes.Get(type);
            
            if (t != null)
            {
                DateTime dt = (DateTime)t;

                //Make a propability that something is considered newer
                dt = dt.AddSeconds(-15);
                return dt > time;
            }
            
            return false;
        }

        #endregion

        /// <summary>
        /// The counts are read before Compact so the log shows objects, with types in parentheses,
        /// before and after.
        /// </summary>
        private void CompactCaches()
        {
            Int32 cacheObjCount = _cacheObjects.Count;
            Int32 cacheTypeCount = _cacheTypes.Count;

            _cacheObjects.Compact();
            _cacheTypes.Compact();

            ApplicationContext.Log.Info(this.GetType(), 900, "Object cache compacted from {0} ({1}) to {2} ({3}).", cacheObjCount, cacheTypeCount, _cacheObjects.Count, _cacheTypes.Count);
        }

        #region IDisposable 

        /// <summary>
        /// The timer field is set to null, so a second call does nothing. Change(Infinite) stops
        /// further callbacks before the timer is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_cacheTimer != null)
            {
                _cacheTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _cacheTimer.Dispose(InvalidWaitHandle.Instance);
                _cacheTimer = null;

                _cacheObjects.Clear();
                _cacheTypes.Clear();
            }
        }

        #endregion
    }
}
