using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Container for the bulk data for the ReportingBookFolder object
    /// </summary>
    public sealed class ReportingBookFolderBulk : BulkCollection
    {
        internal ReportingBookFolderBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Creates a new instance of the ReportingBookFolderBulkData class
        /// </summary>
        /// <returns>The new bulk data instance</returns>
        public ReportingBookFolderBulkData AddData()
        {
            var data = (new ReportingBookFolderBulkData(ParentIndex, ParentGetter));
            base.Append(data);
            return data;
        }
    }
}
