namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	/// <summary>
	/// A user or group of an SSO provider, as passed through the administration contract.
	/// </summary>
	[DataContract]
	public class SsoMemberInfo
	{
		public SsoMemberInfo(ObjectId providerType, string identifier, string name, string description, bool isUser)
		{
			this.ProviderType = providerType;
			this.Identifier = identifier;
			this.Name = name;
			this.Description = description;
			this.IsUser = isUser;
		}

		[DataMember]
		public ObjectId ProviderType { get; private set; }

		[DataMember]
		public string Identifier { get; private set; }

		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public string Description { get; private set; }

		/// <summary>
		/// False for a group.
		/// </summary>
		[DataMember]
		public bool IsUser { get; private set; }

		public override string ToString()
		{
			return this.Identifier;
		}
	}
}
