namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Linq;

    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;

    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;

    #endregion

    /// <summary>
    /// A strongly typed collection that manages objects of ReportingBookFolderUserPermission metadata type.
    /// </summary>
    public class ReportingBookFolderUserPermissions : DataCollectionBase<ReportingBookFolderUserPermission>
    {
        #region Static methods
        /// <summary>
        /// This follows the same rules as ReportingBookFolderTypes.GetOrSelect: empty id gives
        /// null, then the cache, then a one-item selection.
        /// </summary>
        internal static ReportingBookFolderUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookFolderUserPermission obj;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
                    return obj;
                var collection = repository.Factory.CreateReportingBookFolderUserPermissions(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="parent">Owner of this collection.</param>
        protected internal ReportingBookFolderUserPermissions(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region DataCollectionBase methods

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookFolderUserPermission;
        }

        internal override ReportingBookFolderUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read as text from the Id slot and parsed into a new ObjectId.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var collectionMember = this.Repository.Factory.CreateReportingBookFolderUserPermission(id);
            // Only an instance that is not yet valid is filled, so a loaded one keeps its data.
            if (collectionMember != null && !collectionMember.IsValid)
                collectionMember.InitObjectData(data, loadingType);

            return collectionMember;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Creates and initializes a new member for this collection.
        /// </summary>
        /// <returns>Created/initialized member object; null if empty node refresh is requested.</returns>
        public ReportingBookFolderUserPermission Add()
        {
            return this.Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates and initializes a new member for this collection.
        /// </summary>
        /// <param name="id">Unique object identifier that will be assigned to a new member.</param>
        /// <returns>Created/initialized member object; null if empty node refresh is requested.</returns>
        public ReportingBookFolderUserPermission Add(ObjectId id)
        {
            // The result is null when the factory returns null or an already valid object. A
            // read-only collection throws.
            ReportingBookFolderUserPermission existingItem = null;

            if (!IsReadOnly)
            {
                var collectionMember = this.Repository.Factory.CreateReportingBookFolderUserPermission(id);
                if (collectionMember != null && !collectionMember.IsValid)
                {
                    collectionMember.InitNewObject();
                    // A collection owned by a folder gives each new member that folder, which also
                    // raises the parent change. Under any other owner the folder id stays empty.
                    if (ParentObject is ReportingBookFolder)
                        collectionMember.ReportingBookFolder = (ReportingBookFolder)ParentObject;
                    // The member is added only after its folder is set.
                    this.AddMemberToCollection(collectionMember, true);
                    existingItem = collectionMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return existingItem;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // This follows the same rules as Add. Read-only views and collections awaiting refresh
            // ignore the notification.
            if (!IsReadOnly && !this.IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var collectionMember = this.Repository.Factory.CreateReportingBookFolderUserPermission(id);
                if (collectionMember != null && !collectionMember.IsValid)
                {
                    collectionMember.InitObjectData(notification);
                    this.AddMemberToCollection(collectionMember, true);
                }
            }
        }
        #endregion


        #region Create Filtered View
        /// <summary>
        /// Gets a factory object that supports to create views of this collection.
        /// </summary>
        public ReportingBookFolderUserPermissionsViewFactory ViewFactory
        {
            get
            {
                return new ReportingBookFolderUserPermissionsViewFactory(this);
            }
        }
        #endregion

        /// <summary>
        /// Prepares bulk data load request to be passed to other methods.
        /// </summary>
        /// <returns>New instance of bulk request data object.</returns>
        public ReportingBookFolderUserPermissionBulk CreateBulk()
        {
            // Returns an empty request for the caller to fill before passing it to AddMany.
            return new ReportingBookFolderUserPermissionBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Creates and/or refreshes objects that are bulk requested.
        /// </summary>
        /// <param name="bulk">Bulk data created with <see cref="CreateBulk"/> method.</param>
        public void AddMany(ReportingBookFolderUserPermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                // A read-only collection throws before any bulk request is sent.
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var resultData = generalBulk.Execute(GetObjectType());

                // Only result rows that pass BelongsToCollection become members. The rest of the
                // bulk result is dropped.
                CreateMembers(resultData.Where(BelongsToCollection), DataLoadingType.Active);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Gets an interface that provides access to bulk load features for this collection.
        /// </summary>
        /// <param name="loadingType">Indicates how the objects loaded by bulk load operation will be treated.</param>
        /// <param name="returnType">Specifies the form of a return value that will be provided by bulk load operation.</param>
        /// <returns>An interface that provides access to bulk load features for this collection.</returns>
        public IBulkGeneralLoad<ReportingBookFolderUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Active,
                                                                  DataReturnType returnType = DataReturnType.GeneratedCollection)
        {
            // A General load returns its result directly. CreateBulkForCollectionLoading builds a
            // ForLoading load that needs a separate call to Load.
            return new ReportingBookFolderUserPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType,
                                                                    returnType);
        }

        /// <summary>
        /// Gets an interface that provides access to bulk load which needs an additional call to Load method.
        /// </summary>
        /// <param name="loadingType">Indicates how the objects loaded by bulk load operation will be treated.</param>
        /// <param name="returnType">Specifies the form of a return value that will be provided by bulk load operation.</param>
        /// <returns>An interface that provides access to bulk load features for this collection.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Active,
                                                                  DataReturnType returnType = DataReturnType.GeneratedCollection)
        {
            return new ReportingBookFolderUserPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType,
                                                                    returnType);
        }
        #region View Factory

        /// <summary>
        /// A view factory for ReportingBookFolderUserPermissions type.
        /// </summary>
        public sealed class ReportingBookFolderUserPermissionsViewFactory : CollectionViewFactory<ReportingBookFolderUserPermissions, ReportingBookFolderUserPermission>
        {
            internal ReportingBookFolderUserPermissionsViewFactory(ReportingBookFolderUserPermissions collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Create the new filtered view based on this collection.
            /// </summary>
            /// <param name="filter">Define selection options to be applied when view is beed refreshed.</param>
            /// <returns>Created view</returns>
            public ReportingBookFolderUserPermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingBookFolderUserPermissions filteredCollection = Collection.Repository.Factory.CreateReportingBookFolderUserPermissions(null, true);

                if (filteredCollection != null)
                {
                    // The view copies the source collection, adds the filter as text, and becomes
                    // read-only, so Add, AddMany and notifications leave it unchanged.
                    filteredCollection.Init(Collection);
                    filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredCollection.IsReadOnly = true;
                }

                return filteredCollection;
            }
        }

        #endregion

        #region CreateBulkLoadFactory

        private sealed class ReportingBookFolderUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBookFolderUserPermissions>
        {
            #region Fields

            private readonly ReportingBookFolderUserPermissions _collection;

            #endregion

            #region Initialization - Destruction

            /// <summary>
            /// Initializes a new instance of BulkLoadFactoryFor type.
            /// </summary>
            /// <param name="bulkLoadType">Indicates bulk load type.</param>
            /// <param name="collection">Collection that requested bulk load.</param>
            /// <param name="loadingType">Type of loading that applies to retrieved objects.</param>
            /// <param name="returnType">Return value of bulk methods.</param>
            internal ReportingBookFolderUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBookFolderUserPermissions collection,
                DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookFolderUserPermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            #endregion

            public override void Load()
            {
                // Loads into the collection that requested the bulk load.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolderUserPermission.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads additional bulk data and returns result.
            /// This method exists for compatibility and should generally be avoided in future.
            /// </summary>
            public ReportingBookFolderUserPermissions LoadToCollection()
            {
                // Loads into a new collection with no parent, leaving the requesting collection as
                // it was.
                var bulkCollection = Repository.Factory.CreateReportingBookFolderUserPermissions(null, true);
                LoadBulkData(bulkCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolderUserPermission.PropertiesOwner, true);

                return bulkCollection;
            }
        }
        #endregion
    }
}
