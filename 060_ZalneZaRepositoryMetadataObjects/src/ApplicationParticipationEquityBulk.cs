namespace ZalneZa.Repository.Metadata.Objects
{
    using System;

    using ZalneZa.Common;
    using Bulk;

    /// <summary>
    /// Data containter for bulk operations over collection ApplicationParticipationEquities
    /// </summary>
    public sealed class ApplicationParticipationEquityBulk : BulkCollection
    {
        /// <summary>
        /// Every equity item created by AddData shares this parent slot and getter.
        /// </summary>
        internal ApplicationParticipationEquityBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds the data collection item containing bulk data for a single object.
        /// </summary>
        /// <returns>BulkDataBase object implementation for ApplicationParticipationEquity that needs to be populated and executed as part of the collection</returns>
        public ApplicationParticipationEquityBulkData AddData()
        {
            // Items resolve the parent id only when the bulk runs, so the parent change's Id must
            // be final by then.
            var bulkData = new ApplicationParticipationEquityBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }
}
