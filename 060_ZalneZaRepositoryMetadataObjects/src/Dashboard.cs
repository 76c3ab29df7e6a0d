using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;
using V = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Dashboard, data structure and helper methods.
	/// Generated class.
    /// </summary>
    /// <seealso cref="DashboardFolder"/>
    /// <seealso cref="DashboardWidget"/>
    public class Dashboard : DataObjectPermissionsBase
    {
        #region Collection Fields
        /// <summary>
        /// Child collections are created lazily on first access; null means never loaded, and every
        /// method below skips a null collection instead of forcing a load.
        /// </summary>
        private DashboardRolePermissions _collDashboardRolePermissions;
        private DashboardUserPermissions _collDashboardUserPermissions;
        private DashboardWidgets _collDashboardWidgets;
        private DashboardWidgetNetworks _collDashboardWidgetNetworks;
        private DashboardLayouts _collDashboardLayouts;
        #endregion

        #region DataObjectPermissionBase Methods
        /// <summary>
        /// Gets the effective permission for the given <see cref="AuthorizationObject"/>.
        /// </summary>
        /// <param name="userOrGroup">User/Group for which the effective permissions should be retrieved.</param>
        /// <param name="whatIf">When true, all permissions are considered to be inherited. Otherwise, the permissions are taken as is.</param>
        /// <returns>The effective permissions.</returns>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            return GetUserGroupPermissions(PermissionTypeID.ObjectPermission, userOrGroup, whatIf);
        }

        /// <summary>
        /// Gets the effective permission for the user role.
        /// </summary>
        /// <param name="role">Role for which the permission should be returned.</param>
        /// <param name="whatIf">When true, all permissions are considered to be inherited. Otherwise, the permissions are taken as is.</param>
        /// <returns>The effective role permissions.</returns>
        public Permissions GetEffectivePermissions(DashboardCatalogRole role, bool whatIf)
        {
            // A role counts only when its catalog is the same as the catalog of this dashboard's
            // parent folder.
            return GetRolePermissions(PermissionTypeID.ObjectPermission, role, () => role.DashboardCatalog.Id == DashboardParentFolder.DashboardCatalog.Id, whatIf);
        }

        /// <summary>
        /// Gets the current effective user permissions in the context of this object.
        /// The permissions returned can be used to apply changes - the changes are persisted if you call <see cref="DataObjectBase.Update()"/>.
        /// </summary>
        /// <param name="user">User for which the effective permissions should be retrieved.</param>
        /// <seealso cref="DashboardUserPermissions"/>
        public new DashboardUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            // if user is null there is no effective permission for this user -> return null
            if (user == null)
                return null;

            // The permissions returned are a read-only view, filtered to this dashboard and the
            // given user, with no owning parent.
            DashboardUserPermissions retVal = Repository.Factory.CreateDashboardUserPermissions(null, true);

            if (retVal != null)
            {
                // Init takes pairs of filter property and value: the folder-or-dashboard id, then
                // the authorization object id.
                retVal.Init(ObjectDescriptors.DashboardUserPermission.Properties.IDFolderOrDashboard, Id.ToString(), ObjectDescriptors.DashboardUserPermission.Properties.IDAuthorizationObject, user.Id.ToString());
                retVal.IsReadOnly = true;
            }

            return retVal;
        }
        /// <summary>
        /// Indicates if the specified <see cref="Permission"/> is inherited for this object from its parents.
        /// </summary>
        /// <param name="permission"><see cref="Permission"/> that should be checked for being inherited</param>
        /// <returns>True if the <see cref="Permission"/> is inherited, false otherwise.</returns>
        public bool GetInheritedPermission(Permission permission)
        {
            if (permission == null)
            {
                return false;
            }

            return GetInheritedPermission(permission.Id);
        }
        /// <summary>
        /// Indicates if the specified <see cref="Permission"/> is inherited for this object from its parents.
        /// </summary>
        /// <param name="permissionId">Id of a <see cref="Permission"/> that should be checked for being inherited.</param>
        /// <returns>True if the <see cref="Permission"/> is inherited, false otherwise.</returns>
        public bool GetInheritedPermission(ObjectId permissionId)
        {
            return HasObjectPermission(PermissionTypeID.ObjectPermission, permissionId);
        }
        /// <summary>
        /// Gets a collection with all inherited permissions.
        /// </summary>
        public override IEnumerable<ObjectId> InheritedPermissions
        {
            get
            {
                return GetCurrentPermissions(PermissionTypeID.ObjectPermission);
            }
        }

        /// <summary>
        /// Builds the textual effective permissions overview for the given list of users.
        /// </summary>
        /// <remarks>
        /// The overview contains of all permissions with a summary column showing the limit of the permission.
        /// This method is not supported for legacy permission tables (user dashboard, role dashboard).
        /// It throws no exception though and delivers no output.
        /// </remarks>
        /// <param name="authorizationObjects">List of AuthorizationObjects for which the overview should be created.</param>
        /// <returns>Overview like: "Permission (?), User A (1), User B (0) [0]" -->
        /// For a <see cref="Permission"/> with name "Permission" showing:
        /// inheriting status, effective permission for <see cref="User"/> A, effective permission for <see cref="User"/> B and the overall effective permission
        /// restricted by the limit per permission. ending with a new line.</returns>
        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }
        /// <summary>
        /// Returns a list of Permission Ids (<see cref="StringResources"/>) that are Dirty for this object only by inheritance 
        /// (no explicitly defined permissions).
        /// </summary>
        /// <remarks>
        /// User permissions are taken into account
        /// </remarks>
        /// <param name="authorizationObject">User or Group for which the dirty permissions should be checked</param>
        /// <returns></returns>
        public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }
        /// <summary>
        /// Gets a list of permission object types which are valid for the current object.
		/// </summary>
		/// <returns>List of valid object permission types.</returns>
        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            // Dashboards support only object permissions, so this list always holds one entry.
            List<ZalneZa.Common.ObjectId> validPermissionTypes = new List<ZalneZa.Common.ObjectId>();

            validPermissionTypes.Add(PermissionTypeID.ObjectPermission);

            return validPermissionTypes;
        }

        #endregion

        /// <summary>
        /// Hides the parameterless constructor - clients cannot instantiate this object directly.
		/// </summary>
		protected internal Dashboard() { }

        /// <summary>
        /// Identifies the name of the object.
        /// This property is used for notification of bulk children.
        /// </summary>
        public override string IdentificationName
        {
            get { return GetValue<string>(ObjectDescriptors.Dashboard.Properties.Name); }
        }

        #region Overridden Methods
        /// <summary>
        /// Gets the corresponding object type for this <see cref="DataObject"/>.
        /// </summary>
        /// <returns>An instance of an ObjectType that describes this <see cref="DataObject"/>.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Gets the initial capacity of this dataobject's collection.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                // Fixed starting size for the object's data list; changing it affects only
                // allocation, not behaviour.
                return 14;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the naming should be unique
        /// </summary>
        protected override bool MakeNameUnique
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Public Static Valid Property Collection
        /// <summary>
        /// Static list of valid property name for this class.
        /// </summary>
        public static readonly ObjectDescriptorClasses.Dashboard ObjectType = ObjectDescriptors.Dashboard;
        #endregion

        #region Overridden Invalidation Methods

        /// <summary>
        /// Drops the references to the child collections so they are rebuilt lazily on next access,
        /// then invalidates the raw data.
        /// </summary>
        internal override void Cleanup()
        {
            _collDashboardRolePermissions = null;
            _collDashboardUserPermissions = null;
            _collDashboardWidgets = null;
            _collDashboardWidgetNetworks = null;
            _collDashboardLayouts = null;
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collDashboardRolePermissions != null)
            {
                _collDashboardRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collDashboardUserPermissions != null)
            {
                _collDashboardUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collDashboardWidgets != null)
            {
                _collDashboardWidgets.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collDashboardWidgetNetworks != null)
            {
                _collDashboardWidgetNetworks.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collDashboardLayouts != null)
            {
                _collDashboardLayouts.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collDashboardRolePermissions != null)
            {
                _collDashboardRolePermissions.UnloadLazyProperties(true);
            }
            if (_collDashboardUserPermissions != null)
            {
                _collDashboardUserPermissions.UnloadLazyProperties(true);
            }
            if (_collDashboardWidgets != null)
            {
                _collDashboardWidgets.UnloadLazyProperties(true);
            }
            if (_collDashboardWidgetNetworks != null)
            {
                _collDashboardWidgetNetworks.UnloadLazyProperties(true);
            }
            if (_collDashboardLayouts != null)
            {
                _collDashboardLayouts.UnloadLazyProperties(true);
            }
        }

        #endregion

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
			Common.Metadata.ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();

			// Each notification is passed only to the collection of the matching child type, and
			// only if that collection is already loaded; collections not yet loaded read the new
			// child when they are first built.
			if(_collDashboardRolePermissions != null && childObjectType.Equals(V.DashboardRolePermission))
			{
				_collDashboardRolePermissions.OnObjectAdded(notification);
				return;
			}
			if(_collDashboardUserPermissions != null && childObjectType.Equals(V.DashboardUserPermission))
			{
				_collDashboardUserPermissions.OnObjectAdded(notification);
				return;
			}
			if(_collDashboardWidgets != null && childObjectType.Equals(V.DashboardWidget))
			{
				_collDashboardWidgets.OnObjectAdded(notification);
				return;
			}
			if(_collDashboardWidgetNetworks != null && childObjectType.Equals(V.DashboardWidgetNetwork))
			{
				_collDashboardWidgetNetworks.OnObjectAdded(notification);
				return;
			}
			if(_collDashboardLayouts != null && childObjectType.Equals(V.DashboardLayout))
			{
				_collDashboardLayouts.OnObjectAdded(notification);
				return;
			}
        }

        internal override void OnChildObjectsInBulkAdded(Common.Metadata.ObjectDescriptor childObjectType)
        {
			// After a bulk insert, the loaded collection of that type is invalidated, keeping
			// private data, rather than added to item by item.
			if(_collDashboardRolePermissions != null && childObjectType.Equals(V.DashboardRolePermission))
			{
				_collDashboardRolePermissions.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if(_collDashboardUserPermissions != null && childObjectType.Equals(V.DashboardUserPermission))
			{
				_collDashboardUserPermissions.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if(_collDashboardWidgets != null && childObjectType.Equals(V.DashboardWidget))
			{
				_collDashboardWidgets.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if(_collDashboardWidgetNetworks != null && childObjectType.Equals(V.DashboardWidgetNetwork))
			{
				_collDashboardWidgetNetworks.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if(_collDashboardLayouts != null && childObjectType.Equals(V.DashboardLayout))
			{
				_collDashboardLayouts.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
			Common.Metadata.ObjectDescriptor objectType = dataObject.GetObjectType();

			// Without initializeCollection, a child is added only to a collection that is already
			// loaded; the property getter would otherwise create the collection as a side effect.
			if (objectType.Equals(V.DashboardRolePermission))
			{
				return (_collDashboardRolePermissions != null || initializeCollection)
					&& DashboardRolePermissions.Add(dataObject);
			}
			if (objectType.Equals(V.DashboardUserPermission))
			{
				return (_collDashboardUserPermissions != null || initializeCollection)
					&& DashboardUserPermissions.Add(dataObject);
			}
			if (objectType.Equals(V.DashboardWidget))
			{
				return (_collDashboardWidgets != null || initializeCollection)
					&& DashboardWidgets.Add(dataObject);
			}
			if (objectType.Equals(V.DashboardWidgetNetwork))
			{
				return (_collDashboardWidgetNetworks != null || initializeCollection)
					&& DashboardWidgetNetworks.Add(dataObject);
			}
			if (objectType.Equals(V.DashboardLayout))
			{
				return (_collDashboardLayouts != null || initializeCollection)
					&& DashboardLayouts.Add(dataObject);
			}
			return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid dashboard writes nothing and still reports success.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // Own data is written only if this dashboard is checked out or new; its
                    // children are then still updated.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                // Permission collections are always saved with the dashboard; widgets, networks
                // and layouts are saved only in a recursive update.
                if (_collDashboardRolePermissions != null)
                {
                    // The first failing collection stops the update, so collections later in this
                    // order are not written.
                    if (!_collDashboardRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                if (_collDashboardUserPermissions != null)
                {
                    if (!_collDashboardUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                if (recursive)
                {
                    if (_collDashboardWidgets != null)
                    {
                        if (!_collDashboardWidgets.UpdateChilds(recursive, throwException, immediateCheckin))
                        {
                            return false;
                        }
                    }
                    if (_collDashboardWidgetNetworks != null)
                    {
                        if (!_collDashboardWidgetNetworks.UpdateChilds(recursive, throwException, immediateCheckin))
                        {
                            return false;
                        }
                    }
                    if (_collDashboardLayouts != null)
                    {
                        if (!_collDashboardLayouts.UpdateChilds(recursive, throwException, immediateCheckin))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // object is added as new.
            if (parentObject == null)
                return true;

            // Compares against the parent folder id as seen by the given user's raw data, not the
            // current user's value.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardParentFolder))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardParentFolder));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
			if(bulkData.ContainsKey(DashboardRolePermission.ObjectType))
			{
				DashboardRolePermissions.LoadDataFromBulk(bulkData);
			}
			if(bulkData.ContainsKey(DashboardUserPermission.ObjectType))
			{
				DashboardUserPermissions.LoadDataFromBulk(bulkData);
			}
			if(bulkData.ContainsKey(DashboardWidget.ObjectType))
			{
				DashboardWidgets.LoadDataFromBulk(bulkData);
			}
			if(bulkData.ContainsKey(DashboardWidgetNetwork.ObjectType))
			{
				DashboardWidgetNetworks.LoadDataFromBulk(bulkData);
			}
			if(bulkData.ContainsKey(DashboardLayout.ObjectType))
			{
				DashboardLayouts.LoadDataFromBulk(bulkData);
			}
        }

        #region Public Properties of DashboardHistories

        public DashboardHistories History
        {
            get
            {
                // A new history collection is created on every access, never cached.
                return Repository.Factory.CreateDashboardHistories(Repository, this);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the internal id of the parent element for this object (<see cref="DashboardFolder"/>).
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

                SetValue(ObjectType.Properties.IDDashboardParentFolder, value);
                // Moving to another folder must also update the parent links, for the current
                // user.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the parent element for this object .
        /// </summary>
        public DashboardFolder DashboardParentFolder
        {
            get
            {
                return DashboardFolders.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDashboardParentFolder), true);
            }
        }

        /// <summary>
        /// Dashboard Name: Name of the Dashboard.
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

                SetValue(ObjectType.Properties.Name, value);
            }
        }


        /// <summary>
        /// Gets or sets the ID of the ProjectSharedString <see cref="ProjectSharedString"/>.
        /// This property is an automatically generated translation column for field <see cref="ObjectDescriptors.Dashboard.Properties.Name"/>.
        /// </summary>
        public ObjectId NameProjectSharedStringID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDNameProjectSharedString, value);
            }
        }

        /// <summary>
        /// Gets the ProjectSharedString <see cref="ProjectSharedString"/>.
        /// This property returns always the data object in the default language of the repository.
        /// </summary>
        public ProjectSharedString NameProjectSharedString
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString);
                // An unset name translation throws instead of returning null; the description one
                // below does not check.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "NameProjectSharedString");
                }

                return ProjectSharedStrings.GetOrSelect(Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDNameProjectSharedString, value, "NameProjectSharedString");

                SetValue(ObjectType.Properties.IDNameProjectSharedString, value.Id);
            }
        }


        /// <summary>
        /// Gets or sets the ID of the ProjectSharedString <see cref="ProjectSharedString"/>.
        /// This property is an automatically generated translation column for field <see cref="ObjectDescriptors.Dashboard.Properties.Description"/>.
        /// </summary>
        public ObjectId DescProjectSharedStringID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDDescProjectSharedString, value);
            }
        }

        /// <summary>
        /// Gets the ProjectSharedString <see cref="ProjectSharedString"/>.
        /// This property returns always the data object in the default language of the repository.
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

                ObjectId id = (value != null) ? value.Id : null;
                SetValue(ObjectType.Properties.IDDescProjectSharedString, id);
            }
        }

        /// <summary>
        /// Gets or sets the order of the object within its parent container.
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
        /// Gets or sets the Creator <see cref="User"/> of this object.
        /// </summary>
        public string Creator
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Creator);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Creator, value, "Creator");

                SetValue(ObjectType.Properties.Creator, value);
            }
        }

        /// <summary>
        /// Gets or sets the creation time stamp.
        /// </summary>
        public DateTime CreationTime
        {
            get
            {
                return GetValue<DateTime>(ObjectType.Properties.CreationTime);
            }
            set
            {
                ValidatePropertyValue<System.DateTime>(ObjectType.Properties.CreationTime, value, "CreationTime");

                SetValue<System.DateTime>(ObjectType.Properties.CreationTime, value);
            }
        }

        /// <summary>
        /// Gets or sets the last modification time stamp.
        /// </summary>
        public DateTime LastModifiedTime
        {
            get
            {
                return GetValue<DateTime>(ObjectType.Properties.LastModifiedTime);
            }
            set
            {
                ValidatePropertyValue<System.DateTime>(ObjectType.Properties.LastModifiedTime, value, "LastModifiedTime");

                SetValue<System.DateTime>(ObjectType.Properties.LastModifiedTime, value);
            }
        }

        /// <summary>
        /// Gets or sets the last modifier <see cref="User"/> of this object.
        /// </summary>
        public string LastModifier
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.LastModifier);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.LastModifier, value, "LastModifier");

                SetValue(ObjectType.Properties.LastModifier, value);
            }
        }

        /// <summary>
        /// Gets if automatic network detection should be used or that dashboard should be switched to static mode.
        /// </summary>
        public bool NetworkAutoDetection
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.NetworkAutoDetection);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.NetworkAutoDetection, value, "NetworkAutoDetection");

                SetValue<bool>(ObjectType.Properties.NetworkAutoDetection, value);
            }
        }


        /// <summary>
        /// Gets or sets the id to which current object is assigned. <see cref="ProjectContent"/>.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }

        /// <summary>
        /// Gets or sets the parent element for this object.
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

                ObjectId id = (value != null) ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        /// <summary>
        /// Gets or sets the state of the current object.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");

                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets state whether current object is protected.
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

        /// <summary>
        /// A new setting is built on each access from ProjectContent, its state and the protection
        /// flag.
        /// </summary>
        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
        }

        #endregion


        #region Public Collection Properties

        /// <summary>
        /// Gets a collection of <see cref="DashboardRolePermissions"/>.
        /// </summary>
        public DashboardRolePermissions DashboardRolePermissions
        {
            get
            {
                return EnsureInitialized(ref _collDashboardRolePermissions,
                    () =>
                    {
                        DashboardRolePermissions collection = null;
                        // A dashboard without an Id yields no collection, so the getter can return
                        // null.
                        if (Id != null)
                        {
                            collection = Repository.Factory.CreateDashboardRolePermissions(this, false);
                            collection.IsPartiallyLoaded = IsPartiallyLoaded;

                            // The filter value is the Id in upper case; the same form is used for
                            // each child collection below.
                            collection.Init(ObjectDescriptors.DashboardRolePermission.Properties.IDFolderOrDashboard, Id.ToString().ToUpper());
                        }
                        return collection;
                    });
            }
        }
        /// <summary>
        /// Gets a collection of <see cref="DashboardUserPermissions"/>.
        /// </summary>
        public DashboardUserPermissions DashboardUserPermissions
        {
            get
            {
                return EnsureInitialized(ref _collDashboardUserPermissions,
                    () =>
                    {
                        DashboardUserPermissions collection = null;
                        if (Id != null)
                        {
                            collection = Repository.Factory.CreateDashboardUserPermissions(this, false);
                            collection.IsPartiallyLoaded = IsPartiallyLoaded;

                            collection.Init(ObjectDescriptors.DashboardUserPermission.Properties.IDFolderOrDashboard, Id.ToString().ToUpper());
                        }
                        return collection;
                    });
            }
        }
        /// <summary>
        /// Gets a collection of <see cref="DashboardWidgets"/>.
        /// </summary>
        public DashboardWidgets DashboardWidgets
        {
            get
            {
                return EnsureInitialized(ref _collDashboardWidgets,
                    () =>
                    {
                        DashboardWidgets collection = null;
                        if (Id != null)
                        {
                            collection = Repository.Factory.CreateDashboardWidgets(this, false);
                            collection.IsPartiallyLoaded = IsPartiallyLoaded;

                            collection.Init(ObjectDescriptors.DashboardWidget.Properties.IDDashboard, Id.ToString().ToUpper());
                        }
                        return collection;
                    });
            }
        }
        /// <summary>
        /// Gets a collection of <see cref="DashboardWidgetNetworks"/>.
        /// </summary>
        public DashboardWidgetNetworks DashboardWidgetNetworks
        {
            get
            {
                return EnsureInitialized(ref _collDashboardWidgetNetworks,
                    () =>
                    {
                        DashboardWidgetNetworks collection = null;
                        if (Id != null)
                        {
                            collection = Repository.Factory.CreateDashboardWidgetNetworks(this, false);
                            collection.IsPartiallyLoaded = IsPartiallyLoaded;

                            collection.Init(ObjectDescriptors.DashboardWidgetNetwork.Properties.IDDashboard, Id.ToString().ToUpper());
                        }
                        return collection;
                    });
            }
        }
        /// <summary>
        /// Gets a collection of <see cref="DashboardLayouts"/>.
        /// </summary>
        public DashboardLayouts DashboardLayouts
        {
            get
            {
                return EnsureInitialized(ref _collDashboardLayouts,
                    () =>
                    {
                        DashboardLayouts collection = null;
                        if (Id != null)
                        {
                            collection = Repository.Factory.CreateDashboardLayouts(this, false);
                            collection.IsPartiallyLoaded = IsPartiallyLoaded;

                            collection.Init(ObjectDescriptors.DashboardLayout.Properties.IDDashboard, Id.ToString().ToUpper());
                        }
                        return collection;
                    });
            }
        }
        #endregion

        /// <summary>
        /// Values are set by index in the data list; properties not set here, such as the parent
        /// folder id, keep whatever the list already holds.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
			data[ObjectDescriptors.Dashboard.Properties.Name.Index] = String.Empty;
			data[ObjectDescriptors.Dashboard.Properties.ChildOrder.Index] = 0.0;
			data[ObjectDescriptors.Dashboard.Properties.Creator.Index] = String.Empty;
			// Creation and modification times are local time, taken separately, so the two can
			// differ by a tick.
			data[ObjectDescriptors.Dashboard.Properties.CreationTime.Index] = DateTime.Now;
			data[ObjectDescriptors.Dashboard.Properties.LastModifiedTime.Index] = DateTime.Now;
			data[ObjectDescriptors.Dashboard.Properties.NetworkAutoDetection.Index] = false;
			data[ObjectDescriptors.Dashboard.Properties.ProjectContentState.Index] = 0;
			data[ObjectDescriptors.Dashboard.Properties.IsProjectContentProtected.Index] = false;
        }
    }
}
