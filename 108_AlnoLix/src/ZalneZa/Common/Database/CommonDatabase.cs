/*
 * Maps a ProviderType to a minimum server version, a manager object, a connection-string builder
 * and an availability check. Managers come from one of three static assembly loaders, built by
 * interface type from a connection string or a DbConnection, or by class name for the local
 * data-source lists. The GetDatabaseManager overloads dispatch on ProviderType to the
 * provider-specific getters, and the builder overloads flatten builders to strings with GetFull
 * first. Every switch throws ArgumentOutOfRangeException for a value other than SqlServer, Oracle
 * and PostgreSql. SQL Server is assumed available, while Oracle and PostgreSQL are probed by
 * creating a tester object.
 */
namespace ZalneZa.Common.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Reflection;

    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Database.Exceptions;
    using ZalneZa.Common.Utils;

    /// <summary>
    /// Creates provider-specific managers through loaders that load the SQL Server, Oracle and
    /// PostgreSQL assemblies by name at run time; the connection-string builders are those of
    /// ConnectionStrings.
    /// </summary>
    public static class CommonDatabase
    {
        /// <summary>
        /// Read through System.Version, so "10.00.1600.22" becomes major 10, minor 0, build 1600,
        /// revision 22, while "9.0" has no build or revision part.
        /// </summary>
        public const string SqlServerVersion = "10.00.1600.22";
        public const string OracleServerVersion = "10.1.0.2";
        public const string PostgreSqlServerVersion = "9.0";

        /// <summary>
        /// Created once with the class and shared by every call; each getter below goes through the
        /// loader for its own provider.
        /// </summary>
        private static readonly AssemblyLoader SqlProviderLoader = new AssemblyLoader("ZalneZa.Database.SqlServer", true, null);
        private static readonly AssemblyLoader OracleProviderLoader = new AssemblyLoader("ZalneZa.Database.Oracle", true, null);
        private static readonly AssemblyLoader PostgreSqlProviderLoader = new AssemblyLoader("ZalneZa.Database.PostgreSql", true, null);

        public static Version GetMinimumSupportedServerVersion(ProviderType providerType)
        {
            switch (providerType)
            {
                case ProviderType.SqlServer:
                    return new Version(SqlServerVersion);
                case ProviderType.Oracle:
                    return new Version(OracleServerVersion);
                case ProviderType.PostgreSql:
                    return new Version(PostgreSqlServerVersion);
                default:
                    throw new ArgumentOutOfRangeException("providerType");
            }
        }

        /////////////////////////////////////////////////////////////////////////////////
        // SQL and ORACLE specific
        // SQL

        public static ISqlServerManager GetSqlServerManager(string connectionString)
        {
            // The loader builds an object implementing the interface from the given connection
            // string; the DbConnection overloads pass the connection in the same way.
            return SqlProviderLoader.CreateObjectByType<ISqlServerManager>(connectionString);
        }

        public static ISqlServerManager GetSqlServerManager(DbConnection connection)
        {
            return SqlProviderLoader.CreateObjectByType<ISqlServerManager>(connection);
        }

        public static ISqlServerManager GetSqlServerManager(ISqlConnectionStringBuilder connectionString)
        {
            // GetFull turns the builder into a full connection string, and then the string
            // overload runs.
            return GetSqlServerManager(connectionString.GetFull());
        }

        // ORACLE
        public static IOracleManager GetOracleManager(string connectionString)
        {
            return OracleProviderLoader.CreateObjectByType<IOracleManager>(connectionString);
        }

        public static IOracleManager GetOracleManager(DbConnection connection)
        {
            return OracleProviderLoader.CreateObjectByType<IOracleManager>(connection);
        }

        // POSTGRESQL
        public static IPostgreSqlManager GetPostgreSqlManager(string connectionString)
        {
            return PostgreSqlProviderLoader.CreateObjectByType<IPostgreSqlManager>(connectionString);
        }

        public static IPostgreSqlManager GetPostgreSqlManager(DbConnection connection)
        {
            return PostgreSqlProviderLoader.CreateObjectByType<IPostgreSqlManager>(connection);
        }

        public static IDatabaseManager GetDatabaseManager(DbConnection connection, ProviderType providerType)
        {
            switch (providerType)
            {
                case ProviderType.SqlServer:
                    return GetSqlServerManager(connection);
                case ProviderType.Oracle:
                    return GetOracleManager(connection);
                case ProviderType.PostgreSql:
                    return GetPostgreSqlManager(connection);
                default:
                    throw new ArgumentOutOfRangeException("providerType");
            }
        }

        public static IDatabaseManager GetDatabaseManager(IConnectionStringBuilder connectionStringBuilder)
        {
            switch (connectionStringBuilder.ProviderType)
            {
                case ProviderType.SqlServer:
                    // A builder whose ProviderType is SqlServer must also implement
                    // ISqlConnectionStringBuilder or this cast throws InvalidCastException; the
                    // Oracle branch has the same need for IOracleConnectionStringBuilder.
                    return GetSqlServerManager((ISqlConnectionStringBuilder)connectionStringBuilder);
                case ProviderType.Oracle:
                    return GetOracleManager((IOracleConnectionStringBuilder)connectionStringBuilder);
                case ProviderType.PostgreSql:
                    // PostgreSQL needs no cast, because GetFull on the base builder interface
                    // gives the string directly.
                    return GetPostgreSqlManager(connectionStringBuilder.GetFull());
                default:
                    throw new ArgumentOutOfRangeException("connectionStringBuilder.ProviderType");
            }
        }

        public static IDatabaseManager GetDatabaseManager(string connectionString, ProviderType providerType)
        {
            switch (providerType)
            {
                case ProviderType.SqlServer:
                    return GetSqlServerManager(connectionString);
                case ProviderType.Oracle:
                    return GetOracleManager(connectionString);
                case ProviderType.PostgreSql:
                    return GetPostgreSqlManager(connectionString);
                default:
                    throw new ArgumentOutOfRangeException("providerType");
            }
        }

        public static IConnectionStringBuilder GetConnectionStringBuilder(string connectionString, ProviderType type)
        {
            // ConnectionStrings takes the provider first, so the arguments are swapped here.
            return ConnectionStrings.GetConnectionStringBuilder(type, connectionString);
        }

        public static IOracleManager GetOracleManager(IOracleConnectionStringBuilder connectionString)
        {
            return GetOracleManager(connectionString.GetFull());
        }

        public static ISqlConnectionStringBuilder GetSqlConnectionStringBuilder(string connectionString = null)
        {
            return ConnectionStrings.GetSqlConnectionStringBuilder(connectionString);
        }

        public static IOracleConnectionStringBuilder GetOracleConnectionStringBuilder(string connectionString = null)
        {
            return ConnectionStrings.GetOracleConnectionStringBuilder(connectionString);
        }

        /// <summary>
        /// Whether the name fits the provider's longest object name.
        /// </summary>
        public static bool IsDatabaseObjectNameLengthValid(string name, ProviderType providerType)
        {
            // A null name counts as valid; otherwise the length is compared with the provider's
            // limit, so a name one character over that limit fails.
            return name == null || name.Length <= DatabaseConstants.GetMaxDatabaseObjectNameLength(providerType);
        }

        public static IEnumerable<ISqlServerDataSource> LocalSqlServers
        {
            get
            {
                // Each read creates a new object through the loader; nothing is cached, so two
                // reads give two separate objects.
                return SqlProviderLoader.CreateObjectByClassName<IEnumerable<ISqlServerDataSource>>("DataSourcesProvider");
            }
        }

        public static IEnumerable<IOracleDataSource> LocalOracleServers
        {
            get
            {
                // Same pattern as LocalSqlServers, through the Oracle loader.
                return OracleProviderLoader.CreateObjectByClassName<IEnumerable<IOracleDataSource>>("DataSourcesProvider");
            }
        }

        /// <summary>
        /// Verifies whether specific database provider type is available.
        /// </summary>
        /// <param name="provider">The provider-type to verify.</param>
        /// <exception cref="DatabaseDriverNotFoundException">If the specified provider-type is not available.</exception>
        public static void VerifyIsAvailable(ProviderType provider)
        {
            Exception exception;
            if (!IsAvailable(provider, out exception))
            {
                // When the probe failure is a TargetInvocationException with an inner exception,
                // the inner one is passed on so the driver's own error is reported.
                var tiex = exception as TargetInvocationException;
                if (tiex != null && tiex.InnerException != null)
                {
                    exception = tiex.InnerException;
                }

                // The provider and the cause go into the exception, with CommonDatabase as the
                // source type.
                throw new DatabaseDriverNotFoundException(typeof(CommonDatabase), provider, exception);
            }
        }

        /// <summary>
        /// Verifies whether specific database provider type is available.
        /// </summary>
        /// <param name="provider">The provider-type to verify.</param>
        /// <returns><see langword="true">if the <paramref name="provider"/> is available; <see langword="false"/> otherwise.</see></returns>
        public static bool IsAvailable(ProviderType provider)
        {
            Exception exception;
            // The failure detail is discarded; only the flag is returned.
            return IsAvailable(provider, out exception);
        }

        /// <summary>
        /// Verifies whether specific database provider type is available.
        /// </summary>
        /// <param name="provider">The provider-type to verify.</param>
        /// <param name="exception">The exception to carry exception if occurs.</param>
        /// <returns><see langword="true"/> if the <paramref name="provider"/> is available; <see langword="false"/>
        /// and the <see name="exception"/> will be populated with an exception if not.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Unhandled <see cref="ProviderType"/>.</exception>
        private static bool IsAvailable(ProviderType provider, out Exception exception)
        {
            exception = null;
            switch (provider)
            {
                case ProviderType.SqlServer:
                    // SQL Server is reported available without loading anything.
                    return true;
                case ProviderType.Oracle:
                case ProviderType.PostgreSql:
                    try
                    {
                        // Availability is probed by instantiating the driver's tester class; the
                        // created object is discarded, and any exception means unavailable.
                        var loader = (provider == ProviderType.Oracle) ? OracleProviderLoader : PostgreSqlProviderLoader;
                        // Only the creation matters: a missing assembly, a missing class or a
                        // failing constructor all end in the catch below.
                        loader.CreateObjectByClassName<object>("DataAccessTester");
                        return true;
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                        return false;
                    }

                default:
                    // Unknown providers throw instead of returning false, so both public checks
                    // also throw for such a value.
                    throw new ArgumentOutOfRangeException("provider");
            }
        }
    }
}
