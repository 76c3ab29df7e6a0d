namespace AlnoLix.Tree
{
	/// <summary>
	/// A collection of ReportingRolePermissionHistory objects.
	/// </summary>
    public class ReportingRolePermissionHistories : HistoryCollectionBase<ReportingRolePermissionHistory>
    {

		#region FACTORY
        /// <summary>
        /// Initalizes a new ReportingRolePermissionHistory.
        /// </summary>
        protected override ReportingRolePermissionHistory CreateHistory()
        {
            return this.Root.Factory.CreateReportingRolePermissionHistory(this.Root, Parent);
    
        }
		#endregion
	}
}
