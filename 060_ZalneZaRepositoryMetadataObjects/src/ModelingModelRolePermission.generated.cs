/*
 * Defines a data object that links a modeling model role (IDRole) to a permission (IDPermission)
 * and carries project-content settings. All of its values are stored through the base
 * GetValue/SetValue, keyed by the static ObjectType descriptor. The object owns a lazily created
 * child collection of registered role permissions. Invalidation, lazy-property unloading,
 * child-insert notifications, bulk loads, adds and recursive updates are passed on to that
 * collection, but only once it exists. The role link counts as the parent: changing it calls
 * OnObjectParentChanged, and IsMyParent compares against IDRole. The history classes at the end
 * read the same properties from RawData snapshots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelingModelRolePermission: DataObjectBase
	{
		/// <summary>
		/// Stays null until ModelingModelRoleRegisterredRolePermissions is first read, and is reset
		/// to null by Cleanup. Every override below checks it for null, so invalidation or
		/// notifications never create the collection.
		/// </summary>
		private ModelingModelRegisterredRolePermissions _collRegisterredRolePermissions;
		protected internal ModelingModelRolePermission() { }
		/// <summary>
		/// The factory is called on every get, so each read returns a new history collection
		/// instead of a cached one.
		/// </summary>
		public ModelingModelRolePermissionHistories History
		{
			get
			{
				return Repository.Factory.CreateModelingModelRolePermissionHistories(Repository, this);
			}
		}
		/// <summary>
		/// The internal setter writes IDRole directly. It skips the validation and the
		/// parent-change handling that the ModelingModelRole setter performs.
		/// </summary>
		public ObjectId ModelingModelRoleID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDRole);
			}
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDRole, value);
			}
		}
		public ModelingModelRole ModelingModelRole
		{
			get
			{
				// A null or empty IDRole throws EmptyMemberPropertyException instead of returning
				// null. Otherwise the role is resolved through ModelingModelRoles.GetOrSelect with
				// type checking turned on.
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDRole);
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "ModelingModelRole");
				}
				return ModelingModelRoles.GetOrSelect(Repository, id, true);
			}
			// Order matters here: the new IDRole must be stored before OnObjectParentChanged runs,
			// because that method reads IDRole back from RawData to pass to ApplyParentChanges.
			set
			{
				this.ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
				SetValue<ObjectId>(ObjectType.Properties.IDRole, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}
		public ObjectId PermissionID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDPermission);
			}
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDPermission, value);
			}
		}
		public Permission Permission
		{
			get
			{
				// Like the role getter, an empty IDPermission throws instead of returning null.
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "Permission");
				}
				return Permissions.GetOrSelect(Repository, id, true);
			}
			// Unlike the role setter, this does not call OnObjectParentChanged. IsMyParent only
			// looks at IDRole, so the permission is not treated as a parent.
			set
			{
				this.ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
				SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id);
			}
		}
		public ObjectId ProjectContentID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
			}
		}
		public ProjectContent ProjectContent
		{
			get
			{
				// This getter has no empty-id check, so it passes whatever IDProjectContent holds
				// straight to ProjectContents.GetOrSelect.
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// A null value stores a null id, which clears the project-content link instead of
				// failing here.
				ObjectId idcandidate = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, idcandidate);
			}
		}
		public ProjectContentState ProjectContentState
		{
			get
			{
				// The value is stored as an int and cast to the enum. Any stored integer reads
				// back as that enum value, even if it is not a named member.
				return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}
		public bool IsProjectContentProtected
		{
			get
			{
				return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}
		internal override ContentObjectSetting ContentSetting
		{
			get
			{
				// A new setting is built on every read from the current three properties. This
				// also resolves ProjectContent through GetOrSelect each time.
				return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}
		public ModelingModelRegisterredRolePermissions ModelingModelRoleRegisterredRolePermissions
		{
			get
			{
				// The factory lambda returns null while this object has no Id. Otherwise it builds
				// a collection filtered on IDRolePerm equal to the upper-cased string form of this
				// Id, and copies this object's IsPartiallyLoaded flag to it.
				return EnsureInitialized(ref _collRegisterredRolePermissions, () =>
				{
					ModelingModelRegisterredRolePermissions collection = null;
					if (Id != null)
					{
						collection = Repository.Factory.CreateModelingModelRegisterredRolePermissions(this, false);
						collection.IsPartiallyLoaded = this.IsPartiallyLoaded;
						collection.Init(ModelingModelRegisterredRolePermission.ObjectType.Properties.IDRolePerm, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}
		/// <summary>
		/// A new object starts with ProjectContentState 0 and unprotected. Other slots in data are
		/// left as they are.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.ProjectContentState.Index] = (int)0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		internal override int InitialCapacity
		{
			get
			{
				return 6;
			}
		}
		/// <summary>
		/// Dropping the collection reference means the next access to
		/// ModelingModelRoleRegisterredRolePermissions builds and initializes it again.
		/// </summary>
		internal override void Cleanup()
		{
			_collRegisterredRolePermissions = null;
			RawData.Invalidate();
		}
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collRegisterredRolePermissions != null)
			{
				_collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collRegisterredRolePermissions != null)
			{
				_collRegisterredRolePermissions.UnloadLazyProperties(true);
			}
		}
		/// <summary>
		/// The insert notification is passed to the child collection only if that collection is
		/// already loaded and the child type matches. Otherwise it is ignored here.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
			if (_collRegisterredRolePermissions != null && childObjectType.Equals(ObjectDescriptors.ModelingModelRegisterredRolePermission))
			{
				_collRegisterredRolePermissions.OnObjectAdded(notification);
			}
		}
		/// <summary>
		/// A bulk insert is not merged item by item. The loaded collection is invalidated as a
		/// whole, with keepPrivateData set to true.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collRegisterredRolePermissions != null && childObjectType.Equals(ObjectDescriptors.ModelingModelRegisterredRolePermission))
			{
				_collRegisterredRolePermissions.Invalidate(false, true, InvalidationType.Normal);
			}
		}
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childType = dataObject.GetObjectType();
			// The && chain short-circuits. The property getter, which may create the collection,
			// runs only when the type matches and either the collection already exists or
			// initializeCollection is true. In every other case the method returns false without
			// adding anything.
			return childType.Equals(ObjectDescriptors.ModelingModelRegisterredRolePermission) && (_collRegisterredRolePermissions != null || initializeCollection) && ModelingModelRoleRegisterredRolePermissions.Add(dataObject);
		}
		/// <summary>
		/// An invalid object skips all work and reports success. Its own data is saved only when it
		/// is checked out or new. If that save fails, the method returns false before any child is
		/// updated. Children are updated only when their collection is loaded.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
					{
						return false; 
					}
				}
				if (_collRegisterredRolePermissions != null)
				{
					if (!_collRegisterredRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
			}
			return true;
		}
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is treated as a match. Otherwise the parent's Id is compared with
			// IDRole as read for the given user.
			if (parentObject == null)
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
			{
				return true;
			}
			return false;
		}
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
		{
			// Reading the property here creates the child collection if needed, but only when the
			// bulk data holds records of the child type.
			if (bulkData.ContainsKey(ModelingModelRegisterredRolePermission.ObjectType))
			{
				ModelingModelRoleRegisterredRolePermissions.LoadDataFromBulk(bulkData);
			}
		}
		/// <summary>
		/// The shared descriptor used by every property accessor above. GetObjectType also returns
		/// it.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ModelingModelRolePermission ObjectType = ObjectDescriptors.ModelingModelRolePermission;
	}
	public class ModelingModelRolePermissionHistories: HistoryCollectionBase<ModelingModelRolePermissionHistory>
	{
		protected override ModelingModelRolePermissionHistory CreateHistory() 
		{ 
			return Repository.Factory.CreateModelingModelRolePermissionHistory(Repository, Parent);
		}
	}
	/// <summary>
	/// Reads the same properties as ModelingModelRolePermission from a snapshot. Each getter runs
	/// OnAccess before reading RawData.
	/// </summary>
	public class ModelingModelRolePermissionHistory: HistoryBase
	{
		internal ModelingModelRolePermissionHistory(DataObjectBase parent)
			: base(parent)
		{
		}
		public ObjectId IDRole
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelRolePermission.Properties.IDRole);
			}
		}
		public ObjectId IDPermission
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelRolePermission.Properties.IDPermission);
			}
		}
		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelRolePermission.Properties.IDProjectContent);
			}
		}
		public int ProjectContentState
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.ModelingModelRolePermission.Properties.ProjectContentState);
			}
		}
		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ModelingModelRolePermission.Properties.IsProjectContentProtected);
			}
		}
	}
}
