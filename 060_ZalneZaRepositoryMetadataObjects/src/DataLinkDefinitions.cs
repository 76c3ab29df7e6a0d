/*
 * Manages a collection of DataLinkDefinition objects. It looks one up by id through the repository
 * cache or a fresh single-object selection, finds members by name regardless of case, creates new
 * members and absorbs insert notifications. Members come from Repository.Factory and are
 * initialized only when the factory hands back an object that is not yet valid. Filtered views are
 * read-only collections initialized from this one with an extra custom filter string. Bulk inserts
 * go through Repository.BulkFactory and keep only the created rows that belong to this collection,
 * while bulk loads fill either this collection or a new one.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using Exceptions;
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using System;
    using System.Collections;
    using System.Linq;

    public class DataLinkDefinitions : DataCollectionBase<DataLinkDefinition>
    {
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it checks the cache for an object visible
        /// to the repository's current user. On a miss it creates a new collection, initializes it
        /// with just this id and returns its single member. checkTypeConsistency is passed straight
        /// to the cache lookup.
        /// </summary>
        internal static DataLinkDefinition GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // Check if object is loaded in repository
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                DataLinkDefinition cachedObject;
                if (repository.Cache.GetObjectIfVisible(user, id, out cachedObject, checkTypeConsistency))
                    return cachedObject;

                // Not loaded... select from service
                DataLinkDefinitions dataLinkDefinitions = repository.Factory.CreateDataLinkDefinitions(null, true);

                // The factory may return null, in which case the method falls through to return
                // null.
                if (dataLinkDefinitions != null)
                {
                    dataLinkDefinitions.Init(id);
                    return dataLinkDefinitions.GetOnlyOne();
                }
            }

            return null;
        }

        protected internal DataLinkDefinitions(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Looks up by name through Name. When nothing matches, it throws
        /// MemberDoesNotExistOrIsNotAccessibleException if Repository.IndexerThrowsException is
        /// set, and otherwise returns null.
        /// </summary>
        public DataLinkDefinition this[string memberName]
        {
            get
            {
                var t = Name(memberName);
                if (t == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                return t;
            }
        }

        public bool ContainsName(string name) => Name(name) != null;

        /// <summary>
        /// Returns false and sets item to null when name is null or no member matches.
        /// </summary>
        public bool TryGet(string name, out DataLinkDefinition item)
        {
            item = Name(name);
            return item != null;
        }

        public DataLinkDefinition TryGet(string name) => Name(name);

        /// <summary>
        /// Linear scan that compares upper-cased names, so "link1" matches a member named "LINK1".
        /// When names repeat, the first match wins. Members with null names are skipped, and a null
        /// argument returns null without scanning. ToUpper uses the current culture.
        /// </summary>
        private DataLinkDefinition Name(string membername) { if (membername == null) { return null; } foreach (var item in this) { if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper())) { return item; } } return null; }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkDefinition;
        }

        #region LoadMembersFromList
        /// <summary>
        /// Parses the id from the row's Id column via ToString, so a null entry there throws. If
        /// the factory returns an object that is already valid, its data is left as is and it is
        /// returned unchanged. A null from the factory is returned as null.
        /// </summary>
        internal override DataLinkDefinition CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId objectId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            DataLinkDefinition newDataLinkDefinition = Repository.Factory.CreateDataLinkDefinition(objectId);
            if ((newDataLinkDefinition != null) && (!newDataLinkDefinition.IsValid))
            {
                newDataLinkDefinition.InitObjectData(data,loadingType);
            }
            return newDataLinkDefinition;
        }
        #endregion

        /// <summary>
        /// Adds a DataLinkDefinition to the collection.
        /// </summary>
        /// <returns>DataLinkDefinition</returns>
        public DataLinkDefinition Add()
        {
            // Generates a fresh ObjectId and delegates to Add(ObjectId).
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a DataLinkDefinition to the collection.
        /// </summary>
        /// <returns>DataLinkDefinition</returns>
        public DataLinkDefinition Add(ObjectId id)
        {
            // Stays null unless a new member is actually initialized and added.
            DataLinkDefinition newDataLinkDefinition = null;

            if (!IsReadOnly)
            {
                var dataLinkDefinition = Repository.Factory.CreateDataLinkDefinition(id);
                // Only a non-null object that is not yet valid is initialized as new and added. If
                // the factory returns an already valid object for this id, nothing is added and
                // the method returns null.
                if ((dataLinkDefinition != null) && (!dataLinkDefinition.IsValid))
                {
                    dataLinkDefinition.InitNewObject();
                    AddMemberToCollection(dataLinkDefinition, true);
                    newDataLinkDefinition = dataLinkDefinition;
                }
            }
            else
            {
                // Read-only collections, such as views made by CreateFilteredView, reject Add.
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return newDataLinkDefinition;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored on read-only collections and while a refresh is pending.
            // The id is cast from the notification's Id column, and, as in Add, only a
            // not-yet-valid object is initialized and added.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var objectId =  (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var dataLinkDefinition = Repository.Factory.CreateDataLinkDefinition(objectId);

                if ((dataLinkDefinition != null) && (!dataLinkDefinition.IsValid))
                {
                    dataLinkDefinition.InitObjectData(notification);
                    AddMemberToCollection(dataLinkDefinition, true);
                }
            }
        }

        #region ViewFactories
        /// <summary>
        /// Gets the ViewFactory object for Views.
        /// </summary>
        public DataLinkDefinitionsViewFactory ViewFactory
        {
            get
            {
                // Returns a new factory bound to this collection on each access.
                return new DataLinkDefinitionsViewFactory(this);
            }
        }

        #region DataLinkDefinitionsViewFactory
        public sealed class DataLinkDefinitionsViewFactory : CollectionViewFactory<DataLinkDefinitions, DataLinkDefinition>
        {
            internal DataLinkDefinitionsViewFactory(DataLinkDefinitions collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates Filtered view of collection.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>DataLinkDefinitions</returns>
            public DataLinkDefinitions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is created.
                ArgumentValidator.IsNotNull(nameof(filter), filter);
                var view = Collection.Repository.Factory.CreateDataLinkDefinitions(null, true);
                if (view != null)
                {
                    // The view is initialized from this collection, gains filter.ToString() as an
                    // extra custom filter and is made read-only, so Add and AddMany on it throw.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }
                return view;
            }
        }
        #endregion
        #endregion

        #region Bulk Operations
        /// <summary>
        /// Builds a standalone bulk with parent index -1 and no parent getter. Its rows reach this
        /// collection only when the bulk is passed to AddMany.
        /// </summary>
        public DataLinkDefinitionBulk CreateBulk()
        {
            return new DataLinkDefinitionBulk(-1, null);
        }

        /// <summary>
        /// Executes the bulk through Repository.BulkFactory for this object type, then creates
        /// members only from returned rows for which BelongsToCollection holds, so rows meant for
        /// other collections are not added here. Throws when the collection is read-only.
        /// </summary>
        public void AddMany(DataLinkDefinitionBulk bulk)
        {
            if (!IsReadOnly)
            {
                var general = Repository.BulkFactory.FromBulkCollection(bulk);
                var generalArraysList = general.Execute(GetObjectType());
                CreateMembers(generalArraysList.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates the BulkLoad.
        /// </summary>
        /// <param name="loadingType">The loadingType.</param>
        /// <param name="returnType">The returnType.</param>
        /// <returns>Bulk.BulkLoad</returns>
        public IBulkGeneralLoad<DataLinkDefinitions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.LoadOnDemand, DataReturnType returnType = DataReturnType.Shallow)
        {
            return new DataLinkDefinitionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the BulkLoad for collection loading.
        /// </summary>
        /// <param name="loadingType">The loadingType.</param>
        /// <param name="returnType">The returnType.</param>
        /// <returns>Bulk.BulkLoad</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.LoadOnDemand, DataReturnType returnType = DataReturnType.Shallow)
        {
            // Same factory as CreateBulkLoad, but with BulkLoadType.ForLoading.
            return new DataLinkDefinitionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Wraps BulkLoadFactory for this object type, using the collection's repository and
        /// selection settings. Load writes results into the source collection through its
        /// BulkLoadingCollectionAccess. LoadToCollection instead creates a new collection from the
        /// factory, loads into that with the final flag set to true, and returns it.
        /// </summary>
        private sealed class DataLinkDefinitionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DataLinkDefinitions>, IBulkGeneralLoad
        {
            private readonly DataLinkDefinitions _collection;

            internal DataLinkDefinitionsBulkLoadFactory(BulkLoadType bulkLoadType, DataLinkDefinitions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkDefinition, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkDefinition.PropertiesOwner, false);
            }

            public DataLinkDefinitions LoadToCollection()
            {
                var collection = Repository.Factory.CreateDataLinkDefinitions(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkDefinition.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion
    }
}
