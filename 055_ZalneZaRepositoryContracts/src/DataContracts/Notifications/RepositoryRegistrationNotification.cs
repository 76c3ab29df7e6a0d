using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Collections;
using ZalneZa.Service.Common;

namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Contains information about a change in a repository registration.
	/// </summary>
	[DataContract]
	public class RepositoryRegistrationNotification : NotificationData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RepositoryRegistrationNotification" /> class.
		/// </summary>
		public RepositoryRegistrationNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		/// <summary>
		/// Gets or sets the type of a change in collection.
		/// </summary>
		[DataMember]
		public CollectionChangeType Change { get; set; }

		/// <summary>
		/// Gets or sets the repository registration information.
		/// </summary>
		[DataMember]
		public RepositoryRegistrationAdminInfo Registration { get; set; }
	}
}
