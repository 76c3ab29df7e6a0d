using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata
{
  /// <summary>
  /// Audit Type. Specifies the Application to which the Audit Occured.
  /// </summary>
  [DataContract]
  public enum AuditType
  {
    /// <summary>
    /// User Login has occured.
    /// </summary>
    [EnumMember]
    UserLogin,
    /// <summary>
    /// User Logout has occured.
    /// </summary>
    [EnumMember]
    UserLogoff,
    /// <summary>
    /// Application Login has occured.
    /// </summary>
    [EnumMember]
    ApplicationLogin,
    /// <summary>
    /// Application usage has occured.
    /// </summary>
    [EnumMember]
    ApplicationUsage,
    /// <summary>
    /// Application Language has occured.
    /// </summary>
    [EnumMember]
    ApplicationLanquage,
    /// <summary>
    /// Repository Application usage has occured.
    /// </summary>
    [EnumMember]
    RepositoryApplicationUsage,
    /// <summary>
    /// Project Application usage has occured.
    /// </summary>
    [EnumMember]
    ProjectApplicationUsage,
    /// <summary>
    /// Catalog Application usage has occured.
    /// </summary>
    [EnumMember]
    CatalogApplicationUsage,

    // Other names the engine (056) gives the same values.
    Logon = UserLogin
  }
}
