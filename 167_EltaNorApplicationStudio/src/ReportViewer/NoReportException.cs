using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Represents error that occurs when there is no report loaded in the viewer.
#endregion

namespace EltaNor.ApplicationStudio.ReportViewer
{
  /// <summary>
  ///   The exception thrown when no report is loaded in the report viewer.
  /// </summary>
  public class NoReportException : DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="NoReportException"/> class.
    /// </summary>
    public NoReportException()
      : base("No report is loaded in the viewer.") { }
  }
}
