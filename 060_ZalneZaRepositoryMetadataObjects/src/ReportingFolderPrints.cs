/*
 * Gives access to the print entries of one parent reporting folder, loading them from the
 * repository cache or the server and keeping them in step with insert notifications. GetOrSelect
 * resolves a single entry by id, looking in the cache before querying through a standalone
 * collection built by the repository factory. Members are matched by name without regard to case.
 * New members created through Add take the parent's id as their folder id. Read-only collections,
 * such as filtered views, reject Add and AddMany with an exception, and nested factories create
 * filtered views and bulk loads that use this collection's selection settings.
 */
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region ReportingFolderPrints

    public class ReportingFolderPrints : DataCollectionBase<ReportingFolderPrint>
    {
        /// <summary>
        /// Returns null when the id is null or empty, or when the factory yields no collection.
        /// Otherwise a cached object visible to the current repository user is returned before any
        /// server query, and checkTypeConsistency is passed on to that cache lookup.
        /// </summary>
        internal static new ReportingFolderPrint GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // check cached object before going to database
            // only if ID is valid
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingFolderPrint location;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out location, checkTypeConsistency))
                    return location;

                // cached location isn't available, get data from server
                var collection = repository.Factory.CreateReportingFolderPrints(null, true);
                if (collection != null)
                {
                    // After a cache miss, the standalone collection is narrowed to the requested
                    // id and its single member is returned.
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        // constructor
        protected internal ReportingFolderPrints(DataObjectBase parent) : base(parent) { }

        /// <summary>
        /// A collection of objects of type 'ReportingFolderPrint
        /// </summary>
        public ReportingFolderPrint this[string memberName]
        {
            get
            {
                // A missing name gives null unless the repository is set to make the indexer
                // throw.
                var member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), this.GetObjectType(), memberName);
                return member;
            }
        }

        /// <summary>
        /// Checks if a ReportingFolderPrint object with specified 'memberName' belongs to this collection or not.
        /// </summary>
        public bool ContainsName(string name)
        {
            // Uses the same lookup as the indexer, so it is true exactly when the indexer would
            // find a member.
            return Name(name) != null;
        }

        /// <summary>
        /// Make this function for compatibility with FW3. This function combine ContainsName() and the indexer.
        /// </summary>
        public bool TryGet(string name, out ReportingFolderPrint item)
        {
            // Uses the same lookup as the indexer but never throws: when no name matches, item is
            // null and the result is false.
            item = Name(name);
            return (item != null);
        }

        /// <summary>
        /// Make this function for compatibility with FW3. This function combine ContainsName() and the indexer.
        /// </summary>
        public ReportingFolderPrint TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// This is a linear scan in enumeration order. Both sides are upper-cased, so 'Daily'
        /// matches a member named 'DAILY', and if names repeat the first match wins. Null members
        /// and members with a null name are skipped, and a null argument returns null without
        /// scanning.
        /// </summary>
        private ReportingFolderPrint Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            foreach (var member in this)
            {
                if (member != null && member.Name != null)
                {
                    if (member.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return member;
                    }
                }
            }
            return null;
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingFolderPrint;
        }

        internal override ReportingFolderPrint CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the row's id column through its string form.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var newItem = this.Repository.Factory.CreateReportingFolderPrint(id);
            // Row data is applied only when the factory returns an object that is not yet valid. A
            // valid object is returned as it is, without the new row.
            if (newItem != null && ! newItem.IsValid)
            {
                newItem.InitObjectData(data, loadingType);
            }


            return newItem;
        }

        public ReportingFolderPrint Add()
        {
            // Generates a fresh id and delegates, so the same read-only check and parent linking
            // apply.
            return Add(ObjectId.NewId());
        }

        public ReportingFolderPrint Add(ObjectId id)
        {
            ReportingFolderPrint newItem = null;
            // On a read-only collection this method throws instead of returning null.
            if (!this.IsReadOnly)
            {
                var rep = Repository.Factory.CreateReportingFolderPrint(id);
                // When the factory gives null or an object that is already valid, nothing is added
                // and null is returned.
                if (rep != null && !rep.IsValid)
                {
                    rep.InitNewObject();
                    // Links the new print to the parent folder by id before it joins the
                    // collection.
                    rep.IDReportingFolder = ParentObject.Id;
                    AddMemberToCollection(rep, true);
                    newItem = rep;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }
            return newItem;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts are ignored on read-only collections and while a refresh is requested. Here
            // the id is cast directly from the notification data rather than parsed from text, and
            // a valid object from the factory is not added again.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var location = Repository.Factory.CreateReportingFolderPrint(id);
                if (location != null && !location.IsValid)
                {
                    location.InitObjectData(notification);
                    AddMemberToCollection(location, true);
                }
            }
        }

        public ReportingFolderPrintsViewFactory ViewFactory
        {
            get
            {
                // A new factory is created on each access, bound to this collection.
                return new ReportingFolderPrintsViewFactory(this);
            }
        }


        public sealed class ReportingFolderPrintsViewFactory : CollectionViewFactory<ReportingFolderPrints, ReportingFolderPrint>
        {
            // constructor
            internal ReportingFolderPrintsViewFactory(ReportingFolderPrints collection) : base(collection) { }

            /// <summary>
            /// Creates a read-only view containing items that fulfil the filtering criteria.
            /// </summary>
            public ReportingFolderPrints CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull(nameof(filter), filter);
                // The view is a separate collection obtained from the factory and initialised from
                // the source collection. The filter is added in its string form to the view's own
                // custom filters. If the factory returns null, null is returned.
                ReportingFolderPrints filteredCollection = this.Collection.Repository.Factory.CreateReportingFolderPrints(null, true);
                if (filteredCollection != null)
                {
                    filteredCollection.Init(this.Collection);
                    filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Marking the view read-only makes its Add and AddMany throw.
                    filteredCollection.IsReadOnly = true;
                }
                return filteredCollection;
            }
        }

        public ReportingFolderPrintBulk CreateBulk()
        {
            // The parent id is passed as a delegate, so it is read when the bulk uses it rather
            // than when the bulk is created.
            return new ReportingFolderPrintBulk(
                1,
                () => ParentObject.Id);
        }

        public void AddMany(ReportingFolderPrintBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The bulk is executed for this object type, and only the rows accepted by
                // BelongsToCollection become members.
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var bulkData = generalBulk.Execute(GetObjectType());
                CreateMembers(bulkData.Where(BelongsToCollection), DataLoadingType.None);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }
        }

        public Bulk.IBulkGeneralLoad<ReportingFolderPrints> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.None,
            ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.Original)
        {
            // The same loader type serves both modes. Only the load type and the interface it is
            // returned through differ.
            return new ReportingFolderPrintsBulkLoadFactory(Bulk.BulkLoadType.General, this, loadingType, returnType);
        }

        public Bulk.IBulkCollectionLoad CreateBulkForCollectionLoading(
            DataLoadingType loadingType = DataLoadingType.None,
            DataReturnType returnType = DataReturnType.Original)
        {
            return new ReportingFolderPrintsBulkLoadFactory(Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Binds a base bulk load to this collection. The descriptor and selection settings are
        /// fixed at construction, and the stored collection is where Load writes.
        /// </summary>
        private sealed class ReportingFolderPrintsBulkLoadFactory : Bulk.BulkLoadFactory, Bulk.IBulkGeneralLoad<ReportingFolderPrints>
        {
            private readonly ReportingFolderPrints _collection;

            internal ReportingFolderPrintsBulkLoadFactory(
                Bulk.BulkLoadType bulkLoadType,
                ReportingFolderPrints collection,
                DataLoadingType loadingType,
                DataReturnType returnType) : base(
                    bulkLoadType,
                    collection.Repository,
                    ObjectDescriptors.ReportingFolderPrint,
                    collection.SelectionSettings,
                    loadingType,
                    returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Fills the owning collection through its bulk-loading access.
                LoadBulkData(
                    _collection.BulkLoadingCollectionAccess,
                    ObjectDescriptors.ReportingFolderPrint.PropertiesOwner);
            }

            public ReportingFolderPrints LoadToCollection()
            {
                // Writes into a new standalone collection and returns it, passing the extra true
                // flag only on this path.
                var toCollection = this.Repository.Factory.CreateReportingFolderPrints(null, true);
                LoadBulkData(
                    toCollection.BulkLoadingCollectionAccess,
                    ObjectDescriptors.ReportingFolderPrint.PropertiesOwner,
                    true);
                return toCollection;
            }
        }
    }
    #endregion
}
