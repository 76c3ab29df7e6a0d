#region Using
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;
using WebPart = System.Web.UI.WebControls.WebParts.WebPart;
#endregion//Using

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Super Class which handles site level web feature activation and deactivation
    /// </summary>
    [Obsolete]
    public abstract class CompanyOnWebFeatureReceiver : SPFeatureReceiver
    {
        #region Protected Abstract Members
        /// <summary>
        /// Gets the path of the site icon
        /// </summary>
        [Obsolete]
        protected abstract String siteIconPath { get; }

        /// <summary>
        /// Gets the list of web parts to be added to the left hand side web part zone
        /// </summary>
        [Obsolete]
        protected abstract List<WebPart> leftZoneWebParts { get; }

        /// <summary>
        /// Gets the list of web parts to be added to the CompanyOn Zone
        /// </summary>
        [Obsolete]
        protected abstract List<WebPart> companyOnZoneWebParts { get; }

        /// <summary>
        /// Gets the Web Zone Id of the left hand side Web Zone.
        /// </summary>
        [Obsolete]
        protected abstract String leftWebZoneID { get; }

        /// <summary>
        /// Gets the Web Zone Id of the CompanyOn Web Zone.
        /// </summary>
        [Obsolete]
        protected abstract String companyOnWebZoneID { get; }
        #endregion//Protected Abstract Members

        #region Web Feature Events
        /// <summary>
        /// Overridden implementation of the FeatureUpgrading() method.
        /// </summary>
        /// <param name="properties">SP Feature Receiver Properties</param>
        /// <param name="upgradeActionName">Name of the Upgrade Action</param>
        /// <param name="parameters">Key/ Value parameters</param>
        public override void FeatureUpgrading(SPFeatureReceiverProperties properties, string upgradeActionName, IDictionary<string, string> parameters)
        {
            base.FeatureUpgrading(properties, upgradeActionName, parameters);
        }


        /// <summary>
        /// Execute processing for deactivation of the CompanyOn web feature.
        /// Restores Home.aspx as the welcome page.
        /// Sets site logo to default value.
        /// Sets the master page to the default v4.master of the root site.
        /// Removes the sub-site from navigation elements. 
        /// </summary>
        /// <param name="properties">Deactivation Properties</param>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
            // Every failure during deactivation is logged and swallowed, so deactivation itself
            // always completes. Any single step may be left undone.
            try
            {
                SPWeb currentWeb = properties.Feature.Parent as SPWeb;
                SPUtility.SetThreadCulture(currentWeb);

                if (currentWeb != null)
                {
                    SPSite site = currentWeb.Site;
                    #region Reset Welcome Page
                    try
                    {
                        Logger.TraceToDeveloper("Switching the welcome page from Dorveren specific page to Home.aspx in the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        SPFolder folder = currentWeb.RootFolder;
                        // This undoes activation only when the current welcome page contains
                        // "Default.aspx". The folder part of the path is kept, so
                        // "SitePages/Default.aspx" becomes "SitePages/Home.aspx". Any other page
                        // is left as it is.
                        folder.WelcomePage = currentWeb.RootFolder.WelcomePage.Replace("Default.aspx", "Home.aspx");
                        folder.Update();
                        Logger.TraceToDeveloper("Successfully switched the welcome page from Dorveren specific page to Home.aspx in the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while resetting the welcome page during web feature deactivation for sub site - " + currentWeb.ServerRelativeUrl + ". Continuing with rest of the web feature deactivation", 0, Microsoft.SharePoint.Administration.EventSeverity.Error,Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion//Reset Welcome Page

                    #region Reset Site Logo
                    try
                    {
                        Logger.TraceToDeveloper("Clearing the logo url for the site " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // An empty logo URL makes SharePoint fall back to its default site icon.
                        // The value is saved by the currentWeb.Update() in the master page step
                        // below.
                        currentWeb.SiteLogoUrl = string.Empty;
                        Logger.TraceToDeveloper("Successfully cleared the logo url for the site " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while resetting the logo during web feature deactivation for sub site - " + currentWeb.ServerRelativeUrl + ". Continuing with rest of the web feature deactivation", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion//Reset Site Logo

                    #region Reset Master Page
                    try
                    {
                        Logger.TraceToDeveloper("Clearing the master page and setting to v4.master for the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // The root web's server-relative URL is "/" for a site collection at the
                        // host root. Joining it gives "//_catalogs/...", and the Replace collapses
                        // that to a single slash. A nested root such as "/sites/a" is unaffected.
                        currentWeb.MasterUrl = (site.RootWeb.ServerRelativeUrl + "/_catalogs/masterpage/v4.master").Replace("//", "/");
                        currentWeb.Update();
                        Logger.TraceToDeveloper("Successfully cleared the master page and set to v4.master for the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while resetting the master page during web feature deactivation for sub site - " + currentWeb.ServerRelativeUrl + ". Continuing with rest of the web feature deactivation", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion//Reset Master Page

                    #region Remove Navigation Nodes
                    //Remove the entry in Top Navigation if one was added for this web/site
                    try
                    {
                        IList<SPNavigationNode> existingNodesToBeRemoved = new List<SPNavigationNode>();
                        // Matches are collected first and deleted in a second loop, because
                        // deleting from TopNavigationBar while enumerating it would change the
                        // collection mid-iteration.
                        foreach (SPNavigationNode node in site.RootWeb.Navigation.TopNavigationBar)
                        {
                            // The match is an exact, case-sensitive string comparison against this
                            // web's server-relative URL. This is the same URL activation gives the
                            // node, so nodes added by activation are found again here.
                            if (node != null && currentWeb.ServerRelativeUrl.Equals(node.Url))
                            {
                                existingNodesToBeRemoved.Add(node);
                            }
                        }

                        //Delete the nodes for the given web/site in top navigation
                        foreach (SPNavigationNode removableNdoe in existingNodesToBeRemoved)
                        {
                            Logger.TraceToDeveloper("Found a navigation node in the top nav for this site. Attempting to remove the node", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            site.RootWeb.Navigation.TopNavigationBar.Delete(removableNdoe);
                            Logger.TraceToDeveloper("Successfully removed the node referring to the site - " + currentWeb.Url + " - in the top navigation.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }

                        //Update the root web Navigation
                        site.RootWeb.Update();
                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while removing the top level navigation nodes for sub site - " + currentWeb.ServerRelativeUrl + ". Continuing with rest of the web feature deactivation", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion//Remove Navigation Nodes
                }
            }
            catch (Exception e)
            {
                Logger.LogToOperations(e, "Exception in CompanyOnWebFeatureReceiver while deactivation of site level feature", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
        
        /// <summary>
        /// Execute processing for activation of the CompanyOn web feature.
        /// This includes - 
        /// - Add the supported languages to the site
        /// - Set the welcome Page to - Default.aspx
        /// - Set the site logo in the site
        /// - Set the master page to that of the root site.
        /// - Configure the site to use the shared navigation of the root site
        /// - Add an entry in the top navigation bar with URL and localized titles for the CompanyOn site.
        /// - Add the web parts to the left hand side and CompanyOn web zones of the welcome page and connect them
        /// </summary>
        /// <param name="properties">Activation Properties</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The base call runs before the try block, so an exception from it would not be caught
            // by the handler below.
            base.FeatureActivated(properties);

            try
            {
                SPWeb currentWeb = properties.Feature.Parent as SPWeb;
                SPUtility.SetThreadCulture(currentWeb);

                if (currentWeb != null)
                {
                    #region Supported Languages
                    // Languages are added before any titles are copied, so the SupportedUICultures
                    // loop in the top navigation step also covers the new languages.
                    Utilities.AddSupportedLanguagesToSite(currentWeb);
                    #endregion//Supported Languages
                    
                    #region Welcome Page
                    // Each step sits in its own try and only logs on failure. One failing step
                    // never stops the later ones, and activation itself never fails because of
                    // them.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the Welcome page for the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        SPFolder folder = currentWeb.RootFolder;
                        folder.WelcomePage = ReplaceLeafNode(folder.WelcomePage, "Default.aspx");
                        folder.Update();
                        Logger.TraceToDeveloper("Successfully updated the Welcome page for the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while setting the webcome page to Default.aspx for sub-site - " + currentWeb.Name + ". Continuing with rest of web feature receiver execution.", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    SPSite site = currentWeb.Site;
                    #endregion//Welcome Page
                    
                    #region Site Logo
                    try
                    {
                        Logger.TraceToDeveloper("Setting the site icon for the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // The same double-slash collapse as for the master page applies.
                        // siteIconPath is expected to start with "/" and is appended to the root
                        // web's URL. For example, "/" + "/img/x.png" gives "/img/x.png".
                        currentWeb.SiteLogoUrl = (site.RootWeb.ServerRelativeUrl + siteIconPath).Replace("//", "/");
                        Logger.TraceToDeveloper("Successfully updated the site icon for the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while setting the logo url to the sub site - " + currentWeb.Name + ". Continuing with rest of the web feature receiver execution.", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion//Site Logo

                    #region Master Page
                    try
                    {
                        Logger.TraceToDeveloper("Setting the master page for the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        //Use the root CompanyOn site's master page
                        currentWeb.MasterUrl = site.RootWeb.MasterUrl.Replace("//", "/");
                        Logger.TraceToDeveloper("Successfully updated the master page for the site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while setting the master page of the sub site - " + currentWeb.Name + ". Continuing with rest of the web feature receiver execution.", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion//Master Page

                    #region Top Navigation
                    try
                    {
                        Logger.TraceToDeveloper("Configuring the site - " + currentWeb.Url + " - to use shared navigation with root site", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // UseShared is saved by the currentWeb.Update() after the top navigation
                        // node is handled.
                        currentWeb.Navigation.UseShared = true;
                        Logger.TraceToDeveloper("Successfully configured the navigation of the site - " + currentWeb.Url + " - to use shared navigation with root site", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while navigation of the site - " + currentWeb.Url + " - to use shared navigation with root site. Continuing with rest of the web feature receiver execution.", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }


                    try
                    {
                        Logger.TraceToDeveloper("Attemtping to add/replace a node for the site - " + currentWeb.Url + " - in the top level navigation if one is not existing", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        //Add an additional top level node
                        SPNavigationNode node = new SPNavigationNode(currentWeb.Title, currentWeb.ServerRelativeUrl, false);
                        // An existing node is looked up by exact URL first, so reactivation reuses
                        // the node instead of adding a second entry.
                        SPNavigationNode existingNode = site.RootWeb.Navigation.TopNavigationBar.Cast<SPNavigationNode>().FirstOrDefault(item => item.Url == currentWeb.ServerRelativeUrl);

                        if (existingNode == null)
                        {
                            Logger.TraceToDeveloper("Adding a node for the site - " + currentWeb.ServerRelativeUrl + " - in the top level navigation", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            // AddAsLast returns the node as stored in the navigation. The
                            // localization steps below then edit that stored node, not the unsaved
                            // one.
                            existingNode = site.RootWeb.Navigation.TopNavigationBar.AddAsLast(node);
                            site.RootWeb.Update();
                            Logger.TraceToDeveloper("Successfully added a node for the site - " + currentWeb.ServerRelativeUrl + " - in the top level navigation", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                        else
                        {
                            Logger.TraceToDeveloper("A node for the site - " + currentWeb.ServerRelativeUrl + " - in the top level navigation is already existing", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }

                        currentWeb.Update();

                        CultureInfo existingUiCulture = Thread.CurrentThread.CurrentUICulture;

                        try
                        {
                            //Try setting localized titles if the tile and titleResource objects are available
                            var tempTitle = existingNode.TitleResource;

                            foreach (CultureInfo culture in currentWeb.SupportedUICultures)
                            {
                                Logger.TraceToDeveloper("Attempting to set the title of the navigation node in - " + culture.Name + " - culture.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                // The UI culture is switched for each language because
                                // SharePoint's resource-backed titles read and write values
                                // through the thread's UI culture. The original culture is
                                // restored in the finally block.
                                Thread.CurrentThread.CurrentUICulture = culture;
                                // The node's title in each language is copied from the web's own
                                // translated title. A language without a translation gets whatever
                                // GetValueForUICulture returns for it.
                                string title = currentWeb.TitleResource.GetValueForUICulture(culture);
                                existingNode.TitleResource.SetValueForUICulture(culture, title);
                                // The node, the current web and the root web are all saved once
                                // per language. N supported cultures therefore cost 3N updates.
                                existingNode.Update();
                                currentWeb.Update();
                                site.RootWeb.Update();
                                Logger.TraceToDeveloper("Successfully set the title of the navigation node in - " + culture.Name + " - culture  and the title is - " + title + ".", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure to localize is only traced, not logged to operations. The
                            // node itself has already been added and saved at this point.
                            Logger.TraceToDeveloper(e, "Exception while setting the localized titles for the node of site - " + currentWeb.ServerRelativeUrl + " - in the top level navigation. Ignoring the error and continuing with rest of the feature activation", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                        finally
                        {
                            // The thread culture must be restored even after a failure. Otherwise
                            // the web part steps later in activation would run under the last
                            // culture in the loop.
                            Thread.CurrentThread.CurrentUICulture = existingUiCulture;
                        }

                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while adding a node for - " + currentWeb.ServerRelativeUrl + " - to top level navigation. Continuing with rest of the web feature activation.", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion//Top Navigation

                    #region Web Part Manager
                    // The welcome page set earlier is used as the page that receives the web
                    // parts. If that earlier step failed and was only logged, the parts go onto
                    // whatever page is still the welcome page.
                    if(currentWeb.RootFolder.WelcomePage != null)
                    {
                        SPLimitedWebPartManager wpManager = null;
                        try
                        {
                            // The shared scope is used so the added parts and connections appear
                            // for every user, not just as the feature account's personal view.
                            wpManager = currentWeb.GetLimitedWebPartManager(currentWeb.RootFolder.WelcomePage, PersonalizationScope.Shared);

                            //To left Web Zone
                            Logger.TraceToDeveloper("Adding the Web Parts to the Left hand side Web Zone in the Welcome page of site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            try
                            {
                                // Each zone is filled inside its own try, so a failure in the left
                                // zone does not stop the CompanyOn zone from being filled.
                                AddWebPartsToWebPartZone(wpManager, leftZoneWebParts, leftWebZoneID);
                                currentWeb.Update();
                                Logger.TraceToDeveloper("Successfully added web parts to the Left hand side Web Zone of the Welcome page of site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            catch (Exception e)
                            {
                                Logger.TraceToDeveloper(e, "Exception while adding web parts to the Left hand side Web Zone in the Welcome page of site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }

                            //To CompanyOn Web Zone
                            Logger.TraceToDeveloper("Adding the Web Parts to the CompanyOn Web Zone in the Welcome page of site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            try
                            {
                                AddWebPartsToWebPartZone(wpManager, companyOnZoneWebParts, companyOnWebZoneID);
                                currentWeb.Update();
                                Logger.TraceToDeveloper("Successfully added web parts to the CompanyOn Web Zone of the Welcome page of site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            catch (Exception e)
                            {
                                Logger.TraceToDeveloper(e, "Exception while adding web parts to the CompanyOn Web Zone in the welcome page of site - " + currentWeb.Url, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            currentWeb.Update();

                            try
                            {
                                Logger.TraceToDeveloper("Connecting web parts in the web parts manager", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                // Connections are made only after both zones are filled, because
                                // the matching walks every part on the page, including parts that
                                // were there before.
                                ConnectWebParts(wpManager);
                            }
                            catch (Exception e)
                            {
                                Logger.TraceToDeveloper(e, "Exception while connecting the webparts", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                        }
                        finally
                        {
                            // Disposal is wrapped so an exception during cleanup cannot escape the
                            // finally block and hide the outcome of the steps above.
                            if (wpManager != null)
                            {
                                try
                                {
                                    if (wpManager.Web != null)
                                    {
                                        wpManager.Web.Dispose();
                                    }
                                    wpManager.Dispose();
                                }
                                catch (Exception) { }
                            }
                        }
                    }

                    #endregion//Web Part Manager

                }
            }
            catch (Exception e)
            {
                Logger.LogToOperations(e, "Exception in CompanyOnWebFeatureReceiver while activation of site level feature", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
        #endregion//Web Feature Events
        #region Helper Methods
        /// <summary>
        /// Helper method to connect the given web parts. Given populated web port manager, it connects the web part with its provider. 
        /// </summary>
        /// <param name="wpManager">WebPart Manager which is populated with the web parts in the page on which these web parts are to be connected</param>
        private static void ConnectWebParts(SPLimitedWebPartManager wpManager)
        {
            //Null Checks
            if (wpManager == null)
            {
                Logger.LogToOperations("Skipping the step of connecting web parts since the Web Part Manager is null", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                return;
            }

            //Get the web part collection present in the manager - which has reference to all the web parts added to the web parts page
            SPLimitedWebPartCollection wpCollection = wpManager.WebParts;
            if (wpCollection == null)
            {
                Logger.LogToOperations("Skipping the step of connecting web parts since the web part collection in the web part manager is null", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                return;
            }

            //Cycle through each of the web parts - one by one and match the consumers with the providers
            foreach (System.Web.UI.WebControls.WebParts.WebPart wpConsumer in wpCollection)
            {
                //Get the consumer connection points for each of the webparts and see if the consumer needs a web part connection - i.e., if any of its consumer connection point is not null
                ConsumerConnectionPointCollection conCollection = wpManager.GetConsumerConnectionPoints(wpConsumer);
                // Parts with no consumer points are skipped, so only consumers drive the search
                // for providers.
                if (conCollection != null && conCollection.Count > 0)
                {
                    //If Consumer Connection point is not null for the given web part - iterate through each consumer connection point and identify the provider for the same
                    foreach (ConsumerConnectionPoint conPoint in conCollection)
                    {
                        //Cycle through each of the remaining web parts - excluding the one with which the comparison is being made.
                        foreach (System.Web.UI.WebControls.WebParts.WebPart wpProvider in wpCollection)
                        {
                            // A part is never connected to itself, so a part that both provides
                            // and consumes the same interface is only linked to other parts on the
                            // page.
                            if (wpProvider.ID.Equals(wpConsumer.ID))
                            {
                                continue;
                            }
                            //Compare the consumer connection points with provider connection points
                            //If a provider connection point matches the consumer connection point - connect the web part with consumer to web part with that provider
                            ProviderConnectionPointCollection prCollection = wpManager.GetProviderConnectionPoints(wpProvider);
                            // GetProviderConnectionPoints is enumerated without a null check,
                            // unlike the consumer collection above. An exception here is caught by
                            // the caller's try around ConnectWebParts.
                            foreach (ProviderConnectionPoint prPoint in prCollection)
                            {
                                Logger.TraceToDeveloper("Matching the Consumer and Provider - " + wpProvider.Title + ", " + wpConsumer.Title + ", " +
                                            prPoint.InterfaceType.ToString() + ", " + conPoint.InterfaceType.ToString() + ".", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                                // Matching is by interface type only, not by connection point ID
                                // or title. One consumer point can therefore be connected to every
                                // provider on the page that offers the same interface.
                                if (conPoint.InterfaceType.Equals(prPoint.InterfaceType))
                                {
                                    try
                                    {
                                        // A connection counts as a duplicate only when the
                                        // consumer, the provider and both interface types all
                                        // match. This makes a repeat activation add nothing new.
                                        bool connectionExististing = false;
                                        SPWebPartConnectionCollection existingConnections = wpManager.SPWebPartConnections;
                                        foreach (SPWebPartConnection connection in existingConnections)
                                        {
                                            if (connection.Consumer.ID.Equals(wpConsumer.ID)
                                                && connection.Provider.ID.Equals(wpProvider.ID)
                                                && connection.ProviderConnectionPoint.InterfaceType.Equals(prPoint.InterfaceType)
                                                && connection.ConsumerConnectionPoint.InterfaceType.Equals(conPoint.InterfaceType))
                                            {
                                                connectionExististing = true;
                                                Logger.TraceToDeveloper("Web Part Connection already exists - " + wpProvider.Title + ", " + wpConsumer.Title + ", " +
                                                                    prPoint.InterfaceType.ToString() + ", " + conPoint.InterfaceType.ToString() + ".", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                                break;
                                            }
                                        }

                                        if (!connectionExististing)
                                        {
                                            connectionExististing = true;
                                            Logger.TraceToDeveloper("Adding Web Part Connection - " + wpProvider.Title + ", " + wpConsumer.Title + ", " + 
                                                                    prPoint.InterfaceType.ToString() + ", " + conPoint.InterfaceType.ToString() + ".", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                            // SPConnectWebParts saves the connection in the page's
                                            // shared scope, so it persists without a separate
                                            // update of the web.
                                            wpManager.SPConnectWebParts(wpProvider, prPoint, wpConsumer, conPoint);
                                            Logger.TraceToDeveloper("Successfully added the Web Part Connection - " + wpProvider.Title + ", " + wpConsumer.Title + ", " +
                                                                    prPoint.InterfaceType.ToString() + ", " + conPoint.InterfaceType.ToString() + ".", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // A failure here is logged and the provider loop goes on,
                                        // so one bad pair does not stop the remaining connections.
                                        Logger.LogToOperations(e, "Exception while connecting the web parts - " + wpProvider.Title + ", " + wpConsumer.Title + ", " + 
                                                                    prPoint.InterfaceType.ToString() + ", " + conPoint.InterfaceType.ToString() + ".", 0, 
                                                                    Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                                    }
                                }
                                //***********Do not break the loop over the providers since there could be multiple webparts with the same consumer interface [like the services]
                                //***********which need to connect to the provider with the same interface ID
                            }
                        }                            
                    }
                }
            }
        }


        /// <summary>
        /// This function replaces leaf node in the given url.  
        /// </summary>
        /// <param name="welcomePage">welcome page relative url</param>
        /// <param name="defaultaspx">url to be appended to modified url</param>
        /// <returns></returns>
        private static string ReplaceLeafNode(string welcomePage, string defaultaspx)
        {
            string modifiedUrl = string.Empty;
            // When both inputs are null, the result is an empty string rather than null.
            if (defaultaspx == null && welcomePage == null)
            {
                return modifiedUrl;
            }
            
            // Without a replacement name, the welcome page comes back unchanged, including when it
            // is null.
            if (defaultaspx == null)
            {
                return welcomePage;
            }
            
            // A null welcome page with a non-null replacement leaves modifiedUrl empty, so the
            // caller would set an empty welcome page.
            if (welcomePage != null)
            {
                // Everything up to and including the last slash is kept and only the file name is
                // swapped. For example, "SitePages/Home.aspx" becomes "SitePages/Default.aspx". A
                // value with no slash, such as "Home.aspx", falls through to the else branch.
                int indexLastSlash = welcomePage.LastIndexOf('/');
                if (indexLastSlash >= 0 && welcomePage.Length >= (indexLastSlash + 1))
                {
                    modifiedUrl = welcomePage.Substring(0, indexLastSlash + 1);
                    modifiedUrl += "Default.aspx";
                }
                else
                {
                    modifiedUrl = defaultaspx;
                }
            }
            
            return modifiedUrl;
        }

        /// <summary>
        /// Helper function which adds the given array of web parts to a web part zone that is identified by the Id provided.
        /// </summary>
        /// <param name="wpManager">The SPLimitedPart manager for the web page for which the webpart zone is specified</param>
        /// <param name="webPartsToBeAdded">The array of web parts to add</param>
        /// <param name="webZoneId">The unique WebZone ID to be specified</param>
        private void AddWebPartsToWebPartZone(SPLimitedWebPartManager wpManager, List<WebPart> webPartsToBeAdded, string webZoneId)
        {
            //Null checks
            if (webZoneId == null || webPartsToBeAdded == null || webPartsToBeAdded.Count <= 0 || wpManager == null)
            {
                // An empty list, a missing zone ID or a missing manager makes this a no-op that is
                // only traced, so the caller sees success either way.
                Logger.TraceToDeveloper("Either one of the following was null and as a result, not web parts are added to the web part zone -  web zone id, web parts to be added, web part manager.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                return;
            }

            //Iterate through the given list of web parts to add them to the web part zone with the referenced unique ID
            bool doesWebPartExists;
            foreach (WebPart webPart in webPartsToBeAdded)
            {
                //Reset the flag
                doesWebPartExists = false;

                // Null entries in the list are skipped one by one instead of aborting the whole
                // zone.
                if (webPart == null)
                {
                    Logger.TraceToDeveloper("One of the web parts in the web part list to be added to the web zone - " + webZoneId + " - was null. Skipping that web part and going to the next one.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    continue;
                }

                //As a precautionary measure: do not add the web part if one of the instance is already present in the page
                foreach (WebPart webPrt in wpManager.WebParts)
                {
                    if (webPrt == null)
                    {
                        continue;
                    }

                    // Duplicates are found by the full runtime type name across the whole page,
                    // not just this zone. A second instance of the same part type is never added,
                    // even when it is configured differently or meant for the other zone.
                    if (webPart.GetType().ToString().Equals(webPrt.GetType().ToString()))
                    {
                        Logger.TraceToDeveloper("An instance of the web part - " + webPart.Title +  " - already exists in the zone. So, skipping the addition of this web part", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        doesWebPartExists = true;
                    }
                }

                if (doesWebPartExists)
                {
                    continue;
                }

                //Add to the web part zone
                Logger.TraceToDeveloper("The web part - " + webPart.Title + " - is being added to the web part zone - " + webZoneId, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                try
                {
                    // Each part is added at index 0, so within one call the parts end up in the
                    // zone in the reverse of their list order. For example, the list A, B, C ends
                    // up as C, B, A.
                    wpManager.AddWebPart(webPart, webZoneId, 0);
                    Logger.TraceToDeveloper("Successfully added the web part - " + webPart.Title + " - to the web part zone - " + webZoneId, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                catch (Exception e)
                {
                    // Title is read again inside its own try because the part that just failed to
                    // add may also throw on its getters. A fallback name keeps the operations log
                    // entry from being lost.
                    string webPartName = string.Empty;
                    try
                    {
                        webPartName = webPart.Title;
                    }
                    catch (Exception)
                    {
                        webPartName = "<<Unknown WebPart Name>>";
                    }
                    Logger.LogToOperations(e, "Exception while adding the Web Part - " + webPartName + " to the web zone" + webZoneId, 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
        }
        #endregion//Helper Methods
    }
}
