/*
 * Data contract pairing an entry count with an ObjectId.
 */
using System.Runtime.Serialization;
using ZalneZa.Common;

namespace ZalneZa.Log.DataContracts
{
	[DataContract]
	public class LogEntriesDefinition
	{
		[DataMember]
		public int Count { get; set; }
		[DataMember]
		public ObjectId Id { get; set; }
	}
}
