using AlnoLix.Global;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.ServerAPI.Database {
    /// <summary>
    /// SSOConnString Class
    /// </summary>
    public interface ISsoConnString {
        /// <summary>
        /// Logon to SSO repository
        /// </summary>
        /// <param name="repositoryName">str repository</param>
        /// <param name="culture">str culture</param>
        /// <returns>true if success</returns>
        bool LoginSso(string repositoryName, string culture);

        /// <summary>
        /// Getter for the SSOConnString
        /// </summary>
        /// <returns>SSOConnString</returns>
        string SsoConnectionString();

		/// <summary>
		/// Database type of the SSO store, set together with the connection string.
		/// </summary>
		DatabaseProviderType SsoDatabaseType();

        /// <summary>
        /// Setter for the SSOConnString
        /// </summary>
        /// <param name="connectionString">SSOConnString</param>
        /// <param name="type">SSO databasetype</param>

        void SsoConnectionString(string connectionString, DatabaseProviderType type, bool isSsoLinkAdmin = false);

        /// <summary>
        /// Sets the user ID for the next SSO operation.
        /// </summary>
        void SetNextUserId(string userId);

    }
}
