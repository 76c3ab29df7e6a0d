using System;
using System.Collections;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;


namespace ZalneZa.Repository.Metadata.Objects
{
    public  partial class ProjectDimensionAttributes : DataCollectionBase<ProjectDimensionAttribute>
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
		internal static  ProjectDimensionAttribute GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id short-circuits before any cache or repository lookup, so callers
			// get null rather than an exception.
			if (ObjectId.IsNullOrEmpty(id))
            {
				return null;
			}

            // The cache lookup is made for the repository user registered for this repository, so
            // visibility is decided per user.
            var current = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
            ProjectDimensionAttribute result;
            if (repository.Cache.GetObjectIfVisible(current, id, out result, checkTypeConsistency))
            {
                return result;
            }

		    // On a cache miss a throwaway collection is initialised for the single id and asked
		    // for its only member; a null factory result yields null.
		    var collection = repository.Factory.CreateProjectDimensionAttributes(null, true);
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
        protected internal ProjectDimensionAttributes(DataObjectBase parent)
            : base(parent)
        { }
		#endregion

        /// <summary>
        /// Get type of the objects held by this collection.
        /// </summary>
        /// <returns>Data type object.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectDimensionAttribute;
        }
		
		#region Private methods
        /// <summary>
        /// Create ProjectDimensionAttribute object.
        /// 
        /// PS: Each collection needs to be able to create a single object from its collection,
        /// that inherits DataObjectBase class.
        /// </summary>
        /// <param name="data">Data that needs to be initialized in it.</param>
        /// <param name="loadingType">Type of loading.</param>
        /// <returns>ProjectDimensionAttribute object.</returns>
        internal override ProjectDimensionAttribute CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the row's id slot.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var itemObject = Repository.Factory.CreateProjectDimensionAttribute(id);
            // Only objects not yet valid take the row data; an already valid object from the
            // factory is returned unchanged.
            if (itemObject != null && itemObject.IsValid == false)
            {
                itemObject.InitObjectData(data, loadingType);
            }
            
            return itemObject;
        }
		#endregion
		#region Public methods
        /// <summary>
        /// Creates a new ProjectDimensionAttribute object with a new id and adds it to the current collection.
        /// </summary>
        /// <returns>New ProjectDimensionAttribute object.</returns>
        public ProjectDimensionAttribute Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new ProjectDimensionAttribute object with the specified id and adds it to the current collection.
        /// </summary>
        /// <param name="id">ObjectId of the object that needs to be added to collection.</param>
        /// <returns>New ProjectDimensionAttribute object, or null if the object could not be created.</returns>
        public ProjectDimensionAttribute Add(ObjectId id)
        {
            ProjectDimensionAttribute result = null;
            if (!IsReadOnly)
            {
                var itemObject = Repository.Factory.CreateProjectDimensionAttribute(id);
                if (itemObject != null && itemObject.IsValid == false)
                {
                    itemObject.InitNewObject();

                    // Unlike the data source settings collection, the parent id is always
                    // assigned, so the parent must exist; the setter also triggers re-parenting.
                    itemObject.IDProjectAlias = ParentObject.Id;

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
            // Insert notifications are skipped while a refresh is pending, since the reload will
            // include the object.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // take id from data received
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                
                // create object from that data
                var itemObject = Repository.Factory.CreateProjectDimensionAttribute(id);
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
        public ProjectDimensionAttributesViewFactory ViewFactory
        {
            get { return new ProjectDimensionAttributesViewFactory(this); }
        }

        /// <summary>
        /// Creates a bulk object used to add many objects to this collection at once.
        /// </summary>
        /// <returns>New bulk object.</returns>
        public ProjectDimensionAttributeBulk CreateBulk()
        {
            // The first argument is passed as 13, the value this bulk takes for this object type;
            // the parent id is read when the bulk runs.
            return new ProjectDimensionAttributeBulk(13, () => ParentObject.Id);
        }

        /// <summary>
        /// Inserts all objects of the bulk and adds those belonging to this collection.
        /// </summary>
        /// <param name="bulk">Bulk with objects to insert.</param>
        public void AddMany(ProjectDimensionAttributeBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var insertedData = generalBulk.Execute(GetObjectType());
                // Only inserted rows belonging to this collection become members; rows for other
                // parents are inserted but not added here.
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
        public IBulkGeneralLoad<ProjectDimensionAttributes> CreateBulkLoad(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.All)
        {
            return new ProjectDimensionAttributesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a bulk load that loads data into this collection.
        /// </summary>
        /// <param name="loadingType">Type of loading.</param>
        /// <param name="returnType">Type of returned data.</param>
        /// <returns>Bulk load object.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.All)
        {
            return new ProjectDimensionAttributesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
		#endregion
	}


    public  partial class ProjectDimensionAttributes 
    {
        #region Bulk load factory class

        private sealed class ProjectDimensionAttributesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectDimensionAttributes>
        {
            private readonly ProjectDimensionAttributes _collection;

            internal ProjectDimensionAttributesBulkLoadFactory(BulkLoadType bulkLoadType,
                                                 ProjectDimensionAttributes collection,
                                                 DataLoadingType loadingType,
                                                 DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectDimensionAttribute, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectDimensionAttribute.PropertiesOwner, false);
            }

            public ProjectDimensionAttributes LoadToCollection()
            {
                var newCollection = Repository.Factory.CreateProjectDimensionAttributes(null, true);
                LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectDimensionAttribute.PropertiesOwner, true);
                return newCollection;
            }
        }
        
        #endregion //Bulk load factory class    
    
        #region View factory class

        /// <summary>
        /// Collection view factory class.
        /// </summary>
        public sealed class ProjectDimensionAttributesViewFactory : CollectionViewFactory<ProjectDimensionAttributes, ProjectDimensionAttribute>
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            internal ProjectDimensionAttributesViewFactory(ProjectDimensionAttributes collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a new view collection from <see cref="ProjectDimensionAttributes">ProjectDimensionAttributes</see> that matches 
            /// the specified filter. The created collection is already initialized and contains all the objects from repository that match the filter.
            /// </summary>
            /// <param name="filter"><see cref="SelectionFilter">SelectionFilter</see> object that defines all selection rules.</param>
            /// <returns><see cref="ProjectDimensionAttributes">ProjectDimensionAttributes</see> object.</returns>
            public ProjectDimensionAttributes CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var feedCollection = Collection.Repository.Factory.CreateProjectDimensionAttributes(null, true);

                if (feedCollection != null)
                {
                    // The view starts from the source collection's settings and adds the filter
                    // text, so it narrows what the source selects.
                    feedCollection.Init(Collection);
                    feedCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is read-only, so adds throw and insert notifications are ignored.
                    feedCollection.IsReadOnly = true;
                }

                return feedCollection;
            }
        }
        
        #endregion //View factory class
    }
}
