namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Common.Security;

	/// <summary>
	/// A registered SSO provider: its authentication system, the authorization object types of its
	/// groups and users, and what its logon needs.
	/// </summary>
	[DataContract]
	public class SsoProviderDescriptor
	{
		public SsoProviderDescriptor(AuthenticationSystem type, ObjectId groupId, ObjectId userId)
		{
			this.Type = type;
			this.GroupId = groupId;
			this.UserId = userId;
		}

		[DataMember]
		public AuthenticationSystem Type { get; private set; }

		[DataMember]
		public ObjectId GroupId { get; private set; }

		[DataMember]
		public ObjectId UserId { get; private set; }

		[DataMember]
		public bool NeedsUserName { get; set; }

		[DataMember]
		public bool NeedsPassword { get; set; }

		[DataMember]
		public bool SupportsCurrentUser { get; set; }
	}
}
