/*
 * Collects ProjectDimensionAttribute bulk rows: the constructor hands a parent index and parent-id
 * getter to the base, and AddData builds a row with both, appends it and returns it.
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
  /// Represents the class for structuring multiple bulkdates of ProjectDimensionAttribute object
  /// </summary>
  public sealed class ProjectDimensionAttributeBulk : BulkCollection {
    internal ProjectDimensionAttributeBulk(int parentIndex,Func<ObjectId> parentGetter)
      : base(parentIndex,parentGetter) {
      }
    public ProjectDimensionAttributeBulkData AddData() {
      ProjectDimensionAttributeBulkData item = new ProjectDimensionAttributeBulkData(ParentIndex,ParentGetter);
      // The row is appended before the caller sets any fields, so a row that is never filled in
      // still stays in the collection.
      Append(item);
      return item;
    }
  }
}
