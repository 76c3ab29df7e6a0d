using System;

using EltaNor.ApplicationStudio.ReportViewer;

#region Documentation
/// \file
/// \brief
///   Provides event arguments for report event.
#endregion

namespace EltaNor.ApplicationStudio.ReportViewer
{
  /// <summary>
  ///   Event argument that is used as parameter of reporting event.
  /// </summary>
  public class ReportActionEventArgs
  {
    private Guid _report;
    private string _technicalName;

    /// <summary>
    ///   Initializes new instance of <see cref="ReportActionEventArgs"/>
    /// </summary>
    /// <param name="report">Report GUID</param>
    /// <param name="technicalName">Report unique technical name</param>
    public ReportActionEventArgs(Guid report, string technicalName)
    {
      // Handlers get the values exactly as raised, so these fields stay unchanged after
      // construction.
      this._report = report;
      this._technicalName = technicalName;
    }

    /// <summary>
    ///   Gets the report GUID.
    /// </summary>
    public Guid Report
    {
      get { return _report; }
    }

    /// <summary>
    ///   Gets the technical name of report.
    /// </summary>
    /// <remarks>
    ///   The name of the report is composed from folder and individual technical name
    ///   of report in the following format "[<i>folder</i>::]<i>report_name</i>".
    /// </remarks>
    public string TechnicalName
    {
      get { return _technicalName; }
    }
  }
}
