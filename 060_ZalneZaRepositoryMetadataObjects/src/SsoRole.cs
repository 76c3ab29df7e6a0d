/*
 * Represents a role record in the repository, with a Name, a Description and five child
 * collections: custom group roles, custom user roles, manual group roles, manual user roles and
 * role permissions. Each collection field stays null until its property getter creates and
 * initialises it through the repository factory. The invalidate, unload, notification and update
 * methods skip null fields, so they act only on collections that have already been created. On
 * checkin, a RoleAuditor built from this object goes to AuditNonSoa before the base checkin runs.
 * PerformUpdate writes the role's own data first and then each created collection in a fixed
 * order, stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Audit;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region Class SsoRole
    /// <summary>
    /// A top-level object: IsMyParent accepts only a null parent, and OnObjectParentChanged does
    /// nothing, because a role stores no parent ids.
    /// </summary>
    public class SsoRole
        : DataObjectBase, IRoleAudit
    {
        /// <summary>
        /// Descriptor shared by all instances; its Properties (Name, Description) are the keys used
        /// with GetValue, SetValue and RawData throughout the class.
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.SsoRole ObjectType = ObjectDescriptors.SsoRole;

        #region Private member variables...

        /// <summary>
        /// Each collection field is null until its getter below runs; the null checks in the
        /// maintenance methods rely on this to tell an untouched collection from a created one.
        /// </summary>
        private SsoCustomGroupRoles _collSsoCustomGroupRoles;
        private SsoCustomUserRoles _collSsoCustomUserRoles;
        private SsoManualGroupRoles _collSsoManualGroupRoles;
        private SsoManualUserRoles _collSsoManualUserRoles;
        private SsoRolePermissions _collSsoRolePermissions;
        #endregion

        #region Checkin logic
        /// <summary>
        /// The auditor receives this object and reads the IRoleAudit members below; it is handed to
        /// AuditNonSoa before base.ApplyCheckin is called.
        /// </summary>
        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            AuditNonSoa(new RoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }

        /// <summary>
        /// Role changes are audited at user-management level, with no security context and no
        /// project, so those two members return null.
        /// </summary>
        AuditSecurityLevel IRoleAudit.SecurityLevel { get { return AuditSecurityLevel.UserManagement; } }
        string IRoleAudit.SecurityContext { get { return null; } }
        Project IRoleAudit.Project { get { return null; } }
        
        /// <summary>
        /// Delegates to RawData, which reports whether Name differs from its earlier value and
        /// supplies that earlier value through previousName.
        /// </summary>
        bool IRoleAudit.CheckNameChanged(out string previousName)
        {
            return RawData.CheckValueChanged(ObjectType.Properties.Name, out previousName);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Construction is limited to this assembly and derived types.
        /// </summary>
        protected internal SsoRole()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Same value as the Name property, read from the same column.
        /// </summary>
        public override string IdentificationName
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        #endregion

        #region Abstract method implementation

        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #endregion

        #region SetupChild

        internal override int InitialCapacity
        {
            get { return 3; }
        }
        #endregion
        #region DataObject Override

        protected override bool MakeNameUnique
        {
            get { return true; }
        }

        #region Cleanup
        /// <summary>
        /// Drops the references to all five collections, so the next getter access builds fresh
        /// ones through the factory, and then invalidates the role's own raw data.
        /// </summary>
        internal override void Cleanup()
        {
            _collSsoCustomGroupRoles = null;
            _collSsoCustomUserRoles = null;
            _collSsoManualGroupRoles = null;
            _collSsoManualUserRoles = null;
            _collSsoRolePermissions = null;

            RawData.Invalidate();
        }
        #endregion
        
        #region InvalidateCollections

        /// <summary>
        /// Forwards the invalidation with the same arguments, but only to collections that have
        /// already been created; a collection that is still null is not built here.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collSsoCustomGroupRoles != null)
                _collSsoCustomGroupRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collSsoCustomUserRoles != null)
                _collSsoCustomUserRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collSsoManualGroupRoles != null)
                _collSsoManualGroupRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collSsoManualUserRoles != null)
                _collSsoManualUserRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collSsoRolePermissions != null)
                _collSsoRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
        }
        
        #endregion


        #region FreeChildUnchangedLazyProperties

        /// <summary>
        /// Like InvalidateCollections, this reaches only collections that already exist, passing
        /// true to each collection's UnloadLazyProperties.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collSsoCustomGroupRoles != null)
                _collSsoCustomGroupRoles.UnloadLazyProperties(true);
            if (_collSsoCustomUserRoles != null)
                _collSsoCustomUserRoles.UnloadLazyProperties(true);
            if (_collSsoManualGroupRoles != null)
                _collSsoManualGroupRoles.UnloadLazyProperties(true);
            if (_collSsoManualUserRoles != null)
                _collSsoManualUserRoles.UnloadLazyProperties(true);
            if (_collSsoRolePermissions != null)
                _collSsoRolePermissions.UnloadLazyProperties(true);
        }
        #endregion

        #region Notification

        #region Child Object Notification
        /// <summary>
        /// Routes an insert notification to the collection whose element descriptor matches the new
        /// child. If that collection has not been created, or the type matches none of the five,
        /// the notification is dropped without effect. The early returns stop the search at the
        /// first match.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();

            if (_collSsoCustomGroupRoles != null && objectType.Equals(ObjectDescriptors.SsoCustomGroupRole))
            {
                _collSsoCustomGroupRoles.OnObjectAdded(notification);
                return;
            }
            if (_collSsoCustomUserRoles != null && objectType.Equals(ObjectDescriptors.SsoCustomUserRole))
            {
                _collSsoCustomUserRoles.OnObjectAdded(notification);
                return;
            }
            if (_collSsoManualGroupRoles != null && objectType.Equals(ObjectDescriptors.SsoManualGroupRole))
            {
                _collSsoManualGroupRoles.OnObjectAdded(notification);
                return;
            }
            if (_collSsoManualUserRoles != null && objectType.Equals(ObjectDescriptors.SsoManualUserRole))
            {
                _collSsoManualUserRoles.OnObjectAdded(notification);
                return;
            }
            if (_collSsoRolePermissions != null && objectType.Equals(ObjectDescriptors.SsoRolePermission))
            {
                _collSsoRolePermissions.OnObjectAdded(notification);
                return;
            }
        }

        /// <summary>
        /// After a bulk insert, the created collection for that child type is invalidated with
        /// recursive false and keepPrivateData true, rather than receiving individual objects. A
        /// collection that is still null is left alone.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            if (_collSsoCustomGroupRoles != null && childObjectType.Equals(ObjectDescriptors.SsoCustomGroupRole))
            {
                _collSsoCustomGroupRoles.Invalidate(false, true);
                return;
            }
            if (_collSsoCustomUserRoles != null && childObjectType.Equals(ObjectDescriptors.SsoCustomUserRole))
            {
                _collSsoCustomUserRoles.Invalidate(false, true);
                return;
            }
            if (_collSsoManualGroupRoles != null && childObjectType.Equals(ObjectDescriptors.SsoManualGroupRole))
            {
                _collSsoManualGroupRoles.Invalidate(false, true);
                return;
            }
            if (_collSsoManualUserRoles != null && childObjectType.Equals(ObjectDescriptors.SsoManualUserRole))
            {
                _collSsoManualUserRoles.Invalidate(false, true);
                return;
            }
            if (_collSsoRolePermissions != null && childObjectType.Equals(ObjectDescriptors.SsoRolePermission))
            {
                _collSsoRolePermissions.Invalidate(false, true);
                return;
            }
        }
        #endregion

        #endregion
        #region AttachChild/AddChild.../RemoveChild...
        /// <summary>
        /// Adds a child to the collection matching its descriptor. When that collection is still
        /// null and initializeCollection is false, the method returns false without creating it.
        /// For example, an SsoManualUserRole arriving while _collSsoManualUserRoles is null and
        /// initializeCollection is false returns false. Otherwise the property getter creates the
        /// collection if needed, and the result of Add is returned. Unknown types return false.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();
            if (objectType.Equals(ObjectDescriptors.SsoCustomGroupRole))
            {
                // The short-circuit && means the getter, which can create and initialise the
                // collection, is reached only if the collection exists or creating it was
                // requested.
                return (_collSsoCustomGroupRoles != null || initializeCollection) && SsoCustomGroupRoles.Add(dataObject);
            }
            else if (objectType.Equals(ObjectDescriptors.SsoCustomUserRole))
            {
                return (_collSsoCustomUserRoles != null || initializeCollection) && SsoCustomUserRoles.Add(dataObject);
            }
            else if (objectType.Equals(ObjectDescriptors.SsoManualGroupRole))
            {
                return (_collSsoManualGroupRoles != null || initializeCollection) && SsoManualGroupRoles.Add(dataObject);
            }
            else if (objectType.Equals(ObjectDescriptors.SsoManualUserRole))
            {
                return (_collSsoManualUserRoles != null || initializeCollection) && SsoManualUserRoles.Add(dataObject);
            }
            else if (objectType.Equals(ObjectDescriptors.SsoRolePermission))
            {
                return (_collSsoRolePermissions != null || initializeCollection) && SsoRolePermissions.Add(dataObject);
            }
            return false;
        }
        #endregion
        #region PerformUpdate

        /// <summary>
        /// An invalid object does nothing and reports success. Own data is written only when the
        /// object is checked out or new. With recursive set, the created collections are updated in
        /// declaration order, and the first one that returns false makes this method return false,
        /// leaving later collections unprocessed.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if ((IsCheckedout || IsNew) && !UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
                if (recursive)
                {
                    if (_collSsoCustomGroupRoles != null && !_collSsoCustomGroupRoles.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                    if (_collSsoCustomUserRoles != null && !_collSsoCustomUserRoles.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                    if (_collSsoManualGroupRoles != null && !_collSsoManualGroupRoles.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                    if (_collSsoManualUserRoles != null && !_collSsoManualUserRoles.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                    if (_collSsoRolePermissions != null && !_collSsoRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }                
            }
            return true;
        }
        
        #endregion
        
        #endregion

        #region Structural Properties

        /// <summary>
        /// Creates a new history object from the factory on every access; nothing is cached.
        /// </summary>
        public SsoRoleHistories History
        {
            get{ return Repository.Factory.CreateSsoRoleHistories(Repository, this); }
        }


        public string Name 
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            // The value is checked against the Name property's metadata before it is stored.
            set
            { 
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value); 
            }
        }

        public string Description 
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            { 
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value); 
            }
        }

        public SsoCustomGroupRoles SsoCustomGroupRoles
        {
            // EnsureInitialized fills the field through the delegate. When the role has no Id, the
            // delegate yields null and no collection is built. Otherwise the collection inherits
            // IsPartiallyLoaded and is initialised with a special select type plus the role's Id.
            get { return EnsureInitialized(ref _collSsoCustomGroupRoles, delegate { SsoCustomGroupRoles collSsoCustomGroupRoles = null; if (Id != null) { collSsoCustomGroupRoles = Repository.Factory.CreateSsoCustomGroupRoles(this, false); collSsoCustomGroupRoles.IsPartiallyLoaded = IsPartiallyLoaded; collSsoCustomGroupRoles.Init(SpecialSelectType.SsoCustomGroupRoles, Id); } return collSsoCustomGroupRoles; }); }
        }

        public SsoCustomUserRoles SsoCustomUserRoles
        {
            get { return EnsureInitialized(ref _collSsoCustomUserRoles, delegate { SsoCustomUserRoles collSsoCustomUserRoles = null; if (Id != null) { collSsoCustomUserRoles = Repository.Factory.CreateSsoCustomUserRoles(this, false); collSsoCustomUserRoles.IsPartiallyLoaded = IsPartiallyLoaded; collSsoCustomUserRoles.Init(SpecialSelectType.SsoCustomUserRoles, Id); } return collSsoCustomUserRoles; }); }
        }

        public SsoManualGroupRoles SsoManualGroupRoles
        {
            get { return EnsureInitialized(ref _collSsoManualGroupRoles, delegate { SsoManualGroupRoles collSsoManualGroupRoles = null; if (Id != null) { collSsoManualGroupRoles = Repository.Factory.CreateSsoManualGroupRoles(this, false); collSsoManualGroupRoles.IsPartiallyLoaded = IsPartiallyLoaded; collSsoManualGroupRoles.Init(SpecialSelectType.SsoManualGroupRoles, Id); } return collSsoManualGroupRoles; }); }
        }

        public SsoManualUserRoles SsoManualUserRoles
        {
            get { return EnsureInitialized(ref _collSsoManualUserRoles, delegate { SsoManualUserRoles collSsoManualUserRoles = null; if (Id != null) { collSsoManualUserRoles = Repository.Factory.CreateSsoManualUserRoles(this, false); collSsoManualUserRoles.IsPartiallyLoaded = IsPartiallyLoaded; collSsoManualUserRoles.Init(SpecialSelectType.SsoManualUserRoles, Id); } return collSsoManualUserRoles; }); }
        }

        public SsoRolePermissions SsoRolePermissions
        {
            // Unlike the other four collections, permissions are selected by the IDRole column of
            // SsoRolePermission, matched against this role's Id converted to an upper-case string.
            get { return EnsureInitialized(ref _collSsoRolePermissions, delegate { SsoRolePermissions collSsoRolePermissions = null; if (Id != null) { collSsoRolePermissions = Repository.Factory.CreateSsoRolePermissions(this, false); collSsoRolePermissions.IsPartiallyLoaded = IsPartiallyLoaded; collSsoRolePermissions.Init(SsoRolePermission.ObjectType.Properties.IDRole, Id.ToString().ToUpper()); } return collSsoRolePermissions; }); }
        }
        

        #endregion


        /// <summary>
        /// A new role starts with an empty-string Name instead of null; Description is not set
        /// here.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            data[ObjectType.Properties.Name.Index] = string.Empty;
        }

        /// <summary>
        /// Goes through the public getters rather than the fields, so a collection whose descriptor
        /// appears in bulkData is created here if it did not exist yet. Descriptors missing from
        /// bulkData leave their collections untouched.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
            if (bulkData.ContainsKey(SsoCustomGroupRole.ObjectType))
                SsoCustomGroupRoles.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(SsoCustomUserRole.ObjectType))
                SsoCustomUserRoles.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(SsoManualGroupRole.ObjectType))
                SsoManualGroupRoles.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(SsoManualUserRole.ObjectType))
                SsoManualUserRoles.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(SsoRolePermission.ObjectType))
                SsoRolePermissions.LoadDataFromBulk(bulkData);
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }
    
    }
    #endregion
}
