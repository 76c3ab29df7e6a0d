namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using System.Collections;

    using ZalneZa.Common;
    using ZalneZa.Common.Validation;

    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;

    using ZalneZa.Repository.Contracts.DataContracts.Notifications;

    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.View;

    #endregion

    /// <summary>
    /// A strongly typed collection that manages objects of ReportingBookFolderType metadata type.
    /// </summary>
    public class ReportingBookFolderTypes : DataCollectionBase<ReportingBookFolderType>
    {
        #region Static methods
        /// <summary>
        /// A null or empty id returns null without any lookup. The cache is tried first, limited to
        /// objects visible to the repository user of this registration. Otherwise a one-item
        /// collection is selected by id. Null is also returned if the factory gives no collection.
        /// </summary>
        internal static ReportingBookFolderType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookFolderType obj;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
                    return obj;
                var collection = repository.Factory.CreateReportingBookFolderTypes(null, true);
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
        protected internal ReportingBookFolderTypes(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Indexers

        /// <summary>
        /// Returns an item in this collection based upon the specified name.
        /// </summary>
        public ReportingBookFolderType this[string memberName]
        {
            get
            {
                // An unknown name yields null unless Repository.IndexerThrowsException is set, in
                // which case it throws.
                var obj = this.Name(memberName);
                if (obj == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                return obj;
            }
        }

        /// <summary>
        /// Determines if an member with specific name is present in this collection
        /// </summary>
        /// <return>True if member found; otherwise false</return>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        /// <summary>
        /// Attempts to retrieve a member with specified name.
        /// </summary>
        /// <returns>True if member found; otherwise false</returns>
        public bool TryGet(string name, out ReportingBookFolderType item)
        {
            item = this.Name(name);
            return item != null;
        }

        /// <summary>
        /// Attempts to retrieve a member with specified name.
        /// </summary>
        /// <returns>Member if found; otherwise null</returns>
        public ReportingBookFolderType TryGet(string name)
        {
            return this.Name(name);
        }

        /// <summary>
        /// This is a linear scan that ignores case, using ToUpper in the current culture. With
        /// duplicate names the first match wins. A null name returns null, and members whose Name
        /// is null are skipped.
        /// </summary>
        private ReportingBookFolderType Name(string membername)
        {
            if (membername == null)
                return null;
            foreach (var obj in this)
            {
                if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
                    return obj;
            }

            return null;
        }

        /// <summary>
        /// Returns an item in this collection based upon the specified enumeration.
        /// </summary>
        public ReportingBookFolderType this[EReportingBookFolderType enumKey]
        {
            get 
            {
                // The enum value is turned into a key by Id() and then goes through the name
                // indexer, so a missing entry follows the same null-or-throw rule.
                return this[enumKey.Id()];
            }
        }

        #endregion

        #region DataCollectionBase methods

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookFolderType;
        }

        internal override ReportingBookFolderType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read as text from the Id slot and parsed into a new ObjectId.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var collectionMember = this.Repository.Factory.CreateReportingBookFolderType(id);
            // The factory may hand back an instance that is already loaded. Only an invalid one is
            // filled, so existing data is not overwritten.
            if (collectionMember != null && !collectionMember.IsValid)
                collectionMember.InitObjectData(data, loadingType);

            return collectionMember;
        }

        internal override bool IsStandardRefresh
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Creates and initializes a new member for this collection.
        /// </summary>
        /// <returns>Created/initialized member object; null if empty node refresh is requested.</returns>
        public ReportingBookFolderType Add()
        {
            return this.Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates and initializes a new member for this collection.
        /// </summary>
        /// <param name="id">Unique object identifier that will be assigned to a new member.</param>
        /// <returns>Created/initialized member object; null if empty node refresh is requested.</returns>
        public ReportingBookFolderType Add(ObjectId id)
        {
            // The result is null when the factory returns null or an already valid object for this
            // id. A read-only collection, such as a filtered view, throws instead.
            ReportingBookFolderType existingItem = null;

            if (!IsReadOnly)
            {
                var collectionMember = this.Repository.Factory.CreateReportingBookFolderType(id);
                if (collectionMember != null && !collectionMember.IsValid)
                {
                    collectionMember.InitNewObject();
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
            // The notification is ignored by read-only views and while a refresh is requested. An
            // id the factory already holds as valid is not added again.
            if (!IsReadOnly && !this.IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var collectionMember = this.Repository.Factory.CreateReportingBookFolderType(id);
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
        public ReportingBookFolderTypesViewFactory ViewFactory
        {
            get
            {
                // Each access creates a new factory bound to this collection.
                return new ReportingBookFolderTypesViewFactory(this);
            }
        }

        /// <summary>
        /// A view factory for ReportingBookFolderTypes type.
        /// </summary>
        public sealed class ReportingBookFolderTypesViewFactory : CollectionViewFactory<ReportingBookFolderTypes, ReportingBookFolderType>
        {
            internal ReportingBookFolderTypesViewFactory(ReportingBookFolderTypes collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Create the new filtered view based on this collection.
            /// </summary>
            /// <param name="filter">Define selection options to be applied when view is beed refreshed.</param>
            /// <returns>Created view</returns>
            public ReportingBookFolderTypes CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingBookFolderTypes filteredCollection = Collection.Repository.Factory.CreateReportingBookFolderTypes(null, true);

                if (filteredCollection != null)
                {
                    // The view starts from the source collection, adds the filter as text to its
                    // custom filters, and is then made read-only so that Add throws on it.
                    filteredCollection.Init(Collection);
                    filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredCollection.IsReadOnly = true;
                }

                return filteredCollection;
            }
        }
        #endregion
    }
}
