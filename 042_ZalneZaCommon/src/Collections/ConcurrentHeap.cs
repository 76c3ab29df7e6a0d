/*
 * Keeps values in one FIFO queue per key, held in a concurrent dictionary, and hands them out
 * highest key first. Enqueue appends to the key's queue and creates the queue the first time a key
 * is seen. Dequeue without a key starts from a cached highest non-empty key; if that queue turns
 * out to be empty, it searches for the key again and retries. A separate interlocked counter
 * supplies Count. Emptied queues stay in the dictionary, so the key search only considers
 * non-empty queues, and that search is the only step that takes the lock.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Collections
{
    public class ConcurrentHeap<TKey, TValue> : IProducerConsumerCollection<KeyValuePair<TKey, TValue>> where TKey : IComparable
    {
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Values under the same key come out in the order they went in.
        /// </summary>
        private ConcurrentDictionary<TKey, ConcurrentQueue<TValue>> _inner = new ConcurrentDictionary<TKey, ConcurrentQueue<TValue>>();
        /// <summary>
        /// Cached result of FindDefaultPriority: the largest key whose queue was non-empty at the
        /// last search, or default(TKey) when no queue had items.
        /// </summary>
        private TKey _defaultPriority;
        private int _count;

        public ConcurrentHeap()
        { }

        public ConcurrentHeap(IEnumerable<KeyValuePair<TKey, TValue>> values)
        {
            ArgumentValidator.IsNotNull("values", values);
            
            // GroupBy keeps the order of elements within each group, so each queue starts with its
            // values in input order.
            foreach (var group in values.GroupBy(v => v.Key))
            {
                _inner.TryAdd(group.Key, new ConcurrentQueue<TValue>(group.Select(g => g.Value)));
            }
            FindDefaultPriority();

            // Assigns Count
            _count = _inner.Sum(v => v.Value.Count);
        }

        #region IEnumerable Implementation

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _inner
                .SelectMany(p => p.Value, (p, v) => new KeyValuePair<TKey, TValue>(p.Key, v))
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region ICollection Implementation

        public int Count
        {
            get { return _count; }
        }

        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        public bool IsSynchronized
        {
            get { return true; }
        }

        #endregion

        #region Producer / Consumer API

        public bool Enqueue(TKey priority, TValue value)
        {
            // A null reference-type key is refused. A value-type key is boxed here and never
            // equals null.
            if (Equals(priority, null))
                return false;

            var sort = false;
            // The factory runs only for a key not yet in the dictionary, so the cached top key is
            // searched again only when a new key appears.
            var queue = _inner.GetOrAdd(priority, k =>
            {
                sort = true;
                return new ConcurrentQueue<TValue>();
            });

            queue.Enqueue(value);
            Interlocked.Increment(ref _count);
            if (sort) 
                FindDefaultPriority();

            return true;
        }

        public bool Dequeue(TKey priority, out TValue value)
        {
            if (Equals(priority, null))
            {
                value = default(TValue);
                return false;
            }

            ConcurrentQueue<TValue> queue;
            if (!_inner.TryGetValue(priority, out queue))
            {
                value = default(TValue);
                return false;
            }
            
            var found = queue.TryDequeue(out value);
            if (found)
            {
                Interlocked.Decrement(ref _count);
                // Once this queue drains, the cached top key may point at an empty queue, so the
                // search runs again.
                if (queue.Count == 0)
                    FindDefaultPriority();
            }
            return found;
        }

        public bool Dequeue(out TValue value, out TKey priority)
        {
            // Tries the cached top key first and searches again on each failure. Getting back the
            // key just tried means nothing else is available, so the method reports failure.
            // Example: keys 5 and 1, with 5 emptied by another thread: Dequeue(5) fails, the
            // search returns 1, and the loop retries with 1.
            priority = _defaultPriority;
            while (!Dequeue(priority, out value))
            {
                var newPriority = FindDefaultPriority();
                if (Equals(newPriority, priority))
                {
                    value = default(TValue);
                    priority = default(TKey);
                    return false;
                }
                priority = newPriority;
            }

            return true;
        }
        
        public bool Dequeue(out TValue value)
        {
            TKey priority;
            return Dequeue(out value, out priority);
        }

        /// <summary>
        /// Lets the heap back a producer/consumer wrapper by mapping add onto Enqueue and take onto
        /// the highest-key Dequeue.
        /// </summary>
        bool IProducerConsumerCollection<KeyValuePair<TKey, TValue>>.TryAdd(KeyValuePair<TKey, TValue> item)
        {
            return Enqueue(item.Key, item.Value);
        }

        bool IProducerConsumerCollection<KeyValuePair<TKey, TValue>>.TryTake(out KeyValuePair<TKey, TValue> item)
        {
            TValue value;
            TKey key;
            if (Dequeue(out value, out key))
            {
                item = new KeyValuePair<TKey, TValue>(key, value);
                return true;
            }

            item = default(KeyValuePair<TKey, TValue>);
            return false;
        }

        #endregion

        public KeyValuePair<TKey, TValue>[] ToArray()
        {
            return (from p in _inner
                    from v in p.Value
                    select new KeyValuePair<TKey, TValue>(p.Key, v))
                .ToArray();
        }

        /// <summary>
        /// Both CopyTo overloads take a snapshot of every pair first and then copy it.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            var tmp = ToArray();
            tmp.CopyTo(array, index);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int index)
        {
            var tmp = this.ToList();
            tmp.CopyTo(array, index);
        }

        private TKey FindDefaultPriority()
        {
            lock (_syncRoot)
            {
                // Sorts the keys of non-empty queues descending and takes the first one. When
                // every queue is empty, the result is default(TKey). Example: queues for 3
                // (empty), 7 (two items) and 2 (one item) give 7.
                var priority = (from v in _inner
                                where v.Value.Count > 0
                                select v.Key into k
                                    orderby k descending
                                    select k)
                    .ToList()
                    .FirstOrDefault();

                _defaultPriority = priority;
                return priority;
            }
        }
    }
}
