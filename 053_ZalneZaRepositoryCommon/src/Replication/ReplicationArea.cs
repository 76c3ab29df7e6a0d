using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Replication
{
  /// <summary>
  /// Determines the area of repository selected to be replicated.
  /// The next values have to be stored in the replicate repository descriptor and used in the repository replicate repository engine.
  /// </summary>
  //// always update resource access and validation for these values
  [DataContract]
  public enum ReplicationArea
  {
    /// <summary>
    /// Complete database.
    /// </summary>
    [EnumMember]
    Repository,
    /// <summary>
    /// Part related to security managed by SSO.
    /// </summary>
    [EnumMember]
    SingleSignOn,
    /// <summary>
    /// Project related objects but not project data.
    /// </summary>
    [EnumMember]
    Metadata,
    /// <summary>
    /// Part dedicated for shared project media.
    /// </summary>
    [EnumMember]
    ProjectSharedMedia,
    /// <summary>
    /// Any kind of data objects.
    /// </summary>
    [EnumMember]
    Objects,
    /// <summary>
    /// Unknown contents.
    /// </summary>
    [EnumMember]
    Unknown
  }
}
