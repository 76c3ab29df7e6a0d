/*
 * Feature receiver that prepares the settings the web part depends on when the feature is
 * activated. It registers the two infrastructure switch keys, an empty farm-level app id property
 * and a user profile field for a per-user app id. Each step has its own try block, so a failure is
 * logged and the remaining steps still run. Constants here means the web part's Classes.Constants,
 * through the using alias, while the logging category comes from the core library's Constants.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using Constants = Dorveren.WebParts.Wolfram.Classes.Constants;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.Wolfram
{
    [Guid("11a62261-8763-4a38-bdda-1fc609f0c354")]
    public class WolframEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Feature Activated event
        /// </summary>
        /// <param name="properties">SPFeatureReceiverProperties</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Parent is cast to SPSite, so the feature must be site scoped. Otherwise site is
            // null, and the two later steps that use it fail into their catch blocks.
            SPSite site = properties.Feature.Parent as SPSite;    //get the site on which the feature is getting activated

            try
            {
                // A false return counts as a failure and is traced, even though no exception was
                // raised.
                bool settingsExists_InternetConnectivity = Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled);

                if (!settingsExists_InternetConnectivity)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            try
            {
                // Same pattern for the switch that WolframWebPart.CreateChildControls checks
                // before it loads the user control.
                bool settingsExists_WolframAlpha = Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_Wolfram_Enabled);

                if (!settingsExists_WolframAlpha)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Wolfram_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_Wolfram_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }


            try
            {
                // The empty default means WolframUserControl sends renderWebPart as false until an
                // administrator sets a value. Constants.WolframAlphaAppId reads this key as its
                // fallback.
                Utilities.AddProperty(SharepointPropertyLevel.Farm, site, "Dorveren_WebPart_WolframAlpha_AppId", "");
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_WebPart_WolframAlpha_AppId' key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                // Creates the per-user app id field with resource keys for its title and
                // description. The name must match UserProfileWolframAlphaAppIdFieldName so that
                // the profile lookup finds the field.
                Utilities.AddUserProfileProperty(site.RootWeb, Constants.UserProfileWolframAlphaAppIdFieldName, "$Resources:Dorveren.Wolfram,Dorveren_WebParts_WolframAlpha_AppId", "$Resources:Dorveren.Wolfram,Dorveren_WebParts_WolframAlpha_AppId_Description", Constants.ResourceName, "Wolfram|Alpha App Id");
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while adding a field for called - " + Constants.UserProfileWolframAlphaAppIdFieldName + " - to the UserInfoList. ", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

    }
}
