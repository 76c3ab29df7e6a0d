/*
 * Serializable protocol entry with the user name, description, group, module and time; it has no
 * behaviour.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System;
	using System.Runtime.Serialization;

	[DataContract]
	public class ProtocolInfo
	{
		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Group { get; set; }

		[DataMember]
		public string Module { get; set; }

		[DataMember]
		public DateTime Time { get; set; }
	}
}
