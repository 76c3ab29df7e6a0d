namespace ZalneZa.Repository.Metadata.Objects
{
  using ZalneZa.Repository.Common;
  using ZalneZa.Repository.Common.Metadata;
  using System.ServiceModel;
  

  /// <summary>
  /// Container for history objects.
  /// </summary>
  public class ReportingScheduleHistories : HistoryCollectionBase<ReportingScheduleHistory>
  {

    #region method base
    /// <summary>
    /// Builds a new history object.
    /// </summary>
    /// <returns>A new history object.</returns>
    protected override ReportingScheduleHistory CreateHistory()
    {
      return Repository.Factory.CreateReportingScheduleHistory( Repository, Parent );
    }
    #endregion
  }
}
