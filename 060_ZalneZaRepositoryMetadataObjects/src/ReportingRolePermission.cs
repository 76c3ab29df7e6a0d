namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Audit;
    using ZalneZa.Repository.Metadata.ContentPackages;
    using ZalneZa.Repository.Metadata.Objects.Audit;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Represents an object which corresponds to the role-permission association object for a reporting role.
    /// </summary>
    public class ReportingRolePermission : DataObjectBase, IPermissionRoleAudit
    {
        /// <summary>
        /// Child collections
        /// </summary>
        private ReportingRegisterredRolePermissions _collRegisterredRolePermissions;
        /// <summary>
        /// The audit runs before base checkin so the auditor still sees the pending changed values,
        /// such as previous role and permission IDs.
        /// </summary>
        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            this.AuditNonSoa(new PermissionToRoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }

        #region IPermissionRoleAudit Members

        IRoleAudit IPermissionRoleAudit.Role
        {
            get { return this.ReportingRole; }
        }

        string IPermissionRoleAudit.PermissionName
        {
            get { return this.Permission.Name; }
        }

        AuditSecurityLevel IPermissionRoleAudit.SecurityLevel
        {
            get { return AuditSecurityLevel.ReportCatalog; }
        }

        string IPermissionRoleAudit.SecurityContext
        {
            // Throws if the role id is empty, because ReportingRole throws on an empty foreign
            // key.
            get { return this.ReportingRole.Reporting.Name; }
        }

        Project IPermissionRoleAudit.Project
        {
            get { return this.ReportingRole.Reporting.Project; }
        }

        bool IPermissionRoleAudit.CheckPermissionChanged(out string previousName)
        {
            ObjectId previousId;
            // On a change, the previous permission is looked up by its old id so the audit can
            // report its name.
            if (this.RawData.CheckValueChanged<ObjectId>(ObjectType.Properties.IDPermission, out previousId))
            {
                previousName = Permissions.GetOrSelect(this.Repository, previousId, true).Name;
                return true;
            }
            previousName = null;
            return false;
        }

        bool IPermissionRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
        {
            ObjectId previousId;
            // On a change, the previous role is resolved by its old id for the audit.
            if (this.RawData.CheckValueChanged<ObjectId>(ObjectType.Properties.IDRole, out previousId))
            {
                previousRole = ReportingRoles.GetOrSelect(this.Repository, previousId, true);
                return true;
            }
            previousRole = null;
            return false;
        }

        #endregion //IPermissionRoleAudit Members

        /// <summary>
        /// protected internal constructor. Do not use this constructor
        /// in your own code, this constructor supports inherited objects.
        /// </summary>
        protected internal ReportingRolePermission()
        {
        }

        /// <summary>
        /// Gets the object descriptor (or meta-data) which describes this 
        /// object. This object descriptor contains information such as the 
        /// properties of this object, the name of the stored procedures that 
        /// act on this object, and more.
        /// </summary>
        /// <returns>An object descriptor describing this object.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #region Cache management methods
        internal override int InitialCapacity
        {
            // Returns the capacity of 6 that this type reports to the cache.
            get { return 6; }
        }

        internal override void Cleanup()
        {
            // Dropping the child collection makes the next access rebuild it lazily.
            this._collRegisterredRolePermissions = null;

            // Only this object's raw data is invalidated, and child data is left alone.
            this.RawData.Invalidate(); // Do not recurse into child's raw data
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (this._collRegisterredRolePermissions != null)
            {
                this._collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            // By default, unload registration object that are unchanged and that don't have unloaded changes.
            // (we keep the modified registration object in memory for saving) 
            if (this._collRegisterredRolePermissions != null)
            {
                // Free unchanged lazy loaded properties
                this._collRegisterredRolePermissions.UnloadLazyProperties(true);
            }
        }

        #endregion //Cache management methods

        #region Parent child collection update methods

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();

            // A notification is forwarded only when the child collection has been loaded;
            // otherwise the child is picked up on first load.
            if (this._collRegisterredRolePermissions != null && objectType.Equals(ObjectDescriptors.ReportingRegisterredRolePermission))
            {
                this._collRegisterredRolePermissions.OnObjectAdded(notification);
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            if (this._collRegisterredRolePermissions != null && childObjectType.Equals(ObjectDescriptors.ReportingRegisterredRolePermission))
            {
                // Bulk-added children are not merged, so the loaded collection is invalidated and
                // reloaded on demand.
                this._collRegisterredRolePermissions.Invalidate(false, true, InvalidationType.Normal);
            }
        }

        #endregion //Parent child collection update methods

        #region Parent child update methods

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor type = dataObject.GetObjectType();

            // The child is only added when the collection exists or initialization is requested.
            // Reading the property creates the collection, and for an object without an id it is
            // null.
            return type.Equals(ObjectDescriptors.ReportingRegisterredRolePermission)
                && (this._collRegisterredRolePermissions != null || initializeCollection)
                && this.ReportingRoleRegisterredRolePermissions.Add(dataObject);
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects are skipped and still report success.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    // Own data is saved before the children, and the first failure stops the
                    // update.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                if (this._collRegisterredRolePermissions != null && !this._collRegisterredRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion //Parent child update methods

        #region Parent object changed methods

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as a match.
            if (parentObject == null) return true;
            // The parent object is a valid parent if the object id is the same as the object id this object is related to
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
            {
                return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            this.ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }


        #endregion //Parent object changed methods

        #region LoadDataFromBulk

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            if (bulkData.ContainsKey(ReportingRegisterredRolePermission.ObjectType))
            {
                this.ReportingRoleRegisterredRolePermissions
                    .LoadDataFromBulk(bulkData);
            }
        }

        #endregion //LoadDataFromBulk

        #region History

        /// <summary>
        /// Gets the history of this object.
        /// </summary>
        /// <value>A <see cref="ReportingRolePermissionHistories"/> object.</value>
        public ReportingRolePermissionHistories History
        {
            get
            {
                return Repository.Factory.CreateReportingRolePermissionHistories(this.Repository, this);
            }
        }

        #endregion //History

        #region Properties

        /// <summary>
        /// Gets/sets the value of ReportingRoleID in the RawData object wrapped by this object
        /// </summary>
        /// <value>Gets/sets the value of ReportingRoleID property</value>
        public ObjectId ReportingRoleID
        {
            get
            {
                return this.GetValue<ObjectId>(ObjectType.Properties.IDRole);
            }
            internal set
            {
                this.SetValue(ObjectType.Properties.IDRole, value);
            }
        }

        /// <summary>
        /// Gets/sets the value of ReportingRole in the RawData object wrapped by this object
        /// </summary>
        /// <value>Gets/sets the value of ReportingRole property</value>
        public ReportingRole ReportingRole
        {
            get
            {
                ObjectId fkValue = this.GetValue<ObjectId>(ObjectType.Properties.IDRole);
                if (ObjectId.IsNullOrEmpty(fkValue))
                {
                    // A missing role id throws instead of returning null.
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "ReportingRole");
                }
                return ReportingRoles.GetOrSelect(this.Repository, fkValue, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
                this.SetValue<ObjectId>(ObjectType.Properties.IDRole, value.Id);
                // Setting the role moves this object under the new parent; the permission setter
                // does no such step.
                this.OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets/sets the value of PermissionID in the RawData object wrapped by this object
        /// </summary>
        /// <value>Gets/sets the value of PermissionID property</value>
        public ObjectId PermissionID
        {
            get
            {
                return this.GetValue<ObjectId>(ObjectType.Properties.IDPermission);
            }
            internal set
            {
                this.SetValue(ObjectType.Properties.IDPermission, value);
            }
        }

        /// <summary>
        /// Gets/sets the value of Permission in the RawData object wrapped by this object
        /// </summary>
        /// <value>Gets/sets the value of Permission property</value>
        public Permission Permission
        {
            get
            {
                ObjectId fkValue = this.GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                if (ObjectId.IsNullOrEmpty(fkValue))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "Permission");
                }
                return Permissions.GetOrSelect(this.Repository, fkValue, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                this.SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id);
            }
        }

        /// <summary>
        /// Gets/sets the value of ProjectContentID in the RawData object wrapped by this object
        /// </summary>
        /// <value>Gets/sets the value of ProjectContentID property</value>
        public ObjectId ProjectContentID
        {
            get
            {
                return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                this.SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }

        /// <summary>
        /// Gets/sets the value of ProjectContentState in the RawData object wrapped by this object
        /// </summary>
        /// <value>Gets/sets the value of ProjectContentState property</value>
        public ProjectContentState ProjectContentState
        {
            get
            {
                return (ProjectContentState)this.GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                this.SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Gets/sets the value of ProjectContent in the RawData object wrapped by this object
        /// </summary>
        /// <value>Gets/sets the value of ProjectContent property</value>
        public ProjectContent ProjectContent
        {
            get
            {
                ObjectId fkID = this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
                // Unlike the role and permission properties, a null or empty content id is not
                // rejected here before lookup.
                ProjectContent obj = ProjectContents.GetOrSelect(this.Repository, fkID, true);
                return obj;
            }
            set
            {
                // Validate value about to be set
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // Null is allowed and clears the content link.
                ObjectId newID = (value != null) ? value.Id : null;
                this.SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, newID);
            }
        }

        /// <summary>
        /// Gets/sets the value of IsProjectContentProtected in the RawData object wrapped by this object
        /// </summary>
        /// <value>Gets/sets the value of IsProjectContentProtected property</value>
        public bool IsProjectContentProtected
        {
            get
            {
                return this.GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                this.SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                return new ContentObjectSetting(
                    this.ProjectContent,
                    this.ProjectContentState,
                    this.IsProjectContentProtected);
            }
        }

        #endregion //Properties

        #region Navigation objects

        /// <summary>
        /// Gets a collection of the ReportingRegisterredRolePermission objects that are 
        /// children of this object.
        /// </summary>
        /// <value>A ReportingRegisterredRolePermissions collection.</value>
        public ReportingRegisterredRolePermissions ReportingRoleRegisterredRolePermissions
        {
            get
            {
                return EnsureInitialized(ref this._collRegisterredRolePermissions, delegate
                {
                    ReportingRegisterredRolePermissions coll = null;
                    // Without an id the collection stays null, so a new unsaved object has no
                    // children to load.
                    if ((Id != null))
                    {
                        coll = this.Repository.Factory.CreateReportingRegisterredRolePermissions(this, false);
                        coll.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Children are filtered by this id in uppercase text.
                        coll.Init(ReportingRegisterredRolePermission.ObjectType.Properties.IDRolePerm, Id.ToString().ToUpper());
                    }
                    return coll;
                });
            }
        }
        #endregion // Navigation objects

        #region InitializationDefaultValue

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with ProjectContentState 0 and are not protected.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = (bool)(bool?)false;
        }


        #endregion //InitializationDefaultValue

        /// <summary>/// The ObjectType/// </summary>
        public static readonly ObjectDescriptorClasses.ReportingRolePermission ObjectType = ObjectDescriptors.ReportingRolePermission;
    }
}
