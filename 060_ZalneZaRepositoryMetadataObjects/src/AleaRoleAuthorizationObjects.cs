#region Auto-generated classes for AleaRoleAuthorizationObject
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class provides the collection class for the object type: AleaRoleAuthorizationObject
    /// </summary>
    public class AleaRoleAuthorizationObjects : DataCollectionBase<AleaRoleAuthorizationObject>
    {
        #region Constructors and Destructor
        /// <summary>
        /// Implements the lazy load behavior for the object AleaRoleAuthorizationObject.
        /// </summary>
        /// <param name="repository">The repository being used.</param>
        /// <param name="id">The object unique identifier.</param>
        /// <returns>An instance of the object in the repository.</returns>
        internal static AleaRoleAuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache or database.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                AleaRoleAuthorizationObject dataObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached visible object is returned directly, checked as the repository user.
                if (repository.Cache.GetObjectIfVisible(user, id, out dataObject, checkTypeConsistency))
                    return dataObject;

                // The collection has no parent and is read-only, used only to fetch this single
                // object.
                AleaRoleAuthorizationObjects collection = repository.Factory.CreateAleaRoleAuthorizationObjects(null, true);

                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the class, which is a wrapper over the dynamic table AleaRoleAuthorizationObject
        /// </summary>
        protected internal AleaRoleAuthorizationObjects(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the object metadata type for the collection
        /// </summary>
        /// <returns></returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.AleaRoleAuthorizationObject;
        }

        /// <summary>
        /// Creates a new member object in the collection
        /// </summary>
        /// <param name="data">The information about the data to be created</param>
        /// <param name="loadingType">Tells if all the properties are to be returned or only the list of display properties</param>
        /// <returns>The new object</returns>
        internal override AleaRoleAuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id column is parsed from its string form, so every data row must carry the id at
            // the IdProperty index.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            AleaRoleAuthorizationObject member = this.Repository.Factory.CreateAleaRoleAuthorizationObject(id);
            // An already valid instance keeps its current data; row data is applied only to an
            // uninitialized instance.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Adds a new data object to the local collection
        /// </summary>
        /// <returns>The instance of the new data object added to the local collection</returns>
        public AleaRoleAuthorizationObject Add()
        {
            return this.Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new data object to the local collection
        /// </summary>
        /// <param name="id">The unique identifier of the object being inserted</param>
        /// <returns>The instance of the new data object added to the local collection</returns>
        public AleaRoleAuthorizationObject Add(ObjectId id)
        {
            AleaRoleAuthorizationObject member = null;
            // Can't modify readonly collections
            if (!this.IsReadOnly)
            {
                AleaRoleAuthorizationObject newMember = this.Repository.Factory.CreateAleaRoleAuthorizationObject(id);
                // When the factory returns an instance that is already valid for this id, nothing
                // is added and null is returned.
                if (newMember != null && !newMember.IsValid)
                {
                    newMember.InitNewObject();

                    // Set the parent
                    if(this.ParentObject is AleaRole)
                    {
                        newMember.AleaRole  = (AleaRole)this.ParentObject;
                    }                  
                    // The member is added after its role is set, so the collection only ever holds
                    // members that already know their owner.
                    this.AddMemberToCollection(newMember, true);
                    member = newMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }                    
            return member;
        }
        #endregion

        #region Notification Handling
        /// <summary>
        /// Notification telling a new object was added in the table
        /// </summary>
        /// <param name="notification">Notification which contains information about the object inserted</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections awaiting a refresh ignore inserts; the refresh
            // reloads them anyway.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                ObjectId newObjectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                AleaRoleAuthorizationObject memberObject = this.Repository.Factory.CreateAleaRoleAuthorizationObject(newObjectId);
                // Skips objects already initialized, so a repeated notification does not add the
                // same member twice.
                if (memberObject != null && !memberObject.IsValid)
                {
                    memberObject.InitObjectData(notification);
                    this.AddMemberToCollection(memberObject, true);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a wrapper over the data view factory extensions object
        /// </summary>
        public AleaRoleAuthorizationObjectsViewFactory ViewFactory
        {
            get
            {
                return new AleaRoleAuthorizationObjectsViewFactory(this);
            }
        }
        #endregion

        #region Classes, Factories & Wrappers
        /// <summary>
        /// This class provides the view factory for the collection AleaRoleAuthorizationObjects
        /// </summary>        
        public sealed class AleaRoleAuthorizationObjectsViewFactory : CollectionViewFactory<AleaRoleAuthorizationObjects, AleaRoleAuthorizationObject>
        {
            /// <summary>
            /// Initializes a new instance of the class
            /// </summary>
            /// <param name="collection">The collection object</param>
            internal AleaRoleAuthorizationObjectsViewFactory(AleaRoleAuthorizationObjects collection)
                : base(collection)
            {                         
            }
            
            /// <summary>
            /// Creates a view of the collection based on the specified selection filter.
            /// WARNING: Each time a filtered view is returned, a new collection and a new database call is performed.
            /// </summary>
            /// <param name="filter">The selection specified by users to limit the number of items loaded in the collection</param>
            /// <returns>A subset of the original collection with only the objects that match the filter</returns>
            public AleaRoleAuthorizationObjects CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                             
                // The view starts as a new read-only collection that is not tied to a parent.
                AleaRoleAuthorizationObjects filteredCollection = this.Collection.Repository.Factory.CreateAleaRoleAuthorizationObjects(null, true);
                if (filteredCollection != null)
                {
                    // Copies the source selection before the filter is appended, so the view
                    // narrows that selection.
                    filteredCollection.Init(this.Collection);
                    filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Marked read-only last, so Add and AddMany on the view throw.
                    filteredCollection.IsReadOnly = true;
                }
                
                return filteredCollection;
            }
        }        
        #endregion
        #region Bulk loading
        /// <summary>
        /// Creates a new bulk load object for the collection
        /// </summary>
        /// <returns>The bulk load object for the collection</returns>
        public AleaRoleAuthorizationObjectBulk CreateBulk()
        {
            // The parent id is read lazily when the bulk runs, so a parent object must exist by
            // then.
            AleaRoleAuthorizationObjectBulk collectionBulk = new AleaRoleAuthorizationObjectBulk(1, () => ParentObject.Id);
            return collectionBulk;
        }
        
        /// <summary>
        /// Adds multiple objects to the collection in a single bulk
        /// </summary>
        /// <param name="bulk">The collection bulk object</param>
        public void AddMany(AleaRoleAuthorizationObjectBulk bulk)
        {
            // Can't modify readonly collections
            if (!this.IsReadOnly)
            {
                GeneralBulk executionBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> data = executionBulk.Execute(this.GetObjectType());
                // Rows that do not belong to this collection are dropped, so only members of this
                // parent are added locally.
                CreateMembers(data.Where(memberData => this.BelongsToCollection(memberData)), DataLoadingType.LoadWithoutProperties);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        
        /// <summary>
        /// Returns a bulk load interface which can be used to reload pull the collection data based on the specified selection.
        /// If called, this method selects all objects in the collection at the time the Execute method is called. 
        /// </summary>
        /// <param name="loadingType">The loading type for the objects in the collection</param>
        /// <param name="returnType">The return type for the reload operation</param>
        /// <returns>A bulk load factory interface used to load objects or iterate properties in a collection</returns>
        public IBulkGeneralLoad<AleaRoleAuthorizationObjects> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.LoadWithoutProperties, DataReturnType returnType = DataReturnType.MemberCollection)
        {
            return new AleaRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        
        /// <summary>
        /// Returns a bulk load interface which can be used to reload and populate the collection based on the specified selection.
        /// If called, this method selects all objects in the collection at the time the Execute method is called.
        /// </summary>
        /// <returns>A bulk load factory interface used to load objects or iterate properties in a collection</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.LoadWithoutProperties, DataReturnType returnType = DataReturnType.MemberCollection)
        {
            return new AleaRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion
        #region Private BulkLoadFactory class
        /// <summary>
        /// This class provides the bulk factory that can be used to load and cache all objects in the collection
        /// </summary>        
        private sealed class AleaRoleAuthorizationObjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<AleaRoleAuthorizationObjects>
        {
            /// <summary>
            /// The current collection instance
            /// </summary>
            private readonly AleaRoleAuthorizationObjects _collection;
            /// <summary>
            /// Initializes a new instance of the class
            /// </summary>
            internal AleaRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType, AleaRoleAuthorizationObjects collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.AleaRoleAuthorizationObject, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads all of the properties of the mapped object in a single bulk
            /// </summary>
            public override void Load()
            {
                // Results load into this collection; the false flag marks this as a load into the
                // existing collection rather than a new one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaRoleAuthorizationObject.PropertiesOwner, false);
            }
            
            /// <summary>
            /// Loads the properties of the mapped object in a single bulk and creates a new collection of objects from the results
            /// </summary>
            /// <returns>The new collection of the loaded objects</returns>
            public AleaRoleAuthorizationObjects LoadToCollection()
            {
                AleaRoleAuthorizationObjects collection = this.Repository.Factory.CreateAleaRoleAuthorizationObjects(null, true);
                // The true flag marks this as a load into the new standalone collection created
                // just above.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaRoleAuthorizationObject.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion
    }
}
#endregion
