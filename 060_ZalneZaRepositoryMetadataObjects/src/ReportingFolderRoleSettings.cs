/*
 * Manages the ReportingFolderRoleSetting objects under one reporting folder: lookup by id,
 * creation, reaction to insert notifications, bulk insert and bulk load. GetOrSelect checks the
 * repository cache first and, on a miss, selects through a new parentless collection. New members
 * and bulk rows both take their folder id from the parent object. Filtered views and bulk loads
 * reuse this collection's selection settings.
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
  public class ReportingFolderRoleSettings : DataCollectionBase<ReportingFolderRoleSetting>
  {
    internal static ReportingFolderRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      // A null or empty id skips both the cache and the query and returns null.
      if (!ObjectId.IsNullOrEmpty(id))
      {
        ReportingFolderRoleSetting outValue;
        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
        // A cache hit is returned only if the object is visible to the repository user of this
        // registration. checkTypeConsistency is passed through unchanged.
        if (repository.Cache.GetObjectIfVisible<ReportingFolderRoleSetting>(user, id, out outValue, checkTypeConsistency))
          return outValue;
        // On a miss, a parentless collection is initialised with the single id, and GetOnlyOne
        // returns its member.
        ReportingFolderRoleSettings collection = repository.Factory.CreateReportingFolderRoleSettings(null, true);
        if (collection != null)
        {
          collection.Init(id);
          return collection.GetOnlyOne();
        }
      }
      return null;
    }

    protected internal ReportingFolderRoleSettings(DataObjectBase parent) : base(parent)
    {
    }

    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.ReportingFolderRoleSetting;
    }

    internal override ReportingFolderRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      // The id is rebuilt from the string form of the row's id slot.
      ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
      ReportingFolderRoleSetting folderRoleSetting = this.Repository.Factory.CreateReportingFolderRoleSetting(id);
      // Only an instance that is not yet valid is filled from the row. An already valid instance
      // is returned with its existing data.
      if (folderRoleSetting != null && !folderRoleSetting.IsValid)
        folderRoleSetting.InitObjectData(data, loadingType);
      return folderRoleSetting;
    }

    public ReportingFolderRoleSetting Add()
    {
      return this.Add(ObjectId.NewId());
    }

    public ReportingFolderRoleSetting Add(ObjectId id)
    {
      ReportingFolderRoleSetting folderRoleSetting1 = null;
      if (!this.IsReadOnly)
      {
        ReportingFolderRoleSetting folderRoleSetting2 = this.Repository.Factory.CreateReportingFolderRoleSetting(id);
        // If the factory returns null or an already valid object, nothing is added and Add returns
        // null. For example, Add with the id of an object that is already loaded gives null.
        if (folderRoleSetting2 != null && !folderRoleSetting2.IsValid)
        {
          // Defaults must be set first. Assigning IDFolderReport then goes through the validating
          // setter, which also re-applies the parent link.
          folderRoleSetting2.InitNewObject();
          folderRoleSetting2.IDFolderReport = this.ParentObject.Id;
          this.AddMemberToCollection(folderRoleSetting2, true);
          folderRoleSetting1 = folderRoleSetting2;
        }
      }
      else
        throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
      return folderRoleSetting1;
    }

    internal override void OnObjectAdded(ObjectInsertedNotification notification)
    {
      // Read-only collections and collections waiting for a refresh ignore insert notifications.
      if (this.IsReadOnly || this.IsRefreshRequested)
        return;
      ObjectId id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
      ReportingFolderRoleSetting folderRoleSetting = this.Repository.Factory.CreateReportingFolderRoleSetting(id);
      // An id whose object is already valid is skipped, so it is not filled or added a second
      // time.
      if (folderRoleSetting == null || folderRoleSetting.IsValid)
        return;
      folderRoleSetting.InitObjectData(notification);
      this.AddMemberToCollection(folderRoleSetting, true);
    }

    public ReportingFolderRoleSettings.ReportingFolderRoleSettingsViewFactory ViewFactory
    {
      get
      {
        // Each read returns a new factory that wraps this collection.
        return new ReportingFolderRoleSettings.ReportingFolderRoleSettingsViewFactory(this);
      }
    }

    public ReportingFolderRoleSettingBulk CreateBulk()
    {
      // The lambda reads the parent's id only when the bulk asks for it, not when the bulk is
      // created.
      return new ReportingFolderRoleSettingBulk(1, () => ParentObject.Id);
    }

    public void AddMany(ReportingFolderRoleSettingBulk bulk)
    {
      if (!this.IsReadOnly)
      {
        GeneralBulk bulk1 = this.Repository.BulkFactory.FromBulkCollection(bulk);
        IEnumerable<ArrayList> enumerable = bulk1.Execute(this.GetObjectType());
        // The bulk runs in full, but only rows that pass BelongsToCollection become members of
        // this collection.
        this.CreateMembers(enumerable.Where<ArrayList>(new Func<ArrayList, bool>(this.BelongsToCollection)), DataLoadingType.SmallOrQuick);
      }
      else
        throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
    }

    public IBulkGeneralLoad<ReportingFolderRoleSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.SmallOrQuick, DataReturnType returnType = DataReturnType.Entities)
    {
      return new ReportingFolderRoleSettings.ReportingFolderRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }

    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.SmallOrQuick, DataReturnType returnType = DataReturnType.Entities)
    {
      return new ReportingFolderRoleSettings.ReportingFolderRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }

    public sealed class ReportingFolderRoleSettingsViewFactory : CollectionViewFactory<ReportingFolderRoleSettings, ReportingFolderRoleSetting>
    {
      internal ReportingFolderRoleSettingsViewFactory(ReportingFolderRoleSettings collection) : base(collection)
      {
      }

      public ReportingFolderRoleSettings CreateFilteredView(SelectionFilter filter)
      {
        // A null filter is rejected before any collection is created.
        ArgumentValidator.IsNotNull("filter", filter);
        ReportingFolderRoleSettings collection = this.Collection.Repository.Factory.CreateReportingFolderRoleSettings(null, true);
        if (collection != null)
        {
          collection.Init(this.Collection);
          // The filtered view starts from this collection's settings and adds the filter's string
          // form as a custom filter. It is then made read-only, so Add and AddMany on it throw.
          collection.SelectionSettings.CustomFilters.Add(filter.ToString());
          collection.IsReadOnly = true;
        }
        return collection;
      }
    }

    private sealed class ReportingFolderRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingFolderRoleSettings>, IBulkGeneralLoad
    {
      private readonly ReportingFolderRoleSettings _collection;

      internal ReportingFolderRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingFolderRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingFolderRoleSetting, collection.SelectionSettings, loadingType, returnType)
      {
        this._collection = collection;
      }

      public override void Load()
      {
        // Load fills the collection this factory was made from, while LoadToCollection fills a new
        // parentless collection and returns it.
        this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingFolderRoleSetting.PropertiesOwner, false);
      }

      public ReportingFolderRoleSettings LoadToCollection()
      {
        ReportingFolderRoleSettings entities = this.Repository.Factory.CreateReportingFolderRoleSettings(null, true);
        this.LoadBulkData(entities.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingFolderRoleSetting.PropertiesOwner, true);
        return entities;
      }
    }
  }
}
