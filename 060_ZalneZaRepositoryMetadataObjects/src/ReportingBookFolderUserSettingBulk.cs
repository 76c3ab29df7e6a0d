/*
 * Creates ReportingBookFolderUserSetting rows for bulk operations. AddData builds each row with
 * this collection's ParentIndex and ParentGetter, so all rows share one parent. It then appends
 * the row through BulkCollection and returns it so the caller can set its properties.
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
    /// Collection of ReportingBookFolderUserSetting objects for a bulk operations.
    /// </summary>
    public sealed class ReportingBookFolderUserSettingBulk: BulkCollection
    {
        /// <summary>
        /// The base class keeps the parent index and getter that AddData later passes to each row.
        /// </summary>
        internal ReportingBookFolderUserSettingBulk(int parentIndex, Func <ObjectId> parentGetter): base(parentIndex, parentGetter)
        {
        }
        #region Data Factory

        /// <summary>
        /// Appends a new ReportingBookFolderUserSettingBulkData for bulk data manipulation.
        /// </summary>
        public ReportingBookFolderUserSettingBulkData AddData()
        {
            // The getter is passed as a delegate, so the parent id is read when the delegate is
            // called.
            ReportingBookFolderUserSettingBulkData objectData = new ReportingBookFolderUserSettingBulkData(ParentIndex, ParentGetter);
            Append(objectData);
            return objectData;
        }

        #endregion
    }
}
