namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Repository.Common.Metadata;

	/// <summary>
	/// Carries an object type across the service boundary by its type identifier;
	/// <see cref="ObjectDescriptorPacketExtension.Unwrap(ObjectDescriptorPacket)"/> gives the registered descriptor back.
	/// </summary>
	[DataContract]
	public sealed class ObjectDescriptorPacket
	{
		public ObjectDescriptorPacket(ObjectDescriptorId id)
		{
			this.TableId = id.ToString();
		}

		/// <summary>
		/// Text of the object type identifier.
		/// </summary>
		[DataMember]
		public string TableId { get; private set; }

		public static implicit operator ObjectDescriptorPacket(ObjectDescriptorId id)
		{
			return id == null ? null : new ObjectDescriptorPacket(id);
		}

		public static implicit operator ObjectDescriptorPacket(ObjectDescriptor descriptor)
		{
			return descriptor == null ? null : new ObjectDescriptorPacket(descriptor.Id);
		}
	}
}
