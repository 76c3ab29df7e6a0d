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
    /// Represents a collection of <see cref="ApplicationBookingStoreRole"/> objects.
    /// </summary>
    public class ApplicationBookingStoreRoles : DataCollectionBase<ApplicationBookingStoreRole>
    {
        /// <summary>
        /// Resolves one role by id, first from the repository cache if the current user can see it,
        /// then by loading a collection restricted to that id. A null or empty id always yields
        /// null.
        /// </summary>
        internal static ApplicationBookingStoreRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationBookingStoreRole member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // The cache is tried first so a role already loaded is returned as the same
                // instance.
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
                    return member;

                var collection = repository.Factory.CreateApplicationBookingStoreRoles(null, true);
                if (collection != null)
                {
                    // Narrowing the collection to this one id lets GetOnlyOne return at most that
                    // role.
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        /// <summary>
        /// Creates an empty collection <see cref="ApplicationBookingStoreRoles"/>.
        /// </summary>
        protected internal ApplicationBookingStoreRoles(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Name-based access

        /// <summary>
        /// Gets the member with the specified name. Names are compared case-insensitively.
        /// </summary>
        /// <param name="memberName">The name of the member.</param>
        /// <returns><see cref="ApplicationBookingStoreRole"/> object, or null when no such member exists and the repository indexer does not throw.</returns>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">Thrown when no such member exists and the repository indexer throws.</exception>
        public ApplicationBookingStoreRole this[string memberName]
        {
            get
            {
                // Whether a missing name throws or yields null depends on the repository-wide
                // IndexerThrowsException flag, not on this collection.
                ApplicationBookingStoreRole member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                return member;
            }
        }

        /// <summary>
        /// Determines whether the collection contains a member with the specified name.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        /// <returns>True if such member exists; otherwise false.</returns>
        public bool ContainsName(string name)
        {
            // Both this method and TryGet do a linear scan over the members, so each call costs
            // time in proportion to the collection size.
            return Name(name) != null;
        }

        /// <summary>
        /// Gets the member with the specified name.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        /// <param name="item">The found member, or null.</param>
        /// <returns>True if such member exists; otherwise false.</returns>
        public bool TryGet(string name, out ApplicationBookingStoreRole item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Gets the member with the specified name.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        /// <returns><see cref="ApplicationBookingStoreRole"/> object, or null when no such member exists.</returns>
        public ApplicationBookingStoreRole TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Returns the first role whose name matches ignoring case, so if two names differ only by
        /// case, the one enumerated first wins. A null name, and members with a null name, never
        /// match.
        /// </summary>
        private ApplicationBookingStoreRole Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (ApplicationBookingStoreRole member in this)
            {
                // Both sides are upper-cased with the current culture before comparing, so "admin"
                // and "ADMIN" match; the result can vary with the thread culture.
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    return member;
            }

            return null;
        }

        #endregion

        #region Overriden methods from base

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationBookingStoreRole;
        }

        /// <summary>
        /// Builds a role from a loaded data row; data is applied only to an instance the factory
        /// returns as not yet valid.
        /// </summary>
        internal override ApplicationBookingStoreRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ApplicationBookingStoreRole member = Repository.Factory.CreateApplicationBookingStoreRole(id);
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
        /// <returns><see cref="ApplicationBookingStoreRole"/> object.</returns>
        public ApplicationBookingStoreRole Add()
        {
            return Add(ObjectId.NewId());
        }
        
        /// <summary>Creates a new member which belongs to this collection.
        /// If other collection wants to contain such member as well, this must be explicitly added to it.
        /// Changes will be automatically saved when user calls <see cref="ZalneZa.Repository.Contracts.Infrastructure.IRepository.Update(DataObjectBase)"/> method.
        /// </summary>
        /// <param name="id">Member <see cref="ObjectId"/>.</param>
        /// <returns><see cref="ApplicationBookingStoreRole"/> object.</returns>
        public ApplicationBookingStoreRole Add(ObjectId id)
        {
            // Stays null when the factory returns nothing or returns an already valid instance;
            // callers must allow for a null result.
            ApplicationBookingStoreRole member = null;

            // A read-only collection, such as a filtered view, throws here instead of returning
            // null.
            if (!IsReadOnly)
            {
                ApplicationBookingStoreRole newMember = Repository.Factory.CreateApplicationBookingStoreRole(id);
                if (newMember != null && (!newMember.IsValid))
                {
                    newMember.InitNewObject();
                    // The owning booking store is set only when the parent is one, so the new role
                    // points back to its store.
                    if (ParentObject is ApplicationBookingStore)
                        newMember.ApplicationBookingStore = (ApplicationBookingStore)ParentObject;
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
        /// Adds a role announced by an insert notification, unless the collection is read-only or a
        /// refresh is already pending.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ApplicationBookingStoreRole member = Repository.Factory.CreateApplicationBookingStoreRole(id);
                // Only an instance that is not yet valid is filled and added, so a duplicate
                // notification adds nothing.
                if (member != null && (!member.IsValid))
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member);
                }
            }
        }

        #endregion

        #region Collection views

        /// <summary>
        ///  Provides the ability to create different filtered sets of "ApplicationBookingStoreRole" collection members to present them to the users.
        /// </summary>
        /// <seealso cref="CollectionViewFactory{TCollection,TMember}"/>
        public ApplicationBookingStoreRolesViewFactory ViewFactory
        {
            get
            {
                return new ApplicationBookingStoreRolesViewFactory(this);
            }
        }

        /// <summary>
        ///  Provides a view which only includes ApplicationBookingStoreRole objects available to the current user.
        /// </summary>
        public sealed class ApplicationBookingStoreRolesViewFactory : CollectionViewFactory<ApplicationBookingStoreRoles, ApplicationBookingStoreRole>
        {
            internal ApplicationBookingStoreRolesViewFactory(ApplicationBookingStoreRoles collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Returns all non-removed ApplicationBookingStoreRole objects which fulfill the <see cref="SelectionFilter"/> passed as an argument.
            /// </summary>
            /// <param name="filter">The filter which is used to limit the number of objects returned by the collection.</param>
            /// <returns>The view containing the filtered subset of ApplicationBookingStoreRole objects.</returns>
            public ApplicationBookingStoreRoles CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // The view inherits this collection's selection, adds the filter's text and
                // becomes read-only.
                ApplicationBookingStoreRoles filteredCollection = Collection.Repository.Factory.CreateApplicationBookingStoreRoles(null, true);
                if (filteredCollection != null)
                {
                    filteredCollection.Init(Collection);
                    filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredCollection.IsReadOnly = true;
                }
                return filteredCollection;
            }
        }

        #endregion

        #region Bulk-creation

        /// <summary>
        /// Creates an instance of <see cref="ApplicationBookingStoreRoleBulk"/> object which allows adding large number of ApplicationBookingStoreRole members in one server request.
        /// </summary>
        /// <returns><see cref="ApplicationBookingStoreRoleBulk"/> object.</returns>
        public ApplicationBookingStoreRoleBulk CreateBulk()
        {
            // The parent id is read through the callback when the bulk runs, not when it is
            // created.
            return new ApplicationBookingStoreRoleBulk(1, () =>
                {
                    return this.ParentObject.Id;
                }
                );
        }

        /// <summary>
        /// Adds many ApplicationBookingStoreRole members in one server request.
        /// </summary>
        /// <param name="bulk">The bulk that contains information about members to add.</param>
        public void AddMany(ApplicationBookingStoreRoleBulk bulk)
        {
            if (!IsReadOnly)
            {
                // Runs the queued rows in one server request and keeps only the resulting rows
                // that belong to this collection.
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
        public IBulkGeneralLoad<ApplicationBookingStoreRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.FetchOptimized, DataReturnType returnType = DataReturnType.Data)
        {
            return new ApplicationBookingStoreRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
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
            return new ApplicationBookingStoreRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ApplicationBookingStoreRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStoreRoles>
        {
            private readonly ApplicationBookingStoreRoles _collection;

            internal ApplicationBookingStoreRolesBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStoreRoles collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, collection.GetObjectType(), collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Fills this collection in place; LoadToCollection instead fills a new collection.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRole.PropertiesOwner, false);
            }

            public ApplicationBookingStoreRoles LoadToCollection()
            {
                var collection = Repository.Factory.CreateApplicationBookingStoreRoles(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRole.PropertiesOwner, true);
                return collection;
            }
        }

        #endregion
    }
}
