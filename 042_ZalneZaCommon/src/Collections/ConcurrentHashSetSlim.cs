using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Collections
{
    /// <summary>
    /// Faster read-only access compared to ConcurrentHashSet - accepts items at construction.
    /// </summary>
    public class ConcurrentHashSetSlim<T> : ICollection<T>
    {
        private readonly bool _readOnly;
        private readonly HashSet<T> _internalSet;
        private readonly ReaderWriterLockSlim _lock;

        public ConcurrentHashSetSlim()
        {
            _readOnly = false;
            _internalSet = new HashSet<T>();
            _lock = new ReaderWriterLockSlim();
        }

        public ConcurrentHashSetSlim(IEnumerable<T> items, bool readOnly = false)
        {
            // With readOnly true, every mutating method throws ReadOnlyException, and reads still
            // take the lock.
            _readOnly = readOnly;
            _internalSet = new HashSet<T>(items);
            _lock = new ReaderWriterLockSlim();
        }

        #region Properties (ICollection + custom)
        public bool IsReadOnly
        {
            get { return _readOnly; }
        }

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
        #endregion

        #region Methods
        /// <summary>
        /// Returns false if item already existed.
        /// </summary>
        public bool TryAdd(T item)
        {
            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            using (_lock.WriteLock())
            {
                return _internalSet.Add(item);
            }
        }

        /// <summary>
        /// Returns true if all items are added.
        /// False if any item already existed.
        /// </summary>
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
                bool result = true;
                foreach (T item in items)
                {
                    // &= does not short-circuit, so every item is added even after a duplicate.
                    // For [1, 1, 2] on an empty set, 1 and 2 are added and the result is false.
                    result &= _internalSet.Add(item);
                }

                return result;
            }
        }

        /// <summary>
        /// Returns true if the item exists and can be removed.
        /// </summary>
        public bool TryTake(T item)
        {
            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            // Only one thread can hold the upgradeable lock at a time, so no other writer can
            // remove the item between Contains and Remove.
            using (_lock.UpgradeableReadLock())
            {
                bool result = _internalSet.Contains(item);
                if (result)
                {
                    using (_lock.WriteLock())
                    {
                        _internalSet.Remove(item);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns true if all items are removed.
        /// Returns false if any item did not already exist.
        /// </summary>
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
                bool result = true;
                foreach (T item in items)
                {
                    // Every item that is present is removed, even if an earlier item was missing.
                    result &= _internalSet.Remove(item);
                }

                return result;
            }
        }

        public void Clear(Func<T, bool> shouldDeletePredicate)
        {
            if (_readOnly)
            {
                throw new ReadOnlyException();
            }

            ArgumentValidator.IsNotNull("shouldDeletePredicate", shouldDeletePredicate);

            using (_lock.WriteLock())
            {
                // ToList takes a snapshot first, because removing from a HashSet while enumerating
                // it throws.
                List<T> toClear = _internalSet.Where(shouldDeletePredicate).ToList();
                foreach (T item in toClear)
                {
                    _internalSet.Remove(item);
                }
            }
        }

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


        void ICollection<T>.Add(T item)
        {
            // The duplicate result is dropped, as ICollection<T>.Add returns nothing.
            TryAdd(item);
        }

        bool ICollection<T>.Remove(T item)
        {
            return TryTake(item);
        }

        public bool Contains(T item)
        {
            using (_lock.ReadLock())
            {
                return _internalSet.Contains(item);
            }
        }

        /// <summary>
        /// Indicates if the item already existed. If not, your delegate is used to add the item first
        /// The item remains in the hashset after the method returns.
        /// </summary>
        /// <param name="onAdd">Delegate run only if the item does not already exist in the set.
        /// This is to allow your code to add the item in response to it being added.
        /// For example, this allows to wire up PropertyChanged event handlers on a new item being
        /// added to the set.
        /// </param>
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

            using (_lock.UpgradeableReadLock())
            {
                bool result = _internalSet.Contains(item);
                if (!result)
                {
                    // onAdd runs before the item is in the set, so it sees the set without it. If
                    // onAdd throws, the item is not added.
                    using (_lock.WriteLock())
                    {
                        // trigger other code to do something when the item is added
                        onAdd(item);
                        _internalSet.Add(item);
                    }
                }
                // The result is the check taken before the add, so it is true only when the item
                // already existed.
                return result;
            }
        }

        /// <summary>
        /// Add items from your newItems factory method.
        /// Used when a specific item may perform some action that triggers the
        /// addition of 0 or more related items.
        /// </summary>
        /// <param name="newItemsFactory">Accepts a new item (might not be the passed item)
        /// from the original function and returns an IEnumerable of all the items to add to the set.
        /// </param>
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
                bool result = _internalSet.Contains(item);
                if (!result)
                {
                    using (_lock.WriteLock())
                    {
                        // trigger running of newItems action and get back the collection
                        // of items to add to our set.
                        IEnumerable<T> newItems = newItemsFactory(item);
                        // Factory items are added while they are enumerated. The passed item is
                        // added only if the factory yields it.
                        foreach (T newItem in newItems)
                        {
                            _internalSet.Add(newItem);
                        }
                    }
                }

                // Returns false only when the factory did not yield the passed item.
                return _internalSet.Contains(item);
            }
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            using (_lock.ReadLock())
            {
                _internalSet.CopyTo(array, arrayIndex);
            }
        }
        #endregion

        #region Enumerators
        public IEnumerator<T> GetEnumerator()
        {
            using (_lock.ReadLock())
            {
                // Enumerates a copy taken under the read lock, so callers iterate without holding
                // the lock and later changes do not show up.
                var copy = new List<T>(_internalSet);
                return copy.GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
