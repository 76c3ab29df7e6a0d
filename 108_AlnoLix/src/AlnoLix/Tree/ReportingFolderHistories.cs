namespace AlnoLix.Tree
{
	/// <summary>
	/// A collection of ReportingFolderHistory objects.
	/// </summary>
    public class ReportingFolderHistories : HistoryCollectionBase<ReportingFolderHistory>
    {

		#region FACTORY
        /// <summary>
        /// Initalizes a new ReportingFolderHistory.
        /// </summary>
        protected override ReportingFolderHistory CreateHistory()
        {
            return this.Root.Factory.CreateReportingFolderHistory(this.Root, Parent);
    
        }
		#endregion
	}
}
