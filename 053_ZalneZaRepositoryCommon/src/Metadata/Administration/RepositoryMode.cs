using System.Runtime.Serialization;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
  /// <summary>
  /// Represents the service oriented architecture mode.
  /// </summary>
  [DataContract]
  public enum RepositoryMode
  {
    ///  <summary>
    ///  The repository mode is invalid.
    ///  </summary>
    [EnumMember]
    Invalid,
    /// <summary>
    /// The repository mode cannot be determined.
    /// </summary>
    [EnumMember]
    Unknown,
    /// <summary>
    /// Enabled non soa mode.
    /// </summary>
    [EnumMember]
    NonSoa,
    /// <summary>
    /// Enabled soa mode.
    /// </summary>
    [EnumMember]
    Soa,
    /// <summary>
    /// SSO was in the process of being enabled.
    /// </summary>
    [EnumMember]
    SoaInUse,

    // Other names the engine (056) gives the same values, and the modes only it names.
    NA = Invalid,
    NULL = Unknown,
    NONSOA = NonSoa,
    SOA = Soa,
    SOASealed = SoaInUse,
    [EnumMember] Classic,
    [EnumMember] SsoOnly,
    [EnumMember] Both
  }
}
