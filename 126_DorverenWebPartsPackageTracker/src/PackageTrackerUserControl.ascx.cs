/*
 * Builds the client-side startup setup for the package tracker. On each load it gathers the web's
 * locale name, the UI language ID, the client ID of the hosting web part, a render flag based on
 * whether all three carrier credentials are set, and a table of localized display strings. It
 * serializes these to JSON and registers a script that passes the object and the tracker's
 * JavaScript type to a client registration function. The script include and stylesheet are
 * registered first in the same pass. The startup script is tied to the update panel, so it is also
 * emitted when that panel updates in a partial postback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Dorveren.WebParts.PackageTracker.Classes;
using Constants = Dorveren.WebParts.PackageTracker.Classes.Constants;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Xml.Serialization;
using System.Web;

namespace Dorveren.WebParts.PackageTracker
{
    /// <summary>
    /// Package Tracker user control
    /// </summary>
    public class PackageTrackerUserControl : UserControl
    {
        /// <summary>
        /// Declared to match the update panel in the control's markup, which ASP.NET binds by ID.
        /// Page_Load registers the startup script against it and reads its type, so it must be
        /// populated before Page_Load runs.
        /// </summary>
        protected UpdatePanel upsTrackerUpdatePanel;

        #region PageLoad Method
        /// <summary>
        /// Page Load Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The three carrier credentials are read only to decide renderWebPart below; none of
            // them is placed in the object sent to the browser.
            String userID = Constants.UPSUserId;
            String password = Constants.UPSPassword;
            String accessLicense = Constants.UPSAccessLicenseNumber;
            String languageId;
            // The culture name comes from the SharePoint web's regional locale ID (an LCID of 1033
            // gives "en-US"), while langID below comes from the thread's UI culture, so the two
            // values can differ.
            var cultureinfo = new CultureInfo((int)SPContext.Current.RegionalSettings.LocaleId);
            // theObject becomes the top-level JSON object; resourceMap is nested inside it under
            // "resourceinfo".
            Dictionary<string, object> theObject = new Dictionary<string, object>();
            Dictionary<string, object> resourceMap = new Dictionary<string, object>();
            var culture = Thread.CurrentThread.CurrentUICulture.LCID;
            languageId = culture.ToString();
            // The include is registered under a fixed key, so when several tracker instances share
            // a page ASP.NET emits it once. The query string appends the assembly object's hash
            // code to the URL.
            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-packagetracker", "/_layouts/Dorveren.WebParts/PackageTracker/js/dorveren-packagetracker.js?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());
            // The stylesheet URL goes through the same AppendResourceUniqueKey helper that the web
            // part uses for its icon URLs.
            CssRegistration.Register(Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.WebParts/PackageTracker/css/Dorveren-PackageTracker.css"));
            theObject.Add("culture", cultureinfo.Name);
            // Parent is the web part that loads this control in CreateChildControls, so its client
            // ID identifies this instance to the script and also keys the startup script below.
            theObject.Add("webPartId", Parent.ClientID);
            // The LCID is sent as decimal text, so 1031 becomes "1031".
            theObject.Add("langID", languageId);

            // Only exact empty strings count as missing, and Equals is called on each value, so
            // each must be non-null when this runs. Any one empty value turns rendering off.
            if (userID.Equals(String.Empty) || password.Equals(String.Empty) || accessLicense.Equals(String.Empty))
            {
                // The flag is the string "false" or "true", not a JSON boolean, so the client
                // receives a quoted value.
                theObject.Add("renderWebPart", "false");
            }
            else
            {
                theObject.Add("renderWebPart", "true");
            }
            // Each entry maps a resource key to its localized text, with the last argument as the
            // English default. The key strings, including those spelled PackageTacker, become JSON
            // property names unchanged. Dictionary.Add throws on a repeated key, so each key must
            // stay unique even where defaults repeat, as with Track and Clear.
            resourceMap.Add("WebParts_PackageTracker_lblCarrierName", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_lblCarrierName", Constants.ResourceName, "Carrier"));
            resourceMap.Add("WebParts_PackageTracker_lblTrackingNumber", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_lblTrackingNumber", Constants.ResourceName, "Tracking Number"));
            resourceMap.Add("WebParts_PackageTracker_btnClear", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_btnClear", Constants.ResourceName, "Clear"));
            resourceMap.Add("WebParts_PackageTracker_btnTrack", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_btnTrack", Constants.ResourceName, "Track"));           
            resourceMap.Add("WebParts_PackageTracker_InvalidUPSTrackingNumber", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_InvalidUPSTrackingNumber", Constants.ResourceName, "Invalid UPS Tracking Number"));
            resourceMap.Add("WebParts_PackageTracker_lblStatusLabel", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_lblStatusLabel", Constants.ResourceName, "Status"));

            resourceMap.Add("WebParts_PackageTracker_lblPickupDateLabel", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_lblPickupDateLabel", Constants.ResourceName, "Pickup Date"));
            resourceMap.Add("WebParts_PackageTracker_lblDeliveryDateLabel", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_lblDeliveryDateLabel", Constants.ResourceName, "Scheduled Delivery Date"));
            resourceMap.Add("WebParts_PackageTacker_lblAddressTab", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTacker_lblAddressTab", Constants.ResourceName, "Address"));
            resourceMap.Add("WebParts_PackageTacker_lblShipFromLabel", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTacker_lblShipFromLabel", Constants.ResourceName, "Ship From"));
            resourceMap.Add("WebParts_PackageTacker_lblShipToLabel", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTacker_lblShipToLabel", Constants.ResourceName, "Ship To"));

            resourceMap.Add("WebParts_PackageTacker_lblDetailsTab", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTacker_lblDetailsTab", Constants.ResourceName, "Details"));
            resourceMap.Add("WebParts_PackageTacker_lblTypeLabel", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTacker_lblTypeLabel", Constants.ResourceName, "Type"));
            resourceMap.Add("WebParts_PackageTacker_lblWeightLabel", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTacker_lblWeightLabel", Constants.ResourceName, "Weight"));

            resourceMap.Add("WebParts_PackageTacker_lblProgressTab", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTacker_lblProgressTab", Constants.ResourceName, "Progress"));
            resourceMap.Add("WebParts_PackageTracker_LinkLabel", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_LinkLabel", Constants.ResourceName, "View on UPS Web Site"));

            resourceMap.Add("WebParts_PackageTracker_hdrAddress", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_hdrAddress", Constants.ResourceName, "Address"));
            resourceMap.Add("WebParts_PackageTracker_hdrStatus", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_hdrStatus", Constants.ResourceName, "Status"));
            resourceMap.Add("WebParts_PackageTracker_hdrDateTime", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_hdrDateTime", Constants.ResourceName, "Date/Time"));
            resourceMap.Add("WebParts_PackageTracker_NotAvailable", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_NotAvailable", Constants.ResourceName, "-Not Available-"));
            resourceMap.Add("WebParts_PackageTracker_LBS", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_LBS", Constants.ResourceName, "LBS"));
            resourceMap.Add("WebParts_PackageTracker_KGS", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_KGS", Constants.ResourceName, "KGS"));
            // Status code and status type keys end in short suffixes such as FS or I, each paired
            // with its default label; for example, StatusType_D defaults to Delivered.
            resourceMap.Add("WebParts_PackageTracker_StatusCode_FS", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusCode_FS", Constants.ResourceName, "Delivered"));
            resourceMap.Add("WebParts_PackageTracker_StatusCode_DS", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusCode_DS", Constants.ResourceName, "Out For Delivery"));
            resourceMap.Add("WebParts_PackageTracker_StatusCode_AR", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusCode_AR", Constants.ResourceName, "Arrival Scan"));
            resourceMap.Add("WebParts_PackageTracker_StatusCode_DP", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusCode_DP", Constants.ResourceName, "Departure Scan"));
            resourceMap.Add("WebParts_PackageTracker_StatusCode_UL", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusCode_UL", Constants.ResourceName, "Unload Scan"));
            resourceMap.Add("WebParts_PackageTracker_StatusCode_OR", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusCode_OR", Constants.ResourceName, "Origin Scan"));
            resourceMap.Add("WebParts_PackageTracker_StatusCode_MP", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusCode_MP", Constants.ResourceName, "Billing Information Received"));
            resourceMap.Add("WebParts_PackageTracker_StatusType_I", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusType_I", Constants.ResourceName, "In Transit"));
            resourceMap.Add("WebParts_PackageTracker_StatusType_D", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusType_D", Constants.ResourceName, "Delivered"));
            resourceMap.Add("WebParts_PackageTracker_StatusType_X", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusType_X", Constants.ResourceName, "Exception"));
            resourceMap.Add("WebParts_PackageTracker_StatusType_P", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusType_P", Constants.ResourceName, "Pickup"));
            resourceMap.Add("WebParts_PackageTracker_StatusType_M", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_StatusType_M", Constants.ResourceName, "Manifest Pickup"));
            resourceMap.Add("WebParts_PackageTracker_RequestTimeOut", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_RequestTimeOut", Constants.ResourceName, "Request TimeOut"));
            resourceMap.Add("WebParts_PackageTracker_Button_Track", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_Button_Track", Constants.ResourceName, "Track"));
            resourceMap.Add("WebParts_PackageTracker_Button_Clear", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_Button_Clear", Constants.ResourceName, "Clear"));
            resourceMap.Add("WebParts_PackageTracker_link_hover_button", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_link_hover_button", Constants.ResourceName, "Copy To Clipboard"));
            resourceMap.Add("WebParts_PackageTracker_disabled_hover_button", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_disabled_hover_button", Constants.ResourceName, "Copy To Clipboard"));
            resourceMap.Add("WebParts_PackageTracker_NoConfig", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_PackageTracker_NoConfig", Constants.ResourceName, "The Package Tracker Web part has not been properly configured. It can be used only after an activation keys are provided by the site administrator. Inform your administrator of this message."));

            // These two strings are looked up in a different resource file name than
            // Constants.ResourceName, and the map key SocialSahre is kept as written.
            resourceMap.Add("SocialSahre", Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", "Dorveren.CompanyOn", "Share"));
            resourceMap.Add("SocialMessage", Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", "Dorveren.CompanyOn", "Message"));
            theObject.Add("resourceinfo", resourceMap);
            var javaScriptSerializer = new JavaScriptSerializer();
            // JavaScriptSerializer writes the dictionaries as nested JSON objects, such as
            // {"culture":"en-US","webPartId":"…","langID":"1033","renderWebPart":"true","resourceinfo":{…}},
            // escaping the localized strings.
            var serializedObject = javaScriptSerializer.Serialize(theObject);
            var log = new StringBuilder();
            // The finished text reads registerWebPart(<json>,
            // dorveren.companyon.packagetracker.PackageTracker); so both names must exist on the
            // client when the startup script runs.
            log.Append("dorveren.companyon.registerWebPart(");
            log.Append(serializedObject);
            log.Append(", dorveren.companyon.packagetracker.PackageTracker);");
            // The key includes Parent.ClientID, so two trackers on one page with IDs wp1 and wp2
            // register separate scripts "PackageTrackerwp1" and "PackageTrackerwp2" instead of the
            // second being dropped. The final true makes ASP.NET wrap the text in script tags.
            ScriptManager.RegisterStartupScript(upsTrackerUpdatePanel, upsTrackerUpdatePanel.GetType(), "PackageTracker" + Parent.ClientID, log.ToString(), true);
        }
        #endregion
    }
}
