/*
 * Supplies the generic history collection base with project visualization object history entries,
 * building each one through the repository factory from the repository and parent.
 */
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectVisualizationObjectHistories : HistoryCollectionBase<ProjectVisualizationObjectHistory>
    {
        protected override ProjectVisualizationObjectHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectVisualizationObjectHistory(Repository, Parent);
        }
    }
}
