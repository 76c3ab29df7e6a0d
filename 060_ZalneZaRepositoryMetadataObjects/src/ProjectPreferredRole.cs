/*
 * Defines a repository data object that links a project to an authorization object and a project
 * role, along with its history records and its collection type. Each link is stored as an ObjectId
 * in RawData and turned into a full object on every read through the target collection's static
 * GetOrSelect. The project id also serves as the parent key: IsMyParent compares against it, and
 * setting Project re-applies the parent link. The collection gets its members from the repository
 * factory, whether from loaded rows, insert notifications, new ids or bulk results, and it can
 * build read-only filtered views and bulk loaders over its selection settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ProjectPreferredRole
	public class ProjectPreferredRole : DataObjectBase
	{
		protected internal ProjectPreferredRole() { }
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		internal override int InitialCapacity { get { return 4; } }
		/// <summary>
		/// Cleanup only invalidates RawData, since this object keeps no child collections of its
		/// own.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
				}
		protected override void FreeChildUnchangedLazyProperties()
		{
				}
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var objectDescriptor = notification.ObjectTypePacket.Unwrap();
		}
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}
		/// <summary>
		/// Returns false for every child type, so no object can be attached as a child of this one.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objectType = dataObject.GetObjectType();
			return false;
		}
		/// <summary>
		/// Writes only when the object is valid and is either checked out or new. Any other state
		/// reports success without writing. A false from UpdateData is passed back so the caller
		/// can stop; there are no children to recurse into.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!UpdateData(throwException, immediateCheckin)) {
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// A null parent always matches. Otherwise the parent's Id must equal the IDProjectOrModel
		/// value as read for the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null) return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel)) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Hands the stored project id to ApplyParentChanges; the Project setter calls this right
		/// after writing a new id.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		#region History
		/// <summary>
		/// Makes a new factory call on every read, so a caller that iterates history should keep
		/// the returned collection.
		/// </summary>
		public ProjectPreferredRoleHistories History
		{
			get {
				return Repository.Factory.CreateProjectPreferredRoleHistories(Repository, this);
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// Raw project id. Unlike the Project setter, the internal setter does not call
		/// OnObjectParentChanged.
		/// </summary>
		public ObjectId ProjectID
		{
			get {
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
			}
			internal set {
				SetValue(ObjectType.Properties.IDProjectOrModel, value);
			}
		}
		public Project Project
		{ // required property
			// Throws EmptyMemberPropertyException when no project id is stored; otherwise it
			// resolves the id through the cache or a fresh selection on each read.
			get {
				ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
				if (ObjectId.IsNullOrEmpty(value)) {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Project");
				}
				return Projects.GetOrSelect(Repository, value);
			}
			// Validates, stores the new Id, then re-applies the parent link. The order matters
			// because OnObjectParentChanged reads back the id that was just written.
			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "Project");
				SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
				OnObjectParentChanged(CurrentUser);
			}

		}
		public ObjectId AuthorizationObjectID
		{
			get {
				return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
			}
			internal set {
				SetValue(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}
		public AuthorizationObject AuthorizationObject
		{ // required property
			// Same lookup pattern as Project, using the authorization object id.
			get {
				ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				if (ObjectId.IsNullOrEmpty(value)) {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				}
				return AuthorizationObjects.GetOrSelect(Repository, value);
			}
			// Unlike the Project setter, changing this link does not touch the parent relation.
			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}

		}
		public ObjectId ProjectRoleID
		{
			get {
				return GetValue<ObjectId>(ObjectType.Properties.IDRole);
			}
			internal set {
				SetValue(ObjectType.Properties.IDRole, value);
			}
		}
		public ProjectRole ProjectRole
		{ // required property
			// Same lookup pattern, resolved through ProjectRoles.GetOrSelect.
			get {
				ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDRole);
				if (ObjectId.IsNullOrEmpty(value)) {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectRole");
				}
				return ProjectRoles.GetOrSelect(Repository, value);
			}
			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "ProjectRole");
				SetValue(ObjectType.Properties.IDRole, value.Id);
			}

		}
		#endregion
		#region Initializations
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}
		#endregion
		#region Class description
		/// <summary>
		/// Descriptor shared by all instances; GetObjectType and every property key used above come
		/// from it.
		/// </summary>
		public static readonly ObjectDescriptorClasses.ProjectPreferredRole ObjectType = ObjectDescriptors.ProjectPreferredRole;
		#endregion
	}
	#endregion
	#region HistoryCollection - ProjectPreferredRoleHistories
	public class ProjectPreferredRoleHistories: HistoryCollectionBase<ProjectPreferredRoleHistory>
	{
		/// <summary>
		/// Each history entry is created by the factory and bound to the same parent object as this
		/// collection.
		/// </summary>
		protected override ProjectPreferredRoleHistory CreateHistory()
		{
			return Repository.Factory.CreateProjectPreferredRoleHistory(Repository, Parent);
		}
		#region Default (system) constructor
		public ProjectPreferredRoleHistories()
		{			
		}
		#endregion
	}
	#endregion
	#region History - ProjectPreferredRoleHistory
	public class ProjectPreferredRoleHistory : HistoryBase
	{
		internal ProjectPreferredRoleHistory(DataObjectBase parent) : base(parent) { }
		#region Properties
		/// <summary>
		/// Each getter calls OnAccess before reading RawData with the live object's property keys,
		/// so a history entry exposes the same three ids as the current object.
		/// </summary>
		public ObjectId IDProjectOrModel
		{
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectPreferredRole.Properties.IDProjectOrModel);
			}
		}
		public ObjectId IDAuthorizationObject
		{
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectPreferredRole.Properties.IDAuthorizationObject);
			}
		}
		public ObjectId IDRole
		{
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectPreferredRole.Properties.IDRole);
			}
		}
		#endregion
	}
	#endregion

	#region ProjectPreferredRoles
	public class ProjectPreferredRoles : DataCollectionBase<ProjectPreferredRole>
	{
		/// <summary>
		/// Returns null for a null or empty id. Otherwise it first asks the cache for an object
		/// that is visible to the user tied to the repository registration, optionally checking its
		/// type. On a miss it builds a parentless collection, initializes it with the id and
		/// returns its single member.
		/// </summary>
		internal static ProjectPreferredRole GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ProjectPreferredRole item;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
					return item;

				var collection = repository.Factory.CreateProjectPreferredRoles(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}

			return null;
		}
		protected internal ProjectPreferredRoles(DataObjectBase parent) : base(parent) { }
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectPreferredRole;
		}
		internal override ProjectPreferredRole CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column is converted through ToString into an ObjectId. Row data is applied
			// only when the factory returns an object that is not yet valid, so an already valid
			// instance comes back with its current data.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ProjectPreferredRole member = Repository.Factory.CreateProjectPreferredRole(id);
			if (member != null && !member.IsValid)
				member.InitObjectData(data, loadingType);
			return member;
		}

		/// <summary>
		/// Adds a new ProjectPreferredRole to the collection
		/// </summary>
		public ProjectPreferredRole Add()
		{
			return Add(ObjectId.NewId());
		}
		/// <summary>
		/// Adds a new ProjectPreferredRole to the collection
		/// </summary>
		public ProjectPreferredRole Add(ObjectId id)
		{
			// Returns null without adding anything when the factory gives null or an already valid
			// object for the id. A read-only collection throws instead.
			ProjectPreferredRole member = null;
			if (!IsReadOnly) {
				ProjectPreferredRole memberNew = Repository.Factory.CreateProjectPreferredRole(id);
				if (memberNew != null && !memberNew.IsValid)
				{
					// Initialize new repository objects before adding them into a collection. Since BID1.1 new objects,
					// created by user, are no longer initialized implicitly within a "constructor", by GetObject call,
					// so it must be called explicitly.
					memberNew.InitNewObject();
					// When the collection's parent is a Project, the new member's Project is set
					// before it is added, which also runs the parent-change handling.
					if (ParentObject is Project) {
						memberNew.Project = (Project)ParentObject;
					}
					// We have to add the member to the collection, so the newly added member is picked up by saving procedures.
					AddMemberToCollection(memberNew, true);
					// Set the member
					member = memberNew;
				}
			} else {
				throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return member;
		}
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored while the collection is read-only or a refresh is pending.
			// An object that is already valid is neither re-initialized nor added again.
			if (!IsReadOnly && !IsRefreshRequested) {
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ProjectPreferredRole member = Repository.Factory.CreateProjectPreferredRole(id);
				if (member != null && !member.IsValid) {
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}
		public ProjectPreferredRolesViewFactory ViewFactory
		{
			get
			{
				return new ProjectPreferredRolesViewFactory(this);
			}
		}
		public ProjectPreferredRoleBulk CreateBulk()
		{
			// The lambda reads the parent's Id only when the bulk invokes it, not at creation
			// time.
			return new ProjectPreferredRoleBulk(5, () => ParentObject.Id);
		}
		public void AddMany(ProjectPreferredRoleBulk bulk)
		{
			if (!IsReadOnly) {
				// Runs the bulk through the repository's bulk factory and creates members only for
				// result rows that BelongsToCollection accepts.
				var bulkLoad = Repository.BulkFactory.FromBulkCollection(bulk);
				var result = bulkLoad.Execute(GetObjectType());
				CreateMembers(result.Where(BelongsToCollection));
			} else {
				throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}
		/// <summary>
		/// Creates empty General Bulk for current collection.
		/// </summary>
		public IBulkGeneralLoad<ProjectPreferredRoles> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.Standard, DataReturnType returnType = DataReturnType.Hierarchical )
		{
			// General bulk load built on this collection's selection settings.
			return new ProjectPreferredRolesBulkLoadFactory( BulkLoadType.General, this, loadingType, returnType );
		}
		/// <summary>
		/// Creates empty Bulk Load for collection loading for current collection.
		/// </summary>
		public IBulkCollectionLoad CreateBulkForCollectionLoading( DataLoadingType loadingType = DataLoadingType.Standard, DataReturnType returnType = DataReturnType.Hierarchical )
		{
			// Same factory type, but flagged to load into this collection itself.
			return new ProjectPreferredRolesBulkLoadFactory( BulkLoadType.ForLoading, this, loadingType, returnType );
		}
		public sealed class ProjectPreferredRolesViewFactory: CollectionViewFactory<ProjectPreferredRoles, ProjectPreferredRole>
		{
			internal ProjectPreferredRolesViewFactory(ProjectPreferredRoles collection) : base(collection) { }
			public ProjectPreferredRoles CreateFilteredView(SelectionFilter filter)
			{
				// Throws on a null filter. The view is a new parentless collection initialized
				// from this one, with the filter's string form added to its custom filters. It is
				// marked read-only, so Add and AddMany throw on it.
				ArgumentValidator.IsNotNull("filter", filter);
				ProjectPreferredRoles view = Collection.Repository.Factory.CreateProjectPreferredRoles(null, true);
				if (view != null) {
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		#region Class BulkLoadFactory - ProjectPreferredRoles
		sealed class ProjectPreferredRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectPreferredRoles>
		{
			readonly ProjectPreferredRoles _collection;
			internal ProjectPreferredRolesBulkLoadFactory( BulkLoadType bulkLoadType, ProjectPreferredRoles collection, DataLoadingType loadingType, DataReturnType returnType )
				: base( bulkLoadType, collection.Repository, ObjectDescriptors.ProjectPreferredRole, collection.SelectionSettings, loadingType, returnType )
			{
				_collection = collection;
			}
			/// <summary>
			/// Fills the source collection through its bulk-loading access.
			/// </summary>
			public override void Load()
			{
				LoadBulkData( _collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectPreferredRole.PropertiesOwner );
			}
			public ProjectPreferredRoles LoadToCollection()
			{
				// Fills a new parentless collection instead of the source, passing an extra true
				// flag to LoadBulkData.
				var result = Repository.Factory.CreateProjectPreferredRoles( null, true );
				LoadBulkData( result.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectPreferredRole.PropertiesOwner, true );
				return result;
			}
		}
		#endregion
	}
	#endregion
}
