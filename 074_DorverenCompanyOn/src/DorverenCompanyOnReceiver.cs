/*
 * Sets up and tears down the workspace configuration of a SharePoint site collection when a
 * feature whose parent is an SPSite is activated or deactivated. Activation registers a logging
 * area, points the root web at custom master pages and a logo, and tags the web with a solution
 * id. It then creates or refreshes a series of configuration lists on the root web, seeding them
 * from the read-only tables declared at the top of the class. After that it adds user-info fields,
 * a custom role and group, farm, web application and web properties, and a service locator
 * mapping, each guarded so a failure is logged and later steps still run. Deactivation reverts the
 * branding, deletes the web tag and removes the service locator mapping, and leaves every list,
 * field and property in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Threading;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.SharePoint.Common.ServiceLocation;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.CompanyOn
{
    /// <summary>
    /// Feature receiver that holds no instance state. Everything it uses comes from the receiver
    /// properties or from the static tables below. Lists are looked up by title before they are
    /// created, and seeded rows are deleted before they are rewritten, so activation can run again
    /// on a site that is already configured and refresh its data rather than fail on lists that
    /// already exist.
    /// </summary>
    public class DorverenCompanyOnReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// These categories are registered under DorverenCompanyOnLoggingArea at activation.
        /// </summary>
        private static readonly List<string> diagnosticCategoryNames = new List<string>() { Constants.DorverenCompanyOnLoggingCategory };
        /// <summary>
        /// Categories removed from the logging area on each activation, right after the current
        /// categories are registered. What happens when a category is not present is up to the
        /// logger's RemoveDiagnosticCategoriesFromArea.
        /// </summary>
        private static readonly List<string> diagnosticCategoryNamesForRemoval = new List<string>() { Constants.DorverenCompanyOnDeprecatedLoggingCategory };
        private static readonly IList<ApplicationViewData> companyOnViewsList = 
            new ReadOnlyCollection<ApplicationViewData>(new[]
                {new ApplicationViewData("Dorveren Workspace version 10.3 - Documentation",
                        "lid://dorveren.companyon", "10.3", "Documentation",
                        "{SharePointSite}/_layouts/Dorveren.CompanyOn/help/{LanguageCode}/documentation.html")});
        private static readonly IList<ApplicationLanguageFallback> companyonLanguageFallbackList =
            new ReadOnlyCollection<ApplicationLanguageFallback>(new[]
                {
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - en-US", "lid://dorveren.companyon", "10.3", "en-US", "en-US"),
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - nl-NL", "lid://dorveren.companyon", "10.3", "nl-NL", "nl-NL"),
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - de-DE", "lid://dorveren.companyon", "10.3", "de-DE", "de-DE"),
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - es-ES", "lid://dorveren.companyon", "10.3", "es-ES", "es-ES"),
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - fr-FR", "lid://dorveren.companyon", "10.3", "fr-FR", "fr-FR"),
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - it-IT", "lid://dorveren.companyon", "10.3", "it-IT", "it-IT"),
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - pt-BR", "lid://dorveren.companyon", "10.3", "pt-BR", "pt-BR"),
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - zh-CN", "lid://dorveren.companyon", "10.3", "zh-CN", "zh-CN"),
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - ja-JP", "lid://dorveren.companyon", "10.3", "ja-JP", "ja-JP"),
                    new ApplicationLanguageFallback("Dorveren Workspace version 10.3 - rest", "lid://dorveren.companyon", "10.3", "*", "en-US")

                });
        /// <summary>
        /// Seed rows for the applications list. The workspace row takes its version from
        /// Constants.DorverenWorkspaceVersion. The two help library rows store the literal pattern
        /// 10.* and differ only in title and logical id constant. Only the workspace row passes
        /// true for IsSharepointApp. InsertCompanyOnAppListItem writes these three rows after
        /// deleting every row whose prefix appears in its In filter.
        /// </summary>
        private static readonly IList<ApplicationData> companyonApplicationList =
            new ReadOnlyCollection<ApplicationData>(new[]
                {
                    new ApplicationData("Dorveren Workspace version 10.3",
                        "lid://dorveren.companyon", Constants.DorverenWorkspaceVersion, "", "JavascriptMessage",
                        "JavascriptMessage", "DefaultIFrame", true),
                    new ApplicationData("Dorveren Help Library - External",
                        Constants.Dorveren_HelpLibrary_Lid_External, "10.*", "", "URLRedirect_External",
                        "URLRedirect", "UniqueIFrame", false),
                    new ApplicationData("Dorveren Help Library - Cloud",
                        Constants.Dorveren_HelpLibrary_Lid_Cloud, "10.*", "", "URLRedirect_External",
                        "URLRedirect", "UniqueIFrame", false)
                });
        /// <summary>
        /// Reverts what activation changed on the root web and in the service locator. The two
        /// halves sit in separate try blocks, so a failure while resetting the branding is logged
        /// and the mapping removal below still runs. The lists, user-info fields, properties, role
        /// and group added on activation are not touched.
        /// </summary>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
            try
            {
                // The as cast yields null for a parent that is not an SPSite. The next line then
                // throws, and the outer catch logs the failure.
                var site = properties.Feature.Parent as SPSite;
                SPWeb web = site.RootWeb;
                // An empty SiteLogoUrl drops the custom logo that activation set.
                web.SiteLogoUrl = String.Empty;
                // Both master page URLs go back to v4.master. Replace collapses the double slash
                // produced for a web at the host root. For example, ServerRelativeUrl "/" plus
                // "/_catalogs/masterpage/v4.master" gives "//_catalogs/...", which becomes
                // "/_catalogs/...". A web at "/sites/hr" gives "/sites/hr/_catalogs/..." and is
                // left unchanged.
                web.MasterUrl = (web.ServerRelativeUrl + "/_catalogs/masterpage/v4.master").Replace("//", "/");
                web.CustomMasterUrl = (web.ServerRelativeUrl + "/_catalogs/masterpage/v4.master").Replace("//", "/");

                // Delete the web property 
                try
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Trying to remove workspace package solution id as a property of the Web ", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    // Removes the value that FeatureActivated stored under the same key, so the
                    // two key strings must stay identical. A failure here only reaches the
                    // developer trace, so the Update below still saves the branding reset.
                    web.DeleteProperty("DorverenSiteIdentifier");
                }
                catch (Exception exception)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(exception, "Exception while trying to delete workspace package solution id as a property of the Web", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                // Nothing above is saved until this call. One Update persists the logo, the master
                // pages and the property change together.
                web.Update();
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception during the deactivation of Dorveren CompanyOn Feature", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                //Removing any enterprise component(s) from the SharePointServiceLocator - workspace by default only registers the web part manager
                var spSite = properties.Feature.Parent as SPSite;
                // The locator is requested for this site collection, the same one activation
                // registered the mapping in.
                IServiceLocator serviceLocator = SharePointServiceLocator.GetCurrent(spSite);
                if (serviceLocator != null)
                {
                    // The config object edits the stored type mappings. Assigning Site directs the
                    // removal to the site collection level, where activation registered the
                    // mapping.
                    var svcLocatorConfig = serviceLocator.GetInstance<IServiceLocatorConfig>();
                    svcLocatorConfig.Site = properties.Feature.Parent as SPSite;
                    if (svcLocatorConfig != null)
                    {
                        // The name webpartmanager must match the name used in RegisterTypeMapping
                        // during activation. With a different name, the activated mapping would
                        // stay registered.
                        svcLocatorConfig.RemoveTypeMapping<IEnterpriseComponent>("webpartmanager");
                        // Reset drops the cached locator, so the next GetCurrent call builds one
                        // that no longer contains the removed mapping.
                        SharePointServiceLocator.Reset();
                    }
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception during removing enterprise component(s) from SharePointServiceLocator", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

        }

        /// <summary>
        /// Passes every upgrade action straight to the base receiver. No upgrade action name or
        /// parameter is handled in this class.
        /// </summary>
        public override void FeatureUpgrading(SPFeatureReceiverProperties properties, string upgradeActionName,
                                              IDictionary<string, string> parameters)
        {

            base.FeatureUpgrading(properties, upgradeActionName, parameters);
        }


        /// <summary>
        /// Builds the workspace configuration on the root web. The first large try block runs an
        /// ordered list setup in which each list is looked up by title, created only when missing,
        /// and then seeded. An exception there skips the rest of that block but not the independent
        /// blocks after it, each of which catches and logs its own errors. None of the catch blocks
        /// rethrow, so activation completes even when some steps were only logged.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The base receiver is called before any setup and outside every try block, so an
            // exception from it ends activation before anything here runs.
            base.FeatureActivated(properties);
            // Declared outside the try so the later, separate blocks can use site and web. They
            // stay null if the first block fails before assigning them, and the blocks that use
            // them then fail inside their own try and log the failure.
            SPSite site = null;
            SPWeb web = null;
            try
            {
                //Add Dorveren Diagnostic Logging Area and Categories
                Dorveren.CompanyOn.Core.Logger.AddDiagnosticsArea(Constants.DorverenCompanyOnLoggingArea, diagnosticCategoryNames, EventSeverity.Error, TraceSeverity.Medium);
                // Runs after AddDiagnosticsArea on the same area, so the area exists before
                // categories are removed from it. Every later trace and log entry uses this area's
                // category, which is why registration comes first.
                Dorveren.CompanyOn.Core.Logger.RemoveDiagnosticCategoriesFromArea(Constants.DorverenCompanyOnLoggingArea, diagnosticCategoryNamesForRemoval);

                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Activating CompanyOn Feature Receiver", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                site = properties.Feature.Parent as SPSite;
                web = site.RootWeb;
                // Branding uses the same double-slash collapse as deactivation; for a root web at
                // "/" the logo path becomes "/_layouts/Images/...". MasterUrl and CustomMasterUrl
                // both point at Dorveren.master in the master page gallery. This method does not
                // upload that file.
                web.SiteLogoUrl = (web.ServerRelativeUrl + "/_layouts/Images/Dorveren.CompanyOn/icon_sprite_home.png").Replace("//", "/");
                web.MasterUrl = (web.ServerRelativeUrl + "/_catalogs/masterpage/Dorveren.master").Replace("//", "/");
                web.CustomMasterUrl = (web.ServerRelativeUrl + "/_catalogs/masterpage/Dorveren.master").Replace("//", "/");

                // Tag the web using a property so the solution can be identified 
                try
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Trying to apply workspace package solution id as a property of the Web ", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    // Deactivation deletes this same DorverenSiteIdentifier key. A failure here is
                    // only traced and does not stop the branding from being saved.
                    web.SetProperty("DorverenSiteIdentifier", Constants.CompanyOnSolutionPackageId);
                }
                catch (Exception exception)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(exception, "Exception while trying to apply workspace package solution id as a property of the Web", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                // Persists the branding and the tag before any list work begins, so a later
                // failure in this block does not lose them.
                web.Update();
                //Add Favorites list.
                SPList favList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.FavoritesListName);
                // List lookups in this method compare titles with ==, which is ordinal and
                // case-sensitive, and they walk every list in the web. A list whose title differs
                // only in case is therefore treated as missing.
                Guid favID;
                // Only a newly created favorites list gets hidden, no-crawl and item-level
                // security. An existing list keeps its own settings. ReadSecurity 2 and
                // WriteSecurity 2 limit users to reading and editing only the items they created.
                if (favList == null)
                {
                    // The Links template supplies the URL column, and the URLExtended column is
                    // added below.
                    favID = web.Lists.Add(Constants.FavoritesListName, String.Empty, SPListTemplateType.Links);
                    favList = web.Lists[favID];
                    favList.Hidden = true;
                    favList.NoCrawl = true;
                    favList.ReadSecurity = 2;
                    favList.WriteSecurity = 2;
                }
                //Adding an additional column to Favorites list 
                SPField urlExtendedcol = favList.Fields.Cast<SPField>().Where(f => f.Title == "URLExtended").FirstOrDefault();
                // URLExtended is looked up by display title. When missing, it is added as a
                // six-line multi-line text field (SharePoint type name Note) and appended to the
                // default view. This check runs for new and existing favorites lists alike, so a
                // list without the column gains it on the next activation.
                if (urlExtendedcol == null)
                {
                    SPFieldMultiLineText urlExtColumn = new SPFieldMultiLineText(favList.Fields, "Note", "URLExtended");
                    urlExtColumn.NumberOfLines = 6;
                    favList.Fields.Add(urlExtColumn);
                    // The column is added to the view only in the branch that creates it, so a
                    // column that already exists but is hidden from the view stays out of it.
                    SPView defaultView = favList.DefaultView;
                    defaultView.ViewFields.Add("URLExtended");
                    defaultView.Update();
                }
                // Runs in every case and saves the list along with any new field; when nothing
                // changed above, the update carries no changes.
                favList.Update();

                //Add Applications list.
                SPList appList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationsListName);
                // Set in both branches and handed to CheckAndAddAppInitTypeField, which adds the
                // init-type column to this same view.
                SPView applicationlistdefaultview = null;
                // For an existing applications list, only the init-type column is checked. Its
                // content types, fields and view are otherwise left as they are.
                if (appList != null)
                {
                    applicationlistdefaultview = appList.DefaultView;
                    try
                    {
                        // Called in both branches so the column exists whether the list is new or
                        // old. A failure is logged and the list setup continues.
                        CheckAndAddAppInitTypeField(appList, applicationlistdefaultview);
                    }
                    catch (Exception ex)
                    {
                        Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception occurred while adding a field '" + Constants.Dorveren_Application_List_AppInitMessage_ColName + "' to the Application. ", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                }
                else
                {
                    // A new applications list is a generic list with content types enabled. The
                    // workspace content type is attached by its fixed ID and every other type is
                    // removed, so new items use the workspace type.
                    Guid appID = web.Lists.Add(Constants.ApplicationsListName, "List of Dorveren Applications", SPListTemplateType.GenericList);
                    appList = web.Lists[appID];
                    appList.ContentTypesEnabled = true;
                    var workspaceContentTypeId = new SPContentTypeId("0x0100a1f3f2ffd2d740ecbaa705d4d6152eab");
                    // The web's content type collection is indexed by ID. This class never creates
                    // that content type; it only attaches it.
                    SPContentType workspaceContentType = web.ContentTypes[workspaceContentTypeId];
                    appList.ContentTypes.Add(workspaceContentType);
                    // Runs after the Add so the list's copy of the workspace type is already
                    // present. Its ID derives from the workspace type, so it is kept, while the
                    // list's original types are removed.
                    DeleteNonWorkspaceContentTypesFromList(appList, workspaceContentType);
                    applicationlistdefaultview = appList.DefaultView;
                    // Clearing the view first means it ends up showing exactly the content type's
                    // non-hidden fields, in the order the content type lists them.
                    applicationlistdefaultview.ViewFields.DeleteAll();
                    foreach (SPField field in workspaceContentType.Fields)
                    {
                        if (!field.Hidden)
                        {
                            applicationlistdefaultview.ViewFields.Add(field);
                        }
                    }
                    // The view and the list are saved separately, and both are saved before the
                    // init-type column is added to them.
                    applicationlistdefaultview.Update();
                    appList.Update();

                    try
                    {
                        CheckAndAddAppInitTypeField(appList, applicationlistdefaultview);
                    }
                    catch (Exception ex)
                    {
                        Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception occurred while adding a field '" + Constants.Dorveren_Application_List_AppInitMessage_ColName + "' to the Application. ", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                }
                // Runs for new and existing lists alike. It replaces the workspace and help
                // library rows on every activation.
                InsertCompanyOnAppListItem(appList);
                // The deployments list is created only when missing. Unlike the applications list,
                // its view is not cleared first, and every field of the content type, including
                // hidden ones, is appended to it.
                SPList deploymentsList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationDeploymentListName);
                if (deploymentsList == null)
                {
                    Guid deploymentID = web.Lists.Add(Constants.ApplicationDeploymentListName, "List of Dorveren Application Deployments", SPListTemplateType.GenericList);
                    deploymentsList = web.Lists[deploymentID];
                    deploymentsList.ContentTypesEnabled = true;
                    SPView applicationdeploymentlistdefaultview = deploymentsList.DefaultView;
                    var workspaceContentTypeId = new SPContentTypeId("0x0100a1f3f2ffd2d740ecbaa705d4d6152ea9");
                    // Each configuration list attaches its own content type by a fixed ID in the
                    // same way, and the IDs differ between lists.
                    SPContentType workspaceContentType = web.ContentTypes[workspaceContentTypeId];
                    deploymentsList.ContentTypes.Add(workspaceContentType);
                    DeleteNonWorkspaceContentTypesFromList(deploymentsList, workspaceContentType);
                    
                    foreach (SPField field in workspaceContentType.Fields)
                    {
                        applicationdeploymentlistdefaultview.ViewFields.Add(field);
                    }
                    applicationdeploymentlistdefaultview.Update();
                    deploymentsList.Update();
                }

                // Refreshes the workspace deployment row on every activation, whether the list was
                // just created or already existed.
                InsertCompanyOnDeploymentListItem(properties, deploymentsList);

                #region ApplicationVersionCompatibiltyView

                // The version compatibility list is created with its content type and a view
                // listing every field of that type. No rows are seeded for it here.
                SPList applicationVersionCompatibiltyList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationVersionCompatibiltyViewName);

                if (applicationVersionCompatibiltyList == null)
                {
                    Guid applicationVersionCompatibiltyListID = web.Lists.Add(Constants.ApplicationVersionCompatibiltyViewName, "List of Dorveren Application  Version Compatibilities", SPListTemplateType.GenericList);
                    applicationVersionCompatibiltyList = web.Lists[applicationVersionCompatibiltyListID];
                    applicationVersionCompatibiltyList.ContentTypesEnabled = true;
                    SPView applicationVersionCompatibiltyListDefaultView = applicationVersionCompatibiltyList.DefaultView;
                    var workspaceContentTypeId = new SPContentTypeId("0x0100a1f3f2ffd2d740ecbaa705d4d6152eac");
                    SPContentType workspaceContentType = web.ContentTypes[workspaceContentTypeId];
                    applicationVersionCompatibiltyList.ContentTypes.Add(workspaceContentType);
                    DeleteNonWorkspaceContentTypesFromList(applicationVersionCompatibiltyList, workspaceContentType);

                    foreach (SPField field in workspaceContentType.Fields)
                    {
                        applicationVersionCompatibiltyListDefaultView.ViewFields.Add(field);
                    }
                    applicationVersionCompatibiltyListDefaultView.Update();
                    applicationVersionCompatibiltyList.Update();
                }

                #endregion ApplicationVersionCompatibiltyView

                #region ApplicationLanguageFallbackView

                // The language fallback list follows the same create-when-missing pattern and is
                // then refreshed from companyonLanguageFallbackList.
                SPList applicationLanguageFallbackList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationLanguageFallbackViewName);

                if (applicationLanguageFallbackList == null)
                {
                    Guid applicationLanguageFallbackListID = web.Lists.Add(Constants.ApplicationLanguageFallbackViewName, "List of Dorveren Application Language Fallbacks", SPListTemplateType.GenericList);
                    applicationLanguageFallbackList = web.Lists[applicationLanguageFallbackListID];
                    applicationLanguageFallbackList.ContentTypesEnabled = true;
                    SPView applicationLanguageFallbackListDefaultView = applicationLanguageFallbackList.DefaultView;
                    var workspaceContentTypeId = new SPContentTypeId("0x0100a1f3f2ffd2d740ecbaa705d4d6152ead");
                    SPContentType workspaceContentType = web.ContentTypes[workspaceContentTypeId];
                    applicationLanguageFallbackList.ContentTypes.Add(workspaceContentType);
                    DeleteNonWorkspaceContentTypesFromList(applicationLanguageFallbackList, workspaceContentType);

                    foreach (SPField field in workspaceContentType.Fields)
                    {
                        applicationLanguageFallbackListDefaultView.ViewFields.Add(field);
                    }
                    applicationLanguageFallbackListDefaultView.Update();
                    applicationLanguageFallbackList.Update();
                }

                // Runs even when the list already existed, so every activation rewrites the ten
                // fallback rows.
                InsertCompanyOnLanguageFallbackItems(applicationLanguageFallbackList);

                #endregion ApplicationLanguageFallbackView

                #region ViewsList

                // The views list is created when missing. Like the applications list, its view is
                // cleared and then holds only non-hidden fields.
                SPList viewsList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationViewsListName);

                if (viewsList == null)
                {
                    Guid viewsListID = web.Lists.Add(Constants.ApplicationViewsListName, "List of Dorveren Application Views", SPListTemplateType.GenericList);
                    viewsList = web.Lists[viewsListID];
                    viewsList.ContentTypesEnabled = true;
                    var viewslistContentTypeId = new SPContentTypeId("0x0100a1f3f2ffd2d740ecbaa705d4d6152eaa");
                    SPContentType viewslistContentType = web.ContentTypes[viewslistContentTypeId];
                    viewsList.ContentTypes.Add(viewslistContentType);
                    DeleteNonWorkspaceContentTypesFromList(viewsList, viewslistContentType);
                    SPView viewslistDefaultView = viewsList.DefaultView;
                    viewslistDefaultView.ViewFields.DeleteAll();
                    foreach (SPField field in viewslistContentType.Fields)
                    {
                        if (!field.Hidden)
                        {
                            viewslistDefaultView.ViewFields.Add(field);
                        }
                    }
                    viewslistDefaultView.Update();
                    viewsList.Update();
                }

                InsertCompanyOnDocumentationViewItem(viewsList);
                
                #endregion ViewsList

                // Runs before the user-info fields are registered. SetUserInfoFieldTitle writes
                // one title per entry in web.SupportedUICultures, so any change this call makes to
                // that set decides which cultures receive titles.
                Utilities.AddSupportedLanguagesToSite(web);

                // add color theme property for each user in user info list
                RegisterFields(web, "Theme", Constants.ThemeUserInfoFieldTitleMessageKey);

                // add pinned onload property for each user in user info list
                RegisterFields(web, "PinnedOnLoad",
                               Constants.PinnedOnLoadUserInfoFieldTitleMessageKey);

                //add TopNavExpandOnLoad property for each user profile
                RegisterFields(web, "TopNavExpandOnLoad", Constants.TopNavExpandOnLoadUserInfoFieldTitleMessageKey);

                // TopNavOrder is the only field registered as hidden. Every other RegisterFields
                // call here uses the three-argument overload, which passes false.
                RegisterFields(web, "TopNavOrder", Constants.TopNavOrderTitleMessageKey, true);

                // Each RegisterFields call catches its own exceptions, so a failing field does not
                // stop the ones after it.
                RegisterFields(web, "EnableEditFromSharePointDesigner",
                   Constants.EnableEditFromSharePointDesignerFieldTitleMessageKey);

                // The field name comes from a constant, while the title is a resource key string
                // that RegisterFields resolves through Utilities.GetLocalizedString.
                RegisterFields(web, Constants.UserProfileBingMapAppIdFieldName,
                               "$Resources:Shell_SiteCollectionAdmin_WebPartConfiguration_Maps_Key");

                // The IE compatibility setting is a choice field, so it goes through its own
                // method rather than RegisterFields, which only creates text fields.
                RegisterIECompabilityFields(web, "IECompatibilityMode",
                                            "$Resources:Shell_UserSettings_Override_IE9_Compability_View");

                //User Profile Property for Bing Translator ClientID
                try
                {
                    // The two user profile properties are added in separate try blocks, so a
                    // failure of the first does not skip the second. Both use the same resource
                    // file for their labels.
                    Utilities.AddUserProfileProperty(web, Constants.UserProfileBingTranslatorClientIdPropertyKey,
                                               "$Resources:Shell_SiteCollectionAdmin_WebPartConfiguration_LanguageTranslator_ClientId",
                                                "$Resources:Shell_SiteCollectionAdmin_WebPartConfiguration_LanguageTranslator_ClientId_Desc",
                                                Constants.CompanyOnResourceFile,
                                                "Microsoft Customer Id");
                }
                catch (Exception ex)
                {
                    Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception occurred while adding a field '" + Constants.UserProfileBingTranslatorClientIdPropertyKey + "' to the UserInfoList. ", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                //User Profile Property for Bing Translator ClientSecret
                try
                {
                    Utilities.AddUserProfileProperty(web, Constants.UserProfileBingTranslatorClientSecretPropertyKey,
                                               "$Resources:Shell_SiteCollectionAdmin_WebPartConfiguration_LanguageTranslator_ClientSecret",
                                                "$Resources:Shell_SiteCollectionAdmin_WebPartConfiguration_LanguageTranslator_ClientSecret_Desc",
                                                Constants.CompanyOnResourceFile,
                                                "Microsoft Primary Account Key");
                }
                catch (Exception ex)
                {
                    Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception occurred while adding a field '" + Constants.UserProfileBingTranslatorClientSecretPropertyKey + "' to the UserInfoList. ", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                //New RoleDefinition
                Utilities.CreateCustomRoleDefinition(site, Constants.DorverenCustomUserRoleName, Constants.DorverenCustomUserRoleDescription, SPBasePermissions.AddListItems
                                                          | SPBasePermissions.EditListItems | SPBasePermissions.DeleteListItems
                                                          | SPBasePermissions.ManagePersonalViews | SPBasePermissions.AddDelPrivateWebParts
                                                          | SPBasePermissions.UpdatePersonalWebParts | SPBasePermissions.EditMyUserInfo);


                //Add SharePoint Group and associate it with a claim
                try
                {
                    // The custom role created just above sits outside any inner try, so an
                    // exception from it skips the rest of this block, including every list below.
                    // Here the group's role list starts with the built-in Reader and Contributor
                    // definitions.
                    var roleList = new List<SPRoleDefinition>();
                    roleList.Add(web.RoleDefinitions.GetByType(SPRoleType.Reader));
                    roleList.Add(web.RoleDefinitions.GetByType(SPRoleType.Contributor));

                    //Now append the newly defined role (if it can be found in the web)
                    SPRoleDefinition rd = Dorveren.CompanyOn.Core.Utilities.GetRoleDefinitionByNameInWeb(web, Constants.DorverenCustomUserRoleName);
                    // If the custom role cannot be found by name, the group is still created with
                    // only Reader and Contributor, and a warning goes to the operations log.
                    if (rd != null)
                    {
                        roleList.Add(rd);
                    }
                    else
                    {
                        Dorveren.CompanyOn.Core.Logger.LogToOperations("The permission - " + Constants.DorverenCustomUserRoleName + " - is not defined. This can have implications on the permission levels of users working on Dorveren Applications", 0, EventSeverity.Warning, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    // The group name, description and claim values all come from constants. The
                    // helper receives the two or three role definitions collected above.
                    Dorveren.CompanyOn.Core.Utilities.CreateSharePointGroupAndAssociateClaim
                    (web, Constants.DorverenCompanyOnSharePointGroupName, Constants.DorverenCompanyOnSharePointGroupDescription, roleList, Constants.DorverenCompanyOnClaimType, Constants.DorverenCompanyOnClaimName, Constants.DorverenCompanyOnClaimNote);
                }
                catch (Exception ex)
                {
                    Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while creating a SharePoint Group specific to LN and associating it with a claim", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }


                #region LogicalIDFallbackView List

                // The logical id fallback list is created when missing, with a view of its content
                // type's non-hidden fields. No rows are seeded for it.
                SPList fallbackList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationLogicalIdFallbackListName);
                fallbackList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationLogicalIdFallbackListName);
                if (fallbackList == null)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("No " + Constants.ApplicationLogicalIdFallbackListName + "List,. Creating the list.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    Guid fallbackListID = web.Lists.Add(Constants.ApplicationLogicalIdFallbackListName, "List of Dorveren Application LogicalId Fallbacks", SPListTemplateType.GenericList);
                    fallbackList = web.Lists[fallbackListID];
                    fallbackList.ContentTypesEnabled = true;
                    // Same attach-then-prune sequence as the other content type lists, using this
                    // list's own type ID.
                    var fallbackListContentTypeId = new SPContentTypeId("0x0100a1f3f2ffd2d740ecbaa705d4d6152ea8");
                    SPContentType fallbackListContentType = web.ContentTypes[fallbackListContentTypeId];
                    fallbackList.ContentTypes.Add(fallbackListContentType);
                    DeleteNonWorkspaceContentTypesFromList(fallbackList, fallbackListContentType);
                    SPView viewslistDefaultView = fallbackList.DefaultView;
                    viewslistDefaultView.ViewFields.DeleteAll();
                    foreach (SPField field in fallbackListContentType.Fields)
                    {
                        if (!field.Hidden)
                        {
                            viewslistDefaultView.ViewFields.Add(field);
                        }
                    }
                    viewslistDefaultView.Update();
                    fallbackList.Update();
                }

                #endregion LogicalIDFallbackView List

                #region Dorveren Business Context Standard Entity Types

                try
                {
                    // The standard entity types list is a hidden CustomGrid list with four
                    // columns, built on first activation only. This region has its own try, so a
                    // failure is logged and the following regions still run.
                    SPList standardEntityTypesList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.DorverenBusinessContextStandardEntityTypes);
                    if (standardEntityTypesList == null)
                    {
                        Guid standardEntityTypeListId = web.Lists.Add(Constants.DorverenBusinessContextStandardEntityTypes, "List of Dorveren Business Context Standard Entity Types", SPListTemplateType.CustomGrid);
                        standardEntityTypesList = web.Lists[standardEntityTypeListId];
                        // The third argument of Fields.Add marks Dorveren Entity Type as required.
                        // The description, Classification and DorverenContent columns are
                        // optional.
                        standardEntityTypesList.Fields.Add("Dorveren Entity Type", SPFieldType.Text, true);
                        standardEntityTypesList.Fields.Add("Dorveren Entity Type Description", SPFieldType.Text, false);
                        standardEntityTypesList.Fields.Add("Classification", SPFieldType.Integer, false);
                        standardEntityTypesList.Fields.Add("DorverenContent", SPFieldType.Integer, false);
                        standardEntityTypesList.Hidden = true;
                        standardEntityTypesList.Update();
                        // The query of the template's first view is saved before that view is
                        // deleted. It is then reused for the replacement Default View, which lists
                        // the four new columns, shows 1000 rows per page, is paged, and becomes
                        // the default.
                        string standardEntityTypeListViewQuery = standardEntityTypesList.Views[0].Query;
                        SPViewCollection viewCollection = standardEntityTypesList.Views;
                        Guid standardEntityTypeListViewGuid = standardEntityTypesList.Views[0].ID;
                        viewCollection.Delete(standardEntityTypeListViewGuid);
                        var standardEntityTypeListViewFields = new StringCollection();
                        standardEntityTypeListViewFields.Add("Dorveren Entity Type");
                        standardEntityTypeListViewFields.Add("Dorveren Entity Type Description");
                        standardEntityTypeListViewFields.Add("Classification");
                        standardEntityTypeListViewFields.Add("DorverenContent");
                        standardEntityTypesList.Views.Add("Default View", standardEntityTypeListViewFields, standardEntityTypeListViewQuery, 1000, true, true);
                        standardEntityTypesList.Update();
                    }
                }
                catch (Exception ex)
                {
                    Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception during the creation of Dorveren Business Context Standard Entity Types", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                try
                {
                    // Fixes error with lists throwing errors that they can not be updated
                    try
                    {
                        web.AllowUnsafeUpdates = true;
                    }
                    catch (Exception)
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Exception while setting currentWeb.AllowUnsafeUpdates to true. Ignoring... Can be ignored", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    // Seeding runs on every activation, even when the list already existed, but it
                    // adds only the entity types that have no row yet. Rows already present keep
                    // their current description and classification, even if the listing now holds
                    // different values.
                    SPList standardEntityTypesList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.DorverenBusinessContextStandardEntityTypes);
                    if (standardEntityTypesList != null)
                    {
                        // Each entry in DorverenStandardEntities.DorverenStandardEntityTypeListing
                        // costs one CAML query against the list.
                        foreach (DorverenStandardEntities.DorverenStandardEntityTypes dorverenStandardEntityType in DorverenStandardEntities.DorverenStandardEntityTypeListing)
                        {
                            var spQuery = new SPQuery();
                            // The filter uses the internal name, where each space of "Dorveren
                            // Entity Type" is encoded as _x0020_. The entity type text is
                            // concatenated into the CAML as-is, so it must be plain text without
                            // XML markup.
                            var query = "<Where><Eq><FieldRef Name='Dorveren_x0020_Entity_x0020_Type' /><Value Type='Text'>" +
                                        dorverenStandardEntityType.EntityType + "</Value></Eq></Where>";
                            spQuery.Query = query;
                            SPListItemCollection spListItemCollection = standardEntityTypesList.GetItems(spQuery);
                            // A null or empty result means no row holds this entity type text, so
                            // one is added. When any row matches, the entry is skipped.
                            if (spListItemCollection == null || spListItemCollection.Count <= 0)
                            {
                                SPListItem newStandardEntityTypeItem = standardEntityTypesList.Items.Add();
                                newStandardEntityTypeItem["Dorveren Entity Type"] = dorverenStandardEntityType.EntityType;
                                newStandardEntityTypeItem["Dorveren Entity Type Description"] = dorverenStandardEntityType.EntityDescription;
                                // Classification comes from the listing entry's
                                // EntityTypeClassification and goes into the Integer column
                                // created above.
                                newStandardEntityTypeItem["Classification"] = dorverenStandardEntityType.EntityTypeClassification;
                                // DorverenContent = 1 marks rows seeded by this receiver.
                                newStandardEntityTypeItem["DorverenContent"] = 1;
                                newStandardEntityTypeItem.Update();
                            }
                        }

                        // Fixes error with lists throwing errors that they can not be updated
                        try
                        {
                            web.AllowUnsafeUpdates = true;
                        }
                        catch (Exception)
                        {
                            Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Exception while setting currentWeb.AllowUnsafeUpdates to true. Ignoring... Can be ignored", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception during the inserting data into Dorveren Business Context Standard Entity Types", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                #endregion Dorveren Business Context Standard Entity Types

                #region Dorveren Context Sensitive Help Lid Mapping

                try
                {
                    // The help library mapping list is created when missing, with both logical id
                    // columns required and Description optional. Its replacement default view
                    // shows 10000 rows per page, while the other grids here use 1000.
                    SPList helpLibReferenceList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationHelpLibraryMapping);
                    if (helpLibReferenceList == null)
                    {
                        Guid helpLibReferenceListID = web.Lists.Add(Constants.ApplicationHelpLibraryMapping, "List of Dorveren Application Help Library Mapping", SPListTemplateType.CustomGrid);
                        helpLibReferenceList = web.Lists[helpLibReferenceListID];
                        helpLibReferenceList.Fields.Add("Application Logical Id", SPFieldType.Text, true);
                        helpLibReferenceList.Fields.Add("Help Library Logical Id", SPFieldType.Text, true);
                        helpLibReferenceList.Fields.Add("Description", SPFieldType.Text, false);
                        helpLibReferenceList.Update();
                        string helpLibReferenceListViewQuery = helpLibReferenceList.Views[0].Query;
                        SPViewCollection viewCollection = helpLibReferenceList.Views;
                        Guid groupsViewGuid = helpLibReferenceList.Views[0].ID;
                        viewCollection.Delete(groupsViewGuid);
                        var helpLibReferenceListViewFields = new StringCollection();
                        helpLibReferenceListViewFields.Add("Application Logical Id");
                        helpLibReferenceListViewFields.Add("Help Library Logical Id");
                        helpLibReferenceListViewFields.Add("Description");
                        // As with the other grids, the first view's query is kept and the original
                        // view is deleted before this one is added as the default.
                        helpLibReferenceList.Views.Add("Default View", helpLibReferenceListViewFields, helpLibReferenceListViewQuery, 10000, true, true);
                        helpLibReferenceList.Update();
                    }
                }
                catch (Exception ex)
                {
                    Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception during the creation of Dorveren Application Help Library Mapping", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                #endregion Dorveren Context Sensitive Help Lid Mapping

                #region Dorveren Generic Views List

                try
                {
                    // The generic views list has three required text columns and a paged 1000-row
                    // default view built the same way. No rows are seeded for it.
                    SPList dorverenGenericviewsList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.DorverenApplicationGenericViews);
                    if (dorverenGenericviewsList == null)
                    {
                        Guid dorverenGenericviewsListId = web.Lists.Add(Constants.DorverenApplicationGenericViews, "List of Dorveren Application Generic Views", SPListTemplateType.CustomGrid);
                        dorverenGenericviewsList = web.Lists[dorverenGenericviewsListId];
                        dorverenGenericviewsList.Fields.Add("LogicalID Prefix", SPFieldType.Text, true);
                        dorverenGenericviewsList.Fields.Add("Version", SPFieldType.Text, true);
                        dorverenGenericviewsList.Fields.Add("View Id", SPFieldType.Text, true);
                        dorverenGenericviewsList.Update();
                        string viewListViewQuery = dorverenGenericviewsList.Views[0].Query;
                        SPViewCollection viewCollection = dorverenGenericviewsList.Views;
                        Guid dorverenGenericviewsListViewGuid = dorverenGenericviewsList.Views[0].ID;
                        viewCollection.Delete(dorverenGenericviewsListViewGuid);
                        var helpLibReferenceListViewFields = new StringCollection();
                        helpLibReferenceListViewFields.Add("LogicalID Prefix");
                        helpLibReferenceListViewFields.Add("Version");
                        helpLibReferenceListViewFields.Add("View Id");
                        dorverenGenericviewsList.Views.Add("Default View", helpLibReferenceListViewFields, viewListViewQuery, 1000, true, true);
                        dorverenGenericviewsList.Update();
                    }
                }
                catch (Exception ex)
                {
                    Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception during the creation of Dorveren Application Help Library Mapping", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                #endregion Dorveren Generic Views List

                #region Dorveren Business Context Entity Type Mapping

                try
                {
                    // The entity type mapping list must be built after the standard entity types
                    // region, because its Dorveren Entity Type column is a lookup into that list.
                    // If that list is not found, reading its ID throws and this region's catch
                    // logs the failure.
                    SPList entityTypeMappingList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.DorverenBusinessContextEntityTypeMapping);
                    if (entityTypeMappingList == null)
                    {
                        SPList standardEntityTypesList =
                            web.Lists.Cast<SPList>().FirstOrDefault(
                                list => list.Title == Constants.DorverenBusinessContextStandardEntityTypes);
                        Guid entityTypeMappingListId = web.Lists.Add(Constants.DorverenBusinessContextEntityTypeMapping, "List of Dorveren Business Context Entity Type Mapping", SPListTemplateType.CustomGrid);
                        entityTypeMappingList = web.Lists[entityTypeMappingListId];
                        entityTypeMappingList.Fields.Add("Logical Id Prefix", SPFieldType.Text, true);
                        entityTypeMappingList.Fields.Add("Application Entity Type", SPFieldType.Text, true);
                        // The third argument of AddLookup makes the lookup column required.
                        entityTypeMappingList.Fields.AddLookup("Dorveren Entity Type", standardEntityTypesList.ID,
                                                               true);
                        // AddLookup targets the other list's Title column by default. The lookup
                        // is switched to the Dorveren Entity Type column by its internal name, so
                        // the column shows entity type values.
                        var entityTypeLookup = (SPFieldLookup)entityTypeMappingList.Fields["Dorveren Entity Type"];
                        entityTypeLookup.LookupField = standardEntityTypesList.Fields["Dorveren Entity Type"].InternalName;
                        entityTypeLookup.Update();
                        entityTypeMappingList.Fields.Add("Description", SPFieldType.Text, false);
                        // DorverenContent is an optional integer column here too, matching the
                        // column of the same name in the standard entity types list.
                        entityTypeMappingList.Fields.Add("DorverenContent", SPFieldType.Integer, false);
                        entityTypeMappingList.Hidden = true;
                        entityTypeMappingList.Update();
                        // Same view replacement as the other grids: keep the first view's query,
                        // delete that view, and add a paged 1000-row default view with all five
                        // columns.
                        string entityTypeMappingListViewQuery = entityTypeMappingList.Views[0].Query;
                        SPViewCollection viewCollection = entityTypeMappingList.Views;
                        Guid entityTypeMappingListViewGuid = entityTypeMappingList.Views[0].ID;
                        viewCollection.Delete(entityTypeMappingListViewGuid);
                        var entityTypeMappingViewFields = new StringCollection();
                        entityTypeMappingViewFields.Add("Logical Id Prefix");
                        entityTypeMappingViewFields.Add("Application Entity Type");
                        entityTypeMappingViewFields.Add("Dorveren Entity Type");
                        entityTypeMappingViewFields.Add("Description");
                        entityTypeMappingViewFields.Add("DorverenContent");
                        entityTypeMappingList.Views.Add("Default View", entityTypeMappingViewFields, entityTypeMappingListViewQuery, 1000, true, true);
                        entityTypeMappingList.Update();
                    }
                }
                catch (Exception ex)
                {
                    Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception during the creation of Dorveren Business Context Entity Type Mapping", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                #endregion Dorveren Business Context Entity Type Mapping

                // Last step of the first block. AddDorverenGraphicsLibrary catches its own
                // exceptions, so it cannot trigger the outer catch.
                AddDorverenGraphicsLibrary(web);

            }
            catch (Exception ex)
            {
                // Any exception not caught by an inner block ends up here. The independent blocks
                // below still run.
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception during the activation of Dorveren CompanyOn Feature", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }


            try
            {
                // Each infrastructure key is added in its own try, so every key is attempted even
                // if an earlier one fails. A false result is only traced at developer level, while
                // an exception goes to the operations log, so the two kinds of failure appear in
                // different logs.
                bool result = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled);
                if (!result)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                // The same add-and-report pattern is repeated for each remaining web part key.
                // Only the constant and the log text change.
                bool result = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_Documentation_Enabled);
                if (!result)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Documentation_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_Documentation_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                bool result = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_CurrencyConverter_Enabled);
                if (!result)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_CurrencyConverter_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_CurrencyConverter_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                bool result = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_Shortcuts_Enabled);
                if (!result)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Shortcuts_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_Shortcuts_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                bool result = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_LanguageTranslator_Enabled);
                if (!result)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_LanguageTranslator_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_LanguageTranslator_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                bool result = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_Maps_Enabled);
                if (!result)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Maps_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_Maps_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                bool result = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_Generic_Enabled);
                if (!result)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Generic_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_Generic_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                // Like the keys before it, this one gets no value argument. What is stored for it
                // is decided inside AddInfrastructureProperty.
                bool result = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_ERP_Enterprise_Session_Enabled);
                if (!result)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_ERP_Enterprise_Session_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_ERP_Enterprise_Session_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                bool result = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_InContextURLViewer_Enabled);
                if (!result)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_InContextURLViewer_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_InContextURLViewer_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            // The parent site is read again here rather than reusing site, so these property
            // blocks do not depend on the first block having assigned it.
            var parentSite = properties.Feature.Parent as SPSite;
            try
            {
                // The default maximum result count for the shortcuts web part is stored as the
                // string 50. Whether an existing value is overwritten depends on
                // Utilities.AddProperty.
                Utilities.AddProperty(SharepointPropertyLevel.wssAdmin, parentSite, Constants.Dorveren_WebPart_Shortcuts_Max_Results, "50");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_WebPart_Shortcuts_Max_Results' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                // The proxy defaults are NoProxy for the setting and empty strings for the
                // address, user name and password. The four keys are written in separate try
                // blocks, so one failure does not stop the others.
                Utilities.AddProperty(SharepointPropertyLevel.wssAdmin, parentSite, Constants.Dorveren_Workspace_WebProxy_Setting, "NoProxy");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding ' Dorveren_Workspace_WebProxy_Setting' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                Utilities.AddProperty(SharepointPropertyLevel.wssAdmin, parentSite, Constants.Dorveren_Workspace_WebProxy_Address, "");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Workspace_WebProxy_Address' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                Utilities.AddProperty(SharepointPropertyLevel.wssAdmin, parentSite, Constants.Dorveren_Workspace_WebProxy_Credentials_Username, "");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Workspace_WebProxy_Credentials_Username' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                Utilities.AddProperty(SharepointPropertyLevel.wssAdmin, parentSite, Constants.Dorveren_Workspace_WebProxy_Password, "");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding ' Dorveren_Workspace_WebProxy_Password' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            //Add the EmbeddedBI Application Apps list item
            try
            {
                // Indexing web.Lists by title throws when no list has that title, and the catch
                // below logs it. web comes from the first block and is still null here if that
                // block failed before assigning it.
                SPList appList = web.Lists[Constants.ApplicationsListName];
                AddEmbeddedBIApplicationListItem(appList);

            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Adding a record for lid://dorveren.workspacebi in " + Constants.ApplicationsListName, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            //Update an entry to the EmbeddedBI Deployment List 
            try
            {
                // Only updates the version on existing BI deployment rows.
                // UpdateEmbeddedBIDeploymentListItem never adds rows.
                SPList deployList = web.Lists[Constants.ApplicationDeploymentListName];
                UpdateEmbeddedBIDeploymentListItem(deployList);
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Updating a record for lid://dorveren.workspacebi in " + Constants.ApplicationDeploymentListName, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            //Add the ContentAssistant Application Apps list item
            try
            {
                SPList appList = web.Lists[Constants.ApplicationsListName];
                AddContentAssistantApplicationListItem(appList);

            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Adding a record for lid://dorveren.workspacecm in " + Constants.ApplicationsListName, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }


            // Adding a 'remove sign in as differnt user' menu item property.
            try
            {
                // The default for the sign-in-as-different-user menu item is stored at web level
                // as the string false.
                Utilities.AddProperty(SharepointPropertyLevel.webLevel, parentSite, Constants.Dorveren_Workspace_RemoveSignInAsDifferentUser_MenuItem, "false");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Workspace_RemoveSignInAsDifferentUser_MenuItem' property key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }


            // Adding an 'Enable Conditional SPNav Toggle' and 'Hide Language Option' menu item properties.
            try
            {
                // Both toggles share one try, so if the first AddProperty throws, the second is
                // skipped and the log message names only the first key.
                Utilities.AddProperty(SharepointPropertyLevel.webLevel, parentSite, Constants.Dorveren_Workspace_Enable_Conditional_SPNav_Toggle, "false");
                Utilities.AddProperty(SharepointPropertyLevel.webLevel, parentSite, Constants.Dorveren_Workspace_Conditional_Hide_Language_Option, "false");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Workspace_Enable_Conditional_SPNav_Toggle' property key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            // Add the global icon URL.
            try
            {
                // Three web-application-level branding keys follow: the icon path, the icon link
                // and the powered-by image path. Each has its own try.
                Utilities.AddProperty(SharepointPropertyLevel.webApplication, parentSite, Constants.CompanyOnIconURL, "/_layouts/images/Dorveren.CompanyOn/dorveren/logo.png");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren.CompanyOn.CompanyOnIconURL' property key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            // Add the global icon link.
            try
            {
                Utilities.AddProperty(SharepointPropertyLevel.webApplication, parentSite, Constants.CompanyOnIconLink, "http://www.dorveren.example");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren.CompanyOn.CompanyOnIconLink' property key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // Add the global poweredby icon URL.
            try
            {
                Utilities.AddProperty(SharepointPropertyLevel.webApplication, parentSite, Constants.PoweredByIconURL, "/_layouts/Images/Dorveren.CompanyOn/header/logo_powered_by.png");
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren.CompanyOn.PoweredByIconURL' property key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            //Add enterprise component(s) to the SharePointServiceLocator - workspace by default only registers the web part manager
            try
            {
                // Registers CompanyOnWebPartManager as the IEnterpriseComponent named
                // webpartmanager. Deactivation removes the mapping under that same name, and Reset
                // makes the next GetCurrent pick up the new mapping.
                IServiceLocator serviceLocator = SharePointServiceLocator.GetCurrent(site);
                if (serviceLocator != null)
                {
                    var svcLocatorConfig = serviceLocator.GetInstance<IServiceLocatorConfig>();
                    svcLocatorConfig.Site = properties.Feature.Parent as SPSite;
                    if (svcLocatorConfig != null)
                    {
                        svcLocatorConfig.RegisterTypeMapping<IEnterpriseComponent, CompanyOnWebPartManager>("webpartmanager");
                        SharePointServiceLocator.Reset();
                    }
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception during registering enterprise component(s) with SharePointServiceLocator", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            // Add/Update the property with the version of this build
            try
            {
                // Written after every other step, so the stored build version is refreshed on each
                // activation whatever failed earlier.
                Utilities.AddProperty(SharepointPropertyLevel.wssAdmin, parentSite, Constants.DorverenWorkspaceVersionFarmProperty,
                                      Constants.DorverenWorkspaceVersionComplete);
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error adding 'Dorveren_Workspace_VersionNumber' property key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Adds the init-type choice column to the applications list only when no field with that
        /// name exists. An existing column is left untouched, even if its choices differ.
        /// Exceptions are not caught here; both callers log them.
        /// </summary>
        private void CheckAndAddAppInitTypeField(SPList appsList, SPView defaultView)
        {
            string appInitTypeColName = Constants.Dorveren_Application_List_AppInitMessage_ColName;
            // ContainsField checks the collection by name, so activation can run repeatedly
            // without adding a second column.
            if (!appsList.Fields.ContainsField(appInitTypeColName))
            {
                // The third argument makes the column optional. The list is saved before the field
                // is read back by name and cast to SPFieldChoice, so its choices can be configured
                // on the stored field.
                appsList.Fields.Add(appInitTypeColName, SPFieldType.Choice, false);
                appsList.Update();
                var appInitTypeCol = (SPFieldChoice)appsList.Fields[appInitTypeColName];
                appInitTypeCol.EditFormat = SPChoiceFormatType.Dropdown;
                appInitTypeCol.Choices.Add("Implicit");
                appInitTypeCol.Choices.Add("Explicit ");
                // New items get Implicit when no value is chosen.
                appInitTypeCol.DefaultValue = "Implicit";
                appInitTypeCol.Update();
                appsList.Update();
                // The column is added to the view passed in by the caller, and the view is saved
                // separately from the list.
                defaultView.ViewFields.Add(appInitTypeCol);
                defaultView.Update();
                appsList.Update();
            }
        }

        /// <summary>
        /// AddDorverenGraphicsLibrary creates the hidden graphics document library, or, when it
        /// exists, only reapplies the read settings. Any failure is traced and never propagates.
        /// </summary>
        private void AddDorverenGraphicsLibrary(SPWeb web)
        {
            try
            {

                // TryGetList returns null instead of throwing when no list has this title.
                SPList dorverenGraphicsList = web.Lists.TryGetList(Constants.DorverenGraphicsLibraryName);
                if (dorverenGraphicsList != null)
                {
                    //Already exists
                    dorverenGraphicsList.ReadSecurity = 1;
                    // ReadSecurity 1 lets users read all items. AllowEveryoneViewItems and an
                    // anonymous permission mask of ViewListItems open item viewing further. When
                    // the library already exists, only these settings are reapplied and the method
                    // returns without touching its fields, views or permission inheritance.
                    dorverenGraphicsList.AllowEveryoneViewItems = true;
                    dorverenGraphicsList.AnonymousPermMask64 = SPBasePermissions.ViewListItems;
                    dorverenGraphicsList.Update();
                    return;
                }

                // A new library is a hidden document library with two required columns.
                Guid dorverenGraphicsListId =
                    web.Lists.Add(Constants.DorverenGraphicsLibraryName,
                                  "Document library of Dorveren Graphics Library", SPListTemplateType.DocumentLibrary);
                dorverenGraphicsList = web.Lists[dorverenGraphicsListId];
                dorverenGraphicsList.Fields.Add("Graphic Type", SPFieldType.Choice, true);
                dorverenGraphicsList.Fields.Add("Graphic Name", SPFieldType.Text, true);
                dorverenGraphicsList.Hidden = true;
                dorverenGraphicsList.ReadSecurity = 1;
                dorverenGraphicsList.AllowEveryoneViewItems = true;
                dorverenGraphicsList.AnonymousPermMask64 = SPBasePermissions.ViewListItems;
                dorverenGraphicsList.Update();

                // Graphic Type is offered as a dropdown with the three choices Icon, Logo and
                // WebPart.
                SPFieldChoice graphicTypeLookup = (SPFieldChoice)dorverenGraphicsList.Fields["Graphic Type"];
                graphicTypeLookup.EditFormat = SPChoiceFormatType.Dropdown;
                graphicTypeLookup.Choices.Add("Icon");
                graphicTypeLookup.Choices.Add("Logo");
                graphicTypeLookup.Choices.Add("WebPart");
                graphicTypeLookup.Update();
                dorverenGraphicsList.Update();

                //Adding a Default View
                dorverenGraphicsList.Update();
                try
                {
                    var inforglobalgraphicFields = new StringCollection();
                    inforglobalgraphicFields.Add("Graphic Type");
                    inforglobalgraphicFields.Add("Graphic Name");
                    // A view named after the library is added with both columns and the first
                    // view's query, paged at 1000 rows and made the default. Any failure in this
                    // step is swallowed, so the library is kept even without this view.
                    string inforgraphicglobalviewQuery = dorverenGraphicsList.Views[0].Query;
                    dorverenGraphicsList.Views.Add(Constants.DorverenGraphicsLibraryName, inforglobalgraphicFields,
                                                inforgraphicglobalviewQuery, 1000, true, true);
                }
                catch { }

                // Stops inheriting permissions from the web without copying its role assignments.
                // It runs after the view step, whether or not that view was created.
                dorverenGraphicsList.BreakRoleInheritance(copyRoleAssignments: false);
                dorverenGraphicsList.Update();
            }
            catch (Exception)
            {
                // Only a developer trace is written here, and the exception object is not passed
                // to the logger.
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Exception while adding " + Constants.DorverenGraphicsLibraryName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

        }

        private void UpdateEmbeddedBIDeploymentListItem(SPList deploylist)
        {

            if (deploylist != null)
            {
                var query = new SPQuery();
                var lid = "lid://dorveren.workspacebi.";
                // Contains is a substring test, so a Logical ID with extra text before or after
                // the value also matches.
                string query1 = "<Where><Contains><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + lid +
                                "</Value></Contains></Where>";

                query.Query = query1;
                SPListItemCollection listItemCollection = deploylist.GetItems(query);

                // Each returned row is updated and saved one at a time. When nothing matches, the
                // loop does no work.
                if (listItemCollection != null || listItemCollection.Count > 0)
                {
                    foreach (SPListItem item in listItemCollection)
                    {
                        item["ERP_x0020_Version"] = Constants.DorverenInContextBIVersion;
                        item.Update();
                    }
                    deploylist.Update();
                }
            }
        }

        private void AddContentAssistantApplicationListItem(SPList appList)
        {
            if (appList != null)
            {
                var query = new SPQuery();
                string query2 = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacecm</Value></Eq></Where>";
                query.Query = query2;
                SPListItemCollection listItemCollection = appList.GetItems(query);

                if (listItemCollection != null || listItemCollection.Count > 0)
                {
                    // IDs are collected first and the rows deleted in a second loop, so the query
                    // result is not modified while it is being enumerated. Each row is fetched
                    // again by ID before it is deleted.
                    var taskIds = new List<int>();
                    foreach (SPListItem task in listItemCollection)
                    {
                        taskIds.Add(task.ID);
                    }

                    foreach (int id in taskIds)
                    {
                        SPListItem item = appList.GetItemById(id);
                        if (item != null)
                        {
                            item.Delete();
                        }
                    }
                }

                // The new row is added only after the deletions, so they cannot remove it.
                SPListItem newApp = appList.Items.Add();
                newApp["Title"] = "Dorveren Workspace Content Assistant Web Part";
                newApp["LogicalID_x0020_Prefix"] = "lid://dorveren.workspacecm";
                newApp["ERP_x0020_Version"] = Constants.DorverenWorkspaceVersion;
                newApp["Context"] = string.Empty;
                newApp["DrillbackMethod"] = "JavascriptMessage";
                newApp["FavoritesMethod"] = "JavascriptMessage";
                newApp["Is Sharepoint App"] = "No";
                newApp.Update();
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.workspacecm in " + Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        private void AddEmbeddedBIApplicationListItem(SPList appList)
        {
            if (appList != null)
            {
                var query = new SPQuery();
                string query1 = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = query1;
                SPListItemCollection listItemCollection = appList.GetItems(query);

                // The same replace rule applies to the workspacebi app row; its version is taken
                // from DorverenInContextBIVersion, not the workspace version.
                if (listItemCollection != null || listItemCollection.Count > 0)
                {
                    // Same two-pass delete as in AddContentAssistantApplicationListItem: first
                    // collect the IDs, then fetch and delete each row.
                    var taskIds = new List<int>();
                    foreach (SPListItem task in listItemCollection)
                    {
                        taskIds.Add(task.ID);
                    }

                    foreach (int id in taskIds)
                    {
                        SPListItem item = appList.GetItemById(id);
                        if (item != null)
                        {
                            item.Delete();
                        }
                    }
                }

                // The BI row uses DorverenInContextBIVersion, which matches the value written into
                // the deployment rows.
                SPListItem newApp = appList.Items.Add();
                newApp["Title"] = "Dorveren Workspace In-Context BI Web Part";
                newApp["LogicalID_x0020_Prefix"] = "lid://dorveren.workspacebi";
                newApp["ERP_x0020_Version"] = Constants.DorverenInContextBIVersion;
                newApp["Context"] = string.Empty;
                newApp["DrillbackMethod"] = "JavascriptMessage";
                newApp["FavoritesMethod"] = "JavascriptMessage";
                newApp["Is Sharepoint App"] = "No";
                newApp.Update();
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.workspacebi in " + Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Removes a named field from the site user info list when it is present. A missing list or
        /// a null field collection ends the method with a trace. Any exception is logged to
        /// operations and not rethrown.
        /// </summary>
        private static void DeleteFields(SPWeb currentWeb, string field)
        {

            try
            {
                SPList currentSiteUserInfoList = currentWeb.SiteUserInfoList;
                if (currentSiteUserInfoList == null || currentSiteUserInfoList.Fields == null)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("SiteUserInfoList is empty or the list does not have fields", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    return;
                }
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("SiteUserInfoList exists. Checking if the field " + field + " exists", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                if (currentSiteUserInfoList.Fields.ContainsField(field))
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Field " + field + " already exists in SiteUserInfoList.  Deleting", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    // Fields.Delete removes the column from the list, and the list Update that
                    // follows saves the change.
                    currentSiteUserInfoList.Fields.Delete(field);
                    currentSiteUserInfoList.Update();
                }
            }

            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while deleting a field for called - " + field + " - from the UserInfoList. ", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Makes sure the site user info list has a field with the given name, sets its hidden
        /// flag, and localises its title and description from the resource key. An existing field
        /// keeps its type and data; only its title, description, hidden flag and per-culture
        /// resources are rewritten. A new field is created as a text field. Errors are logged and
        /// never thrown.
        /// </summary>
        private void RegisterFields(SPWeb currentWeb, string field, string titleResourceKey, bool isHidden)
        {
            try
            {
                SPList currentSiteUserInfoList = currentWeb.SiteUserInfoList;
                if (currentSiteUserInfoList == null || currentSiteUserInfoList.Fields == null)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("SiteUserInfoList is empty or the list does not have fields", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    return;
                }
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("SiteUserInfoList exists. Checking if the field " + field + " exists", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                if (currentSiteUserInfoList.Fields.ContainsField(field))
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Field " + field + " already exists in SiteUserInfoList", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                    //not add it if it already exists
                    SPField userField = currentSiteUserInfoList.Fields.GetField(field);
                    // Title and Description get the same localized string. They are saved by the
                    // fld.Update inside SetUserInfoFieldTitle, which this branch calls with
                    // compatibilityItem false.
                    userField.Title = Utilities.GetLocalizedString(titleResourceKey, Constants.CompanyOnResourceFile);
                    userField.Description = Utilities.GetLocalizedString(titleResourceKey, Constants.CompanyOnResourceFile);

                    // Applying isHidden to an existing field means a field registered once as
                    // visible can later be hidden, or the other way round, by changing the
                    // argument.
                    userField.Hidden = isHidden;

                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Setting TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    SetUserInfoFieldTitle(userField, currentWeb, titleResourceKey, false);
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully set the TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                else
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Field " + field + " does not exist in SiteUserInfoList. Adding it", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                    // CreateNewField builds an unsaved Text field named after the field argument.
                    // It becomes part of the list only through Fields.Add.
                    SPField titleField = currentSiteUserInfoList.Fields.CreateNewField(SPFieldType.Text.ToString(), field);

                    titleField.Hidden = isHidden;

                    //Add a Text field to the list
                    currentSiteUserInfoList.Fields.Add(titleField);
                    currentSiteUserInfoList.Update();
                    // Read back from the list after saving, so the per-culture update acts on the
                    // stored field rather than on the unsaved object.
                    SPField userField = currentSiteUserInfoList.Fields.GetField(field);

                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Setting TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    SetUserInfoFieldTitle(userField, currentWeb, titleResourceKey, false);

                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully set the TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                }
                // The final list Update covers both branches.
                currentSiteUserInfoList.Update();
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while adding a field for called - " + field + " - to the UserInfoList. ", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Follows the same flow as RegisterFields for a choice field offering Default set by
        /// Administrator, IE9 and IE8, with the first as default. It passes compatibilityItem true
        /// to SetUserInfoFieldTitle, which then saves only the title and description resources
        /// rather than the whole field. Errors are logged and never thrown.
        /// </summary>
        private void RegisterIECompabilityFields(SPWeb currentWeb, string field, string titleResourceKey)
        {
            try
            {
                SPList currentSiteUserInfoList = currentWeb.SiteUserInfoList;
                if (currentSiteUserInfoList == null || currentSiteUserInfoList.Fields == null)
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("SiteUserInfoList is empty or the list does not have fields", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    return;
                }
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("SiteUserInfoList exists. Checking if the field " + field + " exists", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                if (currentSiteUserInfoList.Fields.ContainsField(field))
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Field " + field + " already exists in SiteUserInfoList", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                    //not add it if it already exists
                    SPField userField = currentSiteUserInfoList.Fields.GetField(field);
                    userField.Title = Utilities.GetLocalizedString(titleResourceKey, Constants.CompanyOnResourceFile);
                    userField.Description = Utilities.GetLocalizedString(titleResourceKey, Constants.CompanyOnResourceFile);

                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Setting TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    SetUserInfoFieldTitle(userField, currentWeb, titleResourceKey, true);
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully set the TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                else
                {
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Field " + field + " does not exist in SiteUserInfoList. Adding it", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                    // The new column is optional. After a list Update it is fetched by name and
                    // cast to SPFieldChoice so that its dropdown format, choices and default can
                    // be set.
                    currentSiteUserInfoList.Fields.Add(field, SPFieldType.Choice, false);
                    currentSiteUserInfoList.Update();
                    currentSiteUserInfoList.Fields.GetField(field);
                    var fld = (SPFieldChoice)currentSiteUserInfoList.Fields[field];

                    fld.EditFormat = SPChoiceFormatType.Dropdown;
                    fld.Choices.Add("Default set by Administrator");
                    fld.Choices.Add("IE9");
                    fld.Choices.Add("IE8");
                    fld.DefaultValue = "Default set by Administrator";

                    // The choice settings are saved on the field, then the list is saved before
                    // the field is read back for localisation.
                    fld.Update();
                    currentSiteUserInfoList.Update();
                    SPField userField = currentSiteUserInfoList.Fields.GetField(field);
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Setting TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    SetUserInfoFieldTitle(userField, currentWeb, titleResourceKey, true);
                    // In the new-field branch the localized title and description are assigned
                    // again after the per-culture step, and userField.Update saves them.
                    userField.Title = Utilities.GetLocalizedString(titleResourceKey, Constants.CompanyOnResourceFile);
                    userField.Description = Utilities.GetLocalizedString(titleResourceKey, Constants.CompanyOnResourceFile);
                    userField.Update();
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully set the TitleResource and DescriptionResource for Field " + field, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                currentSiteUserInfoList.Update();
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while adding a field for called - " + field + " - to the UserInfoList. ", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }


        private void RegisterFields(SPWeb currentWeb, string field, string titleResourceKey)
        {
            // by default hidden is false
            RegisterFields(currentWeb, field, titleResourceKey, false);
        }

        private void InsertCompanyOnDeploymentListItem(SPFeatureReceiverProperties properties, SPList deploymentsList)
        {
            try
            {
                if (deploymentsList != null)
                {
                    // site.RootWeb is the same web on which FeatureActivated found or created the
                    // deployments list.
                    var site = properties.Feature.Parent as SPSite;
                    SPWeb currentWeb = site.RootWeb;
                    // Only the port, scheme and host of the root web URL are read; they go into the
                    // trace and into the deployment row added below.
                    var uri = new UrlBuilder(currentWeb.Url);


                    // Port, scheme and host are read from the builder once and reused for both the
                    // trace and the new row.
                    int port = uri.Port;
                    string scheme = uri.Scheme;
                    string hostName = uri.Host;

                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Adding to deployment Port = " + port + ", Scheme = " + scheme + ", HostName = " + hostName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                    var query = new SPQuery();
                    string query1 = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>lid://dorveren.companyon.1</Value></Eq></Where>";
                    query.Query = query1;
                    SPListItemCollection listItemCollection = deploymentsList.GetItems(query);

                    if (listItemCollection == null || listItemCollection.Count <= 0)
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("No existing records for lid://dorveren.companyon.1 in " + Constants.ApplicationDeploymentListName + " while setting up Dorveren CompanyOn Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    else
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Deleting " + listItemCollection.Count + " records for lid://dorveren.companyon.1 in " + Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // Same two-pass delete: first collect the IDs, then fetch and delete each
                        // row by ID, so the query result is not changed during enumeration.
                        var taskIds = new List<int>();
                        foreach (SPListItem task in listItemCollection)
                        {
                            taskIds.Add(task.ID);
                        }

                        foreach (int id in taskIds)
                        {
                            SPListItem item = deploymentsList.GetItemById(id);
                            if (item != null)
                            {
                                item.Delete();
                            }
                        }
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully deleted " + listItemCollection.Count + " records for lid://dorveren.companyo.1n in " + Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Adding records for lid://dorveren.companyon.1 in " + Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    SPListItem newDeploy = deploymentsList.Items.Add();
                    // The title combines a fixed prefix with the root web's title, so a web titled
                    // Portal gives "Dorveren Workspace - Portal".
                    newDeploy["Title"] = "Dorveren Workspace - " + currentWeb.Title;
                    newDeploy["Logical_x0020_ID"] = "lid://dorveren.companyon.1";
                    newDeploy["ERP_x0020_Version"] = Constants.DorverenWorkspaceVersion;
                    newDeploy["Hostname"] = hostName;
                    // The port is stored as text; port 443 becomes the string "443".
                    newDeploy["Port"] = port.ToString();
                    // The column receives the value Utilities.StringCompare returns when comparing
                    // the scheme, after Utilities.StringToLower, with https.
                    newDeploy["Use_x0020_HTTPS"] = Utilities.StringCompare(Utilities.StringToLower(scheme), "https");
                    // Guid's default string form is 32 hex digits in hyphenated groups without
                    // braces, so the braces are added here around the root web's ID.
                    newDeploy["DorverenSiteLookup"] = "{" + currentWeb.ID + "}";
                    newDeploy.Update();
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.companyon.1 in " + Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                else
                {
                    // A null list means the caller found no deployments list. Only an operations
                    // entry is written.
                    Dorveren.CompanyOn.Core.Logger.LogToOperations("Unable to find the List - " + Constants.ApplicationDeploymentListName + " while setting up Dorveren CompanyOn. No records were added or deleted.", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while adding entry into " + Constants.ApplicationDeploymentListName + " for Companyon", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        private void InsertCompanyOnLanguageFallbackItems(SPList languageFallbacksList)
        {
            try
            {
                if (languageFallbacksList != null)
                {
                    var query = new SPQuery();
                    string query1 = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.companyon</Value></Eq></Where>";
                    query.Query = query1;
                    SPListItemCollection listItemCollection = languageFallbacksList.GetItems(query);

                    // A null or empty result skips deletion and goes straight to adding rows.
                    if (listItemCollection == null || listItemCollection.Count <= 0)
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("No existing records for lid://dorveren.companyon in " + Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren EAM Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    else
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Deleting " + listItemCollection.Count + " records for lid://dorveren.companyon in " + Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        var taskIds = new List<int>();
                        foreach (SPListItem task in listItemCollection)
                        {
                            taskIds.Add(task.ID);
                        }

                        foreach (int id in taskIds)
                        {
                            SPListItem item = languageFallbacksList.GetItemById(id);
                            if (item != null)
                            {
                                item.Delete();
                            }
                        }
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully deleted " + listItemCollection.Count + " records for lid://dorveren.companyon in " + Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Adding records for lid://dorveren.companyon in " + Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    // Rows are added in table order, with the * catch-all row last.
                    foreach (ApplicationLanguageFallback languageFallback in companyonLanguageFallbackList)
                    {
                        SPListItem newLanguageFallback = languageFallbacksList.Items.Add();
                        newLanguageFallback["Title"] = languageFallback.Title;
                        newLanguageFallback["LogicalID_x0020_Prefix"] =
                            languageFallback.LogicalIDPrefix;
                        newLanguageFallback["ERP_x0020_Version"] = languageFallback.ERPVersion;
                        newLanguageFallback["LocaleIdentifier"] = languageFallback.LocaleIdentifier;
                        newLanguageFallback["FallbackLanguageCode"] = languageFallback.FallbackLanguageCode;
                        newLanguageFallback.Update();
                    }
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully added - " + companyonLanguageFallbackList.Count() + " records for lid://dorveren.companyon into " + Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                else
                {
                    Dorveren.CompanyOn.Core.Logger.LogToOperations("Unable to find the List - " + Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren EAM Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while adding entry into " + Constants.ApplicationLanguageFallbackViewName + "for Companyon", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Applies the same delete-then-insert pattern to the views list, using companyOnViewsList,
        /// which holds one documentation row. Unlike the other insert methods, a null list is
        /// ignored with no log entry. Exceptions are logged to operations.
        /// </summary>
        private void InsertCompanyOnDocumentationViewItem(SPList viewsList)
        {
            try
            {
                if (viewsList != null)
                {
                    var query = new SPQuery();
                    string query1 = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.companyon</Value></Eq></Where>";
                    query.Query = query1;
                    SPListItemCollection listItemCollection = viewsList.GetItems(query);

                    if (listItemCollection == null || listItemCollection.Count <= 0)
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("No existing records for lid://dorveren.companyon in " + Constants.ApplicationViewsListName + " while setting up Dorveren CompanyOn. No records were deleted.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    else
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Deleting " + listItemCollection.Count + " records for lid://dorveren.companyon in " + Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        var taskIds = new List<int>();
                        foreach (SPListItem task in listItemCollection)
                        {
                            taskIds.Add(task.ID);
                        }

                        foreach (int id in taskIds)
                        {
                            SPListItem item = viewsList.GetItemById(id);
                            if (item != null)
                            {
                                item.Delete();
                            }
                        }
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully deleted " + listItemCollection.Count + " records for lid://dorveren.companyon in " + Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Adding records for lid://dorveren.companyon in " + Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    foreach (ApplicationViewData companyOnView in companyOnViewsList)
                    {
                        SPListItem newView_CompanyOn_1_0_Documentation = viewsList.Items.Add();
                        newView_CompanyOn_1_0_Documentation["Title"] = companyOnView.Title;
                        newView_CompanyOn_1_0_Documentation["LogicalID_x0020_Prefix"] =
                            companyOnView.LogicalIDPrefix;
                        newView_CompanyOn_1_0_Documentation["ERP_x0020_Version"] = companyOnView.ERPVersion;
                        // ViewID and URL_x0020_Template are copied verbatim from the table entry.
                        // The template keeps its placeholders.
                        newView_CompanyOn_1_0_Documentation["View_x0020_ID"] = companyOnView.ViewID;
                        newView_CompanyOn_1_0_Documentation["URL_x0020_Template"] = companyOnView.URLTemplate;
                        newView_CompanyOn_1_0_Documentation.Update();
                    }
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully added - " + companyOnViewsList.Count + " records for lid://dorveren.companyon into " + Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while adding entry into " + Constants.ApplicationViewsListName + " for Companyon", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        private void InsertCompanyOnAppListItem(SPList appsList)
        {
            try
            {
                if (appsList != null)
                {
                    var query = new SPQuery();
                    string query1 = "<Where><In><FieldRef Name='LogicalID_x0020_Prefix' /><Values><Value Type='Text'>lid://dorveren.companyon" +
                                    "</Value><Value Type='Text'>" + Constants.Dorveren_HelpLibrary_Lid_Cloud + "</Value><Value Type='Text'>" + Constants.Dorveren_HelpLibrary_Lid_External +
                                    "</Value><Value Type='Text'>lid://dorveren.helplibrary-documentation-external</Value><Value Type='Text'>lid://dorveren.helplibrary-contextsensitivehelp-external</Value>" +
                                    "<Value Type='Text'>lid://dorveren.helplibrary-documentation-cloud</Value><Value Type='Text'>lid://dorveren.helplibrary-contextsensitivehelp-cloud</Value>" +
                                    "<Value Type='Text'>lid://dorveren.helplibary-documentation-spsite</Value><Value Type='Text'>lid://dorveren.helplibrary-contextsensitivehelp-spsite</Value>" +
                                    "<Value Type='Text'>lid://dorveren.helplibary-documentation-spweb</Value><Value Type='Text'>lid://dorveren.helplibrary-contextsensitivehelp-spweb</Value>" +
                                    "<Value Type='Text'>lid://dorveren.helplibary-documentation-appserver</Value><Value Type='Text'>lid://dorveren.helplibrary-contextsensitivehelp-appserver</Value>" +
                                    "<Value Type='Text'>lid://dorveren.helplibary-documentation-remoteserver</Value><Value Type='Text'>lid://dorveren.helplibrary-contextsensitivehelp-remoteserver</Value>" +
                                    "</Values></In></Where>";
                    query.Query = query1;
                    // In matches a row when its prefix equals any one of the listed values
                    // exactly.
                    SPListItemCollection listItemCollection = appsList.GetItems(query);

                    if (listItemCollection == null || listItemCollection.Count <= 0)
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("No existing records for lid://dorveren.companyon in " + Constants.ApplicationsListName + " while setting up Dorveren XM Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    else
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Deleting " + listItemCollection.Count + " records for lid://dorveren.companyon in " + Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        var taskIds = new List<int>();
                        foreach (SPListItem task in listItemCollection)
                        {
                            taskIds.Add(task.ID);
                        }

                        foreach (int id in taskIds)
                        {
                            SPListItem item = appsList.GetItemById(id);
                            if (item != null)
                            {
                                item.Delete();
                            }
                        }
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully deleted " + listItemCollection.Count + " records for lid://dorveren.companyon in " + Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Adding a record for lid://dorveren.companyon in " + Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    // The three table rows are written in order: the workspace row first, then the
                    // external and cloud help library rows.
                    foreach (ApplicationData applicationData in companyonApplicationList)
                    {
                        SPListItem newApp = appsList.Items.Add();
                        newApp["Title"] = applicationData.Title;
                        newApp["LogicalID_x0020_Prefix"] = applicationData.LogicalIDPrefix;
                        newApp["ERP_x0020_Version"] = applicationData.ERPVersion;
                        newApp["Context"] = applicationData.Context;
                        newApp["DrillbackMethod"] = applicationData.DrillbackMethod;
                        newApp["FavoritesMethod"] = applicationData.FavoritesMethod;
                        newApp["NavigationMethod"] = applicationData.NavigationMethod;
                        // IsSharepointApp receives the boolean from the table: true for the
                        // workspace row and false for both help library rows.
                        newApp["IsSharepointApp"] = applicationData.IsSharepointApp;
                        newApp.Update();
                    }
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.companyon in " + Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while adding entry into " + Constants.ApplicationsListName + " for Companyon", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Writes a user-info field's localized title and description for every culture in the
        /// web's SupportedUICultures. It turns IsMultilingual on and saves the web first. Then, for
        /// each culture, it sets the thread's UI culture, resolves the resource key under it,
        /// stores the string as both title and description for that culture, and saves. Exceptions
        /// propagate to the calling Register method.
        /// </summary>
        private void SetUserInfoFieldTitle(SPField fld, SPWeb currentWeb, string titleResourceKey, bool compatibilityItem)
        {
            currentWeb.IsMultilingual = true;
            currentWeb.Update();

            // The original UI culture is kept so the finally block can restore it, even when a
            // step in the loop throws.
            CultureInfo originalCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                foreach (CultureInfo supportedUICulture in currentWeb.SupportedUICultures)
                {
                    Thread.CurrentThread.CurrentUICulture = supportedUICulture;
                    string titleResourceString = Utilities.GetLocalizedString(titleResourceKey, Constants.CompanyOnResourceFile);
                    Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Attempting to set the title of the userinfo node - " + fld.StaticName + " in - " + supportedUICulture.Name + " - culture to " + titleResourceString, 0, TraceSeverity.Medium,
                                                Constants.DorverenCompanyOnLoggingAreaCategory);
                    // compatibilityItem true saves only the two resources. false saves the whole
                    // field, which also persists the Title, Description and Hidden values the
                    // caller set before this call.
                    fld.TitleResource.SetValueForUICulture(supportedUICulture, titleResourceString);
                    fld.DescriptionResource.SetValueForUICulture(supportedUICulture, titleResourceString);

                    if (compatibilityItem)
                    {
                        fld.DescriptionResource.Update();
                        fld.TitleResource.Update();
                    }
                    else
                    {
                        fld.Update();
                    }
                    // The web is saved once per culture. With three supported cultures that makes
                    // three web saves inside the loop, plus the one before it.
                    currentWeb.Update();
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = originalCulture;
            }
        }

        /// <summary>
        /// Removes from a list every content type whose ID is not a child of the given workspace
        /// type. After the caller has added the workspace type, the list keeps only its copy of
        /// that type, whose ID derives from the workspace type. Errors are logged with the list ID
        /// and not rethrown.
        /// </summary>
        private void DeleteNonWorkspaceContentTypesFromList(SPList workspaceList, SPContentType workspaceContentType)
        {
            try
            {
                // Types to remove are collected first and deleted in a second loop, so the content
                // type collection is not modified while it is being enumerated. An exception in
                // the second loop skips the remaining deletions.
                List<SPContentType> listSpContentTypes = new List<SPContentType>();
                foreach (SPContentType contenttype in workspaceList.ContentTypes)
                {
                    if (!contenttype.Id.IsChildOf(workspaceContentType.Id))
                    {
                        listSpContentTypes.Add(contenttype);
                    }
                }
                foreach (SPContentType contentType in listSpContentTypes)
                {
                    workspaceList.ContentTypes.Delete(contentType.Id);
                }
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error deleting 'Item' ContentType from list - " + workspaceList.ID, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Immutable row description for the applications list. InsertCompanyOnAppListItem copies
        /// each field into the matching column, and IsSharepointApp is its only non-string value.
        /// </summary>
        private struct ApplicationData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string Context;
            public readonly string DrillbackMethod;
            public readonly string FavoritesMethod;
            public readonly string NavigationMethod;
            public readonly bool IsSharepointApp;

            public ApplicationData(string title, string logicalIDPrefix, string erpVersion, string context, string drillbackMethod,
                                   string favoritesMethod, string navigationMethod, bool isSharepointApp)
            {
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                Context = context;
                DrillbackMethod = drillbackMethod;
                FavoritesMethod = favoritesMethod;
                NavigationMethod = navigationMethod;
                IsSharepointApp = isSharepointApp;
            }
        }

        /// <summary>
        /// Immutable row description for the application views list, written by
        /// InsertCompanyOnDocumentationViewItem. URLTemplate is stored without expanding its
        /// placeholders.
        /// </summary>
        private struct ApplicationViewData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            public readonly string URLTemplate;

            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
            {
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                ViewID = viewID;
                URLTemplate = urlTemplate;
            }
        }

        /// <summary>
        /// Immutable row description for the language fallback list. LocaleIdentifier holds a
        /// culture name such as nl-NL, or * for the catch-all row, and FallbackLanguageCode holds
        /// the language written alongside it.
        /// </summary>
        private struct ApplicationLanguageFallback
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string LocaleIdentifier;
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// The parameter localIdentifier fills the LocaleIdentifier field.
            /// </summary>
            public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
            {
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                LocaleIdentifier = localIdentifier;
                FallbackLanguageCode = fallbackLanguageCode;
            }
        }
    }
}
