using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Represents error that occurs when parent application studio is not logged in.
#endregion

namespace EltaNor.ApplicationStudio.ReportViewer
{
  /// <summary>
  ///  The exception thrown when application studio is not logged in to any repository.
  /// </summary>
  public class NotLoggedInException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="NotLoggedInException"/> class.
    /// </summary>
    public NotLoggedInException()
      : base("Parent Application Studio is not logged in to any repository.") { }
  }
}
