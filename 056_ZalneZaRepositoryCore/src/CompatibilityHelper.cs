/*
 * Reads and writes the repository mode, which is stored as text in the Version column of the
 * sObjStore row named 'Mode', and runs a compatibility function specific to the provider. The mode
 * is written with the AsString spelling and read back through ConvertToRepositoryMode, so the two
 * switches must keep the same strings for a mode to survive the round trip. Both mode methods call
 * TryConnection first. SetRepositoryMode turns every failure into false, while GetRepositoryMode
 * and CheckSoaCompatibility let query exceptions reach the caller.
 */
#region Using Directives

using System;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;

// Repository Service stuff
using ZalneZa.Repository.Common.Metadata.Administration;

#endregion

namespace ZalneZa.Repository.Core
{
    internal static class CompatibilityHelper
    {
        #region Public and private methods

        public static bool SetRepositoryMode(
            IConnectionStringBuilder connectionStringBuilder,
            RepositoryMode mode)
        {
            try
            {
                if(!ConnectionStringBuilderExtensions.TryConnection(connectionStringBuilder, false))
                {
                    // A false result from here cannot be told apart from an update that failed in
                    // the catch below.
                    return false;
                }

                var manager = CommonDatabase.GetDatabaseManager(connectionStringBuilder);

                // NULL is written without quotes so the column becomes SQL NULL, and other modes
                // are written as quoted text; for example, SOA gives SET Version = 'SOA' and NULL
                // gives SET Version = NULL.
                manager.ExecuteNonQuery(
                    $"UPDATE sObjStore SET Version = {(mode == RepositoryMode.NULL ? string.Empty : "'")}{mode.AsString()}{(mode == RepositoryMode.NULL ? string.Empty : "'" )} WHERE Name = 'Mode'");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static RepositoryMode GetRepositoryMode(IConnectionStringBuilder connection)
        {
            // NA here is distinct from NULL, which ConvertToRepositoryMode returns for an empty or
            // non-text value read from a reachable database.
            if (!ConnectionStringBuilderExtensions.TryConnection(connection))
            {
                // database does not exist.
                return RepositoryMode.NA;
            }

            var manager = CommonDatabase.GetDatabaseManager(connection);
            var modeObject = manager.ExecuteScalar("select Version from sObjStore where Name = 'Mode'");
            return ConvertToRepositoryMode(modeObject);
        }

        public static CompatibilityErrorType CheckSoaCompatibility(IConnectionStringBuilder builder)
        {
            var manager = CommonDatabase.GetDatabaseManager(builder);
            var result = manager.ExecuteScalar(GetCheckQuery(builder.ProviderType));
            // The scalar is converted to int and cast to the enum with no range check, so any
            // number the database function returns becomes a CompatibilityErrorType value.
            return (CompatibilityErrorType)Convert.ToInt32(result);
        }
        
        private static string AsString(this RepositoryMode mode)
        {
            switch (mode)
            {
                case RepositoryMode.NULL:
                    return "NULL";
                case RepositoryMode.NONSOA:
                    return "NON-SOA";
                case RepositoryMode.SOA:
                    return "SOA";
                case RepositoryMode.SOASealed:
                    return "SOA-in-use";
                // Any other mode is written as 'Invalid', which ConvertToRepositoryMode reads back
                // as NA.
                default:
                    return "Invalid";
            }
        }

        private static RepositoryMode ConvertToRepositoryMode(object modeObject)
        {
            // Any scalar that is not a string, such as a database NULL, maps to NULL, the same as
            // the stored text 'NULL' or an empty string.
            if (!(modeObject is string))
            {
                return RepositoryMode.NULL;
            }

            var modeString = (string) modeObject;
            if (string.IsNullOrEmpty(modeString))
            {
                return RepositoryMode.NULL;
            }

            switch (modeString)
            {
                case "NULL":
                    return RepositoryMode.NULL;

                case "NON-SOA":
                    return RepositoryMode.NONSOA;
                    
                case "SOA":
                    return RepositoryMode.SOA;

                case "SOA-in-use":
                    return RepositoryMode.SOASealed;

                // Text that is not recognised, including 'Invalid', maps to NA.
                default:
                    return RepositoryMode.NA;
            }
        }

        private static string GetCheckQuery(ProviderType provider)
        {
            switch (provider)
            {
                case ProviderType.SqlServer:
                    return "select dbo.sfCheckSoaCompatibility()";

                case ProviderType.Oracle:
                    return "select dwSoaCheck.CheckCompatibility from dual";

                case ProviderType.PostgreSql:
                    return "select soa_check_compatibility()";

                // Other providers get an empty query string.
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
