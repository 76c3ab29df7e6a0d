/*
 * Stores an application-planning record under a project and answers permission and role queries
 * about it. The record holds three values, a project id, a name and a description, defined by
 * static descriptors. It lazily loads six child collections keyed by its own id and uses its
 * permissions base class to answer queries for users, groups and roles. The framework drives it
 * through the overrides: inserted children go to the matching collection if it is already loaded,
 * saves cascade into loaded collections, and Cleanup or invalidation drops or refreshes those
 * caches. On first insert it runs ApplicationPlanningInitializer to seed default roles before the
 * base insert handling runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Initializer;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationPlanning : DataObjectPermissionsBase
    {
        #region Property Definitions
        /// <summary>
        /// Property descriptor of the Project property in the class.
        /// </summary>
        public static readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor(
                                                                                           "IDProject"
                                                                                           , 1
                                                                                           , false
                                                                                           , 0);

        /// <summary>
        /// Property descriptor of the Name property in the class.
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor(
                                                                                       "Name"
                                                                                       , 2
                                                                                       , false
                                                                                       , 50);

        /// <summary>
        /// Property descriptor of the Description property in the class.
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor(
                                                                                              "Description"
                                                                                              , 3
                                                                                              , true
                                                                                              , 200);
        /// <summary>
        /// Object type descriptor of the object.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor(
                                                                                 "ApplicationPlanning"
                                                                                 , "ApplicationPlanning"
                                                                                 , IDProjectProperty
                                                                                 , null);
        #endregion
        #region Fields Declaration
        /// <summary>
        /// Each child collection stays null until its property getter builds it through
        /// EnsureInitialized, and Cleanup sets it back to null. The maintenance overrides below
        /// test for null so that they only touch collections that have actually been loaded.
        /// </summary>
        private ApplicationPlanningActivityLogs _collApplicationPlanningActivityLogs;
        private ApplicationPlanningDefinitions _collApplicationPlanningDefinitions;
        private ApplicationPlanningPreferredRoles _collApplicationPlanningPreferredRoles;
        private ApplicationPlanningRoles _collApplicationPlanningRoles;
        private ApplicationPlanningUserPermissions _collApplicationPlanningUserPermissions;
        private ApplicationPlanningUserSettings _collApplicationPlanningUserSettings;

        /// <summary>
        /// Returned by PropertyDescriptors, so the framework sees exactly these three values for
        /// this object type, in this order.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new[] {
                                                                                                IDProjectProperty
                                                                                                , NameProperty
                                                                                                , DescriptionProperty};
        #endregion

        /// <summary>
        /// Gets the effective roles of the specified user or group.
        /// </summary>
        /// <param name="userOrGroup">User or group object.</param>
        [DmsPermissionsIgnore]
        public ApplicationPlanningRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
        {
            // A null user or group yields null rather than an empty collection, so callers must
            // check for null.
            if (userOrGroup == null)
                return null;

            // The factory may return null, and then the method returns null too. The collection
            // gets no parent object because it is filled with ids from the data layer rather than
            // by a parent-key filter.
            var roles = Repository.Factory.CreateApplicationPlanningRoles(null, true);
            if (roles != null)
            {
                // Role ids come from the data layer for this planning's Id and the user's or
                // group's Id, using the caller's Authentication.
                List<ObjectId> roleIds = Repository.Data.GetModelRoles(Authentication, Id, userOrGroup.Id);
                roles.Init(roleIds);
                // Marked read-only so the snapshot of effective roles cannot be changed through
                // this collection.
                roles.IsReadOnly = true;
            }
            return roles;
        }

        /// <summary>
        /// Gets the effective object permissions for the specified user or group id.
        /// </summary>
        /// <param name="userOrGroup">User or group object.</param>
        /// <returns>AlgorithmPermissions that represent the different permissions of the current user.</returns>
        [DmsPermissionsIgnore]
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            // Both overloads ask the base class about the planning permission type only. The
            // whatIf flag is passed through unchanged.
            return this.GetUserGroupPermissions(PermissionTypeID.PlanningPermission, userOrGroup, whatIf);
        }

        [DmsPermissionsIgnore]
        public Permissions GetEffectivePermissions(ApplicationPlanningRole role, bool whatIf)
        {
            // The lambda lets the base helper check that the role's ApplicationPlanning has the
            // same Id as this object before it evaluates the role.
            return this.GetRolePermissions(PermissionTypeID.PlanningPermission, role, () => { return role.ApplicationPlanning.Id == this.Id; }, whatIf);
        }

        /// <summary>
        /// Gets the user permissions for the project.
        /// </summary>
        /// <param name="user">The user.</param>
        [DmsPermissionsIgnore]
        public ApplicationPlanningUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            // Null user gives null, the same contract as GetEffectiveRoles.
            if (user == null)
                return null;

            ApplicationPlanningUserPermissions userPermissions = Repository.Factory.CreateApplicationPlanningUserPermissions(null, true);
            if (userPermissions != null)
            {
                // Filters on two keys, this planning's id and the user's id, both as upper-cased
                // strings, the same key form the lazy collection getters below use.
                userPermissions.Init(ApplicationPlanningUserPermission.IDProjectOrModelProperty, this.Id.ToString().ToUpper(),
                                     ApplicationPlanningUserPermission.IDAuthorizationObjectProperty, user.Id.ToString().ToUpper());
                // Read-only, so entries cannot be added to this filtered result.
                userPermissions.IsReadOnly = true;
            }

            return userPermissions;
        }

        /// <summary>
        /// Get the inherited permission for the given permission id.
        /// </summary>
        /// <param name="permission">The permission.</param>
        [DmsPermissionsIgnore]
        public bool GetInheritedPermission(Permission permission)
        {
            // A null permission short-circuits to false and is never passed to the id overload.
            return permission != null && this.GetInheritedPermission(permission.Id);
        }

        /// <summary>
        /// Get the inherited permission for the given permission id.
        /// </summary>
        /// <param name="permissionId">Target Permission-id.</param>
        [DmsPermissionsIgnore]
        public bool GetInheritedPermission(ObjectId permissionId)
        {
            // Checks only the planning permission type, not the general object permission type.
            return this.HasObjectPermission(PermissionTypeID.PlanningPermission, permissionId);
        }

        /// <summary>
        /// Gets the current inherited permissions of the object as inherited from the modeling object.
        /// </summary>
        /// <value>List of permissions as Guids.</value>
        [DmsPermissionsIgnore]
        public IEnumerable<ObjectId> InheritedPermissions
        {
            // Evaluated on each access; nothing is cached here.
            get { return this.GetCurrentPermissions(PermissionTypeID.PlanningPermission); }
        }

        [DmsPermissionsIgnore]
        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            // Uses the current Name as the label for the overview text.
            return GetEffectivePermissionsOverview(authorizationObjects, this.Name);
        }

        [DmsPermissionsIgnore]
        public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            return GetInheritedPermissionsOverview(authorizationObject, this.Name);
        }

        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            // Two permission types apply to this object: general object permissions and planning
            // permissions.
            return new List<ObjectId> { PermissionTypeID.ObjectPermission, PermissionTypeID.PlanningPermission };
        }

        /// <summary>
        /// Start Audition for the content of this ApplicationPlanning.
        /// </summary>
        [DmsPermissionsIgnore]
        public void AuditModelUsage()
        {
            // Project is resolved on each access through the Project property, and
            // InheritedPermissions is computed again for this call.
            this.Repository.AuditModelUsage(this.Metadata, this.Project.Name, this.Name, this.InheritedPermissions);
        }

        internal override void ExecuteOnInserted()
        {
           // Default roles are seeded before base.ExecuteOnInserted runs. The initializer returns
           // early if the object is not valid.
           var initializer = new ApplicationPlanningInitializer(this);
           initializer.Initialize();

            base.ExecuteOnInserted();
        }

    /// <summary>
    /// This constructor is only used to restore objects changed from the Session to the Repository.
    /// Implement if collections are present in the class.
    /// </summary>
    protected internal ApplicationPlanning()
        {
            // restore
        }

        /// <summary>
        /// Gets the name which identifies this record.
        /// </summary>
        /// <value>String containing the name of the reference table, column or relationship.</value>
        public override String IdentificationName
        {
            // The identifying name is the stored Name value, which starts as an empty string (see
            // InitializeDefaultValues).
            get { return this.GetValue<string>(NameProperty); }
        }

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            // Returns the static descriptor that names the type and uses IDProjectProperty as its
            // parent key.
            get { return ObjectType; }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }
        internal override int InitialCapacity
        {
            // Room for the three descriptors declared above plus one more slot in the object's
            // value list.
            get { return 4; }
        }

        /// <summary>
        /// Aggressively cleans up the child collections of the ApplicationPlanning, forcing them to be reloaded if they are used again.
        /// </summary>
        internal override void Cleanup()
        {
            // Dropping the references means the next getter call builds a new collection through
            // EnsureInitialized instead of reusing cached members.
            _collApplicationPlanningActivityLogs = null;
            _collApplicationPlanningDefinitions = null;
            _collApplicationPlanningPreferredRoles = null;
            _collApplicationPlanningRoles = null;
            _collApplicationPlanningUserPermissions = null;
            _collApplicationPlanningUserSettings = null;

            // Invalidates the object's own stored values after the child caches are gone.
            this.RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Only collections that have been loaded are invalidated. The arguments are passed
            // unchanged, so recursion and private-data handling are decided by each collection.
            if (_collApplicationPlanningDefinitions != null)
            {
                _collApplicationPlanningDefinitions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationPlanningActivityLogs != null)
            {
                _collApplicationPlanningActivityLogs.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationPlanningRoles != null)
            {
                _collApplicationPlanningRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationPlanningPreferredRoles != null)
            {
                _collApplicationPlanningPreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationPlanningUserSettings != null)
            {
                _collApplicationPlanningUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationPlanningUserPermissions != null)
            {
                _collApplicationPlanningUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Frees the memory of all collection items that have no changes.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Unloaded collections have nothing in memory and are skipped. Each loaded one is
            // asked to unload lazy properties with the flag set to true.
            if (_collApplicationPlanningActivityLogs != null)
            {
                _collApplicationPlanningActivityLogs.UnloadLazyProperties(true);
            }
            if (_collApplicationPlanningDefinitions != null)
            {
                _collApplicationPlanningDefinitions.UnloadLazyProperties(true);
            }
            if (_collApplicationPlanningPreferredRoles != null)
            {
                _collApplicationPlanningPreferredRoles.UnloadLazyProperties(true);
            }
            if (_collApplicationPlanningRoles != null)
            {
                _collApplicationPlanningRoles.UnloadLazyProperties(true);
            }
            if (_collApplicationPlanningUserPermissions != null)
            {
                _collApplicationPlanningUserPermissions.UnloadLazyProperties(true);
            }
            if (_collApplicationPlanningUserSettings != null)
            {
                _collApplicationPlanningUserSettings.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// A notification goes to at most one collection: the first branch whose collection is
        /// loaded and whose type matches. If the matching collection is not loaded the notification
        /// is ignored, because the collection will read current data when first built. Types not
        /// listed here are ignored as well.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            if (_collApplicationPlanningActivityLogs != null && notification.ObjectType.ClassTypeEquals(ApplicationPlanningActivityLog.ObjectType))
            {
                _collApplicationPlanningActivityLogs.OnObjectAdded(notification);
            }
            else if (_collApplicationPlanningDefinitions != null && notification.ObjectType.ClassTypeEquals(ApplicationPlanningDefinition.ObjectType))
            {
                _collApplicationPlanningDefinitions.OnObjectAdded(notification);
            }
            else if (_collApplicationPlanningPreferredRoles != null && notification.ObjectType.ClassTypeEquals(ApplicationPlanningPreferredRole.ObjectType))
            {
                _collApplicationPlanningPreferredRoles.OnObjectAdded(notification);
            }
            else if (_collApplicationPlanningRoles != null && notification.ObjectType.ClassTypeEquals(ApplicationPlanningRole.ObjectType))
            {
                _collApplicationPlanningRoles.OnObjectAdded(notification);
            }
            else if (_collApplicationPlanningUserPermissions != null && notification.ObjectType.ClassTypeEquals(ApplicationPlanningUserPermission.ObjectType))
            {
                _collApplicationPlanningUserPermissions.OnObjectAdded(notification);
            }
            else if (_collApplicationPlanningUserSettings != null && notification.ObjectType.ClassTypeEquals(ApplicationPlanningUserSetting.ObjectType))
            {
                _collApplicationPlanningUserSettings.OnObjectAdded(notification);
            }
        }

        /// <summary>
        /// The type of the child picks the collection. If that collection is not loaded and
        /// initializeCollection is false, the short-circuit returns false without building it. If
        /// it is true, the property getter builds the collection and then adds the object. For
        /// example, a definition with no definitions loaded and initializeCollection false returns
        /// false. Unknown types also return false.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningActivityLog.ObjectType))
            {
                return (this._collApplicationPlanningActivityLogs != null || initializeCollection)
                       && this.ApplicationPlanningActivityLogs.Add(dataObject);
            }
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningDefinition.ObjectType))
            {
                return (this._collApplicationPlanningDefinitions != null || initializeCollection) && this.ApplicationPlanningDefinitions.Add(dataObject);
            }
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningPreferredRole.ObjectType))
            {
                return (this._collApplicationPlanningPreferredRoles != null || initializeCollection) && this.ApplicationPlanningPreferredRoles.Add(dataObject);
            }
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningRole.ObjectType))
            {
                return (this._collApplicationPlanningRoles != null || initializeCollection) && this.ApplicationPlanningRoles.Add(dataObject);
            }
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningUserPermission.ObjectType))
            {
                return (this._collApplicationPlanningUserPermissions != null || initializeCollection) && this.ApplicationPlanningUserPermissions.Add(dataObject);
            }
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningUserSetting.ObjectType))
            {
                return (this._collApplicationPlanningUserSettings != null || initializeCollection) && this.ApplicationPlanningUserSettings.Add(dataObject);
            }
            return false;
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An object that is not valid skips all saving and still reports success.
            if (this.IsValid)
            {
                // The object saves itself only if it is checked out or new. If that save fails, no
                // child collection is touched.
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }
                // Children are saved in a fixed order: definitions, activity logs, roles,
                // preferred roles, user settings, user permissions. The first failing collection
                // stops the rest and returns false. Collections that were never loaded are
                // skipped.
                if (recursive && this._collApplicationPlanningDefinitions != null &&
                    !this._collApplicationPlanningDefinitions.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                if (recursive && this._collApplicationPlanningActivityLogs != null && !this._collApplicationPlanningActivityLogs.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                // The roles collection has no recursive check, so loaded roles are saved even when
                // recursive is false. In that case their own updates still receive recursive as
                // false.
                if (this._collApplicationPlanningRoles != null && !this._collApplicationPlanningRoles.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                if (recursive && this._collApplicationPlanningPreferredRoles != null &&
                    !this._collApplicationPlanningPreferredRoles.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                if (recursive && this._collApplicationPlanningUserSettings != null &&
                    !this._collApplicationPlanningUserSettings.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                if (recursive && this._collApplicationPlanningUserPermissions != null &&
                    !this._collApplicationPlanningUserPermissions.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// With no parent object given, any parent is accepted.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;

            // Compares the candidate parent's Id with the project id as stored for the given user.
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, IDProjectProperty))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Passes the project id as seen by this user to the base class, so the new parent
            // takes effect.
            this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, IDProjectProperty));
        }

        /// <summary>
        /// The history for the given ApplicationPlanning.
        /// </summary>
        public ApplicationPlanningHistories History
        {
            // A new history collection is created on every access. Cache it in a local variable if
            // it is used more than once.
            get { return this.Repository.Factory.CreateApplicationPlanningHistories(this.Repository, this); }
        }

        public ObjectId IDProject
        {
            get { return this.GetValue<ObjectId>(IDProjectProperty); }
            set
            {
                // The value is validated before it is stored, so a rejected value leaves the old
                // project id in place.
                this.ValidatePropertyValue(IDProjectProperty, value);
                this.SetValue(IDProjectProperty, value);
                // Runs after SetValue so OnObjectParentChanged reads the new project id, not the
                // old one.
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }

        public Project Project
        {
            // The project is looked up on each access from the stored id through
            // Projects.GetOrSelect, not held in a field.
            get { return Projects.GetOrSelect(this.Repository, this.GetValue<ObjectId>(IDProjectProperty)); }
        }

        public string Name
        {
            get { return this.GetValue<string>(NameProperty); }
            set
            {
                // Validated against NameProperty before storing, as with the other setters.
                this.ValidatePropertyValue(NameProperty, value);
                this.SetValue(NameProperty, value);
            }
        }

        public string Description
        {
            get { return this.GetValue<string>(DescriptionProperty); }
            set
            {
                // Same validate-then-set order as Name, against DescriptionProperty.
                this.ValidatePropertyValue(DescriptionProperty, value);
                this.SetValue(DescriptionProperty, value);
            }
        }

        /// <overloads>
        /// Gets a collection of the referenced ApplicationPlanningDefinition objects.
        /// </overloads>
        /// <summary>
        /// Gets a collection of the referenced ApplicationPlanningDefinition objects.
        /// </summary>
        /// <value>ApplicationPlanningDefinition collection.</value>
        public ApplicationPlanningDefinitions ApplicationPlanningDefinitions
        {
            get
            {
                // Built on first access and then reused until Cleanup clears the field.
                return this.EnsureInitialized(ref this._collApplicationPlanningDefinitions, () =>
                {
                    ApplicationPlanningDefinitions newCollection = null;
                    // An object without an Id cannot key a child query, so the lambda returns null
                    // and the getter gives no collection.
                    if (this.Id != (ObjectId)null)
                    {
                        newCollection = this.Repository.Factory.CreateApplicationPlanningDefinitions(this);
                        // Definitions and activity logs filter on an IDApplicationPlanning column.
                        // The other four collections filter on IDProjectOrModel. All of them use
                        // the upper-cased Id string as the key.
                        newCollection.Init(ApplicationPlanningDefinition.IDApplicationPlanningProperty, this.Id.ToString().ToUpper());
                    }
                    return newCollection;
                });
            }
        }

        /// <summary>
        /// Gets a collection of the referenced ApplicationPlanningActivityLog objects.
        /// </summary>
        /// <value>ApplicationPlanningActivityLog collection.</value>
        public ApplicationPlanningActivityLogs ApplicationPlanningActivityLogs
        {
            get
            {
                // Same lazy build as ApplicationPlanningDefinitions, keyed on the activity log's
                // IDApplicationPlanning column.
                return this.EnsureInitialized(ref this._collApplicationPlanningActivityLogs, () =>
                {
                    ApplicationPlanningActivityLogs newCollection = null;
                    if (this.Id != (ObjectId)null)
                    {
                        newCollection = this.Repository.Factory.CreateApplicationPlanningActivityLogs(this);
                        newCollection.Init(ApplicationPlanningActivityLog.IDApplicationPlanningProperty, this.Id.ToString().ToUpper());
                    }
                    return newCollection;
                });
            }
        }

        public ApplicationPlanningPreferredRoles ApplicationPlanningPreferredRoles
        {
            get
            {
                // Lazily built and keyed on IDProjectOrModel, with null returned while Id is
                // unset.
                return this.EnsureInitialized(ref this._collApplicationPlanningPreferredRoles, () =>
                {
                    ApplicationPlanningPreferredRoles newCollection = null;
                    if (this.Id != (ObjectId)null)
                    {
                        newCollection = this.Repository.Factory.CreateApplicationPlanningPreferredRoles(this);
                        newCollection.Init(ApplicationPlanningPreferredRole.IDProjectOrModelProperty, this.Id.ToString().ToUpper());
                    }
                    return newCollection;
                });
            }
        }

        [DmsPermissionsIgnore]
        public ApplicationPlanningUserPermissions ApplicationPlanningUserPermissions
        {
            get
            {
                // Unlike GetUserPermissions, which builds a fresh read-only query for one user,
                // this cached collection holds every user permission of the planning and can be
                // added to.
                return this.EnsureInitialized(ref this._collApplicationPlanningUserPermissions, () =>
                {
                    ApplicationPlanningUserPermissions newCollection = null;
                    if (this.Id != (ObjectId)null)
                    {
                        newCollection = this.Repository.Factory.CreateApplicationPlanningUserPermissions(this);
                        newCollection.Init(ApplicationPlanningUserPermission.IDProjectOrModelProperty, this.Id.ToString().ToUpper());
                    }
                    return newCollection;
                });
            }
        }

        /// <summary>
        /// Gets a collection that contains all related ApplicationPlanningRole objects.
        /// </summary>
        public ApplicationPlanningRoles ApplicationPlanningRoles
        {
            get
            {
                // ApplicationPlanningInitializer reads and adds to this collection when it seeds
                // the default roles.
                return this.EnsureInitialized(ref this._collApplicationPlanningRoles, () =>
                {
                    ApplicationPlanningRoles newCollection = null;
                    if (this.Id != (ObjectId)null)
                    {
                        newCollection = this.Repository.Factory.CreateApplicationPlanningRoles(this);
                        newCollection.Init(ApplicationPlanningRole.IDProjectOrModelProperty, this.Id.ToString().ToUpper());
                    }
                    return newCollection;
                });
            }
        }

        public ApplicationPlanningUserSettings ApplicationPlanningUserSettings
        {
            get
            {
                // Same pattern: created once, keyed on this object's upper-cased Id, and null
                // while Id is unset.
                return this.EnsureInitialized(ref this._collApplicationPlanningUserSettings, () =>
                {
                    ApplicationPlanningUserSettings newCollection = null;
                    if (this.Id != (ObjectId)null)
                    {
                        newCollection = this.Repository.Factory.CreateApplicationPlanningUserSettings(this);
                        newCollection.Init(ApplicationPlanningUserSetting.IDProjectOrModelProperty, this.Id.ToString().ToUpper());
                    }
                    return newCollection;
                });
            }
        }
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // A new object starts with an empty Name rather than null. Description gets no
            // default.
            data[NameProperty.Index] = string.Empty;
        }
    }
}
