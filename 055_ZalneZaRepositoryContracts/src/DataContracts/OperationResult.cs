/*
 * Per-object result with an id, a type packet and a database timestamp; KnownType lets the
 * RefreshResult subclass be serialized as an OperationResult.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System;
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	[DataContract]
	[KnownType(typeof(RefreshResult))]
	public class OperationResult
	{
		[DataMember]
		public ObjectId Id { get; set; }

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		[DataMember]
		public DateTime DatabaseTimeStamp { get; set; }
	}
}
