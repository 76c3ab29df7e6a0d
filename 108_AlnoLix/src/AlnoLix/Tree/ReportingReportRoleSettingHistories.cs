/*
 * Builds each history entry for a reporting report role setting through the root's factory,
 * passing root and parent.
 */
namespace AlnoLix.Tree
{
    public class ReportingReportRoleSettingHistories : HistoryCollectionBase<ReportingReportRoleSettingHistory>
    { 

        
        protected override ReportingReportRoleSettingHistory CreateHistory()
        {
            return this.Root.Factory.CreateReportingReportRoleSettingHistory(this.Root,Parent);
        }
    }
}
