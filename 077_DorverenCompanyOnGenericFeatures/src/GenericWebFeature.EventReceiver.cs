using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.CompanyOn.Generic.Features.GenericWebFeature
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>
    [Guid("4def89f4-6226-42e4-bead-1392eb955651")]
    public class GenericWebFeatureEventReceiver : CompanyOnWebFeatureReceiver
    {
        #region abstract class

        /// <summary>
        /// Returns the Path to the CompanyOn icon/Logo to be shown at the Top Left Hand corner on the Site Master Page
        /// </summary>
        protected override string siteIconPath
        {
            // The path is rooted at the _layouts folder, so the image must be deployed there under
            // the Dorveren.CompanyOn images folder for the master page to show it.
            get { return "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_placeholder_red.png"; }
        }

        /// <summary>
        /// Web Parts of the Left WebZone. Using this function to add/remove/edit Web Parts of the left webzone.
        /// </summary>
        protected override List<WebPart> leftZoneWebParts
        {
            get
            {
                // The getter builds a new list and new part instances on every read, so each
                // caller gets its own objects.
                List<WebPart> listWebParts = new List<WebPart>();

                try
                {
                    ApplicationContainerWebPart webPart = new ApplicationContainerWebPart();
                    // Title and AppName are set to the same text; the Title is what users see on
                    // the part.
                    webPart.Title = "Dorveren Generic Application";
                    webPart.AppName = "Dorveren Generic Application";
                    listWebParts.Add(webPart);
                }
                catch (Exception ex)
                {
                    // The error is logged and swallowed so that a failing part does not stop the
                    // rest of the feature activation.
                    Logger.LogToOperations(ex, "Exception while creating an instance of Application Container Web Part, initializing its attributes and " +
                                               "adding it to the list of web parts. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                // If the application container fails to build, the list is returned empty and the
                // left zone gets no parts.
                return listWebParts;
            }
        }

        /// <summary>
        /// Web Parts of the CompanyOn WebZone (Centre). Using this function to add/remove/edit Web Parts of the middle webzone.
        /// </summary>
        protected override List<WebPart> companyOnZoneWebParts
        {
            get
            {
                // Each part is built in its own try block, so one that throws is logged and
                // skipped while the rest are still added. The list can therefore come back shorter
                // than four, or empty, and activation still goes on.
                List<WebPart> listWebParts = new List<WebPart>();

                //Map
                try
                {
                    MapWebPart webPart = new MapWebPart();
                    // AllowConnect is set only on the map and the currency converter, so only
                    // these two take part in web part connections; the favorites and translator
                    // parts keep their default.
                    webPart.AllowConnect = true;
                    // Each title, description and help link is resolved from a resource key in the
                    // CompanyOn resource file, so the text follows the language of the site rather
                    // than being fixed here.
                    webPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", Constants.CompanyOnResourceFile);
                    webPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", Constants.CompanyOnResourceFile);
                    webPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", Constants.CompanyOnResourceFile);
                    // Every central part opens its help in a modal window; this setting is
                    // repeated in each block, so a newly added part needs it too.
                    webPart.HelpMode = WebPartHelpMode.Modal;
                    listWebParts.Add(webPart);
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception while creating an instance of Map Web Part, initializing its attributes and " +
                                               "adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                //Favorites
                try
                {
                    FavoritesWebPart webPart = new FavoritesWebPart();
                    webPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Title", Constants.CompanyOnResourceFile);
                    webPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", Constants.CompanyOnResourceFile);
                    webPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", Constants.CompanyOnResourceFile);
                    webPart.HelpMode = WebPartHelpMode.Modal;
                    listWebParts.Add(webPart);
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception while creating an instance of ShortCut Web Part, initializing its attributes and " +
                                               "adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                //Language Translator
                try
                {
                    LanguageTranslator webPart = new LanguageTranslator();
                    webPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", Constants.CompanyOnResourceFile);
                    webPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", Constants.CompanyOnResourceFile);
                    webPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", Constants.CompanyOnResourceFile);
                    webPart.HelpMode = WebPartHelpMode.Modal;
                    listWebParts.Add(webPart);
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception while creating an instance of Language Translator Web Part, initializing its attributes and " +
                                               "adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                //Currency Converter
                try
                {
                    CurrencyConverterWebPart webPart = new CurrencyConverterWebPart();
                    webPart.AllowConnect = true;
                    webPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Title", Constants.CompanyOnResourceFile);
                    webPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Description", Constants.CompanyOnResourceFile);
                    webPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", Constants.CompanyOnResourceFile);
                    webPart.HelpMode = WebPartHelpMode.Modal;
                    listWebParts.Add(webPart);
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception while creating an instance of Currency Converte Web Part, initializing its attributes and " +
                                               "adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                // The parts are added in a fixed sequence: map, favorites, translator, currency
                // converter. Reordering the blocks changes the sequence of the list that is
                // returned.
                return listWebParts;
            }
        }

        /// <summary>
        /// Return the ID of the Left Web Zone where the specific left web parts must be placed.
        /// </summary>
        protected override string leftWebZoneID
        {
            // The zone ID must match a web part zone ID on the page layout exactly; if it does
            // not, the left zone parts have nowhere to be placed.
            get { return ("g_4F06C3B83D294B518DBDF0F4A3D64F37"); }
        }

        /// <summary>
        /// Return the ID of the CompanyOn Web Zone where the specific central web parts must be placed
        /// </summary>
        protected override string companyOnWebZoneID
        {
            // The zone ID must match the central web part zone ID on the page layout exactly, and
            // it must differ from the left zone ID so the two lists land in separate zones.
            get { return ("g_684455738E574F3EB7DB1EDB3F4D0DD3"); }
        }

        #endregion abstract class
    }
}
