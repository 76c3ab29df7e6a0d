/*
 * Notification with no data of its own beyond the timestamp handed to NotificationData.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Runtime.Serialization;

	using ZalneZa.Service.Common;

	[DataContract]
	public class ResolveNotification : NotificationData
	{
		public ResolveNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}
	}
}
