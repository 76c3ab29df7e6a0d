/*
 * Describes a protocol action by module, group, description and object type packet.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	[DataContract]
	public class ProtocolActionDescriptor
	{
		[DataMember]
		public string Module { get; set; }

		[DataMember]
		public string Group { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		/// <summary>
		/// Valid only when Module, Group and Description each hold non-whitespace text, so a Group
		/// of "  " fails; ObjectTypePacket is not checked.
		/// </summary>
		public bool IsValid()
		{
			if (string.IsNullOrWhiteSpace(Module))
			{
				return false;
			}

			if (string.IsNullOrWhiteSpace(Group))
			{
				return false;
			}

			if (string.IsNullOrWhiteSpace(Description))
			{
				return false;
			}

			return true;
		}
	}
}
