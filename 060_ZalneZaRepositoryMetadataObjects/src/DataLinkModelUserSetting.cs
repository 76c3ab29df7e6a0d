/*
 * Represents one user setting tied to a data link model, holding references to an authorization
 * object, a setting and project content, plus a string value, a content state and a protection
 * flag, all stored in RawData slots addressed through the ObjectType property descriptors. Each id
 * property exposes the raw ObjectId, while the matching object property resolves that id through
 * the related collection's GetOrSelect on every read. The object has no child collections:
 * invalidation, lazy-property freeing and bulk child loading do nothing, and AddChildObject
 * returns false. PerformUpdate writes changes back only for a valid object that is checked out or
 * new, and assigning IDProjectOrModel immediately re-applies the parent link.
 */
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkModelUserSetting : DataObjectBase
    {
        protected internal DataLinkModelUserSetting()
        {

        }

        /// <summary>
        /// Shared descriptor whose Properties select the data slot for each field; GetObjectType
        /// and every accessor go through it.
        /// </summary>
        public static readonly ObjectDescriptorClasses.DataLinkModelUserSetting ObjectType = ObjectDescriptors.DataLinkModelUserSetting;
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// The value 8 is the same size that DataLinkModelUserSettingBulkData passes to its base
        /// constructor.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Only RawData is invalidated, since this object owns no child collections to release.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        { }

        /// <summary>
        /// Performs check for changes in any child LazyProperties collections and if no changes are detected frees them. This is needed because
        /// they are a part of this entities data and their presence effectively cache this object.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        { }


        #region Child objects handling (Versions sub collection)

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);            
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        { }

        /// <summary>
        /// Always returns false, so no child object is ever accepted.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();

            return false;
        }
        #endregion

        #region Check in\Check out & related

        /// <summary>
        /// Returns false only when UpdateData fails; an invalid object, or a valid one that is
        /// neither checked out nor new, counts as success with nothing written.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region Parent object handling

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            //We must pass everything, in case their parent is the repository, the link will fail.
            if (null == parentObject)
                return true;

            // Otherwise the parent matches only when its Id equals IDProjectOrModel as seen by the
            // given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {            
            // Reads the parent id for the given user and passes it to ApplyParentChanges.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }
        #endregion

        #region Data loading

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        { }
        #endregion

        public DataLinkModelUserSettingHistories History
        {
            // Each read asks the factory for a new history collection bound to this object.
            get { return Repository.Factory.CreateDataLinkModelUserSettingHistories(Repository, this); }
        }

                
        public ObjectId IDProjectOrModel
        {
            get
            {              
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDProjectOrModel, value, "IDProjectOrModel");
                SetValue(ObjectType.Properties.IDProjectOrModel, value);
                // Called after SetValue so that ApplyParentChanges receives the new parent id
                // under CurrentUser.
                OnObjectParentChanged(CurrentUser);
            }
        }


        public DataLinkModel ProjectOrModel
        {
            get
            {                  
                // Resolved through the repository on every read; no resolved object is kept on
                // this instance.
                return DataLinkModels.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel));
            }
        }

                
        public ObjectId AuthorizationObjectID
        {
            get
            {              
                return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
            }
            // The id setter is internal; public callers change the link through
            // AuthorizationObject, which validates the value first.
            internal set
            {
                SetValue(ObjectType.Properties.IDAuthorizationObject, value);
            }
        }


        public AuthorizationObject AuthorizationObject
        {
            get
            {              
				return AuthorizationObjects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");

                // Assigning null clears the stored id instead of failing.
                ObjectId newValue = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDAuthorizationObject, newValue);
            }
        }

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


        public Setting Setting
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDSetting);
                // Unlike the other references, an empty setting id throws
                // EmptyMemberPropertyException instead of returning null.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
                }
                return Settings.GetOrSelect(Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");

                SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
        }

                
        public string Value
        {
            get
            {              
                // Read and written as a string with no conversion; the setter validates against
                // the property descriptor before storing.
                return GetValue<string>(ObjectType.Properties.Value);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue(ObjectType.Properties.Value, value);
            }
        }

                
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


        public ProjectContent ProjectContent
        {
            get
            {              
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");

                ObjectId newValue = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, newValue);
            }
        }

        /// <summary>
        /// Gets and sets the state of the content.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored as an int in RawData and cast to the enum on read; the setter validates
                // and stores (int)value.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets if the content should be protected in the target environment if deployed.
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

        /// <summary>
        /// Gets the project content setting.
        /// </summary>
        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // Built fresh on each read from the current ProjectContent, state and protection
                // flag, so it always reflects the latest values.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Initializes the default values.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with content state 0 and unprotected content, written directly
            // into the data row at each property's Index.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

    }
}
