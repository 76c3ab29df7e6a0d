namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	using ZalneZa.Common.Utils;

	/// <summary>
	/// User credentials used for the repository authentication.
	/// </summary>
	[DataContract]
	public class AuthenticationContext
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="AuthenticationContext"/> class.
		/// </summary>
		/// <param name="userName">Name of the user.</param>
		/// <param name="password">The password.</param>
		public AuthenticationContext(string userName, string password)
		{
			// Both values are wrapped as SecuredString at construction, and the setters are
			// private, so credentials can only be supplied through this constructor.
			UserName = new SecuredString(userName);
			Password = new SecuredString(password);
		}

		#endregion Constructors

		#region Public properties
		/// <summary>
		/// Gets user name.
		/// </summary>
		[DataMember]
		public SecuredString UserName { get; private set; }

		/// <summary>
		/// Gets password.
		/// </summary>
		[DataMember]
		public SecuredString Password { get; private set; }

		/// <summary>
		/// Gets or sets the value which indicates if the connection is impersonated by external login
		/// </summary>
		[DataMember]
		public bool Impersonated { get; set; }

		#endregion Public properties

		/// <summary>
		/// Gets or sets the extensions.
		/// </summary>
		/// <value>The extensions.</value>
		[DataMember]
		public List<SecuredString> Extensions { get; set; }
	}
}
