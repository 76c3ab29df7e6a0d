namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.View;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Exceptions;

    /// <summary>Represents a SsoCustomGroupRole collection object used to query and create SsoCustomGroupRole objects of the metadata repository.
	/// <para/>Represents the sso custom group role relation</summary>
	public class SsoCustomGroupRoles : DataCollectionBase<SsoCustomGroupRole>
    {
        /// <summary>
        /// Returns the cached object when the current repository user can see it, and only
        /// otherwise queries the database for the single object with this id. A null or empty id
        /// returns null without touching the cache or the database.
        /// </summary>
        internal static SsoCustomGroupRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoCustomGroupRole objectFromCache;
                // Visibility in the cache is checked per repository user, so the same id can be a
                // hit for one user and still need a database query for another.
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out objectFromCache, checkTypeConsistency))
                {
                    return objectFromCache;
                }

                // This is a standalone collection with no parent, so the query is limited only by
                // the id given to Init.
                SsoCustomGroupRoles collection = repository.Factory.CreateSsoCustomGroupRoles(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    // GetOnlyOne returns the single object selected by the id.
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>Initializes a new instance of <see cref="SsoCustomGroupRoles" /> class.</summary>
        /// <param name="parent">The owner object of the contents of the collection.</param>
        protected internal SsoCustomGroupRoles(DataObjectBase parent) : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SsoCustomGroupRole;
        }

        /// <summary>
        /// Builds a member from one row of loaded data, where the id is read from its fixed column
        /// index.
        /// </summary>
        internal override SsoCustomGroupRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            SsoCustomGroupRole member = Repository.Factory.CreateSsoCustomGroupRole(id);

            // A member that is already valid is returned as it is, without being overwritten by
            // this row.
            if ((member != null) && (member.IsValid == false))
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>Adds a new SsoCustomGroupRole object to the database.</summary>
        /// <returns>One added instance of <see cref="SsoCustomGroupRole" />.</returns>
        public SsoCustomGroupRole Add() { return Add(ObjectId.NewId()); }

        /// <summary>Adds a new SsoCustomGroupRole object to the database.</summary>
        /// <param name="id">The ID defined for the new object added to the collection.</param>
        /// <returns>One added instance of <see cref="SsoCustomGroupRole" />.</returns>
        public SsoCustomGroupRole Add(ObjectId id)
        {
            // Stays null when the factory returns no member or an already valid one, so callers
            // must allow for a null result.
            SsoCustomGroupRole objectAdded = null;

            if (IsReadOnly == false)
            {
                SsoCustomGroupRole member = Repository.Factory.CreateSsoCustomGroupRole(id);

                if ((member != null) && (member.IsValid == false))
                {
                    // InitNewObject runs before any parent links are set, so those links are not
                    // overwritten by the new object's initial data.
                    member.InitNewObject();

                    // When the collection belongs to a group or a role, the new relation is bound
                    // to that owner. A collection with no parent leaves both links for the caller
                    // to set.
                    if (ParentObject is SsoCustomGroup)
                    {
                        member.SsoCustomGroup = (SsoCustomGroup)ParentObject;
                    }

                    if (ParentObject is SsoRole)
                    {
                        member.SsoRole = (SsoRole)ParentObject;
                    }

                    // The member is added to the collection before it is returned.
                    AddMemberToCollection(member, true);
                    objectAdded = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return objectAdded;
        }

        /// <summary>
        /// Adds an object inserted elsewhere to this collection. Read-only views and collections
        /// waiting for a refresh ignore the notification, since a refresh reloads them anyway.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if ((IsReadOnly == false) && (IsRefreshRequested == false))
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                SsoCustomGroupRole member = Repository.Factory.CreateSsoCustomGroupRole(id);

                // Objects that are already valid are skipped, so a repeated notification does not
                // add the same member twice.
                if ((member != null) && (member.IsValid == false))
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        /// <summary>Gets the ViewFactory class of this collection.</summary>
        /// <value>The ViewFactory class of this collection.</value>
        public SsoCustomGroupRolesViewFactory ViewFactory { get { return new SsoCustomGroupRolesViewFactory(this); } }

        /// <summary>Creates an instance of the bulk-loader of SsoCustomGroupRole objects used to add a group of SsoCustomGroupRole 
		/// objects that can share the same data values to the database.</summary>
        /// <returns>An instance of the bulk-loader of SsoCustomGroupRole objects.</returns>
        public SsoCustomGroupRoleBulk CreateBulk()
        {
            // The bulk is created with -1 and null, so it is not tied to this collection or its
            // parent.
            return new SsoCustomGroupRoleBulk(-1, null);
        }

        /// <summary>Adds a set of SsoCustomGroupRole objects to the database.</summary>
        /// <param name="bulk">The bulk-loader containing the SsoCustomGroupRole objects to add to the database.</param>
        public void AddMany(SsoCustomGroupRoleBulk bulk)
        {
            if (IsReadOnly == false)
            {
                // Rows added by the bulk are kept in memory only if they match this collection's
                // selection. Rows that do not match are still written to the database.
                GeneralBulk fromBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> addedObjectsData = fromBulk.Execute(GetObjectType());

                CreateMembers(addedObjectsData.Where(BelongsToCollection), DataLoadingType.None);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>Creates an instance of the general bulk-loader of SsoCustomGroupRoles objects used to load a 
		/// SsoCustomGroupRoles collection from the database.</summary>
        /// <param name="loadingType">Allows determining the loading type of some specific values. 
		/// For LargeBinaryLarge values ​​(SourceCode and Binary), they will be loaded only if Direct type is used. 
		/// Stream type loads an empty stream. Default type is Direct.</param>
        /// <param name="returnType">Indicates if the result should be returned or not. Used to improve the performance 
		/// when the method is used to load relationships or just to get some counter. Default value is Full_Info.</param>
        /// <returns>A bulk-loader instance that must be used to load SsoCustomGroupRoles objects.</returns>
        public IBulkGeneralLoad<SsoCustomGroupRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.Full_Info)
        {
            // General loading fills a new collection through LoadToCollection, while ForLoading
            // reloads this collection through Load. Both use this collection's selection settings.
            return new SsoCustomGroupRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>Creates an instance of the bulk-loader of SsoCustomGroupRoles objects used to load the 
		/// current collection from the database.</summary>
		/// <param name="loadingType">Allows determining the loading type of some specific values. 
		/// For LargeBinaryLarge values ​​(SourceCode and Binary), they will be loaded only if Direct type is used. 
		/// Stream type loads an empty stream. Default type is Direct.</param>
        /// <param name="returnType">Indicates if the result should be returned or not. Used to improve the performance 
		/// when the method is used to load relationships or just to get some counter. Default value is Full_Info.</param>
        /// <returns>A bulk-loader instance that must be used to reload the collection.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.Full_Info)
        {
            return new SsoCustomGroupRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>Represents the SsoCustomGroupRoles view factory of collections of <see cref="ZalneZa.Repository.Metadata.Objects.SsoCustomGroupRole" /> objects of the metadata repository.</summary>
        public sealed class SsoCustomGroupRolesViewFactory : CollectionViewFactory<SsoCustomGroupRoles, SsoCustomGroupRole>
        {
            internal SsoCustomGroupRolesViewFactory(SsoCustomGroupRoles collection) : base(collection)
            {
            }

            /// <summary>Creates a view of the <see cref="ZalneZa.Repository.Metadata.Objects.SsoCustomGroupRole" /> collection based on a filter.</summary>
            /// <param name="filter">A filter instance built through the <see cref="ZalneZa.Repository.Metadata.PredicateBuilder" />.</param>
            /// <returns>A filtered collection preserving references to the utility methods of <see cref="ZalneZa.Repository.Metadata.Objects.SsoCustomGroupRole" />.</returns>
            public SsoCustomGroupRoles CreateFilteredView(SelectionFilter filter)
            {
                // Throws when the filter is null, before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                SsoCustomGroupRoles collection = Collection.Repository.Factory.CreateSsoCustomGroupRoles(null, true);
                if (collection != null)
                {
                    // The view copies the source collection's settings before the filter is added,
                    // so the filter narrows the source selection and does not replace it.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is marked read-only, so Add and AddMany on it throw and insert
                    // notifications are ignored.
                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }

        private sealed class SsoCustomGroupRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoCustomGroupRoles>
        {
            private readonly SsoCustomGroupRoles _collection;

            internal SsoCustomGroupRolesBulkLoadFactory(BulkLoadType bulkLoadType, SsoCustomGroupRoles collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoCustomGroupRole, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into the existing collection. The last argument is false here and true in
                // LoadToCollection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomGroupRole.PropertiesOwner, false);
            }

            public SsoCustomGroupRoles LoadToCollection()
            {
                // Always returns a new parentless collection, which stays independent of the
                // collection that created this factory.
                SsoCustomGroupRoles collection = Repository.Factory.CreateSsoCustomGroupRoles(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomGroupRole.PropertiesOwner, true);

                return collection;
            }
        }
    }
}
