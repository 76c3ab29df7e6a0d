/*
 * Supplies the fixed keys, logging names and resource name that the web part shares, and builds
 * the Wolfram|Alpha query URL template and app id from SharePoint settings. WolframAlphaAppId and
 * WolframAlphaServiceUrl read settings during the current request. WolframAlphaAppId also
 * dereferences SPContext.Current, so it only works inside a SharePoint request. The app id prefers
 * the current user's profile property and falls back to the shared property. GetPropertyValue
 * reads the local farm's property bag directly under elevated privileges.
 */
using System;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;

namespace Dorveren.WebParts.Wolfram.Classes
{
    public static class Constants
    {

        /// <summary>
        /// Event id that the web part passes to the logger when it traces its own failures.
        /// </summary>
        public static int WolframEventId
        {
            get
            {
                return 3002;
            }
        }

        public static string ResourceName
        {
            get
            {
                return "Dorveren.Wolfram";
            }
        }

        public static string WolframResourceFile
        {
            get
            {
                return "Dorveren.Wolfram";
            }
        }

        public static string DorverenCompanyOnLoggingArea
        {
            get
            {
                return "Dorveren";
            }
        }

        public static string DorverenCompanyOnLoggingCategory
        {
            get
            {
                return "Dorveren10 Workspace";
            }
        }

        [Obsolete]
        public static string DorverenCompanyOnDeprecatedLoggingCategory
        {
            get
            {
                return "Dorveren Companion";
            }
        }

        public static string DorverenCompanyOnLoggingAreaCategory
        {
            get
            {
                // Yields the area and the category joined by a slash, as in area/category.
                return "Dorveren" + "/" + "Dorveren10 Workspace";
            }
        }

        /// <summary>
        /// The property name and its value are the same string. It is registered at feature
        /// activation and checked before the web part loads its user control.
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_Wolfram_Enabled
        {
            get
            {
                return "Dorveren_Infrastructure_WebPart_Wolfram_Enabled";
            }
        }

        public static string Dorveren_Infrastructure_Internet_Connectivity_Enabled
        {
            get
            {
                return "Dorveren_Infrastructure_Internet_Connectivity_Enabled";
            }
        }

        public static string WolframAlphaAppId
        {
            get
            {
                string appId = string.Empty;
                // The user profile property is read first, so a per-user app id takes precedence
                // over the shared one. If SPContext.Current is null, this line throws a
                // NullReferenceException.
                appId = Dorveren.CompanyOn.Core.Utilities.GetUserProfileProperty(SPContext.Current.Site.RootWeb, SPContext.Current.Web.CurrentUser.ID, UserProfileWolframAlphaAppIdFieldName);

                if (appId.Equals(string.Empty))
                {
                    // An empty user value falls back to the shared property, which feature
                    // activation creates with an empty value.
                    appId = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebPart_WolframAlpha_AppId");
                }
                return appId;
            }
        }

        public static string WolframAlphaServiceUrl
        {
            get
            {
                // The property points the service at another address (a local replacement of Wolfram|Alpha).
                string url = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebPart_WolframAlpha_ServiceUrl");
                // WolframHandler.FetchData fills the five placeholders in this order: width,
                // maxwidth, plotwidth, escaped input and app id. An empty property keeps the
                // built-in endpoint.
                return (url.Length > 0 ? url : @"http://api.wolframalpha.com/v2/query") + "?format=image,plaintext&width={0}&maxwidth={1}&plotwidth={2}&input={3}&appid={4}";
            }
        }

        public static string GetPropertyValue(string key)
        {
            string strPropertyValue = string.Empty;
            try
            {
                // Elevation lets a caller without farm rights read the farm property bag. The
                // delegate writes its result into the captured strPropertyValue.
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    if (SPFarm.Local.Properties.ContainsKey(key))
                    {
                        strPropertyValue = SPFarm.Local.Properties[key].ToString();
                    }
                });
            }
            catch (Exception)
            {
                // Any failure, including missing rights, yields an empty string instead of an
                // exception.
                strPropertyValue = string.Empty;
            }

            return strPropertyValue;
        }

        /// <summary>
        /// This field name is shared by the app id lookup above and by the profile field that
        /// WolframEventReceiver creates.
        /// </summary>
        public static string UserProfileWolframAlphaAppIdFieldName
        {
            get
            {
                return "WolframAlpha_AppId";
            }
        }
    }
}
