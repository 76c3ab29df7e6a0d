/*
 * Reads and writes the repository mode stored in the 'Mode' row of the sObjStore table, and runs a
 * provider-specific database function that reports SOA compatibility. Modes are stored as text:
 * AsString turns a RepositoryMode into that text and ConvertToRepositoryMode turns it back, with
 * unrecognized text becoming Invalid. SetRepositoryModeSafe first checks that the SQL Server
 * database or the Oracle user exists, swallowing any exception, and only then calls
 * SetRepositoryMode. The other public methods build their own connection from the given string and
 * provider.
 */
using System;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// Helper class for several common methods necessary for compatibility.
    /// </summary>
    public static class CompatibilityHelper
    {
        /// <summary>
        /// These are the exact texts kept in sObjStore.Version; AsString and
        /// ConvertToRepositoryMode both depend on them, so changing one changes how existing rows
        /// are read back.
        /// </summary>
        private const string RepositoryModeUnknown = "NULL";
        private const string RepositoryModeNonSoa = "NON-SOA";
        private const string RepositoryModeSoa = "SOA";
        private const string RepositoryModeSoaInUse = "SOA-in-use";
        private const string RepositoryModeInvalid = "Invalid";

        private const string SqlServerCompatibilityCheckQuery = "select dbo.sfCheckSoaCompatibility()";
        private const string OracleCompatibilityCheckQuery = "select dwSoaCheck.CheckCompatibility from dual";

        /// <summary>
        /// Sets the <see cref="RepositoryMode" /> for the repository.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="provider">The database provider.</param>
        /// <param name="mode">The repository mode.</param>
        public static void SetRepositoryMode(string connectionString, ProviderType provider, RepositoryMode mode)
        {
            var builder = CommonDatabase.GetConnectionStringBuilder(connectionString, provider);
            // If the connection test fails, nothing is written and no error is raised.
            if (builder.TryConnection())
            {
                var manager = CommonDatabase.GetDatabaseManager(builder);
                // Unknown is written without quotes, so its text becomes SQL NULL: Soa gives SET
                // Version = 'SOA', while Unknown gives SET Version = NULL. Invalid is still
                // written quoted, as 'Invalid'.
                manager.ExecuteNonQuery(string.Format(
                    "UPDATE sObjStore SET Version = {0}{1}{0} WHERE Name = 'Mode'", (mode != RepositoryMode.Unknown) ? "'" : string.Empty, AsString(mode)));
            }
        }

        /// <summary>
        /// This method tries to set <see cref="RepositoryMode" /> for the repository using given connection string safely.
        /// </summary>
        /// <param name="connectionString">The connection.</param>
        /// <param name="provider">The provider type.</param>
        /// <param name="mode">The object mode.</param>
        public static void SetRepositoryModeSafe(string connectionString, ProviderType provider, RepositoryMode mode)
        {
            // Any provider other than SqlServer or Oracle leaves this false, so nothing is
            // written.
            bool canSetRepositoryMode = false;

            if (provider == ProviderType.SqlServer)
            {
                try
                {
                    var builder = CommonDatabase.GetSqlConnectionStringBuilder(connectionString);
                    string repositoryName = builder.InitialCatalog;
                    // The catalog name is read before it is overwritten; connecting to master lets
                    // the existence check run even when the repository database is missing.
                    builder.InitialCatalog = "master";
                    var manager = CommonDatabase.GetSqlServerManager(builder);
                    canSetRepositoryMode = manager.DoesDatabaseExist(repositoryName);
                }
                catch
                {
                    // Any failure, such as a malformed connection string or an unreachable server,
                    // just skips the update.
                    canSetRepositoryMode = false;
                }
            }

            if (provider == ProviderType.Oracle)
            {
                try
                {
                    var builder = CommonDatabase.GetOracleConnectionStringBuilder(connectionString);
                    var manager = CommonDatabase.GetOracleManager(builder);
                    // For Oracle, the check is that the user named in the connection string
                    // exists.
                    canSetRepositoryMode = manager.DoesUserExist(builder.UserId);
                }
                catch
                {
                    canSetRepositoryMode = false;
                }
            }

            if (canSetRepositoryMode)
            {
                SetRepositoryMode(connectionString, provider, mode);                
            }
        }

        /// <summary>
        /// Gets the <see cref="RepositoryMode"/> for the repository.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="provider">The database provider.</param>
        public static RepositoryMode GetRepositoryMode(string connectionString, ProviderType provider)
        {
            var builder = CommonDatabase.GetConnectionStringBuilder(connectionString, provider);
            if (!builder.TryConnection())
            {
                // Invalid here means the database could not be reached, which is distinct from
                // Unknown, returned for an empty or NULL stored value.
                return RepositoryMode.Invalid;
            }
            var manager = CommonDatabase.GetDatabaseManager(builder);
            // A missing row or a NULL column gives a non-string result, which
            // ConvertToRepositoryMode maps to Unknown.
            var mode = manager.ExecuteScalar("select Version from sObjStore where Name = 'Mode'");

            return ConvertToRepositoryMode(mode);
        }

        /// <summary>
        /// Checks SOA compatibility.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="provider">The database provider type.</param>
        /// <returns>Compatibility check error type.</returns>
        public static CompatibilityErrorType CheckSoaCompatibility(string connectionString, ProviderType provider)
        {
            var builder = CommonDatabase.GetConnectionStringBuilder(connectionString, provider);
            var manager = CommonDatabase.GetDatabaseManager(builder);
            // Every provider other than SqlServer gets the Oracle query. There is no connection
            // test here, so connection errors reach the caller.
            var result = manager.ExecuteScalar(provider == ProviderType.SqlServer
                ? SqlServerCompatibilityCheckQuery
                : OracleCompatibilityCheckQuery);

            // The scalar is read as an int bit mask; for example 6 becomes
            // GroupWithSupremeAdministratorRoleExists | MissingRepositoryOrSsoRole.
            return (CompatibilityErrorType)Convert.ToInt32(result);
        }

        private static string AsString(this RepositoryMode mode)
        {
            switch (mode)
            {
                case RepositoryMode.Unknown:
                    return RepositoryModeUnknown;
                case RepositoryMode.NonSoa:
                    return RepositoryModeNonSoa;
                case RepositoryMode.Soa:
                    return RepositoryModeSoa;
                case RepositoryMode.SoaInUse:
                    return RepositoryModeSoaInUse;
                default:
                    // Invalid and any undefined enum value both produce "Invalid".
                    return RepositoryModeInvalid;
            }
        }

        private static RepositoryMode ConvertToRepositoryMode(object modeObject)
        {
            // A null or DBNull result from ExecuteScalar fails this test and yields Unknown.
            if (!(modeObject is string))
            {
                return RepositoryMode.Unknown;
            }

            string modeString = (string)modeObject;

            if (string.IsNullOrEmpty(modeString))
            {
                return RepositoryMode.Unknown;
            }

            switch (modeString)
            {
                // The stored text "NULL" also maps back to Unknown.
                case RepositoryModeUnknown:
                    return RepositoryMode.Unknown;
                case RepositoryModeNonSoa:
                    return RepositoryMode.NonSoa;
                case RepositoryModeSoa:
                    return RepositoryMode.Soa;
                case RepositoryModeSoaInUse:
                    return RepositoryMode.SoaInUse;
                // Matching is case-sensitive, so "soa" or any other unlisted text becomes Invalid.
                default:
                    return RepositoryMode.Invalid;
            }
        }
    }
}
