// ------------------------------------------------------------------------------
namespace AlnoLix.Tree {
	public class ReportingTaskListviewHistories : HistoryCollectionBase<ReportingTaskListviewHistory> {
		protected override ReportingTaskListviewHistory CreateHistory()
		{
			// Builds each history entry through the root's factory, passing this collection's root
			// and parent so the entry is tied to them.
			return this.Root.Factory.CreateReportingTaskListviewHistory(this.Root, this.Parent);
		}

		public ReportingTaskListviewHistories() {}
	}
}
