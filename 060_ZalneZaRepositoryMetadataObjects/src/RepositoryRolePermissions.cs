/*
 * Manages the permission objects of a repository role, built from data rows, insert notifications,
 * single adds and bulk runs. GetOrSelect finds one permission by id. It first asks the cache, as
 * seen by the repository user, and otherwise selects a one-item collection for that id. Every path
 * that makes a member gets the instance from the repository factory and fills it only while that
 * instance is not yet valid. Add and AddMany throw on a read-only collection, which every filtered
 * view made here is. Add links the new permission to its role when the parent is a role.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using PostSharp;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class RepositoryRolePermissions : DataCollectionBase<RepositoryRolePermission>
    {
        /// <summary>
        /// Gets or select RepositoryRolePermission by id
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="id"></param>
        /// <param name="checkTypeConsistency">if true</param>
        /// <returns></returns>
        internal static RepositoryRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the selection and yields null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                RepositoryRolePermission item;
                // The cache is queried for the repository user bound to this repository's
                // registration. An object that user cannot see is not taken from the cache, and
                // the selection below runs instead.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
                {
                    // found
                    return item;
                }

                // Create
                var newCollection = repository.Factory.CreateRepositoryRolePermissions(null, true);

                // Init and select only one
                if (newCollection != null)
                {
                    // On a cache miss a new parentless collection is set up to select by this id,
                    // and GetOnlyOne yields its single result. If the factory gives no collection,
                    // the method ends with null.
                    newCollection.Init(id);
                    return newCollection.GetOnlyOne();
                }
            }

            // Not found
            return null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        protected internal RepositoryRolePermissions(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.RepositoryRolePermission;
        }

        internal override RepositoryRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is taken from the row at the id property's index and rebuilt from its string
            // form.
            ObjectId id = new ObjectId(data[(int)ObjectProperties.IdProperty.Index].ToString());
            var item = Repository.Factory.CreateRepositoryRolePermission(id);
            // Only an instance that is not yet valid receives the row. An instance that already
            // holds data is returned unchanged and the row is ignored.
            if (item != null && item.IsValid == false)
            {
                item.InitObjectData(data, loadingType);
            }

            return item;
        }

        /// <summary>
        /// Add new item to collection
        /// </summary>
        public RepositoryRolePermission Add()
        {
            // Each call mints a fresh id, so repeated calls add distinct permissions.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add new item to collection
        /// </summary>
        /// <param name="id"></param>
        public RepositoryRolePermission Add(ObjectId id)
        {
            RepositoryRolePermission item = null;
            // A read-only collection, such as a filtered view, throws instead of adding.
            if (!IsReadOnly)
            {
                item = Repository.Factory.CreateRepositoryRolePermission(id);
                // If the factory gives null or an instance that is already valid, nothing is added
                // and that value is returned as it is.
                if (item != null && item.IsValid == false)
                {
                    item.InitNewObject();

                    // The new permission is tied to its owning role only when this collection's
                    // parent is a RepositoryRole. Under any other parent the link stays unset.
                    if (ParentObject is RepositoryRole)
                    {
                        item.RepositoryRole = (RepositoryRole)ParentObject;
                    }

                    this.AddMemberToCollection(item, true);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
            return item;
        }


        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Insert notifications are ignored on a read-only collection and while a refresh has
            // been requested.
            if (!IsReadOnly && IsRefreshRequested == false)
            {
                // Unlike CreateMember, this casts the id cell directly, so the notification must
                // already carry an ObjectId there.
                ObjectId id = (ObjectId)notification.Data[(int)ObjectProperties.IdProperty.Index];

                RepositoryRolePermission item = Repository.Factory.CreateRepositoryRolePermission(id);
                if (item != null && item.IsValid == false)
                {
                    item.InitObjectData(notification);
                    this.AddMemberToCollection(item, true);
                }
            }
        }


        /// <summary>
        /// Get factory to create filtered views
        /// </summary>
        public RepositoryRolePermissionsViewFactory ViewFactory
        {
            get
            {
                // Each access builds a new factory around this collection.
                return new RepositoryRolePermissionsViewFactory(this);
            }
        }

        #region View Factory
        /// <summary>
        /// Used for filtered view creation
        /// </summary>
        public sealed class RepositoryRolePermissionsViewFactory : CollectionViewFactory<RepositoryRolePermissions, RepositoryRolePermission>
        {
            internal RepositoryRolePermissionsViewFactory(RepositoryRolePermissions collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates filtered view
            /// </summary>
            /// <param name="filter">filter object</param>
            /// <returns>filtered view</returns>
            public RepositoryRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter fails here, before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                RepositoryRolePermissions newCollection = Collection.Repository.Factory.CreateRepositoryRolePermissions(null, true);

                if (newCollection != null)
                {
                    // The view is a new parentless collection set up from the source collection,
                    // with the filter's string form added to its custom filters. Marking it
                    // read-only makes Add and AddMany throw on it.
                    newCollection.Init(Collection);
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());

                    newCollection.IsReadOnly = true;
                }

                return newCollection;
            }
        }
        #endregion

        /// <summary>
        /// Adds new bulk object
        /// </summary>
        public RepositoryRolePermissionBulk CreateBulk()
        {
            // The parent id reaches the bulk through a delegate. It is therefore read when the
            // bulk calls it, not when the bulk is created.
            return new RepositoryRolePermissionBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds many objects to bulk 
        /// </summary>
        public void AddMany(RepositoryRolePermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The typed bulk becomes a general bulk that runs for the permission type.
                // Returned rows that do not belong to this collection are dropped before members
                // are built with full loading.
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                List<ArrayList> data = generalBulk.Execute(GetObjectType());

                CreateMembers(data.Where(BelongsToCollection), DataLoadingType.Full);
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }

        /// <summary>
        /// Creates bulk load stored procedure
        /// </summary>
        public IBulkGeneralLoad<RepositoryRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Collection)
        {
            // Both bulk-load methods build the same factory with this collection's selection
            // settings and differ only in the bulk load type they pass.
            return new RepositoryRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load stored procedure for loading objects to collection
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Collection)
        {
            return new RepositoryRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #region Bulk load factory

        /// <summary>
        /// Loader behind both bulk-load methods. It keeps the source collection so that Load can
        /// fill it in place.
        /// </summary>
        private sealed class RepositoryRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<RepositoryRolePermissions>
        {
            private readonly RepositoryRolePermissions _collection;

            internal RepositoryRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, RepositoryRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.RepositoryRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load writes into the source collection through its bulk-loading access, passing
                // false as the last flag.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.RepositoryRolePermission.PropertiesOwner, false);
            }

            public RepositoryRolePermissions LoadToCollection()
            {
                // LoadToCollection instead fills a freshly made parentless collection, passing
                // true, and returns that new collection.
                var collection = this.Repository.Factory.CreateRepositoryRolePermissions(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.RepositoryRolePermission.PropertiesOwner, true);

                return collection;
            }

        }

        #endregion
    }
}
