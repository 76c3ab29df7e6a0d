using System;
using System.Collections;
using System.Collections.Generic;


using DescriptorClasses = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Log;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A setting value held by a dashboard catalog role. Its parent is the role named by IDRole,
    /// and it carries content package membership.
    /// </summary>
    public class DashboardCatalogRoleSetting : DataObjectBase
    {
        #region Data object contract implementation

        #region Init methods

        /// <summary>
        /// Creates a new instance of the data object
        /// </summary>
        protected internal DashboardCatalogRoleSetting() { }

        /// <summary>
        /// This method must return cached data descriptor for this object type - described as generated property 'ObjectType'.
        /// </summary>
        /// <returns>
        /// Format: &lt;member name="RETURNS"&gt;One of generated metadata descriptors.&lt;/member&gt;
        /// </returns>
        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Gets the initial capacity for raw property collection.
        /// </summary>
        /// <value>
        /// The initial capacity.
        /// </value>
        internal override int InitialCapacity
        {
            // Sized for the raw property list; seven properties are read through
            // ObjectType.Properties in this class.
            get { return 7; }
        }

        #endregion

        #region Memory management methods

        /// <summary>
        /// Cleanups the raw data.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidates all collections in all child objects.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        /// <param name="keepPrivateData">if set to <c>true</c> [keep private data].</param>
        /// <param name="invalidationType"></param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            #region Invalidate all child objects

            #endregion

            #region Invalidate all child collections

            #endregion
        }

        /// <summary>
        /// Frees the child unchanged lazy properties.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            #region Clear all lazy prpoerties referencing child objects(all of them should be cleared here)

            #endregion
        }

        /// <summary>
        /// called when a child data object has just been inserted into cache.
        /// </summary>
        /// <param name="notification">
        /// The notification.
        /// </param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Settings have no child types, so the packet is only unwrapped and nothing is added.
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }
        #endregion

        #region Child objects handling methods    
        #region Converted collections

        #endregion

        /// <summary>
        /// called after a huge number of scalar child objects
        /// has just been inserted into cache.
        /// </summary>
        /// <param name="childObjectType"></param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }


        /// <summary>
        /// Adds the child object.
        /// </summary>
        /// <param name="dataObject">
        /// The data object.
        /// </param>
        /// <param name="initializeCollection"></param>
        /// <returns>
        /// The data object was added into collection of child data object.
        /// </returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // check that the data object is child of this data object
            ObjectDescriptor childObjectType = dataObject.GetObjectType();

            #region No child objects

            // Always false, since this type owns no child collections.
            return false;

            #endregion

        }
        #endregion

        #region IData contract implementation

        /// <summary>
        /// Performs the update.
        /// </summary>
        /// <param name="recursive">
        /// If set to true, pushes also all unsaved child objects.
        /// </param>
        /// <param name="throwException">
        /// The boolean flag 'throwException'.
        /// </param>
        /// <param name="immediateCheckin">
        /// The immediate check-in.
        /// </param>
        /// <returns>
        /// The result.
        /// </returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // first push data of this object:
            if (IsValid)
            {
                // Update current data object
                if (IsCheckedout || IsNew)
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                // all child objects already updated by framework:
            }
            // An invalid object, or one that is neither checked out nor new, counts as a success
            // with nothing written. False comes back only when UpdateData fails.
            return true;
        }
        #endregion

        #region IMemberObject methods

        /// <summary>
        /// Determines whether [is my parent] [the specified user].
        /// </summary>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <param name="parentObject">
        /// The parent object.
        /// </param>
        /// <returns>
        /// True if the object is a member of parent object.
        /// </returns>
        internal override bool IsMyParent(UserDescriptor user, Objects.DataObjectBase parentObject)
        {
            // A null parent matches any setting.
            if (parentObject == null)
                return true;
            // The parent test compares ids only, against IDRole as the given user sees it.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
                return true;
            return false;
        }
        /// <summary>
        /// Called when the object's Parent Id property changed, so the object should change its parent object and ParentId property value.
        /// </summary>
        /// <param name="user">
        /// The user.
        /// </param>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Moves the object under the parent named by the current IDRole value.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }

        #endregion

        #region Bulk methods
        /// <summary>
        /// Loads bulk data.
        /// </summary>
        /// <param name="bulkData">The data.</param>
        internal override void LoadDataFromBulk(Dictionary<Common.Metadata.ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
        }
        #endregion

        #endregion
        #region Additional members
        /// <summary>
        /// Gets the history instance for scalar history properties.
        /// </summary>
        public DashboardCatalogRoleSettingHistories History
        {
            // Each access builds a new history collection for this setting.
            get { return Repository.Factory.CreateDashboardCatalogRoleSettingHistories(Repository, this); }
        }


        /// <summary>
        /// The meta object that describes the data object.
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.DashboardCatalogRoleSetting ObjectType = Common.Metadata.ObjectDescriptors.DashboardCatalogRoleSetting;

        /// <summary>
        /// Setting IDRole validates the value, stores it, and then re-parents the object at once.
        /// </summary>
        public ZalneZa.Common.ObjectId IDRole
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
                SetValue(ObjectType.Properties.IDRole, value);
                // This must follow SetValue, because re-parenting reads the new IDRole from raw
                // data.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the Role property of the current DashboardCatalogRoleSetting reference.
        /// </summary>
        public DashboardCatalogRole Role
        {
            get
            {
                // Null when IDRole is empty or the role cannot be found.
                return DashboardCatalogRoles.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole), true);
            }
        }




        /// <summary>
        /// Gets and sets the SettingID property of the current DashboardCatalogRoleSetting.
        /// </summary>
        public ZalneZa.Common.ObjectId SettingID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDSetting, value);
            }
        }

        /// <summary>
        /// Gets and sets the Setting property of the current DashboardCatalogRoleSetting.
        /// </summary>
        public Setting Setting
        {
            get
            {
                ZalneZa.Common.ObjectId id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting);
                // The setting reference is required, so an empty id throws instead of returning
                // null.
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");

                return Settings.GetOrSelect(Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
                // A null value is read for its Id after validation; only ProjectContent below
                // handles null itself.
                SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
        }



        /// <summary>
        /// Gets and sets the metadata property of the current DashboardCatalogRoleSetting.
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
                SetValue(ObjectType.Properties.Value, value);
            }
        }






        /// <summary>
        /// Gets and sets the ProjectContentID property of the current DashboardCatalogRoleSetting.
        /// </summary>
        public ZalneZa.Common.ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }

        /// <summary>
        /// Gets and sets the ProjectContent property of the current DashboardCatalogRoleSetting.
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null package clears the reference.
                ZalneZa.Common.ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }



        /// <summary>
        /// Gets and sets the metadata property of the current DashboardCatalogRoleSetting.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored as an int and cast back to the enum.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }



        /// <summary>
        /// Gets and sets the metadata property of the current DashboardCatalogRoleSetting.
        /// </summary>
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


        #region Content package handling methods

        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // Rebuilt on every read from the current property values.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }


        #endregion
        /// <summary>
        /// Initializes the default values.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start in state 0 and are not protected.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        #endregion
    }
}
