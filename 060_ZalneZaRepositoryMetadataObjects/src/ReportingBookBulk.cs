using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Container for the bulk data for the ReportingBook object
    /// </summary>
    public sealed class ReportingBookBulk : BulkCollection
    {
        /// <summary>
        /// Books created through this collection inherit its parent index and getter.
        /// </summary>
        internal ReportingBookBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Creates a new instance of the ReportingBookBulkData class
        /// </summary>
        /// <returns>The new bulk data instance</returns>
        public ReportingBookBulkData AddData()
        {
            // The record is created and appended in one step, so the caller fills it in after it
            // is already queued.
            var data = (new ReportingBookBulkData(ParentIndex, ParentGetter));
            base.Append(data);
            return data;
        }
    }
}
