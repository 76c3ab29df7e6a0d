using System.Collections.Generic;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;

// ReSharper disable CheckNamespace
namespace ZalneZa.Repository.Common.Extenders
{
    /// <summary>
    /// Class contains extender methods for database managers
    /// </summary>
    public static class CommonDatabaseExtenders
    {
        /// <summary>
        /// Gets list of existing repositories from instance.
        /// </summary>
        /// <param name="manager">An interface for SqlServerManager.</param>
        /// <returns>List of databases identified as repositories.</returns>
        public static IEnumerable<string> GetRepositories(this ISqlServerManager manager)
        {
            // Matches by the presence of the tables in
            // Constants.RepositorySchemaIdentificationTables, so any database holding those tables
            // is reported, whether or not it is a working repository.
            return manager.GetDatabasesByTableNames(Constants.RepositorySchemaIdentificationTables);
        }

        /// <summary>
        /// Gets list of existing repositories from instance.
        /// </summary>
        /// <param name="manager">An interface for OracleManager.</param>
        /// <returns>List of tablespaces identified as repositories.</returns>
        public static IEnumerable<string> GetRepositories(this IOracleManager manager)
        {
            // On Oracle the same identification tables are searched per tablespace, so the result
            // lists tablespace names rather than database names.
            return manager.GetTablespacesByTableNames(Constants.RepositorySchemaIdentificationTables);
        }

        /// <summary>
        /// Verifies the whether the version is supported by product.
        /// </summary>
        /// <param name="manager">An interface for database manager.</param>
        /// <exception cref="ServerVersionIsObsoleteException">
        /// Thrown when <see cref="IDatabaseManager.IsSupported"/> returns false.
        /// </exception>
        public static void VerifyServerVersion(this IDatabaseManager manager)
        {
            // Only the boolean IsSupported decides; the version values are read just to build the
            // exception message.
            if (!manager.IsSupported)
            {
                // The flag passed is true only for SQL Server, so every other provider is reported
                // as the non-SQL Server case.
                throw new ServerVersionIsObsoleteException(
                    typeof(CommonDatabaseExtenders),
                    manager.ProviderType == ProviderType.SqlServer,
                    manager.Version,
                    CommonDatabase.GetMinimumSupportedServerVersion(manager.ProviderType));
            }
        }
    }
}
