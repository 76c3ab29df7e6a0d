using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Xml.Xsl;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Permission assigned to an application planning role
  /// </summary>
  public class ApplicationPlanningRolePermission : DataObjectBase
  {
    #region Private/Internal Fields
    /// <summary>
    /// List of members in the associated collection
    /// </summary>
    private ApplicationPlanningRegisterredRolePermissions _collRegisterredRolePermissions;
    #endregion

    #region Public Static Detail/Master Properties

    /// <summary>
    /// Property descriptor for IDRole
    /// </summary>
    public static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);
    /// <summary>
    /// Property descriptor for IDPermission
    /// </summary>
    public static readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 2, false, 0);
    /// <summary>
    /// Property descriptor for IDProjectContent
    /// </summary>
    public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 3, true, 0);
    /// <summary>
    /// Property descriptor for ProjectContentState
    /// </summary>
    public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 4, false, 0);
    /// <summary>
    /// Property descriptor for IsProjectContentProtected
    /// </summary>
    public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 5, false, 0);
    #endregion

    #region Public Object Descriptor
    /// <summary>
    /// Object descriptor
    /// </summary>
    public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanningRolePermission", "ProjectOrModelRolePermission", IDRoleProperty, null);
    #endregion

    #region Private Property Descriptors
    /// <summary>
    /// Property descriptor for all 5 properties
    /// </summary>
    private static readonly PropertyDescriptor[] AllDescriptors = 
    {
      IDRoleProperty
      ,IDPermissionProperty
      ,IDProjectContentProperty
      ,ProjectContentStateProperty
      ,IsProjectContentProtectedProperty
      
    };
    #endregion

    #region Constructors

    /// <summary>
    /// Constructs initialized, but not loaded object
    /// </summary>
    protected internal ApplicationPlanningRolePermission()
    {

    }
    #endregion

    #region Properties
    /// <summary>
    /// Returns the shared static descriptor, so every instance reports the same object type that
    /// ApplicationPlanningRolePermissions uses as its content type.
    /// </summary>
    internal override ObjectDescriptor ObjectTypeDescriptor
    {
      get
      { 
        return ObjectType;
      }
    }

    /// <summary>
    /// The order of AllDescriptors is the order the base class sees; each descriptor's index (1 to
    /// 5) must match the slot it addresses in the raw data list.
    /// </summary>
    internal override PropertyDescriptor[] PropertyDescriptors
    {
      get
      { 
        return AllDescriptors;
      }
    }

    /// <summary>
    /// Six slots: the five property descriptors use indices 1 to 5, which leaves index 0 for the Id
    /// that the collections read through IdProperty.Index.
    /// </summary>
    internal override int InitialCapacity
    {
      get 
      {
        return 6;
      }
    }
    #endregion

    #region Clean up and incidental methods
    /// <summary>
    /// Drops the lazily built child collection before invalidating raw data, so the next access to
    /// ApplicationPlanningRoleRegisterredRolePermissions builds a fresh collection instead of
    /// reusing stale members.
    /// </summary>
    internal override void Cleanup()
    {
      _collRegisterredRolePermissions = null;
      RawData.Invalidate();
    }

    /// <summary>
    /// Only a collection that has already been built is invalidated; a null field means nothing has
    /// been loaded yet, so there is nothing to reset.
    /// </summary>
    internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
    {
      if(_collRegisterredRolePermissions != null)
      {
        _collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
      }
    }

    /// <summary>
    /// Frees all unchanged lazy loaded properties
    /// </summary>
    protected override void FreeChildUnchangedLazyProperties()
    {
      // Passes true to the child collection so its members also drop their unchanged lazy data; an
      // unbuilt collection is skipped.
      if(_collRegisterredRolePermissions != null)
      {
        _collRegisterredRolePermissions.UnloadLazyProperties(true);
      }
    }

    /// <summary>
    /// Reacts from the change of the object in the Childs collection. The object with exactly the same Type and ID has been added to the collection.
    /// Based on the argument type it forwards the notification to the Children Collections that manages that particular notified object.
    /// </summary>
    /// <param name="notification">the notification with all details</param>
    internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
    {
      // Insert notifications are forwarded only when the collection already exists and the
      // inserted type matches; otherwise the object is picked up when the collection is first
      // loaded.
      if((_collRegisterredRolePermissions != null) && notification.ObjectType.ClassTypeEquals(ApplicationPlanningRegisterredRolePermission.ObjectType))
      {
        _collRegisterredRolePermissions.OnObjectAdded(notification);
      }
    }

    /// <summary>
    /// Add already validated object to one of the collections
    /// </summary>
    /// <param name="dataObject">The child object that should be added.</param>
    /// <param name="initializeCollection">Initializes the collection if not initialized yet</param>
    /// <returns>Returns true if the object has been added, and false if the object could not be added because its parent collection is not initialized.</returns>
    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
    {
      // The collection is built only when initializeCollection is true. If the field is still null
      // and initializeCollection is false, the call returns false and the property getter is never
      // reached, so no load is started.
      if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningRegisterredRolePermission.ObjectType) 
        && ((_collRegisterredRolePermissions != null || initializeCollection) && ApplicationPlanningRoleRegisterredRolePermissions.Add(dataObject)))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Updates dirty version of the object to the data store if the object and all members in its collections are valid regardless of the IsDirty flag.
    /// </summary>
    /// <remarks>Derived types can overide and apply appropriate operation choosen from the Object,s update options</remarks>
    /// <param name="recursive">Flags if the collections has to be upadted recursively</param>
    /// <param name="throwException">Throw exception if the operation fails.</param>
    /// <returns>The value indicates if the operation was successful</returns>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      // An invalid object is skipped and still counts as success, so the method returns true
      // without writing anything.
      if (IsValid)
      {
        // Only checked-out or new objects are written; a failed write stops the method before any
        // child collection is touched.
        if (IsCheckedout || IsNew)
        {
          if(!Update(throwException))
          {
            return false;
          }
        }
        // Children are updated only after the parent write has succeeded. An unbuilt collection
        // holds no pending changes, so it is skipped.
        if(_collRegisterredRolePermissions != null && !_collRegisterredRolePermissions.UpdateChilds(recursive, throwException))
        {
          return false;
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
      // A null parent is always accepted, so callers with no parent context never reject this
      // object.
      if (parentObject == null)
      {
        return true;
      }
      // The role id is read through the given user's view of the raw data rather than the current
      // user's, so the answer depends on what that user can see.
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
      // Re-parents this object using the role id as the given user sees it; called after IDRole
      // has been written.
      ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDRoleProperty));
    }

    #endregion

    #region Detail Properties
    /// <summary>
    /// History collection of this Object. 
    /// Keeps historical versions of the ApplicationPlanningRolePermission Object . 
    /// </summary>
    public ApplicationPlanningRolePermissionHistories History
    {
      get 
      { 
        // A new history collection is created on every access; callers that need the same instance
        // should keep their own reference.
        return Repository.Factory.CreateApplicationPlanningRolePermissionHistories(Repository, this);
      }
    }
    #endregion

    #region Master Properties
    /// <summary>
    /// The id of the ApplicationPlanningRole object that this ApplicationPlanningRolePermission instance holds a value for
    /// </summary>
    public ObjectId ApplicationPlanningRoleID
    {
      get
      {
        // Reads the raw id without loading the role; the internal setter writes the id alone and,
        // unlike the object setter, does not call OnObjectParentChanged.
        return GetValue<ObjectId>(IDRoleProperty);
      }
      internal set
      {
        SetValue(IDRoleProperty, value);
      }
    }

    /// <summary>
    /// The ApplicationPlanningRole object (parent) that contains/owns this ApplicationPlanningRolePermission instance
    /// </summary>
    public ApplicationPlanningRole ApplicationPlanningRole
    {
      get
      {
        ObjectId id = GetValue<ObjectId>(IDRoleProperty);
        // An empty role id throws instead of returning null, because the role is the required
        // parent.
        if(ObjectId.IsNullOrEmpty(id))
        {
          throw new EmptyMemberPropertyException(GetType(),ObjectType, Id, "ApplicationPlanningRole");
        }
        return ApplicationPlanningRoles.GetOrSelect(this.Repository, id);
      }
      set
      {
        // The value is validated before its Id is read; whether a null value is rejected is
        // decided by ValidateObjectPropertyValue.
        ValidateObjectPropertyValue(IDRoleProperty, value, "IDRole");
        SetValue(IDRoleProperty, value.Id);
        // Must run after SetValue so that ApplyParentChanges sees the new role id.
        OnObjectParentChanged(CurrentUser);
      }
    }

    /// <summary>
    /// The id of the Permission object that this ApplicationPlanningRolePermission instance holds a value for
    /// </summary>
    public ObjectId PermissionID
    {
      get
      {
        return GetValue<ObjectId>(IDPermissionProperty);
      }
      internal set
      {
        SetValue(IDPermissionProperty, value);
      }
    }

    /// <summary>
    /// The Permission object (member) that this ApplicationPlanningRolePermission instance holds a value for
    /// </summary>
    public Permission Permission
    {
      get
      {
        ObjectId id = GetValue<ObjectId>(IDPermissionProperty);
        // A permission is required, so an empty id throws instead of returning null.
        if(ObjectId.IsNullOrEmpty(id))
        {
          throw new EmptyMemberPropertyException(GetType(),ObjectType, Id, "Permission");
        }
        return Permissions.GetOrSelect(this.Repository, id);
      }
      set
      {
        ValidateObjectPropertyValue(IDPermissionProperty, value, "Permission");
        SetValue(IDPermissionProperty, value.Id);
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
        // The project content is optional: ProjectContents.GetOrSelect returns null for a null or
        // empty id, so no exception is raised here.
        return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(IDProjectContentProperty));
      }
      set
      {
        ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
        // A null value clears the reference by storing a null id.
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
        // Stored as an int; a stored number with no matching enum member is still cast without any
        // error.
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
        // A new snapshot is built on each call, and each part of it is read through the public
        // getters at that moment.
        return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
    }


    #endregion
    #region Detail Members
    #endregion

    #region Queried Detail members
    #endregion

    #region DetailCollection

    /// <summary>
    /// Exposes all detail collection members that hold ApplicationPlanningRegisterredRolePermission for particular ApplicationPlanningRolePermission.
    /// This collection is maintained so that user object context allways  holds all detail objects determined by Id property of this object throughout the life of the selected object instance.
    /// </summary>
    public ApplicationPlanningRegisterredRolePermissions ApplicationPlanningRoleRegisterredRolePermissions
    {
      get
      {
        // The factory lambda runs only while the field is null. If Id is null it returns null, so
        // the collection is not built for an object without an id.
        return EnsureInitialized(ref _collRegisterredRolePermissions, () =>
        {
          ApplicationPlanningRegisterredRolePermissions collection = null;
          if(Id != null)
          {
            collection = Repository.Factory.CreateApplicationPlanningRegisterredRolePermissions(this, false);
            // Filters on the child's IDRolePerm equal to this object's Id in upper case; the
            // filter string must match the stored form of the id.
            collection.Init(ApplicationPlanningRegisterredRolePermission.IDRolePermProperty, Id.ToString().ToUpper());
          }
          return collection;
        });
      }
    }
    #endregion

    #region Custom and special members
    #region Custom and special Methods
    internal override void InitializeDefaultValues(ArrayList data)
    {
      // New objects start with state 0 and are unprotected; indices come from the descriptors, so
      // the slot layout must stay in step with them.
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
  public class ApplicationPlanningRolePermissionHistories : HistoryCollectionBase<ApplicationPlanningRolePermissionHistory>
  {
    /// <summary>
    /// Creates new History dataobject
    /// </summary>
    protected override ApplicationPlanningRolePermissionHistory CreateHistory()
    {
      // Each history entry is created against the parent object of this history collection.
      return this.Repository.Factory.CreateApplicationPlanningRolePermissionHistory(this.Repository, Parent);
    }
  }

  /// <summary>
  /// Represents historical version of particular object  of a selected object instance.
  /// </summary>
  public class ApplicationPlanningRolePermissionHistory : HistoryBase
  {
    internal ApplicationPlanningRolePermissionHistory(DataObjectBase parent) : base(parent)
    {
    }

    #region Properties

    #region Detail Properties
    #endregion
    #region Master Properties
    /// <summary>
    /// The id of the object that is held as a value by this instance like reference
    /// </summary>
    public ObjectId IDRole 
    {
      get
      {
        // OnAccess runs before every read, so the history data is made available before it is
        // read.
        OnAccess();
        return RawData.GetValue<ObjectId>(IDRoleProperty);
      }
    }
    /// <summary>
    /// The id of the object that is held as a value by this instance like reference
    /// </summary>
    public ObjectId IDPermission 
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>(IDPermissionProperty);
      }
    }
    public ObjectId IDProjectContent
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>(IDProjectContentProperty);
      }
    }

    /// <summary>
    /// Integer value that represents Project content state
    /// </summary>
    public int ProjectContentState
    {
      get
      {
        OnAccess();
        return RawData.GetValue<int>(ProjectContentStateProperty);
      }
    }
    /// <summary>
    /// Flag that tells whether the project content is protected
    /// </summary>
    public bool IsProjectContentProtected
    {
      get
      {
        OnAccess();
        return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
      }
    }
    #endregion
    #endregion
    #region Custom and Special Members
    #endregion
    #region Private Properties

    /// <summary>
    /// These private descriptors must keep the same names and indices as those on
    /// ApplicationPlanningRolePermission, because both read the same raw data layout.
    /// </summary>
    private static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);
    private static readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 2, false, 0);
    private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 3, true, 0);
    private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 4, false, 0);
    private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 5, false, 0);

    #endregion
  }
  /// <summary>
  /// Collection of ApplicationPlanningRolePermission objects
  /// </summary>
  public class ApplicationPlanningRolePermissions : DataCollectionBase<ApplicationPlanningRolePermission>
  {
    #region Creating new collection

    #endregion
    #region Primary initialization methods

    #region producing object
    internal static ApplicationPlanningRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      // A null or empty id returns null without touching the cache or the store.
      if (ObjectId.IsNullOrEmpty(id))
      {
        return null;
      }
      ApplicationPlanningRolePermission dataObject;
      var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
      // The cache is checked first, as seen by the repository user; only on a miss is a one-object
      // query built.
      if (repository.Cache.GetObjectIfVisible<ApplicationPlanningRolePermission>(user, id, out dataObject, checkTypeConsistency))
      {
        return dataObject;
      }

      var instance = repository.Factory.CreateApplicationPlanningRolePermissions(null, true);
      if (instance != null)
      {
        instance.Init(id);
        // GetOnlyOne returns the single match for the id.
        return instance.GetOnlyOne();
      }
      return null;
    }

    #endregion

    #endregion
    #region Constructors
    /// <summary>
    /// Constructor. 
    /// </summary>
    protected internal ApplicationPlanningRolePermissions(DataObjectBase parent) : base(parent)
    {
    }

    #endregion
    #region Base Class Override Methods
    internal override ObjectDescriptor ContentTypeDescriptor
    {
      get { return ApplicationPlanningRolePermission.ObjectType; }
    }

    /// <summary>
    /// Creates the appropriate DataObject member and initializes it with the passed data if it is not valid yet.
    /// </summary>
    /// <param name="data">Objects data used for initialization of the new member</param>
    /// <param name="loadingType">Method used for creation of the new object</param>
    /// <returns>The object with the new dataset</returns>
    internal override ApplicationPlanningRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      // The Id slot is converted to a string and parsed again, so the stored value can be any type
      // whose ToString gives a valid id.
      var metadataId = new ObjectId(data[IdProperty.Index].ToString());
      var dataObject = this.Repository.Factory.CreateApplicationPlanningRolePermission(metadataId);
      // If the factory returns an object that is already valid, it is returned as it is and the
      // passed data is ignored.
      if (dataObject != null && !dataObject.IsValid)
      {
        dataObject.InitObjectData(data, loadingType);
      }
      return dataObject;
    }

    /// <summary>
    /// Adds new item with a new Id to the collection.
    /// </summary>
    /// <returns>Returns a new ApplicationPlanningRolePermission object that is added to the collection</returns>
    public ApplicationPlanningRolePermission Add()
    {
      // Each call generates a new id, so repeated calls always add distinct objects.
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds the new object to the collection. The new object's properties are initalized to the default values. (The properties that have not default values remain unititalized)
    /// Parent object is also assigned if ApplicationPlanningRole is the parent object of this collection.
    /// </summary>
    public ApplicationPlanningRolePermission Add(ObjectId id)
    {
      ApplicationPlanningRolePermission dataObject = null;
      if (!IsReadOnly)
      {
        var newObject = this.Repository.Factory.CreateApplicationPlanningRolePermission(id);
        // If the factory returns an object that is already valid for this id, nothing is added and
        // the method returns null.
        if (newObject != null && !newObject.IsValid)
        {
          newObject.InitNewObject();
          // The parent role is set only when this collection belongs to a role; in any other
          // context the new object stays without a parent.
          if (ParentObject is ApplicationPlanningRole)
          {
            newObject.ApplicationPlanningRole = (ApplicationPlanningRole)ParentObject;
          }
          AddMemberToCollection(newObject, true);
          dataObject = newObject;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), this.ContentTypeDescriptor);
      }
      return dataObject;
    }

    /// <summary>
    /// Callback method that is called when an object is added in the data store.
    /// </summary>
    /// <param name="notification">Object inserted notification with all needed details</param>
    internal void OnObjectAdded(ObjectInsertedNotification notification)
    {
      // Read-only views and collections waiting for a refresh ignore inserts; the refresh will
      // bring the object in.
      if (!IsReadOnly && !IsRefreshRequested)
      {
        var objectId = (ObjectId)notification.Data[IdProperty.Index];
        var dataObject = this.Repository.Factory.CreateApplicationPlanningRolePermission(objectId);
        // An object that is already valid is assumed to be loaded elsewhere, so it is not added a
        // second time.
        if (dataObject != null && !dataObject.IsValid)
        {
          dataObject.InitObjectData(notification);
          AddMemberToCollection(dataObject, true);
        }
      }
    }
    #endregion


    #region Collection View Factory
    /// <summary>
    /// Gets the new view factory
    /// </summary>
    public ApplicationPlanningRolePermissionsViewFactory ViewFactory
    {
      get
      {
        return new ApplicationPlanningRolePermissionsViewFactory(this);
      }
    }

    #region Type safe view factory
    /// <summary>
    /// CollectionViewFactory class for ApplicationPlanningRolePermission type collection
    /// </summary>
    public sealed class ApplicationPlanningRolePermissionsViewFactory : CollectionViewFactory<ApplicationPlanningRolePermissions, ApplicationPlanningRolePermission>
    {
      internal ApplicationPlanningRolePermissionsViewFactory(ApplicationPlanningRolePermissions collection) : base(collection)
      {
      }

      /// <summary>
      /// Creates new view of the current collection (view means read only clone collection that shares the same members).
      /// The new view will have all appropriate properties (filter modifiers) set to the passed values.
      /// </summary>
      /// <param name="filter">Description of newly created view's filtering properties</param>
      /// <returns>A clone view that share the same member objects</returns>
      public ApplicationPlanningRolePermissions CreateFilteredView(SelectionFilter filter)
      {
        // The filter's ToString output is what gets stored as the custom filter, so the filter's
        // string form defines the view.
        ArgumentValidator.IsNotNull("filter", filter);
        ApplicationPlanningRolePermissions view = Collection.Repository.Factory.CreateApplicationPlanningRolePermissions(null, true);
        if (view != null)
        {
          view.Init(Collection);
          view.SelectionSettings.CustomFilters.Add(filter.ToString());
          // Set last, after Init and the filter, so those setup steps run while the view is still
          // writable.
          view.IsReadOnly = true;
        }
        return view;
      }

    }

    #endregion

    #endregion

  }
}
