using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Provides exception used when internal core error occurs during login.
#endregion

namespace EltaNor.ApplicationStudio
{
  /// <summary>
  ///   The exception thrown when login to the repository fails because of core error.
  /// </summary>
  public class CoreErrorException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="CoreErrorException"/> class.
    /// </summary>
    public CoreErrorException()
      : base("Connection failed because of core error.") { }
  }
}
