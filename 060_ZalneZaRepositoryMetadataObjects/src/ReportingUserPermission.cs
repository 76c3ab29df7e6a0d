using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Annotations;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Provides access to the data object of type ReportingUserPermission.
    /// </summary>
	[ContractPublication]
	public class ReportingUserPermission : DataObjectBase
	{
		/// <summary>
		/// Provides access to the object descriptor object describing the ReportingUserPermission object instance.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingUserPermission ObjectType = ObjectDescriptors.ReportingUserPermission;

		/// <summary>
		/// Initializes an object view instance that represents a new object instance always created as a new object.
		/// </summary>
		protected internal ReportingUserPermission()
			: base()
		{
		}

		/// <summary>
		/// Gets the metadata object descriptor for this object type.
		/// </summary>
		/// <returns>The object descriptor.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			// Initial capacity for the raw data of this type.
			get { return 4; }
		}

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
			ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// We never add a child object of different type.
			dataObject.GetObjectType();

			return false;
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					bool result = UpdateData(throwException, immediateCheckin);
					if (!result)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Matches when no parent is given, or when the parent's id equals the stored
		/// project-or-model id for this user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// Test if object hasn't parent
			if (parentObject == null)
				return true;

			// Test if the parent is equal to objectTypes's reference type of parent member
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Re-links this object to the parent named by the project-or-model id as seen by this
			// user.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		/// <summary>
		/// Gets a collection of the History objects that have been added to related to the current object.
		/// </summary>
		public ReportingUserPermissionHistories History
		{
			// Each access creates a new history collection for this object.
			get { return Repository.Factory.CreateReportingUserPermissionHistories(Repository, this); }
		}

		/// <summary>
		/// Gets or sets the value of related object identification value for the Permission relation.
		/// </summary>
		[AdaptationProperty(typeof(Permission))]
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

		/// <summary>
		/// Gets or sets the related Permission object.
		/// </summary>
		[AdaptationProperty(typeof(Permission))]
		[Required]
		public Permission Permission
		{
			get
			{
				// Throws when no permission id is set, instead of returning null.
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);

				if(ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");

				return Permissions.GetOrSelect(Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
				// Only the id is stored; validation comes first, so an invalid value never reaches
				// value.Id.
				SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id);
			}
		}

		/// <summary>
		/// Gets or sets the value of related object identification value for the AuthorizationObject relation.
		/// </summary>
		public ObjectId AuthorizationObjectID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
			}
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}

		/// <summary>
		/// Gets or sets the related AuthorizationObject object.
		/// </summary>
		[Required]
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);

				if(ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");

				return AuthorizationObjects.GetOrSelect(Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}

		/// <summary>
		/// Gets or sets the value of related object identification value for the Reporting relation.
		/// </summary>
		public ObjectId ReportingID
		{
			get
			{
				// ReportingID reads the IDProjectOrModel property, the same field used for the
				// parent link.
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
			}
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value);
			}
		}

		/// <summary>
		/// Gets or sets the related Reporting object.
		/// </summary>
		[Required]
		public Reporting Reporting
		{
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);

				if(ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Reporting");

				return Reportings.GetOrSelect(Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "Reporting");
				// Changing the reporting moves the parent, so the parent change must be applied
				// after the id is stored.
				SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}


		/// <summary>
		/// No defaults are set; all fields start unset, and the required relation getters throw
		/// until they are assigned.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}
	}
}
