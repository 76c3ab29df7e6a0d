/*
 * Runs when the feature is activated on a site collection. It registers two infrastructure
 * switches that the web part later checks before rendering. It then seeds the minimum, default and
 * maximum result counts and adds the per-user Yelp_AppId field. Each step sits in its own
 * try/catch, so a failure is only logged and the remaining steps still run.
 */
namespace Dorveren.WebParts.Yelp.Features.Yelp
{
    using System;
    using System.Runtime.InteropServices;
    using Dorveren.CompanyOn.Core;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Security;
    using Constants = Dorveren.WebParts.Yelp.Constants;
    using Core = Dorveren.CompanyOn.Core;

    /// <summary>
    /// Feature Activation event handler for the Yelp.
    /// </summary>
    [Guid("34edfb17-f52b-4c65-8047-65b4d44c8545")]
    public class YelpEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// The activation handler.
        /// </summary>
        /// <param name="properties">The properties.</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // With 'as', a parent that is not an SPSite gives null. Every later site.RootWeb
            // access would then throw, and each of those exceptions is caught and logged by its
            // own block.
            SPSite site = properties.Feature.Parent as SPSite;
            try
            {
                // Internet connectivity and the Yelp switch are both registered here, because
                // OnPreRender requires both to be enabled before it shows the control.
                bool status = Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled);
                // A false return is only traced at Medium severity, while an exception goes to the
                // operations log at Error severity.
                if (!status)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                bool status = Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_Yelp_Enabled);
                if (!status)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Yelp_Enabled' infrastructure key", Constants.YelpLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_ContextViewer_Enabled' infrastructure key", Constants.YelpLoggingEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                // Seeds a minimum of "1", a default of "20" and a maximum of "20". The web part
                // falls back to the default whenever a user's saved result count is 0.
                Utilities.UpdateProperty(site, Constants.Dorveren_WebParts_Yelp_MinConfiguredResults, "1");
                // RootWeb.Update is called after each key, so a failure in a later block does not
                // undo the earlier writes.
                site.RootWeb.Update();
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_WebParts_Yelp_MinConfiguredResults' key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                Utilities.UpdateProperty(site, Constants.Dorveren_WebParts_Yelp_DefaultConfiguredResults, "20");
                site.RootWeb.Update();
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_WebParts_Yelp_DefaultConfiguredResults' key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                Utilities.UpdateProperty(site, Constants.Dorveren_WebParts_Yelp_MaxConfiguredResults, "20");
                site.RootWeb.Update();
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_WebParts_Yelp_MaxConfiguredResults' key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                // Adds the Yelp_AppId field that Constants.APIAccessCode reads per user. Its title
                // and description are resource references such as
                // "$Resources:Dorveren.Yelp,WebParts_Yelp_Service_AppId", which are resolved
                // against the Dorveren.Yelp resources.
                Utilities.AddUserProfileProperty(site.RootWeb, Constants.UserProfileYelpAppIdFieldName, "$Resources:" + Constants.ResourceName + ",WebParts_Yelp_Service_AppId", "$Resources:" + Constants.ResourceName + ",WebParts_Yelp_Service_AppId_Description", Constants.ResourceName, "Yelp API Access Code");
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while adding a field for called - " + Constants.UserProfileYelpAppIdFieldName + " - to the UserInfoList. ", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
