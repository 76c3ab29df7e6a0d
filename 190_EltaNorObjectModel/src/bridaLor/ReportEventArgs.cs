namespace EltaNor.ObjectModel.bridaLor
{
  using AlnoLix.ObjectModel;

  /// <summary>
  /// Defines a class to provide parameter for the events of addding a report.
  /// </summary>
  public class ReportEventArgs : AddedEventArgs<IReportBase>
  {
    #region Constructor

    /// <summary>
    /// Creates a new instance of the ReportEventArgs.
    /// </summary>
    /// <param name="report">The affected repository report that provides event data for the event.</param>
    internal ReportEventArgs(IReportBase report) : base(report)
    { }

    #endregion
  }
}
