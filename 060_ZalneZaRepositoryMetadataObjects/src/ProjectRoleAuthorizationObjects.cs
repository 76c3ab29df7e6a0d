/*
 * Keeps an in-memory collection of ProjectRoleAuthorizationObject instances for a repository. It
 * supports lookup by id through the cache with a query fallback, creation from data rows or insert
 * notifications, explicit adds, filtered read-only views, bulk inserts and bulk loads.
 * Repository.Factory supplies every instance, and an instance that is already valid is never
 * reinitialised by CreateMember, Add or OnObjectAdded. A new member is tied to the parent when
 * that parent is a ProjectRole, and bulk rows are keyed to the parent through the IDRole column.
 * Read-only collections, including each filtered view, throw CollectionIsReadOnlyException on Add
 * and AddMany.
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

    public class ProjectRoleAuthorizationObjects : DataCollectionBase<ProjectRoleAuthorizationObject>
    {
        #region Private static members

        /// <summary>
        /// Returns a ProjectRoleAuthorizationObject from the repository cache or selects it from the repository.
		/// </summary>
		/// <returns>Returns the object or null if no object with the given ID is found.</returns>
        /// <param name="repository">The containing repository.</param>
        /// <param name="id">The unique object ID.</param>
        /// <param name="checkTypeConsistency">The check type Consistency flag.</param>
        internal static ProjectRoleAuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // An id that is null or empty returns null without touching the cache or the
            // repository.
            if(!ObjectId.IsNullOrEmpty(id))
            {
                // first try to get object directly from the cache - it is much faster!
                ProjectRoleAuthorizationObject form;
                // Visibility in the cache is judged for the repository user of this repository's
                // registration, and the type-consistency flag is passed on unchanged.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user,id, out form, checkTypeConsistency))
                    return form;

                // if the object is not found in the cache, then load the object using a collection
                var collection = repository.Factory.CreateProjectRoleAuthorizationObjects(null, true);
                if (collection != null)
                {
                    // When the cache has nothing visible, a parentless collection is initialised
                    // with the single id and GetOnlyOne supplies the answer; a null collection
                    // from the factory leads to a null result.
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        #region Constructors

        protected internal ProjectRoleAuthorizationObjects(DataObjectBase parent) : base(parent)
        {}
        
        #endregion
        
        #region Overrides
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectRoleAuthorizationObject;
        }

        internal override ProjectRoleAuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The row's id column is converted through its string form into an ObjectId.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateProjectRoleAuthorizationObject(id);
            // An instance that is already valid is returned as it is, without the row data; a null
            // from the factory is returned as null.
            if ((obj != null) && (!obj.IsValid))
            {
                obj.InitObjectData(data, loadingType);
            }
            return obj;
        }
               
        public ProjectRoleAuthorizationObject Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException when the collection is read-only; otherwise it
        /// returns null, without adding, if the factory yields null or an instance that is already
        /// valid.
        /// </summary>
        public ProjectRoleAuthorizationObject Add(ObjectId id)
        {
            ProjectRoleAuthorizationObject result = null;
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateProjectRoleAuthorizationObject(id);
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitNewObject();
                   
                    // Only a ProjectRole parent is assigned to the new object's ProjectRole; any
                    // other parent leaves that reference as InitNewObject left it.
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
            // Insert notifications are skipped for read-only collections and while a refresh is
            // requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id is cast straight to ObjectId here, unlike the string parse in
                // CreateMember, so any other type at the id index makes the cast throw.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var obj = Repository.Factory.CreateProjectRoleAuthorizationObject(id);
                // Adding happens only for a freshly initialised instance, so an object that is
                // already valid is not added a second time by this path.
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj);
                }
            }
        }
        #endregion
        
        #region View & Bulk

        public sealed class ProjectRoleAuthorizationObjectsViewFactory : CollectionViewFactory<ProjectRoleAuthorizationObjects, ProjectRoleAuthorizationObject>
        {
            internal ProjectRoleAuthorizationObjectsViewFactory(ProjectRoleAuthorizationObjects collection)  : base(collection)
            {}

            public ProjectRoleAuthorizationObjects CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before a collection is built.
                ArgumentValidator.IsNotNull("filter", filter);
                var result = Collection.Repository.Factory.CreateProjectRoleAuthorizationObjects(null, true);
                if (result != null)
                {
                    // The view is seeded from the source collection, gets the filter's string form
                    // as an extra custom filter, and is marked read-only, so adds on the view
                    // throw.
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }

                return result;
            }

        }
        public ProjectRoleAuthorizationObjectsViewFactory ViewFactory
        {
            // Each access returns a new factory wrapping this collection.
            get
            {
                return new ProjectRoleAuthorizationObjectsViewFactory(this);
            }
        }

        public ProjectRoleAuthorizationObjectBulk CreateBulk()
        {
            // The bulk is keyed on the IDRole ordinal; the parent id comes from a delegate that is
            // evaluated when the bulk calls it, not when the bulk is created.
            return new ProjectRoleAuthorizationObjectBulk(ObjectDescriptors.ProjectRoleAuthorizationObject.Properties.IDRole.OrdinalIndex, () => ParentObject.Id);
        }

        public void AddMany(ProjectRoleAuthorizationObjectBulk bulk)
        {
            if (!IsReadOnly)
            {
                // After the bulk runs for this object type, rows that BelongsToCollection rejects
                // are filtered out, and only the rest become members.
                var executor = Repository.BulkFactory.FromBulkCollection(bulk);
                var attributes = executor.Execute(GetObjectType());
                CreateMembers(attributes.Where(BelongsToCollection));
            }
            else
                throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        public IBulkGeneralLoad<ProjectRoleAuthorizationObjects> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.LoadIds)
        {
            // General and ForLoading bulk loads share one factory class; only BulkLoadType and the
            // returned interface differ.
            return new ProjectRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.LoadIds)
        {
            return new ProjectRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ProjectRoleAuthorizationObjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectRoleAuthorizationObjects>
        {
            private readonly ProjectRoleAuthorizationObjects _collection;
            /// <summary>
            /// The selection settings of this collection are passed to the base loader, so a view's
            /// custom filters apply to its bulk load.
            /// </summary>
            internal ProjectRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectRoleAuthorizationObjects collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectRoleAuthorizationObject, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            public override void Load()
            {
                // Load writes into the original collection and passes false as the last argument.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectRoleAuthorizationObject.PropertiesOwner, false);
            }

            public ProjectRoleAuthorizationObjects LoadToCollection()
            {
                // LoadToCollection writes into a newly created parentless collection, passing
                // true, and returns it.
                var result = Repository.Factory.CreateProjectRoleAuthorizationObjects(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectRoleAuthorizationObject.PropertiesOwner, true);
                return result;
            }

        }
        #endregion

    }
    #endregion
}
