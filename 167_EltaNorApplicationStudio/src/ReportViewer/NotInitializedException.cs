using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Represents error that occurs when report viewer is not initialized with <see cref="ApplicationStudio"/> reference.
#endregion

namespace EltaNor.ApplicationStudio.ReportViewer
{
  /// <summary>
  ///   The exception thrown when application studio instance is not assigned to a viewer.
  /// </summary>
  public class NotInitializedException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="NotInitializedException"/> class.
    /// </summary>
    public NotInitializedException()
      : base("Report viewer does not have Application Studio instance assigned.") { }
  }
}
