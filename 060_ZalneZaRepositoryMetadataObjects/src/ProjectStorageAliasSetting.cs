/*
 * Wraps a project storage alias setting record as a repository data object whose parent is a
 * ProjectStorageAlias. Typed properties read and write property slots through GetValue and
 * SetValue; reference properties store an ObjectId and resolve it through the matching collection
 * of the same repository. One stored ID, IDRoleOrAuthorization, backs both AuthorizationObject and
 * ProjectRole. IDDatabaseAuthenticationType is exposed three ways: as an enum, as a raw ID and as
 * an object. There are no child collections, so the child hooks do nothing and PerformUpdate saves
 * only this object's own data.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Exceptions;
    using ZalneZa.Common.Validation;
    using ZalneZa.Common.Xml;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.ContentPackages;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// The parent link is the IDProjectStorageAlias slot, which IsMyParent, OnObjectParentChanged
    /// and the ProjectStorageAlias setter all use.
    /// </summary>
    public class ProjectStorageAliasSetting : DataObjectBase
    {
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectStorageAliasSetting ObjectType = global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting;

        #region Input Convenience Named Objects

        /// <summary>
        /// AuthorizationObject and ProjectRole read and write the same IDRoleOrAuthorization slot,
        /// so assigning either one replaces whatever the other held.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                var id = this.GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);

                // The stored ID is looked up among authorization objects; ProjectRole looks up the
                // very same ID among project roles.
                return AuthorizationObjects.GetOrSelect(this.Repository, id, false);
            }
            set
            {
                // An ID is stored only for a non-null value from this same repository instance,
                // compared by reference. A null value, or one from another repository, clears the
                // slot instead of throwing.
                if (value != null && ReferenceEquals(this.Repository, value.Repository))
                {
                    SetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization, value.Id);
                    return;
                }

                this.SetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization, null);
                return;
            }
        }

        public ProjectRole ProjectRole
        {
            get
            {
                var id = this.GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);

                return ProjectRoles.GetOrSelect(this.Repository, id, false);
            }
            set
            {
                // Follows the same rule as AuthorizationObject: a null role, or a role from
                // another repository instance, clears the shared ID.
                if (value != null && ReferenceEquals(this.Repository, value.Repository))
                {
                    SetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization, value.Id);
                    return;
                }

                this.SetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization, null);
                return;
            }
        }

        #endregion

        protected internal ProjectStorageAliasSetting()
        {
        }

        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #region DataObjectBase Template Methods
        internal override int InitialCapacity
        {
            get { return 12; }
        }
        internal override int InitialLazyCapacity
        {
            get { return 1; }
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
            // The packet is unwrapped before its TableId is read; the switch has no cases, so
            // adding a child changes nothing here.
            notification.ObjectTypePacket.Unwrap();
            switch (notification.ObjectTypePacket.TableId)
            {
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // No child object types are handled, so every object passed in is declined with false.
            var objectType = dataObject.GetObjectType();
            switch (objectType.Id)
            {
                default:
                    return false;
            }
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Returns true when there is nothing to save, that is when the object is invalid or is
            // neither checked out nor new. It returns false only when UpdateData fails, and
            // recursive is not used.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match; otherwise the candidate's Id is compared with the
            // IDProjectStorageAlias value read for the given user.
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectStorageAlias))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Moves the object under the ProjectStorageAlias ID stored for that user.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectStorageAlias));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

        public ProjectStorageAliasSettingHistories History
        {
            get
            {
                // The repository factory creates a new histories object on every access.
                return this.Repository.Factory.CreateProjectStorageAliasSettingHistories(this.Repository, this);
            }
        }

        public ObjectId ProjectStorageAliasID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectStorageAlias);
            }
            internal set
            {
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectStorageAlias, value);
            }
        }
        public ProjectStorageAlias ProjectStorageAlias
        {
            get
            {
                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectStorageAlias);
                // Throws EmptyMemberPropertyException when no alias ID is set, instead of
                // returning null.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ProjectStorageAlias");
                }

                return ProjectStorageAliass.GetOrSelect(this.Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectStorageAlias, value, "ProjectStorageAlias");
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectStorageAlias, value.Id);
                // The ID is written first and the parent change is applied after it for the
                // current user, so the object moves under the new alias.
                OnObjectParentChanged(this.CurrentUser);
            }
        }
        public EDatabaseAuthenticationType DatabaseAuthenticationTypeEnum
        {
            get
            {
                // Only a null ID maps to Unknown, and any other ID goes to
                // ExtenderEDatabaseAuthenticationType.Convert. The DatabaseAuthenticationType
                // property below differs: it rejects an empty ID as well as a null one.
                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType);
                if (id != null)
                {
                    return ExtenderEDatabaseAuthenticationType.Convert(id);
                }
                else
                {
                    return EDatabaseAuthenticationType.Unknown;
                }
            }
            set
            {
                // The enum is mapped to its ID through ExtenderEDatabaseAuthenticationType.Id and
                // written straight to the slot; this setter does not call ValidatePropertyValue.
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType, ExtenderEDatabaseAuthenticationType.Id(value));
            }
        }
        public ObjectId DatabaseAuthenticationTypeID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType);
            }
            internal set
            {
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType, value);
            }
        }
        public DatabaseAuthenticationType DatabaseAuthenticationType
        {
            get
            {
                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType);
                // Throws EmptyMemberPropertyException when the ID is null or empty, even though
                // DatabaseAuthenticationTypeEnum would report Unknown for a null ID.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "DatabaseAuthenticationType");
                }

                return DatabaseAuthenticationTypes.GetOrSelect(this.Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDatabaseAuthenticationType, value, "DatabaseAuthenticationType");
                // Writes the same slot as DatabaseAuthenticationTypeEnum and
                // DatabaseAuthenticationTypeID; this reference does not affect the parent.
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType, value.Id);
            }
        }
        public bool Enabled
        {
            get
            {
                // Defaults to false through InitializeDefaultValues.
                return GetValue<bool>(ObjectType.Properties.Enabled);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.Enabled, value, "Enabled");
                SetValue<bool>(ObjectType.Properties.Enabled, value);
            }
        }
        public string Username
        {
            get
            {
                // Held as a plain string slot; nothing in this class links it to the StoreUsername
                // flag.
                return GetValue<string>(ObjectType.Properties.Username);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Username, value, "Username");
                SetValue<string>(ObjectType.Properties.Username, value);
            }
        }
        public bool StoreUsername
        {
            get
            {
                // An independent flag that defaults to false; this class does not read it when
                // storing Username.
                return GetValue<bool>(ObjectType.Properties.StoreUsername);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.StoreUsername, value, "StoreUsername");
                SetValue<bool>(ObjectType.Properties.StoreUsername, value);
            }
        }
        public string Password
        {
            get
            {
                // Held as a plain string slot; nothing in this class links it to the StorePassword
                // flag.
                return GetValue<string>(ObjectType.Properties.Password);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Password, value, "Password");
                SetValue<string>(ObjectType.Properties.Password, value);
            }
        }
        public bool StorePassword
        {
            get
            {
                // An independent flag that defaults to false; this class does not read it when
                // storing Password.
                return GetValue<bool>(ObjectType.Properties.StorePassword);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.StorePassword, value, "StorePassword");
                SetValue<bool>(ObjectType.Properties.StorePassword, value);
            }
        }
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent, value);
            }
        }
        public ProjectContent ProjectContent
        {
            get
            {
                // This makes no empty check; the stored ID, which may be null, goes straight to
                // ProjectContents.GetOrSelect.
                return ProjectContents.GetOrSelect(this.Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null value is stored as a null ID, which detaches the object from any project
                // content.
                var id = value != null ? value.Id : null;
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent, id);
            }
        }
        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored in an int slot and cast to the enum; InitializeDefaultValues sets it to
                // 0.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }
        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        public string Definition
        {
            get
            {
                // A free-form string slot; any checking happens only inside ValidatePropertyValue
                // on assignment.
                return GetValue<string>(ObjectType.Properties.Definition);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Definition, value, "Definition");
                SetValue<string>(ObjectType.Properties.Definition, value);
            }
        }

        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // Bundles the three project content properties; reading it resolves ProjectContent
                // through the repository.
                return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Sets defaults by property index in the raw data list: the three boolean flags start
            // false, the content state starts at 0 and content protection starts off.
            data[ObjectType.Properties.Enabled.Index] = false;
            data[ObjectType.Properties.StoreUsername.Index] = false;
            data[ObjectType.Properties.StorePassword.Index] = false;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
    }
}
