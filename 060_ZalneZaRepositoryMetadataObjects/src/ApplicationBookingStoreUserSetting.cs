using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
/// Represents ApplicationBookingStoreUserSetting object in the repository.
/// </summary>
/// <remarks>
/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> represents ApplicationBookingStoreUserSetting object in the repository.
/// </remarks>
	public class ApplicationBookingStoreUserSetting : DataObjectBase
	{
		/// <summary>
		/// Instances come from the repository factory, which keeps creation tied to id and cache.
		/// </summary>
		protected internal ApplicationBookingStoreUserSetting()
		{
		}

		/// <summary>
/// Get descriptor characterizing the object type.
/// </summary>
/// <value>
/// Instance of <see cref="T:ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingStoreUserSetting" /> class.
/// </value>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingStoreUserSetting ObjectType = ObjectDescriptors.ApplicationBookingStoreUserSetting;

		/// <summary>
/// Get descriptor characterizing the object type.
/// </summary>
/// <value>
/// Instance of <see cref="T:ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingStoreUserSetting" /> class.
/// </value>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
/// Gets a value that indicates initial hashtable capacity when creating new <see cref="P:ZalneZa.Repository.Metadata.DataObjectBase.RawData" /> hashtable. You can override in derived classes in order to increase performance if default value is too low.
/// </summary>
/// <value>
/// Initial hashtable capacity when creating new <see cref="P:ZalneZa.Repository.Metadata.DataObjectBase.RawData" /> hashtable.
/// </value>
		internal override int InitialCapacity
		{
			get
			{
				// Initial capacity of the raw data hashtable; raising it above the property count
				// only costs memory.
				return 8;
			}
		}

		/// <summary>
/// Override to invalidate all possible data.
/// </summary>
		internal override void Cleanup()
		{
			this.RawData.Invalidate();
		}

		/// <summary>
/// Invalidates a property value for this object.
/// </summary>
/// <param name="recursive">True if method should be run recursively; otherwise false.</param>
/// <param name="keepPrivateData">True if data should be kept; otherwise false.</param>
/// <param name="invalidationType">Type of invalidation.</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		/// <summary>
/// Frees lazy values of the lazy child properties that have not been changed.
/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}
		/// <summary>
/// Handles the <see cref="E:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting.ChildObjectAddedNotification" /> event of the <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> object.
/// </summary>
/// <param name="notification">Notification data containing information about added object.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// This object has no child collections, so an added child only has its type packet
			// unwrapped and is not stored.
			notification.ObjectTypePacket.Unwrap();
		}

		/// <summary>
/// Handles the <see cref="E:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting.ChildObjectsInBulkAddedNotification" /> event of the <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> object.
/// </summary>
/// <param name="childObjectType">The type of child object.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
/// Adds new instance of <paramref name="dataObject" /> as a child.
/// </summary>
/// <param name="dataObject">The instance of data object to be validated and added as a child.</param>
/// <param name="initializeCollection">if set to <c>true</c> collection should be initialized before it is manipulated.</param>
/// <returns>
///   <c>true</c> if child object is added successfully; otherwise, <c>false</c>.
/// </returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// This object never accepts child objects; the call always returns false.
			dataObject.GetObjectType();
			return false;
		}

		/// <summary>
/// Performs the update.
/// </summary>
/// <param name="recursive">true if updates should be recursively applied; false otherwise.</param>
/// <param name="throwException">true if exceptions should be thrown; false otherwise.</param>
/// <param name="immediateCheckin">true if checkin should be done immediately; false if check-in should be done at some other time.</param>
/// <returns></returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Objects that are invalid, or neither checked out nor new, are skipped and reported
			// as success.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
			}
			return true;
		}

		/// <summary>
/// Determines whether specified object is parent of this object.
/// </summary>
/// <param name="user">User <see cref="T:ZalneZa.Repository.Contracts.DataContracts.UserDescriptor" />.</param>
/// <param name="parentObject">The object to be checked.</param>
/// <returns>True if specified object is parent of this object; otherwise false.</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent counts as a match, so callers with no parent to compare always get
			// true.
			if (parentObject == null)
				return true;

			// The parent relation is kept only through IDProjectOrModel, read for the given user.
			if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
				return true;

			return false;
		}

		/// <summary>
/// Called when <see cref="E:ZalneZa.Repository.Metadata.DataObjectBase.ParentChanged" /> event has occurred.
/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Parent changes are driven by the stored IDProjectOrModel, so this must run after
			// that value is written.
			this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}

		/// <summary>
/// This method is only for internal use and is not intended to be used.
/// </summary>
/// <param name="bulkData">The bulk data.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		/// <summary>
			/// Returns an object that represents objects changes over time.
			/// </summary>
		public ApplicationBookingStoreUserSettingHistories History
		{
			get
			{
				// A new history collection is created on every access; nothing is cached on this
				// object.
				return Repository.Factory.CreateApplicationBookingStoreUserSettingHistories(Repository, this);
			}
		}
		/// <summary>
		/// Gets and sets Id of project or model to which content belongs to.
		/// </summary>
		/// <value>
		/// Id of project or model to which content belongs to.
		/// </value>
		public ObjectId IDProjectOrModel
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
	        }
			set
			{
				// The value is validated and stored before the parent change is applied, so the
				// parent logic reads the new id.
				this.ValidatePropertyValue(ObjectType.Properties.IDProjectOrModel, value, "IDProjectOrModel");
				this.SetValue(ObjectType.Properties.IDProjectOrModel, value);
				this.OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets Project or model to which content belongs to.
		/// </summary>
		/// <value>
		/// Project or model to which content belongs to.
		/// </value>
		public ApplicationBookingStore ProjectOrModel
		{
			get
			{
				return ApplicationBookingStores.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel));
			}
		}
		/// <summary>
		/// Gets and sets Id of Authorization object.
		/// </summary>
		/// <value>
		/// Id of Authorization object.
		/// </value>
		public ObjectId AuthorizationObjectID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
	        }
			internal set
			{
				this.SetValue(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}

		/// <summary>
		/// Gets and sets Authorization object that defines access rights related to the object.
		/// </summary>
		/// <value>
		/// Authorization object that defines access rights related to the object.
		/// </value>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				return AuthorizationObjects.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject));
			}
			set
			{
				this.ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				// Setting null clears the authorization link instead of throwing.
				ObjectId id = value != null ? value.Id : null;
				this.SetValue(ObjectType.Properties.IDAuthorizationObject, id);
			}
		}
		/// <summary>
		/// Gets and sets Id of setting.
		/// </summary>
		/// <value>
		/// Id of setting.
		/// </value>
		public ObjectId SettingID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDSetting);
	        }
			internal set
			{
				this.SetValue(ObjectType.Properties.IDSetting, value);
			}
		}

		/// <summary>
		/// Gets and sets Setting.
		/// </summary>
		/// <value>
		/// Setting.
		/// </value>
		public Setting Setting
		{
			get
			{
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDSetting);
				// Setting is required: an empty id throws here, where ProjectContent and
				// AuthorizationObject would return null.
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
				}
				return Settings.GetOrSelect(Repository, id);
			}
			set
			{
				this.ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
				// value must not be null; unlike the other object setters there is no null branch,
				// so value.Id is read directly.
				this.SetValue(ObjectType.Properties.IDSetting, value.Id);
			}
		}
		/// <summary>
		/// Gets and sets Setting value in string representation.
		/// </summary>
		/// <value>
		/// Setting value in string representation.
		/// </value>
		public string Value
		{
			get
			{
				return this.GetValue<string>(ObjectType.Properties.Value);
	        }
			set
			{
				this.ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
				this.SetValue(ObjectType.Properties.Value, value);
			}
		}
		/// <summary>
		/// Gets and sets  Id of cube or dimension to which the setting belongs to.
		/// </summary>
		/// <value>
		/// Id of cube or dimension to which the setting belongs to.
		/// </value>
		public ObjectId ProjectContentID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
	        }
			internal set
			{
				this.SetValue(ObjectType.Properties.IDProjectContent, value);
			}
		}

		/// <summary>
		/// Gets and sets  Cube or dimension to which the setting belongs to.
		/// </summary>
		/// <value>
		/// Cube or dimension to which the setting belongs to.
		/// </value>
		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
			}
			set
			{
				this.ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// Setting null clears the content link.
				ObjectId id = value != null ? value.Id : null;
				this.SetValue(ObjectType.Properties.IDProjectContent, id);
			}
		}
		/// <summary>
		/// Gets and sets State used to determine whether the object is system, standard or custom.
		/// </summary>
		/// <value>
		/// State used to determine whether the object is system, standard or custom.
		/// </value>
		public ProjectContentState ProjectContentState
		{
			get
			{
				// Stored as int and cast back, so an unknown number in the data gives an enum
				// value with no name rather than an error.
				return (ProjectContentState)this.GetValue<int>(ObjectType.Properties.ProjectContentState);
	        }
			set
			{
				this.ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				this.SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}
		/// <summary>
		/// Gets and sets Determins whether an object cube state can be changed.
		/// </summary>
		/// <value>
		/// A flag if an object cube state can not be changed.
		/// </value>
		public bool IsProjectContentProtected
		{
			get
			{
				return this.GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
	        }
			set
			{
				this.ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				this.SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		/// <summary>
		/// Gets the object content setting.
		/// </summary>
		/// <value>
		/// The object content setting.
		/// </value>
		internal override ContentObjectSetting ContentSetting
		{
			get
			{
				// A new setting object is built on each read from the current three property
				// values.
				return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}

		/// <summary>
/// Initializes default values for properties, if supported by object.
/// </summary>
/// <param name="data">Data that should be initialized.</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Defaults for new rows: content state 0 and not protected; other columns keep what
			// the list already holds.
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
	}
}
