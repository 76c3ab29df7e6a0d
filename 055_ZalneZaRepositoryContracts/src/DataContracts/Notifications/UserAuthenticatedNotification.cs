/*
 * Object notification for a user authentication, carrying an untyped authorization object list and
 * a database timestamp; AsString is inherited unchanged.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Collections;
	using System.Runtime.Serialization;

	[DataContract]
	public class UserAuthenticatedNotification : ObjectNotification
	{
		public UserAuthenticatedNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		[DataMember]
		public ArrayList AuthorizationObject { get; set; }

		[DataMember]
		public DateTime DatabaseTimeStamp { get; set; }
	}
}
