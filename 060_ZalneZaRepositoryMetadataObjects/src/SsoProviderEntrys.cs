namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Metadata.Objects.View;

    /// <summary>
    /// Provides access to <see cref="Navigation.SsoProviderEntry"/> objects.  
    /// <para>
    /// Implements an enhanced-aware Collection type where each item 
    /// is a <see cref="Navigation.SsoProviderEntry"/>.
    /// </para>
    /// </summary>
    public class SsoProviderEntrys : DataCollectionBase<SsoProviderEntry> {

        /// <summary>
        /// This follows the same rules as SsoPropertyDefinitionSets.GetOrSelect: a cache hit comes
        /// first, otherwise a parentless collection is selected by id, and the result is null for
        /// an empty id or a null factory result.
        /// </summary>
        internal static SsoProviderEntry GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            if (!ObjectId.IsNullOrEmpty(id)) {
                SsoProviderEntry item;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency)) {
                    return item;
                } else {
                    var items = repository.Factory.CreateSsoProviderEntrys(null, true);
                    if (items != null) {
                        items.Init(id);
                        return items.GetOnlyOne();
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Creates a handler for the operations permitted over a <see cref="Navigation.SsoProviderEntry"/> instance.
        /// <param name="parent">The object parent.</param>
        /// </summary>
        protected internal SsoProviderEntrys(DataObjectBase parent) : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry;
        }

        /// <summary>
        /// The id is parsed from the row's string form. Data is only applied to objects that are
        /// not yet valid, so a known instance is returned as is.
        /// </summary>
        internal override SsoProviderEntry CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId((data[ObjectProperties.IdProperty.Index]).ToString());
            var item = this.Repository.Factory.CreateSsoProviderEntry(id);
            if (item != null && !item.IsValid) {
                item.InitObjectData(data, loadingType);
            }
            return item;
        }

        /// <summary>
        /// Adds a new <see cref="Navigation.SsoProviderEntry"/>.
        /// <para>As this is a full Data object, you probably want to do user input rather than using this method.
        /// </para>
        /// </summary>
        public SsoProviderEntry Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds an object by <paramref name="id"/>. This should be used for contextual brokering only.
        /// </summary>
        /// <param name="id">The object ID.</param>
        /// <returns>The object in the collection.</returns>
        public SsoProviderEntry Add(ObjectId id)
        {
            // Returns null without adding if the factory yields null or an already-valid object
            // for this id.
            SsoProviderEntry item = null;
            if (!this.IsReadOnly) {
                var new_item = this.Repository.Factory.CreateSsoProviderEntry(id);
                if (new_item != null && !new_item.IsValid) {
                    new_item.InitNewObject();
                    AddMemberToCollection(new_item, true);
                    item = new_item;
                }
            } else {
                throw new Exceptions.CollectionIsReadOnlyException(this.GetType(), GetObjectType());
            }
            return item;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are skipped for read-only views and while a refresh is pending, since
            // the refresh will reload the member.
            if (!this.IsReadOnly && !IsRefreshRequested) {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var sso_provider_entry = this.Repository.Factory.CreateSsoProviderEntry(id);
                if (sso_provider_entry != null && !sso_provider_entry.IsValid) {
                    sso_provider_entry.InitObjectData(notification);
                    AddMemberToCollection(sso_provider_entry, true);
                }
            }
        }

        /// <summary>
        /// A view factory for this collection.
        /// </summary>
        public SsoProviderEntrysViewFactory ViewFactory { get { return new SsoProviderEntrysViewFactory(this); } }

        /// <summary>
        /// <para>
        /// A view factory for this collection.
        /// </para></summary>
        public sealed class SsoProviderEntrysViewFactory : CollectionViewFactory<SsoProviderEntrys,SsoProviderEntry> {

            internal SsoProviderEntrysViewFactory(SsoProviderEntrys collection) : base (collection) { }

            /// <summary>
            /// Creates a view factory for (implicitly) pulling objects from the collection.
            /// The collection doesn't allow mutation.
            /// </summary>
            /// <param name="filter">A custom filter to be applied</param>
            /// <returns>The direct reference collection.</returns>
            public SsoProviderEntrys CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                // The view is a read-only, parentless copy narrowed by the filter string, so
                // mutations on it throw.
                var properties = Collection.Repository.Factory.CreateSsoProviderEntrys(null, true);
                if (properties != null) {
                    properties.Init(Collection);
                    properties.SelectionSettings.CustomFilters.Add(filter.ToString());
                    properties.IsReadOnly = true;
                }
                return properties;
            }
        }
        
        /// <summary>
        /// Creates a bulk collection for this collection allowing bulk adding special members.
        /// </summary>
        public SsoProviderEntryBulk CreateBulk()
        {
            return new SsoProviderEntryBulk(-1, null);
        }

        /// <summary>
        /// Adds many special members at once.
        /// </summary>
        /// <param name="bulk">The bulk collection with the members to add.</param>
        public void AddMany(SsoProviderEntryBulk bulk)
        {
            if (!this.IsReadOnly) {
                var generator = this.Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> data = generator.Execute(GetObjectType());
                // Generated rows not belonging to this collection are dropped before members are
                // created lazily.
                var members_data = data.Where(BelongsToCollection);
                CreateMembers(members_data, DataLoadingType.Lazy);
            } else {
                throw new Exceptions.CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }

        /// <summary>
        /// Creates a bulk loader for a refreshable general collection.
        /// </summary>
        /// <param name="loadingType">The member loading type</param>
        /// <param name="returnType">The return type</param>
        /// <returns>The bulk loader.</returns>
        public IBulkGeneralLoad<SsoProviderEntrys> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Lazy, DataReturnType returnType = DataReturnType.ObjectModel)
        {
            return new SsoProviderEntrysBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a bulk loader for collection loading.
        /// </summary>
        /// <param name="loadingType">The member loading type</param>
        /// <param name="returnType">The return type</param>
        /// <returns>The bulk loader.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Lazy, DataReturnType returnType = DataReturnType.ObjectModel)
        {
            return new SsoProviderEntrysBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class SsoProviderEntrysBulkLoadFactory : BulkLoadFactory,
                                                                    IBulkGeneralLoad<SsoProviderEntrys> {

            private readonly SsoProviderEntrys _collection;

            internal SsoProviderEntrysBulkLoadFactory(BulkLoadType bulkLoadType, SsoProviderEntrys collection, DataLoadingType loadingType, DataReturnType returnType)
               : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry, collection.SelectionSettings, loadingType, returnType) {
               _collection = collection;
            }

            /// <inheritdoc/>
            public override void Load() {
                // Load fills this collection in place, while LoadToCollection fills and returns a
                // separate new collection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry.PropertiesOwner);
            }

            /// <inheritdoc/>
            public SsoProviderEntrys LoadToCollection() {
                var collection = this.Repository.Factory.CreateSsoProviderEntrys(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry.PropertiesOwner, true);
                return collection;
            }
        }
    }
}
