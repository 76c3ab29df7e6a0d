/*
 * Supplies attachment history entries to the base history collection, creating each one through
 * the repository factory for the current parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectAttachmentHistories : HistoryCollectionBase<ProjectAttachmentHistory>
    {
        protected override ProjectAttachmentHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectAttachmentHistory(Repository, Parent);
        }
    }
}
