/*
 * Loads every tenant record from the config database by joining TenantInfo with DBProvider on
 * ProviderId, so a tenant with no matching provider row is left out. Rows are read with a
 * forward-only reader and mapped by column position: eColumns lists the columns in the same order
 * as the SELECT, and PopulateObject uses each member's value as the ordinal. Each call opens its
 * own config connection, which also writes that connection string to the log.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using DraleDex.DrillbackMigrationTool.Models;

namespace DraleDex.DrillbackMigrationTool.Data
{
    public class TenantInfoRepository
    {
        /// <summary>
        /// Member order is the column order. Reordering the members or the SELECT list without
        /// changing the other maps values to the wrong properties or makes a cast throw.
        /// </summary>
        private enum eColumns
        {
	        TenantID, 
	        TenantName,
            ProviderId,
	        ConnectionString, 
	        ProviderName,
	        VersionNo,
	        DBVersionNo, 
            UserContentFolderPath, 
            LuceneIndexFolderPath
        }

        public List<TenantInfo> GetTenantInfoList()
        {
            List<TenantInfo> tenatInfoList = new List<TenantInfo>();

            // Columns must stay in eColumns order. ProviderId is qualified because both joined
            // tables have it.
            string sql = "select TenantID, TenantName, a.ProviderId, ConnectionString, ProviderName, VersionNo, DBVersionNo, UserContentFolderPath, LuceneIndexFolderPath from TenantInfo a, DBProvider b where a.ProviderId = b.ProviderId";

            using (SqlConnection con = SocialDB .GetConfigDBConnection())
            {
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            TenantInfo tenantinfo = new TenantInfo();
                            PopulateObject(tenantinfo, reader);
                            tenatInfoList.Add(tenantinfo);
                        }
                    }
                }
            }
            return tenatInfoList;
        }

        private void PopulateObject(TenantInfo tenantinfo, IDataReader reader)
        {
            int iPos = (int)eColumns.TenantID;
            // A NULL column is skipped, leaving the property at its default: null, or 0 for
            // ProviderId.
            if (!reader.IsDBNull(iPos))
            {
                tenantinfo.TenantID = (string)reader.GetValue(iPos);
            }

            iPos = (int)eColumns.TenantName;
            if (!reader.IsDBNull(iPos))
            {
                tenantinfo.TenantName = (string)reader.GetValue(iPos);
            }

            iPos = (int)eColumns.ProviderId;
            if (!reader.IsDBNull(iPos))
            {
                // ProviderId must be an SQL int, or the unboxing cast throws InvalidCastException.
                // The string casts likewise need character columns.
                tenantinfo.ProviderId = (int)reader.GetValue(iPos);
            }

            iPos = (int)eColumns.ConnectionString;
            if (!reader.IsDBNull(iPos))
            {
                tenantinfo.ConnectionString = (string)reader.GetValue(iPos);
            }

            iPos = (int)eColumns.ProviderName;
            if (!reader.IsDBNull(iPos))
            {
                tenantinfo.ProviderName = (string)reader.GetValue(iPos);
            }

            iPos = (int)eColumns.VersionNo;
            if (!reader.IsDBNull(iPos))
            {
                tenantinfo.VersionNo = (string)reader.GetValue(iPos);
            }

            iPos = (int)eColumns.DBVersionNo;
            if (!reader.IsDBNull(iPos))
            {
                tenantinfo.DBVersionNo = (string)reader.GetValue(iPos);
            }

            iPos = (int)eColumns.UserContentFolderPath;
            if (!reader.IsDBNull(iPos))
            {
                tenantinfo.UserContentFolderPath = (string)reader.GetValue(iPos);
            }

            iPos = (int)eColumns.LuceneIndexFolderPath;
            if (!reader.IsDBNull(iPos))
            {
                tenantinfo.LuceneIndexFolderPath = (string)reader.GetValue(iPos);
            }
        }
    }
}
