namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using System;
    using System.Collections;
    using System.Linq;

    /// <summary>
    ///  Class for working with ReportingBookUserSetting objects
    /// </summary>
    public class ReportingBookUserSettings : DataCollectionBase<ReportingBookUserSetting>
    {
        #region  General methods
        /// <summary>
        /// Returns the setting for the given id, trying the repository cache first and only then
        /// querying through a fresh unparented, read-only collection. A null or empty id always
        /// yields null without touching the cache.
        /// </summary>
        internal static ReportingBookUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookUserSetting result;
                // Visibility in the cache is checked for the user tied to this repository's
                // registration, so an object cached but not visible to that user falls through to
                // a query.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }

                // The collection is created without a parent so the lookup is not restricted to
                // any one folder report.
                var objects = repository.Factory.CreateReportingBookUserSettings(null, true);
                if (objects != null)
                {
                    // Restricting the selection to the single id means GetOnlyOne sees at most the
                    // one matching row.
                    objects.Init(id);
                    return objects.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        ///  Initializes a new instance of the <see cref="ReportingBookUserSettings" /> class.
        /// </summary>
        /// <param name="parent">Parent object for collection</param>
        protected internal ReportingBookUserSettings(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Factory methods

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookUserSetting;
        }

        /// <summary>
        /// Creates the member.
        /// </summary>
        /// <param name="data">The data for new object.</param>
        /// <param name="loadingType">Data loading type.</param>
        /// <returns>ReportingBookUserSetting object instance.</returns>
        internal override ReportingBookUserSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id column is read through its string form, so any stored representation that
            // prints as an id is accepted here.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = Repository.Factory.CreateReportingBookUserSetting(id);
            // The factory can hand back an instance that already holds data; only an instance not
            // yet valid is filled, so existing state is not overwritten by the loaded row.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>
        ///  Adds the new ReportingBookUserSettings.
        /// </summary>
        /// <returns>ReportingBookUserSettings object instance, if successful; otherwise null.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>
        public ReportingBookUserSetting Add()
        {
            // A fresh id is generated for every call, so repeated calls always create distinct
            // members.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        ///  Adds the new ReportingBookUserSettings.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        /// <returns>ReportingBookUserSettings object instance, if successful; otherwise null.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>
        public ReportingBookUserSetting Add(ObjectId id)
        {
            ReportingBookUserSetting result = null;
            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateReportingBookUserSetting(id);
                // Returns null instead of throwing when the factory gives nothing or gives an
                // instance that is already valid, so callers must check the result.
                if (member != null && !member.IsValid)
                {
                    // The new object must be initialised before the parent id is set, otherwise
                    // the assignment would go into uninitialised data.
                    member.InitNewObject();
                    // The new setting is tied to the collection's parent through IDFolderReport,
                    // so ParentObject must not be null when adding.
                    member.IDFolderReport = ParentObject.Id;
                    AddMemberToCollection(member);
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return result;
        }

        /// <summary>
        /// Insert notifications are ignored on read-only views and while a refresh is pending,
        /// since the refresh will reload the members anyway.
        /// </summary>
        internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The notification carries the id already typed as ObjectId, unlike the loading
                // path, which parses it from a string.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = Repository.Factory.CreateReportingBookUserSetting(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member);
                }
            }
        }
        #endregion

        #region View methods

        /// <summary>
        ///  Gets ReportingBookUserSettings view factory to view objects.
        /// </summary>
        /// <value>View factory instance.</value>
        public ReportingBookUserSettingsViewFactory ViewFactory
        {
            // A new view factory is built on every access; it holds only a reference to this
            // collection.
            get { return new ReportingBookUserSettingsViewFactory(this); }
        }

        /// <summary>
        /// Class ReportingBookUserSettingsViewFactory view factory for ReportingBookUserSettings
        /// </summary>
        public sealed class ReportingBookUserSettingsViewFactory : CollectionViewFactory<ReportingBookUserSettings, ReportingBookUserSetting>
        {
            internal ReportingBookUserSettingsViewFactory(ReportingBookUserSettings collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Returns filtered view of specified collection.
            /// </summary>
            /// <param name="filter">Selection filter to use for filtering objects.</param>
            /// <returns>Collection with filtered objects.</returns>
            public ReportingBookUserSettings CreateFilteredView(SelectionFilter filter)
            {
                // The filter is turned into its string form and appended to the custom filters, so
                // it narrows whatever selection the source collection already has.
                ArgumentValidator.IsNotNull("filter", filter);

                // Create collection
                var clone = Collection.Repository.Factory.CreateReportingBookUserSettings(null, true);
                if (clone != null)
                {
                    // The clone takes over the source collection's settings before the extra
                    // filter is added, so the view is always a subset of the source.
                    clone.Init(Collection);
                    clone.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and AddMany on them throw
                    // CollectionIsReadOnlyException.
                    clone.IsReadOnly = true;
                }

                return clone;
            }
        }
        #endregion

        #region Bulk methods

        /// <summary>
        /// Returns instance of new collection for ReportingBookUserSettings objects that can be used for bulk insert.
        /// </summary>
        /// <returns>ReportingBookUserSettings objects collection instance that can be used for bulk insert.</returns>
        public ReportingBookUserSettingBulk CreateBulk()
        {
            // Every row gets this collection's parent id in IDFolderReport, as Add does.
            return new ReportingBookUserSettingBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Creates all objects in passed collection as single bulk method.
        /// </summary>
        /// <param name="bulk">Collection with ReportingBookUserSetting objects.</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>
        public void AddMany(ReportingBookUserSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                var factory = Repository.BulkFactory.FromBulkCollection(bulk);
                // Execution inserts the whole bulk; only rows that pass BelongsToCollection become
                // members, so items for other parents are stored but not added here.
                var result = factory.Execute(GetObjectType());
                CreateMembers(result.Where(BelongsToCollection), DataLoadingType.Selection);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #endregion

        #region Bulk Loading Methods

        /// <summary>
        /// The general loader fills the cache and this collection; the defaults load selection data
        /// and return only object identification.
        /// </summary>
        public IBulkGeneralLoad<ReportingBookUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Selection, DataReturnType returnType = DataReturnType.ObjectIdentification)
        {
            return new ReportingBookUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Selection, DataReturnType returnType = DataReturnType.ObjectIdentification)
        {
            return new ReportingBookUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Class for loading metadata objects to ReportingBookUserSettings collection using bulk method.
        /// </summary>
        private sealed class ReportingBookUserSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBookUserSettings>
        {
            /// <summary>
            /// The collection to load.
            /// </summary>
            private readonly ReportingBookUserSettings _collection;

            /// <summary>
            /// Initializes a new instance of the <see cref="ReportingBookUserSettingsBulkLoadFactory" /> class.
            /// </summary>
            /// <param name="bulkLoadType">Type of the bulk load.</param>
            /// <param name="collection">The collection to load.</param>
            /// <param name="loadingType">Type of the loading.</param>
            /// <param name="returnType">Type of the return.</param>
            internal ReportingBookUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBookUserSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookUserSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads objects to cache using bulk method.
            /// </summary>
            public override void Load()
            {
                // Loads into this collection's own bulk-loading access; the false flag differs
                // from LoadToCollection, which passes true.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookUserSetting.PropertiesOwner, false);
            }


            /// <summary>
            /// Loads objects to new collection using bulk method.
            /// </summary>
            /// <returns>ReportingBookUserSettings collection. loaded using bulk method.</returns>
            public ReportingBookUserSettings LoadToCollection()
            {
                // Loads into a new unparented collection, leaving this collection's members
                // unchanged.
                var tmp = Repository.Factory.CreateReportingBookUserSettings(null, true);
                LoadBulkData(tmp.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookUserSetting.PropertiesOwner, true);
                return tmp;
            }
        }
        #endregion
    }
}
