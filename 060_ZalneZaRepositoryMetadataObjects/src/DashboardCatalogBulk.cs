using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Succinct class to contain each prepared DashboardCatalog bulk operation.
    ///</summary>
    public sealed class DashboardCatalogBulk : BulkCollection {
        /// <summary>
        /// Initializes a new object of the <see cref="DashboardCatalogBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">The parent index.</param>
        /// <param name="parentGetter">The parent's ID getter.</param>
        internal DashboardCatalogBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) {
            // constructor
        }

        /// <summary>
        /// Adds the DashboardCatalog to bulk operation.
        /// </summary>
        public DashboardCatalogBulkData AddData() {
            // The new entry takes this collection's parent index and parent ID getter.
            var result = new DashboardCatalogBulkData(ParentIndex, ParentGetter);

            // Appended before return; repeated calls queue separate entries.
            Append(result);
            return result;
        }
    }
}
