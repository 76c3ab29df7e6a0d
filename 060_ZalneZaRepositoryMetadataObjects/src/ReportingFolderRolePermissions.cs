/*
 * Holds the role permissions of a parent object. It resolves single permissions by id, builds
 * members from loaded rows and insert notifications, and creates new ones. GetOrSelect checks the
 * cache for the current repository user before asking the server through a standalone collection.
 * Add links a new permission to its parent only when that parent is a ReportingFolder, using the
 * ReportingFolder setter, which also reports the parent change. Read-only collections, including
 * filtered views, throw on Add and AddMany, and the nested factories build filtered views and bulk
 * loads that use this collection's selection settings.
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
    #region ReportingFolderRolePermissions

    public class ReportingFolderRolePermissions : DataCollectionBase<ReportingFolderRolePermission>
    {
        /// <summary>
        /// Null or empty ids, and a factory that returns no collection, give null. A cached object
        /// visible to the current user is returned without a server query.
        /// </summary>
        internal static new ReportingFolderRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // check cached object before going to database
            // only if ID is valid
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingFolderRolePermission permission;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out permission, checkTypeConsistency))
                    return permission;

                // cached permission isn't available, get data from server
                var collection = repository.Factory.CreateReportingFolderRolePermissions(null, true);
                if (collection != null)
                {
                    // After a cache miss, the standalone collection is narrowed to the id and its
                    // single member is returned.
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        // constructor
        protected internal ReportingFolderRolePermissions(DataObjectBase parent) : base(parent) { }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingFolderRolePermission;
        }

        internal override ReportingFolderRolePermission CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // The id comes from the string form of the row's id column.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var newItem = this.Repository.Factory.CreateReportingFolderRolePermission(id);
            // Row data is applied only to an object that is not yet valid, and a valid one is
            // returned unchanged.
            if (newItem != null && ! newItem.IsValid)
            {
                newItem.InitObjectData(data, loadingType);
            }

            return newItem;
        }

        public ReportingFolderRolePermission Add()
        {
            // A fresh id is generated, and then the same checks as in Add(ObjectId) apply.
            return Add(ObjectId.NewId());
        }

        public ReportingFolderRolePermission Add(ObjectId id)
        {
            ReportingFolderRolePermission newItem = null;
            if (!this.IsReadOnly)
            {
                var rep = Repository.Factory.CreateReportingFolderRolePermission(id);
                // When the factory gives null or an already valid object, the collection is left
                // unchanged and null is returned.
                if (rep != null && !rep.IsValid)
                {
                    rep.InitNewObject();
                    // With any other parent type, or no parent, the folder stays unset. The
                    // ReportingFolder setter validates the value and calls OnObjectParentChanged.
                    if (ParentObject is ReportingFolder)
                        rep.ReportingFolder = (ReportingFolder)ParentObject;

                    AddMemberToCollection(rep, true);
                    newItem = rep;
                }
            }
            else
            {
                // Read-only collections, such as filtered views, throw here instead of returning
                // null.
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }
            return newItem;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored while the collection is read-only or while a refresh is
            // requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                // we need to create it with existing objectId because
                // otherwise it will create new objectId
                var location = Repository.Factory.CreateReportingFolderRolePermission(id);
                if (location != null && !location.IsValid)
                {
                    location.InitObjectData(notification);
                    // Only an object the factory returns as not yet valid is filled from the
                    // notification and added, so a valid object is not added again.
                    AddMemberToCollection(location, true);
                }
            }
        }

        public ReportingFolderRolePermissionsViewFactory ViewFactory
        {
            get
            {
                // Each access creates a new factory bound to this collection.
                return new ReportingFolderRolePermissionsViewFactory(this);
            }
        }
        public sealed class ReportingFolderRolePermissionsViewFactory : CollectionViewFactory<ReportingFolderRolePermissions, ReportingFolderRolePermission>
        {
            // constructor
            internal ReportingFolderRolePermissionsViewFactory(ReportingFolderRolePermissions collection) : base(collection) { }

            /// <summary>
            /// Creates a read-only view containing items that fulfil the filtering criteria.
            /// </summary>
            public ReportingFolderRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull(nameof(filter), filter);
                ReportingFolderRolePermissions filteredCollection = this.Collection.Repository.Factory.CreateReportingFolderRolePermissions(null, true);
                if (filteredCollection != null)
                {
                    // The view is a standalone collection initialised from the source. The filter
                    // is added in string form to the view's own custom filters, and the view is
                    // then made read-only, so its Add and AddMany throw. If the factory returns
                    // null, null is returned.
                    filteredCollection.Init(this.Collection);
                    filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredCollection.IsReadOnly = true;
                }
                return filteredCollection;
            }
        }

        public ReportingFolderRolePermissionBulk CreateBulk()
        {
            // The parent id is supplied through a delegate, so it is read when the bulk uses it.
            return new ReportingFolderRolePermissionBulk(
                1,
                () => ParentObject.Id);
        }

        public void AddMany(ReportingFolderRolePermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The bulk runs for this object type, and only the rows accepted by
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

        public Bulk.IBulkGeneralLoad<ReportingFolderRolePermissions> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.None,
            ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.Original)
        {
            // The same loader type serves both modes. Only the load type and the interface it is
            // returned through differ.
            return new ReportingFolderRolePermissionsBulkLoadFactory(Bulk.BulkLoadType.General, this, loadingType, returnType);
        }

        public Bulk.IBulkCollectionLoad CreateBulkForCollectionLoading(
            DataLoadingType loadingType = DataLoadingType.None,
            DataReturnType returnType = DataReturnType.Original)
        {
            return new ReportingFolderRolePermissionsBulkLoadFactory(Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Fixes the descriptor and this collection's selection settings at construction, and keeps
        /// the collection so Load knows where to write.
        /// </summary>
        private sealed class ReportingFolderRolePermissionsBulkLoadFactory : Bulk.BulkLoadFactory, Bulk.IBulkGeneralLoad<ReportingFolderRolePermissions>
        {
            private readonly ReportingFolderRolePermissions _collection;

            internal ReportingFolderRolePermissionsBulkLoadFactory(
                Bulk.BulkLoadType bulkLoadType,
                ReportingFolderRolePermissions collection,
                DataLoadingType loadingType,
                DataReturnType returnType) : base(
                    bulkLoadType,
                    collection.Repository,
                    ObjectDescriptors.ReportingFolderRolePermission,
                    collection.SelectionSettings,
                    loadingType,
                    returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load fills the owning collection through its bulk-loading access.
                LoadBulkData(
                    _collection.BulkLoadingCollectionAccess,
                    ObjectDescriptors.ReportingFolderRolePermission.PropertiesOwner);
            }

            public ReportingFolderRolePermissions LoadToCollection()
            {
                // LoadToCollection fills a new standalone collection and returns it, passing the
                // extra true flag only on this path.
                var toCollection = this.Repository.Factory.CreateReportingFolderRolePermissions(null, true);
                LoadBulkData(
                    toCollection.BulkLoadingCollectionAccess,
                    ObjectDescriptors.ReportingFolderRolePermission.PropertiesOwner,
                    true);
                return toCollection;
            }
        }
    }
    #endregion
}
