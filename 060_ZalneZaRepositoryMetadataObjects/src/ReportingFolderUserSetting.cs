using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;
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
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a Reporting Folder User Setting object in the repository metadata model.
	/// </summary>
	public class ReportingFolderUserSetting : DataObjectBase
	{
        /// <summary>
        /// Created only through the repository factory.
        /// </summary>
        protected internal ReportingFolderUserSetting()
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
		internal override int InitialCapacity => 5;
		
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

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// The result is discarded; settings have no child collections.
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Settings own no children, so this always returns false.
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
			// Invalid objects are skipped and still report success.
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
			// The parent is the folder referenced by IDFolderReport, compared under the given
			// user's view.
			if (parentObject == null)
				return true;
			if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectDescriptors.ReportingFolderUserSetting.Properties.IDFolderReport))
				return true;
			return false;
		}

		/// <summary>
		/// Processes the consequences after the parent objet has changed
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectDescriptors.ReportingFolderUserSetting.Properties.IDFolderReport));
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
		public ReportingFolderUserSettingHistories History => this.Repository.Factory.CreateReportingFolderUserSettingHistories(this.Repository, this);

		/// <summary>
		/// Gets or sets the IDFOLDERREPORT object reference property.
		/// </summary>
		/// <value>Property type: ZalneZa.Common.ObjectId</value>
		public ZalneZa.Common.ObjectId IDFolderReport
		{
			get
			{
				return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderReport);
			}
			set
			{
				// This public setter takes the raw id and still re-parents, unlike the internal id
				// setters of the other references.
				ValidatePropertyValue(ObjectType.Properties.IDFolderReport, value, nameof(IDFolderReport));
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderReport, value);
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets the IDFOLDERREPORT object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Repository.Metadata.Objects.ReportingFolder</value>
		public ReportingFolder FolderReport
		{
			get
			{
				// Unlike the required references, an empty folder id is passed straight to
				// GetOrSelect, which returns null for it.
				return ReportingFolders.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderReport));
			}
		}

		/// <summary>
		/// Gets or sets the IDAUTHORIZATIONUSER object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Common.ObjectId</value>
		public ZalneZa.Common.ObjectId AuthorizationUserID
		{
			get
			{
				return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationUser);
			}
			internal set
			{
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationUser, value);
			}
		}

		/// <summary>
		/// Gets or sets the IDAUTHORIZATIONUSER object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Repository.Metadata.Objects.AuthorizationObject</value>
		public AuthorizationObject AuthorizationUser
		{
			get
			{
				// Null is returned when no user is set, since GetOrSelect returns null for an
				// empty id.
				return AuthorizationObjects.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationUser));
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationUser, value, nameof(AuthorizationUser));
				// The user reference is optional, so assigning null clears the stored id instead
				// of throwing.
				ZalneZa.Common.ObjectId id = null;
				if (value != null)
				{
					id = value.Id;
				}
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationUser, id);
			}
		}

		/// <summary>
		/// Gets or sets the IDSETTING object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Common.ObjectId</value>
		public ZalneZa.Common.ObjectId SettingID
		{
			get
			{
				return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting);
			}
			internal set
			{
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting, value);
			}
		}

		/// <summary>
		/// Gets or sets the IDSETTING object reference
		/// </summary>
		/// <value>Property type: ZalneZa.Repository.Metadata.Objects.Setting</value>
		public Setting Setting
		{
			get
			{
				var id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting);
				if (ObjectId.IsNullOrEmpty(id))
				{
					// Setting is a required reference, so reading it while empty throws.
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, nameof(Setting));
				}
				return Settings.GetOrSelect(this.Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, nameof(Setting));
				// value.Id is read after validation, which must reject null to avoid a
				// NullReferenceException.
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting, value.Id);
			}
		}

		/// <summary>
		/// Gets or sets the VALUE property
		/// </summary>
		/// <value>Property type: System.String</value>
		public System.String Value
		{
			get
			{
				return this.GetValue<System.String>(ObjectType.Properties.Value);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
				this.SetValue<System.String>(ObjectType.Properties.Value, value);
			}
		}

		/// <summary>
		/// This method is used internally by the instance.
		/// </summary>
		/// <param name="data"></param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}

		/// <summary>
		/// Static access to the object descriptor
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingFolderUserSetting ObjectType = ObjectDescriptors.ReportingFolderUserSetting;
	}
}
