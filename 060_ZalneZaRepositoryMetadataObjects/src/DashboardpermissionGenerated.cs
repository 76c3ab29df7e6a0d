/*
 * Defines the history view and the collection for dashboard folder role permissions. Each history
 * property calls OnAccess and then reads its value from RawData using the matching
 * DashboardFolderRolePermission descriptor property. The collection follows the same lifecycle as
 * the folder collection. GetOrSelect checks the user-visible cache and then selects on the server,
 * CreateMember and OnObjectAdded turn rows or insert notifications into members, and Add creates
 * new permissions and links them to a folder parent. Nested factories provide read-only filtered
 * views and bulk loading.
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
		
	
	public partial class DashboardFolderRolePermissionHistory : HistoryBase 
	{
		/// <summary>
		/// The parent passed here is handed to HistoryBase unchanged.
		/// </summary>
		internal DashboardFolderRolePermissionHistory(DataObjectBase parent) : base(parent) { }
	
		public global::ZalneZa.Common.ObjectId IDFolderOrDashboard
		{
			get
			{
				// Every getter in this class runs OnAccess before touching RawData, so reads go
				// through the same access hook.
				OnAccess();
				return this.RawData.GetValue<global::ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolderRolePermission.Properties.IDFolderOrDashboard);
			}
			
		}
		
		public global::ZalneZa.Common.ObjectId IDModelRole
		{
			get
			{
				OnAccess();
				return this.RawData.GetValue<global::ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolderRolePermission.Properties.IDModelRole);
			}
			
		}
		
		public global::ZalneZa.Common.ObjectId IDPermission
		{
			get
			{
				OnAccess();
				return this.RawData.GetValue<global::ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolderRolePermission.Properties.IDPermission);
			}
			
		}
		
		public global::ZalneZa.Common.ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return this.RawData.GetValue<global::ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolderRolePermission.Properties.IDProjectContent);
			}
			
		}
		
		public int ProjectContentState
		{
			get
			{
				OnAccess();
				// The state is returned as a raw int; it is not mapped to named values here.
				return this.RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolderRolePermission.Properties.ProjectContentState);
			}
			
		}
		
		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				// The stored flag is returned as read; this class does no permission check of its
				// own.
				return this.RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolderRolePermission.Properties.IsProjectContentProtected);
			}
			
		}
				
	}
	
	
	public partial class DashboardFolderRolePermissions : DataCollectionBase<DashboardFolderRolePermission>
	{
		/// <summary>
		/// Returns null for a null or empty id. It returns the cached object if it is visible to
		/// the repository user, and otherwise the single result of a server selection for that id.
		/// It also returns null when the factory yields no collection.
		/// </summary>
		internal static DashboardFolderRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (ObjectId.IsNullOrEmpty(id))
				return null;

			DashboardFolderRolePermission foundObject;

			// Check if the object is inside of the cache
			var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

			if (repository.Cache.GetObjectIfVisible(user, id, out foundObject, checkTypeConsistency))
				return foundObject;
			else
			{
				// Object is not in the local cache. Perform server side selection
				DashboardFolderRolePermissions objects = repository.Factory.CreateDashboardFolderRolePermissions(null, true);
				if (objects != null)
				{
					objects.Init(id);
					return objects.GetOnlyOne();
				}
			}

			return null;
		}

		
		/// <summary>
		/// Derives from DataCollectionBase rather than DataCollectionPermissionsBase, and offers no
		/// name indexer or name lookup.
		/// </summary>
		protected internal DashboardFolderRolePermissions(DataObjectBase parent) : base(parent) { }
					
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.DashboardFolderRolePermission;
		}

		internal override DashboardFolderRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id comes from the row column at IdProperty.Index. Data is applied only to an
			// instance that is not yet valid.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			DashboardFolderRolePermission member = this.Repository.Factory.CreateDashboardFolderRolePermission(id);

			if (member != null && !member.IsValid)
				member.InitObjectData(data, loadingType);

			return member;
		}
				
		public DashboardFolderRolePermission Add()
		{
			return this.Add(ObjectId.NewId());
		}
				
		/// <summary>
		/// Throws on a read-only collection. It returns null when the factory gives no object or
		/// one already valid, so calling it twice with one id does not reinitialise the member.
		/// </summary>
		public DashboardFolderRolePermission Add(ObjectId id)
		{
			DashboardFolderRolePermission result = null;

			if (!IsReadOnly)
			{
				DashboardFolderRolePermission member = this.Repository.Factory.CreateDashboardFolderRolePermission(id);
				if (member != null && !member.IsValid)
				{
					member.InitNewObject();

					// Only a DashboardFolder parent is linked through the DashboardFolder
					// property. Under any other parent the new permission is added without that
					// link.
					if (this.ParentObject is DashboardFolder)
					{
						member.DashboardFolder = (DashboardFolder) this.ParentObject;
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
		/// Skipped for read-only collections and while a refresh is requested. The notification
		/// data is cast directly to ObjectId at the id index.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// notification contains just one new object, create it and add it to the collection
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				DashboardFolderRolePermission member = this.Repository.Factory.CreateDashboardFolderRolePermission(id);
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
		public DashboardFolderRolePermissionsViewFactory ViewFactory
		{
			get
			{
				return new DashboardFolderRolePermissionsViewFactory(this);
			}
		}
		
		/// <summary>
		/// This class is used in web apps as a custom model binder for post back data. 
		/// Calling this method creates an instance of this class.
		/// </summary>
		/// <returns>DashboardFolderRolePermissionBulk instance</returns>
		public DashboardFolderRolePermissionBulk CreateBulk()
		{
			return new DashboardFolderRolePermissionBulk(-1, null);
		}
		
		/// <summary>
		/// Method creates multiple objects in database and adds them into collection.
		/// </summary>
		/// <param name="bulk">DashboardFolderRolePermissionBulk instance.</param>
		/// <remarks>
		/// Method takes all available data from the DashboardFolderRolePermissionBulk bulk class 
		/// and converts them into database objects.
		/// </remarks>
		public void AddMany(DashboardFolderRolePermissionBulk bulk)
		{
			// The read-only check comes before any bulk work, so nothing is executed against the
			// repository for a read-only collection.
			if (IsReadOnly)
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

			GeneralBulk loader = this.Repository.BulkFactory.FromBulkCollection(bulk);
			List<ArrayList> data = loader.Execute(GetObjectType());
			// Rows that BelongsToCollection rejects are dropped, so only permissions of this
			// collection become members.
			CreateMembers(data.Where(x => BelongsToCollection(x)), DataLoadingType.Complete);
		}

        /// <summary>
        /// General and ForLoading factories share this collection's SelectionSettings; only the
        /// BulkLoadType differs.
        /// </summary>
        public IBulkGeneralLoad<DashboardFolderRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Complete, DataReturnType returnType = DataReturnType.CollectionItem)
		{
			return new DashboardFolderRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Complete, DataReturnType returnType = DataReturnType.CollectionItem)
		{
			return new DashboardFolderRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
	}
	
	
	public partial class DashboardFolderRolePermissions
	{
		#region View Factory
		public sealed class DashboardFolderRolePermissionsViewFactory : CollectionViewFactory<DashboardFolderRolePermissions, DashboardFolderRolePermission>
		{
			internal DashboardFolderRolePermissionsViewFactory(DashboardFolderRolePermissions collection) : base(collection) { }

			/// <summary>
			/// Creates a new filtered view of the collection. Note that the collection items are not shared between the two collections.
			/// </summary>
			/// <returns>New collection</returns>
			public DashboardFolderRolePermissions CreateFilteredView(SelectionFilter filter)
			{
				// A null filter is rejected before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);

				DashboardFolderRolePermissions filteredCollection = Collection.Repository.Factory.CreateDashboardFolderRolePermissions(null, true);
				if (filteredCollection != null)
				{
					// The copy takes its setup from this collection, adds the filter text as a
					// custom filter and becomes read-only, so Add and AddMany on it throw.
					filteredCollection.Init(this.Collection);
					filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
					filteredCollection.IsReadOnly = true;
				}

				return filteredCollection;
			}
		}
		#endregion

		#region Bulk Loading
		private sealed class DashboardFolderRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DashboardFolderRolePermissions>
		{
			/// <summary>
			/// Collection whose SelectionSettings were given to the base and which Load fills.
			/// </summary>
			private readonly DashboardFolderRolePermissions _collection;

			internal DashboardFolderRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, DashboardFolderRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardFolderRolePermission, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Fills the source collection, passing false as the last argument.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardFolderRolePermission.PropertiesOwner, false);
			}

			public DashboardFolderRolePermissions LoadToCollection()
			{
				// A new, empty collection receives the data, leaving the source collection as it
				// was.
				var collection = this.Repository.Factory.CreateDashboardFolderRolePermissions(null, true);

				// Differs from Load only in the target collection and in passing true as the last
				// argument.
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardFolderRolePermission.PropertiesOwner, true);
				return collection;
			}
		}
		#endregion
	}
}
