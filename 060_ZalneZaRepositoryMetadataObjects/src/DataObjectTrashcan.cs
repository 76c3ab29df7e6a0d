/*
 * Presents a view of another collection's deleted items: lookups and enumeration go to the main
 * collection passed in, and CollectionFilter decides which of its items belong in the trashcan.
 */
using System.Collections.Generic;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataObjectTrashcan<T> : FilteredCollection<ObjectId, T> where T : DataObjectBase
    {
        private readonly DataCollectionBase<T> _mainCollection;

        public DataObjectTrashcan(DataCollectionBase<T> mainCollection)
        {
            _mainCollection = mainCollection;
        }

        internal override bool TryGetValue(ObjectId key, out T value)
        {
            // try to resolve the object from the main collection
            return _mainCollection.TryGetValue(key, out value);
        }

        internal override IEnumerable<T> GetEnumerable()
        {
            return _mainCollection.GetEnumerable();
        }

        internal override bool CollectionFilter(T item)
        {
            try
            {
                // Items still checked out by another person stay out even when deleted.
                return item.IsDeleted && !item.IsCheckedOutByOtherPerson;
            }
            catch (InvalidMemberException)
            {
                // An item whose state can't be read is terminated and left out.
                item.Terminate();
                return false;
            }
        }
    }
}
