namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    ///  Class for working with ReportingScheduleActivityHistory object's instances
    /// </summary>
    public class ReportingScheduleActivityHistories : HistoryCollectionBase<ReportingScheduleActivityHistory>
    {
        /// <summary>
        /// Creates instance of ReportingScheduleActivityHistory object
        /// </summary>
        /// <returns>ReportingScheduleActivityHistory instance</returns>
        protected override ReportingScheduleActivityHistory CreateHistory()
        {
            // Every history entry is created for the same parent as this collection.
            return Repository.Factory.CreateReportingScheduleActivityHistory(Repository, Parent);
        }
    }
}
