/*
 * One queued row update. The drillback pass uses the two-argument constructor, which leaves
 * MessageText null. The trim pass uses the three-argument one, and MessageComponent reads only the
 * field its method writes.
 */
namespace DraleDex.DrillbackMigrationTool.Models
{
    public class UpdateMessageModel
    {
        public long MsgId { get; set; }

        public string DrillBackJson { get; set; }

        public string MessageText { get; set; }

        public UpdateMessageModel(long msgId, string drillBackJson)
        {
            MsgId = msgId;
            DrillBackJson = drillBackJson;
        }

        public UpdateMessageModel(long msgId, string drillBackJson, string messageText)
        {
            MsgId = msgId;
            DrillBackJson = drillBackJson;
            MessageText = messageText;
        }
    }
}
