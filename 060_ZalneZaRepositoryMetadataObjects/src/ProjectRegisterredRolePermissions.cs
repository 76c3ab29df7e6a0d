/*
 * Keeps an in-memory collection of ProjectRegisterredRolePermission objects for a repository. It
 * loads members from data rows, creates new ones, reacts to insert notifications, builds filtered
 * read-only views, and runs bulk inserts and bulk loads. Every object comes from
 * Repository.Factory, which may hand back an instance that is already valid; CreateMember, Add and
 * OnObjectAdded initialise an instance only when it is not yet valid. New members are linked to
 * the parent when the parent is a ProjectRolePermission, and bulk rows are keyed to the parent
 * through the IDRolePerm column. Read-only collections, which include every filtered view, reject
 * Add and AddMany with CollectionIsReadOnlyException.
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

    public class ProjectRegisterredRolePermissions : DataCollectionBase<ProjectRegisterredRolePermission>
    {
        #region Private static members

        /// <summary>
        /// Returns a ProjectRegisterredRolePermission from the repository cache or selects it from the repository.
		/// </summary>
		/// <returns>Returns the object or null if no object with the given ID is found.</returns>
        /// <param name="repository">The containing repository.</param>
        /// <param name="id">The unique object ID.</param>
        /// <param name="checkTypeConsistency">The check type Consistency flag.</param>
        internal static ProjectRegisterredRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the query and falls through to return
            // null.
            if(!ObjectId.IsNullOrEmpty(id))
            {
                // first try to get object directly from the cache - it is much faster!
                ProjectRegisterredRolePermission projectRegisterredRolePermission;
                // The cache lookup is made for the repository user resolved from this repository's
                // registration id, so whether a cached object is returned depends on what that
                // user can see; checkTypeConsistency is passed straight through.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user,id, out projectRegisterredRolePermission, checkTypeConsistency))
                    return projectRegisterredRolePermission;

                // if the object is not found in the cache, then load the object using a collection
                var collection = repository.Factory.CreateProjectRegisterredRolePermissions(null, true);
                if (collection != null)
                {
                    // On a cache miss, a new collection with no parent is initialised with just
                    // this id, and the result of GetOnlyOne is returned; if the factory returns no
                    // collection, the method returns null.
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        #region Constructors

        protected internal ProjectRegisterredRolePermissions(DataObjectBase parent) : base(parent)
        {}
        
        #endregion
        
        #region Overrides
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectRegisterredRolePermission;
        }

        internal override ProjectRegisterredRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is parsed from the string form of the value in the row's id column.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateProjectRegisterredRolePermission(id);
            // Only an instance that is not yet valid receives the row data, so an already valid
            // object keeps its state but is still returned; a null from the factory is returned as
            // null.
            if ((obj != null) && (!obj.IsValid))
            {
                obj.InitObjectData(data, loadingType);
            }
            return obj;
        }
               
        public ProjectRegisterredRolePermission Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Returns null and adds nothing when the factory gives null or an already valid object for
        /// the id; it throws CollectionIsReadOnlyException when the collection is read-only.
        /// </summary>
        public ProjectRegisterredRolePermission Add(ObjectId id)
        {
            ProjectRegisterredRolePermission result = null;
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateProjectRegisterredRolePermission(id);
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitNewObject();
                   
                    // The parent link is set only when this collection's parent is a
                    // ProjectRolePermission; under any other parent, the new member is added
                    // without that reference.
                    if(ParentObject is ZalneZa.Repository.Metadata.Objects.ProjectRolePermission)   
                    { 
                     obj.ProjectRolePermission = (ZalneZa.Repository.Metadata.Objects.ProjectRolePermission)ParentObject;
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
            // Notifications are ignored on read-only collections, which includes filtered views,
            // and while a refresh is requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Unlike CreateMember, this takes the id by a direct cast, so the notification
                // data must hold an ObjectId at the id index or the cast throws.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var obj = Repository.Factory.CreateProjectRegisterredRolePermission(id);
                // An object that is already valid is neither initialised from the notification nor
                // added again.
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj);
                }
            }
        }
        #endregion
        
        #region View & Bulk

        public sealed class ProjectRegisterredRolePermissionsViewFactory : CollectionViewFactory<ProjectRegisterredRolePermissions, ProjectRegisterredRolePermission>
        {
            internal ProjectRegisterredRolePermissionsViewFactory(ProjectRegisterredRolePermissions collection)  : base(collection)
            {}

            public ProjectRegisterredRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);
                var result = Collection.Repository.Factory.CreateProjectRegisterredRolePermissions(null, true);
                if (result != null)
                {
                    // The view is a new parentless collection initialised from the source
                    // collection, with the filter's string form appended to its custom filters;
                    // IsReadOnly is then set, so Add and AddMany on the view throw.
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }

                return result;
            }

        }
        public ProjectRegisterredRolePermissionsViewFactory ViewFactory
        {
            // Each read builds a new factory bound to this collection.
            get
            {
                return new ProjectRegisterredRolePermissionsViewFactory(this);
            }
        }

        public ProjectRegisterredRolePermissionBulk CreateBulk()
        {
            // The bulk receives the ordinal of the IDRolePerm column and a delegate that reads
            // ParentObject.Id when it is invoked, not when the bulk is created.
            return new ProjectRegisterredRolePermissionBulk(ObjectDescriptors.ProjectRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex, () => ParentObject.Id);
        }

        public void AddMany(ProjectRegisterredRolePermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The bulk runs for this object type, and only the returned rows that
                // BelongsToCollection accepts become members, so rows that are not this
                // collection's are not added here.
                var executor = Repository.BulkFactory.FromBulkCollection(bulk);
                var attributes = executor.Execute(GetObjectType());
                CreateMembers(attributes.Where(BelongsToCollection));
            }
            else
                throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        public IBulkGeneralLoad<ProjectRegisterredRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.LoadIds)
        {
            // This entry point and CreateBulkForCollectionLoading build the same factory; they
            // differ only in BulkLoadType and in the interface they return.
            return new ProjectRegisterredRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.LoadIds)
        {
            return new ProjectRegisterredRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ProjectRegisterredRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectRegisterredRolePermissions>
        {
            private readonly ProjectRegisterredRolePermissions _collection;
            /// <summary>
            /// The factory passes this collection's SelectionSettings to the base loader, so a
            /// view's custom filters go along with it.
            /// </summary>
            internal ProjectRegisterredRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectRegisterredRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectRegisterredRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            public override void Load()
            {
                // Load fills the collection the factory was made for and passes false as the last
                // argument.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectRegisterredRolePermission.PropertiesOwner, false);
            }

            public ProjectRegisterredRolePermissions LoadToCollection()
            {
                // LoadToCollection instead fills a newly created parentless collection, passing
                // true, and returns that collection.
                var result = Repository.Factory.CreateProjectRegisterredRolePermissions(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectRegisterredRolePermission.PropertiesOwner, true);
                return result;
            }

        }
        #endregion

    }
    #endregion
}
