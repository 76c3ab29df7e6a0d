/*
 * A web-scoped SharePoint feature receiver that gives its base class two fixed zone identifiers, a
 * site icon path and two lists of web parts through overridden properties. The base class reads
 * these overrides. Each web part is built inside its own try/catch, so one that fails to construct
 * is logged and left out while the rest are still returned. On activation the base activation runs
 * first. Then a SharePoint group is created with Reader, Contributor and, if it exists, the custom
 * Dorveren role, and a claim is associated with it. Any failure in that step is logged as a
 * warning rather than rethrown.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;

using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.WebParts;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;
using Microsoft.SharePoint.Utilities;

using System.Web.UI.WebControls.WebParts;

namespace Dorveren.SmartStream
{
    /// <summary>
    /// The fixed Guid gives this receiver class a stable COM identity, so changing it makes the
    /// class a different type as far as COM registration is concerned.
    /// </summary>
    [Guid("6a1c2fc5-b27a-4082-8a7e-4f50ed39e006")]
    public class DorverenSmartStreamWebEventReceiver : Dorveren.CompanyOn.Core.CompanionWebFeatureReceiver
    {
        #region Overridden Properties
        /// <summary>
        /// Both zone identifiers are literal strings returned unchanged on every read, so they can
        /// only be changed by editing the code.
        /// </summary>
        protected override string LeftWebZoneID
        {
            get { return "g_23AA8A0328614FFCB99861F5373729F5"; }
        }

        protected override string CompanyOnWebZoneID
        {
            get { return "g_EFC2445798A24897B8DDFE5AA2319200"; }
        }

        // Please ensure that this path is relative to wwwroot folder, and 
        // should start with a "/" otherwise this will not work. It does not
        // start with wwwroot. If you are not sure keep it similar to what
        // we have below.
        protected override string SiteIconPath
        {
            get { return @"/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_finance.png"; }
        }

        /// <summary>
        /// A new list is built on every read, so callers never share an instance. It holds at most
        /// one web part, the application container, and is empty if building that part throws.
        /// </summary>
        protected override List<WebPart> LeftZoneWebParts
        {
            get
            {
                List<WebPart> webPartsToAdd = new List<WebPart>();

                try
                {
                    // Title and AppName both come from the same Constants.ApplicationName value.
                    ApplicationContainerWebPart applicationContainer = new ApplicationContainerWebPart();
                    // Please localize taking value from string resource and providing that value below.
                    applicationContainer.Title = Constants.ApplicationName;
                    // Do not modify this property so that you have an uniform design across all Dorveren Sites
                    applicationContainer.AppName = Constants.ApplicationName;
                    webPartsToAdd.Add(applicationContainer);
                }
                catch (Exception exception)
                {
                    // Goes through the private helper below with a short label, not through Logger
                    // directly with a full message as the other zone does.
                    LogToOperations(exception, "Application Container");
                }


                return webPartsToAdd;
            }
        }

        /// <summary>
        /// Builds a fresh list on each read with up to five web parts in a fixed order: map,
        /// favorites, language translator, currency converter, documentation. A failure in one
        /// block skips only that part, so the result keeps this relative order with 0 to 5 entries.
        /// </summary>
        protected override List<WebPart> CompanyOnZoneWebParts
        {
            get
            {
                List<WebPart> webPartsToAdd = new List<WebPart>();
                try
                {
                    MapWebPart mapWebPart = new MapWebPart();
                    // AllowConnect is set to true on the map, currency converter and documentation
                    // parts only; the favorites and translator parts keep their default.
                    mapWebPart.AllowConnect = true;
                    // Title, description and help URL are looked up through resource keys in the
                    // "Dorveren.CompanyOn" resource file, so these strings follow the site's
                    // language.
                    mapWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", "Dorveren.CompanyOn");
                    mapWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", "Dorveren.CompanyOn");
                    mapWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", "Dorveren.CompanyOn");
                    // Modal help opens the help URL in a separate window that the user must close
                    // before returning to the page.
                    mapWebPart.HelpMode = WebPartHelpMode.Modal;
                    webPartsToAdd.Add(mapWebPart);
                }
                catch (Exception exception)
                {
                    // Logged with event id 0 and Error severity under
                    // SmartStreamDiagnosticCategoryName. The other log calls in this file use
                    // SmartStreamDiagnosticAreaCategoryName instead.
                    Logger.LogToOperations(exception, "Exception while creating an instance of Map Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
                }

                try
                {
                    FavoritesWebPart shortCutWebPart = new FavoritesWebPart();
                    shortCutWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Title", "Dorveren.CompanyOn");
                    shortCutWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", "Dorveren.CompanyOn");
                    shortCutWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", "Dorveren.CompanyOn");
                    shortCutWebPart.HelpMode = WebPartHelpMode.Modal;
                    webPartsToAdd.Add(shortCutWebPart);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of ShortCut Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
                }

                try
                {
                    LanguageTranslator languageTranslatorWebPart = new LanguageTranslator();
                    languageTranslatorWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", "Dorveren.CompanyOn");
                    languageTranslatorWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", "Dorveren.CompanyOn");
                    languageTranslatorWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", "Dorveren.CompanyOn");
                    languageTranslatorWebPart.HelpMode = WebPartHelpMode.Modal;
                    webPartsToAdd.Add(languageTranslatorWebPart);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Language Translator Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
                }

                try
                {
                    CurrencyConverterWebPart cwp = new CurrencyConverterWebPart();
                    cwp.AllowConnect = true;
                    cwp.Title = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Title", "Dorveren.CompanyOn");
                    cwp.Description = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Description", "Dorveren.CompanyOn");
                    cwp.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", "Dorveren.CompanyOn");
                    cwp.HelpMode = WebPartHelpMode.Modal;
                    webPartsToAdd.Add(cwp);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Currency Converter Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
                }

                try
                {
                    DocumentationWebPart documentationWebPart = new DocumentationWebPart();
                    documentationWebPart.AllowConnect = true;
                    documentationWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Title", "Dorveren.CompanyOn");
                    documentationWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Description", "Dorveren.CompanyOn");
                    documentationWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Help_URL", "Dorveren.CompanyOn");
                    documentationWebPart.HelpMode = WebPartHelpMode.Modal;
                    webPartsToAdd.Add(documentationWebPart);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Documenatation Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
                }

                return webPartsToAdd;
            }
        }
        #endregion
        /// <summary>
        /// Runs when the feature is activated on a web. The base activation comes first, and only
        /// after it returns is the SmartStream group created.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {

            // This call sits outside the try block, so an exception from the base class propagates
            // and the group is never created.
            base.FeatureActivated(properties);
            try
            {
                // Create SharePoint Group with View and Branding. While we are at it, do not forget to
                // add "Read" permission
                SPWeb web = properties.Feature.Parent as SPWeb;

                // If the feature's parent is not an SPWeb, the as-cast leaves web null and the
                // first RoleDefinitions access throws. The catch below then logs it as a warning.
                List<SPRoleDefinition> roles = new List<SPRoleDefinition>();
                // The role definition for "Read" needs to be added first. This is very important for the
                // Site Navigation to work correctly for user to whom this group will be assigned
                roles.Add(web.RoleDefinitions.GetByType(SPRoleType.Reader));
                // The role definition for contribute needs to be added later. This is very important for the
                // Site Navigation to work correctly for user to whom this group will be assigned
                roles.Add(web.RoleDefinitions.GetByType(SPRoleType.Contributor));
                // The custom role is looked up by name and appended only when found, making it the
                // third entry after Reader and Contributor.
                SPRoleDefinition dorverenRole = Utilities.GetRoleDefinitionByNameInWeb(web, Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName);
                if (dorverenRole != null)
                {
                    roles.Add(dorverenRole);
                }
                else
                {
                    // A missing custom role is not fatal: the warning is logged with event id 1
                    // and the group is still created with Reader and Contributor only.
                    Logger.LogToOperations("The permission - " + Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName + " - is not defined. This can have implications on the permission levels of users working on Dorveren Applications"
                                                 , 1
                                                 , EventSeverity.Warning
                                                 , Constants.SmartStreamDiagnosticAreaCategoryName);
                }

                // Passes the web, the group name and description, the ordered role list and the
                // claim type, name and note to the shared helper. Any exception from it is caught
                // below.
                Utilities.CreateSharePointGroupAndAssociateClaim(web,
                                                                 Constants.SmartStreamSharePointGroupName,
                                                                 Constants.SmartStreamSharePointGroupDescription,
                                                                 roles,
                                                                 Constants.SmartStreamClaimType,
                                                                 Constants.SmartStreamClaimName,
                                                                 Constants.SmartStreamClaimNote);

            }
            catch (Exception exception)
            {
                // The exception is swallowed after logging with event id 1 and Warning severity.
                // The feature still counts as activated, with the base work done but the group or
                // claim possibly missing.
                Logger.LogToOperations(exception, "Exception while creating a SharePoint Group specific to SmartStream Web and associating it with a claim"
                                             , 1
                                             , EventSeverity.Warning
                                             , Constants.SmartStreamDiagnosticAreaCategoryName);
            }

        } //End Method

        /// <summary>
        /// Builds the message by inserting the web part label into the Constants.MsgFailedWebPart
        /// format string. It writes that text alone with event id 0 and Error severity; the
        /// exception argument is not part of the logged message.
        /// </summary>
        private void LogToOperations(Exception e, string webPart)
        {
            string msgToOperations = string.Format(Constants.MsgFailedWebPart, webPart);
            Logger.LogToOperations(msgToOperations,
                                   0,
                                   EventSeverity.Error,
                                   Constants.SmartStreamDiagnosticAreaCategoryName);
        }
    } //End Class
}
