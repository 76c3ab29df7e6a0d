using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Log;
using ZalneZa.Service.Core;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Paths;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated.Routines;
using ZalneZa.Repository.Common.Metadata.Generated.Routines.Parameters;
using ZalneZa.Repository.Common.Metadata.Generated.Tables;
using ZalneZa.Repository.Common.Metadata.Loading;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.ServiceCommands;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Validation;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts.DataContracts.Serialization;
using ZalneZa.Repository.Contracts.Logging;
using ZalneZa.Repository.Contracts.ServiceInterfaces.Status;
using ZalneZa.Repository.Diagnostics;
using ZalneZa.Repository.Metadata.Cache.Consistency;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.MetadataVerification;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.TreeView;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.CustomizationPackages;
using ZalneZa.Repository.Metadata.Specific.ServiceCommands;
using ZalneZa.Repository.Metadata.Specific.ServiceRequests;
using ZalneZa.Repository.Metadata.Statuses;
using ZalneZa.Repository.Resources; 
using ZalneZa.Repository.Resources.Events;
using ZalneZa.Repository.Resources.Utility;
using ZalneZa.Repository.Services.Metadata;
using PostSharp.Patterns.Model;

namespace ZalneZa.Repository.Metadata.Objects
{
  // *** Specific specification not used ***
  //
  // *** This class is replaceable.  To customize this class please override it! ***

  /// <summary>
  /// Defines collection of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission"/> objects.
  /// </summary>
  /// <remarks>
  /// Automatically generated.
  /// Specific specification is not used.
  /// 
  /// This class is replaceable.  To customize this class please override it!
  /// </remarks>
  public class DashboardRolePermissions : DataCollectionBase<DashboardRolePermission>
  {
    /// <summary>
    /// Works like DashboardLayouts.GetOrSelect. A cached object visible to the repository user is
    /// returned, a null or empty id returns null, and otherwise the id is loaded through a
    /// collection restricted to that id.
    /// </summary>
    internal static DashboardRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      if (!ObjectId.IsNullOrEmpty(id))
      {
        DashboardRolePermission result;

        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

        // When checkTypeConsistency is true, a cached object of another type is not returned as a
        // DashboardRolePermission.
        if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
        {
          return result;
        }

        DashboardRolePermissions collection = repository.Factory.CreateDashboardRolePermissions();

        // A null collection from the factory makes this method return null.
        if (collection != null)
        {
          collection.Init(id);

          return collection.GetOnlyOne();
        }
      }

      return null;
    }

     /// <summary>
    /// Initializes new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermissions"/> class.
    /// </summary>
    /// <remarks>
    /// This constructor should never be called explicitly.
    /// 
    /// Automatically generated.
    /// 
    /// This constructor is a part of a framework so its visibility must be marked as "protected internal".
    /// </remarks>
    protected internal DashboardRolePermissions(DataObjectBase parent)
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
      return ObjectDescriptors.DashboardRolePermission;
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
    internal override DashboardRolePermission CreateMember(ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
    {
      // The id is parsed from its text form, so the id column's value must convert to a valid id.
      ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

      DashboardRolePermission dashboardRolePermission = Repository.Factory.CreateDashboardRolePermission(id);

      // A permission that is already valid keeps its data, and the existing instance is returned.
      if (dashboardRolePermission != null && !dashboardRolePermission.IsValid)
      {
        dashboardRolePermission.InitObjectData(data, loadingType);
      }

      return dashboardRolePermission;
    }

    /// <summary>
    /// Creates new <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission"/> object with autogenerated ID, adds it to this collection.
    /// </summary>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    /// <returns>
    /// The new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission"/> object.
    /// </returns>
    public DashboardRolePermission Add()
    {
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Creates new <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission"/> object with specified ID and adds it to this collection.
    /// </summary>
    /// <param name="id">
    /// The id used to construct the object.
    /// </param>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    /// <returns>
    /// The new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission"/> object.
    /// </returns>
    public DashboardRolePermission Add(ObjectId id)
    {
      // Remains null when the factory yields null or an already valid object.
      DashboardRolePermission newObject = null;

      if (!IsReadOnly)
      {
        DashboardRolePermission dashboardRolePermission = Repository.Factory.CreateDashboardRolePermission(id);

        if (dashboardRolePermission != null && !dashboardRolePermission.IsValid)
        {
          dashboardRolePermission.InitNewObject();

          // The dashboard is set only when the parent is a Dashboard. Under any other parent, the
          // new permission has no dashboard until the caller sets one. The Dashboard setter also
          // runs validation and the parent-change handling.
          if (ParentObject is Dashboard)
          {
            dashboardRolePermission.Dashboard = (Dashboard)ParentObject;
          }

          AddMemberToCollection(dashboardRolePermission);

          newObject = dashboardRolePermission;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), ObjectDescriptors.DashboardRolePermission);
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
      // Read-only views and collections waiting for a refresh ignore insert notifications, so they
      // do not add rows that their filter or the reload will handle.
      if (!IsReadOnly && !IsRefreshRequested)
      {
        ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
        DashboardRolePermission dashboardRolePermission = Repository.Factory.CreateDashboardRolePermission(id);

        // Permissions that are already valid are not added twice from a notification.
        if (dashboardRolePermission != null && !dashboardRolePermission.IsValid)
        {
          dashboardRolePermission.InitObjectData(notification);

          AddMemberToCollection(dashboardRolePermission);
        }
      }
    }

    /// <summary>
    /// Gets View Factory that can create views for this collection.
    /// </summary>
    /// <returns>
    /// The view factory.
    /// </returns>
    public DashboardRolePermissionsViewFactory ViewFactory { get { return new DashboardRolePermissionsViewFactory(this); } }


    #region Bulk Methods
    /// <summary>
    /// Creates a new bulk for this collection type that can be used when adding multiple instances of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission"/> at once.
    /// Initializes new bulk with a 'parent' object and the default values.
    /// </summary>
    /// <returns>
    /// The new instance of bulk which can be used to add multiple instances of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission"/> objects at once.
    /// </returns>
    public DashboardRolePermissionBulk CreateBulk()
    {
      // The parent id is read lazily through the delegate when the bulk runs.
      return new DashboardRolePermissionBulk(1, () => ParentObject.Id);
    }

    /// <summary>
    /// Creates multiple new <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission"/> objects with autogenerated IDs and adds them to this collection.
    /// New members need to be explicitly saved by calling <see cref="M:ZalneZa.Repository.Metadata.Objects.DashboardRolePermission.Update"/> method.
    /// </summary>
    /// <param name="bulk">
    /// The object containing values used to create multiple object instances.
    /// </param>
    /// <remarks>
    /// Automatically generated.
    /// </remarks>
    public void AddMany(DashboardRolePermissionBulk bulk)
    {
      if (!IsReadOnly)
      {
        GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

        List<ArrayList> newObjectData = generalBulk.Execute(GetObjectType());

        // Only rows whose parent matches this collection become members. All rows are still
        // created by the bulk execution.
        CreateMembers(newObjectData.Where(BelongsToCollection), ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.Default);
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), ObjectDescriptors.DashboardRolePermission);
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
    public IBulkGeneralLoad<DashboardRolePermissions> CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.Default, DataReturnType returnType = DataReturnType.ContentsAndPermissions)
    {
      return new DashboardRolePermissionsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, collection: this, loadingType: loadingType, returnType: returnType);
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
      return new DashboardRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, collection: this, loadingType: loadingType, returnType: returnType);
    }
    #endregion Bulk Load Methods


    /// <summary>
    /// Defines view (filters) that can be used while loading collection data. 
    /// </summary>
    public sealed class DashboardRolePermissionsViewFactory : CollectionViewFactory<DashboardRolePermissions, DashboardRolePermission>
    {
      internal DashboardRolePermissionsViewFactory(DashboardRolePermissions collection)
        : base(collection)
      {
      }

      /// <summary>
      /// Creates new read-only collection.
      /// </summary>
      /// <param name="filter">A filter based on which data will be loaded.</param>
      /// <returns>
      /// Created collection.
      /// </returns>
      public DashboardRolePermissions CreateFilteredView(SelectionFilter filter)
      {
        ArgumentValidator.IsNotNull("filter", filter);

        DashboardRolePermissions collection = Collection.Repository.Factory.CreateDashboardRolePermissions();

        if (collection != null)
        {
          // The view starts from the source collection's selection, and the filter adds to it.
          collection.Init(Collection);

          collection.SelectionSettings.CustomFilters.Add(filter.ToString());

          // Read-only views reject Add and AddMany, and they ignore insert notifications.
          collection.IsReadOnly = true;
        }

        return collection;
      }
    }

    /// <summary>
    /// Defines object that can load data to the <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermissions"/> collection
    /// and can return data to that collection as well.
    /// </summary>
    private sealed class DashboardRolePermissionsBulkLoadFactory :
      ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory, 
      ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<DashboardRolePermissions>
    {
      private readonly DashboardRolePermissions _collection;

      internal DashboardRolePermissionsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType bulkLoadType, DashboardRolePermissions collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, DataReturnType returnType)
        : base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardRolePermission, collection.SelectionSettings, loadingType, returnType)
      {
        _collection = collection;
      }

      public override void Load()
      {
        // Load fills the originating collection with updateCollection set to false.
        // LoadToCollection fills a separate new collection instead.
        LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardRolePermission.PropertiesOwner, updateCollection: false);
      }

      public DashboardRolePermissions LoadToCollection()
      {
        DashboardRolePermissions collection = this.Repository.Factory.CreateDashboardRolePermissions();

        LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardRolePermission.PropertiesOwner);

        return collection;
      }
    }
  }
} // ZalneZa.Repository.Metadata.Objects
