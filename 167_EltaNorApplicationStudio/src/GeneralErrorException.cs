using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Provides exception used when generic error occurs during login.
#endregion

namespace EltaNor.ApplicationStudio
{
  /// <summary>
  ///   The exception thrown when login to the repository fails because of general error.
  /// </summary>
  public class GeneralErrorException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="GeneralErrorException"/> class.
    /// </summary>
    public GeneralErrorException()
      : base("Connection failed because of general error.") { }
  }
}
