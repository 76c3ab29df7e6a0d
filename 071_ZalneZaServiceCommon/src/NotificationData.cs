/*
 * Carries the moment a notification occurred as a serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Service.Common
{
	/// <summary>
	/// Represents the data delivered along with the notification.
	/// </summary>
	[DataContract]
	public class NotificationData
	{
		/// <summary>
		/// Time stamp of the notification moment.
		/// </summary>
		[DataMember]
		public DateTime TimeStamp { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="NotificationData"/> class.
		/// </summary>
		/// <param name="timeStamp">Time stamp of the notification moment.</param>
		public NotificationData(DateTime timeStamp)
		{
			// The private setter keeps TimeStamp fixed after construction, while the data contract
			// serializer can still set it during deserialization.
			this.TimeStamp = timeStamp;
		}
	}
}
