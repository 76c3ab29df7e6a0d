/*
 * Base class for object-level notifications: it passes the timestamp to NotificationData and adds
 * a repository id and a user descriptor. The KnownType attributes name the derived notification
 * types and ObjectId, so a data contract serializer can read those subclasses where
 * ObjectNotification is declared. AsString is virtual, and the overrides in the derived types
 * embed this base text after their own type name.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Runtime.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Service.Common;

	[KnownType(typeof(ObjectStateChangedNotification))]
	[KnownType(typeof(SsoProviderNotification))]
	[KnownType(typeof(UserAuthenticatedNotification))]
	[KnownType(typeof(ObjectInsertedNotification))]
	[KnownType(typeof(ObjectsAddedInBulkNotification))]
	[KnownType(typeof(ObjectId))]
	[KnownType(typeof(ObjectUpdatedNotification))]
	[KnownType(typeof(ObjectTerminatedNotification))]
	[DataContract]
	public class ObjectNotification : NotificationData
	{
		#region Constructors
		public ObjectNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// Gets or sets the repository id which was in change that effected this notification.
		/// </summary>
		[DataMember]
		public ObjectId RepositoryId { get; set; }

		[DataMember]
		public UserDescriptor UserDescriptor { get; set; }

		#endregion Public

		#region Public Methods

		public virtual string AsString()
		{
			return string.Format("RepositoryId='{0}', UserDescriptor='{1}'", RepositoryId, this.UserDescriptor);
		}

		#endregion Public Methods
	}
}
