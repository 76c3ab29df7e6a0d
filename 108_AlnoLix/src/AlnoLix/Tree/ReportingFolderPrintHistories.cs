/*
 * Collection of ReportingFolderPrintHistory records. Each entry is built by the root's factory
 * from the root and this collection's Parent.
 */
#region Using Directives


using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class: ReportingFolderPrintHistories
    /// </summary>
    public class ReportingFolderPrintHistories : HistoryCollectionBase<ReportingFolderPrintHistory>
    {
        #region Protected Members

        protected override ReportingFolderPrintHistory CreateHistory()
        {
            return this.Root.Factory.CreateReportingFolderPrintHistory(Root, this.Parent);
        }

        #endregion
    }
}
