/*
 * Links an authorization object to a project role as a repository data object whose parent is the
 * role named by IDRole. It has no child collections, so the collection hooks do nothing and
 * AddChildObject accepts no child. It adds two behaviours on top of the base class: hiding the
 * link when its authorization object is hidden, and recording an audit at checkin through
 * SsoMemberToRoleAuditor. That auditor receives this object and reads member, role, project and
 * change details through the explicit ISsoMemberRoleAudit members.
 */
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;
namespace ZalneZa.Repository.Metadata.Objects
{
	public class ProjectRoleAuthorizationObject : DataObjectBase, ISsoMemberRoleAudit
	{
		public static readonly ObjectDescriptorClasses.ProjectRoleAuthorizationObject ObjectType = ObjectDescriptors.ProjectRoleAuthorizationObject;

		#region System methods
		protected internal ProjectRoleAuthorizationObject()
		{
		}
		#endregion
		#region System and public properties
        #region DataObjectBase overrides
        /// <summary>
        /// A hidden authorization object makes the link invisible regardless of base rules; only
        /// when HiddenObjects reports it visible does the base check decide.
        /// </summary>
        internal override bool IsVisibleToMe(UserDescriptor currentUser)
        {
            var result = HiddenObjects.IsVisible(AuthorizationObjectID);
            if (!result)
                return false;
            return base.IsVisibleToMe(currentUser);
        }
        /// <summary>
        /// The audit is recorded before base.ApplyCheckin runs with the database result.
        /// </summary>
        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            AuditNonSoa(new SsoMemberToRoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }
        #endregion
        #region ISsoMemberRoleAudit Members
        ISsoMemberAudit ISsoMemberRoleAudit.Member { get { return AuthorizationObject; } }
        IRoleAudit ISsoMemberRoleAudit.Role { get { return ProjectRole; } }
        ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel ISsoMemberRoleAudit.SecurityLevel { get { return ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel.Project; } }
        /// <summary>
        /// Both values go through ProjectRole, so they throw EmptyMemberPropertyException when
        /// IDRole is empty.
        /// </summary>
        string ISsoMemberRoleAudit.SecurityContext { get { return ProjectRole.Project.Name; } }
        Project ISsoMemberRoleAudit.Project { get { return ProjectRole.Project; } }
        /// <summary>
        /// RawData.CheckValueChanged reports whether IDAuthorizationObject changed and outputs an
        /// ID, which is resolved and returned as previousMember; when unchanged, previousMember is
        /// null and the result false.
        /// </summary>
        bool ISsoMemberRoleAudit.CheckMemberChanged(out ISsoMemberAudit previousMember)
        {
            ObjectId idAuthorizationObjectNew;
            if (RawData.CheckValueChanged(ObjectType.Properties.IDAuthorizationObject, out idAuthorizationObjectNew))
            {
                previousMember = AuthorizationObjects.GetOrSelect(Repository, idAuthorizationObjectNew, true);
                return true;
            }
            previousMember = null;
            return false;
        }
        /// <summary>
        /// Same pattern for IDRole: on a change the output ID is resolved through ProjectRoles and
        /// returned as previousRole, otherwise null and false.
        /// </summary>
        bool ISsoMemberRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
        {
            ObjectId idRoleNew;
            if (RawData.CheckValueChanged(ObjectType.Properties.IDRole, out idRoleNew))
            {
                previousRole = ProjectRoles.GetOrSelect(Repository, idRoleNew, true);
                return true;
            }
            previousRole = null;
            return false;
        }
        #endregion
        #endregion
        #region DataObjectBase overrides
        public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		internal override int InitialCapacity { get { return 3; } }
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
		/// <summary>
		/// The notification is unwrapped but nothing routes it, since this type owns no
		/// collections.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var objectType = notification.ObjectTypePacket.Unwrap();
		}
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}
        /// <summary>
        /// Always false: no child type is accepted.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();
            return false;
        }
		/// <summary>
		/// An invalid object returns true untouched; otherwise own data is written only when
		/// checked out or new, with no children to recurse into.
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
		/// <summary>
		/// A null parent counts as a match; otherwise the parent's Id is compared with IDRole as
		/// the given user sees it.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
				return true;

			return false;
		}
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		#endregion
		#region Properties
        #region History
        public ProjectRoleAuthorizationObjectHistories History 
		{
			get {
				return Repository.Factory.CreateProjectRoleAuthorizationObjectHistories(Repository, this);
			} 
		}
		#endregion
        #region ProjectRole [Required]
        public ObjectId ProjectRoleID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDRole); }
            internal set { SetValue(ObjectType.Properties.IDRole, value); }
        }
		public ProjectRole ProjectRole
		{
			get
			{
				var idRole = GetValue<ObjectId>(ObjectType.Properties.IDRole);
				if (ObjectId.IsNullOrEmpty(idRole))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectRole");
				return ProjectRoles.GetOrSelect(Repository, idRole, true);
			}
			// Stores the role's Id and then re-parents this object under that role for the current
			// user.
			set 
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
				SetValue(ObjectType.Properties.IDRole, value.Id);	
				OnObjectParentChanged(CurrentUser);
			}
		}
		#endregion
		#region AuthorizationObject [Required and Read-Only]
		public ObjectId AuthorizationObjectID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
		}
		/// <summary>
		/// Required: throws EmptyMemberPropertyException when the stored ID is null or empty
		/// instead of looking it up.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				var idAuthorizationObject = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				if (ObjectId.IsNullOrEmpty(idAuthorizationObject))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				return AuthorizationObjects.GetOrSelect(Repository, idAuthorizationObject, true);
			}
			set 
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}
		#endregion
		#endregion
		#region Custom Code
		/// <summary>
		/// No defaults are seeded for new objects.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}
	
		#endregion		
    }
}
