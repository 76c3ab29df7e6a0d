namespace ZalneZa.Common.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading;
    using ZalneZa.Common.Extenders;
    using ZalneZa.Common.Validation;

    /// <summary>
    /// Performance highly concurreny-driven implementation of a pretty simple approach to a HashSet
    /// </summary>
    /// <typeparam name="T">Type of elements in hash table.</typeparam>
    /// <remarks>
    /// Not each interface method is implemented at this time like Remove(RangeOfValues) or UnionWith.
    /// </remarks>
    public class ConcurrentHashSetSlim<T> : ICollection<T>
    {
        /// <summary>
        /// Fixed at construction; every mutating method checks it before taking the lock, so a
        /// read-only set throws ReadOnlyException even when the call would change nothing.
        /// </summary>
        private readonly bool _readOnly;
        private readonly HashSet<T> _internalSet;
        /// <summary>
        /// One reader-writer lock guards every access to _internalSet, since HashSet&lt;T&gt;
        /// itself allows no concurrent writes.
        /// </summary>
        private readonly ReaderWriterLockSlim _lock;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcurrentHashSetSlim{T}"/> class that is empty and uses the default capacity and comparer.
        /// </summary>
        public ConcurrentHashSetSlim()
        {
            _readOnly = false;
            _internalSet = new HashSet<T>();
            _lock = new ReaderWriterLockSlim();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcurrentHashSetSlim{T}"/> class that uses the default equality comparer and contains the specified items.
        /// </summary>
        /// <param name="items">The initial items, we are going to be read-write accessor by default</param>
        /// <param name="readOnly">Queries whether instance is read-only or updateable</param>
        public ConcurrentHashSetSlim(IEnumerable<T> items, bool readOnly = false)
        {
            _readOnly = readOnly;
            // The items are copied into a new set, so later changes to the source sequence are not
            // seen here; duplicates in it collapse to one entry.
            _internalSet = new HashSet<T>(items);
            _lock = new ReaderWriterLockSlim();
        }

        /// <summary>
        /// Gets a value indicating whether the instance is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _readOnly; }
        }

        /// <summary>
        /// Gets the count for elements in the hash table
        /// </summary>
        public int Count
        {
            get
            {
                using (_lock.ReadLock())
                {
                    return _internalSet.Count;
                }
            }
        }

        /// <summary>
        /// Set the value to the HashSet
        /// </summary>
        /// <param name="item">The item to set</param>
        /// <returns>True if given item has not existed in the hashset before this operation</returns>
        /// <exception cref="ReadOnlyException">Attempt to modify read-only set</exception>
        public bool TryAdd(T item)
        {
            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            // Add needs the write lock; two threads adding the same item then see one true and one
            // false.
            using (_lock.WriteLock())
            {
                return _internalSet.Add(item);
            }
        }

        /// <summary>
        /// Add values to the HashSet
        /// </summary>
        /// <returns>
        /// true if all elements are added to the set; false if any element was already present.
        /// </returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="items"/> is null</exception>
        /// <exception cref="ReadOnlyException">Attempt to modify read-only set</exception>
        public bool TryAddRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            using (_lock.WriteLock())
            {
                bool res = true;
                // The whole range is added under a single write lock, so readers see either none
                // or all of it. Every item is still added after one duplicate; the result only
                // reports that some item was already present.
                foreach (var item in items)
                {
                    res &= _internalSet.Add(item);
                }

                return res;
            }
        }

        /// <summary>
        /// Removes the item from the set
        /// </summary>
        /// <param name="item">The item to remove</param>
        /// <returns>True if the given item has been removed successfully</returns>
        /// <exception cref="ReadOnlyException">Attempt to modify read-only set</exception>
        public bool TryTake(T item)
        {
            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            // The upgradeable lock lets readers go on during the Contains check, and only one
            // upgradeable holder exists at a time, so no other writer can remove the item between
            // the check and the upgrade.
            using (_lock.UpgradeableReadLock())
            {
                bool res = _internalSet.Contains(item);
                if (res)
                {
                    using (_lock.WriteLock())
                    {
                        _internalSet.Remove(item);
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Batch operation for removing a rage of the elements from the set
        /// </summary>
        /// <param name="items">Items to remove from the set</param>
        /// <returns>True if all elements were in a set (before removal) and all has been removed from a set successfully</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="items"/> is null</exception>
        /// <exception cref="ReadOnlyException">Attempt to modify read-only set</exception>
        public bool TryTakeRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            using (_lock.WriteLock())
            {
                bool res = true;
                // All items are removed even after a miss; false means at least one was absent,
                // not that nothing was removed.
                foreach (var item in items)
                {
                    res &= _internalSet.Remove(item);
                }

                return res;
            }
        }

        /// <summary>
        /// Clears a part of the contents of the ConcurrentHashSetSlim
        /// </summary>
        /// <param name="shouldDeletePredicate">Delegate determining which items should be removed from a collection and which not</param>
        /// <exception cref="ReadOnlyException">Attempt to modify read-only set</exception>
        public void Clear(Func<T, bool> shouldDeletePredicate)
        {
            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            // The read-only check comes first, so a read-only set throws ReadOnlyException even
            // when the predicate is null.
            ArgumentValidator.IsNotNull("shouldDeletePredicate", shouldDeletePredicate);

            using (_lock.WriteLock())
            {
                // Matches are copied to a list first because removing from a HashSet while
                // enumerating it would invalidate the enumerator.
                var toDelete = _internalSet.Where(shouldDeletePredicate).ToList();
                foreach (var item in toDelete)
                {
                    _internalSet.Remove(item);
                }
            }
        }

        /// <summary>
        /// Completely clears the contents of the ConcurrentHashSetSlim
        /// </summary>
        /// <exception cref="ReadOnlyException">Attempt to modify read-only set</exception>
        public void Clear()
        {
            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            using (_lock.WriteLock())
            {
                _internalSet.Clear();
            }
        }

        /// <summary>
        /// Through ICollection&lt;T&gt; the bool result of TryAdd is dropped, so a duplicate add is
        /// silent.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            TryAdd(item);
        }

        bool ICollection<T>.Remove(T item)
        {
            return TryTake(item);
        }

        /// <summary>
        /// Checks whether collection contains the item
        /// </summary>
        /// <param name="item">The item to search for</param>
        /// <returns>True in case the item was in a collection</returns>
        public bool Contains(T item)
        {
            using (_lock.ReadLock())
            {
                return _internalSet.Contains(item);
            }
        }

        /// <summary>
        /// Checks whether given item exists in a collection and adds a new one if the value was not in a set before
        /// </summary>
        /// <param name="item">The item to check/add to a set</param>
        /// <param name="onAdd">Action invoked before the item is added to the set</param>
        /// <exception cref="ReadOnlyException">Attempt to modify read-only set</exception>
        /// <exception cref="ArgumentNullException"><paramref name="onAdd"/> is null</exception>
        /// <returns>True in case the item is in the set after the call</returns>
        public bool ContainsOrAdd(T item, Action<T> onAdd)
        {
            if (onAdd == null)
            {
                throw new ArgumentNullException("onAdd");
            }

            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            // Check and add run under one upgradeable lock, so onAdd runs at most once per missing
            // item even when several threads race.
            using (_lock.UpgradeableReadLock())
            {
                if (!_internalSet.Contains(item))
                {
                    using (_lock.WriteLock())
                    {
                        // onAdd runs before the add and inside the write lock; if it throws, the
                        // item is not added, and it must not call back into this set or the lock
                        // will throw.
                        onAdd(item);
                        _internalSet.Add(item);
                    }
                }

                // Still under the upgradeable lock, so this reflects the add just made. It is true
                // whenever onAdd returned normally.
                return _internalSet.Contains(item);
            }
        }

        /// <summary>
        /// Checks whether given item exists in a collection and adds the items created by the factory if the value was not in a set before
        /// </summary>
        /// <param name="item">The item to check in a set</param>
        /// <param name="newItemsFactory">Creates the items to add; called only when the item is not in the set</param>
        /// <exception cref="ReadOnlyException">Attempt to modify read-only set</exception>
        /// <exception cref="ArgumentNullException"><paramref name="newItemsFactory"/> is null</exception>
        /// <returns>True in case the item is in the set after the call</returns>
        public bool ContainsOrAddMany(T item, Func<T, IEnumerable<T>> newItemsFactory)
        {
            if (newItemsFactory == null)
            {
                throw new ArgumentNullException("newItemsFactory");
            }

            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            using (_lock.UpgradeableReadLock())
            {
                if (!_internalSet.Contains(item))
                {
                    using (_lock.WriteLock())
                    {
                        // The factory runs inside the write lock and must not touch this set. The
                        // result may be false if the factory does not yield the item itself.
                        var itemsToAdd = newItemsFactory(item);
                        foreach (var itemToAdd in itemsToAdd)
                        {
                            _internalSet.Add(itemToAdd);
                        }
                    }
                }

                return _internalSet.Contains(item);
            }
        }

        /// <summary>
        /// Under the read lock only; array bounds are checked by HashSet&lt;T&gt;.CopyTo.
        /// </summary>
        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            using (_lock.ReadLock())
            {
                _internalSet.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// An enumerator that iterates over read-only collection
        /// </summary>
        /// <returns>An <see cref="IEnumerator{T}"/> instance</returns>
        public IEnumerator<T> GetEnumerator()
        {
            using (_lock.ReadLock())
            {
                // we should make a quick copy of current collection here to simplify locker behavior
                // while iterating over
                var quickCopy = new List<T>(_internalSet);
                // The enumerator walks a snapshot taken under the read lock, so callers may add or
                // remove during iteration without holding any lock.
                return quickCopy.GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
