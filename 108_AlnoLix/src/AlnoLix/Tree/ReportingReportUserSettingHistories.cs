/*
 * Creates history entries for report user settings through the root factory, passing Root and the
 * owning Parent.
 */
namespace AlnoLix.Tree
{
    using System;
    using AlnoLix.ServerAPI.Tree;

    [Serializable]
    public class ReportingReportUserSettingHistories : HistoryCollectionBase<ReportingReportUserSettingHistory>
    {


        protected override ReportingReportUserSettingHistory CreateHistory()
        {
            return (ReportingReportUserSettingHistory)Root.Factory.CreateReportingReportUserSettingHistory(Root, Parent);
        }
    }
}
