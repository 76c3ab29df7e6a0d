/*
 * Builds lists of image title and path pairs for three kinds of picture: logos, product icons and
 * small web part icons. Each Get method replaces the shared ImageCollection property with a new
 * list. It fills that list with fixed "/_layouts/Images/Dorveren.CompanyOn/..." entries (the logo
 * method has none) and then appends whatever Utilities.GetGraphicLibrary returns for its category
 * key: "logo", "icon" or "webpart". Any exception from that lookup is swallowed, so the fixed
 * entries are still returned. Because every call reassigns ImageCollection, the property holds
 * only the latest call's result, and the returned list is that same object. ImageInformation is
 * the plain pair carried in these lists.
 */
using System;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Microsoft.SharePoint;
using System.Xml.XPath;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.CompanyOn.Core
{
    public class CompanyOnImageUtilities
    {
        /// <summary>
        /// Public and settable, but every Get method overwrites it on entry, so a value assigned
        /// from outside is discarded by the next call. Code holding a list returned earlier still
        /// has that list, since the property is reassigned rather than cleared.
        /// </summary>
        public List<ImageInformation> ImageCollection { get; set; }

        /// <summary>
        /// Does nothing, so ImageCollection stays null until one of the Get methods has run on this
        /// instance.
        /// </summary>
        public CompanyOnImageUtilities()
        {

        }

        /// <summary>
        /// The result depends entirely on the graphic library lookup for the "logo" category. If
        /// that lookup throws, the caller gets an empty list rather than null.
        /// </summary>
        public List<ImageInformation> GetLogoInformation()
        {
            // A new list on each call keeps repeated calls from piling up entries from earlier
            // calls.
            ImageCollection = new List<ImageInformation>();
            try
            {
                // If the lookup returns null, List.AddRange throws ArgumentNullException. The
                // catch below absorbs that as well, so the method returns the empty list created
                // above.
                ImageCollection.AddRange(Utilities.GetGraphicLibrary("logo"));
            }
            catch (Exception)
            {

            }
            return ImageCollection;
        }
        /// <summary>
        /// return list of icon images stored in currently _layouts or imagelibrary that can be used as product images across companyOn product set
        /// </summary>
        /// <returns></returns>
        public List<ImageInformation> GetIconImageInformation()
        {
            // Titles are not unique in this list: "pulse", "contentassistant" and "finance" each
            // appear once under application-icons and again further down with a different path. A
            // lookup by Title can therefore match two entries, and the first match found in list
            // order is the application-icons one.
            ImageCollection = new List<ImageInformation>();
            // Entries keep insertion order in the returned list. These first entries all point
            // into the application-icons folder, and each title matches its file name, except that
            // the file-name case is kept as-is, as with "PublicSector".
            ImageCollection.Add(new ImageInformation("approva", "/_layouts/Images/Dorveren.CompanyOn/application-icons/approva.png"));
            ImageCollection.Add(new ImageInformation("beaker", "/_layouts/Images/Dorveren.CompanyOn/application-icons/beaker.png"));
            ImageCollection.Add(new ImageInformation("autoexchange", "/_layouts/Images/Dorveren.CompanyOn/application-icons/autoexchange.png"));
            ImageCollection.Add(new ImageInformation("billing", "/_layouts/Images/Dorveren.CompanyOn/application-icons/billing.png"));
            ImageCollection.Add(new ImageInformation("businessintelligence", "/_layouts/Images/Dorveren.CompanyOn/application-icons/businessintelligence.png"));
            ImageCollection.Add(new ImageInformation("construction", "/_layouts/Images/Dorveren.CompanyOn/application-icons/construction.png"));
            ImageCollection.Add(new ImageInformation("contentassistant", "/_layouts/Images/Dorveren.CompanyOn/application-icons/contentassistant.png"));
            ImageCollection.Add(new ImageInformation("cpm_bused", "/_layouts/Images/Dorveren.CompanyOn/application-icons/cpm_bused.png"));
            ImageCollection.Add(new ImageInformation("crm", "/_layouts/Images/Dorveren.CompanyOn/application-icons/crm.png"));
            ImageCollection.Add(new ImageInformation("crm-ia", "/_layouts/Images/Dorveren.CompanyOn/application-icons/crm-ia.png"));
            ImageCollection.Add(new ImageInformation("finance", "/_layouts/Images/Dorveren.CompanyOn/application-icons/finance.png"));
            ImageCollection.Add(new ImageInformation("financial", "/_layouts/Images/Dorveren.CompanyOn/application-icons/financial.png"));
            ImageCollection.Add(new ImageInformation("freight", "/_layouts/Images/Dorveren.CompanyOn/application-icons/freight.png"));
            ImageCollection.Add(new ImageInformation("gears", "/_layouts/Images/Dorveren.CompanyOn/application-icons/gears.png"));
            ImageCollection.Add(new ImageInformation("hms", "/_layouts/Images/Dorveren.CompanyOn/application-icons/hms.png"));
            ImageCollection.Add(new ImageInformation("invoicing", "/_layouts/Images/Dorveren.CompanyOn/application-icons/invoicing.png"));
            ImageCollection.Add(new ImageInformation("iqservices", "/_layouts/Images/Dorveren.CompanyOn/application-icons/iqservices.png"));
            ImageCollection.Add(new ImageInformation("lawson", "/_layouts/Images/Dorveren.CompanyOn/application-icons/lawson.png"));
            ImageCollection.Add(new ImageInformation("lawson_m3", "/_layouts/Images/Dorveren.CompanyOn/application-icons/lawson_m3.png"));
            ImageCollection.Add(new ImageInformation("lawson_s3", "/_layouts/Images/Dorveren.CompanyOn/application-icons/lawson_s3.png"));
            ImageCollection.Add(new ImageInformation("masterdata", "/_layouts/Images/Dorveren.CompanyOn/application-icons/masterdata.png"));
            ImageCollection.Add(new ImageInformation("mobile", "/_layouts/Images/Dorveren.CompanyOn/application-icons/mobile.png"));
            ImageCollection.Add(new ImageInformation("planning", "/_layouts/Images/Dorveren.CompanyOn/application-icons/planning.png"));
            ImageCollection.Add(new ImageInformation("procurement", "/_layouts/Images/Dorveren.CompanyOn/application-icons/procurement.png"));
            ImageCollection.Add(new ImageInformation("project", "/_layouts/Images/Dorveren.CompanyOn/application-icons/project.png"));
            ImageCollection.Add(new ImageInformation("PublicSector", "/_layouts/Images/Dorveren.CompanyOn/application-icons/PublicSector.png"));
            ImageCollection.Add(new ImageInformation("pulse", "/_layouts/Images/Dorveren.CompanyOn/application-icons/pulse.png"));
            ImageCollection.Add(new ImageInformation("sales", "/_layouts/Images/Dorveren.CompanyOn/application-icons/sales.png"));
            ImageCollection.Add(new ImageInformation("search", "/_layouts/Images/Dorveren.CompanyOn/application-icons/search.png"));
            ImageCollection.Add(new ImageInformation("securityadministration", "/_layouts/Images/Dorveren.CompanyOn/application-icons/securityadministration.png"));
            ImageCollection.Add(new ImageInformation("service", "/_layouts/Images/Dorveren.CompanyOn/application-icons/service.png"));
            ImageCollection.Add(new ImageInformation("shipping", "/_layouts/Images/Dorveren.CompanyOn/application-icons/shipping.png"));
            ImageCollection.Add(new ImageInformation("store", "/_layouts/Images/Dorveren.CompanyOn/application-icons/store.png"));
            ImageCollection.Add(new ImageInformation("sun", "/_layouts/Images/Dorveren.CompanyOn/application-icons/sun.png"));
            ImageCollection.Add(new ImageInformation("tasklist", "/_layouts/Images/Dorveren.CompanyOn/application-icons/tasklist.png"));
            ImageCollection.Add(new ImageInformation("testtube", "/_layouts/Images/Dorveren.CompanyOn/application-icons/testtube.png"));
            ImageCollection.Add(new ImageInformation("warehousingtransport", "/_layouts/Images/Dorveren.CompanyOn/application-icons/warehousingtransport.png"));
            ImageCollection.Add(new ImageInformation("workspace", "/_layouts/Images/Dorveren.CompanyOn/application-icons/workspace.png"));
            // From here on the paths sit directly under the Dorveren.CompanyOn images folder rather
            // than in application-icons, so several are sprite sheets rather than single icons.
            ImageCollection.Add(new ImageInformation("leftnav", "/_layouts/Images/Dorveren.CompanyOn/icn_leftNav_PM.png"));
            ImageCollection.Add(new ImageInformation("assets", "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_assets.png"));
            ImageCollection.Add(new ImageInformation("decisions", "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_decisions.png"));
            ImageCollection.Add(new ImageInformation("expenses", "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_expenses.png"));
            ImageCollection.Add(new ImageInformation("manufacturing", "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_manufacturing.png"));
            ImageCollection.Add(new ImageInformation("myday", "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_myday.png"));
            ImageCollection.Add(new ImageInformation("travel", "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_travel.png"));
            ImageCollection.Add(new ImageInformation("alravia", "/_layouts/Images/Dorveren.CompanyOn/icons_leftpane_alravia_REST_trans.png"));
            ImageCollection.Add(new ImageInformation("home", "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_home.png"));
            ImageCollection.Add(new ImageInformation("newworkspace", "/_layouts/Images/Dorveren.CompanyOn/new-workspacesite-icon.png"));
            // This is the second "pulse" entry; the earlier one at "application-icons/pulse.png"
            // is kept, since List.Add does no duplicate check.
            ImageCollection.Add(new ImageInformation("pulse", "/_layouts/Images/Dorveren.CompanyOn/Pulse_44x42.png"));
            ImageCollection.Add(new ImageInformation("contentassistant", "/_layouts/Images/Dorveren.CompanyOn/sprint_icn_masthead_contentassistant.png"));
            ImageCollection.Add(new ImageInformation("analytics", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_analytics_red.png"));
            ImageCollection.Add(new ImageInformation("chair", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_chair.png"));
            ImageCollection.Add(new ImageInformation("chairtable", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_chair-table.png"));
            ImageCollection.Add(new ImageInformation("finance", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_finance.png"));
            ImageCollection.Add(new ImageInformation("forklift", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_forklift.png"));
            ImageCollection.Add(new ImageInformation("gear", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_gear.png"));
            ImageCollection.Add(new ImageInformation("hardhat", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_hardhat.png"));
            ImageCollection.Add(new ImageInformation("toolsutilities", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_DorveRen24ToolsUtilities.png"));
            ImageCollection.Add(new ImageInformation("solvitix", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_SolviTix.png"));
            ImageCollection.Add(new ImageInformation("ledgercoinsrose", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_ledgercoins_rose.png"));
            ImageCollection.Add(new ImageInformation("manufactureing2", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_manufacturing2.png"));
            ImageCollection.Add(new ImageInformation("people", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_people.png"));
            ImageCollection.Add(new ImageInformation("people2", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_people2.png"));
            ImageCollection.Add(new ImageInformation("placeholder", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_placeholder_red.png"));
            ImageCollection.Add(new ImageInformation("ship", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_ship.png"));
            ImageCollection.Add(new ImageInformation("truck", "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_truck.png"));

            // Library images are appended after all the fixed entries, so they always come last.
            // Their titles are not checked against the fixed titles above, which can produce
            // further duplicates.
            try
            {
                ImageCollection.AddRange(Utilities.GetGraphicLibrary("icon"));
            }
            catch (Exception)
            {

            }
            // This is the same list object now held in ImageCollection. A later Get call on this
            // instance replaces the property but leaves this list unchanged.
            return ImageCollection;

        }

        /// <summary>
        /// return list of small web part icon images stored in currently _layouts or imagelibrary
        /// </summary>
        /// <returns></returns>
        public List<ImageInformation> GetWebPartSmallIconInformation()
        {
            // Same pattern as the icon method: start a new list, add the fixed entries, then
            // append the library's "webpart" category. Some titles here ("pulse",
            // "contentassistant", "mobile", "placeholder", "truck") also occur in the icon list
            // with other paths. The two lists are built separately, so these titles do not clash
            // within one result.
            ImageCollection = new List<ImageInformation>();
            // Every fixed entry here sits in the "rightpane/webparticons" folder, and its file
            // name ends in a 20x20 size marker. The exact file-name case is kept in each path, for
            // example "_20X20" for countdown and twitter.
            ImageCollection.Add(new ImageInformation("calendar", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_calendar_20x20.png"));
            ImageCollection.Add(new ImageInformation("chat", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_chat_20x20.png"));
            ImageCollection.Add(new ImageInformation("currencyexchange", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_currencyexchange_20x20.png"));
            ImageCollection.Add(new ImageInformation("help", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_doc-help_20x20.png"));
            ImageCollection.Add(new ImageInformation("favorites", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_favorites_20x20.png"));
            ImageCollection.Add(new ImageInformation("linkedin", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_LinkedIn_20x20.png"));
            ImageCollection.Add(new ImageInformation("map", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_maps_20x20.png"));
            ImageCollection.Add(new ImageInformation("metrics", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_metrics_20x20.png"));
            ImageCollection.Add(new ImageInformation("pulse", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_pulse_20x20.png"));
            ImageCollection.Add(new ImageInformation("alerts", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_alerts_20x20.png"));
            ImageCollection.Add(new ImageInformation("claimsviewer", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_claimsViewer_20x20.png"));
            ImageCollection.Add(new ImageInformation("contentassistant", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_contentAssistant_20x20.png"));
            ImageCollection.Add(new ImageInformation("contextviewer", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_contextViewer_20x20.png"));
            ImageCollection.Add(new ImageInformation("countdown", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_countdown_20X20.png"));
            ImageCollection.Add(new ImageInformation("externallink", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_externalLinks_20x20.png"));
            ImageCollection.Add(new ImageInformation("gadetcontainer", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_gadgetContainer_20x20.png"));
            ImageCollection.Add(new ImageInformation("generic", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_generic_20x20.png"));
            ImageCollection.Add(new ImageInformation("helpenabled", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_help_20x20.png"));
            ImageCollection.Add(new ImageInformation("imageenabled", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_images_20x20.png"));
            ImageCollection.Add(new ImageInformation("urlviewer", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_InContextURLViewer_20x20.png"));
            ImageCollection.Add(new ImageInformation("marquee", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_marquee_20x20.png"));
            ImageCollection.Add(new ImageInformation("measureconverter", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_measureConverter_20x20.png"));
            ImageCollection.Add(new ImageInformation("mobile", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_mobile_20x20.png"));
            ImageCollection.Add(new ImageInformation("piechart", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_pieChart_20x20.png"));
            ImageCollection.Add(new ImageInformation("placeholder", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_placeholderB_20x20.png"));
            ImageCollection.Add(new ImageInformation("sample", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_sample_20x20.png"));
            ImageCollection.Add(new ImageInformation("skype", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_skype_20x20.png"));
            ImageCollection.Add(new ImageInformation("truck", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_truckLogistics_20x20.png"));
            ImageCollection.Add(new ImageInformation("twitter", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_Twitter_20X20.png"));
            ImageCollection.Add(new ImageInformation("wolfram", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_wolfram_20x20.png"));
            ImageCollection.Add(new ImageInformation("woldclock", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_worldClocks_20x20.png"));
            ImageCollection.Add(new ImageInformation("yelp", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_yelp_20x20.png"));
            ImageCollection.Add(new ImageInformation("translate", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_translate_20x20.png"));
            ImageCollection.Add(new ImageInformation("video", "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_video_20x20.png"));
            // As in the other methods, a failure in the library lookup only loses the library
            // entries. The fixed entries already added above are still returned.
            try
            {
                ImageCollection.AddRange(Utilities.GetGraphicLibrary("webpart"));
            }
            catch (Exception)
            {

            }
            // Returns the shared list. For example, with no library images this list holds only
            // the fixed web part entries added above.
            return ImageCollection;

        }
    }
    /// <summary>
    /// A mutable title and path pair. The constructor stores its arguments without validation, so
    /// null or empty values are carried through unchanged to whatever renders the list.
    /// </summary>
    public class ImageInformation
    {
        public string Title { get; set; }

        public string ImagePath { get; set; }

        public ImageInformation(string _title, string _imagePath)
        {
            Title = _title;
            ImagePath = _imagePath;
        }

    }
}
