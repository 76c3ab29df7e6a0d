namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using ZalneZa.Common;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// A set of ApplicationAttachment instances.
    /// </summary>
    public sealed class ApplicationAttachmentBulk : BulkCollection {
        /// <summary>
        /// parentIndex and parentGetter are passed on unchanged to every data row this bulk
        /// creates.
        /// </summary>
        internal ApplicationAttachmentBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) {
        }

        /// <summary>
        /// Creates a new ApplicationAttachmentBulkData instance associated with this collection and appends it.
        /// </summary>
        /// <returns>The new ApplicationAttachmentBulkData instance.</returns>
        public ApplicationAttachmentBulkData AddData() {
            // Each row gets the bulk's parent slot and getter, so the parent id is resolved when
            // the insert runs.
            ApplicationAttachmentBulkData bulkData = new ApplicationAttachmentBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }
}
