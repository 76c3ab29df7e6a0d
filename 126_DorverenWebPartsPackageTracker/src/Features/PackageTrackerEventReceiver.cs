/*
 * Prepares a site collection when this feature is activated. It registers two infrastructure
 * flags, creates three empty web-application-level settings for shared UPS credentials, then adds
 * three per-user fields on the root web for personal credentials. The per-user field names come
 * from Constants, and the shared setting names match the keys that Constants falls back to when a
 * user's field is empty, so renaming either side breaks that lookup. Each step has its own
 * try/catch, so a failure is logged and the remaining steps still run.
 */
using System;
using System.Web.UI.WebControls;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using System.Runtime.InteropServices;
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.PackageTracker.Classes;
using Microsoft.SharePoint.Administration;
using Constants = Dorveren.WebParts.PackageTracker.Classes.Constants;

namespace Dorveren.WebParts.PackageTracker.Features
{
    [Guid("26cb03ea-16e4-4369-a8f0-5d79d7ed4936")]
    public class PackageTrackerEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Runs on every activation, including reactivation, so the Add helpers are called again
        /// each time; nothing here checks whether a key or field already exists.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Feature.Parent is cast with as, so activation at any other scope yields null; the
            // site.RootWeb calls below then throw, and their catch blocks log the failure.
            SPSite site = properties.Feature.Parent as SPSite;
            //Global only
            #region Global Properties
            //Add infrastructure internet connectivity key
            try
            {
                // AddInfrastructureProperty takes only the key. A false return is traced to the
                // developer log at medium severity, while an exception goes to the operations log
                // at error severity; neither stops activation.
                bool blnInfrastructureProperty = Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled);
                if (!blnInfrastructureProperty)
                    Logger.TraceToDeveloper("Error occured while adding '" + Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled + "' infrastructure key", 0, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            catch (Exception ex)
            {
                // The exception is logged with event id 0 and swallowed, so the next key is still
                // attempted.
                Logger.LogToOperations(ex, "Error adding '" + Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled + "' infrastructure key", 0, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            //Add infrastructure web part key
            try
            {
                // Same pattern for the flag tied to this web part.
                bool blnInfrastructureProperty = Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_PackageTracker_Enabled);
                if (!blnInfrastructureProperty)
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Twitter_Enabled' infrastructure key", 0, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_Twitter_Enabled' infrastructure key", 0, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // UPS web part API User Id
            try
            {
                // Created with an empty value at web-application level, under the key name that
                // Constants.UPSUserId falls back to when a user's profile field is empty.
                Utilities.AddProperty(SharepointPropertyLevel.webApp, site, "Dorveren_WebParts_PackageTracker_UPSUserId", string.Empty);
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, @"Error adding 'Dorveren_WebParts_PackageTracker_UPSUserId' key", 0, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // UPS web part API Password
            try
            {
                // Same for the fallback password key read by Constants.UPSPassword.
                Utilities.AddProperty(SharepointPropertyLevel.webApp, site, "Dorveren_WebParts_PackageTracker_UPSPassword", string.Empty);
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, @"Error adding 'Dorveren_WebParts_PackageTracker_UPSPassword' key", 0, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // UPS web part API Access License Number
            try
            {
                // Same for the fallback key read by Constants.UPSAccessLicenseNumber.
                Utilities.AddProperty(SharepointPropertyLevel.webApp, site, "Dorveren_WebParts_PackageTracker_UPSAccessLicenseNumber", string.Empty);
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, @"Error adding 'Dorveren_WebParts_PackageTracker_UPSAccessLicenseNumber' key", 0, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            #endregion
            #region User Profile Properties
            //Add a site collection level User Profile field to the UserInfoList to store this user's UPS Service UserId
            try
            {
                // The arguments are the field name, resource expressions for the display name and
                // description, the resource file name, and a plain-text title; each expression's
                // file part matches Constants.ResourceName. The field goes on the root web, which
                // is where the credential getters read a user's values.
                Utilities.AddUserProfileProperty(site.RootWeb, Constants.UserProfilePackageTrackerUserIdFieldName, "$Resources:Dorveren.PackageTracker,WebParts_PackageTracker_UserId", "$Resources:Dorveren.PackageTracker,WebParts_PackageTracker_UserId_Description", Constants.ResourceName, "UPS Service API User Id");
            }
            catch (Exception ex)
            {
                // A failure here leaves only this field missing; the password and access code
                // fields are still attempted.
                Logger.LogToOperations(ex, "Exception while adding a field for called - " + Constants.UserProfilePackageTrackerUserIdFieldName + " - to the UserInfoList. ", 0, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            //Add a site collection level User Profile field to the UserInfoList to store this user's UPS Service Password
            try
            {
                // The field name must equal Constants.UserProfilePackageTrackerPasswordFieldName,
                // which this call uses directly, for UPSPassword to find the value.
                Utilities.AddUserProfileProperty(site.RootWeb, Constants.UserProfilePackageTrackerPasswordFieldName, "$Resources:Dorveren.PackageTracker,WebParts_PackageTracker_Password", "$Resources:Dorveren.PackageTracker,WebParts_PackageTracker_Password_Description", Constants.ResourceName, "UPS Service API Password");
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while adding a field for called - " + Constants.UserProfilePackageTrackerPasswordFieldName + " - to the UserInfoList. ", 0, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            //Add a site collection level User Profile field to the UserInfoList to store this user's UPS Service AccessCode
            try
            {
                // The access code field is read back by Constants.UPSAccessLicenseNumber.
                Utilities.AddUserProfileProperty(site.RootWeb, Constants.UserProfilePackageTrackerAccessCodeFieldName, "$Resources:Dorveren.PackageTracker,WebParts_PackageTracker_AccessCode", "$Resources:Dorveren.PackageTracker,WebParts_PackageTracker_AccessCode_Description", Constants.ResourceName, "UPS Service API Access Code");
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while adding a field for called - " + Constants.UserProfilePackageTrackerAccessCodeFieldName + " - to the UserInfoList. ", 0, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            #endregion
        }
    }
}
