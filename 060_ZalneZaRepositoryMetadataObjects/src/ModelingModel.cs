/*
 * Holds one modeling model of a project: its scalar properties plus four child collections of
 * roles, preferred roles, user settings and user permissions. Scalar properties are read and
 * written through GetValue and SetValue, keyed by properties of the shared ObjectType descriptor.
 * Each child collection stays null until its property is first read. Invalidation, notifications,
 * bulk loads and updates are passed only to collections that already exist. Inserting the model
 * creates and runs an initializer, which is dropped again when the inserted model is checked in.
 */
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

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A modeling model of a project, with its roles, preferred roles, user settings and user permissions.
    /// </summary>
    public class ModelingModel : DataObjectPermissionsBase
    {
        #region Constants

        /// <summary>
        /// Descriptor shared by all instances; its properties supply the keys and indexes into the
        /// raw data used by every getter, setter and default below.
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.ModelingModel ObjectType = Descriptors.ModelingModel;

        #endregion
        #region Private fields

        /// <summary>
        /// These stay null until the matching composition property is read, and Cleanup nulls them
        /// again. A null field means the collection is not loaded, and most overrides below test
        /// for that.
        /// </summary>
        private ModelingModelRoles _collModelingModelRoles;
		private ModelingModelPreferredRoles _collModelingModelPreferredRoles;
		private ModelingModelUserSettings _collModelingModelUserSettings;
		private ModelingModelUserPermissions _collModelingModelUserPermissions;

        #endregion

        #region Internal properties

        /// <summary>
        /// Set by ExecuteOnInserted and cleared by ExecuteOnCheckedin after the first check-in of
        /// an inserted model.
        /// </summary>
        internal Objects.Initializer.ModelingModelInitializer Initializer {get; private set;}

        protected internal ModelingModel()
        {
        }
        public override string IdentificationName { 
            get 
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }
        #endregion

        #region Overridden methods
        public override Common.Metadata.ObjectDescriptor GetObjectType() 
        { 
            return ObjectType; 
        }
        
        internal override int InitialCapacity
        {
            get { return 8; }
        }
        protected override bool MakeNameUnique { get { return true; } }

        /// <summary>
        /// Dropping the collection references makes the next property access build fresh
        /// collections, and the raw data is invalidated after them.
        /// </summary>
        internal override void Cleanup()
        {            
			_collModelingModelRoles = null;
			_collModelingModelPreferredRoles = null;
			_collModelingModelUserSettings = null;
			_collModelingModelUserPermissions = null;

            RawData.Invalidate();
        }

        /// <summary>
        /// Only collections already created are invalidated, each with the caller's flags
        /// unchanged; unloaded ones have nothing to drop.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
			if (this._collModelingModelRoles != null)
			{
				_collModelingModelRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (this._collModelingModelPreferredRoles != null)
			{
				_collModelingModelPreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (this._collModelingModelUserSettings != null)
			{
				_collModelingModelUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (this._collModelingModelUserPermissions != null)
			{
				_collModelingModelUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
        }

        /// <summary>
        /// Passes true to UnloadLazyProperties on every loaded collection and skips the rest.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
			if (this._collModelingModelRoles != null)
			{
				this._collModelingModelRoles.UnloadLazyProperties(true);
			}
			if (this._collModelingModelPreferredRoles != null)
			{
				this._collModelingModelPreferredRoles.UnloadLazyProperties(true);
			}
			if (this._collModelingModelUserSettings != null)
			{
				this._collModelingModelUserSettings.UnloadLazyProperties(true);
			}
			if (this._collModelingModelUserPermissions != null)
			{
				this._collModelingModelUserPermissions.UnloadLazyProperties(true);
			}
        }
        
        /// <summary>
        /// The descriptor of the new object picks at most one collection. A collection that is not
        /// loaded ignores the notification, because it will read the current rows when it is first
        /// built.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
			if (_collModelingModelRoles != null && childObjectType.Equals(Descriptors.ModelingModelRole))
			{
				_collModelingModelRoles.OnObjectAdded(notification);
			}
			else if (_collModelingModelPreferredRoles != null && childObjectType.Equals(Descriptors.ModelingModelPreferredRole))
			{
				_collModelingModelPreferredRoles.OnObjectAdded(notification);
			}
			else if (_collModelingModelUserSettings != null && childObjectType.Equals(Descriptors.ModelingModelUserSetting))
			{
				_collModelingModelUserSettings.OnObjectAdded(notification);
			}
			else if (_collModelingModelUserPermissions != null && childObjectType.Equals(Descriptors.ModelingModelUserPermission))
			{
				_collModelingModelUserPermissions.OnObjectAdded(notification);
			}
        }
        
        /// <summary>
        /// A bulk insert invalidates the matching loaded collection, non-recursively and keeping
        /// private data, instead of adding each object. The collection reloads on its next use.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
			if (_collModelingModelRoles != null && childObjectType.Equals(Descriptors.ModelingModelRole))
			{
				_collModelingModelRoles.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collModelingModelPreferredRoles != null && childObjectType.Equals(Descriptors.ModelingModelPreferredRole))
			{
				_collModelingModelPreferredRoles.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collModelingModelUserSettings != null && childObjectType.Equals(Descriptors.ModelingModelUserSetting))
			{
				_collModelingModelUserSettings.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collModelingModelUserPermissions != null && childObjectType.Equals(Descriptors.ModelingModelUserPermission))
			{
				_collModelingModelUserPermissions.Invalidate(false, true, InvalidationType.Normal);
			}
        }

        /// <summary>
        /// The child is added only if its collection is already loaded or initializeCollection is
        /// true. When both are false, short-circuiting keeps the property getter from running, so
        /// no collection is created. For example, a role added with false while the roles
        /// collection is null returns false. Any other object type also returns false.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();
			if (childObjectType.Equals(Descriptors.ModelingModelRole))
			{
				return ((initializeCollection || (this._collModelingModelRoles != null)) && ModelingModelRoles.Add(dataObject));
			}
            else if (childObjectType.Equals(Descriptors.ModelingModelPreferredRole))
			{
				return ((initializeCollection || (this._collModelingModelPreferredRoles != null)) && ModelingModelPreferredRoles.Add(dataObject));
			}
            else if (childObjectType.Equals(Descriptors.ModelingModelUserSetting))
			{
				return ((initializeCollection || (this._collModelingModelUserSettings != null)) && ModelingModelUserSettings.Add(dataObject));
			}
            else if (childObjectType.Equals(Descriptors.ModelingModelUserPermission))
			{
				return ((initializeCollection || (this._collModelingModelUserPermissions != null)) && ModelingModelUserPermissions.Add(dataObject));
			}
            return false;
        }
        
        /// <summary>
        /// An invalid model returns true with nothing written. The model's own data is saved only
        /// when it is checked out or new, and the first failing step returns false, leaving the
        /// later collections unsaved. Loaded roles are updated even when recursive is false, while
        /// the other three collections are updated only when recursive is true.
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
                if ((this._collModelingModelRoles != null) && (!this._collModelingModelRoles.UpdateChilds(recursive, throwException, immediateCheckin)))
				{
					return false;
				}
                if (recursive && ((this._collModelingModelPreferredRoles != null) && (!this._collModelingModelPreferredRoles.UpdateChilds(recursive, throwException, immediateCheckin))))
				{
					return false;
				}
                if (recursive && ((this._collModelingModelUserSettings != null) && (!this._collModelingModelUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))))
				{
					return false;
				}
                if (recursive && ((this._collModelingModelUserPermissions != null) && (!this._collModelingModelUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))))
				{
					return false;
				}
            }
            return true;
        }
        
        /// <summary>
        /// A null parent always counts as a match; otherwise the parent's id must equal the project
        /// id read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null) return true;
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject)) return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Re-parents the model under the project id as the given user sees it.
            ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }
        
        /// <summary>
        /// Reading a collection property here creates that collection, so only child types present
        /// in the bulk data are built and filled.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
			if (bulkData.ContainsKey(ModelingModelRole.ObjectType))
			{
				ModelingModelRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ModelingModelPreferredRole.ObjectType))
			{
				ModelingModelPreferredRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ModelingModelUserSetting.ObjectType))
			{
				ModelingModelUserSettings.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ModelingModelUserPermission.ObjectType))
			{
				ModelingModelUserPermissions.LoadDataFromBulk(bulkData);
			}
        }

        #endregion

        #region Default value handling

        /// <summary>
        /// Sets defaults only for name, content state and the protection flag: the name becomes an
        /// empty string, the state 0 and the flag false. The other slots keep what the caller put
        /// in the list.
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
        /// Asks the factory for a new history collection on every access.
        /// </summary>
        public ModelingModelHistories History { get { return this.Repository.Factory.CreateModelingModelHistories(Repository, this); } }
        #endregion

#region Public properties
        public ObjectId IDProject { 
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDProject); 
            } 
            // The value is validated before it is stored, and the model is re-parented after the
            // store, so the parent link follows the new project id.
            set {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                SetValue<ObjectId>(ObjectType.Properties.IDProject, value);
                OnObjectParentChanged(CurrentUser); 
            } 
        }
        /// <summary>
        /// Resolved from the stored project id on every access; nothing is cached in this object.
        /// </summary>
        public Project Project {  
            get { 
                return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true); 
            } 
        }
        public string Name { 
            get {
                return GetValue<string>(ObjectType.Properties.Name); 
            } 
            set {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            } 
        }
        public string Description { 
            get {
                return GetValue<string>(ObjectType.Properties.Description); 
            } 
            set {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            } 
        }
	
        public ObjectId ProjectContentID {
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); 
            }
            // Unlike the ProjectContent setter, this stores the id without any validation.
            internal set {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
            } 
        }

        public ProjectContent ProjectContent {  
            get { 
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); 
            } 
            // A null content stores a null id, clearing the link.
            set 
            {
                 ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                 var oid = value != null ? value.Id : null;
                 SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, oid); 
            } 
        }
		
        public ProjectSharedString NameProjectSharedString {
            get {
                return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString), true);
            }
            // Validates the object, then stores its id, or null when the value is null.
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDNameProjectSharedString, value, "NameProjectSharedString");
                SetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString, value != null ? value.Id : null);
            }
        }
        /// <summary>
        /// Kept as an int in the raw data; the getter and setter cast between the int and the enum.
        /// </summary>
        public ProjectContentState ProjectContentState { 
            get {
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); 
            } 
            set {
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            } 
        }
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
        /// Builds a new setting on each read from the current content, state and protection flag.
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
        /// The lambda runs only while the field is null. It returns null for a model without an Id,
        /// so such a model has no roles collection. Otherwise the collection inherits the
        /// partial-load flag and is filtered by IDProjectOrModel equal to the upper-cased id
        /// string. The three properties below follow the same pattern.
        /// </summary>
        public ModelingModelRoles ModelingModelRoles { 
            get {  
                return this.EnsureInitialized(ref _collModelingModelRoles, () => {
                    ModelingModelRoles _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateModelingModelRoles(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(ModelingModelRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }
        public ModelingModelPreferredRoles ModelingModelPreferredRoles { 
            get {  
                return this.EnsureInitialized(ref _collModelingModelPreferredRoles, () => {
                    ModelingModelPreferredRoles _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateModelingModelPreferredRoles(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(ModelingModelPreferredRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }
        public ModelingModelUserSettings ModelingModelUserSettings { 
            get {  
                return this.EnsureInitialized(ref _collModelingModelUserSettings, () => {
                    ModelingModelUserSettings _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateModelingModelUserSettings(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(ModelingModelUserSetting.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }
        public ModelingModelUserPermissions ModelingModelUserPermissions { 
            get {  
                return this.EnsureInitialized(ref _collModelingModelUserPermissions, () => {
                    ModelingModelUserPermissions _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateModelingModelUserPermissions(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(ModelingModelUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }

#endregion

#region Object relationships

        /// <summary>
        /// A null user or group gives null. Otherwise the call is profiled and builds an
        /// unattached, read-only roles collection from the role ids the repository returns for this
        /// model and that user or group.
        /// </summary>
        public ModelingModelRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
        {
            if (userOrGroup == null)
                return null;

            using (Profiler.Profile("GetEffectiveModelingModelRoles", (int)InformationEvents.GetEffectiveModelingModelRoles))
            {
                var roles = Repository.Factory.CreateModelingModelRoles(null, true);
                if (roles != null)
                {
                    var ids = Repository.Data.GetModelRoles(Authentication, this.Id, userOrGroup.Id);
                    roles.Init(ids);
                    roles.IsReadOnly = true;
                }
                return roles;
            }
        }

        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            return GetUserGroupPermissions(PermissionTypeID.ObjectPermission, userOrGroup, whatIf);
        }
        
        /// <summary>
        /// The check passed along holds only when the role belongs to this model.
        /// </summary>
        public Permissions GetEffectivePermissions(ModelingModelRole role, bool whatIf)
        {
            return GetRolePermissions(PermissionTypeID.ObjectPermission, role, () => role.ModelingModel.Id == this.Id, whatIf);
        }

        /// <summary>
        /// Returns null for a null user; otherwise a read-only collection filtered on both this
        /// model's id and the user's id, each as an upper-cased string.
        /// </summary>
        public ModelingModelUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            if (user == null)
                return null;
            var permissions = Repository.Factory.CreateModelingModelUserPermissions(null, true);
            if (permissions != null)
            {
                permissions.Init(Descriptors.ModelingModelUserPermission.Properties.IDProjectOrModel, Id.ToString().ToUpper(), Descriptors.ModelingModelUserPermission.Properties.IDAuthorizationObject, user.Id.ToString().ToUpper());
                permissions.IsReadOnly = true;
            }
            return permissions;
        }

        public override IEnumerable<ObjectId> InheritedPermissions
        {
            get { return GetCurrentPermissions(PermissionTypeID.ObjectPermission); }
        }

        /// <summary>
        /// A null permission counts as not inherited; otherwise the check is done by its id.
        /// </summary>
        public bool GetInheritedPermission(Permission permission)
        {
            if (permission == null) return false;
            return GetInheritedPermission(permission.Id);
        }

        public bool GetInheritedPermission(ObjectId permissionId)
        {
            return HasObjectPermission(PermissionTypeID.ObjectPermission, permissionId);
        }

        /// <summary>
        /// This model's Name is passed in as the label for the overview; the method below does the
        /// same.
        /// </summary>
        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }

        public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }

        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            return new List<ObjectId>() { PermissionTypeID.ObjectPermission, PermissionTypeID.ObjectPermission };
        }
        #endregion Object relationships

        #region Export/Import methods

        public void AuditModelUsage()
        {
            ApplicationUsageAudit.AuditModelUsage(Project, this);
        }

        public Stream Export(String comment = null)
        {
            return Replication.ExportObject(Metadata, this, comment);
        }
        
        public void Copy(IRepositoryMetadata targetRepository, Project targetProject)
        {
            // Same as the overload below with no new name and newIds false.
            Replication.CopyObject(Metadata, targetRepository, this, targetProject, null, false);
        }
        
        public void Copy(IRepositoryMetadata targetRepository, Project targetProject, String newName, Boolean newIds)
        {
            Replication.CopyObject(Metadata, targetRepository, this, targetProject, newName, newIds);
        }
        #endregion Export/Import methods

        #region Events

        /// <summary>
        /// The initializer is kept in the Initializer property and is run before the base insertion
        /// handling.
        /// </summary>
        internal override void ExecuteOnInserted()
        {
            Initializer = new Objects.Initializer.ModelingModelInitializer(this);
            Initializer.Initialize();

            base.ExecuteOnInserted();
        }

        internal override void ExecuteOnCheckedin(ObjectStatus oldStatus)
        {
            // Only the first check-in after insertion drops the initializer; later check-ins leave
            // the property as it is.
            if (oldStatus == ObjectStatus.Inserted)
                Initializer = null;

            base.ExecuteOnCheckedin(oldStatus);
        }
        #endregion
    } 
} 
