using AlnoLix.Tools;

#region Documentation
/// \file
/// \brief
///   Provides exception used when no license is available.
#endregion

namespace EltaNor.ApplicationStudio
{
  /// <summary>
  ///   The exception thrown when login to the repository fails because no license is available.
  /// </summary>
  public class NoLicenseException: DWCoreException
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="NoLicenseException"/> class.
    /// </summary>
    public NoLicenseException()
      : base("Connection failed because there are no licenses available.") { }
  }
}
