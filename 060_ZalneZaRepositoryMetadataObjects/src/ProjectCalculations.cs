using System;
using System.Linq;
using System.Collections;
using System.Linq.Expressions;
using System.Data;
using ZalneZa.Repository.Common;
using Common = ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Resources;

using T = ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ProjectCalculation collection
	/// </summary>
	public class ProjectCalculations : DataCollectionBase<T.ProjectCalculation>
	{
		internal static T.ProjectCalculation GetOrSelect(ZalneZa.Repository.Metadata.Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
                T.ProjectCalculation item;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
					return item;
				var collection = repository.Factory.CreateProjectCalculations(null, true);
				
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		
		#region Construction
		
		/// <summary>
		/// Internal constructor - can be created only by repository app and metadata
		/// </summary>
		protected internal ProjectCalculations(DataObjectBase parent) : base(parent)
		{
		}
		
		#endregion
		
		
		/// <summary>
		/// Collection data accessor
		/// </summary>
		public T.ProjectCalculation this[string memberName] 
		{
			get
			{
				T.ProjectCalculation result = Name(memberName);
				if(result == null && Repository.IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				return result;
			}
		}
	
		/// <summary>
		/// Gets a value indicating whether the collection contains an object with a specific name.
		/// </summary>
		/// <param name="name"> The name of the object to locate.</param>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
			
		/// <summary>
		/// Gets the object that has a specific name.
		/// </summary>
		///<param name="name"> The name of the object to get.</param>
		///<param name="item">The object that has a specific name.</param>
		/// <returns> True if an object with the specified name is found; false otherwise.</returns>
		public bool TryGet(string name, out T.ProjectCalculation item)
		{
			item = Name(name);
			return item != null;
		}
		
		/// <summary>
		/// Gets the object that has a specific name.
		/// </summary>
		///<param name="name"> The name of the object to get.</param>
		///<returns>The object that has a specific name or null if not found.</returns>
		public T.ProjectCalculation TryGet(string name)
		{
			return Name(name);
		}
		
		
		#region Private Methods

		private T.ProjectCalculation Name(string membername)
		{
			if (membername == null)
				return null;
				
			foreach (T.ProjectCalculation item in this)
			{
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
					return item;
			}
			return null;
		}
		
		#endregion
		
		

		/// <summary>
		/// Returns object type for the collection instance
		/// </summary>
		/// <returns></returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectCalculation;
		}
		
		#region Load and Create methods 

		internal override T.ProjectCalculation CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			T.ProjectCalculation obj  = Repository.Factory.CreateProjectCalculation(id); 
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
			return obj;
		}


		#endregion
		
		#region Creating of instances

		/// <summary>
		/// Creates an instance of a project calculation instance with a generated ObjectId.
		/// </summary>
		public T.ProjectCalculation Add()
		{
			return Add(ObjectId.NewId());
		}
		
		/// <summary>
		/// Creates an instance of a project calculation instance with the specified object id.
		/// </summary>
		public T.ProjectCalculation Add(ObjectId id)
		{
			T.ProjectCalculation obj = null;

			if (!IsReadOnly)
			{
				T.ProjectCalculation item = Repository.Factory.CreateProjectCalculation(id);
				if (item != null)
				{
					if (!item.IsValid)
					{
						item.InitNewObject();
						// Both the alias id and the project are copied from the parent, so this
						// collection must be owned by a ProjectAlias; any other parent fails the
						// cast.
						item.IDProjectAlias = ParentObject.Id;
						// Reading Project on the alias here means an alias with no project fails
						// the Add after InitNewObject has already run.
						item.Project = ((T.ProjectAlias)ParentObject).Project;;
						AddMemberToCollection(item, true);
						obj = item; 
					}
				}
			}
			else 
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			
			return obj;
		}
		
		#endregion

	

		
	
		#region Object notifications

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested) 
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
		
				T.ProjectCalculation obj = Repository.Factory.CreateProjectCalculation(id);
				if (obj != null)
				{
					if(!obj.IsValid)
					{
						obj.InitObjectData(notification);
						AddMemberToCollection(obj, true);
					}
				}
			}
		}
		#endregion

		
		#region View

		/// <summary>
		/// Creates view input
		/// </summary>
		public ProjectCalculationsViewFactory ViewFactory
		{
			get
			{
				return new ProjectCalculationsViewFactory(this);
			}
		}
		
		/// <summary>
		/// View factory for ProjectCalculation
		/// </summary>
		public sealed class ProjectCalculationsViewFactory : CollectionViewFactory<T.ProjectCalculations, T.ProjectCalculation>
		{
			internal ProjectCalculationsViewFactory(T.ProjectCalculations collection) : base(collection) {}

			/// <summary>
			/// Creates view from a collection using the specified filter (it is combined with existing collection filter).
			/// </summary>
			/// <param name="filter">The filter to use</param>
			public T.ProjectCalculations CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				
				T.ProjectCalculations collection = Collection.Repository.Factory.CreateProjectCalculations(null, true);
				if (collection != null)
				{
					//set the initial query
		            collection.Init(Collection);

		            //set additional filtering condition - the view filter is combined as custom filter to the existing filtering of the original collection
		            collection.SelectionSettings.CustomFilters.Add(filter.ToString());
					
		            //collection is read only
		            collection.IsReadOnly = true;
				}
				return collection;
			}
		}
		#endregion

		#region Bulk Loading

		/// <summary>
		/// Creates Add bulk input
		/// </summary>
		public ProjectCalculationBulk CreateBulk()
		{
			// The parent id is passed lazily, so it is read when the bulk runs and not when the
			// bulk is created.
			return new ProjectCalculationBulk(1, ()=>ParentObject.Id);
		}

		public void AddMany(ProjectCalculationBulk bulk)
		{
			if (!IsReadOnly)
			{
				// The bulk is executed against the store first and members are created afterwards,
				// so OnObjectAdded finds them already valid and does not build them a second time.
				var objectsCreatedInBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var objectResults = objectsCreatedInBulk.Execute(GetObjectType());

				//create objects after bulk operation so the OnObjectAdded method will not have to create new objects
				CreateMembers(objectResults.Where(BelongsToCollection));
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
		}


		/// <summary>
		/// Returns an object to create a bulk general load operation. The loaded data is not automatically converted to collection.
		/// </summary>
		/// <param name="loadingType">The level of data to load</param>
		/// <param name="returnType">The type determining what to return data load result</param>
		public IBulkGeneralLoad<T.ProjectCalculations> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.Original)
		{
			return new ProjectCalculationsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}
		
		/// <summary>
		/// Returns an object to create a bulk collection load operation. The loaded data is automatically converted to collection.
		/// </summary>
		/// <param name="loadingType">The level of data to load</param>
		/// <param name="returnType">The type determining what to return data load result</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.Original)
		{
			return new ProjectCalculationsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		
		#endregion

		#region Selection by owner

		/// <summary>
		/// Returns a read only collection of objects with the specified owner.
		/// </summary>
		/// <param name="OwnerID">The owner to select by</param>
		public T.ProjectCalculations GetObjectsWithOwnerID(ObjectId OwnerID)
		{
			// The result keeps this collection's parent but is filtered only by owner, and it is
			// read-only.
			T.ProjectCalculations collection = Repository.Factory.CreateProjectCalculations(ParentObject, true);
			if (collection != null)
			{
				// The owner filter compares the string form of the id, since OwnerID is stored as
				// a string.
				collection.Init(ObjectDescriptors.ProjectCalculation.Properties.OwnerID, OwnerID.ToString());
				collection.IsReadOnly = true;
			}
			return collection;
		}

		#endregion

		#region Bulk Loading Factory
		private sealed class ProjectCalculationsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<T.ProjectCalculations>
		{
			private readonly ProjectCalculations _collection;
			
			internal ProjectCalculationsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectCalculations collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectCalculation, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}
			

			public override void Load()
			{
				// Load fills the calling collection in place; the false flag differs from
				// LoadToCollection, which passes true.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectCalculation.PropertiesOwner, false);
			}

			public T.ProjectCalculations LoadToCollection()
			{
				// LoadToCollection fills a new root collection without a parent and leaves the
				// source collection untouched.
				var collection = Repository.Factory.CreateProjectCalculations(null, true);

				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectCalculation.PropertiesOwner, true);
				return collection;
			}
		}
		#endregion
	}
}
