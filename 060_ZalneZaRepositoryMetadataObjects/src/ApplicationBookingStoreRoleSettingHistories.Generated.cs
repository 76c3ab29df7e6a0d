using ZalneZa.Common;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;


using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="ApplicationBookingStoreRoleSettingHistory"/> objects.
    /// </summary>
    public class ApplicationBookingStoreRoleSettingHistories : HistoryCollectionBase<ApplicationBookingStoreRoleSettingHistory>
    {
        /// <summary>
        /// Creates a new member which belongs to this collection.
        /// </summary>
        /// <returns><see cref="ApplicationBookingStoreRoleSettingHistory"/> object.</returns>
        protected override ApplicationBookingStoreRoleSettingHistory CreateHistory()
        {
            // Every history entry is created for the same parent setting that this collection was
            // built for.
            return Repository.Factory.CreateApplicationBookingStoreRoleSettingHistory(Repository, Parent);
        }

        /// <summary>
        /// Creates an empty collection <see cref="ApplicationBookingStoreRoleSettingHistories"/>.
        /// </summary>
        public ApplicationBookingStoreRoleSettingHistories()
        {
        }
    }
}
