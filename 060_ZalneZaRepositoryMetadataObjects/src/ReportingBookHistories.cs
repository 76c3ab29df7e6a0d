/*
 * Supplies reporting book history objects to the base history collection.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingBookHistories : HistoryCollectionBase<ReportingBookHistory>
    {
        protected override ReportingBookHistory CreateHistory()
        {
            // Passes the collection's parent to the factory.
            return Repository.Factory.CreateReportingBookHistory(Repository, Parent);
        }
    }
}
