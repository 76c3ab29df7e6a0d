/*
 * Builds the history entries of a booking accounting record: the CreateHistory override asks the
 * repository factory for an ApplicationBookingAccountingHistory bound to this collection's Parent
 * record.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ApplicationBookingAccouting History Collection
    /// </summary>
    public class ApplicationBookingAccountingHistories : HistoryCollectionBase<ApplicationBookingAccountingHistory>
    {

        protected override ApplicationBookingAccountingHistory CreateHistory()
        {
            return Repository.Factory.CreateApplicationBookingAccountingHistory(Repository, Parent);
        }
    }
}
