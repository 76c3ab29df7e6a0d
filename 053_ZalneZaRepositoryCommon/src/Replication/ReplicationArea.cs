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
    Unknown,
    /// <summary>
    /// Permissions and settings (the replication of contents).
    /// </summary>
    [EnumMember]
    Content,
    /// <summary>
    /// Content objects with their group memberships.
    /// </summary>
    [EnumMember]
    ContentObjects,
    /// <summary>
    /// User objects with their memberships.
    /// </summary>
    [EnumMember]
    UserObjects,
    /// <summary>
    /// Content and user objects.
    /// </summary>
    [EnumMember]
    AllObjects,
    /// <summary>
    /// Configuration objects, which are updated in place and never deleted first.
    /// </summary>
    [EnumMember]
    ConfigurationObjects,

    // Members the engine (056) names.
    [EnumMember] All,
    [EnumMember] Data
  }
}
