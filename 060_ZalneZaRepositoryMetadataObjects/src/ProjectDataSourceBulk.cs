/*
 * Collects ProjectDataSource bulk rows: AddData builds each row from the collection's parent index
 * and parent-id getter, appends it, and returns it for the caller to fill in.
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
  /// Represents the class for structuring multiple bulkdates of ProjectDataSource object
  /// </summary>
  public sealed class ProjectDataSourceBulk : BulkCollection {
    internal ProjectDataSourceBulk(int parentIndex,Func<ObjectId> parentGetter)
      : base(parentIndex,parentGetter) {
      }
    public ProjectDataSourceBulkData AddData() {
      // Every row gets the same ParentGetter delegate, so all rows in this collection resolve to
      // the same parent id.
      ProjectDataSourceBulkData item = new ProjectDataSourceBulkData(ParentIndex,ParentGetter);
      Append(item);
      return item;
    }
  }
}
