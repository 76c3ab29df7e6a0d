/*
 * Shared string keys: a tenant ID key and the command-line switch names read with
 * Utilities.GetAppSettingValue.
 */
namespace DraleDex.DrillbackMigrationTool
{
    public class Constants
    {
        public const string TenantId = "TENANTID";

        public const string LogFile = "-logfile";
        public const string Server = "-server";
        public const string Database = "-database";
    }
}
