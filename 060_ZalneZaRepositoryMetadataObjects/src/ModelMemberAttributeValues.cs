/*
 * Holds ModelMemberAttributeValue objects under a parent data object, which may be a ModelMember
 * or a ModelDimensionAttributeTable. GetOrSelect resolves a single value by id, first from the
 * repository cache and otherwise through a parentless collection initialized for that id.
 * CreateMember and OnObjectAdded turn loaded rows or insert notifications into objects through the
 * factory, initializing only objects that are not yet valid. Add creates new objects and links
 * them to the parent, and the nested view factory builds read-only filtered copies of a
 * collection.
 */
using System;
using System.Collections;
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
    /// <remarks/>
    public class ModelMemberAttributeValues : DataCollectionBase<ModelMemberAttributeValue>
    {
        /// <summary>
        /// Returns null for a null or empty id. A cached object visible to the repository user of
        /// this repository's registration is returned first. Otherwise a temporary collection with
        /// no parent is initialized for the id, and GetOnlyOne supplies the result. If the factory
        /// yields no collection, null is returned.
        /// </summary>
        internal static ModelMemberAttributeValue GetOrSelect(Repository repository, ObjectId id, Boolean checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelMemberAttributeValue member;
                UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out member, checkTypeConsistency))
                    return member;
                else
                {
                    ModelMemberAttributeValues collection = repository.Factory.CreateModelMemberAttributeValues(null, true);
                    if (collection != null)
                    {
                        collection.Init(id);
                        return collection.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        /// <remarks/>
        protected internal ModelMemberAttributeValues(DataObjectBase parent)
            : base(parent)
        { }

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelMemberAttributeValue.ObjectType; }
        }

        internal override ModelMemberAttributeValue CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the row's Id slot.
            ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());

            ModelMemberAttributeValue result = Repository.Factory.CreateModelMemberAttributeValue(id);
            if (result != null)
            {
                // An object that is already valid keeps its data, and the row is not applied to
                // it.
                if (!result.IsValid)
                    result.InitObjectData(data, loadingType);
            }

            return result;
        }

        #region Add

        /// <remarks/>
        public ModelMemberAttributeValue Add()
        {
            // Generates a fresh id and defers to Add(ObjectId).
            return Add(ObjectId.NewId());
        }

        /// <remarks/>
        public ModelMemberAttributeValue Add(ObjectId id)
        {
            ModelMemberAttributeValue newItem = null;
            // A read-only collection throws CollectionIsReadOnlyException. If the factory returns
            // null or an already valid object, nothing is added and null is returned.
            if (!IsReadOnly)
            {
                ModelMemberAttributeValue result = Repository.Factory.CreateModelMemberAttributeValue(id);
                if (result != null)
                {
                    if (!result.IsValid)
                    {
                        result.InitNewObject();
                        // The parent is linked through the public setters, so each raises
                        // OnObjectParentChanged; with any other parent type neither link is set.
                        if (ParentObject is ModelMember)
                            result.ModelMember = (ModelMember)ParentObject;
                        if (ParentObject is ModelDimensionAttributeTable)
                            result.ModelDimensionAttributeTable = (ModelDimensionAttributeTable)ParentObject;

                        AddMemberToCollection(result, true);
                        newItem = result;
                    }
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);

            return newItem;
        }
        #endregion

        /// <remarks/>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Ignored when the collection is read-only or a refresh is requested. Here the id is
            // cast directly from the notification data instead of being parsed from a string as in
            // CreateMember.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

                ModelMemberAttributeValue result = Repository.Factory.CreateModelMemberAttributeValue(id);
                if (result != null)
                {
                    // An already valid object is neither reinitialized nor added a second time.
                    if (!result.IsValid)
                    {
                        result.InitObjectData(notification);
                        AddMemberToCollection(result, true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the view factory for collection.
        /// </summary>
        /// <value>The view factory.</value>
        public ModelMemberAttributeValuesViewFactory ViewFactory
        {
            // A new factory is created on every read.
            get { return new ModelMemberAttributeValuesViewFactory(this); }
        }
        /// <summary>
        /// Represents custom view implementation for collection.
        /// </summary>
        /// <remarks/>
        public sealed class ModelMemberAttributeValuesViewFactory : CollectionViewFactory<ModelMemberAttributeValues, ModelMemberAttributeValue>
        {
            internal ModelMemberAttributeValuesViewFactory(ModelMemberAttributeValues collection)
                : base(collection)
            { }

            /// <summary>
            /// Creates the filtered view using specified filter.
            /// </summary>
            /// <param name="filter">The filter to use.</param>
            /// <returns>View.</returns>
            public ModelMemberAttributeValues CreateFilteredView(SelectionFilter filter)
            {
                // Rejects a null filter, then builds a parentless collection, initializes it from
                // the source collection, and appends the filter's string form to its custom
                // filters. The view is marked read-only, so Add on it throws
                // CollectionIsReadOnlyException and OnObjectAdded ignores inserts.
                ArgumentValidator.IsNotNull("filter", filter);

                ModelMemberAttributeValues result = Collection.Repository.Factory.CreateModelMemberAttributeValues(null, true);
                if (result != null)
                {
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }

                return result;
            }
        }
    }
}
