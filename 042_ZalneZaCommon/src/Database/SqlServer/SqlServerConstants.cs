/*
 * Fixed SQL Server values: the system login and database names, and a 120-character limit on
 * object names.
 */
using System.Data.Common;

namespace ZalneZa.Common.Database.SqlServer
{
    public static class SqlServerConstants
    {
        public const string SystemUserName = "sa";
        public const string SystemDatabaseName = "master";
        public const int MaxDatabaseObjectNameLength = 120;
    }
}
