/*
 * A repository data object for one permission entry on a dashboard catalog. Its raw data holds
 * three object ids: the permission, the authorization object, and the catalog, which is kept in
 * the IDProjectOrModel slot. Each id is exposed twice: as a raw id, and as an object resolved
 * through the matching collection's GetOrSelect. Setting DashboardCatalog stores the new id and
 * then runs the parent-change handling. That handling and IsMyParent both read the same stored
 * catalog id. The type has no child collections, so the child-related overrides change nothing,
 * and PerformUpdate writes only this object's own data.
 */
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
namespace ZalneZa.Repository.Metadata.Objects {
	public class DashboardCatalogUserPermission : ZalneZa.Repository.Metadata.Objects.DataObjectBase{
		protected internal DashboardCatalogUserPermission() { }
		public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() { return ObjectType; }
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardCatalogUserPermission ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserPermission;
				
		internal override int InitialCapacity {
			get {
				return 4; }
		}
		/// <summary>
		/// Only the raw data is invalidated, since this class declares no other state of its own.
		/// </summary>
		internal override void Cleanup() {
			RawData.Invalidate();
		}
		
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
		}
		
		protected override void FreeChildUnchangedLazyProperties() {
		}
		
		/// <summary>
		/// The descriptor returned by Unwrap is discarded, and no member of this object changes.
		/// </summary>
		internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification) {
			ZalneZa.Repository.Contracts.DataContracts.ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
			
		}
		
		internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType) {

		}
		
		/// <summary>
		/// Always returns false, so no child object is accepted. The GetObjectType result is not
		/// used.
		/// </summary>
		internal override bool AddChildObject(ZalneZa.Repository.Metadata.Objects.DataObjectBase dataObject, bool initializeCollection) {
			dataObject.GetObjectType();

			return false; }
		
		/// <summary>
		/// An object that is not valid reports success without writing anything. Otherwise data is
		/// written only when the object is checked out or new, and false comes back only when
		/// UpdateData fails. The recursive flag is not consulted here.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
			
			if (!IsValid) return true;

			if (IsCheckedout || IsNew) if (!UpdateData(throwException, immediateCheckin)) return false;

			
			return true;

		}
		
		/// <summary>
		/// A null parent counts as a match. Otherwise the parent matches only if its Id equals the
		/// catalog id stored under IDProjectOrModel, as read for the given user. For example, with
		/// a stored id X, a catalog whose Id is X gives true and any other catalog gives false.
		/// </summary>
		internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, ZalneZa.Repository.Metadata.Objects.DataObjectBase parentObject) {
			if (parentObject == null) return true;
			
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectOrModel)) return true;
			
			return false;
		}
		
		/// <summary>
		/// The DashboardCatalog setter calls this after storing the new id, so the id read here and
		/// passed to ApplyParentChanges is the new one.
		/// </summary>
		internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user) {
			var parentObjectId = RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectOrModel);

			ApplyParentChanges(parentObjectId);
		}

		internal override void LoadDataFromBulk(Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData) { }
		
		/// <summary>
		/// Each access builds a new history collection through the repository factory, with this
		/// object as its parent.
		/// </summary>
		public DashboardCatalogUserPermissionHistories History {
			get { return Repository.Factory.CreateDashboardCatalogUserPermissionHistories(Repository, this); }
		}

		/// <summary>
		/// The internal setter stores the id as given, with none of the validation the Permission
		/// setter performs.
		/// </summary>
		public ZalneZa.Common.ObjectId PermissionID {
			get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission); }
			internal set { SetValue(ObjectType.Properties.IDPermission, value); } }

		/// <summary>
		/// When no id is stored, the getter throws EmptyMemberPropertyException instead of
		/// returning null. Otherwise it resolves the id through Permissions.GetOrSelect. The setter
		/// validates the object against the property first and then stores only its Id.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.Permission Permission {
			get { var value = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
				if (ZalneZa.Common.ObjectId.IsNullOrEmpty(value))
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
				return Permissions.GetOrSelect(Repository, value);
			}
			set { ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
				SetValue(ObjectType.Properties.IDPermission, value.Id); } }

		public ZalneZa.Common.ObjectId AuthorizationObjectID {
			get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
			internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); } }

		/// <summary>
		/// Same pattern as Permission: the getter throws on an empty id and otherwise resolves
		/// through AuthorizationObjects.GetOrSelect, and the setter validates and then stores only
		/// the Id.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.AuthorizationObject AuthorizationObject {
			get { var value = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				if (ZalneZa.Common.ObjectId.IsNullOrEmpty(value))
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				return AuthorizationObjects.GetOrSelect(Repository, value);
			}
			set { ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id); } }

		/// <summary>
		/// The catalog id lives in the IDProjectOrModel property, the same slot that IsMyParent and
		/// OnObjectParentChanged read.
		/// </summary>
		public ZalneZa.Common.ObjectId DashboardCatalogID {
			get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel); }
			internal set { SetValue(ObjectType.Properties.IDProjectOrModel, value); } }

		public ZalneZa.Repository.Metadata.Objects.DashboardCatalog DashboardCatalog {
			get { var value = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel);
				if (ZalneZa.Common.ObjectId.IsNullOrEmpty(value))
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "DashboardCatalog");
				return DashboardCatalogs.GetOrSelect(Repository, value);
			}
			// This is the only object setter here that also calls OnObjectParentChanged. The id is
			// written first so that the handler reads the new value.
			set { ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "DashboardCatalog");
				SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
				OnObjectParentChanged(CurrentUser); } }

		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{		}

	}}
