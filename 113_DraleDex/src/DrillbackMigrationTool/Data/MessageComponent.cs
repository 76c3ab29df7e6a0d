/*
 * Applies queued message updates one row at a time for a tenant: UpdateSocialDrillbackLink writes
 * each DrillBackJson into DrillBackLink, and UpdateSocialMessageText writes each MessageText into
 * MsgText, both through MessageRepository. A failure on one message is logged with its MsgId and
 * the loop moves on, so one bad row does not stop the rest. At the end, the number of calls that
 * returned without an exception is written to the log and the console.
 */
using System;
using System.Collections.Generic;
using DraleDex.DrillbackMigrationTool.Models;

namespace DraleDex.DrillbackMigrationTool.Data
{
    public class MessageComponent
    {
        public void UpdateSocialDrillbackLink(TenantInfo tenantInfo, List<UpdateMessageModel> updateMsgModelList)
        {
            int successCount = 0;
            foreach(UpdateMessageModel msg in updateMsgModelList)
            {
                try
                {
                    // A new repository per message; each update opens and disposes its own
                    // connection.
                    MessageRepository msgRepository = new MessageRepository();
                    msgRepository.UpdateDrillBackLinkColumn(tenantInfo, msg.MsgId, msg.DrillBackJson);
                    successCount++;
                }
                catch (Exception ex)
                {
                    Utilities.LogText("Failed to update " + msg.MsgId + " MsgId. ERROR - " + ex.Message);
                }
            }
            Utilities.LogTextAndConsole("Successfully updated " + successCount + " rows");
        }

        public void UpdateSocialMessageText(TenantInfo tenantInfo, List<UpdateMessageModel> updateMsgModelList)
        {
            int successCount = 0;
            foreach (UpdateMessageModel msg in updateMsgModelList)
            {
                try
                {
                    MessageRepository msgRepository = new MessageRepository();
                    msgRepository.UpdateMsgTextColumn(tenantInfo, msg.MsgId, msg.MessageText);
                    successCount++;
                }
                catch (Exception ex)
                {
                    Utilities.LogText("Failed to update " + msg.MsgId + " MsgId. ERROR - " + ex.Message);
                }
            }
            Utilities.LogTextAndConsole("Successfully updated " + successCount + " rows");
        }
    }
}
