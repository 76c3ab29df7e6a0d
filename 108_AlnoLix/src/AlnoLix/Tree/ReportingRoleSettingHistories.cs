/*
 * Builds each history record for a reporting role setting by passing the root and this
 * collection's Parent to the root's factory.
 */
using AlnoLix.Properties;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingRoleSettingHistories : HistoryCollectionBase<ReportingRoleSettingHistory>
    {
        protected override ReportingRoleSettingHistory CreateHistory()
        {
           return this.Root.Factory.CreateReportingRoleSettingHistory(this.Root, Parent);
        }
    }
}
