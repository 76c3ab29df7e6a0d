using System;

using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Succinct class to contain each prepared Dashboard bulk operation.
    ///</summary>
    public sealed class DashboardBulk : BulkCollection {
        /// <summary>
        /// Initializes a new object of the <see cref="DashboardBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">The parent index.</param>
        /// <param name="parentGetter">The parent's ID getter.</param>
        internal DashboardBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) {
            // constructor
        }

        /// <summary>
        /// Adds the Dashboard to bulk operation.
        /// </summary>
        public DashboardBulkData AddData() {
            // Entries share the parent index and getter; each call queues a new dashboard.
            var result = new DashboardBulkData(ParentIndex, ParentGetter);

            // The dashboard is queued before the caller sets its properties and child collections.
            Append(result);
            return result;
        }
    }
}
