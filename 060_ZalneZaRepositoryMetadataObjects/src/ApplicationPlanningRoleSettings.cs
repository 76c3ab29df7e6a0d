/*
 * A collection of ApplicationPlanningRoleSetting objects that belong to a parent role. GetOrSelect
 * resolves a single setting by id: it tries the repository cache first and falls back to a
 * parentless collection loaded for that id. CreateMember builds members from loaded rows, and
 * OnObjectAdded builds them from insert notifications. Add creates new members and links each one
 * to the parent through IDRole. The nested view factory returns read-only copies of the collection
 * narrowed by a selection filter.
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
	public class ApplicationPlanningRoleSettings : DataCollectionBase<ApplicationPlanningRoleSetting> {

		#region constructor and dispose implementation
		protected internal ApplicationPlanningRoleSettings(DataObjectBase parent) : base( parent ) {
		}
		#endregion

		#region member search
		/// <summary>
		/// Returns null for a null or empty id. Otherwise it checks the cache, as seen by the
		/// repository's current user. On a miss it loads a collection for the id and returns its
		/// single member.
		/// </summary>
		internal static ApplicationPlanningRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
			if (!ObjectId.IsNullOrEmpty(id)) {
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				ApplicationPlanningRoleSetting item;
				if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency)) {
					return item;
				}
				// The null parent and true flag create a collection that is not tied to any owner,
				// used only for this lookup.
				ApplicationPlanningRoleSettings collection = repository.Factory.CreateApplicationPlanningRoleSettings(null, true);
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
				return ApplicationPlanningRoleSetting.ObjectType; 
			}
		}

		internal override ApplicationPlanningRoleSetting CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType) {
			// The row's id column is converted through ToString, so whatever type the loader puts
			// there must format as a valid ObjectId.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			ApplicationPlanningRoleSetting item = Repository.Factory.CreateApplicationPlanningRoleSetting(id);
			// Row data is applied only when the factory's instance is not yet valid, so an
			// instance that is already loaded keeps its current state.
			if(item != null && !item.IsValid){
				item.InitObjectData(data, loadingType);
			}
			return item;
		}

		public ApplicationPlanningRoleSetting Add() {
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection. Returns null when the
		/// factory yields nothing or an instance that is already valid. Otherwise the new object
		/// gets IDRole set to the parent's id before it joins the collection.
		/// </summary>
		public ApplicationPlanningRoleSetting Add(ObjectId id){// parameter needed, cannot be removed
			ApplicationPlanningRoleSetting item = null;
			if (!IsReadOnly) {
				ApplicationPlanningRoleSetting tmp = Repository.Factory.CreateApplicationPlanningRoleSetting(id);
				if(tmp != null && !tmp.IsValid){
					tmp.InitNewObject();
					tmp.IDRole = ParentObject.Id;
					AddMemberToCollection(tmp, true);
					return tmp;
				}
			} else {
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return item;
		}

		/// <summary>
		/// Insert notifications are ignored while the collection is read-only or waiting for a
		/// refresh, because a refresh reloads the members anyway.
		/// </summary>
		internal void OnObjectAdded(ObjectInsertedNotification notification) {
			if (!IsReadOnly && !IsRefreshRequested) {
				ObjectId id = (ObjectId)notification.Data[IdProperty.Index];
				ApplicationPlanningRoleSetting item = Repository.Factory.CreateApplicationPlanningRoleSetting(id);
				if (item != null && !item.IsValid) {
					item.InitObjectData(notification);
					AddMemberToCollection(item, true);
				}
			}
		}

		#region View Factories
		public ApplicationPlanningRoleSettingsViewFactory ViewFactory {
			get { 
				return new ApplicationPlanningRoleSettingsViewFactory(this);
			}
		}
		
		public sealed class ApplicationPlanningRoleSettingsViewFactory : CollectionViewFactory<ApplicationPlanningRoleSettings, ApplicationPlanningRoleSetting> {

			#region constructor and dispose implementation
			internal ApplicationPlanningRoleSettingsViewFactory(ApplicationPlanningRoleSettings collection) : base(collection) {
			}
			#endregion
		
			#region View Factory Methods
			/// <summary>
			/// Throws if filter is null. The view starts from this collection's contents, adds the
			/// filter's string form as a custom filter, and is then locked read-only, so Add on it
			/// throws.
			/// </summary>
			public ApplicationPlanningRoleSettings CreateFilteredView(SelectionFilter filter) {
				ArgumentValidator.IsNotNull("filter", filter);
				ApplicationPlanningRoleSettings view = Collection.Repository.Factory.CreateApplicationPlanningRoleSettings(null, true);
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
