/*
 * Produces application attachment history entries for the shared history-collection base.
 */
using ZalneZa.Common;


namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationAttachmentHistories : HistoryCollectionBase<ApplicationAttachmentHistory>
    {
        #region Protected methods

        protected override ApplicationAttachmentHistory CreateHistory()
        {
            // The repository factory builds each entry bound to Parent.
            return Repository.Factory.CreateApplicationAttachmentHistory(Repository, Parent);
        }

        #endregion
    }
}
