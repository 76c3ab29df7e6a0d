/*
 * Serializable bundle of an object type packet, an untyped ArrayList of data and a loading type,
 * with no behaviour of its own.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Collections;
	using System.Runtime.Serialization;

	using ZalneZa.Repository.Common.Metadata.Selection;

	[DataContract]
	public class BulkLoadTypedObjectData
	{
		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		[DataMember]
		public ArrayList Data { get; set; }

		[DataMember]
		public DataLoadingType LoadingType { get; set; }
	}
}
