using System.Collections;
using System.Collections.Generic;

using ZalneZa.Log;
using ZalneZa.Common;
using ZalneZa.Common.Content;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary>
	/// Defines accessors and methods to work with SsoCustomUserRole objects.
	/// </summary>	
	public class SsoCustomUserRole : DataObjectBase, ISsoMemberRoleAudit {

		#region ISsoMemberRoleAudit Members

		/// <summary>
		/// The audit entry is recorded before the base checkin so the auditor still sees the old
		/// and new user and role ids.
		/// </summary>
		internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult) {
			AuditNonSoa(new SsoMemberToRoleAuditor(this, Repository));
			base.ApplyCheckin(user, databaseResult);
		}

		ISsoMemberAudit ISsoMemberRoleAudit.Member { get { return SsoCustomUser; } }

		IRoleAudit ISsoMemberRoleAudit.Role { get { return SsoRole; } }

		/// <summary>
		/// Role links for users are always audited at user-management level, with no security
		/// context and no project.
		/// </summary>
		AuditSecurityLevel ISsoMemberRoleAudit.SecurityLevel { get { return AuditSecurityLevel.UserManagement; } }

		string ISsoMemberRoleAudit.SecurityContext { get { return null; } }

		Project ISsoMemberRoleAudit.Project { get { return null; } }

		bool ISsoMemberRoleAudit.CheckMemberChanged(out ISsoMemberAudit previousMember) {
			ObjectId previousObjectId;

			// The user id is held in the IDCombAuthObj property, so a change there is the change
			// of member.
			if (RawData.CheckValueChanged(ObjectType.Properties.IDCombAuthObj, out previousObjectId)) {
				// The earlier user is loaded by the old id so the audit can report who lost the
				// role.
				previousMember = SsoCustomUsers.GetOrSelect(Repository, previousObjectId, true);
				return true;
			}

			// When the id is unchanged the out value is null and the caller must treat the member
			// as the same one.
			previousMember = null;
			return false;
		}

		bool ISsoMemberRoleAudit.CheckRoleChanged(out IRoleAudit previousRole) {
			ObjectId previousObjectId;

			// Only a changed role id yields a previous role, loaded by its old id for the audit.
			if (RawData.CheckValueChanged(ObjectType.Properties.IDRole, out previousObjectId)) {
				previousRole = SsoRoles.GetOrSelect(Repository, previousObjectId, true);
				return true;
			}

			previousRole = null;
			return false;
		}

		#endregion

		#region Don't change these, product specific code relies on them!

		protected internal SsoCustomUserRole() : base() {}

		public override ObjectDescriptor GetObjectType() { return ObjectType; }

		/// <summary>
		/// Reserved, should not be used by client code. Used internally to get best initial data storage capacity.
		/// </summary>
		internal override int InitialCapacity { get { return 3; } }

		/// <summary>
		/// <strong><em>NOT SERVICE-ORIENTED:</em></strong>
		/// Invalidates the object. This will make it to reload contents when a next read access is performed.
		/// To save the object on the server again, it has to be checked out and checked in.
		/// In effect, this re-sends the contents of the object from server to the client.
		/// </summary>
		internal override void Cleanup() {
			RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates object's collections, making sure they will get refreshed next time requested.
		/// </summary>
		/// <param name="recursive">True to invalidate collections belonging to this object and children objects. False to invalidate collection belonging only to this object.</param>
		/// <param name="keepPrivateData">True to keep *and* retrieve 'private' data if the object is checked out (preview), false for only collections that will retrieve ready (committed) data.</param>
		/// <param name="invalidationType">Invalidation type.</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
		}

		/// <summary>
		/// Frees memory allocated for unchanged lazy properties in child objects.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties() {}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
			var objDescriptor = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
			var objectType = dataObject.GetObjectType();

			return false;
		}

		/// <summary>
		/// Reserved, should not be used by client code. Used internally to update object information on a checkin operation and recurivelly ask children to save themselves as well, if needed.
		/// </summary>
		/// <param name="recursive">Whether or not to save this object and all of its children objects</param>
		/// <param name="throwException">Whether or not to throw exception in case there is an error during the save operation</param>
		/// <param name="immediateCheckin">Only saves immediately and not put the operation on a queue - makes expensive call that waits for database confirmation</param>
		/// <returns>True if save was successful, false otherwise</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
			// An invalid object, or one neither checked out nor new, is skipped and still counts
			// as a successful update.
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					// A failed save returns false only when UpdateData did not throw, which
					// depends on throwException.
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
			}

			return true;
		}
		#endregion

		#region Parent

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
			// A null parent is treated as matching, so callers asking without a parent always get
			// true.
			if (parentObject == null)
				return true;

			// The object belongs to either the user held in IDCombAuthObj or the role; the user
			// side is checked first.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj))
				return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user) {
			// Both parents are notified on any change, since the setter cannot tell which one the
			// caller meant to move.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj));
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}

		#endregion

		#region Bulk load

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
		}
		
		#endregion

		#region Associated objects

		#region Collection accessors
		public SsoCustomUserRoleHistories History {
			get { return Repository.Factory.CreateSsoCustomUserRoleHistories(Repository, this); }
		}
		#endregion
		#endregion

		#region Properties

		#region SsoCustomUserID property

		public ObjectId SsoCustomUserID {
			// The user id lives in IDCombAuthObj, not in a property named after the user.
			get { return GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj, value); }
		}

		#endregion

		#region SsoCustomUser Member property

		public SsoCustomUser SsoCustomUser {
			get {
				var idCombAuthObj = GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj);
				// An unset user id throws rather than returning null, so check SsoCustomUserID
				// first when the link may be empty.
				if (ObjectId.IsNullOrEmpty(idCombAuthObj))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoCustomUser");

				return SsoCustomUsers.GetOrSelect(Repository, idCombAuthObj, true);
			}
			// The value is validated before its Id is read, and the parents are refreshed only
			// after the new id is stored.
			set { ValidateObjectPropertyValue(ObjectType.Properties.IDCombAuthObj, value, "SsoCustomUser");
				SetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj, value.Id); OnObjectParentChanged(CurrentUser); }
		}

		#endregion

		#region SsoRoleID property

		public ObjectId SsoRoleID {
			get { return GetValue<ObjectId>(ObjectType.Properties.IDRole); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDRole, value); }
		}

		#endregion

		#region SsoRole Member property

		public SsoRole SsoRole {
			get {
				var idRole = GetValue<ObjectId>(ObjectType.Properties.IDRole);
				// An unset role id throws rather than returning null; check SsoRoleID first when
				// the link may be empty.
				if (ObjectId.IsNullOrEmpty(idRole))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoRole");

				return SsoRoles.GetOrSelect(Repository, idRole, true);
			}
			// The order is validate, store the id, then refresh both parents; refreshing before
			// storing would use the old id.
			set { ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "SsoRole");
				SetValue<ObjectId>(ObjectType.Properties.IDRole, value.Id); OnObjectParentChanged(CurrentUser); }
		}

		#endregion



		#endregion

		#region Creation and initialization

		internal override void InitializeDefaultValues(ArrayList data) {
			
		}
		
		#endregion

		public new static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoCustomUserRole ObjectType = ObjectDescriptors.SsoCustomUserRole;
	}
}
