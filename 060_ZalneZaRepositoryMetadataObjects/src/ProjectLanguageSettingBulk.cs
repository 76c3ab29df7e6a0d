using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represent collection of Project Language Setting Bulk Data objects.
    /// </summary>
    public sealed class ProjectLanguageSettingBulk : BulkCollection
    {
        // internal constructor
        internal ProjectLanguageSettingBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {}
    
        /// <summary>
        /// Adds new empty data row to the collection.
        /// </summary>
        public ProjectLanguageSettingBulkData AddData()
        {
            // The row is bound to the parent through a getter, so the parent id is read when the
            // bulk runs rather than when the row is added.
            var rowData = new ProjectLanguageSettingBulkData(ParentIndex, ParentGetter);
            Append(rowData);
            return rowData;
        }
    }
}
