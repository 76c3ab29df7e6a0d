/*
 * Provides a base receiver, marked Obsolete, for a site-collection feature that makes sure one
 * sub-site exists and carries a web-level feature. Activation finds a non-root web whose URL ends
 * with webURL or creates one with site.AllWebs.Add. For a new web it writes a title and
 * description for each supported UI culture, and then it activates webFeatureId there. A second
 * pass activates the feature on every web whose property bag holds this feature's definition ID.
 * Deactivation removes webFeatureId from every web that has it, and failures are logged instead of
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;

using System.Globalization;
using System.Threading;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// The Obsolete attribute makes the compiler warn wherever this class is used.
    /// </summary>
    [Obsolete]
    public abstract class CompanyOnFeatureReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Read once per supported UI culture with the thread UI culture switched, so a getter that
        /// looks up a resource can yield a title per language. The same string is also written as
        /// the description for each culture.
        /// </summary>
        public abstract string webTitle { get; }
        /// <summary>
        /// Used as the suffix matched against each non-root web's Url and as the URL passed to
        /// site.AllWebs.Add when nothing matches.
        /// </summary>
        public abstract string webURL { get; }
        public abstract string webDescription { get; }
        public abstract string webTemplate { get; }
        /// <summary>
        /// Passed only to site.AllWebs.Add. True gives the new web its own permissions instead of
        /// inheriting them; a web found by the loop is not changed.
        /// </summary>
        public abstract bool useUniquePermissions { get; }
        /// <summary>
        /// Web-level feature that is activated on the sub-site and on tagged webs, and removed from
        /// every web that has it on deactivation.
        /// </summary>
        public abstract Guid webFeatureId { get; }

        /// <summary>
        /// Works in two passes: the dedicated sub-site, then every web tagged with this feature's
        /// definition ID. Exceptions outside the title loop are logged by the outer catch and not
        /// rethrown, so a failure in the first pass skips the second.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            try
            {
                // Opening a separate SPSite by the parent's ID means the using block disposes only
                // this instance. A parent that is not an SPSite makes the cast null, and reading
                // ID then throws into the outer catch.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    bool isNewlyCreated = false;
                    SPWeb tmpWeb = null;
                    try
                    {
                        SPUtility.SetThreadCulture(site.RootWeb);

                        // The first non-root web whose URL ends with webURL wins and ends the
                        // loop.
                        foreach (SPWeb tmp in site.AllWebs)
                        {
                            if (!tmp.IsRootWeb && Utilities.StringEndsWith(tmp.Url, webURL))
                            {
                                tmpWeb = tmp;
                                break;
                            }
                        }
                        if (tmpWeb != null)
                        {
                            isNewlyCreated = false;
                            Logger.TraceToDeveloper("A sub-site with URL - " + webURL + " - already exists", 0, TraceSeverity.Medium,
                                Constants.DorverenCompanyOnLoggingAreaCategory);

                        }
                        else
                        {
                            Logger.TraceToDeveloper("A sub-site with URL - " + webURL + " - does not exist. Creating a new sub-site", 0, TraceSeverity.Medium,
                                Constants.DorverenCompanyOnLoggingAreaCategory);

                            // The root web's Language becomes the new web's locale ID. Passing
                            // false as the last argument means a folder already at that URL is not
                            // converted into the web.
                            tmpWeb = site.AllWebs.Add(webURL, webTitle, webDescription, site.RootWeb.Language, webTemplate, useUniquePermissions, false);


                            isNewlyCreated = true;
                            Logger.TraceToDeveloper("A sub-site with URL - " + webURL + " - has been successfully created.", 0, TraceSeverity.Medium,
                                Constants.DorverenCompanyOnLoggingAreaCategory);


                            // Runs before the culture loop, which reads
                            // tmpWeb.SupportedUICultures.
                            Utilities.AddSupportedLanguagesToSite(tmpWeb);
                            // The current UI culture is saved here and restored in the finally, so
                            // the thread does not keep the last language set by the loop.
                            CultureInfo currentUICulture = Thread.CurrentThread.CurrentUICulture;
                            try
                            {
                                var titleResource = tmpWeb.TitleResource;
                                foreach (var language in tmpWeb.SupportedUICultures)
                                {
                                    // Switching the thread UI culture before reading webTitle is
                                    // what lets the getter answer per language. With three
                                    // supported cultures, the getter runs three times and the web
                                    // is updated three times.
                                    Thread.CurrentThread.CurrentUICulture = language;
                                    string title = webTitle;

                                    Logger.TraceToDeveloper("Setting the title and description to - " + webTitle + " - for site - " + tmpWeb.Url + " for culture - " + language.Name, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                                    tmpWeb.TitleResource.SetValueForUICulture(language, title);
                                    // The description resource receives the title string, not
                                    // webDescription, which is used only by the Add call.
                                    tmpWeb.DescriptionResource.SetValueForUICulture(language, title);

                                    Logger.TraceToDeveloper("Successfully set the title and description to - " + webTitle + " - for site - " + tmpWeb.Url + " for culture - " + language.Name, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                                    tmpWeb.Update();
                                }

                            }
                            catch (Exception newEx)
                            {
                                // Title errors are only traced; the created web is kept and the
                                // feature activation below still runs.
                                Logger.TraceToDeveloper(newEx, "Exception while setting the localized title to the new site - " + webURL + ". Continuing with rest of the feature activation",
                                    0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            finally
                            {
                                Thread.CurrentThread.CurrentUICulture = currentUICulture;
                            }
                        }
                        // A non-null entry means webFeatureId is already active, so running
                        // activation again does not add it twice.
                        if (tmpWeb.Features[webFeatureId] != null)
                        {
                            Logger.TraceToDeveloper("The sub-site level feature - " + webFeatureId + " - has already been activated. So, skipping the sub-site level feature activation.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                        else
                        {
                            Logger.TraceToDeveloper("The sub-site level feature - " + webFeatureId + " - is being activated.", 0, TraceSeverity.Medium,
                                Constants.DorverenCompanyOnLoggingAreaCategory);

                            tmpWeb.Features.Add(webFeatureId);
                            tmpWeb.Update();

                            Logger.TraceToDeveloper("The sub-site level feature - " + webFeatureId + " - has been activated.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }


                    }
                    finally
                    {
                        // Runs even when creation or activation throws, and releases only a web
                        // created here. A failing Dispose is traced, so it neither hides the
                        // original error nor stops the second pass.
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
                    // The match below is ordinal and case-sensitive, so an upper-case or braced
                    // property value never matches.
                    string webFeatureDefId = properties.Feature.DefinitionId.ToString("D");

                    // Visits every web, the root included. This pass has no per-web catch, so an
                    // exception on one web ends the loop, later webs are not visited, and the
                    // outer catch logs it. A continue still runs the finally, so skipped webs are
                    // disposed.
                    foreach (SPWeb web in site.AllWebs)
                    {
                        try
                        {

                            string webFeatureIdRaw = string.Empty;

                            if (web.AllProperties.ContainsKey(Constants.Dorveren_Workspace_SubSite_FeatureId))
                            {
                                webFeatureIdRaw = web.AllProperties[Constants.Dorveren_Workspace_SubSite_FeatureId].ToString();
                            }
                            else
                            {
                                continue;
                            }

                            // Only webs whose property names this site feature get webFeatureId,
                            // and only if it is not already active; other webs are traced and left
                            // unchanged.
                            if (webFeatureDefId == webFeatureIdRaw)
                            {
                                if (web.Features[webFeatureId] != null)
                                {
                                    Logger.TraceToDeveloper("The sub-site level feature - " + webFeatureId + " - in -" + web.Url + " - sub-site - has already been activated. So, skipping the sub-site level feature activation.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                }
                                else
                                {
                                    Logger.TraceToDeveloper("Activating the sub-site level feature - " + webFeatureId + " - in -" + web.Url + " - sub-site", 0, TraceSeverity.Medium,
                                        Constants.DorverenCompanyOnLoggingAreaCategory);

                                    web.Features.Add(webFeatureId);
                                    web.Update();

                                    Logger.TraceToDeveloper("Successfully activated the sub-site level feature - " + webFeatureId + " - in -" + web.Url + " - sub-site", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                }
                            }
                            else
                            {
                                Logger.TraceToDeveloper("The sub-site level feature - " + webFeatureId + " - was not activated in the sub-site - " + web.Url + " - So, not changes done in this sub-site", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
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
                    Logger.TraceToDeveloper("The site level feature receiver - " + properties.Feature.DefinitionId + " - successfully completed.", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                }
            }
            catch (Exception ex)
            {
                // webTitle is read in its own try because the logged error may have come from a
                // derived getter; a second failure leaves the title empty in the message.
                string webTitleStr = string.Empty;
                try
                {
                    webTitleStr = webTitle;
                }
                catch (Exception)
                {
                }
                Logger.LogToOperations(ex, "Exception while activating the SiteLevel Feature Receiver for - " + webTitleStr, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }




        /// <summary>
        /// Removes webFeatureId from every web where it is active, tagged or not, the root
        /// included; the sub-site itself stays. An exception on one web ends the loop, leaves the
        /// remaining webs with the feature, and is logged by the outer catch.
        /// </summary>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {

            try
            {
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    SPUtility.SetThreadCulture(site.RootWeb);

                    Logger.TraceToDeveloper("Deactivating the sub-site level feature - " + webFeatureId + " - in all sub-sites", 0, TraceSeverity.Medium,
                        Constants.DorverenCompanyOnLoggingAreaCategory);


                    foreach (SPWeb web in site.AllWebs)
                    {
                        try
                        {
                            if (web.Features[webFeatureId] != null)
                            {
                                Logger.TraceToDeveloper("Deactivating the sub-site level feature - " + webFeatureId + " - in -" + web.Url + " - sub-site", 0, TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);

                                web.Features.Remove(webFeatureId);
                                web.Update();

                                Logger.TraceToDeveloper("Successfully deactivated the sub-site level feature - " + webFeatureId + " - in -" + web.Url + " - sub-site", 0, TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("The sub-site level feature - " + webFeatureId + " - was not activated in the sub-site - " + web.Url + " - So, not changes done in this sub-site", 0, TraceSeverity.Medium,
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
                    webTitleStr = webTitle;
                }
                catch (Exception)
                {
                }
                Logger.LogToOperations(ex, "Exception while deactivating the SiteLevel Feature Receiver for - " + webTitleStr, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

        }

        /// <summary>
        /// Defines no upgrade actions of its own; calls pass straight to the base implementation.
        /// </summary>
        public override void FeatureUpgrading(SPFeatureReceiverProperties properties, string upgradeActionName, IDictionary<string, string> parameters)
        {
            base.FeatureUpgrading(properties, upgradeActionName, parameters);
        }

    }
}
