/*
 * Handles password-based login. It turns plain or already-encoded credentials into the stored
 * encoded form, lets the base class verify them and collect groups, applies the password policy to
 * plain passwords, and issues a ticket holding the user's group names and application.
 */
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;

using System.Linq;

namespace ZalneZa.Repository.Core.Authentication
{
	internal class BasicProviderAuthenticationHelper : AuthenticationHelper
	{
		internal BasicProviderAuthenticationHelper(RepositoryBase ssoConnection)
			: base(ssoConnection)
		{
		}

		protected override AuthenticationTicket DoLogin(AuthenticationCredentials credentials)
		{
			ArgumentValidator.IsNotNull("credentials", credentials);
			ArgumentValidator.IsNotNullOrEmpty("credentials.Username", credentials.UserName);
			ArgumentValidator.IsNotNull("credentials.Password", credentials.Password);
			var ssoSetting = SsoSetting;
			var securityValidator = new SsoSecurityValidator(ssoSetting, SsoConnection.CurrentSsoDatabaseTime);
			var encryptedPassword = string.Empty;
			var plainPassword = string.Empty;
			// Passed as validateUser, so full account and policy checks run only for plain
			// passwords; an encoded password is only matched against the stored value.
			var isCaseSesitive = credentials.IsPlainPassword;
			string userSecurity;
			string culture;
			if (credentials.IsPlainPassword)
			{
				plainPassword = credentials.Password;
				// Culture and security settings are read first because the encoding depends on
				// them.
				culture = TryGetUserCulture(credentials.UserName, credentials.IsSystemUser, out userSecurity);
				securityValidator.SetUserSettings(userSecurity);
				encryptedPassword = Cryptography.CodePassword(credentials.UserName, credentials.Password, securityValidator.SecuritySettings.PasswordCaseSensitive, culture);
			}
			else
			{
				// A non-plain password is taken as already encoded.
				encryptedPassword = credentials.Password;
			}

			IsStaticUser = false;
			BadLoginCount = 0;
			ObjectId[] ssoUserIds;
			var authorizationObjects = TryGetUserPasswordAuthorizationObjects(credentials.UserName, encryptedPassword, plainPassword, out ssoUserIds, securityValidator, isCaseSesitive, credentials.IsSystemUser);
			AuthorizationObjectIds = ssoUserIds;

			// check user constraints !
			if (credentials.IsPlainPassword && !IsStaticUser)
			{
				// The policy is checked against the plain password only after the credentials have
				// matched.
				securityValidator.ValidatePassword(credentials.Password, credentials.UserName);
			}

			// Ticket authentication carries the application name directly; otherwise the context
			// is resolved through the registry, giving an empty list when unknown.
			var applicationName = credentials.IsTicketAuthentication ? credentials.ApplicationContext : ValidateApplicationContext(credentials.ApplicationContext);
			var retVal = new AuthenticationTicket
				(
				SsoId.ToString(),
				ValidMinutes,
				CurrentTime,
				string.Empty,
				credentials.UserName,
				encryptedPassword,
				authorizationObjects.ToArray(),
				securityValidator.PasswordLifeTime,
				string.IsNullOrEmpty(applicationName) ? new string[] { } : new[] { applicationName }
				);
			return retVal;
		}
	}
}
