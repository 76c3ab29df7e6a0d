/*
 * Supplies ReportingRoleHistory entries to the base history collection through the root factory,
 * keyed to Parent.
 */
namespace AlnoLix.Tree
{
    using System;
    using AlnoLix.ServerAPI.Tree;

    [Serializable]
    public class ReportingRoleHistories : HistoryCollectionBase<ReportingRoleHistory>
    {
        protected override ReportingRoleHistory CreateHistory()
        {
            return (ReportingRoleHistory)Root.Factory.CreateReportingRoleHistory(Root, Parent);
        }
    }
}
