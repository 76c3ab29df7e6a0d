/*
 * Notification for an inserted object that adds an object type packet, an untyped data list and a
 * database timestamp to the base notification fields.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Collections;
	using System.Runtime.Serialization;

	[DataContract]
	public class ObjectInsertedNotification : ObjectNotification
	{
		#region Constructors

		public ObjectInsertedNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		#endregion Constructors

		#region Public Properties

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		[DataMember]
		public ArrayList Data { get; set; }

		[DataMember]
		public DateTime DatabaseTimeStamp { get; set; }

		#endregion Public

		#region Public Methods

		public override string AsString()
		{
			// Data is dereferenced for its Count, so Data must be set before this is called; the
			// text shows only how many entries it holds.
			return string.Format(
				"ObjectInsertedNotification: {0}, ObjectType='{1}, #Data='{2}'",
				base.AsString(),
				this.ObjectTypePacket,
				this.Data.Count);
		}

		#endregion Public Methods
	}
}
