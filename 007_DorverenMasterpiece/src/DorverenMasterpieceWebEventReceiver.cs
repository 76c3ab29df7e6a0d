/*
 * Configures a SharePoint web feature by giving its base receiver two zone identifiers, a site
 * icon path and the web parts to place in each zone, then, on activation, sets up a group with
 * permission levels and a claim. The zone lists are rebuilt on every property read, and each web
 * part is created in its own try block, so a failure is logged and the remaining parts are still
 * returned. FeatureActivated runs the base activation first, then collects role definitions and
 * passes them, with the group and claim constants, to a shared helper. Errors there are logged
 * rather than rethrown, so activation itself does not fail.
 */
using System;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Utilities;
using System.Collections.Generic;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.WebParts;

namespace Dorveren.Masterpiece
{
    ///<summary>
    /// Web Event Receiver Class for Masterpiece Feature.
    ///</summary>
    [System.Runtime.InteropServices.Guid("0aefc91b-2084-486f-bedd-c40f6c0c35c8")]
    public class DorverenMasterpieceWebEventReceiver : CompanionWebFeatureReceiver
    {
        /// <summary>
        /// Gets the ID of the left zone.
        /// </summary>
        /// <value>The ID of the left zone.</value>
        protected override string LeftWebZoneID
        {
            // Fixed identifier that base class code receives whenever it reads this property; it
            // must be kept exactly as written, since it is compared or looked up as an opaque
            // string.
            get { return "g_01D7233AD8564EAE86044F795FBDDF12"; }
        }
        /// <summary>
        /// Gets the ID of the CompanyOn zone.
        /// </summary>
        /// <value>The ID of the CompanyOn zone.</value>
        protected override string CompanyOnWebZoneID
        {
            // Same kind of fixed identifier as the left zone, returned for the second zone;
            // changing one does not affect the other.
            get { return "g_862B5C1A471F41F696D66448E29A8DD5"; }
        }
        /// <summary>
        /// Gets the path of the site icon.
        /// </summary>
        /// <value>The path of the site icon.</value>
        protected override string SiteIconPath
        {
            // Server-relative path under the layouts folder, so it resolves the same way from any
            // site in the farm.
            get { return "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_placeholder_red.png"; }
        }

        /// <summary>
        /// Gets the left zone web parts.
        /// </summary>
        /// <value>Left zone web parts.</value>
        protected override List<WebPart> LeftZoneWebParts
        {
            get
            {
                // A new list is built on every read, so callers get fresh web part instances and
                // never share one list between reads.
                List<WebPart> leftZoneWebParts = new List<WebPart>();
                // Wrapping the single creation keeps the getter from throwing; if construction
                // fails the empty list is returned instead.
                try
                {
                    // Create an instance of ApplicationContainerWebPart and initialize its attributes
                    var appContainerWebPart = new ApplicationContainerWebPart {
                        Title = Constants.ApplicationName, 
                        AppName = Constants.ApplicationName
                    };
                    // The application name constant is used for both the title and the app name,
                    // so the visible title and the part's lookup key stay identical.
                    leftZoneWebParts.Add(appContainerWebPart);
                }
                catch (Exception exception)
                {
                    // The failure is only logged; the caller gets the list without this part and
                    // activation goes on.
                    Logger.LogToOperations(exception, "Exception while creating an instance of Application Container, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
                }
                // Holds zero or one web part, depending on whether construction succeeded.
                return leftZoneWebParts;
            }
        }

        /// <summary>
        /// Gets the CompanyOn zone web parts.
        /// </summary>
        /// <value>CompanyOn zone web parts.</value>
        protected override List<WebPart> CompanyOnZoneWebParts
        {
            get
            {
                // Parts are added in the order of the blocks below, so that is the order the list
                // presents them in.
                List<WebPart> companyOnZoneWebParts = new List<WebPart>();
                // Each part has its own try block, so one failing constructor or resource lookup
                // skips only that part, not the ones after it.
                try
                {
                    // Create an instance of MapWebPart and initialize its attributes
                    var map = new MapWebPart
                    {
                        AllowConnect = true,
                        Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", "Dorveren.CompanyOn"),
                        Description = Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", "Dorveren.CompanyOn"),
                        HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", "Dorveren.CompanyOn"),
                        HelpMode = WebPartHelpMode.Modal
                    };
                    // Map, currency converter and documentation parts set AllowConnect, unlike
                    // favorites and the translator, so only those three are marked as connectable.
                    companyOnZoneWebParts.Add(map);
                }
                catch (Exception exception)
                {
                    // Logs to the operations category and falls through, leaving the list without
                    // the map.
                    Logger.LogToOperations(exception, "Exception while creating an instance of Map Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
                }
                // All titles, descriptions and help links come from the shared resource file
                // through GetLocalizedString, so text follows the resource values rather than
                // literals here.
                try
                {
                    // Create an instance of FavoritesWebPart and initialize its attributes
                    var favorites = new FavoritesWebPart
                    {
                        Title = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Title", "Dorveren.CompanyOn"),
                        Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", "Dorveren.CompanyOn"),
                        HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", "Dorveren.CompanyOn"),
                        HelpMode = WebPartHelpMode.Modal
                    };
                    // If any resource lookup in the initializer throws, this Add is never reached
                    // and the favorites part is left out.
                    companyOnZoneWebParts.Add(favorites);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of ShortCut Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
                }
                // HelpMode Modal is set on every part in this zone, so help opens in a modal
                // window for each.
                try
                {
                    // Create an instance of LanguageTranslator and initialize its attributes
                    var languageTranslator = new LanguageTranslator
                    {
                        Title = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", "Dorveren.CompanyOn"),
                        Description = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", "Dorveren.CompanyOn"),
                        HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", "Dorveren.CompanyOn"),
                        HelpMode = WebPartHelpMode.Modal
                    };
                    // Added third, after map and favorites if those succeeded.
                    companyOnZoneWebParts.Add(languageTranslator);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Language Translator Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
                }
                // Same pattern: a failure here is logged and the documentation part below is still
                // attempted.
                try
                {
                    // Create an instance of CurrencyConverterWebPart and initialize its attributes
                    var currencyConverter = new CurrencyConverterWebPart
                    {
                        AllowConnect = true,
                        Title = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Title", "Dorveren.CompanyOn"),
                        Description = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Description", "Dorveren.CompanyOn"), 
                        HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", "Dorveren.CompanyOn"),
                        HelpMode = WebPartHelpMode.Modal
                    };
                    // Position in the list depends on which earlier blocks succeeded; with all
                    // succeeding it is fourth.
                    companyOnZoneWebParts.Add(currencyConverter);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Currency Converter Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
                }
                // Last block, so a failure here leaves the earlier parts in place.
                try
                {
                    // Create an instance of DocumentationWebPart and initialize its attributes
                    var documentation = new DocumentationWebPart
                    {
                        AllowConnect = true,
                        Title = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Title", "Dorveren.CompanyOn"),
                        Description = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Description", "Dorveren.CompanyOn"),
                        HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Help_URL", "Dorveren.CompanyOn"),
                        HelpMode = WebPartHelpMode.Modal
                    };
                    // With every block succeeding the list holds five parts; with every block
                    // failing it is empty but never null.
                    companyOnZoneWebParts.Add(documentation);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Documenatation Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
                }
                // Returned even when parts are missing, so callers must not assume a fixed count
                // or position.
                return companyOnZoneWebParts;
            }
        }

        /// <summary>
        /// Creates any required SharePoint Groups or users specific to this instance of CompanyOn.
        /// </summary>
        /// <param name="properties">Properties of the SharePoint feature used to get a reference to the current site collection.</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Allow any base class logic to be used
            base.FeatureActivated(properties);
            // Runs after base activation, so a failure in group setup does not roll back what the
            // base already did.
            try
            {
                //Get parent web object
                var web = properties.Feature.Parent as SPWeb;
                // Built-in Reader and Contributor levels are always included; if the feature
                // parent is not an SPWeb, web is null and this line throws, which the catch below
                // logs.
                var roleDefinitions = new List<SPRoleDefinition>
                {
                    web.RoleDefinitions.GetByType(SPRoleType.Reader),
                    web.RoleDefinitions.GetByType(SPRoleType.Contributor)
                };
                // Looks the custom permission level up by name; a null result means the web does
                // not define it.
                var restrictedReader = Utilities.GetRoleDefinitionByNameInWeb(web, "Dorveren Application Access");
                
                //If Restricted Reader permission exists then add it to roleDefinitions else log error.
                if (restrictedReader != null) roleDefinitions.Add(restrictedReader);
                else Logger.TraceToDeveloper("Permission is not defined. This can have implications on the permission levels of users working on Dorveren Applications.", 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);
                // The role list holds two or three definitions depending on the lookup above, and
                // the helper applies them while creating the group and linking the claim.
                Utilities.CreateSharePointGroupAndAssociateClaim(web, Constants.MasterpieceSharePointGroupName, Constants.MasterpieceSharePointGroupDescription, roleDefinitions, Constants.MasterpieceClaimType, Constants.MasterpieceClaimName, Constants.MasterpieceClaimNote);
            }
            catch (Exception exception)
            {
                // Swallowed after logging, so feature activation reports success even if the group
                // or claim was not created.
                Logger.LogToOperations(exception, "Exception while creating a SharePoint Group specific to Masterpiece and associating it with a claim.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
            }
        }
    }
}
