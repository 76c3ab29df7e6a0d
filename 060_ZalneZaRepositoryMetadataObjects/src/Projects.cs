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
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Provides means for working with <c>Project</c> objects.
  /// </summary>
  [PostSharp.Patterns.Contracts.NotNullByDefault]
  public class Projects : DataCollectionPermissionsBase<Project>
  {
    #region Child Object Access

    /// <summary>
    /// Gets or selects the object.
    /// </summary>
    /// <param name="repository">The repository.</param>
    /// <param name="id">The id.</param>
    /// <param name="checkTypeConsistency">if set to <c>true</c> [check type consistency].</param>
    /// <returns>Selected object if exists.</returns>
    internal static Project GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      // A null or empty id skips both the cache and the store lookup and falls through to return
      // null.
      if (!ObjectId.IsNullOrEmpty(id))
      {
        Project retVal;
        var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
        // The cache is asked first, filtered by what the current repository user may see; only a
        // miss leads to a selection from the store.
        if (repository.Cache.GetObjectIfVisible(user, id, out retVal, checkTypeConsistency))
        {
          return retVal;
        }
        // Try to select requested object
        var projectsCollection = repository.Factory.CreateProjects(null, true);

        // The factory may return null, in which case the lookup yields null rather than throwing.
        if (projectsCollection != null)
        {
          // The new collection is initialised to select just this id, so GetOnlyOne reads a single
          // member.
          projectsCollection.Init(id);
          return projectsCollection.GetOnlyOne();
        }

      }
      return null;
    }
    #endregion  Child Object Access

    /// <summary>
    /// Creates new instance.
    /// </summary>
    /// <param name="parent">Reference to parent repository.</param>
    protected internal Projects([JetBrains.Annotations.NotNull] DataObjectBase parent)
      : base(parent)
    {
    }

    #region Properties

    /// <summary>
    /// Gets <see cref="Project" /> item identified by member name.
    /// </summary>
    /// <value>The reference to <see cref="Project" /> item with <c>Name</c> value matching <c>memberName</c> or <c>null</c> if doesn't exist.</value>
    public Project this[string memberName]
    {
      get
      {
        var retVal = Name(memberName);
        // A missing name returns null unless the repository is set to make the indexer throw;
        // ContainsName and TryGet never throw.
        if ((retVal == null) && (Repository.IndexerThrowsException))
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
        }
        return retVal;
      }
    }

    #endregion Properties

    #region Custom indexers

    /// <summary>
    /// Looks up whether there is an object in the collection that matches a specified value.
    /// </summary>
    /// <param name="name">Value of the name member to search for.</param>
    /// <returns>True if an object exists, false otherwise.</returns>
    public bool ContainsName(string name)
    {
      return Name(name) != null;
    }

    /// <summary>
    /// Tries to return the object that matches a specified name.
    /// </summary>
    /// <param name="name">Name value to search for.</param>
    /// <param name="item">Containing the requested object if exists.</param>
    /// <returns>True if an object exists, false otherwise.</returns>
    public bool TryGet(string name, out Project item)
    {
      item = Name(name);
      return item != null;
    }

    /// <summary>
    /// Tries to return the object that matches a specified name.
    /// </summary>
    /// <param name="name">Name value to search for.</param>
    /// <returns>The object if it exists, null otherwise.</returns>
    public Project TryGet(string name)
    {
      return Name(name);
    }

    /// <summary>
    /// Finds the member based on member name.
    /// </summary>
    /// <param name="membername">The member name.</param>
    /// <returns>Object instance or <c>null</c> if doesn't exist.</returns>
    private Project Name(string membername)
    {
      // A null name never matches, even a member whose Name is null.
      if (membername == null)
      {
        return null;
      }

      foreach (Project item in this)
      {
        // The match ignores case by upper-casing both sides, and the first match in enumeration
        // order wins, so duplicate names differing only in case hide later members.
        if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
        {
          return item;
        }
      }
      return null;
    }

    #endregion Custom indexers




    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.Project;
    }

    internal override Project CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      // The id column is read as text and parsed into a new ObjectId, whatever type the raw value
      // has.
      ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

      Project retVal = Repository.Factory.CreateProject(id);
      // The factory may return an already valid instance, presumably shared; its data is left
      // untouched and only a not yet valid one is filled from the row.
      if ((retVal != null) && (!retVal.IsValid))
      {
        retVal.InitObjectData(data, loadingType);
      }
      return retVal;
    }

    /// <summary>
    /// Adds a new object to the collection.
    /// The object will have a generated id.
    /// </summary>
    /// <returns>Reference to the created object, null otherwise.</returns>
    public Project Add()
    {
      return this.Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds a new object to the collection.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <returns>Reference to the added object, null otherwise.</returns>
    public Project Add(ObjectId id)
    {
      Project retVal = null;

      // The read-only check comes before the factory call, so a filtered view never creates an
      // object.
      if (IsReadOnly)
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }
      Project project = Repository.Factory.CreateProject(id);
      // When the factory returns null or an instance that is already valid, nothing is added and
      // the method returns null.
      if ((project != null) && (!project.IsValid))
      {
        project.InitNewObject();
        AddMemberToCollection(project);
        retVal = project;

      }
      return retVal;
    }

    /// <summary>
    /// This method is a callback called after the object is added to the collection.
    /// </summary>
    /// <param name="notification">Notification that is propagated to all the collections containing this object and to the object itself.</param>
    internal override void OnObjectAdded(ObjectInsertedNotification notification)
    {
      // Read-only views and collections awaiting a refresh ignore insert notifications; a refresh
      // is expected to pick the object up anyway.
      if (!IsReadOnly && !IsRefreshRequested)
      {
        ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
        Project project = Repository.Factory.CreateProject(id);
        // Only an instance that is not yet valid is filled from the notification and added, which
        // keeps an already known object from being added twice.
        if ((project != null) && (!project.IsValid))
        {
          project.InitObjectData(notification);
          AddMemberToCollection(project);
        }
      }
    }

    /// <summary>
    /// View factory that provides operations for creating filtered and exception query views of collections.
    /// </summary>
    /// <returns>View factory providing operations for creating filtered and query views of collections.</returns>
    public ProjectsViewFactory ViewFactory
    {
      get
      {
        // A new factory is returned on each access; it holds no state beyond the collection.
        return new ProjectsViewFactory(this);
      }
    }

    /// <summary>
    /// View factory that provides operations for creating filtered and query views of collections.
    /// </summary>
    public sealed class ProjectsViewFactory : CollectionViewFactory<Projects, Project>
    {
      /// <summary>
      /// Initializes a new instance of the <see cref="ProjectsViewFactory"/> class.
      /// </summary>
      /// <param name="collection">The collection.</param>
      internal ProjectsViewFactory(Projects collection)
        : base(collection)
      {
      }

      /// <summary>
      /// Creates filtered and query view from collection which defines a filter enabling the selecting of a sub-set of objects in the collection.
      /// The filter can refer to the parent object in collection using the 'this' keyword. 
      /// </summary>
      /// <param name="filter">Filter that specifies which objects will be provided by the view.</param>
      /// <returns>View object containing objects that match the supplied filter.</returns>
      public Projects CreateFilteredView(SelectionFilter filter)
      {
        ArgumentValidator.IsNotNull("filter", filter);
        var retVal = Collection.Repository.Factory.CreateProjects(null, true);
        if (retVal != null)
        {
          // The view starts from this collection's selection and then narrows it by adding the
          // filter text as a custom filter.
          retVal.Init(Collection);
          retVal.SelectionSettings.CustomFilters.Add(filter.ToString());

          // Views are read-only, so Add, AddMany and insert notifications are refused or ignored
          // on them.
          retVal.IsReadOnly = true;
        }
        return retVal;
      }

    }
    /// <summary>
    /// Creates the empty bulk.
    /// </summary>
    /// <returns>Created bulk.</returns>
    public ProjectBulk CreateBulk()
    {
      // Projects have no parent, so the bulk gets -1 and no parent id supplier.
      return new ProjectBulk(-1, null);
    }

    /// <summary>
    /// Bulks the insert.
    /// </summary>
    /// <param name="bulk">The bulk.</param>
    public void AddMany(ProjectBulk bulk)
    {
      if (IsReadOnly)
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }
      GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
      var retVal = generalBulk.Execute(GetObjectType());

      // Only returned rows that belong to this collection become members; other executed rows are
      // left out.
      CreateMembers(retVal.Where(BelongsToCollection), DataLoadingType.Full);
    }

    /// <summary>
    /// Creates a general bulk load.
    /// </summary>
    /// <param name="loadingType">Type of the loading.</param>
    /// <param name="returnType">Type of the return.</param>
    /// <returns>Created instance of <c>IBulkGeneralLoad</c>.</returns>
    public IBulkGeneralLoad<Projects> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.ReturnRowsets)
    {
      return new ProjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }

    /// <summary>
    /// Creates a bulk load suitable for collection loading.
    /// </summary>
    /// <param name="loadingType">Type of the loading.</param>
    /// <param name="returnType">Type of the return.</param>
    /// <returns>Created instance of <c>IBulkCollectionLoad</c>.</returns>
    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.ReturnRowsets)
    {
      return new ProjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }

    /// <summary>
    /// Factory providing operations for <see cref="Projects"/> collection bulk loads.
    /// </summary>
    private sealed class ProjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<Projects>
    {
      readonly Projects _collection;

      internal ProjectsBulkLoadFactory(BulkLoadType bulkLoadType, Projects collection, DataLoadingType loadingType, DataReturnType returnType)
        : base(bulkLoadType, collection.Repository, ObjectDescriptors.Project, collection.SelectionSettings, loadingType, returnType)
      {
        _collection = collection;
      }

      /// <summary>
      /// Loads the objects with current bulk settings.
      /// </summary>
      public override void Load()
      {
        // Load fills this same collection, while LoadToCollection fills a new one.
        LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.Project.PropertiesOwner);
      }

      public Projects LoadToCollection()
      {
        var coll = Repository.Factory.CreateProjects(null, true);
        // The extra true argument distinguishes loading into a freshly created collection from
        // loading into the source collection.
        LoadBulkData(coll.BulkLoadingCollectionAccess, ObjectDescriptors.Project.PropertiesOwner, true);
        return coll;
      }
    }
  }
}
