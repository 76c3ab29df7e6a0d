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
    /// Collection class holding ModelAttributeTable objects.
    /// </summary>
    [@CodeGenSync("1.0", "2.0")]
    public class ModelAttributeTables : DataCollectionBase<ModelAttributeTable>
    {
        #region static

        /// <summary>
        /// Provides get object method for class data collection.
        /// Method is solving issues with automated creation of ModelAttributeTable objects via repository factory for a id without actual type information.
        /// So the object type information needs to be requested on demand and directly from server for one object.
        /// </summary>
        /// <param name="repository">The repository where to get or create object.</param>
        /// <param name="id">Objects id.</param>
        /// <returns>ModelAttributeTable object.</returns>
        internal static ModelAttributeTable GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without a cache lookup.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // look into cache first, try to find object in cache if already retrieved
                ModelAttributeTable cachedObject;
                // The cache lookup is scoped to the user registered with this repository.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ModelAttributeTable>(user, id, out cachedObject, checkTypeConsistency))
                {
                    // type consisency check is done in the cache method 
                    return cachedObject;
                }
                // create an temp collection with my type
                // ask this for one specific member automatically according to repository configuration.
                ModelAttributeTables coll = repository.Factory.CreateModelAttributeTables(null, true);
                if (coll != null)
                {
                    coll.Init(id);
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
        internal protected ModelAttributeTables(DataObjectBase parent)
        : base(parent)
        {
        }
        #endregion

        #region operators

        /// <summary>
        /// Indexor - return value by member name. null if not exist
        /// </summary>
        /// <param name="memberName">ModelAttributeTable Name</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException">In case the indexer throws exceptions according to repository configuration option setting.</exception>
        public new ModelAttributeTable this[string memberName]
        {
            get
            {
                ModelAttributeTable item = Name(memberName);
                // A missing name yields null unless the repository is set to make the indexer
                // throw.
                if (item == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                }
                return item;
            }
        }

        /// <summary>
        /// Shortcut for: ModelAttributeTables.Name(name) != null;
        /// </summary>
        /// <param name="name">ModelAttributeTable Name</param>
        /// <returns>Return True if object with this name exists else False</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Try to find object by name
        /// </summary>
        /// <param name="name">ModelAttributeTable Name</param>
        /// <param name="item">ModelAttributeTable object</param>
        /// <returns> True if successful; otherwise, false.</returns>
        public bool TryGet(string name, out ModelAttributeTable item)
        {
            item = Name(name);
            return (item != null);
        }

        /// <summary>
        /// Try get an object with a name
        /// </summary>
        /// <param name="name">ModelAttributeTable Name</param>
        /// <returns>Return null if not exists</returns>
        public ModelAttributeTable TryGet(string name)
        {
            return Name(name);
        }
        #endregion

        #region collection helper functions
        /// <summary>
        /// Get an object by its name. (For internal package use)
        /// </summary>
        private ModelAttributeTable Name(string membername)
        {
            // A null name never matches, so null is returned, including for tables whose Name is
            // null.
            if (membername != null)
            {
                foreach (ModelAttributeTable repObj in this)
                {
                    // The comparison is case-insensitive through ToUpper, which is
                    // culture-sensitive, and the first match in enumeration order wins; for
                    // example "sales" finds "Sales".
                    if (repObj != null && repObj.Name != null && repObj.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return repObj;
                    }
                }
            }
            return null;
        }
        #endregion
        #region collection stuff

        /// <summary>
        /// reference of DataCollection type information
        /// </summary>
        internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelAttributeTable.ObjectType; } }


        /// <summary>
        /// create sub data class instance for a id which not exists yet
        /// </summary>
        /// <returns>The new created DataObjectBase instance</returns>
        internal override ModelAttributeTable CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is parsed from the string form of the id column in the raw data.
            ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            var repObject = Repository.Factory.CreateModelAttributeTable(id);
            // Instances that are already valid are returned as they are and keep their loaded
            // data.
            if (repObject != null && !repObject.IsValid)
            {
               repObject.InitObjectData(data, loadingType);
            }
            return repObject;
        }

        /// <summary>
        /// Creates a new ModelAttributeTable and auto packs the id as a new object identifier.
        /// ModelAttributeTable will be automatically added to content collection of this collection object. 
        /// </summary>
        /// <returns>The added object reference</returns>
        public ModelAttributeTable Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a ModelAttributeTable and add a ObjectId key.
        /// ModelAttributeTable with the id will be automatically added to content collection. 
        /// </summary>
        /// <param name="id">Id (key) for new object</param>
        /// <returns>The added object reference</returns>
        /// <exception cref="ZalneZa.Repository.Exceptions.ArgumentValidationException">The id is null or empty</exception>
        /// <exception cref="ZalneZa.Repository.Exceptions.ObjectCacheException">The Object with this key already exist in Cache</exception>
        /// <exception cref="ZalneZa.Repository.Exceptions.ObjectValidationException">The Object already loaded with identical key</exception>
        /// <exception cref="ZalneZa.Repository.Exceptions.ArgumentMissMatchException">The Object type does not match with collection type</exception>
        public ModelAttributeTable Add(ObjectId id)
        {
            ModelAttributeTable item = null;
            if (!this.IsReadOnly)
            {
                var repObject = Repository.Factory.CreateModelAttributeTable(id);

                // When the factory returns a valid instance, nothing is added and null is
                // returned.
                if (repObject != null && !repObject.IsValid)
                {
                    repObject.InitNewObject();
                    // ParentObject is dereferenced without a check, so this Add requires a
                    // collection that has a parent; the new table takes its IDModel from that
                    // parent's id.
                    repObject.IDModel = this.ParentObject.Id;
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
            // Read-only views and collections waiting for a refresh ignore insert notifications.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id slot in the notification data must hold an ObjectId for this cast to
                // succeed.
                ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                var repObject = Repository.Factory.CreateModelAttributeTable(id);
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
        public ModelAttributeTablesViewFactory ViewFactory
        {
            get
            {
                // A new view factory is created on each access.
                return new ModelAttributeTablesViewFactory(this);
            }
        }
        
        /// <summary>
        /// Collection factory class to create views of this collection.
        /// </summary>
        public sealed class ModelAttributeTablesViewFactory : CollectionViewFactory<ModelAttributeTables, ModelAttributeTable>
        {
            internal ModelAttributeTablesViewFactory(ModelAttributeTables collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates new collection with provided filter.
            /// </summary>
            /// <param name="filter">Filter which will be used in the new collection.</param>
            /// <returns>View collection over this collection.</returns>
            public ModelAttributeTables CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // A filtered view is a new parentless collection built from this one.
                ModelAttributeTables col = Collection.Repository.Factory.CreateModelAttributeTables(null, true);
                if (col != null)
                {
                    col.Init(Collection);                    
                    col.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are marked read-only so that nothing can be added to them.
                    col.IsReadOnly = true;
                }
                return col;
            }
        }
        #endregion
    }
}
