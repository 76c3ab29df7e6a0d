using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Provides exception used when database login fails during login.
#endregion

namespace EltaNor.ApplicationStudio
{
  /// <summary>
  ///   The exception thrown when login to the repository fails because of database login failure.
  /// </summary>
  public class DatabaseLoginFailedException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="DatabaseLoginFailedException"/> class.
    /// </summary>
    public DatabaseLoginFailedException()
      : base("Connection failed because of failed database login.") { }
  }  
}
