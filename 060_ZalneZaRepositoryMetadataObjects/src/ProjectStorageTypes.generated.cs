using System;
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
    #region BO COLLECTION: ProjectStorageTypes

    /// <summary>
    /// This is an internal class used by Repository API. It is indirectly implementing mapping of generated collection classes
    ///  to the appropriate storage in the Repository Core (business object cache). This class should not be used explicitly.
    /// </summary> 
    public class ProjectStorageTypes : DataCollectionBase<ProjectStorageType>
    {
       /// <summary>
       /// Returns ProjectStorageTypes in the collection by name.
       /// </summary>
       /// <param name="memberName">Name of the ProjectStorageTypes.</param>
       /// <returns>ProjectStorageTypes.</returns>
       public ProjectStorageType this[string memberName] { get {
          // The lookup goes through the same name search as TryGet and ContainsName.
          ProjectStorageType resultObject = Name(memberName);
          // A missing name throws only when the repository is set to do so. Otherwise the indexer
          // returns null.
          if(resultObject == null && Repository.IndexerThrowsException)
             throw new MemberDoesNotExistOrIsNotAccessibleException(
                   GetType(), GetObjectType(), memberName);
          return resultObject;
       } }
        
       /// <summary>
       /// Checks whether the collection contains member with the specified name.
       /// </summary>
       /// <param name="name">Name of the object.</param>
       /// <returns>True if the object is in the collection otherwise false.</returns>
       public bool ContainsName(string name) {
        return Name(name) != null;
       }

       /// <summary>
       /// Tries to return member with the specified name.
       /// </summary>
       /// <param name="name">Name of the object.</param>
       /// <param name="item">Object.</param>
       /// <returns>True if the object is in the collection otherwise false.</returns>
       public bool TryGet(string name, out ProjectStorageType item) {
       item = Name(name);
        return item != null;
       }

       /// <summary>
       /// Tries to return member with the specified name.
       /// </summary>
       /// <param name="name">Name of the object.</param>
       /// <returns>ProjectStorageType or null.</returns>
       public ProjectStorageType TryGet(string name) {
                  return Name(name);
       }

       private ProjectStorageType Name(string membername)
       {
            // A null name returns null instead of matching members that have a null name.
            if (membername == null)
                return null;
            foreach (ProjectStorageType item in this)
            {
                // The comparison ignores case by upper-casing both sides with the current culture.
                // For example, "sql" matches "SQL". Members with a null name are skipped, and the
                // first match wins if names are duplicated.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }
            return null;
            }

        /// <summary>
        /// Returns the Member in the collection by Enum.
        /// </summary>
        /// <param name="enumKey">Enum value.</param>
        /// <returns>ProjectStorageTypes.</returns>
        public ProjectStorageType this[EProjectStorageType enumKey] 
        { 
            // The enum is turned into an id with Id() and looked up in the base indexer by id, not
            // by name.
            get { return base[enumKey.Id()]; }            
        }
        
        
        #region STATIC METHODS
       /// <summary>Internal implementation, do not call directly, it prevents to select cached object if exists or select from the request database otherwise</summary>///
       internal static ProjectStorageType GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
       {
          // A null or empty id returns null without touching the cache or the database.
          if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
          {
             ProjectStorageType result;
             UserDescriptor user =
                RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
             // Objects that are cached but not visible to this repository user fall through to a
             // database select.
             if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                return result;
             // object is not in the cache, we have to select it from the request
             ProjectStorageTypes collection =
                repository.Factory.CreateProjectStorageTypes(null, true);
             if (collection != null)
             {
                // The selection is limited to this one id before GetOnlyOne runs.
                collection.Init(id);
                return collection.GetOnlyOne();
             }
          }
          return null;
       }
       #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Initializes a new instance of the ProjectStorageTypes class. This constructor should not
        ///  be used explicitly. Use Repository.Factory.Create method to obtain a new instance of this collection class.
        /// </summary>
        protected internal ProjectStorageTypes(DataObjectBase parent) : base(parent)
        {
        }  
        #endregion //CONSTRUCTORS
   
        #region COLLECTION IMPLEMENTATION
        

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectStorageType;
        }

        internal override ProjectStorageType CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // The id is parsed from the string form of the id column.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId((data[ObjectProperties.IdProperty.Index]).ToString());
            ProjectStorageType newMember = Repository.Factory.CreateProjectStorageType(id);
            // Only a not-yet-valid instance is filled, so an existing instance keeps its data.
            if (newMember != null && !newMember.IsValid) 
            {
                newMember.InitObjectData(data, loadingType);
            }
            return newMember;
        }

        internal override bool IsStandardRefresh
        {
            get
            {
                // False means this collection does not use the standard refresh.
                return false;
            }
        }

        /// <summary>
        /// Creates a new business object and adds it to collection. The new object ID can 
        /// not be cached. The call of Update method is required. The other values are propagated 
        /// from business repository containers
        /// Returns created object or null. It is the same object as is implied by 
        /// CreateProjectStorageType factory call
        /// </summary>                 
        public ProjectStorageType Add()
        {
            // A new id is generated each time. Update must be called to persist the object.
            return Add(ZalneZa.Common.ObjectId.NewId());
        }
        
        /// <summary>
        /// a new instance of the business object is created and added to the collection
        /// Returns created object or null. It is the same object as is implied by 
        /// CreateProjectStorageType factory call
        /// </summary>
        /// <param name="id">Binary ID of the new business object</param>
        /// <returns>Instance of added business object</returns>
        public ProjectStorageType Add(ZalneZa.Common.ObjectId id)
        {
            ProjectStorageType newMember = null;
             // Read-only collections throw instead of adding.
             if (!IsReadOnly)
             {
                newMember = Repository.Factory.CreateProjectStorageType(id);
                if (newMember != null && !newMember.IsValid)
                {
                    // Unlike the setting collection, no parent is assigned, because storage types
                    // have no parent.
                    newMember.InitNewObject();
                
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
            // Notifications are skipped while the collection is read-only or waiting for a
            // refresh.
            if (!IsReadOnly && !IsRefreshRequested) 
            {
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];            
                ProjectStorageType newMember = Repository.Factory.CreateProjectStorageType(id);
                // Only a not-yet-valid instance is filled and added, so an existing instance is
                // not added again.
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
        public ProjectStorageTypesViewFactory ViewFactory
        {
            get { return new ProjectStorageTypesViewFactory(this); }
        }
        
        /// <summary>
        /// View factory providing functionality for creation of collection views
        /// </summary>
        public sealed class ProjectStorageTypesViewFactory : CollectionViewFactory<ProjectStorageTypes, ProjectStorageType>
        {
            internal ProjectStorageTypesViewFactory(ProjectStorageTypes collection) : base(collection)
            {
            }
        
            /// <summary>
            /// Creates view of the collection containing only objects selected based on the specified filter
            /// </summary>
            /// <param name="filter">Selection filter</param>
            /// <returns>Created view</returns>
            public ProjectStorageTypes CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                // The view is a new read-only collection. If the factory returns null, the caller
                // gets null.
                ProjectStorageTypes newCollection = this.Collection.Repository.Factory.CreateProjectStorageTypes(null, true);
                if (newCollection!= null)
                {
                    newCollection.Init(this.Collection);
                    // The filter is stored in its string form among the custom filters.
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    newCollection.IsReadOnly = true;
                }
                return newCollection;
            }
        }
        #endregion //VIEW FACTORY
  }
   #endregion //ProjectStorageTypes
}
