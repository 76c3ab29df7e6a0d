using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region class ProjectUserSetting
    /// <summary>
    /// Represents the ProjectUserSetting object of AWRepository.
    /// </summary>
    public class ProjectUserSetting : DataObjectBase
    {
        /// <summary>
        /// This one descriptor instance supplies every property key used by the accessors below.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectUserSetting ObjectType = ObjectDescriptors.ProjectUserSetting;

        /// <summary>
        /// Constructors
        /// </summary>
        protected internal ProjectUserSetting() { }

        #region Overrides

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 8; }
        }

        internal override void Cleanup()
        {
            // Cleanup only invalidates the raw data; the object stays in place and can be loaded
            // again.
            RawData.Invalidate();
        }


        /// <summary>
        /// This object has no child collections, so there is nothing to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties() { }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var objectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// This object accepts no children, so the method always returns false.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Only valid objects that are new or checked out are written; every other state counts as
        /// success. The recursive flag is not used since there are no children.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // A failed write returns false at once; exceptions depend on throwException.
                    if (!UpdateData(throwException, immediateCheckin)) return false;
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent matches any object.
            if (parentObject == null)
                return true;
            // The parent test compares only the stored project or model ID with the candidate
            // parent's ID.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The parent links follow the stored project or model ID, so this must be called after
            // that ID changes.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Direct Properties

        /// <summary>Gets the history collection containing the previous revisions of ProjectUserSetting.</summary>
        public ProjectUserSettingHistories History
        {
            get { return Repository.Factory.CreateProjectUserSettingHistories(Repository, this); }
        }
        /// <summary>
        /// Gets or sets the ID of the parent project or module.      
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
            }
            set
            {
                // Validation comes before the write, so a rejected value leaves both the stored ID
                // and the parent links unchanged.
                ValidatePropertyValue(ObjectType.Properties.IDProjectOrModel, value);
                SetValue(ObjectType.Properties.IDProjectOrModel, value);
                // Parent bookkeeping is refreshed right away so that the object moves to its new
                // parent without a reload.
                OnObjectParentChanged(CurrentUser);
                
            }
        }

        /// <summary>
        /// Gets the parent Project or Module.      
        /// </summary>
        public Project ProjectOrModel
        {
            get
            {
                // An empty ID yields null, since GetOrSelect skips empty IDs.
                return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel));
            }
        }

        /// <summary>
        /// Gets the internal references to authorization object.      
        /// </summary>
        /// <remarks>This property is only for internal usage.</remarks>
        public ObjectId AuthorizationObjectID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDAuthorizationObject, value);
            }
        }

        /// <summary>
        /// Gets or sets the authorization object. This authorization object should be used for
        /// situations when the settings collection is not part of either queury or project.
        /// Then the authorization object  determines whether the user has permission to modify object or not.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                return AuthorizationObjects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value);
                // Setting null clears the reference by storing a null ID.
                var authorizationObjectId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDAuthorizationObject, authorizationObjectId);
            }
        }

        /// <summary>
        /// Gets the internal setting ID of the parent object      
        /// </summary>
        /// <remarks>This property is only for internal usage.</remarks>
        public ObjectId SettingID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDSetting);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDSetting, value);
            }
        }

        /// <summary>
        /// Gets the internal setting of the parent object
        /// </summary>
        public Setting Setting
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDSetting);

                // A missing setting throws instead of returning null, unlike the other reference
                // getters here.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
                }

                return Settings.GetOrSelect(Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value);
                // value.Id is read without a null check, so passing null fails here unless the
                // validation call above has already rejected it.
                SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the value of the setting.      
        /// </summary>
        public string Value
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Value);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Value, value);
                SetValue(ObjectType.Properties.Value, value);
            }
        }

        /// <summary>
        /// Gets or sets the ID of the project content to which this object belongs. If the object doesn't belong to any project content, then null or empty objectID is set.      
        /// </summary>
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }

        /// <summary>
        /// Gets or sets the project content to which this object belongs. If the object doesn't belong to any project content, then null is set.      
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value);
                // Setting null stores a null ID, which marks the object as not belonging to any
                // project content.
                var projectContentId = (value != null) ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, projectContentId);
            }
        }

        /// <summary>
        /// Gets or sets the state of the project content to which this object belongs.       
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The state is stored as an int and cast back, so a stored number with no matching
                // enum member still comes through unchanged.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value);
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// If this object was created during installation of project content returns true if this object is
        /// an exception to the protection given to the project content by its creator, otherwise returns false.       
        /// </summary>
        public Boolean IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value);
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        #endregion



        /// <summary>
        /// Internal object which can be passed to ContentObjectsUpdater
        /// to update project content of current objects according to passed in data.
        /// </summary>
        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // A new snapshot is built on every read, so later property changes do not reach an
                // instance obtained earlier.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        #region Initialization
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New settings start in the Desigend state and unprotected; the enum is stored as its
            // int value.
            data[ObjectType.Properties.ProjectContentState.Index] = (int)ProjectContentState.Unknown;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
        #endregion
    }
    #endregion
}
