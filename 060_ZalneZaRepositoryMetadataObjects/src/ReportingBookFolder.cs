using System;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>   A board folder inside the repository. </summary>
    public class ReportingBookFolder : DataObjectPermissionsBase
    {
        #region Fields
        private ReportingBooks _collReportingBooks;
        private ReportingBookFolders _collReportingBookFolders;
        private ReportingBookFolderRolePermissions _collReportingBookFolderRolePermissions;
        private ReportingBookFolderUserPermissions _collReportingBookFolderUserPermissions;
        private ReportingBookFolderUserSettings _collReportingBookFolderUserSettings;
        private ReportingBookFolderRoleSettings _collReportingBookFolderRoleSettings;
        #endregion

        #region Methods
        /// <summary>   Gets the calculate effective permissions.  The calculated permissions depend on the extra parameters. </summary>
        /// <param name="userOrGroup">  The userOrGroup. </param>
        /// <param name="whatIf">       true to what if. </param>
        /// <returns>   The calculate effective permissions. </returns>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            return GetUserGroupPermissions(PermissionTypeID.ObjectPermission, userOrGroup, whatIf);
        }

        /// <summary>   Gets the calculate effective permissions.  The calculated permissions depend on the extra parameters. </summary>
        /// <param name="role">     The role. </param>
        /// <param name="whatIf">   true to what if. </param>
        /// <returns>   The calculate effective permissions. </returns>
        public Permissions GetEffectivePermissions(ReportingRole role, bool whatIf)
        {
            // The extra check limits role permissions to roles of the same reporting as this
            // folder.
            return GetRolePermissions(PermissionTypeID.ObjectPermission, role, () => role.Reporting.Id == Reporting.Id, whatIf);
        }

        /// <summary>   Gets a user's permissions on this object. </summary>
        /// <param name="user"> The user. </param>
        /// <returns>   null if the given user object is null. </returns>
        public ReportingBookFolderUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            // A null user gives null, not an empty collection.
            if (user == null)
            {
                return null;
            }

            // The collection is built without a parent object and with the second flag set, unlike
            // the child collections below which pass this folder and false.
            var userPermissions = Repository.Factory.CreateReportingBookFolderUserPermissions(null, true);

            if (userPermissions != null)
            {
                // Both ids are filtered in upper case, matching the upper-case ids used to
                // initialise the child collections.
                userPermissions.Init(ReportingBookFolderUserPermission.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper(), ReportingBookFolderUserPermission.ObjectType.Properties.IDAuthorizationObject, user.Id.ToString().ToUpper());
                // The result is a read-only view; edits go through
                // ReportingBookFolderUserPermissions.
                userPermissions.IsReadOnly = true;
            }
            return userPermissions;
        }

        /// <summary>   Calculated if a permission was inherited from a parent or ancester. </summary>
        /// <param name="permission">   The permission. </param>
        /// <returns>   true if inherited permission, false if not. </returns>
        public bool GetInheritedPermission(Permission permission)
        {
            // A null permission counts as not inherited.
            if (permission == null)
            {
                return false;
            }

            return GetInheritedPermission(permission.Id);
        }

        /// <summary>   Calculated if a permission type was inherited. </summary>
        /// <param name="permissionId"> Identifier for the permission. </param>
        /// <returns>   true if inherited permission, false if not. </returns>
        public bool GetInheritedPermission(ObjectId permissionId)
        {
            // Only the object permission type is checked, the one type listed by
            // GetPermissionTypes.
            return HasObjectPermission(PermissionTypeID.ObjectPermission, permissionId);
        }

        /// <summary>   Gets all permission identifiers that are activated directly or inherited on this report book folder. </summary>
        /// <value> The inherited permissions. </value>
        public override System.Collections.Generic.IEnumerable<ObjectId> InheritedPermissions
        {
            get
            {
                return GetCurrentPermissions(PermissionTypeID.ObjectPermission);
            }
        }

        /// <summary>   Gets an overview of the effective permissions of the given authorization objects on this object. </summary>
        /// <param name="authorizationObjects"> The authorization objects. </param>
        /// <returns>   The effective permissions overview. </returns>
        public string GetEffectivePermissionsOverview(System.Collections.Generic.List<AuthorizationObject> authorizationObjects)
        {
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }

        /// <summary>   Gets designated membership permission overview for the authorization object. </summary>
        /// <param name="authorizationObject">  The user or group. </param>
        /// <returns>   The inherited permissions overview. </returns>
        public System.Collections.Generic.List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }

        internal override System.Collections.Generic.IEnumerable<ObjectId> GetPermissionTypes()
        {
            // This folder knows only one permission type; every permission query in this class
            // uses it.
            return new System.Collections.Generic.List<ObjectId>
                {
                    PermissionTypeID.ObjectPermission
                };
        }
        #endregion

        #region High-level properties
        /// <summary>   Gets/sets the identifier of the parent board folder (0 if the board folder has no parent). </summary>
        /// <value> The reporting parent book folder. </value>
        public ReportingBookFolder ReportingParentBookFolder
        {
            get
            {
                ObjectId referencedObjectId = GetValue<ObjectId>(ObjectType.Properties.IDReportingParentBookFolder);
                // A null stored id is passed on to GetOrSelect as it stands.
                return ReportingBookFolders.GetOrSelect(Repository, referencedObjectId, true);
            }
            set
            {
                if (value != null)
                {
                    // A parent from another repository is refused; only a folder from the same
                    // repository may become the parent, since the link is stored by id alone.
                    if (ReferenceEquals(Repository, value.Repository))
                    {
                        // Going through IDReportingParentBookFolder validates the id and moves
                        // this folder between child collections.
                        IDReportingParentBookFolder = value.Id;
                    }
                    else
                    {
                        throw new InconsistentMemberPropertyException(GetType(), InconsistentMemberPropertyException.Property.Root, ObjectType, Repository.Registration.Id, value.Repository.Registration.Id);
                    }
                }
                else
                {
                    // Clearing the parent writes null straight to the raw data, so
                    // ValidatePropertyValue is not run for this case; the parent change is still applied.
                    SetValue<ObjectId>(ObjectType.Properties.IDReportingParentBookFolder, null);
                    OnObjectParentChanged(CurrentUser);
                }
            }
        }
        #endregion

        #region Data object overrides
        /// <summary>   Constructor. </summary>
        protected internal ReportingBookFolder()
        {
        }

        /// <summary>   Gets the name that identifies this particular object instance. </summary>
        /// <value> The identification name. </value>
        public override string IdentificationName
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

        /// <summary>   Gets the object type. </summary>
        /// <returns>   ReportingBookFolder. </returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>   Gets the size of the raw data array. </summary>
        internal override int InitialCapacity
        {
            get
            {
                // Raw data holds 12 slots for this type; InitializeDefaultValues writes by
                // property index into this array.
                return 12;
            }
        }

        /// <summary>   Gets a value indicating whether the name is made unique. </summary>
        /// <value> true if make name unique, false if not. </value>
        protected override bool MakeNameUnique
        {
            get
            {
                // Names are made unique when saved.
                return true;
            }
        }

        /// <summary>   Cleanups this object. </summary>
        internal override void Cleanup()
        {
            // Child collections are dropped, not invalidated, so the next access to each rebuilds
            // it through EnsureInitialized.
            _collReportingBooks = null;
            _collReportingBookFolders = null;
            _collReportingBookFolderRolePermissions = null;
            _collReportingBookFolderUserPermissions = null;
            _collReportingBookFolderUserSettings = null;
            _collReportingBookFolderRoleSettings = null;

            // The raw data is invalidated after the collections are dropped.
            RawData.Invalidate();
        }   

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Collections never loaded are skipped; they read fresh data when first used.
            if (_collReportingBooks != null)
            {
                _collReportingBooks.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingBookFolders != null)
            {
                _collReportingBookFolders.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingBookFolderRolePermissions != null)
            {
                _collReportingBookFolderRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingBookFolderUserPermissions != null)
            {
                _collReportingBookFolderUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingBookFolderUserSettings != null)
            {
                _collReportingBookFolderUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingBookFolderRoleSettings != null)
            {
                _collReportingBookFolderRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collReportingBooks != null)
            {
                _collReportingBooks.UnloadLazyProperties(true);
            }

            if (_collReportingBookFolders != null)
            {
                _collReportingBookFolders.UnloadLazyProperties(true);
            }

            if (_collReportingBookFolderRolePermissions != null)
            {
                _collReportingBookFolderRolePermissions.UnloadLazyProperties(true);
            }

            if (_collReportingBookFolderUserPermissions != null)
            {
                _collReportingBookFolderUserPermissions.UnloadLazyProperties(true);
            }

            if (_collReportingBookFolderUserSettings != null)
            {
                _collReportingBookFolderUserSettings.UnloadLazyProperties(true);
            }

            if (_collReportingBookFolderRoleSettings != null)
            {
                _collReportingBookFolderRoleSettings.UnloadLazyProperties(true);
            }
        }

        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // The notification is passed to the one collection of the matching type; a type with
            // no loaded collection is ignored.
            ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();
            if (_collReportingBooks != null && objectType.Equals(ReportingBook.ObjectType))
            {
                _collReportingBooks.OnObjectAdded(notification);
                return;
            }

            if (_collReportingBookFolders != null && objectType.Equals(ReportingBookFolder.ObjectType))
            {
                _collReportingBookFolders.OnObjectAdded(notification);
                return;
            }

            if (_collReportingBookFolderRolePermissions != null && objectType.Equals(ReportingBookFolderRolePermission.ObjectType))
            {
                _collReportingBookFolderRolePermissions.OnObjectAdded(notification);
                return;
            }

            if (_collReportingBookFolderUserPermissions != null && objectType.Equals(ReportingBookFolderUserPermission.ObjectType))
            {
                _collReportingBookFolderUserPermissions.OnObjectAdded(notification);
                return;
            }

            if (_collReportingBookFolderUserSettings != null && objectType.Equals(ReportingBookFolderUserSetting.ObjectType))
            {
                _collReportingBookFolderUserSettings.OnObjectAdded(notification);
                return;
            }

            if (_collReportingBookFolderRoleSettings != null && objectType.Equals(ReportingBookFolderRoleSetting.ObjectType))
            {
                _collReportingBookFolderRoleSettings.OnObjectAdded(notification);
                return;
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // After a bulk add only the matching loaded collection is invalidated, without
            // recursing and keeping private data, so it reloads on next use.
            if (_collReportingBooks != null && childObjectType.Equals(ReportingBook.ObjectType))
            {
                _collReportingBooks.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingBookFolders != null && childObjectType.Equals(ReportingBookFolder.ObjectType))
            {
                _collReportingBookFolders.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingBookFolderRolePermissions != null && childObjectType.Equals(ReportingBookFolderRolePermission.ObjectType))
            {
                _collReportingBookFolderRolePermissions.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingBookFolderUserPermissions != null && childObjectType.Equals(ReportingBookFolderUserPermission.ObjectType))
            {
                _collReportingBookFolderUserPermissions.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingBookFolderUserSettings != null && childObjectType.Equals(ReportingBookFolderUserSetting.ObjectType))
            {
                _collReportingBookFolderUserSettings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingBookFolderRoleSettings != null && childObjectType.Equals(ReportingBookFolderRoleSetting.ObjectType))
            {
                _collReportingBookFolderRoleSettings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();
            if (objectType.Equals(ReportingBook.ObjectType))
            {
                // With initializeCollection false an unloaded collection is left alone and false
                // is returned; with true the property getter loads it before the add.
                return (_collReportingBooks != null || initializeCollection) && ReportingBooks.Add(dataObject);
            }

            if (objectType.Equals(ReportingBookFolder.ObjectType))
            {
                return (_collReportingBookFolders != null || initializeCollection) && ReportingBookFolders.Add(dataObject);
            }

            if (objectType.Equals(ReportingBookFolderRolePermission.ObjectType))
            {
                return (_collReportingBookFolderRolePermissions != null || initializeCollection) && ReportingBookFolderRolePermissions.Add(dataObject);
            }

            if (objectType.Equals(ReportingBookFolderUserPermission.ObjectType))
            {
                return (_collReportingBookFolderUserPermissions != null || initializeCollection) && ReportingBookFolderUserPermissions.Add(dataObject);
            }

            if (objectType.Equals(ReportingBookFolderUserSetting.ObjectType))
            {
                return (_collReportingBookFolderUserSettings != null || initializeCollection) && ReportingBookFolderUserSettings.Add(dataObject);
            }

            if (objectType.Equals(ReportingBookFolderRoleSetting.ObjectType))
            {
                return (_collReportingBookFolderRoleSettings != null || initializeCollection) && ReportingBookFolderRoleSettings.Add(dataObject);
            }

            // Objects of any other type are never children of a folder.
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid folder saves nothing and still reports true.
            if (IsValid)
            {
                // Only a checked-out or new folder writes its own data; a folder that is neither
                // still goes on to save its loaded child collections.
                if (IsCheckedout || IsNew)
                {
                    // A failed own-data write returns false before any child is saved, so children
                    // are never written under a folder whose update failed.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                // Books and subfolders are saved only when recursive is true; a non-recursive
                // update writes this folder and its permission rows but leaves children as they
                // are.
                if (recursive && _collReportingBooks != null && !_collReportingBooks.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }

                if (recursive && _collReportingBookFolders != null && !_collReportingBookFolders.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }

                // Role and user permissions are saved even when recursive is false, unlike books,
                // subfolders and settings, so permission edits are written with the folder itself.
                if (_collReportingBookFolderRolePermissions != null && !_collReportingBookFolderRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }

                if (_collReportingBookFolderUserPermissions != null && !_collReportingBookFolderUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }

                if (recursive && _collReportingBookFolderUserSettings != null && !_collReportingBookFolderUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }

                if (recursive && _collReportingBookFolderRoleSettings != null && !_collReportingBookFolderRoleSettings.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }
            }

            return true;
        }

        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent matches any folder, so unfiltered collections take every folder.
            if (parentObject == null)
            {
                return true;
            }

            // A folder is listed under its parent folder when the stored parent id matches.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingParentBookFolder))
            {
                return true;
            }

            // A folder with no parent folder belongs directly to its reporting; the reporting
            // counts as parent only when the parent folder id is null, so a nested folder never
            // shows at the reporting's top level.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting))
            {
                if (ExtraCollectionFilter(user, ObjectType.Properties.IDReportingParentBookFolder, ZalneZa.Repository.Common.Metadata.Selection.NullCompareLogic.IsNull))
                {
                    return true;
                }
            }

            return false;
        }

        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
        {
            // The old and new parent collections are told first through the parent folder id; the
            // reporting id is applied as a parent too only when that id is null, the same rule as
            // in IsMyParent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingParentBookFolder));
            if (ExtraCollectionFilter(user, ObjectType.Properties.IDReportingParentBookFolder, ZalneZa.Repository.Common.Metadata.Selection.NullCompareLogic.IsNull))
            {
                ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting));
            }
        }

        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
            // Each collection is loaded only when the bulk data holds its type; reading the
            // property creates the collection first.
            if (bulkData.ContainsKey(ReportingBook.ObjectType))
            {
                ReportingBooks.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingBookFolder.ObjectType))
            {
                ReportingBookFolders.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingBookFolderRolePermission.ObjectType))
            {
                ReportingBookFolderRolePermissions.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingBookFolderUserPermission.ObjectType))
            {
                ReportingBookFolderUserPermissions.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingBookFolderUserSetting.ObjectType))
            {
                ReportingBookFolderUserSettings.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingBookFolderRoleSetting.ObjectType))
            {
                ReportingBookFolderRoleSettings.LoadDataFromBulk(bulkData);
            }

        }
        #endregion

        #region Read/write properties
        /// <summary>   Gets the history. </summary>
        /// <value> The history. </value>
        public ReportingBookFolderHistories History
        {
            get
            {
                // A new history collection is made on every read.
                return Repository.Factory.CreateReportingBookFolderHistories(Repository, this);
            }
        }

        /// <summary>   Gets/sets the identifier of the parent board folder (0 if the board folder has no parent). </summary>
        /// <value> The identifier of the reporting parent book folder. </value>
        public ObjectId IDReportingParentBookFolder
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDReportingParentBookFolder);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDReportingParentBookFolder, value, "IDReportingParentBookFolder");
                SetValue<ObjectId>(ObjectType.Properties.IDReportingParentBookFolder, value);
                // Changing the parent id moves this folder between child collections right away,
                // using the current user's view of the raw data.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>   Gets/sets the identifier of the reporting to which the board folder is assigned. </summary>
        /// <value> The identifier of the reporting. </value>
        public ObjectId IDReporting
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDReporting);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDReporting, value, "IDReporting");
                SetValue<ObjectId>(ObjectType.Properties.IDReporting, value);
                // Changing the reporting id can move a top-level folder to another reporting's
                // collection, so the parent change is applied here as well.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>   Gets the reporting to which the board folder is assigned. </summary>
        /// <value> The reporting. </value>
        public Reporting Reporting
        {
            get
            {
                return Reportings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDReporting), true);
            }
        }

        /// <summary>   Gets/sets the identifier of the project name shared string. </summary>
        /// <value> The project name shared string identifier. </value>
        public ObjectId ProjectNameSharedStringID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString, value);
            }
        }

        /// <summary>   Gets/sets the ProjectSharedString that project name shared string. </summary>
        /// <value> The project name shared string. </value>
        public ProjectSharedString ProjectNameSharedString
        {
            get
            {
                return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectNameSharedString, value, "ProjectNameSharedString");
                // A null object stores a null id, removing the link.
                ObjectId value2 = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString, value2);
            }
        }

        /// <summary>   Gets/sets a description of the ReportingBookFolder board folder. </summary>
        /// <value> The board folder description. </value>
        public string Description
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Description);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>   Gets/sets the ReportingBookFolder order of this reporting folder (as child element). </summary>
        /// <value> The child's order. </value>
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

        /// <summary>   Gets/sets the ReportingBookFolder type of this folder. typeEnum Type of the report book folder enum. </summary>
        /// <value> The type of the reporting book folder. </value>
        public EReportingBookFolderType ReportingBookFolderTypeEnum
        {
            get
            {
                // No type id gives Unknown rather than an exception.
                ObjectId typeId = GetValue<ObjectId>(ObjectType.Properties.IDReportingBookFolderType);
                if (typeId != null)
                {
                    return ExtenderEReportingBookFolderType.Convert(typeId);
                }

                return EReportingBookFolderType.Unknown;
            }
            set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDReportingBookFolderType, ExtenderEReportingBookFolderType.Id(value));
                // Setting the type can make a new instance of a more specific class;
                // RecreatedInstance holds it, or this object when no new type is needed.
                RecreatedInstance = RecreateInstance();
            }
        }

        /// <summary>   Gets/sets the identifier of the ReportingBookFolder type of this folder. </summary>
        /// <value> Identifier for the type of report book folder. </value>
        public ObjectId ReportingBookFolderTypeID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDReportingBookFolderType);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDReportingBookFolderType, value);
            }
        }

        /// <summary>   Gets/sets the ReportingBookFolderType object that represents the ReportingBookFolder type of this folder. </summary>
        /// <value> The type of the reporting book folder. </value>
        public ReportingBookFolderType ReportingBookFolderType
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDReportingBookFolderType);
                // Unlike ReportingBookFolderTypeEnum, this getter throws when no type is set.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingBookFolderType");
                }

                return ReportingBookFolderTypes.GetOrSelect(Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDReportingBookFolderType, value, "ReportingBookFolderType");
                // The value is used without a null check, so the validation on the line before
                // must refuse null.
                SetValue<ObjectId>(ObjectType.Properties.IDReportingBookFolderType, value.Id);
                RecreatedInstance = RecreateInstance();
            }
        }

        /// <summary>   Gets/sets the name of the ReportingBookFolder board folder. </summary>
        /// <value> The name. </value>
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

        /// <summary>   Gets/sets the identifier of the project desc shared string. </summary>
        /// <value> The identifier of the project desc shared string. </value>
        public ObjectId ProjectDescSharedStringID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString, value);
            }
        }

        /// <summary>   Gets/sets the ProjectSharedString that project description shared string. </summary>
        /// <value> The project desc shared string. </value>
        public ProjectSharedString ProjectDescSharedString
        {
            get
            {
                return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectDescSharedString, value, "ProjectDescSharedString");
                ObjectId value2 = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString, value2);
            }
        }

        /// <summary>   Gets/sets the identifier of the project content. </summary>
        /// <value> The project content identifier. </value>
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

        /// <summary>   Gets/sets the ProjectContent that project content. </summary>
        /// <value> The project content. </value>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                ObjectId value2 = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value2);
            }
        }

        /// <summary>   Gets/sets the overriding project content state (None, Undefinded = 0). </summary>
        /// <value> State of the project content. </value>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The stored integer is cast without a range check; 0 stands for None or
                // undefined.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>   Gets/sets a value indicating whether the overriding project content projecting is protected by a password. </summary>
        /// <value> true if this ReportingBookFolder is project content protected, false if not. </value>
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

        /// <summary>   Gets the content setting. </summary>
        /// <value> The content setting. </value>
        internal override ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // A new setting object is built on every read from the three current content
                // values.
                return new ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        #endregion

        #region Upgrade to subclasses
        /// <summary>   Gets/sets the instance recreated by ensure correct type, or null if this instance is the correct type. </summary>
        /// <value> The recreated instance. </value>
        protected ReportingBookFolder RecreatedInstance { get; private set; }

        /// <summary>   Recreate instance. </summary>
        /// <exception cref="InvalidMemberException">   Thrown when an invalid member error condition occurs. </exception>
        /// <returns>   ReportingBookFolder. </returns>
        protected ReportingBookFolder RecreateInstance()
        {
            // An invalid object returns its earlier replacement if it was already recreated;
            // otherwise it may not be used.
            if (!IsValid)
            {
                if (RawData.CheckStatus(RawDataStatus.Recreated, false))
                {
                    return RecreatedInstance;
                }
                else
                {
                    throw new InvalidMemberException(GetType(), GetObjectType(), Id);
                }
            }

            // In a service context, or when the type does not decide the class, this object stays
            // as it is.
            if (!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService)
            {
                return this;
            }

            // The replacement is made by the factory from the same id and the current type id.
            return RecreateInstance(() => Repository.Factory.CreateReportingBookFolder(Id, ReportingBookFolderTypeID));
        }
        #endregion

        #region Related objects
        /// <summary>   Gets the reporting books for ReportingParentBookFolder. </summary>
        /// <value> The reporting books. </value>
        public ReportingBooks ReportingBooks
        {
            get
            {
                return EnsureInitialized(ref _collReportingBooks, () =>
                {
                    ReportingBooks result = null;
                    // With no id yet the collection stays null, so a new unsaved folder has no
                    // child collections.
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBooks(this, false);
                        // Child collections take the partial-load state of this folder.
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Child books are filtered by their parent-folder id in upper case.
                        result.Init(ReportingBook.ObjectType.Properties.IDReportingParentBookFolder, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        /// <summary>   Gets the reporting book folders for ReportingParentBookFolder. </summary>
        /// <value> The reporting book folders. </value>
        public ReportingBookFolders ReportingBookFolders
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookFolders, () =>
                {
                    ReportingBookFolders result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookFolders(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Subfolders use this type's own parent property, since they are folders
                        // too.
                        result.Init(ObjectType.Properties.IDReportingParentBookFolder, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        /// <summary>   Gets the reporting book folder role permissions for FolderReport. </summary>
        /// <value> The reporting book folder role permissions. </value>
        public ReportingBookFolderRolePermissions ReportingBookFolderRolePermissions
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookFolderRolePermissions, () =>
                {
                    ReportingBookFolderRolePermissions result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookFolderRolePermissions(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(ReportingBookFolderRolePermission.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        /// <summary>   Gets the reporting book folder user permissions for FolderReport. </summary>
        /// <value> The reporting book folder user permissions. </value>
        public ReportingBookFolderUserPermissions ReportingBookFolderUserPermissions
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookFolderUserPermissions, () =>
                {
                    ReportingBookFolderUserPermissions result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookFolderUserPermissions(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(ReportingBookFolderUserPermission.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        /// <summary>   Gets the reporting book folder user settings for FolderReport. </summary>
        /// <value> The reporting book folder user settings. </value>
        public ReportingBookFolderUserSettings ReportingBookFolderUserSettings
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookFolderUserSettings, () =>
                {
                    ReportingBookFolderUserSettings result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookFolderUserSettings(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(ReportingBookFolderUserSetting.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        /// <summary>   Gets the reporting book folder role settings for FolderReport. </summary>
        /// <value> The reporting book folder role settings. </value>
        public ReportingBookFolderRoleSettings ReportingBookFolderRoleSettings
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookFolderRoleSettings, () =>
                {
                    ReportingBookFolderRoleSettings result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookFolderRoleSettings(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(ReportingBookFolderRoleSetting.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        #endregion

        #region Defaults
        /// <summary>   Initializes the default values with the given data. </summary>
        /// <param name="data">  Data to be initialized. </param>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Defaults cover only order, content state and protection; the other slots keep what
            // the array already holds.
            data[ObjectType.Properties.ChildOrder.Index] = 0.0;
            // 0 is the None or undefined content state.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
        #endregion

        #region Static properties and methods
        /// <summary>   Represents the type of the object as a value type. </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBookFolder ObjectType = ObjectDescriptors.ReportingBookFolder;
        #endregion
    }
}
