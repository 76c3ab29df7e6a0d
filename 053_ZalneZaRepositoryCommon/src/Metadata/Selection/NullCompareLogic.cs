using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Selection
{
  /// <summary>
  /// The logic for a null compare.
  /// </summary>
  [DataContract]
  public enum NullCompareLogic
  {
    /// <summary>
    /// The "is null" SQL statement.
    /// </summary>
    [EnumMember]
    IsNull,
    /// <summary>
    /// The "is not null" SQL statement.
    /// </summary>
    [EnumMember]
    IsNotNull
  }
}
