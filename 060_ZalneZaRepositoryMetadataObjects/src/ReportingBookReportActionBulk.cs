/*
 * Produces ReportingBookReportAction rows for bulk operations. AddData constructs each row with
 * the collection's ParentIndex and ParentGetter, so all rows point at the same parent. It then
 * adds the row through BulkCollection.Append and returns it to the caller.
 */
#region Using Directives

using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using ObjectId = ZalneZa.Common.ObjectId;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of ReportingBookReportAction objects for a bulk operations.
    /// </summary>
    public sealed class ReportingBookReportActionBulk: BulkCollection
    {
        /// <summary>
        /// The parent index and getter are kept by BulkCollection and reused for every row.
        /// </summary>
        internal ReportingBookReportActionBulk(int parentIndex, Func <ObjectId> parentGetter): base(parentIndex, parentGetter)
        {
        }
        #region Data Factory

        /// <summary>
        /// Appends a new ReportingBookReportActionBulkData for bulk data manipulation.
        /// </summary>
        public ReportingBookReportActionBulkData AddData()
        {
            // The row inherits the collection's parent link rather than taking its own.
            ReportingBookReportActionBulkData objectData = new ReportingBookReportActionBulkData(ParentIndex, ParentGetter);
            Append(objectData);
            return objectData;
        }

        #endregion
    }
}
