using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Links one authorization object to one reporting role; its parent is the role, and each
    /// check-in is audited as a member-to-role change.
    /// </summary>
    public class ReportingRoleAuthorizationObject : DataObjectBase, ISsoMemberRoleAudit
    {
		/// <summary>
		/// Specifies whether this object should be visible in the repository.
		/// </summary>
		/// <param name="currentUser">Current user's context.</param>
		/// <returns>True if visible; otherwise false.</returns>
		internal override bool IsVisibleToMe(UserDescriptor currentUser)
		{
			// Both checks must pass: an authorization object listed as hidden hides this link even
			// when the base rules would show it.
			return HiddenObjects.IsVisible(AuthorizationObjectID) && base.IsVisibleToMe(currentUser);
		}


		/// <summary>
		/// Applies checkin. This overridden method also performs an audit.
		/// </summary>
		/// <param name="user">Credentials of a logged in user.</param>
		/// <param name="databaseResult">Operation result encapsulating data from the database server.</param>
		internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
		{
			// The audit runs before the base check-in, while RawData still holds the previous
			// values that CheckMemberChanged and CheckRoleChanged compare against.
			AuditNonSoa(new SsoMemberToRoleAuditor(this, this.Repository));

            base.ApplyCheckin(user, databaseResult);
		}

		#region ISsoMemberRoleAudit implementation

		ISsoMemberAudit ISsoMemberRoleAudit.Member
		{
			get { return this.AuthorizationObject; }
		}

		IRoleAudit ISsoMemberRoleAudit.Role
		{
			get { return this.ReportingRole; }
		}

		AuditSecurityLevel ISsoMemberRoleAudit.SecurityLevel
		{
			get { return AuditSecurityLevel.ReportCatalog; }
		}

		string ISsoMemberRoleAudit.SecurityContext
		{
			// The security context is the reporting name of the role, so reading it loads the role
			// and its reporting.
			get { return this.ReportingRole.Reporting.Name; }
		}
        /// <summary>
        /// Returns Project associated with this object.
        /// </summary>
        Project ISsoMemberRoleAudit.Project
        {
            get { return this.ReportingRole.Reporting.Project; }
        }
            
		bool ISsoMemberRoleAudit.CheckMemberChanged(out ISsoMemberAudit previousMember)
		{
			ObjectId previousMemberId;

            // The previous id is taken from the unsaved change in RawData; when nothing changed,
            // previousMember is null and false is returned.
            if (RawData.CheckValueChanged(ObjectType.Properties.IDAuthorizationObject, out previousMemberId))
			{
                // The previous member can be null when that object is no longer visible or found.
                previousMember = AuthorizationObjects.GetOrSelect(this.Repository, previousMemberId);
				return true;
			}

            previousMember = null;
			return false;
		}

        bool ISsoMemberRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
		{
			ObjectId previousRoleId;

            // Same rule for the role: null and false when the role property has not changed.
            if (RawData.CheckValueChanged(ObjectType.Properties.IDRole, out previousRoleId))
			{
                previousRole = ReportingRoles.GetOrSelect(this.Repository, previousRoleId);
				return true;
			}

            previousRole = null;
			return false;
		}

		#endregion

        /// <summary>
        /// Constructor for role authorization object.
        /// </summary>
        protected internal ReportingRoleAuthorizationObject()
        {
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            // Initial size of the property storage for this object.
            get { return 3; }
        }

        /// <summary>
        /// Cleans up this object by invalidating its child objects.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
		/// Removes all members from child collections.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData,
													 InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		/// <summary>
		/// Notifies this object about the new child added from server.
		/// </summary>
		/// <param name="notification">Various values from the server.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var objectType = notification.ObjectTypePacket.Unwrap();
		}

		/// <summary>
		/// Notifies a parent object regarding newly created object from bulk operation.
		/// </summary>
		/// <param name="childObjectType">ObjectDescriptor of a child object created.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Notifies this object about the new child object added from current client process.
		/// </summary>
		/// <param name="dataObject">New child object.</param>
		/// <param name="initializeCollection">Indicates whether child object should initialize its lazy collections from data on this object.</param>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
            ObjectDescriptor childType = dataObject.GetObjectType();

            return false;
		}

		/// <summary>
		/// Handles update of a currently checked out object using the UpdateData method.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Only valid objects that are checked out or new are written; anything else counts as
			// a successful no-op and returns true.
			if (IsValid && (IsCheckedout || IsNew))
			{
                if (!UpdateData(throwException, immediateCheckin))
                    return false;
			}

		    return true;
		}

		/// <summary>
		/// Checks if this object has a parent.
		/// </summary>
		/// <param name="user">Credentials of a logged in user.</param>
		/// <param name="parentObject">Another Report Catalog object.</param>
		/// <returns>True if objects are parent-child; otherwise false.</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent counts as a match.
			if (parentObject == null)
		       return true;

            // The parent is the reporting role, compared by the role id stored for this user's
            // view of the data.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
                return true;

			return false;
		}

		/// <summary>
		/// Called upon a change in parent object.
		/// </summary>
		/// <param name="user">Current user.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}

		/// <summary>
		/// Populates this object with data from bulk load object.
		/// </summary>
		/// <param name="bulkData">Bulk load data.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{}

        #region Navigation properties

		/// <summary>
        /// Returns collection of all histories for this object.
        /// </summary>
        public ReportingRoleAuthorizationObjectHistories History
        {
            get { return this.Repository.Factory.CreateReportingRoleAuthorizationObjectHistories(Repository, this); }
        }

	    /// <summary>
        /// Gets the value of the ReportingRole ID property.
        /// </summary>
		public ObjectId ReportingRoleID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDRole);
			}
			internal set
			{
				this.SetValue(ObjectType.Properties.IDRole, value);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the ReportingRole property.
        /// </summary>
		public ReportingRole ReportingRole
		{
			get
			{
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDRole);

				// An unset role raises an exception instead of returning null, unlike
				// ProjectVisualizationObject.Project.
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingRole");

			    return ReportingRoles.GetOrSelect(Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
				this.SetValue(ObjectType.Properties.IDRole, value.Id);
				// Changing the role moves the object under a new parent, so parent bookkeeping
				// must follow straight after the value is stored.
				OnObjectParentChanged(CurrentUser);
			}
		}

	    /// <summary>
        /// Gets the value of the AuthorizationObject ID property.
        /// </summary>
		public ObjectId AuthorizationObjectID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
			}
			internal set
			{
				this.SetValue(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the AuthorizationObject property.
        /// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);

				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");

			    return AuthorizationObjects.GetOrSelect(Repository, id);
			}
			set
			{
				// Changing the authorization object does not change the parent, so no parent
				// notification is raised here.
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				this.SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}

		#endregion

		#region Overrided methods

        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

		#endregion

		#region Static properties

		/// <summary>
		/// Gets the ObjectDescriptor for this object.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingRoleAuthorizationObject ObjectType = ObjectDescriptors.ReportingRoleAuthorizationObject;

		#endregion
    }
}
