/*
 * Returns per-provider values for SQL Server, Oracle and PostgreSQL: the administrative user name,
 * the system database name and the object name length limit. Each lookup throws
 * ArgumentOutOfRangeException for any other ProviderType, so adding a provider means extending all
 * three switches. DefaultDatabaseName holds fixed database names as constants.
 */
using System;

namespace ZalneZa.Common.Database
{
    public static class DatabaseConstants
    {
        public static string GetSystemUserName(ProviderType providerType)
        {
            switch (providerType)
            {
                case ProviderType.SqlServer:
                    return "sa";
                case ProviderType.Oracle:
                    return "system";
                case ProviderType.PostgreSql:
                    return "postgres";
                default:
                    throw new ArgumentOutOfRangeException("providerType");
            }
        }

        public static string GetSystemDatabaseName(ProviderType providerType)
        {
            switch (providerType)
            {
                case ProviderType.SqlServer:
                    return "master";
                case ProviderType.Oracle:
                    return "system";
                case ProviderType.PostgreSql:
                    return "postgres";
                default:
                    throw new ArgumentOutOfRangeException("providerType");
            }
        }

        /// <summary>
        /// Oracle and PostgreSql both return 30, and the Oracle values here match OracleConstants;
        /// SQL Server returns 120.
        /// </summary>
        public static int GetMaxDatabaseObjectNameLength(ProviderType providerType)
        {
            switch (providerType)
            {
                case ProviderType.SqlServer:
                    return 120;
                case ProviderType.Oracle:
                    return 30;
                case ProviderType.PostgreSql:
                    return 30;
                default:
                    throw new ArgumentOutOfRangeException("providerType");
            }
        }

        /// <summary>
        /// These are compile-time constants, so their values are copied into calling code when it
        /// is built; changing one needs those callers rebuilt.
        /// </summary>
        public static class DefaultDatabaseName
        {
            public const string Repository = "BIFarmRepository";
            public const string Modeling = "BIFarmModel";
            public const string Configuration = "BIFarmConfig";
            public const string Log = "BIFarmLog";
            public const string NonSoaRepository = "BIRepository";
        }
    }
}
