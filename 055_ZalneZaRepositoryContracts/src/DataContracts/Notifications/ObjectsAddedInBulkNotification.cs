/*
 * Notification that objects of one type were added in bulk, carrying the type packet and a parent
 * id.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	[DataContract]
	public class ObjectsAddedInBulkNotification : ObjectNotification
	{
		#region Constructors

		public ObjectsAddedInBulkNotification(DateTime timeStamp)
			: base(timeStamp)
		{
			// ParentId starts as ObjectId.Empty, so it holds that value until a sender assigns a
			// parent.
			this.ParentId = ObjectId.Empty;
		}

		#endregion Constructors

		#region Public Properties

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		[DataMember]
		public ObjectId ParentId { get; set; }

		#endregion Public

		#region Public Methods

		public override string AsString()
		{
			return string.Format(
				"ObjectsAddedInBulkNotification: {0}, ObjectType='{1}, ParentId='{2}'",
				base.AsString(),
				this.ObjectTypePacket,
				this.ParentId);
		}

		#endregion Public Methods
	}
}
