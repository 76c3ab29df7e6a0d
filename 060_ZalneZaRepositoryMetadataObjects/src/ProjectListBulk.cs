using System;
using System.Collections.Generic;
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
    /// Represent collection of Project List Bulk Data objects.
    /// </summary>
    public sealed class ProjectListBulk : BulkCollection
    {
        // internal constructor
        internal ProjectListBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {}
    
        /// <summary>
        /// Adds new empty data row to the collection.
        /// </summary>
        public ProjectListBulkData AddData()
        {
            // The row inherits the collection's parent index and getter, so all rows share one
            // parent.
            var rowData = new ProjectListBulkData(ParentIndex, ParentGetter);
            // Appended before return, so every row handed out is included when the bulk executes.
            Append(rowData);
            return rowData;
        }
    }
}
