using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Resources;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region BO COLLECTION: ProjectStorageAliasSettings

    /// <summary>
    /// This is an internal class used by Repository API. It is indirectly implementing mapping of generated collection classes
    ///  to the appropriate storage in the Repository Core (business object cache). This class should not be used explicitly.
    /// </summary> 
    public class ProjectStorageAliasSettings : DataCollectionBase<ProjectStorageAliasSetting>
    {
        #region STATIC METHODS
       /// <summary>Internal implementation, do not call directly, it prevents to select cached object if exists or select from the request database otherwise</summary>///
       internal static ProjectStorageAliasSetting GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
       {
          // A null or empty id skips both the cache and the database and returns null.
          if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
          {
             ProjectStorageAliasSetting result;
             // The cache lookup is done on behalf of the repository user for this registration.
             // Objects that user cannot see are treated as not cached.
             UserDescriptor user =
                RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
             // checkTypeConsistency is passed to the cache unchanged, so the caller decides
             // whether a cached object of another type is acceptable.
             if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                return result;
             // object is not in the cache, we have to select it from the request
             ProjectStorageAliasSettings collection =
                repository.Factory.CreateProjectStorageAliasSettings(null, true);
             if (collection != null)
             {
                // Init(id) narrows the collection's selection to this one id before GetOnlyOne
                // runs.
                collection.Init(id);
                return collection.GetOnlyOne();
             }
          }
          return null;
       }
       #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Initializes a new instance of the ProjectStorageAliasSettings class. This constructor should not
        ///  be used explicitly. Use Repository.Factory.Create method to obtain a new instance of this collection class.
        /// </summary>
        protected internal ProjectStorageAliasSettings(DataObjectBase parent) : base(parent)
        {
        }  
        #endregion //CONSTRUCTORS
   
        #region COLLECTION IMPLEMENTATION
        

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectStorageAliasSetting;
        }

        internal override ProjectStorageAliasSetting CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the id column, so any value whose ToString
            // gives a valid id is accepted.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId((data[ObjectProperties.IdProperty.Index]).ToString());
            ProjectStorageAliasSetting newMember = Repository.Factory.CreateProjectStorageAliasSetting(id);
            // The factory may hand back an instance that already holds data. Only a not-yet-valid
            // instance is filled, so an existing instance keeps its data.
            if (newMember != null && !newMember.IsValid) 
            {
                newMember.InitObjectData(data, loadingType);
            }
            return newMember;
        }

        /// <summary>
        /// Creates a new business object and adds it to collection. The new object ID can 
        /// not be cached. The call of Update method is required. The other values are propagated 
        /// from business repository containers
        /// Returns created object or null. It is the same object as is implied by 
        /// CreateProjectStorageAliasSetting factory call
        /// </summary>                 
        public ProjectStorageAliasSetting Add()
        {
            // A fresh id is generated for each call. The object only exists in memory until Update
            // is called.
            return Add(ZalneZa.Common.ObjectId.NewId());
        }
        
        /// <summary>
        /// a new instance of the business object is created and added to the collection
        /// Returns created object or null. It is the same object as is implied by 
        /// CreateProjectStorageAliasSetting factory call
        /// </summary>
        /// <param name="id">Binary ID of the new business object</param>
        /// <returns>Instance of added business object</returns>
        public ProjectStorageAliasSetting Add(ZalneZa.Common.ObjectId id)
        {
            ProjectStorageAliasSetting newMember = null;
             // A read-only collection, such as a filtered view, throws here instead of returning
             // null.
             if (!IsReadOnly)
             {
                newMember = Repository.Factory.CreateProjectStorageAliasSetting(id);
                if (newMember != null && !newMember.IsValid)
                {
                    // The new object is initialised first so that it has defaults before the
                    // parent reference is assigned.
                    newMember.InitNewObject();
                    // The parent alias is set only when this collection belongs to a
                    // ProjectStorageAlias. Otherwise the reference stays unset.
                    if(ParentObject is ProjectStorageAlias) newMember.ProjectStorageAlias  = (ProjectStorageAlias)ParentObject;  
                
                    AddMemberToCollection(newMember, true);                    
                }
             }
             else
                throw new CollectionIsReadOnlyException(
                   GetType(), GetObjectType());
            return newMember;
        }
   
        /// <summary>
        /// Adds the inserted object to the collection
        /// </summary>
        /// <param name="notification">Insert notification</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored when the collection is read-only or already waiting for a
            // refresh, because the refresh will reload the members.
            if (!IsReadOnly && !IsRefreshRequested) 
            {
                // Here the id is cast directly from the notification data, whereas CreateMember
                // parses it from a string.
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];            
                ProjectStorageAliasSetting newMember = Repository.Factory.CreateProjectStorageAliasSetting(id);
                // If the object is already valid, it is known elsewhere and is not added again
                // from the notification.
                if (newMember != null && !newMember.IsValid)
                {                
                    newMember.InitObjectData(notification);                 
                    AddMemberToCollection(newMember, true);                    
                }
            }
        }
        #endregion //COLLECTION IMPLEMENTATION

        #region DYNAMIC PART
        #endregion //DYNAMIC PART

        #region VIEW FACTORY
   
        /// <summary>
        /// View factory providing functionality for creation of collection views
        /// </summary>
        public ProjectStorageAliasSettingsViewFactory ViewFactory
        {
            // Each access creates a new factory bound to this collection.
            get { return new ProjectStorageAliasSettingsViewFactory(this); }
        }
        
        /// <summary>
        /// View factory providing functionality for creation of collection views
        /// </summary>
        public sealed class ProjectStorageAliasSettingsViewFactory : CollectionViewFactory<ProjectStorageAliasSettings, ProjectStorageAliasSetting>
        {
            internal ProjectStorageAliasSettingsViewFactory(ProjectStorageAliasSettings collection) : base(collection)
            {
            }
        
            /// <summary>
            /// Creates view of the collection containing only objects selected based on the specified filter
            /// </summary>
            /// <param name="filter">Selection filter</param>
            /// <returns>Created view</returns>
            public ProjectStorageAliasSettings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                // The view is a separate collection obtained from the factory. If the factory
                // returns null, that null is returned to the caller.
                ProjectStorageAliasSettings newCollection = this.Collection.Repository.Factory.CreateProjectStorageAliasSettings(null, true);
                if (newCollection!= null)
                {
                    // The view starts from this collection's settings, and the filter text is then
                    // added on top of them.
                    newCollection.Init(this.Collection);
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is marked read-only, so Add and AddMany on it throw.
                    newCollection.IsReadOnly = true;
                }
                return newCollection;
            }
        }
        #endregion //VIEW FACTORY
  
        #region BULK METHODS
        
        /// <summary>
        /// This method creates new instance of bulk for addition of new objects to the collection
        /// </summary>                                    
        public ProjectStorageAliasSettingBulk CreateBulk()
        {
            // The parent id is read lazily through the lambda when the bulk executes, not when it
            // is created. Index 1 is the parent slot passed to the bulk.
            return new ProjectStorageAliasSettingBulk(1, () => ParentObject.Id
            );
        }
        
        /// <summary>
        /// This method executes bulk and adds all newly created objects to the collection
        /// </summary>                                    
        public void AddMany(ProjectStorageAliasSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                // The bulk runs against the setting object type and returns the raw rows it
                // created.
                List<ArrayList> data = generalBulk.Execute(GetObjectType());
                // Only rows that belong to this collection become members. Rows created for other
                // parents are left out.
                this.CreateMembers(data.Where(BelongsToCollection), DataLoadingType.OnlyRequested);
            }else
                throw new CollectionIsReadOnlyException(
                   GetType(), GetObjectType());
        }
        
        
        /// <summary>
        /// This method creates new instance of BulkLoad for general bulk loading
        /// </summary> 
        public IBulkGeneralLoad<ProjectStorageAliasSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.OnlyRequested, DataReturnType returnType = DataReturnType.CollectionOnly)
        {
            return new ProjectStorageAliasSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }        
        
        /// <summary>
        /// This method is used for loading of collection bulk properties
        /// </summary> 
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.OnlyRequested, DataReturnType returnType = DataReturnType.CollectionOnly)
        {
            return new ProjectStorageAliasSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }  

        /// <summary>
        /// Implements BulkLoad for loading of collection
        /// </summary>
        private sealed class ProjectStorageAliasSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectStorageAliasSettings>
        {
            // Instance of collection
            private readonly ProjectStorageAliasSettings _collection;

            internal ProjectStorageAliasSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectStorageAliasSettings collection,
               DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectStorageAliasSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads data based on specified settings
            /// </summary>  
            public override void Load()
            {
                // Load fills this existing collection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectStorageAliasSetting.PropertiesOwner, false);
            }
            
            /// <summary>
            /// Loads data based on specified settings
            /// </summary> 
            public ProjectStorageAliasSettings LoadToCollection()
            {
                ProjectStorageAliasSettings collection =  this.Repository.Factory.CreateProjectStorageAliasSettings(null, true);
                // LoadToCollection fills a new collection from the factory and leaves this one
                // untouched. The flag passed here is true, while Load passes false.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectStorageAliasSetting.PropertiesOwner, true);          
                return collection;
            }
        }
        #endregion //BULK METHODS
  }
   #endregion //ProjectStorageAliasSettings
}
