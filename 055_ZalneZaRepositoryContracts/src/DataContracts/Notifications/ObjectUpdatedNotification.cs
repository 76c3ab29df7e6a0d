/*
 * Notification for an updated object: type packet, id, untyped data list, a parent-changed flag,
 * the loading type, a database timestamp and an atomic flag.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Collections;
	using System.Runtime.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata.Selection;

	[DataContract]
	public class ObjectUpdatedNotification : ObjectNotification
	{
		#region Constructors

		public ObjectUpdatedNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		#endregion Constructors

		#region Public Properties

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; set; }

		[DataMember]
		public ObjectId Id { get; set; }

		[DataMember]
		public ArrayList Data { get; set; }

		[DataMember]
		public Boolean ParentChanged { get; set; }

		[DataMember]
		public DataLoadingType DataLoadingType { get; set; }

		[DataMember]
		public DateTime DatabaseTimeStamp { get; set; }

		[DataMember]
		public Boolean IsAtomic { get; set; }

		#endregion Public

		#region Public Methods

		public override string AsString()
		{
			// The text shows the Id, the count of Data entries, the loading type and IsAtomic, but
			// leaves out the type packet, ParentChanged and the timestamp; Data must be non-null
			// here.
			return string.Format(
				"ObjectUpdatedNotification: {0}, Id='{1}', #Data='{2}', DataLoadingType='{3}', IsAtomic='{4}'",
				base.AsString(),
				this.Id,
				this.Data.Count,
				this.DataLoadingType,
				this.IsAtomic);
		}

		#endregion Public Methods
	}
}
