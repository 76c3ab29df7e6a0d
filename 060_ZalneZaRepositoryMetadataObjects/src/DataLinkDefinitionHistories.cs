/*
 * Supplies DataLinkDefinitionHistory entries by having the repository factory build each one for
 * the owning Parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkDefinitionHistories : HistoryCollectionBase<DataLinkDefinitionHistory>
    {
        protected override DataLinkDefinitionHistory CreateHistory()
        {
            return Repository.Factory.CreateDataLinkDefinitionHistory(Repository, Parent);
        }

    }
}
