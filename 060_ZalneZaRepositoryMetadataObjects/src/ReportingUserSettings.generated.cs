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
    /// A collection of ReportingUserSetting objects.
    /// </summary>
    public class ReportingUserSettings : DataCollectionBase<ReportingUserSetting>
    {

        /// <summary>
        /// Tries to get the specified ReportingUserSetting from cache if it is currently visible for user; otherwise, if it exists in the system, it is loaded to data cache.
        /// </summary> 
        /// <param name="repository">Repository context.</param>
        /// <param name="id">Id.</param>
        /// <returns>
        /// ReportingUserSetting if there is one with the given Id; <c>null</c> if the Id is empty or there is no ReportingUserSetting with the given Id.
        /// </returns>
        internal static ReportingUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty Id skips both the cache and the server and returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingUserSetting objectInCache;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // Cache hits are filtered by the repository user resolved from the registration.
                if (repository.Cache.GetObjectIfVisible<ReportingUserSetting>(user, id, out objectInCache, checkTypeConsistency))
                {
                    return objectInCache;
                }
                
                // On a cache miss a one-off collection restricted to this Id is loaded from the
                // server; GetOnlyOne yields the single member, if any.
                var collection = repository.Factory.CreateReportingUserSettings(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }            
            return null;
        }
    
        protected internal ReportingUserSettings(DataObjectBase parent) : base(parent)
        {
        }
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingUserSetting;
        }
        
        internal override ReportingUserSetting CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // The Id is rebuilt from the string form of the raw Id column.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = Repository.Factory.CreateReportingUserSetting(id);
            // An instance that is already valid, or null, is returned as is and its data is not
            // overwritten.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }
    
        /// <summary>
        /// Adds new ReportingUserSetting to the collection.
        /// </summary>
        /// <returns>
        /// Created ReportingUserSetting object.
        /// </returns>
        public ReportingUserSetting Add()
        {   
            return Add(ObjectId.NewId());
        }
    
        /// <summary>
        /// Adds new ReportingUserSetting to the collection with given Id.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <returns>
        /// Created ReportingUserSetting object.
        /// </returns>
        public ReportingUserSetting Add(ObjectId id)
        {
            ReportingUserSetting addedRow = null;
            // Read-only collections, such as filtered views, reject additions with an exception.
            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateReportingUserSetting(id);
                // Nothing is added when the factory returns null or an already valid instance;
                // null is returned without an exception.
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // Unlike permissions, every new setting takes the parent's Id as its project
                    // or model, whatever the parent type; this also fires the parent-changed
                    // logic.
                    member.IDProjectOrModel = ParentObject.Id;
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
            // Notifications are ignored for read-only views and while a refresh is pending.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = Repository.Factory.CreateReportingUserSetting(id);
                // An already valid member is not added twice, so repeated notifications for one Id
                // are harmless.
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }
        
        public ReportingUserSettingsViewFactory ViewFactory => new ReportingUserSettingsViewFactory(this);
        
        /// <summary>
        /// Creates a new ReportingUserSettingBulk object that can be used to add reportingUserSettings in bulk by using one call to server (see AddMany method).
        /// </summary> 
        /// <returns>
        /// Created ReportingUserSettingBulk object.
        /// </returns>
        public ReportingUserSettingBulk CreateBulk()
        {
            // The parent Id is read lazily through the delegate when the bulk is used.
            return new ReportingUserSettingBulk(1, () => ParentObject.Id);
        }
        
        /// <summary>
        /// Adds multiple new reportingUserSettings to the collection based on bulk object (represents collection of reportingUserSettings; see ReportingUserSettingBulk class) with one call to server.
        /// </summary>
        /// <param name="bulk">ReportingUserSettingBulk object with reportingUserSetting data.</param>
        public void AddMany(ReportingUserSettingBulk bulk)
        {
            if (!IsReadOnly)
            {   
                var bulkLoad = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = bulkLoad.Execute(GetObjectType());
                // Only returned rows that pass BelongsToCollection become members here.
                CreateMembers(result.Where(BelongsToCollection), DataLoadingType.None);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        
        public IBulkGeneralLoad<ReportingUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.DataCache)
        {
            return new ReportingUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.DataCache)
        {
            return new ReportingUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        
        public sealed class ReportingUserSettingsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ReportingUserSettings, ReportingUserSetting>
        {
            internal ReportingUserSettingsViewFactory(ReportingUserSettings collection) : base(collection)
            {
            }
            
            /// <summary>
            /// Creates read-only filtered view of ReportingUserSetting collection using specific filter.
            /// </summary>
            /// <param name="filter">Filter object that describes automatically applied selection via generated assemblies.</param>
            /// <returns>
            /// Created filtered view of ReportingUserSetting collection.
            /// </returns>
            public ReportingUserSettings CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);
                
                var collection = Collection.Repository.Factory.CreateReportingUserSettings(null, true);
                if (collection != null)
                {
                    // The view copies this collection's selection, adds the filter text, and is
                    // read-only so Add and AddMany throw.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection.IsReadOnly = true;
                }
                return collection;
            }
        }
        
        private sealed class ReportingUserSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingUserSettings>
        {
            #region Fields
    
            private readonly ReportingUserSettings _collection;
    
            #endregion Fields

            #region Constructor
    
            internal ReportingUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingUserSettings collection, DataLoadingType loadingType, DataReturnType returnType) : 
                base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingUserSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
    
            #endregion Constructor
    
            #region Methods
    
            public override void Load()
            {
                // Load fills the owning collection, while LoadToCollection fills a new, separate
                // one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingUserSetting.PropertiesOwner);
            }
            
            public ReportingUserSettings LoadToCollection()
            {
                var collection = Repository.Factory.CreateReportingUserSettings(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingUserSetting.PropertiesOwner, true);
                return collection;
            }
            #endregion Methods
        }
    }
}
