/*
 * Two repository data objects that each link a role to another object: one links an application
 * booking store role to a permission, and the other links a dashboard catalog role to an
 * authorization object. Each keeps its links as ids in RawData and resolves them on each read
 * through the matching GetOrSelect lookup. On check-in, each object first runs its auditor, which
 * reads the role, the linked member, the security level and the security context through explicit
 * interface members, and then hands on to the base check-in. The IDRole value serves as the parent
 * link: IsMyParent compares against it, and the role setter calls OnObjectParentChanged after
 * storing a new id. Only the permission link owns a child collection, of registered role
 * permissions, held in a lazily created field that most hooks skip while it is still null.
 */
namespace ZalneZa.Repository.Metadata
{
  namespace Objects
  {
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Audit;
    using ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Metadata.Objects.Audit;
    /// <summary>
    /// Exposes the role-to-permission link to PermissionToRoleAuditor through the explicit
    /// IPermissionRoleAudit members below.
    /// </summary>
    public class ApplicationBookingStoreRolePermission : DataObjectBase, IPermissionRoleAudit
    {
      /// <summary>
      /// Stays null until ApplicationBookingStoreRoleRegisterredRolePermissions is read, or until
      /// AddChildObject runs with initializeCollection set. Cleanup resets it to null.
      /// </summary>
      private ApplicationBookingStoreRegisterredRolePermissions _collRegisterredRolePermissions;
      internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
      {
        // The audit is built from this object's current state before base.ApplyCheckin runs, so
        // the auditor sees the data as it stands before the base check-in is applied.
        this.AuditNonSoa(new PermissionToRoleAuditor(this, this.Repository));
        base.ApplyCheckin(user, databaseResult);
      }
      IRoleAudit IPermissionRoleAudit.Role
      {
        get
        {
          return this.ApplicationBookingStoreRole;
        }
      }
      string IPermissionRoleAudit.PermissionName
      {
        get
        {
          return this.Permission.Name;
        }
      }
      AuditSecurityLevel IPermissionRoleAudit.SecurityLevel
      {
        get
        {
          // A fixed value, the same for every link of this type whatever the role or permission.
          return AuditSecurityLevel.Consolidation;
        }
      }
      string IPermissionRoleAudit.SecurityContext
      {
        get
        {
          // Resolves the role through the ApplicationBookingStoreRole getter, so an empty IDRole
          // throws EmptyMemberPropertyException here rather than returning a null context.
          return this.ApplicationBookingStoreRole.ApplicationBookingStore.Name;
        }
      }
      Project IPermissionRoleAudit.Project
      {
        get
        {
          return this.ApplicationBookingStoreRole.ApplicationBookingStore.Project;
        }
      }
      /// <summary>
      /// When RawData reports that IDPermission changed, the old id is looked up through
      /// Permissions.GetOrSelect so the auditor gets the previous permission's name. Otherwise
      /// previousName is null and the result is false.
      /// </summary>
      bool IPermissionRoleAudit.CheckPermissionChanged(out string previousName)
      {
        ObjectId oldPermissionId;
        if (this.RawData.CheckValueChanged(ObjectType.Properties.IDPermission, out oldPermissionId))
        {
          previousName = Permissions.GetOrSelect(this.Repository, oldPermissionId, true).Name;
          return true;
        }
        else
        {
          previousName = null;
          return false;
        }
      }
      /// <summary>
      /// Same pattern as CheckPermissionChanged, applied to IDRole. The previous role object is
      /// resolved from the old id, and it is null when IDRole is unchanged.
      /// </summary>
      bool IPermissionRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
      {
        ObjectId oldRoleId;
        if (this.RawData.CheckValueChanged(ObjectType.Properties.IDRole, out oldRoleId))
        {
          previousRole = ApplicationBookingStoreRoles.GetOrSelect(this.Repository, oldRoleId, true);
          return true;
        }
        else
        {
          previousRole = null;
          return false;
        }
      }
      /// <summary>
      /// Protected internal, so code outside this assembly can create instances only through
      /// derived types.
      /// </summary>
      protected internal ApplicationBookingStoreRolePermission() { }
      public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
      {
        return ObjectType;
      }
      internal override int InitialCapacity { get { return 6; } }
      /// <summary>
      /// Dropping the collection reference makes the next read of the collection property build a
      /// fresh collection. Only after that are the raw values invalidated.
      /// </summary>
      internal override void Cleanup()
      {
        this._collRegisterredRolePermissions = null;
        this.RawData.Invalidate();
      }
      /// <summary>
      /// A collection that was never created holds nothing cached, so it is skipped. A created
      /// collection receives all three flags unchanged.
      /// </summary>
      internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
      {
        if (this._collRegisterredRolePermissions != null)
        {
          this._collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
        }
      }
      protected override void FreeChildUnchangedLazyProperties()
      {
        if (_collRegisterredRolePermissions != null)
        {
          (_collRegisterredRolePermissions).UnloadLazyProperties(true);
        }
      }
      /// <summary>
      /// Forwards the insert only when the child is a registered role permission and the collection
      /// already exists. Inserts of other types, or inserts that arrive before the collection is
      /// created, are ignored.
      /// </summary>
      internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
      {
        ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
        if (this._collRegisterredRolePermissions != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission))
        {
          this._collRegisterredRolePermissions.OnObjectAdded(notification);
        }
      }
      /// <summary>
      /// A bulk insert is not added item by item. The existing collection is instead invalidated
      /// non-recursively, with private data kept, so it reloads its contents.
      /// </summary>
      internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
      {
        if (_collRegisterredRolePermissions != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission))
        {
          this._collRegisterredRolePermissions.Invalidate(false, true, InvalidationType.Normal);
        }
      }
      internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
      {
        ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType = dataObject.GetObjectType();
        bool returnValue = false;
        // The short-circuit order matters. The collection property, which creates the collection,
        // is read only when the type matches and either the collection exists or
        // initializeCollection is true. For example, with the field null and initializeCollection
        // false, the method returns false without creating anything.
        if (childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission) && (this._collRegisterredRolePermissions != null || initializeCollection) && this.ApplicationBookingStoreRoleRegisterredRolePermissions.Add(dataObject))
        {
          returnValue = true;
        }
        return returnValue;
      }
      /// <summary>
      /// Saves this object's own data only when it is checked out or new, then the child collection
      /// if one was created. A false result from either step returns at once, so the later step is
      /// skipped. An invalid object returns true without saving anything.
      /// </summary>
      internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
      {
        if (this.IsValid)
        {
          if (this.IsCheckedout || (this.IsNew))
          {
            if (this.UpdateData(throwException, immediateCheckin) == false)
            {
              return false;
            }
          }
          if (this._collRegisterredRolePermissions != null)
          {
            if ((this._collRegisterredRolePermissions).UpdateChilds(recursive, throwException, immediateCheckin) == false)
            {
              return false;
            }
          }
        }
        return true;
      }
      /// <summary>
      /// A null parent counts as a match. Otherwise the parent's Id must equal the IDRole value as
      /// read for the given user.
      /// </summary>
      internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
      {
        if (parentObject == null)
        {
          return true;
        }
        if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
        {
          return true;
        }
        return false;
      }
      internal override void OnObjectParentChanged(UserDescriptor user)
      {
        // Hands the current IDRole to ApplyParentChanges. The ApplicationBookingStoreRole setter
        // calls this right after storing a new id.
        this.ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
      }
      internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
      {
        // The key check comes first because reading the collection property creates the
        // collection. Without the check, bulk data with no entries for this child type would still
        // create an empty collection.
        if (bulkData.ContainsKey(ApplicationBookingStoreRegisterredRolePermission.ObjectType))
        {
          this.ApplicationBookingStoreRoleRegisterredRolePermissions.LoadDataFromBulk(bulkData);
        }
      }
      /// <summary>
      /// Each read asks the factory for a new history object for this link. Nothing is cached.
      /// </summary>
      public ApplicationBookingStoreRolePermissionHistories History { get { return this.Repository.Factory.CreateApplicationBookingStoreRolePermissionHistories(this.Repository, this); } }
      /// <summary>
      /// The internal setter writes the id without validation and without calling
      /// OnObjectParentChanged, unlike the ApplicationBookingStoreRole setter.
      /// </summary>
      public ZalneZa.Common.ObjectId ApplicationBookingStoreRoleID { get { return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole); } internal set { this.SetValue(ObjectType.Properties.IDRole, value); } }
      public ApplicationBookingStoreRole ApplicationBookingStoreRole
      {
        get
        {
          ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole);
          // A null or empty IDRole throws EmptyMemberPropertyException instead of returning null,
          // so callers can rely on getting a role back or an exception.
          if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
          {
            throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ApplicationBookingStoreRole");
          }
          return ApplicationBookingStoreRoles.GetOrSelect(this.Repository, id, true);
        }
        set
        {
          // The steps run in order: validate, store the id, then update the parent link. Swapping
          // the last two would make OnObjectParentChanged read the previous IDRole.
          ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
          this.SetValue(ObjectType.Properties.IDRole, value.Id);
          this.OnObjectParentChanged(CurrentUser);
        }
      }
      public ZalneZa.Common.ObjectId PermissionID { get { return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission); } internal set { this.SetValue(ObjectType.Properties.IDPermission, value); } }
      public Permission Permission
      {
        get
        {
          ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
          // Same empty-id guard as the role getter. The exception names "Permission" as the empty
          // member.
          if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
          {
            throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Permission");
          }
          return Permissions.GetOrSelect(this.Repository, id, true);
        }
        set
        {
          ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
          this.SetValue(ObjectType.Properties.IDPermission, value.Id);
        }
      }
      public ZalneZa.Common.ObjectId ProjectContentID { get { return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent); } internal set { this.SetValue(ObjectType.Properties.IDProjectContent, value); } }
      public ProjectContent ProjectContent
      {
        get
        {
          // Unlike the role and permission getters, this one has no empty-id guard. The stored id,
          // even null, goes straight to ProjectContents.GetOrSelect.
          return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent), true);
        }
        set
        {
          ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
          // This setter accepts null and stores a null id, unlike the role and permission setters,
          // which read value.Id directly.
          ZalneZa.Common.ObjectId tmp = value != null ? value.Id : null;
          this.SetValue(ObjectType.Properties.IDProjectContent, tmp);
        }
      }
      /// <summary>
      /// Stored as an int in the raw data and cast to and from ProjectContentState on each access.
      /// The value is validated as an int before it is stored.
      /// </summary>
      public ProjectContentState ProjectContentState { get { return (ProjectContentState)this.GetValue<int>(ObjectType.Properties.ProjectContentState); } set { this.ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState"); this.SetValue(ObjectType.Properties.ProjectContentState, (int)value); } }
      public bool IsProjectContentProtected { get { return this.GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); } set { this.ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected"); this.SetValue(ObjectType.Properties.IsProjectContentProtected, value); } }
      /// <summary>
      /// Builds a new setting on every read from ProjectContent, ProjectContentState and
      /// IsProjectContentProtected. This includes a ProjectContents lookup for the content.
      /// </summary>
      internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting { get { return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected); } }
      public ApplicationBookingStoreRegisterredRolePermissions ApplicationBookingStoreRoleRegisterredRolePermissions
      {
        get
        {
          return this.EnsureInitialized<ApplicationBookingStoreRegisterredRolePermissions>(ref this._collRegisterredRolePermissions, () =>
            {
              ApplicationBookingStoreRegisterredRolePermissions collObject = null;
              // While Id is null, the factory lambda returns null and no collection is built.
              // Otherwise the collection copies IsPartiallyLoaded and is initialized on IDRolePerm
              // with this object's Id as an upper-cased string, so an id whose text is "ab12" is
              // passed as "AB12".
              if (Id != null) { collObject = this.Repository.Factory.CreateApplicationBookingStoreRegisterredRolePermissions(this, false); collObject.IsPartiallyLoaded = this.IsPartiallyLoaded; collObject.Init(ApplicationBookingStoreRegisterredRolePermission.ObjectType.Properties.IDRolePerm, this.Id.ToString().ToUpper()); }
              return collObject;
            });
        }
      }
      internal override void InitializeDefaultValues(ArrayList data)
      {
        // Sets the defaults by index from the descriptor: state 0, and content not protected.
        data[ObjectType.Properties.ProjectContentState.Index] = 0;
        data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
      }
      /// <summary>
      /// Hides the base ObjectType. GetObjectType returns this descriptor, which the child-type
      /// checks in this class compare against.
      /// </summary>
      public new static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingStoreRolePermission ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreRolePermission;
    }
  }
  namespace Objects
  {
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Audit;
    using ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Metadata.Objects.Audit;
    /// <summary>
    /// Exposes the link between a dashboard catalog role and an authorization object to
    /// SsoMemberToRoleAuditor through the explicit ISsoMemberRoleAudit members below.
    /// </summary>
    public class DashboardCatalogRoleAuthorizationObject : DataObjectBase, ISsoMemberRoleAudit
    {
      internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
      {
        // As in the permission link, the audit runs before base.ApplyCheckin.
        this.AuditNonSoa(new SsoMemberToRoleAuditor(this, this.Repository));
        base.ApplyCheckin(user, databaseResult);
      }
      ISsoMemberAudit ISsoMemberRoleAudit.Member
      {
        get
        {
          return this.AuthorizationObject;
        }
      }
      IRoleAudit ISsoMemberRoleAudit.Role
      {
        get
        {
          return this.DashboardCatalogRole;
        }
      }
      AuditSecurityLevel ISsoMemberRoleAudit.SecurityLevel
      {
        get
        {
          // A fixed level for every link of this type.
          return AuditSecurityLevel.DashboardCatalog;
        }
      }
      string ISsoMemberRoleAudit.SecurityContext
      {
        get
        {
          // Goes through the DashboardCatalogRole getter, so an empty IDRole throws
          // EmptyMemberPropertyException here.
          return this.DashboardCatalogRole.DashboardCatalog.Name;
        }
      }
      Project ISsoMemberRoleAudit.Project
      {
        get
        {
          return this.DashboardCatalogRole.DashboardCatalog.Project;
        }
      }
      /// <summary>
      /// When IDAuthorizationObject changed in RawData, the old id is resolved through
      /// AuthorizationObjects.GetOrSelect so the auditor gets the previous member. Otherwise
      /// previousMember is null and the result is false.
      /// </summary>
      bool ISsoMemberRoleAudit.CheckMemberChanged(out ISsoMemberAudit previousMember)
      {
        ObjectId oldAuthorizationObjectId;
        if (this.RawData.CheckValueChanged(ObjectType.Properties.IDAuthorizationObject, out oldAuthorizationObjectId))
        {
          previousMember = AuthorizationObjects.GetOrSelect(this.Repository, oldAuthorizationObjectId, true);
          return true;
        }
        else
        {
          previousMember = null;
          return false;
        }
      }
      /// <summary>
      /// Same pattern applied to IDRole. The previous role is resolved through
      /// DashboardCatalogRoles.
      /// </summary>
      bool ISsoMemberRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
      {
        ObjectId oldRoleId;
        if (this.RawData.CheckValueChanged(ObjectType.Properties.IDRole, out oldRoleId))
        {
          previousRole = DashboardCatalogRoles.GetOrSelect(this.Repository, oldRoleId, true);
          return true;
        }
        else
        {
          previousRole = null;
          return false;
        }
      }
      protected internal DashboardCatalogRoleAuthorizationObject() { }
      public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
      {
        return ObjectType;
      }
      internal override int InitialCapacity { get { return 3; } }
      /// <summary>
      /// This type has no child collection to drop, so cleanup only invalidates the raw values.
      /// </summary>
      internal override void Cleanup()
      {
        this.RawData.Invalidate();
      }
      /// <summary>
      /// Left empty because this type owns no child collections to invalidate or unload.
      /// </summary>
      internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
      {
      }
      protected override void FreeChildUnchangedLazyProperties()
      {
      }
      internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
      {
        // The child type is unwrapped but never compared or used, so insert notifications have no
        // effect on this object.
        ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
      }
      internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
      {
      }
      /// <summary>
      /// Returns false for every input because this type accepts no child objects.
      /// </summary>
      internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
      {
        ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType = dataObject.GetObjectType();
        bool returnValue = false;
        return returnValue;
      }
      /// <summary>
      /// Same save rule as the permission link, but with no children to save, so recursive has no
      /// effect.
      /// </summary>
      internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
      {
        if (this.IsValid)
        {
          if (this.IsCheckedout || (this.IsNew))
          {
            if (this.UpdateData(throwException, immediateCheckin) == false)
            {
              return false;
            }
          }
        }
        return true;
      }
      /// <summary>
      /// A null parent matches. Otherwise the parent's Id must equal the IDRole value for the given
      /// user.
      /// </summary>
      internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
      {
        if (parentObject == null)
        {
          return true;
        }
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
      internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
      {
      }
      /// <summary>
      /// Each read asks the factory for a new history object. Nothing is cached.
      /// </summary>
      public DashboardCatalogRoleAuthorizationObjectHistories History { get { return this.Repository.Factory.CreateDashboardCatalogRoleAuthorizationObjectHistories(this.Repository, this); } }
      /// <summary>
      /// The internal setter skips validation and does not call OnObjectParentChanged, unlike the
      /// DashboardCatalogRole setter.
      /// </summary>
      public ZalneZa.Common.ObjectId DashboardCatalogRoleID { get { return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole); } internal set { this.SetValue(ObjectType.Properties.IDRole, value); } }
      public DashboardCatalogRole DashboardCatalogRole
      {
        get
        {
          ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole);
          if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
          {
            throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "DashboardCatalogRole");
          }
          return DashboardCatalogRoles.GetOrSelect(this.Repository, id, true);
        }
        // The steps run in order: validate, store, then update the parent link, so
        // OnObjectParentChanged reads the new IDRole.
        set
        {
          ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
          this.SetValue(ObjectType.Properties.IDRole, value.Id);
          this.OnObjectParentChanged(CurrentUser);
        }
      }
      public ZalneZa.Common.ObjectId AuthorizationObjectID { get { return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject); } internal set { this.SetValue(ObjectType.Properties.IDAuthorizationObject, value); } }
      public AuthorizationObject AuthorizationObject
      {
        get
        {
          // An empty member id throws EmptyMemberPropertyException rather than returning null.
          ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
          if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
          {
            throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "AuthorizationObject");
          }
          return AuthorizationObjects.GetOrSelect(this.Repository, id, true);
        }
        set
        {
          ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
          this.SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
        }
      }
      /// <summary>
      /// This type sets no default values.
      /// </summary>
      internal override void InitializeDefaultValues(ArrayList data)
      {
      }
      /// <summary>
      /// Hides the base ObjectType. GetObjectType returns it.
      /// </summary>
      public new static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardCatalogRoleAuthorizationObject ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogRoleAuthorizationObject;
    }
  }
}
