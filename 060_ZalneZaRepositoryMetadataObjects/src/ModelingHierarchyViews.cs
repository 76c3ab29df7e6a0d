using ZalneZa.Common;
using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  ///   Represents a set of BI Modeling Hierarchy View objects.
  /// </summary>
  public class ModelingHierarchyViews : DataCollectionBase<ModelingHierarchyView>
  {
    #region Entry points

    /// <summary>
    /// Gets a <see cref="ModelingHierarchyView">ModelingHierarchyView</see> identified by its id. 
    /// If the requested object is not in the Cache, a single object selection is triggered.
    /// </summary>
    /// <param name="repository">The repository to use.</param>
    /// <param name="id">The id of the Modeling Hierarchy View to retrieve.</param>
    /// <param name="checkTypeConsistency">Consistency check between the requested id and the type of object found in cache</param>
    /// <returns>Gets a <see cref="ModelingHierarchyView">ModelingHierarchyView</see> object.</returns>
    internal static ModelingHierarchyView GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) 
    {
      // A null or empty id returns null without a cache lookup or a selection.
      if (!ObjectId.IsNullOrEmpty(id))
      {
        ModelingHierarchyView cachedObject;
        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
        // The cache is tried first, with visibility checked for the current repository user. A
        // single-object selection runs only on a miss.
        if (repository.Cache.GetObjectIfVisible<ModelingHierarchyView>(user, id, out cachedObject, checkTypeConsistency))
        {
          return cachedObject;
        }
        // A parentless collection holds the one-object selection, and GetOnlyOne takes its single
        // result.
        ModelingHierarchyViews newObject = repository.Factory.CreateModelingHierarchyViews(null, true);
        if (newObject != null)
        {
          newObject.Init(id);
          return newObject.GetOnlyOne();
        }
      }

      return null;
    }

    #endregion

    #region Construction

    /// <summary>
    /// Constructor, should never be called by client code. BIRepository.Factory should always be used
    /// instead.
    /// </summary>
    protected internal ModelingHierarchyViews(DataObjectBase parent)
      : base(parent)
    {
    }

    #endregion Construction

    #region Read Only Properties

    /// <summary>
    /// Easily gets a member from its <see cref="ModelingHierarchyView.Name">Name property</see> from the loaded <see cref="ModelingHierarchyViews">ModelingHierarchyView</see> collection.
    /// </summary>
    /// <remarks>If the item is not loaded, a <see cref="ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException"/> is thrown.</remarks>
    /// <param name="memberName">The name of the wanted ModelingHierarchyView.</param>
    /// <returns>The wanted ModelingHierarchyView.</returns>
    public ModelingHierarchyView this[string memberName]
    {
      get
      {
        ModelingHierarchyView item = Name(memberName);
        // A missing name throws only when the repository's IndexerThrowsException is set;
        // otherwise the indexer returns null.
        if (item == null && Repository.IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
        }
        return item;
      }
    }

    /// <summary>
    /// Returns true if the name is present.
    /// </summary>
    /// <param name="name">The name of the wanted ModelingHierarchyView.</param>
    /// <returns>True if the name exists, false otherwise.</returns>
    public bool ContainsName(string name)
    {
      // A null name always gives false.
      return Name(name) != null;
    }

    /// <summary>
    /// Tries to get the ModelingHierarchyView with the wanted name.
    /// </summary>
    /// <param name="name">The name of the wanted ModelingHierarchyView.</param>
    /// <param name="item">Will receive the wanted ModelingHierarchyView.</param>
    /// <returns>Returns true if the ModelingHierarchyView was found, false otherwise.</returns>
    public bool TryGet(string name, out ModelingHierarchyView item)
    {
      item = Name(name);
      return item != null;
    }

    /// <summary>
    /// Tries to get the ModelingHierarchyView with the wanted name.
    /// </summary>
    /// <param name="name">The name of the wanted ModelingHierarchyView.</param>
    /// <returns>Returns The ModelingHierarchyView instance if it was found, null otherwise.</returns>
    public ModelingHierarchyView TryGet(string name)
    {
      return Name(name);
    }

    /// <summary>
    /// Helper function that retrieves a member of the collection from its name.
    /// </summary>
    /// <param name="membername">The name of desired ModelingHierarchyView.</param>
    /// <returns>The desired ModelingHierarchyView (may be null).</returns>
    private ModelingHierarchyView Name(string membername)
    {
      // A null name never matches, even a member whose own name is null.
      if (membername == null)
      {
        return null;
      }

      // A linear scan over the loaded members only; views not yet loaded are never found.
      foreach (ModelingHierarchyView member in this)
      {
        // The match ignores case by upper-casing both names with the current culture. If two names
        // differ only in case, the first in enumeration order wins.
        if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
        {
          return member;
        }
      }

      return null;
    }

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataCollectionBase{ModelingHierarchyView}.ContentTypeDescriptor"/>
    internal override ObjectDescriptor ContentTypeDescriptor
    {
      get
      {
        return ModelingHierarchyView.ObjectType;
      }
    }

    #endregion

    #region Methods

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataCollectionBase{ModelingHierarchyView}.CreateMember"/>
    internal override ModelingHierarchyView CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
    {
      // The id is read at the shared IdProperty position of the raw row and rebuilt from its
      // string form.
      ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
      ModelingHierarchyView member = this.Repository.Factory.CreateModelingHierarchyView(id);
      // The factory may return an instance that is already loaded; its data is kept and not
      // overwritten.
      if (member != null && !member.IsValid)
      {
        member.InitObjectData(data, loadingType);
      }

      return member;
    }

    /// <summary>
    /// Add a new object with a newly generated Id.
    /// If the collection is already owned by another object it will not be added to the repository.
    /// To get a newly added object, the collection must be savable.  Adding a member to an existing collection will automatically make the collection savable.
    /// </summary>
    /// <returns>The newly created, and saved, ModelingHierarchyView object.</returns>
    public ModelingHierarchyView Add()
    {
      return this.Add(ObjectId.NewId());
    }

    /// <summary>
    /// Add a new object.
    /// If the collection is already owned by another object it will not be added to the repository.
    /// To get a newly added object, the collection must be savable.  Adding a member to an existing collection will automatically make the collection savable.
    /// </summary>
    /// <param name="id">Id of the new <see cref="ModelingHierarchyView">ModelingHierarchyView</see> object.</param>
    /// <returns>The newly created, and saved, ModelingHierarchyView object.</returns>
    public ModelingHierarchyView Add(ObjectId id)
    {
      ModelingHierarchyView result = null;

      // Read-only collections, such as filtered views, throw instead of quietly returning null.
      if (!this.IsReadOnly)
      {
        ModelingHierarchyView member = this.Repository.Factory.CreateModelingHierarchyView(id);
        // Gives null when the factory returns nothing or an already valid object for this id.
        if (member != null && !member.IsValid)
        {
          member.InitNewObject();
          // The owning modeling hierarchy must be set before the member joins the collection.
          member.IDModelingHierarchy = this.ParentObject.Id;
          this.AddMemberToCollection(member, true);
          result = member;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
      }

      return result;
    }

    internal void OnObjectAdded(ObjectInsertedNotification notification)
    {
      // Skipped while a refresh is pending, since the reload will bring in the inserted row
      // anyway.
      if (!this.IsReadOnly && !this.IsRefreshRequested)
      {
        // The notification carries the id as a typed ObjectId at the IdProperty position, unlike
        // the string form in CreateMember.
        ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
        ModelingHierarchyView member = this.Repository.Factory.CreateModelingHierarchyView(id);
        if (member != null && !member.IsValid)
        {
          member.InitObjectData(notification);
          this.AddMemberToCollection(member, true);
        }
      }
    }

    /// <summary>
    /// Return a ViewFactory for the ModelingHierarchyViews collection using identifiers as index.
    /// </summary>
    /// <returns>A view factory for the ModelingHierarchyViews collection.</returns>
    public ModelingHierarchyViewsViewFactory ViewFactory
    {
      get 
      { 
        // A new factory wraps this collection on every access.
        return new ModelingHierarchyViewsViewFactory(this); 
      }
    }

    #endregion Methods

    #region ModelingHierarchyViewsViewFactory

    /// <summary>
    /// Factory for indexed view of a ModelingHierarchyViews collection.
    /// </summary>
    public sealed class ModelingHierarchyViewsViewFactory : CollectionViewFactory<ModelingHierarchyViews, ModelingHierarchyView>
    {
      /// <summary>
      /// Default constructor for the specified collection.
      /// </summary>
      /// <param name="collection">The collection using identifiers as index.</param>
      internal ModelingHierarchyViewsViewFactory(ModelingHierarchyViews collection)
        : base(collection)
      {
      }

      /// <summary>
      /// Create a filtered view of the collection.
      /// </summary>
      /// <param name="filter">Filter to apply on the new view.</param>
      /// <returns>A ModelingHierarchyViews collection respecting the filter criteria and using identifiers as index. It is flagged as read-only.</returns>
      public ModelingHierarchyViews CreateFilteredView(SelectionFilter filter)
      {
        ArgumentValidator.IsNotNull("filter", filter);
        ModelingHierarchyViews result = Collection.Repository.Factory.CreateModelingHierarchyViews(null, true);
        if (result != null)
        {
          result.Init(Collection);
          // The filter is stored in its string form, and the view is made read-only, so Add on it
          // throws.
          result.SelectionSettings.CustomFilters.Add(filter.ToString());
          result.IsReadOnly = true;
        }
        return result;
      }
    }

    #endregion
  }
}
