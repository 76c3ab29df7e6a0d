namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	/// <summary>
	/// Identifies a repository user: its name, its repository id, its SSO user id and the id of its
	/// authorization object.
	/// </summary>
	[DataContract]
	public class UserDescriptor
	{
		public UserDescriptor(string name, ObjectId id, ObjectId ssoId, ObjectId authObjId)
		{
			this.Name = name;
			this.Id = id;
			this.SsoId = ssoId;
			this.AuthObjId = authObjId;
		}

		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public ObjectId Id { get; private set; }

		[DataMember]
		public ObjectId SsoId { get; private set; }

		[DataMember]
		public ObjectId AuthObjId { get; private set; }

		public override string ToString()
		{
			return this.Name;
		}
	}
}
