namespace AlnoLix.Tree
{
	/// <summary>
	/// A collection of ProjectTaskHistory objects.
	/// </summary>
    public class ProjectTaskHistories : HistoryCollectionBase<ProjectTaskHistory>
    {

		#region FACTORY
        /// <summary>
        /// Initalizes a new ProjectTaskHistory.
        /// </summary>
        protected override ProjectTaskHistory CreateHistory()
        {
            return this.Root.Factory.CreateProjectTaskHistory(this.Root, Parent);
    
        }
		#endregion
	}
}
