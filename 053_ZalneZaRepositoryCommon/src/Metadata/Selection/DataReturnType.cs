using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Selection
{
  /// <summary>
  /// Types of content element search.
  /// </summary>
  [DataContract]
  public enum DataReturnType
  {
    /// <summary>
    /// Element search in the public tables (public user)
    /// </summary>
    [EnumMember]
    Public = 1,
    /// <summary>
    /// Element search in the private tables (user)
    /// </summary>
    [EnumMember]
    Private,
    /// <summary>
    /// Return the only element searched.
    /// </summary>
    [EnumMember]
    Single,
    /// <summary>
    /// The Oracle driver's return codes: the combination id, the object with it, the object.
    /// </summary>
    [EnumMember]
    CombId,
    [EnumMember]
    ObjectAndCombId,
    [EnumMember]
    Object
  }
}
