/*
 * Builds ReportingBookFolderUserPermission rows for bulk operations. AddData creates each row with
 * the collection's ParentIndex and ParentGetter, appends it through BulkCollection and returns it
 * to be filled in. ReportingBookFolderUserPermissionBulkData's constructor is internal, so this
 * factory is the way outside callers get such rows.
 */
#region Using Directives

using System;

using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ObjectId = ZalneZa.Common.ObjectId;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of ReportingBookFolderUserPermission objects for a bulk operations.
    /// </summary>
    public sealed class ReportingBookFolderUserPermissionBulk: BulkCollection
    {
        /// <summary>
        /// Stores the parent index and parent getter in the base class, where AddData reads them
        /// back as ParentIndex and ParentGetter.
        /// </summary>
        internal ReportingBookFolderUserPermissionBulk(int parentIndex, Func <ObjectId> parentGetter): base(parentIndex, parentGetter)
        {
        }
        #region Data Factory

        /// <summary>
        /// Appends a new ReportingBookFolderUserPermissionBulkData for bulk data manipulation.
        /// </summary>
        public ReportingBookFolderUserPermissionBulkData AddData()
        {
            ReportingBookFolderUserPermissionBulkData objectData = new ReportingBookFolderUserPermissionBulkData(ParentIndex, ParentGetter);
            // Append belongs to BulkCollection and adds the new row to this collection.
            Append(objectData);
            return objectData;
        }

        #endregion
    }
}
