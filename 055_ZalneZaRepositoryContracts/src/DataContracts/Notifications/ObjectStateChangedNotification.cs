/*
 * Notification that a status change operation was applied, carrying the per-object results, the
 * status and a recursive flag.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	[DataContract]
	public class ObjectStateChangedNotification : ObjectNotification
	{
		#region Constructors

		public ObjectStateChangedNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		#endregion Constructors

		#region Public Properties

		[DataMember]
		public List<OperationResult> Results { get; set; }

		[DataMember]
		public StatusChangeOperation Status { get; set; }

		[DataMember]
		public bool Recursive { get; set; }

		#endregion Public

		#region Public Methods

		public override string AsString()
		{
			// The "#Ids" figure is the number of entries in Results, so Results must be non-null
			// when this is called.
			return string.Format("ObjectStateChangedNotification: {0}, #Ids='{1}', Status='{2}'", base.AsString(), Results.Count, Status);
		}

		#endregion Public Methods
	}
}
