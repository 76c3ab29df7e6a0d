/*
 * Represents one VisualFrameworkRegisterredRolePermission record, whose two stored ids, IDRolePerm
 * and IDRegisterredApplication, link it to a VisualFrameworkRolePermission and a
 * RegisterredApplication. The ID properties read and write the raw ids. The object properties
 * resolve ids through the matching collections' GetOrSelect and validate values on assignment.
 * IDRolePerm is the parent link: IsMyParent compares against it and OnObjectParentChanged
 * reapplies it. The child-related overrides track nothing, and AddChildObject always returns
 * false.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkRegisterredRolePermission : DataObjectBase
	{
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkRegisterredRolePermission ObjectType = ObjectDescriptors.VisualFrameworkRegisterredRolePermission; 
		protected internal VisualFrameworkRegisterredRolePermission()
		{ }
		public override ObjectDescriptor GetObjectType()
		{
			return ZalneZa.Repository.Metadata.Objects.VisualFrameworkRegisterredRolePermission.ObjectType;
		}


        #region Override -----------------
        internal override int InitialCapacity
		{
			get
			{
				return 3;
			}
		}
		internal override void Cleanup()
		{
			// Only RawData is invalidated; InvalidateCollections below has no work to do.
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
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
		}
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			dataObject.GetObjectType();
			return false;
		}
		/// <summary>
		/// Writes only when the object is valid and either checked out or new; any other state
		/// counts as success. Returns false only when UpdateData fails, with throwException and
		/// immediateCheckin passed through.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!UpdateData(throwException, immediateCheckin))
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// A null parent always matches. Otherwise the parent matches only when its Id equals the
		/// IDRolePerm value read for the given user; RegisterredApplication plays no part.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRolePerm))
			{
				return true;
			}
			return false;
		}
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Passes on the stored IDRolePerm, so the new value must already be set when this
			// runs.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRolePerm));
		}
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{		
		}
        #endregion Override

        #region Common Properties ----------------------------------------
		public VisualFrameworkRegisterredRolePermissionHistories History
		{
			get
			{
				// A new history collection is created on every access.
				return this.Repository.Factory.CreateVisualFrameworkRegisterredRolePermissionHistories(this.Repository, this);
			}
		}
        #endregion Common Properties

        #region VisualFrameworkRolePermissionID ----------------------------------------

		public ObjectId VisualFrameworkRolePermissionID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDRolePerm);
			}
            // Storing the raw id here does not call OnObjectParentChanged, unlike the
            // VisualFrameworkRolePermission setter.
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDRolePerm, value);
            }
		}
        #endregion VisualFrameworkRolePermissionID

        #region VisualFrameworkRolePermission ----------------------------------------
		public VisualFrameworkRolePermission VisualFrameworkRolePermission
		{
			get
			{
				// An empty IDRolePerm raises EmptyMemberPropertyException instead of returning
				// null. Otherwise the object comes from the cache or from a fresh select through
				// GetOrSelect.
				var value = GetValue<ObjectId>(ObjectType.Properties.IDRolePerm);
				if (ObjectId.IsNullOrEmpty(value))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkRolePermission");
				}
				return VisualFrameworkRolePermissions.GetOrSelect(this.Repository, value);
			}
			set
			{
				// Validation runs before the id is stored, and the parent change is applied
				// afterwards, so OnObjectParentChanged sees the new IDRolePerm. The collection's
				// Add relies on this setter when linking a new member to its parent.
				ValidateObjectPropertyValue(ObjectType.Properties.IDRolePerm, value, "IDRolePerm");
				SetValue<ObjectId>(ObjectType.Properties.IDRolePerm, value.Id);
				OnObjectParentChanged(this.CurrentUser);
			}
		}
        #endregion VisualFrameworkRolePermission

        #region RegisterredApplicationID ----------------------------------------

		public ObjectId RegisterredApplicationID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication);
			}
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication, value);
            }
		}
        #endregion RegisterredApplicationID

        #region RegisterredApplication ----------------------------------------
		public RegisterredApplication RegisterredApplication
		{
			get
			{
				// Follows the same empty-id rule as VisualFrameworkRolePermission, resolving
				// through RegisterredApplications.GetOrSelect.
				var value = GetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication);
				if (ObjectId.IsNullOrEmpty(value))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "RegisterredApplication");
				}
				return RegisterredApplications.GetOrSelect(this.Repository, value);
			}
			set
			{
				// No parent change follows here, because only IDRolePerm serves as the parent
				// link.
				ValidateObjectPropertyValue(ObjectType.Properties.IDRegisterredApplication, value, "RegisterredApplication");
				SetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication, value.Id);
			}
		}
        #endregion RegisterredApplication
        internal override void InitializeDefaultValues(ArrayList data)
		{
		}
	}
}
