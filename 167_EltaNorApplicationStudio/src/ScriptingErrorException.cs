using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Provides exception used when internal scripting error occurs during login.
#endregion

namespace EltaNor.ApplicationStudio
{
  /// <summary>
  ///   The exception thrown when login to the repository fails because of scripting error.
  /// </summary>
  public class ScriptingErrorException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="ScriptingErrorException"/> class.
    /// </summary>
    public ScriptingErrorException()
      : base("Connection failed because of scripting error.") { }
  }
}
