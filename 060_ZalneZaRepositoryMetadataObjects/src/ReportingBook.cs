/*
 * Represents one reporting book record as an object with typed properties, permission queries and
 * seven child collections. Each scalar or reference property reads and writes its value through
 * GetValue and SetValue, keyed by the static ObjectType descriptor. Each child collection is
 * created lazily on first access, with a filter on this book's upper-cased Id. Update,
 * invalidation, cleanup, bulk load and child notification hooks are overrides that the base class
 * calls. They walk only the collections that already exist, except bulk load, which creates them.
 * Changing the book type rebuilds the instance through RecreateInstance, so that the object
 * matches the new subtype.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This is entity derived from metadata object instance of ReportingBook type.
    /// </summary>
    public class ReportingBook : DataObjectPermissionsBase
    {
        #region Collection Properties.
        
        /// <summary>
        /// Backing fields for the lazily built child collections, filled on first use of the
        /// matching property through EnsureInitialized. A null field means the collection was never
        /// touched or was dropped by Cleanup, and every hook below treats null as "nothing to do".
        /// </summary>
        private ReportingBookReports _collReportingBookReports;
        private ReportingBookReportActions _collReportingBookReportActions;
        private ReportingBookRolePermissions _collReportingBookRolePermissions;
        private ReportingBookUserPermissions _collReportingBookUserPermissions;
        private ReportingBookRoleSettings _collReportingBookRoleSettings;
        private ReportingBookUserSettings _collReportingBookUserSettings;
        private ReportingSchedules _collReportingSchedules;
        
        #endregion
        #region Get Security methods.

        /// <summary>
        /// Returns effective permissions for item for the given user or group.
        /// </summary>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            // Users and groups need no extra check here; the role overload below adds a condition
            // that limits which roles apply.
            return GetUserGroupPermissions(PermissionTypeID.ObjectPermission, userOrGroup, whatIf);
        }

        /// <summary>
        /// Returns effective permissions for item for the given role.
        /// </summary>
        public Permissions GetEffectivePermissions(ReportingRole role, bool whatIf)
        {
            // The lambda is passed as a deferred condition rather than evaluated here. It holds
            // when the role's Reporting has the same Id as the Reporting of the parent folder, so
            // roles from another reporting do not contribute. Evaluating it resolves
            // ReportingParentBookFolder, which may load the folder.
            return GetRolePermissions(PermissionTypeID.ObjectPermission, role, () => role.Reporting.Id == ReportingParentBookFolder.Reporting.Id, whatIf);
        }

        /// <summary>
        /// Returns user permissions for item or null if no user is given.
        /// </summary>
        public ReportingBookUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            // With no user there is nothing to filter on, so callers must handle a null result.
            if (user == null) return null;
            // The collection is created with a null parent and the second argument true, unlike
            // the child collection property further down, which passes this and false. It is built
            // as a standalone, filtered view rather than as this book's owned child collection.
            var result = Repository.Factory.CreateReportingBookUserPermissions(null, true);
            if (result != null)
            {
                // Two filter pairs narrow the rows to this book and this user. Both IDs are
                // rendered as upper-case strings, the same form every filter in this class uses.
                result.Init(
                    ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserPermission.Properties.IDFolderReport, Id.ToString().ToUpper(),
                    ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserPermission.Properties.IDAuthorizationObject, user.Id.ToString().ToUpper());
                // The returned view is marked read-only so callers cannot add or change permission
                // rows through it.
                result.IsReadOnly = true;
            }
            return result;
        }

        /// <summary>
        /// Returns true if permission is inherited from parent and false if permisssion is explicitly set to ReportingBook.
        /// </summary>
        public bool GetInheritedPermission(Permission permission)
        {
            // A null permission is reported as not inherited instead of throwing.
            if (permission == null) return false;
            return GetInheritedPermission(permission.Id);
        }

        /// <summary>
        /// Returns true if permission with given id is inherited from parent and false if permisssion is explicitly set to ReportingBook.
        /// </summary>
        /// <param name="permissionId"></param>
        /// <returns></returns>
        public bool GetInheritedPermission(ObjectId permissionId)
        {
            // The only permission type this class supports is ObjectPermission, so every
            // permission query here is made under that type.
            return HasObjectPermission(PermissionTypeID.ObjectPermission, permissionId);
        }

        /// <summary>
        /// Returns collection of IDs of currently allowed role and useradditional permissions on target object.
        /// </summary>
        /// <returns>IDs of permissions that are granted directly to role or to user or passed by its memberships.</returns>
        public override IEnumerable<ObjectId> InheritedPermissions
        {
            // The list is computed on each read, not cached, so it reflects the current role and
            // user state.
            get { return GetCurrentPermissions(PermissionTypeID.ObjectPermission); }

        }

        /// <summary>
        /// Returns user permissions and groups there passed by overview for item or null if requested user have no permissions.
        /// </summary>
        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            // The book's current Name is passed as the label used in the overview text.
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }

        /// <summary>
        /// Returns effective permissions for item for the given user or group.
        /// </summary>
        public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            // As with the effective overview, Name is the label passed to the base implementation.
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }

        /// <summary>
        /// Returns list of security permission types supported by this object type.
        /// </summary>
        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            // A new single-item list is returned on each call. If another permission type is added
            // here, the queries above would also need to pick it.
            return new List<ObjectId>
                {
                    PermissionTypeID.ObjectPermission
                };
        }

        #endregion
        /// <summary>
        /// Returns list of dependent schedule IDs of current ReportingBookID
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ObjectId> GetDependentScheduleIDs()
        {
            // The data layer looks these up by this book's Id. Only the schedule descriptor is
            // queried, so other kinds of dependents are not included.
            return Repository.Data.GetDependentObjectIds(ObjectType, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule,this.Id);
        }
        #region Constructors
        /// <summary>
        /// Instances are meant to come from the repository factory, as RecreateInstance does below,
        /// not from outside code.
        /// </summary>
        protected internal ReportingBook()
        {
        }
        #endregion
        #region Properties.
        public override string IdentificationName
        {
            // Reads the same stored Name value as the Name property.
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 19; }
        }

        internal override int InitialLazyCapacity
        {
            get { return 3; }
        }

        /// <summary>
        /// True asks the base class to keep this book's name unique when it is stored.
        /// </summary>
        protected override bool MakeNameUnique
        {
            get { return true; }
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Dropping the references makes the next property access build fresh collections.
        /// RawData.Invalidate then discards this object's own cached values, so both levels are
        /// reloaded.
        /// </summary>
        internal override void Cleanup()
        {
            _collReportingBookReports = null;
            _collReportingBookReportActions = null;
            _collReportingBookRolePermissions = null;
            _collReportingBookUserPermissions = null;
            _collReportingBookRoleSettings = null;
            _collReportingBookUserSettings = null;
            _collReportingSchedules = null;
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Only collections that already exist are invalidated; a null field has nothing
            // cached. The flags are passed through unchanged to each collection.
            if (_collReportingBookReports != null) _collReportingBookReports.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collReportingBookReportActions != null) _collReportingBookReportActions.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collReportingBookRolePermissions != null) _collReportingBookRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collReportingBookUserPermissions != null) _collReportingBookUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collReportingBookRoleSettings != null) _collReportingBookRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collReportingBookUserSettings != null) _collReportingBookUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collReportingSchedules != null) _collReportingSchedules.Invalidate(recursive, keepPrivateData, invalidationType);
        }
        #endregion
        #region InvalidateChildLazyPropeties
        
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Unloads lazily loaded data in each existing child collection. The true argument
            // matches the method name, which frees only unchanged children, so pending edits stay
            // in memory.
            if (_collReportingBookReports != null) _collReportingBookReports.UnloadLazyProperties(true);
            if (_collReportingBookReportActions != null) _collReportingBookReportActions.UnloadLazyProperties(true);
            if (_collReportingBookRolePermissions != null) _collReportingBookRolePermissions.UnloadLazyProperties(true);
            if (_collReportingBookUserPermissions != null) _collReportingBookUserPermissions.UnloadLazyProperties(true);
            if (_collReportingBookRoleSettings != null) _collReportingBookRoleSettings.UnloadLazyProperties(true);
            if (_collReportingBookUserSettings != null) _collReportingBookUserSettings.UnloadLazyProperties(true);
            if (_collReportingSchedules != null) _collReportingSchedules.UnloadLazyProperties(true);
        }
        #endregion
        #region Collection SetHandlers.
        /// <summary>
        /// Called when one of user have created or checked out new child object.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The inserted object's type is unwrapped from the notification and compared with each
            // child descriptor in turn. At most one collection receives it. If the matching
            // collection was never created, the notification is ignored, because that collection
            // will read fresh data when first built.
            var childType = notification.ObjectTypePacket.Unwrap();
            if (_collReportingBookReports != null && childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport))
                _collReportingBookReports.OnObjectAdded(notification);
            else if (_collReportingBookReportActions != null && childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReportAction))
                _collReportingBookReportActions.OnObjectAdded(notification);
            else if (_collReportingBookRolePermissions != null && childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookRolePermission))
                _collReportingBookRolePermissions.OnObjectAdded(notification);
            else if (_collReportingBookUserPermissions != null && childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserPermission))
                _collReportingBookUserPermissions.OnObjectAdded(notification);
            else if (_collReportingBookRoleSettings != null && childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookRoleSetting))
                _collReportingBookRoleSettings.OnObjectAdded(notification);
            else if (_collReportingBookUserSettings != null && childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserSetting))
                _collReportingBookUserSettings.OnObjectAdded(notification);
            else if (_collReportingSchedules != null && childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule))
                _collReportingSchedules.OnObjectAdded(notification);
        }

        /// <summary>
        /// Invalidates child objects of given type after some kind of data modifications have occured.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(Common.Metadata.ObjectDescriptor childObjectType)
        {
            // After a bulk insert the matching collection, if it exists, is invalidated
            // non-recursively with private data kept, so it re-reads its members on next use
            // instead of being patched one item at a time.
            if (_collReportingBookReports != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport))
                _collReportingBookReports.Invalidate(false, true, InvalidationType.Normal);
            else if (_collReportingBookReportActions != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReportAction))
                _collReportingBookReportActions.Invalidate(false, true, InvalidationType.Normal);
            else if (_collReportingBookRolePermissions != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookRolePermission))
                _collReportingBookRolePermissions.Invalidate(false, true, InvalidationType.Normal);
            else if (_collReportingBookUserPermissions != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserPermission))
                _collReportingBookUserPermissions.Invalidate(false, true, InvalidationType.Normal);
            else if (_collReportingBookRoleSettings != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookRoleSetting))
                _collReportingBookRoleSettings.Invalidate(false, true, InvalidationType.Normal);
            else if (_collReportingBookUserSettings != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserSetting))
                _collReportingBookUserSettings.Invalidate(false, true, InvalidationType.Normal);
            else if (_collReportingSchedules != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule))
                _collReportingSchedules.Invalidate(false, true, InvalidationType.Normal);
        }

        /// <summary>
        /// Places child instance to appropriate collection of childs (use it for creating instance from lazy loaded collections).
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Each branch is an AND that short-circuits. If the collection does not exist and
            // initializeCollection is false, the result is false and nothing is created. Otherwise
            // the collection property is read, which creates the collection if needed, and the
            // object is added. For example, a ReportingSchedule with _collReportingSchedules null
            // and initializeCollection false returns false.
            var childType = dataObject.GetObjectType();
            if (childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport))
                return (_collReportingBookReports != null || initializeCollection) && ReportingBookReports.Add(dataObject);
            else if (childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReportAction))
                return (_collReportingBookReportActions != null || initializeCollection) && ReportingBookReportActions.Add(dataObject);
            else if (childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookRolePermission))
                return (_collReportingBookRolePermissions != null || initializeCollection) && ReportingBookRolePermissions.Add(dataObject);
            else if (childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserPermission))
                return (_collReportingBookUserPermissions != null || initializeCollection) && ReportingBookUserPermissions.Add(dataObject);
            else if (childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookRoleSetting))
                return (_collReportingBookRoleSettings != null || initializeCollection) && ReportingBookRoleSettings.Add(dataObject);
            else if (childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserSetting))
                return (_collReportingBookUserSettings != null || initializeCollection) && ReportingBookUserSettings.Add(dataObject);
            else if (childType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule))
                return (_collReportingSchedules != null || initializeCollection) && ReportingSchedules.Add(dataObject);
            // A child whose type is none of the seven descriptors is not placed anywhere.
            return false;
        }
        #endregion
        #region UpdateMethods
        /// <summary>
        /// Returns true when the book is not valid, without saving anything.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // The book's own row is saved first, and only when it is new or checked out. Its
                // children refer to it through IDReportingBook or IDFolderReport, so the parent is
                // stored before them.
                if (IsCheckedout || IsNew)
                    if (!UpdateData(throwException, immediateCheckin)) 
                        return false;
                // Processing stops at the first collection that fails and returns false.
                // Collections after it are not saved in this pass.
                if (recursive) if (_collReportingBookReports != null && !_collReportingBookReports.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
                if (recursive) if (_collReportingBookReportActions != null && !_collReportingBookReportActions.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
                // The two permission collections are saved even when recursive is false, so
                // permission edits are stored with the book itself. The other five collections are
                // saved only in a recursive update.
                if (_collReportingBookRolePermissions != null && !_collReportingBookRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
                if (_collReportingBookUserPermissions != null && !_collReportingBookUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
                if (recursive) if (_collReportingBookRoleSettings != null && !_collReportingBookRoleSettings.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
                if (recursive) if (_collReportingBookUserSettings != null && !_collReportingBookUserSettings.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
                if (recursive) if (_collReportingSchedules != null && !_collReportingSchedules.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
            }
            return true;
        }
        #endregion
        #region Parenting

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is accepted as a match.
            if (parentObject == null) return true;
            // The parent ID is read for the given user through RawData, which can differ from the
            // current user's view. The object matches only when it equals the candidate parent's
            // Id.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingParentBookFolder)) return true;
            return false;
        }
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Tells the base class about the new parent ID, read for the given user, so the book
            // can move to that parent's children.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingParentBookFolder));
        }
        #endregion
        #region BulkDataLoad.
        internal override void LoadDataFromBulk(Dictionary<Common.Metadata.ObjectDescriptor, Objects.Bulk.BulkLoadData> bulkData)
        {
            // Unlike the other hooks, this one reads the collection properties, so any collection
            // with data in the bulk set is created here. Each collection then takes its own part
            // from the shared dictionary.
            if (bulkData.ContainsKey(ReportingBookReport.ObjectType)) ReportingBookReports.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ReportingBookReportAction.ObjectType)) ReportingBookReportActions.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ReportingBookRolePermission.ObjectType)) ReportingBookRolePermissions.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ReportingBookUserPermission.ObjectType)) ReportingBookUserPermissions.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ReportingBookRoleSetting.ObjectType)) ReportingBookRoleSettings.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ReportingBookUserSetting.ObjectType)) ReportingBookUserSettings.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ReportingSchedule.ObjectType)) ReportingSchedules.LoadDataFromBulk(bulkData);
        }
        #endregion
        /// <summary>
        /// Return history items collection.
        /// </summary>
        public ReportingBookHistories History { get { return Repository.Factory.CreateReportingBookHistories(Repository, this); } }
        #region Data Properties.
        
        /// <summary>
        /// Gets or sets parent.
        /// </summary>
        public ObjectId IDReportingParentBookFolder
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDReportingParentBookFolder);
            }
            set
            {
                // Validation happens before the write, so an invalid ID leaves the stored value as
                // it was.
                ValidatePropertyValue(ObjectType.Properties.IDReportingParentBookFolder, value, "IDReportingParentBookFolder");
                SetValue(ObjectType.Properties.IDReportingParentBookFolder, value);
                // After the write, the parent change is applied for CurrentUser. Setting the ID
                // through this property therefore also moves the book under its new folder.
                OnObjectParentChanged(CurrentUser);
            }
        }
        
        /// <summary>
        /// Gets parent.
        /// </summary>
        public ReportingBookFolder ReportingParentBookFolder
        {
            // Resolves the folder from the stored ID through GetOrSelect. That may load it from
            // the repository, so repeated reads can cost a lookup.
            get { return ReportingBookFolders.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDReportingParentBookFolder), true); }
        }
        
        /// <summary>
        /// Gets or sets Name of ReportingBook (meta_updatable property).
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                // Each meta_updatable setter validates the value against its property descriptor
                // before storing it, so a rejected value is never written.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }
        
        /// <summary>
        /// Gets or sets Description of ReportingBook (meta_updatable property).
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }
        
        /// <summary>
        /// Gets ID of referenced object or sets it by its ID.
        /// </summary>
        public ObjectId ProjectNameSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString); }
            // The ID setters are internal and write without validation. Public callers change the
            // reference through the object property below, which validates it.
            internal set { SetValue(ObjectType.Properties.IDProjectNameSharedString, value); }
        }
        /// <summary>
        /// The getter resolves the stored ID to a ProjectSharedString through GetOrSelect. The
        /// setter validates and stores the object's Id, and a null object clears the ID.
        /// </summary>
        public ProjectSharedString ProjectNameSharedString
        {
            get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString), true); }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectNameSharedString, value, "ProjectNameSharedString");
                ObjectId val = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectNameSharedString, val);
            }
        }
        
        /// <summary>
        /// Gets or sets ChildOrder of ReportingBook (meta_updatable property).
        /// </summary>
        public double ChildOrder
        {
            // A double, so the book can be ordered between two siblings. For example, a value of
            // 1.5 falls between 1 and 2 without renumbering.
            get { return GetValue<double>(ObjectType.Properties.ChildOrder); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");
                SetValue(ObjectType.Properties.ChildOrder, value);
            }
        }
        
        /// <summary>
        /// Gets or sets IsPrintable of ReportingBook (meta_updatable property).
        /// </summary>
        public bool IsPrintable
        {
            get { return GetValue<bool>(ObjectType.Properties.IsPrintable); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsPrintable, value, "IsPrintable");
                SetValue(ObjectType.Properties.IsPrintable, value);
            }
        }
        
        /// <summary>
        /// Gets or sets IsSchedulable of ReportingBook (meta_updatable
        /// property).
        /// </summary>
        public bool IsSchedulable
        {
            get { return GetValue<bool>(ObjectType.Properties.IsSchedulable); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsSchedulable, value, "IsSchedulable");
                SetValue(ObjectType.Properties.IsSchedulable, value);
            }
        }
        
        /// <summary>
        /// Gets or sets EditMode of ReportingBook (meta_updatable property).
        /// </summary>
        public int EditMode
        {
            // Stored and returned as a plain int; no set of allowed values is enforced here beyond
            // ValidatePropertyValue.
            get { return GetValue<int>(ObjectType.Properties.EditMode); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.EditMode, value, "EditMode");
                SetValue(ObjectType.Properties.EditMode, value);
            }
        }
        
        /// <summary>
        /// Gets ID of referenced object or sets it by its ID.
        /// </summary>
        public ObjectId XMLSettingsDefinitionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLSettingsDefinition); }
            internal set { SetValue(ObjectType.Properties.IDXMLSettingsDefinition, value); }
        }
        /// <summary>
        /// The same pattern as the other references: the ID is resolved to an XMLType on read, and
        /// null clears it on write. The settings, table-of-contents and page-settings definitions
        /// each have their own ID property.
        /// </summary>
        public XMLType XMLSettingsDefinition
        {
            get { return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLSettingsDefinition), true); }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLSettingsDefinition, value, "XMLSettingsDefinition");
                ObjectId val = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLSettingsDefinition, val);
            }
        }
        
        /// <summary>
        /// Gets ID of referenced object or sets it by its ID.
        /// </summary>
        public ObjectId XMLTocDefinitionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLTocDefinition); }
            internal set { SetValue(ObjectType.Properties.IDXMLTocDefinition, value); }
        }
        public XMLType XMLTocDefinition
        {
            get { return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLTocDefinition), true); }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLTocDefinition, value, "XMLTocDefinition");
                ObjectId val = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLTocDefinition, val);
            }
        }
        
        /// <summary>
        /// Gets ID of referenced object or sets it by its ID.
        /// </summary>
        public ObjectId XMLPageSettingsDefinitionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLPageSettingsDefinition); }
            internal set { SetValue(ObjectType.Properties.IDXMLPageSettingsDefinition, value); }
        }
        public XMLType XMLPageSettingsDefinition
        {
            get { return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLPageSettingsDefinition), true); }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLPageSettingsDefinition, value, "XMLPageSettingsDefinition");
                ObjectId val = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLPageSettingsDefinition, val);
            }
        }
        
        /// <summary>
        /// Gets or sets IsDynamic of ReportingBook (meta_updatable property).
        /// </summary>
        public bool IsDynamic
        {
            get { return GetValue<bool>(ObjectType.Properties.IsDynamic); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsDynamic, value, "IsDynamic");
                SetValue(ObjectType.Properties.IsDynamic, value);
            }
        }
        
        /// <summary>
        /// Gets or sets ReportLayoutMode of ReportingBook (meta_updatable
        /// property).
        /// </summary>
        public int ReportLayoutMode
        {
            get { return GetValue<int>(ObjectType.Properties.ReportLayoutMode); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ReportLayoutMode, value, "ReportLayoutMode");
                SetValue(ObjectType.Properties.ReportLayoutMode, value);
            }
        }
        /// <summary>
        /// Returns subtype of current ReportingBook or Unknown if no type is set.
        /// </summary>
        public EReportingBookType ReportingBookTypeEnum
        {
            get 
            {
                // The subtype is derived from the stored type ID. No ID gives Unknown; otherwise
                // ExtenderEReportingBookType maps the ID to an enum value.
                var typePid = GetValue<ObjectId>(ObjectType.Properties.IDReportingBookType);
                if (typePid != null) return ExtenderEReportingBookType.Convert(typePid);
                else return EReportingBookType.Unknown;
            }
            set 
            {
                // The enum is mapped back to an ID and stored. Because the type decides which
                // concrete class should represent the book, a recreated instance is built and
                // cached right away.
                SetValue(ObjectType.Properties.IDReportingBookType, ExtenderEReportingBookType.Id(value));
                RecreatedInstance = RecreateInstance();
            }
        }
        /// <summary>
        /// Gets ID of referenced object or sets it by its ID.
        /// </summary>
        public ObjectId ReportingBookTypeID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingBookType); }
            internal set { SetValue(ObjectType.Properties.IDReportingBookType, value); }
        }
        public ReportingBookType ReportingBookType
        {
            get 
            {
                var objType = GetValue<ObjectId>(ObjectType.Properties.IDReportingBookType);
                // Unlike the other reference getters, an unset type is an error here. Null or
                // empty IDs raise EmptyMemberPropertyException, which names this book's Id and the
                // property.
                if (ObjectId.IsNullOrEmpty(objType)) throw new Common.Exceptions.EmptyMemberPropertyException(GetType(), ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBook, Id, "ReportingBookType");
                return ReportingBookTypes.GetOrSelect(Repository, objType, true);
            }
            set 
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDReportingBookType, value, "ReportingBookType");
                // Stores the type object's Id and then, like the enum setter, rebuilds the
                // instance for the new subtype.
                SetValue(ObjectType.Properties.IDReportingBookType, value.Id);
                RecreatedInstance = RecreateInstance();
            }
        }
        
        /// <summary>
        /// Gets ID of referenced object or sets it by its ID.
        /// </summary>
        public ObjectId ProjectDescSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString); }
            internal set { SetValue(ObjectType.Properties.IDProjectDescSharedString, value); }
        }
        public ProjectSharedString ProjectDescSharedString
        {
            // Resolves the description shared string in the same way as the name shared string
            // above.
            get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString), true); }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectDescSharedString, value, "ProjectDescSharedString");
                ObjectId val = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectDescSharedString, val);
            }
        }
        
        /// <summary>
        /// Gets ID of referenced object or sets it by its ID.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
        }
        public ProjectContent ProjectContent
        {
            // Resolved on every read. ContentSetting reads this too, so building a content setting
            // can load the referenced ProjectContent.
            get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                ObjectId val = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, val);
            }
        }
        
        /// <summary>
        /// Gets or sets ProjectContentState of ReportingBook (meta_updatable
        /// property).
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // Stored as an int and cast to the enum on read. A stored number with no matching
            // member still casts without error.
            get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set
            {
                // The enum is cast to int before validation and storage, matching how the getter
                // reads it.
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }
        
        /// <summary>
        /// Gets or sets IsProjectContentProtected of ReportingBook
        /// (meta_updatable property).
        /// </summary>
        public bool IsProjectContentProtected
        {
            get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        
        /// <summary>
        /// Gets or sets XMLSettings of ReportingBook (meta_updatable property).
        /// </summary>
        public string XMLSettings
        {
            // The three XML properties hold text, while the XMLType references above point to
            // separate definition objects. The setters only call the usual validation before
            // storing.
            get { return GetValue<string>(ObjectType.Properties.XMLSettings); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLSettings, value, "XMLSettings");
                SetValue(ObjectType.Properties.XMLSettings, value);
            }
        }
        
        /// <summary>
        /// Gets or sets XMLToc of ReportingBook (meta_updatable property).
        /// </summary>
        public string XMLToc
        {
            get { return GetValue<string>(ObjectType.Properties.XMLToc); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLToc, value, "XMLToc");
                SetValue(ObjectType.Properties.XMLToc, value);
            }
        }
        
        /// <summary>
        /// Gets or sets XMLPageSettings of ReportingBook (meta_updatable
        /// property).
        /// </summary>
        public string XMLPageSettings
        {
            get { return GetValue<string>(ObjectType.Properties.XMLPageSettings); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLPageSettings, value, "XMLPageSettings");
                SetValue(ObjectType.Properties.XMLPageSettings, value);
            }
        }
        

        #endregion
        
        #region Relationship Properties.
        /// <summary>
        /// Gets collection of specific Child objects Multireport.
        /// </summary>
        public ReportingBookReports ReportingBookReports
        {
            get
            {
                // EnsureInitialized builds the collection through the lambda on first access and
                // stores it in the backing field. Later reads, and the hooks above, reuse it until
                // Cleanup clears it.
                return EnsureInitialized(ref _collReportingBookReports, () =>
                {
                    ReportingBookReports result = null;
                    // A book without an Id yields null instead of a collection, since there is no
                    // key to filter children by.
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookReports(this, false);
                        // The partial-load state is copied from the book, so the collection loads
                        // in the same mode.
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Reports, report actions and schedules find their rows through
                        // IDReportingBook. The permission and settings collections filter on
                        // IDFolderReport instead, keyed by the same upper-cased Id.
                        result.Init(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.IDReportingBook, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }        
        /// <summary>
        /// Gets collection of specific Child objects Multireport.
        /// </summary>
        public ReportingBookReportActions ReportingBookReportActions
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookReportActions, () =>
                {
                    ReportingBookReportActions result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookReportActions(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReportAction.Properties.IDReportingBook, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }        
        /// <summary>
        /// Gets collection of specific Child objects Multireport.
        /// </summary>
        public ReportingBookRolePermissions ReportingBookRolePermissions
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookRolePermissions, () =>
                {
                    ReportingBookRolePermissions result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookRolePermissions(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        // This filter uses IDFolderReport, the same column GetUserPermissions uses
                        // for its user-permission view.
                        result.Init(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookRolePermission.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }        
        /// <summary>
        /// Gets collection of specific Child objects Multireport.
        /// </summary>
        public ReportingBookUserPermissions ReportingBookUserPermissions
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookUserPermissions, () =>
                {
                    ReportingBookUserPermissions result = null;
                    if (Id != null)
                    {
                        // Passing this and false makes this the book's owned child collection,
                        // unlike the standalone view GetUserPermissions builds with null and true.
                        result = Repository.Factory.CreateReportingBookUserPermissions(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserPermission.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }        
        /// <summary>
        /// Gets collection of specific Child objects Multireport.
        /// </summary>
        public ReportingBookRoleSettings ReportingBookRoleSettings
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookRoleSettings, () =>
                {
                    ReportingBookRoleSettings result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookRoleSettings(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookRoleSetting.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }        
        /// <summary>
        /// Gets collection of specific Child objects Multireport.
        /// </summary>
        public ReportingBookUserSettings ReportingBookUserSettings
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookUserSettings, () =>
                {
                    ReportingBookUserSettings result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateReportingBookUserSettings(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookUserSetting.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }        
        /// <summary>
        /// Gets collection of specific Child objects Reporting schedule .
        /// </summary>
        public ReportingSchedules ReportingSchedules
        {
            get
            {
                return EnsureInitialized(ref _collReportingSchedules, () =>
                {
                    ReportingSchedules result = null;
                    if (Id != null)
                    {
                        // Schedules are kept both here and through GetDependentScheduleIDs. This
                        // collection loads full objects, while that method returns only IDs.
                        result = Repository.Factory.CreateReportingSchedules(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDReportingBook, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }        
        #endregion        
        #region Default properties.
        /// <summary>
        /// The shared descriptor that every property access in this class uses. The same descriptor
        /// instance is compared in the child dispatch above.
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBook ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBook;

        /// <summary>
        /// Fills the data array for a new book, by each property's index. Only scalar properties
        /// get defaults here: Name is empty, numbers are zero and flags are false. References and
        /// XML text keep whatever the array already holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.Name.Index] =  string.Empty;
            data[ObjectType.Properties.ChildOrder.Index] =  0.0;
            data[ObjectType.Properties.IsPrintable.Index] =  false;
            data[ObjectType.Properties.IsSchedulable.Index] =  false;
            data[ObjectType.Properties.EditMode.Index] =  0;
            data[ObjectType.Properties.IsDynamic.Index] =  false;
            data[ObjectType.Properties.ReportLayoutMode.Index] =  0;
            data[ObjectType.Properties.ProjectContentState.Index] =  0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] =  false;
        }
        #endregion

        #region Content properties
        internal override ContentPackages.ContentObjectSetting ContentSetting
        {
            // A new setting object is built on each read from the content reference, its state and
            // the protection flag.
            get { return new ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
        }
        #endregion

        #region Recreate instance.

        /// <summary>
        /// Caches recreated instance.
        /// </summary>
        protected ReportingBook RecreatedInstance { get; private set; }

        /// <summary>
        /// Recreates instance of right type of current ReportingBook
        /// </summary>
        protected ReportingBook RecreateInstance()
        {
            // An invalid object is only allowed if it has already been replaced. In that case the
            // earlier replacement is returned; otherwise InvalidMemberException is raised with
            // this book's Id.
            if (!IsValid)
            {
                if (RawData.CheckStatus(RawDataStatus.Recreated, false)) return RecreatedInstance;
                throw new InvalidMemberException(GetType(), GetObjectType(), Id);
            }

            // Recreation is skipped when the base class does not require a type-specific instance,
            // or when running as a service. In those cases the current object is returned
            // unchanged.
            if (!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService) return this;
            // The factory builds a new book from the same Id and the current type ID, so the
            // concrete class matches the book type just set. The base overload handles the
            // replacement.
            return RecreateInstance(() => Repository.Factory.CreateReportingBook(Id, ReportingBookTypeID));
        }
        #endregion
    }
}
