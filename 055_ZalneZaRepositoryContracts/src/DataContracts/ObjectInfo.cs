/*
 * Basic description of a repository object: type packet, id, name, description, parent and user
 * flag. KnownType lets CheckedOutObjectInfo instances travel where ObjectInfo is declared.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	[DataContract]
	[KnownType(typeof(CheckedOutObjectInfo))]
	public class ObjectInfo
	{
		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		[DataMember]
		public ObjectId Id { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public ObjectId Parent { get; set; }

		[DataMember]
		public bool UserObject { get; set; }
	}
}
