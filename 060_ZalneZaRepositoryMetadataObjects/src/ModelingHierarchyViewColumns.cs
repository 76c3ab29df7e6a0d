using System;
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
  /// Represents a set of BI ModelingHierarchyViewColumn objects.
  /// </summary>
  public class ModelingHierarchyViewColumns : DataCollectionBase<ModelingHierarchyViewColumn>
  {
    #region Static methods

    /// <summary>
    /// Gets a <see cref="ModelingHierarchyViewColumn">ModelingHierarchyViewColumn</see> identified by its id. 
    /// If the requested object is not in the Cache, a single object selection is triggered.
    /// </summary>
    /// <param name="repository">The repository to use.</param>
    /// <param name="id">The id of the Modeling Hierarchy View Column to retrieve.</param>
    /// <param name="checkTypeConsistency">Consistency check between the requested id and the type of object found in cache</param>
    /// <returns>Gets a <see cref="ModelingHierarchyViewColumns">ModelingHierarchyViewColumn</see> object.</returns>
    internal static ModelingHierarchyViewColumn GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) 
    {
      // A null or empty id never reaches the cache or a selection and returns null.
      if (!ObjectId.IsNullOrEmpty(id))
      {
        ModelingHierarchyViewColumn cachedObject;
        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
        // The cache is tried first, with visibility checked for the current repository user. A
        // single-object selection runs only on a miss.
        if (repository.Cache.GetObjectIfVisible<ModelingHierarchyViewColumn>(user, id, out cachedObject, checkTypeConsistency))
        {
          return cachedObject;
        }
        // A parentless collection holds the one-object selection, and GetOnlyOne takes its single
        // result.
        ModelingHierarchyViewColumns newObject = repository.Factory.CreateModelingHierarchyViewColumns(null, true);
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
    protected internal ModelingHierarchyViewColumns(DataObjectBase parent)
      : base(parent)
    {
    }

    #endregion Construction

    #region Read Only Properties

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataCollectionBase{ModelingHierarchyViewColumn}.ContentTypeDescriptor"/>
    internal override ObjectDescriptor ContentTypeDescriptor
    {
      get
      {
        return ModelingHierarchyViewColumn.ObjectType;
      }
    }

    #endregion

    #region Methods

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataCollectionBase{ModelingHierarchyViewColumn}.CreateMember"/>
    internal override ModelingHierarchyViewColumn CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
    {
      // The id is read at the shared IdProperty position of the raw row and rebuilt from its
      // string form.
      ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
      ModelingHierarchyViewColumn member = this.Repository.Factory.CreateModelingHierarchyViewColumn(id);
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
    /// <returns>The newly created, and saved, ModelingHierarchyViewColumn object.</returns>
    public ModelingHierarchyViewColumn Add()
    {
      return this.Add(ObjectId.NewId());
    }

    /// <summary>
    /// Add a new object.
    /// If the collection is already owned by another object it will not be added to the repository.
    /// To get a newly added object, the collection must be savable.  Adding a member to an existing collection will automatically make the collection savable.
    /// </summary>
    /// <param name="id">Id of the new <see cref="ModelingHierarchyViewColumn">ModelingHierarchyViewColumn</see> object.</param>
    /// <returns>The newly created, and saved, ModelingHierarchyViewColumn object.</returns>
    public ModelingHierarchyViewColumn Add(ObjectId id)
    {
      ModelingHierarchyViewColumn result = null;

      // Read-only collections, such as filtered views, throw instead of quietly returning null.
      if (!this.IsReadOnly)
      {
        ModelingHierarchyViewColumn member = this.Repository.Factory.CreateModelingHierarchyViewColumn(id);
        // Gives null when the factory returns nothing or an already valid object for this id.
        if (member != null && !member.IsValid)
        {
          member.InitNewObject();
          // The parent must be set before the member goes into the collection. This also triggers
          // OnObjectParentChanged.
          member.IDModelingHierarchyView = this.ParentObject.Id;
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
        ModelingHierarchyViewColumn member = this.Repository.Factory.CreateModelingHierarchyViewColumn(id);
        if (member != null && !member.IsValid)
        {
          member.InitObjectData(notification);
          this.AddMemberToCollection(member, true);
        }
      }
    }

    /// <summary>
    /// Return a ViewFactory for the ModelingHierarchyViewColumns collection using identifiers as index.
    /// </summary>
    /// <returns>A view factory for the ModelingHierarchyViewColumns collection.</returns>
    public ModelingHierarchyViewColumnsViewFactory ViewFactory
    {
      get 
      { 
        // A new factory wraps this collection on every access.
        return new ModelingHierarchyViewColumnsViewFactory(this); 
      }
    }

    #endregion Methods

    #region ModelingHierarchyViewColumnsViewFactory

    /// <summary>
    /// Factory for indexed view of a ModelingHierarchyViewColumns collection.
    /// </summary>
    public sealed class ModelingHierarchyViewColumnsViewFactory : CollectionViewFactory<ModelingHierarchyViewColumns, ModelingHierarchyViewColumn>
    {
      /// <summary>
      /// Default constructor for the specified collection.
      /// </summary>
      /// <param name="collection">The collection using identifiers as index.</param>
      internal ModelingHierarchyViewColumnsViewFactory(ModelingHierarchyViewColumns collection)
        : base(collection)
      {
      }

      /// <summary>
      /// Create a filtered view of the collection.
      /// </summary>
      /// <param name="filter">Filter to apply on the new view.</param>
      /// <returns>A ModelingHierarchyViewColumns collection respecting the filter criteria and using identifiers as index. It is flagged as read-only.</returns>
      public ModelingHierarchyViewColumns CreateFilteredView(SelectionFilter filter)
      {
        ArgumentValidator.IsNotNull("filter", filter);
        ModelingHierarchyViewColumns result = Collection.Repository.Factory.CreateModelingHierarchyViewColumns(null, true);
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
