#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a VisualFrameworkUserPermission that holds execution permission value for a user in a visual framework. The next tables the IDAuthorizationObject points to are: ProjectUser and ModelUserGroup.
	/// </summary> 
	public class VisualFrameworkUserPermission : DataObjectBase
	{
		#region Constructors and Initializers

		/// <summary>
		/// This constructor is called by the framework to initialize a new instance of the <see cref="VisualFrameworkUserPermission" /> class.
		/// The constructor creates child collections by initializing and setting the ObjectType of created child collections.
		/// </summary>
		protected internal VisualFrameworkUserPermission()
			: base()
		{
		}

		#endregion

		#region Overridden methods (no members)

		/// <summary>
		/// Gets the <see cref="ObjectDescriptor" /> object that describes the type of this object.
		/// </summary>
		/// <returns>The object type for this object.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			// The instance descriptor is the shared static ObjectType, so every permission reports
			// the same type.
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 4; }
		}

		/// <summary>
		/// Cleanup only invalidates the raw data, because this type owns no child collections to
		/// release.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// This type has no collection members.
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			// This type has no collection members.
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// The type is unwrapped but not used, because this object has no child collection that
			// could accept the insert.
			var objectType = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			// This type has no collection members.
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var objectType = dataObject.GetObjectType();
			// A permission never accepts child objects, so this always reports false.
			return false;
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An invalid object, or one that is neither checked out nor new, counts as a
			// successful no-op and is not written.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					// Only a failed data update makes the result false; when throwException is
					// set, the error may surface from UpdateData instead.
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
			}
			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent matches any permission.
			if (parentObject == null)
			{
				return true;
			}
			// The parent is matched by IDProjectOrModel read for the given user, so the answer can
			// differ per user view of the data.
			var objectIdValue = RawData.GetValue< ObjectId >(user, ObjectType.Properties.IDProjectOrModel);
			if (parentObject.Id == objectIdValue)
			{
				return true;
			}
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// The parent is re-derived from IDProjectOrModel, so that property must be set before
			// this is called.
			ApplyParentChanges(RawData.GetValue< ObjectId >(user, ObjectType.Properties.IDProjectOrModel));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			// This type does not have any child object properties.
		}
		
		#endregion

		#region Relation Members

		/// <summary>
		/// Gets the Histories collection for this object.
		/// </summary>
		public VisualFrameworkUserPermissionHistories History
		{
			// Each access builds a new history collection for this object.
			get { return Repository.Factory.CreateVisualFrameworkUserPermissionHistories(Repository, this); }
		}

		#endregion

		#region Legacy Structural Relation Members

		/// <summary>
		/// Gets/sets the ObjectId of Permission related to this object as specified in the IDPermission property.
		/// </summary>
		public ObjectId PermissionID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDPermission); }
			internal set { SetValue(ObjectType.Properties.IDPermission, value); }
		}

		/// <summary>
		/// Gets/sets the Permission related to this object as specified in the IDPermission property.
		/// </summary>
		public Permission Permission
		{
			get
			{
				// An unset permission id makes the getter throw instead of returning null;
				// PermissionID reads the raw id without throwing.
				var objectId = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
				if (objectId.IsNullOrEmpty())
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
				}
				return Permissions.GetOrSelect(Repository, objectId);
			}
			set
			{
				// The value is validated before only its Id is stored, so a rejected value leaves
				// the property unchanged.
				ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission"); 
				SetValue(ObjectType.Properties.IDPermission, value.Id);
			}
		}
		/// <summary>
		/// Gets/sets the ObjectId of AuthorizationObject related to this object as specified in the IDAuthorizationObject property.
		/// </summary>
		public ObjectId AuthorizationObjectID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
			internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
		}

		/// <summary>
		/// Gets/sets the AuthorizationObject related to this object as specified in the IDAuthorizationObject property.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				var objectId = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				if (objectId.IsNullOrEmpty())
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				}
				return AuthorizationObjects.GetOrSelect(Repository, objectId);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject"); 
				SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}
		/// <summary>
		/// Gets/sets the ObjectId of VisualFramework related to this object as specified in the IDProjectOrModel property.
		/// </summary>
		public ObjectId VisualFrameworkID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); }
			internal set { SetValue(ObjectType.Properties.IDProjectOrModel, value); }
		}

		/// <summary>
		/// Gets/sets the VisualFramework related to this object as specified in the IDProjectOrModel property.
		/// </summary>
		public VisualFramework VisualFramework
		{
			get
			{
				// IDProjectOrModel doubles as the parent link, and an empty value throws here.
				var objectId = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
				if (objectId.IsNullOrEmpty())
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFramework");
				}
				return VisualFrameworks.GetOrSelect(Repository, objectId);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "VisualFramework");
				// The id must be stored before the parent-change call, because that call reads
				// IDProjectOrModel back to relink the object.
				SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}
		#endregion

		#region Object Data Validation

		/// <summary>
		/// Performs static and dynamic validation for all properties whose values has been changed since loading, for this object and all of its child objects recursively.
		/// </summary>
		public new void Validate()
		{
			// Validation goes through the recursive helper, with base.Validate supplied as the
			// per-object step.
			ValidateAllPropertiesRecursively(false, base.Validate);
		}

		#endregion

		#region ObjectData Initialization for NEW Object

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// no default values to be initialized
			// no special values to be initialized
		}

		#endregion

		#region Public Static Members Definition

		/// <summary>
		/// The <see cref="ObjectDescriptor"  /> object that describes the type of this class.
		/// </summary>
		public static readonly global::ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkUserPermission ObjectType = ObjectDescriptors.VisualFrameworkUserPermission;

		#endregion
	}
}
