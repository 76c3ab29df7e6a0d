using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata
{
  /// <summary>
  /// Registration status of the repository.
  /// </summary>
  [DataContract]
  public enum RepositoryRegistrationState
  {
    /// <summary>
    /// Repository not accessible.
    /// </summary>
    [EnumMember]
    Deactivated,
    /// <summary>
    /// Repository accessible.
    /// </summary>
    [EnumMember]
    Activated,
    /// <summary>
    /// Repository cannot be accessed.
    /// </summary>
    [EnumMember]
    Pending,
    // The state of a registration not loaded yet (062's client registrations).
    [EnumMember]
    Unknown
  }
}
