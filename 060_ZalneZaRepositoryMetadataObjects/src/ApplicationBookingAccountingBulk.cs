namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using ZalneZa.Common;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// A set of ApplicationBookingAccounting instances.
    /// </summary>
    public sealed class ApplicationBookingAccountingBulk : BulkCollection {
        /// <summary>
        /// parentIndex and parentGetter are passed on unchanged to every booking row this bulk
        /// creates.
        /// </summary>
        internal ApplicationBookingAccountingBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) {
        }

        /// <summary>
        /// Creates a new ApplicationBookingAccountingBulkData instance associated with this collection and appends it.
        /// </summary>
        /// <returns>The new ApplicationBookingAccountingBulkData instance.</returns>
        public ApplicationBookingAccountingBulkData AddData() {
            // Each row shares the bulk's parent slot and getter. Rows are inserted in the order
            // they were appended.
            ApplicationBookingAccountingBulkData bulkData = new ApplicationBookingAccountingBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }
}
