using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Container class for <see cref="RegisterredApplication"/> objects.
	/// </summary>
	public class RegisterredApplications : DataCollectionBase<RegisterredApplication>
	{
		/// <summary>
		/// Returns null for a null or empty id. Otherwise it checks the cache first and queries the
		/// store only on a miss.
		/// </summary>
		internal static RegisterredApplication GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				RegisterredApplication result;
				// Cache visibility depends on the repository user of this registration, so two
				// users can get different results for the same id.
				UserDescriptor currentUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(currentUser, id, out result, checkTypeConsistency))
				{
					return result;
				}
				
				// A throwaway collection, initialised with the id, is used to fetch the single
				// matching object from the store.
				RegisterredApplications registerredApplications = repository.Factory.CreateRegisterredApplications(null, true);
				if (registerredApplications != null)
				{
					registerredApplications.Init(id);
					// GetOnlyOne gives the result of the id query; a missing or invisible object
					// leads to the null return below.
					return registerredApplications.GetOnlyOne();
				}
			}
			return null;
		}

		protected internal RegisterredApplications(DataObjectBase parent) : base(parent)
		{
		}

		/// <summary>
		/// Similar to <see cref="RegisterredApplications.Name(string)"/>.
		/// </summary>
		public RegisterredApplication this[string memberName]
		{
			get
			{
				RegisterredApplication result = Name(memberName);
				// A missing name throws only when the repository is set to make indexers throw;
				// otherwise the indexer returns null, like TryGet.
				if (result == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				}
				return result;
			}
		}
		
		/// <summary>
		/// Checks if a <see cref="RegisterredApplication"/> instance with the specified name exists in this collection.
		/// </summary>
		/// <param name="name">Name of the <see cref="RegisterredApplication"/> instance to look for.</param>
		/// <returns>true if a <see cref="RegisterredApplication"/> instance with the specified name exists in this collection; false otherwise.</returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		
		/// <summary>
		/// A typesafe Try-method for getting a <see cref="RegisterredApplication"/> instance with the specified name from this collection.
		/// If no such <see cref="RegisterredApplication"/> instance could be found in this collection, the return value is false.
		/// </summary>
		/// <param name="name">Name of the <see cref="RegisterredApplication"/> instance to get.</param>
		/// <param name="item">Output parameter for the <see cref="RegisterredApplication"/> instance.</param>
		/// <returns>true if a <see cref="RegisterredApplication"/> instance with the specified name was found; false otherwise.</returns>
		public bool TryGet(string name, out RegisterredApplication item)
		{
			item = Name(name);
			return item != null;
		}

		/// <summary>
		/// A type safe Try-method for retrieving a <see cref="RegisterredApplication"/> instance from this collection with the specified name or default value.
		/// </summary>
		/// <param name="name">Name of the <see cref="RegisterredApplication"/> instance to get.</param>
		/// <returns><see cref="RegisterredApplications"/> instance with specified <paramref name="name"/> if found; otherwise null.</returns>
		public RegisterredApplication TryGet(string name)
		{
			return Name(name);
		}
		
		/// <summary>
		/// Matches names without regard to case by upper-casing both sides. A null name, a null
		/// member or a member with a null name never matches. The first match in enumeration order
		/// wins, so duplicate names return the earliest one.
		/// </summary>
		private RegisterredApplication Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}
			
			foreach (RegisterredApplication RegisterredApplications in this)
			{
				// ToUpper uses the current culture, so whether two names match can depend on the
				// thread culture.
				if (RegisterredApplications != null && RegisterredApplications.Name != null && RegisterredApplications.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return RegisterredApplications;
				}
			}
			return null;
		}
		
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.RegisterredApplication;
		}
		
		/// <summary>
		/// The id is read from the raw row at the id property index. An object that the factory
		/// already has in a valid state keeps its data and is not overwritten by this row.
		/// </summary>
		internal override RegisterredApplication CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId objectId = new ObjectId((data[ObjectProperties.IdProperty.Index].ToString()));
			RegisterredApplication registerredApplication = Repository.Factory.CreateRegisterredApplication(objectId);
			if (registerredApplication != null && !registerredApplication.IsValid)
			{
				registerredApplication.InitObjectData(data, loadingType);
			}
			return registerredApplication;
		}

		/// <summary>
		/// Adds a new <see cref="RegisterredApplication"/> instance to this collection.
		/// </summary>
		/// <returns>Reference to newly added <see cref="RegisterredApplication"/> instance.</returns>
		public RegisterredApplication Add()
		{
			// A new id is generated for each call, so repeated calls never collide on id.
			return Add(ObjectId.NewId());
		}
		
		/// <summary>
		/// Adds a new <see cref="RegisterredApplication"/> instance to this collection with the specified id.
		/// </summary>
		/// <param name="id">The id of the new <see cref="RegisterredApplication"/> instance.</param>
		/// <returns>Reference to newly added <see cref="RegisterredApplication"/> instance.</returns>
		public RegisterredApplication Add(ObjectId id)
		{
			RegisterredApplication newObject = null;
			// A read-only collection, such as a filtered view, throws here instead of returning
			// null.
			if (!IsReadOnly)
			{
				RegisterredApplication registerredApplication = Repository.Factory.CreateRegisterredApplication(id);
				// If the factory returns null or an object that is already valid, nothing is added
				// and the method returns null.
				if (registerredApplication != null && !registerredApplication.IsValid)
				{
					registerredApplication.InitNewObject();
					AddMemberToCollection(registerredApplication, true);
					newObject = registerredApplication;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return newObject;
		}
		
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Inserts are ignored on read-only views and while a refresh is pending; a pending
			// refresh reloads the members anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				RegisterredApplication registerredApplication = Repository.Factory.CreateRegisterredApplication(id);
				// Skipping objects that are already valid keeps a member from being added twice
				// when the insert came from this same collection.
				if (registerredApplication != null && !registerredApplication.IsValid)
				{
					registerredApplication.InitObjectData(notification);
					AddMemberToCollection(registerredApplication, true);
				}
			}
		}

		/// <summary>
		/// Returns a factory object for creating collection views out of this collection.
		/// </summary>
		public RegisterredApplicationsViewFactory ViewFactory
		{
			get
			{
				return new RegisterredApplicationsViewFactory(this);
			}
		}

		/// <summary>
		/// <para>Creates a <see cref="RegisterredApplicationBulk" /> for adding multiple <see cref="RegisterredApplication" /> instances at once.</para>
		/// </summary>
		/// <returns>A new <see cref="RegisterredApplicationBulk" /> instance.</returns>
		public RegisterredApplicationBulk CreateBulk()
		{
			// This collection has no parent, so the bulk is built without a parent id supplier.
			return new RegisterredApplicationBulk(-1, null /* no parent */);
		}

		/// <summary>
		/// <para>Adds multiple <see cref="RegisterredApplication" /> instances to this <see cref="RegisterredApplications" /> at once by passing a <see cref="RegisterredApplicationBulk" /> instance as parameter.</para>
		/// </summary>
		/// <param name="bulk"><see cref="RegisterredApplicationBulk" /> instance that should be used for adding multiple <see cref="RegisterredApplication" /> instances at once.</param>
		public void AddMany(RegisterredApplicationBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> bulkData = generalBulk.Execute(GetObjectType());
				// Only rows that pass BelongsToCollection become members. Rows the bulk created
				// that fall outside this collection's selection are saved but not added here.
				CreateMembers(bulkData.Where(BelongsToCollection), DataLoadingType.OnDataSet);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}
		
		/// <summary>
		/// <para>This method allows you the create a <see cref="IBulkGeneralLoad{T}"/> object, which allows you to load multiple objects at once.</para>
		/// </summary>
		/// <param name="loadingType">The loading type for how the created objects should be loaded. If not specified, OnDataSet will be used.</param>
		/// <param name="returnType">Defines what is the expected return type of the bulk, please not that this can differs from the loading type.</param>
		/// <returns>A new <see cref="IBulkGeneralLoad{T}" /> instance.</returns>
		public IBulkGeneralLoad<RegisterredApplications> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.OnDataSet, DataReturnType returnType = DataReturnType.ObjectsInMemory)
		{
			return new RegisterredApplicationsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}
		
		/// <summary>
		/// <para>This method allows you the create a <see cref="IBulkCollectionLoad"/> object, which allows you to load a collection of objects for one object, which it is limited for.</para>
		/// </summary>
		/// <param name="loadingType">The loading type for how the created objects should be loaded. If not specified, OnDataSet will be used.</param>
		/// <param name="returnType">Defines what is the expected return type of the bulk, please not that this can differs from the loading type.</param>
		/// <returns>A new <see cref="IBulkCollectionLoad" /> instance.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.OnDataSet, DataReturnType returnType = DataReturnType.ObjectsInMemory)
		{
			return new RegisterredApplicationsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		
		/// <summary>
		/// Defines a view factory using for creating filtered and other derived views from a <see cref="RegisterredApplications"/> collection.
		/// </summary>
		public sealed class RegisterredApplicationsViewFactory : CollectionViewFactory<RegisterredApplications, RegisterredApplication>
		{
			internal RegisterredApplicationsViewFactory(RegisterredApplications collection) : base(collection)
			{
			}
			
			/// <summary>
			/// Creates a read-only view of the collection enriched with some filtering criteria.
			/// </summary>
			/// <param name="filter">Selection filter to apply when creating new view.</param>
			/// <returns>A new view containing the specified filter.</returns>
			public RegisterredApplications CreateFilteredView(SelectionFilter filter)
			{
				// The filter is stored as its string form, so it must be non-null before ToString
				// is called.
				ArgumentValidator.IsNotNull("filter", filter, null);
				RegisterredApplications filteredView = Collection.Repository.Factory.CreateRegisterredApplications(null, true);
				if (filteredView != null)
				{
					// The view starts from the source collection's settings; the filter is then
					// added on top of them.
					filteredView.Init(Collection);
					
					filteredView.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Views are marked read-only, so Add and AddMany on them throw and insert
					// notifications are ignored.
					filteredView.IsReadOnly = true;
				}
				return filteredView;
			}
		}

		private sealed class RegisterredApplicationsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<RegisterredApplications>
		{
			private readonly RegisterredApplications _collection;

			#region CTORs

			internal RegisterredApplicationsBulkLoadFactory(BulkLoadType bulkLoadType, RegisterredApplications collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.RegisterredApplication, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			#endregion

			#region Methods

			/// <summary>
			/// Loads all <see cref="RegisterredApplication"/> into memory.
			/// </summary>
			public override void Load()
			{
				// Load fills the collection that created the factory.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.RegisterredApplication.PropertiesOwner);
			}
			
			/// <summary>
			/// Loads all <see cref="RegisterredApplication"/> objects into a read-only <see cref="RegisterredApplications"/> collection container.
			/// </summary>
			/// <returns>A readonly <see cref="RegisterredApplications"/> collection container.</returns>
			public RegisterredApplications LoadToCollection()
			{
				// LoadToCollection fills a fresh collection and leaves the source collection
				// untouched.
				RegisterredApplications newCollection = Repository.Factory.CreateRegisterredApplications(null, true);
				LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.RegisterredApplication.PropertiesOwner, true);
				return newCollection;
			}
			
			#endregion
		}
	}
}
