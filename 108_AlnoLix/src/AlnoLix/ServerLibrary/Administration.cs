/*
 * Hands out database administration objects by provider type. Two public overloads, one taking a
 * connection-string builder and one taking a plain connection string, both forward to a private
 * method with the other argument set to null. That method picks a loader by provider, gives the
 * result whichever connection source is non-null, calls Init with the culture and returns it. The
 * Combined provider, and any value not listed, yields null.
 */
using System;

using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Configuration;


namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Core static class for returning Administration classes for Repository Admin Tools.
    /// </summary>
    public class Administration
    {
        /// <summary>
        /// The private constructor stops instances from being created, so the class is used only
        /// through its static methods.
        /// </summary>
        private Administration()
        {}

        /// <summary>
        /// IDatabaseAdministration method.
        /// Returns the IDatabaseAdministration interface for administering database tasks with the database.
        /// </summary>
        /// <param name="connectionStringBuilder"></param>
        /// <param name="providerType"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static IDatabaseAdministration DatabaseAdministration(IConnectionStringBuilder connectionStringBuilder, DatabaseProviderType providerType, string culture)
        {
            return Administration.DatabaseAdministration(connectionStringBuilder, null, providerType, culture);
        }

        /// <summary>
        /// IDatabaseAdministration method.
        /// Returns the IDatabaseAdministration interface for administering database tasks with the database.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="providerType"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static IDatabaseAdministration DatabaseAdministration(string connectionString, DatabaseProviderType providerType, string culture)
        {
            return Administration.DatabaseAdministration(null, connectionString, providerType, culture);
        }

        /// <summary>
        /// The public overloads pass exactly one of connectionStringBuilder and connectionString;
        /// if both were set, the builder would win in both provider branches.
        /// </summary>
        private static IDatabaseAdministration DatabaseAdministration(IConnectionStringBuilder connectionStringBuilder, string connectionString, DatabaseProviderType providerType, string culture)
        {
            IDatabaseAdministration result = null;

            switch (providerType)
            {
                // Both Oracle versions share one path: the loader returns an object first, the
                // connection source is assigned to it, and Init runs last, after the connection is
                // set.
                case (DatabaseProviderType.Oracle8i):
                case (DatabaseProviderType.Oracle9i):
                    try
                    {
                        result = OracleLoader.GetDatabaseAdmin();
                        if (connectionStringBuilder != null)
                        {
                            result.ConnectionStringBuilder = connectionStringBuilder;
                        }
                        else
                        {
                            result.ConnectionString = connectionString;
                        }
                        result.Init(culture);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    break;
                // For SQL Server the connection source goes to the loader itself rather than being
                // assigned afterwards, and Init still follows.
                case (DatabaseProviderType.SqlServer2000):
                    if (connectionStringBuilder != null)
                    {
                        result = SqlServerLoader.GetDatabaseAdmin(connectionStringBuilder);
                    }
                    else
                    {
                        result = SqlServerLoader.GetDatabaseAdmin(connectionString);
                    }
                    result.Init( culture );
                    break;
                // Combined leaves result null, so callers must handle a null return for it.
                case (DatabaseProviderType.Combined):
                    break;
            }
            return result;
        }
    }
}
