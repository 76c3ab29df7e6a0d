using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
  /// <summary>
  /// The repositories objects source data transfer operation.
  /// </summary>
  [DataContract]
  public enum TransferOperation
  {
    /// <summary>
    /// Only the object id will be set.
    /// </summary>
    [EnumMember]
    Nothing,
    /// <summary>
    /// Clone object, the new unique id will be generated.
    /// </summary>
    [EnumMember]
    Copy,
    /// <summary>
    /// Replace existing object.
    /// </summary>
    [EnumMember]
    Replace,

    // Another name the engine (056) gives the same operation.
    None = Nothing
  }
}
