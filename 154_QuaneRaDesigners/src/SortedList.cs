/*
 * Copies a sequence into a private list, sorts it once with the given comparer, and hands the
 * items back lazily in sorted order.
 */
using System.Collections.Generic;

namespace QuaneRa.Designers
{
    internal class SortedList<T>
    {
        private readonly List<T> _sortedList = new List<T>();

        public SortedList(IEnumerable<T> originalList, IComparer<T> comparer)
        {
            foreach (T item in originalList)
            {
                _sortedList.Add(item);
            }
            // List.Sort is unstable, so items the comparer ranks equal may change order.
            _sortedList.Sort(comparer);
        }

        public IEnumerable<T> Items
        {
            get
            {
                foreach (T item in _sortedList)
                {
                    yield return item;
                }
            }
        }
    }
}
