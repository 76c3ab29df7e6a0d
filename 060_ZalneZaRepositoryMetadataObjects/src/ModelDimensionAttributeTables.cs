/*
 * Manages a list of model dimension attribute tables: resolving one by id from the cache or the
 * store, turning loaded data rows and insert notifications into members, adding new members under
 * a parent dimension, and building read-only filtered views. Members come from Repository.Factory,
 * and a member is initialized from data only when the factory returns an object that is not yet
 * valid. This rule stops an already loaded instance from being overwritten or added twice.
 */
using System;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelDimensionAttributeTables : DataCollectionBase<ModelDimensionAttributeTable>
    {
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it first asks the cache for an object
        /// visible to the repository's current user, and only on a miss does it load through a
        /// collection created without a parent, returning that collection's single result.
        /// </summary>
        internal static new ModelDimensionAttributeTable GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (! ObjectId.IsNullOrEmpty(id))
            {
                ModelDimensionAttributeTable result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                    return result;
                var collection = repository.Factory.CreateModelDimensionAttributeTables(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        protected internal ModelDimensionAttributeTables(DataObjectBase parent) :
            base(parent)
        {
        }
        #region DataCollectionBase Impementation
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelDimensionAttributeTable.ObjectType; }
        }

        internal override ModelDimensionAttributeTable CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the text in the Id slot of the data row.
            var id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            var member = Repository.Factory.CreateModelDimensionAttributeTable(id);
            // Only an object that is not yet valid receives the row's data; an instance that is
            // already valid is returned unchanged.
            if (member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);
            return member;
        }
        #endregion

        #region ModelDimensionAttributeTable collection specific

        public ModelDimensionAttributeTable Add()
        {
            // Generates a new id and delegates to Add(ObjectId).
            return Add(ObjectId.NewId());
        }

        public ModelDimensionAttributeTable Add(ObjectId id)
        {
            ModelDimensionAttributeTable result = null;
            // A read-only collection, such as a filtered view, throws instead of adding.
            if (!IsReadOnly)
            {
                var modelDimensionAttributeTable = Repository.Factory.CreateModelDimensionAttributeTable(id);
                // Returns null, adding nothing, when the factory yields no object or an object
                // that is already valid for this id.
                if (modelDimensionAttributeTable != null && !modelDimensionAttributeTable.IsValid)
                {
                    modelDimensionAttributeTable.InitNewObject();
                    // When the collection belongs to a dimension, the new record is linked through
                    // the ModelDimension setter, which also re-links its parent; a collection with
                    // any other parent leaves the dimension id unset.
                    if (ParentObject is ModelDimension)
                        modelDimensionAttributeTable.ModelDimension = (ModelDimension) ParentObject;
                    AddMemberToCollection(modelDimensionAttributeTable);
                    result = modelDimensionAttributeTable;
                }
            }
            else
            {
                throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }
            return result;
        }

        /// <summary>
        /// Called from ModelDimension.OnChildObjectAdded. The notification is ignored when the
        /// collection is read-only or a refresh is pending; otherwise the Id slot of the
        /// notification data selects the object, and the object is added only if it is not yet
        /// valid.
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly)
            {
                if (IsRefreshRequested == false)
                {
                    var objectId = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                    var dataObject = Repository.Factory.CreateModelDimensionAttributeTable(objectId);
                    if (dataObject != null && !dataObject.IsValid)
                    {
                        dataObject.InitObjectData(notification);
                        AddMemberToCollection(dataObject);
                    }
                }
            }
        }
        #endregion

        #region Collection Operations
        #endregion

        #region Create Operations
        #endregion

        #region View Operations

        public ModelDimensionAttributeTablesViewFactory ViewFactory
        {
            // A new factory is created on every read.
            get { return new ModelDimensionAttributeTablesViewFactory(this); }
        }
        
        #region ModelDimensionAttributeTablesViewFactory Nested Class
        public sealed class ModelDimensionAttributeTablesViewFactory : CollectionViewFactory<ModelDimensionAttributeTables, ModelDimensionAttributeTable> 
        {
            internal ModelDimensionAttributeTablesViewFactory(ModelDimensionAttributeTables collection) : base(collection)
            {
            }

            public ModelDimensionAttributeTables CreateFilteredView(SelectionFilter filter)
            {
                // A null filter fails argument validation.
                ArgumentValidator.IsNotNull("filter", filter);
                ModelDimensionAttributeTables result = Collection.Repository.Factory.CreateModelDimensionAttributeTables(null, true);
                if (result != null)
                {
                    // The view starts from the source collection, then gets the filter text as a
                    // custom selection filter, and is marked read-only so that Add on the view
                    // throws.
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }
                return result;
            }
        }
        #endregion
        #endregion
    }

}
