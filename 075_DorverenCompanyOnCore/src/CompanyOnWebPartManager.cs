/*
 * Writes a "manage web part" icon and an inline script, but only for users whose root-web roles
 * allow changing the page layout. The script gives client code the current page URL, the
 * personalization scope and a JSON list of the zones that allow layout change. Only the
 * RenderComponent overload that receives the Page does any work, because it needs that page's
 * current WebPartManager. The zone JSON has the same WebZone shape that the web parts maintenance
 * page deserializes from its zones query parameter.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebPartPages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebPartManager = System.Web.UI.WebControls.WebParts.WebPartManager;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// All IEnterpriseComponent members except DisplayOrder are implemented explicitly, so callers
    /// can reach RenderComponent, IconUrl and Title only through the interface.
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:CompanyOnWebPartManager runat=server></{0}:CompanyOnWebPartManager>")]
    public class CompanyOnWebPartManager : IEnterpriseComponent
    {
        /// <summary>
        /// Writes nothing, so a caller must use the overload that takes a Page to get any output.
        /// </summary>
        void IEnterpriseComponent.RenderComponent(HtmlTextWriter output)
        {

        }

        /// <summary>
        /// First decides from the current user's root-web roles whether layout change is allowed.
        /// Then it collects the page's changeable zones and writes one span and one script block to
        /// output.
        /// </summary>
        void IEnterpriseComponent.RenderComponent(HtmlTextWriter output, Page page)
        {
            StringBuilder htmlBuilder = new StringBuilder();

            // Stays false unless some role definition qualifies; while it is false the method
            // writes nothing at all.
            bool allowLayoutChange = false;
            SPWeb webSite;
            SPRoleDefinitionBindingCollection roleDefinitions;

            // Roles are read from the root web of the current site collection, not the current
            // web, so a permission granted only on a subweb does not count here.
            using (SPSite oSiteCollection = new SPSite(SPContext.Current.Site.Url))
            {
                webSite = oSiteCollection.RootWeb;
                roleDefinitions = webSite.AllRolesForCurrentUser;


                // The first qualifying role ends the loop. Administrator always qualifies. In User
                // personalization scope only AddDelPrivateWebParts qualifies, and in any other
                // scope EditListItems or AddDelPrivateWebParts qualifies.
                foreach (SPRoleDefinition roleDefinition in roleDefinitions)
                {
                    if (roleDefinition.Type == SPRoleType.Administrator)
                    {
                        allowLayoutChange = true;
                        break;
                    }
                    if ((WebPartManager.GetCurrentWebPartManager(page)).Personalization.Scope == System.Web.UI.WebControls.WebParts.PersonalizationScope.User)
                    {
                        // Flags are compared as text: BasePermissions.ToString() names every set
                        // flag, and Contains looks for the required flag's name inside that text.
                        if (roleDefinition.BasePermissions.ToString().Contains(SPBasePermissions.AddDelPrivateWebParts.ToString()))
                        {
                            allowLayoutChange = true;
                            break;
                        }
                    }
                    else if (roleDefinition.BasePermissions.ToString().Contains(SPBasePermissions.EditListItems.ToString()) || roleDefinition.BasePermissions.ToString().Contains(SPBasePermissions.AddDelPrivateWebParts.ToString()))
                    {
                        allowLayoutChange = true;
                        break;
                    }

                }
            }

            if (allowLayoutChange)
            {
                // The page's manager is cast to SPWebPartManager so that its zones can be iterated
                // as SharePoint WebPartZone objects.
                SPWebPartManager manager = (SPWebPartManager)WebPartManager.GetCurrentWebPartManager(page);
                String personalizationScope = WebPartManager.GetCurrentWebPartManager(page).Personalization.Scope.ToString();
                //Get list of all zones in the web part page
                List<WebZone> webZones = new List<WebZone>();
                // Only zones whose AllowLayoutChange is true are listed, each with just its ID and
                // display title; Webparts stays null, so the JSON carries it as null.
                foreach (Microsoft.SharePoint.WebPartPages.WebPartZone zone in manager.Zones)
                {
                    if (zone.AllowLayoutChange)
                    {
                        WebZone webZone = new WebZone();
                        webZone.ID = zone.ID;
                        webZone.Title = zone.DisplayTitle;
                        webZones.Add(webZone);
                    }
                }
                // A page with no zones writes nothing even for a qualifying user. A page whose
                // zones all forbid layout change still gets the icon, with an empty zone array.
                if (manager.Zones == null || manager.Zones.Count == 0)
                {
                    //Do not insert html if the page has no zones
                    return;
                }
                else
                {
                    //Add zone json to scripts
                    System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    String webZonesJson = oSerializer.Serialize(webZones);

                    htmlBuilder.Append("<span class='companyonwebpartmanagericon' title='Manage Webpart'></span>");
                    htmlBuilder.Append("<script type='text/javascript'>");
                    // Creates each nested namespace object only when it is missing, so members
                    // already set by other scripts on the page survive.
                    htmlBuilder.Append("if (typeof dorveren == \"undefined\") {dorveren = {};}if (typeof dorveren.companyon == \"undefined\") {dorveren.companyon = {};}");
                    htmlBuilder.Append("dorveren.companyon.companyonpagerawurl");
                    htmlBuilder.Append("=");
                    // The URL and the zone JSON pass through JavaScriptStringEncode because they
                    // sit inside single-quoted script literals. The scope is an enum name, so it
                    // is written as is.
                    htmlBuilder.Append("'" + HttpUtility.JavaScriptStringEncode(HttpContext.Current.Request.Url.PathAndQuery) + "'");
                    htmlBuilder.Append(";");
                    htmlBuilder.Append("dorveren.companyon.companyonpagescope");
                    htmlBuilder.Append("=");
                    htmlBuilder.Append("'" + personalizationScope + "'");
                    htmlBuilder.Append(";");
                    htmlBuilder.Append("dorveren.companyon.companyonwebpartzones");
                    htmlBuilder.Append("=");
                    // The zones reach the client as a JSON string rather than an object, so client
                    // code has to parse it before use.
                    htmlBuilder.Append("'" + HttpUtility.JavaScriptStringEncode(webZonesJson) + "'");
                    htmlBuilder.Append(";");
                    htmlBuilder.Append("</script>");

                    output.Write(htmlBuilder.ToString());
                }
            }

        }

        /// <summary>
        /// Both IconUrl and Title return an empty string.
        /// </summary>
        string IEnterpriseComponent.IconUrl
        {
            get
            {
                return string.Empty;
            }
        }

        string IEnterpriseComponent.Title
        {
            get
            {
                return string.Empty;
            }
        }

        #region IEnterpriseComponent Members by OOB



        /// <summary>
        /// Always returns 3.
        /// </summary>
        public int DisplayOrder
        {
            get { return 3; }
        }
        #endregion
    }
}
