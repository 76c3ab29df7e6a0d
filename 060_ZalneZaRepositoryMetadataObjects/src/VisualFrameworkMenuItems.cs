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

	public class VisualFrameworkMenuItems : DataCollectionBase<VisualFrameworkMenuItem>
	{
		/// <summary>
		/// Returns the cached instance when the current repository user can see it. Otherwise it
		/// selects that one id through a fresh read-only collection. A null or empty id, or a
		/// factory that returns no collection, yields null and never throws.
		/// </summary>
		internal static VisualFrameworkMenuItem GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, System.Boolean checkTypeConsistency = true)
		{
			if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
			{
				VisualFrameworkMenuItem instance;
				// The cache lookup checks visibility per user, so the user for this registration
				// must be resolved before the cache is queried.
				UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				
				// Get the object from the cache if it has been selected before
				if (repository.Cache.GetObjectIfVisible<VisualFrameworkMenuItem>(repositoryUser, id, out instance, checkTypeConsistency))
				{
					return instance;
				}

				// Create a new collection object and select one instance from the database
				VisualFrameworkMenuItems collection = repository.Factory.CreateVisualFrameworkMenuItems(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			
			return null;
		}
		protected internal VisualFrameworkMenuItems(DataObjectBase parent) : base(parent)
		{
		}

		// Get the object type
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkMenuItem;
		}

		/// <summary>
		/// Creates a new <see cref="VisualFrameworkMenuItem"/> instance from the object properties array
		/// </summary>
		/// <param name="data">Properties array</param>
		/// <param name="loadingType">Type of data loading performed</param>
		internal override VisualFrameworkMenuItem CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column is turned into text and parsed back, so any value whose ToString form
			// ObjectId accepts will do.
			ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			VisualFrameworkMenuItem tempMember = this.Repository.Factory.CreateVisualFrameworkMenuItem(id);
			// The factory can return an instance that is already valid, for example one already
			// known for this id. Such an instance is returned as it is, and the new data is not
			// applied to it.
			if (tempMember != null && !tempMember.IsValid)
			{
				tempMember.InitObjectData(data, loadingType);
			}
			return tempMember;
		}

		/// <summary>
		/// Creates a new VisualFrameworkMenuItem object, adds it to the collection and returns it
		/// </summary>
		public VisualFrameworkMenuItem Add()
		{
			return Add(ZalneZa.Common.ObjectId.NewId());
		}

		/// <summary >
		/// Creates a new VisualFrameworkMenuItem object, adds it to the collection and returns it
		/// </summary>
		/// <param name = "id">The unique identifier</param>
		public VisualFrameworkMenuItem Add(ZalneZa.Common.ObjectId id)
		{
			// Stays null when the factory returns nothing or an instance that is already valid. In
			// that case nothing is added and the caller receives null.
			VisualFrameworkMenuItem instance = null;
			if (!IsReadOnly)
			{
				VisualFrameworkMenuItem tempMember = this.Repository.Factory.CreateVisualFrameworkMenuItem(id);
				if (tempMember != null && !tempMember.IsValid)
				{
					tempMember.InitNewObject();
					// An item can be added under a menu or under another item. Under an item, the
					// new child inherits that item's menu id and records the item as its parent.
					// Under a menu, the menu's id is used directly and the parent item is left
					// unset.
					if (tempMember.GetType() == this.ParentObject.GetType())
					{
						tempMember.IDVisualFrameworkMenu = ((VisualFrameworkMenuItem)this.ParentObject).IDVisualFrameworkMenu;
					}
					else
					{
						tempMember.IDVisualFrameworkMenu = this.ParentObject.Id;
					}
					// Uses the same type test as above. Only nested items get a parent item id.
					if (tempMember.GetType() == this.ParentObject.GetType())
					{
						tempMember.IDParentMenuItem = this.ParentObject.Id;
					}
					// Added only after both ids are set, so the collection never holds a new
					// member without its menu link.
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
			// Notifications are ignored by read-only views and while a refresh is pending, so
			// those collections do not take on objects that the refresh will reload anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ZalneZa.Common.ObjectId objectId = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				VisualFrameworkMenuItem tempMember = this.Repository.Factory.CreateVisualFrameworkMenuItem(objectId);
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
		public VisualFrameworkMenuItemsViewFactory ViewFactory
		{
			// Returns a new factory on every read. The factory holds no state of its own beyond
			// the collection.
			get {return new VisualFrameworkMenuItemsViewFactory(this);}
		}

		/// <summary>
		/// Factory for creation of views of <see cref="VisualFrameworkMenuItems"/> collections
		/// </summary>
		public sealed class VisualFrameworkMenuItemsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<VisualFrameworkMenuItems,VisualFrameworkMenuItem>
		{
			internal VisualFrameworkMenuItemsViewFactory(VisualFrameworkMenuItems collection):base(collection)
			{
			}

			/// <summary>
			/// Creates a read only view of the collection using the filter supplied
			/// </summary>
			public VisualFrameworkMenuItems CreateFilteredView(SelectionFilter filter)
			{
				// Throws on a null filter. No view is created in that case.
				ArgumentValidator.IsNotNull("filter", filter);

				VisualFrameworkMenuItems view = Collection.Repository.Factory.CreateVisualFrameworkMenuItems(null, true);
				if (view != null)
				{
					// The view copies the source collection and then narrows it with the filter's
					// text form. It is marked read-only even though it was already created that
					// way.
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
		/// Creates the VisualFrameworkMenuItemBulk object for creating new instances in bulk
		/// </summary>
		/// <returns>An instance of VisualFrameworkMenuItemBulk class</returns>
		public VisualFrameworkMenuItemBulk CreateBulk()
		{
			// Passes -1 and a null id provider, unlike VisualFrameworkMenus.CreateBulk. So no
			// owner id is supplied for the rows; only the menu collection's bulk provides one.
			return new VisualFrameworkMenuItemBulk(-1, null);
		}

		/// <summary>
		/// Inserts new VisualFrameworkMenuItem objects in bulk
		/// </summary>
		/// <param name="bulk">An instance of VisualFrameworkMenuItemBulk class</param>
		public void AddMany(VisualFrameworkMenuItemBulk bulk)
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
		public IBulkGeneralLoad<VisualFrameworkMenuItems> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.BusinessRule, DataReturnType returnType = DataReturnType.Temporary)
		{
			return new VisualFrameworkMenuItemsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary >
		/// Creates a bulk loading operation that can be passed to the main collection for loading directly
		/// </summary>
		/// <param name = "loadingType">The type of data loading performed for extensions support</param>
		/// <param name = "returnType">If the returned result should be temporary (default) or loaded</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.BusinessRule, DataReturnType returnType = DataReturnType.Temporary)
		{
			return new VisualFrameworkMenuItemsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Class which derives the IBulkGeneralLoad member
		/// </summary>
		private sealed class VisualFrameworkMenuItemsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkMenuItems>
        {
            /// <summary>
            /// The collection whose selection settings and bulk access Load uses.
            /// </summary>
            private readonly VisualFrameworkMenuItems _collection;

			/// <summary>
			/// Constructor method for bulk loading factory
			/// </summary>
			/// <param name="bulkLoadType">The type of bulk loading factory</param>
			/// <param name="collection">The collection instance</param>
			/// <param name="loadingType">The type of data loading performed for extensions support</param>
			/// <param name="returnType">If the returned result should be temporary (default) or loaded</param>
			internal VisualFrameworkMenuItemsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkMenuItems collection, DataLoadingType loadingType, DataReturnType returnType):
                    base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkMenuItem, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            /// <summary>
            /// Initiates data loading by returning a collection object corresponding to a partial selection
            /// </summary>
            public override void Load()
            {
                // Loads into the owning collection itself, with loadToObject false.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMenuItem.PropertiesOwner, false);
            }

			/// <summary>
			/// Initates data loading by returning a new collection object corresponding to a partial selection
			/// </summary>
			/// <returns>A collection object that is identical with the bulk load collection requested</returns>
			public VisualFrameworkMenuItems LoadToCollection()
			{
				// Loads into a fresh read-only collection with no parent, and leaves the owning
				// collection untouched.
				VisualFrameworkMenuItems collection = this.Repository.Factory.CreateVisualFrameworkMenuItems(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMenuItem.PropertiesOwner, true);

				return collection;
			}
		}
		#endregion
	}
#pragma warning restore 0108
#pragma warning restore 62008
#pragma warning restore 1591
}
