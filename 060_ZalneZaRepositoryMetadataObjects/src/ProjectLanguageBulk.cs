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
    /// Represent collection of Project Language Bulk Data objects.
    /// </summary>
    public sealed class ProjectLanguageBulk : BulkCollection
    {
        // internal constructor
        internal ProjectLanguageBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {}
    
        /// <summary>
        /// Adds new empty data row to the collection.
        /// </summary>
        public ProjectLanguageBulkData AddData()
        {
            // Each row gets the collection's parent index and getter, so every row shares the same
            // parent when the bulk is executed.
            var rowData = new ProjectLanguageBulkData(ParentIndex, ParentGetter);
            // The row is appended before it is returned, so the caller fills it in place and any
            // row obtained here is sent with the bulk even if left empty.
            Append(rowData);
            return rowData;
        }
    }
}
