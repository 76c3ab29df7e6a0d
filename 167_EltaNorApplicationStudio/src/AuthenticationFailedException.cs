using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Provides exception used when authentication fails during login.
#endregion

namespace EltaNor.ApplicationStudio
{
  /// <summary>
  ///   The exception thrown when login to the repository fails because of authentication failure.
  /// </summary>
  public class AuthenticationFailedException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="AuthenticationFailedException"/> class.
    /// </summary>
    public AuthenticationFailedException()
      : base("Connection failed because of authentication failure.") { }
  }
}
