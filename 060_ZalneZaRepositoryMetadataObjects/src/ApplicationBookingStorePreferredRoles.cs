using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation; 
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of ApplicationBookingStorePreferredRole-like objects.
    /// </summary>
    public class ApplicationBookingStorePreferredRoles
        : DataCollectionBase<ApplicationBookingStorePreferredRole>
    {
        #region Static Factory


        /// <summary>
        /// Gets the item with the given ID.
        /// </summary>
        /// <param name="repository">A <see cref="Repository"/> instance.</param>
        /// <param name="id">The ID of the returned item.  A null or empty value returns null.</param>
        /// <returns>Returns the item, either from the Cache or the database based on the ID.</returns>
        internal static ApplicationBookingStorePreferredRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty ID skips every lookup and returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationBookingStorePreferredRole result;
                //In all cases first check whether the item exists on the client,
                //but added to the collection only in case the type check returns true
                if (repository.Cache.GetObjectIfVisible<ApplicationBookingStorePreferredRole>(RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id), id, out result, checkTypeConsistency))
                    return result;
                
                // On a cache miss, a fresh collection selects by ID and must yield exactly one
                // item. A null factory result falls through to null.
                var selectCollection = repository.Factory.CreateApplicationBookingStorePreferredRoles(null, true);
                if (selectCollection != null)
                {
                    selectCollection.Init(id);
                    return selectCollection.GetOnlyOne();
                }
            }
            return null;
        }
        
        #endregion
        
        
        #region Constructors


        protected internal ApplicationBookingStorePreferredRoles(DataObjectBase parent)
            : base(parent)
        {
        }
        
        #endregion
        
	    
	    #region Methods
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationBookingStorePreferredRole;
        }

        internal override ApplicationBookingStorePreferredRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The ID is parsed from the string form of the row's ID column.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateApplicationBookingStorePreferredRole(id);
            //In case the object is already loaded, do not reinitialize it.
            //This is also a performance enhancement.
            if (obj != null && !obj.IsValid)
                obj.InitObjectData(data, loadingType);
            return obj;
        }
        


        /// <summary>
        /// Creates a new <see cref="ApplicationBookingStorePreferredRole"/> object and adds it to the collection.
        /// </summary>
        /// <returns>The created object.</returns>
        public new ApplicationBookingStorePreferredRole Add()
        {
            // Each call gets a newly generated ID.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new <see cref="ApplicationBookingStorePreferredRole"/> object by the given ID and adds it to the collection.
        /// </summary>
        /// <param name="id">The ID of the added object.  This cannot be null.</param>
        /// <returns>The created object.</returns>
        public new ApplicationBookingStorePreferredRole Add(ObjectId id)
        {
            ApplicationBookingStorePreferredRole obj = null;
            // A read-only collection, such as a filtered view, throws instead of adding.
            if (!IsReadOnly)
            {
                var applicationBookingStorePreferredRole = Repository.Factory.CreateApplicationBookingStorePreferredRole(id);
                // An already valid instance for this ID is neither added nor reinitialized, and
                // the method returns null in that case.
                if (applicationBookingStorePreferredRole != null && !applicationBookingStorePreferredRole.IsValid)
                {
                    applicationBookingStorePreferredRole.InitNewObject();
                    //init custom attributes of a new ApplicationBookingStorePreferredRole object                                
                    if (ParentObject is ApplicationBookingStore)
                        applicationBookingStorePreferredRole.ApplicationBookingStore = (ApplicationBookingStore)ParentObject;
                    AddMemberToCollection(applicationBookingStorePreferredRole, true);
                    obj = applicationBookingStorePreferredRole;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            return obj;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Pushed inserts are ignored on read-only collections and while a refresh is pending,
            // since the refresh reloads them anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Here the ID slot already holds an ObjectId and is cast, unlike the string parse
                // in CreateMember.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ApplicationBookingStorePreferredRole obj = Repository.Factory.CreateApplicationBookingStorePreferredRole(id);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj, true);
                }
            }
        }
         

        #endregion

        #region View Factory
        /// <summary>
        /// Provides a factory for the "view" of a collection.
        /// </summary>
        public ApplicationBookingStorePreferredRolesViewFactory ViewFactory
        {
            get
            {
                // A new factory is returned on every access.
                return new ApplicationBookingStorePreferredRolesViewFactory(this);
            }
        }

        /// <summary>
        /// Provides methods to generate a view of a generic collection.
        /// </summary>
        public sealed class ApplicationBookingStorePreferredRolesViewFactory
            : CollectionViewFactory<ApplicationBookingStorePreferredRoles, ApplicationBookingStorePreferredRole>
        {
            internal ApplicationBookingStorePreferredRolesViewFactory(ApplicationBookingStorePreferredRoles collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a filtered view of the collection.
            /// </summary>
            public ApplicationBookingStorePreferredRoles CreateFilteredView(SelectionFilter filter)
            {
                // Throws when filter is null.
                ArgumentValidator.IsNotNull("filter", filter);
                var newCollection = Collection.Repository.Factory.CreateApplicationBookingStorePreferredRoles(null, true);
                if (newCollection != null)
                {
                    // The view copies the source's settings, adds the filter as text, and is
                    // marked read-only so Add and AddMany throw on it.
                    newCollection.Init(Collection);
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    newCollection.IsReadOnly = true;
                }
                return newCollection;
            }
        }

        #endregion

        #region Bulk Upload

        /// <summary>
        /// The parent ID is supplied as a delegate so it is read when the bulk runs, not when it is
        /// created.
        /// </summary>
        public ApplicationBookingStorePreferredRoleBulk CreateBulk()
        {
            return new ApplicationBookingStorePreferredRoleBulk(
                1,
                //In order to allow extension, we must provide a delegate to the required item and not the item itself, since it may change.
                () => ParentObject.Id);
        }

        public void AddMany(ApplicationBookingStorePreferredRoleBulk bulk)
        {
            if (!IsReadOnly)
            {
                var bulkData = Repository.BulkFactory.FromBulkCollection(bulk);
                var itemsDataList = bulkData.Execute(GetObjectType());
                // Only returned rows that belong to this collection become members, loaded
                // partially.
                CreateMembers(itemsDataList.Where(BelongsToCollection), DataLoadingType.Partial);
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }
        #endregion

        #region Bulk

        /// <summary>
        /// Provides methods to create bulk load operation for collection.
        /// </summary>
        /// <param name="loadingType">The type of properties to load.</param>
        /// <param name="returnType">Specifies whether to return loaded items.</param>
        public IBulkGeneralLoad<ApplicationBookingStorePreferredRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Partial,
                                                                 DataReturnType returnType = DataReturnType.Return)
        {
            return new ApplicationBookingStorePreferredRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Provides methods to create bulk load operation for collection.
        /// </summary>
        /// <param name="loadingType">The type of properties to load.</param>
        /// <param name="returnType">Specifies whether to return loaded items.</param>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Partial,
                                                                 DataReturnType returnType = DataReturnType.Return)
        {
            return new ApplicationBookingStorePreferredRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }


        private sealed class ApplicationBookingStorePreferredRolesBulkLoadFactory
            : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStorePreferredRoles>
        {
            private readonly ApplicationBookingStorePreferredRoles _collection;

            internal ApplicationBookingStorePreferredRolesBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStorePreferredRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingStorePreferredRole, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Fills this collection itself, without committing.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStorePreferredRole.PropertiesOwner, false);
            }

            public ApplicationBookingStorePreferredRoles LoadToCollection()
            {
                var newCollection = Repository.Factory.CreateApplicationBookingStorePreferredRoles(null, true);
                // Fills a new, separate collection and commits, leaving the source collection
                // untouched.
                LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStorePreferredRole.PropertiesOwner, true);
                return newCollection;
            }
        }

        #endregion

    }
}
