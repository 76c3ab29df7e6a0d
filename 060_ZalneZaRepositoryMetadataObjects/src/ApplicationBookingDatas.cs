using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;



namespace ZalneZa.Repository.Metadata.Objects
{
     ///<summary>
	/// Represents a strongly typed collection of ApplicationBookingData objects.
	///</summary>

	public class ApplicationBookingDatas : DataCollectionBase<ApplicationBookingData>
	{
		#region static methods
		 /// <summary>
		 /// Adds a new member bound to the parent store without going through the
		 /// IDApplicationBookingStore property setter; the id is validated first and then written
		 /// with SetValue.
		 /// </summary>
		 internal ApplicationBookingData AddWithoutMainCollectionLoading()
		{
			// A fresh id is generated on every call, so two calls never produce the same member.
			var objectId = ObjectId.NewId();
		
			ApplicationBookingData newMember = null;
			
			if(!IsReadOnly)
			{
				var newAddedMember = Repository.Factory.CreateApplicationBookingData(objectId);	
				// A null factory result or an already valid object is skipped, and the method then
				// returns null instead of adding it.
				if( !(newAddedMember is null) && !newAddedMember.IsValid )
				{
					newAddedMember.InitNewObject();
	var parentID= ParentObject.Id;
	// Validation runs before SetValue so that a rejected parent id never reaches the member's
	// data.
	newAddedMember.ValidatePropertyValue(ApplicationBookingData.ObjectType.Properties.IDApplicationBookingStore, parentID,"IDApplicationBookingStore");
	newAddedMember.SetValue(ApplicationBookingData.ObjectType.Properties.IDApplicationBookingStore,parentID);

					// The member is added only after its parent id is set, so the collection never
					// holds a member without a store.
					AddMemberToCollection(newAddedMember, true);
					newMember = newAddedMember;
				}
			}
			else
			{
				// Read-only collections throw instead of returning null; null is kept for the case
				// where the factory gave nothing usable.
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return newMember;
		}

		/// <summary>
		/// Tries the cache first and falls back to a one-off read-only collection limited to this
		/// id; a null or empty id returns null without any lookup.
		/// </summary>
		internal static ApplicationBookingData GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationBookingData result;
				// Cache visibility is checked for the repository user of this registration, so an
				// object cached for another user is not returned here.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency)) 
					return result;

				var readOnlyCollection = repository.Factory.CreateApplicationBookingDatas(null, true);
				if(!ReferenceEquals(readOnlyCollection,null))
				{
					// Init(id) limits the collection to this single id, and GetOnlyOne then
					// returns that record from storage.
					readOnlyCollection.Init(id);	
					return readOnlyCollection.GetOnlyOne();
				}
			}

			return null; 
		}
		#endregion

		#region constructors
		protected internal ApplicationBookingDatas(DataObjectBase parent) : base(parent)
		{			
		}
		#endregion

		#region properties
		#endregion

		#region methods

		
		/// <summary>
		/// Gets ApplicationBookingData type descriptor
		/// </summary>
		/// <returns>Type descriptor.</returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationBookingData;
		}

		/// <summary>
		/// Creates an adequate member object.
		/// </summary>
		/// <param name="data">Object data.</param>
		/// <param name="loadingType">Loading type.</param>
		/// <returns>ApplicationBookingData member object.</returns>
		internal override ApplicationBookingData CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// Expects the id at ObjectProperties.IdProperty.Index in the row, stored as a string
			// that ObjectId can parse.
			var memberId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());	
			var member = Repository.Factory.CreateApplicationBookingData(memberId);
			// Row data is applied only to a freshly created object; an object that is already
			// valid is returned as it is.
			if(!(member is null) && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}
			return member;
		}

		/// <summary>
		/// Adds new ApplicationBookingData object with new id to the collection.
		/// </summary>
		/// <returns>Added ApplicationBookingData object or null if object wasn't added.</returns>
		public ApplicationBookingData Add()
		{
			// Each call generates a new id, so repeated calls add separate members.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds new ApplicationBookingData object with specified id to the collection.
		/// </summary>
		/// <param name = "id">ApplicationBookingData object id.</param>
		/// <returns>Added ApplicationBookingData object or null if object wasn't added.</returns>
		public ApplicationBookingData Add(ObjectId id)
		{
			ApplicationBookingData newMember = null;
			
			if(!IsReadOnly)
			{
				var newAddedMember = Repository.Factory.CreateApplicationBookingData(id);	
				if( !(newAddedMember is null) && !newAddedMember.IsValid )
				{
					newAddedMember.InitNewObject();
					// Links the new member to the owning store through the property setter, unlike
					// AddWithoutMainCollectionLoading.
					newAddedMember.IDApplicationBookingStore = ParentObject.Id;

					AddMemberToCollection(newAddedMember, true);
					newMember = newAddedMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return newMember;
		}

		/// <summary>
		/// Called when ApplicationBookingData object is added to the repository.
		/// </summary>
		/// <param name="notification">Notification</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections waiting for a refresh ignore inserts, because a
			// refresh reloads them anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// The notification row holds the id as an ObjectId at the id index, with no string
				// parse as in CreateMember.
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var newMember = Repository.Factory.CreateApplicationBookingData(id);	
				if(!(newMember is null) && !newMember.IsValid)
				{
					newMember.InitObjectData(notification);
					AddMemberToCollection(newMember, true);
				}
			}
		}

		/// <summary>
		/// Gets collection's view factory.
		/// </summary>
		/// <value>Collection's view factory.</value>
		public ApplicationBookingDatasViewFactory ViewFactory
		{
			get
			{
				// A new factory is returned on every get, so none of its state is shared between
				// callers.
				return new ApplicationBookingDatasViewFactory(this);
			}
		}

		/// <summary>
		/// Creates an Application Booking Data bulk.
		/// </summary>
		/// <returns>ApplicationBookingDataBulk</returns>
		public ApplicationBookingDataBulk CreateBulk()
		{
			// The parent id is passed as a delegate, so it is read when the bulk runs rather than
			// when it is created.
			return new ApplicationBookingDataBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Adds many objects to database and collection simultaneously using bulk.
		/// </summary>
		/// <param name="bulk">Bulk with properties.</param>
		public void AddMany(ApplicationBookingDataBulk bulk)
		{
			if (!IsReadOnly)
			{
				var actionBulk = Repository.BulkFactory.FromBulkCollection(bulk);
		
				var data = actionBulk.Execute(GetObjectType());

				// Bulk execution can return rows that belong to other stores, so only rows
				// accepted by BelongsToCollection become members.
				CreateMembers(data.Where(BelongsToCollection), DataLoadingType.All);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		/// <summary>
		/// Creates bulk load for collection
		/// </summary>
		/// <returns>Load factory.</returns>
		public IBulkGeneralLoad<ApplicationBookingDatas> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.Paged)
		{
			return new ApplicationBookingDatasBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates bulk load for collection for collection loading
		/// </summary>
		/// <returns>Load collection factory.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.Paged)
		{
			return new ApplicationBookingDatasBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		#endregion

		#region view support

		/// <summary>
		/// Provides access to some data collection common view creation functionallity.
		/// </summary>
		public sealed class ApplicationBookingDatasViewFactory : CollectionViewFactory<ApplicationBookingDatas, ApplicationBookingData>
		{
			#region constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="ApplicationBookingDatasViewFactory"/> class.
			/// </summary>
			internal ApplicationBookingDatasViewFactory(ApplicationBookingDatas collection) : base(collection)
			{
			}
			#endregion

			#region methods

			/// <summary>
			/// Creates a data view that is filtered with a specified filter.
			/// </summary>
			/// <param name="filter">Filter to be applied to resulting data.</param>
			/// <returns>Created data view.</returns>
			public ApplicationBookingDatas CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				var viewCollection = Collection.Repository.Factory.CreateApplicationBookingDatas(null, true);
				if(!ReferenceEquals(viewCollection, null))
				{
					// The view is initialised from the source collection, then narrowed by the
					// filter and locked against Add and AddMany.
					viewCollection.Init(Collection);
					// The filter is stored in its string form and added to any filters the view
					// already inherits.
					viewCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
					viewCollection.IsReadOnly = true;
				}

				return viewCollection;
			}

			#endregion
		}
		#endregion

		#region bulk support

		/// <summary>
		/// ApplicationBookingDatas bulk load factory.
		/// </summary>
		private sealed class ApplicationBookingDatasBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingDatas>
		{
			private readonly ApplicationBookingDatas _collection;

			/// <summary>
			/// Initializes a new instance of the ApplicationBookingDatasBulkLoadFactory class.
			/// </summary>
			/// <param name="bulkLoadType">Bulk load type</param>
			/// <param name="collection">Loading collection.</param>
			/// <param name="loadingType">Properties that will be loaded.</param>
			/// <param name="returnType">Representation of loaded data.</param>
			internal ApplicationBookingDatasBulkLoadFactory(
				BulkLoadType bulkLoadType, ApplicationBookingDatas collection, 
				DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingData, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			/// <summary>
			/// Loads collection's data
			/// </summary>
			public override void Load()
			{
				// The final false loads into this collection; LoadToCollection passes true and
				// loads into a fresh read-only one.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingData.PropertiesOwner, false);
			}

			/// <summary>
			/// Loads collection's data to the new collection
			/// </summary>
			/// <returns>loaded collection</returns>
			public ApplicationBookingDatas LoadToCollection()
			{
				// The new collection has no parent, so it only supports reading.
				var collection = Repository.Factory.CreateApplicationBookingDatas(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingData.PropertiesOwner, true);
				return collection;
			}
		}
		#endregion
	}
}
