using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.Export;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A collection of ReportingUserPermission objects.
    /// </summary>
    public class ReportingUserPermissions : DataCollectionBase<ReportingUserPermission>
    {

        /// <summary>
        /// Tries to get the specified ReportingUserPermission from cache if it is currently visible for user; otherwise, if it exists in the system, it is loaded to data cache.
        /// </summary> 
        /// <param name="repository">Repository context.</param>
        /// <param name="id">Id.</param>
        /// <returns>
        /// ReportingUserPermission if there is one with the given Id; <c>null</c> if the Id is empty or there is no ReportingUserPermission with the given Id.
        /// </returns>
        internal static ReportingUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty Id skips both the cache and the server and returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingUserPermission objectInCache;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // Cache hits are filtered by the repository user resolved from the registration,
                // so an object cached for one user may still be reloaded for another.
                if (repository.Cache.GetObjectIfVisible<ReportingUserPermission>(user, id, out objectInCache, checkTypeConsistency))
                {
                    return objectInCache;
                }
                
                // On a cache miss a one-off collection restricted to this Id is loaded from the
                // server; GetOnlyOne yields the single member, if any.
                var collection = repository.Factory.CreateReportingUserPermissions(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }            
            return null;
        }
    
        protected internal ReportingUserPermissions(DataObjectBase parent) : base(parent)
        {
        }
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingUserPermission;
        }
        
        internal override ReportingUserPermission CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // The Id is rebuilt from the string form of the raw Id column, so any value whose
            // ToString yields a valid Id works here.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = Repository.Factory.CreateReportingUserPermission(id);
            // The factory may hand back an instance that is already valid, or null; existing data
            // is then never overwritten and no member is initialised.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }
    
        /// <summary>
        /// Adds new ReportingUserPermission to the collection.
        /// </summary>
        /// <returns>
        /// Created ReportingUserPermission object.
        /// </returns>
        public ReportingUserPermission Add()
        {   
            return Add(ObjectId.NewId());
        }
    
        /// <summary>
        /// Adds new ReportingUserPermission to the collection with given Id.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <returns>
        /// Created ReportingUserPermission object.
        /// </returns>
        public ReportingUserPermission Add(ObjectId id)
        {
            ReportingUserPermission addedRow = null;
            // Read-only collections, such as filtered views, reject additions with an exception
            // rather than returning null.
            if (!IsReadOnly)
            {
                // Members are only created and added when the factory returns a fresh, not yet
                // valid instance; otherwise null is returned without an exception.
                var member = Repository.Factory.CreateReportingUserPermission(id);
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // The parent link is set only when the collection hangs under a Reporting;
                    // under any other parent the new permission is left without one.
                    if (ParentObject is Reporting) member.Reporting = (Reporting)ParentObject;
                    AddMemberToCollection(member, true);
                    addedRow = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return addedRow;
        }
        
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Server insert notifications are ignored for read-only views and while a refresh is
            // pending, since the refresh reloads the rows anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = Repository.Factory.CreateReportingUserPermission(id);
                // An already valid member is not re-initialised or added twice, so repeated
                // notifications for one Id are harmless.
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }
        
        /// <summary>
        /// Each access builds a new factory bound to this collection.
        /// </summary>
        public ReportingUserPermissionsViewFactory ViewFactory => new ReportingUserPermissionsViewFactory(this);
        
        /// <summary>
        /// Creates a new ReportingUserPermissionBulk object that can be used to add reportingUserPermissions in bulk by using one call to server (see AddMany method).
        /// </summary> 
        /// <returns>
        /// Created ReportingUserPermissionBulk object.
        /// </returns>
        public ReportingUserPermissionBulk CreateBulk()
        {
            // The parent Id is passed as a delegate, so it is read when the bulk is used, not when
            // it is created.
            return new ReportingUserPermissionBulk(1, () => ParentObject.Id);
        }
        
        /// <summary>
        /// Adds multiple new reportingUserPermissions to the collection based on bulk object (represents collection of reportingUserPermissions; see ReportingUserPermissionBulk class) with one call to server.
        /// </summary>
        /// <param name="bulk">ReportingUserPermissionBulk object with reportingUserPermission data.</param>
        public void AddMany(ReportingUserPermissionBulk bulk)
        {
            if (!IsReadOnly)
            {   
                var bulkLoad = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = bulkLoad.Execute(GetObjectType());
                // The server may return rows for other parents; only those passing
                // BelongsToCollection become members here.
                CreateMembers(result.Where(BelongsToCollection), DataLoadingType.None);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        
        public IBulkGeneralLoad<ReportingUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.DataCache)
        {
            return new ReportingUserPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.DataCache)
        {
            return new ReportingUserPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        
        public sealed class ReportingUserPermissionsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ReportingUserPermissions, ReportingUserPermission>
        {
            internal ReportingUserPermissionsViewFactory(ReportingUserPermissions collection) : base(collection)
            {
            }
            
            /// <summary>
            /// Creates read-only filtered view of ReportingUserPermission collection using specific filter.
            /// </summary>
            /// <param name="filter">Filter object that describes automatically applied selection via generated assemblies.</param>
            /// <returns>
            /// Created filtered view of ReportingUserPermission collection.
            /// </returns>
            public ReportingUserPermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);
                
                var collection = Collection.Repository.Factory.CreateReportingUserPermissions(null, true);
                if (collection != null)
                {
                    // The view starts from this collection's selection, then adds the filter text
                    // and is marked read-only so Add and AddMany throw.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection.IsReadOnly = true;
                }
                return collection;
            }
        }
        
        private sealed class ReportingUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingUserPermissions>
        {
            #region Fields
    
            private readonly ReportingUserPermissions _collection;
    
            #endregion Fields

            #region Constructor
    
            internal ReportingUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingUserPermissions collection, DataLoadingType loadingType, DataReturnType returnType) : 
                base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingUserPermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
    
            #endregion Constructor
    
            #region Methods
    
            public override void Load()
            {
                // Load fills the owning collection, while LoadToCollection fills a new, separate
                // collection and leaves the owning one untouched.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingUserPermission.PropertiesOwner);
            }
            
            public ReportingUserPermissions LoadToCollection()
            {
                var collection = Repository.Factory.CreateReportingUserPermissions(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingUserPermission.PropertiesOwner, true);
                return collection;
            }
            #endregion Methods
        }
    }
}
