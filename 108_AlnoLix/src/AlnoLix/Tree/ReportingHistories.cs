/*
 * Builds each reporting history entry through the root's factory, passing the root and the owning
 * parent.
 */
namespace AlnoLix.Tree
{
    public class ReportingHistories : HistoryCollectionBase<ReportingHistory>
    { 

        
        protected override ReportingHistory CreateHistory()
        {
            return this.Root.Factory.CreateReportingHistory(this.Root,Parent);
        }
    }
}
