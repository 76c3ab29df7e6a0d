namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Collections.Generic;
	using System.Linq;

	using ZalneZa.Repository.Common.Metadata;

	/// <summary>
	/// Turns packets back into the descriptors registered in <see cref="ObjectDescriptors"/>.
	/// </summary>
	public static class ObjectDescriptorPacketExtension
	{
		/// <summary>
		/// A null packet gives null; an identifier of no known type throws a RepositoryException.
		/// </summary>
		public static ObjectDescriptor Unwrap(this ObjectDescriptorPacket packet)
		{
			return packet == null ? null : ObjectDescriptors.Get(ObjectDescriptorId.Parse(packet.TableId));
		}

		public static IEnumerable<ObjectDescriptor> Unwrap(this IEnumerable<ObjectDescriptorPacket> packets)
		{
			return packets.Select(packet => packet.Unwrap());
		}
	}
}
