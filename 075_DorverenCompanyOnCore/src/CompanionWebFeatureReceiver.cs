/*
 * Configures a SharePoint sub-site when a web-scoped feature is activated, and partly undoes that
 * setup when the feature is deactivated. Subclasses supply the site icon path, the two web part
 * lists and the two zone IDs through the abstract properties. Activation sets the welcome page to
 * Default.aspx, then sets the logo, master page, shared navigation and a localized top-navigation
 * node on the root web. It then adds web parts to the welcome page and connects matching consumer
 * and provider points. Deactivation switches the welcome page back to Home.aspx, clears the logo,
 * resets the master page to v4.master and removes the top-navigation node. Each step sits in its
 * own try/catch, so one failure is logged and the remaining steps still run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.CompanyOn.Core
{
	/// <summary>
	/// Base receiver for web-scoped features. Every abstract member below is read only by
	/// FeatureActivated; FeatureDeactivating uses none of them.
	/// </summary>
	public abstract class CompanionWebFeatureReceiver : SPFeatureReceiver
	{
		/// <summary>
		/// Path appended to the root web's server-relative URL to build the logo URL, so it is
		/// expected to start with a slash.
		/// </summary>
		protected abstract string SiteIconPath { get; }

		/// <summary>
		/// Web parts offered to the zone named by LeftWebZoneID. A null or empty list makes
		/// AddWebPartsToWebPartZone return without adding anything.
		/// </summary>
		protected abstract List<WebPart> LeftZoneWebParts { get; }

	    /// <summary>
	    /// Web parts offered to the zone named by CompanyOnWebZoneID, handled the same way as
	    /// LeftZoneWebParts.
	    /// </summary>
	    protected abstract List<WebPart> CompanyOnZoneWebParts { get; }

		/// <summary>
		/// Zone ID passed to SPLimitedWebPartManager.AddWebPart for LeftZoneWebParts. A null value
		/// skips that zone.
		/// </summary>
		protected abstract string LeftWebZoneID { get; }

		/// <summary>
		/// Zone ID passed to SPLimitedWebPartManager.AddWebPart for CompanyOnZoneWebParts. A null
		/// value skips that zone.
		/// </summary>
		protected abstract string CompanyOnWebZoneID { get; }

		/// <summary>
		/// Only forwards to the base implementation, so upgrade actions get no extra handling here.
		/// </summary>
		public override void FeatureUpgrading(SPFeatureReceiverProperties properties, string upgradeActionName, IDictionary<string, string> parameters)
		{
			base.FeatureUpgrading(properties, upgradeActionName, parameters);
		}

		/// <summary>
		/// Reverses the activation settings one step at a time, logging and continuing after each
		/// failure. Web parts and web part connections added at activation are left on the page.
		/// </summary>
		public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
		{
            try
            {
                // The cast gives null when the feature's parent is not an SPWeb, and then every
                // reset step is skipped.
                var web = properties.Feature.Parent as SPWeb;
                SPUtility.SetThreadCulture(web);

                if (web != null)
                {
                    // The root web of this site collection is reached through the site. It
                    // supplies the base URL for the master page and owns the top navigation bar.
                    var site = web.Site;

                    #region Resetting the Welcome Page

                    try
                    {
                        Logger.TraceToDeveloper("Switching the welcome page from Dorveren specific page to Home.aspx in the site - " + web.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // Replace is case-sensitive and changes every occurrence.
                        // "SitePages/Default.aspx" becomes "SitePages/Home.aspx", while a welcome
                        // page without the exact text "Default.aspx" is written back unchanged.
                        SPFolder rootFolder = web.RootFolder;
                        rootFolder.WelcomePage = web.RootFolder.WelcomePage.Replace("Default.aspx", "Home.aspx");
                        rootFolder.Update();
                        Logger.TraceToDeveloper("Successfully switched the welcome page from Dorveren specific page to Home.aspx in the site - " + web.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while resetting the welcome page during web feature deactivation for sub site - " + web.ServerRelativeUrl + ". Continuing with rest of the web feature deactivation", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion

                    #region Reset the Logo

                    try
                    {
                        Logger.TraceToDeveloper("Clearing the logo url for the site " + web.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // Nothing is saved here. The cleared logo is persisted only by the
                        // web.Update call in the master page step, so a failure before that Update
                        // leaves the old logo in place.
                        web.SiteLogoUrl = string.Empty;
                        Logger.TraceToDeveloper("Successfully cleared the logo url for the site " + web.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while resetting the logo during web feature deactivation for sub site - " + web.ServerRelativeUrl + ". Continuing with rest of the web feature deactivation", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion

                    #region Resetting the Master Page to V4.Master

                    try
                    {
                        Logger.TraceToDeveloper("Clearing the master page and setting to v4.master for the site - " + web.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // The root URL is joined with the catalog path, and doubled slashes are
                        // collapsed. A root of "/" gives "//_catalogs/masterpage/v4.master", which
                        // becomes "/_catalogs/masterpage/v4.master". A root of "/sites/a" gives
                        // "/sites/a/_catalogs/masterpage/v4.master".
                        web.MasterUrl = (site.RootWeb.ServerRelativeUrl + "/_catalogs/masterpage/v4.master").Replace("//", "/");
                        // Saves the master page and the logo cleared in the previous step
                        // together.
                        web.Update();
                        Logger.TraceToDeveloper("Successfully cleared the master page and set to v4.master for the site - " + web.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while resetting the master page during web feature deactivation for sub site - " + web.ServerRelativeUrl + ". Continuing with rest of the web feature deactivation", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion

                    #region Remove the sub site from the root site navigation

                    try
                    {
                        // Matching nodes are gathered in a separate list first, so the navigation
                        // collection is not changed while it is being enumerated.
                        var nodesToBeRemoved = new List<SPNavigationNode>();
                        foreach (SPNavigationNode node in site.RootWeb.Navigation.TopNavigationBar)
                        {
                            // The match is an exact, case-sensitive string comparison against the
                            // sub-site's server-relative URL, which is the same value activation
                            // uses when it creates the node. Every node that matches is removed,
                            // not just the first.
                            if (node != null && web.ServerRelativeUrl.Equals(node.Url))
                            {
                                nodesToBeRemoved.Add(node);
                            }
                        }
                        foreach (var node in nodesToBeRemoved)
                        {
                            Logger.TraceToDeveloper("Found a navigation node in the top nav for this site. Attempting to remove the node", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            site.RootWeb.Navigation.TopNavigationBar.Delete(node);
                            Logger.TraceToDeveloper("Successfully removed the node referring to the site - " + web.Url + " - in the top navigation.", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                        // Saves the root web after the deletions. This call runs even when no node
                        // matched.
                        site.RootWeb.Update();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while removing the top level navigation nodes for sub site - " + web.ServerRelativeUrl + ". Continuing with rest of the web feature deactivation", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-step blocks, such as those from
                // SetThreadCulture or from reading web.Site.
                Logger.LogToOperations(ex, "Exception in CompanyOnWebFeatureReceiver while deactivation of site level feature", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

		/// <summary>
		/// Applies the sub-site configuration in a fixed order. Later steps rely on earlier ones:
		/// the web part steps open the welcome page set first, and the navigation step creates the
		/// node that is then localized.
		/// </summary>
		public override void FeatureActivated(SPFeatureReceiverProperties properties)
		{
			base.FeatureActivated(properties);
            try
            {
                // As in deactivation, a parent that is not an SPWeb makes the whole activation a
                // no-op apart from the base call.
                var currentWeb = properties.Feature.Parent as SPWeb;
                SPUtility.SetThreadCulture(currentWeb);

                if (currentWeb != null)
                {
                    // Runs outside any inner try block, so an exception here skips every later
                    // step and is logged only by the outer catch.
                    Utilities.AddSupportedLanguagesToSite(currentWeb);

                    #region Updating the Welcome Page

                    try
                    {
                        Logger.TraceToDeveloper("Updating the Welcome page for the site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        var rootFolder = currentWeb.RootFolder;
                        // Only the file name after the last slash is swapped, so the page stays in
                        // the same folder as the current welcome page. See ReplaceLeafNode for the
                        // cases.
                        rootFolder.WelcomePage = ReplaceLeafNode(rootFolder.WelcomePage, "Default.aspx");
                        rootFolder.Update();
                        Logger.TraceToDeveloper("Successfully updated the Welcome page for the site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while setting the webcome page to Default.aspx for sub-site - " + currentWeb.Name + ". Continuing with rest of web feature receiver execution.", 0,
                                               Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    #endregion

                    #region Setting the Site Icon

                    var site = currentWeb.Site;
                    try
                    {
                        Logger.TraceToDeveloper("Setting the site icon for the site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // Nothing is saved here. SiteLogoUrl, MasterUrl and Navigation.UseShared
                        // are persisted by the later currentWeb.Update calls in this method.
                        currentWeb.SiteLogoUrl = (site.RootWeb.ServerRelativeUrl + SiteIconPath).Replace("//", "/");
                        Logger.TraceToDeveloper("Successfully updated the site icon for the site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while setting the logo url to the sub site - " + currentWeb.Name + ". Continuing with rest of the web feature receiver execution.", 0,
                                               Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    #endregion

                    #region Setting the Master Page to the Root site's master page

                    try
                    {
                        Logger.TraceToDeveloper("Setting the master page for the site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // The sub-site copies the root web's current master page URL, with doubled
                        // slashes collapsed, instead of pointing at a fixed file.
                        currentWeb.MasterUrl = site.RootWeb.MasterUrl.Replace("//", "/");
                        Logger.TraceToDeveloper("Successfully updated the master page for the site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while setting the master page of the sub site - " + currentWeb.Name + ". Continuing with rest of the web feature receiver execution.", 0,
                                               Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    #endregion

                    #region Enable the use of Shared Navigation

                    try
                    {
                        Logger.TraceToDeveloper("Configuring the site - " + currentWeb.Url + " - to use shared navigation with root site", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // With UseShared set, the sub-site shows the root web's top navigation
                        // bar, which is why the node below is added to the root web.
                        currentWeb.Navigation.UseShared = true;
                        Logger.TraceToDeveloper("Successfully configured the navigation of the site - " + currentWeb.Url + " - to use shared navigation with root site", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium,
                                                Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while navigation of the site - " + currentWeb.Url + " - to use shared navigation with root site. Continuing with rest of the web feature receiver execution.", 0,
                                               Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion

                    #region Add the current web to the global navigation

                    try
                    {
                        Logger.TraceToDeveloper("Attemtping to add/replace a node for the site - " + currentWeb.Url + " - in the top level navigation if one is not existing", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // The node uses the web's default title and server-relative URL. The third
                        // argument marks the URL as internal, not external.
                        var navigationNode = new SPNavigationNode(currentWeb.Title, currentWeb.ServerRelativeUrl, false);

                        // Looks for an existing node with exactly the same URL. If one exists, it
                        // is reused and its title is overwritten by the culture loop below.
                        var matchingNode = site.RootWeb.Navigation.TopNavigationBar.Cast<SPNavigationNode>().FirstOrDefault(item => item.Url == currentWeb.ServerRelativeUrl);
                        if (matchingNode == null)
                        {
                            Logger.TraceToDeveloper("Adding a node for the site - " + currentWeb.ServerRelativeUrl + " - in the top level navigation", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            // AddAsLast returns the node as stored in the collection. The culture
                            // loop must use that returned node rather than navigationNode.
                            matchingNode = site.RootWeb.Navigation.TopNavigationBar.AddAsLast(navigationNode);
                            site.RootWeb.Update();
                            Logger.TraceToDeveloper("Successfully added a node for the site - " + currentWeb.ServerRelativeUrl + " - in the top level navigation", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                        else
                        {
                            Logger.TraceToDeveloper("A node for the site - " + currentWeb.ServerRelativeUrl + " - in the top level navigation is already existing", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                        // Persists the logo, master page and shared navigation settings made in
                        // the earlier steps.
                        currentWeb.Update();

                        // Saved so the finally block can put back the thread's UI culture after
                        // the loop below changes it.
                        var currentLanguage = Thread.CurrentThread.CurrentUICulture;
                        try
                        {
                            // Copies the web's title into the node for each supported UI culture.
                            // For example, a web titled "Sales" in English and "Ventes" in French
                            // gives the node the same two values.
                            foreach (var culture in currentWeb.SupportedUICultures)
                            {
                                Logger.TraceToDeveloper("Attempting to set the title of the navigation node in - " + culture.Name + " - culture.", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                // The thread UI culture is switched to each culture before its
                                // value is read and updated.
                                Thread.CurrentThread.CurrentUICulture = culture;
                                var title = currentWeb.TitleResource.GetValueForUICulture(culture);
                                matchingNode.TitleResource.SetValueForUICulture(culture, title);
                                matchingNode.Update();
                                currentWeb.Update();
                                site.RootWeb.Update();
                                Logger.TraceToDeveloper("Successfully set the title of the navigation node in - " + culture.Name + " - culture  and the title is - " + title + ".", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure stops the remaining cultures and is written only to the
                            // developer trace, not to the operations log.
                            Logger.TraceToDeveloper(ex, "Exception while setting the localized titles for the node of site - " + currentWeb.ServerRelativeUrl + " - in the top level navigation. Ignoring the error and continuing with rest of the feature activation", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                        finally
                        {
                            // Runs even after an exception, so the caller's UI culture is never
                            // left changed.
                            Thread.CurrentThread.CurrentUICulture = currentLanguage;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while adding a node for - " + currentWeb.ServerRelativeUrl + " - to top level navigation. Continuing with rest of the web feature activation.", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    #endregion

                    #region ---------------- WELCOME PAGE WEBPART ADDITION STARTS HERE- ---------------------

                    // Reads the welcome page as updated in the first step. The shared-scope
                    // manager below edits the page that all users see.
                    if (currentWeb.RootFolder.WelcomePage != null)
                    {
                        SPLimitedWebPartManager wpManager = null;

                        try
                        {
                            wpManager = currentWeb.GetLimitedWebPartManager(currentWeb.RootFolder.WelcomePage, PersonalizationScope.Shared);

                            #region ------------------ Adding WebParts to Left Hand Column's Web Part Zone  ----------------------

                            Logger.TraceToDeveloper("Adding the Web Parts to the Left hand side Web Zone in the Welcome page of site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            try
                            {
                                AddWebPartsToWebPartZone(wpManager, LeftZoneWebParts, LeftWebZoneID);
                                // Saves the web after the left zone. A failure in the left zone is
                                // only traced, and the next zone is still attempted.
                                currentWeb.Update();
                                Logger.TraceToDeveloper("Successfully added web parts to the Left hand side Web Zone of the Welcome page of site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            catch (Exception ex)
                            {
                                Logger.TraceToDeveloper(ex, "Exception while adding web parts to the Left hand side Web Zone in the Welcome page of site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium,
                                                        Constants.DorverenCompanyOnLoggingAreaCategory);
                            }

                            #endregion

                            #region ---------------- Add WebParts to the CompanyOn Web Zone of the Welcome page ---------------------

                            Logger.TraceToDeveloper("Adding the Web Parts to the CompanyOn Web Zone in the Welcome page of site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            try
                            {
                                AddWebPartsToWebPartZone(wpManager, CompanyOnZoneWebParts, CompanyOnWebZoneID);
                                currentWeb.Update();
                                Logger.TraceToDeveloper("Successfully added web parts to the CompanyOn Web Zone of the Welcome page of site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            catch (Exception ex)
                            {
                                Logger.TraceToDeveloper(ex, "Exception while adding web parts to the CompanyOn Web Zone in the welcome page of site - " + currentWeb.Url, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium,
                                                        Constants.DorverenCompanyOnLoggingAreaCategory);
                            }

                            #endregion

                            #region ------------------- Connecting WPs ----------------

                            // Connections are made only after both zones have been filled, so
                            // parts added to either zone can be connected to each other.
                            currentWeb.Update();
                            try
                            {
                                Logger.TraceToDeveloper("Connecting web parts in the web parts manager", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                ConnectWebParts(wpManager);
                            }
                            catch (Exception ex)
                            {
                                Logger.TraceToDeveloper(ex, "Exception while connecting the webparts", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }

                            #endregion
                        }
                        finally
                        {
                            #region ---------- Disposing the web object of web part manager -------------

                            // Disposes the SPWeb held by the manager as well as the manager
                            // itself. Errors during disposal are swallowed so that nothing is
                            // thrown from the finally block.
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
                                catch (Exception)
                                {
                                    // Try to dispose the objects. If it fails, let it be, there is nothing we can do to resolve it
                                }
                            }

                            #endregion
                        }
                    }

                    #endregion -------------- WELCOME PAGE WEBPART ADDITION ENDS HERE ----------
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception in CompanyOnWebFeatureReceiver while activation of site level feature", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
		}


		#region Private Helper methods

		private static void ConnectWebParts(SPLimitedWebPartManager wpManager)
		{
			if (wpManager == null)
			{
				Logger.LogToOperations("Skipping the step of connecting web parts since the Web Part Manager is null", 0, Microsoft.SharePoint.Administration.EventSeverity.Error,Constants.DorverenCompanyOnLoggingAreaCategory);
				return;
			}

			var webPartCollection = wpManager.WebParts;
			if (webPartCollection == null)
			{
                Logger.LogToOperations("Skipping the step of connecting web parts since the web part collection in the web part manager is null", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
				return;
			}

			foreach (WebPart wp in webPartCollection)
			{
				// Connecting consumers
				var consumerConnectionPoints = wpManager.GetConsumerConnectionPoints(wp);
				if (consumerConnectionPoints != null && consumerConnectionPoints.Count > 0)
				{
					foreach (ConsumerConnectionPoint consumerConnectionPoint in consumerConnectionPoints)
					{
						foreach (WebPart wp2 in webPartCollection)
						{
							// Skips connecting a web part to itself, comparing parts by ID.
							if (!wp2.ID.Equals(wp.ID))
							{
								var providerConnectionPoints = wpManager.GetProviderConnectionPoints(wp2);
								foreach (ProviderConnectionPoint providerConnectionPoint in providerConnectionPoints)
								{
                                    Logger.TraceToDeveloper("Matching the Consumer and Provider - " + wp2.Title + ", " + wp.Title + ", " + providerConnectionPoint.InterfaceType.ToString() + ", " + consumerConnectionPoint.InterfaceType.ToString() + ".", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
									// The interface types must be equal exactly. A provider type
									// that only derives from the consumer's type does not match.
									if (consumerConnectionPoint.InterfaceType.Equals(providerConnectionPoint.InterfaceType))
									{
										try
										{
											var doesWPConnectionAlreadyExist = false;
											var conns = wpManager.SPWebPartConnections;
											// A connection counts as existing only when the
											// consumer ID, provider ID and both interface types
											// all match. Running activation again therefore adds
											// no duplicate connections.
											foreach (SPWebPartConnection conn in conns)
											{
												if (conn.Consumer.ID.Equals(wp.ID) && conn.Provider.ID.Equals(wp2.ID) && conn.ProviderConnectionPoint.InterfaceType.Equals(providerConnectionPoint.InterfaceType) && conn.ConsumerConnectionPoint.InterfaceType.Equals(consumerConnectionPoint.InterfaceType))
												{
													doesWPConnectionAlreadyExist = true;
                                                    Logger.TraceToDeveloper("Web Part Connection already exists - " + wp2.Title + ", " + wp.Title + ", " + providerConnectionPoint.InterfaceType.ToString() + ", " + consumerConnectionPoint.InterfaceType.ToString() + ".", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
													break;
												}
											}

											if (!doesWPConnectionAlreadyExist)
											{
												doesWPConnectionAlreadyExist = true;
                                                Logger.TraceToDeveloper("Adding Web Part Connection - " + wp2.Title + ", " + wp.Title + ", " + providerConnectionPoint.InterfaceType.ToString() + ", " + consumerConnectionPoint.InterfaceType.ToString() + ".", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                                // Provider arguments come first and consumer
                                                // arguments second. Here wp2 is the provider and wp
                                                // is the consumer.
                                                wpManager.SPConnectWebParts(wp2, providerConnectionPoint, wp, consumerConnectionPoint);
												Logger.TraceToDeveloper("Successfully added the Web Part Connection - " + wp2.Title + ", " + wp.Title + ", " + providerConnectionPoint.InterfaceType.ToString() + ", " + consumerConnectionPoint.InterfaceType.ToString() + ".", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
											}
										}
										catch (Exception ex)
										{
                                            // A failure affects only this one pair. The loops go
                                            // on to the next provider point.
                                            Logger.LogToOperations(ex, "Exception while connecting the web parts - " + wp2.Title + ", " + wp.Title + ", " + providerConnectionPoint.InterfaceType.ToString() + ", " + consumerConnectionPoint.InterfaceType.ToString() + ".", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps the current welcome page's folder and puts Default.aspx as the leaf.
		/// "SitePages/Home.aspx" has its last slash at index 9, so it yields "SitePages/" followed
		/// by "Default.aspx". A page with no slash, such as "Home.aspx", yields defaultaspx.
		/// </summary>
		private static string ReplaceLeafNode(string welcomePage, string defaultaspx)
		{
			var leafReplacedUrl = string.Empty;

			// When both inputs are null, the result is an empty string.
			if (defaultaspx == null && welcomePage == null)
			{
				return leafReplacedUrl;
			}

			// With no replacement name, the welcome page is returned unchanged, even if it is
			// null.
			if (defaultaspx == null)
			{
				return welcomePage;
			}

			// A null welcome page with a non-null defaultaspx leaves the result as an empty
			// string.
			if (welcomePage != null)
			{
				var lastIndexOf = welcomePage.LastIndexOf('/');
				if (lastIndexOf >= 0 && welcomePage.Length >= (lastIndexOf + 1))
				{
					leafReplacedUrl = welcomePage.Substring(0, lastIndexOf + 1);
					// The appended leaf is the literal "Default.aspx", not the defaultaspx
					// argument. The argument is used only in the no-slash case.
					leafReplacedUrl += "Default.aspx";
				}
				else
				{
					leafReplacedUrl = defaultaspx;
				}
			}

			return leafReplacedUrl;
		}

		#endregion

		/// <summary>
		/// This method attempts to add the specified set of web parts to the specified web zone. It does not collect exceptions and throw as this is a continuation step of the actual feature(s) and we should not interrupt the user experience
		/// </summary>
		/// <param name="wpManager">Web Part Manager reference</param>
		/// <param name="webPartsToBeAdded">Web parts to be added in the given zone. If a web part of the same type is already on the page, then it is not added again</param>
		/// <param name="webZoneId">Id of the web part zone to which the web parts should be added</param>
		private void AddWebPartsToWebPartZone(SPLimitedWebPartManager wpManager, List<WebPart> webPartsToBeAdded, string webZoneId)
		{
			// A null zone ID, a null or empty list, or a null manager makes the call do nothing,
			// apart from a trace message.
			if (webZoneId == null || webPartsToBeAdded == null || webPartsToBeAdded.Count <= 0 || wpManager == null)
			{
                Logger.TraceToDeveloper("Either one of the following was null and as a result, not web parts are added to the web part zone -  web zone id, web parts to be added, web part manager.", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
				return;
			}

			foreach (var webPartToBeAdded in webPartsToBeAdded)
			{
				var doesWebPartAlreadyExist = false;

				// Null entries in the list are skipped individually, so the rest of the list is
				// still processed.
				if (webPartToBeAdded == null)
				{
					Logger.TraceToDeveloper("One of the web parts in the web part list to be added to the web zone - " + webZoneId + " - was null. Skipping that web part and going to the next one.", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
					continue;
				}

				// Checks every web part on the page, not only those in webZoneId, comparing full
				// type names. Any part of the same type anywhere on the page blocks the add, and
				// the scan continues after a match.
				foreach (WebPart wpFromCurrentManager in wpManager.WebParts)
				{
					if (wpFromCurrentManager != null && webPartToBeAdded.GetType().ToString().Equals(wpFromCurrentManager.GetType().ToString()))
					{
                        Logger.TraceToDeveloper("An instance of the web part - " + webPartToBeAdded.Title + " - already exists in the zone. So, skipping the addition of this web part", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
						doesWebPartAlreadyExist = true;
					}
				}
                
				if (!doesWebPartAlreadyExist)
				{
					Logger.TraceToDeveloper("The web part - " + webPartToBeAdded.Title + " - is being added to the web part zone - " + webZoneId, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

					try
					{
						// Every part is inserted at zone index 0.
						wpManager.AddWebPart(webPartToBeAdded, webZoneId, 0);
						Logger.TraceToDeveloper("Successfully added the web part - " + webPartToBeAdded.Title + " - to the web part zone - " + webZoneId, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
					}
					catch (Exception ex)
					{
                        // Reading Title is guarded separately, so a failure there does not hide
                        // the original exception being logged.
                        var webPartName = string.Empty;

						try{webPartName = webPartToBeAdded.Title;}
                        catch(Exception)
                        {
                            webPartName = "<<Unknown WebPart Name>>";
                        }
						// The failure is logged and the loop goes on to the next web part.
						Logger.LogToOperations(ex, "Exception while adding the Web Part - " + webPartName + " to the web zone" + webZoneId, 0, Microsoft.SharePoint.Administration.EventSeverity.Error,Constants.DorverenCompanyOnLoggingAreaCategory);
					}
				}
			}
		}
	}
}
