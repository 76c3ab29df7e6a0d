namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Resources;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using Logging = ZalneZa.Log;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents a collection of <see cref="Repository.ReportingJoinedUser"/> objects.
    /// </summary>
    public class ReportingJoinedUsers : DataCollectionBase<ReportingJoinedUser> {
        /// <summary>
        /// Gets or tries to select (if the data is not in the cache) the object
        /// for the specified object identifier.
        /// </summary>
        /// <param name="repository">The repository instance.</param>
        /// <param name="id">The identifier of the object to provide.</param>
        /// <param name="checkTypeConsistency">if set to <c>true</c>, the type of the object is checked.</param>
        /// <returns>The object.</returns>
        internal static ReportingJoinedUser GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            // A null or empty identifier returns null without touching cache or server.
            if ((!ObjectId.IsNullOrEmpty(id))) {
                ReportingJoinedUser instance;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // Visibility is checked for the repository user of this registration; an object
                // hidden from that user is selected again.
                if (repository.Cache.GetObjectIfVisible(user, id, out instance, checkTypeConsistency)) {
                    return instance;
                }
                // A parentless collection is initialised for the one id; GetOnlyOne returns the
                // single selected member.
                ReportingJoinedUsers collection = repository.Factory.CreateReportingJoinedUsers(null, true);
                if (collection != null) {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return default(ReportingJoinedUser);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingJoinedUsers"/> class.
        /// </summary>
        /// <param name="parent">The parent of the collection.</param>
        protected internal ReportingJoinedUsers(DataObjectBase parent)
            : base(parent) {
        }

        /// <summary>
        /// See <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.GetObjectType()" />.
        /// </summary>
        internal override ObjectDescriptor GetObjectType() {
            // Reports the member descriptor, used by type checks and bulk execution.
            return ReportingJoinedUser.ObjectType;
        }

        /// <summary>
        /// Creates (or gets the cached instance of) a <see cref="ReportingJoinedUser"/> object identified by its object identifier.
        /// </summary>
        internal override ReportingJoinedUser CreateMember(ArrayList data, DataLoadingType loadingType) {
            // get properties
            ObjectId _id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            // create object (if not cached yet)
            ReportingJoinedUser _result = Repository.Factory.CreateReportingJoinedUser(_id);
            // Cached valid instances are returned unchanged; only fresh instances receive this
            // row's data.
            if ((_result != null) && !_result.IsValid) {
                // object not previously initialized -> init
                _result.InitObjectData(data, loadingType);
            }
            return _result;
        }

        /// <summary>
        /// Creates a <see cref="Repository.ReportingJoinedUser"/> object on the local client only.
        /// It has to be saved (if <see cref="DataObjectBase.CheckIn()">explicit check-in mode</see>
        /// is disabled) or checked-in explicitly.
        /// </summary>
        /// <returns>The added <see cref="ReportingJoinedUser"/> object.</returns>
        public ReportingJoinedUser Add() {
            // Each call generates a new identifier.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a <see cref="Repository.ReportingJoinedUser"/> object on the local client only
        /// using the specified identifier.
        /// It has to be saved (if <see cref="DataObjectBase.CheckIn()">explicit check-in mode</see>
        /// is disabled) or checked-in explicitly.
        /// </summary>
        /// <param name="id">The identifier to use.</param>
        /// <returns>
        /// The added <see cref="ReportingJoinedUser"/> object.
        /// </returns>
        /// <exception cref="CollectionIsReadOnlyException">
        /// Thrown when attempting to add an object to the collection and the collection is read-only.
        /// </exception>
        public ReportingJoinedUser Add(ObjectId id) {
            ReportingJoinedUser result = null;
            if (!IsReadOnly) {
                // create new instance
                ReportingJoinedUser _object = Repository.Factory.CreateReportingJoinedUser(id);

                // An id already valid in the cache is neither re-initialised nor added, and the
                // method returns null.
                if ((_object != null) && !_object.IsValid) {
                    // object not previously initialized -> init
                    _object.InitNewObject();
                    // Set parent object to the parent of this collection (if any)
                    // to ensure object tree structure consistency.
                    if (ParentObject is Reporting) {
                        // Only a Reporting parent is assigned, through the Reporting setter so the
                        // parent structure is updated; a collection with another or no parent
                        // leaves the reference unset.
                        _object.Reporting = (Reporting) ParentObject;
                    }

                    // Add the object as a valid member to the collection.
                    AddMemberToCollection(_object, true);

                    result = _object;
                }
            }
            else {
                // Read-only collections, including filtered views, reject adds with this
                // exception.
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }

        /// <summary>
        /// See <see cref="ZalneZa.Repository.Metadata.Objects.DataCollectionBase{TMember}.OnObjectAdded(ObjectInsertedNotification)" />.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification) {
            // first check whether the collection is read-only
            // or that an adding process is in progress
            if (!this.IsReadOnly && !this.IsRefreshRequested) {
                // The notification id is read from the same index as selected rows; the cast
                // assumes an ObjectId there.
                ObjectId _id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingJoinedUser _object = Repository.Factory.CreateReportingJoinedUser(_id);
                // Objects already valid, for example ones added locally, are skipped, so no
                // duplicate member appears.
                if ((_object != null) && !_object.IsValid) {
                    _object.InitObjectData(notification);
                    AddMemberToCollection(_object, true);
                }
            }
        }

        #region view factory

        /// <summary>
        /// Provides access to view factory.
        /// </summary>
        public ReportingJoinedUsersViewFactory ViewFactory {
            get {
                // A new factory is created per access and holds only this collection.
                return new ReportingJoinedUsersViewFactory(this);
            }
        }

        /// <summary>
        /// Represents a view factory.
        /// </summary>
        public sealed class ReportingJoinedUsersViewFactory : CollectionViewFactory<ReportingJoinedUsers, ReportingJoinedUser> {

            internal ReportingJoinedUsersViewFactory(ReportingJoinedUsers collection)
                : base(collection) {
            }

            /// <summary>
            /// Creates a read-only instance of <see cref="ReportingJoinedUsers"/> filtered by the specified filter.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>
            /// The instance of <see cref="ReportingJoinedUsers"/>. Return <c>null</c> if such instance can't be created.
            /// </returns>
            /// <exception cref="System.ArgumentNullException">filter</exception>
            public ReportingJoinedUsers CreateFilteredView(SelectionFilter filter) {
                // Null filters throw before any view is built.
                ArgumentValidator.IsNotNull("filter", filter);
                
                // A parentless collection, so Add on it could not assign a Reporting parent; it
                // becomes read-only below.
                ReportingJoinedUsers result = Collection.Repository.Factory.CreateReportingJoinedUsers(null, true);
                if (result != null) {
                    result.Init(Collection);
                    // The filter is added in string form to the view's own selection settings
                    // only.
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Set after Init and the filter, making the view reject all additions.
                    result.IsReadOnly = true;
                }
                return result;
            }

        }
        #endregion

        #region bulk interface
        /// <summary>
        /// Creates a bulk for addition of elements into the collection.
        /// Use the constructed bulk instance as a parameter of <see cref="AddMany"/> method
        /// to add all reporting joined user objects in order to perform update on a server
        /// only once with the rest of the queued operations (if they are pending also).
        /// </summary>
        /// <returns>A bulk created.</returns>
        public ReportingJoinedUserBulk CreateBulk() {
            // The parent id delegate is evaluated when the bulk is used, not at creation; a null
            // parent would fail only then.
            return new ReportingJoinedUserBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Creates new objects on a server for each member of the specified bulk and adds
        /// them to the collection.
        /// </summary>
        /// <param name="bulk">The bulk of objects to be created on a server.</param>
        /// <exception cref="CollectionIsReadOnlyException">Thrown when collection is read-only.</exception>
        public void AddMany(ReportingJoinedUserBulk bulk) {
            if (!this.IsReadOnly) {
                GeneralBulk _selection = Repository.BulkFactory.FromBulkCollection(bulk);
                // One server call runs the whole bulk; rows of other collections are dropped by
                // BelongsToCollection.
                List<ArrayList> _data = _selection.Execute(GetObjectType());
                CreateMembers(
                    _data.Where(BelongsToCollection),
                    DataLoadingType.LazyLoading
                    );
            }
            else {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Performs an explicit bulk data load into the collection.
        /// Collection is cleared before loading and represents the only result of this bulk load.
        /// See <see cref="IBulkGeneralLoad{TCollection}.LoadToCollection"/> to get more information.
        /// </summary>
        /// <returns>
        /// A <see cref="IBulkGeneralLoad{TCollection}"/> object that is ready to execute the select operation.
        /// </returns>
        public IBulkGeneralLoad<ReportingJoinedUsers> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.LazyLoading, DataReturnType returnType = DataReturnType.ReturnRefreshed) {
            // General mode works through LoadToCollection, which builds a separate collection.
            return new ReportingJoinedUsersBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Performs the specified bulk data load and caches the selected object data. However,
        /// no collection is created. This method is usually used to cache data that will be loaded
        /// by default lazy-loading mechanism later.
        /// </summary>
        /// <returns></returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.LazyLoading, DataReturnType returnType = DataReturnType.ReturnRefreshed) {
            // ForLoading mode goes through Load, filling this collection's bulk loading access for
            // later lazy loads.
            return new ReportingJoinedUsersBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Represents a bulk load factory.
        /// </summary>
        private sealed class ReportingJoinedUsersBulkLoadFactory
            : BulkLoadFactory, IBulkGeneralLoad<ReportingJoinedUsers> {

            private readonly ReportingJoinedUsers _collection;

            internal ReportingJoinedUsersBulkLoadFactory(BulkLoadType bulkLoadType, ReportingJoinedUsers collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ReportingJoinedUser.ObjectType, collection.SelectionSettings, loadingType, returnType) {

                _collection = collection;
            }

            public override void Load() {
                // The false flag marks loading into the existing collection, in contrast to the
                // true flag used for a new collection in LoadToCollection.
                LoadBulkData(
                    _collection.BulkLoadingCollectionAccess,
                    ReportingJoinedUser.ObjectType.PropertiesOwner,
                    false
                    );
            }

            public ReportingJoinedUsers LoadToCollection() {
                // A new parentless collection receives the rows, leaving this collection's members
                // unchanged.
                ReportingJoinedUsers _result = Repository.Factory.CreateReportingJoinedUsers(null, true);
                LoadBulkData(
                    _result.BulkLoadingCollectionAccess,
                    ReportingJoinedUser.ObjectType.PropertiesOwner,
                    true
                    );

                return _result;
            }

        }
        #endregion

    }

}
