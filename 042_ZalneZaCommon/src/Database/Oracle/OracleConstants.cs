/*
 * Oracle system user, system database name and object name length limit, matching
 * DatabaseConstants.
 */
namespace ZalneZa.Common.Database.Oracle
{
    public class OracleConstants
    {
        public const string SystemUserName = "system";
        public const string SystemDatabaseName = "system";
        public const int MaxDatabaseObjectNameLength = 30;
    }
}
