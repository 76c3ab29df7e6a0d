/*
 * Configures a SharePoint web feature by overriding the base companion receiver's zone IDs, site
 * icon path and the web parts for the left and main zones, then adds group setup to activation.
 * Each web-part property builds a fresh list on every read. Each part is created in its own try
 * block, so a failure is logged to operations and drops only that part. FeatureActivated runs the
 * base activation first and only then collects role definitions and creates a SharePoint group
 * tied to a claim. Any exception in that later step is logged rather than rethrown.
 */
namespace Dorveren.XM
{
    using System;
    using System.Collections.Generic;
    using System.Web.UI.WebControls.WebParts;
    using Dorveren.CompanyOn.Core;
    using Dorveren.CompanyOn.WebParts;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;

    /// <summary>
    /// Holds no state of its own; every value it supplies is either a literal or built anew on each
    /// property access.
    /// </summary>
    public class XMWebFeatureReceiver : CompanionWebFeatureReceiver
    {
        protected override string LeftWebZoneID
        {
            get { return "g_F5B169EFAF694E6B9803C894B5EE7E3D"; }
        }

        protected override string CompanyOnWebZoneID
        {
            get { return "g_FAC7E4E2BD5C4C86B07AC3397D452BA5"; }
        }

        /// <summary>
        /// Server-relative path under _layouts, returned as a literal with no check that the image
        /// exists.
        /// </summary>
        protected override string SiteIconPath
        {
            get { return "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_expenses.png"; }
        }

        protected override List<WebPart> LeftZoneWebParts
        {
            get
            {
                // Because a new list is built on each read, callers never share a cached list; if
                // the container part fails, an empty list is returned rather than null.
                List<WebPart> leftZoneWebParts = new List<WebPart>();

                try
                {
                    ApplicationContainerWebPart applicationContainerWebPart = new ApplicationContainerWebPart();
                    // Title and AppName both take the same application name constant, so the two
                    // properties always hold the same value.
                    applicationContainerWebPart.Title = Constants.ApplicationName;
                    applicationContainerWebPart.AppName = Constants.ApplicationName;
                    leftZoneWebParts.Add(applicationContainerWebPart);
                }
                catch (Exception e)
                {
                    // The exception is logged with event ID 1 at Error severity and swallowed, so
                    // activation goes on without the container part.
                    Logger.LogToOperations(e, "Exception while creating an instance of Application Container Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation.", 1, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                }

                return leftZoneWebParts;
            }
        }

        protected override List<WebPart> CompanyOnZoneWebParts
        {
            get
            {
                // Parts are added in a fixed order: map, favorites, language translator, currency
                // converter. A part whose block throws is skipped and the rest keep their relative
                // order; for example, if the favorites block fails, the list holds three parts
                // with the map first.
                List<WebPart> companyOnWebParts = new List<WebPart>();

                try
                {
                    MapWebPart mapWebPart = new MapWebPart();
                    // AllowConnect is set only on the map and currency converter parts; the
                    // favorites and translator parts keep their default.
                    mapWebPart.AllowConnect = true;
                    // Title, description and help URL come from the shared CompanyOn resource file
                    // rather than this application's constants, so the displayed text follows that
                    // file's localized strings.
                    mapWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    mapWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    mapWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    // Modal help mode is applied to all four parts in this list.
                    mapWebPart.HelpMode = WebPartHelpMode.Modal;
                    companyOnWebParts.Add(mapWebPart);
                }
                catch (Exception e)
                {
                    Logger.LogToOperations(e, "Exception while creating an instance of Map Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 1, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                }

                try
                {
                    FavoritesWebPart shortCutWebPart = new FavoritesWebPart();
                    shortCutWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    shortCutWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    shortCutWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    shortCutWebPart.HelpMode = WebPartHelpMode.Modal;
                    companyOnWebParts.Add(shortCutWebPart);
                }
                catch (Exception e)
                {
                    Logger.LogToOperations(e, "Exception while creating an instance of ShortCut Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 1, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                }

                try
                {
                    LanguageTranslator languageConverterWebPart = new LanguageTranslator();
                    languageConverterWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    languageConverterWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    languageConverterWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    languageConverterWebPart.HelpMode = WebPartHelpMode.Modal;
                    companyOnWebParts.Add(languageConverterWebPart);
                }
                catch (Exception e)
                {
                    Logger.LogToOperations(e, "Exception while creating an instance of Language Translator Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 1, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                }

                try
                {
                    CurrencyConverterWebPart currencyConvertWebPart = new CurrencyConverterWebPart();
                    currencyConvertWebPart.AllowConnect = true;
                    currencyConvertWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    currencyConvertWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    currencyConvertWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    currencyConvertWebPart.HelpMode = WebPartHelpMode.Modal;
                    companyOnWebParts.Add(currencyConvertWebPart);
                }
                catch (Exception e)
                {
                    Logger.LogToOperations(e, "Exception while creating an instance of Currency Converte Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 1, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                }

                return companyOnWebParts;
            }
        }

        /// <summary>
        /// The base call sits outside the try, so an exception from it propagates to the caller.
        /// Errors in the group setup that follows are only logged.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // calling the Base FeatureActivated first because the site structure has to get created in the base class before the roles can be created
            base.FeatureActivated(properties);
            try
            {
                // If the feature's parent is not an SPWeb, web is null and the next access throws.
                // That exception is caught below and logged, so activation still completes.
                SPWeb web = properties.Feature.Parent as SPWeb;
                // Reader and Contributor are added unconditionally and in that order, ahead of the
                // optional custom role.
                const SPRoleType ReaderRoleType = SPRoleType.Reader;
                const SPRoleType ContributorRoleType = SPRoleType.Contributor;
                List<SPRoleDefinition> roleDefinitions = new List<SPRoleDefinition>();
                roleDefinitions.Add(web.RoleDefinitions.GetByType(ReaderRoleType));
                roleDefinitions.Add(web.RoleDefinitions.GetByType(ContributorRoleType));
                SPRoleDefinition companyOnUsersWithAppPermissionsRoleDefinition = Utilities.GetRoleDefinitionByNameInWeb(web, Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName);
                // The custom role is optional. When the lookup returns null, the group gets only
                // Reader and Contributor, and the gap is logged as an error instead of stopping
                // activation.
                if (companyOnUsersWithAppPermissionsRoleDefinition != null)
                {
                    roleDefinitions.Add(companyOnUsersWithAppPermissionsRoleDefinition);
                }
                else
                {
                    Logger.LogToOperations("The permission - " + Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName + " is not defined. This can have implications on the permission levels of users working on Dorveren Applications", 1, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                }

                // Receives two or three role definitions, depending on the branch above. The group
                // name, description and claim details all come from this application's constants.
                Utilities.CreateSharePointGroupAndAssociateClaim(web, Constants.XMSharePointGroupName, Constants.XMSharePointGroupDescription, roleDefinitions, Constants.XMClaimType, Constants.XMClaimName, Constants.XMClaimNote);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so a failure in group or claim setup does
                // not fail the feature activation once the base structure has been created.
                Logger.LogToOperations(e, "Exception while creating a SharePoint Group specific to LN and associating it with a claim", 1, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
            }
        }
    }
}
