using System;
using System.Collections;
using System.ServiceModel;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of Repository object of type ModelingListValue.
    /// </summary>
    public class ModelingListValues : DataCollectionBase<ModelingListValue>
    {
        /// <summary>
        /// Returns null for a null or empty id. A cached object is returned only when it is visible
        /// to the repository user of this registration. Otherwise a fresh collection is loaded for
        /// the single id.
        /// </summary>
        internal static ModelingListValue GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelingListValue output;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // checkTypeConsistency is passed through to the cache lookup, which lets the
                // caller loosen the type check on the cached object.
                if (repository.Cache.GetObjectIfVisible(user, id, out output, checkTypeConsistency))
                    return output;

                ModelingListValues newCollection = repository.Factory.CreateModelingListValues(null, true);
                // The factory may return null, in which case the method falls through and returns
                // null.
                if (newCollection != null)
                {
                    newCollection.Init(id);
                    // GetOnlyOne returns the single member loaded for the id.
                    return newCollection.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Create an instance of a Repository ModelingListValue collection.
        /// </summary>
        protected internal ModelingListValues(DataObjectBase parent)
            : base(parent)
        { }

        // Override abstract properties
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelingListValue.ObjectType; }
        }

        internal override ModelingListValue CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the row at the index of the id property and parsed from its
            // string form.
            ObjectId objectId = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());

            ModelingListValue member = this.Repository.Factory.CreateModelingListValue(objectId);
            // Row data is applied only when the factory returns an object that is not yet valid.
            // An object that is already valid keeps its current data, and the row is ignored.
            if ((DataObjectBase)member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);

            return member;
        }

        /// <overloads>
        /// Creates a new instance of a ModelingListValue object, and adds it to the collection.
        /// </overloads>
        /// <summary>
        /// Create an instance of a ModelingListValue object and adds it to the collection.
        /// </summary>
        /// <returns>New instance of a ModelingListValue object.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">The ModelingListValue object collection is Read Only</exception> 
        public ModelingListValue Add()
        {
            // A new id is generated for each call, so two calls never share an id.
            return this.Add(ObjectId.NewId());
        }

        /// <summary>
        /// Create an instance of a ModelingListValue object with the specific id and adds it to the collection.
        /// </summary>
        /// <param name="id">The id of the object.</param>
        /// <returns>New instance of a ModelingListValue object.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">The ModelingListValue object collection is Read Only</exception> 
        public ModelingListValue Add(ObjectId id)
        {
            ModelingListValue output = null;

            // A read-only collection, such as a filtered view, throws instead of returning null.
            if (!this.IsReadOnly)
            {
                ModelingListValue obj = this.Repository.Factory.CreateModelingListValue(id);
                // When the factory returns null or an already valid object, nothing is added and
                // the method returns null.
                if ((DataObjectBase)obj != null && !obj.IsValid)
                {
                    // The new object is initialised first, so that the parent id assigned next is
                    // not reset by the defaults.
                    obj.InitNewObject();
                    // Init Parent Id for relationship.
                    obj.IDModelingList = this.ParentObject.Id;
                    this.AddMemberToCollection(obj, true);
                    output = obj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.GetType(), this.ContentTypeDescriptor);

            return output;
        }

        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts reported by notification are ignored by read-only views and by collections
            // waiting for a refresh; the refresh itself will load the new value.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // The notification carries the id as an ObjectId at the index of the id property,
                // unlike CreateMember, which parses a string.
                ObjectId objectId = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

                ModelingListValue obj = this.Repository.Factory.CreateModelingListValue(objectId);
                if ((DataObjectBase)obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    this.AddMemberToCollection(obj, true);
                }
            }
        }

        /// <summary>
        /// Get the view factory for this collection class.
        /// </summary>
        public ModelingListValuesViewFactory ViewFactory
        {
            // A new factory is created on each access; it holds only a reference to this
            // collection.
            get { return new ModelingListValuesViewFactory(this); }
        }

        /// <summary>
        /// Provide the View Factory with all available Views for the ObjectCollection.
        /// </summary>
        public sealed class ModelingListValuesViewFactory : CollectionViewFactory<ModelingListValues, ModelingListValue>
        {
            internal ModelingListValuesViewFactory(ModelingListValues collection)
                : base(collection)
            { }

            /// <summary>
            /// Create a view based on an SelectionFilter
            /// </summary>
            /// <param name="filter"></param>
            /// <returns></returns>
            public ModelingListValues CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                // The view is created with no parent. It is initialised from the source collection
                // and narrowed by the filter.
                var viewCollection = Collection.Repository.Factory.CreateModelingListValues(null, true);

                if (viewCollection != null)
                {
                    viewCollection.Init(Collection);
                    // The filter is applied in its string form as a custom selection filter.
                    viewCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add on a view throws CollectionIsReadOnlyException.
                    viewCollection.IsReadOnly = true;
                }

                return viewCollection;
            }
        }
    }
}
