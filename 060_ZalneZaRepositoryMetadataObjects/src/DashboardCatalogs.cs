/*
 * A collection of DashboardCatalog objects under a parent. It supports id lookup, creation, insert
 * notifications, read-only filtered views and bulk insert or load, plus lookup by name that
 * ignores case. The name indexer, ContainsName and both TryGet overloads all go through the
 * private Name scan, which returns the first matching member. New catalogs take IDProject straight
 * from the parent object's Id, so Add needs the collection to have a parent. Members are created
 * or initialized only when the factory returns an object that is not yet valid.
 */
using System;
using System.Linq;using ZalneZa.Repository.Common.Metadata;using static ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;
namespace ZalneZa.Repository.Metadata.Objects {
	public class DashboardCatalogs : ZalneZa.Repository.Metadata.Objects.DataCollectionPermissionsBase<ZalneZa.Repository.Metadata.Objects.DashboardCatalog>{


		
		/// <summary>
		/// Returns null for a null or empty id, or when the factory gives no collection. A hit in
		/// the cache for the repository's registered user is returned directly. Otherwise a new
		/// parentless collection is initialized with the id, and its single member is returned.
		/// </summary>
		internal static ZalneZa.Repository.Metadata.Objects.DashboardCatalog GetOrSelect(ZalneZa.Repository.Metadata.Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
		{
				if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) {ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(
						repository.Registration.Id);ZalneZa.Repository.Metadata.Objects.DashboardCatalog item;if (repository.Cache.GetObjectIfVisible<ZalneZa.Repository.Metadata.Objects.DashboardCatalog>(user, id, out item, checkTypeConsistency)) {
						return item; }


							ZalneZa.Repository.Metadata.Objects.DashboardCatalogs collection = repository.Factory.CreateDashboardCatalogs(null, true);
							if (collection != null) {
								collection.Init(id);
								return collection.GetOnlyOne(); }
							}
							
							return null; }
		
		
		
		
		
		protected internal DashboardCatalogs(ZalneZa.Repository.Metadata.Objects.DataObjectBase parent) : base(parent) {}

		
		
		

		
		
		/// <summary>
		/// Returns null for an unknown name unless the repository's IndexerThrowsException is set,
		/// in which case it throws MemberDoesNotExistOrIsNotAccessibleException. Callers therefore
		/// see either behavior depending on repository settings.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.DashboardCatalog this[string memberName]
		{
			get
			{
				var item = Name(memberName);
				if (item == null && Repository.IndexerThrowsException) {
					throw new ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName); }
				return item; } }

		
		
		
		
		/// <summary>
		/// True only when the name scan finds a member, so a null name always gives false.
		/// </summary>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		
		
		
		
		/// <summary>
		/// The same search as the indexer, but it never throws. The item is null whenever false is
		/// returned.
		/// </summary>
		public bool TryGet(string name, out ZalneZa.Repository.Metadata.Objects.DashboardCatalog item)
		{
			item = Name(name);
			return item != null;
		}
		
		public ZalneZa.Repository.Metadata.Objects.DashboardCatalog TryGet(string name)
		{
			return Name(name);
		}
		
		/// <summary>
		/// A null name yields null. Null members and members with a null Name are skipped. Both
		/// sides are upper-cased with the current culture before comparing, so "sales" matches a
		/// catalog named "Sales". When names differ only in case, the first in enumeration order
		/// wins. Each call walks the whole collection in the worst case.
		/// </summary>
		private ZalneZa.Repository.Metadata.Objects.DashboardCatalog Name(string membername)
		{
			if (membername == null) return null;foreach(var item in this) {
				if(item!=null)if(item.Name!=null)if(item.Name.ToUpper().Equals(membername.ToUpper()))return item;
			}return null;

		}

		

		internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
			return ObjectDescriptors.DashboardCatalog;
		}

		internal override ZalneZa.Repository.Metadata.Objects.DashboardCatalog CreateMember(System.Collections.ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType) {
			// The id is parsed from the string form of the row value at the Id property index, and
			// the row initializes the object only if it is not yet valid.
			var id = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());var obj = Repository.Factory.CreateDashboardCatalog(id);
			if (obj != null && !obj.IsValid) obj.InitObjectData(data, loadingType);
			
			return obj;
		}

		
		public ZalneZa.Repository.Metadata.Objects.DashboardCatalog Add() {
			return Add(ZalneZa.Common.ObjectId.NewId());
		}

		
		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection. Returns null and adds
		/// nothing when the factory returns null or an already valid object. Unlike the permission
		/// collection, the parent's type is not checked: IDProject is set from ParentObject.Id,
		/// which throws if there is no parent.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.DashboardCatalog Add(ZalneZa.Common.ObjectId id) {
			DashboardCatalog newObject = null;if (!IsReadOnly) {
				var obj = Repository.Factory.CreateDashboardCatalog(id);
				if (obj != null && !obj.IsValid) {

					obj.InitNewObject();
					obj.IDProject = ParentObject.Id;
					AddMemberToCollection(obj, true);

					newObject = obj;
				}
			}
			else throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			return newObject; }


		/// <summary>
		/// Ignored while read-only or while a refresh is requested. The id is cast directly from
		/// the notification data, and the object is added only if the factory gives a not-yet-valid
		/// instance.
		/// </summary>
		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification) {
			if (IsReadOnly) return;if (IsRefreshRequested) return;var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];var obj = Repository.Factory.CreateDashboardCatalog(id);
			if (obj != null && !obj.IsValid) {
				obj.InitObjectData(notification);
				AddMemberToCollection(obj, true); }		}

		#region
		public DashboardCatalogsViewFactory ViewFactory
		{	get
			{
				return new DashboardCatalogsViewFactory(this);
			}
		}

		public sealed class DashboardCatalogsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ZalneZa.Repository.Metadata.Objects.DashboardCatalogs, ZalneZa.Repository.Metadata.Objects.DashboardCatalog>
		{	internal DashboardCatalogsViewFactory(DashboardCatalogs collection)
									: base(collection)
			{
			}

			/// <summary>
			/// Throws for a null filter. The result is a new parentless collection initialized from
			/// this one, with the filter added as text to its custom filters. It is marked
			/// read-only, so adding to the view throws. Returns null if the factory gives no
			/// collection.
			/// </summary>
			public DashboardCatalogs CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
		
				var view = Collection.Repository.Factory.CreateDashboardCatalogs(null, true);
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
		/// ParentObject.Id is captured in a lambda, so it is read when the bulk invokes it, not at
		/// this call.
		/// </summary>
		public DashboardCatalogBulk CreateBulk() {
			return new DashboardCatalogBulk(1,
				() => ParentObject.Id
				);
		}

		/// <summary>
		/// The read-only check runs before the bulk executes. Afterwards only loaded rows that pass
		/// BelongsToCollection are turned into members here.
		/// </summary>
		public void AddMany(DashboardCatalogBulk bulk) {
			if (IsReadOnly) throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());

			var loaded = Repository.BulkFactory.FromBulkCollection(bulk).Execute(GetObjectType());
			CreateMembers(loaded.Where(BelongsToCollection));
		}


		public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<ZalneZa.Repository.Metadata.Objects.DashboardCatalogs>
									CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.AllData,
									ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.AsDataObjectSet)
		{
			return new DashboardCatalogsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, this, loadingType, returnType);
		}

		public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad
												CreateBulkForCollectionLoading(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.AllData,
												ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.AsDataObjectSet)
		{
			return new DashboardCatalogsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Load fills this collection through its bulk-loading access, while LoadToCollection fills
		/// a new parentless collection. They pass false and true respectively as the last
		/// LoadBulkData argument.
		/// </summary>
		private sealed class DashboardCatalogsBulkLoadFactory : Bulk.BulkLoadFactory, Bulk.IBulkGeneralLoad<DashboardCatalogs>
		{
			private readonly DashboardCatalogs _collection;

			internal DashboardCatalogsBulkLoadFactory(Bulk.BulkLoadType bulkLoadType, DashboardCatalogs collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardCatalog, collection.SelectionSettings, loadingType, returnType)
			{ _collection = collection; }


			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardCatalog.PropertiesOwner, false);
			}

			public DashboardCatalogs LoadToCollection()
			{
				var res = Repository.Factory.CreateDashboardCatalogs(null, true);
				LoadBulkData(res.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardCatalog.PropertiesOwner, true);
				return res;
			}
		}
	}
}
