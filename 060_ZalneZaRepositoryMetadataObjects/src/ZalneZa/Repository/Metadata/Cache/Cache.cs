/*
 * Keeps objects reachable by key through weak references, so the cache does not keep its objects
 * alive. A timer calls Compact every CompactInterval to drop entries whose objects have been
 * collected. Get returns null once an object is gone, while GetOrAddObject re-creates it instead.
 * Enumeration yields only live objects.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Cache
{
	internal class Cache<TKey, TObject> : IDisposable, IEnumerable<TObject>
		where TObject : class
	{
		private class CacheEnumerator : IEnumerator<TObject>
		{
			private readonly IEnumerator<KeyValuePair<TKey, WeakReference<TObject>>> _enumerator;
			private TObject _current;

			public CacheEnumerator(ConcurrentDictionary<TKey, WeakReference<TObject>> collection)
			{
				_enumerator = collection.GetEnumerator();
			}

			public TObject Current
			{
				get { return _current; }
			}

			Object IEnumerator.Current
			{
				get { return Current; }
			}

			public Boolean MoveNext()
			{
				while (_enumerator.MoveNext())
				{
					// Collected entries are skipped; _current then holds a strong reference to the
					// yielded object until the next MoveNext.
					if (_enumerator.Current.Value.TryGetTarget(out _current))
					{
						return true;
					}
				}

				return false;
			}

			public void Reset()
			{
				_enumerator.Reset();
			}

			public void Dispose()
			{
				_enumerator.Dispose();
			}
		}

		/// <summary>
		/// 5 * 60 * 1000 gives 300,000 ms, used as both the first delay and the period of the
		/// timer.
		/// </summary>
		private const Int32 DefaultCompactInterval = 5 * 60 * 1000; // min

		private readonly ConcurrentDictionary<TKey, WeakReference<TObject>> _cachedObjects;
		private readonly Timer _cacheTimer;
		private TimeSpan _compactInterval;

		public Cache()
		{
			_cachedObjects = new ConcurrentDictionary<TKey, WeakReference<TObject>>();
			_compactInterval = TimeSpan.FromMilliseconds(DefaultCompactInterval);
			_cacheTimer = new Timer(state => Compact(), null, _compactInterval, _compactInterval);
		}

		public TimeSpan CompactInterval
		{
			get { return _compactInterval; }
			set
			{
				// Change runs first, so a value the Timer rejects throws before the stored
				// interval is updated.
				_cacheTimer.Change(value, value);
				_compactInterval = value;
			}
		}

		public void Add(TKey key, TObject entry)
		{
			ArgumentValidator.IsNotNull("key", key);
			ArgumentValidator.IsNotNull("entry", entry);

			var newEntry = new WeakReference<TObject>(entry);
			// An existing key is replaced by the new weak reference, whatever it held before.
			_cachedObjects.AddOrUpdate(key, newEntry, (id, oldValue) => newEntry);
		}

		public TObject Get(TKey key)
		{
			ArgumentValidator.IsNotNull("key", key);

			WeakReference<TObject> entry;
			TObject result;
			if (_cachedObjects.TryGetValue(key, out entry) && entry.TryGetTarget(out result))
			{
				return result;
			}

			return default(TObject);
		}

		public TObject GetOrAddObject(TKey key, Func<TObject> entryFactory)
		{
			ArgumentValidator.IsNotNull("key", key);
			ArgumentValidator.IsNotNull("entryFactory", entryFactory);

			while (true)
			{
				// Assigning the factory result to this captured local keeps a strong reference, so
				// the new object cannot be collected before TryGetTarget reads it.
				TObject result = null;
				var entry = _cachedObjects.GetOrAdd(key, id =>
				{
					result = entryFactory();
					return new WeakReference<TObject>(result);
				});

				if (entry.TryGetTarget(out result))
				{
					return result;
				}

				// Remove invalid value and retry operation
				Remove(key);
			}
		}

		public void Remove(TKey key)
		{
			ArgumentValidator.IsNotNull("key", key);

			WeakReference<TObject> entry;
			_cachedObjects.TryRemove(key, out entry);
		}

		public void Clear()
		{
			_cachedObjects.Clear();
		}

		public void Compact()
		{
			TObject target;
			WeakReference<TObject> removed;

			foreach (var cacheEntry in _cachedObjects)
			{
				// Another thread may store a live entry between the check and TryRemove. The
				// removed reference is therefore checked again and put back if it is still alive.
				if (!cacheEntry.Value.TryGetTarget(out target) && _cachedObjects.TryRemove(cacheEntry.Key, out removed))
				{
					if (removed.TryGetTarget(out target))
					{
						// Add value that was removed, but is still in use
						_cachedObjects.TryAdd(cacheEntry.Key, removed);
					}
				}
			}
		}

		public void Dispose()
		{
			// Stops the timer only; the entries remain.
			if (_cacheTimer != null)
			{
				_cacheTimer.Dispose();
			}
		}

		public IEnumerator<TObject> GetEnumerator()
		{
			return new CacheEnumerator(_cachedObjects);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
