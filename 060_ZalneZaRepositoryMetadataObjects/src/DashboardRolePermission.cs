using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Log;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
  // *** Specific specification not used ***
  //
  // *** This class is replaceable.  To customize this class please override it! ***

  /// <summary>
  /// Defines semantic object that represents an entity in 'DashboardRolePermission' table.
  /// </summary>
  /// <remarks>
  /// Automatically generated.
  /// Specific specification is not used.
  /// 
  /// This class is replaceable.  To customize this class please override it!
  /// </remarks>
  [AspectTypeDependency(AspectDependencyAction.Order, AspectDependencyPosition.After, typeof(DataObjectTransactionSupportAttribute))]
  public class DashboardRolePermission : DataObjectBase
  {
    /// <summary>
    /// Initializes new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission"/> class.
    /// </summary>
    /// <remarks>
    /// This constructor should never be called explicitly.
    /// 
    /// Automatically generated.
    /// 
    /// This constructor is a part of a framework so its visibility must be marked as "protected internal".
    /// </remarks>
    protected internal DashboardRolePermission()
      : base()    
    {
    }

    /// <summary>
    /// Gets information about type of the object.
    /// </summary>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    /// <returns>
    /// Information about type of the object.
    /// </returns>
    public override ObjectDescriptor GetObjectType()
    {
      return ObjectType;
    }

    /// <summary>
    /// <para>Gets the initial internal collection capacity.</para>
    /// </summary>
    /// <value>The initial capacity.</value>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    internal override int InitialCapacity
    {
      // The capacity matches the number of stored values per object.
      get { return 7; }
    }

    /// <summary>
    /// <para>Invalidates data contents of object and makes it uninitialized.</para>
    /// </summary>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    internal override void Cleanup()
    {
      // Only the raw data is invalidated. This object has no child collections, so the
      // collection-related overrides below do nothing.
      RawData.Invalidate();
    }

    /// <summary>
    /// Invalidates lazy initialized collections.
    /// </summary>
    /// <param name="recursive">
    /// <c>true</c> if child object collections are invalidated too. Otherwise, <c>false</c>.
    /// </param>
    /// <param name="keepPrivateData">
    /// Indicates whether private data should be kept or not.  Should be used with caution.  Must be explicitly set to <c>true</c>.
    /// </param>
    /// <param name="invalidationType">
    /// Type of invalidation - full or partial (without extended data).
    /// </param>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
    {
    }

    /// <summary>
    /// <para>Frees all unchanged lazy initialized properties in the child objects.</para>
    /// </summary>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    protected override void FreeChildUnchangedLazyProperties()
    {
    }
    
    /// <summary>
    /// Handles child object added notification.
    /// </summary>
    /// <param name="notification">
    /// The object added notification object.
    /// </param>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
    {
      // The packet is unwrapped but its result is not used. No child collection is updated,
      // because this object has none.
      ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
    }

    /// <summary>
    /// Handles child objects in bulk added notification.
    /// </summary>
    /// <param name="childObjectType">
    /// Object type of child objects that should be refreshed
    /// </param>
    /// <remarks>
    /// Automatically generated as an implementation of 'ObjectChildrenInBulkAddedNotificationHandler'.
    /// </remarks>
    internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
    {
    }

    /// <summary>
    /// Adds new child object to the proper collection.
    /// </summary>
    /// <param name="dataObject">
    /// The object data.
    /// </param>
    /// <param name="initializeCollection">
    /// If <c>true</c> initial load of the collection may be performed if needed, otherwise it se set as collection is up to date.
    /// </param>
    /// <returns>
    /// <c>true</c> if the data object was added correctly, otherwise <c>false</c>.
    /// </returns>
    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
    {
      ObjectDescriptor childObjectType = dataObject.GetObjectType();

      // No child type is ever accepted here, so this always returns false.
      return false;
    }

    /// <summary>
    /// Saves changes in this object in the DB.
    /// </summary>
    /// <param name="recursive">
    /// Indicates if children should be checked out as well.
    /// </param>
    /// <param name="throwException">
    /// Indicates if exception should be thrown in case that something goes wrong.
    /// </param>
    /// <param name="immediateCheckin">
    /// Indicates if checkin should be performed immediately.
    /// </param>
    /// <returns>
    /// <c>true</c> if the object is updated successfully, otherwise <c>false</c>.
    /// </returns>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
    {
      // Invalid objects and objects that are neither new nor checked out skip saving and still
      // report success. Only a failed UpdateData returns false.
      if (IsValid)
      {
        if (IsCheckedout || IsNew)
        {
          if (!UpdateData(throwException, immediateCheckin))
          {
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Checks if specified object is a parent of this object.
    /// </summary>
    /// <param name="user">
    /// User context in which the object belongs.
    /// </param>
    /// <param name="parentObject">
    /// The potential parent object.
    /// </param>
    /// <returns>
    /// <c>true</c> if specified object is a parent of this object, otherwise <c>false</c>.
    /// </returns>
    /// <remarks>
    /// Automatically generated as a hide implementation of 'ObjectParentValidator'.
    /// </remarks>
    internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
    {
      // A null parent is treated as matching.
      if (parentObject == null)
      {
        return true;
      }
      else if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderOrDashboard))
      {
        return true;
      }

      return false;
    }
    
    /// <summary>
    /// Handles updates on parent source.
    /// </summary>
    /// <param name="user">
    /// User context in which the object belongs.
    /// </param>
    /// <remarks>
    /// Automatically generated as a hide implementation of 'ObjectParentChangedHandler'.
    /// </remarks>
    internal override void OnObjectParentChanged(UserDescriptor user)
    {
      // The parent link is rebuilt from the stored dashboard id, so it must run after that id has
      // been set.
      ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderOrDashboard));
    }
    
    /// <summary>
    /// Initializes bulk data (if any of the bulk parameters are defined).
    /// </summary>
    /// <param name="bulkData">
    /// Data with loaded data for bulk loaded objects of various types.
    /// </param>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
    {
    }

    /// <summary>
    /// Gets a collection with all history instances for this object
    /// For each historical object data is read-only.
    /// </summary>
    /// <returns>Collection holding history objects for this object.</returns>
    public DashboardRolePermissionHistories History { get { return Repository.Factory.CreateDashboardRolePermissionHistories(Repository, this); } }

    /// <summary>
    /// Gets the DashboardID.
    /// </summary>
    public ObjectId DashboardID { get { return GetValue<ObjectId>(ObjectType.Properties.IDFolderOrDashboard); } internal set { SetValue<ObjectId>(ObjectType.Properties.IDFolderOrDashboard, value); } }

    /// <summary>
    /// Gets the Dashboard.
    /// </summary>
    public Dashboard Dashboard
    {
      get
      {
        ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDFolderOrDashboard);

        if (ObjectId.IsNullOrEmpty(id))
        {
          // The dashboard is a required link. An empty id throws instead of returning null.
          throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Dashboard");
        }

        return Dashboards.GetOrSelect(Repository, id, true);
      }

      set
      {
        ValidateObjectPropertyValue(ObjectType.Properties.IDFolderOrDashboard, value, "Dashboard");

        // The id is stored first and the parent change is announced afterwards. If that order were
        // reversed, OnObjectParentChanged would read the previous dashboard id.
        SetValue<ObjectId>(ObjectType.Properties.IDFolderOrDashboard, value.Id);

        OnObjectParentChanged(CurrentUser);
      }
    }

    /// <summary>
    /// Gets the DashboardCatalogRoleID.
    /// </summary>
    public ObjectId DashboardCatalogRoleID { get { return GetValue<ObjectId>(ObjectType.Properties.IDModelRole); } internal set { SetValue<ObjectId>(ObjectType.Properties.IDModelRole, value); } }

    /// <summary>
    /// Gets the DashboardCatalogRole.
    /// </summary>
    public DashboardCatalogRole DashboardCatalogRole
    {
      get
      {
        ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDModelRole);

        if (ObjectId.IsNullOrEmpty(id))
        {
          // The role is required, so an empty id throws.
          throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DashboardCatalogRole");
        }

        return DashboardCatalogRoles.GetOrSelect(Repository, id, true);
      }

      set
      {
        ValidateObjectPropertyValue(ObjectType.Properties.IDModelRole, value, "DashboardCatalogRole");

        SetValue<ObjectId>(ObjectType.Properties.IDModelRole, value.Id);
      }
    }

    /// <summary>
    /// Gets the PermissionID.
    /// </summary>
    public ObjectId PermissionID { get { return GetValue<ObjectId>(ObjectType.Properties.IDPermission); } internal set { SetValue<ObjectId>(ObjectType.Properties.IDPermission, value); } }

    /// <summary>
    /// Gets the Permission.
    /// </summary>
    public Permission Permission
    {
      get
      {
        ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);

        if (ObjectId.IsNullOrEmpty(id))
        {
          // The permission is required, so an empty id throws.
          throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
        }

        return Permissions.GetOrSelect(Repository, id, true);
      }

      set
      {
        ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");

        SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id);
      }
    }

    /// <summary>
    /// Gets the ProjectContentID.
    /// </summary>
    public ObjectId ProjectContentID { get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); } internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value); } }

    /// <summary>
    /// Gets the ProjectContent.
    /// </summary>
    public ProjectContent ProjectContent
    {
      get
      {
        // Unlike the required links, ProjectContent is optional. An empty id reaches GetOrSelect,
        // which returns null for it.
        return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
      }

      set
      {
        ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");

        // Setting null clears the link by storing a null id, so the object is no longer bound to
        // any content.
        ObjectId projectContentId = value != null ? value.Id : null;

        SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, projectContentId);
      }
    }

    /// <summary>
    /// Gets or sets the ProjectContentState.
    /// </summary>
    public ProjectContentState ProjectContentState
    {
      // The value is stored as an int and cast to the enum, so stored values outside the enum
      // still come back as enum values.
      get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
      set
      {
        ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");

        SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
      }
    }

    /// <summary>
    /// Gets or sets the IsProjectContentProtected.
    /// </summary>
    public bool IsProjectContentProtected
    {
      get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
      set
      {
        ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");

        SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
      }
    }

    /// <summary>
    /// Gets the semantic information about this object type.
    /// </summary>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    public new static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardRolePermission
      ObjectType = ObjectDescriptors.DashboardRolePermission;

    /// <summary>
    /// Customization settings of the object. Beside standard <see cref="ContentSetting.Project"/> it provides additional options,
    /// like protection and content state.  
    /// </summary>
    /// <remarks>
    /// Automatically generated in Desktop scope.
    /// Specific specification is used.
    /// </remarks>
    internal override ContentObjectSetting ContentSetting
    {
      get
      {
        // A new setting object is built on each read from the current content, state and
        // protection values. Reading it loads the ProjectContent link.
        return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); 
      }
    }

    /// <summary>
    /// Initializes object values to default values.
    /// </summary>
    /// <param name="data">
    /// An ArrayList that will contain object values after method execution.
    /// </param>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    internal override void InitializeDefaultValues(ArrayList data)
    {
      // New objects start with no content state and without protection. The content link is left
      // unset.
      data[ObjectType.Properties.ProjectContentState.Index] = (int)ProjectContentState.Unknown;
      data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
    }

  } // DashboardRolePermission
} // ZalneZa.Repository.Metadata.Objects
