/*
 * Supplies each ReportingPreferredRoleHistory to the base history collection through the Root's
 * Factory, passing Root and Parent.
 */
namespace AlnoLix.Tree
{
    public class ReportingPreferredRoleHistories : HistoryCollectionBase<ReportingPreferredRoleHistory>
    {
        protected override ReportingPreferredRoleHistory CreateHistory()
        {
            return Root.Factory.CreateReportingPreferredRoleHistory(Root, Parent);
        }
    }
}
