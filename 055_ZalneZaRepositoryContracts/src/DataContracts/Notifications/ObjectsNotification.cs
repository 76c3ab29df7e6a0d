/*
 * Groups several ObjectNotification instances under one NotificationData timestamp; the
 * constructor does not create Objects, so it stays null until assigned.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	using ZalneZa.Service.Common;

	[DataContract]
	public class ObjectsNotification : NotificationData
	{
		#region Constructors

		public ObjectsNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		#endregion Constructors

		#region Public Properties

		[DataMember]
		public List<ObjectNotification> Objects { get; set; }

		#endregion Public Properties
	}
}
