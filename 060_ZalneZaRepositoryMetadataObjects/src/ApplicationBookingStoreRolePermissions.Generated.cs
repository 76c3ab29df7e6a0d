using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;


using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="ApplicationBookingStoreRolePermission"/> objects.
    /// </summary>
    public class ApplicationBookingStoreRolePermissions : DataCollectionBase<ApplicationBookingStoreRolePermission>
    {
        /// <summary>
        /// Resolves one member by id, first from the repository cache if the current user can see
        /// it, then by loading a collection restricted to that id. A null or empty id always yields
        /// null without touching the cache or the server.
        /// </summary>
        internal static ApplicationBookingStoreRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationBookingStoreRolePermission member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // The cache is tried first so a member already loaded is returned as the same
                // instance rather than fetched again.
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
                    return member;

                // The factory may return null, in which case the method falls through and returns
                // null.
                var collection = repository.Factory.CreateApplicationBookingStoreRolePermissions(null, true);
                if (collection != null)
                {
                    // Narrowing the new collection to this single id means GetOnlyOne can return
                    // at most the one matching member.
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        /// <summary>
        /// Creates an empty collection <see cref="ApplicationBookingStoreRolePermissions"/>.
        /// </summary>
        protected internal ApplicationBookingStoreRolePermissions(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Overriden methods from base

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationBookingStoreRolePermission;
        }

        /// <summary>
        /// Builds a member from a loaded data row whose id column is read by the descriptor's id
        /// index. Data is applied only when the factory hands back an instance that is not yet
        /// valid, so an instance already holding data keeps it.
        /// </summary>
        internal override ApplicationBookingStoreRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ApplicationBookingStoreRolePermission member = Repository.Factory.CreateApplicationBookingStoreRolePermission(id);
            if (member != null && (!member.IsValid))
                member.InitObjectData(data, loadingType);
            return member;
        }

        #endregion

        #region Collection-specific methods

        /// <summary>Creates a new member which belongs to this collection.
        /// If other collection wants to contain such member as well, this must be explicitly added to it.
        /// Changes will be automatically saved when user calls <see cref="ZalneZa.Repository.Contracts.Infrastructure.IRepository.Update(DataObjectBase)"/> method.
        /// </summary>
        /// <returns><see cref="ApplicationBookingStoreRolePermission"/> object.</returns>
        public ApplicationBookingStoreRolePermission Add()
        {
            return Add(ObjectId.NewId());
        }
        
        /// <summary>Creates a new member which belongs to this collection.
        /// If other collection wants to contain such member as well, this must be explicitly added to it.
        /// Changes will be automatically saved when user calls <see cref="ZalneZa.Repository.Contracts.Infrastructure.IRepository.Update(DataObjectBase)"/> method.
        /// </summary>
        /// <param name="id">Member <see cref="ObjectId"/>.</param>
        /// <returns><see cref="ApplicationBookingStoreRolePermission"/> object.</returns>
        public ApplicationBookingStoreRolePermission Add(ObjectId id)
        {
            // Stays null when the factory returns nothing or returns an instance that is already
            // valid; callers must allow for a null result.
            ApplicationBookingStoreRolePermission member = null;

            // A read-only collection, such as a filtered view, rejects Add with an exception
            // instead of returning null.
            if (!IsReadOnly)
            {
                ApplicationBookingStoreRolePermission newMember = Repository.Factory.CreateApplicationBookingStoreRolePermission(id);
                if (newMember != null && (!newMember.IsValid))
                {
                    newMember.InitNewObject();
                    // The parent role is set only when this collection hangs off a role, so that
                    // the new permission points back to its owner before it joins the collection.
                    if (ParentObject is ApplicationBookingStoreRole)
                        newMember.ApplicationBookingStoreRole = (ApplicationBookingStoreRole)ParentObject;
                    AddMemberToCollection(newMember);
                    member = newMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }

        /// <summary>
        /// Adds a member announced by a server insert notification. It is skipped while the
        /// collection is read-only or already waiting for a refresh, since a refresh reloads the
        /// members anyway.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ApplicationBookingStoreRolePermission member = Repository.Factory.CreateApplicationBookingStoreRolePermission(id);
                if (member != null && (!member.IsValid))
                {
                    // Only an instance that is not yet valid is filled and added, so a repeated
                    // notification for an id already present adds nothing.
                    member.InitObjectData(notification);
                    AddMemberToCollection(member);
                }
            }
        }

        #endregion

        #region Collection views

        /// <summary>
        ///  Provides the ability to create different filtered sets of "ApplicationBookingStoreRolePermission" collection members to present them to the users.
        /// </summary>
        /// <seealso cref="CollectionViewFactory{TCollection,TMember}"/>
        public ApplicationBookingStoreRolePermissionsViewFactory ViewFactory
        {
            // Returns a new view factory on every access; the factory holds only a reference to
            // this collection.
            get
            {
                return new ApplicationBookingStoreRolePermissionsViewFactory(this);
            }
        }

        /// <summary>
        ///  Provides a view which only includes ApplicationBookingStoreRolePermission objects available to the current user.
        /// </summary>
        public sealed class ApplicationBookingStoreRolePermissionsViewFactory : CollectionViewFactory<ApplicationBookingStoreRolePermissions, ApplicationBookingStoreRolePermission>
        {
            internal ApplicationBookingStoreRolePermissionsViewFactory(ApplicationBookingStoreRolePermissions collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Returns all non-removed ApplicationBookingStoreRolePermission objects which fulfill the <see cref="SelectionFilter"/> passed as an argument.
            /// </summary>
            /// <param name="filter">The filter which is used to limit the number of objects returned by the collection.</param>
            /// <returns>The view containing the filtered subset of ApplicationBookingStoreRolePermission objects.</returns>
            public ApplicationBookingStoreRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // Builds a view that inherits this collection's selection and narrows it with the
                // filter's text. The view is read-only, so Add and AddMany on it throw.
                ArgumentValidator.IsNotNull("filter", filter);

                ApplicationBookingStoreRolePermissions filteredCollection = Collection.Repository.Factory.CreateApplicationBookingStoreRolePermissions(null, true);
                if (filteredCollection != null)
                {
                    filteredCollection.Init(Collection);
                    // The filter is stored as text in the view's custom filters, so only what its
                    // ToString emits takes effect.
                    filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredCollection.IsReadOnly = true;
                }
                return filteredCollection;
            }
        }

        #endregion

        #region Bulk-creation

        /// <summary>
        /// Creates an instance of <see cref="ApplicationBookingStoreRolePermissionBulk"/> object which allows adding large number of ApplicationBookingStoreRolePermission members in one server request.
        /// </summary>
        /// <returns><see cref="ApplicationBookingStoreRolePermissionBulk"/> object.</returns>
        public ApplicationBookingStoreRolePermissionBulk CreateBulk()
        {
            // The parent id is captured as a callback rather than a value, so it is read when the
            // bulk runs and not when the bulk is created.
            return new ApplicationBookingStoreRolePermissionBulk(1, () =>
                {
                    return this.ParentObject.Id;
                }
                );
        }

        /// <summary>
        /// Adds many ApplicationBookingStoreRolePermission members in one server request.
        /// </summary>
        /// <param name="bulk">The bulk that contains information about members to add.</param>
        public void AddMany(ApplicationBookingStoreRolePermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                // Runs all queued rows in one server request. Only rows that belong to this
                // collection are turned into members here; any other rows returned are left out.
                GeneralBulk bulkProcessor = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> res = bulkProcessor.Execute(GetObjectType());
                CreateMembers(res.Where<ArrayList>(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #endregion

        #region Bulk load

        /// <summary>
        /// <para>Recommended for Common Users only.</para>
        /// Creates an object that is used for performance optimized retrieval of binary properties (like images) for the collection members.
        /// </summary>
        /// <remarks>The objects collection is loaded upfront (faster retrieval) using full database transaction isolation. The binary data are retrieved lazily (ondemand, no query optimization, resource usage optimizations).</remarks>
        /// <param name="loadingType">The type of the data loading.</param>
        /// <param name="returnType">The result of the load operation.</param>
        /// <returns>Object used for bulk binary properties retrieval.</returns>
        public IBulkGeneralLoad<ApplicationBookingStoreRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.FetchOptimized, DataReturnType returnType = DataReturnType.Data)
        {
            // Both bulk-load entry points share one factory class and differ only in the
            // BulkLoadType they pass.
            return new ApplicationBookingStoreRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// <para>Recommended for Administrator only.</para>
        /// Creates an object that is used for performance optimized collection loading from database.
        /// </summary>
        /// <remarks>The objects collection is loaded upfront (faster retrieval) using full database transaction isolation. The binary data are retrieved lazily (ondemand, no query optimization, resource usage optimizations).</remarks>
        /// <param name="loadingType">The type of the data loading.</param>
        /// <param name="returnType">The result of the load operation.</param>
        /// <returns>Object used for bulk binary properties retrieval.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.FetchOptimized, DataReturnType returnType = DataReturnType.Data)
        {
            return new ApplicationBookingStoreRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ApplicationBookingStoreRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStoreRolePermissions>
        {
            private readonly ApplicationBookingStoreRolePermissions _collection;

            internal ApplicationBookingStoreRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStoreRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, collection.GetObjectType(), collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads bulk data into this collection in place; the false flag is the only difference
            /// from LoadToCollection.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRolePermission.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads the same selection into a new collection from the factory and leaves the
            /// source collection untouched.
            /// </summary>
            public ApplicationBookingStoreRolePermissions LoadToCollection()
            {
                var collection = Repository.Factory.CreateApplicationBookingStoreRolePermissions(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRolePermission.PropertiesOwner, true);
                return collection;
            }
        }

        #endregion
    }
}
