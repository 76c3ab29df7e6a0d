using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.WebParts.AppStudioContainer
{
    /// <summary>
    /// Enumerated list of logging events
    /// </summary>
    public enum AppStudioContainerLoggingEvents
    {
        /// <summary>
        /// AppStudioContainer Site collection feature receiver event id
        /// </summary>
        AppStudioContainerSiteCollectionFeatureReceiverEventId = 2000,

        /// <summary>
        /// AppStudioContainer Web feature receiver event id
        /// </summary>
        AppStudioContainerWebFeatureReceiverEventId = 2001,

        /// <summary>
        /// AppStudioContainer web part share paramters event id
        /// </summary>
        AppStudioContainerWebPartSettingsEventId = 2002
    }
}
