using System.Collections.Generic;

using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
    /// <summary>
    /// The part of a content object that wraps its metadata object: an import saves changes with
    /// <see cref="Update"/>, checks them in with <see cref="Commit"/> or undoes its check-out with <see cref="Rollback"/>.
    /// </summary>
    internal abstract class ContentObjectDataBase<T> where T : DataObjectBase
    {
        protected ContentObjectDataBase(T dataObject)
        {
            this.DataObject = dataObject;
        }

        public T DataObject { get; private set; }

        /// <summary>
        /// Gets the objects the import created beside the content object (none by default).
        /// </summary>
        public virtual IEnumerable<DataObjectBase> SubObjects
        {
            get { return new List<DataObjectBase>(); }
        }

        public virtual void Update()
        {
            if (DataObject.IsCheckedout || DataObject.IsNew || DataObject.IsInserted)
                DataObject.Update(true);
        }

        public virtual void Commit()
        {
            if (DataObject.IsCheckedout || DataObject.IsNew || DataObject.IsInserted)
                DataObject.Checkin(true);
        }

        public virtual void Rollback()
        {
            if (DataObject.IsValid)
                DataObject.UndoCheckout(true);
        }
    }
}
