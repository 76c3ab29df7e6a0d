/*
 * Holds the fixed keys, names and event id shared by the Yelp web part, its feature receiver and
 * its editor. Most members return literal strings that act as property-bag keys or resource names.
 * APIAccessCode is the exception: on every read it resolves a value for the current user from the
 * SharePoint context, so it only works inside a request that has an SPContext and a signed-in
 * user.
 */
namespace Dorveren.WebParts.Yelp
{
    using Dorveren.CompanyOn.Core;
    using Microsoft.SharePoint;

    public static class Constants
    {
        /// <summary>
        /// Gets the Yelp Logging Event Id
        /// </summary>
        public static int YelpLoggingEventId
        {
            get
            {
                // Passed as the event id to Logger calls across the web part and feature receiver,
                // so Yelp entries share one id.
                return 1010;
            }
        }

        /// <summary>
        /// Gets the ResourceName
        /// </summary>
        public static string ResourceName
        {
            get
            {
                // Used both as the resource file name in "$Resources:Dorveren.Yelp,..." strings
                // and as the resource argument of error controls.
                return "Dorveren.Yelp";
            }
        }

        /// <summary>
        /// Gets the API Access Code
        /// </summary>
        public static string APIAccessCode
        {
            get
            {
                string accessCode = string.Empty;
                // Reads the Yelp_AppId user-profile property of the current user from the site's
                // root web first, so a per-user value takes precedence over the site-wide setting.
                accessCode = Utilities.GetUserProfileProperty(SPContext.Current.Site.RootWeb, SPContext.Current.Web.CurrentUser.ID, UserProfileYelpAppIdFieldName);
                // Equals is called on the result, so the fallback runs only when the profile
                // lookup returns an empty string; a null result would throw here instead.
                if (accessCode.Equals(string.Empty))
                {
                    accessCode = Utilities.GetPropertyRecursive("Dorveren_WebParts_Yelp_AppId");
                }

                return accessCode;
            }
        }

        /// <summary>
        /// Gets the Yelp infrastructure key
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_Yelp_Enabled
        {
            get
            {
                return "Dorveren_Infrastructure_WebPart_Yelp_Enabled";
            }
        }

        /// <summary>
        /// Gets the Internet infrastructure key
        /// </summary>
        public static string Dorveren_Infrastructure_Internet_Connectivity_Enabled
        {
            get
            {
                return "Dorveren_Infrastructure_Internet_Connectivity_Enabled";
            }
        }

        /// <summary>
        /// Gets the  field name as 'Yelp_AppId'  for the UserInfoList in RootWebSite
        /// </summary>
        public static string UserProfileYelpAppIdFieldName
        {
            get
            {
                return "Yelp_AppId";
            }
        }

        /// <summary>
        /// Min SearchDisplay counts allowed in the configuration
        /// </summary>
        public static string Dorveren_WebParts_Yelp_MinConfiguredResults
        {
            get
            {
                return "Dorveren_WebParts_Yelp_MinConfiguredResults";
            }
        }

        /// <summary>
        /// Default SearchDisplay counts allowed in the configuration
        /// </summary>
        public static string Dorveren_WebParts_Yelp_DefaultConfiguredResults
        {
            get
            {
                return "Dorveren_WebParts_Yelp_DefaultConfiguredResults";
            }
        }

        /// <summary>
        /// Max SearchDisplay counts allowed in the configuration
        /// </summary>
        public static string Dorveren_WebParts_Yelp_MaxConfiguredResults
        {
            get
            {
                return "Dorveren_WebParts_Yelp_MaxConfiguredResults";
            }
        }
    }
}
