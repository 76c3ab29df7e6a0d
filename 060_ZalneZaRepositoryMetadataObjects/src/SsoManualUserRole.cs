/*
 * Links one manual SSO user to one SSO role by holding two object ids in raw data, IDCombAuthObj
 * for the user and IDRole for the role. The typed SsoManualUser and SsoRole properties turn these
 * ids into objects through GetOrSelect. Their setters store the id and then call
 * OnObjectParentChanged, which applies parent changes for both ids. On check-in the object is
 * audited before the base check-in runs, and the explicit ISsoMemberRoleAudit members give the
 * auditor the current and previous user and role. The object is visible only when its user id is
 * not hidden and the base visibility check also passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>Assignment of a manual SSO user to an SSO role</summary>
    public class SsoManualUserRole : DataObjectBase, ISsoMemberRoleAudit
    {
        #region Protected or internal methods

	    /// <summary>
	    /// The &amp;&amp; short-circuits, so the base check is not consulted once HiddenObjects
	    /// reports the manual user id as hidden.
	    /// </summary>
	    internal override bool IsVisibleToMe(UserDescriptor currentUser)
	    {
		    return HiddenObjects.IsVisible(SsoManualUserID) && base.IsVisibleToMe(currentUser);
	    }

	    internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            // The auditor receives this object, whose ISsoMemberRoleAudit members below supply the
            // current and previous member and role; this happens before base.ApplyCheckin runs.
            this.AuditNonSoa(new SsoMemberToRoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }

        #endregion

        #region ISsoMemberRoleAudit explicit interface implementation
        /// <summary>
        /// Resolves through the SsoManualUser property, so an empty user id makes the auditor's
        /// access throw EmptyMemberPropertyException.
        /// </summary>
        ISsoMemberAudit ISsoMemberRoleAudit.Member
        {
            get { return SsoManualUser; }
        }

        IRoleAudit ISsoMemberRoleAudit.Role
        {
            get { return SsoRole; }
        }

        /// <summary>
        /// The security level is always user management; SecurityContext and Project below are
        /// always null for this link type.
        /// </summary>
        ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel ISsoMemberRoleAudit.SecurityLevel
        {
            get { return ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel.UserManagement; }
        }

        string ISsoMemberRoleAudit.SecurityContext
        {
            get { return null; }
        }

        Project ISsoMemberRoleAudit.Project
        {
            get { return null; }
        }

        /// <summary>
        /// When IDCombAuthObj has changed, CheckValueChanged yields the earlier id, which is loaded
        /// through GetOrSelect; otherwise the out value is null and the result is false.
        /// </summary>
        bool ISsoMemberRoleAudit.CheckMemberChanged(out ISsoMemberAudit previousMember)
        {
            ObjectId memberId;
            if (RawData.CheckValueChanged(ObjectType.Properties.IDCombAuthObj, out memberId))
            {
                previousMember = SsoManualUsers.GetOrSelect(Repository, memberId, true);
                return true;
            }
            previousMember = null;
            return false;
        }

        /// <summary>
        /// Same pattern as CheckMemberChanged, applied to IDRole and SsoRoles.
        /// </summary>
        bool ISsoMemberRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
        {
            ObjectId roleId;
            if (RawData.CheckValueChanged(ObjectType.Properties.IDRole, out roleId))
            {
                previousRole = SsoRoles.GetOrSelect(Repository, roleId, true); ;
                return true;
            }
            previousRole = null;
            return false;
        }
        #endregion

        #region Constructor

        protected internal SsoManualUserRole() {}

        #endregion

        #region Class related members and properties

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// The ObjectType of this object.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoManualUserRole ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoManualUserRole;

        #endregion

        #region Internal methods

        internal override int InitialCapacity
        {
            get { return 3; }
        }

        /// <summary>
        /// Only the raw data is invalidated, because this object keeps no child collections.
        /// </summary>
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

        internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            ObjectDescriptor subType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// Data is written only when the object is valid and either checked out or new; in every
        /// other case it returns true without writing. The recursive flag is not used here. It
        /// returns false only when UpdateData returns false.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A null parent always matches. Otherwise both ends of the link count as parents: with
        /// user id A and role id B, a parent whose Id is A or B returns true, and any other parent
        /// returns false.
        /// </summary>
        internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
			if (parentObject == null)
			{
				return true;
			}

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj))
			{
				return true;
			}

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
			{
				return true;
			}

			return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Both ids are passed every time, so changing only the role still reapplies the user
            // side.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj));
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Public fields and methods for parent/child handling
        
        /// <summary>
        /// Collection of this object's History objects
        /// </summary>
        public SsoManualUserRoleHistories History
        {
            // Each read calls the factory again and builds a history collection for this object.
            get { return Repository.Factory.CreateSsoManualUserRoleHistories(Repository, this); }
        }

			public ZalneZa.Common.ObjectId SsoManualUserID
			{
				get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDCombAuthObj); }
				internal set { SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDCombAuthObj, @value); }
			}

			/// <summary>
			/// The getter throws EmptyMemberPropertyException instead of returning null when the id
			/// is null or empty. The setter validates the value, stores only its Id, and then
			/// refreshes the parent links.
			/// </summary>
			public SsoManualUser SsoManualUser
			{
				get
				{
					ZalneZa.Common.ObjectId objectId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDCombAuthObj);
					if (ZalneZa.Common.ObjectId.IsNullOrEmpty(objectId))
					{
						throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoManualUser");
					}
					return SsoManualUsers.GetOrSelect(Repository, objectId, true);
				}
				set
				{
                    ValidateObjectPropertyValue(ObjectType.Properties.IDCombAuthObj, value, "SsoManualUser");
					SetValue(ObjectType.Properties.IDCombAuthObj, value.Id);
					OnObjectParentChanged(CurrentUser);
				}
			}

			public ZalneZa.Common.ObjectId SsoRoleID
			{
				get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole); }
				internal set { SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole, @value); }
			}

			/// <summary>
			/// Mirrors SsoManualUser, using IDRole and SsoRoles.
			/// </summary>
			public SsoRole SsoRole
			{
				get
				{
					ZalneZa.Common.ObjectId objectId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole);
					if (ZalneZa.Common.ObjectId.IsNullOrEmpty(objectId))
					{
						throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoRole");
					}
					return SsoRoles.GetOrSelect(Repository, objectId, true);
				}
				set
				{
                    ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "SsoRole");
					SetValue(ObjectType.Properties.IDRole, value.Id);
					OnObjectParentChanged(CurrentUser);
				}
			}
        #endregion

        #region Initialize Raw Data

        /// <summary>
        /// No defaults are written, so the user and role ids stay as whatever the data list already
        /// holds until they are set.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
        #endregion
    }
}
