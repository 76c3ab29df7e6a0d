/*
 * Opens SQL Server connections. One goes to the config database, built from the -server and
 * -database settings with Windows integrated security. The other goes to a tenant, using that
 * tenant's stored connection string. Both return a connection that is already open and that the
 * caller owns and disposes, as the using blocks elsewhere do.
 */
using System;
using System.Data.SqlClient;

namespace DraleDex.DrillbackMigrationTool.Data
{
    public class SocialDB
    {
        public static SqlConnection GetConfigDBConnection()
        {
            string _server = Utilities.GetAppSettingValue(Constants.Server);
            string _database = Utilities.GetAppSettingValue(Constants.Database);
            
            string connString = "Server={0};Database={1};Trusted_Connection=True;";
            connString = string.Format(connString, _server, _database);

            Utilities.LogTextAndConsoleHeading("Social config database:");
            // The config connection string carries no password, so it is logged in full.
            Utilities.LogTextAndConsole(connString);

            return GetSqlConnection(connString);
        }

        public static SqlConnection GetTenantDatabase(string tenantDBConnectiomString)
        {
            // A null or empty tenant string is rejected before SqlConnection ever sees it.
            if (string.IsNullOrEmpty(tenantDBConnectiomString))
            {
                throw new Exception("The tenantDBConnectiomString is null or empty");
            }

            return GetSqlConnection(tenantDBConnectiomString);
        }

        private static SqlConnection GetSqlConnection(string connString)
        {
            SqlConnection conn = new SqlConnection(connString);

            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return conn;
        }
    }
}
