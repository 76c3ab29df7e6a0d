/*
 * Wraps a repository connection to read and change its single sign-on settings. General and
 * password policy values pass straight through to the IDWCoreSSO object behind FlatRootSso. Data
 * link values go to the IDWCoreAdmin object behind FlatRoot, and provider work goes to the tree
 * root's SsoManagement. Nothing is cached, so each get and set reaches the connection anew.
 * SsoLinkDetails carries a provider type and connection string as a two-string array and rebuilds
 * them from it.
 */
using System;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Configuration;
using ZalneZa.Repository.Sso;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// The single sign-on of a connected repository as the SSO forms and nodes edit it: its name,
	/// ticket time and password policy (in the SSO database), its link to that database (in the
	/// repository) and its provider plug-ins. Each value is read and written through at once.
	/// </summary>
	public class SSO
	{
		/// <summary>
		/// Every member looks up its target object through this connection on each call.
		/// </summary>
		private readonly RepositoryConnection m_refConnection;

		public SSO(RepositoryConnection connection)
		{
			m_refConnection = connection;
		}

		/// <summary>
		/// The cast is repeated on every access, and it throws if the object is not of the expected
		/// interface.
		/// </summary>
		private IDWCoreSSO Settings { get { return (IDWCoreSSO)m_refConnection.FlatRootSso; } }
		private IDWCoreAdmin Link { get { return (IDWCoreAdmin)m_refConnection.FlatRoot; } }

		#region General
		public string Name { get { return Settings.SsoName; } set { Settings.SsoName = value; } }
		public string Description { get { return Settings.SsoDescription; } set { Settings.SsoDescription = value; } }
		/// <summary>Ticket validity in minutes.</summary>
		public long ValidMinutes { get { return Settings.SsoTimeoutMinutes; } set { Settings.SsoTimeoutMinutes = value; } }
		#endregion

		#region Data link
		public DatabaseProviderType DatabaseProvider { get { return Link.SSODatabaseType(); } }
		public string ConnectionString { get { return Link.SSOConnectionString(); } }

		/// <summary>The SSO data stays in the repository's own database.</summary>
		public void SetCombined()
		{
			// The Combined type is stored with an empty connection string. The SQL and Oracle
			// setters below instead pass the caller's string and the isSsoLinkAdmin flag along.
			Link.SSOConnectionString(string.Empty, DatabaseProviderType.Combined);
		}

		public void SetSqlServerConnectionString(string connectionString, bool isSsoLinkAdmin)
		{
			Link.SSOConnectionString(connectionString, DatabaseProviderType.SqlServer2000, isSsoLinkAdmin);
		}

		public void SetOracle9iConnectionString(string connectionString, bool isSsoLinkAdmin)
		{
			Link.SSOConnectionString(connectionString, DatabaseProviderType.Oracle9i, isSsoLinkAdmin);
		}
		#endregion

		#region Password policy
		/// <summary>
		/// Each policy value below is read from and written to the settings object one at a time.
		/// This class applies no checks between values, such as the minimum against the maximum
		/// length.
		/// </summary>
		public bool DisablePasswordPolicy { get { return Settings.DisablePasswordPolicy; } set { Settings.DisablePasswordPolicy = value; } }
		public int MinimumPasswordLength { get { return Settings.MinimumPasswordLength; } set { Settings.MinimumPasswordLength = value; } }
		public int MaximumPasswordLength { get { return Settings.MaximumPasswordLength; } set { Settings.MaximumPasswordLength = value; } }
		public int MaximumBadLoginAttemps { get { return Settings.MaximumBadLoginAttemps; } set { Settings.MaximumBadLoginAttemps = value; } }
		public int MaximumPasswordLifetime { get { return Settings.MaximumPasswordLifetime; } set { Settings.MaximumPasswordLifetime = value; } }
		public int MaximumPasswordHistorySize { get { return Settings.MaximumPasswordHistorySize; } set { Settings.MaximumPasswordHistorySize = value; } }
		public int MaximumNumberOfRepeatedCharacters { get { return Settings.MaximumNumberOfRepeatedCharacters; } set { Settings.MaximumNumberOfRepeatedCharacters = value; } }
		public bool UseCaseSensitivePassword { get { return Settings.UseCaseSensitivePassword; } set { Settings.UseCaseSensitivePassword = value; } }
		public bool RequestLowerCharInPassword { get { return Settings.RequestLowerCharInPassword; } set { Settings.RequestLowerCharInPassword = value; } }
		public bool RequestUpperCharInPassword { get { return Settings.RequestUpperCharInPassword; } set { Settings.RequestUpperCharInPassword = value; } }
		public bool RequestNumberInPassword { get { return Settings.RequestNumberInPassword; } set { Settings.RequestNumberInPassword = value; } }
		public bool RequestSpeacialCharInPassword { get { return Settings.RequestSpeacialCharInPassword; } set { Settings.RequestSpeacialCharInPassword = value; } }
		public bool AllowNameAsPassword { get { return Settings.AllowNameAsPassword; } set { Settings.AllowNameAsPassword = value; } }
		#endregion

		#region Providers
		/// <summary>
		/// The collection is fetched anew from SsoManagement on every read.
		/// </summary>
		public ISsoProviderInformations Providers { get { return m_refConnection.TreeRoot.SsoManagement.Providers; } }

		public void UpdateSsoProvider(ISsoProviderInformation provider, string path)
		{
			m_refConnection.TreeRoot.SsoManagement.UpdateSsoProvider(provider, path);
		}

		public void UnregisterSsoProvider(ISsoProviderInformation provider)
		{
			m_refConnection.TreeRoot.SsoManagement.UnregisterSsoProvider(provider);
		}

		/// <summary>Brings the SSO database's records of every registered provider up to date.</summary>
		public void EnsureSsoProvidersDbConsistency()
		{
			// Providers is read once, and the loop then asks SsoManagement about each provider. A
			// null collection means there is nothing to update.
			ISsoProviderInformations providers = Providers;
			if (providers == null)
				return;
			foreach (ISsoProviderInformation provider in providers)
				m_refConnection.TreeRoot.SsoManagement.EnsureSsoProviderDbConsistency(provider);
		}
		#endregion
	}

	/// <summary>
	/// The SSO data link (provider type and connection string) as an export file carries it.
	/// </summary>
	public class SsoLinkDetails
	{
		public SsoLinkDetails(DatabaseProviderType provider, string connectionString)
		{
			Provider = provider;
			ConnectionString = connectionString;
		}

		public DatabaseProviderType Provider { get; private set; }
		public string ConnectionString { get; private set; }

		public string[] ToArray()
		{
			// Element 0 holds the enum name from ToString and element 1 the connection string, the
			// same order FromArray reads.
			return new string[] { Provider.ToString(), ConnectionString };
		}

		public static SsoLinkDetails FromArray(string[] data)
		{
			// Enum.Parse is case-sensitive here and throws on an unknown name. An array with fewer
			// than two elements throws IndexOutOfRangeException.
			return new SsoLinkDetails((DatabaseProviderType)Enum.Parse(typeof(DatabaseProviderType), data[0]), data[1]);
		}
	}
}
