/*
 * Models a per-user permission on a dashboard folder that links a folder, an authorization object
 * and a permission by id, together with its history wrappers. Each link has an id property with an
 * internal setter and a navigation property. The navigation getter throws on an empty id and
 * otherwise resolves the target through that type's GetOrSelect, and the setter validates the
 * value and then stores its Id. The folder id also decides parentage in IsMyParent and
 * OnObjectParentChanged. The history class reads the same three ids from RawData after OnAccess.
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

	using System;
	using System.Collections;
	using System.Collections.Generic;
		
	/// <summary>
	/// DashboardFolderUserPermission
	/// </summary>
	public partial class DashboardFolderUserPermission : DataObjectBase
	{
		protected internal DashboardFolderUserPermission() : base() { }
		
		/// <summary>
		/// Descriptor of this object type.
		/// </summary>
		public static readonly global::ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardFolderUserPermission ObjectType = ObjectDescriptors.DashboardFolderUserPermission;
		
		/// <summary>
		/// Returns the type of this object
		/// </summary>
		/// <returns>Type of this object.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			// Returns the static descriptor, which is the same instance for every object of this
			// type.
			return ObjectType;
		}

		internal override int InitialCapacity { get { return 4; } }

		
		internal override void Cleanup()
		{
			// Cleanup only invalidates the raw data; the object holds no child collections to
			// release.
			this.RawData.Invalidate();
		}

		/// <summary>
		/// Empty body: no collections are invalidated, whatever the arguments.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Returns false for any object, so no child is ever accepted.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();

			return false;
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Data is written only for a valid object that is checked out or new. The result is
			// false only when UpdateData fails, so an invalid or unchanged object reports success.
			// recursive is not consulted.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!this.UpdateData(throwException, immediateCheckin)) return false;
				}
			}

			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is treated as a match.
			if (parentObject == null)
				return true;

			// Otherwise the folder id stored for the given user must equal the parent's Id.
			if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderOrDashboard))
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// The folder id read for the given user is passed to ApplyParentChanges as the new
			// parent.
			ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderOrDashboard));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
		{
			
		}

		/// <summary>
		/// History wrapper
		/// </summary>
		/// <returns></returns>
		public DashboardFolderUserPermissionHistories History
		{
			get
			{
				// Each access creates a new history collection owned by this object.
				return this.Repository.Factory.CreateDashboardFolderUserPermissionHistories(this.Repository, this);
			}
		}

		
		/// <summary>
		/// Identifier of parent object.
		/// </summary>
		public ObjectId DashboardFolderID
		{
			get
            {
               return GetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderOrDashboard);
            }
			internal set
            {
				SetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderOrDashboard, value);
            }
		}
		
		
		/// <summary>
		/// Navigation property to parent object.
		/// </summary>
		public DashboardFolder DashboardFolder
		{
			get
			{
				// An empty folder id makes the getter throw instead of returning null. A set id is
				// resolved through the cache and then a server selection, and that can still yield
				// null.
				ObjectId id = GetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderOrDashboard);
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "DashboardFolder");
				return DashboardFolders.GetOrSelect(this.Repository, id, true);
			}
			set
            {
				// The value is validated before its Id is read and stored.
				ValidateObjectPropertyValue(ObjectType.Properties.IDFolderOrDashboard, value, "DashboardFolder");
               SetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderOrDashboard, value.Id);
            	// Runs after the new id is stored, so ApplyParentChanges receives the new folder
            	// id for the current user.
            	OnObjectParentChanged(this.CurrentUser);
			}
		}
		
		/// <summary>
		/// Identifier of IDAuthorizationObject
		/// </summary>
		public ObjectId AuthorizationObjectID
		{
			get
            {
               return GetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
            }
			internal set
            {
				SetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject, value);
            }
		}

		/// <summary>
		/// Navigation property to the referenced authorization object.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				// Follows the same empty-id rule as DashboardFolder: an empty id throws instead of
				// returning null.
				ObjectId id = GetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "AuthorizationObject");
				return AuthorizationObjects.GetOrSelect(this.Repository, id, true);
			}
			set
            {
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
               // Unlike the DashboardFolder setter, this one does not call OnObjectParentChanged,
               // so a new authorization object does not change the parent.
               SetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}
		
		/// <summary>
		/// Identifier of IDPermission
		/// </summary>
		public ObjectId PermissionID
		{
			get
            {
               return GetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
            }
			internal set
            {
				SetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission, value);
            }
		}

		/// <summary>
		/// Navigation property to the referenced permission.
		/// </summary>
		public Permission Permission
		{
			get
			{
				// An empty permission id throws. A set id is resolved through
				// Permissions.GetOrSelect.
				ObjectId id = GetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "Permission");
				return Permissions.GetOrSelect(this.Repository, id, true);
			}
			set
            {
				ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
               SetValue<global::ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission, value.Id);
			}
		}

		/// <summary>
		/// Empty body: the incoming row is left as it is and no defaults are set.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			
		}
	}
		
	
	public partial class DashboardFolderUserPermissionHistories : HistoryCollectionBase<DashboardFolderUserPermissionHistory>
	{
		protected override DashboardFolderUserPermissionHistory CreateHistory()
		{
			// Each history entry is created for this collection's Parent.
			return this.Repository.Factory.CreateDashboardFolderUserPermissionHistory(this.Repository, this.Parent);
		}

		public DashboardFolderUserPermissionHistories() : base() { }
	}
	
	
	public partial class DashboardFolderUserPermissionHistory : HistoryBase 
	{
		internal DashboardFolderUserPermissionHistory(DataObjectBase parent) : base(parent) { }
	
		/// <summary>
		/// Identifier of IDFolderOrDashboard
		/// </summary>
		public global::ZalneZa.Common.ObjectId IDFolderOrDashboard
		{
			get
			{
				// Each read passes through OnAccess first; it reads the same descriptor property
				// as DashboardFolderUserPermission.DashboardFolderID.
				OnAccess();
				return this.RawData.GetValue<global::ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolderUserPermission.Properties.IDFolderOrDashboard);
			}
			
		}
		
		/// <summary>
		/// Identifier of IDAuthorizationObject
		/// </summary>
		public global::ZalneZa.Common.ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return this.RawData.GetValue<global::ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolderUserPermission.Properties.IDAuthorizationObject);
			}
			
		}
		
		/// <summary>
		/// Identifier of IDPermission
		/// </summary>
		public global::ZalneZa.Common.ObjectId IDPermission
		{
			get
			{
				OnAccess();
				return this.RawData.GetValue<global::ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolderUserPermission.Properties.IDPermission);
			}
			
		}
				
	}
}
