using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Service.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Audit;

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Represents a permission assigned to a <see cref="ProjectRole"/> at the project level.
    /// </summary>
    public class ProjectRolePermission : DataObjectBase, IPermissionRoleAudit {
        #region Lazy Collection Members

        /// <summary>
        /// Backing field for the lazily created child collection; it stays null until
        /// ProjectRoleRegisterredRolePermissions is first read or a child is added with collection
        /// initialization requested.
        /// </summary>
        private ProjectRegisterredRolePermissions _collRegisterredRolePermissions;

        #endregion

        #region Constructors

        protected internal ProjectRolePermission()
        { 
        }
 
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Returns the object type.
        /// </summary>
        /// <returns>The object type descriptor.</returns>
        public override ObjectDescriptor GetObjectType() {
            return ObjectType;
        }
        
        /// <summary>
        /// Returns initial capacity used in creating of value arrays for data objects.
        /// </summary>
        internal override int InitialCapacity {
            get {
                return 6;
            }
        }

        /// <summary>
        /// Cleans up object references.
        /// </summary>
        internal override void Cleanup() {
            // Drops the child collection so the next access rebuilds it from the repository
            // instead of reusing stale entries.
            _collRegisterredRolePermissions = null;
 
            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidates already initialized collections.
        /// </summary>
        /// <param name="recursive">When set to true it will invalidate the loaded data recursively.</param>
        /// <param name="keepPrivateData">If set to true then the object's private data is kept regardless of its state.</param>
        /// <param name="invalidationType">Type of the invalidation.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
            // A collection that was never loaded has nothing cached, so it is skipped rather than
            // created just to be invalidated.
            if (_collRegisterredRolePermissions != null)
                _collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
        }
        
        /// <summary>
        /// Frees child unchanged lazy properties.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties() {
            // Only an already loaded collection can hold lazy properties to release; reading the
            // public property here would load it instead.
            if (_collRegisterredRolePermissions != null) { 
                _collRegisterredRolePermissions.UnloadLazyProperties(true);
            }
        }
        
        /// <summary>
        /// Called when a child object is added.
        /// </summary>
        /// <param name="notification">The notification containing data about insertion.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
            // The notification carries the child type in a packet, so it is unwrapped before
            // comparing descriptors.
            ObjectDescriptor dataObjectType = notification.ObjectTypePacket.Unwrap();
            // Notifications for other child types, or arriving before the collection is loaded,
            // are ignored; an unloaded collection picks the new child up when it is first read.
            if (_collRegisterredRolePermissions != null && dataObjectType.Equals(ObjectDescriptors.ProjectRegisterredRolePermission)) { 
                _collRegisterredRolePermissions.OnObjectAdded(notification);
            }
            
        }

        /// <summary>
        /// Called when objects are inserted in bulk as children of this object.
        /// </summary>
        /// <param name="childObjectType">Child object type.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
            // Bulk inserts carry no per-object data, so the loaded collection is invalidated
            // (non-recursive, private data kept) and reloads on next access.
            if (_collRegisterredRolePermissions != null && childObjectType.Equals(ObjectDescriptors.ProjectRegisterredRolePermission)) { 
                _collRegisterredRolePermissions.Invalidate(false, true, InvalidationType.Normal);
            }
            
        }

        /// <summary>
        /// Adds the specified child object to the object hierarchy.
        /// </summary>
        /// <param name="dataObject">The child object to be added to the hierarchy.</param>
        /// <param name="initializeCollection">When set to true, the object's collection will be initialized if not already.</param>
        /// <returns>Returns true if the child has been added.</returns>
        internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection) {
            ObjectDescriptor dataObjectType = dataObject.GetObjectType();
            if (dataObjectType.Equals(ObjectDescriptors.ProjectRegisterredRolePermission)) {
                // Without initializeCollection an unloaded collection is left alone and false is
                // returned, so callers can tell the child was not attached.
                if (_collRegisterredRolePermissions != null || initializeCollection) { 
                    // Going through the public property creates the collection on demand when
                    // initializeCollection is true.
                    return ProjectRoleRegisterredRolePermissions.Add(dataObject);
                }
            }

            return false;
        }
        
        
        /// <summary>
        /// Performs the update.
        /// </summary>
        /// <param name="recursive">Specifies whether to include children into operation.</param>
        /// <param name="throwException">if set to <c>true</c> then exception will be thrown in case of data validation error.</param>
        /// <param name="immediateCheckin">if set to <c>true</c> then bulk updated data will be immediately checked in.</param>
        /// <returns>Returns a boolean indicating success or failure.</returns>
        internal override Boolean PerformUpdate(Boolean recursive, Boolean throwException, Boolean immediateCheckin) {
            if (IsValid) {
                if (IsCheckedout || IsNew) { 
                    // The object's own data is saved before its children; a failed save stops the
                    // update and the children are not touched.
                    if (!UpdateData(throwException, immediateCheckin)) return false; //Note: cannot use IsNew in case of create unique name conflict attempt
                }
                
                // Children are only updated if their collection was loaded, since an unloaded
                // collection holds no pending changes.
                if (_collRegisterredRolePermissions != null && !_collRegisterredRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
            }
            
            return true;
        }

        /// <summary>
        /// Determines whether specified object is my parent by data.
        /// </summary>
        /// <param name="user">An instance of <see cref="UserDescriptor"/> representing the current user identity.</param>
        /// <param name="parentObject">The parent object.</param>
        /// <returns>Returns true, if the specified parent is parent by data.</returns>
        internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            // A null parent is treated as matching, so callers without a parent context never
            // reject the object.
            if (parentObject == null) {
                return true;
            }

            
            // Parenthood is decided by the stored role id read for the given user, not by an
            // object reference.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
                return true;

            return false;
        }

        /// <summary>
        /// Called when a values of a property that refers to a parent object has changed.
        /// </summary>
        /// <param name="user">An instance of <see cref="UserDescriptor"/> representing the current user identity.</param>
        internal override void OnObjectParentChanged(UserDescriptor user) {
            // Uses the role id as visible to the given user, which may differ from the current
            // user's view.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }
        
        /// <summary>
        /// Loads data from preloaded dictionary of bulk child objects.
        /// </summary>
        /// <param name="bulkData">Preloaded object data.</param>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
            
            // The child collection is only created when the preloaded data actually contains this
            // child type, avoiding an empty load.
            if (bulkData.ContainsKey(ProjectRegisterredRolePermission.ObjectType))
                ProjectRoleRegisterredRolePermissions.LoadDataFromBulk(bulkData);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// A new history collection is created on every read; callers that need it repeatedly
        /// should keep the reference.
        /// </summary>
        public ProjectRolePermissionHistories History { 
            get {
                return Repository.Factory.CreateProjectRolePermissionHistories(Repository, this);
            }
        }
        /// <summary>
        /// Gets the identifier of the parent object (<see cref="ProjectRole"/>).
        /// </summary>
        public ObjectId ProjectRoleID { 
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDRole);
            }
            internal set {
                SetValue<ObjectId>(ObjectType.Properties.IDRole, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the parent object (<see cref="ProjectRole"/>).
        /// </summary>
        public ProjectRole ProjectRole { 
            get {
				// Reads the id first so an unset role fails with a descriptive exception instead
				// of a failed lookup.
				var cachedValue = GetValue<ObjectId>(ObjectType.Properties.IDRole);
                if (ObjectId.IsNullOrEmpty(cachedValue)) {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "ProjectRole");
                }
                return ProjectRoles.GetOrSelect(Repository, cachedValue, true);
            }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole"); 
                
                // The setter dereferences value.Id, so a null role is only prevented if the
                // validation above rejects it.
                SetValue<ObjectId>(ObjectType.Properties.IDRole, value.Id);
                
                // Changing the role changes the parent, so the hierarchy is realigned immediately
                // after the id is written.
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Returns the object reference to the underlying <see cref="Permission"/>.
        /// </summary>
        public ObjectId PermissionID { 
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDPermission);
            }
            internal set {
                SetValue<ObjectId>(ObjectType.Properties.IDPermission, value);
            }
        }
        
        /// <summary>
        /// Returns the underlying <see cref="Permission"/>.
        /// </summary>
        public Permission Permission { 
            get {
				var cachedValue = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                if (ObjectId.IsNullOrEmpty(cachedValue)) {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "Permission");
                }
                return Permissions.GetOrSelect(Repository, cachedValue, true);
            }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission"); 
                
                // Permission is not a parent, so no parent-change handling follows unlike the
                // ProjectRole setter.
                SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id);
                
            }
        }
        /// <summary>
        /// Gets the foreign key of the parent <see cref="Objects.ProjectContent"/> object which owns this instance.
        /// </summary>
        public ObjectId ProjectContentID { 
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
            }
        }
    
        /// <summary>
        /// Gets or sets the project content the current object belongs to.
        /// </summary>
        public ProjectContent ProjectContent { 
            get {
                // Unlike ProjectRole and Permission there is no empty-id check here; the lookup
                // receives whatever id is stored, including null.
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent"); 
                // A null content is allowed and stored as a null id, detaching the object from any
                // project content.
                var projectContentID = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, projectContentID);
            }
        }

        /// <summary>
        /// Gets or sets the value of state for the current object. 
        /// </summary>
        public ProjectContentState ProjectContentState {
            get {
                return (ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState); 
            }   	
            set {
                ValidatePropertyValue<Int32>(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState"); 
                SetValue<Int32>(ObjectType.Properties.ProjectContentState, (Int32)value); 
            }         
        }
        
        /// <summary>
        /// Gets or sets the value which indicates whether the current object is protected from any changes. 
        /// </summary>
        public Boolean IsProjectContentProtected {
            get {
                return GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected); 
            }   	
            set {
                ValidatePropertyValue<Boolean>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected"); 
                SetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected, value); 
            }         
        }
        
        /// <summary>
        /// Gets the local content settings.
        /// </summary>
        /// <value>The local content settings.</value>
        internal override ContentObjectSetting ContentSetting { 
            get {
                // Built fresh on each read from the three content properties, so it always
                // reflects their current values.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }
        

        /// <summary>
        /// Gets a collection of <see cref="ProjectRegisterredRolePermission"/> objects.
        /// </summary>
        public ProjectRegisterredRolePermissions ProjectRoleRegisterredRolePermissions { 
            get {
                return EnsureInitialized<ProjectRegisterredRolePermissions>(ref _collRegisterredRolePermissions, 
                    delegate {
                        ProjectRegisterredRolePermissions projectRoleRegisterredRolePermissions = null;
                        // With no id yet there is nothing to filter children by, so null is
                        // returned for an unsaved object.
                        if (this.Id != null) {
                            projectRoleRegisterredRolePermissions = Repository.Factory.CreateProjectRegisterredRolePermissions(this, false);
                            projectRoleRegisterredRolePermissions.IsPartiallyLoaded = this.IsPartiallyLoaded;
                            // Children are selected by matching their IDRolePerm to this object's
                            // id in upper-case text form.
                            projectRoleRegisterredRolePermissions.Init(ProjectRegisterredRolePermission.ObjectType.Properties.IDRolePerm, this.Id.ToString().ToUpper());
                        }
                        return projectRoleRegisterredRolePermissions; 
                    }
                ); 
            }
        }
        
        #endregion
        
        #region Protected Methods
        /// <summary>
        /// Initializes default values array for the object usually by setting them or leaving null.
        /// </summary>
        /// <param name="data">The array of raw values storage.</param>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data) {
            
            // New objects start with content state 0 and unprotected, so both values are defined
            // before any save.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
        
        #endregion
        #region Static Data
        /// <summary>
        /// Stores static object descriptor for the current type.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectRolePermission ObjectType = ObjectDescriptors.ProjectRolePermission;
        #endregion 

        #region IPermissionRoleAudit Members

        string IPermissionRoleAudit.PermissionName {
            get { return Permission.Name; }
        }

        IRoleAudit IPermissionRoleAudit.Role {
            get { return ProjectRole; }
        }

        AuditSecurityLevel IPermissionRoleAudit.SecurityLevel {
            get { return AuditSecurityLevel.Project; }
        }

        string IPermissionRoleAudit.SecurityContext {
            // Navigates role then project; throws if either reference cannot be resolved.
            get { return ProjectRole.Project.Name; }
        }

        Project IPermissionRoleAudit.Project {
            get { return ProjectRole.Project; }
        }

        bool IPermissionRoleAudit.CheckPermissionChanged(out string previousName) {
            ObjectId oldValue;
            // Looks up the name of the previous permission so the audit can record both old and
            // new values.
            if (RawData.CheckValueChanged<ObjectId>(ObjectType.Properties.IDPermission, out oldValue)) {
                previousName = Permissions.GetOrSelect(Repository, oldValue, true).Name;
                return true;
            }

            previousName = null;
            return false;
        }

        bool IPermissionRoleAudit.CheckRoleChanged(out IRoleAudit previousRole) {
            ObjectId oldValue;
            // Resolves the role that held this permission before the change, for audit of role
            // moves.
            if (RawData.CheckValueChanged<ObjectId>(ObjectType.Properties.IDRole, out oldValue)) {
                previousRole = ProjectRoles.GetOrSelect(Repository, oldValue, true);
                return true;
            }

            previousRole = null;
            return false;
        }

        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult) {
            // The audit runs before the base check-in, while the changed values and their previous
            // values are still available to compare.
            AuditNonSoa(new PermissionToRoleAuditor(this, Repository));

            base.ApplyCheckin(user, databaseResult);
        }

        #endregion IPermissionRoleAudit Members
    }
}
