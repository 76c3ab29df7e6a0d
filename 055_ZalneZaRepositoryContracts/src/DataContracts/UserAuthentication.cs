namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	/// <summary>
	/// An authenticated repository user together with the serialized ticket that proves the
	/// authentication and the SSO provider type that issued it.
	/// </summary>
	[DataContract]
	public class UserAuthentication
	{
		public UserAuthentication(UserDescriptor user, string userShortName, ObjectId authenticationProvider, string ticket)
		{
			this.User = user;
			this.UserShortName = userShortName;
			this.AuthenticationProvider = authenticationProvider;
			this.Ticket = ticket;
		}

		[DataMember]
		public UserDescriptor User { get; private set; }

		[DataMember]
		public string UserShortName { get; private set; }

		[DataMember]
		public ObjectId AuthenticationProvider { get; private set; }

		[DataMember]
		public string Ticket { get; private set; }

		/// <summary>
		/// True when the user has a repository id and a ticket.
		/// </summary>
		public bool IsValid
		{
			get { return this.User != null && !ObjectId.IsNullOrEmpty(this.User.Id) && !string.IsNullOrEmpty(this.Ticket); }
		}
	}
}
