using System;

using AlnoLix.ServerAPI;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI.Provider;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Implements methods to create database connection string builders and their user controls.
    /// </summary>
    public class DatabaseConnectionStringBuilder
    {
        #region Construction Initialization
        /// <summary>
        /// The private constructor prevents instances. All members are static factories.
        /// </summary>
        private DatabaseConnectionStringBuilder()
        {

        }
        #endregion

        #region Public Method
        /// <summary>
        /// Gets the DataBaseConnectionStringBuilderUserControl based on <see cref="DatabaseProviderType"/>
        /// </summary>
        /// <param name="ConnectionString">String connection information.</param>
        /// <param name="ProviderType"><see cref="DatabaseProviderType"/> for database.</param>
        /// <returns></returns>
        public static DWCoreConnectionStringBuilderUserControlBase GetDataBaseConnectionStringBuilderUserControl(string ConnectionString, DatabaseProviderType ProviderType)
        {
            try
            {
                if (ProviderType.ToString() != string.Empty)
                {
                    if (ProviderType == DatabaseProviderType.SqlServer2000)
                    {
                        if (ConnectionString.Length > 0)
                            return new uscSQLConnectionStringBuilder(ConnectionString);
                        else
                            return new uscSQLConnectionStringBuilder();
                    }
                    else if (ProviderType == DatabaseProviderType.Oracle8i || ProviderType == DatabaseProviderType.Oracle9i)
                    {
                        // The Oracle connector is loaded through OracleLoader and must implement
                        // IImplementConnectionStringBuilderUserControl, otherwise this cast
                        // throws.
                        var repConnector = (IImplementConnectionStringBuilderUserControl)OracleLoader.GetConnector();
                        if (ConnectionString.Length > 0)
                            return repConnector.GetConnectionStringBuilderUserControl(ConnectionString);
                        else
                            return repConnector.GetConnectionStringBuilderUserControl();
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Gets the DataBaseConnectionStringBuilderUserControl based on <see cref="DatabaseProviderType"/>
        /// </summary>
        /// <param name="ProviderType"><see cref="DatabaseProviderType"/> for database.</param>
        /// <returns></returns>
        public static DWCoreConnectionStringBuilderUserControlBase GetDataBaseConnectionStringBuilderUserControl(DatabaseProviderType ProviderType)
        {
            // Passes an empty string so that a control with default settings is created.
            return GetDataBaseConnectionStringBuilderUserControl(string.Empty, ProviderType);
        }

        /// <summary>
        /// Gets the DataBaseConnectionStringBuilderUserControl based on repository name.
        /// </summary>
        /// <param name="RepositoryName">String repository name.</param>
        /// <returns></returns>
        public static DWCoreConnectionStringBuilderUserControlBase GetDataBaseConnectionStringBuilderUserControl(string RepositoryName)
        {
            try
            {
                // The configured registration supplies both the connection string and the provider
                // type. A null registration gives null, not a control.
                var regis = DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations[RepositoryName];
                if (regis != null)
                {
                    return GetDataBaseConnectionStringBuilderUserControl(regis.Database.ConnectionString, regis.Database.Type);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return null;
        }

        /// <summary>
        /// Gets the DataBaseConnectionStringBuilderUserControl based on <see cref="IRepositoryRegistration"/>
        /// </summary>
        /// <param name="cos"><seealso cref="IRepositoryRegistration"/> for database.</param>
        /// <returns></returns>
        public static DWCoreConnectionStringBuilderUserControlBase GetDataBaseConnectionStringBuilderUserControl(IRepositoryRegistration cos)
        {
            // A null registration returns null instead of throwing.
            if (cos != null)
            {
                return GetDataBaseConnectionStringBuilderUserControl(cos.Database.ConnectionString, cos.Database.Type);
            }
            return null;
        }

        /// <summary>
        /// Gets the DataBaseConnectionStringBuilder based on <see cref="DatabaseProviderType"/>
        /// </summary>
        /// <param name="ConnectionString">String connection information.</param>
        /// <param name="ProviderType"><see cref="DatabaseProviderType"/> for database.</param>
        /// <returns></returns>
        public static DWCoreConnectionStringBuilderBase GetDataBaseConnectionStringBuilder(string ConnectionString, DatabaseProviderType ProviderType)
        {
            try
            {
                if (ProviderType.ToString() != string.Empty)
                {
                    if (ProviderType == DatabaseProviderType.SqlServer2000)
                    {
                        if (ConnectionString.Length > 0)
                            return new DWCoreSqlConnectionStringBuilder(ConnectionString);
                        else
                            return new DWCoreSqlConnectionStringBuilder();
                    }
                    else if (ProviderType == DatabaseProviderType.Oracle8i || ProviderType == DatabaseProviderType.Oracle9i)
                        return OracleLoader.GetConnectionStringBuilder(ConnectionString);
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Gets the DataBaseConnectionStringBuilder based on <see cref="DatabaseProviderType"/>
        /// </summary>
        /// <param name="ProviderType"><see cref="DatabaseProviderType"/> for database.</param>
        /// <returns></returns>
        public static DWCoreConnectionStringBuilderBase GetDataBaseConnectionStringBuilder(DatabaseProviderType ProviderType)
        {
            return GetDataBaseConnectionStringBuilder(string.Empty, ProviderType);
        }

        /// <summary>
        /// Gets the DataBaseConnectionStringBuilder based on repository name.
        /// </summary>
        /// <param name="RepositoryName">String repository name.</param>
        /// <returns></returns>
        public static DWCoreConnectionStringBuilderBase GetDataBaseConnectionStringBuilder(string RepositoryName)
        {
            try
            {
                // An unmatched name that yields null from Registrations gives a null result.
                var regis = DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations[RepositoryName];
                if (regis != null)
                {
                    return GetDataBaseConnectionStringBuilder(regis.Database.ConnectionString, regis.Database.Type);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return null;
        }

        /// <summary>
        /// Gets the DataBaseConnectionStringBuilder based on <see cref="IRepositoryRegistration"/>
        /// </summary>
        /// <param name="cos"><seealso cref="IRepositoryRegistration"/> for database.</param>
        /// <returns></returns>
        public static DWCoreConnectionStringBuilderBase GetDataBaseConnectionStringBuilder(IRepositoryRegistration cos)
        {
            // A null registration returns null.
            if (cos != null)
            {
                return GetDataBaseConnectionStringBuilder(cos.Database.ConnectionString, cos.Database.Type);
            }
            return null;
        }
        #endregion
    }
}
