/*
 * Represents a link record joining one SsoRole to one SsoPermission through its IDRole and IDPerm
 * columns. It owns no child collections, so its collection, notification and child-adding
 * overrides do nothing or return false. Assigning either related object stores that object's Id
 * and then calls OnObjectParentChanged, which applies parent changes for both stored ids. On
 * checkin, a PermissionToRoleAuditor reads the IPermissionRoleAudit members, which resolve the
 * earlier permission or role from the earlier id when one has changed.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Audit;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region Class SsoRolePermission
    public class SsoRolePermission
        : DataObjectBase, IPermissionRoleAudit
    {
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.SsoRolePermission ObjectType = ObjectDescriptors.SsoRolePermission;

        #region Checkin logic
        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            AuditNonSoa(new PermissionToRoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }

        /// <summary>
        /// Returns the currently linked role, so it throws EmptyMemberPropertyException when IDRole
        /// is null or empty.
        /// </summary>
        Objects.Audit.IRoleAudit IPermissionRoleAudit.Role
        {
            get { return SsoRole; }
        }

        string IPermissionRoleAudit.PermissionName
        {
            get { return SsoPermission.Name; }
        }

        AuditSecurityLevel IPermissionRoleAudit.SecurityLevel { get { return AuditSecurityLevel.UserManagement; } }
        string IPermissionRoleAudit.SecurityContext { get { return null; } }
        Project IPermissionRoleAudit.Project { get { return null; } }
        /// <summary>
        /// When IDPerm has changed, the earlier permission is fetched by its earlier id through
        /// GetOrSelect so that its Name can be reported. When it has not changed, previousName is
        /// set to null and the method returns false.
        /// </summary>
        bool IPermissionRoleAudit.CheckPermissionChanged(out string previousName)
        {
            ObjectId previousId;
            if (RawData.CheckValueChanged(ObjectType.Properties.IDPerm, out previousId))
            {
                previousName = SsoPermissions.GetOrSelect(Repository, previousId, true).Name;
                return true;
            }
            previousName = null;
            return false;
        }
        /// <summary>
        /// Same pattern as CheckPermissionChanged, but this hands back the earlier role object
        /// itself rather than a name.
        /// </summary>
        bool IPermissionRoleAudit.CheckRoleChanged(out Objects.Audit.IRoleAudit previousRole)
        {
            ObjectId previousId;
            if (RawData.CheckValueChanged(ObjectType.Properties.IDRole, out previousId))
            {
                previousRole = SsoRoles.GetOrSelect(Repository, previousId, true);
                return true;
            }
            previousRole = null;
            return false;
        }
        #endregion

        #region Constructor

        protected internal SsoRolePermission()
        {
        }

        #endregion

        #region Abstract method implementation

        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #endregion

        #region SetupChild

        internal override int InitialCapacity
        {
            get { return 3; }
        }
        #endregion
        #region DataObject Override

        #region Cleanup
        /// <summary>
        /// There are no collections to release, so only the raw data is invalidated.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }
        #endregion
        
        #region InvalidateCollections

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }
        
        #endregion


        #region FreeChildUnchangedLazyProperties

        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        #endregion

        #region Notification

        #region Child Object Notification
        /// <summary>
        /// This object owns no child collections, so an insert notification is not routed anywhere.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();

        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }
        #endregion

        #endregion
        #region AttachChild/AddChild.../RemoveChild...
        /// <summary>
        /// No child type is accepted, so every call returns false.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();
            return false;
        }
        #endregion
        #region PerformUpdate

        /// <summary>
        /// Writes own data under the same conditions as SsoRole; recursive has no effect because
        /// there are no collections below this object.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if ((IsCheckedout || IsNew) && !UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }
            return true;
        }
        
        #endregion
        
        #endregion

        #region Structural Properties

        public SsoRolePermissionHistories History
        {
            get{ return Repository.Factory.CreateSsoRolePermissionHistories(Repository, this); }
        }


        /// <summary>
        /// The setter is internal; setting SsoPermission instead also validates the value and
        /// applies the parent changes.
        /// </summary>
        public ObjectId SsoPermissionID 
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDPerm); }
            internal set { SetValue(ObjectType.Properties.IDPerm, value); }
        }

        public SsoPermission SsoPermission 
        {
            get
            {
                // A null or empty id raises EmptyMemberPropertyException instead of returning
                // null; otherwise the permission is fetched through GetOrSelect.
                ObjectId relatedObjectId = GetValue<ObjectId>(ObjectType.Properties.IDPerm);
                if (ObjectId.IsNullOrEmpty(relatedObjectId))
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoPermission");
                return SsoPermissions.GetOrSelect(Repository, relatedObjectId, true);
            }
            set
            { 
                // Validation runs before the id is stored. OnObjectParentChanged runs after
                // SetValue, so it reads the newly stored id.
                ValidateObjectPropertyValue(ObjectType.Properties.IDPerm, value, "SsoPermission");
                SetValue(ObjectType.Properties.IDPerm, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }

        public ObjectId SsoRoleID 
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDRole); }
            internal set { SetValue(ObjectType.Properties.IDRole, value); }
        }

        public SsoRole SsoRole 
        {
            get
            {
                ObjectId relatedObjectId = GetValue<ObjectId>(ObjectType.Properties.IDRole);
                if (ObjectId.IsNullOrEmpty(relatedObjectId))
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoRole");
                return SsoRoles.GetOrSelect(Repository, relatedObjectId, true);
            }
            set
            { 
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "SsoRole");
                SetValue(ObjectType.Properties.IDRole, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }
        

        #endregion


        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
        }

        /// <summary>
        /// A link has two possible parents. It accepts a null parent, or a parent whose Id equals
        /// the stored IDPerm or IDRole as seen by the given user. For example, the SsoRole whose Id
        /// is stored in IDRole returns true, and any unrelated role returns false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDPerm))
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Both ids are applied on every call, whichever side was just changed.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDPerm));
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }
    
    }
    #endregion
}
