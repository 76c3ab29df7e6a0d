/*
 * History statistics for one object type: its type packet, an enabled flag, a total count and a
 * second count.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Repository.Common.Metadata;

	[DataContract]
	public class ObjectHistoryInfo
	{
		#region Constructors

		public ObjectHistoryInfo(ObjectDescriptor descriptor, int count)
		{
			// An ObjectDescriptor is assigned to an ObjectDescriptorPacket property, so the two
			// types must be assignment compatible.
			this.ObjectTypePacket = descriptor;
			// This constructor leaves Enabled false and CountDate at 0.
			CountAll = count;
		}

		public ObjectHistoryInfo(ObjectDescriptor descriptor, bool enabled, int count, int countDate)
		{
			this.ObjectTypePacket = descriptor;
			this.Enabled = enabled;
			CountAll = count;
			CountDate = countDate;
		}

		#endregion Constructors

		#region Public Properties

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; private set; }

		[DataMember]
		public bool Enabled { get; set; }

		[DataMember]
		public int CountAll { get; private set; }

		[DataMember]
		public int CountDate { get; private set; }

		#endregion Public Properties
	}
}
