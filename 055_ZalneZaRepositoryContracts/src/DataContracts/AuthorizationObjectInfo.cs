namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	/// <summary>
	/// A user or group authorization object with the SSO type it was registered from.
	/// </summary>
	[DataContract]
	public class AuthorizationObjectInfo
	{
		[DataMember]
		public ObjectId ObjectId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Identifier { get; set; }

		[DataMember]
		public ObjectId SsoTypeId { get; set; }

		[DataMember]
		public string SsoTypeName { get; set; }

		[DataMember]
		public bool IsUser { get; set; }

		[DataMember]
		public bool DirectRegistration { get; set; }
	}
}
