namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using ZalneZa.Common;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// A set of ApplicationBookingData instances.
    /// </summary>
    public sealed class ApplicationBookingDataBulk : BulkCollection {
        /// <summary>
        /// parentIndex and parentGetter are passed on unchanged to every booking data row this bulk
        /// creates.
        /// </summary>
        internal ApplicationBookingDataBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) {
        }

        /// <summary>
        /// Creates a new ApplicationBookingDataBulkData instance associated with this collection and appends it.
        /// </summary>
        /// <returns>The new ApplicationBookingDataBulkData instance.</returns>
        public ApplicationBookingDataBulkData AddData() {
            // Each row shares the bulk's parent slot and getter. The parent id is read when the
            // insert runs, not here.
            ApplicationBookingDataBulkData bulkData = new ApplicationBookingDataBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }
}
