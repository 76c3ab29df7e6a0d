using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;

using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Cache;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using Common = ZalneZa.Repository.Common;
using Descriptors = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using Resources = ZalneZa.Repository.Resources.Resources;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a Alea.
    /// </summary>
    public class Alea : DataObjectPermissionsBase
    {
        #region Constants

        /// <summary>
        /// The object type describing the class <see cref="Alea"/>
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.Alea ObjectType = Descriptors.Alea;

        #endregion
        #region Private fields

        /// <summary>
        /// Child collections are created lazily by their properties and stay null until first read,
        /// so every method that only touches loaded collections checks for null rather than going
        /// through the property.
        /// </summary>
        private AleaRoles _collAleaRoles;
		private AleaPreferredRoles _collAleaPreferredRoles;
		private AleaUserSettings _collAleaUserSettings;
		private AleaUserPermissions _collAleaUserPermissions;

        #endregion

        #region Internal properties

        /// <summary>
        /// When a Initializer is defined, it implies that the object is being initialized during initial insert or when checked in (after insert).
        /// It must be set to null when it is no longer needed.  
        /// </summary>
        internal Objects.Initializer.AleaInitializer Initializer {get; private set;}

        /// <summary>
        /// Initializes new instance of the class <see cref="Alea"/>
        /// </summary>
        protected internal Alea()
        {
        }
        /// <summary>
        /// See <see cref="IDataObjectHandle"/> and <see cref="IMetadataObjectHandle"/>, identificationName is used for debugging
        /// and code clarity, but is not actually meant to be changed visible to the user.
        /// </summary>
        /// <value>See <see cref="IDataObjectHandle"/> and <see cref="IMetadataObjectHandle"/></value>
        public override string IdentificationName { 
            get 
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// See <see cref="DataObjectBase.GetObjectType"/>
        /// </summary>
        public override Common.Metadata.ObjectDescriptor GetObjectType() 
        { 
            return ObjectType; 
        }
        
        /// <summary>
        /// Every Alea reports the same initial capacity of 8, whatever data it holds.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 8; }
        }
        protected override bool MakeNameUnique { get { return true; } }

        /// <summary>
        /// The child collections are dropped before the raw data is invalidated, so a later read of
        /// a collection property builds a fresh one instead of reusing one tied to the old data.
        /// </summary>
        internal override void Cleanup()
        {            
			// dereference any one-to-many and one-to-one relationships
			_collAleaRoles = null;
			_collAleaPreferredRoles = null;
			_collAleaUserSettings = null;
			_collAleaUserPermissions = null;

            RawData.Invalidate();
        }

        /// <summary>
        /// Only collections that were already loaded are invalidated. Collections never read have
        /// nothing cached and stay unloaded.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
			if (this._collAleaRoles != null)
			{
				_collAleaRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (this._collAleaPreferredRoles != null)
			{
				_collAleaPreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (this._collAleaUserSettings != null)
			{
				_collAleaUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (this._collAleaUserPermissions != null)
			{
				_collAleaUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
        }

        /// <summary>
        /// The argument true is passed on to each loaded child collection. Unloaded collections are
        /// skipped and are not created here.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
			if (this._collAleaRoles != null)
			{
				this._collAleaRoles.UnloadLazyProperties(true);
			}
			if (this._collAleaPreferredRoles != null)
			{
				this._collAleaPreferredRoles.UnloadLazyProperties(true);
			}
			if (this._collAleaUserSettings != null)
			{
				this._collAleaUserSettings.UnloadLazyProperties(true);
			}
			if (this._collAleaUserPermissions != null)
			{
				this._collAleaUserPermissions.UnloadLazyProperties(true);
			}
        }
        
        /// <summary>
        /// The child type picks at most one collection. If that collection was never loaded, the
        /// notification is ignored, because a later load reads the new child anyway.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
			if (_collAleaRoles != null && childObjectType.Equals(Descriptors.AleaRole))
			{
				_collAleaRoles.OnObjectAdded(notification);
			}
			else if (_collAleaPreferredRoles != null && childObjectType.Equals(Descriptors.AleaPreferredRole))
			{
				_collAleaPreferredRoles.OnObjectAdded(notification);
			}
			else if (_collAleaUserSettings != null && childObjectType.Equals(Descriptors.AleaUserSetting))
			{
				_collAleaUserSettings.OnObjectAdded(notification);
			}
			else if (_collAleaUserPermissions != null && childObjectType.Equals(Descriptors.AleaUserPermission))
			{
				_collAleaUserPermissions.OnObjectAdded(notification);
			}
        }
        
        /// <summary>
        /// After a bulk insert the matching loaded collection is marked stale with
        /// InvalidationType.Normal and is not reloaded here. The arguments false and true are
        /// passed as they stand.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
			if (_collAleaRoles != null && childObjectType.Equals(Descriptors.AleaRole))
			{
				_collAleaRoles.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collAleaPreferredRoles != null && childObjectType.Equals(Descriptors.AleaPreferredRole))
			{
				_collAleaPreferredRoles.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collAleaUserSettings != null && childObjectType.Equals(Descriptors.AleaUserSetting))
			{
				_collAleaUserSettings.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collAleaUserPermissions != null && childObjectType.Equals(Descriptors.AleaUserPermission))
			{
				_collAleaUserPermissions.Invalidate(false, true, InvalidationType.Normal);
			}
        }


        /// <summary>
        /// With initializeCollection false, a child whose collection is not loaded yet is not added
        /// and false is returned. Child types not listed here also return false.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();
			if (childObjectType.Equals(Descriptors.AleaRole))
			{
				// The collection is reached through the property, which creates it on first use.
				// That only happens when initializeCollection is true or the field is already set.
				return ((initializeCollection || (this._collAleaRoles != null)) && AleaRoles.Add(dataObject));
			}
            else if (childObjectType.Equals(Descriptors.AleaPreferredRole))
			{
				return ((initializeCollection || (this._collAleaPreferredRoles != null)) && AleaPreferredRoles.Add(dataObject));
			}
            else if (childObjectType.Equals(Descriptors.AleaUserSetting))
			{
				return ((initializeCollection || (this._collAleaUserSettings != null)) && AleaUserSettings.Add(dataObject));
			}
            else if (childObjectType.Equals(Descriptors.AleaUserPermission))
			{
				return ((initializeCollection || (this._collAleaUserPermissions != null)) && AleaUserPermissions.Add(dataObject));
			}
            return false;
        }
        
        /// <summary>
        /// An invalid object is skipped and still counts as success. Own data is written only when
        /// it is checked out or new, and a failed write stops before any children.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                // Roles are updated whenever they are loaded, even when recursive is false. The
                // other three collections are updated only on a recursive update.
                if ((this._collAleaRoles != null) && (!this._collAleaRoles.UpdateChilds(recursive, throwException, immediateCheckin)))
				{
					return false;
				}
                if (recursive && ((this._collAleaPreferredRoles != null) && (!this._collAleaPreferredRoles.UpdateChilds(recursive, throwException, immediateCheckin))))
				{
					return false;
				}
                if (recursive && ((this._collAleaUserSettings != null) && (!this._collAleaUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))))
				{
					return false;
				}
                if (recursive && ((this._collAleaUserPermissions != null) && (!this._collAleaUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))))
				{
					return false;
				}
            }
            return true;
        }
        
        /// <summary>
        /// A null parent always matches. Otherwise the parent must be the project stored in
        /// IDProject as seen by the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null) return true;
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject)) return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }
        
        /// <summary>
        /// Each collection is created through its property only when the bulk data holds entries of
        /// that child type.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
			if (bulkData.ContainsKey(AleaRole.ObjectType))
			{
				AleaRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(AleaPreferredRole.ObjectType))
			{
				AleaPreferredRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(AleaUserSetting.ObjectType))
			{
				AleaUserSettings.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(AleaUserPermission.ObjectType))
			{
				AleaUserPermissions.LoadDataFromBulk(bulkData);
			}
        }

        #endregion

        #region Default value handling

        /// <summary>
        /// These defaults are Name "", ProjectContentState 0 and IsProjectContentProtected false.
        /// Other slots keep whatever the list already holds.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        #endregion

        #region Helper methods


        /// <summary>
        /// Gets the history entries for this object.
        /// </summary>
        /// <value>The history entries.</value>
        public AleaHistories History { get { return this.Repository.Factory.CreateAleaHistories(Repository, this); } }
        #endregion

#region Public properties
        /// <summary>
        /// Gets or sets the value of <see cref="Alea.IDProject"/>.
        /// </summary>
        /// <value>The ID of <see cref="Project"/> project this <see cref="Alea"/> belongs to.</value>
        public ObjectId IDProject { 
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDProject); 
            } 
            // The value is validated before it is stored. The parent-change handling runs after
            // the store so that it reads the new project ID.
            set {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                SetValue<ObjectId>(ObjectType.Properties.IDProject, value);
                OnObjectParentChanged(CurrentUser); 
            } 
        }
        /// <summary>
        /// Gets the value of <see cref="Alea.Project"/>.
        /// </summary>
        /// <value>The <see cref="Project"/> project this <see cref="Alea"/> belongs to.</value>
        public Project Project {  
            get { 
                return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true); 
            } 
        }
        /// <summary>
        /// Gets or sets the value of <see cref="Alea.Name"/>.
        /// </summary>
        /// <value>The name of the <see cref="Alea"/></value>
        [Display(ResourceType = typeof(ZalneZa.Repository.Resources.Resources), Name = "Alea_Name", Description = "Alea_Name_Description")]
        public string Name { 
            get {
                return GetValue<string>(ObjectType.Properties.Name); 
            } 
            // Validation runs before the value is stored, so a rejected name leaves the old one in
            // place.
            set {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            } 
        }
        /// <summary>
        /// Gets or sets the value of <see cref="Alea.Description"/>.
        /// </summary>
        /// <value>An optional description of the <see cref="Alea"/></value>
        public string Description { 
            get {
                return GetValue<string>(ObjectType.Properties.Description); 
            } 
            set {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            } 
        }
        /// <summary>
        /// Gets or sets the value of <see cref="Alea.VersionStamp"/> in this object,
        /// null if this is a new object. Otherwise it's the version stamp of the object in the database.
        /// </summary>
        public int? VersionStamp { 
            get {
                return GetValue<int?>(ObjectType.Properties.VersionStamp); 
            } 
            set {
                ValidatePropertyValue<int>(ObjectType.Properties.VersionStamp, value, "VersionStamp");
                SetValue<int?>(ObjectType.Properties.VersionStamp, value);
            } 
        }
	
        public ObjectId ProjectContentID {
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); 
            }
            internal set {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
            } 
        }

        /// <summary>
        /// Gets or sets the value of <see cref="Alea.ProjectContent"/>.
        /// In contrast to the ID-property setting the object-property will also setup the related ID-property.
        /// </summary>
        /// <value>The reference to the <see cref="ProjectContent"/> category this <see cref="Alea"/> is a content for.</value>
        public ProjectContent ProjectContent {  
            get { 
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); 
            } 
            // The property ID is validated against the object before the ID is stored. A null
            // object clears the ID.
            set 
            {
                 ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                 var oid = value != null ? value.Id : null;
                 SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, oid); 
            } 
        }
		
        public ProjectContentState ProjectContentState { 
            get {
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); 
            } 
            // The enum is stored and validated as its int value, and the getter casts it back.
            // Unknown ints read back as undefined enum values.
            set {
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            } 
        }
        /// <summary>
        /// Gets or sets the value of <see cref="Alea.IsProjectContentProtected"/>.
        /// </summary>
        /// <value>The boolean value of <see cref="Alea.IsProjectContentProtected"/></value>
        public bool IsProjectContentProtected { 
            get {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); 
            } 
            set {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            } 
        }		
        /// <summary>
        /// A new setting is built on every read from the current content, state and protection
        /// flag. The getter also looks up ProjectContent.
        /// </summary>
        internal override ContentObjectSetting ContentSetting 
        { 
            get
            { 
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            } 
        }	
#endregion

#region Object composition
        /// <summary>
        /// This feature supports the BI Repository Framework infrastructure and is not intended to be used directly from your code.
        /// </summary>
        /// <remarks>
        /// This feature supports the BI Repository Framework infrastructure and is not intended to be used directly from your code.
        /// </remarks>
        /// <value>The public property <see cref="AleaRoles"/> object that returns the collection of <see cref="AleaRole"/> objects</value>
        public AleaRoles AleaRoles { 
            // An object without an Id has no collection, and this returns null. The Id is
            // upper-cased before it is used as the filter value on IDProjectOrModel.
            get {  
                return this.EnsureInitialized(ref _collAleaRoles, () => {
                    AleaRoles _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateAleaRoles(this, false);
                        // The collection takes over the partial-load state of its owner when it is
                        // created. A later change on the owner is not copied over.
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(AleaRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }
        /// <summary>
        /// This feature supports the BI Repository Framework infrastructure and is not intended to be used directly from your code.
        /// </summary>
        /// <remarks>
        /// This feature supports the BI Repository Framework infrastructure and is not intended to be used directly from your code.
        /// </remarks>
        /// <value>The public property <see cref="AleaPreferredRoles"/> object that returns the collection of <see cref="AleaPreferredRole"/> objects</value>
        public AleaPreferredRoles AleaPreferredRoles { 
            get {  
                return this.EnsureInitialized(ref _collAleaPreferredRoles, () => {
                    AleaPreferredRoles _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateAleaPreferredRoles(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(AleaPreferredRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }
        /// <summary>
        /// This feature supports the BI Repository Framework infrastructure and is not intended to be used directly from your code.
        /// </summary>
        /// <remarks>
        /// This feature supports the BI Repository Framework infrastructure and is not intended to be used directly from your code.
        /// </remarks>
        /// <value>The public property <see cref="AleaUserSettings"/> object that returns the collection of <see cref="AleaUserSetting"/> objects</value>
        public AleaUserSettings AleaUserSettings { 
            get {  
                return this.EnsureInitialized(ref _collAleaUserSettings, () => {
                    AleaUserSettings _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateAleaUserSettings(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(AleaUserSetting.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }
        /// <summary>
        /// This feature supports the BI Repository Framework infrastructure and is not intended to be used directly from your code.
        /// </summary>
        /// <remarks>
        /// This feature supports the BI Repository Framework infrastructure and is not intended to be used directly from your code.
        /// </remarks>
        /// <value>The public property <see cref="AleaUserPermissions"/> object that returns the collection of <see cref="AleaUserPermission"/> objects</value>
        public AleaUserPermissions AleaUserPermissions { 
            get {  
                return this.EnsureInitialized(ref _collAleaUserPermissions, () => {
                    AleaUserPermissions _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateAleaUserPermissions(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(AleaUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }

#endregion

#region Object relationships


        /// <summary>
        /// A null user or group gives null rather than an empty collection. The result is a
        /// detached read-only collection built from role ids looked up for this model.
        /// </summary>
        public AleaRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
        {
            if (userOrGroup == null)
                return null;

            using (Profiler.Profile("GetEffectiveAleaRoles", (int)InformationEvents.GetEffectiveAleaRoles))
            {
                var roles = Repository.Factory.CreateAleaRoles(null, true);
                if (roles != null)
                {
                    // Roles are looked up with the caller's authentication for the given user or
                    // group, not for the current user.
                    var ids = Repository.Data.GetModelRoles(Authentication, this.Id, userOrGroup.Id);
                    roles.Init(ids);
                    roles.IsReadOnly = true;
                }
                return roles;
            }
        }


        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            return GetUserGroupPermissions(PermissionTypeID.AleaPermission, userOrGroup, whatIf);
        }
        
        public Permissions GetEffectivePermissions(AleaRole role, bool whatIf)
        {
            // The role must belong to this Alea. If it does not, the result is null and no
            // permissions are queried.
            return GetRolePermissions(PermissionTypeID.AleaPermission, role, () => role.Alea.Id == this.Id, whatIf);
        }

        /// <summary>
        /// This reads rows matching both this Alea and the user, with both IDs upper-cased as
        /// filter values. Null gives null, and the result is read-only.
        /// </summary>
        public AleaUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            if (user == null)
                return null;
            var permissions = Repository.Factory.CreateAleaUserPermissions(null, true);
            if (permissions != null)
            {
                permissions.Init(Descriptors.AleaUserPermission.Properties.IDProjectOrModel, Id.ToString().ToUpper(), Descriptors.AleaUserPermission.Properties.IDAuthorizationObject, user.Id.ToString().ToUpper());
                permissions.IsReadOnly = true;
            }
            return permissions;
        }

        public override IEnumerable<ObjectId> InheritedPermissions
        {
            get { return GetCurrentPermissions(PermissionTypeID.AleaPermission); }
        }



        /// <summary>
        /// A null permission counts as not granted.
        /// </summary>
        public bool GetInheritedPermission(Permission permission)
        {
            if (permission == null) return false;
            return GetInheritedPermission(permission.Id);
        }

        public bool GetInheritedPermission(ObjectId permissionId)
        {
            return HasObjectPermission(PermissionTypeID.AleaPermission, permissionId);
        }

        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }

        public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }

        /// <summary>
        /// Both generic object permissions and Alea-specific permissions apply to this type.
        /// </summary>
        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            return new List<ObjectId>() { PermissionTypeID.ObjectPermission, PermissionTypeID.AleaPermission };
        }
        #endregion Object relationships

        #region Export/Import methods

        /// <summary>
        /// Audits the model usage of this Alea within its project.
        /// </summary>
        public void AuditModelUsage()
        {
            ApplicationUsageAudit.AuditModelUsage(Project, this);
        }

        /// <summary>
        /// Exports this Alea to a stream.
        /// </summary>
        /// <param name="comment">An optional comment stored with the export.</param>
        /// <returns>The stream containing the export.</returns>
        public Stream Export(String comment = null)
        {
            return Replication.ExportObject(Metadata, this, comment);
        }
        
        /// <summary>
        /// Performs a deep copy of this Alea into a target repository. 
        /// </summary>
        /// <param name="targetRepository">The repository that the alea should be copied to. Make sure that this 
        /// repository has the Project-Content that this Alea refers to.</param>
        /// <param name="targetProject">The project in the target repository that the copy belongs to.</param>
        public void Copy(IRepositoryMetadata targetRepository, Project targetProject)
        {
            // This overload keeps the name and the IDs, because it passes null and false.
            Replication.CopyObject(Metadata, targetRepository, this, targetProject, null, false);
        }
        
        /// <summary>
        /// Performs a deep copy of this Alea into a target repository. 
        /// </summary>
        /// <param name="targetRepository">The repository that the alea should be copied to. Make sure that this 
        /// repository has the Project-Content that this Alea refers to.</param>
        /// <param name="targetProject">The project in the target repository that the copy belongs to.</param>
        /// <param name="newName">The name of the new copy.</param>
        /// <param name="newIds">If true this Alea and all depending objects will get new ids.</param>
        public void Copy(IRepositoryMetadata targetRepository, Project targetProject, String newName, Boolean newIds)
        {
            Replication.CopyObject(Metadata, targetRepository, this, targetProject, newName, newIds);
        }
        #endregion Export/Import methods


        #region Events

        /// <summary>
        /// The initializer is set before the base handler runs, so code reached from there can see
        /// it. It stays set until check-in from the Inserted state.
        /// </summary>
        internal override void ExecuteOnInserted()
        {
            Initializer = new Objects.Initializer.AleaInitializer(this);
            Initializer.Initialize();

            base.ExecuteOnInserted();
        }

        /// <summary>
        /// The initializer is cleared only when the object leaves the Inserted state. Check-ins
        /// from other states keep whatever is set.
        /// </summary>
        internal override void ExecuteOnCheckedin(ObjectStatus oldStatus)
        {
            if (oldStatus == ObjectStatus.Inserted)
                Initializer = null;

            base.ExecuteOnCheckedin(oldStatus);
        }
        #endregion
    } 
} 
