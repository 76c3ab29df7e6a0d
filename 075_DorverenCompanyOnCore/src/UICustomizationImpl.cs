/*
 * Handles UI customization requests: a JSON payload is deserialized into CustomUISettings, and its
 * operationType selects which SharePoint changes to make, while separate methods return the
 * available logo and icon images as JSON. Saving stores the logo image and link as web application
 * properties, then rebuilds the top navigation bar in the order of the submitted applications.
 * Deleting and applying look up a top navigation node of the root web by its Id, either removing
 * it or renaming it while also updating the title and logo of the web named by appInfo.WebGuid.
 * Every change runs under elevated privileges on a fresh SPSite opened from the current site's ID,
 * and failures are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;
using System.Web.Script.Serialization;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.Administration;
using constants = Dorveren.CompanyOn.Core.Constants;
using Dorveren.CompanyOn.Core.Impl.Common;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Web.UI;
using Utilities = Dorveren.CompanyOn.Core.Utilities;


namespace Dorveren.CompanyOn.Core
{
    public class UICustomizationImpl
    {
        /// <summary>
        /// Saves the Object
        /// </summary>
        /// <param name="requestData"></param>
        /// <returns></returns>
        public bool SaveObject(string requestData)
        {
            bool result = false;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            CustomUISettings settings = serializer.Deserialize<CustomUISettings>(requestData);
            // Operation names are matched exactly and case-sensitively; any other value, including
            // null, matches no case and nothing is changed.
            switch (settings.operationType)
            {
                case "save": 
                    // Logo settings are saved before navigation, but the two are independent: each
                    // method catches and logs its own errors, so a failure in one does not stop
                    // the other.
                    SaveLogoInformations(settings);
                    SaveNavigationItems(settings);
                    break;
                case "delete":
                    DeleteTopNavItem(settings);
                    break;

                case "apply":
                     UpdateApplicationLabel(settings); 
                    break;
            }

            
            return result;        
        }

        /// <summary>
        /// Builds a one-key JSON object for the requested image kind; for example "Logo" lowercases
        /// to "logo" and yields {"logoimages":{"home":...,"custom":...}}, while an unrecognised
        /// kind serializes the empty dictionary as {}.
        /// </summary>
        public string GetImageJson(string type)
        {
            string imageInfo = string.Empty;
            Dictionary<string, object> jsonObj = new Dictionary<string, object>();

            // A null type throws here, since ToLower is called before any check and nothing in
            // this method catches it.
            switch (type.ToLower())
            {
                case "logo":
                    jsonObj.Add("logoimages", this.GetApplicationLogos());
                    break;

                case "icon":
                    jsonObj.Add("iconimages", this.GetApplicationIcons());
                    break;

                case "webpart":
                    jsonObj.Add("webpartimages", this.GetWebPartIcons());
                    break;
            }

            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            imageInfo = jsonSerializer.Serialize(jsonObj);

            return imageInfo;
        }

        /// <summary>
        /// Returns the built-in home logo under "home" and the logos from the image utility under
        /// "custom".
        /// </summary>
        private IDictionary<string, object> GetApplicationLogos()
        {
            IDictionary<string, object> result = new Dictionary<string, object>();

            try
            {
                // Get all Images from graphics library
                CompanyOnImageUtilities imageUtil = new CompanyOnImageUtilities();
                ImageInformation home = new ImageInformation("Home", "/_layouts/Images/Dorveren.CompanyOn/dorveren/logo.png");
                // Added before the library call, so if that call throws, the returned result still
                // holds the home entry and only "custom" is missing.
                result.Add("home", home);
                result.Add("custom", imageUtil.GetLogoInformation());
            }
            catch (Exception exception)
            {
                Logger.LogToOperations(exception, "Error getting Logo Icons from Dorveren Graphics Library", 7, EventSeverity.Error, constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return result;
        }

        /// <summary>
        /// Unlike the logo list there is no built-in entry and no try block, so an exception from
        /// the image utility reaches the caller of GetImageJson.
        /// </summary>
        private IDictionary<string, object> GetApplicationIcons()
        {
            IDictionary<string, object> result = new Dictionary<string, object>();

            
            CompanyOnImageUtilities imageUtil = new CompanyOnImageUtilities();
            result.Add("custom", imageUtil.GetIconImageInformation());

            return result;
        }

        /// <summary>
        /// Same shape as the icon list, with the small web part icons under "custom".
        /// </summary>
        private IDictionary<string, object> GetWebPartIcons()
        {
            IDictionary<string, object> result = new Dictionary<string, object>();

            CompanyOnImageUtilities imageUtil = new CompanyOnImageUtilities();
            result.Add("custom", imageUtil.GetWebPartSmallIconInformation());

            return result;
        }

        /// <summary>
        /// Removes the root web's top navigation node whose Id equals settings.appInfo.Id; if no
        /// node has that Id, the bar is left unchanged.
        /// </summary>
        public bool DeleteTopNavItem(CustomUISettings settings)
        {
            bool deleted = false;

            try
            {
                // The delegate runs synchronously, and the SPSite is reopened by ID inside it so
                // that it carries the elevated identity rather than the current user's; exceptions
                // thrown inside the delegate reach the catch below.
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                    {
                        // WebGuid is expected without braces because they are added here; a value
                        // that already has them, or a null appInfo, throws and is logged.
                        Guid applicationId = new Guid("{" + settings.appInfo.WebGuid + "}");
                        using (SPWeb web = site.OpenWeb(applicationId))
                        {
                            
                            web.AllowUnsafeUpdates = true;
                            // The navigation bar is always the site collection root web's,
                            // whichever web was opened above.
                            SPNavigationNodeCollection navNodes = site.RootWeb.Navigation.TopNavigationBar;

                            SPNavigationNode deleteNode = null;
                            // The match is only recorded inside the loop and deleted after it, so
                            // the collection is not modified while it is being enumerated.
                            foreach (SPNavigationNode navNode in navNodes)
                            {
                                if (navNode.Id == settings.appInfo.Id)
                                {
                                    deleteNode = navNode;
                                    break;
                                }
                            }

                            if (deleteNode != null)
                            {
                                navNodes.Delete(deleteNode);
                                web.Update();
                            }

                            web.AllowUnsafeUpdates = false;
                        }
                    }

                });
            }
            catch (Exception exception)
            {
                deleted = false;
                Logger.LogToOperations(exception, "Error while deleting top nav item", 7, EventSeverity.Error, constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return deleted;
        }

        /// <summary>
        /// Sets the logo and title of the web identified by appInfo.WebGuid and gives the matching
        /// root-web navigation node the same title.
        /// </summary>
        public bool UpdateApplicationLabel(CustomUISettings settings)
        {
            bool result = false;

            try
            {
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                    {
                        Guid applicationId = new Guid("{" + settings.appInfo.WebGuid + "}");
                        using (SPWeb web = site.OpenWeb(applicationId))
                        {
                            web.SiteLogoUrl = settings.appInfo.ImageUrl;
                            web.Title = settings.appInfo.Title;
                            web.AllowUnsafeUpdates = true;

                            SPNavigationNodeCollection navNodes = site.RootWeb.Navigation.TopNavigationBar;
                            foreach (SPNavigationNode navNode in navNodes)
                            {
                                if (navNode.Id == settings.appInfo.Id)
                                {
                                    navNode.Title = settings.appInfo.Title;
                                    // The node is persisted on its own with Update, separately
                                    // from the web.Update call after the loop that saves the logo
                                    // and title.
                                    navNode.Update();
                                    break;
                                }
                            }

                            web.Update();
                            web.AllowUnsafeUpdates = false;
                        }
                    }

                });
            }
            catch (Exception exception)
            {
                result = false;
                Logger.LogToOperations(exception, "Error while Updatating Application Label and image", 7, EventSeverity.Error, constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return result;
        }

        /// <summary>
        /// Stores the logo image URL and logo link on the web application so they apply to every
        /// site in it; the render control reads the same constant keys back through
        /// GetPropertyRecursive.
        /// </summary>
        public bool SaveLogoInformations(CustomUISettings settings)
        {
            bool result = false;

            try
            {
                // A null logoInfo throws here and is caught below, returning false.
                string imageUrl = settings.logoInfo.ImageUrl;
                string logoUrl = settings.logoInfo.LogoUrl;

                // Empty or missing values fall back to the defaults, so the stored properties are
                // never empty; for example, an empty LogoUrl stores DefaultCompanyOnIconLink.
                if (String.IsNullOrEmpty(imageUrl))
                {
                    imageUrl = constants.DefaultCompanyOnIconURL;
                }

                if (String.IsNullOrEmpty(logoUrl))
                {
                    logoUrl = constants.DefaultCompanyOnIconLink;
                }


                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                    {
                        SPWebApplication webApp = site.WebApplication;
                        Utilities.UpdateProperty(webApp, constants.CompanyOnIconURL, imageUrl);
                        Utilities.UpdateProperty(webApp, constants.CompanyOnIconLink, logoUrl);
                    }
                });

                // Reached only when both properties were written without an exception.
                result = true;

            }
            catch (Exception e)
            {
                result = false;
                Logger.LogToOperations(e, "Error while saving Logo Informations", 7, EventSeverity.Error, constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the top navigation bar so that it holds only the existing nodes whose URLs
        /// appear in settings.applications, in that list's order; a null list leaves the bar
        /// untouched.
        /// </summary>
        public void SaveNavigationItems(CustomUISettings settings)
        {

            try
            {

                if (settings.applications != null)
                {
                    SPSecurity.RunWithElevatedPrivileges(delegate()
                    {
                        var navItems = new List<SPNavigationNode>();
                        SPNavigationNodeCollection navNodes = null;

                        using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                        {
                            using (SPWeb web = site.OpenWeb())
                            {
                                navNodes = web.Navigation.TopNavigationBar;
                                web.AllowUnsafeUpdates = true;
                                // Nodes are copied into a separate list first because deleting
                                // from the collection while enumerating it would break the
                                // enumeration, and the copies are still needed afterwards to look
                                // up titles and URLs.
                                foreach (SPNavigationNode navNode in navNodes)
                                {
                                    navItems.Add(navNode);
                                }

                                foreach (var navNode in navItems)
                                {
                                    navNodes.Delete(navNode);
                                }

                                // Matching trims and lowercases both URLs; for example, existing
                                // nodes /a, /b and /c with applications [/C, /a] leave the bar as
                                // c then a, dropping b, and an application URL with no existing
                                // node is skipped.
                                foreach (Applicaiton app in settings.applications)
                                {
                                    // FirstOrDefault takes the first snapshot node with that URL,
                                    // so an application listed twice is added twice.
                                    SPNavigationNode node = navItems.Where(p => p.Url.ToLower().Trim().Equals(app.Url.ToLower().Trim())).FirstOrDefault();
                                    if (node != null)
                                    {
                                        // Nodes are recreated from title, URL and IsExternal only,
                                        // so any other property of a deleted node is not carried
                                        // over.
                                        navNodes.AddAsLast(new SPNavigationNode(node.Title, node.Url, node.IsExternal));
                                    }
                                }

                                web.AllowUnsafeUpdates = false;
                                site.RootWeb.Update();
                            }
                        }

                    });
                }
            }
            catch (Exception exception)
            {
                Logger.LogToOperations(exception, "Error getting GetTopNavigationItems", 7, EventSeverity.Error, constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
