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
  /// Provides means for working with <c>ProjectSharedMedia</c> objects.
  /// </summary>
  [PostSharp.Patterns.Contracts.NotNullByDefault]
  public class ProjectSharedMedias : DataCollectionBase<ProjectSharedMedia>
  {
    #region Child Object Access

    /// <summary>
    /// Gets or selects the object.
    /// </summary>
    /// <param name="repository">The repository.</param>
    /// <param name="id">The id.</param>
    /// <param name="checkTypeConsistency">if set to <c>true</c> [check type consistency].</param>
    /// <returns>Selected object if exists.</returns>
    internal static ProjectSharedMedia GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      // A null or empty id returns null without touching the cache or the store.
      if (!ObjectId.IsNullOrEmpty(id))
      {
        ProjectSharedMedia retVal;
        var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
        // Visibility is checked for the current repository user; only a cache miss triggers a
        // selection.
        if (repository.Cache.GetObjectIfVisible(user, id, out retVal, checkTypeConsistency))
        {
          return retVal;
        }
        // Try to select requested object
        var projectsmediaCollection = repository.Factory.CreateProjectSharedMedias(null, true);

        if (projectsmediaCollection != null)
        {
          projectsmediaCollection.Init(id);
          // The collection is initialised with this one id so that at most one member is expected.
          return projectsmediaCollection.GetOnlyOne();
        }
      }
      return null;
    }
    #endregion  Child Object Access

    /// <summary>
    /// Creates new instance.
    /// </summary>
    /// <param name="parent">Reference to parent object.</param>
    protected internal ProjectSharedMedias([JetBrains.Annotations.NotNull] DataObjectBase parent)
      : base(parent)
    {
    }

    #region Properties

    /// <summary>
    /// Gets <see cref="ProjectSharedMedia" /> item identified by member name.
    /// </summary>
    /// <value>The reference to <see cref="ProjectSharedMedia" /> item with <c>Name</c> value matching <c>memberName</c> or <c>null</c> if doesn't exist.</value>
    public ProjectSharedMedia this[string memberName]
    {
      get
      {
        var retVal = Name(memberName);
        // Null is returned for a missing name unless the repository makes the indexer throw.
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
    public bool TryGet(string name, out ProjectSharedMedia item)
    {
      item = Name(name);
      return item != null;
    }

    /// <summary>
    /// Tries to return the object that matches a specified name.
    /// </summary>
    /// <param name="name">Name value to search for.</param>
    /// <returns>The object if it exists, null otherwise.</returns>
    public ProjectSharedMedia TryGet(string name)
    {
      return Name(name);
    }

    /// <summary>
    /// Finds the member based on member name.
    /// </summary>
    /// <param name="membername">The member name.</param>
    /// <returns>Object instance or <c>null</c> if doesn't exist.</returns>
    private ProjectSharedMedia Name(string membername)
    {
      if (membername == null)
      {
        return null;
      }

      foreach (ProjectSharedMedia item in this)
      {
        // Case is ignored through upper-casing, and the first match in enumeration order is
        // returned.
        if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
        {
          return item;
        }
      }
      return null;
    }
    #endregion 



    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.ProjectSharedMedia;
    }

    internal override ProjectSharedMedia CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

      // The factory also needs the media type id, which is read from its own column of the same
      // row.
      ProjectSharedMedia retVal = Repository.Factory.CreateProjectSharedMedia(id, new ObjectId(data[ProjectSharedMedia.ObjectType.Properties.IDProjectMediaType.Index].ToString()));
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
    /// <param name="idIDProjectMediaType">Instance of idIDProjectMediaType.</param>
    /// <returns>Reference to the created object or null if couldn't create one.</returns>
    public ProjectSharedMedia Add(ObjectId idIDProjectMediaType)
    {
      return this.Add(ObjectId.NewId(), idIDProjectMediaType);
    }

    /// <summary>
    /// Adds a new object to the collection.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="idIDProjectMediaType">Instance of idIDProjectMediaType.</param>
    /// <returns>Reference to the added object or null if couldn't create one.</returns>
    public ProjectSharedMedia Add(ObjectId id, ObjectId idIDProjectMediaType)
    {
      ProjectSharedMedia retVal = null;

      // The read-only check happens before any object is created.
      if (IsReadOnly)
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }
      ProjectSharedMedia projectsharedmedia = Repository.Factory.CreateProjectSharedMedia(id, idIDProjectMediaType);
      if ((projectsharedmedia != null) && (!projectsharedmedia.IsValid))
      {
        projectsharedmedia.InitNewObject();
        // The media type is set again after InitNewObject, since initialising with defaults could
        // otherwise leave it unset.
        projectsharedmedia.ProjectMediaTypeID = idIDProjectMediaType;
        // A new item is tied to the project that owns this collection, so the collection must have
        // a parent object.
        projectsharedmedia.IDProject = ParentObject.Id;
        AddMemberToCollection(projectsharedmedia);
        retVal = projectsharedmedia;

      }
      return retVal;
    }

    /// <summary>
    /// This method is a callback called after the object is added to the collection.
    /// </summary>
    /// <param name="notification">Notification that is propagated to all the collections containing this object and to the object itself.</param>
    internal override void OnObjectAdded(ObjectInsertedNotification notification)
    {
      // Read-only views and collections awaiting a refresh ignore insert notifications.
      if (!IsReadOnly && !IsRefreshRequested)
      {
        ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
        // The media type id is cast straight from the notification data and must be an ObjectId
        // there, or the cast throws.
        ObjectId idProjectMediaType = (ObjectId)notification.Data[ProjectSharedMedia.ObjectType.Properties.IDProjectMediaType.Index];
        ProjectSharedMedia projectsharedmedia = Repository.Factory.CreateProjectSharedMedia(id, idProjectMediaType);
        // Only an instance that is not yet valid is filled and added, which prevents a duplicate
        // member.
        if ((projectsharedmedia != null) && (!projectsharedmedia.IsValid))
        {
          projectsharedmedia.InitObjectData(notification);
          AddMemberToCollection(projectsharedmedia);
        }
      }
    }

    /// <summary>
    /// View factory that provides operations for creating filtered and exception query views of collections.
    /// </summary>
    /// <returns>View factory providing operations for creating filtered and query views of collections.</returns>
    public ProjectSharedMediasViewFactory ViewFactory
    {
      get
      {
        return new ProjectSharedMediasViewFactory(this);
      }
    }

    /// <summary>
    /// View factory that provides operations for creating filtered and query views of collections.
    /// </summary>
    public sealed class ProjectSharedMediasViewFactory : CollectionViewFactory<ProjectSharedMedias, ProjectSharedMedia>
    {
      /// <summary>
      /// Initializes a new instance of the <see cref="ProjectSharedMediasViewFactory"/> class.
      /// </summary>
      /// <param name="collection">The collection.</param>
      internal ProjectSharedMediasViewFactory(ProjectSharedMedias collection)
        : base(collection)
      {
      }

      /// <summary>
      /// Creates filtered and query view from collection which defines a filter enabling the selecting of a sub-set of objects in the collection.
      /// The filter can refer to the parent object in collection using the 'this' keyword. 
      /// </summary>
      /// <param name="filter">Filter that specifies which objects will be provided by the view.</param>
      /// <returns>View object containing objects that match the supplied filter.</returns>
      public ProjectSharedMedias CreateFilteredView(SelectionFilter filter)
      {
        ArgumentValidator.IsNotNull("filter", filter);
        var retVal = Collection.Repository.Factory.CreateProjectSharedMedias(null, true);
        if (retVal != null)
        {
          retVal.Init(Collection);
          // The filter is stored as its string form on top of this collection's selection
          // settings.
          retVal.SelectionSettings.CustomFilters.Add(filter.ToString());

          // Views are read-only, so adding to one throws and insert notifications are ignored.
          retVal.IsReadOnly = true;
        }
        return retVal;
      }
    }
    /// <summary>
    /// Creates the empty bulk for parent Project.
    /// In order to be able to insert, the bulk must contain objects for each inserted object.
    /// </summary>
    /// <returns>Created bulk.</returns>
    public ProjectSharedMediaBulk CreateBulk()
    {
      // The parent id is supplied lazily, so the bulk takes the project id at insert time rather
      // than at creation.
      return new ProjectSharedMediaBulk(3, () => ParentObject.Id);
    }

    /// <summary>
    /// Bulks the insert.
    /// </summary>
    /// <param name="bulk">The bulk.</param>
    public void AddMany(ProjectSharedMediaBulk bulk)
    {
      if (IsReadOnly)
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }
      GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
      var retVal = generalBulk.Execute(GetObjectType());

      // Executed rows that do not belong to this collection's parent are not turned into members.
      CreateMembers(retVal.Where((r) => BelongsToCollection(r)), DataLoadingType.Full);
    }

    /// <summary>
    /// Creates a general bulk load.
    /// </summary>
    /// <param name="loadingType">Type of the loading.</param>
    /// <param name="returnType">Type of the return.</param>
    /// <returns>Created instance of <c>IBulkGeneralLoad</c>.</returns>
    public IBulkGeneralLoad<ProjectSharedMedias> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.ReturnRowsets)
    {
      return new ProjectSharedMediasBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }

    /// <summary>
    /// Creates a bulk load suitable for collection loading.
    /// </summary>
    /// <param name="loadingType">Type of the loading.</param>
    /// <param name="returnType">Type of the return.</param>
    /// <returns>Created instance of <c>IBulkCollectionLoad</c>.</returns>
    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.ReturnRowsets)
    {
      return new ProjectSharedMediasBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }

    /// <summary>
    /// Factory providing operations for <see cref="ProjectSharedMedias"/> collection bulk loads.
    /// </summary>
    private sealed class ProjectSharedMediasBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectSharedMedias>
    {
      readonly ProjectSharedMedias _collection;

      internal ProjectSharedMediasBulkLoadFactory(BulkLoadType bulkLoadType, ProjectSharedMedias collection, DataLoadingType loadingType, DataReturnType returnType)
        : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectSharedMedia, collection.SelectionSettings, loadingType, returnType)
      {
        _collection = collection;
      }

      /// <summary>
      /// Loads the objects with current bulk settings.
      /// </summary>
      public override void Load()
      {
        LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectSharedMedia.PropertiesOwner);
      }

      public ProjectSharedMedias LoadToCollection()
      {
        var coll = Repository.Factory.CreateProjectSharedMedias(null, true);
        // The true argument marks loading into a freshly created collection rather than into this
        // one.
        LoadBulkData(coll.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectSharedMedia.PropertiesOwner, true);
        return coll;
      }
    }
  }
}
