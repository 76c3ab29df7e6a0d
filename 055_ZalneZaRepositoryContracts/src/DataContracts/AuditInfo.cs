namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;

	/// <summary>
	/// Information about audited event.
	/// </summary>
	[DataContract]
	public class AuditInfo
	{
		/// <summary>
		/// Gets or sets the type of the audited event.
		/// </summary>
		/// <value>The type of the event.</value>
		[DataMember]
		public AuditType AuditType { get; set; }

		/// <summary>
		/// Gets or sets the application.
		/// </summary>
		/// <value>
		/// The application.
		/// </value>
		[DataMember]
		public ObjectId Application { get; set; }

		/// <summary>
		/// Gets or sets the user.
		/// </summary>
		/// <value>The user.</value>
		[DataMember]
		public string User { get; set; }

		/// <summary>
		/// Gets or sets the audit message.
		/// </summary>
		/// <value>User specific message created by the client.</value>
		[DataMember]
		public string Message { get; set; }

		/// <summary>
		/// Gets or sets the process.
		/// Information about process which invoked the event.
		/// </summary>
		[DataMember]
		public string Process { get; set; }
	}
}
