using Microsoft.SharePoint.Administration;

namespace Dorveren.WebParts.ContentAssistant.Classes.Core
{
    /// <summary>
    /// Defines the event logging ids for the Content Assistant application.
    /// </summary>
    public enum ContentAssistantLoggingEvents : int
    {
        /// <summary>
        /// Event id for content assistant feature receiver issues for Site collection scope.
        /// </summary>
        ContentAssistantSiteCollectionFeatureReceiverIssue,

        /// <summary>
        /// Event id for content assistant feature receiver issues for web scope.
        /// </summary>
        ContentAssistantWebFeatureReceiverIssue,
    }
}
