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
    /// Provides access to <see cref="Navigation.SsoPropertyDefinitionSet"/> objects.  
    /// <para>
    /// Implements an enhanced-aware Collection type where each item 
    /// is a <see cref="Navigation.SsoPropertyDefinitionSet"/>.
    /// </para>
    /// </summary>
    public class SsoPropertyDefinitionSets : DataCollectionBase<SsoPropertyDefinitionSet> {

        /// <summary>
        /// Returns null for a null or empty id. Otherwise the repository cache is tried first for
        /// the current registration's user, and only on a miss is a fresh collection selected by
        /// id.
        /// </summary>
        internal static SsoPropertyDefinitionSet GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            if (!ObjectId.IsNullOrEmpty(id)) {
                SsoPropertyDefinitionSet item;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // When checkTypeConsistency is true, the cache lookup is asked to confirm the
                // cached object matches this type. Passing false skips that check.
                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency)) {
                    return item;
                } else {
                    // The collection is created with no parent, so it is standalone and is not
                    // attached to any owner object.
                    var items = repository.Factory.CreateSsoPropertyDefinitionSets(null, true);
                    if (items != null) {
                        // Init narrows the selection to the single id, and GetOnlyOne then returns
                        // the one member the selection yields.
                        items.Init(id);
                        return items.GetOnlyOne();
                    }
                }
            }
            // Also reached when the factory returns no collection, so callers must handle null
            // even for a non-empty id.
            return null;
        }
        
        /// <summary>
        /// Creates a handler for the operations permitted over a <see cref="Navigation.SsoPropertyDefinitionSet"/> instance.
        /// <param name="parent">The object parent.</param>
        /// </summary>
        protected internal SsoPropertyDefinitionSets(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Indexer to return the item 
        /// identified by <paramref name="memberName"/>.
        /// </summary>
        /// <param name="memberName">The member name.</param>
        /// <returns>The item with <paramref name="memberName"/>.</returns>
        public SsoPropertyDefinitionSet this[string memberName] {
            // A missing name returns null unless the repository is set to throw from indexers.
            // TryGet and ContainsName never throw.
            get {
                var member = Name(memberName);
                if (member == null && this.Repository.IndexerThrowsException) {
                    throw new Exceptions.MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }
                return member;
            }
        }

        /// <summary>
        /// Determines whether a member name is defined.
        /// </summary>
        /// <param name="name">The member name.</param>
        /// <returns>true if defined; otherwise false.</returns>
        public bool ContainsName(string name) {
            return Name(name) != null;
        }

        /// <summary>
        /// Gets the member name.
        /// </summary>
        /// <param name="name">The member name.</param>
        /// <param name="item">The item.</param>
        /// <returns>true if the item was found, false otherwise.</returns>
        public bool TryGet(string name, out SsoPropertyDefinitionSet item) {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries the get.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>An item.</returns>
        public SsoPropertyDefinitionSet TryGet(string name) {
            return Name(name);
        }
        
        /// <summary>
        /// This is a linear scan with case-insensitive matching through ToUpper on both sides, so
        /// the first match in enumeration order wins when names differ only in case. Items with a
        /// null Name never match.
        /// </summary>
        private SsoPropertyDefinitionSet Name(string membername) {
            if (membername == null) {
                return null;
            }
            foreach (var item in this) {
                // ToUpper uses the current culture, so the match can vary by culture, for example
                // with dotted and dotless i.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper())) {
                    return item;
                }
            }
            return null;
        }
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoPropertyDefinitionSet;
        }

        /// <summary>
        /// The id column is read through ToString and parsed into an ObjectId. Data is only applied
        /// when the factory returns an object that is not yet valid, so an already-loaded instance
        /// is returned unchanged.
        /// </summary>
        internal override SsoPropertyDefinitionSet CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId((data[ObjectProperties.IdProperty.Index]).ToString());
            var item = this.Repository.Factory.CreateSsoPropertyDefinitionSet(id);
            if (item != null && !item.IsValid) {
                item.InitObjectData(data, loadingType);
            }
            return item;
        }

        /// <summary>
        /// Adds a new <see cref="Navigation.SsoPropertyDefinitionSet"/>.
        /// <para>As this is a full Data object, you probably want to do user input rather than using this method.
        /// </para>
        /// </summary>
        public SsoPropertyDefinitionSet Add()
        {
            // A fresh id is generated, so each call creates a distinct new object.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds an object by <paramref name="id"/>. This should be used for contextual brokering only.
        /// </summary>
        /// <param name="id">The object ID.</param>
        /// <returns>The object in the collection.</returns>
        public SsoPropertyDefinitionSet Add(ObjectId id)
        {
            // Returns null without adding anything if the factory yields null or an object that is
            // already valid, for example when the id is already known.
            SsoPropertyDefinitionSet item = null;
            // A read-only collection, such as a filtered view, throws rather than silently
            // ignoring the add.
            if (!this.IsReadOnly) {
                var new_item = this.Repository.Factory.CreateSsoPropertyDefinitionSet(id);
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
            // Insert notifications are ignored while a refresh is pending, since the reload will
            // bring the object in, and also for read-only views.
            if (!this.IsReadOnly && !IsRefreshRequested) {
                // The notification carries the id as an ObjectId already, so it is cast directly
                // rather than parsed as in CreateMember.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var sso_property_definition_set = this.Repository.Factory.CreateSsoPropertyDefinitionSet(id);
                if (sso_property_definition_set != null && !sso_property_definition_set.IsValid) {
                    sso_property_definition_set.InitObjectData(notification);
                    AddMemberToCollection(sso_property_definition_set, true);
                }
            }
        }

        /// <summary>
        /// A view factory for this collection.
        /// </summary>
        public SsoPropertyDefinitionSetsViewFactory ViewFactory { get { return new SsoPropertyDefinitionSetsViewFactory(this); } }

        /// <summary>
        /// <para>
        /// A view factory for this collection.
        /// </para></summary>
        public sealed class SsoPropertyDefinitionSetsViewFactory : CollectionViewFactory<SsoPropertyDefinitionSets,SsoPropertyDefinitionSet> {

            internal SsoPropertyDefinitionSetsViewFactory(SsoPropertyDefinitionSets collection) : base (collection) { }

            /// <summary>
            /// Creates a view factory for (implicitly) pulling objects from the collection.
            /// The collection doesn't allow mutation.
            /// </summary>
            /// <param name="filter">A custom filter to be applied</param>
            /// <returns>The direct reference collection.</returns>
            public SsoPropertyDefinitionSets CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                // The view is a new parentless collection that copies this collection's settings
                // via Init. The filter's string form is then appended as a custom filter, and the
                // view is marked read-only, so Add and AddMany on it throw.
                var properties = Collection.Repository.Factory.CreateSsoPropertyDefinitionSets(null, true);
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
        public SsoPropertyDefinitionSetBulk CreateBulk()
        {
            // The bulk is created with -1 and null as its constructor arguments.
            return new SsoPropertyDefinitionSetBulk(-1, null);
        }

        /// <summary>
        /// Adds many special members at once.
        /// </summary>
        /// <param name="bulk">The bulk collection with the members to add.</param>
        public void AddMany(SsoPropertyDefinitionSetBulk bulk)
        {
            if (!this.IsReadOnly) {
                // The bulk is turned into rows for this object type. Only rows that pass
                // BelongsToCollection become members, and they are loaded lazily.
                var generator = this.Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> data = generator.Execute(GetObjectType());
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
        public IBulkGeneralLoad<SsoPropertyDefinitionSets> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Lazy, DataReturnType returnType = DataReturnType.ObjectModel)
        {
            return new SsoPropertyDefinitionSetsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a bulk loader for collection loading.
        /// </summary>
        /// <param name="loadingType">The member loading type</param>
        /// <param name="returnType">The return type</param>
        /// <returns>The bulk loader.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Lazy, DataReturnType returnType = DataReturnType.ObjectModel)
        {
            return new SsoPropertyDefinitionSetsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class SsoPropertyDefinitionSetsBulkLoadFactory : BulkLoadFactory,
                                                                    IBulkGeneralLoad<SsoPropertyDefinitionSets> {

            private readonly SsoPropertyDefinitionSets _collection;

            /// <summary>
            /// The loader reuses this collection's selection settings, so bulk loading honours the
            /// same filters.
            /// </summary>
            internal SsoPropertyDefinitionSetsBulkLoadFactory(BulkLoadType bulkLoadType, SsoPropertyDefinitionSets collection, DataLoadingType loadingType, DataReturnType returnType)
               : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoPropertyDefinitionSet, collection.SelectionSettings, loadingType, returnType) {
               _collection = collection;
            }

            /// <inheritdoc/>
            public override void Load() {
                // Load fills this existing collection in place.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoPropertyDefinitionSet.PropertiesOwner);
            }

            /// <inheritdoc/>
            public SsoPropertyDefinitionSets LoadToCollection() {
                // LoadToCollection instead fills a new parentless collection and leaves this one
                // untouched.
                var collection = this.Repository.Factory.CreateSsoPropertyDefinitionSets(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoPropertyDefinitionSet.PropertiesOwner, true);
                return collection;
            }
        }
    }
}
