namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A collection which holds current and historical values of ReportingBookFolderUserPermission type.
    /// </summary>
    public class ReportingBookFolderUserPermissionHistories : HistoryCollectionBase<ReportingBookFolderUserPermissionHistory>
    {
        /// <summary>
        /// Returns a new instance of HistoryBase derived object.
        /// </summary>
        /// <returns>New instance of HistoryBase derived object.</returns>
        protected override ReportingBookFolderUserPermissionHistory CreateHistory()
        {
            // Every history entry is bound to the same parent object as this collection.
            return Repository.Factory.CreateReportingBookFolderUserPermissionHistory(Repository, this.Parent);
        }
    }
}
