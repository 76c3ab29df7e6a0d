namespace AlnoLix.Tree
{
	/// <summary>
	/// A collection of ReportingReportVariableHistory objects.
	/// </summary>
    public class ReportingReportVariableHistories : HistoryCollectionBase<ReportingReportVariableHistory>
    {

		#region FACTORY
        /// <summary>
        /// Initalizes a new ReportingReportVariableHistory.
        /// </summary>
        protected override ReportingReportVariableHistory CreateHistory()
        {
            return this.Root.Factory.CreateReportingReportVariableHistory(this.Root, Parent);
    
        }
		#endregion
	}
}
