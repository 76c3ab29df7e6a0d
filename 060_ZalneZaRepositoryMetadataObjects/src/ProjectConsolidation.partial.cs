/*
 * Supplies the history collection for ProjectConsolidation. CreateHistory builds each entry
 * through the repository factory, passing the Repository and Parent that the collection holds.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    // History class

    public class ProjectConsolidationHistories : HistoryCollectionBase<ProjectConsolidationHistory>
    {
        /// -------------------------------------------------------------------
        /// <summary>
        /// CreateHistory
        /// </summary>
        /// <returns>Return history</returns>
        /// -------------------------------------------------------------------
        protected override ProjectConsolidationHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectConsolidationHistory(Repository, Parent);
        }
    }
}
