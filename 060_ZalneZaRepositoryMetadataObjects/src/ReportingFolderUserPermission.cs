using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a Reporting Folder User Permission object in the repository metadata model.
	/// </summary>
	public class ReportingFolderUserPermission : DataObjectBase
	{
        /// <summary>
        /// Created only through the repository factory; the collection Add methods depend on that
        /// to detect an existing id.
        /// </summary>
        protected internal ReportingFolderUserPermission()
		{
		}
		
		/// <summary>
		/// Gets a static reference to its object descriptor.
		/// </summary>
		/// <returns>the object type descriptor</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		/// The initial capacity for the pseudo raw data which is used to store changes
		/// </summary>
		internal override int InitialCapacity => 4;
		
		/// <summary>
		/// Clean up called by the base object when it is being destroyed
		/// </summary>
		internal override void Cleanup()
		{
			this.RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates collections that does not contain any modifications
		/// </summary>
		/// <param name="recursive"></param>
		/// <param name="keepPrivateData"></param>
		/// <param name="invalidationType"></param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

        /// <summary>
        /// Frees all unchanged child objects
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// The result is discarded, because permissions have no child collections to receive the
        /// object.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Permissions own no child objects, so this always reports false.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var objDescriptor = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// Performs the update action on the current object
		/// </summary>
		/// <param name="recursive">performs the update in the recursive manner for all child objects</param>
		/// <param name="throwException">if true - exception is thrown when an error occurs</param>
		/// <param name="immediateCheckin">if true, object is immediately check-in after saving its data to database</param>
		/// <returns>true if performed successfully</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Invalid objects are skipped and still count as a successful update.
			if (this.IsValid)
			{
				if ((this.IsCheckedout | this.IsNew) 
                    && !this.UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
            }
            return true;
		}

		/// <summary>
		/// Returns true if the given object is the direct parent of the current object
		/// </summary>
		/// <param name="user">user's context</param>
		/// <param name="parentObject">the given parent object</param>
		/// <returns>true if it is true</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// The parent is the reporting folder whose id is stored in IDFolderReport, read under
			// the given user's view of the raw data.
			if (parentObject == null)
				return true;
			if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectDescriptors.ReportingFolderUserPermission.Properties.IDFolderReport))
				return true;
			return false;
		}

		/// <summary>
		/// Processes the consequences after the parent objet has changed
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Re-parents the object using the folder id as the current user sees it, so its
			// membership in folder collections follows the new value.
			ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectDescriptors.ReportingFolderUserPermission.Properties.IDFolderReport));
		}

		/// <summary>
		/// Load data from a bulk collection
		/// </summary>
		/// <param name="bulkData"></param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		/// <summary>
		/// History of this object
		/// </summary>
		public ReportingFolderUserPermissionHistories History => this.Repository.Factory.CreateReportingFolderUserPermissionHistories(this.Repository, this);

		/// <summary>
		/// Gets or sets the IDFOLDERREPORT object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Common.ObjectId</value>
		public ZalneZa.Common.ObjectId ReportingFolderID
		{
			get
			{
				return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderReport);
			}
			// The internal setter writes the id alone and does not call OnObjectParentChanged,
			// unlike the ReportingFolder setter.
			internal set
			{
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderReport, value);
			}
		}

		/// <summary>
		/// Gets or sets the IDFOLDERREPORT object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Repository.Metadata.Objects.ReportingFolder</value>
		public ReportingFolder ReportingFolder
		{
			get
			{
				var id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderReport);
				if (ObjectId.IsNullOrEmpty(id))
				{
					// An unset reference throws here instead of returning null, so check
					// ReportingFolderID first when the reference may be empty.
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, nameof(ReportingFolder));
				}
				return ReportingFolders.GetOrSelect(this.Repository, id);
			}
			set
			{
				// value.Id is read after validation, which has to reject null to avoid a
				// NullReferenceException.
				ValidateObjectPropertyValue(ObjectType.Properties.IDFolderReport, value, nameof(ReportingFolder));
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderReport, value.Id);
				// Changing the folder changes the parent, so parent bookkeeping must run right
				// after the id is written.
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets or sets the IDAUTHORIZATIONOBJECT object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Common.ObjectId</value>
		public ZalneZa.Common.ObjectId AuthorizationObjectID
		{
			get
			{
				return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
			}
			internal set
			{
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}

		/// <summary>
		/// Gets or sets the IDAUTHORIZATIONOBJECT object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Repository.Metadata.Objects.AuthorizationObject</value>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				var id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				if (ObjectId.IsNullOrEmpty(id))
				{
					// Throws for an empty reference rather than returning null;
					// AuthorizationObjectID allows a check first.
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, nameof(AuthorizationObject));
				}
				return AuthorizationObjects.GetOrSelect(this.Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, nameof(AuthorizationObject));
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}

		/// <summary>
		/// Gets or sets the IDPERMISSION object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Common.ObjectId</value>
		public ZalneZa.Common.ObjectId PermissionID
		{
			get
			{
				return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
			}
			internal set
			{
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission, value);
			}
		}

		/// <summary>
		/// Gets or sets the IDPERMISSION object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Repository.Metadata.Objects.Permission</value>
		public Permission Permission
		{
			get
			{
				var id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
				if (ObjectId.IsNullOrEmpty(id))
				{
					// An empty permission reference throws, matching the other required references
					// of this type.
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, nameof(Permission));
				}
				return Permissions.GetOrSelect(this.Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, nameof(Permission));
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission, value.Id);
			}
		}

		/// <summary>
		/// This method is used internally by the instance.
		/// </summary>
		/// <param name="data"></param>
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
		}

		/// <summary>
		/// Static access to the object descriptor
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingFolderUserPermission ObjectType = ObjectDescriptors.ReportingFolderUserPermission;
	}
}
