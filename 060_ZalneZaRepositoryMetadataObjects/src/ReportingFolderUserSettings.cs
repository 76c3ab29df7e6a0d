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
    /// Provides history data of a reporting folder user setting.
    /// </summary>
    public class ReportingFolderUserSettingHistory : HistoryBase {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingFolderUserSettingHistory"/> class.
        /// </summary>
        /// <param name="parent">The object whose history is provided.</param>
        internal ReportingFolderUserSettingHistory(DataObjectBase parent)
            : base(parent) {
        }

        #region Property members accessors

        /// <summary>
        /// Gets the value of <see cref="Repository.ReportingFolderUserSetting.IDFolderReport"/> property.
        /// </summary>
        public ObjectId IDFolderReport {
            get {
                // OnAccess runs before every read so the history data is in place before RawData
                // is read; reading RawData first could return values not yet loaded.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolderUserSetting.Properties.IDFolderReport);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.ReportingFolderUserSetting.IDAuthorizationUser"/> property.
        /// </summary>
        public ObjectId IDAuthorizationUser {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolderUserSetting.Properties.IDAuthorizationUser);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.ReportingFolderUserSetting.IDSetting"/> property.
        /// </summary>
        public ObjectId IDSetting {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolderUserSetting.Properties.IDSetting);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.ReportingFolderUserSetting.Value"/> property.
        /// </summary>
        public String Value {
            get {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.ReportingFolderUserSetting.Properties.Value);
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a collection of <see cref="Repository.ReportingFolderUserSetting"/> objects.
    /// </summary>
    public class ReportingFolderUserSettings : DataCollectionBase<ReportingFolderUserSetting> {

        /// <summary>
        /// Gets or tries to select (if the data is not in the cache) the object
        /// for the specified object identifier.
        /// </summary>
        /// <param name="repository">The repository instance.</param>
        /// <param name="id">The identifier of the object to provide.</param>
        /// <param name="checkTypeConsistency">if set to <c>true</c>, the type of the object is checked.</param>
        /// <returns>The object.</returns>
        internal static ReportingFolderUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            // A null or empty identifier never reaches the cache or the server; the method returns
            // null (the default for this reference type).
            if ((!ObjectId.IsNullOrEmpty(id))) {
                ReportingFolderUserSetting instance;
                // Cache visibility is checked for the repository user tied to this registration,
                // so an object cached but not visible to that user falls through to a server
                // select.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out instance, checkTypeConsistency)) {
                    return instance;
                }
                // The collection is created with no parent and then initialised for the single
                // identifier; GetOnlyOne returns the one member that select yields.
                ReportingFolderUserSettings collection = repository.Factory.CreateReportingFolderUserSettings(null, true);
                if (collection != null) {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            // Reached when the identifier is empty or the factory returned no collection.
            return default(ReportingFolderUserSetting);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingFolderUserSettings"/> class.
        /// </summary>
        /// <param name="parent">The parent of the collection.</param>
        protected internal ReportingFolderUserSettings(DataObjectBase parent)
            : base(parent) {
        }

        /// <summary>
        /// See <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.GetObjectType()" />.
        /// </summary>
        internal override ObjectDescriptor GetObjectType() {
            // The collection reports the member's descriptor, so type checks and bulk execution
            // use the setting type, not a collection type.
            return ReportingFolderUserSetting.ObjectType;
        }

        /// <summary>
        /// Creates (or gets the cached instance of) a <see cref="ReportingFolderUserSetting"/> object identified by its object identifier.
        /// </summary>
        internal override ReportingFolderUserSetting CreateMember(ArrayList data, DataLoadingType loadingType) {
            // get properties
            ObjectId _id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            // create object (if not cached yet)
            ReportingFolderUserSetting _result = Repository.Factory.CreateReportingFolderUserSetting(_id);
            // The factory may return an already cached instance; data is applied only when the
            // instance is not yet valid, so cached objects keep their current state instead of
            // being overwritten by this row.
            if ((_result != null) && !_result.IsValid) {
                // object not previously initialized -> init
                _result.InitObjectData(data, loadingType);
            }
            // May be null when the factory gives no instance; callers must allow for that.
            return _result;
        }

        /// <summary>
        /// Creates a <see cref="Repository.ReportingFolderUserSetting"/> object on the local client only.
        /// It has to be saved (if <see cref="DataObjectBase.CheckIn()">explicit check-in mode</see>
        /// is disabled) or checked-in explicitly.
        /// </summary>
        /// <returns>The added <see cref="ReportingFolderUserSetting"/> object.</returns>
        public ReportingFolderUserSetting Add() {
            // A fresh identifier is generated for each call, so two calls never share an id.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a <see cref="Repository.ReportingFolderUserSetting"/> object on the local client only
        /// using the specified identifier.
        /// It has to be saved (if <see cref="DataObjectBase.CheckIn()">explicit check-in mode</see>
        /// is disabled) or checked-in explicitly.
        /// </summary>
        /// <param name="id">The identifier to use.</param>
        /// <returns>
        /// The added <see cref="ReportingFolderUserSetting"/> object.
        /// </returns>
        /// <exception cref="CollectionIsReadOnlyException">
        /// Thrown when attempting to add an object to the collection and the collection is read-only.
        /// </exception>
        public ReportingFolderUserSetting Add(ObjectId id) {
            ReportingFolderUserSetting result = null;
            // A read-only collection, such as a filtered view, throws here rather than silently
            // ignoring the add.
            if (!IsReadOnly) {
                // create new instance
                ReportingFolderUserSetting _object = Repository.Factory.CreateReportingFolderUserSetting(id);

                // If the identifier already maps to a valid cached object, nothing is initialised
                // or added and the method returns null.
                if ((_object != null) && !_object.IsValid) {
                    // object not previously initialized -> init
                    _object.InitNewObject();
                    // Set parent object to the parent of this collection (if any)
                    // to ensure object tree structure consistency.
                    _object.IDFolderReport = this.ParentObject.Id;

                    // Add the object as a valid member to the collection.
                    AddMemberToCollection(_object, true);

                    // Only a newly initialised object is returned; the null result above signals
                    // an existing id.
                    result = _object;
                }
            }
            else {
                // Both overloads of Add end here for read-only collections, since the
                // parameterless one delegates.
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
                // The identifier is read from the same index that CreateMember uses, so
                // notification rows and selected rows stay in step; the cast assumes the
                // notification holds an ObjectId there.
                ObjectId _id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingFolderUserSetting _object = Repository.Factory.CreateReportingFolderUserSetting(_id);
                // An object already valid in the cache is not added again, so a notification for
                // an object created locally through Add produces no duplicate.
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
        public ReportingFolderUserSettingsViewFactory ViewFactory {
            get {
                // A new factory is built on each access; it holds only a reference to this
                // collection.
                return new ReportingFolderUserSettingsViewFactory(this);
            }
        }

        /// <summary>
        /// Represents a view factory.
        /// </summary>
        public sealed class ReportingFolderUserSettingsViewFactory : CollectionViewFactory<ReportingFolderUserSettings, ReportingFolderUserSetting> {

            internal ReportingFolderUserSettingsViewFactory(ReportingFolderUserSettings collection)
                : base(collection) {
            }

            /// <summary>
            /// Creates a read-only instance of <see cref="ReportingFolderUserSettings"/> filtered by the specified filter.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>
            /// The instance of <see cref="ReportingFolderUserSettings"/>. Return <c>null</c> if such instance can't be created.
            /// </returns>
            /// <exception cref="System.ArgumentNullException">filter</exception>
            public ReportingFolderUserSettings CreateFilteredView(SelectionFilter filter) {
                // A null filter throws before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);
                
                // The view is created with no parent, so Add on it could not take a parent id; it
                // is made read-only below anyway.
                ReportingFolderUserSettings result = Collection.Repository.Factory.CreateReportingFolderUserSettings(null, true);
                if (result != null) {
                    result.Init(Collection);
                    // The filter is stored as its string form among the custom filters of the
                    // view's own selection settings; the source collection's settings are left
                    // unchanged.
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Read-only is set last, after Init and the filter, so the view blocks Add,
                    // AddMany and notification-driven additions.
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
        /// to add all reporting folder user setting objects in order to perform update on a server
        /// only once with the rest of the queued operations (if they are pending also).
        /// </summary>
        /// <returns>A bulk created.</returns>
        public ReportingFolderUserSettingBulk CreateBulk() {
            // The parent id is passed as a delegate, so it is read when the bulk is used rather
            // than when it is created.
            return new ReportingFolderUserSettingBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Creates new objects on a server for each member of the specified bulk and adds
        /// them to the collection.
        /// </summary>
        /// <param name="bulk">The bulk of objects to be created on a server.</param>
        /// <exception cref="CollectionIsReadOnlyException">Thrown when collection is read-only.</exception>
        public void AddMany(ReportingFolderUserSettingBulk bulk) {
            if (!this.IsReadOnly) {
                // The bulk is turned into one general selection and run as a single server call.
                GeneralBulk _selection = Repository.BulkFactory.FromBulkCollection(bulk);
                // The returned rows may include objects of other collections; only rows passing
                // BelongsToCollection become members, with lazy loading.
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
        public IBulkGeneralLoad<ReportingFolderUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.LazyLoading, DataReturnType returnType = DataReturnType.ReturnRefreshed) {
            // General loading builds a separate collection through LoadToCollection; loading into
            // this collection uses Load.
            return new ReportingFolderUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Performs the specified bulk data load and caches the selected object data. However,
        /// no collection is created. This method is usually used to cache data that will be loaded
        /// by default lazy-loading mechanism later.
        /// </summary>
        /// <returns></returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.LazyLoading, DataReturnType returnType = DataReturnType.ReturnRefreshed) {
            // ForLoading mode goes only through Load, which fills this collection's bulk loading
            // access and caches the rows for later lazy loads.
            return new ReportingFolderUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Represents a bulk load factory.
        /// </summary>
        private sealed class ReportingFolderUserSettingsBulkLoadFactory
            : BulkLoadFactory, IBulkGeneralLoad<ReportingFolderUserSettings> {

            private readonly ReportingFolderUserSettings _collection;

            internal ReportingFolderUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingFolderUserSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ReportingFolderUserSetting.ObjectType, collection.SelectionSettings, loadingType, returnType) {

                _collection = collection;
            }

            public override void Load() {
                // The false flag marks loading into the existing collection, in contrast to the
                // true flag used for a new collection in LoadToCollection.
                LoadBulkData(
                    _collection.BulkLoadingCollectionAccess,
                    ReportingFolderUserSetting.ObjectType.PropertiesOwner,
                    false
                    );
            }

            public ReportingFolderUserSettings LoadToCollection() {
                // The result is a new parentless collection, so this collection keeps its members;
                // the true flag marks that new collection as the only target of the load.
                ReportingFolderUserSettings _result = Repository.Factory.CreateReportingFolderUserSettings(null, true);
                LoadBulkData(
                    _result.BulkLoadingCollectionAccess,
                    ReportingFolderUserSetting.ObjectType.PropertiesOwner,
                    true
                    );

                return _result;
            }

        }
        #endregion

    }

}
