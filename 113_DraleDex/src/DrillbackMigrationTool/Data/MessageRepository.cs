/*
 * Runs single-row parameterized UPDATEs on a tenant's Message table, one for DrillBackLink and one
 * for MsgText, both keyed by MsgId. Each call opens a new connection through
 * SocialDB.GetTenantDatabase and disposes the command and the connection when done. An MsgId with
 * no matching row updates nothing and raises no error.
 */
using System.Data.SqlClient;
using DraleDex.DrillbackMigrationTool.Models;

namespace DraleDex.DrillbackMigrationTool.Data
{
    public class MessageRepository
    {
        public void UpdateDrillBackLinkColumn(TenantInfo tenantInfo, long msgId, string drillBackJson)
        {
            string sqlUpdateMessage = "update Message set DrillBackLink = @DrillBackLink where MsgId=@MsgId";
            using (SqlConnection con = SocialDB.GetTenantDatabase(tenantInfo.ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand(sqlUpdateMessage, con))
                {
                    cmd.Parameters.AddWithValue("@MsgId", msgId);
                    // AddWithValue infers the types from the values: bigint for the long id and
                    // nvarchar for the text. A null string would be sent as a missing parameter
                    // and make ExecuteNonQuery fail.
                    cmd.Parameters.AddWithValue("@DrillBackLink", drillBackJson);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void UpdateMsgTextColumn(TenantInfo tenantInfo, long msgId, string messageText)
        {
            string sqlUpdateMessage = "update Message set MsgText = @MsgText where MsgId=@MsgId";
            using (SqlConnection con = SocialDB.GetTenantDatabase(tenantInfo.ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand(sqlUpdateMessage, con))
                {
                    cmd.Parameters.AddWithValue("@MsgId", msgId);
                    cmd.Parameters.AddWithValue("@MsgText", messageText);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
