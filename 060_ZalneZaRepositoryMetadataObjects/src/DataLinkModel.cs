/*
 * Models a data link model that belongs to a project. Scalar values sit in RawData, keyed by the
 * DataLinkModel descriptor. Four child collections (roles, preferred roles, user settings and user
 * permissions) are built lazily, filtered on this model's Id and cached in private fields until
 * Cleanup drops them. Invalidation, notification, unload and update calls only reach collections
 * that are already loaded. Permission queries either build detached read-only collections or
 * delegate to the base class with the DataLinkPermission type. Export and copy go through
 * Replication. An initializer object exists only between insertion and the first check-in.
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
    /// A data link model of a project, with its roles, preferred roles, user settings and user permissions.
    /// </summary>
    public class DataLinkModel : DataObjectPermissionsBase
    {
        #region Constants

        /// <summary>
        /// This descriptor's Properties supply the keys for every GetValue and SetValue in this
        /// class.
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.DataLinkModel ObjectType = Descriptors.DataLinkModel;

        #endregion
        #region Private fields

        /// <summary>
        /// These fields stay null until the matching public getter first builds them, and Cleanup
        /// sets them back to null. All other members test for null before use.
        /// </summary>
        private DataLinkModelRoles _collDataLinkModelRoles;
		private DataLinkModelPreferredRoles _collDataLinkModelPreferredRoles;
		private DataLinkModelUserSettings _collDataLinkModelUserSettings;
		private DataLinkModelUserPermissions _collDataLinkModelUserPermissions;

        #endregion

        #region Internal properties

        /// <summary>
        /// Set when the object is inserted and cleared when that insert is checked in; it is null
        /// at all other times.
        /// </summary>
        internal Objects.Initializer.DataLinkModelInitializer Initializer {get; private set;}

        protected internal DataLinkModel()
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
        /// Dropping the caches forces the getters to rebuild each collection on next access.
        /// RawData is invalidated afterwards so that scalar values reload too.
        /// </summary>
        internal override void Cleanup()
        {            
			_collDataLinkModelRoles = null;
			_collDataLinkModelPreferredRoles = null;
			_collDataLinkModelUserSettings = null;
			_collDataLinkModelUserPermissions = null;

            RawData.Invalidate();
        }

        /// <summary>
        /// Only loaded collections are invalidated, and the arguments are passed through unchanged.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
			if (this._collDataLinkModelRoles != null)
			{
				_collDataLinkModelRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (this._collDataLinkModelPreferredRoles != null)
			{
				_collDataLinkModelPreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (this._collDataLinkModelUserSettings != null)
			{
				_collDataLinkModelUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (this._collDataLinkModelUserPermissions != null)
			{
				_collDataLinkModelUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
			if (this._collDataLinkModelRoles != null)
			{
				this._collDataLinkModelRoles.UnloadLazyProperties(true);
			}
			if (this._collDataLinkModelPreferredRoles != null)
			{
				this._collDataLinkModelPreferredRoles.UnloadLazyProperties(true);
			}
			if (this._collDataLinkModelUserSettings != null)
			{
				this._collDataLinkModelUserSettings.UnloadLazyProperties(true);
			}
			if (this._collDataLinkModelUserPermissions != null)
			{
				this._collDataLinkModelUserPermissions.UnloadLazyProperties(true);
			}
        }
        
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The else-if chain hands the notification to at most one collection: the first loaded
            // one whose child type matches. If the matching collection is not loaded, no other
            // branch can match, since the types differ.
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
			if (_collDataLinkModelRoles != null && childObjectType.Equals(Descriptors.DataLinkModelRole))
			{
				_collDataLinkModelRoles.OnObjectAdded(notification);
			}
			else if (_collDataLinkModelPreferredRoles != null && childObjectType.Equals(Descriptors.DataLinkModelPreferredRole))
			{
				_collDataLinkModelPreferredRoles.OnObjectAdded(notification);
			}
			else if (_collDataLinkModelUserSettings != null && childObjectType.Equals(Descriptors.DataLinkModelUserSetting))
			{
				_collDataLinkModelUserSettings.OnObjectAdded(notification);
			}
			else if (_collDataLinkModelUserPermissions != null && childObjectType.Equals(Descriptors.DataLinkModelUserPermission))
			{
				_collDataLinkModelUserPermissions.OnObjectAdded(notification);
			}
        }
        
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
			// After a bulk insert, the matching loaded collection is invalidated instead of
			// receiving each new object. It is passed false, true and Normal in the same argument
			// positions InvalidateCollections uses for recursive, keepPrivateData and
			// invalidationType.
			if (_collDataLinkModelRoles != null && childObjectType.Equals(Descriptors.DataLinkModelRole))
			{
				_collDataLinkModelRoles.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collDataLinkModelPreferredRoles != null && childObjectType.Equals(Descriptors.DataLinkModelPreferredRole))
			{
				_collDataLinkModelPreferredRoles.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collDataLinkModelUserSettings != null && childObjectType.Equals(Descriptors.DataLinkModelUserSetting))
			{
				_collDataLinkModelUserSettings.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collDataLinkModelUserPermissions != null && childObjectType.Equals(Descriptors.DataLinkModelUserPermission))
			{
				_collDataLinkModelUserPermissions.Invalidate(false, true, InvalidationType.Normal);
			}
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Example: a DataLinkModelUserSetting that arrives while
            // _collDataLinkModelUserSettings is null and initializeCollection is false yields
            // false, and no collection is built. If initializeCollection is true, the getter
            // builds the collection first and Add decides the result. Any other child type returns
            // false.
            ObjectDescriptor childObjectType = dataObject.GetObjectType();
			if (childObjectType.Equals(Descriptors.DataLinkModelRole))
			{
				return ((initializeCollection || (this._collDataLinkModelRoles != null)) && DataLinkModelRoles.Add(dataObject));
			}
            else if (childObjectType.Equals(Descriptors.DataLinkModelPreferredRole))
			{
				return ((initializeCollection || (this._collDataLinkModelPreferredRoles != null)) && DataLinkModelPreferredRoles.Add(dataObject));
			}
            else if (childObjectType.Equals(Descriptors.DataLinkModelUserSetting))
			{
				return ((initializeCollection || (this._collDataLinkModelUserSettings != null)) && DataLinkModelUserSettings.Add(dataObject));
			}
            else if (childObjectType.Equals(Descriptors.DataLinkModelUserPermission))
			{
				return ((initializeCollection || (this._collDataLinkModelUserPermissions != null)) && DataLinkModelUserPermissions.Add(dataObject));
			}
            return false;
        }
        
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object does nothing and still returns true.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // Own data is saved first, and only when the object is checked out or new. A
                    // failed save returns false before any child is written.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                // Roles are saved whenever they are loaded. Preferred roles, user settings and
                // user permissions are saved only when recursive is true. The first false stops
                // the rest, so later collections are not saved after a failure.
                if ((this._collDataLinkModelRoles != null) && (!this._collDataLinkModelRoles.UpdateChilds(recursive, throwException, immediateCheckin)))
				{
					return false;
				}
                if (recursive && ((this._collDataLinkModelPreferredRoles != null) && (!this._collDataLinkModelPreferredRoles.UpdateChilds(recursive, throwException, immediateCheckin))))
				{
					return false;
				}
                if (recursive && ((this._collDataLinkModelUserSettings != null) && (!this._collDataLinkModelUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))))
				{
					return false;
				}
                if (recursive && ((this._collDataLinkModelUserPermissions != null) && (!this._collDataLinkModelUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))))
				{
					return false;
				}
            }
            return true;
        }
        
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always matches. Otherwise the parent must be the project whose id is
            // stored in IDProject for this user.
            if (parentObject == null) return true;
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject)) return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Re-parenting uses IDProject, the same id that IsMyParent checks and the IDProject
            // setter changes.
            ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }
        
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
			if (bulkData.ContainsKey(DataLinkModelRole.ObjectType))
			{
				DataLinkModelRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(DataLinkModelPreferredRole.ObjectType))
			{
				DataLinkModelPreferredRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(DataLinkModelUserSetting.ObjectType))
			{
				DataLinkModelUserSettings.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(DataLinkModelUserPermission.ObjectType))
			{
				DataLinkModelUserPermissions.LoadDataFromBulk(bulkData);
			}
        }

        #endregion

        #region Default value handling

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
			// A new model starts with an empty name, state 0 and unprotected content. Each slot is
			// found by its property Index.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Not cached: each read asks the factory for a history object of this model.
        /// </summary>
        public DataLinkModelHistories History { get { return this.Repository.Factory.CreateDataLinkModelHistories(Repository, this); } }
        #endregion

#region Public properties
        public ObjectId IDProject { 
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDProject); 
            } 
            set {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                SetValue<ObjectId>(ObjectType.Properties.IDProject, value);
                // Raised after the new id is stored, so the parent change reads that id from
                // RawData.
                OnObjectParentChanged(CurrentUser); 
            } 
        }
        public Project Project {  
            get { 
                // The project is resolved from the stored id on every read; no project object is
                // kept here.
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
            internal set {
                // This internal path stores the id without the validation that the ProjectContent
                // setter performs.
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
            } 
        }

        public ProjectContent ProjectContent {  
            get { 
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); 
            } 
            set 
            {
                 ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                 // A null value clears the content link by storing a null id.
                 var oid = value != null ? value.Id : null;
                 SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, oid); 
            } 
        }
		
        public ProjectContentState ProjectContentState { 
            get {
                // The enum is stored as an int. It is cast on read and cast back before validating
                // and storing.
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
        internal override ContentObjectSetting ContentSetting 
        { 
            get
            { 
                // Rebuilt on every read from the current content, state and protection values.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            } 
        }	
#endregion

#region Object composition
        public DataLinkModelRoles DataLinkModelRoles { 
            get {  
                // The builder lambda returns null while the model has no Id. Otherwise it asks the
                // factory for a collection owned by this model and copies the partial-load flag.
                // The collection is filtered on the child's IDProjectOrModel matching this Id as
                // an upper-case string.
                return this.EnsureInitialized(ref _collDataLinkModelRoles, () => {
                    DataLinkModelRoles _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateDataLinkModelRoles(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(DataLinkModelRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }
        public DataLinkModelPreferredRoles DataLinkModelPreferredRoles { 
            get {  
                // Built the same way as the roles, filtered on the preferred role's
                // IDProjectOrModel.
                return this.EnsureInitialized(ref _collDataLinkModelPreferredRoles, () => {
                    DataLinkModelPreferredRoles _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateDataLinkModelPreferredRoles(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(DataLinkModelPreferredRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }
        public DataLinkModelUserSettings DataLinkModelUserSettings { 
            get {  
                // Built the same way again, filtered on the user setting's IDProjectOrModel.
                return this.EnsureInitialized(ref _collDataLinkModelUserSettings, () => {
                    DataLinkModelUserSettings _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateDataLinkModelUserSettings(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(DataLinkModelUserSetting.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }
        public DataLinkModelUserPermissions DataLinkModelUserPermissions { 
            get {  
                // Built the same way for user permissions. GetUserPermissions instead makes a
                // separate read-only collection with an extra user filter.
                return this.EnsureInitialized(ref _collDataLinkModelUserPermissions, () => {
                    DataLinkModelUserPermissions _coll = null;
                    if (this.Id != null)
                    {
                        _coll = Repository.Factory.CreateDataLinkModelUserPermissions(this, false);
                        _coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        _coll.Init(DataLinkModelUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return _coll;
                });
            } 
        }

#endregion

#region Object relationships

        public DataLinkModelRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
        {
            // A null user or group yields null rather than an empty collection.
            if (userOrGroup == null)
                return null;

            // The whole lookup, including building the collection, is timed under the profiler.
            using (Profiler.Profile("GetEffectiveDataLinkModelRoles", (int)InformationEvents.GetEffectiveDataLinkModelRoles))
            {
                // A detached collection: it has no owner and gets true as the second factory
                // argument, unlike the owned collections the getters build.
                var roles = Repository.Factory.CreateDataLinkModelRoles(null, true);
                if (roles != null)
                {
                    // The role ids come from the data layer for this model and the given user or
                    // group. The collection is filled from them and then locked read-only. If the
                    // factory returned null, null is returned.
                    var ids = Repository.Data.GetModelRoles(Authentication, this.Id, userOrGroup.Id);
                    roles.Init(ids);
                    roles.IsReadOnly = true;
                }
                return roles;
            }
        }

        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            return GetUserGroupPermissions(PermissionTypeID.DataLinkPermission, userOrGroup, whatIf);
        }
        
        public Permissions GetEffectivePermissions(DataLinkModelRole role, bool whatIf)
        {
            // The lambda is true only when the role's model has this model's Id. How it is applied
            // is left to GetRolePermissions.
            return GetRolePermissions(PermissionTypeID.DataLinkPermission, role, () => role.DataLinkModel.Id == this.Id, whatIf);
        }

        public DataLinkModelUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            if (user == null)
                return null;
            // A detached, read-only collection filtered on two keys: this model's Id and the
            // user's Id, both as upper-case strings.
            var permissions = Repository.Factory.CreateDataLinkModelUserPermissions(null, true);
            if (permissions != null)
            {
                permissions.Init(Descriptors.DataLinkModelUserPermission.Properties.IDProjectOrModel, Id.ToString().ToUpper(), Descriptors.DataLinkModelUserPermission.Properties.IDAuthorizationObject, user.Id.ToString().ToUpper());
                permissions.IsReadOnly = true;
            }
            return permissions;
        }

        public override IEnumerable<ObjectId> InheritedPermissions
        {
            // Computed on each read by the base class for the DataLinkPermission type.
            get { return GetCurrentPermissions(PermissionTypeID.DataLinkPermission); }
        }

        public bool GetInheritedPermission(Permission permission)
        {
            // A null permission counts as not inherited.
            if (permission == null) return false;
            return GetInheritedPermission(permission.Id);
        }

        public bool GetInheritedPermission(ObjectId permissionId)
        {
            return HasObjectPermission(PermissionTypeID.DataLinkPermission, permissionId);
        }

        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            // The model's Name labels the overview that the base method produces.
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }

        public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }

        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            // Returns a new list on each call, naming the two permission types this object
            // supports: general object permissions and data link permissions.
            return new List<ObjectId>() { PermissionTypeID.ObjectPermission, PermissionTypeID.DataLinkPermission };
        }
        #endregion Object relationships

        #region Export/Import methods

        public void AuditModelUsage()
        {
            // Records usage of this model against its Project, which is resolved from IDProject at
            // call time.
            ApplicationUsageAudit.AuditModelUsage(Project, this);
        }

        public Stream Export(String comment = null)
        {
            return Replication.ExportObject(Metadata, this, comment);
        }
        
        public void Copy(IRepositoryMetadata targetRepository, Project targetProject)
        {
            // Copies under the current name and keeps the ids, by passing a null name and newIds
            // false.
            Replication.CopyObject(Metadata, targetRepository, this, targetProject, null, false);
        }
        
        public void Copy(IRepositoryMetadata targetRepository, Project targetProject, String newName, Boolean newIds)
        {
            Replication.CopyObject(Metadata, targetRepository, this, targetProject, newName, newIds);
        }
        #endregion Export/Import methods

        #region Events

        internal override void ExecuteOnInserted()
        {
            // The initializer is created and run before the base insert handling. It stays on the
            // object until the insert is checked in.
            Initializer = new Objects.Initializer.DataLinkModelInitializer(this);
            Initializer.Initialize();

            base.ExecuteOnInserted();
        }

        internal override void ExecuteOnCheckedin(ObjectStatus oldStatus)
        {
            // Only a check-in that comes from the Inserted status drops the initializer. The base
            // handling runs afterwards in every case.
            if (oldStatus == ObjectStatus.Inserted)
                Initializer = null;

            base.ExecuteOnCheckedin(oldStatus);
        }
        #endregion
    } 
} 
