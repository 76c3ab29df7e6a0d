/*
 * Manages ReportingFolder objects under a parent: name lookup, creation, reaction to insert
 * notifications, and bulk insert and load. Members are always created through the factory with
 * both an id and a folder-type id. Add decides how to nest a new folder by comparing its runtime
 * type with the parent's type. A sub-folder inherits the parent folder's IDReporting; otherwise
 * the parent's own id becomes IDReporting. All name-based lookups share one linear,
 * case-insensitive scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
  public class ReportingFolders : DataCollectionPermissionsBase<ReportingFolder>
  {
    internal static ReportingFolder GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      // A null or empty id returns null. Otherwise the repository cache is tried before a
      // single-id selection.
      if (!ObjectId.IsNullOrEmpty(id))
      {
        ReportingFolder outValue;
        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
        if (repository.Cache.GetObjectIfVisible<ReportingFolder>(user, id, out outValue, checkTypeConsistency))
          return outValue;
        // On a cache miss, a parentless collection is initialised with the id, and GetOnlyOne
        // returns its member.
        ReportingFolders collection = repository.Factory.CreateReportingFolders(null, true);
        if (collection != null)
        {
          collection.Init(id);
          return collection.GetOnlyOne();
        }
      }
      return null;
    }

    protected internal ReportingFolders(DataObjectBase parent) : base(parent)
    {
    }

    public ReportingFolder this[string memberName]
    {
      get
      {
        ReportingFolder reportingFolder = this.Name(memberName);
        // A missing name gives null, unless the repository's IndexerThrowsException is set, in
        // which case an exception is thrown.
        if (reportingFolder == null && this.Repository.IndexerThrowsException)
          throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
        return reportingFolder;
      }
    }

    public bool ContainsName(string name)
    {
      // Uses the same scan as the indexer, so names match regardless of case.
      return this.Name(name) != null;
    }

    public bool TryGet(string name, out ReportingFolder item)
    {
      // item is null exactly when the method returns false.
      item = this.Name(name);
      return item != null;
    }

    public ReportingFolder TryGet(string name)
    {
      return this.Name(name);
    }

    private ReportingFolder Name(string membername)
    {
      // A null name returns null without scanning.
      if (membername == null)
        return null;
      foreach (ReportingFolder reportingFolder in this)
      {
        // Compares upper-cased names, for example "Sales" and "SALES" match, and the first match
        // in enumeration order wins. Null members and members with null names are skipped. Every
        // lookup walks the members one by one.
        if (reportingFolder != null && reportingFolder.Name != null && reportingFolder.Name.ToUpper().Equals(membername.ToUpper()))
          return reportingFolder;
      }
      return null;
    }

    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.ReportingFolder;
    }

    internal override ReportingFolder CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
      // The folder-type id from the row is passed in when the folder is created, not set later.
      ReportingFolder reportingFolder = this.Repository.Factory.CreateReportingFolder(id, new ObjectId(data[ReportingFolder.ObjectType.Properties.IDReportingFolderType.Index].ToString()));
      // Only an instance that is not yet valid is filled from the row.
      if (reportingFolder != null && !reportingFolder.IsValid)
        reportingFolder.InitObjectData(data, loadingType);
      return reportingFolder;
    }

    public ReportingFolder Add(ObjectId idIDReportingFolderType)
    {
      return this.Add(ObjectId.NewId(), idIDReportingFolderType);
    }

    public ReportingFolder Add(ObjectId id, ObjectId idIDReportingFolderType)
    {
      ReportingFolder reportingFolder1 = null;
      if (!this.IsReadOnly)
      {
        ReportingFolder reportingFolder2 = this.Repository.Factory.CreateReportingFolder(id, idIDReportingFolderType);
        // If the factory returns null or an already valid folder, nothing is added and the method
        // returns null.
        if (reportingFolder2 != null && !reportingFolder2.IsValid)
        {
          reportingFolder2.InitNewObject();
          // The folder type is set after InitNewObject, so the defaults do not overwrite it.
          reportingFolder2.ReportingFolderTypeID = idIDReportingFolderType;
          // Example: if the parent is a ReportingFolder with IDReporting R, the new folder gets
          // the parent's id as its parent folder and R as IDReporting. For any other parent type,
          // no parent folder is set and IDReporting is the parent's id.
          if (reportingFolder2.GetType() == this.ParentObject.GetType())
            reportingFolder2.IDReportingParentFolder = this.ParentObject.Id;
          if (reportingFolder2.GetType() == this.ParentObject.GetType())
            reportingFolder2.IDReporting = ((ReportingFolder) this.ParentObject).IDReporting;
          else
            reportingFolder2.IDReporting = this.ParentObject.Id;
          this.AddMemberToCollection(reportingFolder2, true);
          reportingFolder1 = reportingFolder2;
        }
      }
      else
        throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
      return reportingFolder1;
    }

    internal override void OnObjectAdded(ObjectInsertedNotification notification)
    {
      // Read-only collections and collections waiting for a refresh ignore insert notifications.
      if (this.IsReadOnly || this.IsRefreshRequested)
        return;
      ObjectId id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
      // The folder-type id is taken from the notification data, because the factory needs it to
      // create the instance.
      ObjectId idReportingFolderType = (ObjectId) notification.Data[ReportingFolder.ObjectType.Properties.IDReportingFolderType.Index];
      ReportingFolder reportingFolder = this.Repository.Factory.CreateReportingFolder(id, idReportingFolderType);
      // An already valid folder is neither filled again nor re-added.
      if (reportingFolder == null || reportingFolder.IsValid)
        return;
      reportingFolder.InitObjectData(notification);
      this.AddMemberToCollection(reportingFolder, true);
    }

    public ReportingFolders.ReportingFoldersViewFactory ViewFactory
    {
      get
      {
        return new ReportingFolders.ReportingFoldersViewFactory(this);
      }
    }

    public ReportingFolderBulk CreateBulk()
    {
      // Unlike the settings bulk, no parent-id supplier is given; null is passed.
      return new ReportingFolderBulk(-1, null);
    }

    public void AddMany(ReportingFolderBulk bulk)
    {
      if (!this.IsReadOnly)
      {
        GeneralBulk bulk1 = this.Repository.BulkFactory.FromBulkCollection(bulk);
        IEnumerable<ArrayList> enumerable = bulk1.Execute(this.GetObjectType());
        // Only rows that pass BelongsToCollection become members, although the whole bulk is
        // executed.
        this.CreateMembers(enumerable.Where<ArrayList>(new Func<ArrayList, bool>(this.BelongsToCollection)), DataLoadingType.SmallOrQuick);
      }
      else
        throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
    }

    public IBulkGeneralLoad<ReportingFolders> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.SmallOrQuick, DataReturnType returnType = DataReturnType.Entities)
    {
      return new ReportingFolders.ReportingFoldersBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }

    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.SmallOrQuick, DataReturnType returnType = DataReturnType.Entities)
    {
      return new ReportingFolders.ReportingFoldersBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }

    public sealed class ReportingFoldersViewFactory : CollectionViewFactory<ReportingFolders, ReportingFolder>
    {
      internal ReportingFoldersViewFactory(ReportingFolders collection) : base(collection)
      {
      }

      public ReportingFolders CreateFilteredView(SelectionFilter filter)
      {
        // A null filter is rejected before any collection is built.
        ArgumentValidator.IsNotNull("filter", filter);
        ReportingFolders collection = this.Collection.Repository.Factory.CreateReportingFolders(null, true);
        if (collection != null)
        {
          collection.Init(this.Collection);
          collection.SelectionSettings.CustomFilters.Add(filter.ToString());
          // The filtered view is read-only, so Add and AddMany on it throw
          // CollectionIsReadOnlyException.
          collection.IsReadOnly = true;
        }
        return collection;
      }
    }

    private sealed class ReportingFoldersBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingFolders>, IBulkGeneralLoad
    {
      private readonly ReportingFolders _collection;

      internal ReportingFoldersBulkLoadFactory(BulkLoadType bulkLoadType, ReportingFolders collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingFolder, collection.SelectionSettings, loadingType, returnType)
      {
        this._collection = collection;
      }

      public override void Load()
      {
        // Loads the bulk data into the collection this factory was made from.
        this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingFolder.PropertiesOwner, false);
      }

      public ReportingFolders LoadToCollection()
      {
        ReportingFolders entities = this.Repository.Factory.CreateReportingFolders(null, true);
        // Loads into a new parentless collection and returns it, leaving the original collection
        // unchanged.
        this.LoadBulkData(entities.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingFolder.PropertiesOwner, true);
        return entities;
      }
    }
  }
}
