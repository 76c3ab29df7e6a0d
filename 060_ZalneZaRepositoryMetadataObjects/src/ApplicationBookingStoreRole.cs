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
	/// Represents the abstraction of the GDP$MODELE_ROLE Data Object.
	/// </summary>
	public class ApplicationBookingStoreRole : DataObjectBase, IRoleAudit
    {
		/// <summary>
		/// Metadata object instance that identifies this object type.
		/// </summary>
		public static readonly ObjectDescriptorClasses.ApplicationBookingStoreRole ObjectType = ObjectDescriptors.ApplicationBookingStoreRole;

		#region SOA Audit

		/// <summary>
		/// Applies the checkin.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="databaseResult">The database result.</param>
		internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            // The role auditor runs before base.ApplyCheckin so CheckNameChanged can still compare
            // against the previous name.
            AuditNonSoa(new RoleAuditor(this, Repository));

            base.ApplyCheckin(user, databaseResult);
        }

		/// <summary>
		/// Gets the security level.
		/// </summary>
		/// <value>The security level.</value>
		AuditSecurityLevel IRoleAudit.SecurityLevel { get { return (AuditSecurityLevel.Consolidation); } }

		/// <summary>
		/// Gets the security context.
		/// </summary>
		/// <value>The security context.</value>
		string IRoleAudit.SecurityContext { get { return ApplicationBookingStore.Name; } }

		/// <summary>
		/// Gets the project.
		/// </summary>
		/// <value>The project.</value>
		Project IRoleAudit.Project { get { return ApplicationBookingStore.Project; } }

		/// <summary>
		/// Checks if name changed.
		/// </summary>
		/// <param name="previousName">The previous name.</param>
		/// <returns>bool.</returns>
		bool IRoleAudit.CheckNameChanged(out string previousName)
        {
            // Returns whether Name changed and, when it did, sets previousName to the earlier
            // value.
            return RawData.CheckValueChanged(ObjectType.Properties.Name, out previousName);            
        }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationBookingStoreRole"/> class.
		/// </summary>
		protected internal ApplicationBookingStoreRole() : base()
        {
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the Identification Name
		/// </summary>
		/// <value>The identification name.</value>
		public override string IdentificationName
		{
			// The name is read straight from raw data instead of through the Name property.
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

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
		internal override int InitialCapacity
		{
			// Size of the raw data array for this object; it has to cover every property index the
			// descriptor uses.
			get { return 8; }
		}

		/// <summary>
		/// Indicates if the name of the object should be unique.
		/// </summary>
		protected override bool MakeNameUnique
		{
			get
			{
				// Role names are required to be unique; the base class uses this flag when it
				// handles names.
				return true;
			}
		}

		/// <summary> 
		/// Cleanup function is used to clean up the child collection. This function will be used to clean up any collections specific to derived classes. 
		/// After the cleanup is done all rows in this instance of the object will be removed. 
		/// </summary> 
		internal override void Cleanup()
        {
			// All three collection references are cleared, so each one is rebuilt lazily on its
			// next access.
			_collRoleAuthorizationObjects = null;
			_collApplicationBookingStoreRoleSettings = null;
			_collRolePermissions = null;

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
			// Only collections that are already loaded are invalidated; unloaded ones are skipped
			// so nothing is created here.
			if (_collRoleAuthorizationObjects != null) _collRoleAuthorizationObjects.Invalidate(recursive, keepPrivateData, invalidationType);
			if (_collApplicationBookingStoreRoleSettings != null) _collApplicationBookingStoreRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			if (_collRolePermissions != null) _collRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
		}

		/// <summary>
		/// Frees the child unchanged lazy properties.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collRoleAuthorizationObjects != null) _collRoleAuthorizationObjects.UnloadLazyProperties(true);
			if (_collApplicationBookingStoreRoleSettings != null) _collApplicationBookingStoreRoleSettings.UnloadLazyProperties(true);
			if (_collRolePermissions != null) _collRolePermissions.UnloadLazyProperties(true);
		}

		/// <summary>
		/// Called when [child object added].
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var childObjectType = notification.ObjectTypePacket.Unwrap();

            // Each child type goes to its own collection, and only when that collection is loaded;
            // the first match returns.
            if (_collRoleAuthorizationObjects != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject))
            {
                _collRoleAuthorizationObjects.OnObjectAdded(notification);

                return;
            }

            if (_collApplicationBookingStoreRoleSettings != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRoleSetting))
            {
                _collApplicationBookingStoreRoleSettings.OnObjectAdded(notification);

                return;
            }

            if (_collRolePermissions != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRolePermission))
            {
                _collRolePermissions.OnObjectAdded(notification);

                return;
            }
		}

		/// <summary>
		/// Called when [childs for specified descriptor added].
		/// </summary>
		/// <param name="childObjectType">Type of the child object.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
            // After a bulk insert the matching loaded collection is invalidated and reloads on
            // next use.
            if (_collRoleAuthorizationObjects != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject))
            {
                _collRoleAuthorizationObjects.Invalidate(false, true);

                return;
            }

            if (_collApplicationBookingStoreRoleSettings != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRoleSetting))
            {
                _collApplicationBookingStoreRoleSettings.Invalidate(false, true);

                return;
            }

            if (_collRolePermissions != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRolePermission))
            {
                _collRolePermissions.Invalidate(false, true);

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

            // The authorization and setting branches return as soon as the type matches, even when
            // the add fails, so later checks never run for those types.
            if (childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject)) return (_collRoleAuthorizationObjects != null || initializeCollection) && ApplicationBookingStoreRoleAuthorizationObjects.Add(dataObject);
            if (childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRoleSetting)) return (_collApplicationBookingStoreRoleSettings != null || initializeCollection) && ApplicationBookingStoreRoleSettings.Add(dataObject);
            // The permission branch returns true only when the add succeeds; otherwise control
            // falls through to the final false.
            if (childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRolePermission) && (_collRolePermissions != null || initializeCollection) && ApplicationBookingStoreRolePermissions.Add(dataObject)) return (true);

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
                // Only checked-out or new roles write their own row before the children are saved.
                if (IsCheckedout || IsNew) { if (!UpdateData(throwException, immediateCheckin)) return (false); }

                // Authorization objects and permissions are always saved when loaded, while
                // settings are saved only when recursive is true.
                if (_collRoleAuthorizationObjects != null && !_collRoleAuthorizationObjects.UpdateChilds(recursive, throwException, immediateCheckin)) return (false);
                if (recursive && _collApplicationBookingStoreRoleSettings != null && !_collApplicationBookingStoreRoleSettings.UpdateChilds(recursive, throwException, immediateCheckin)) return (false);
                if (_collRolePermissions != null && !_collRolePermissions.UpdateChilds(recursive, throwException,immediateCheckin)) return (false);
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
            // A null parent counts as a match; otherwise the parent must be the model referenced
            // by IDProjectOrModel.
            if (parentObject == null || parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel)) return (true);

            return false;
		}

		/// <summary>
		/// Called when [parent object changed].
		/// </summary>
		/// <param name="user">The user.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
            // The parent is the model referenced by IDProjectOrModel, read as seen by the given
            // user.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}

		/// <summary>
		/// Loads the data from bulk.
		/// </summary>
		/// <param name="bulkData">The bulk data.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			// Each child type is loaded from the bulk set only when its descriptor is present; the
			// property getter creates the collection if needed.
			if (bulkData.ContainsKey(ApplicationBookingStoreRoleAuthorizationObject.ObjectType)) ApplicationBookingStoreRoleAuthorizationObjects.LoadDataFromBulk(bulkData);
			if (bulkData.ContainsKey(ApplicationBookingStoreRoleSetting.ObjectType)) ApplicationBookingStoreRoleSettings.LoadDataFromBulk(bulkData);
			if (bulkData.ContainsKey(ApplicationBookingStoreRolePermission.ObjectType)) ApplicationBookingStoreRolePermissions.LoadDataFromBulk(bulkData);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// History
		/// </summary>
		/// <value>The history.</value>
		public ApplicationBookingStoreRoleHistories History { get { return (Repository.Factory.CreateApplicationBookingStoreRoleHistories(Repository, this)); } }

		/// <summary>
		/// ApplicationBookingStoreID
		/// </summary>
		/// <value>The identifier.</value>
        public ObjectId ApplicationBookingStoreID { get { return (GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel)); } internal set { SetValue(ObjectType.Properties.IDProjectOrModel, value); } }

		/// <summary>
		/// ApplicationBookingStore
		/// </summary>
		/// <value>The application booking store.</value>
		/// Table: GDP$MODELE
		/// Settings: TYPE_MODEL
		public ApplicationBookingStore ApplicationBookingStore { get { ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); if (ObjectId.IsNullOrEmpty(id)) throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ApplicationBookingStore"); return ApplicationBookingStores.GetOrSelect(Repository, id); } set { ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "ApplicationBookingStore"); SetValue(ObjectType.Properties.IDProjectOrModel, value.Id); OnObjectParentChanged(CurrentUser); } }
		

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		/// Table: GDP$MODELE_ROLE
		/// Settings: NOT NULL
		public String Name { get { return (GetValue<String>(ObjectType.Properties.Name)); } set { ValidatePropertyValue(ObjectType.Properties.Name, value, "Name"); SetValue(ObjectType.Properties.Name, value); } }
		
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		/// Table: GDP$MODELE_ROLE
		public String Description { get { return (GetValue<String>(ObjectType.Properties.Description)); } set { ValidatePropertyValue(ObjectType.Properties.Description, value, "Description"); SetValue(ObjectType.Properties.Description, value); } }
		
		/// <summary>
		/// Gets or sets the child order.
		/// </summary>
		/// <value>The child order.</value>
		/// Table: GDP$MODELE_ROLE
		public Nullable<Double> ChildOrder { get { return (GetValue<Nullable<Double>>(ObjectType.Properties.ChildOrder)); } set { ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder"); SetValue(ObjectType.Properties.ChildOrder, value); } }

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
		/// Table: GDP$MODELE_ROLE
		public ProjectContentState ProjectContentState { get { return ((ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState)); } set { ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState"); SetValue(ObjectType.Properties.ProjectContentState, (Int32)value); } }
		
		/// <summary>
		/// Gets the is project content protected.
		/// </summary>
		/// <value>The is project content protected.</value>
		/// Table: GDP$MODELE_ROLE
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
		/// Roleauthorizationobjects
		/// </summary>
		/// <value>The roleauthorizationobjects.</value>
		public ApplicationBookingStoreRoleAuthorizationObjects ApplicationBookingStoreRoleAuthorizationObjects { get { return (EnsureInitialized(ref _collRoleAuthorizationObjects, () => { ApplicationBookingStoreRoleAuthorizationObjects collection = null; if (Id != null) { collection = Repository.Factory.CreateApplicationBookingStoreRoleAuthorizationObjects(this, false); collection.IsPartiallyLoaded = IsPartiallyLoaded; collection.Init(ApplicationBookingStoreRoleAuthorizationObject.ObjectType.Properties.IDRole, Id.ToString().ToUpper()); } return collection; })); } }
		ApplicationBookingStoreRoleAuthorizationObjects _collRoleAuthorizationObjects;

		/// <summary>
		/// Modelerolesettings
		/// </summary>
		/// <value>The modelerolesettings.</value>
		public ApplicationBookingStoreRoleSettings ApplicationBookingStoreRoleSettings { get { return (EnsureInitialized(ref _collApplicationBookingStoreRoleSettings, () => { ApplicationBookingStoreRoleSettings collection = null; if (Id != null) { collection = Repository.Factory.CreateApplicationBookingStoreRoleSettings(this, false); collection.IsPartiallyLoaded = IsPartiallyLoaded; collection.Init(ApplicationBookingStoreRoleSetting.ObjectType.Properties.IDRole, Id.ToString().ToUpper()); } return collection; })); } }
		ApplicationBookingStoreRoleSettings _collApplicationBookingStoreRoleSettings;

		/// <summary>
		/// Rolepermissions
		/// </summary>
		/// <value>The rolepermissions.</value>
		public ApplicationBookingStoreRolePermissions ApplicationBookingStoreRolePermissions { get { return (EnsureInitialized(ref _collRolePermissions, () => { ApplicationBookingStoreRolePermissions collection = null; if (Id != null) { collection = Repository.Factory.CreateApplicationBookingStoreRolePermissions(this, false); collection.IsPartiallyLoaded = IsPartiallyLoaded; collection.Init(ApplicationBookingStoreRolePermission.ObjectType.Properties.IDRole, Id.ToString().ToUpper()); } return collection; })); } }
		ApplicationBookingStoreRolePermissions _collRolePermissions;


		#endregion

		/// <summary>
		/// Initializes the default values.
		/// </summary>
		/// <param name="data">The data.</param>
		internal override void InitializeDefaultValues(ArrayList data)
        {
			// Name is NOT NULL, so new roles start with an empty string; content state starts at 0
			// and protection at false.
			data[ObjectType.Properties.Name.Index] = String.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

    }
}
