/*
 * Collects the history entries of one definition; CreateHistory asks the factory for each entry,
 * bound to the collection's parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationPlanningDefinitionHistories : HistoryCollectionBase<ApplicationPlanningDefinitionHistory>
    {
        protected override ApplicationPlanningDefinitionHistory CreateHistory()
        {
            return Repository.Factory.CreateApplicationPlanningDefinitionHistory(this.Repository, Parent);
        }
    }
}
