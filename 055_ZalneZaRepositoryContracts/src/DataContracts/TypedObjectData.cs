namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Collections;
	using System.Runtime.Serialization;

	/// <summary>
	/// The raw property row of one object together with its object type.
	/// </summary>
	[DataContract]
	public class TypedObjectData
	{
		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		[DataMember]
		public ArrayList Data { get; set; }
	}
}
