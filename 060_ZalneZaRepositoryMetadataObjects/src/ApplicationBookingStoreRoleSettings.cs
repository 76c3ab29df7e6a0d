using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Genereted Collection class that holds ApplicationBookingStoreRoleSetting objects
	/// </summary>
	/// <threadsafety instance="true">
	/// <b>Please, be carefull!!!!</b>
	/// All the library objects are accessed via singleton objects that handle multithread
	/// accesses to the data. When a function (all methods in this object) is called in this object, 
	/// the object is locked until the method is prosessed. So if you get e.g an collection 
	/// from this object in one thread and try to loop it in another thread the collection is locked and 
	/// any access (like update, insert or refresh) has to wait until the collection is released.
	/// 
	/// Also make sure that the object (collection in this case) is not modified by several threads
	/// at the same time.
	/// </threadsafety>
	public class ApplicationBookingStoreRoleSettings : DataCollectionBase<ApplicationBookingStoreRoleSetting>
	{
		/// <summary>
		/// Returns the cached object when the current user may see it; otherwise it runs a one-item
		/// query by id. Null or empty ids return null without touching the cache or the database.
		/// </summary>
		internal static ApplicationBookingStoreRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationBookingStoreRoleSetting item;
				// The cache check depends on the user registered for this repository, so two users
				// can get different results for the same id.
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
					return item;

				// The collection is created without a parent, so the query is limited only by the
				// id passed to Init below.
				var filteredCollection = repository.Factory.CreateApplicationBookingStoreRoleSettings(null, true);
				if (filteredCollection != null)
				{
					filteredCollection.Init(id);
					// The result is null when the query finds nothing, for example when the user
					// cannot see the object.
					return filteredCollection.GetOnlyOne();
				}
			}
			return null;
		}
      /// <summary>
      /// Internal constructor with parent as a parameter
      /// </summary>
      /// <param name="parent">Parent of this collection</param>
		protected internal ApplicationBookingStoreRoleSettings(DataObjectBase parent) : base(parent){}

      /// <summary>
      /// Method for retrieving information about the type of the object(s) in the collection.
      /// </summary>
      /// <returns>ObjectType object that explains the information about the type of the object in the collection.</returns>
      internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationBookingStoreRoleSetting;
		}

      /// <summary>
      /// Creates new ApplicationBookingStoreRoleSetting member with the specified id and the960 initial values
      /// </summary>
      /// <param name="data">Precalulated data</param>
      /// <param name="loadingType">Indicates whether object should be delay loaded</param>
      /// <returns>New instance of ApplicationBookingStoreRoleSetting class</returns>
      internal override ApplicationBookingStoreRoleSetting CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
		{
			// The id column is read through ToString and parsed again, so any value whose text
			// form is a valid ObjectId is accepted.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			
			ApplicationBookingStoreRoleSetting member = Repository.Factory.CreateApplicationBookingStoreRoleSetting(id);

			// A factory instance that is already valid is returned unchanged, so data already held
			// is never overwritten by this row.
			if (member != null && !member.IsValid)
				member.InitObjectData(data, loadingType);

			return member;
		}

      /// <summary>
      /// Adds new instance of ApplicationBookingStoreRoleSetting object. It initializes object as a new
      /// object, that means that the state of the object does not correspond to the state of
      /// the object in the database.
      /// Note that after calling this method, this collection is marked as new and you can not use 
      /// readonly filters to get any data.
      /// </summary>
      /// <returns>New object of ApplicationBookingStoreRoleSetting type.</returns>
      public ApplicationBookingStoreRoleSetting Add()
		{
			return Add(ObjectId.NewId());
		}

      /// <summary>
      /// Adds new object to the ApplicationBookingStoreRoleSettings collection by using specified identifier (databaseid) 
      /// as the identifier of the object.
      /// Repoistory does the validation of the uniqness of the given identifier, if object with the given identifier 
      /// already exists in the repository then ObjectExistsException is thrown.
      /// </summary>
      /// <param name="id">
      /// Identifier that represents unique id for ApplicationBookingStoreRoleSetting object.
      /// </param>
      /// <returns>
      /// The added ApplicationBookingStoreRoleSetting object to the collection or null if the CollectionIsReadOnly property is
      /// set to true or there was no permission for creating the new object.
      /// </returns>
      /// <exception cref="ObjectExistsException">
      /// Exception will be thrown if the object does not exists and if CheckForExistance property is set to true.
      /// </exception>
      public ApplicationBookingStoreRoleSetting Add(ObjectId id)
		{
			// This stays null when the factory returns null or returns an object that is already
			// valid, so callers must check the result.
			ApplicationBookingStoreRoleSetting addedMember = null;

			if (!IsReadOnly)
			{
				ApplicationBookingStoreRoleSetting newMember = Repository.Factory.CreateApplicationBookingStoreRoleSetting(id);
			
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitNewObject();
					// The role link is taken from the parent, so ParentObject must be set before
					// Add is called.
					newMember.IDRole = ParentObject.Id;
					
					// The member is added only after InitNewObject and the parent id are set, so
					// the collection never holds a half-initialised member.
					AddMemberToCollection(newMember, true);
					addedMember = newMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}			
			
			return addedMember;			
		}

      /// <summary>
      /// Rebuilds dataset with all events and settings that exist in the collection and reloads
      /// data that applies to this collection.
      /// Also fires Refresh event to all objects that are interested in watching this collection.
      /// </summary>
      /// <param name="notification">
      /// ObjectCreatedNotification object that holds the information about the relation between collection and a
      /// child object that is just created.
      /// </param>
      internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{	
			// Read-only views and collections that are waiting for a refresh ignore the insert,
			// because a refresh reloads them anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ApplicationBookingStoreRoleSetting newMember = Repository.Factory.CreateApplicationBookingStoreRoleSetting(id);

				// An object that is already valid is already present, so the same notification
				// arriving twice does not add a duplicate.
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitObjectData(notification);
					AddMemberToCollection(newMember, true);
				}
			}
		}

		/// <summary>
		/// Gets the object view factory for the ApplicationBookingStoreRoleSetting objects.
		/// </summary>  
		public ApplicationBookingStoreRoleSettingsViewFactory ViewFactory
		{
			// A new factory is built on every call, so no factory state is shared between callers.
			get { return new ApplicationBookingStoreRoleSettingsViewFactory(this); }
		}

		/// <summary>
		/// Gets the <see cref="ApplicationBookingStoreRoleSettingBulk"/> object to be used for adding many objects.
		/// The ParentObject is already set for the object.
		/// </summary>
		/// <exception cref="ParentObjectNullException">If the parent to be put in bulk is not set.</exception>
		public ApplicationBookingStoreRoleSettingBulk CreateBulk()
		{
			// The parent id is read through a lambda when the bulk runs, not when it is created,
			// so the parent must still be set at that time.
			return new ApplicationBookingStoreRoleSettingBulk(1,  () => ParentObject.Id);
		}

      /// <summary>
      /// Adds many items in the application bookingstoreroleseting collection using the <see cref="ApplicationBookingStoreRoleSettingBulk"/> .
      /// </summary>
      /// <bulk>The <see cref="ApplicationBookingStoreRoleSettingBulk"/> object containing data how to add objects in database.</bulk>
      /// <exception cref="NullReferenceException">If the parameter is <c>null</c>.</exception>
      /// <exception cref="TModelException">If the <see cref="TModel"/> of the object(s) is null.</exception>
      /// <exception cref="ValidationRuleException">If the <see cref="ValidationRule"/> of the object(s) is null.</exception>
      /// <exception cref="CollectionIsReadOnlyException">If the collection is read only thus not allowing to add a tmodel in the collection.</exception>
      public void AddMany(ApplicationBookingStoreRoleSettingBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var recordset = generalBulk.Execute(GetObjectType());
				// The bulk may return rows for other parents; only rows for this collection become
				// members, and they are delay-loaded.
				CreateMembers(recordset.Where(BelongsToCollection), DataLoadingType.Delayed);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}			
		}

		/// <summary>
		/// Creates bulk object for getting multiple Application Stores by name.
		/// </summary>
		/// <param name="loadingType">Loading type.</param>
		/// <param name="returnType">Return type.</param>
		/// <returns>Returns a bulk load instance upon which collection loading is performed.</returns>
		public IBulkGeneralLoad<ApplicationBookingStoreRoleSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Delayed, DataReturnType returnType = DataReturnType.LoadIfInvalid)
		{
			return new ApplicationBookingStoreRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates bulk object for loading only the collection property.
		/// </summary>
		/// <param name="loadingType">Loading type.</param>
		/// <param name="returnType">Return type.</param>
		/// <returns>Returns a bulk load instance upon which collection loading is performed.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Delayed, DataReturnType returnType = DataReturnType.LoadIfInvalid)
		{
			return new ApplicationBookingStoreRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Factory class used to produce ApplicationBookingStoreRoleSettings filtered views
		/// </summary>
		public sealed class ApplicationBookingStoreRoleSettingsViewFactory : CollectionViewFactory<ApplicationBookingStoreRoleSettings, ApplicationBookingStoreRoleSetting>
		{
			internal ApplicationBookingStoreRoleSettingsViewFactory(ApplicationBookingStoreRoleSettings collection) : base(collection) {}

			/// <summary>
         /// Creates new readonly instance of ApplicationBookingStoreRoleSettings collection that
         /// fits the criterion given in the filter parameter.
         /// This readonly collection is lightweighted and it holds just the objects that are currently
         /// instantiated. If you call Refresh on this collection it would reload collection in the detached
         /// mode - that means that no other collection needs to be rebuilt because of the refresh.
         /// Note that any object in this collection are immutable that means that you can not call
         /// any Set method on object properties.
         /// </summary>
         /// <param name="filter">Data filter</param>
         /// <returns>
         /// New instance of ApplicationBookingStoreRoleSettings readonly collection or null if the filter
         /// does not support readonly instances/views.
         /// </returns>
         public ApplicationBookingStoreRoleSettings CreateFilteredView(SelectionFilter filter)
			{
				// This throws when the filter is null, before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);
				
				ApplicationBookingStoreRoleSettings collection = Collection.Repository.Factory.CreateApplicationBookingStoreRoleSettings(null, true);			
				
				if (collection != null)
				{
					// Init and the filter are applied before the view is marked read-only, because
					// setting the flag first could block them.
					collection.Init(Collection);
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());
					collection.IsReadOnly = true;
				}
			
				return collection;
			}
		}

		/// <summary>
		/// Class used for creating a bulk load object for ApplicationBookingStoreRoleSettings.
		/// </summary>
		private sealed class ApplicationBookingStoreRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStoreRoleSettings>
		{
			private readonly ApplicationBookingStoreRoleSettings _collection;

			internal ApplicationBookingStoreRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStoreRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingStoreRoleSetting, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			/// <summary>
			/// Loads data in the collection but without creating the data.
			/// Please use this method if you need to preload the data for repository model caching.
			/// </summary>
			public override void Load()
			{
				// Fills this collection's bulk-loading access, not a new collection, so the data
				// stays with the existing instance.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRoleSetting.PropertiesOwner);
			}

			/// <summary>
			/// Loads the data into the collection and returns the collection with the data.
			/// </summary>
			/// <returns>Returns a collection with the data loaded.</returns>
			public ApplicationBookingStoreRoleSettings LoadToCollection()
			{
				ApplicationBookingStoreRoleSettings targetCollection = Repository.Factory.CreateApplicationBookingStoreRoleSettings(null, true);
				// The extra true argument is used only here, where the data goes into a new
				// parentless collection that is returned to the caller.
				LoadBulkData(targetCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRoleSetting.PropertiesOwner, true);
				return targetCollection;
			}
		}
	}
}
