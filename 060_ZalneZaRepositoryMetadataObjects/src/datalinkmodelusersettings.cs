namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Content;
    using ZalneZa.Common.Security;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using System;
    using System.Collections;
    using System.Linq;

    /// <summary>
    /// Represents a collection of data link model user settings. This object cannot be directly created. Use
    /// <see cref="ZalneZa.Repository.Metadata.Repository"/> object to create an instance.
    /// </summary>
    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataLinkModelUserSetting"/>
    public class DataLinkModelUserSettings : DataCollectionBase<DataLinkModelUserSetting>
    {
        /// <summary>
        /// Returns null for a null or empty id, or when neither the cache nor the single-object
        /// load yields a setting. With checkTypeConsistency set, the type check runs on the cached
        /// object.
        /// </summary>
        internal static DataLinkModelUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DataLinkModelUserSetting report;
                // The cache lookup is per user, so an object loaded for one repository user is
                // returned only if it is visible to the current one.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out report, checkTypeConsistency))
                {
                    return report;
                }

                // Falls back to a one-off collection in the not-loaded state, initialised for just
                // this id, so the load fetches only that object rather than a full collection.
                var dataLinkModelUserSettings = repository.Factory.CreateDataLinkModelUserSettings(null, true);
                if (dataLinkModelUserSettings != null)
                {
                    dataLinkModelUserSettings.Init(id);
                    // GetOnlyOne yields the single member that the id-scoped collection loads.
                    return dataLinkModelUserSettings.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a new collection of data link model user settings. This constructor is not accessible for
        /// the end-users.
        /// </summary>
        /// <param name="parent">
        /// A parent <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase"/> object which owns
        /// this collection.</param>
        protected internal DataLinkModelUserSettings(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkModelUserSetting;
        }

        /// <summary>
        /// Builds a member from one raw data row. The id column is read through the property index,
        /// so the row must follow the descriptor's property layout.
        /// </summary>
        internal override DataLinkModelUserSetting CreateMember(ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
        {
            var idIndex = ObjectProperties.IdProperty.Index;
            var id = new ObjectId(data[idIndex].ToString());
            // The factory can return an instance that is already valid, and such an instance keeps
            // its current data. Only an invalid one is filled from this row, so a loaded object is
            // never overwritten by stale row data.
            var dataSource = Repository.Factory.CreateDataLinkModelUserSetting(id);

            if (dataSource != null)
            {
                if (!dataSource.IsValid)
                {
                    dataSource.InitObjectData(data, loadingType);
                }
            }

            return dataSource;
        }

        /// <summary>
        /// Adds a new data link model user setting to this collection and returns it.
        /// </summary>
        /// <returns>A new <see cref="ZalneZa.Repository.Metadata.Objects.DataLinkModelUserSetting"/> object
        /// which was added to this collection.</returns>
        public DataLinkModelUserSetting Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new data link model user setting with specific object ID to this collection and returns it.
        /// </summary>
        /// <param name="id">An ID of the new object.</param>
        /// <returns>A new <see cref="ZalneZa.Repository.Metadata.Objects.DataLinkModelUserSetting"/> object
        /// which was added to this collection.</returns>
        public DataLinkModelUserSetting Add(ObjectId id)
        {
            // Returns null, without throwing, when the factory gives no object or gives one that
            // is already valid for this id. Only a read-only collection throws.
            DataLinkModelUserSetting newMember = null;

            if (!IsReadOnly)
            {
                var ds = Repository.Factory.CreateDataLinkModelUserSetting(id);

                if (ds != null)
                {
                    if (!ds.IsValid)
                    {
                        // The parent link has to be set after InitNewObject, which resets the
                        // object's data and would otherwise clear it. It is set before
                        // AddMemberToCollection so the member joins the collection already tied to
                        // this parent.
                        ds.InitNewObject();
                        ds.IDProjectOrModel = this.ParentObject.Id;

                        AddMemberToCollection(ds, true);

                        newMember = ds;
                    }
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return newMember;
        }

        /// <summary>
        /// A server insert notification is ignored by read-only views, and by a collection that is
        /// due for a refresh, because the refresh will reload the member anyway.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var idIndex = ObjectProperties.IdProperty.Index;
                // The notification data is cast directly to ObjectId, whereas CreateMember parses
                // the id from a string.
                var id = (ObjectId)notification.Data[idIndex];
                var ds = Repository.Factory.CreateDataLinkModelUserSetting(id);

                // If a valid instance for this id already exists, it was added locally, so it is
                // not added a second time.
                if (ds != null && !ds.IsValid)
                {
                    ds.InitObjectData(notification);
                    AddMemberToCollection(ds, true);
                }
            }
        }

        /// <summary>
        /// Gets the view factory object. This object can be used to create a <b>filtered</b> view of
        /// all or some collection members based on some filter.
        /// </summary>
        public DataLinkModelUserSettingsViewFactory ViewFactory
        {
            get
            {
                // Each read creates a new factory object, so a caller that filters more than once
                // can keep the factory in a local variable.
                return new DataLinkModelUserSettingsViewFactory(this);
            }
        }

        /// <summary>
        /// Creates a new (empty) instance of <see cref="ZalneZa.Repository.Metadata.Objects.DataLinkModelUserSettingBulk"/>. This instance
        /// is used when adding multiple new objects via bulk functionality.
        /// </summary>
        /// <returns>A new empty instance of <see cref="ZalneZa.Repository.Metadata.Objects.DataLinkModelUserSettingBulk"/>.</returns>
        public DataLinkModelUserSettingBulk CreateBulk()
        {
            // The lambda reads ParentObject.Id when the bulk runs, not when it is created, so a
            // parent id assigned afterwards is still picked up. The parent id is stored at index
            // 1.
            return new DataLinkModelUserSettingBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds many new bulk data link model user settings.
        /// </summary>
        /// <param name="bulk">An instance of <see cref="ZalneZa.Repository.Metadata.Objects.DataLinkModelUserSettingBulk"/>
        /// which holds a collection of new objects.</param>
        public void AddMany(DataLinkModelUserSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var response = generalBulk.Execute(this.GetObjectType());

                // The bulk response can hold objects of other parents or types, and only rows that
                // belong to this collection become members.
                var members = response.Where(BelongsToCollection);
                CreateMembers(members, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.All);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates a new (empty) instance of <see cref="ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad{DataLinkModelUserSettings}"/>. This instance
        /// is used when loading multiple objects via bulk functionality.
        /// </summary>
        /// <param name="loadingType"><see cref="ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType"/>: Lazy, All.</param>
        /// <param name="returnType"><see cref="ZalneZa.Repository.Common.Metadata.Selection.DataReturnType"/>: Data, Info.</param>
        /// <returns>A new empty instance of <see cref="ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad{DataLinkModelUserSettings}"/>.</returns>
        public IBulkGeneralLoad<DataLinkModelUserSettings> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.All,
            DataReturnType returnType = DataReturnType.Data)
        {
            return new DataLinkModelUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a new (empty) instance of <see cref="ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad"/>. This instance
        /// is used when loading multiple objects via bulk functionality.
        /// </summary>
        /// <param name="loadingType"><see cref="ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType"/>: Lazy, All.</param>
        /// <param name="returnType"><see cref="ZalneZa.Repository.Common.Metadata.Selection.DataReturnType"/>: Data, Info.</param>
        /// <returns>A new empty instance of <see cref="ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad"/>.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
            DataLoadingType loadingType = DataLoadingType.All,
            DataReturnType returnType = DataReturnType.Data)
        {
            return new DataLinkModelUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Provides an object for viewing the collection.
        /// </summary>
        public sealed class DataLinkModelUserSettingsViewFactory : CollectionViewFactory<DataLinkModelUserSettings, DataLinkModelUserSetting>
        {
            internal DataLinkModelUserSettingsViewFactory(DataLinkModelUserSettings collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates and returns a new filtered view of a collection. This view can be a full collection with all data or a
            /// subset of it, depending on the selection filter.
            /// </summary>
            /// <param name="filter">A <see cref="ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter"/> object.</param>
            /// <returns>A new <see cref="ZalneZa.Repository.Metadata.Objects.DataLinkModelUserSettings"/> object.</returns>
            /// <exception cref="System.ArgumentNullException">Thrown when the filter is null.</exception>
            public DataLinkModelUserSettings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var newConnections = Collection.Repository.Factory.CreateDataLinkModelUserSettings(null, true);
                if (newConnections != null)
                {
                    newConnections.Init(Collection);
                    newConnections.SelectionSettings.CustomFilters.Add(filter.ToString());
                    newConnections.IsReadOnly = true;
                }

                return newConnections;
            }
        }

        private sealed class DataLinkModelUserSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DataLinkModelUserSettings>
        {
            private readonly DataLinkModelUserSettings _collection;

            internal DataLinkModelUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, DataLinkModelUserSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkModelUserSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads bulk data into this collection itself. LoadToCollection instead loads into a
            /// new unloaded collection and leaves this one untouched, which the final flag of
            /// LoadBulkData selects.
            /// </summary>
            public override void Load()
            {
                this.LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelUserSetting.PropertiesOwner, false);
            }

            public DataLinkModelUserSettings LoadToCollection()
            {
                var bulkData = this.Repository.Factory.CreateDataLinkModelUserSettings(null, true);
                this.LoadBulkData(bulkData.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelUserSetting.PropertiesOwner, true);

                return bulkData;
            }
        }
    }
}
