namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Common.Database.Connection;

	/// <summary>
	/// The link of a repository to the repository that manages its users: the registration it
	/// points to and the connection stored with the link. A new definition is an undefined link.
	/// </summary>
	[DataContract]
	public class SsoLinkDefinition
	{
		public SsoLinkDefinition()
		{
		}

		public SsoLinkDefinition(ObjectId repositoryId)
		{
			this.IsDefined = !ObjectId.IsNullOrEmpty(repositoryId);
			this.RepositoryId = repositoryId;
		}

		[DataMember]
		public bool IsDefined { get; set; }

		[DataMember]
		public ObjectId RepositoryId { get; set; }

		[DataMember]
		public ConnectionStringPacket Connection { get; set; }
	}
}
