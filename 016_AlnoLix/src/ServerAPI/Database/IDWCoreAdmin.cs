using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.ServerAPI.Database
{
	/// <summary>
	/// datamartwizard core administration interface
	/// </summary>
	public interface IDWCoreAdmin
    {
        #region Operations

        /// <summary>
        /// checks if it is possible to login to the used sso-provider its
        /// data base. this function is used by the administration tools to
        /// check the database connection to the sso-backend 
        /// </summary>
        /// <param name="RepositoryName">repository name, well actually the SSO DB Connection</param>
        /// <param name="Culture">actually target's culture </param>
        /// <returns>true if connection succeeded, otherwise false</returns>
        bool LoginSso(string RepositoryName, string Culture);

        /// <summary>
        /// returns the current configured sso-database connection string
        /// for administrating purpose only
        /// </summary>
        string SSOConnectionString();

        /// <summary>
        /// returns the current sso-database connections type
        /// for the administration tools or null
        /// </summary>
        DatabaseProviderType SSODatabaseType();

        /// <summary>
        /// set the a different sso-database connection string, this is
        /// done by the administration-part of the bridge, not used
        /// in normal user operations
        /// </summary>
        /// <param name="ConnectionString">the new connection string</param>
        /// <param name="Type">the type of the database provider for the string</param>
        /// <param name="isSsoLinkAdmin">parameter, indicating if it is a call from the sso-link administrator</param>
        void SSOConnectionString(string ConnectionString, DatabaseProviderType Type, bool isSsoLinkAdmin = false);
        
        /// <summary>
        /// this function is used to set the next user ssoid
        /// </summary>
        /// <param name="UserID">next user sso identifier</param>
        void SetNextUserID(string UserID);
        #endregion
    }
}
