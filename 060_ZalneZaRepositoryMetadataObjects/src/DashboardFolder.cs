using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Hierarchy node of where reports have been published in order to group them.
    /// </summary>
    public class DashboardFolder : DataObjectPermissionsBase
    {
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.DashboardFolder ObjectType = ObjectDescriptors.DashboardFolder;
        
        DashboardFolderRolePermissions _collDashboardFolderRolePermissions;
        DashboardFolderUserPermissions _collDashboardFolderUserPermissions;
        Dashboards _collDashboards;
        DashboardFolders _collDashboardFolders;

        #region Authorization (override)
        /// <summary>
        /// Gets the effective permissions for the specified user or role.
        /// </summary>
        /// <param name="userOrGroup">The user or group to check.</param>
        /// <param name="whatIf">True if the effective 'What If' permissions should be returned.</param>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            // Only object permissions are evaluated, the one type listed in GetPermissionTypes.
            return GetUserGroupPermissions(PermissionTypeID.ObjectPermission, userOrGroup, whatIf);
        }

        /// <summary>
        /// Gets the effective permissions for the specified role.
        /// </summary>
        /// <param name="role">The <see cref="DashboardCatalogRole" /> to check.</param>
        /// <param name="whatIf">True if the effective 'What If' permissions should be returned.</param>
        public Permissions GetEffectivePermissions(DashboardCatalogRole role, bool whatIf)
        {
            // The lambda limits the role check to roles of the same catalog as this folder.
            return GetRolePermissions(PermissionTypeID.ObjectPermission, role, () => role.DashboardCatalog.Id == DashboardCatalog.Id, whatIf);
        }


        /// <summary>
        /// Gets the user permissions.
        /// </summary>
        /// <param name="user">The user.</param>
        public DashboardFolderUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            // A null user yields null instead of an exception.
            if (user == null)
            {
                return null;
            }

            // The permissions are read for this folder and the given user only. They are created
            // without an owner and marked read-only, so they cannot be used to change permissions.
            var dashboardFolderUserPermissions = Repository.Factory.CreateDashboardFolderUserPermissions(null, true);
            if (dashboardFolderUserPermissions != null)
            {
                dashboardFolderUserPermissions.Init(ObjectDescriptors.DashboardFolderUserPermission.Properties.IDFolderOrDashboard, Id.ToString(), ObjectDescriptors.DashboardFolderUserPermission.Properties.IDAuthorizationObject, user.Id.ToString());
                dashboardFolderUserPermissions.IsReadOnly = true;
            }

            return dashboardFolderUserPermissions;
        }


        /// <summary>
        /// Gets the inherited permission of the passed permission.
        /// </summary>
        /// <param name="permission">The permission.</param>
        public bool GetInheritedPermission(Permission permission)
        {
            if (permission == null)
            {
                return false;
            }
            return GetInheritedPermission(permission.Id);
        }

        /// <summary>
        /// Gets the inherited permission of the passed permission.
        /// </summary>
        /// <param name="permissionId">The permission id.</param>
        public bool GetInheritedPermission(ObjectId permissionId)
        {
            return HasObjectPermission(PermissionTypeID.ObjectPermission, permissionId);
        }

        /// <summary>
        /// Gets the object ids of the inherited object permissions.
        /// </summary>
        public override IEnumerable<ObjectId> InheritedPermissions
        {
            get { return GetCurrentPermissions(PermissionTypeID.ObjectPermission); }
        }

        /// <summary>
        /// Creates overview of the effective permission for the specified User / Group.
        /// </summary>
        /// <param name="authorizationObjects">The authorization objects.</param>
        /// <returns></returns>
        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            // The folder name is used as the label in the overview.
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }

        /// <summary>
        /// Gets the inherited permissions overview.
        /// </summary>
        /// <returns></returns>
        public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }

        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            // Folders carry a single permission type.
            return new List<ObjectId>() { PermissionTypeID.ObjectPermission };
        }
        #endregion
        /// <summary>
        /// Gets / sets the parent folder part of this dashboard folder.
        /// The parent folder must belong to the same repository as this dashboard folder.
        /// </summary>
        public DashboardFolder DashboardParentFolder
        {
            get
            {
                ObjectId idDashboardParentFolder = GetValue<ObjectId>(ObjectType.Properties.IDDashboardParentFolder);
                // Returns the parent folder found by GetOrSelect for the stored parent id.
                return DashboardFolders.GetOrSelect(Repository, idDashboardParentFolder, true);
            }
            set
            {
                if (value != null)
                {
                    // Repositories are compared by reference. A folder from another repository
                    // instance is rejected even if that instance has the same registration.
                    if (Object.ReferenceEquals(Repository, value.Repository))
                    {
                        IDDashboardParentFolder = value.Id;
                    }
                    else
                    {
                        throw new InconsistentMemberPropertyException(GetType(), InconsistentMemberPropertyException.Property.Root, ObjectType, Repository.Registration.Id, value.Repository.Registration.Id);
                    }
                }
                else
                {
                    // A folder cannot be moved to the root through this property, because null is
                    // rejected here. Setting IDDashboardParentFolder goes through the same
                    // parent-changed handling.
                    throw new ArgumentNullException("DashboardParentFolder");
                }
            }
        }
        #region Constructors
        internal protected DashboardFolder(){} 
        #endregion

        #region DataObject: Infrastructure

        
        /// <summary>
        /// Gets the name to identify this dashboard folder.
        /// </summary>
        /// <value>The name to identify this dashboard folder.</value>
        public override string IdentificationName
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }
        
        /// <summary>
        /// Gets the object type of this dashboard folder.
        /// </summary>
        /// <returns>The object type of this dashboard folder.</returns>
        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Returns true if objects of this type need to be forced to use unique names.
        /// </summary>
        protected override bool MakeNameUnique
            {
               // Folder names are forced to be unique.
               get { return true; }
            }
            
        /// <summary>
        /// Empty all collections and lazy loaded properties of this object/collection of objects to save memory.
        /// </summary>
        internal override void Cleanup()
        {
            // Dropping the references frees memory. The next access to a collection creates it
            // again lazily, and invalidating the raw data forces a reload.
            _collDashboardFolderRolePermissions = null;
            _collDashboardFolderUserPermissions = null;
            _collDashboards = null;
            _collDashboardFolders = null;
            RawData.Invalidate();
        }
        
        /// <summary>
        /// Invalidates contained collection objects of this dashboard folder.
        /// </summary>
        /// <param name="recursive">True, if nested collections should be invalidated.</param>
        /// <param name="keepPrivateData">True, if private data should not be deleted.</param>
        /// <param name="invalidationType">The type of invalidation.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Only collections that are already loaded are invalidated. Unloaded ones hold nothing
            // to discard.
            if (_collDashboardFolderRolePermissions != null)
            {
                _collDashboardFolderRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collDashboardFolderUserPermissions != null)
            {
                _collDashboardFolderUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collDashboards != null)
            {
                _collDashboards.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collDashboardFolders != null)
            {
                _collDashboardFolders.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            return; 
        }

        /// <summary>
        /// Free unchanged lazy properties of child objects which will be performed only during UpdateMemberData() and free the objects.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Unchanged lazy data is freed only in collections that are already loaded.
            if (_collDashboardFolderRolePermissions != null)
            {
                _collDashboardFolderRolePermissions.UnloadLazyProperties(true);
            }
            if (_collDashboardFolderUserPermissions != null)
            {
                _collDashboardFolderUserPermissions.UnloadLazyProperties(true);
            }
            if (_collDashboards != null)
            {
                _collDashboards.UnloadLazyProperties(true);
            }
            if (_collDashboardFolders != null)
            {
                _collDashboardFolders.UnloadLazyProperties(true);
            }
            return; 
        }
        
        #endregion
        
        #region Member data & update
        #region Object data notification

        /// <summary>
        /// Handle child object added if collection is loaded.
        /// </summary>
        /// <param name="notification">Notification which triggered this call.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
            // A notification for a collection that is not loaded is ignored, because that
            // collection will read current data when it is first accessed. A child type that
            // matches none of the branches is also ignored.
            if (_collDashboardFolderRolePermissions != null && childObjectType.Equals(ObjectDescriptors.DashboardFolderRolePermission))
            {
                _collDashboardFolderRolePermissions.OnObjectAdded(notification);
                return;
            }
            if (_collDashboardFolderUserPermissions != null && childObjectType.Equals(ObjectDescriptors.DashboardFolderUserPermission))
            {
                _collDashboardFolderUserPermissions.OnObjectAdded(notification);
                return;
            }
            if (_collDashboards != null && childObjectType.Equals(ObjectDescriptors.Dashboard))
            {
                _collDashboards.OnObjectAdded(notification);
                return;
            }
            if (_collDashboardFolders != null && childObjectType.Equals(ObjectDescriptors.DashboardFolder))
            {
                _collDashboardFolders.OnObjectAdded(notification);
                return;
            }
        }

        /// <summary>
        /// Handles the insertion of multiple objects in a child collections.
        /// </summary>
        /// <param name="childObjectType">The type of the child objects that were inserted in bulk.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // After a bulk insert, the loaded collection is invalidated instead of adding each
            // object. The invalidation is not recursive and keeps private data, and the next
            // access reads the new rows.
            if (_collDashboardFolderRolePermissions != null && childObjectType.Equals(ObjectDescriptors.DashboardFolderRolePermission))
            {
                _collDashboardFolderRolePermissions.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collDashboardFolderUserPermissions != null && childObjectType.Equals(ObjectDescriptors.DashboardFolderUserPermission))
            {
                _collDashboardFolderUserPermissions.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collDashboards != null && childObjectType.Equals(ObjectDescriptors.Dashboard))
            {
                _collDashboards.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collDashboardFolders != null && childObjectType.Equals(ObjectDescriptors.DashboardFolder))
            {
                _collDashboardFolders.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
        }

        /// <summary>
        /// Adds a child object to this object. If the collection is loaded or initialization is allowed, the object is added to the collection directly.
        /// Otherwise, the object is added during the next call of EnsureInitialized().
        /// </summary>
        /// <param name="dataObject">Child object which should be added.</param>
        /// <param name="initializeCollection">If true, collection is initialized within this call. Otherwise, the object will be added when the collection is loaded.</param>
        /// <returns>True if the object is added to loaded collection, false otherwise.</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objType = dataObject.GetObjectType();
            if (objType.Equals(ObjectDescriptors.DashboardFolderRolePermission))
            {
                // Role permission children follow the same rule as the three branches below. When
                // the collection is not loaded and initializeCollection is false, the
                // short-circuit never reads the property, so the collection is not created or
                // loaded here. The method then returns false, and the object shows up once the
                // collection is loaded later.
                return (_collDashboardFolderRolePermissions != null || initializeCollection) && DashboardFolderRolePermissions.Add(dataObject);
            }
            if (objType.Equals(ObjectDescriptors.DashboardFolderUserPermission))
            {
                return (_collDashboardFolderUserPermissions != null || initializeCollection) && DashboardFolderUserPermissions.Add(dataObject);
            }
            if (objType.Equals(ObjectDescriptors.Dashboard))
            {
                return (_collDashboards != null || initializeCollection) && Dashboards.Add(dataObject);
            }
            if (objType.Equals(ObjectDescriptors.DashboardFolder))
            {
                return (_collDashboardFolders != null || initializeCollection) && DashboardFolders.Add(dataObject);
            }
            return false;
        }

        /// <summary>
        /// Recursively updates this objects and its referenced objects.
        /// </summary>
        /// <param name="recursive">If true, parents and collections will be updated; otherwise only this/these object/s will be updated.</param>
        /// <param name="throwException">If true, an exception will be thrown on update failure; otherwise it returns false.</param>
        /// <param name="immediateCheckin">If true, objects concerning LifeCycle Services will be checked in immediately.</param>
        /// <returns>True if update was successful, false otherwise.</returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid folder writes nothing, not even its children, and still reports success.
            if (IsValid)
            {
                
                // Only a checked-out or new folder writes its own data. An unchanged folder skips
                // that step but still goes on to update its loaded child collections.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            
                // Normal objects may only update data
                if (_collDashboardFolderRolePermissions != null && !_collDashboardFolderRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }
                if (_collDashboardFolderUserPermissions != null && !_collDashboardFolderUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }
                // Dashboards and subfolders are separate objects in the hierarchy, so they are
                // updated only on a recursive update.
                if (recursive)
                {
                    if (_collDashboards != null && !_collDashboards.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                    if (_collDashboardFolders != null && !_collDashboardFolders.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
        #region Object data update

        /// <summary>
        /// Determines whether the passed object is the parent of this object for the passed user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="parentObject">The parent object, to figure out which parent the passed user follows.</param>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                // A null parent object always counts as a match.
                return true;
            }
            // A folder counts as a child of its parent folder. It also counts as a child of the
            // catalog when ExtraCollectionFilter holds for the parent-folder property, which is
            // how a folder can be listed directly under the catalog.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardParentFolder))
            {
                return true;
            }
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardCatalog) &&
                ExtraCollectionFilter(user, ObjectType.Properties.IDDashboardParentFolder))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Called when a property is changed that is a reference column to the parent object of this object. This ensures then the cached collection
        /// for this object will be updated (moved).
        /// </summary>
        /// <param name="user">The user.</param>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The folder must be moved in both cached collections that can hold it. The catalog
            // collection is updated only when the same filter used in IsMyParent applies, so the
            // two methods stay in step.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardParentFolder));
            if (ExtraCollectionFilter(user, ObjectType.Properties.IDDashboardParentFolder))
            {
                ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardCatalog));
            }
        }


        /// <summary>
        /// Loads object data from a bulk dictionary.
        /// </summary>
        /// <param name="bulkData">The bulk data.</param>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Each child collection loads only when its type is present in the bulk data. Reading
            // the property here creates the collection if it is missing.
            if (bulkData.ContainsKey(DashboardFolderRolePermission.ObjectType))
            {
                DashboardFolderRolePermissions.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(DashboardFolderUserPermission.ObjectType))
            {
                DashboardFolderUserPermissions.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(Dashboard.ObjectType))
            {
                Dashboards.LoadDataFromBulk(bulkData);
            }
            // Subfolders have this class's own object type, so the check uses ObjectType rather
            // than a child type.
            if (bulkData.ContainsKey(ObjectType))
            {
                DashboardFolders.LoadDataFromBulk(bulkData);
            }
            return;
        }
        #endregion
        #endregion
        
        #region Logical child references
        /// <summary>
        /// Gets the history of this dashboard folder. F.i. you can check who created this object.
        /// </summary>
        public DashboardFolderHistories History
        {
            // A new history collection is created on every access.
            get
            { return Repository.Factory.CreateDashboardFolderHistories(Repository, this); }
        }
        #endregion

        #region DataProperties
        /// <summary>
        /// Gets / sets the value of the 'IDDashboardParentFolder' property.
        /// </summary>
        public ObjectId IDDashboardParentFolder
        {
            get
            { 
                return GetValue<ObjectId>(ObjectType.Properties.IDDashboardParentFolder);
            }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDDashboardParentFolder, value, "IDDashboardParentFolder");
                SetValue<ObjectId>(ObjectType.Properties.IDDashboardParentFolder, value);
                // Changing the parent id moves this folder between the cached parent collections.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets / sets the value of the 'IDDashboardCatalog' property.
        /// </summary>
        public ObjectId IDDashboardCatalog
        {
            get
            { 
                return GetValue<ObjectId>(ObjectType.Properties.IDDashboardCatalog);
            }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDDashboardCatalog, value, "IDDashboardCatalog");
                SetValue<ObjectId>(ObjectType.Properties.IDDashboardCatalog, value);
                // A change of catalog also counts as a parent change, because a folder can be
                // listed under its catalog.
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Gets the 'DashboardCatalog' object for the selected 'IDDashboardCatalog' property.
        /// </summary>
        public DashboardCatalog DashboardCatalog
        {
            get
            { 
                return DashboardCatalogs.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDashboardCatalog), true);
            }
        }

        /// <summary>
        /// Gets / sets the value of the 'Name' property.
        /// </summary>
        public string Name
        {
            get
            { 
                return GetValue<string>(ObjectType.Properties.Name);
            }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets / sets the value of the 'IDNameProjectSharedString' property.
        /// </summary>
        public ObjectId NameProjectSharedStringID
        {
            get
            { 
                return GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString);
            }

           internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString, value);
            }
        }

        /// <summary>
        /// Gets the <see cref="ProjectSharedString"/> object which is stored in 'IDNameProjectSharedString'.
        /// </summary>
        public ProjectSharedString NameProjectSharedString
        {
            get
            { 
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString);
                // The name shared string is mandatory, and an empty id throws. The description
                // shared string below has no such check and may be null.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "NameProjectSharedString");
                }
                return ProjectSharedStrings.GetOrSelect(Repository, id, true);
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDNameProjectSharedString, value, "NameProjectSharedString");
                SetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString, value.Id);
            }
        }

        /// <summary>
        /// Gets / sets the value of the 'IDDescProjectSharedString' property.
        /// </summary>
        public ObjectId DescProjectSharedStringID
        {
            get
            { 
                return GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString);
            }

           internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ProjectSharedString"/> object which is stored in 'IDDescProjectSharedString'.
        /// </summary>
        public ProjectSharedString DescProjectSharedString
        {
            get
            { 
                return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString), true);
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDescProjectSharedString, value, "DescProjectSharedString");
                // A null value clears the description reference.
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString, id);
            }
        }

        /// <summary>
        /// Gets / sets the value of the 'ChildOrder' property.
        /// </summary>
        public double ChildOrder
        {
            get
            { 
                return GetValue<double>(ObjectType.Properties.ChildOrder);
            }

            set
            {
                ValidatePropertyValue<double>(ObjectType.Properties.ChildOrder, value, "ChildOrder");
                SetValue<double>(ObjectType.Properties.ChildOrder, value);
            }
        }

        /// <summary>
        /// Gets / sets the value of the 'IDProjectContent' property.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get
            { 
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }

           internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ProjectContent"/> object which is stored in 'IDProjectContent'.
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            { 
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null value clears the project content reference.
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, id);
            }
        }

        /// <summary>
        /// Gets / sets the value of the 'ProjectContentState' property.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            { 
                // The state is stored as an int and cast back without any range check here.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }

            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Gets / sets the value of the 'IsProjectContentProtected' property.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            { 
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }

            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        internal override ContentObjectSetting ContentSetting
        {
            // Returns a new snapshot of the content-package settings on each call, so later
            // property changes do not change a snapshot already taken.
            get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
        }

        #endregion

        #region Logical child properties
        /// <summary>
        /// Returns a collection of associated <see cref="DashboardFolderRolePermissions"/> for this object.
        /// Creates collection if not yet initialized.
        /// </summary>
        public DashboardFolderRolePermissions DashboardFolderRolePermissions
        {
            get
            {
                return EnsureInitialized<DashboardFolderRolePermissions>(ref _collDashboardFolderRolePermissions, () =>
                {
                    DashboardFolderRolePermissions collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateDashboardFolderRolePermissions(this, false);
                        // The child collection inherits this folder's partial-load state.
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        
                        // The filter value is the upper-cased string form of Id. When Id is null,
                        // no collection is created and the property returns null.
                        collection.Init(DashboardFolderRolePermission.ObjectType.Properties.IDFolderOrDashboard, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// Returns a collection of associated <see cref="DashboardFolderUserPermissions"/> for this object.
        /// Creates collection if not yet initialized.
        /// </summary>
        public DashboardFolderUserPermissions DashboardFolderUserPermissions
        {
            get
            {
                return EnsureInitialized<DashboardFolderUserPermissions>(ref _collDashboardFolderUserPermissions, () =>
                {
                    DashboardFolderUserPermissions collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateDashboardFolderUserPermissions(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        
                        collection.Init(DashboardFolderUserPermission.ObjectType.Properties.IDFolderOrDashboard, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// Returns a collection of associated <see cref="Dashboards"/> for this object.
        /// Creates collection if not yet initialized.
        /// </summary>
        public Dashboards Dashboards
        {
            get
            {
                return EnsureInitialized<Dashboards>(ref _collDashboards, () =>
                {
                    Dashboards collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateDashboards(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        
                        collection.Init(Dashboard.ObjectType.Properties.IDDashboardParentFolder, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// Returns a collection of associated <see cref="DashboardFolders"/> for this object.
        /// Creates collection if not yet initialized.
        /// </summary>
        public DashboardFolders DashboardFolders
        {
            get
            {
                return EnsureInitialized<DashboardFolders>(ref _collDashboardFolders, () =>
                {
                    DashboardFolders collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateDashboardFolders(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        
                        // Subfolders are selected through their own parent-folder property,
                        // filtered by this folder's Id.
                        collection.Init(ObjectType.Properties.IDDashboardParentFolder, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }
        #endregion

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // New folders start with an empty name, a child order of 0, state 0 and no protection.
            data[ObjectType.Properties.Name.Index] = String.Empty;
            data[ObjectType.Properties.ChildOrder.Index] = 0.0;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        } 
    }
}
