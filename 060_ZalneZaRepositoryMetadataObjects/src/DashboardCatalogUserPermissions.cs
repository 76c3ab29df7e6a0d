/*
 * A collection of DashboardCatalogUserPermission objects that can look members up by id, add new
 * members, take in insert notifications, hand out filtered read-only views, and insert or load in
 * bulk. Members always come from the repository factory by id. CreateMember, Add and OnObjectAdded
 * initialize an object only when it is not yet valid, so a factory object that is already valid is
 * not re-initialized. Add and OnObjectAdded also skip adding such an object.
 */
using System;
using System.Linq;using ZalneZa.Repository.Common.Metadata;using static ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;
namespace ZalneZa.Repository.Metadata.Objects {
	public class DashboardCatalogUserPermissions : ZalneZa.Repository.Metadata.Objects.DataCollectionBase<ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermission>{
		

		/// <summary>
		/// Returns null for a null or empty id, or when the factory gives no collection. The cache
		/// is checked first, for the user registered with this repository, and checkTypeConsistency
		/// is passed straight to it. On a cache miss, a new parentless collection is initialized
		/// with the id, and its single member is returned.
		/// </summary>
		internal static ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermission GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
		{
				if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) {ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(
						repository.Registration.Id);ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermission item;if (repository.Cache.GetObjectIfVisible<ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermission>(user, id, out item, checkTypeConsistency)) {
						return item; }


							ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermissions collection = repository.Factory.CreateDashboardCatalogUserPermissions(null, true);
							if (collection != null) {
								collection.Init(id);
								return collection.GetOnlyOne(); }
							}
							
							return null; }
		
		
		protected internal DashboardCatalogUserPermissions(DataObjectBase parent) : base(parent) {}

		internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
			return ObjectDescriptors.DashboardCatalogUserPermission;
		}

		internal override ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermission CreateMember(System.Collections.ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType) {
			// The id is parsed from the string form of the row value at the Id property index, and
			// the whole row is then handed to InitObjectData.
			var id = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());var obj = Repository.Factory.CreateDashboardCatalogUserPermission(id);
			if (obj != null && !obj.IsValid) obj.InitObjectData(data, loadingType);
			
			return obj;
		}

		
		/// <summary>
		/// Creates the member under a fresh id from ObjectId.NewId.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermission Add() {
			return Add(ZalneZa.Common.ObjectId.NewId());
		}

		
		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection. Returns null and adds
		/// nothing when the factory returns null or an already valid object. A new object is linked
		/// to the parent only when the parent is a DashboardCatalog. Setting DashboardCatalog there
		/// also runs the object's parent-change handling before the object joins the collection.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermission Add(ZalneZa.Common.ObjectId id) {
			DashboardCatalogUserPermission newObject = null;if (!IsReadOnly) {
				var obj = Repository.Factory.CreateDashboardCatalogUserPermission(id);
				if (obj != null && !obj.IsValid) {

					obj.InitNewObject();
					if (ParentObject is ZalneZa.Repository.Metadata.Objects.DashboardCatalog) {
						obj.DashboardCatalog = ParentObject as ZalneZa.Repository.Metadata.Objects.DashboardCatalog;
					}
					AddMemberToCollection(obj, true);

					newObject = obj;
				}
			}
			else throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			return newObject; }


		/// <summary>
		/// Nothing happens while the collection is read-only or a refresh is requested. Here the id
		/// is cast directly from the notification data, where CreateMember parses it from a string.
		/// </summary>
		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification) {
			if (IsReadOnly) return;if (IsRefreshRequested) return;var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];var obj = Repository.Factory.CreateDashboardCatalogUserPermission(id);
			if (obj != null && !obj.IsValid) {
				obj.InitObjectData(notification);
				AddMemberToCollection(obj, true); }		}

		#region
		/// <summary>
		/// Each access creates a new view factory bound to this collection.
		/// </summary>
		public DashboardCatalogUserPermissionsViewFactory ViewFactory
		{	get
			{
				return new DashboardCatalogUserPermissionsViewFactory(this);
			}
		}

		public sealed class DashboardCatalogUserPermissionsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermissions, ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermission>
		{	internal DashboardCatalogUserPermissionsViewFactory(DashboardCatalogUserPermissions collection)
									: base(collection)
			{
			}

			/// <summary>
			/// Throws for a null filter. The view is a new parentless collection initialized from
			/// this one, with the filter added as text to its custom filters. It is marked
			/// read-only, so Add and AddMany on the view throw. Returns null if the factory gives
			/// no collection.
			/// </summary>
			public DashboardCatalogUserPermissions CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
		
				var view = Collection.Repository.Factory.CreateDashboardCatalogUserPermissions(null, true);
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

		/// <summary>
		/// The parent id is passed as a lambda, so ParentObject.Id is read whenever the bulk
		/// invokes it rather than at this call.
		/// </summary>
		public DashboardCatalogUserPermissionBulk CreateBulk() {
			return new DashboardCatalogUserPermissionBulk(1,
				() => ParentObject.Id
				);
		}

		/// <summary>
		/// Rejects a read-only collection before anything runs. After the bulk executes, only
		/// loaded rows that pass BelongsToCollection become members of this collection.
		/// </summary>
		public void AddMany(DashboardCatalogUserPermissionBulk bulk) {
			if (IsReadOnly) throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());

			var loaded = Repository.BulkFactory.FromBulkCollection(bulk).Execute(GetObjectType());
			CreateMembers(loaded.Where(BelongsToCollection));
		}


		public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermissions>
									CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.AllData,
									ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.AsDataObjectSet)
		{
			// The General and ForLoading loads share one factory class, and both use this
			// collection's selection settings.
			return new DashboardCatalogUserPermissionsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, this, loadingType, returnType);
		}

		public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad
												CreateBulkForCollectionLoading(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.AllData,
												ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.AsDataObjectSet)
		{
			return new DashboardCatalogUserPermissionsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Load fills the originating collection through its bulk-loading access. LoadToCollection
		/// fills a new parentless collection instead. The two pass false and true respectively as
		/// the last LoadBulkData argument.
		/// </summary>
		private sealed class DashboardCatalogUserPermissionsBulkLoadFactory : Bulk.BulkLoadFactory, Bulk.IBulkGeneralLoad<DashboardCatalogUserPermissions>
		{
			private readonly DashboardCatalogUserPermissions _collection;

			internal DashboardCatalogUserPermissionsBulkLoadFactory(Bulk.BulkLoadType bulkLoadType, DashboardCatalogUserPermissions collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardCatalogUserPermission, collection.SelectionSettings, loadingType, returnType)
			{ _collection = collection; }


			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardCatalogUserPermission.PropertiesOwner, false);
			}

			public DashboardCatalogUserPermissions LoadToCollection()
			{
				var res = Repository.Factory.CreateDashboardCatalogUserPermissions(null, true);
				LoadBulkData(res.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardCatalogUserPermission.PropertiesOwner, true);
				return res;
			}
		}
	}
}
