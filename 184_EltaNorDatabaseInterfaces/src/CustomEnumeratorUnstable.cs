/*
 * Enumerates a live list without copying it, passing each item through a projection function when
 * Current is read. The item count at construction is kept, and MoveNext, Reset and Current each
 * compare the list's current count with it, throwing CollectionChangedException on any difference.
 * Only the count is compared, so replacing an item in place goes undetected. All three members
 * lock on the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces
{
    internal class CustomEnumeratorUnstable<TItem, TReturnVal> :
        IEnumerator<TReturnVal>
    {
        #region Variables

        private int _index;
        private int _count;
        /// <summary>
        /// Set once in the constructor and never updated, so Reset cannot accept a list that has
        /// grown or shrunk; it throws as well.
        /// </summary>
        private int _originalCount;
        private readonly IList<TItem> _items;
        private readonly Func<TItem, TReturnVal> _getReturnVal;

        #endregion

        #region Constructor

        public CustomEnumeratorUnstable(IList<TItem> items, Func<TItem, TReturnVal> getReturnVal)
        {
            _items = items;
            _getReturnVal = getReturnVal;
            _originalCount = items.Count;
            Reset();
        }
        
        #endregion

        #region IEnumerator and IDisposable implementation

        public void Dispose()
        {
            // We aren't doing suppression of Finalizer. So there is no need for Dispose. 
        }
        
        public bool MoveNext()
        {
            lock (this)
            {
                // Runs before the index moves, so a detected change leaves the position where it
                // was.
                ValidateCollection();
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
                // Re-read from the live list and then validated, so after a successful Reset it
                // always equals the original count.
                _count = _items.Count;
                ValidateCollection();
            }
        }

        public TReturnVal Current
        {
            get
            {
                lock (this)
                {
                    ValidateCollection();
                    return _getReturnVal(_items[_index]);
                }
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Throws an exception when the number of items has changed
        /// </summary>
        private void ValidateCollection()
        {
            if (_items.Count != _originalCount)
            {
                throw new CollectionChangedException("Collection change detected");
            }
        }

        #endregion
    }
}
