/*
 * Holds reportings and offers the same lookup, add, bulk and view operations as the settings
 * collection, plus access by name. Name lookups scan the loaded members one by one and compare
 * names without regard to case. The indexer, ContainsName and both TryGet overloads all rest on
 * that one scan. New reportings take ParentObject's id as their IDProject, so a collection owned
 * by a project adds to that project.
 */
using System;
using System.Linq;using ZalneZa.Repository.Common.Metadata;using static ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;
namespace ZalneZa.Repository.Metadata.Objects {
	public class Reportings : ZalneZa.Repository.Metadata.Objects.DataCollectionPermissionsBase<ZalneZa.Repository.Metadata.Objects.Reporting>{

		/// <summary>
		/// A null or empty id gives null. Otherwise the cache is tried for the repository user, and
		/// on a miss a new collection limited to the id loads the single member.
		/// </summary>
		internal static ZalneZa.Repository.Metadata.Objects.Reporting GetOrSelect(ZalneZa.Repository.Metadata.Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
		{
				if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) {ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(
						repository.Registration.Id);ZalneZa.Repository.Metadata.Objects.Reporting item;if (repository.Cache.GetObjectIfVisible<ZalneZa.Repository.Metadata.Objects.Reporting>(user, id, out item, checkTypeConsistency)) {
						return item; }

							ZalneZa.Repository.Metadata.Objects.Reportings collection = repository.Factory.CreateReportings(null, true);
							if (collection != null) {
								collection.Init(id);
								return collection.GetOnlyOne(); }
							}
							
							return null; }

		protected internal Reportings(ZalneZa.Repository.Metadata.Objects.DataObjectBase parent) : base(parent) {}

		public ZalneZa.Repository.Metadata.Objects.Reporting this[string memberName]
		{
			get
			{
				// A missing name returns null, unless the repository is set to make the indexer
				// throw. In that case MemberDoesNotExistOrIsNotAccessibleException names the
				// member.
				var item = Name(memberName);
				if (item == null && Repository.IndexerThrowsException) {
					throw new ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName); }
				return item; } }

		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		public bool TryGet(string name, out ZalneZa.Repository.Metadata.Objects.Reporting item)
		{
			item = Name(name);
			return item != null;
		}
		
		public ZalneZa.Repository.Metadata.Objects.Reporting TryGet(string name)
		{
			return Name(name);
		}
		
		/// <summary>
		/// Both names are upper-cased before comparing, so "sales" matches a member named "Sales".
		/// Members that are null or have no name are skipped, and the first match wins. A null
		/// search name returns null without iterating.
		/// </summary>
		private ZalneZa.Repository.Metadata.Objects.Reporting Name(string membername)
		{
			if (membername == null) return null;foreach(var item in this) {
				if(item!=null)if(item.Name!=null)if(item.Name.ToUpper().Equals(membername.ToUpper()))return item;
			}return null;

		}

		internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
			return ObjectDescriptors.Reporting;
		}

		internal override ZalneZa.Repository.Metadata.Objects.Reporting CreateMember(System.Collections.ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType) {
			var id = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());var obj = Repository.Factory.CreateReporting(id);
			// Data is applied only to a fresh instance; an already valid one keeps its state.
			if (obj != null && !obj.IsValid) obj.InitObjectData(data, loadingType);
			
			return obj;
		}

		public ZalneZa.Repository.Metadata.Objects.Reporting Add() {
			return Add(ZalneZa.Common.ObjectId.NewId());
		}

		/// <summary>
		/// Read-only collections throw. The factory result is used only if it is not yet valid;
		/// otherwise null is returned.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.Reporting Add(ZalneZa.Common.ObjectId id) {
			Reporting newObject = null;if (!IsReadOnly) {
				var obj = Repository.Factory.CreateReporting(id);
				if (obj != null && !obj.IsValid) {

					obj.InitNewObject();
					obj.IDProject = ParentObject.Id;
					AddMemberToCollection(obj, true);

					newObject = obj;
				}
			}
			else throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			return newObject; }

		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification) {
			// Ignored on read-only views and while a refresh is pending. Otherwise a fresh
			// instance is filled from the notification data and added.
			if (IsReadOnly) return;if (IsRefreshRequested) return;var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];var obj = Repository.Factory.CreateReporting(id);
			if (obj != null && !obj.IsValid) {
				obj.InitObjectData(notification);
				AddMemberToCollection(obj, true); }		}

		#region
		public ReportingsViewFactory ViewFactory
		{	get
			{
				return new ReportingsViewFactory(this);
			}
		}

		public sealed class ReportingsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ZalneZa.Repository.Metadata.Objects.Reportings, ZalneZa.Repository.Metadata.Objects.Reporting>
		{	internal ReportingsViewFactory(Reportings collection)
									: base(collection)
			{
			}

			/// <summary>
			/// Copies this collection's selection, appends the filter's string form and marks the
			/// view read-only, so adds on it throw.
			/// </summary>
			public Reportings CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
		
				var view = Collection.Repository.Factory.CreateReportings(null, true);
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

		public ReportingBulk CreateBulk() {
			// The lambda reads the parent id only when the bulk needs it.
			return new ReportingBulk(1,
				() => ParentObject.Id
				);
		}

		public void AddMany(ReportingBulk bulk) {
			// The read-only check comes before the bulk runs, so nothing is inserted for a
			// read-only collection.
			if (IsReadOnly) throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());

			var loaded = Repository.BulkFactory.FromBulkCollection(bulk).Execute(GetObjectType());
			// Only inserted rows that pass BelongsToCollection become members.
			CreateMembers(loaded.Where(BelongsToCollection));
		}

		/// <summary>
		/// The defaults here are all data, returned as a data object set.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<ZalneZa.Repository.Metadata.Objects.Reportings>
									CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.AllData,
									ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.AsDataObjectSet)
		{
			return new ReportingsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, this, loadingType, returnType);
		}

		public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad
												CreateBulkForCollectionLoading(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.AllData,
												ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.AsDataObjectSet)
		{
			return new ReportingsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		private sealed class ReportingsBulkLoadFactory : Bulk.BulkLoadFactory, Bulk.IBulkGeneralLoad<Reportings>
		{
			private readonly Reportings _collection;

			internal ReportingsBulkLoadFactory(Bulk.BulkLoadType bulkLoadType, Reportings collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.Reporting, collection.SelectionSettings, loadingType, returnType)
			{ _collection = collection; }

			/// <summary>
			/// Load fills this collection; LoadToCollection fills a new collection and returns it.
			/// </summary>
			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.Reporting.PropertiesOwner, false);
			}

			public Reportings LoadToCollection()
			{
				var res = Repository.Factory.CreateReportings(null, true);
				LoadBulkData(res.BulkLoadingCollectionAccess, ObjectDescriptors.Reporting.PropertiesOwner, true);
				return res;
			}
		}
	}
}
