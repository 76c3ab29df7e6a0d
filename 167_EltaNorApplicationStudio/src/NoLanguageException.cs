using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Provides exception used when no language is defined in the repository.
#endregion

namespace EltaNor.ApplicationStudio
{
  /// <summary>
  ///   The exception thrown when login to the repository fails because no language is installed.
  /// </summary>
  public class NoLanguageException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="NoLanguageException"/> class.
    /// </summary>
    public NoLanguageException()
      : base("Connection failed because there is no language installed in the repository.") { }
  }
}
