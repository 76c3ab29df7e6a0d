using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Container for the bulk data for the ReportingAlias object
    /// </summary>
    public sealed class ReportingAliasBulk : BulkCollection
    {
        /// <summary>
        /// The parent link is kept so that each added alias resolves its owner's id when needed.
        /// </summary>
        internal ReportingAliasBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Creates a new instance of the ReportingAliasBulkData class
        /// </summary>
        /// <returns>The new bulk data instance</returns>
        public ReportingAliasBulkData AddData()
        {
            // Every alias created here shares this collection's parent index and getter.
            var data = (new ReportingAliasBulkData(ParentIndex, ParentGetter));
            base.Append(data);
            return data;
        }
    }
}
