/*
 * A collection of ApplicationPlanning objects that adds lookup by name on top of
 * DataCollectionPermissionsBase. The indexer, ContainsName and both TryGet overloads share a
 * private linear scan that compares names without regard to case. GetOrSelect resolves one
 * planning by id through the cache, or by loading a parentless collection. New members come from
 * loaded rows, insert notifications, or Add, which links each one to the parent project through
 * IDProject. The view factory returns read-only filtered copies.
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
	public class ApplicationPlannings : DataCollectionPermissionsBase<ApplicationPlanning> {

		#region constructor and dispose implementation
		protected internal ApplicationPlannings(DataObjectBase parent) : base( parent ) {
		}
		#endregion

		#region member search
		/// <summary>
		/// A null or empty id returns null. Otherwise it returns the cached planning if the
		/// repository user can see it, or loads a collection for the id and returns its only
		/// member.
		/// </summary>
		internal static ApplicationPlanning GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
			if (!ObjectId.IsNullOrEmpty(id)) {
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				ApplicationPlanning item;
				if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency)) {
					return item;
				}
				ApplicationPlannings collection = repository.Factory.CreateApplicationPlannings(null, true);
				if (collection != null) {
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		#endregion

		#region Members
		/// <summary>
		/// A missing name returns null, unless Repository.IndexerThrowsException is set. In that
		/// case it throws MemberDoesNotExistOrIsNotAccessibleException instead.
		/// </summary>
		public ApplicationPlanning this[string memberName] {
			get {
				ApplicationPlanning ret = Name(memberName);
				if (ret == null && Repository.IndexerThrowsException) {
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
				}
				return ret;
			}
		}

		public bool ContainsName(string name) {
			return Name(name) != null;
		}

		public bool TryGet(string name, out ApplicationPlanning item) {
			item = Name(name);
			return item != null;
		}

		public ApplicationPlanning TryGet(string name) {
			return Name(name);
		}
		#endregion
		
		#region AlternateNameSearch
		/// <summary>
		/// Scans the members in order and returns the first whose name matches after both names are
		/// converted with ToUpper. For example, "plan a" matches a member named "Plan A". A null
		/// search name returns null, and members that are null or have no name are skipped. The
		/// cost grows with the number of members.
		/// </summary>
		private ApplicationPlanning Name(string membername) {
			if (membername == null) return null;
			foreach (ApplicationPlanning member in this) {
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper())) {
					return member;
				}
			}
			return null;
		}
		#endregion

		internal override ObjectDescriptor ContentTypeDescriptor {
			get { 
				return ApplicationPlanning.ObjectType; 
			}
		}

		internal override ApplicationPlanning CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType) {
			// The string form of the row's id column becomes the member's ObjectId.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			ApplicationPlanning item = Repository.Factory.CreateApplicationPlanning(id);
			// Data is applied only to an instance the factory returns as not yet valid, so a
			// member that is already loaded keeps its state.
			if(item != null && !item.IsValid){
				item.InitObjectData(data, loadingType);
			}
			return item;
		}

		public ApplicationPlanning Add() {
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Throws on a read-only collection. Returns null when the factory returns null or an
		/// instance that is already valid. Otherwise it sets IDProject to the parent's id, so
		/// ParentObject must not be null here.
		/// </summary>
		public ApplicationPlanning Add(ObjectId id){// parameter needed, cannot be removed
			ApplicationPlanning item = null;
			if (!IsReadOnly) {
				ApplicationPlanning tmp = Repository.Factory.CreateApplicationPlanning(id);
				if(tmp != null && !tmp.IsValid){
					tmp.InitNewObject();
					tmp.IDProject = ParentObject.Id;
					AddMemberToCollection(tmp, true);
					return tmp;
				}
			} else {
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return item;
		}

		/// <summary>
		/// Ignored while the collection is read-only or awaiting a refresh. Otherwise a new,
		/// not-yet-valid instance is filled from the notification and added.
		/// </summary>
		internal void OnObjectAdded(ObjectInsertedNotification notification) {
			if (!IsReadOnly && !IsRefreshRequested) {
				ObjectId id = (ObjectId)notification.Data[IdProperty.Index];
				ApplicationPlanning item = Repository.Factory.CreateApplicationPlanning(id);
				if (item != null && !item.IsValid) {
					item.InitObjectData(notification);
					AddMemberToCollection(item, true);
				}
			}
		}

		#region View Factories
		public ApplicationPlanningsViewFactory ViewFactory {
			get { 
				return new ApplicationPlanningsViewFactory(this);
			}
		}
		
		public sealed class ApplicationPlanningsViewFactory : CollectionViewFactory<ApplicationPlannings, ApplicationPlanning> {

			#region constructor and dispose implementation
			internal ApplicationPlanningsViewFactory(ApplicationPlannings collection) : base(collection) {
			}
			#endregion
		
			#region View Factory Methods
			/// <summary>
			/// Rejects a null filter. The copy takes this collection's contents, adds the filter's
			/// string as a custom filter, and is marked read-only.
			/// </summary>
			public ApplicationPlannings CreateFilteredView(SelectionFilter filter) {
				ArgumentValidator.IsNotNull("filter", filter);
				ApplicationPlannings view = Collection.Repository.Factory.CreateApplicationPlannings(null, true);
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
