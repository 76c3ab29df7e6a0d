/*
 * Supplies the LN-specific values for a web-scoped feature receiver by overriding properties of
 * CompanionWebFeatureReceiver: an icon path, two zone IDs, and two lists of freshly built web
 * parts, one for the left zone and one for the CompanyOn zone. The web part getters build each
 * part inside its own try block, so a failure is logged and the remaining parts are still
 * returned. On activation, the base activation runs first. After that, an LN SharePoint group is
 * created with a set of role definitions and associated with a claim. Errors in group creation are
 * logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Administration;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.WebParts;

namespace Dorveren.LN
{
    /// <summary>
    /// Web feature receiver, atop CompanionWebFeatureReceiver - to perform LN-specific web feature activation processing
    /// </summary>
    [SharePointPermission(SecurityAction.LinkDemand, ObjectModel = true)]
    [SharePointPermission(SecurityAction.InheritanceDemand, ObjectModel = true)]
    [Guid(Constants.LNWebFeatureGuidConstant)]
    public class LNWebFeatureReceiver : CompanionWebFeatureReceiver
    {
        #region Overridden Web Part specific declarations

        /// <summary>
        /// Path to application icon in the SPSite collection root folder
        /// </summary>
        protected override string SiteIconPath
        {
            get
            {
                // A fixed server-relative path under the _layouts images folder, returned
                // unchanged on every read.
                return "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_manufacturing.png";
            }
        }

        /// <summary>
        /// Property accesor for list of Left Zone Web Parts to be provisioned as part of web parts home page
        /// </summary>
        protected override List<WebPart> LeftZoneWebParts
        {
            get
            {
                // A new list and a new web part are built on every read of the property, so
                // callers never share instances between reads.
                List<WebPart> webParts = new List<WebPart>();
                // If creating or configuring the container part throws, the exception is logged
                // and an empty list is returned instead of failing activation.
                try
                {
                    ApplicationContainerWebPart applicationContainerWebPart = new ApplicationContainerWebPart();
                    // Title and AppName both take the same application-name constant.
                    applicationContainerWebPart.Title = Constants.ApplicationName;
                    applicationContainerWebPart.AppName = Constants.ApplicationName;
                    webParts.Add(applicationContainerWebPart);
                }
                catch (Exception ex)
                {
                    // Logged at Error severity under the LN diagnostic category, with the web
                    // feature receiver event ID.
                    Logger.LogToOperations(ex, "Exception while creating an instance of Application Container Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation.", (int)LNLoggingEvents.LNWebFeatureReceiverIssue, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
                }
                return webParts;
            }
        }

        /// <summary>
        /// Property accesor for list of CompanyOn Zone Web Parts to be provisioned as part of web parts home page
        /// </summary>
        protected override List<WebPart> CompanyOnZoneWebParts
        {
            get
            {
                // Parts are added in a fixed order: Map, Favorites, Language Translator, Currency
                // Converter, Documentation. The list keeps that order, minus any part whose block
                // failed.
                List<WebPart> webParts = new List<WebPart>();
                // Each part has its own try/catch, so one failing part does not stop the others.
                // For example, if the Favorites block throws, the list holds four parts.
                try
                {
                    MapWebPart mapWebPart = new MapWebPart();
                    // AllowConnect is set on the Map, Currency Converter and Documentation parts
                    // only; Favorites and Language Translator leave it at its default.
                    mapWebPart.AllowConnect = true;
                    // Title, description and help URL are "$Resources:" keys resolved through
                    // Utilities.GetLocalizedString against the CompanyOn resource file, not the LN
                    // constants.
                    mapWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    mapWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    mapWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    // Modal help mode is set on every part in this zone.
                    mapWebPart.HelpMode = WebPartHelpMode.Modal;
                    webParts.Add(mapWebPart);
                }
                catch (Exception ex)
                {
                    // The exception is logged and not rethrown, so building the next part
                    // continues.
                    Logger.LogToOperations(ex, "Exception while creating an instance of Map Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)LNLoggingEvents.LNWebFeatureReceiverIssue, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
                }

                try
                {
                    // The variable is named shortcut, but the part created is a FavoritesWebPart
                    // with the Favorites resource keys; the log message below refers to it as
                    // ShortCut.
                    FavoritesWebPart shortcutWebPart = new FavoritesWebPart();
                    shortcutWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    shortcutWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    shortcutWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    shortcutWebPart.HelpMode = WebPartHelpMode.Modal;
                    webParts.Add(shortcutWebPart);
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception while creating an instance of ShortCut Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)LNLoggingEvents.LNWebFeatureReceiverIssue, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
                }
                try
                {
                    // LanguageTranslator is the only type here without the WebPart suffix; it is
                    // added to the same List<WebPart>.
                    LanguageTranslator languageTranslatorWebPart = new LanguageTranslator();
                    languageTranslatorWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    languageTranslatorWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    languageTranslatorWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    languageTranslatorWebPart.HelpMode = WebPartHelpMode.Modal;
                    webParts.Add(languageTranslatorWebPart);
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception while creating an instance of Language Translator Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)LNLoggingEvents.LNWebFeatureReceiverIssue, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
                }
                try
                {
                    // Built the same way as the Map part, including AllowConnect.
                    CurrencyConverterWebPart currencyConverterWebPart = new CurrencyConverterWebPart();
                    currencyConverterWebPart.AllowConnect = true;
                    currencyConverterWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    currencyConverterWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    currencyConverterWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    currencyConverterWebPart.HelpMode = WebPartHelpMode.Modal;
                    webParts.Add(currencyConverterWebPart);
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception while creating an instance of Currency Converte Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)LNLoggingEvents.LNWebFeatureReceiverIssue, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
                }
                try
                {
                    // The last part in the zone; a failure here still returns the earlier parts.
                    DocumentationWebPart documentationWebPart = new DocumentationWebPart();
                    documentationWebPart.AllowConnect = true;
                    documentationWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    documentationWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    documentationWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    documentationWebPart.HelpMode = WebPartHelpMode.Modal;
                    webParts.Add(documentationWebPart);
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception while creating an instance of Documentation Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)LNLoggingEvents.LNWebFeatureReceiverIssue, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
                }
                // May return an empty list if all five blocks fail.
                return webParts;
            }
        }

         /// <summary>
        /// Property accesor for Left Zone ID ID
        /// </summary>
        protected override string LeftWebZoneID
        {
            get
            {
                // A fixed zone identifier string returned as-is; it has the same form as the
                // CompanyOn zone ID below.
                return "g_5BD7097DD48B4C64A7845AB2A26CC4B7";
            }
        }

        /// <summary>
        /// Property accesor for CompanyOn Web Zone ID
        /// </summary>
        protected override string CompanyOnWebZoneID
        {
            get
            {
                // A fixed zone identifier string returned as-is, distinct from the left zone ID.
                return "g_D61CF904903E4072BCEA7E909F37A6D0";
            }
        }

        #endregion


        #region Additional Group Creation Actions

        /// <summary>
        /// Performs feature activation processing.
        /// </summary>
        /// <param name="properties">An SPFeatureReceiverProperties object that represents the properties of the event handler.</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The base activation runs before, and outside, the try block. An exception from it
            // propagates, and group creation does not happen.
            base.FeatureActivated(properties);
            try
            {
                // The feature is web-scoped, so the parent is read as an SPWeb for role lookups
                // and group creation.
                SPWeb web = properties.Feature.Parent as SPWeb;
                // Reader and Contributor are always included. The custom Dorveren role is added
                // third, only when it exists in this web.
                List<SPRoleDefinition> spRoleDefinitionCollection = new List<SPRoleDefinition>();
                spRoleDefinitionCollection.Add(web.RoleDefinitions.GetByType(SPRoleType.Reader));
                spRoleDefinitionCollection.Add(web.RoleDefinitions.GetByType(SPRoleType.Contributor));
                // The lookup is by name. A null result means the custom role is not defined on
                // this web.
                SPRoleDefinition consumerWebDefinition = Utilities.GetRoleDefinitionByNameInWeb(web, Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName);
                if (consumerWebDefinition != null)
                {
                    spRoleDefinitionCollection.Add(consumerWebDefinition);
                }
                else
                {
                    // A missing role is logged as ErrorCritical, but processing continues. The
                    // group is then created with only Reader and Contributor.
                    Logger.LogToOperations("The permission - " + Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName + " - is not defined. This can have implications on the permission levels of users working on Dorveren Applications", (int)LNLoggingEvents.LNWebFeatureReceiverIssue, EventSeverity.ErrorCritical, Constants.LNDiagnosticAreaCategoryName);
                }

                // Creates the LN group with the collected roles and associates it with the LN
                // claim type, name and note.
                Utilities.CreateSharePointGroupAndAssociateClaim(web, Constants.LNSharePointGroupName, Constants.LNSharePointGroupDescription,
                        spRoleDefinitionCollection, Constants.LNClaimType, Constants.LNClaimName, Constants.LNClaimNote);
            }
            catch (Exception ex)
            {
                // Any failure in the role lookups or group creation is logged and swallowed, so
                // feature activation still completes.
                Logger.LogToOperations(ex, "Exception while creating a SharePoint Group specific to LN and associating it with a claim", (int)LNLoggingEvents.LNWebFeatureReceiverIssue, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
            }
        }
        #endregion
    }

     /// <summary>
    /// Defines Logging Event IDs specific to LN feature receivers
    /// </summary>
    public enum LNLoggingEvents
    {
        // Error Starts from 0
        /// <summary>
        /// Logging events to catch issues in LNSiteCollectionFeatureReceiver
        /// </summary>
        LNSiteCollectionFeatureReceiverIssue = 0,

        /// <summary>
        /// Logging events to catch issues in  LNWebFeatureReceiver Class Methods
        /// </summary>
        LNWebFeatureReceiverIssue = 1
    }
}
