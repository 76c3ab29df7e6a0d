using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Represents error that occurs when loaded report cannot be calculated.
#endregion

namespace EltaNor.ApplicationStudio.ReportViewer
{
  /// <summary>
  ///   The exception thrown when viewer fails to calculate loaded report.
  /// </summary>
  public class ReportCalcErrorException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="ReportCalcErrorException"/> class.
    /// </summary>
    public ReportCalcErrorException()
      : base("The current report cannot be calculated.") { }
  }
}
