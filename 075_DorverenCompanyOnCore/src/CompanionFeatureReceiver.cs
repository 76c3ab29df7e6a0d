/*
 * Provides a base receiver for a site-collection feature that makes sure one sub-site exists and
 * carries a web-level feature. On activation it looks for a non-root web whose URL ends with
 * WebURL, creates one through Utilities.CreateNewWorkspaceSite when none matches, and activates
 * WebFeatureId there. A second pass then activates WebFeatureId on every web whose property bag
 * names this feature's definition ID. On deactivation it removes WebFeatureId from every web that
 * has it. Derived classes supply all settings through the abstract properties, and failures are
 * logged, not rethrown.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using System;
using System.Collections.Generic;

namespace Dorveren.CompanyOn.Core
{
    public abstract class CompanionFeatureReceiver : SPFeatureReceiver
    {
        public abstract string WebTitle { get; }
        /// <summary>
        /// Used in two places: as the suffix passed with each non-root web's Url to
        /// Utilities.StringEndsWith, and as the URL given to Utilities.CreateNewWorkspaceSite when
        /// no web matches.
        /// </summary>
        public abstract string WebURL { get; }
        public abstract string WebDescription { get; }
        public abstract string WebTemplate { get; }
        public abstract bool UseUniquePermissions { get; }
        /// <summary>
        /// Web-level feature that is activated on the found or created sub-site and on every tagged
        /// web, and removed from every web that has it on deactivation.
        /// </summary>
        public abstract Guid WebFeatureId { get; }

        /// <summary>
        /// Works in two passes: first the dedicated sub-site, then every web tagged with this
        /// feature's definition ID. Errors outside the per-web handler are logged by the outer
        /// catch and the method returns normally, so a failure in the first pass skips the second.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            try
            {
                // A separate SPSite is opened from the parent's ID so the using block disposes
                // only this instance. If the parent is not an SPSite, the as cast yields null,
                // reading ID throws, and the outer catch logs it.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    bool isNewlyCreated = false;
                    SPWeb tmpWeb = null;
                    try
                    {
                        // Sets the thread culture from the root web before any getter or creation
                        // call runs, so culture-sensitive work inside them follows the site's
                        // language.
                        SPUtility.SetThreadCulture(site.RootWeb);

                        // The first non-root match wins and ends the loop; the root web never
                        // counts, even if its URL ends with WebURL.
                        foreach (SPWeb tmp in site.AllWebs)
                        {
                            if (!tmp.IsRootWeb && Utilities.StringEndsWith(tmp.Url, WebURL))
                            {
                                tmpWeb = tmp;
                                break;
                            }
                        }
                        if (tmpWeb != null)
                        {
                            isNewlyCreated = false;
                            Logger.TraceToDeveloper("A sub-site with URL - " + WebURL + " - already exists", 0, TraceSeverity.Medium,
                                Constants.DorverenCompanyOnLoggingAreaCategory);

                        }
                        else
                        {
                            Logger.TraceToDeveloper("A sub-site with URL - " + WebURL + " - does not exist. Creating a new sub-site", 0, TraceSeverity.Medium,
                                Constants.DorverenCompanyOnLoggingAreaCategory);

                            // Only a web created here is marked for disposal in the finally block;
                            // a web found by the loop is not disposed there.
                            tmpWeb = Utilities.CreateNewWorkspaceSite(site, WebTitle, WebURL, WebDescription, WebTemplate, UseUniquePermissions);
                            isNewlyCreated = true;

                        }
                        // A non-null entry in Features means the feature is already active on that
                        // web, so running activation again does not add it twice.
                        if (tmpWeb.Features[WebFeatureId] != null)
                        {
                            Logger.TraceToDeveloper("The sub-site level feature - " + WebFeatureId + " - has already been activated. So, skipping the sub-site level feature activation.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                        else
                        {
                            Logger.TraceToDeveloper("The sub-site level feature - " + WebFeatureId + " - is being activated.", 0, TraceSeverity.Medium,
                                Constants.DorverenCompanyOnLoggingAreaCategory);

                            tmpWeb.Features.Add(WebFeatureId);
                            tmpWeb.Update();

                            Logger.TraceToDeveloper("The sub-site level feature - " + WebFeatureId + " - has been activated.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                    }
                    finally
                    {
                        // Runs even when creation or activation throws, releasing the new SPWeb
                        // before the outer catch logs. A failing Dispose is only traced, so it
                        // neither hides the original error nor stops the second pass.
                        if (isNewlyCreated && tmpWeb != null)
                        {
                            try
                            {
                                tmpWeb.Dispose();
                            }
                            catch (Exception ex)
                            {
                                Logger.TraceToDeveloper(ex, "Exception while disposing the SPWeb instance of the newly create SharePoint Web. Ignoring exception", 0, TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                        }
                    }
                    // The "D" format gives 36 lowercase characters: hex groups joined by hyphens.
                    // The comparison below is ordinal and case-sensitive, so a property value
                    // stored in upper case or wrapped in braces does not match, and that web is
                    // left unchanged.
                    string webFeatureDefId = properties.Feature.DefinitionId.ToString("D");


                    // Visits every web in the collection, including the root and the sub-site from
                    // the first pass. Each web is disposed in the finally block.
                    foreach (SPWeb web in site.AllWebs)
                    {
                        try
                        {
                            try
                            {
                                string webFeatureIdRaw = string.Empty;

                                // Webs without the property are skipped. The continue still runs
                                // the outer finally, so those webs are disposed as well.
                                if (web.AllProperties.ContainsKey(Constants.Dorveren_Workspace_SubSite_FeatureId))
                                {
                                    webFeatureIdRaw = web.AllProperties[Constants.Dorveren_Workspace_SubSite_FeatureId].ToString();
                                }
                                else
                                {
                                    continue;
                                }

                                // Only webs whose property names this site feature's definition ID
                                // get WebFeatureId; any other value is traced and the web is left
                                // as it is.
                                if (webFeatureDefId == webFeatureIdRaw)
                                {
                                    if (web.Features[WebFeatureId] != null)
                                    {
                                        Logger.TraceToDeveloper("The sub-site level feature - " + WebFeatureId + " - in -" + web.Url + " - sub-site - has already been activated. So, skipping the sub-site level feature activation.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                    }
                                    else
                                    {
                                        Logger.TraceToDeveloper("Activating the sub-site level feature - " + WebFeatureId + " - in -" + web.Url + " - sub-site", 0, TraceSeverity.Medium,
                                            Constants.DorverenCompanyOnLoggingAreaCategory);

                                        web.Features.Add(WebFeatureId);
                                        web.Update();

                                        Logger.TraceToDeveloper("Successfully activated the sub-site level feature - " + WebFeatureId + " - in -" + web.Url + " - sub-site", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                    }
                                }
                                else
                                {
                                    Logger.TraceToDeveloper("The sub-site level feature - " + WebFeatureId + " - was not activated in the sub-site - " + web.Url + " - So, not changes done in this sub-site", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                }
                            }
                            catch (Exception newEx)
                            {
                                // A failure on one web is logged to operations, and the loop moves
                                // on to the next web.
                                Logger.LogToOperations(newEx, "Exception while activating the Sub SiteLevel for - " + web.Url, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                        }
                        finally
                        {
                            // Disposal errors are swallowed so one web cannot end the walk.
                            if (web != null)
                            {
                                try
                                {
                                    web.Dispose();
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    Logger.TraceToDeveloper("The site level feature receiver - " + properties.Feature.DefinitionId + " - successfully completed.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                }
            }
            catch (Exception ex)
            {
                // WebTitle is read in its own try because the error being logged may have come
                // from a derived getter; if reading it throws again, the message carries an empty
                // title.
                string webTitleStr = string.Empty;
                try
                {
                    webTitleStr = WebTitle;
                }
                catch (Exception)
                {
                }
                Logger.LogToOperations(ex, "Exception while activating the SiteLevel Feature Receiver for - " + webTitleStr, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }




        /// <summary>
        /// Removes WebFeatureId from every web where it is active, the root included, whether or
        /// not the web is tagged; the sub-site itself stays. With no per-web catch, an exception on
        /// one web ends the loop, the remaining webs keep the feature, and the outer catch logs it.
        /// </summary>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {

            try
            {
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    SPUtility.SetThreadCulture(site.RootWeb);

                    Logger.TraceToDeveloper("Deactivating the sub-site level feature - " + WebFeatureId + " - in all sub-sites", 0, TraceSeverity.Medium,
                        Constants.DorverenCompanyOnLoggingAreaCategory);


                    foreach (SPWeb web in site.AllWebs)
                    {
                        try
                        {
                            if (web.Features[WebFeatureId] != null)
                            {
                                Logger.TraceToDeveloper("Deactivating the sub-site level feature - " + WebFeatureId + " - in -" + web.Url + " - sub-site", 0, TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);

                                // Remove followed by Update persists the deactivation on that web
                                // before it is disposed.
                                web.Features.Remove(WebFeatureId);
                                web.Update();

                                Logger.TraceToDeveloper("Successfully deactivated the sub-site level feature - " + WebFeatureId + " - in -" + web.Url + " - sub-site", 0, TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("The sub-site level feature - " + WebFeatureId + " - was not activated in the sub-site - " + web.Url + " - So, not changes done in this sub-site", 0, TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                        }
                        finally
                        {
                            if (web != null)
                            {
                                try
                                {
                                    web.Dispose();
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string webTitleStr = string.Empty;
                try
                {
                    webTitleStr = WebTitle;
                }
                catch (Exception)
                {
                }
                Logger.LogToOperations(ex, "Exception while deactivating the SiteLevel Feature Receiver for - " + webTitleStr, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Defines no upgrade actions of its own; every upgrade call goes straight to the base
        /// implementation.
        /// </summary>
        public override void FeatureUpgrading(SPFeatureReceiverProperties properties, string upgradeActionName, IDictionary<string, string> parameters)
        {
            base.FeatureUpgrading(properties, upgradeActionName, parameters);
        }
    }
}
