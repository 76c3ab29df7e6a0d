/*
 * Keeps items in list order and refuses null and repeated items. Repeats are detected through a
 * set of hash codes kept beside the list. Both stores are created together on the first write, so
 * a new instance allocates nothing until used, and reads against the null stores report empty. Any
 * write that would repeat a hash code is silently ignored rather than raising an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Collections
{
    /// <summary>
    /// List that doesn't accept duplicates
    /// </summary>
    /// <typeparam name="T">Value type</typeparam>
    [System.Diagnostics.DebuggerDisplay("Count = {Count,nq}")]
    public class HashList<T> : IList<T> where T : class
    {
        private const int DefaultCapacity = 4;
        private const string ItemNullMessage = "Container doesn't accept null values";

        /// <summary>
        /// Stays 0 when the instance is built from a sequence, so that list starts with capacity 0.
        /// </summary>
        private readonly int _capacity;
        private List<T> _list;
        /// <summary>
        /// Holds hash codes, not items: two unequal items with the same GetHashCode count as
        /// duplicates, and the later one is dropped.
        /// </summary>
        private HashSet<int> _hash;

        public HashList()
        {
            _capacity = DefaultCapacity;
        }

        public HashList(int capacity)
        {
            _capacity = capacity;
        }

        public HashList(IEnumerable<T> items)
        {
            AddRange(items);
        }

        public int Count
        {
            get { return _list == null ? 0 : _list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// The List and Hash getters each create both stores, so reading either one makes _list and
        /// _hash usable together.
        /// </summary>
        private List<T> List
        {
            get
            {
                if (_list == null)
                {
                    _list = new List<T>(_capacity);
                    _hash = new HashSet<int>();
                }
                return _list;
            }
        }

        private HashSet<int> Hash
        {
            get
            {
                if (_hash == null)
                {
                    _list = new List<T>(_capacity);
                    _hash = new HashSet<int>();
                }
                return _hash;
            }
        }

        public T this[int index]
        {
            get { return _list == null ? null : _list[index]; }
            // Setting a value whose hash is already stored, including the value already in that
            // slot, leaves the list unchanged.
            set
            {
                if (value == null) 
                    throw new ArgumentNullException("value", ItemNullMessage);

                var hash = value.GetHashCode();
                if (!Hash.Contains(hash))
                {
                    _hash.Remove(_list[index].GetHashCode());
                    _list[index] = value;
                    _hash.Add(hash);
                }
            }
        }

        public void Add(T item)
        {
            if (item == null)
                throw new ArgumentNullException("item", ItemNullMessage);

            var hash = item.GetHashCode();
            // Hash is read first so that its getter creates _list before _list.Add runs.
            if (!Hash.Contains(hash))
            {
                _list.Add(item);
                _hash.Add(hash);
            }
        }

        /// <summary>
        /// Null items and a null sequence are skipped rather than rejected.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                if (item != null)
                    Add(item);
            }
        }

        public void Clear()
        {
            if (_list != null)
            {
                _list.Clear();
                _hash.Clear();
            }
        }

        public bool Contains(T item)
        {
            if (item == null)
                throw new ArgumentNullException("item", ItemNullMessage);

            // Answers from hash codes alone, so an unequal item with a matching hash reports true.
            return _hash != null && _hash.Contains(item.GetHashCode());
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            if (_list != null)
                _list.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            if (item == null)
                throw new ArgumentNullException("item", ItemNullMessage);

            var result = false;
            // The hash set narrows the search; the list removal itself uses the item's Equals.
            if (_hash != null && _hash.Remove(item.GetHashCode()))
                result = _list.Remove(item);

            return result;
        }

        public int IndexOf(T item)
        {
            if (item == null)
                throw new ArgumentNullException("item", ItemNullMessage);

            var result = -1;
            if (_hash != null && _hash.Contains(item.GetHashCode()))
                result = _list.IndexOf(item);

            return result;
        }

        public void Insert(int index, T item)
        {
            if (item == null)
                throw new ArgumentNullException("item", ItemNullMessage);
            
            // Before the first write, only index 0 is accepted.
            if (_list == null && index != 0)
                throw new ArgumentOutOfRangeException("index", index, String.Empty);

            var hash = item.GetHashCode();
            if (!Hash.Contains(hash))
            {
                // An out-of-range index appends instead of throwing. With three items, Insert(10,
                // x) puts x at index 3, as does Insert(-1, x).
                if (index < 0 || index > _list.Count)
                    _list.Add(item);
                else
                    _list.Insert(index, item);
                _hash.Add(hash);
            }
        }

        public void RemoveAt(int index)
        {
            if (_list == null)
                throw new ArgumentOutOfRangeException("index", index, String.Empty);

            var item = _list[index];
            if (_hash.Remove(item.GetHashCode()))
                _list.RemoveAt(index);
        }

        /// <summary>
        /// One shared empty array serves enumeration of every unused instance of this element type.
        /// </summary>
        private static readonly IEnumerable<T> EmptyEnumerable = new T[0];
        
        public IEnumerator<T> GetEnumerator()
        {
            return _list == null ? EmptyEnumerable.GetEnumerator() : _list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
