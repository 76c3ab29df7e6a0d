using AlnoLix.Global;
using System;

namespace AlnoLix.ServerAPI.Database
{
  /// <summary>
  /// Describes one provider build and the range of repository versions it fits. The range is
  /// half-open: From is included and To is excluded.
  /// </summary>
  public interface ISsoProviderVersion
  {
    /// <summary>
    /// Name of the sso provider version.
    /// Should correspond to the folder the version is located in.
    /// </summary>
    String Name { get; }
    /// <summary>
    /// Path sso provider that belongs to those version.
    /// </summary>
    String SourceFolder { get; }
    /// <summary>
    /// First compatible version.
    /// DatabaseVersion.All indicates compatible with all repository versions.
    /// </summary>
    DatabaseVersion From { get; }
    /// <summary>
    /// First incompatible version
    /// DatabaseVersion.All indicates incompatible with NONE repository versions.
    /// </summary>
    DatabaseVersion To { get; }
    /// <summary>
    /// .Net version required by the sso provider version. 
    /// 
    /// Use Version = 4.* or greater to ask for .Net 4.
    /// Use null or any other version to ask for .Net 3.5
    /// </summary>
    Version RuntimeVersion { get; }
  }
}
