using System.Runtime.Serialization;
using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Replication
{
  /// <summary>
  /// One object listed in a replication descriptor: its id, name and metadata type.
  /// </summary>
  [DataContract]
  public class ReplicationObjectInfo
  {
    public ReplicationObjectInfo(ObjectId id, string name, string metadataType)
    {
      Id = id;
      Name = name;
      MetadataType = metadataType;
    }

    [DataMember]
    public ObjectId Id { get; private set; }

    [DataMember]
    public string Name { get; private set; }

    [DataMember]
    public string MetadataType { get; private set; }
  }
}
