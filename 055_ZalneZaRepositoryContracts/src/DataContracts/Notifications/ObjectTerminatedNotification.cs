/*
 * Notification for a terminated object with its type packet, id and database timestamp; it does
 * not override AsString, so it prints the base text.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	[DataContract]
	public class ObjectTerminatedNotification : ObjectNotification
	{
		public ObjectTerminatedNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		[DataMember]
		public ObjectId Id { get; set; }

		[DataMember]
		public DateTime DatabaseTimeStamp { get; set; }
	}
}
