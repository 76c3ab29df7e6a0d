using System.Collections.Generic;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Provides a way to provide fast look-up implementation.
    /// </summary>
    /// <typeparam name="T">type of object</typeparam>
    public class Set<T> : Dictionary<T, T>, IEnumerable<T>
    {
        public Set()
        {
        }

        public Set(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Adding a duplicate throws, because the item is also its own key.
        /// </summary>
        public void Add(T item)
        {
            Add(item, item);
        }

        public bool Contains(T item)
        {
            return ContainsKey(item);
        }

        /// <summary>
        /// Hides the dictionary enumerator so that foreach yields items rather than key/value
        /// pairs.
        /// </summary>
        public new IEnumerator<T> GetEnumerator()
        {
            return Keys.GetEnumerator();
        }
    }
}
