namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Linq;
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Repository;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.View;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    /// <summary>
    /// Collection class holding ModelAttributeTableMap objects.
    /// </summary>
    [@CodeGenSync("1.0", "2.0")]
    public class ModelAttributeTableMaps : DataCollectionBase<ModelAttributeTableMap>
    {
        #region static

        /// <summary>
        /// Provides get object method for class data collection.
        /// Method is solving issues with automated creation of ModelAttributeTableMap objects via repository factory for a id without actual type information.
        /// So the object type information needs to be requested on demand and directly from server for one object.
        /// </summary>
        /// <param name="repository">The repository where to get or create object.</param>
        /// <param name="id">Objects id.</param>
        /// <returns>ModelAttributeTableMap object.</returns>
        internal static ModelAttributeTableMap GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null at once, without any cache lookup or server request.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // look into cache first, try to find object in cache if already retrieved
                ModelAttributeTableMap cachedObject;
                // Visibility in the cache is judged for the user registered with this repository,
                // so another user's cached object is not returned.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ModelAttributeTableMap>(user, id, out cachedObject, checkTypeConsistency))
                {
                    // type consisency check is done in the cache method 
                    return cachedObject;
                }
                // create an temp collection with my type
                // ask this for one specific member automatically according to repository configuration.
                ModelAttributeTableMaps coll = repository.Factory.CreateModelAttributeTableMaps(null, true);
                if (coll != null)
                {
                    coll.Init(id);
                    // The result may be null if the server has no visible object with this id.
                    return coll.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion

        #region constructor

        /// <summary>
        /// Create the collection.
        /// </summary>
        /// <param name="parent">Parent data object</param>
        internal protected ModelAttributeTableMaps(DataObjectBase parent)
        : base(parent)
        {
        }
        #endregion

        #region collection stuff

        /// <summary>
        /// reference of DataCollection type information
        /// </summary>
        internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelAttributeTableMap.ObjectType; } }


        /// <summary>
        /// create sub data class instance for a id which not exists yet
        /// </summary>
        /// <returns>The new created DataObjectBase instance</returns>
        internal override ModelAttributeTableMap CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the raw id column, so any value whose
            // ToString yields a parsable id is accepted.
            ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            var repObject = Repository.Factory.CreateModelAttributeTableMap(id);
            // The factory may return an instance that is already valid, for example a cached one;
            // that instance is returned as it is, so loaded data never overwrites it.
            if (repObject != null && !repObject.IsValid)
            {
               repObject.InitObjectData(data, loadingType);
            }
            return repObject;
        }

        /// <summary>
        /// Creates a new ModelAttributeTableMap and auto packs the id as a new object identifier.
        /// ModelAttributeTableMap will be automatically added to content collection of this collection object. 
        /// </summary>
        /// <returns>The added object reference</returns>
        public ModelAttributeTableMap Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a ModelAttributeTableMap and add a ObjectId key.
        /// ModelAttributeTableMap with the id will be automatically added to content collection. 
        /// </summary>
        /// <param name="id">Id (key) for new object</param>
        /// <returns>The added object reference</returns>
        /// <exception cref="ZalneZa.Repository.Exceptions.ArgumentValidationException">The id is null or empty</exception>
        /// <exception cref="ZalneZa.Repository.Exceptions.ObjectCacheException">The Object with this key already exist in Cache</exception>
        /// <exception cref="ZalneZa.Repository.Exceptions.ObjectValidationException">The Object already loaded with identical key</exception>
        /// <exception cref="ZalneZa.Repository.Exceptions.ArgumentMissMatchException">The Object type does not match with collection type</exception>
        public ModelAttributeTableMap Add(ObjectId id)
        {
            ModelAttributeTableMap item = null;
            if (!this.IsReadOnly)
            {
                var repObject = Repository.Factory.CreateModelAttributeTableMap(id);

                // When the factory returns an object that is already valid, nothing is added and
                // null is returned, with no exception.
                if (repObject != null && !repObject.IsValid)
                {
                    repObject.InitNewObject();
                    
                    // The owning table is linked only when the collection's parent is a
                    // ModelAttributeTable, so maps made from other collections keep an empty table
                    // id.
                    if (this.ParentObject is ModelAttributeTable)
                    {
                        // Assigning through the property also raises the parent change, so the new
                        // map is hooked into the table's hierarchy before it is added.
                        repObject.ModelAttributeTable = (ModelAttributeTable)this.ParentObject;
                    }

                    AddMemberToCollection(repObject, true);
                    item = repObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }
            return item;
        }

        /// <summary>
        /// Collects the notifications from cache
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore insert notifications,
            // because a refresh reloads their contents anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id is cast directly from the notification data, so that slot must already
                // hold an ObjectId and not a string.
                ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                var repObject = Repository.Factory.CreateModelAttributeTableMap(id);
                // An object that is already valid is treated as present and not added again, which
                // keeps duplicate notifications from adding it twice.
                if (repObject != null && !repObject.IsValid)
                {
                    repObject.InitObjectData(notification);
                    AddMemberToCollection(repObject, true);
                }
            }
        }

        #endregion

        #region collection view factory

        /// <summary>
        /// Factory used to create views with given filtering of this collection.
        /// </summary>
        public ModelAttributeTableMapsViewFactory ViewFactory
        {
            get
            {
                // A new factory is created on every access, bound to this collection.
                return new ModelAttributeTableMapsViewFactory(this);
            }
        }
        
        /// <summary>
        /// Collection factory class to create views of this collection.
        /// </summary>
        public sealed class ModelAttributeTableMapsViewFactory : CollectionViewFactory<ModelAttributeTableMaps, ModelAttributeTableMap>
        {
            internal ModelAttributeTableMapsViewFactory(ModelAttributeTableMaps collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates new collection with provided filter.
            /// </summary>
            /// <param name="filter">Filter which will be used in the new collection.</param>
            /// <returns>View collection over this collection.</returns>
            public ModelAttributeTableMaps CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // The view is a separate collection without a parent, initialised from this
                // collection and narrowed by the filter.
                ModelAttributeTableMaps col = Collection.Repository.Factory.CreateModelAttributeTableMaps(null, true);
                if (col != null)
                {
                    col.Init(Collection);                    
                    // The filter is stored as its string form, so only what ToString captures is
                    // applied.
                    col.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add throws on them and insert notifications are
                    // ignored.
                    col.IsReadOnly = true;
                }
                return col;
            }
        }
        #endregion
    }
}
