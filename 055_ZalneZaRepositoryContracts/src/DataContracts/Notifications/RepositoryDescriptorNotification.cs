/*
 * Notification that carries a RepositoryDescriptor with the timestamp passed to NotificationData;
 * the descriptor is set after construction.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Runtime.Serialization;

	using ZalneZa.Service.Common;

	[DataContract]
	public class RepositoryDescriptorNotification : NotificationData
	{
		public RepositoryDescriptorNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		[DataMember]
		public RepositoryDescriptor Descriptor { get; set; }
	}
}
