/*
 * Serializable record for a user or group entry with an id, name, identifier, type packet, SSO
 * type and description; it has no behaviour.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	[DataContract]
	public class ObsoleteUserOrGroupInfo
	{
		[DataMember]
		public ObjectId Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Identifier { get; set; }

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		[DataMember]
		public string SsoType { get; set; }

		[DataMember]
		public string Description { get; set; }
	}
}
