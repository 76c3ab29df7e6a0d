using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZalneZa.Log;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using Object = System.Object;

namespace ZalneZa.Repository.Metadata.Objects
{
  // *** Specific specification is used ***
  //
  // *** This class is replaceable.  To customize this class please override it! ***


  /// <summary>
  /// Defines collection of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayout"/> objects.
  /// </summary>
  /// <remarks>
  /// Automatically generated.
  /// Specific specification is used.
  /// 
  /// This class is replaceable.  To customize this class please override it!
  /// </remarks>
  public class DashboardLayouts : DataCollectionBase<DashboardLayout>
  {
    /// <summary>
    /// Returns the cached object when the current repository user may see it, and otherwise loads
    /// it through a new collection restricted to this id. A null or empty id returns null without
    /// any lookup.
    /// </summary>
    internal static DashboardLayout GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      if (!ObjectId.IsNullOrEmpty(id))
      {
        DashboardLayout result;

        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

        // The cache is checked first so that a repeated lookup of the same id does not start a new
        // load. When checkTypeConsistency is true, the cached entry must match the DashboardLayout
        // type.
        if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
        {
          return result;
        }

        DashboardLayouts collection = repository.Factory.CreateDashboardLayouts(null, true);

        // The factory may return null. In that case the method falls through and returns null
        // instead of throwing.
        if (collection != null)
        {
          // Init(id) restricts the new collection to the single requested id, so GetOnlyOne reads
          // at most that one row.
          collection.Init(id);

          return collection.GetOnlyOne();
        }
      }

      return null;
    }

    /// <summary>
    /// Initializes new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayouts"/> class.
    /// </summary>
    /// <remarks>
    /// This constructor should never be called explicitly.
    /// 
    /// Automatically generated.
    /// 
    /// This constructor is a part of a framework so its visibility must be marked as "protected internal".
    /// </remarks>
    protected internal DashboardLayouts(DataObjectBase parent)
      : base(parent)
    {
    }

    /// <summary>
    /// Gets information about type of items in collection.
    /// </summary>
    /// <returns>
    /// Information about type of the items.
    /// </returns>
    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.DashboardLayout;
    }

    /// <summary>
    /// Creates new member with specified id and adds it to the collection. 
    /// If such member already exists simply returns the existing member.
    /// </summary>
    /// <param name="data">
    /// The data used to construct the member.
    /// </param>
    /// <param name="loadingType">
    /// The data loading type. 
    /// </param>
    /// <returns>
    /// Created member.
    /// </returns>
    internal override DashboardLayout CreateMember(ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
    {
      // The id column is read through ToString and parsed again, so any value whose text form is a
      // valid id is accepted here.
      ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

      DashboardLayout dashboardLayout = Repository.Factory.CreateDashboardLayout(id);

      // A factory result that is already valid is returned as it is, so data already held for that
      // id is not overwritten by this row. This is how an existing member is returned unchanged.
      if (dashboardLayout != null && !dashboardLayout.IsValid)
      {
        dashboardLayout.InitObjectData(data, loadingType);
      }

      return dashboardLayout;
    }

    /// <summary>
    /// Creates new <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayout"/> object with autogenerated ID, adds it to this collection.
    /// </summary>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    /// <returns>
    /// The new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayout"/> object.
    /// </returns>
    public DashboardLayout Add()
    {
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Creates new <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayout"/> object with specified ID and adds it to this collection.
    /// </summary>
    /// <param name="id">
    /// The id used to construct the object.
    /// </param>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    /// <returns>
    /// The new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayout"/> object.
    /// </returns>
    public DashboardLayout Add(ObjectId id)
    {
      // This stays null when the factory returns null or an already valid object, so callers of
      // Add can receive null without an exception.
      DashboardLayout newObject = null;

      if (!IsReadOnly)
      {
        DashboardLayout dashboardLayout = Repository.Factory.CreateDashboardLayout(id);

        // The new object is set up and added only when it is not yet valid. An id that already
        // maps to a live object is therefore never added a second time.
        if (dashboardLayout != null && !dashboardLayout.IsValid)
        {
          dashboardLayout.InitNewObject();

          // Each layout is tied to the dashboard that owns this collection. The parent must be set
          // before the object is added so that the member belongs to this collection.
          dashboardLayout.IDDashboard = ParentObject.Id;

          AddMemberToCollection(dashboardLayout);

          newObject = dashboardLayout;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), ObjectDescriptors.DashboardLayout);
      }

      return newObject;
    }


    /// <summary>
    /// Handles object added notification.
    /// </summary>
    /// <param name="notification">
    /// The object added notification object.
    /// </param>
    /// <remarks>
    /// Automatically generated.
    /// This method can be overriden to customize loading behavior.
    /// </remarks>
    internal override void OnObjectAdded(ObjectInsertedNotification notification)
    {
      // Notifications are ignored for read-only views, because their contents come only from their
      // filter. They are also ignored while a refresh is pending, because the reload will bring
      // the new row anyway.
      if (!IsReadOnly && !IsRefreshRequested)
      {
        // Unlike CreateMember, the notification data already holds an ObjectId, so it is cast
        // directly instead of parsed.
        ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
        DashboardLayout dashboardLayout = Repository.Factory.CreateDashboardLayout(id);

        // A layout that is already valid was added locally or loaded earlier, so the notification
        // does not add it again.
        if (dashboardLayout != null && !dashboardLayout.IsValid)
        {
          dashboardLayout.InitObjectData(notification);

          AddMemberToCollection(dashboardLayout);
        }
      }
    }

    /// <summary>
    /// Gets View Factory that can create views for this collection.
    /// </summary>
    /// <returns>
    /// The view factory.
    /// </returns>
    public DashboardLayoutsViewFactory ViewFactory { get { return new DashboardLayoutsViewFactory(this); } }

    #region Bulk Methods
    /// <summary>
    /// Creates a new bulk for this collection type that can be used when adding multiple instances of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayout"/> at once.
    /// Initializes new bulk with a 'parent' object and the default values.
    /// </summary>
    /// <returns>
    /// The new instance of bulk which can be used to add multiple instances of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayout"/> objects at once.
    /// </returns>
    public DashboardLayoutBulk CreateBulk()
    {
      // The parent id is passed as a delegate, so it is read when the bulk runs rather than when
      // the bulk is created.
      return new DashboardLayoutBulk(1, () => ParentObject.Id);
    }

    /// <summary>
    /// Creates multiple new <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayout"/> objects with autogenerated IDs and adds them to this collection.
    /// New members need to be explicitly saved by calling <see cref="M:ZalneZa.Repository.Metadata.Objects.DashboardLayout.Update"/> method.
    /// </summary>
    /// <param name="bulk">
    /// The object containing values used to create multiple object instances.
    /// </param>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    public void AddMany(DashboardLayoutBulk bulk)
    {
      if (!IsReadOnly)
      {
        // The bulk is executed against the repository first. Only afterwards are local members
        // created from the returned rows.
        GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

        List<ArrayList> newObjectData = generalBulk.Execute(GetObjectType());

        // Rows that do not belong to this collection's parent are filtered out, so the other rows
        // of the same bulk are not added to it.
        CreateMembers(newObjectData.Where(BelongsToCollection), ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.Default);
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), ObjectDescriptors.DashboardLayout);
      }
    }

    #endregion Bulk Methods

    #region Bulk Load Methods
    /// <summary>
    /// Creates a new instance of 'bulk' object that can be used when loading multiple objects with the same value of a parent property.
    /// </summary>
    /// <param name="loadingType">
    /// Type of data loading (forward only, populate IDs, populate all attributes).
    /// </param>
    /// <param name="returnType">
    /// Determines which data are returned from bulk SELECT invocation by default (for example History collection, Contents and Permissions).
    /// </param>
    /// <returns>
    /// The created object.
    /// </returns>
    public IBulkGeneralLoad<DashboardLayouts> CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.Default, DataReturnType returnType = DataReturnType.ContentsAndPermissions)
    {
      return new DashboardLayoutsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, collection: this, loadingType: loadingType, returnType: returnType);
    }

    /// <summary>
    /// Creates a new instance of 'bulk' object that can be used when loading multiple objects with the same value of 'loading parent' property to be loaded.
    /// </summary>
    /// <param name="loadingType">
    /// Type of data loading (forward only, populate IDs, populate all attributes).
    /// </param>
    /// <param name="returnType">
    /// Determines which data are returned from bulk SELECT invocation by default (for example History collection, Contents and Permissions).
    /// </param>
    /// <returns>
    /// The created object.
    /// </returns>
    public IBulkCollectionLoad CreateBulkForCollectionLoading(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.Default, DataReturnType returnType = DataReturnType.ContentsAndPermissions)
    {
      return new DashboardLayoutsBulkLoadFactory(BulkLoadType.ForLoading, collection: this, loadingType: loadingType, returnType: returnType);
    }
    #endregion Bulk Load Methods

    /// <summary>
    /// Defines view (filters) that can be used while loading collection data. 
    /// </summary>
    public sealed class DashboardLayoutsViewFactory : CollectionViewFactory<DashboardLayouts, DashboardLayout>
    {
      internal DashboardLayoutsViewFactory(DashboardLayouts collection) : base(collection)
      {
      }

      /// <summary>
      /// Creates new read-only collection.
      /// </summary>
      /// <param name="filter">A filter based on which data will be loaded.</param>
      /// <returns>
      /// Created collection.
      /// </returns>
      public DashboardLayouts CreateFilteredView(SelectionFilter filter)
      {
        ArgumentValidator.IsNotNull("filter", filter);

        DashboardLayouts collection = Collection.Repository.Factory.CreateDashboardLayouts(null, true);

        if (collection != null)
        {
          // The view copies its selection from the source collection. The custom filter is then
          // added on top of that selection, so it narrows the results instead of replacing them.
          collection.Init(Collection);

          collection.SelectionSettings.CustomFilters.Add(filter.ToString());

          // Marking the view read-only makes Add and AddMany throw, and makes it ignore insert
          // notifications.
          collection.IsReadOnly = true;
        }

        return collection;
      }
    }

    /// <summary>
    /// Defines object that can load data to the <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardLayouts"/> collection
    /// and can return data to that collection as well.
    /// </summary>
    private sealed class DashboardLayoutsBulkLoadFactory :
      ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory,
      ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<DashboardLayouts>
    {
      private readonly DashboardLayouts _collection;

      internal DashboardLayoutsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType bulkLoadType, DashboardLayouts collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, DataReturnType returnType)
        : base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardLayout, collection.SelectionSettings, loadingType, returnType)
      {
        _collection = collection;
      }

      public override void Load()
      {
        // Load fills the owning collection in place. updateCollection is false here, while
        // LoadToCollection uses the default.
        LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardLayout.PropertiesOwner, false);
      }

      public DashboardLayouts LoadToCollection()
      {
        // LoadToCollection fills a newly created collection, so the collection this factory was
        // built from is left unchanged.
        DashboardLayouts collection = this.Repository.Factory.CreateDashboardLayouts(null, true);

        LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardLayout.PropertiesOwner);

        return collection;
      }
    }
  }
}
