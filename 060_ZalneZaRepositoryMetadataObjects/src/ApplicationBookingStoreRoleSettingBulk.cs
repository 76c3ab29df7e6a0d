using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of Application Booking Store Role Setting bulk objects.
    /// </summary>
    public sealed class ApplicationBookingStoreRoleSettingBulk : BulkCollection
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreRoleSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        #endregion

        #region Adding BulkData

        /// <summary>
        /// Adding a new BulkData.
        /// </summary>
        public ApplicationBookingStoreRoleSettingBulkData AddData()
        {
            // This collection builds role setting records that share the owning role's parent
            // index and getter.
            var data = new ApplicationBookingStoreRoleSettingBulkData(ParentIndex, ParentGetter);
            // The record is registered before it is returned, so values set on it afterwards are
            // still part of the collection.
            Append(data);
            return data;
        }

        #endregion
    }
}
