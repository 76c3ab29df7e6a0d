/*
 * Represents a role under a parent Alea, which it finds through the IDProjectOrModel property, and
 * it owns three child collections: authorization objects, settings and permissions. Scalar values
 * are stored in RawData and read or written through GetValue and SetValue, with validation before
 * each public write. The three collection fields stay null until their property getters create
 * them. Cleanup, invalidation, notification and update act only on collections that already exist,
 * while bulk loading and AddChildObject (with initializeCollection) go through the getters and may
 * create them. On check-in the role is audited through a RoleAuditor before the base check-in
 * runs.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The IRoleAudit members are explicit interface implementations, so they can be reached only
    /// through an IRoleAudit reference and not on AleaRole directly.
    /// </summary>
    public class AleaRole : DataObjectBase, IRoleAudit
    {
        // static data

        #region ObjectType

        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.AleaRole ObjectType = ObjectDescriptors.AleaRole;

        #endregion

        #region Auditing
        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            // Auditing comes first and the base check-in second, with the same user and database
            // result passed on unchanged.
            AuditNonSoa(new RoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }

        AuditSecurityLevel IRoleAudit.SecurityLevel
        {
            // Every role reports the same fixed security level, whatever its data.
            get { return AuditSecurityLevel.Olap; }
        }

        string IRoleAudit.SecurityContext
        {
            // Goes through the Alea getter, so it throws EmptyMemberPropertyException when the
            // parent id is null or empty.
            get { return Alea.Name; }
        }

        Project IRoleAudit.Project
        {
            get { return Alea.Project; }
        }

        bool IRoleAudit.CheckNameChanged(out string previousName)
        {
            // Returns whether the Name value in RawData differs from its tracked earlier value,
            // and gives that earlier value through previousName.
            return RawData.CheckValueChanged(ObjectType.Properties.Name, out previousName);
        }
        #endregion

        public bool IsApplicationRole
        {
            get
            {
                // Only the name is compared: a role counts as an application role when the
                // parent's project has a project role whose name matches. Like SecurityContext, it
                // throws when no parent id is set.
                return Alea.Project.ProjectRoles.ContainsName(Name);
            }
        }

        protected internal AleaRole()
            : base()
        {


        }

        #region IdentificationName
        /// <summary>
        ///  Is overriden function which return the identification name for internal and debugging purposes
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                // Reads the raw Name value, so it matches the Name property's getter.
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }
        #endregion

        #region GetObjectType
        /// <summary>
        ///  Description="Ermittelt den Objekttyp zu diesem Objekt."
        /// </summary>
        /// <returns>
        /// Ein ObjectDescriptor-Objekt, welches den Objekttyp beschreibt.
        /// </returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
        #endregion

        #region InitialCapacity
        /// <summary>
        /// Description: Indicates the initial capacity of the RawData property.
        /// </summary>
        internal override int InitialCapacity
        {
            // Eight slots are reserved in RawData before any values are stored.
            get { return 8; }
        }
        #endregion

        #region MakeNameUnique
        /// <summary>
        /// Description: Indicates if the default name should be changed to a unique name.
        /// </summary>
        protected override Boolean MakeNameUnique
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Description: Destroys child objects.
        /// </summary>
        internal override void Cleanup()
        {
            // Dropping the three references makes the next getter call build each collection again
            // from scratch.
            _collRoleAuthorizationObjects = null;

            _collAleaRoleSettings = null;

            _collRolePermissions = null;


            // RawData is invalidated only after the child collections are released.
            RawData.Invalidate();
        }
        #endregion

        #region InvalidateCollections
        /// <summary>
        /// Only collections that were already created are forwarded the invalidation with the same
        /// arguments. A collection that was never created has nothing to invalidate, and it is
        /// simply skipped.
        /// </summary>
        internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType)
        {
            if (_collRoleAuthorizationObjects != null)
            {
                _collRoleAuthorizationObjects.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collAleaRoleSettings != null)
            {
                _collAleaRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collRolePermissions != null)
            {
                _collRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }
        #endregion

        #region FreeChildUnchangedLazyProperties
        /// <summary>
        /// Follows the same null-check pattern as InvalidateCollections and passes true to each
        /// created collection.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collRoleAuthorizationObjects != null)
            {
                _collRoleAuthorizationObjects.UnloadLazyProperties(true);
            }

            if (_collAleaRoleSettings != null)
            {
                _collAleaRoleSettings.UnloadLazyProperties(true);
            }

            if (_collRolePermissions != null)
            {
                _collRolePermissions.UnloadLazyProperties(true);
            }

        }
        #endregion

        #region OnChildObjectAdded
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The descriptor is unwrapped from the notification packet and used to route the new
            // child to at most one collection.
            ObjectDescriptor objectDescriptor = notification.ObjectTypePacket.Unwrap();

            // When the matching collection was never created, the notification falls through every
            // branch and nothing is done with it.
            if (_collRoleAuthorizationObjects != null && objectDescriptor.Equals(ObjectDescriptors.AleaRoleAuthorizationObject))
            {
                _collRoleAuthorizationObjects.OnObjectAdded(notification);
                return;
            }

            if (_collAleaRoleSettings != null && objectDescriptor.Equals(ObjectDescriptors.AleaRoleSetting))
            {
                _collAleaRoleSettings.OnObjectAdded(notification);
                return;
            }

            if (_collRolePermissions != null && objectDescriptor.Equals(ObjectDescriptors.AleaRolePermission))
            {
                _collRolePermissions.OnObjectAdded(notification);
                return;
            }

        }
        #endregion

        #region OnChildObjectsInBulkAdded
        /// <summary>
        /// A bulk add is not merged item by item. The matching collection is invalidated,
        /// non-recursively and keeping private data, so its contents are read again later.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            if (_collRoleAuthorizationObjects != null && childObjectType.Equals(ObjectDescriptors.AleaRoleAuthorizationObject))
            {
                _collRoleAuthorizationObjects.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collAleaRoleSettings != null && childObjectType.Equals(ObjectDescriptors.AleaRoleSetting))
            {
                _collAleaRoleSettings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collRolePermissions != null && childObjectType.Equals(ObjectDescriptors.AleaRolePermission))
            {
                _collRolePermissions.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

        }
        #endregion

        /// <summary>
        /// Description: Adds the given child object to the proper child object collection.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {


            // The result is false when the child's type matches none of the three collections. It
            // is also false when the matching collection does not exist yet and
            // initializeCollection is false. The short-circuit keeps the getter, which would
            // create the collection, from running in that case. Example: a setting child with
            // _collAleaRoleSettings null gives false when initializeCollection is false. When it
            // is true, the getter builds the collection and the result of Add is returned.
            ObjectDescriptor objectDescriptor = dataObject.GetObjectType();

            if (objectDescriptor.Equals(ObjectDescriptors.AleaRoleAuthorizationObject))
            {
                return (_collRoleAuthorizationObjects != null || initializeCollection) && AleaRoleAuthorizationObjects.Add(dataObject);
            }


            if (objectDescriptor.Equals(ObjectDescriptors.AleaRoleSetting))
            {
                return (_collAleaRoleSettings != null || initializeCollection) && AleaRoleSettings.Add(dataObject);
            }


            if (objectDescriptor.Equals(ObjectDescriptors.AleaRolePermission))
            {
                return (_collRolePermissions != null || initializeCollection) && AleaRolePermissions.Add(dataObject);
            }



            return false;
        }

        #region PerformUpdate
        #region PerformUpdate
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object is skipped entirely, and the method still reports success by
            // returning true.
            if (IsValid)
            {


                // The role's own data is written only when it is checked out or new. If that write
                // fails, false is returned before any child collection is touched.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }

                // Children are updated in a fixed order: authorization objects, then settings,
                // then permissions. The first failure returns false, and the collections after it
                // are not updated.
                if (_collRoleAuthorizationObjects != null && !_collRoleAuthorizationObjects.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }

                // Settings are included only when recursive is true, whereas the other two
                // collections are updated whenever they exist.
                if (recursive && _collAleaRoleSettings != null && !_collAleaRoleSettings.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }

                if (_collRolePermissions != null && !_collRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }

            }



            return true;
        }
        #endregion
        #endregion

        #region IsMyParent
        internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is accepted as a match.
            if (parentObject == null)
            {
                return true;
            }

            // The stored parent id is read for the given user and compared with the candidate's
            // Id.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
            {
                return true;
            }


            return false;
        }
        #endregion

        #region OnObjectParentChanged
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The parent id is read for the given user and handed to ApplyParentChanges.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }
        #endregion

        #region LoadDataFromBulk
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Only child types that are present in the bulk dictionary are loaded. Each load goes
            // through the collection getter, so a collection may be created here.
            if (bulkData.ContainsKey(AleaRoleAuthorizationObject.ObjectType))
            {
                AleaRoleAuthorizationObjects.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(AleaRoleSetting.ObjectType))
            {
                AleaRoleSettings.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(AleaRolePermission.ObjectType))
            {
                AleaRolePermissions.LoadDataFromBulk(bulkData);
            }

        }

        #endregion

        #region Properties

        #region History
        public AleaRoleHistories History
        {
            get
            {
                // A new history object is made through the factory on every access. Nothing is
                // cached.
                return Repository.Factory.CreateAleaRoleHistories(Repository, this);
            }
        }
        #endregion
        #region AleaID

        public ObjectId AleaID
        {
            get
            {
                // The raw parent id. Unlike the Alea setter, the internal setter does no
                // validation and does not call OnObjectParentChanged.
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectOrModel, value);
            }
        }

        #endregion

        #region Alea
        public Alea Alea
        {
            get
            {
                ObjectId parentIdentity = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);

                // A null or empty parent id is reported as an EmptyMemberPropertyException naming
                // the Alea member, instead of a lookup with no id.
                if (ObjectId.IsNullOrEmpty(parentIdentity))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Alea");
                }


                // The parent is fetched from the repository by id on every access. It is not held
                // in a field.
                return Aleas.GetOrSelect(this.Repository, parentIdentity, true);


            }
            set
            {
                // Once validated, only value.Id is stored. OnObjectParentChanged then applies the
                // new parent for the current user.
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "Alea");

                SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);

                OnObjectParentChanged(this.CurrentUser);
            }
        }
        #endregion		
        #region Name

        public String Name
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.Name);
            }
            set
            {
                // Validation comes before the store. Description, ChildOrder, ProjectContentState
                // and IsProjectContentProtected follow the same validate-then-SetValue pattern.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }

        #endregion


        #region Description

        public String Description
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.Description);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }

        #endregion


        #region ChildOrder

        public Double? ChildOrder
        {
            get
            {
                return GetValue<Double?>(ObjectType.Properties.ChildOrder);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");
                SetValue(ObjectType.Properties.ChildOrder, value);
            }
        }

        #endregion

        #region ProjectContentID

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

        #endregion

        #region ProjectContent

        public ProjectContent ProjectContent
        {
            get
            {
                // Unlike Alea, no empty-id check is made here, and the stored id goes straight to
                // GetOrSelect.
                return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");


                // Assigning null clears the stored content id rather than throwing here.
                ObjectId valueId = value != null ? value.Id : null;


                SetValue(ObjectType.Properties.IDProjectContent, valueId);
            }
        }

        #endregion

        #region ProjectContentState

        public ProjectContentState ProjectContentState
        {
            get
            {
                // The state is held in RawData as Int32 and cast to the enum on read. The setter
                // casts back to int before both validating and storing.
                return (ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        #endregion

        #region IsProjectContentProtected

        public Boolean IsProjectContentProtected
        {
            get
            {
                return GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        #endregion

        #region ContentSetting
        internal override ContentObjectSetting ContentSetting
        {
            // Built fresh on each call from the current ProjectContent, state and protection flag.
            get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
        }
        #endregion		
        #region AleaRoleAuthorizationObjects
        private AleaRoleAuthorizationObjects _collRoleAuthorizationObjects;

        public AleaRoleAuthorizationObjects AleaRoleAuthorizationObjects
        {

            get
            {
                // EnsureInitialized takes the field by ref and the delegate builds the collection.
                // While the role has no Id, the delegate returns null.
                return EnsureInitialized(ref _collRoleAuthorizationObjects, delegate
                {
                    AleaRoleAuthorizationObjects collAleaRoleAuthorizationObjects = null;


                    if (Id != null)
                    {
                        collAleaRoleAuthorizationObjects = Repository.Factory.CreateAleaRoleAuthorizationObjects(this, false);
                        collAleaRoleAuthorizationObjects.IsPartiallyLoaded = IsPartiallyLoaded;
                        // The collection inherits the role's partial-load flag and is filtered on
                        // its IDRole property, using the role's Id in upper-case string form.
                        collAleaRoleAuthorizationObjects.Init(AleaRoleAuthorizationObject.ObjectType.Properties.IDRole, Id.ToString().ToUpper());

                    }

                    return collAleaRoleAuthorizationObjects;
                });
            }
        }

        #endregion



        #region AleaRoleSettings
        private AleaRoleSettings _collAleaRoleSettings;

        public AleaRoleSettings AleaRoleSettings
        {

            get
            {
                return EnsureInitialized(ref _collAleaRoleSettings, delegate
                {
                    AleaRoleSettings collAleaRoleSettings = null;


                    if (Id != null)
                    {
                        collAleaRoleSettings = Repository.Factory.CreateAleaRoleSettings(this, false);
                        collAleaRoleSettings.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Set up the same way as the authorization objects: partial-load flag
                        // copied, and filtered by IDRole against the upper-case Id.
                        collAleaRoleSettings.Init(AleaRoleSetting.ObjectType.Properties.IDRole, Id.ToString().ToUpper());

                    }

                    return collAleaRoleSettings;
                });
            }
        }

        #endregion



        #region AleaRolePermissions
        private AleaRolePermissions _collRolePermissions;

        public AleaRolePermissions AleaRolePermissions
        {

            get
            {
                return EnsureInitialized(ref _collRolePermissions, delegate
                {
                    AleaRolePermissions collAleaRolePermissions = null;


                    if (Id != null)
                    {
                        collAleaRolePermissions = Repository.Factory.CreateAleaRolePermissions(this, false);
                        collAleaRolePermissions.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Set up the same way again, keyed on AleaRolePermission's IDRole
                        // property.
                        collAleaRolePermissions.Init(AleaRolePermission.ObjectType.Properties.IDRole, Id.ToString().ToUpper());

                    }

                    return collAleaRolePermissions;
                });
            }
        }

        #endregion




        #endregion

        #region InitializeDefaultValues
        /// <summary>
        /// Sets the default values for a new object.
        /// </summary>
        /// <param name="data">The ArrayList of objects passed to the constructor</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // A new role starts with an empty name, content state 0 and no content protection. All
            // other slots in data are left as the caller passed them.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
        #endregion
    }
}
