/*
 * Builds a database administration object for a provider type, from either a connection string
 * builder or a plain connection string. The two public overloads each pass null for the connection
 * form they lack and delegate to one private factory. That factory picks the implementation by
 * provider type, hands it the connection value, and then calls Init with the culture. Oracle
 * implementations come from OracleLoader and SQL Server ones are constructed directly; the
 * Combined type and any type not listed get no object, so the caller receives null.
 */
using System;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Database Administration entry point
    /// </summary>
    public class Administration
    {
        #region Construction
        /// <summary>
        /// Private, so callers go through the static factory methods instead of creating instances.
        /// </summary>
        private Administration()
        {
        }
        #endregion

        #region Public interface
        /// <summary>
        /// generates the administration class instance
        /// </summary>
        /// <param name="ConnectionStringBuilder"></param>
        /// <param name="ProviderType"></param>
        /// <param name="Culture"></param>
        /// <returns></returns>
        static public IDatabaseAdministration DatabaseAdministration(
            DWCoreConnectionStringBuilderBase ConnectionStringBuilder, DatabaseProviderType ProviderType, string Culture)
        {
            return DatabaseAdministration(ConnectionStringBuilder, null, ProviderType, Culture);
        }
        /// <summary>
        /// generates the administration class instance
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="ProviderType"></param>
        /// <param name="Culture"></param>
        /// <returns></returns>
        static public IDatabaseAdministration DatabaseAdministration(
            string ConnectionString, DatabaseProviderType ProviderType, string Culture)
        {
            return DatabaseAdministration(null, ConnectionString, ProviderType, Culture);
        }

        #endregion

        #region Implementation
        /// <summary>
        /// generates the administration class instance, only one of the connection elements can be null
        /// </summary>
        /// <param name="ConnectionStringBuilder"></param>
        /// <param name="ConnectionString"></param>
        /// <param name="ProviderType"></param>
        /// <param name="Culture"></param>
        /// <returns></returns>
        static private IDatabaseAdministration DatabaseAdministration(
            DWCoreConnectionStringBuilderBase ConnectionStringBuilder, string ConnectionString, DatabaseProviderType ProviderType, string Culture)
        {
            // Stays null unless a case below assigns it, so Combined and any unlisted provider
            // type return null.
            IDatabaseAdministration adm = null;

            switch (ProviderType)
            {
                case DatabaseProviderType.Oracle9i:
                case DatabaseProviderType.Oracle8i:
                    try
                    {
                        adm = OracleLoader.GetDatabaseAdmin();
                        // The builder takes precedence: when both are supplied the plain string is
                        // ignored, and when the builder is null the string is assigned even if it
                        // is null as well.
                        if (ConnectionStringBuilder != null)
                        {
                            adm.ConnectionStringBuilder = ConnectionStringBuilder;
                        }
                        else
                        {
                            adm.ConnectionString = ConnectionString;
                        }
                        // Init is called only after the connection value has been assigned.
                        adm.Init(Culture);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    break;

                case DatabaseProviderType.SqlServer2000:
                    // Same builder-first precedence as the Oracle branch, but the connection is
                    // passed through the constructor instead of a property setter.
                    if (ConnectionStringBuilder != null)
                    {
                        adm = new SqlServerAdministration(ConnectionStringBuilder);
                    }
                    else
                    {
                        adm = new SqlServerAdministration(ConnectionString);
                    }
                    adm.Init(Culture);
                    break;

                case DatabaseProviderType.Combined:
                    break;

            }

            return adm;
        }
        #endregion
    }
}
