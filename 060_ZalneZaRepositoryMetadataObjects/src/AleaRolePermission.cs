using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents the abstraction of the ALEA_ROLE_PERM Data Object.
	/// </summary>
	public class AleaRolePermission : DataObjectBase, IPermissionRoleAudit
    {
		/// <summary>
		/// Metadata object instance that identifies this object type.
		/// </summary>
		public static readonly ObjectDescriptorClasses.AleaRolePermission ObjectType = ObjectDescriptors.AleaRolePermission;

		#region SOA Audit

		/// <summary>
		/// Applies the checkin.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="databaseResult">The database result.</param>
		internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            // The auditor is queued before base.ApplyCheckin so it still sees the pre-checkin raw
            // values; CheckPermissionChanged and CheckRoleChanged rely on RawData reporting the
            // previous IDs.
            AuditNonSoa(new PermissionToRoleAuditor(this, Repository));

            base.ApplyCheckin(user, databaseResult);
        }

		/// <summary>
		/// Gets the role.
		/// </summary>
		/// <value>The role.</value>
		IRoleAudit IPermissionRoleAudit.Role { get { return AleaRole; } }

		/// <summary>
		/// Gets the name of the permission.
		/// </summary>
		/// <value>The name of the permission.</value>
		string IPermissionRoleAudit.PermissionName { get { return Permission.Name; } }

		/// <summary>
		/// Gets the security level.
		/// </summary>
		/// <value>The security level.</value>
		AuditSecurityLevel IPermissionRoleAudit.SecurityLevel { get { return (AuditSecurityLevel.Olap); } }

		/// <summary>
		/// Gets the security context.
		/// </summary>
		/// <value>The security context.</value>
		string IPermissionRoleAudit.SecurityContext { get { return AleaRole.Alea.Name; } }

		/// <summary>
		/// Gets the project.
		/// </summary>
		/// <value>The project.</value>
		Project IPermissionRoleAudit.Project { get { return AleaRole.Alea.Project; } }

		/// <summary>
		/// Checks if permission changed.
		/// </summary>
		/// <param name="previousName">The previous permission name.</param>
		/// <returns>bool.</returns>
		bool IPermissionRoleAudit.CheckPermissionChanged(out string previousName)
        {
            ObjectId previousId;

            if (RawData.CheckValueChanged(ObjectType.Properties.IDPermission, out previousId))
            {
                // The previous permission is looked up by its old ID so the audit can record its
                // name; GetOrSelect may query the repository if that permission is not cached.
                previousName = Permissions.GetOrSelect(Repository, previousId).Name;

                return (true);
            }

            // Out parameters must be assigned on every path, so an unchanged permission reports
            // null as its previous name.
            previousName = null;

            return (false);
        }

		/// <summary>
		/// Checks if role changed.
		/// </summary>
		/// <param name="previousRole">The previous role.</param>
		/// <returns>bool.</returns>
		bool IPermissionRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
        {
            ObjectId previousId;

            // A role change is reported as the previous role object rather than a name, so the
            // auditor can read the old role's own audit data.
            if (RawData.CheckValueChanged(ObjectType.Properties.IDRole, out previousId))
            {
                previousRole = AleaRoles.GetOrSelect(Repository, previousId);

                return (true);
            }

            // When the role is unchanged there is no previous role, and callers get null.
            previousRole = null;

            return (false);
        }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AleaRolePermission"/> class.
		/// </summary>
		protected internal AleaRolePermission() : base()
        {
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the type of the object.
		/// </summary>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		#endregion

		#region Internal Implementation

		/// <summary>
		/// InitialCapacity property gives the size of the data array which is used in creating new DataObjectBase instance.
		/// </summary>
		/// <value>
		/// The size of  the datarow index.
		/// </value>
		internal override int InitialCapacity
		{
			// Size of the raw data array for this object; it has to cover every property index the
			// descriptor uses.
			get { return 6; }
		}

		/// <summary>
		/// Cleanup function is used to clean up the child collection. This function will be used to clean up any collections specific to derived classes. 
		/// After the cleanup is done all rows in this instance of the object will be removed. 
		/// </summary>
		internal override void Cleanup()
        {
            // Dropping the collection reference means the next access to
            // AleaRoleRegisterredRolePermissions rebuilds it through EnsureInitialized.
            _collRegisterredRolePermissions = null;

			RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates the collections.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> [recursive].</param>
		/// <param name="keepPrivateData">if set to <c>true</c> [keep private data].</param>
		/// <param name="invalidationType">Type of the invalidation.</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// A collection that was never loaded has nothing cached, so it is skipped instead of
			// being created only to be invalidated.
			if (_collRegisterredRolePermissions != null) _collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
		}

		/// <summary>
		/// Frees the child unchanged lazy properties.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			// Only child collections that are already loaded are asked to unload; the argument
			// true is passed straight through to each collection.
			if (_collRegisterredRolePermissions != null) _collRegisterredRolePermissions.UnloadLazyProperties(true);
		}

		/// <summary>
		/// Called when [child object added].
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var childObjectType = notification.ObjectTypePacket.Unwrap();

            // Notifications for an unloaded collection are ignored, because that collection will
            // read the child when it is first loaded.
            if (_collRegisterredRolePermissions != null && childObjectType.Equals(ObjectDescriptors.AleaRegisterredRolePermission))
            {
                _collRegisterredRolePermissions.OnObjectAdded(notification);

                return;
            }
		}

		/// <summary>
		/// Called when [childs for specified descriptor added].
		/// </summary>
		/// <param name="childObjectType">Type of the child object.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
            if (_collRegisterredRolePermissions != null && childObjectType.Equals(ObjectDescriptors.AleaRegisterredRolePermission))
            {
                // After a bulk insert the collection is invalidated instead of being patched one
                // object at a time, so it reloads on next use.
                _collRegisterredRolePermissions.Invalidate(false, true);

                return;
            }
		}

		/// <summary>
		/// Adds the child object.
		/// </summary>
		/// <param name="dataObject">The data object.</param>
		/// <param name="initializeCollection">The initialize collection.</param>
		/// <returns>bool</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();

            // The child is added only when the collection already exists or the caller asks for it
            // to be created, so an unloaded collection is not forced into existence just to hold
            // one object.
            if (childObjectType.Equals(ObjectDescriptors.AleaRegisterredRolePermission) && (_collRegisterredRolePermissions != null || initializeCollection) && AleaRoleRegisterredRolePermissions.Add(dataObject)) return (true);

			return false;
		}


		/// <summary>
		/// Performs the update.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> [recursive].</param>
		/// <param name="throwException">if set to <c>true</c> [throw exception].</param>
		/// <param name="immediateCheckin">if set to <c>true</c> [immediate checkin].</param>
		/// <returns>bool</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // Only checked-out or new objects write their own row; a row that is not checked
                // out still lets loaded children save their changes.
                if (IsCheckedout || IsNew) { if (!UpdateData(throwException, immediateCheckin)) return (false); }

                // The first child collection that fails to save stops the update, and false is
                // returned to the caller.
                if (_collRegisterredRolePermissions != null && !_collRegisterredRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin)) return (false);
            }

            return (true);
		}

		/// <summary>
		/// Determines whether [is my parent] [the specified user].
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="parentObject">The parent object.</param>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
            // A null parent counts as a match, so callers that pass no parent always get true.
            if (parentObject == null || parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole)) return (true);

            return false;
		}

		/// <summary>
		/// Called when [parent object changed].
		/// </summary>
		/// <param name="user">The user.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
            // The parent is the role referenced by IDRole, read as seen by the given user.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}

		/// <summary>
		/// Loads the data from bulk.
		/// </summary>
		/// <param name="bulkData">The bulk data.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			// Child data is loaded only for types present in the bulk set; reading the property
			// here creates the collection if needed.
			if (bulkData.ContainsKey(AleaRegisterredRolePermission.ObjectType)) AleaRoleRegisterredRolePermissions.LoadDataFromBulk(bulkData);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// History
		/// </summary>
		/// <value>The history.</value>
		public AleaRolePermissionHistories History { get { return (Repository.Factory.CreateAleaRolePermissionHistories(Repository, this)); } }

		/// <summary>
		/// Gets the role ID.
		/// </summary>
		/// <value>The role ID.</value>
		public ObjectId AleaRoleID { get { return (GetValue<ObjectId>(ObjectType.Properties.IDRole)); } internal set { SetValue(ObjectType.Properties.IDRole, value); } }

		/// <summary>
		/// Gets or sets the role.
		/// </summary>
		/// <value>The role.</value>
		/// Table: GDP$AleaRole
		/// Settings: TYPE_RELATION
		public AleaRole AleaRole { get { ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDRole); if (ObjectId.IsNullOrEmpty(id)) throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "AleaRole"); return AleaRoles.GetOrSelect(Repository, id); } set { ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole"); SetValue(ObjectType.Properties.IDRole, value.Id); OnObjectParentChanged(CurrentUser); } }

		/// <summary>
		/// Gets the permission ID.
		/// </summary>
		/// <value>The permission ID.</value>
        public ObjectId PermissionID { get { return (GetValue<ObjectId>(ObjectType.Properties.IDPermission)); } internal set { SetValue(ObjectType.Properties.IDPermission, value); } }

		/// <summary>
		/// Gets or sets the permission.
		/// </summary>
		/// <value>The permission.</value>
		/// Table: GDP$PERM
		/// Settings: TYPE_CATEGORY
		public Permission Permission { get { ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDPermission); if (ObjectId.IsNullOrEmpty(id)) throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission"); return Permissions.GetOrSelect(Repository, id); } set { ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission"); SetValue(ObjectType.Properties.IDPermission, value.Id); } }

        /// <summary>
        /// ProjectContentID
        /// </summary>
        /// <value>The identifier.</value>
        public ObjectId ProjectContentID { get { return (GetValue<ObjectId>(ObjectType.Properties.IDProjectContent)); } internal set { SetValue(ObjectType.Properties.IDProjectContent, value); } }

		/// <summary>
		/// ProjectContent
		/// </summary>
		/// <value>The project content.</value>
		/// Table: GDP$ALEA_PROJECT_CONTENT
		/// Settings: TYPE_RELATION
		public ProjectContent ProjectContent { get { return (ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent))); } set { ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent"); ObjectId id = value != null ? value.Id : null; SetValue(ObjectType.Properties.IDProjectContent, id); } }
		
		/// <summary>
		/// Gets the state of the project content.
		/// </summary>
		/// <value>The state of the project content.</value>
		/// Table: GDP$ALEA_ROLE_PERM
		public ProjectContentState ProjectContentState { get { return ((ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState)); } set { ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState"); SetValue(ObjectType.Properties.ProjectContentState, (Int32)value); } }
		
		/// <summary>
		/// Gets the is project content protected.
		/// </summary>
		/// <value>The is project content protected.</value>
		/// Table: GDP$ALEA_ROLE_PERM
		/// Settings: Default value = False
		public Boolean IsProjectContentProtected { get { return (GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected)); } set { ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected"); SetValue(ObjectType.Properties.IsProjectContentProtected, value); } }
		
		#endregion

		/// <summary>
		/// Gets the content setting of the object.
		/// </summary>
		/// <value>
		/// The content setting.
		/// </value>
		internal override ContentObjectSetting ContentSetting
		{
			// Built fresh on every read from the three content-package properties, so it reflects
			// their current values.
			get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}

		#region Child Collection Properties

		/// <summary>
		/// Rolepermissions
		/// </summary>
		/// <value>The rolepermissions.</value>
		public AleaRegisterredRolePermissions AleaRoleRegisterredRolePermissions { get { return (EnsureInitialized(ref _collRegisterredRolePermissions, () => { AleaRegisterredRolePermissions collection = null; if (Id != null) { collection = Repository.Factory.CreateAleaRegisterredRolePermissions(this, false); collection.IsPartiallyLoaded = IsPartiallyLoaded; collection.Init(AleaRegisterredRolePermission.ObjectType.Properties.IDRolePerm, Id.ToString().ToUpper()); } return collection; })); } }
		AleaRegisterredRolePermissions _collRegisterredRolePermissions;


		#endregion

		/// <summary>
		/// Initializes the default values.
		/// </summary>
		/// <param name="data">The data.</param>
		internal override void InitializeDefaultValues(ArrayList data)
        {
			// New rows start in content state 0 and unprotected, matching the documented default
			// of False.
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

    }
}
