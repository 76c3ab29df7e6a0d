/*
 * Creates ReportingBookFolderRoleSetting rows for bulk operations. AddData builds each row with
 * the collection's ParentIndex and ParentGetter, so every row is tied to the same parent. It then
 * appends the row through the base BulkCollection and returns it for the caller to fill in.
 */
#region Using Directives

using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using ObjectId = ZalneZa.Common.ObjectId;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of ReportingBookFolderRoleSetting objects for a bulk operations.
    /// </summary>
    public sealed class ReportingBookFolderRoleSettingBulk: BulkCollection
    {
        /// <summary>
        /// The parent index and parent getter go to BulkCollection, which exposes them as
        /// ParentIndex and ParentGetter for AddData to pass on.
        /// </summary>
        internal ReportingBookFolderRoleSettingBulk(int parentIndex, Func <ObjectId> parentGetter): base(parentIndex, parentGetter)
        {
        }
        #region Data Factory

        /// <summary>
        /// Appends a new ReportingBookFolderRoleSettingBulkData for bulk data manipulation.
        /// </summary>
        public ReportingBookFolderRoleSettingBulkData AddData()
        {
            // Passing the delegate rather than an ObjectId means the parent id is only read when
            // the delegate is called.
            ReportingBookFolderRoleSettingBulkData objectData = new ReportingBookFolderRoleSettingBulkData(ParentIndex, ParentGetter);
            Append(objectData);
            // The caller sets the row's properties on this returned object.
            return objectData;
        }

        #endregion
    }
}
