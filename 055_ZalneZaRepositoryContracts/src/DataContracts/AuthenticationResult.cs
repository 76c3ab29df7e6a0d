/*
 * Carries the result of a user authentication: the authentication outcome, a password lifetime and
 * a list of object notifications. The two-argument constructor always creates an empty
 * notification list, and the three-argument one chains to it before appending, so Notifications is
 * not null after either constructor runs.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.Serialization;

	using ZalneZa.Common.Extenders;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;

	/// <summary>
	/// Public contract for <see cref="Server.User.Service.DataContracts.AuthenticationResult"/>.
	/// </summary>
	[DataContract]
	public class AuthenticationResult
	{
		#region Constructors
		public AuthenticationResult(UserAuthentication userAuthentication, int passwordLifeTime)
		{
			this.UserAuthentication = userAuthentication;
			this.Notifications = new List<ObjectNotification>();
			this.PasswordLifeTime = passwordLifeTime;
		}

		public AuthenticationResult(UserAuthentication userAuthentication, IEnumerable<ObjectNotification> notifications, int passwordLifeTime)
			: this(userAuthentication, passwordLifeTime)
		{
			// This runs after the chained constructor has created the list, so AddRange always has
			// a list to append to.
			this.Notifications.AddRange(notifications.EmptyIfNull());
		}
		#endregion Constructors

		[DataMember]
		public UserAuthentication UserAuthentication { get; private set; }

		[DataMember]
		public List<ObjectNotification> Notifications { get; private set; }

		[DataMember]
		public int PasswordLifeTime { get; private set; }
	}
}
