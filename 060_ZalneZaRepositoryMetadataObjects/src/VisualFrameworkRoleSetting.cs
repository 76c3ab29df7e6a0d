/*
 * Holds one setting value for a role as a repository data object, with every field kept in RawData
 * and addressed through the property descriptors of ObjectType. Property setters validate a value
 * before storing it. Setting IDRole also re-applies the parent through OnObjectParentChanged, and
 * IsMyParent checks a candidate parent against that same stored id. The referenced Role, Setting
 * and ProjectContent objects are looked up by id on each read. PerformUpdate writes data only for
 * a valid object that is checked out or new, while the child and bulk-load overrides do nothing
 * and AddChildObject always returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// VisualFrameworkRoleSetting class. This type supports the Dorveren BI infrastructure and is not intended to be used directly from your code.
    /// </summary>
    public class VisualFrameworkRoleSetting : DataObjectBase
    {
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkRoleSetting ObjectType = ObjectDescriptors.VisualFrameworkRoleSetting;

		#region Constructor & Cleanup

		/// <summary>
		/// Instantiates a new object of type <see cref="VisualFrameworkRoleSetting"/>.
		/// </summary>
		protected internal VisualFrameworkRoleSetting()
		{
		}

		#endregion

		#region Overriden methods

        /// <summary>
        /// Metadata identifier.
        /// </summary>
        /// <returns><see cref="ObjectDescriptor"/></returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

		internal override int InitialCapacity
		{
			get
			{
				return 7;
			}
		}

		internal override void Cleanup()
		{
			// Cleanup only invalidates the raw property store, so any later read has to reload the
			// data.
			this.RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		#endregion

		#region Child methods

		/// <summary>
		/// Frees the memory allocated by all child unchanged lazy properties (strings).
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var changes = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var objectType = dataObject.GetObjectType();

			return false;
		}

		#endregion

		#region Update

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An object that is invalid, or neither checked out nor new, skips the update and
			// still reports success by returning true.
			if (this.IsValid && (this.IsCheckedout || this.IsNew))
			{
				if (!UpdateData(throwException, immediateCheckin))
				{
					// A failed UpdateData is reported as false to the caller instead of falling
					// through to the success return.
					return false;
				}
			}

			return true;
		}

		#endregion

        #region Parent changes

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null candidate is accepted as the parent, so callers without a parent object get
            // true.
            if (parentObject == null)
            {
                return true;
            }

            // Compares the candidate's Id with IDRole as seen by the given user. For example, a
            // stored IDRole of R1 matches a parent with Id R1 and returns true, and any other id
            // returns false.
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
			// Passes the user's current IDRole value to ApplyParentChanges, so the parent link
			// follows whatever role id is stored at this point.
			this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }

		#endregion

		#region Bulk insert methods

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#endregion

        #region Getters and Setters

		#region History

		/// <summary>
		/// Gets the history object. Null if object is not historizable <see cref="VisualFrameworkRoleSettingHistories"/>.
		/// </summary>
		public VisualFrameworkRoleSettingHistories History
		{
			// Each read asks the repository factory for a histories object bound to this setting.
			get { return this.Repository.Factory.CreateVisualFrameworkRoleSettingHistories(this.Repository, this); }
		}

		#endregion

        #region IDRole

        /// <summary>
        /// Gets or sets the IDRole value.
        /// </summary>
        public ObjectId IDRole
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDRole); }
            set
            {
                // Validation runs before the write, so a rejected value never reaches the store or
                // the parent update.
                this.ValidatePropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
                this.SetValue<ObjectId>(ObjectType.Properties.IDRole, value);

                // The order matters here: OnObjectParentChanged reads IDRole back from RawData, so
                // it must run after SetValue to pick up the new role.
                this.OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the object referenced by <see cref="IDRole"/> from the repository.
        /// </summary>
        public VisualFrameworkRole Role
        {
            get 
            {
                // If IDRole is null or empty, GetOrSelect returns null without a lookup, so Role
                // is null while no role is set; otherwise the cache is tried before a selection.
                return VisualFrameworkRoles.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDRole), true);
            }
        }
        #endregion

        #region IDSetting

        /// <summary>
        /// Gets the IDSetting value.
        /// </summary>
        public ObjectId SettingID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDSetting); }
            // The internal setter stores the id directly, with no validation and no parent
            // handling.
            internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDSetting, value); }
        }

        /// <summary>
        /// Gets the object referenced by <see cref="SettingID"/> from the repository.
        /// </summary>
        public Setting Setting
        {
            get
            {
                ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDSetting);
                // Unlike Role, an unset setting id is an error here: the getter throws
                // EmptyMemberPropertyException instead of returning null.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "Setting");
                }
                return Settings.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
                // Only the referenced object's Id is stored, never the object itself.
                this.SetValue<ObjectId>(ObjectType.Properties.IDSetting, value.Id);
            }
        }
        #endregion

        #region Value

        /// <summary>
        /// Gets or sets the Value value.
        /// </summary>
        public string Value
        {
            get { return this.GetValue<string>(ObjectType.Properties.Value); }
            set
            {
                this.ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                this.SetValue<string>(ObjectType.Properties.Value, value);
            }
        }
        #endregion

        #region IDProjectContent

        /// <summary>
        /// Gets the IDProjectContent value.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value); }
        }

        /// <summary>
        /// Gets or sets the ProjectContent value.
        /// </summary>
        public ProjectContent ProjectContent
        {
            get 
            {
                // The id is read on every access, so a changed ProjectContentID is reflected on
                // the next read.
                return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // Assigning null clears the stored project content id.
                ObjectId id = (value != null ? value.Id : null);
                this.SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, id);
            }
        }
        #endregion

        #region ProjectContentState

        /// <summary>
        /// Gets or sets the ProjectContentState value.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // The state is stored as an int and cast to the enum on read, so any stored integer
            // comes back as an enum value even if it is not a named member.
            get { return (ProjectContentState)this.GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set
            {
                // Validation and storage both use the int form, to match how the getter reads it.
                this.ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                this.SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }
        #endregion

        #region IsProjectContentProtected

        /// <summary>
        /// Gets or sets the IsProjectContentProtected value.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get { return this.GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
            set
            {
                this.ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                this.SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        #endregion

        internal override ContentObjectSetting ContentSetting
        {
            // Builds a new ContentObjectSetting on each access from the three project content
            // properties. Reading ProjectContent may trigger a repository lookup.
            get { return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected); }
        }

        #endregion

        #region InitializeDefaultValues

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with an Unknown content state. The value is written as an int at
            // the property's slot index, matching how ProjectContentState is read.
            data[ObjectType.Properties.ProjectContentState.Index] = (int)ProjectContentState.Unknown;
            // Only these two slots get defaults; every other slot in data is left as it was.
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        #endregion
	}
}
