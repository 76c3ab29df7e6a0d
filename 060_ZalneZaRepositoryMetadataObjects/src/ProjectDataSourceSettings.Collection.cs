using System;
using System.Collections;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;


namespace ZalneZa.Repository.Metadata.Objects
{
    public  partial class ProjectDataSourceSettings : DataCollectionBase<ProjectDataSourceSetting>
    {
		#region Static members

		

		#region Static calculated properties


		#endregion
		
		#endregion
		#region Private fields
		#endregion
		#region Construction

        /// <summary>
        /// Static getter of single object that allows calling without creation of caller object.
        /// </summary>
        /// <param name="repository">Repository object.</param>
        /// <param name="id">ObjectId of the object you want to acquire.</param>
        /// <param name="checkTypeConsistency">Specifies if type of object retrieved from repository is the same as type of object being selected.</param>
        /// <returns>New object of the specified type if found in repository. Null if not found or ObjectId.Empty was specified.</returns>
		internal static  ProjectDataSourceSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id short-circuits before any cache or repository lookup, so callers
			// get null rather than an exception.
			if (ObjectId.IsNullOrEmpty(id))
            {
				return null;
			}

            // The cache lookup is made for the repository user registered for this repository, so
            // visibility is decided per user, not globally.
            var current = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
            ProjectDataSourceSetting result;
            // A cached object visible to this user is returned directly; only a cache miss costs a
            // round trip to the repository.
            if (repository.Cache.GetObjectIfVisible(current, id, out result, checkTypeConsistency))
            {
                return result;
            }

		    // On a miss a throwaway collection is created, initialised for the single id, and
		    // asked for its only member; a null factory result yields null.
		    var collection = repository.Factory.CreateProjectDataSourceSettings(null, true);
			if (collection != null)
			{
				collection.Init(id);
				return collection.GetOnlyOne();
			}
			
			return null;
		}
		
		/// <summary>
		/// Base constructor called when creating Collection object.
		/// </summary>
        /// <param name="parent">Parent object with reference to the instance.</param>
        protected internal ProjectDataSourceSettings(DataObjectBase parent)
            : base(parent)
        { }
		#endregion

        /// <summary>
        /// Get type of the objects held by this collection.
        /// </summary>
        /// <returns>Data type object.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectDataSourceSetting;
        }
		
		#region Private methods
        /// <summary>
        /// Create ProjectDataSourceSetting object.
        /// 
        /// PS: Each collection needs to be able to create a single object from its collection,
        /// that inherits DataObjectBase class.
        /// </summary>
        /// <param name="data">Data that needs to be initialized in it.</param>
        /// <param name="loadingType">Type of loading.</param>
        /// <returns>ProjectDataSourceSetting object.</returns>
        internal override ProjectDataSourceSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is taken from the id slot of the raw row and rebuilt from its string form, so
            // any value whose text parses as an id is accepted.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var itemObject = Repository.Factory.CreateProjectDataSourceSetting(id);
            // Only objects not yet valid are initialised from the row; an object the factory hands
            // back already valid keeps its current data and the row is ignored.
            if (itemObject != null && itemObject.IsValid == false)
            {
                itemObject.InitObjectData(data, loadingType);
            }
            
            return itemObject;
        }
		#endregion
		#region Public methods
        /// <summary>
        /// Creates a new ProjectDataSourceSetting object with a new id and adds it to the current collection.
        /// </summary>
        /// <returns>New ProjectDataSourceSetting object.</returns>
        public ProjectDataSourceSetting Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new ProjectDataSourceSetting object with the specified id and adds it to the current collection.
        /// </summary>
        /// <param name="id">ObjectId of the object that needs to be added to collection.</param>
        /// <returns>New ProjectDataSourceSetting object, or null if the object could not be created.</returns>
        public ProjectDataSourceSetting Add(ObjectId id)
        {
            ProjectDataSourceSetting result = null;
            // A read-only collection, such as a filtered view, throws instead of silently
            // returning null.
            if (!IsReadOnly)
            {
                var itemObject = Repository.Factory.CreateProjectDataSourceSetting(id);
                // If the factory returns null or an object that is already valid, nothing is added
                // and null is returned.
                if (itemObject != null && itemObject.IsValid == false)
                {
                    itemObject.InitNewObject();

                    // The parent link is set only when the collection hangs off a
                    // ProjectDataSource; under any other parent the new item keeps no data source
                    // reference.
                    if (ParentObject is ProjectDataSource) { itemObject.ProjectDataSource = ParentObject as ProjectDataSource; }

                    AddMemberToCollection(itemObject);
                    result = itemObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return result;
        }

        /// <summary>
        /// Used when object was added and we need to load it in the current collection.
        /// 
        /// PS: Good implementation: this method is called by Repository after it receives notification from the server that the object has been inserted.
        /// </summary>
        /// <param name="notification">Inserted object notification.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored while a refresh is pending, because the reload will bring
            // the inserted object anyway and adding it now could duplicate it.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // take id from data received
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                
                // create object from that data
                var itemObject = Repository.Factory.CreateProjectDataSourceSetting(id);
                if (itemObject != null && itemObject.IsValid == false)
                {
                    itemObject.InitObjectData(notification);
                    AddMemberToCollection(itemObject);
                }
            }
        }

        /// <summary>
        /// Factory for creating filtered views of this collection.
        /// </summary>
        public ProjectDataSourceSettingsViewFactory ViewFactory
        {
            get { return new ProjectDataSourceSettingsViewFactory(this); }
        }

        /// <summary>
        /// Creates a bulk object used to add many objects to this collection at once.
        /// </summary>
        /// <returns>New bulk object.</returns>
        public ProjectDataSourceSettingBulk CreateBulk()
        {
            // The first argument is passed as 1, the value this bulk takes for this object type;
            // the parent id is read lazily when the bulk is executed, not when it is created.
            return new ProjectDataSourceSettingBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Inserts all objects of the bulk and adds those belonging to this collection.
        /// </summary>
        /// <param name="bulk">Bulk with objects to insert.</param>
        public void AddMany(ProjectDataSourceSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var insertedData = generalBulk.Execute(GetObjectType());
                // The bulk may insert rows for other parents, so only rows belonging to this
                // collection become members; the rest are inserted but not added here.
                CreateMembers(insertedData.Where(BelongsToCollection), default(DataLoadingType));
                return;
            }

            throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        /// <summary>
        /// Creates a general bulk load for this collection.
        /// </summary>
        /// <param name="loadingType">Type of loading.</param>
        /// <param name="returnType">Type of returned data.</param>
        /// <returns>Bulk load object.</returns>
        public IBulkGeneralLoad<ProjectDataSourceSettings> CreateBulkLoad(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.All)
        {
            return new ProjectDataSourceSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a bulk load that loads data into this collection.
        /// </summary>
        /// <param name="loadingType">Type of loading.</param>
        /// <param name="returnType">Type of returned data.</param>
        /// <returns>Bulk load object.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.All)
        {
            return new ProjectDataSourceSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
		#endregion
	}


    public  partial class ProjectDataSourceSettings 
    {
        #region Bulk load factory class

        /// <summary>
        /// Backs both bulk load kinds: Load fills the owning collection, LoadToCollection fills a
        /// fresh collection and leaves the owner untouched.
        /// </summary>
        private sealed class ProjectDataSourceSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectDataSourceSettings>
        {
            private readonly ProjectDataSourceSettings _collection;

            internal ProjectDataSourceSettingsBulkLoadFactory(BulkLoadType bulkLoadType,
                                                 ProjectDataSourceSettings collection,
                                                 DataLoadingType loadingType,
                                                 DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectDataSourceSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // The false flag marks loading into the existing collection rather than a newly
                // created one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectDataSourceSetting.PropertiesOwner, false);
            }

            public ProjectDataSourceSettings LoadToCollection()
            {
                var newCollection = Repository.Factory.CreateProjectDataSourceSettings(null, true);
                // The true flag marks loading into the newly created collection returned to the
                // caller.
                LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectDataSourceSetting.PropertiesOwner, true);
                return newCollection;
            }
        }
        
        #endregion //Bulk load factory class    
    
        #region View factory class

        /// <summary>
        /// Collection view factory class.
        /// </summary>
        public sealed class ProjectDataSourceSettingsViewFactory : CollectionViewFactory<ProjectDataSourceSettings, ProjectDataSourceSetting>
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            internal ProjectDataSourceSettingsViewFactory(ProjectDataSourceSettings collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a new view collection from <see cref="ProjectDataSourceSettings">ProjectDataSourceSettings</see> that matches 
            /// the specified filter. The created collection is already initialized and contains all the objects from repository that match the filter.
            /// </summary>
            /// <param name="filter"><see cref="SelectionFilter">SelectionFilter</see> object that defines all selection rules.</param>
            /// <returns><see cref="ProjectDataSourceSettings">ProjectDataSourceSettings</see> object.</returns>
            public ProjectDataSourceSettings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var feedCollection = Collection.Repository.Factory.CreateProjectDataSourceSettings(null, true);

                if (feedCollection != null)
                {
                    // The view copies the source collection's settings and then narrows them with
                    // the filter text, so it selects a subset of what the source would select.
                    feedCollection.Init(Collection);
                    feedCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only: Add, AddMany and insert notifications do not change
                    // them.
                    feedCollection.IsReadOnly = true;
                }

                return feedCollection;
            }
        }
        
        #endregion //View factory class
    }
}
