using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;

    /// <summary>
    /// A set of ApplicationAddin instances.
    /// </summary>
    public class ApplicationAddins : DataCollectionBase<ApplicationAddin> {
        /// <summary>
        /// Gets an instance of the ZalneZa.Repository.Metadata.Objects.ApplicationAddin selected
        /// by unique identifier specified in parameters. First, it checks whether the instance
        /// exists in the Repository's internal cache. If it does and the object is visible
        /// to the current user, it returns it without selecting it again.
        /// </summary>
        /// <param name="repository">Repository instance for accessing to repository cache.</param>
        /// <param name="id">ApplicationAddin unique identifier.</param>
        /// <param name="checkTypeConsistency">
        /// True if object in cache will be checked for type to be exactly the same as requiring type, otherwise false.
        /// </param>
        internal static ApplicationAddin GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            // A null or empty id skips both the cache and the store and returns null.
            if (!ObjectId.IsNullOrEmpty(id)) {
                ApplicationAddin applicationAddin;
                // Visibility is checked for the repository user of this registration, so a cached
                // object hidden from that user falls through to a fresh select.
                UserDescriptor userD = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // checkTypeConsistency is forwarded to the cache. When it is true, a cached object
                // whose type is not exactly ApplicationAddin is not returned.
                if (repository.Cache.GetObjectIfVisible(userD, id, out applicationAddin, checkTypeConsistency)) {
                    return applicationAddin;
                }
                // The collection is created with no parent. The factory may return null, and in
                // that case null is returned.
                ApplicationAddins applicationAddins = repository.Factory.CreateApplicationAddins(null, true);
                if (applicationAddins != null) {
                    // Init(id) restricts the selection to this single id. GetOnlyOne then performs
                    // the load.
                    applicationAddins.Init(id);
                    return applicationAddins.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the ZalneZa.Repository.Metadata.Objects.ApplicationAddins class.
        /// </summary>
        protected internal ApplicationAddins(DataObjectBase parent)
            : base(parent) {
        }

        /// <summary>
        /// Gets the ApplicationAddin instance with defined member name.
        /// </summary>
        /// <param name="memberName">Value of Name property.</param>
        public ApplicationAddin this[string memberName] {
            get {
                ApplicationAddin applicationAddin = Name(memberName);
                // A missing or inaccessible name returns null unless the repository is configured
                // to throw from indexers.
                if (applicationAddin == null && Repository.IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return applicationAddin;
            }
        }

        /// <summary>
        /// Indicates whether specified item is in the collection. Only already loaded ApplicationAddin items are inspected.
        /// If the collection was initialized via selection (by the Expression Analytics object) the collection can be
        /// incomplete. In such cases it may be needed to call some loading method to load items not loaded yet.
        /// </summary>
        /// <param name="name">All items in the collection will be compared to this value.</param>
        /// <returns>True if an item with specified value for checked member is in the collection, False otherwise.</returns>
        public bool ContainsName(string name) {
            return (Name(name) != null);
        }

        /// <summary>
        /// Indicates whether specified item is in the collection and assigns appropriate instance into logical
        /// parameter if found. Only already loaded ApplicationAddin items are inspected. If the collection
        /// was initialized via selection (by the Expression Analytics object) the collection can be incomplete. In
        /// such cases it may be needed to call some loading method to load items not loaded yet.
        /// </summary>
        /// <param name="name">All items in the collection will be compared to this value.</param>
        /// <param name="item">instance assigned into this parameter, if item is found, null otherwise.</param>
        /// <returns>True if an item with specified value for checked member is in the collection, False otherwise.</returns>
        public bool TryGet(string name, out ApplicationAddin item) {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Returns instance of ApplicationAddin, which matches specified criteria. Only already loaded instances are inspected.
        /// If the collection was initialized via selection (by the Expression Analytics object) the collection can be incomplete.
        /// In such cases it may be needed to call some loading method to load items not loaded yet.
        /// </summary>
        /// <param name="name">All items in the collection will be compared to this value.</param>
        /// <returns>Instance of ApplicationAddin, which matches specified criteria or null.</returns>
        public ApplicationAddin TryGet(string name) {
            return Name(name);
        }

        /// <summary>
        /// Returns an instance of the ApplicationAddin for specified member name. Member name is defined by
        /// property attributed by [Name] attribute.
        /// </summary>
        /// <param name="membername">Value of Name property.</param>
        /// <returns>
        ///	<para>Instance of the ApplicationAddin or null.</para>
        /// </returns>
        private ApplicationAddin Name(string membername) {
            // A null name never matches, even an add-in whose Name is null.
            if (membername == null) {
                return null;
            }
            foreach(ApplicationAddin applicationAddin in this) {
                // The comparison ignores case by upper-casing both sides with the current culture.
                // Only already-loaded members are scanned, and the first match wins when names
                // differ only by case.
                if (applicationAddin != null && applicationAddin.Name != null && applicationAddin.Name.ToUpper().Equals(membername.ToUpper())) {
                    return applicationAddin;
                }
            }
            return null;
        }

        internal override Common.Metadata.ObjectDescriptor GetObjectType() {
            return ObjectDescriptors.ApplicationAddin;
        }

        internal override ApplicationAddin CreateMember(ArrayList data, DataLoadingType loadingType) {
            // The id column is parsed from its string form, so any stored id type whose ToString
            // round-trips through ObjectId works.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ApplicationAddin applicationAddin = Repository.Factory.CreateApplicationAddin(id);
            // The factory can return an already valid instance, such as a cached one. Its data is
            // then left untouched rather than overwritten by this row.
            if (applicationAddin != null && !applicationAddin.IsValid) {
                applicationAddin.InitObjectData(data, loadingType);
            }
            return applicationAddin;
        }

        /// <summary>
        /// Creates new instance of the ApplicationAddin with a new unique identifier and adds it into this collection.
        /// </summary>
        /// <returns>The new ApplicationAddin instance.</returns>
        public ApplicationAddin Add() {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates new instance of the ApplicationAddin with specified unique identifier and adds it into this collection.
        /// </summary>
        /// <param name="id">Unique identifier of the new ApplicationAddin.</param>
        /// <returns>The new ApplicationAddin instance or null.</returns>
        public ApplicationAddin Add(ObjectId id) {
            ApplicationAddin result = null;
            // A read-only collection, such as a filtered view, throws instead of returning null.
            if (!IsReadOnly) {
                ApplicationAddin applicationAddin = Repository.Factory.CreateApplicationAddin(id);
                // If the factory returns null or an already valid object, nothing is added and
                // null is returned.
                if (applicationAddin != null && !applicationAddin.IsValid) {
                    applicationAddin.InitNewObject();
                    // The new add-in is tied to the collection's parent object as its project. The
                    // collection therefore needs a parent to add members.
                    applicationAddin.IDProject = ParentObject.Id;
                    AddMemberToCollection(applicationAddin, true);
                    result = applicationAddin;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }

        /// <summary>
        /// Creates new instance of the ApplicationAddin associated with this collection and process data from notification.
        /// </summary>
        /// <param name="notification">Notification containing data with which the new object will be initialized.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification) {
            // Inserts are ignored on read-only views and while a refresh is pending, because the
            // refresh will reload the members anyway.
            if (!IsReadOnly && !IsRefreshRequested) {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ApplicationAddin applicationAddin = Repository.Factory.CreateApplicationAddin(id);
                if (applicationAddin != null && !applicationAddin.IsValid) {
                    applicationAddin.InitObjectData(notification);
                    AddMemberToCollection(applicationAddin, true);
                }
            }
        }

        /// <summary>
        /// Gets the factory of views for this collection.
        /// </summary>
        public ApplicationAddinsViewFactory ViewFactory {
            // A new factory is created on every read. It holds nothing but the collection.
            get { return new ApplicationAddinsViewFactory(this); }
        }

        /// <summary>
        /// Metadata.Object.Views for the ApplicationAddin collection.
        /// </summary>
        public sealed class ApplicationAddinsViewFactory : CollectionViewFactory<ApplicationAddins, ApplicationAddin> {
            internal ApplicationAddinsViewFactory(ApplicationAddins collection) : base(collection) {}
            
            /// <summary>
            /// Creates a new instance of ApplicationAddins using filter.
            /// </summary>
            /// <param name="filter">Filter which is attached to the ApplicationAddins selection.</param>
            /// <returns>Instance of the ApplicationAddins. That instance is readonly.</returns>
            public ApplicationAddins CreateFilteredView(SelectionFilter filter) {
                // A null filter throws before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);
                ApplicationAddins collection = Collection.Repository.Factory.CreateApplicationAddins(null, true);
                if (collection != null) {
                    // The view copies its selection from this collection and then adds the filter
                    // on top. The filter is stored as its string form.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is marked read-only, so Add, AddMany and notification inserts are
                    // refused on it.
                    collection.IsReadOnly = true;
                }
                return collection;
            }
        }

        /// <summary>
        /// Creates the Bulk for ApplicationAddins.
        /// </summary>
        public ApplicationAddinBulk CreateBulk() {
            // The parent id is read through a delegate when the bulk runs, not when the bulk is
            // created. The 1 is the parent slot passed to the bulk collection.
            return new ApplicationAddinBulk(1, delegate() { return this.ParentObject.Id; });
        }

        /// <summary>
        /// Performs bulk insert. Inserted members become immediately persistent.
        /// </summary>
        /// <param name="bulk">Instance of the Bulk for ApplicationAddin. Created by calling CreateBulk().</param>
        public void AddMany(ApplicationAddinBulk bulk) {
            if (!IsReadOnly) {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> results = generalBulk.Execute(GetObjectType());
                // Execute returns rows for every inserted object. Only the rows that
                // BelongsToCollection accepts become members here, created without further
                // loading.
                CreateMembers(results.Where(BelongsToCollection), DataLoadingType.None);
            }
            else {
                // Read-only collections reject bulk inserts outright, and nothing is sent to the
                // store.
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates the IBulkGeneralLoad for bulk loading based ApplicationAddins selection.
        /// </summary>
        /// <param name="loadingType">Type of loading.</param>
        /// <param name="returnType">Return type.</param>
        public IBulkGeneralLoad<ApplicationAddins> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.ArrayList) {
            return new ApplicationAddinsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the BulkDataForLoadingCollection for bulk loading based ApplicationAddins selection.
        /// </summary>
        /// <param name="loadingType">Type of loading.</param>
        /// <param name="returnType">Return type.</param>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.ArrayList) {
            return new ApplicationAddinsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ApplicationAddinsBulkLoadFactory : BulkLoadFactory,
            IBulkGeneralLoad<ApplicationAddins>, IBulkGeneralLoad {

            private readonly ApplicationAddins _collection;

            internal ApplicationAddinsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationAddins collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationAddin, collection.SelectionSettings, loadingType, returnType) {
                _collection = collection;
            }

            public override void Load() {
                // Load fills this same collection, while LoadToCollection fills a new one. The
                // final flag tells LoadBulkData which of the two applies.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationAddin.PropertiesOwner, false);
            }

            public ApplicationAddins LoadToCollection() {
                // The target collection is separate from the one whose selection settings drive
                // the load, so the source collection stays unchanged.
                ApplicationAddins collection = Repository.Factory.CreateApplicationAddins(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationAddin.PropertiesOwner, true);
                return collection;
            }
        }
    }
}
