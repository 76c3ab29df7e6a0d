/*
 * Supplies the history collection for ProjectCubeAttribute. CreateHistory builds each entry
 * through the repository factory with the Repository and Parent the collection holds.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    // History class

    public class ProjectCubeAttributeHistories : HistoryCollectionBase<ProjectCubeAttributeHistory>
    {
        /// -------------------------------------------------------------------
        /// <summary>
        /// CreateHistory
        /// </summary>
        /// <returns>Return history</returns>
        /// -------------------------------------------------------------------
        protected override ProjectCubeAttributeHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectCubeAttributeHistory(Repository, Parent);
        }
    }
}
