namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.Serialization;
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Exceptions;


#pragma warning disable 1591
#pragma warning disable 62008 // Interface property set on field

	public class VisualFrameworkMenus : DataCollectionBase<VisualFrameworkMenu>
	{
		/// <summary>
		/// Same cache-then-select lookup as for menu items. It returns null for a null or empty id,
		/// and also when no collection can be created.
		/// </summary>
		internal static VisualFrameworkMenu GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, System.Boolean checkTypeConsistency = true)
		{
			if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
			{
				VisualFrameworkMenu instance;
				UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				
				// Get the object from the cache if it has been selected before
				if (repository.Cache.GetObjectIfVisible<VisualFrameworkMenu>(repositoryUser, id, out instance, checkTypeConsistency))
				{
					return instance;
				}

				// Create a new collection object and select one instance from the database
				VisualFrameworkMenus collection = repository.Factory.CreateVisualFrameworkMenus(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			
			return null;
		}
		protected internal VisualFrameworkMenus(DataObjectBase parent) : base(parent)
		{
		}

		/// <summary>
		/// Gets the VisualFrameworkMenu object by name where indexer throws exception if it does not exist
		/// </summary>
		/// <param name="memberName">The objects name</param>
		/// <returns>The VisualFrameworkMenu object specified by name that exists in all projects</returns>
		public new VisualFrameworkMenu this[string memberName]
		{
			get 
			{
				var member = this.Name(memberName);

				if (member == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), this.GetObjectType(), memberName);
				}

				return member;
			}
		}

		/// <summary>
		/// Determines whether the specified object name is in this collection
		/// </summary>
		/// <param name="name">The object name to be located in the collection</param>
		/// <returns>True if present, false otherwise</returns>
		public new bool ContainsName(string name)
		{
			// Uses the same case-insensitive search as the indexer, so the two always agree.
			return this.Name(name) != null;
		}

		/// <summary>
		/// Determines whether the specified object name is in this collection and returns it if located
		/// </summary>
		/// <param name="name">The object name to be located in the collection</param>
		/// <param name="item">The item if located, null otherwise</param>
		/// <returns>True if present, false otherwise</returns>
		public new bool TryGet(string name, out VisualFrameworkMenu item)
		{
			item = this.Name(name);

			return item != null;
		}

		/// <summary>
		/// Determines whether the specified object name is in this collection and returns it if located
		/// </summary>
		/// <param name="name">The object name to be located in the collection</param>
		/// <returns>The item if located, null otherwise</returns>
		public new VisualFrameworkMenu TryGet(string name)
		{
			return this.Name(name);
		}

		/// <summary>
		/// Linear scan that returns the first match. If two menus' names differ only in case, the
		/// earlier one wins. A null search name, or a member whose name is null, never matches.
		/// </summary>
		private VisualFrameworkMenu Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}
			
			foreach(VisualFrameworkMenu member in this)
			{
				// Both sides are upper-cased with ToUpper, which follows the current culture, so
				// whether two names match can depend on that culture.
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return member;
				}
			}
			
			return null;
		}

		// Get the object type
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkMenu;
		}

		/// <summary>
		/// Creates a new <see cref="VisualFrameworkMenu"/> instance from the object properties array
		/// </summary>
		/// <param name="data">Properties array</param>
		/// <param name="loadingType">Type of data loading performed</param>
		internal override VisualFrameworkMenu CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column is turned into text and parsed back into an ObjectId.
			ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			VisualFrameworkMenu tempMember = this.Repository.Factory.CreateVisualFrameworkMenu(id);
			// An instance that is already valid keeps its current data and is returned without
			// being reinitialized.
			if (tempMember != null && !tempMember.IsValid)
			{
				tempMember.InitObjectData(data, loadingType);
			}
			return tempMember;
		}

		/// <summary>
		/// Creates a new VisualFrameworkMenu object, adds it to the collection and returns it
		/// </summary>
		public VisualFrameworkMenu Add()
		{
			return Add(ZalneZa.Common.ObjectId.NewId());
		}

		/// <summary >
		/// Creates a new VisualFrameworkMenu object, adds it to the collection and returns it
		/// </summary>
		/// <param name = "id">The unique identifier</param>
		public VisualFrameworkMenu Add(ZalneZa.Common.ObjectId id)
		{
			// Stays null when the factory gives no instance or an instance that is already valid.
			VisualFrameworkMenu instance = null;
			if (!IsReadOnly)
			{
				VisualFrameworkMenu tempMember = this.Repository.Factory.CreateVisualFrameworkMenu(id);
				if (tempMember != null && !tempMember.IsValid)
				{
					tempMember.InitNewObject();
					// A new menu always belongs to this collection's parent object, whatever that
					// parent's type is.
					tempMember.IDVisualFramework = this.ParentObject.Id;
					AddMemberToCollection(tempMember, true);
					instance = tempMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
			}
			return instance;
		}

		/// <summary>
		/// Callback method called each time an object has been created with the Add method
		/// </summary>
		/// <param name="notification">Notification object which raised the event</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections waiting for a refresh ignore insert notifications.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ZalneZa.Common.ObjectId objectId = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				VisualFrameworkMenu tempMember = this.Repository.Factory.CreateVisualFrameworkMenu(objectId);
				if (tempMember != null && !tempMember.IsValid)
				{
					tempMember.InitObjectData(notification);
					AddMemberToCollection(tempMember, true);
				}
			}
		}

		#region View Factory

		/// <summary>
		/// Returns the collection view factory instance
		/// </summary>
		public VisualFrameworkMenusViewFactory ViewFactory
		{
			get {return new VisualFrameworkMenusViewFactory(this);}
		}

		/// <summary>
		/// Factory for creation of views of <see cref="VisualFrameworkMenus"/> collections
		/// </summary>
		public sealed class VisualFrameworkMenusViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<VisualFrameworkMenus,VisualFrameworkMenu>
		{
			internal VisualFrameworkMenusViewFactory(VisualFrameworkMenus collection):base(collection)
			{
			}

			/// <summary>
			/// Creates a read only view of the collection using the filter supplied
			/// </summary>
			public VisualFrameworkMenus CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				// The view starts out read-only with no parent. It copies the source collection
				// and then adds the filter text as a custom selection filter.
				VisualFrameworkMenus view = Collection.Repository.Factory.CreateVisualFrameworkMenus(null, true);
				if (view != null)
				{
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				
				return view;
			}
		}
		#endregion
		#region Bulk methods

		/// <summary>
		/// Creates the VisualFrameworkMenuBulk object for creating new instances in bulk
		/// </summary>
		/// <returns>An instance of VisualFrameworkMenuBulk class</returns>
		public VisualFrameworkMenuBulk CreateBulk()
		{
			// The lambda reads ParentObject.Id each time it runs, not once when the bulk is
			// created, so it sees whatever parent the collection has at that moment.
			return new VisualFrameworkMenuBulk(1, () => 
			{
                return this.ParentObject.Id;
			});
		}

		/// <summary>
		/// Inserts new VisualFrameworkMenu objects in bulk
		/// </summary>
		/// <param name="bulk">An instance of VisualFrameworkMenuBulk class</param>
		public void AddMany(VisualFrameworkMenuBulk bulk)
		{
			if (!IsReadOnly)
			{
				// Perform the insert operation remotely
				GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);

				// Execute the select with bulk retreival
				List<ArrayList> bulkSelectResults = generalBulk.Execute(this.GetObjectType());

				// Filter results to achieve data isolation
				bulkSelectResults = bulkSelectResults.Where(data => BelongsToCollection(data)).ToList();

				// Create the objects in the collection
				CreateMembers(bulkSelectResults);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
			}
		}
		#endregion
		#region Bulk load methods

		/// <summary >
		/// Creates a bulk loading operation with specific criteria that can be used to load data in bulk
		/// </summary>
		/// <param name = "loadingType">The type of data loading performed for extensions support</param>
		/// <param name = "returnType">If the returned result should be temporary (default) or loaded</param>
		public IBulkGeneralLoad<VisualFrameworkMenus> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.BusinessRule, DataReturnType returnType = DataReturnType.Temporary)
		{
			return new VisualFrameworkMenusBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary >
		/// Creates a bulk loading operation that can be passed to the main collection for loading directly
		/// </summary>
		/// <param name = "loadingType">The type of data loading performed for extensions support</param>
		/// <param name = "returnType">If the returned result should be temporary (default) or loaded</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.BusinessRule, DataReturnType returnType = DataReturnType.Temporary)
		{
			return new VisualFrameworkMenusBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Class which derives the IBulkGeneralLoad member
		/// </summary>
		private sealed class VisualFrameworkMenusBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkMenus>
        {
            /// <summary>
            /// The collection that Load fills and whose selection settings are used.
            /// </summary>
            private readonly VisualFrameworkMenus _collection;

			/// <summary>
			/// Constructor method for bulk loading factory
			/// </summary>
			/// <param name="bulkLoadType">The type of bulk loading factory</param>
			/// <param name="collection">The collection instance</param>
			/// <param name="loadingType">The type of data loading performed for extensions support</param>
			/// <param name="returnType">If the returned result should be temporary (default) or loaded</param>
			internal VisualFrameworkMenusBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkMenus collection, DataLoadingType loadingType, DataReturnType returnType):
                    base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkMenu, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            /// <summary>
            /// Initiates data loading by returning a collection object corresponding to a partial selection
            /// </summary>
            public override void Load()
            {
                // Fills the owning collection in place.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMenu.PropertiesOwner, false);
            }

			/// <summary>
			/// Initates data loading by returning a new collection object corresponding to a partial selection
			/// </summary>
			/// <returns>A collection object that is identical with the bulk load collection requested</returns>
			public VisualFrameworkMenus LoadToCollection()
			{
				// The result goes into a separate read-only collection. The collection this
				// factory was built from is not changed.
				VisualFrameworkMenus collection = this.Repository.Factory.CreateVisualFrameworkMenus(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMenu.PropertiesOwner, true);

				return collection;
			}
		}
		#endregion
	}
#pragma warning restore 0108
#pragma warning restore 62008
#pragma warning restore 1591
}
