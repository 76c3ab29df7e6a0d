/*
 * Yields the history entries of a ReportingPOVLayoutMedia. The CreateHistory override gives
 * HistoryCollectionBase a ReportingPOVLayoutMediaHistory that the repository factory builds for
 * this collection's Repository and Parent.
 */
using ZalneZa.Service.Common;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.View;
using System.ComponentModel.DataAnnotations;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingPOVLayoutMediaHistories : HistoryCollectionBase<ReportingPOVLayoutMediaHistory> {
        protected override ReportingPOVLayoutMediaHistory CreateHistory()
        {
            // Parent is the live media row whose history is being listed, so each entry is tied to
            // that row.
            return Repository.Factory.CreateReportingPOVLayoutMediaHistory(Repository, Parent);
        }
    }
}
