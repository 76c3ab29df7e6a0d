/*
 * Stores one link between an authorization object and an Alea role as two object IDs in RawData,
 * and resolves each ID into an object on demand through AuthorizationObjects.GetOrSelect and
 * AleaRoles.GetOrSelect. The role is treated as the parent: IsMyParent, OnObjectParentChanged and
 * the AleaRole setter all work from the IDRole value. On check-in the object passes itself,
 * through its explicit ISsoMemberRoleAudit members, to an SsoMemberToRoleAuditor before the base
 * check-in runs. The object accepts no child objects, and it is visible only while the linked
 * authorization object is not hidden.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

#endregion

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Object class describing metadata object 'AleaRoleAuthorizationObject'
    /// </summary>    
    public partial class AleaRoleAuthorizationObject : DataObjectBase, ISsoMemberRoleAudit {

        /// <summary>
        /// The object type for this class - can be used as the first parameter in calls to GetObject
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.AleaRoleAuthorizationObject ObjectType = Common.Metadata.ObjectDescriptors.AleaRoleAuthorizationObject;

        /// <summary>
        /// Both checks must pass: the HiddenObjects check on the linked authorization object ID and
        /// the base check. Because &amp;&amp; short-circuits, the base check is skipped when the
        /// authorization object is hidden.
        /// </summary>
        internal override bool IsVisibleToMe(UserDescriptor currentUser) {
            return HiddenObjects.IsVisible(AuthorizationObjectID) && base.IsVisibleToMe(currentUser);
        }

        /// <summary>
        /// The auditor receives this object as its ISsoMemberRoleAudit source, so it reads the
        /// explicit members below. AuditNonSoa is handed the auditor before base.ApplyCheckin runs.
        /// </summary>
        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult) {
            AuditNonSoa(new SsoMemberToRoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }

        #region ISsoMemberRoleAudit

        /// <summary>
        /// Resolves through the AuthorizationObject property, so it throws
        /// EmptyMemberPropertyException while no authorization object ID is set.
        /// </summary>
        ISsoMemberAudit ISsoMemberRoleAudit.Member {
            get { return AuthorizationObject; }
        }

        IRoleAudit ISsoMemberRoleAudit.Role {
            get { return AleaRole; }
        }

        /// <summary>
        /// Fixed at Olap for every link of this type, whatever role or member is involved.
        /// </summary>
        ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel ISsoMemberRoleAudit.SecurityLevel {
            get { return ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel.Olap; }
        }

        /// <summary>
        /// Reads the AleaRole property and then its Alea, so an empty role ID throws
        /// EmptyMemberPropertyException here too.
        /// </summary>
        string ISsoMemberRoleAudit.SecurityContext {
            get { return AleaRole.Alea.Name; }
        }

        Project ISsoMemberRoleAudit.Project {
            get { return AleaRole.Alea.Project; }
        }

        /// <summary>
        /// When RawData reports IDAuthorizationObject as changed, this returns true and resolves
        /// the earlier ID into the previous authorization object. Otherwise it returns false and
        /// sets the out value to null. Only the old ID comes from RawData; the object itself is
        /// looked up by that ID.
        /// </summary>
        bool ISsoMemberRoleAudit.CheckMemberChanged(out ISsoMemberAudit previousMember) {
            ObjectId previousMemberId;
            // Challenge: do not load entire object from DB
            if (RawData.CheckValueChanged(ObjectType.Properties.IDAuthorizationObject, out previousMemberId)) {
                previousMember = AuthorizationObjects.GetOrSelect(Repository, previousMemberId, true);
                return true;
            } else {
                previousMember = null;
                return false;
            }
        }

        /// <summary>
        /// Same pattern as CheckMemberChanged, applied to IDRole, with the earlier role resolved
        /// through AleaRoles.
        /// </summary>
        bool ISsoMemberRoleAudit.CheckRoleChanged(out IRoleAudit previousRole) {
            ObjectId previousRoleId;
            // Challenge: do not load entire object from DB
            if (RawData.CheckValueChanged(ObjectType.Properties.IDRole, out previousRoleId)) {
                previousRole = AleaRoles.GetOrSelect(Repository, previousRoleId, true);
                return true;
            } else {
                previousRole = null;
                return false;
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor
        /// Do not call; provided for persistence support only.
        /// </summary>
        protected internal AleaRoleAuthorizationObject() {
        }
        #endregion

        /// <summary>
        /// Gets the Object Type of this object.
        /// </summary>
        /// <returns></returns>
        public override ObjectDescriptor GetObjectType() {
            return ObjectType;
        }
        internal override int InitialCapacity {
            get { return 3; }
        }
        /// <summary>
        /// Only RawData is invalidated; the other reset hooks below are empty for this type.
        /// </summary>
        internal override void Cleanup() {
            RawData.Invalidate();
        }
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
        }
        protected override void FreeChildUnchangedLazyProperties() {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
        }

        /// <summary>
        /// Always returns false, so no object of any type is accepted as a child.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
            ObjectDescriptor dataObjectType = dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// Example: a valid, checked-out object calls UpdateData and returns false if that call
        /// fails. An invalid object, or one that is neither new nor checked out, returns true
        /// without saving anything.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            // Only save if necessary
            if ((IsValid) && (IsCheckedout || IsNew)) {
                bool updated = UpdateData(throwException, immediateCheckin);
                if (!updated)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A null parent counts as a match. Otherwise the parent matches only when its Id equals
        /// the IDRole value read for the given user. For example, a stored role ID R1 matches a
        /// parent whose Id is R1 and no other object.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            if (parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
                return true;
            return false;
        }

        /// <summary>
        /// Passes the role ID read for the given user, because the role is this object's parent.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user) {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
        }

        /// <summary>
        /// Each read calls the factory with the repository and this object.
        /// </summary>
        public AleaRoleAuthorizationObjectHistories History {
            get { return Repository.Factory.CreateAleaRoleAuthorizationObjectHistories(Repository, this); }
        }

        /// <summary>
        /// Gets or sets the value of Role ID for this object.<br/>
        /// </summary>        
        public ObjectId AleaRoleID {
            // The internal setter writes the raw ID directly, without the validation or the parent
            // update that the AleaRole setter performs.
            get { return GetValue<ObjectId>(ObjectType.Properties.IDRole); }
            internal set { SetValue(ObjectType.Properties.IDRole, value); }
        }

        /// <summary>
        /// Gets or sets the value of Role for this object.<br/>
        /// </summary>        
        public AleaRole AleaRole {
            get {
                // Resolved on every read from the stored ID. A null or empty ID throws instead of
                // returning null.
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDRole);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "AleaRole");
                return AleaRoles.GetOrSelect(Repository, id, true);
            }
            set {
                // The ID is stored before OnObjectParentChanged runs, because that method reads
                // IDRole for CurrentUser to reattach the object to the new role.
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
                SetValue(ObjectType.Properties.IDRole, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets the value of Authorization Object ID for this object.<br/>
        /// </summary>        
        public ObjectId AuthorizationObjectID {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
        }

        /// <summary>
        /// Gets or sets the value of Authorization Object for this object.<br/>
        /// </summary>        
        public AuthorizationObject AuthorizationObject {
            get {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                // Same rule as AleaRole: an empty ID throws EmptyMemberPropertyException.
                if (ObjectId.IsNullOrEmpty(id))
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
                return AuthorizationObjects.GetOrSelect(Repository, id, true);
            }
            set {
                // No parent update follows, because the parent is the role; this setter only
                // rewrites IDAuthorizationObject.
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }

        /// <summary>
        /// Writes no default values, unlike AuthorizationObjectType, which seeds its Name, Enum and
        /// Type slots.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data) {
        }
    }
}
