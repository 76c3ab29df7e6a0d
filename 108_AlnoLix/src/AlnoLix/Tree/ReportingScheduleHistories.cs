namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of the contained ReportingSchedule historical objects.
    /// </summary>
    public class ReportingScheduleHistories : HistoryCollectionBase<ReportingScheduleHistory>
    {
        /// <summary>
        /// Helper method to create a ReportingSchedule.
        /// </summary>
        /// <returns>An instance of the created object.</returns>
        protected override ReportingScheduleHistory CreateHistory()
        {
            // This collection's Root and Parent are passed to the factory method that builds each
            // history entry.
            return this.Root.Factory.CreateReportingScheduleHistory(this.Root, Parent);
        }

    }
}
