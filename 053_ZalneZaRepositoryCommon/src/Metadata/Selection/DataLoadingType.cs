using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Selection
{
  /// <summary>
  /// The loading types of a content element.
  /// </summary>
  [DataContract]
  public enum DataLoadingType
  {
    /// <summary>
    /// The no lazy content element.
    /// </summary>
    [EnumMember]
    NotLazyOnly,
    /// <summary>
    /// The lazy content element.
    /// </summary>
    [EnumMember]
    LazyOnly,
    /// <summary>
    /// The lazy and no lazy content element.
    /// </summary>
    [EnumMember]
    Both,
    /// <summary>
    /// Only the identifiers (the Oracle driver's loading codes).
    /// </summary>
    [EnumMember]
    IdOnly,
    [EnumMember]
    EagerLoading,
    [EnumMember]
    LazyLoading
  }
}
