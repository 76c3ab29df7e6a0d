/*
 * Stores one link between an authorization object and a repository-wide role as two object IDs in
 * RawData, resolving them on demand through AuthorizationObjects.GetOrSelect and
 * RepositoryRoles.GetOrSelect. The repository role is the parent: IsMyParent,
 * OnObjectParentChanged and the RepositoryRole setter all read IDRepositoryRole. On check-in the
 * object feeds itself, through its explicit ISsoMemberRoleAudit members, to an
 * SsoMemberToRoleAuditor before the base check-in. Unlike the other role links, this one reports
 * the Repository security level with no security context or project. It accepts no children, and
 * it is hidden while its authorization object is hidden.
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
    /// Object class describing metadata object 'AuthorizationObjectRepositoryRole'
    /// </summary>    
    public partial class AuthorizationObjectRepositoryRole : DataObjectBase, ISsoMemberRoleAudit {

        /// <summary>
        /// The object type for this class - can be used as the first parameter in calls to GetObject
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.AuthorizationObjectRepositoryRole ObjectType = Common.Metadata.ObjectDescriptors.AuthorizationObjectRepositoryRole;

        /// <summary>
        /// The HiddenObjects check on the authorization object ID comes first, and &amp;&amp; skips
        /// the base check when that one fails.
        /// </summary>
        internal override bool IsVisibleToMe(UserDescriptor currentUser) {
            return HiddenObjects.IsVisible(AuthorizationObjectID) && base.IsVisibleToMe(currentUser);
        }

        /// <summary>
        /// The auditor reads this object through ISsoMemberRoleAudit. AuditNonSoa receives the
        /// auditor before base.ApplyCheckin runs.
        /// </summary>
        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult) {
            AuditNonSoa(new SsoMemberToRoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }

        #region ISsoMemberRoleAudit

        /// <summary>
        /// Resolved through the AuthorizationObject property, which throws
        /// EmptyMemberPropertyException when no ID is set.
        /// </summary>
        ISsoMemberAudit ISsoMemberRoleAudit.Member {
            get { return AuthorizationObject; }
        }

        IRoleAudit ISsoMemberRoleAudit.Role {
            get { return RepositoryRole; }
        }

        ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel ISsoMemberRoleAudit.SecurityLevel {
            // Always Repository, since the role is not scoped to any narrower container.
            get { return ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel.Repository; }
        }

        string ISsoMemberRoleAudit.SecurityContext {
            // Returns null without reading RepositoryRole, so unlike the context of other role
            // links it never throws.
            get { return null; }
        }

        Project ISsoMemberRoleAudit.Project {
            // Null as well: a repository role carries no project in this audit data.
            get { return null; }
        }

        /// <summary>
        /// When RawData reports IDAuthorizationObject as changed, this returns true and resolves
        /// the earlier ID into the previous authorization object. Otherwise it returns false with
        /// null.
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
        /// Same pattern on IDRepositoryRole rather than IDRole, resolving the earlier role through
        /// RepositoryRoles.
        /// </summary>
        bool ISsoMemberRoleAudit.CheckRoleChanged(out IRoleAudit previousRole) {
            ObjectId previousRoleId;
            // Challenge: do not load entire object from DB
            if (RawData.CheckValueChanged(ObjectType.Properties.IDRepositoryRole, out previousRoleId)) {
                previousRole = RepositoryRoles.GetOrSelect(Repository, previousRoleId, true);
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
        protected internal AuthorizationObjectRepositoryRole() {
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
        internal override void Cleanup() {
            // Cleanup consists of invalidating RawData; this type holds no collections.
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
        /// Returns false for every object, so no child of any type is attached.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
            ObjectDescriptor dataObjectType = dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// The save is attempted only when the object is valid and either checked out or new.
        /// Example: a new object whose UpdateData fails returns false. An invalid object returns
        /// true and nothing is written.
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
        /// A null parent is a match. Otherwise only a parent whose Id equals the IDRepositoryRole
        /// value read for the given user matches; a parent with a different ID returns false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            if (parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRepositoryRole))
                return true;
            return false;
        }

        /// <summary>
        /// Reattaches the object under the repository role whose ID is read for the given user.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user) {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRepositoryRole));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
        }

        /// <summary>
        /// Each read builds its result through the repository factory for this object.
        /// </summary>
        public AuthorizationObjectRepositoryRoleHistories History {
            get { return Repository.Factory.CreateAuthorizationObjectRepositoryRoleHistories(Repository, this); }
        }

        /// <summary>
        /// Gets or sets the value of Repository Role ID for this object.<br/>
        /// </summary>        
        public ObjectId RepositoryRoleID {
            // The internal setter skips validation and reparenting, both of which the
            // RepositoryRole setter performs.
            get { return GetValue<ObjectId>(ObjectType.Properties.IDRepositoryRole); }
            internal set { SetValue(ObjectType.Properties.IDRepositoryRole, value); }
        }

        /// <summary>
        /// Gets or sets the value of Repository Role for this object.<br/>
        /// </summary>        
        public RepositoryRole RepositoryRole {
            get {
                // Resolved on every read. A null or empty ID throws EmptyMemberPropertyException
                // instead of returning null.
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDRepositoryRole);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "RepositoryRole");
                return RepositoryRoles.GetOrSelect(Repository, id, true);
            }
            set {
                // The ID is stored first so that OnObjectParentChanged, which reads
                // IDRepositoryRole for CurrentUser, picks up the new parent.
                ValidateObjectPropertyValue(ObjectType.Properties.IDRepositoryRole, value, "RepositoryRole");
                SetValue(ObjectType.Properties.IDRepositoryRole, value.Id);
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
                // An empty authorization object ID throws here as it does for RepositoryRole.
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
                return AuthorizationObjects.GetOrSelect(Repository, id, true);
            }
            set {
                // Changing the authorization object does not reparent, because the parent is the
                // repository role.
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }

        /// <summary>
        /// No default values are seeded, so both IDs must be supplied before the object getters can
        /// resolve them.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data) {
        }
    }
}
