/*
 * One Message row as read by SocialDrillback, with MsgText already whitespace-collapsed.
 */
namespace DraleDex.DrillbackMigrationTool.Models
{
    public class MessageModel
    {
        public long MsgId { get; set; }

        public string MsgText { get; set; }

        public string DrillBackLink { get; set; }

    }
}
