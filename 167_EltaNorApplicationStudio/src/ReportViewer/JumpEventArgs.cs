using System;
using System.ComponentModel;

#region Documentation
/// \file
/// \brief
///   Provides event arguments for report jump event.
#endregion

namespace EltaNor.ApplicationStudio.ReportViewer
{
  /// <summary>
  ///   Event argument that is used as parameter of report jump event.
  /// </summary>
  public class JumpEventArgs : CancelEventArgs
  {
    /// <summary>
    /// Values come from the target report's ID and UniqueName when a jump is raised.
    /// </summary>
    private Guid _report;
    private string _reportTechName;

    /// <summary>
    ///   Initializes new instance of <see cref="JumpEventArgs"/>
    /// </summary>
    /// <param name="report">Target report GUID</param>
    /// <param name="reportTechName">Target report unique technical name</param>
    public JumpEventArgs(Guid report, string reportTechName)
    {
      // Cancel from CancelEventArgs starts false; the viewer raising the event does not read it,
      // so the jump still loads.
      this._report = report;
      this._reportTechName = reportTechName;
    }

    /// <summary>
    ///   Gets the report GUID.
    /// </summary>
    public Guid TargetReport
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
    public string TargetReportTechnicalName
    {
      get { return _reportTechName; }
    }
  }
}
