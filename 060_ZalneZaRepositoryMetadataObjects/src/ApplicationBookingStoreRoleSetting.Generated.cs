using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;


using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ApplicationBookingStoreRoleSetting object. 
    /// </summary>
    public class ApplicationBookingStoreRoleSetting : DataObjectBase
    {
        /// <summary>
        /// Represents the associated object type descriptor. It includes descriptor of the object properties.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingStoreRoleSetting ObjectType = ObjectDescriptors.ApplicationBookingStoreRoleSetting;

        #region Constructors

        /// <summary>
        /// Creates an empty instance of <see cref="ApplicationBookingStoreRoleSetting"/> class.
        /// </summary>
        protected internal ApplicationBookingStoreRoleSetting()
        {
        }

        #endregion

        #region Overriden methods from base

        /// <summary>
        /// Returns the type of this object.
        /// </summary>
        /// <returns>Object type of this object.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Capacity hint for this object's data row.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 7; }
        }

        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // nothing to be done here
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            // no child nonchecked-out lazy properties
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Settings have no child objects, so the notification's type packet is unwrapped and
            // nothing else is done.
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // nothing to be done here
        }

        /// <summary>
        /// Always returns false, because this type accepts no child objects.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var childObjectType = dataObject.GetObjectType();

            return false;
        }
        
        /// <summary>
        /// Writes only objects that are valid and either checked out or new. Anything else counts
        /// as success, so a caller cannot tell "nothing to save" apart from "saved".
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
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

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always counts as a match; otherwise the parent must be the role stored
            // in IDRole.
            if (parentObject == null)
                return true;

            ObjectId parentId = RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole);

            if (parentObject.Id == parentId)
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Moves the object under the role now stored in IDRole, so a change of parent id also
            // changes which role owns it.
            ObjectId parentId = RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole);
            ApplyParentChanges(parentId);
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // object not supported
        }
        #endregion

        #region Generated properties and related
        #region HasHistory methods
        /// <summary>
        /// Contains the ApplicationBookingStoreRoleSetting history collection which consists of ApplicationBookingStoreRoleSetting history version objects.<br/>
        /// This collection is constructed using version data that logically belong to this current object version.
        /// </summary>
        public ApplicationBookingStoreRoleSettingHistories History
        {
            get
            {
                return Repository.Factory.CreateApplicationBookingStoreRoleSettingHistories(Repository, this);
            }
        }
        #endregion

        #region 'IDRole' property
        /// <summary>
        /// Gets or sets the value of '<i>IDRole</i>' property.
        /// </summary>
        public ObjectId IDRole
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDRole);
            }
            set
            {
                // The value is stored first and the parent link is then re-applied, so the setting
                // moves to the new role.
                ValidatePropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
            
                SetValue<ObjectId>(ObjectType.Properties.IDRole, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Returns <see cref="ApplicationBookingStoreRole"/> referenced by the connected object '<i>IDRole</i>' property.
        /// </summary>
        public ApplicationBookingStoreRole Role
        {
            get
            {
                // Returns null when IDRole is empty, because GetOrSelect returns null for an empty
                // id.
                return ApplicationBookingStoreRoles.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDRole));
            }
        }

        #endregion

        #region 'IDSetting' property
        /// <summary>
        /// Gets or sets the value of '<i>IDSetting</i>' property. Internal.
        /// </summary>
        public ObjectId SettingID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDSetting);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDSetting, value);
            }
        }

        /// <summary>
        /// Gets or sets object referenced by the connected object '<i>IDSetting</i>' property.
        /// </summary>
        /// <exception cref="ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException"><see cref="ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException"/> is thrown when value of the property is 'Id.Empty'.</exception>
        public Setting Setting
        {
            get
            {
                ObjectId idSetting = GetValue<ObjectId>(ObjectType.Properties.IDSetting);
                // Unlike Role and ProjectContent, an empty setting id is an error here rather than
                // a null result.
                if (ObjectId.IsNullOrEmpty(idSetting))
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
                return Settings.GetOrSelect(Repository, idSetting);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
            
                // A null value reaches value.Id unless ValidateObjectPropertyValue rejects it
                // first.
                SetValue<ObjectId>(ObjectType.Properties.IDSetting, value.Id);
            }
        }

        #endregion

        #region 'Value' property
        /// <summary>
        /// The Value of this object.
        /// </summary>
        public string Value
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Value);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue<string>(ObjectType.Properties.Value, value);
            }
        }
        #endregion

        #region 'IDProjectContent' property
        /// <summary>
        /// Gets or sets the value of '<i>IDProjectContent</i>' property. Internal.
        /// </summary>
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


        /// <summary>
        /// Gets or sets value of connected '<i>IDProjectContent</i>' property.
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                
                // A null project content clears the reference by storing a null id.
                ObjectId idProjectContent = (value != null ? value.Id : null);
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, idProjectContent);
            }
        }

        #endregion

        #region 'ProjectContentState' property

        /// <summary>
        /// State of the Project Content owning this object for transfers. Internal.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored as an int and cast, so a stored number with no matching enum member still
                // comes back as that number.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        #endregion

        #region 'IsProjectContentProtected' property

        /// <summary>
        /// Indicates whether the Project Content owning this object is protected from changes for transfers. Internal.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                return (bool)GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        #endregion
        #endregion

        #region Non-generated

        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // Builds a new snapshot on every read from the three project-content properties.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        #endregion Non-generated

        #region InitializeDefaultValues

        /// <summary>
        /// New objects start in project-content state 0 and unprotected.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        #endregion
    }
}
