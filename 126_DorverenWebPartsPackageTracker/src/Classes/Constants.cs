/*
 * Central settings for the tracking web part. Each of the three credential getters reads a field
 * from the current user's profile on the site's root web and falls back to a shared setting looked
 * up by key when that field is empty. The service URL reads only the shared setting and has a
 * built-in default. The profile field names at the end are the same ones the feature receiver
 * creates. GetPropertyValue is a separate farm-level lookup that runs with elevated rights.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.WebParts.PackageTracker.Classes
{
    public static class Constants
    {
        #region Constants
        /// <summary>
        /// Event id the handler passes to the logger when a fetch from the tracking service fails.
        /// </summary>
        public static Int32 PackageTrackerLoggingEventId { get { return 1005; } }
        #endregion

        #region Resource
        //Resource Name (External)
        public static string ResourceName { get { return "Dorveren.PackageTracker"; } }
        #endregion

        #region UPS Properties
        //UPS User Id
        public static string UPSUserId
        {
            get
            {
                string strUserId = string.Empty;
                // Requires a SharePoint request context with a signed-in user, because it reads
                // the root web and current user from SPContext.Current; every access queries again
                // and nothing is cached.
                strUserId = Dorveren.CompanyOn.Core.Utilities.GetUserProfileProperty(SPContext.Current.Site.RootWeb, SPContext.Current.Web.CurrentUser.ID, UserProfilePackageTrackerUserIdFieldName);
                // Only an empty profile value triggers the fallback, and each getter decides
                // independently, so a user's personal values and the shared values can be mixed.
                if (strUserId.Equals(string.Empty))
                {
                    // This key name matches the web-application setting that the feature receiver
                    // creates with an empty value.
                    strUserId = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebParts_PackageTracker_UPSUserId");
                }
                return strUserId;
            }
        }
        //UPS Password
        public static string UPSPassword
        {
            get
            {
                string strPassword = string.Empty;
                strPassword = Dorveren.CompanyOn.Core.Utilities.GetUserProfileProperty(SPContext.Current.Site.RootWeb, SPContext.Current.Web.CurrentUser.ID, UserProfilePackageTrackerPasswordFieldName);
                if (strPassword.Equals(string.Empty))
                {
                    strPassword = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebParts_PackageTracker_UPSPassword");
                }
                return strPassword;
            }
        }
        //UPS Access License Number
        public static string UPSAccessLicenseNumber
        {
            get
            {
                string strLicenseNo = string.Empty;
                strLicenseNo = Dorveren.CompanyOn.Core.Utilities.GetUserProfileProperty(SPContext.Current.Site.RootWeb, SPContext.Current.Web.CurrentUser.ID, UserProfilePackageTrackerAccessCodeFieldName);
                if (strLicenseNo.Equals(string.Empty))
                {
                    strLicenseNo = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebParts_PackageTracker_UPSAccessLicenseNumber");
                }
                return strLicenseNo;
            }
        }
        //UPS Tracking online URL
        public static string UPSTrackingServiceUrl { get { string url = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebParts_PackageTracker_UPSTrackingServiceUrl"); return url.Length > 0 ? url : "https://www.ups.com/ups.app/xml/Track"; } }
        #endregion

        #region Infrastructure Web Part Feature Keys
        //'is enabled' key
        public static string Dorveren_Infrastructure_WebPart_PackageTracker_Enabled { get { return "Dorveren_Infrastructure_WebPart_PackageTracker_Enabled"; } }
        //'Internet Connectivity enabled' key
        public static string Dorveren_Infrastructure_Internet_Connectivity_Enabled { get { return "Dorveren_Infrastructure_Internet_Connectivity_Enabled"; } }
        #endregion

        #region Get Property Value
        /// <summary>
        /// Reads a farm property by key with elevated rights and returns an empty string when the
        /// key is absent or any exception occurs.
        /// </summary>
        public static string GetPropertyValue(string key)
        {
            string strPropertyValue = string.Empty;
            try
            {
                // The lambda assigns the outer strPropertyValue, which is how the value gets out
                // of the elevated call.
                var codeToRunElevated = new SPSecurity.CodeToRunElevated(() =>
                {
                    if (SPFarm.Local.Properties.ContainsKey(key))
                    {
                        // A stored null would make ToString throw; the catch below turns that into
                        // an empty result.
                        strPropertyValue = SPFarm.Local.Properties[key].ToString();
                    }
                });

                // RunWithElevatedPrivileges runs the delegate synchronously, so the value is set
                // before the return.
                SPSecurity.RunWithElevatedPrivileges(codeToRunElevated);

            }
            catch (Exception)
            {
                strPropertyValue = string.Empty;
            }
            return strPropertyValue;
        }
        #endregion

        #region Profile UserInfoList User Field Constants
        /// <summary>
        /// The feature receiver creates fields under these names on the root web, and the
        /// credential getters read them back; changing a value orphans fields already created under
        /// the old name.
        /// </summary>
        public static string UserProfilePackageTrackerUserIdFieldName { get { return "PackageTracker_UPSUserId"; } }
        public static string UserProfilePackageTrackerPasswordFieldName { get { return "PackageTracker_UPSPassword"; } }
        public static string UserProfilePackageTrackerAccessCodeFieldName { get { return "PackageTracker_UPSAccessCode"; } }
        #endregion
    }
}
