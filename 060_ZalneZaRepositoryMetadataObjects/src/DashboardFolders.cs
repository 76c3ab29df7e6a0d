/*
 * Represents the collection of dashboard folders under a parent object: it finds folders by name,
 * creates new members and loads them from server data. GetOrSelect resolves a single folder by
 * checking the repository cache for the current user and, on a miss, running a server-side
 * selection. New members come from the repository factory, are initialised, linked to the parent
 * and then passed to AddMemberToCollection. Rows from a server load and insert notifications take
 * the same factory-then-init path through CreateMember and OnObjectAdded. A nested view factory
 * builds read-only filtered copies, and a nested bulk load factory fills either this collection or
 * a fresh one in a single bulk operation.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;	
	using ZalneZa.Repository.Metadata.Exceptions;	
	using ZalneZa.Repository.Metadata.Objects.Bulk;		
	using ZalneZa.Repository.Metadata.Objects.View;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
		
	
	public partial class DashboardFolders : DataCollectionPermissionsBase<DashboardFolder>
	{
		/// <summary>
		/// Resolves one folder by id. A null or empty id returns null. A cache hit visible to the
		/// user registered for this repository is returned as is. Otherwise a new collection is
		/// initialised with the id and its single member is returned. The result is null if the
		/// factory produces no collection.
		/// </summary>
		internal static DashboardFolder GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (ObjectId.IsNullOrEmpty(id))
				return null;

			DashboardFolder foundObject;

			// Check if the object is inside of the cache
			var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

			// checkTypeConsistency is passed unchanged to the cache lookup.
			if (repository.Cache.GetObjectIfVisible(user, id, out foundObject, checkTypeConsistency))
				return foundObject;
			else
			{
				// Object is not in the local cache. Perform server side selection
				DashboardFolders objects = repository.Factory.CreateDashboardFolders(null, true);
				if (objects != null)
				{
					objects.Init(id);
					// The collection was initialised with one id, so only a single member is
					// expected here.
					return objects.GetOnlyOne();
				}
			}

			return null;
		}

		
		protected internal DashboardFolders(DataObjectBase parent) : base(parent) { }
					
		/// <inheritdoc />
		public DashboardFolder this[string memberName]
		{
			get
			{
				// The lookup ignores case. On a miss, the repository's IndexerThrowsException
				// switch decides between throwing and returning null.
				DashboardFolder member = Name(memberName);
				if (member == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				}
				return member;
			}
		}
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		
		public bool TryGet(string name, out DashboardFolder item)
		{
			item = Name(name);
			return item != null;
		}
		
		public DashboardFolder TryGet(string name)
		{
			return Name(name);
		}
		
		/// <summary>
		/// Scans members in enumeration order and compares upper-cased names. When names differ
		/// only by case, such as 'Sales' and 'SALES', the first one enumerated wins. A null
		/// argument, or a member with a null name, never matches.
		/// </summary>
		private DashboardFolder Name(string membername)
		{
			if (membername == null) return null;
			foreach (DashboardFolder item in this)
			{
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
					return item;
			}
			return null;
		}
		

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.DashboardFolder;
		}

		/// <summary>
		/// The member's id is read from the row at IdProperty.Index. Row data is written only when
		/// the factory returns an instance that is not yet valid, so an already valid instance
		/// keeps its current data.
		/// </summary>
		internal override DashboardFolder CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			DashboardFolder member = this.Repository.Factory.CreateDashboardFolder(id);

			if (member != null && !member.IsValid)
				member.InitObjectData(data, loadingType);

			return member;
		}
				
		public DashboardFolder Add()
		{
			return this.Add(ObjectId.NewId());
		}
				
		/// <summary>
		/// Throws on a read-only collection. Otherwise it returns null when the factory gives no
		/// object or gives one that is already valid, so an existing id is never reinitialised.
		/// </summary>
		public DashboardFolder Add(ObjectId id)
		{
			DashboardFolder result = null;

			if (!IsReadOnly)
			{
				DashboardFolder member = this.Repository.Factory.CreateDashboardFolder(id);
				if (member != null && !member.IsValid)
				{
					member.InitNewObject();

					// If the new folder has the same runtime type as the parent, the parent is
					// itself a folder, so the new folder is nested under it and copies its catalog
					// id.
					if (member.GetType() == this.ParentObject.GetType()) // Assign folder parent
					{
						member.IDDashboardParentFolder = this.ParentObject.Id;
					}

					if (member.GetType() == this.ParentObject.GetType()) // Assign catalog parent
					{
						member.IDDashboardCatalog = ((DashboardFolder) this.ParentObject).IDDashboardCatalog;
					}
					else
					{
						// For any other kind of parent, the parent's own id is stored as the
						// catalog id.
						member.IDDashboardCatalog = this.ParentObject.Id;
					}
					

					AddMemberToCollection(member, true);
					result = member;
				}
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

			return result;
		}

		
		/// <summary>
		/// Builds the new folder from a server insert notification. This is skipped for read-only
		/// collections and while a refresh is requested, and nothing is added if the factory
		/// returns null or an already valid instance.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// notification contains just one new object, create it and add it to the collection
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				DashboardFolder member = this.Repository.Factory.CreateDashboardFolder(id);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					this.AddMemberToCollection(member, true);
				}
			}
		}

		/// <summary>
		/// Each access returns a new factory bound to this collection.
		/// </summary>
		public DashboardFoldersViewFactory ViewFactory
		{
			get
			{
				return new DashboardFoldersViewFactory(this);
			}
		}
		
		/// <summary>
		/// This class is used in web apps as a custom model binder for post back data. 
		/// Calling this method creates an instance of this class.
		/// </summary>
		/// <returns>DashboardFolderBulk instance</returns>
		public DashboardFolderBulk CreateBulk()
		{
			return new DashboardFolderBulk(-1, null);
		}
		
		/// <summary>
		/// Method creates multiple objects in database and adds them into collection.
		/// </summary>
		/// <param name="bulk">DashboardFolderBulk instance.</param>
		/// <remarks>
		/// Method takes all available data from the DashboardFolderBulk bulk class 
		/// and converts them into database objects.
		/// </remarks>
		public void AddMany(DashboardFolderBulk bulk)
		{
			if (IsReadOnly)
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

			// The bulk is executed through the repository's bulk factory. Only rows accepted by
			// BelongsToCollection become members, and they are loaded completely.
			GeneralBulk loader = this.Repository.BulkFactory.FromBulkCollection(bulk);
			List<ArrayList> data = loader.Execute(GetObjectType());
			CreateMembers(data.Where(x => BelongsToCollection(x)), DataLoadingType.Complete);
		}

        /// <summary>
        /// Both bulk factories share this collection's SelectionSettings and differ only in
        /// BulkLoadType.
        /// </summary>
        public IBulkGeneralLoad<DashboardFolders> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Complete, DataReturnType returnType = DataReturnType.CollectionItem)
		{
			return new DashboardFoldersBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Complete, DataReturnType returnType = DataReturnType.CollectionItem)
		{
			return new DashboardFoldersBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
	}
	
	
	public partial class DashboardFolders
	{
		#region View Factory
		public sealed class DashboardFoldersViewFactory : CollectionViewFactory<DashboardFolders, DashboardFolder>
		{
			internal DashboardFoldersViewFactory(DashboardFolders collection) : base(collection) { }

			/// <summary>
			/// Creates a new filtered view of the collection. Note that the collection items are not shared between the two collections.
			/// </summary>
			/// <returns>New collection</returns>
			public DashboardFolders CreateFilteredView(SelectionFilter filter)
			{
				// A null filter is rejected. The copy takes this collection's setup through Init,
				// appends the filter text to its custom filters and is marked read-only, so Add
				// and AddMany on it throw.
				ArgumentValidator.IsNotNull("filter", filter);

				DashboardFolders filteredCollection = Collection.Repository.Factory.CreateDashboardFolders(null, true);
				if (filteredCollection != null)
				{
					filteredCollection.Init(this.Collection);
					filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
					filteredCollection.IsReadOnly = true;
				}

				return filteredCollection;
			}
		}
		#endregion

		#region Bulk Loading
		private sealed class DashboardFoldersBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DashboardFolders>
		{
			/// <summary>
			/// Target of Load; its SelectionSettings were also handed to the base constructor.
			/// </summary>
			private readonly DashboardFolders _collection;

			internal DashboardFoldersBulkLoadFactory(BulkLoadType bulkLoadType, DashboardFolders collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardFolder, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Loads into the collection this factory was created from, passing false as the
				// last argument.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardFolder.PropertiesOwner, false);
			}

			public DashboardFolders LoadToCollection()
			{
				// A fresh, empty collection is created as the target, so the source collection
				// stays untouched.
				var collection = this.Repository.Factory.CreateDashboardFolders(null, true);

				// Same call as Load except for the target collection and true as the last
				// argument.
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardFolder.PropertiesOwner, true);
				return collection;
			}
		}
		#endregion
	}
}
