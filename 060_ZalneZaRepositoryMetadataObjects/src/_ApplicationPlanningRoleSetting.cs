using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Xml.Xsl;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.ContentPackages;

using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Setting value assigned to an application planning role
  /// </summary>
  public class ApplicationPlanningRoleSetting : DataObjectBase
  {
    #region Private/Internal Fields
    #endregion

    #region Public Static Detail/Master Properties

    /// <summary>
    /// Property descriptor for IDRole
    /// </summary>
    public static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);
    /// <summary>
    /// Property descriptor for IDSetting
    /// </summary>
    public static readonly PropertyDescriptor IDSettingProperty = new PropertyDescriptor("IDSetting", 2, false, 0);
    /// <summary>
    /// Property descriptor for Value
    /// </summary>
    public static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 3, true, 2000);
    /// <summary>
    /// Property descriptor for IDProjectContent
    /// </summary>
    public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 4, true, 0);
    /// <summary>
    /// Property descriptor for ProjectContentState
    /// </summary>
    public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 5, false, 0);
    /// <summary>
    /// Property descriptor for IsProjectContentProtected
    /// </summary>
    public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 6, false, 0);
    #endregion

    #region Public Object Descriptor
    /// <summary>
    /// Object descriptor
    /// </summary>
    public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanningRoleSetting", "ProjectOrModelRoleSetting", IDRoleProperty, null);
    #endregion

    #region Private Property Descriptors
    /// <summary>
    /// Property descriptor for all 6 properties
    /// </summary>
    private static readonly PropertyDescriptor[] AllDescriptors = 
    {
      IDRoleProperty
      ,IDSettingProperty
      ,ValueProperty
      ,IDProjectContentProperty
      ,ProjectContentStateProperty
      ,IsProjectContentProtectedProperty
      
    };
    #endregion

    #region Constructors

    /// <summary>
    /// Constructs initialized, but not loaded object
    /// </summary>
    protected internal ApplicationPlanningRoleSetting()
    {

    }
    #endregion

    #region Properties
    internal override ObjectDescriptor ObjectTypeDescriptor
    {
      get
      { 
        return ObjectType;
      }
    }

    internal override PropertyDescriptor[] PropertyDescriptors
    {
      get
      { 
        return AllDescriptors;
      }
    }

    internal override int InitialCapacity
    {
      get 
      {
        // Seven slots: the six descriptors use indices 1 to 6, which leaves index 0 for the Id.
        return 7;
      }
    }
    #endregion

    #region Clean up and incidental methods
    internal override void Cleanup()
    {
      // This object has no child collections, so only its raw data is invalidated.
      RawData.Invalidate();
    }

    /// <summary>
    /// Intentionally empty: this object has no child collections to invalidate.
    /// </summary>
    internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
    {
    }

    /// <summary>
    /// Frees all unchanged lazy loaded properties
    /// </summary>
    protected override void FreeChildUnchangedLazyProperties()
    {
    }

    /// <summary>
    /// Reacts from the change of the object in the Childs collection. This object has no child collections.
    /// </summary>
    /// <param name="notification">the notification with all details</param>
    internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
    {
    }

    /// <summary>
    /// Add already validated object to one of the collections
    /// </summary>
    /// <param name="dataObject">The child object that should be added.</param>
    /// <param name="initializeCollection">Initializes the collection if not initialized yet</param>
    /// <returns>Always false, because this object has no child collections.</returns>
    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
    {
      // The object has no child collections, so no child can ever be added.
      return false;
    }

    /// <summary>
    /// Updates dirty version of the object to the data store if the object is valid regardless of the IsDirty flag.
    /// </summary>
    /// <remarks>Derived types can overide and apply appropriate operation choosen from the Object,s update options</remarks>
    /// <param name="recursive">Flags if the collections has to be upadted recursively</param>
    /// <param name="throwException">Throw exception if the operation fails.</param>
    /// <returns>The value indicates if the operation was successful</returns>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      // An invalid object is skipped and still reported as a success.
      if (IsValid)
      {
        // Only checked-out or new objects are written to the data store.
        if (IsCheckedout || IsNew)
        {
          if(!Update(throwException))
          {
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Checks whether the passed object is the parent role of this object. A missing parent is always accepted.
    /// </summary>
    /// <param name="user">User whose view of the data is checked.</param>
    /// <param name="parentObject">The possible parent object.</param>
    internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
    {
      // A null parent is always accepted as a match.
      if (parentObject == null)
      {
        return true;
      }
      // The role id is read through the given user's view of the raw data.
      if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDRoleProperty))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Parent object Id changed.
    /// </summary>
    /// <param name="user">User that initiated the change.</param>
    internal override void OnObjectParentChanged(UserDescriptor user)
    {
      // Re-parents this object using the role id as seen by the given user.
      ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDRoleProperty));
    }

    #endregion

    #region Detail Properties
    /// <summary>
    /// History collection of this Object. 
    /// Keeps historical versions of the ApplicationPlanningRoleSetting Object . 
    /// </summary>
    public ApplicationPlanningRoleSettingHistories History
    {
      get 
      { 
        // A new history collection is created on every access.
        return Repository.Factory.CreateApplicationPlanningRoleSettingHistories(Repository, this);
      }
    }
    #endregion

    #region Master Properties
    /// <summary>
    /// The id of the ApplicationPlanningRole object that this ApplicationPlanningRoleSetting instance holds a value for
    /// </summary>
    public ObjectId IDRole
    {
      get
      {
        return GetValue<ObjectId>(IDRoleProperty);
      }
      set
      {
        // Unlike the permission object, this setter is public and takes a raw id. The id is
        // validated, stored, and then the object is re-parented.
        ValidatePropertyValue(IDRoleProperty, value, "IDRole");
        SetValue(IDRoleProperty, value);
        // Must follow SetValue so that the re-parenting reads the new role id.
        OnObjectParentChanged(CurrentUser);
      }
    }
    /// <summary>
    /// The ApplicationPlanningRole object (member) that this instance holds a reference for
    /// </summary>
    /// <remarks>
    /// Assignments can be made only to the ID property
    /// </remarks>
    public ApplicationPlanningRole Role
    {
      get
      {
        // Read only. Returns null when no role id is set instead of throwing; assign a role
        // through IDRole.
        return ApplicationPlanningRoles.GetOrSelect(this.Repository, GetValue<ObjectId>(IDRoleProperty));
      }
    }
    /// <summary>
    /// The id of the Setting object that this ApplicationPlanningRoleSetting instance holds a value for
    /// </summary>
    public ObjectId SettingID
    {
      get
      {
        return GetValue<ObjectId>(IDSettingProperty);
      }
      internal set
      {
        SetValue(IDSettingProperty, value);
      }
    }

    /// <summary>
    /// The Setting object (member) that this ApplicationPlanningRoleSetting instance holds a value for
    /// </summary>
    public Setting Setting
    {
      get
      {
        ObjectId id = GetValue<ObjectId>(IDSettingProperty);
        // A setting is required, so an empty id throws.
        if(ObjectId.IsNullOrEmpty(id))
        {
          throw new EmptyMemberPropertyException(GetType(),ObjectType, Id, "Setting");
        }
        return Settings.GetOrSelect(this.Repository, id);
      }
      set
      {
        // Validation runs before value.Id is dereferenced.
        ValidateObjectPropertyValue(IDSettingProperty, value, "Setting");
        SetValue(IDSettingProperty, value.Id);
      }
    }
    /// <summary>
    /// The Value property
    /// </summary>
    public string Value
    {
      get
      {
        return GetValue<string>(ValueProperty);
      }
      set
      {
        // The Value descriptor allows null and declares a length of 2000; ValidatePropertyValue
        // applies the descriptor's rules before the value is stored.
        ValidatePropertyValue(ValueProperty, value, "Value");
        SetValue(ValueProperty, value);
      }
    }
    /// <summary>
    /// This member holds the ObjectId of the regarding object that is associated trough the associated Master property.<br/>
    /// The Master object can be accessed trough the associated Master property of this class.<br/>
    /// </summary>
    public ObjectId ProjectContentID
    {
      get
      {
        return GetValue<ObjectId>(IDProjectContentProperty);
      }
      internal set
      {
        SetValue(IDProjectContentProperty, value);
      }
    }

    /// <summary>
    /// This is the Master property that accesses the ProjectContent member referred by this object.<br/>
    /// Returns null if no project content is assigned.
    /// </summary>
    public ProjectContent ProjectContent
    {
      get
      {
        // Returns null when no project content is assigned.
        return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(IDProjectContentProperty));
      }
      set
      {
        ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
        // Assigning null clears the project content reference.
        var id = (value != null) ? value.Id : null;
        SetValue(IDProjectContentProperty, id);
      }
    }

    /// <summary>
    /// Gets or sets the current ProjectContentState. Note that this property ignores all state that is inherited from parent objects. 
    /// The EffectiveProjectContentState property gets/set the effective project content state.
    /// </summary>
    public ProjectContentState ProjectContentState
    {
      get
      {
        // Stored as an int and cast to the enum without a range check.
        return (ProjectContentState)GetValue<int>(ProjectContentStateProperty);
      }
      set
      {
        ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
        SetValue(ProjectContentStateProperty, (int)value);
      }
    }


    /// <summary>
    /// Gets or sets the current IsProjectContentProtected. Note that this property ignores the setting that is inherited from parent objects. 
    /// The EffectiveIsProjectContentProtectedFlag property  gets the effective value of the this flag.
    /// </summary>
    public bool IsProjectContentProtected
    {
      get
      {
        return GetValue<bool>(IsProjectContentProtectedProperty);
      }
      set
      {
        ValidatePropertyValue(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
        SetValue(IsProjectContentProtectedProperty, value);
      }
    }

    #endregion
    #region Special Master Property
    /// <summary>
    /// Project Content related setting of this object: Project Content, Project content state and protection.
    /// </summary>
    internal override ContentObjectSetting ContentSetting
    {
      get
      {
        // A fresh snapshot of the current content settings is built on each call.
        return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
    }


    #endregion
    #region Detail Members
    #endregion

    #region Queried Detail members
    #endregion

    #region Custom and special members
    #region Custom and special Methods
    internal override void InitializeDefaultValues(ArrayList data)
    {
      // New settings start with project content state 0 and are unprotected; the Value and
      // reference slots stay uninitialised.
      data[ProjectContentStateProperty.Index] = 0;
      data[IsProjectContentProtectedProperty.Index] = false;
    }
    #endregion
    #endregion
  }

  /// <summary>
  /// Collection of Histories for selected object instance
  /// If needed queried for object with Id property equal to selected instance or filter as other collections and each member contains historical version of selected object instance
  /// </summary>
  public class ApplicationPlanningRoleSettingHistories : HistoryCollectionBase<ApplicationPlanningRoleSettingHistory>
  {
    /// <summary>
    /// Creates new History dataobject
    /// </summary>
    protected override ApplicationPlanningRoleSettingHistory CreateHistory()
    {
      // History entries are bound to the parent setting object.
      return this.Repository.Factory.CreateApplicationPlanningRoleSettingHistory(this.Repository, Parent);
    }
  }
}
