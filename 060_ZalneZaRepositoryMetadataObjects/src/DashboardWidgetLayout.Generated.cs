using System;

using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A bulk collection for managing multiple DashboardWidgetLayout objects in a single request.
    /// </summary>
    public sealed class DashboardWidgetLayoutBulk : BulkCollection
    {
        /// <summary>
        /// Creates a new bulk collection for the DashboardWidgetLayout object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardWidgetLayoutBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets a new <see cref="DashboardWidgetLayoutBulkData"/> within this collection.
        /// </summary>
        /// <returns>A new <see cref="DashboardWidgetLayoutBulkData"/> object.</returns>
        public DashboardWidgetLayoutBulkData AddData()
        {
            // The item takes this collection's parent index and getter, so each widget layout
            // links to the parent that created the collection; it is appended before being
            // returned.
            var data = new DashboardWidgetLayoutBulkData(ParentIndex, ParentGetter);

            Append(data);

            return data;
        }
    }
}
