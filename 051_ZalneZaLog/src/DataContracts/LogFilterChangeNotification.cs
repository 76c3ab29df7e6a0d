/*
 * Timestamped notification carrying a log filter and the kind of collection change applied to it.
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Collections;
using ZalneZa.Service.Common;

namespace ZalneZa.Log.DataContracts
{
	[DataContract]
	public class LogFilterChangeNotification : NotificationData
	{
		public LogFilterChangeNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		[DataMember]
		public LogFilter Filter { get; set; }

		[DataMember]
		public CollectionChangeType Change { get; set; }
	}
}
