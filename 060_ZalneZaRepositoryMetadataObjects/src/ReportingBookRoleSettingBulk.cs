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
    /// Collection of ReportingBookRoleSetting objects for a bulk operations.
    /// </summary>
    public sealed class ReportingBookRoleSettingBulk: BulkCollection
    {
        /// <summary>
        /// Every row this collection creates shares this parent index and getter.
        /// </summary>
        internal ReportingBookRoleSettingBulk(int parentIndex, Func <ObjectId> parentGetter): base(parentIndex, parentGetter)
        {
        }
        #region Data Factory

        /// <summary>
        /// Appends a new ReportingBookRoleSettingBulkData for bulk data manipulation.
        /// </summary>
        public ReportingBookRoleSettingBulkData AddData()
        {
            // The row is appended before it is returned, so the caller fills a row that is already
            // part of the collection.
            ReportingBookRoleSettingBulkData objectData = new ReportingBookRoleSettingBulkData(ParentIndex, ParentGetter);
            Append(objectData);
            return objectData;
        }

        #endregion
    }
}
