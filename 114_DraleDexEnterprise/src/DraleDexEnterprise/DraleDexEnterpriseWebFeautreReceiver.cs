/*
 * Supplies the page layout for a SharePoint feature to its CompanionWebFeatureReceiver base (two
 * web part zone identifiers, a site icon path and the web parts for each zone) and adds its own
 * steps to the feature lifecycle. Each zone property builds a fresh list on every read and wraps
 * each web part in its own try block, so a part that fails is logged and left out while the rest
 * are still added. On activation the base class runs first; then the feature's site is resolved,
 * Reader, Contributor and an optional named role definition are gathered, and a SharePoint group
 * tied to a claim is created with them. Any failure in that group step is logged and swallowed, so
 * activation itself still completes. On installation the parent site is resolved and its service
 * locator configuration is read.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.WebParts;
using DraleDexEnterprise.Loggers;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.SharePoint.Common.ServiceLocation;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;

namespace DraleDexEnterprise
{
    /// <summary>
    /// Fixed GUID identity for this receiver type; changing it gives the type a different identity.
    /// </summary>
    [Guid("0d0a9f52-6fdf-4796-a043-d2d90dd26ca8")]
    public class DraleDexEnterpriseWebFeautreReceiver : CompanionWebFeatureReceiver
    {
        /// <summary>
        /// Identifier of the left web part zone, returned as a fixed string on every read.
        /// </summary>
        protected override string LeftWebZoneID
        {
            get
            {
                return "g_BBCED06C5B6841BE82EB87B9ABCFBB6C";
            }
        }

        /// <summary>
        /// Identifier of the zone that receives the CompanyOn web parts, also a fixed string.
        /// </summary>
        protected override string CompanyOnWebZoneID
        {
            get
            {
                return "g_1B24CF1E87344B068BA43CDB36A5998D";
            }
        }

        protected override string SiteIconPath
        {
            get
            {
                return "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_manufacturing.png";
            }
        }

        /// <summary>
        /// Builds a new list on each read, so no list is shared between callers. If creating or
        /// configuring the container part throws, the error is logged and an empty list is returned
        /// instead of an exception.
        /// </summary>
        protected override List<WebPart> LeftZoneWebParts
        {
            get
            {
                List<WebPart> webParts = new List<WebPart>();

                try
                {
                    ApplicationContainerWebPart applicationContainerWebPart = new ApplicationContainerWebPart();
                    // Title and AppName both take the same application name constant.
                    applicationContainerWebPart.Title = Constants.ApplicationName;
                    applicationContainerWebPart.AppName = Constants.ApplicationName;
                    webParts.Add(applicationContainerWebPart);
                }
                catch (System.Exception e)
                {
                    Logger.LogToOperations(e, "Exception while creating an instance of Application Container Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation.", (int)SocialEnterpriseErrorCategories.ApplicationContainer, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }
                return webParts;
            }
        }

        /// <summary>
        /// Holds four web parts, added in this order: map, favorites, language translator, currency
        /// converter. Each sits in its own try block, so a failure drops only that part. For
        /// example, if the translator's constructor throws, the returned list holds three parts:
        /// map, favorites and currency converter.
        /// </summary>
        protected override List<WebPart> CompanyOnZoneWebParts
        {
            get
            {
                List<WebPart> webParts = new List<WebPart>();

                try
                {
                    MapWebPart mapWebPart = new MapWebPart();
                    // Only the map and the currency converter have AllowConnect set, which allows
                    // them to take part in web part connections.
                    mapWebPart.AllowConnect = true;
                    // Title, description and help URL come from resource keys in the CompanyOn
                    // resource file, so they follow the current culture at the moment the list is
                    // built.
                    mapWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    mapWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    mapWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    // Help opens in modal mode, the same setting for every part in this zone.
                    mapWebPart.HelpMode = WebPartHelpMode.Modal;
                    webParts.Add(mapWebPart);
                }
                catch (System.Exception e)
                {
                    Logger.LogToOperations(e, "Exception while creating an instance of Map Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)SocialEnterpriseErrorCategories.ApplicationContainer, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                try
                {
                    FavoritesWebPart linksWebPart = new FavoritesWebPart();
                    linksWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    linksWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    linksWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    linksWebPart.HelpMode = WebPartHelpMode.Modal;
                    webParts.Add(linksWebPart);
                    
                }
                catch (System.Exception e)
                {
                    Logger.LogToOperations(e, "Exception while creating an instance of ShortCut Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)SocialEnterpriseErrorCategories.ApplicationContainer, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                try
                {
                    LanguageTranslator languageTranslator = new LanguageTranslator();
                    languageTranslator.Title = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    languageTranslator.Description = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    languageTranslator.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    languageTranslator.HelpMode = WebPartHelpMode.Modal;
                    webParts.Add(languageTranslator);

                }
                catch (System.Exception e)
                {
                    Logger.LogToOperations(e, "Exception while creating an instance of Language Translator Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)SocialEnterpriseErrorCategories.ApplicationContainer, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                try
                {
                    CurrencyConverterWebPart currencyConverterWebPart = new CurrencyConverterWebPart();
                    currencyConverterWebPart.AllowConnect = true;
                    currencyConverterWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    currencyConverterWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    currencyConverterWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    currencyConverterWebPart.HelpMode = WebPartHelpMode.Modal;
                    webParts.Add(currencyConverterWebPart);
                }
                catch (System.Exception e)
                {
                    Logger.LogToOperations(e, "Exception while creating an instance of Currency Converte Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)SocialEnterpriseErrorCategories.ApplicationContainer, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                // May hold anywhere from zero to four parts, depending on how many blocks above
                // finished without an exception.
                return webParts;
            }
        }

        /// <summary>
        /// Start of overrides.
        /// </summary>
        public override void FeatureInstalled(Microsoft.SharePoint.SPFeatureReceiverProperties properties)
        {
            // A web-scoped parent resolves to its containing site; without a site there is nothing
            // to look up.
            SPFeature feature = properties.Feature;
            // Installation stops silently when there is no feature to resolve.
            if (feature == null)
            {
                return;
            }
            SPSite parentSite = GetParentSite(feature);
            // A parent that is neither a web nor a site yields null here, and installation stops.
            if (parentSite == null)
            {
                return;
            }
            
            // The locator is scoped to the parent site, so the configuration read comes from that
            // site collection.
            IServiceLocator serviceLocator = SharePointServiceLocator.GetCurrent(parentSite);
            IServiceLocatorConfig serviceLocatorConfig = serviceLocator.GetInstance<IServiceLocatorConfig>();
        }

        /// <summary>
        /// The site of the feature's parent: a web parent resolves to its containing site.
        /// </summary>
        private static SPSite GetParentSite(SPFeature feature)
        {
            SPWeb parentWeb = feature.Parent as SPWeb;
            // If Parent is a site it is returned directly; if it is any other type, the result is
            // null.
            return parentWeb != null ? parentWeb.Site : feature.Parent as SPSite;
        }

        /// <summary>
        /// Adds nothing of its own; deactivation is handled entirely by the base class.
        /// </summary>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
            base.FeatureDeactivating(properties);
        }
    
		public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The base activation runs before the try block, so an exception from it is not caught
            // here and propagates out of this method.
            base.FeatureActivated(properties);
            try
            {
                // A web parent resolves to its containing site; any resulting exception is caught
                // and logged below.
                SPSite theSite = GetParentSite(properties.Feature);
                
                // Give access to the new group
                List<SPRoleDefinition> permissionsForNewGroup = new List<SPRoleDefinition>();
                // Reader and Contributor are taken from the root web, so the group's rights are
                // defined at the site collection's top-level web.
                permissionsForNewGroup.Add(theSite.RootWeb.RoleDefinitions.GetByType(SPRoleType.Reader));
                permissionsForNewGroup.Add(theSite.RootWeb.RoleDefinitions.GetByType(SPRoleType.Contributor));                
                
                // The custom role definition is optional. When it is not found, a warning is
                // logged and the group is still created with Reader and Contributor only.
                SPRoleDefinition spRoleDefinition = Utilities.GetRoleDefinitionByNameInWeb(theSite.RootWeb, "Dorveren Application Access");
                if (spRoleDefinition != null)
                {
                    permissionsForNewGroup.Add(spRoleDefinition);
                }
                else
                {                    
                    Logger.LogToOperations("The permission is not defined. This can have implications on the permission levels of users working on Dorveren Applications",
                        (int)SocialEnterpriseErrorCategories.WebFeatureReceiver, EventSeverity.Warning, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                // Creates the group on the root web with the gathered role definitions and
                // associates it with the configured claim type, name and note.
                Utilities.CreateSharePointGroupAndAssociateClaim(theSite.RootWeb,
                                                                Constants.SocialEnterpriseSharePointGroupName,
                                                                Constants.SocialEnterpriseSharePointGroupDescription,
                                                                permissionsForNewGroup,
                                                                Constants.SocialEnterpriseClaimType,
                                                                Constants.SocialEnterpriseClaimName,
                                                                Constants.SocialEnterpriseClaimNote);

            }
            catch (System.Exception e)
            {
                // Logged at Error severity and not rethrown, so feature activation reports success
                // even when the group or claim was not created.
                Logger.LogToOperations(e,
                                           "Exception while creating a SharePoint Group specific to SocialEnterprise and associating it with a claim",
                                    (int)SocialEnterpriseErrorCategories.WebFeatureReceiver,
                                    EventSeverity.Error,
                                    Constants.SocialEnterpriseDiagnosticAreaCategoryName);
            }
        }
    }
}
