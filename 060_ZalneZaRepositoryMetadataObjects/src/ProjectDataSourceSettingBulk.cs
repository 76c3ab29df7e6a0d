/*
 * Collects ProjectDataSourceSetting bulk rows. ProjectDataSourceBulkData creates this collection
 * lazily, with parent index 1 and a getter that returns its own Id. That parent's PrepareChildData
 * then passes the collection to PrepareBulkExecution.
 */
using System;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects {
  /// <summary>
  /// Represents the class for structuring multiple bulkdates of ProjectDataSourceSetting object
  /// </summary>
  public sealed class ProjectDataSourceSettingBulk : BulkCollection {
    internal ProjectDataSourceSettingBulk(int parentIndex,Func<ObjectId> parentGetter)
      : base(parentIndex,parentGetter) {
      }
    public ProjectDataSourceSettingBulkData AddData() {
      // The getter delegate is passed on here without being called, so the parent's Id is read
      // only when the delegate is invoked.
      ProjectDataSourceSettingBulkData item = new ProjectDataSourceSettingBulkData(ParentIndex,ParentGetter);
      Append(item);
      return item;
    }
  }
}
