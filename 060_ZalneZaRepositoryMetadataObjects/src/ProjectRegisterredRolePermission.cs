/*
 * Defines a repository data object that pairs a project role permission with a registered
 * application, along with its history records. Both links are stored as ObjectIds in RawData and
 * resolved on each read through the target collection's GetOrSelect; the read throws when the id
 * is empty. The role permission id serves as the parent key: IsMyParent compares against it, and
 * setting ProjectRolePermission re-applies the parent link, while setting the application link
 * does not.
 */
using System.Collections;
using System.Collections.Generic;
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
	#region ProjectRegisterredRolePermission
	public class ProjectRegisterredRolePermission : DataObjectBase
	{
		protected internal ProjectRegisterredRolePermission() { }
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		internal override int InitialCapacity { get { return 3; } }
		/// <summary>
		/// Only RawData is invalidated, because this object holds no child collections.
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
		/// Returns false for every child type, so nothing can be attached beneath this object.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objectType = dataObject.GetObjectType();
			return false;
		}
		/// <summary>
		/// Writes only when the object is valid and is checked out or new. Every other state
		/// reports success without writing, and a failed UpdateData is reported as false.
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
		/// A null parent always matches. Otherwise the parent's Id must equal IDRolePerm as read
		/// for the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null) return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRolePerm)) {
				return true;
			}
			return false;
		}
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Uses the stored role permission id as the parent key.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRolePerm));
		}
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		#region History
		public ProjectRegisterredRolePermissionHistories History
		{
			get {
				// A new history collection is requested from the factory on every read.
				return Repository.Factory.CreateProjectRegisterredRolePermissionHistories(Repository, this);
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// The internal setter writes the raw id without re-applying the parent link.
		/// </summary>
		public ObjectId ProjectRolePermissionID
		{
			get {
				return GetValue<ObjectId>(ObjectType.Properties.IDRolePerm);
			}
			internal set {
				SetValue(ObjectType.Properties.IDRolePerm, value);
			}
		}
		public ProjectRolePermission ProjectRolePermission
		{ // required property
			get {
				// Throws EmptyMemberPropertyException when no id is stored; otherwise it looks the
				// object up on each read.
				ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDRolePerm);
				if (ObjectId.IsNullOrEmpty(value)) {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectRolePermission");
				}
				return ProjectRolePermissions.GetOrSelect(Repository, value);
			}
			set {
				// Validates, stores the Id, then calls OnObjectParentChanged, which reads back the
				// id just written.
				ValidateObjectPropertyValue(ObjectType.Properties.IDRolePerm, value, "IDRolePerm");
				SetValue(ObjectType.Properties.IDRolePerm, value.Id);
				OnObjectParentChanged(CurrentUser);
			}

		}
		public ObjectId RegisterredApplicationID
		{
			get {
				return GetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication);
			}
			internal set {
				SetValue(ObjectType.Properties.IDRegisterredApplication, value);
			}
		}
		public RegisterredApplication RegisterredApplication
		{ // required property
			get {
				ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication);
				if (ObjectId.IsNullOrEmpty(value)) {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "RegisterredApplication");
				}
				// Same lookup pattern, with no effect on the parent link.
				return RegisterredApplications.GetOrSelect(Repository, value);
			}
			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDRegisterredApplication, value, "RegisterredApplication");
				SetValue(ObjectType.Properties.IDRegisterredApplication, value.Id);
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
		/// Descriptor shared by all instances and the source of every property key above.
		/// </summary>
		public static readonly ObjectDescriptorClasses.ProjectRegisterredRolePermission ObjectType = ObjectDescriptors.ProjectRegisterredRolePermission;
		#endregion
	}
	#endregion
	#region HistoryCollection - ProjectRegisterredRolePermissionHistories
	public class ProjectRegisterredRolePermissionHistories: HistoryCollectionBase<ProjectRegisterredRolePermissionHistory>
	{
		protected override ProjectRegisterredRolePermissionHistory CreateHistory()
		{
			// Each entry is created by the factory and bound to this collection's parent object.
			return Repository.Factory.CreateProjectRegisterredRolePermissionHistory(Repository, Parent);
		}
		#region Default (system) constructor
		public ProjectRegisterredRolePermissionHistories()
		{			
		}
		#endregion
	}
	#endregion
	#region History - ProjectRegisterredRolePermissionHistory
	public class ProjectRegisterredRolePermissionHistory : HistoryBase
	{
		internal ProjectRegisterredRolePermissionHistory(DataObjectBase parent) : base(parent) { }
		#region Properties
		public ObjectId IDRolePerm
		{
			get {
				// OnAccess runs before the raw value is read, using the live object's property
				// keys.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectRegisterredRolePermission.Properties.IDRolePerm);
			}
		}
		public ObjectId IDRegisterredApplication
		{
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectRegisterredRolePermission.Properties.IDRegisterredApplication);
			}
		}
		#endregion
	}
	#endregion
}
