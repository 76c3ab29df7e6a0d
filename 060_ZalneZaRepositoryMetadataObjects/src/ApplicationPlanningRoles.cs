using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Xml.Xsl;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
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
  /// Collection of ApplicationPlanningRole objects
  /// </summary>
  public class ApplicationPlanningRoles : DataCollectionBase<ApplicationPlanningRole>
  {
    #region Primary initialization methods
    #region producing object

    internal static ApplicationPlanningRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      if(ObjectId.IsNullOrEmpty(id))
      {
        return null;
      }
      ApplicationPlanningRole dataObject;
      var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
      if(repository.Cache.GetObjectIfVisible<ApplicationPlanningRole>(user, id, out dataObject, checkTypeConsistency))
      {
        return dataObject;
      }

      var instance = repository.Factory.CreateApplicationPlanningRoles(null, true);
      if (instance != null)
      {
        instance.Init(id);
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
    protected internal ApplicationPlanningRoles(DataObjectBase parent) : base(parent)
    {
    }
    #endregion

    #region Name access
    /// <summary>
    /// Gets the member with the given name (case insensitive).
    /// </summary>
    /// <param name="memberName">Name of the member</param>
    public ApplicationPlanningRole this[string memberName]
    {
      get
      {
        ApplicationPlanningRole dataObject = Name(memberName);
        // Whether a missing name throws or returns null depends on the repository's
        // IndexerThrowsException setting.
        if (dataObject == null && this.Repository.IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
        }
        return dataObject;
      }
    }

    /// <summary>
    /// Checks whether a member with the given name exists in the collection.
    /// </summary>
    public bool ContainsName(string name)
    {
      return Name(name) != null;
    }

    /// <summary>
    /// Tries to get the member with the given name.
    /// </summary>
    public bool TryGet(string name, out ApplicationPlanningRole item)
    {
      item = Name(name);
      return item != null;
    }

    /// <summary>
    /// Gets the member with the given name or null if it does not exist.
    /// </summary>
    public ApplicationPlanningRole TryGet(string name)
    {
      return Name(name);
    }

    private ApplicationPlanningRole Name(string membername)
    {
      // A null name never matches, so every name lookup returns null or false for null instead of
      // throwing.
      if (membername == null)
      {
        return null;
      }
      // Linear scan over the loaded members, so the cost grows with the collection size. On
      // duplicate names the first match wins.
      foreach (ApplicationPlanningRole role in this)
      {
        // The comparison upper-cases both strings with the current culture, so matching follows
        // that culture's casing rules. Members with a null name are skipped.
        if (role != null && role.Name != null && role.Name.ToUpper().Equals(membername.ToUpper()))
        {
          return role;
        }
      }
      return null;
    }
    #endregion

    #region Base Class Override Methods
    internal override ObjectDescriptor ContentTypeDescriptor
    {
      get { return ApplicationPlanningRole.ObjectType; }
    }

    /// <summary>
    /// Creates the appropriate DataObject member and initializes it with the passed data if it is not valid yet.
    /// </summary>
    /// <param name="data">Objects data used for initialization of the new member</param>
    /// <param name="loadingType">Method used for creation of the new object</param>
    /// <returns>The object with the new dataset</returns>
    internal override ApplicationPlanningRole CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      var metadataId = new ObjectId(data[IdProperty.Index].ToString());
      var dataObject = this.Repository.Factory.CreateApplicationPlanningRole(metadataId);
      if (dataObject != null && !dataObject.IsValid)
      {
        dataObject.InitObjectData(data, loadingType);
      }
      return dataObject;
    }

    /// <summary>
    /// Adds new item with a new Id to the collection.
    /// </summary>
    /// <returns>Returns a new ApplicationPlanningRole object that is added to the collection</returns>
    public ApplicationPlanningRole Add()
    {
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds the new object to the collection. The new object's properties are initalized to the default values.
    /// Parent object is also assigned if ApplicationPlanning is the parent object of this collection.
    /// </summary>
    public ApplicationPlanningRole Add(ObjectId id)
    {
      ApplicationPlanningRole dataObject = null;
      if (!IsReadOnly)
      {
        var newObject = this.Repository.Factory.CreateApplicationPlanningRole(id);
        // An id whose object is already valid adds nothing and returns null.
        if (newObject != null && !newObject.IsValid)
        {
          newObject.InitNewObject();
          // The planning parent is assigned only when the collection is owned by an
          // ApplicationPlanning object.
          if (ParentObject is ApplicationPlanning)
          {
            newObject.ApplicationPlanning = (ApplicationPlanning)ParentObject;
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
      // Read-only views and collections with a refresh pending skip the insert; the next refresh
      // loads it.
      if (!IsReadOnly && !IsRefreshRequested)
      {
        var objectId = (ObjectId)notification.Data[IdProperty.Index];
        var dataObject = this.Repository.Factory.CreateApplicationPlanningRole(objectId);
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
    public ApplicationPlanningRolesViewFactory ViewFactory
    {
      get
      {
        return new ApplicationPlanningRolesViewFactory(this);
      }
    }

    #region Type safe view factory
    /// <summary>
    /// CollectionViewFactory class for ApplicationPlanningRole type collection
    /// </summary>
    public sealed class ApplicationPlanningRolesViewFactory : CollectionViewFactory<ApplicationPlanningRoles, ApplicationPlanningRole>
    {
      internal ApplicationPlanningRolesViewFactory(ApplicationPlanningRoles collection) : base(collection)
      {
      }

      /// <summary>
      /// Creates new view of the current collection (view means read only clone collection that shares the same members).
      /// The new view will have all appropriate properties (filter modifiers) set to the passed values.
      /// </summary>
      /// <param name="filter">Description of newly created view's filtering properties</param>
      /// <returns>A clone view that share the same member objects</returns>
      public ApplicationPlanningRoles CreateFilteredView(SelectionFilter filter)
      {
        ArgumentValidator.IsNotNull("filter", filter);
        ApplicationPlanningRoles view = Collection.Repository.Factory.CreateApplicationPlanningRoles(null, true);
        if (view != null)
        {
          // The view shares the members of the source collection; it is marked read-only only
          // after the filter has been applied.
          view.Init(Collection);
          view.SelectionSettings.CustomFilters.Add(filter.ToString());
          view.IsReadOnly = true;
        }
        return view;
      }
    }
    #endregion

    #endregion
  }
}
