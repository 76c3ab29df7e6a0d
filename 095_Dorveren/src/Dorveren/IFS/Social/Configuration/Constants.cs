/*
 * Holds the lowercase IIS site name that CheckIfCollaborationEngineExists compares each lowercased
 * site name against.
 */
namespace Dorveren.IFS.Social.Configuration
{
    public class Constants
    {
        public const string CollaborationSiteName = "inforcollaboration";
    }
}
