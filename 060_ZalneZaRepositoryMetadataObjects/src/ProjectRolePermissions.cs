/*
 * Keeps an in-memory collection of ProjectRolePermission objects for a repository. It covers
 * lookup by id through the cache with a query fallback, building members from rows and insert
 * notifications, explicit adds, filtered read-only views, bulk inserts and bulk loads. Instances
 * come from Repository.Factory, and CreateMember, Add and OnObjectAdded leave an already valid
 * instance uninitialised. New members point at the parent when it is a ProjectRole, and bulk rows
 * are keyed to that parent through the IDRole column. Read-only collections, each filtered view
 * among them, throw CollectionIsReadOnlyException from Add and AddMany.
 */
using System.Collections;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System;
using System.Linq;
using ZalneZa.Common.Security;

using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region Collection class

    public class ProjectRolePermissions : DataCollectionBase<ProjectRolePermission>
    {
        #region Private static members

        /// <summary>
        /// Returns a ProjectRolePermission from the repository cache or selects it from the repository.
		/// </summary>
		/// <returns>Returns the object or null if no object with the given ID is found.</returns>
        /// <param name="repository">The containing repository.</param>
        /// <param name="id">The unique object ID.</param>
        /// <param name="checkTypeConsistency">The check type Consistency flag.</param>
        internal static ProjectRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // With a null or empty id, both lookups are skipped and null is returned.
            if(!ObjectId.IsNullOrEmpty(id))
            {
                // first try to get object directly from the cache - it is much faster!
                ProjectRolePermission projectRolePermission;
                // The cache is queried as the repository user for this repository's registration
                // id, so an object that user cannot see is not returned from the cache.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user,id, out projectRolePermission, checkTypeConsistency))
                    return projectRolePermission;

                // if the object is not found in the cache, then load the object using a collection
                var collection = repository.Factory.CreateProjectRolePermissions(null, true);
                if (collection != null)
                {
                    // On a miss, a parentless collection initialised with this single id is asked
                    // for GetOnlyOne; a null collection from the factory yields null.
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        #region Constructors

        protected internal ProjectRolePermissions(DataObjectBase parent) : base(parent)
        {}
        
        #endregion
        
        #region Overrides
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectRolePermission;
        }

        internal override ProjectRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id comes from the string form of the row's id column value.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateProjectRolePermission(id);
            // Row data is applied only to an instance that is not yet valid; an already valid
            // instance, or null, is returned unchanged.
            if ((obj != null) && (!obj.IsValid))
            {
                obj.InitObjectData(data, loadingType);
            }
            return obj;
        }
               
        public ProjectRolePermission Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Gives null and adds nothing when the factory returns null or an already valid instance;
        /// it throws when the collection is read-only.
        /// </summary>
        public ProjectRolePermission Add(ObjectId id)
        {
            ProjectRolePermission result = null;
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateProjectRolePermission(id);
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitNewObject();
                   
                    // The ProjectRole reference is filled only when this collection hangs under a
                    // ProjectRole; under any other parent, it is not assigned here.
                    if(ParentObject is ZalneZa.Repository.Metadata.Objects.ProjectRole)   
                    { 
                     obj.ProjectRole = (ZalneZa.Repository.Metadata.Objects.ProjectRole)ParentObject;
                    }
    
                    
                    AddMemberToCollection(obj);
                    result = obj;
                }
            }
            else
                throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());

            return result;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Nothing happens for read-only collections or while a refresh is requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id is cast directly to ObjectId, so the notification must carry an ObjectId
                // at the id index.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var obj = Repository.Factory.CreateProjectRolePermission(id);
                // Only a new, not yet valid instance is filled from the notification and added,
                // which keeps an already valid object from being added again here.
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj);
                }
            }
        }
        #endregion
        
        #region View & Bulk

        public sealed class ProjectRolePermissionsViewFactory : CollectionViewFactory<ProjectRolePermissions, ProjectRolePermission>
        {
            internal ProjectRolePermissionsViewFactory(ProjectRolePermissions collection)  : base(collection)
            {}

            public ProjectRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter fails validation before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);
                var result = Collection.Repository.Factory.CreateProjectRolePermissions(null, true);
                if (result != null)
                {
                    // The resulting view starts from the source collection, adds the filter's
                    // string form to its custom filters and is marked read-only, so writes to it
                    // throw.
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }

                return result;
            }

        }
        public ProjectRolePermissionsViewFactory ViewFactory
        {
            // A new view factory is created on every access.
            get
            {
                return new ProjectRolePermissionsViewFactory(this);
            }
        }

        public ProjectRolePermissionBulk CreateBulk()
        {
            // The bulk uses the IDRole ordinal, and the parent id is read through a delegate when
            // the bulk invokes it, not when the bulk is created.
            return new ProjectRolePermissionBulk(ObjectDescriptors.ProjectRolePermission.Properties.IDRole.OrdinalIndex, () => ParentObject.Id);
        }

        public void AddMany(ProjectRolePermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The bulk is executed for this object type; returned rows that fail
                // BelongsToCollection are discarded before members are created.
                var executor = Repository.BulkFactory.FromBulkCollection(bulk);
                var attributes = executor.Execute(GetObjectType());
                CreateMembers(attributes.Where(BelongsToCollection));
            }
            else
                throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        public IBulkGeneralLoad<ProjectRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.LoadIds)
        {
            // Shares the factory class with CreateBulkForCollectionLoading and differs only in
            // BulkLoadType General and the interface it returns.
            return new ProjectRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.LoadIds)
        {
            return new ProjectRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ProjectRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectRolePermissions>
        {
            private readonly ProjectRolePermissions _collection;
            /// <summary>
            /// The base loader receives this collection's SelectionSettings, so filters on a view
            /// apply to its bulk loads.
            /// </summary>
            internal ProjectRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            public override void Load()
            {
                // Load targets the collection the factory wraps and passes false as the last
                // argument.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectRolePermission.PropertiesOwner, false);
            }

            public ProjectRolePermissions LoadToCollection()
            {
                // LoadToCollection targets a newly created parentless collection, passes true, and
                // returns it to the caller.
                var result = Repository.Factory.CreateProjectRolePermissions(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectRolePermission.PropertiesOwner, true);
                return result;
            }

        }
        #endregion

    }
    #endregion
}
