/*
 * Pairs an ObjectId with an optional data object, so a cache can hold an entry for an id even when
 * no object exists for it. A null object stands for a known-absent entry that counts as valid,
 * while a present object is valid only as long as its own IsValid holds.
 */
namespace ZalneZa.Repository.Metadata.Cache
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Metadata.Objects;

    internal class IdProvider<T> where T : DataObjectBase
    {
        private T _dataObject;

        public IdProvider(ObjectId id, T dataObject)
        {
            Id = id;
            _dataObject = dataObject;
        }

        public ObjectId Id { get; private set; }

        public T Object
        {
            get
            {
                // Callers get null both for a placeholder with no object and for an object that
                // has gone invalid, so they cannot distinguish the two from this property.
                if (_dataObject == null || !_dataObject.IsValid)
                {
                    return default(T);
                }

                return _dataObject;
            }
        }

        public bool IsValid
        {
            get
            {
                // A null object reports valid, so placeholders stay cached; only a present but
                // invalidated object reports false.
                return _dataObject == null || _dataObject.IsValid;
            }
        }
    }
}
