namespace Dorveren.PublicSector
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Web.UI.WebControls.WebParts;
    using Dorveren.CompanyOn.Core;
    using Dorveren.CompanyOn.WebParts;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;

    #region Creating SharePoint site during feature activation.

    /// <summary>
    /// This class creates a SharePoint site under which all the Web Parts and components will deployed for PublicSector mobile application.
    /// </summary>
    [Guid("9d01d3f0-3c88-4b5e-ac25-07432c2d91c9")]
    public class DorverenPublicSectorWebEventReceiver : CompanionWebFeatureReceiver
    {
        /// <summary>
        /// Gets the ID of web zone used to add Web Parts displayed on the left side of a two column page.
        /// </summary>
        protected override string LeftWebZoneID
        {
            get
            {
                // This ID must match the left zone on the page layout the base class provisions; a
                // mismatch leaves the start page with no zone to land in.
                return "g_6F6E0035DE60469B951DB75092DCAD30";
            }
        }

        /// <summary>
        /// Gets the ID of web zone used to add Web Parts displayed on the right side of a two column page.
        /// </summary>
        protected override string CompanyOnWebZoneID
        {
            get
            {
                // Must match the right-hand zone ID on the same layout for the tool Web Parts to
                // be placed.
                return "g_7A4BCB714B4D4C74B8BD6D60B637BF01";
            }
        }

        /// <summary>
        /// Gets the URL of the image to be used as application icon URL. This URL will be used to add the application icon on the application navigation pane appear in the left side of the pages created while creating application associated Site.
        /// </summary>
        protected override string SiteIconPath
        {
            get
            {
                // Server-relative path under _layouts, so the icon resolves the same way on every
                // site of the farm.
                return "/_layouts/Images/Dorveren.CompanyOn/application-icons/PublicSector.png";
            }
        }

        /// <summary>
        /// Gets the list of Web Parts displayed on the left side of a two column page.
        /// </summary>
        protected override List<WebPart> LeftZoneWebParts
        {
            get
            {
                List<WebPart> webPartList = new List<WebPart>();

                // Each Web Part is built in its own try block so a failure to create one is logged
                // and the page still gets the others; the returned list can therefore be empty.
                try
                {
                    // Title and AppName both use the application name, which is how the container
                    // identifies which application to start.
                    ApplicationContainerWebPart applicationStartPage = new ApplicationContainerWebPart() { Title = Constants.ApplicationName, AppName = Constants.ApplicationName };
                    webPartList.Add(applicationStartPage);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Application Container, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", default(int), EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
                }

                return webPartList;
            }
        }

        /// <summary>
        /// Gets the list of Web Parts displayed on the right side of a two column page.
        /// </summary>
        protected override List<WebPart> CompanyOnZoneWebParts
        {
            get
            {
                List<WebPart> webPartList = new List<WebPart>();

                // Same pattern as the left zone: every Web Part is isolated, so the list holds
                // only those that were created without error, in the order tried here.
                try
                {
                    // The order of the Add calls sets the order of the Web Parts in the right-hand
                    // zone.
                    MapWebPart mapWebPart = new MapWebPart();
                    // Map, currency converter and documentation allow connections; favourites and
                    // the translator keep the default.
                    mapWebPart.AllowConnect = true;
                    // Titles, descriptions and help links come from the Dorveren.CompanyOn resource
                    // file, so a missing key affects only the text shown, and a throw here is
                    // caught by this block.
                    mapWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", "Dorveren.CompanyOn");
                    mapWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", "Dorveren.CompanyOn");
                    mapWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", "Dorveren.CompanyOn");
                    // Modal help opens the HelpUrl in a dialog rather than navigating away from
                    // the page.
                    mapWebPart.HelpMode = WebPartHelpMode.Modal;
                    webPartList.Add(mapWebPart);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Map Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", default(int), EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
                }

                try
                {
                    FavoritesWebPart favoritesWebPart = new FavoritesWebPart();
                    favoritesWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Title", "Dorveren.CompanyOn");
                    favoritesWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", "Dorveren.CompanyOn");
                    favoritesWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", "Dorveren.CompanyOn");
                    favoritesWebPart.HelpMode = WebPartHelpMode.Modal;
                    webPartList.Add(favoritesWebPart);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of ShortCut Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", default(int), EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
                }

                try
                {
                    LanguageTranslator languageTranslator = new LanguageTranslator();
                    languageTranslator.Title = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", "Dorveren.CompanyOn");
                    languageTranslator.Description = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", "Dorveren.CompanyOn");
                    languageTranslator.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", "Dorveren.CompanyOn");
                    languageTranslator.HelpMode = WebPartHelpMode.Modal;
                    webPartList.Add(languageTranslator);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Language Translator Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", default(int), EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
                }

                try
                {
                    CurrencyConverterWebPart currencyConverterWebPart = new CurrencyConverterWebPart();
                    currencyConverterWebPart.AllowConnect = true;
                    currencyConverterWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Title", "Dorveren.CompanyOn");
                    currencyConverterWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Description", "Dorveren.CompanyOn");
                    currencyConverterWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", "Dorveren.CompanyOn");
                    currencyConverterWebPart.HelpMode = WebPartHelpMode.Modal;
                    webPartList.Add(currencyConverterWebPart);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Currency Converter Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", default(int), EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
                }

                try
                {
                    DocumentationWebPart documentationWebPart = new DocumentationWebPart();
                    documentationWebPart.AllowConnect = true;
                    documentationWebPart.Title = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Title", "Dorveren.CompanyOn");
                    documentationWebPart.Description = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Description", "Dorveren.CompanyOn");
                    documentationWebPart.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Help_URL", "Dorveren.CompanyOn");
                    documentationWebPart.HelpMode = WebPartHelpMode.Modal;
                    webPartList.Add(documentationWebPart);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Documenatation Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", default(int), EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
                }

                return webPartList;
            }
        }

        /// <summary>
        /// Activate the site and creates the Web Parts for the PublicSector application.
        /// </summary>
        /// <param name="properties">An object that represents the properties of a feature receiver event.</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The base activation runs first so the site and its pages exist before the group and
            // claim are set up; a failure in the group setup below is logged and does not undo
            // that work.
            base.FeatureActivated(properties);

            try
            {
                // The feature is scoped to a web, so Parent is expected to be an SPWeb; if it is
                // not, web is null and the next call throws, which lands in the catch below.
                SPWeb web = properties.Feature.Parent as SPWeb;
                List<SPRoleDefinition> defaultRoleDefinitionList = new List<SPRoleDefinition>();

                defaultRoleDefinitionList.Add(web.RoleDefinitions.GetByType(SPRoleType.Reader));
                defaultRoleDefinitionList.Add(web.RoleDefinitions.GetByType(SPRoleType.Contributor));

                // Include permission 'Dorveren Application Access'
                SPRoleDefinition customRoleDefinition = Utilities.GetRoleDefinitionByNameInWeb(web, "Dorveren Application Access");
                // The custom permission level is optional: when it is missing the group is still
                // created with only Reader and Contributor, and the gap is only traced, not
                // raised.
                if (customRoleDefinition != null)
                {
                    defaultRoleDefinitionList.Add(customRoleDefinition);
                }
                else
                {
                    Logger.TraceToDeveloper("Permission is not defined. This can have implications on the permission levels of users working on Dorveren Applications.", default(int), TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
                }

                // The group receives every role definition gathered above, and the claim ties
                // membership to users presenting that claim type and value.
                Utilities.CreateSharePointGroupAndAssociateClaim(web, Constants.PublicSectorSharePointGroupName, Constants.PublicSectorSharePointGroupDescription, defaultRoleDefinitionList, Constants.PublicSectorClaimType, Constants.PublicSectorClaimName, Constants.PublicSectorClaimNote);
            }
            catch (Exception exception)
            {
                // Errors are logged rather than rethrown, so feature activation reports success
                // even when the group or claim was not created.
                Logger.LogToOperations(exception, "Exception while creating a SharePoint Group specific to PublicSector and associating it with a claim.", default(int), EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
            }
        }
    }
    #endregion Creating SharePoint site during feature activation.
}
