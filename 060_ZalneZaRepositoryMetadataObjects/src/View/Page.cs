/*
 * Holds one numbered page of data objects. The constructor copies the given sequence into a
 * private list, so later changes to that sequence do not affect the page, and enumeration walks
 * that list in order. Equality and the hash code use only Index and the exact runtime type, so two
 * pages with the same index compare equal whatever items they hold.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ZalneZa.Repository.Metadata.Objects.View
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal class Page<TDataObject> : IEnumerable<TDataObject> where TDataObject : DataObjectBase
    {
        private readonly List<TDataObject> _items;

        public Page(int index, IEnumerable<TDataObject> dataObjects)
        {
            Index = index;
            _items = new List<TDataObject>(dataObjects);
        }

        public int Index { get; private set; }

        #region Enumerable

        public IEnumerator<TDataObject> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion Enumerable

        #region Object

        protected bool Equals(Page<TDataObject> other)
        {
            return Index == other.Index;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((Page<TDataObject>) obj);
        }

        public override int GetHashCode()
        {
            // Returns Index itself, which keeps the hash code consistent with index-only equality.
            return Index;
        }

        #endregion Object
    }
}
