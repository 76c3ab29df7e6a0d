/*
 * Enumerates a snapshot of a list, passing each item through a projection function when Current is
 * read. Items are copied into a private list at construction, so later changes to the source list
 * neither appear nor break the enumeration. MoveNext, Reset and Current lock on the instance so
 * their index updates do not interleave.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces
{
    internal class CustomEnumeratorStable<TItem, TReturnVal> :
        IEnumerator<TReturnVal>
    {
        #region Variables

        private int _index;
        private int _count;
        private readonly List<TItem> _items;
        private readonly Func<TItem, TReturnVal> _getReturnVal;

        #endregion

        #region Constructor

        public CustomEnumeratorStable(IList<TItem> items, Func<TItem, TReturnVal> getReturnVal)
        {
            _getReturnVal = getReturnVal;
            // Copying here is what makes the enumeration stable: the source list is not referenced
            // after the constructor.
            _items = new List<TItem>(items.Count);
            _items.AddRange(items);
            Reset();
        }

        #endregion

        #region IEnumerator and IDisposable implementation

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            lock (this)
            {
                // Starts from -1, so the first call moves to index 0; with two items the calls
                // return true, true, then false.
                _index = checked(_index + 1);
                if (_index >= _count)
                {
                    return false;
                }
                return true;
            }
        }

        public void Reset()
        {
            lock (this)
            {
                _index = -1;
                _count = _items.Count;
            }
        }

        public TReturnVal Current
        {
            get
            {
                lock (this)
                {
                    // Reading before the first MoveNext (index -1) or after the end (index equal
                    // to count) makes the List indexer throw ArgumentOutOfRangeException.
                    return _getReturnVal(_items[_index]);
                }
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        #endregion
    }
}
