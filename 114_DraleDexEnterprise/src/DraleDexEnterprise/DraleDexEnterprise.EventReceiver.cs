namespace DraleDexEnterprise
{
    #region
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Web;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Threading;
    using System.Web.UI.WebControls.WebParts;
    using Dorveren.CompanyOn.Core;
    using Dorveren.CompanyOn.WebParts;
    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Practices.SharePoint.Common.ServiceLocation;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.WebPartPages;
    using Microsoft.SharePoint.WebControls;
    using WebPart = System.Web.UI.WebControls.WebParts.WebPart;
    using GenericWebPart = Dorveren.CompanyOn.WebParts.GenericWebPart;
    #endregion

    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// Activation event handles configuration of the welcome page, creation and configuration of webparts.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>
    [Guid("19223126-6e3c-48ce-a6d7-694d3eda8681")]
    public class DraleDexEnterpriseEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Application view data.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList =
            new ReadOnlyCollection<ApplicationViewData>(
                new[]
                {
                    new ApplicationViewData(
                        "Dorveren Social Enterprise - Home",
                        "lid://draledex",
                        "10.2",
                        "Home",
                        "{Hostname}:{Port}"),
                           new ApplicationViewData(
                        "Dorveren Social Enterprise - Share",
                        "lid://draledex",
                        "10.2",
                        "ShareView",
                        "{Hostname}:{Port}/workspace/share"),
                         new ApplicationViewData(
                        "Dorveren Social Enterprise - Message",
                        "lid://draledex",
                        "10.2",
                        "ShareMessageView",
                        "{Hostname}:{Port}/workspace/sharemessage"),
                             new ApplicationViewData(
                        "Dorveren Social Enterprise - Recommended Colleagues",
                        "lid://draledex",
                        "10.2",
                        "RecommendedColleagues",
                        "{Hostname}:{Port}/workspace/recommendations"),
                              new ApplicationViewData(
                        "Dorveren Social Enterprise - New Registered Users",
                        "lid://draledex",
                        "10.2",
                        "NewlyRegisteredUsers",
                        "{Hostname}:{Port}/workspace/registeredusers"),
                                new ApplicationViewData(
                        "Dorveren Social Enterprise - Recommended Groups",
                        "lid://draledex",
                        "10.2",
                        "RecommendedGroups",
                        "{Hostname}:{Port}/workspace/recommendedgroups")
                });

        /// <summary>
        /// Diagnostic Categories if needs to be added
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>
        {
            Constants.SocialEnterpriseDiagnosticCategoryName
        };


        /// <summary>
        /// Gets the title for the subsite.
        /// </summary>
        public string WebTitle
        {
            // Returns the shared site title constant. WebDescription returns this same constant.
            get
            {
                // The title comes from Constants, not from a resource file, so it is the same in
                // every UI culture.
                return Constants.SocialEnterpriseSiteTitle;
            }
        }


        /// <summary>
        /// Gets the URL for the subsite.
        /// </summary>
        public string WebURL
        {
            // An empty string rather than null.
            get
            {
                // Always the empty string; callers get "" and never null.
                return "";
            }
        }

        /// <summary>
        /// Gets the description for the subsite.
        /// </summary>
        public string WebDescription
        {
            // Returns Constants.SocialEnterpriseSiteTitle, the same value as WebTitle, so title
            // and description always match.
            get
            {
                // Changing the title constant also changes this description.
                return Constants.SocialEnterpriseSiteTitle;
            }
        }

        /// <summary>
        /// Gets the template type for the subsite.
        /// </summary>
        public string WebTemplate
        {
            // "STS" is the SharePoint team site template name.
            get
            {
                // A fixed template name with no configuration number appended.
                return "STS";
            }
        }

        /// <summary>
        /// Gets a value indicating whether the subsite has unique permissions.
        /// </summary>
        public bool UseUniquePermissions
        {
            // Always true; nothing in this class switches it.
            get
            {
                // A constant result, so every caller sees unique permissions requested.
                return true;
            }
        }

        /// <summary>
        /// Gets the GUID of the web feature.
        /// </summary>
        public Guid WebFeatureId
        {
            // Forwards to Constants.SocialEnterpriseWebFeatureId, so the GUID is defined in one
            // place.
            get { return Constants.SocialEnterpriseWebFeatureId; }
        }

        /// <summary>
        /// Gets the relative URL of the application icon.
        /// </summary>
        protected string SiteIconPath
        {
            // A server-relative path under the _layouts images folder, shared by all site
            // collections on the server.
            get { return "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_myday.png"; }
        }

        /// <summary>
        /// Gets the ID of the web zone of the default page that corresponds to the left-side web parts. 
        /// </summary>
        protected string LeftWebZoneID
        {
            // This zone ID must match a web part zone on the page the welcome page points to.
            // FeatureActivated passes it to AddWebPartsToWebPartZone, and an AddWebPart failure
            // for an unknown zone is caught and logged per web part, not raised.
            get { return "g_BBCED06C5B6841BE82EB87B9ABCFBB6C"; }
        }

        /// <summary>
        /// Gets the ID of the web part zone of the default page that correspons to the CompanyOn web parts.
        /// </summary>
        protected string CompanyOnWebZoneID
        {
            // The zone that receives CompanyOnZoneWebParts. Like LeftWebZoneID it has to match a
            // zone ID in the welcome page markup.
            get { return "g_1B24CF1E87344B068BA43CDB36A5998D"; }
        }

        /// <summary>
        /// Gets the application container web part for the left side of the default page.
        /// </summary>
        protected List<WebPart> LeftZoneWebParts
        {
            // The getter builds a new list with new web part instances on every read.
            // FeatureActivated reads it once and hands the list straight to
            // AddWebPartsToWebPartZone.
            get
            {
                // Starts empty. If construction below fails, the empty list is returned, and
                // AddWebPartsToWebPartZone then returns early because its Count check fails.
                var webPartList = new List<WebPart>();
                // Construction is wrapped so a failure creating the container does not stop
                // feature activation.
                try
                {
                    // AddWebPartsToWebPartZone checks for duplicates by type name, so only one
                    // ApplicationContainerWebPart is ever added to the page.
                    var wpApplicationContainer = new ApplicationContainerWebPart();
                    // Title and AppName are both set to Constants.ApplicationName.
                    wpApplicationContainer.Title = Constants.ApplicationName;
                    wpApplicationContainer.AppName = Constants.ApplicationName;
                    webPartList.Add(wpApplicationContainer);
                    // Logged before the part is actually placed on a page; this only means it was
                    // added to the returned list.
                    Logger.TraceToDeveloper("Social Enterprise Successfully added Application Container Web Part To Left Zone");
                }
                catch (Exception exception)
                {
                    // Logged at Error level and swallowed; the getter still returns whatever the
                    // list holds.
                    Logger.LogToOperations(exception, "Exception while creating an instance of Application Container Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                // Holds either one web part or none.
                return webPartList;

            }
        }

        /// <summary>
        /// Gets a collection of <see cref="T:System.Web.UI.WebControls.WebParts.WebPart" /> 
        /// controls for configuring default page for right side of the page.
        /// </summary>
        protected List<WebPart> CompanyOnZoneWebParts
        {
            // Builds up to seven web parts in a fixed order: translator, currency converter, map,
            // favorites, then three GenericWebPart instances. Each one has its own try block, so
            // one failing part is left out and the rest are still returned. Each read creates new
            // instances.
            get
            {
                // Parts are only appended after they are fully set up, so a part whose setup
                // throws never reaches the list.
                var webPartList = new List<WebPart>();
                // Title, description and help URL all come from the CompanyOn resource file
                // through Utilities.GetLocalizedString.
                try
                {
                    // A new LanguageTranslator instance. AddWebPartsToCompanyonWebPartZone skips
                    // it if a web part of the same type is already on the page.
                    var wpLanguageTranslator = new LanguageTranslator();
                    wpLanguageTranslator.Title =
                            Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpLanguageTranslator.Description =
                            Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpLanguageTranslator.HelpUrl =
                        Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    // Modal help mode shows the HelpUrl page in a modal dialog instead of the
                    // current window.
                    wpLanguageTranslator.HelpMode = WebPartHelpMode.Modal;
                    webPartList.Add(wpLanguageTranslator);
                }
                catch(Exception exception)
                {
                    // The error is logged and the next part is still built.
                    Logger.LogToOperations(exception, "Exception while creating an instance of Language Translator Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                }

                // A separate try block, so a translator failure above does not prevent this part.
                try
                {
                    var wpCurrencyConverter = new CurrencyConverterWebPart();
                    // Connections are allowed on the currency converter and the map, but not set
                    // on the translator or favorites parts.
                    wpCurrencyConverter.AllowConnect = true;
                    wpCurrencyConverter.Title =
                            Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpCurrencyConverter.Description =
                        Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpCurrencyConverter.HelpUrl =
                        Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpCurrencyConverter.HelpMode = WebPartHelpMode.Modal;
                    // Appended second, after the translator, when both succeed.
                    webPartList.Add(wpCurrencyConverter);
                }
                catch(Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Currency Converte Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                // Map part, set up the same way as the currency converter, including AllowConnect.
                try
                {
                    var wpMap = new MapWebPart();
                    // Allows web part connections for this part.
                    wpMap.AllowConnect = true;
                    wpMap.Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpMap.Description =
                        Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpMap.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    // Modal help, as with the other CompanyOn parts.
                    wpMap.HelpMode = WebPartHelpMode.Modal;
                    webPartList.Add(wpMap);
                }
                catch (Exception exception)
                {
                    // Logged and skipped; the later parts are unaffected.
                    Logger.LogToOperations(exception, "Exception while creating an instance of Map Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                // Favorites part, localized from the CompanyOn resource file.
                try
                {
                    var wpFavorites = new FavoritesWebPart();
                    wpFavorites.Title =
                                    Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Title", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpFavorites.Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpFavorites.HelpUrl =
                        Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", Dorveren.CompanyOn.Core.Constants.CompanyOnResourceFile);
                    wpFavorites.HelpMode = WebPartHelpMode.Modal;
                    // Appended fourth when all earlier parts succeeded.
                    webPartList.Add(wpFavorites);
                }
                catch(Exception exception)
                {
                    // Logs the failure and continues with the GenericWebPart instances.
                    Logger.LogToOperations(exception, "Exception while creating an instance of ShortCut Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }


                // The three GenericWebPart instances share one type.
                // AddWebPartsToCompanyonWebPartZone tells them apart by ApplicationLogicalIdPrefix
                // plus ApplicationViewName, not by type name.
                try
                {
                    // Localized from Constants.SocialResourceFile, not the CompanyOn resource file
                    // used by the parts above.
                    var wpNewlyRegisteredUsers = new GenericWebPart();
                    wpNewlyRegisteredUsers.Title = Utilities.GetLocalizedString("$Resources:draledex_newly_registered_users_title", Constants.SocialResourceFile);
                    wpNewlyRegisteredUsers.Description = Utilities.GetLocalizedString("$Resources:draledex_newly_registered_users_desc", Constants.SocialResourceFile);
                    wpNewlyRegisteredUsers.HelpMode = WebPartHelpMode.Modal;
                    // The catalog icon and the title icon use the same 20x20 image.
                    wpNewlyRegisteredUsers.CatalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_newly_registered_colleagues_20x20.png";
                    wpNewlyRegisteredUsers.TitleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_newly_registered_colleagues_20x20.png";
                    // The prefix matches the LogicalID Prefix written to the Applications and
                    // Application Views lists in FeatureActivated.
                    wpNewlyRegisteredUsers.ApplicationLogicalIdPrefix = "lid://draledex";
                    // "NewlyRegisteredUsers" is the same ViewID as one of the entries in
                    // ApplicationViewList, which links this part to that view row.
                    wpNewlyRegisteredUsers.ApplicationViewName = "NewlyRegisteredUsers";
                    // A string "false", not a bool.
                    wpNewlyRegisteredUsers.ShowCustomSettings = "false";
                    webPartList.Add(wpNewlyRegisteredUsers);
                    // Logged through LogToOperations, not the developer trace used elsewhere.
                    Logger.LogToOperations("Adding newly registered users Webpart in Feature Activation");
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Recommended Colleagues Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                // A second GenericWebPart, for the RecommendedGroups view.
                try
                {
                    var wpRecommendedGroups = new GenericWebPart();
                    wpRecommendedGroups.Title = Utilities.GetLocalizedString("$Resources:draledex_recommendedgroups_title", Constants.SocialResourceFile);
                    wpRecommendedGroups.Description = Utilities.GetLocalizedString("$Resources:draledex_recommendedgroups_desc", Constants.SocialResourceFile);
                    wpRecommendedGroups.HelpMode = WebPartHelpMode.Modal;
                    wpRecommendedGroups.CatalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_recommended_groups_20x20.png";
                    wpRecommendedGroups.TitleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_recommended_groups_20x20.png";
                    wpRecommendedGroups.ApplicationLogicalIdPrefix = "lid://draledex";
                    // Matches the "RecommendedGroups" ViewID in ApplicationViewList; the prefix
                    // and view pair is what makes this part distinct from the other GenericWebPart
                    // instances.
                    wpRecommendedGroups.ApplicationViewName = "RecommendedGroups";
                    // Custom settings hidden, as for the other GenericWebPart instances.
                    wpRecommendedGroups.ShowCustomSettings = "false";
                    webPartList.Add(wpRecommendedGroups);
                    Logger.LogToOperations("Adding Recommended Groups Webpart in Feature Activation");
                }
                catch (Exception exception)
                {
                    // Logged and swallowed; the colleagues part below is still attempted.
                    Logger.LogToOperations(exception, "Exception while creating an instance of Recommended Colleagues Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

                // The third GenericWebPart, for the RecommendedColleagues view.
                try
                {
                    var wpRecommendedColleagues = new GenericWebPart();
                    wpRecommendedColleagues.Title = Utilities.GetLocalizedString("$Resources:draledex_recommendedcolleagues_title", Constants.SocialResourceFile);
                    wpRecommendedColleagues.Description = Utilities.GetLocalizedString("$Resources:draledex_recommendedcolleagues_desc", Constants.SocialResourceFile);
                    wpRecommendedColleagues.HelpMode = WebPartHelpMode.Modal;
                    wpRecommendedColleagues.CatalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_recommended_colleagues_20x20.png";
                    wpRecommendedColleagues.TitleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_recommended_colleagues_20x20.png";
                    wpRecommendedColleagues.ApplicationLogicalIdPrefix = "lid://draledex";
                    // Matches the "RecommendedColleagues" ViewID in ApplicationViewList.
                    wpRecommendedColleagues.ApplicationViewName = "RecommendedColleagues";
                    wpRecommendedColleagues.ShowCustomSettings = "false";
                    // No trace is logged after this part is added, unlike the two GenericWebPart
                    // blocks above.
                    webPartList.Add(wpRecommendedColleagues);
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Exception while creating an instance of Recommended Colleagues Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }


                // Holds between zero and seven parts, depending on how many constructions
                // succeeded.
                return webPartList;
            }
        }

        /// <summary>
        /// The feature deacativation method.
        /// Restores the default welcome page and removes the enterprise component mappings.
        /// </summary>
        /// <param name="properties">Properties object for the receiver.</param>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
            // Two independent try blocks: the first restores the welcome page, the second removes
            // the service locator mappings. A failure in the first does not stop the second.
            try
            {
                // The base call runs first, inside the try, so an exception from it skips the
                // welcome page reset but not the mapping removal.
                base.FeatureDeactivating(properties);

                // Feature.Parent is an SPSite only for a site-collection-scoped feature; otherwise
                // the cast gives null and the else branch logs it.
                var parentSite = properties.Feature.Parent as SPSite;

                if (parentSite != null)
                {
                    // Traces the current welcome page before it is changed.
                    Logger.TraceToDeveloper("Before changing" + parentSite.RootWeb.RootFolder.WelcomePage, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    // Despite its name, this holds the root web's root folder; WelcomePage is a
                    // property of that folder.
                    var rootWeb = parentSite.RootWeb.RootFolder;
                    // The path is relative to the root web. This sets it back to
                    // SitePages/Home.aspx, reversing the SitePages/default.aspx value set in
                    // FeatureActivated.
                    rootWeb.WelcomePage = "SitePages/Home.aspx";
                    // The new value is saved only when Update is called on the folder.
                    rootWeb.Update();
                    Logger.TraceToDeveloper("After Changing" + parentSite.RootWeb.RootFolder.WelcomePage, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                }
                else
                {
                    // Reached when the feature parent is not an SPSite.
                    Logger.TraceToDeveloper("web is null", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }

            }
            catch (Exception)
            {
                // The exception itself is not logged, only this message at developer trace level.
                Logger.TraceToDeveloper("Error while getting the default page.", Constants.SocialEnterpriseDiagnosticAreaCategoryName);
            }

            // Runs whether or not the welcome page reset succeeded.
            try
            {
                var site = properties.Feature.Parent as SPSite;
                // Reset clears the cached locator, so GetCurrent builds one from the current
                // configuration instead of a stale instance.
                SharePointServiceLocator.Reset();
                // GetCurrent is given the site, so site-level mappings are in scope; site may be
                // null here if the parent is not an SPSite.
                var serviceLocatorConfig = SharePointServiceLocator.GetCurrent(site);
                if (serviceLocatorConfig != null)
                {
                    // Resolves the configuration interface through the locator itself; the mapping
                    // changes below are made through this object.
                    var serviceLocator = serviceLocatorConfig.GetInstance<IServiceLocatorConfig>();
                    if (serviceLocator != null)
                    {
                        // Points the configuration at the site collection, so the removals apply
                        // to site-level mappings rather than farm-level ones.
                        serviceLocator.Site = properties.Feature.Parent as SPSite;
                        // The keys "message" and "share" must match the keys registered in
                        // FeatureActivated; a different key would leave that mapping in place.
                        serviceLocator.RemoveTypeMapping<IEnterpriseComponent>("message");
                        serviceLocator.RemoveTypeMapping<IEnterpriseComponent>("share");
                        // Resets again after removal, so the next locator lookup is rebuilt
                        // without the removed mappings.
                        SharePointServiceLocator.Reset();
                    }
                }

                // Logged even when either null check skipped the removal.
                Logger.TraceToDeveloper("Successfully removed Enterprise Components");
            }
            catch (Exception exception)
            {
                // Logged at developer trace level, while the matching failure in activation goes
                // to operations at Error level.
                Logger.TraceToDeveloper(exception, "Exception while activating enterprise feature ", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticCategoryName);
            }
        }


        /// <summary>
        /// Feature Activated method.
        /// Handles the feature activation
        /// </summary>
        /// <param name="properties">Properties object for the receiver.</param>
        /// <remarks>
        /// Changes the welcome page of the site collection, adds the required web parts to the default page,
        /// registers the enterprise components and updates the application lists.
        /// </remarks>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // First step: registers diagnostics and moves the welcome page. Its catch lets
            // activation continue to the web part step even if this fails.
            try
            {
                // Registers the logging area with the categories in diagnosticCategories before
                // any tracing in this method uses them.
                Dorveren.CompanyOn.Core.Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
                base.FeatureActivated(properties);
                Logger.TraceToDeveloper("Social Enterprise Feature Activation Started", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                // Feature.Parent is cast to SPSite; the later blocks repeat this cast on their
                // own.
                var siteCollection = properties.Feature.Parent as SPSite;
                var currentWeb = siteCollection.RootWeb;
                Logger.TraceToDeveloper("About to change the home page of the site" + siteCollection.ServerRelativeUrl,0,TraceSeverity.Medium,Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                if (siteCollection != null)
                {
                    Logger.TraceToDeveloper("SPSite is not null", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                    // Again the root folder of the root web, whose WelcomePage property is
                    // changed.
                    var rootWeb = siteCollection.RootWeb.RootFolder;
                    Logger.TraceToDeveloper("Welcome page before changing" + rootWeb.WelcomePage, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    // The web part step below opens the page named by RootFolder.WelcomePage, so
                    // it works on this default.aspx page when this line succeeded.
                    rootWeb.WelcomePage = "SitePages/default.aspx";
                    // Saves the new welcome page; without Update the change would not be kept.
                    rootWeb.Update();
                    Logger.TraceToDeveloper("Welcome page after changing" + rootWeb.WelcomePage, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.TraceToDeveloper("Current SPSite is null", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                }
            }
            catch (Exception ex)
            {
                // Logged at Error level; activation goes on to the web part step.
                Logger.LogToOperations(ex, "Error Modifying the Default site page", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
            }

            // Second step: adds the left-zone and CompanyOn-zone web parts to the welcome page
            // through one SPLimitedWebPartManager.
            try
            {
                // Read again from the feature properties, so this step does not depend on
                // variables from the previous try block.
                var currentSite = properties.Feature.Parent as SPSite;
                var currentWeb = currentSite.RootWeb;
                // Skips the whole web part step when the root folder has no welcome page set.
                if (currentWeb.RootFolder.WelcomePage != null)
                {
                    // Declared outside the try, so the finally block can dispose whatever manager
                    // was created.
                    SPLimitedWebPartManager wpManager = null;
                    try
                    {
                        // Opens the manager on the welcome page URL with Shared scope, so the
                        // added parts become part of the shared page for all users, not one user's
                        // personal view.
                        wpManager = currentWeb.GetLimitedWebPartManager(currentWeb.RootFolder.WelcomePage,
                            PersonalizationScope.Shared);
                        Logger.TraceToDeveloper(
                            "Adding the Web Parts to the Left hand side Web Zone in the Welcome page of site - " + currentWeb.Url,
                            0,
                            TraceSeverity.Medium,
                            Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                        // The left zone has its own try, so a failure here does not stop the
                        // CompanyOn zone below.
                        try
                        {
                            // Reading LeftZoneWebParts here builds a new container part at this
                            // moment.
                            AddWebPartsToWebPartZone(wpManager, LeftZoneWebParts, LeftWebZoneID);
                            // Updates the web after the left zone changes.
                            currentWeb.Update();
                            Logger.TraceToDeveloper(
                                "Successfully added web parts to the Left hand side Web Zone of the Welcome page of site - " + currentWeb.Url, 0, TraceSeverity.Medium,Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogToOperations(
                                ex,
                                "Exception while adding web parts to the Left hand side Web Zone in the Welcome page of site - " + currentWeb.Url, 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        }

                        Logger.TraceToDeveloper(
                            "Adding the Web Parts to the CompanyOn Web Zone in the Welcome page of site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                        // Separate try so the CompanyOn zone is attempted even when the left zone
                        // failed.
                        try
                        {
                            // Uses the CompanyOn variant, which lets several GenericWebPart
                            // instances share the zone as long as their prefix and view name
                            // differ.
                            AddWebPartsToCompanyonWebPartZone(wpManager, CompanyOnZoneWebParts, CompanyOnWebZoneID);
                            // Updates the web again after the CompanyOn zone.
                            currentWeb.Update();
                            Logger.TraceToDeveloper(
                                "Successfully added web parts to the CompanyOn Web Zone of the Welcome page of site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogToOperations(
                                ex,
                                "Exception while adding web parts to the Left hand side Web Zone in the Welcome page of site - " + currentWeb.Url, 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        }

                        //all attempts to add the required web parts to the zones of the default's home page have finished. Update and dispose of objects.
                        currentWeb.Update();
                    }
                    finally
                    {
                        // Runs whether the additions succeeded or threw, so the manager is always
                        // released once it exists.
                        if (wpManager != null)
                        {
                            try
                            {
                                // The manager's Web is disposed on its own before the manager.
                                if (wpManager.Web != null)
                                {
                                    wpManager.Web.Dispose();
                                }
                                // Any exception from either Dispose call is swallowed by the empty
                                // catch, so cleanup cannot abort activation.
                                wpManager.Dispose();
                            }
                            catch (Exception)
                            {
                                //squash any exceptions from releasing resources since we're more interested in security vs. clean up to prevent the object from being open.    
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner try blocks, such as opening the manager, and
                // logs them without the site URL.
                Logger.LogToOperations(ex, "Exception while adding web parts to the CompanyOn Web Zone in the welcome page of site -", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
            }

            //Register Enterprise Components
            try
            {
                // Third step: registers the enterprise components. Its order mirrors the removal
                // in FeatureDeactivating.
                var site = properties.Feature.Parent as SPSite;
                Logger.LogToOperations("Before getting Service Locator get current");
                // Clears the cached locator before GetCurrent, for the same reason as in
                // deactivation.
                SharePointServiceLocator.Reset();
                // Builds or fetches the locator for the site collection.
                var serviceLocatorConfig = SharePointServiceLocator.GetCurrent(site);
                Logger.LogToOperations("affter getting Service Locator get current");
                if (serviceLocatorConfig != null)
                {
                    // Gets the configuration object used to register type mappings.
                    var serviceLocator = serviceLocatorConfig.GetInstance<IServiceLocatorConfig>();
                    Logger.LogToOperations("getting site");
                    // Traces whether the feature parent is null, which decides whether the
                    // site-level settings below have a site to target.
                    Logger.LogToOperations(properties.Feature.Parent == null ? "NULL SITE" : "SITE NOT NULL");
                    Logger.LogToOperations("getting site done.");
                    // Points the configuration at this site collection, so the mappings are stored
                    // at site level.
                    serviceLocator.Site = properties.Feature.Parent as SPSite;

                    if (serviceLocator != null)
                    {
                        // Resets the cached locator before registering.
                        SharePointServiceLocator.Reset();
                        // Maps IEnterpriseComponent under the key "message" to
                        // CollaborationMessageComponent; the key has to stay in step with
                        // RemoveTypeMapping in FeatureDeactivating.
                        serviceLocator.RegisterTypeMapping<IEnterpriseComponent, Dorveren.CompanyOn.Enterprise.Components.CollaborationMessageComponent>("message");
                        // Maps the "share" key to CollaborationShareComponent.
                        serviceLocator.RegisterTypeMapping<IEnterpriseComponent, Dorveren.CompanyOn.Enterprise.Components.CollaborationShareComponent>("share");
                        // Sets the site cache interval to 1, a short refresh period, so other
                        // locator instances reread the site-level mappings soon.
                        serviceLocator.SetSiteCacheInterval(1);
                    }
                }

                // Logged even when serviceLocatorConfig was null and nothing was registered.
                Logger.TraceToDeveloper("Successfully registered Enterprise Components");
            }
            catch (Exception exception)
            {
                Logger.LogToOperations(exception, "Exception while activating enterprise feature ", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
            }


            // Fourth and fifth steps: rewrite the application list rows. Each of the three regions
            // below has its own catch, so one list's failure does not block the next.
            try
            {
                // Shared by all three regions below.
                var parentSiteCollection = properties.Feature.Parent as SPSite;

                #region AddApplicationDefinitionListItems

                //Update the Applications List
                try
                {
                    Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren SocialEnterprise Application", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    var rootWebSPList = parentSiteCollection.RootWeb;

                    // The SPListCollection string indexer throws when no list has that title, so a
                    // missing list shows up as an exception caught by this region's catch.
                    var appList = rootWebSPList.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                    if (appList != null)
                    {
                        //Delete all existing entries
                        var query = new SPQuery();
                        // CAML filter on the internal field name LogicalID_x0020_Prefix, where
                        // _x0020_ encodes a space in the display name "LogicalID Prefix".
                        var queryText = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://draledex</Value></Eq></Where>";

                        query.Query = queryText;
                        // Returns every row with the draledex prefix, whether it was created by an
                        // earlier activation or by hand.
                        SPListItemCollection items = appList.GetItems(query);
                        // Zero matches means there is nothing to delete; adding still goes ahead
                        // below.
                        if (items == null || items.Count <= 0)
                        {
                            Logger.TraceToDeveloper("No existing records for lid://draledex in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SocialEnterprise Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://draledex in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                            // IDs are copied first so that no item is deleted while the query
                            // result is being enumerated.
                            var itemList = new List<int>();
                            foreach (SPListItem item in items)
                            {
                                itemList.Add(item.ID);
                            }
                            foreach (var itemID in itemList)
                            {
                                // Each row is fetched again by ID before it is deleted.
                                var item = appList.GetItemById(itemID);
                                if (item != null) item.Delete();
                            }
                            // The count comes from the original query result, not from how many
                            // rows were actually deleted.
                            Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://draledex in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        }

                        //Add new entry
                        Logger.TraceToDeveloper("Adding a record for lid://draledex in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                        // Adds the single Applications row for the prefix; its ERP Version "10.2"
                        // matches every entry in ApplicationViewList.
                        SPListItem listItem = appList.Items.Add();
                        listItem["Title"] = "Dorveren Social Enterprise";
                        listItem["LogicalID_x0020_Prefix"] = "lid://draledex";
                        listItem["ERP_x0020_Version"] = "10.2";
                        // Context is stored as an empty string.
                        listItem["Context"] = "";
                        listItem["DrillbackMethod"] = "JavascriptMessage";
                        listItem["FavoritesMethod"] = "JavascriptMessage";
                        // Navigation, drillback and favorites methods are fixed strings; nothing
                        // in this class reads them.
                        listItem["NavigationMethod"] = "UniqueIFrame";
                        listItem["App_x0020_Init_x0020_Message"] = "Implicit";
                        // Each row is saved by its own Update call.
                        listItem.Update();

                        Logger.TraceToDeveloper("Successfully added a record for lid://draledex in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        // Logged at Error level; no rows are touched.
                        Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + "while setting up Dorveren SocialEnterprise Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    }
                }
                catch (Exception ex)
                {
                    // Only this region is abandoned; the Application Views update below still
                    // runs.
                    Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SocialEnterprise Application.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }
                #endregion

                #region AddApplicationViewListItems
                //Update the Application Views list
                try
                {
                    // Application Views list update, using the same delete-then-add pattern for
                    // the same prefix.
                    Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren SocialEnterprise Application", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                    var rootWebSPList = parentSiteCollection.RootWeb;

                    // Same indexer lookup as above, on the views list.
                    var appList = rootWebSPList.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];
                    if (appList != null)
                    {
                        //Delete all existing entries
                        var query = new SPQuery();
                        // Same filter as the Applications list, against the views list's LogicalID
                        // Prefix field.
                        var queryText = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://draledex</Value></Eq></Where>";

                        query.Query = queryText;
                        // Rows from earlier activations are found here and removed below.
                        SPListItemCollection items = appList.GetItems(query);

                        if (items == null || items.Count <= 0)
                        {
                            Logger.TraceToDeveloper("No existing records for lid://draledex in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren SocialEnterprise Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://draledex in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                            // Copies the IDs before deleting, for the same reason as in the
                            // Applications list.
                            var itemList = new List<int>();
                            foreach (SPListItem item in items)
                            {
                                itemList.Add(item.ID);
                            }
                            foreach (var itemID in itemList)
                            {
                                // Each matching row is fetched by ID and then deleted.
                                var item = appList.GetItemById(itemID);
                                if (item != null) item.Delete();
                            }
                            Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://draledex in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        }

                        //Add new entry

                        Logger.TraceToDeveloper("Adding records for lid://draledex in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        // One row per ApplicationViewList entry, six in all. After a successful
                        // run the list holds exactly six draledex rows, whatever it held before.
                        foreach (var viewData in ApplicationViewList)
                        {
                            SPListItem listItem = appList.Items.Add();
                            listItem["Title"] = viewData.Title;
                            listItem["LogicalID_x0020_Prefix"] = viewData.LogicalIDPrefix;
                            listItem["ERP_x0020_Version"] = viewData.ERPVersion;
                            listItem["View_x0020_ID"] = viewData.ViewID;
                            // URL templates are stored with their {Hostname}:{Port} placeholders
                            // as literal text; nothing here fills them in.
                            listItem["URL_x0020_Template"] = viewData.URLTemplate;
                            // Each row is saved as it is created, so a failure partway leaves the
                            // rows added before it.
                            listItem.Update();
                        }
                        // Logs the size of ApplicationViewList, which is reached only when every
                        // row was added without an exception.
                        Logger.TraceToDeveloper("Successfully added - " + ApplicationViewList.Count + " records for lid://draledex into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        // Logged at Error level; no rows are added or deleted.
                        Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren SocialEnterprise Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    }
                }
                catch (Exception ex)
                {
                    // Covers query, delete and add failures for the views list; the BI deployment
                    // region still runs.
                    Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren SocialEnterprise Application.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }
                #endregion
                #region AddDorverenWorkSpaceBIApplicationDeploymentListItem

                try
                {
                    // Null or empty skips the whole region without logging anything.
                    var farmPropertyValue = Utilities.GetPropertyRecursive(Constants.SocialEnterpriseBIConfigurationFarmProperty);
                    if (!string.IsNullOrEmpty(farmPropertyValue))
                    {
                        // The Applications list is looked up again here;
                        // CheckIfWorkspaceBIEntryExistsInAppList returns false if given null.
                        var appSpList = parentSiteCollection.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                        // With no Workspace BI row in the Applications list, no deployment row is
                        // written.
                        bool itemFoundInAppList = CheckIfWorkspaceBIEntryExistsInAppList(appSpList);
                        if (itemFoundInAppList)
                        {
                            //Instantiated to parse SE Host Name
                            Uri uri = new Uri(farmPropertyValue);
                            // The Uri constructor throws for a value that is not an absolute URI,
                            // and that lands in this region's catch.
                            string hostName = uri.Host;
                            // Uri.Port supplies the scheme's default when none is given, so an
                            // https value with no port stores "443".
                            string port = uri.Port.ToString();
                            // Scheme is already a string in lower case, such as "https".
                            string protocol = uri.Scheme.ToString();
                            // The deployment list, looked up by title through the same indexer.
                            var appDeploymentList = parentSiteCollection.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];
                            if (appDeploymentList != null)
                            {
                                //Delete the existing entries
                                DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.SocialEnterpriseBIConfigurationFarmProperty);

                                // The new deployment row is built from the parsed URI parts.
                                var appDeploymentListItem = appDeploymentList.Items.Add();
                                appDeploymentListItem["Title"] = "Dorveren Workspace BI - Social Enterprise";
                                appDeploymentListItem["ContentTypeId"] = string.Empty;
                                // Stores ERP Version "10.1", not the "10.2" used for the draledex
                                // rows.
                                appDeploymentListItem["ERP_x0020_Version"] = "10.1";
                                // Logical ID is the farm property constant;
                                // DeleteExistingDeploymentListEnteries matches on this value.
                                appDeploymentListItem["Logical_x0020_ID"] = Constants.SocialEnterpriseBIConfigurationFarmProperty;
                                // A new braced GUID is generated on every run, so each rerun
                                // stores a different lookup value.
                                appDeploymentListItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                                appDeploymentListItem["Hostname"] = hostName;
                                appDeploymentListItem["Port"] = port;
                                appDeploymentListItem["Context"] = string.Empty;
                                appDeploymentListItem["TenantId"] = string.Empty;
                                // True only when the scheme upper-cased is "HTTPS"; an http value
                                // gives false.
                                appDeploymentListItem["Use_x0020_HTTPS"] = (protocol.ToUpper().Equals("HTTPS")) ? true : false;
                                // Saves the deployment row.
                                appDeploymentListItem.Update();

                                Logger.TraceToDeveloper("Successfully added records for " + Constants.SocialEnterpriseBIConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A bad URI, a missing list or an Update failure all end here and are logged.
                    Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren SocialEnterprise Application.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Outer catch for failures outside the three inner regions, such as reading
                // Feature.Parent.
                Logger.LogToOperations(ex, "Exception while updating the Lists - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + ", " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + ", and " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SocialEnterprise Application.", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Adds the required web parts to the specified home page's web part zone.
        /// </summary>
        /// <param name="wpManager"> The <see cref="SPLimitedWebPartManager"/> instance corresponding to the home page of the default site. </param>
        /// <param name="webPartsToBeAdded"> The form factor of the list of the web parts to be added. </param>
        /// <param name="webZoneId"> The ID of the web zone in the home page where the web parts must be added. </param>
        private void AddWebPartsToWebPartZone(SPLimitedWebPartManager wpManager, List<WebPart> webPartsToBeAdded, string webZoneId)
        {
            // Guard: a null zone ID, list or manager, or an empty list, logs once and adds
            // nothing.
            if (webZoneId == null || webPartsToBeAdded == null || webPartsToBeAdded.Count <= 0 || wpManager == null)
            {
                Logger.TraceToDeveloper("Either one of the following was null and as a result, not web parts are added to the web part zone -  web zone id, web parts to be added, web part manager.", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                return;
            }


            // Each part is handled on its own; a failure adding one is logged and the loop goes
            // on.
            foreach (WebPart wp in webPartsToBeAdded)
            {
                var exists = false;

                // Null entries are skipped with a trace.
                if (wp == null)
                {
                    Logger.TraceToDeveloper("One of the web parts in the web part list to be added to the web zone - " + webZoneId + " - was null. Skipping that web part and going to the next one.", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    continue;
                }

                //See if the list already has an instance of the web part by checking the class names
                //If the web part already exists, it does not add another instance of the same web part to the list.
                foreach (WebPart existingWP in wpManager.WebParts)
                {
                    // Compares full type names against every web part the manager holds on the
                    // page, not only the target zone, so one part of the same type anywhere on the
                    // page blocks the addition. The loop does not stop at the first match.
                    if (existingWP != null && wp.GetType().ToString().Equals(existingWP.GetType().ToString()))
                    {
                        Logger.TraceToDeveloper("An instance of the web part - " + wp.Title + " - already exists in the zone. So, skipping the addition of this web part", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                        // Once set, exists stays true for the rest of the scan.
                        exists = true;
                    }
                }


                //if an instance of the web part does not already exist in the zone, add it.
                if (!exists)
                {
                    // Reached only when no part on the page has the same type name.
                    Logger.TraceToDeveloper("The web part - " + wp.Title + " - is being added to the web part zone - " + webZoneId, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    try
                    {
                        // Adds at zone index 0 in the given zone.
                        wpManager.AddWebPart(wp, webZoneId, 0);
                        Logger.TraceToDeveloper("Successfully added the web part - " + wp.Title + " - to the web part zone - " + webZoneId, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    }
                    catch (Exception ex)
                    {
                        // The title read is guarded on its own, so building the log message cannot
                        // throw out of the catch block.
                        string dummyWPTitle = string.Empty;
                        try
                        {
                            dummyWPTitle = wp.Title;
                        }
                        catch (Exception)
                        {
                            // Used only when reading Title itself throws.
                            dummyWPTitle = "<<Unknown WebPart Name>>";
                        }

                        // Logs with the part's title and zone, then goes on to the next part.
                        Logger.LogToOperations(ex, "Exception while adding the Web Part - " + dummyWPTitle + " to the web zone" + webZoneId, 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the required web parts to the specified home page's web part zone.
        /// </summary>
        /// <param name="wpManager"> The <see cref="SPLimitedWebPartManager"/> instance corresponding to the home page of the default site. </param>
        /// <param name="webPartsToBeAdded"> The form factor of the list of the web parts to be added. </param>
        /// <param name="webZoneId"> The ID of the web zone in the home page where the web parts must be added. </param>
        private void AddWebPartsToCompanyonWebPartZone(SPLimitedWebPartManager wpManager, List<WebPart> webPartsToBeAdded, string webZoneId)
        {
            // Same guard as AddWebPartsToWebPartZone.
            if (webZoneId == null || webPartsToBeAdded == null || webPartsToBeAdded.Count <= 0 || wpManager == null)
            {
                Logger.TraceToDeveloper("Either one of the following was null and as a result, not web parts are added to the web part zone -  web zone id, web parts to be added, web part manager.", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                return;
            }


            // Same loop as AddWebPartsToWebPartZone except for how a GenericWebPart duplicate is
            // detected.
            foreach (WebPart wp in webPartsToBeAdded)
            {
                var exists = false;

                // Null entries are skipped, as in the left-zone method.
                if (wp == null)
                {
                    Logger.TraceToDeveloper("One of the web parts in the web part list to be added to the web zone - " + webZoneId + " - was null. Skipping that web part and going to the next one.", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    continue;
                }

                //See if the list already has an instance of the web part by checking the class names
                //If the web part already exists, it does not add another instance of the same web part to the list.
                foreach (WebPart existingWP in wpManager.WebParts)
                {
                    // A matching type name is where the duplicate check starts, and it runs
                    // against every web part on the page.
                    if (existingWP != null && wp.GetType().ToString().Equals(existingWP.GetType().ToString()))
                    {
                        // Exact type equality with GenericWebPart, so a subclass falls to the else
                        // branch and counts as a duplicate by type name alone.
                        if (typeof(GenericWebPart) == wp.GetType())
                        {
                            var currentWebPart = (GenericWebPart)wp;
                            var existingWebPart = (GenericWebPart)existingWP;
                            // A GenericWebPart counts as a duplicate only if both prefix and view
                            // name match. For example, if the page already holds the
                            // RecommendedGroups part, that one is skipped while
                            // RecommendedColleagues and NewlyRegisteredUsers are still added.
                            if (currentWebPart.ApplicationLogicalIdPrefix == existingWebPart.ApplicationLogicalIdPrefix && currentWebPart.ApplicationViewName == existingWebPart.ApplicationViewName)
                            {
                                // No trace is written in this branch, unlike the type-only branch.
                                exists = true;
                            }
                        }
                        else
                        {
                            Logger.TraceToDeveloper("An instance of the web part - " + wp.Title + " - already exists in the zone. So, skipping the addition of this web part", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                            // For every other type, any instance of the same type on the page
                            // counts as a duplicate.
                            exists = true;
                        }
                    }

                }


                //if an instance of the web part does not already exist in the zone, add it.
                if (!exists)
                {
                    // Reached only when no matching part was found.
                    Logger.TraceToDeveloper("The web part - " + wp.Title + " - is being added to the web part zone - " + webZoneId, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    try
                    {
                        // Inserted at zone index 0, as in the left-zone method.
                        wpManager.AddWebPart(wp, webZoneId, 0);
                        Logger.TraceToDeveloper("Successfully added the web part - " + wp.Title + " - to the web part zone - " + webZoneId, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    }
                    catch (Exception ex)
                    {
                        string dummyWPTitle = string.Empty;
                        try
                        {
                            // The title read is guarded so a failing Title getter still yields a
                            // log entry.
                            dummyWPTitle = wp.Title;
                        }
                        catch (Exception)
                        {
                            dummyWPTitle = "<<Unknown WebPart Name>>";
                        }

                        // Logged; the remaining parts are still processed.
                        Logger.LogToOperations(ex, "Exception while adding the Web Part - " + dummyWPTitle + " to the web zone" + webZoneId, 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    }
                }
            }
        }



        /// <summary>
        /// Method to check if Dorveren Workspace BI entry is present in the Application list or not.
        /// </summary>
        /// <param name="appList">The Applications list to search.</param>
        /// <returns>Flag to indicate if entry exists or not</returns>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            // Defaults to false, which is also the result for a null list.
            bool workspaceBIEntryExists = false;
            if (appList != null)
            {
                var query = new SPQuery();
                // Matches the Workspace BI prefix, not the draledex prefix used elsewhere in this
                // class.
                var queryText = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";

                query.Query = queryText;
                // Any number of matching rows, one or more, gives true.
                SPListItemCollection items = appList.GetItems(query);
                if (items == null || items.Count <= 0)
                {
                    workspaceBIEntryExists = false;
                }
                else
                {
                    workspaceBIEntryExists = true;
                }
            }
            // FeatureActivated writes the BI deployment row only when this returns true.
            return workspaceBIEntryExists;
        }

        /// <summary>
        /// Creates a new field with the specified title in the UserInfo List for use later during profile synchornization
        /// </summary>
        /// <param name="currentWeb"> The instance of the current web into which the document library and its metadata must be provisioned. </param>
        /// <param name="field">The name of the field that must be added to the UserInfo list.</param>
        private void RegisterFields(SPWeb currentWeb, string field, string titleResourceKey)
        {
            // Wraps the whole field setup, so any failure is logged with the field name and not
            // raised.
            try
            {
                // The site's user information list, whose fields this method changes.
                var userInfoList = currentWeb.SiteUserInfoList;

                // A null list or field collection ends the method with a trace and no changes.
                if (userInfoList == null || userInfoList.Fields == null)
                {
                    Logger.TraceToDeveloper("SiteUserInfoList is empty or the list does not have fields", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    return;
                }

                Logger.TraceToDeveloper("SiteUserInfoList exists. Checking if the field " + field + " exists", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                // Deletes the field, and saves the list, before the existence check below, so that
                // check sees the collection after this deletion.
                userInfoList.Fields.Delete(field);
                userInfoList.Update();
                // When the field is still present, its title and description are reset from the
                // resource key; otherwise a new Text field is created.
                if (userInfoList.Fields.ContainsField(field))
                {
                    Logger.TraceToDeveloper("Field " + field + " already exists in SiteUserInfoList", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    SPField fldEmployeeType = userInfoList.Fields.GetField(field);
                    // Title and description both take the same localized string for the current UI
                    // culture.
                    fldEmployeeType.Title = Utilities.GetLocalizedString(titleResourceKey, Constants.SocialResourceFile);
                    fldEmployeeType.Description = Utilities.GetLocalizedString(titleResourceKey, Constants.SocialResourceFile);
                    Logger.TraceToDeveloper("Setting TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    // Then writes per-culture values for every supported UI culture.
                    SetUserInfoFieldTitle(fldEmployeeType, currentWeb, titleResourceKey);
                    Logger.TraceToDeveloper("Successfully set the TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.TraceToDeveloper("Field " + field + " does not exist in SiteUserInfoList. Adding it", 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    // A new Text field whose name is the value of field.
                    var newField = userInfoList.Fields.CreateNewField(SPFieldType.Text.ToString(), field);

                    // Adds the field to the user information list.
                    userInfoList.Fields.Add(newField);

                    Logger.TraceToDeveloper("Setting TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);

                    // Per-culture title and description are set on newField, the object created
                    // above.
                    SetUserInfoFieldTitle(newField, currentWeb, titleResourceKey);
                    Logger.TraceToDeveloper("Successfully set the TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                }
                // Saves the list after either branch.
                userInfoList.Update();
            }
            catch (Exception ex)
            {
                // Logged at Error level with the field name; nothing is rethrown.
                Logger.LogToOperations(ex, "Exception while adding a field for called - " + field + " - to the UserInfoList. ", 0, EventSeverity.Error, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
            }
        }


        /// <summary>
        /// Sets the title of the specified field for all supported cultures from their respective language specific resource files
        /// </summary>
        /// <param name="fld">The field whose title must be set.</param>
        /// <param name="currentWeb">The instance of the current web into which the document library and its metadata must be provisioned.</param>
        private void SetUserInfoFieldTitle(SPField fld, SPWeb currentWeb, string titleResourceKey)
        {
            // Turns on multilingual support for the web and saves it before any per-culture values
            // are written.
            currentWeb.IsMultilingual = true;
            currentWeb.Update();

            // Saves the thread's UI culture so the finally block can put it back.
            CultureInfo originalUICulture = Thread.CurrentThread.CurrentUICulture;

            try
            {
                // Visits each UI culture the web supports.
                foreach (CultureInfo language in currentWeb.SupportedUICultures)
                {
                    // Switches the thread's UI culture so the resource lookup on the next line
                    // runs under this language.
                    Thread.CurrentThread.CurrentUICulture = language;
                    string localizedString = Utilities.GetLocalizedString(titleResourceKey, Constants.SocialResourceFile);
                    Logger.TraceToDeveloper("Attempting to set the title of the userinfo node - " + fld.StaticName + " in - " + language.Name + " - culture to " + localizedString, 0, TraceSeverity.Medium, Constants.SocialEnterpriseDiagnosticAreaCategoryName);
                    // Title and description get the same localized string for this culture.
                    fld.TitleResource.SetValueForUICulture(language, localizedString);
                    fld.DescriptionResource.SetValueForUICulture(language, localizedString);
                    // The field and the web are updated on every pass, so values written before a
                    // failure are kept.
                    fld.Update();
                    currentWeb.Update();
                }
            }
            finally
            {
                // Restores the original UI culture even if a pass throws, so later code on this
                // thread is not left in the last culture visited.
                Thread.CurrentThread.CurrentUICulture = originalUICulture;
            }
        }

        /// <summary>
        /// Deletes all the exiting deployment list items having the Logical ID as SE or WorkspaceBI.
        /// </summary>
        /// <param name="appDeploymentList">Instance Object of Deployment List</param>
        /// <param name="logicalId">Logical ID of the item</param>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            // Removes every deployment row whose Logical ID equals logicalId; FeatureActivated
            // calls it just before adding the replacement row.
            var query = new SPQuery();
            // SecurityElement.Escape replaces XML special characters, so a value containing < or &
            // still forms valid CAML.
            var queryText = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";

            query.Query = queryText;
            SPListItemCollection items = appDeploymentList.GetItems(query);

            // A null result deletes nothing.
            if (items != null)
            {
                if (items.Count <= 0)
                {
                    // No matching rows, so there is nothing to delete.
                    return;
                }
                // IDs are collected before any deletion, so the query result is not changed while
                // it is enumerated.
                var itemList = new List<int>();
                foreach (SPListItem item in items)
                {
                    itemList.Add(item.ID);
                }

                foreach (var itemID in itemList)
                {
                    // Each row is looked up again by ID and deleted when found.
                    var item = appDeploymentList.GetItemById(itemID);
                    if (item != null) item.Delete();
                }
            }

        }
    }
}
