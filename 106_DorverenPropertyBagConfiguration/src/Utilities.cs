/*
 * Reads and changes SharePoint property bags at three levels: the local farm, the web application
 * of a given site collection, and that site collection's root web. Static fields capture the local
 * farm and its web service once; the lookup helpers resolve web applications and site collections
 * through that service. AddProperty writes whether or not the key exists, UpdateProperty changes
 * only existing keys, and DeleteProperty removes only existing keys. Each persists with Update and
 * reports a SharepointPropertyBagAPIReturnCode, turning any exception into Error.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.PropertyBagConfiguration.Tool
{
    public static class Utilities
    {
        #region Variables declaration

        /// <summary>
        /// Static initializers run once, on first use of the class; an exception here surfaces as a
        /// TypeInitializationException on every later use of Utilities.
        /// </summary>
        public static SPFarm Dorveren10WorkspaceFarm = SPFarm.Local;
        /// <summary>
        /// Every web application lookup below goes through this one service instance.
        /// </summary>
        public static SPWebService service = Dorveren10WorkspaceFarm.Services.GetValue<SPWebService>("");

        #endregion

        #region Methods

        /// <summary>
        /// Gets the list of web applications from the service
        /// </summary>
        public static SPWebApplicationCollection GetWebApplicationList()
        {
            SPWebApplicationCollection webApps;

            // GetSiteCollectionList indexes into this collection by Guid.
            webApps = service.WebApplications;

            return webApps;
        }

        /// <summary>
        /// Gets the web application object from the list of web applications in the service
        /// </summary>
        public static SPWebApplication GetWebApplication(Guid webAppName)
        {
            SPWebApplication webApp = null;

            // The Guid is not checked here; how an unknown id is handled is left to the collection
            // indexer and the caller.
            webApp = service.WebApplications[webAppName];

            return webApp;
        }

        /// <summary>
        /// Gets the list of site collections from the selected web application
        /// </summary>
        public static SPSiteCollection GetSiteCollectionList(Guid webApp)
        {
            SPSiteCollection sitecollections;

            // If the indexer yields null for this Guid, reading Sites throws
            // NullReferenceException.
            sitecollections = GetWebApplicationList()[webApp].Sites;

            return sitecollections;
        }

        /// <summary>
        /// Gets the site collection object from the list of site collections in the service
        /// </summary>
        public static SPSite GetSiteCollection(Guid webAppName, string siteName)
        {
            SPSite site;
            SPWebApplication webApp;

            webApp = GetWebApplication(webAppName);

            // SPSite implements IDisposable and is handed to the caller, since nothing here
            // disposes it.
            site = webApp.Sites[siteName];

            return site;
        }

        /// <summary>
        /// Adds a new property to object stated
        /// </summary>        
        public static SharepointPropertyBagAPIReturnCode AddProperty(SharepointPropertyLevel level, SPSite currentSiteCollection, string propertyName, string defaultPropertyValue)
        {
            try
            {
                // Checked before the switch, so an empty name returns InvalidPropertyName at every
                // level, including the farm level that ignores the site collection.
                if (string.IsNullOrEmpty(propertyName))
                {
                    return SharepointPropertyBagAPIReturnCode.InvalidPropertyName;
                }

                SPFarm service;
                SPWebApplication webApp;
                SPWeb site;

                switch (level)
                {
                    case SharepointPropertyLevel.SPFarm:
                        // The farm level uses the local farm directly, so a null
                        // currentSiteCollection is accepted on this path.
                        service = SPFarm.Local;

                        // Hashtable Add throws on a duplicate key, so an existing key is
                        // overwritten through the indexer instead; both paths call Update to
                        // persist.
                        if (!service.Properties.ContainsKey(propertyName))
                        {
                            service.Properties.Add(propertyName, defaultPropertyValue);
                            service.Update();
                        }
                        else
                        {
                            service.Properties[propertyName] = defaultPropertyValue;
                            service.Update();
                        }
                        break;
                    case SharepointPropertyLevel.SPWebApplication:
                        // Web application and site levels find their target through the site
                        // collection, so a null one returns InvalidSiteCollection before anything
                        // is written.
                        if (currentSiteCollection == null)
                        {
                            return SharepointPropertyBagAPIReturnCode.InvalidSiteCollection;
                        }

                        webApp = currentSiteCollection.WebApplication;

                        // With a null bag nothing is written, yet the method still returns
                        // NoError.
                        if (webApp.Properties != null)
                        {
                            if (!webApp.Properties.ContainsKey(propertyName))
                            {
                                webApp.Properties.Add(propertyName, defaultPropertyValue);
                                webApp.Update();
                            }
                            else
                            {
                                webApp.Properties[propertyName] = defaultPropertyValue;
                                webApp.Update();
                            }
                        }
                        break;
                    case SharepointPropertyLevel.SPSite:
                        if (currentSiteCollection == null)
                        {
                            return SharepointPropertyBagAPIReturnCode.InvalidSiteCollection;
                        }

                        // Site-level properties live in the root web's AllProperties, and Update
                        // on that SPWeb saves them.
                        site = currentSiteCollection.RootWeb;

                        if (!site.AllProperties.ContainsKey(propertyName))
                        {
                            site.AllProperties.Add(propertyName, defaultPropertyValue);
                            site.Update();
                        }
                        else
                        {
                            site.AllProperties[propertyName] = defaultPropertyValue;
                            site.Update();
                        }
                        break;
                }
            }
            catch (Exception)
            {
                // Any exception from lookup, Add or Update becomes Error; the exception detail is
                // not passed on.
                return SharepointPropertyBagAPIReturnCode.Error;
            }

            // Also reached for a level outside the three enum members, where the switch does
            // nothing.
            return SharepointPropertyBagAPIReturnCode.NoError;
        }

        /// <summary>
        /// Updates a property stated based on the selection
        /// </summary>        
        public static SharepointPropertyBagAPIReturnCode UpdateProperty(SharepointPropertyLevel level, SPSite currentSiteCollection, string propertyName, string propertyValue)
        {
            try
            {
                if (string.IsNullOrEmpty(propertyName))
                {
                    return SharepointPropertyBagAPIReturnCode.InvalidPropertyName;
                }

                SPFarm service;
                SPWebApplication webApp;
                SPWeb site;

                switch (level)
                {
                    case SharepointPropertyLevel.SPFarm:
                        service = SPFarm.Local;

                        // Unlike AddProperty, a missing key is left alone and the call still
                        // returns NoError, so callers cannot tell an update from a no-op.
                        if (service.Properties.ContainsKey(propertyName))
                        {
                            service.Properties[propertyName] = propertyValue;
                            service.Update();
                        }
                        break;
                    case SharepointPropertyLevel.SPWebApplication:
                        if (currentSiteCollection == null)
                        {
                            return SharepointPropertyBagAPIReturnCode.InvalidSiteCollection;
                        }

                        webApp = currentSiteCollection.WebApplication;

                        // A null or empty bag cannot hold the key, so it is skipped and the result
                        // is NoError.
                        if ((webApp.Properties != null) && (webApp.Properties.Count > 0))
                        {
                            if (webApp.Properties.ContainsKey(propertyName))
                            {
                                webApp.Properties[propertyName] = propertyValue;
                                webApp.Update();
                            }
                        }
                        break;
                    case SharepointPropertyLevel.SPSite:
                        if (currentSiteCollection == null)
                        {
                            return SharepointPropertyBagAPIReturnCode.InvalidSiteCollection;
                        }

                        site = currentSiteCollection.RootWeb;

                        // Same rule at site level: only an existing key in the root web's
                        // AllProperties is replaced, then saved with Update.
                        if (site.AllProperties.ContainsKey(propertyName))
                        {
                            site.AllProperties[propertyName] = propertyValue;
                            site.Update();
                        }
                        break;
                }
            }
            catch (Exception)
            {
                return SharepointPropertyBagAPIReturnCode.Error;
            }

            return SharepointPropertyBagAPIReturnCode.NoError;
        }

        /// <summary>
        /// Deletes a property stated based on the selection
        /// </summary>        
        public static SharepointPropertyBagAPIReturnCode DeleteProperty(SharepointPropertyLevel level, SPSite currentSiteCollection, string propertyName)
        {
            try
            {
                if (string.IsNullOrEmpty(propertyName))
                {
                    return SharepointPropertyBagAPIReturnCode.InvalidPropertyName;
                }

                SPFarm service;
                SPWebApplication webApp;
                SPWeb site;

                switch (level)
                {
                    case SharepointPropertyLevel.SPFarm:
                        service = SPFarm.Local;

                        // Removing only when present makes deleting a missing property a NoError
                        // no-op at every level.
                        if (service.Properties.ContainsKey(propertyName))
                        {
                            service.Properties.Remove(propertyName);
                            service.Update();
                        }
                        break;
                    case SharepointPropertyLevel.SPWebApplication:
                        if (currentSiteCollection == null)
                        {
                            return SharepointPropertyBagAPIReturnCode.InvalidSiteCollection;
                        }

                        webApp = currentSiteCollection.WebApplication;

                        if ((webApp.Properties != null) && (webApp.Properties.Count > 0))
                        {
                            if (webApp.Properties.ContainsKey(propertyName))
                            {
                                // Remove on the bag followed by Update saves the removal for the
                                // web application.
                                webApp.Properties.Remove(propertyName);
                                webApp.Update();
                            }
                        }
                        break;
                    case SharepointPropertyLevel.SPSite:
                        if (currentSiteCollection == null)
                        {
                            return SharepointPropertyBagAPIReturnCode.InvalidSiteCollection;
                        }

                        site = currentSiteCollection.RootWeb;

                        if (site.AllProperties.ContainsKey(propertyName))
                        {
                            // Here the key is removed through SPWeb.DeleteProperty rather than by
                            // calling Remove on AllProperties as the other levels do on their
                            // bags; Update then saves the change.
                            site.DeleteProperty(propertyName);
                            site.Update();
                        }
                        break;
                }
            }
            catch (Exception)
            {
                // As in AddProperty, every exception maps to Error.
                return SharepointPropertyBagAPIReturnCode.Error;
            }

            return SharepointPropertyBagAPIReturnCode.NoError;
        }
        #endregion
    }
}
