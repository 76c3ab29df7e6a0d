namespace ZalneZa.Repository.Metadata.Objects
{
    using System;

    using ZalneZa.Common;
    using Bulk;

    /// <summary>
    /// Data containter for bulk operations over collection ApplicationParticipations
    /// </summary>
    public sealed class ApplicationParticipationBulk : BulkCollection
    {
        /// <summary>
        /// The parent index and getter are passed on unchanged to every data item created by
        /// AddData.
        /// </summary>
        internal ApplicationParticipationBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds the data collection item containing bulk data for a single object.
        /// </summary>
        /// <returns>BulkDataBase object implementation for ApplicationParticipation that needs to be populated and executed as part of the collection</returns>
        public ApplicationParticipationBulkData AddData()
        {
            // Each item shares the collection's parent slot and getter, so all items resolve the
            // same parent id when the bulk runs.
            var bulkData = new ApplicationParticipationBulkData(ParentIndex, ParentGetter);
            // The item is appended before it is returned, so it takes part in the bulk even if the
            // caller never fills its properties.
            Append(bulkData);
            return bulkData;
        }
    }
}
