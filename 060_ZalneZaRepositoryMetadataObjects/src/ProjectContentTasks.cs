using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
  ///<summary>
  ///Represents a set of EPM Project Content Tasks.
  ///</summary>

  public class ProjectContentTasks : DataCollectionBase<ProjectContentTask>
  {
    /// <summary>
    /// Returns the task with the given id, or null for a null or empty id. A copy the current
    /// repository user can see in the cache is returned first; otherwise the task is loaded through
    /// a fresh uncached collection.
    /// </summary>
    internal static ProjectContentTask GetOrSelect(Repository repository, ObjectId id,
      bool checkTypeConsistency = true)
    {
      if (ObjectId.IsNullOrEmpty(id) == false)
      {
        ProjectContentTask projectContentTask;
        var repUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
        if (repository.Cache.GetObjectIfVisible(repUser, id, out projectContentTask,
          checkTypeConsistency))
        {
          return projectContentTask;
        }

        // On a cache miss, an uncached collection initialised with the id does the load, and
        // GetOnlyOne takes the single match. If the factory yields no collection, the result is
        // null.
        var projectContentTaskCollection = repository.Factory.CreateProjectContentTasks(null, true);
        if (projectContentTaskCollection != null)
        {
          projectContentTaskCollection.Init(id);
          return projectContentTaskCollection.GetOnlyOne();
        }
      }
      return null;
    }

    #region Construction

    ///<summary>
    ///Creates an instance of the ProjectContentTasks class.
    ///</summary>
    

    protected internal ProjectContentTasks(DataObjectBase parent)
      : base(parent)
    {
    }

    #endregion

    #region Internal

    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.ProjectContentTask;
    }

    /// <summary>
    /// Builds a member from one row of loaded data, whose Id column is at the IdProperty index. The
    /// row is copied in only when the factory's object is not yet valid, so an instance that is
    /// already initialised keeps its state.
    /// </summary>
    internal override ProjectContentTask CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
      var projectContentTask = Repository.Factory.CreateProjectContentTask(id);
      if (projectContentTask != null && !projectContentTask.IsValid)
      {
        projectContentTask.InitObjectData(data, loadingType);
      }

      return projectContentTask;
    }

    #endregion

    #region Object Creation and Deletion

    #region ProjectContentTaskType Add

    /// <summary>
    /// Adds a new (not persisted) <see cref="ProjectContentTask"/>.<br></br>
    /// The object will be automatically saved when the parent object is saved and a unique Id
    /// will be assigned upon persisting.
    /// </summary>
    /// 
    /// <returns>The <see cref="ProjectContentTask"/> instance</returns>
    /// 
    /// <exception cref="CollectionIsReadOnlyException">Thrown when the collection is set as
    /// read-only</exception>
    public ProjectContentTask Add()
    {
      // A fresh id is generated on every call, so this overload always asks for a new object.
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds a new (not persisted) <see cref="ProjectContentTask"/> with the provided Id.<br></br>
    /// The object will be automatically saved when the parent object is saved.
    /// </summary>
    /// 
    /// <param name="id">ProjectContentTask identifier</param>
    /// 
    /// <returns>The <see cref="ProjectContentTask"/> instance</returns>
    /// 
    /// <exception cref="CollectionIsReadOnlyException">Thrown when the collection is set as
    /// read-only</exception>
    /// <exception cref="DuplicateObjectIdException">Thrown when an object with the provided id
    /// already exists</exception>
    public ProjectContentTask Add(ObjectId id)
    {
      // Stays null when the factory returns null or an object that is already valid. In that case
      // nothing is added and no exception is raised.
      ProjectContentTask projectContentTask = null;
      if (IsReadOnly == false)
      {
        var newProjectContentTask = Repository.Factory.CreateProjectContentTask(id);
        if (newProjectContentTask != null && !newProjectContentTask.IsValid)
        {
          newProjectContentTask.InitNewObject();
          // Ties the task to the owner of this collection, so that saving the parent persists it.
          newProjectContentTask.IDProjectContent = ParentObject.Id;
          AddMemberToCollection(newProjectContentTask, true);
          projectContentTask = newProjectContentTask;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }

      return projectContentTask;
    }

    /// <summary>
    /// Reflects a server-side insert in this collection. It is ignored for read-only collections,
    /// such as filtered views, and while a refresh is requested.
    /// </summary>
    internal override void OnObjectAdded(ObjectInsertedNotification notification)
    {
      if (IsReadOnly == false && IsRefreshRequested == false)
      {
        // The notification payload carries the id at the IdProperty index, and it is cast directly
        // to ObjectId.
        var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
        var projectContentTask = Repository.Factory.CreateProjectContentTask(id);
        if (projectContentTask != null && !projectContentTask.IsValid)
        {
          projectContentTask.InitObjectData(notification);
          AddMemberToCollection(projectContentTask, true);
        }
      }
    }

    #endregion

    #endregion

    #region CollectionViewFactory

    /// <summary>
    /// Exposes a view factory for this <see cref="ProjectContentTasks"/> instance.
    /// </summary>
    /// 
    public ProjectContentTasksViewFactory ViewFactory
    {
      // Each access builds a new factory; it holds nothing but a reference to this collection.
      get { return new ProjectContentTasksViewFactory(this); }
    }

    /// <summary>
    /// CollectionViewFactory for a <see cref="ProjectContentTasks"/> set of objects.
    /// </summary>
    /// 
    public sealed class ProjectContentTasksViewFactory : CollectionViewFactory<ProjectContentTasks, ProjectContentTask>
    {
      #region Construction

      internal ProjectContentTasksViewFactory(ProjectContentTasks collection)
        : base(collection)
      {
      }

      #endregion

      #region Public

      /// <summary>
      /// Create a filtered <see cref="ProjectContentTasks"/> instance containing the objects
      /// satisfying the provided <paramref name="filter"/> parameter.
      /// </summary>
      /// 
      /// <param name="filter">Filter used to determine which objects will be included
      /// in the view</param>
      ///
      /// <returns>A filtered view of this <see cref="ProjectContentTasks"/> instance</returns>
      /// 
      public ProjectContentTasks CreateFilteredView(SelectionFilter filter)
      {
        ArgumentValidator.IsNotNull("filter", filter, null);

        // Each call builds a separate uncached collection, and this collection keeps its contents
        // and settings.
        ProjectContentTasks view = Collection.Repository.Factory.CreateProjectContentTasks(null, true);
        if (view != null)
        {
          // The view is initialised from the source, the filter text is added, and only then is
          // the view marked read-only. From that point Add and AddMany on the view throw
          // CollectionIsReadOnlyException.
          view.Init(Collection);
          view.SelectionSettings.CustomFilters.Add(filter.ToString());
          view.IsReadOnly = true;
        }

        return view;
      }

      #endregion
    }

    #endregion

    #region Bulk CreateRange and Load

    /// <summary>
    /// Creates a new bulk operations collection for create operations.
    /// </summary>
    /// 
    /// <returns>Returns a new bulk operations collection provider</returns>
    /// 
    public ProjectContentTaskBulk CreateBulk()
    {
      // The parent id is passed as a delegate, so it is read when the bulk needs it, not when the
      // bulk is created.
      return new ProjectContentTaskBulk(1, () => ParentObject.Id);
    }

    /// <summary>
    /// Adds multiple new non-persisted <see cref="ProjectContentTask"/> simultaneously
    /// </summary>
    /// 
    /// <param name="bulk">Bulk operation items to be processed</param>
    /// 
    public void AddMany(ProjectContentTaskBulk bulk)
    {
      if (IsReadOnly == false)
      {
        // The bulk action returns partly initialised objects. Only those that pass
        // BelongsToCollection become members, so items belonging to another parent are left out.
        var action = Repository.BulkFactory.FromBulkCollection(bulk);
        var semiInitializedObjects = action.Execute(GetObjectType());
        CreateMembers(semiInitializedObjects.Where(BelongsToCollection));
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }
    }

    #region LoadBulk collection

    /// <summary>
    /// One class serves both the General and the ForLoading bulk loads; BulkLoadType picks the
    /// kind. The selection settings, including any custom filter, are handed to the base when the
    /// class is constructed.
    /// </summary>
    private sealed class ProjectContentTasksBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectContentTasks>
    {
      private readonly ProjectContentTasks _collection;

      internal ProjectContentTasksBulkLoadFactory(BulkLoadType bulkLoadType, ProjectContentTasks collection, DataLoadingType loadingType, DataReturnType returnType)
        : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectContentTask, collection.SelectionSettings, loadingType, returnType)
      {
        _collection = collection;
      }

      /// <summary>
      /// Writes the loaded data back into the collection this factory was created from.
      /// </summary>
      public override void Load()
      {
        LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectContentTask.PropertiesOwner);
      }

      /// <summary>
      /// Loads into a newly created uncached collection and returns that collection.
      /// </summary>
      public ProjectContentTasks LoadToCollection()
      {
        var collection = Repository.Factory.CreateProjectContentTasks(null, true);
        LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectContentTask.PropertiesOwner, true);

        return collection;
      }
    }

    /// <summary>
    /// Create a bulk operations collection to be used to issue requests for loading the collection
    /// objects or loading information about the collection objects.<br></br>
    /// To both read and set any collection bulk load parameters use the provided
    /// <see cref="IBulkGeneralLoad{ProjectContentTasks}.BulkParameters"/> property.<br></br>
    /// To apply a filter that will be used when loading bulk data, set this
    /// <see cref="ProjectContentTasks">collection</see> <see cref="SelectionSettingsController.
    /// CustomFilters">SelectionSettings custom filter</see> before calling this method.<br></br>
    /// To execute and retrieve data, call the <see cref="IBulkGeneralLoad.Load()">Load()</see>
    /// method on the returned bulk operations collection provider instance. The data will be
    /// written back to this <see cref="ProjectContentTasks"/> instance.<br></br>
    /// To execute and retrieve a new <see cref="ProjectContentTasks"/> instance set with the
    /// loaded bulk data, call the <see cref="IBulkGeneralLoad{ProjectContentTasks}.LoadToCollection()">
    /// LoadToCollection()</see> method on the returned bulk operations collection provider instance.
    /// </summary>
    /// 
    /// <param name="loadingType">Determines the types of <see cref="ProjectContentTask"/>s which
    /// will be loaded into the collection. <see cref="DataLoadingType.None"/> implies that the
    /// default behaviour of this object instance (<see cref="ProjectContentTasks"/>) is being used,
    /// and <see cref="DataLoadingType.InformativeOnly"/> or <see cref="DataLoadingType.Full"/>
    /// bulk load the collection without changing the current state of this object. However, only
    /// the values returned by the server as part of the bulk operation will be loaded, and the
    /// rest will use the default values</param> 
    /// <param name="returnType">Determines the type of return to expect after a Load operation.
    /// <see cref="DataReturnType.ProcessingResult"/> implies that the bulk load operation will
    /// also return operation processed items, in combination with all the attributes returned by
    /// <see cref="DataReturnType.BulkLoadedMemberList"/></param>
    /// 
    /// <returns>Returns a new bulk collection load factory</returns>
    /// 
    public IBulkGeneralLoad<ProjectContentTasks> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.ProcessingResult)
    {
      // The filter is taken from SelectionSettings here, so it has to be set before this call.
      return new ProjectContentTasksBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }

    /// <summary>
    /// Create a bulk operations collection to be used to issue requests for loading the collection
    /// objects or loading information about the collection objects.<br></br>
    /// To both read and set any collection bulk load parameters use the provided
    /// <see cref="IBulkCollectionLoad.BulkParameters"/> property.<br></br>
    /// To apply a filter that will be used when loading bulk data, set this
    /// <see cref="ProjectContentTasks">collection</see> <see cref="SelectionSettingsController.
    /// CustomFilters">SelectionSettings custom filter</see> before calling this method.<br></br>
    /// To execute and retrieve data, call the <see cref="IBulkCollectionLoad.LoadCollectionBulk()">
    /// LoadCollectionBulk()</see> method on the returned bulk operations collection provider
    /// instance.
    /// </summary>
    /// 
    /// <param name="loadingType">Determines the types of <see cref="ProjectContentTask"/>s which
    /// will be loaded into the collection. <see cref="DataLoadingType.None"/> implies that the
    /// default behaviour of this object instance (<see cref="ProjectContentTasks"/>) is being used,
    /// and <see cref="DataLoadingType.InformativeOnly"/> or <see cref="DataLoadingType.Full"/>
    /// bulk load the collection without changing the current state of this object. However, only
    /// the values returned by the server as part of the bulk operation will be loaded, and the
    /// rest will use the default values</param> 
    /// <param name="returnType">Determines the type of return to expect after a Load operation.
    /// <see cref="DataReturnType.ProcessingResult"/> implies that the bulk load operation will
    /// also return operation processed items, in combination with all the attributes returned by
    /// <see cref="DataReturnType.BulkLoadedMemberList"/></param>
    /// 
    /// <returns>Returns a new bulk collection load factory</returns>
    /// 
    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.ProcessingResult)
    {
      return new ProjectContentTasksBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }

    #endregion

    #endregion
  }
}
