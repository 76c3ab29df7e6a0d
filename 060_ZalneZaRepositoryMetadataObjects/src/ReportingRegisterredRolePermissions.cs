/*
 * Provides the history view and the collection type for ReportingRegisterredRolePermission
 * objects. Members join the collection through CreateMember for raw rows, Add for new objects,
 * OnObjectAdded for inserts from other sessions, and AddMany for bulk rows. The first three get
 * their instance from Repository.Factory, which can return an instance that is already valid.
 * GetOrSelect checks the per-user cache before loading by id. Filtered views and bulk loads build
 * further collections through the same factory. Views are marked read-only, so the paths that
 * change a collection refuse them.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Read-only snapshot of a role-permission record. Each getter calls OnAccess and then reads
    /// RawData using the property descriptors of the live ReportingRegisterredRolePermission type.
    /// </summary>
    public class ReportingRegisterredRolePermissionHistory : HistoryBase
    {
        internal ReportingRegisterredRolePermissionHistory(DataObjectBase parent): base(parent) {}
        
        #region Properties

        /// <summary>
        /// Gets the value of IDRolePerm. 
        /// </summary>
        public ObjectId IDRolePerm
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingRegisterredRolePermission.Properties.IDRolePerm);
            }
        }
        /// <summary>
        /// Gets the value of IDRegisterredApplication. 
        /// </summary>
        public ObjectId IDRegisterredApplication
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingRegisterredRolePermission.Properties.IDRegisterredApplication);
            }
        }
        #endregion
    }

    public class ReportingRegisterredRolePermissions : DataCollectionBase<ReportingRegisterredRolePermission>
    {
        #region Internal operations

        /// <summary>
        /// Resolves one object by id. A null or empty id returns null. An object in the cache that
        /// is visible to this user is returned directly. Otherwise a new parentless collection is
        /// initialized with the id and asked for its only member. checkTypeConsistency is passed
        /// only to the cache lookup.
        /// </summary>
        internal static ReportingRegisterredRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id))
            {
                return null;
            }

            ReportingRegisterredRolePermission selectedMember;
            // Cache visibility is checked against the user bound to this repository's registration
            // id.
            var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

            if (repository.Cache.GetObjectIfVisible(user, id, out selectedMember, checkTypeConsistency))
            {
                return selectedMember;
            }

            var returnedCollection = repository.Factory.CreateReportingRegisterredRolePermissions(null, true);
            // A null collection from the factory is passed on as null rather than raising an
            // exception.
            if (returnedCollection == null)
            {
                return null;
            }
            returnedCollection.Init(id);
            return returnedCollection.GetOnlyOne(); 
        }

        protected internal ReportingRegisterredRolePermissions(DataObjectBase parent) : base(parent) { }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingRegisterredRolePermission;
        }

        /// <summary>
        /// Turns one raw row into a member. The id is taken from the row at the id property's index
        /// and built from its string form. Row data is applied only when the factory returns an
        /// instance that is not yet valid, so an instance that already holds data keeps it.
        /// </summary>
        internal override ReportingRegisterredRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // construct new object
            var newObjectId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var newObject = Repository.Factory.CreateReportingRegisterredRolePermission(newObjectId);

            // if object is not in cache, init data
            if (newObject != null && !newObject.IsValid)
            {
                newObject.InitObjectData(data, loadingType);
            }

            return newObject;
        }

        public ReportingRegisterredRolePermission Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws on a read-only collection, such as a filtered view. Returns null and adds nothing
        /// when the factory returns null or an instance that is already valid.
        /// </summary>
        public ReportingRegisterredRolePermission Add(ObjectId id)
        {
            if (IsReadOnly)
            {
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

             ReportingRegisterredRolePermission newMember = null;

            // construct new object 
            var newObject = Repository.Factory.CreateReportingRegisterredRolePermission(id);

            if (newObject != null && !newObject.IsValid)
            {
                // initialize new object
                newObject.InitNewObject();

                     // When the collection belongs to a ReportingRolePermission, the member's
                     // reference is set to that parent before the member joins the collection.
                     if (ParentObject is ReportingRolePermission)
    {
        newObject.ReportingRolePermission = (ReportingRolePermission)ParentObject;
    }
                               
                // add member to collection
                AddMemberToCollection(newObject, true);
            
                // return result
                newMember = newObject;
            }

            return newMember;
        }

        /// <summary>
        /// Read-only collections and collections awaiting refresh ignore the insert. Unlike
        /// CreateMember, the id is cast directly from the notification data instead of being parsed
        /// from a string.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (IsReadOnly || IsRefreshRequested)
            {
                return;
            }

            var newObjectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

            // construct new object
            var newObject = Repository.Factory.CreateReportingRegisterredRolePermission(newObjectId);

            // object cannot already be in cache (it was just created with 'new' operator on parallel session)
            if (newObject != null && !newObject.IsValid)
            {
                // init data from collection cache
                newObject.InitObjectData(notification);

                // add member to collection
                AddMemberToCollection(newObject, true);
            }
        }
               
        /// <summary>
        /// Returns a new view factory bound to this collection on every access.
        /// </summary>
        public ReportingRegisterredRolePermissionsViewFactory ViewFactory
        {
            get
            {
                return new ReportingRegisterredRolePermissionsViewFactory(this);
            }
        }
        
        #endregion

       #region Bulk operations
       
        public ReportingRegisterredRolePermissionBulk CreateBulk()
        {
            // The lambda reads ParentObject.Id when the bulk calls it, not when the bulk is
            // created.
            return new ReportingRegisterredRolePermissionBulk(1, () => ParentObject.Id);
        }
        
        /// <summary>
        /// Rows are generated for this object type, filtered through BelongsToCollection, and
        /// created as members with normal loading, so rows the filter rejects are not added.
        /// </summary>
        public void AddMany(ReportingRegisterredRolePermissionBulk bulk)
        {
            if (IsReadOnly)
            {
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            
            var generatedData = Repository.BulkFactory.FromBulkCollection(bulk);
            var rowDataList = generatedData.Execute(GetObjectType());
            CreateMembers(rowDataList.Where(BelongsToCollection), DataLoadingType.Normal);
        }
        
         /// <summary>
         /// Both bulk-load methods wrap the same private factory over this collection's selection
         /// settings. This one uses BulkLoadType.General and exposes LoadToCollection, while
         /// CreateBulkForCollectionLoading uses BulkLoadType.ForLoading.
         /// </summary>
         public IBulkGeneralLoad<ReportingRegisterredRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.SelectedObjects)
         {
             return new ReportingRegisterredRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
         }
         
         public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.SelectedObjects)
         {
             return new ReportingRegisterredRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType); 
         }

        #endregion

        #region Custom filtering
        public sealed class ReportingRegisterredRolePermissionsViewFactory : CollectionViewFactory<ReportingRegisterredRolePermissions, ReportingRegisterredRolePermission>
        {
            internal ReportingRegisterredRolePermissionsViewFactory(ReportingRegisterredRolePermissions collection): base(collection) { }

            /// <summary>
            /// Rejects a null filter. It initializes a new parentless collection from the source
            /// and appends the filter's string form to the custom filters. It then sets IsReadOnly,
            /// so Add and AddMany throw and OnObjectAdded ignores the view. A null factory result
            /// is returned as null.
            /// </summary>
            public ReportingRegisterredRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var returnedCollection = Collection.Repository.Factory.CreateReportingRegisterredRolePermissions(null, true);
                if (returnedCollection != null)
                {
                    returnedCollection.Init(Collection);

                    returnedCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    returnedCollection.IsReadOnly = true;
                }

                return returnedCollection;
            }
        }
        #endregion
        /// <summary>
        /// Load fills the bound collection through its bulk-loading access, while LoadToCollection
        /// fills a new parentless collection and passes true as the extra argument.
        /// </summary>
        private sealed class ReportingRegisterredRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingRegisterredRolePermissions>
        {
            private readonly ReportingRegisterredRolePermissions _collection;

            internal ReportingRegisterredRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingRegisterredRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingRegisterredRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load() 
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess,  ObjectDescriptors.ReportingRegisterredRolePermission.PropertiesOwner);
            }

            public ReportingRegisterredRolePermissions LoadToCollection()
            {
                // initialize return collection
                var returnedCollection = Repository.Factory.CreateReportingRegisterredRolePermissions(null, true);
                // load data
                LoadBulkData(returnedCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingRegisterredRolePermission.PropertiesOwner, true);

                return returnedCollection;
            }
        }
    }

}
