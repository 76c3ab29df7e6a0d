/*
 * A collection of ApplicationPlanningUserPermission records. GetOrSelect finds one record by id,
 * using the cache first and then a parentless collection loaded for that id. Members come from
 * loaded rows through CreateMember and from insert notifications through OnObjectAdded. Add
 * creates new records and attaches them to the parent when the parent is an ApplicationPlanning.
 * The view factory gives filtered, read-only copies.
 */
using System;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects{
	public class ApplicationPlanningUserPermissions : DataCollectionBase<ApplicationPlanningUserPermission> {

		#region constructor and dispose implementation
		protected internal ApplicationPlanningUserPermissions(DataObjectBase parent) : base( parent ) {
		}
		#endregion

		#region member search
		/// <summary>
		/// An empty id returns null without a lookup. A record that is cached and visible to the
		/// repository user is returned directly. Otherwise a single-record collection is loaded for
		/// the id.
		/// </summary>
		internal static ApplicationPlanningUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
			if (!ObjectId.IsNullOrEmpty(id)) {
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				ApplicationPlanningUserPermission item;
				if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency)) {
					return item;
				}
				ApplicationPlanningUserPermissions collection = repository.Factory.CreateApplicationPlanningUserPermissions(null, true);
				if (collection != null) {
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		#endregion

		internal override ObjectDescriptor ContentTypeDescriptor {
			get { 
				return ApplicationPlanningUserPermission.ObjectType; 
			}
		}

		internal override ApplicationPlanningUserPermission CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType) {
			// The id is rebuilt from the string form of the row's id column.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			ApplicationPlanningUserPermission item = Repository.Factory.CreateApplicationPlanningUserPermission(id);
			if(item != null && !item.IsValid){
				// Only a fresh instance that is not yet valid receives the row data, so an object
				// that is already loaded is not overwritten.
				item.InitObjectData(data, loadingType);
			}
			return item;
		}

		public ApplicationPlanningUserPermission Add() {
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// A read-only collection throws. When the parent is not an ApplicationPlanning, the new
		/// record gets no owner id here. Setting the owner goes through the ApplicationPlanning
		/// setter, which validates the value and calls OnObjectParentChanged.
		/// </summary>
		public ApplicationPlanningUserPermission Add(ObjectId id){// parameter needed, cannot be removed
			ApplicationPlanningUserPermission item = null;
			if (!IsReadOnly) {
				ApplicationPlanningUserPermission tmp = Repository.Factory.CreateApplicationPlanningUserPermission(id);
				if(tmp != null && !tmp.IsValid){
					tmp.InitNewObject();
					if(ParentObject is ApplicationPlanning) {
						tmp.ApplicationPlanning = (ApplicationPlanning)ParentObject;
					}
					AddMemberToCollection(tmp, true);
					return tmp;
				}
			} else {
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return item;
		}

		/// <summary>
		/// Notifications are skipped while the collection is read-only or a refresh is pending. An
		/// instance that is already valid is not added again.
		/// </summary>
		internal void OnObjectAdded(ObjectInsertedNotification notification) {
			if (!IsReadOnly && !IsRefreshRequested) {
				ObjectId id = (ObjectId)notification.Data[IdProperty.Index];
				ApplicationPlanningUserPermission item = Repository.Factory.CreateApplicationPlanningUserPermission(id);
				if (item != null && !item.IsValid) {
					item.InitObjectData(notification);
					AddMemberToCollection(item, true);
				}
			}
		}

		#region View Factories
		public ApplicationPlanningUserPermissionsViewFactory ViewFactory {
			get { 
				return new ApplicationPlanningUserPermissionsViewFactory(this);
			}
		}
		
		public sealed class ApplicationPlanningUserPermissionsViewFactory : CollectionViewFactory<ApplicationPlanningUserPermissions, ApplicationPlanningUserPermission> {

			#region constructor and dispose implementation
			internal ApplicationPlanningUserPermissionsViewFactory(ApplicationPlanningUserPermissions collection) : base(collection) {
			}
			#endregion
		
			#region View Factory Methods
			/// <summary>
			/// A null filter throws. The returned view holds this collection's contents plus the
			/// filter's text as a custom filter, and it is read-only.
			/// </summary>
			public ApplicationPlanningUserPermissions CreateFilteredView(SelectionFilter filter) {
				ArgumentValidator.IsNotNull("filter", filter);
				ApplicationPlanningUserPermissions view = Collection.Repository.Factory.CreateApplicationPlanningUserPermissions(null, true);
				if (view != null) {
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
			#endregion

		}
		#endregion
	}

}
