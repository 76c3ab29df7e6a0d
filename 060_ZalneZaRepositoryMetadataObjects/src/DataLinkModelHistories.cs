/*
 * Builds each DataLinkModelHistory entry through the repository factory, passing the repository
 * and the owning Parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkModelHistories : HistoryCollectionBase<DataLinkModelHistory>
    {
        protected override DataLinkModelHistory CreateHistory()
        {
            return Repository.Factory.CreateDataLinkModelHistory(Repository, Parent);
        }

    }
}
