/*
 * Renders one iframe that hosts either the site's default page or the application bound to the
 * request's LogicalId, with no wrapper tag around it. When a LogicalId is present, the deployment
 * list item for it yields a site GUID, the web with that GUID supplies the base URL, and either
 * favorite or drill-back query parameters are appended before the URL is cut down to a
 * server-relative path and set as the frame source. A startup script then records the LogicalId as
 * the current frame id on the client. Any exception along that path is caught and replaced by a
 * centered error block, so something is rendered either way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;
using Dorveren.CompanyOn.Core.Impl.Common;

namespace Dorveren.CompanyOn.Core
{
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:CompanyOnCssInclude runat=server></{0}:CompanyOnCssInclude>")]
    public class CompanyOnFrameGenerator : WebControl
    {
        /// <summary>
        /// Used only by GetDefaultFrameControl as the frame's id and name.
        /// </summary>
        private string name;

        [Localizable(true)]
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue("")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Kept in this control's own field rather than the base style, so the class reaches only
        /// the default iframe.
        /// </summary>
        private string cssClass;
        
        [Category("Appearance")]
        [Localizable(true)]
        [Bindable(true)]
        [DefaultValue("")]
        public override string CssClass
        {
            get { return this.cssClass; }
            set { this.cssClass = value; }
        }

        /// \cond
        #region WebControl Methods

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // Writing nothing in place of the begin and end tags removes the outer element
            // WebControl would emit, so the iframe is the control's whole output.
            writer.Write(string.Empty);
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            writer.Write(string.Empty);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            // Stays null until a branch assigns it; the catch block always replaces it.
            HtmlGenericControl frameControl = null;

            try
            {
                if (!IsLogicalIdSpecified())
                {
                    //Generic frame for default app rendering
                    frameControl = GetDefaultFrameControl();

                }
                else
                {
                    // if logicalId tag
                    String logicalId = HttpContext.Current.Request.Params["LogicalId"];
                    
                    // Throws when the lookup is missing or malformed, which routes rendering to
                    // the error block.
                    string siteId = GetSiteIdForLogicalId(logicalId);

                    Logger.TraceToDeveloper("Site guid for LogicalId " + logicalId + " - " + siteId, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                    // The frame is built before the web is opened; its src is set further down.
                    frameControl = GetCachedFrameControl(logicalId);

                    // new Guid throws FormatException for a value that is not a GUID, which also
                    // ends in the error block. The using block disposes the opened web.
                    using (SPWeb web = SPContext.Current.Site.OpenWeb(new Guid(siteId)))
                    {
                        
                        Core.Impl.UrlBuilder urlBuilder = new Core.Impl.UrlBuilder(web.Url);

                        // A favorite context wins over drill-back: when both are present only the
                        // favorite parameters are added.
                        string favoriteContext = HttpContext.Current.Request.Params["favoriteContext"];
                        if (!string.IsNullOrEmpty(favoriteContext))
                        {
                            this.AddShortcutParameterToUrl(siteId, urlBuilder, favoriteContext);
                        }
                        else if (HttpContext.Current.Request.QueryString.Count > 1)  //since there is always a logical id, more than 1 will mean param exists
                        {
                            this.AddDrillbackParameterToUrl(siteId, urlBuilder);
                        }

                        String url = urlBuilder.ToString();
                        string serverRelativeUrl = web.ServerRelativeUrl;
                        int serverRelativeIndex = url.IndexOf(serverRelativeUrl);
                        if (serverRelativeIndex > -1)
                        {
                            //drillback url is full path, only keep server relative path for the iframe
                            url = url.Substring(serverRelativeIndex);
                        }
                        
                        Logger.TraceToDeveloper("Url to be used for iframe " + url, 0, TraceSeverity.Medium,
                            Constants.DorverenCompanyOnLoggingAreaCategory);

                        frameControl.Attributes["src"] = url;
                        // Encoded so the id can sit inside the double-quoted JavaScript string
                        // literals built below.
                        string encodedLogicalId = HttpUtility.JavaScriptStringEncode(logicalId);
                        StringBuilder script = new StringBuilder();
                        script.Append("dorveren.companyon.currentFrameId = \"");
                        script.Append(encodedLogicalId);
                        script.Append("\";");
                        script.Append("dorveren.companyon.frameIds.push(\"");
                        script.Append(encodedLogicalId);
                        script.Append("\");");
                        // ASP.NET registers a given type and key pair once per page, so with
                        // several of these controls only the first registered script is emitted.
                        ScriptManager.RegisterStartupScript(this.Page, frameControl.GetType(), "setcurrentframeid", script.ToString(), true);
                    }
                }
            }
            catch (Exception ex)
            {
                HtmlGenericControl errorControl = Utilities.GetErrorControl(ex, "Shell_DorverenSuite_ErrorRendering", "Error while rendering DorverenSuite.aspx");
                // The error control is centered and given its own stylesheet link so it stays
                // readable.
                frameControl = this.WrapErrorControl(errorControl);
            }
            
            //Render Calls
            frameControl.RenderControl(output);
        }

        /// <summary>
        /// Apply some host styling so the stream of errors doesn't blow out the UI.
        /// </summary>
        private HtmlGenericControl WrapErrorControl(HtmlGenericControl errorControl)
        {
            // Negative margins of half the height and width (5em of 10em, 30em of 60em) center the
            // box on the 50% top and left point.
            var div = new HtmlGenericControl("div");
            div.Style.Add("position", "absolute");
            div.Style.Add("top", "50%");
            div.Style.Add("left", "50%");
            div.Style.Add("height", "10em");
            div.Style.Add("width", "60em");
            div.Style.Add("margin-top", "-5em");
            div.Style.Add("margin-left", "-30em");

            var styling = new HtmlGenericControl("link");
            // The stylesheet link goes inside the div so the error styling loads even without the
            // page's own styles.
            styling.Attributes.Add("href", Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.CompanyOn/CSS/dorveren.css"));
            styling.Attributes.Add("rel", "stylesheet");
            styling.Attributes.Add("type", "text/css");

            div.Controls.Add(styling);
            div.Controls.Add(errorControl);

            return div;
        }

        /// <summary>
        /// To be called if the current Dorveren Suite Application has a DrillbackMethod of URLRedirect. 
        /// Adds the drill-back parameters as a parameter to the url opened in the iframe. 
        /// </summary>
        /// <param name="siteGuid"></param>
        /// <param name="urlBuilder"></param>
        private void AddDrillbackParameterToUrl(string siteGuid, Core.Impl.UrlBuilder urlBuilder)
        {
            // The application lookup takes the GUID wrapped in braces.
            var appInfo = ApplicationDrillbackUtil.GetApplicationInfo("{" + siteGuid + "}");
            
            // Example: ?LogicalId=x&id=5 becomes the JSON {"LogicalId":"x","id":"5"}. Each
            // distinct key is enumerated once, so Add sees no duplicate; keys that are null or
            // empty are skipped.
            if (appInfo.DrillbackMethod == DrillbackMethod.JavascriptMessage)
            {
                var drillbackParams = new Dictionary<String, String>();
                var serializer = new JavaScriptSerializer();
                
                foreach (string paramKey in HttpContext.Current.Request.QueryString)
                {
                    if (!String.IsNullOrEmpty(paramKey))
                    {
                        string paramValue = HttpContext.Current.Request.QueryString[paramKey];
                        drillbackParams.Add(paramKey, paramValue);
                    }
                }

                var drillbackJson = serializer.Serialize(drillbackParams);
                urlBuilder.QueryString.Add("drillbackParams", Utilities.EscapeDataString(drillbackJson));
            }
            else
            {
                // This builder only gathers the request's parameters; its whole string, base
                // included, is escaped and passed as clientDrillbackLink.
                var drillbackRelativeUrlBuilder = new Core.Impl.UrlBuilder("http://dorveren.example?");
                foreach (string paramKey in HttpContext.Current.Request.QueryString)
                {
                    if (!string.IsNullOrEmpty(paramKey))
                    {
                        string paramValue = HttpContext.Current.Request.QueryString[paramKey];
                        drillbackRelativeUrlBuilder.QueryString.Add(paramKey, Utilities.EscapeDataString(paramValue));
                    }
                }

                urlBuilder.QueryString.Add("clientDrillbackLink", Utilities.EscapeDataString(drillbackRelativeUrlBuilder.ToString()));
            }
        }

        /// <summary>
        /// To be called if the current Dorveren Suite Application has a ContentFavoritesMethod of URLRedirect.  
        /// Adds the favorite relative url as a parameter to the url opened in the iframe. 
        /// </summary>
        /// <param name="siteGuid"></param>
        /// <param name="urlBuilder"></param>
        /// <param name="favoriteContext"></param>
        private void AddShortcutParameterToUrl(string siteGuid, Core.Impl.UrlBuilder urlBuilder, string favoriteContext)
        {
            var appInfo = ApplicationDrillbackUtil.GetApplicationInfo("{" + siteGuid + "}");

            // Only the JavascriptMessage method passes the raw favorite context; the other branch
            // forwards every query parameter instead.
            if (appInfo.FavoritesMethod == FavoritesMethod.JavascriptMessage)
            {
                urlBuilder.QueryString.Add("favoriteContext", Utilities.EscapeDataString(favoriteContext));
            }
            else
            {
                var shortcutRelativeUrlBuilder = new Core.Impl.UrlBuilder("http://dorveren.example?");
                // Unlike the drill-back branch, keys are not checked for null or empty here.
                foreach (string paramKey in HttpContext.Current.Request.QueryString)
                {
                    string paramValue = HttpContext.Current.Request.QueryString[paramKey];
                    shortcutRelativeUrlBuilder.QueryString.Add(paramKey, Utilities.EscapeDataString(paramValue));
                }

                urlBuilder.QueryString.Add("clientFavoriteContextLink", Utilities.EscapeDataString(shortcutRelativeUrlBuilder.ToString()));
            }
        }

        /// <summary>
        /// Creates a new Iframe that will be populated with the cached Iframe resources, mainly the application item.
        /// </summary>
        /// <returns></returns>
        private HtmlGenericControl GetCachedFrameControl(String logicalId)
        {
            // Id and name both equal the LogicalId, which the startup script also records, so
            // client code can find the frame by that value.
            var frameControl = new HtmlGenericControl("iframe");
            frameControl.Attributes["class"] = "dorveren-app-frame";
            frameControl.Attributes["id"] = logicalId;
            frameControl.Attributes["name"] = logicalId;
            frameControl.Attributes["frameborder"] = "0";
            frameControl.Attributes["width"] = "100%";
            frameControl.Attributes["height"] = "100%";
            frameControl.Attributes["onload"] = "dorveren.companyon.cachedFrameLoad();";
            return frameControl;
        }

        private string GetSiteIdForLogicalId(String logicalId)
        {
            var deployment = ApplicationDrillbackUtil.GetDeploymentListItemByLogicalId(logicalId);
            Logger.TraceToDeveloper("deployment item for LogicalId " + logicalId + " - " + deployment, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

            // The raw lookup value is expected to carry one wrapper character on each side.
            var siteId = deployment["DorverenSiteLookup"];
            
            if (siteId == null)
            {
                throw new Exception("dorveren site lookup cannot be null");
            }

            var strSiteId = siteId.ToString();

            if (String.IsNullOrEmpty(strSiteId))
            {
                throw new Exception("dorveren site lookup cannot be null or blank");
            }

            // A value of length 2 or less would leave nothing after stripping; example: "{x}"
            // (length 3) becomes "x".
            if (strSiteId.Length <= 2)
            {
                throw new Exception("Dorveren Site lookup value not in proper format");
            }

            // Removes the first and last characters.
            strSiteId = strSiteId.Substring(1, strSiteId.Length - 2);

            if (String.IsNullOrEmpty(strSiteId))
            {
                throw new Exception("dorveren site lookup cannot be null or blank");
            }

            return strSiteId;
        }
        
        #endregion
        /// <summary>
        /// Builds the Default Frame Control which is used when no Logical ID is supplied
        /// </summary>
        private HtmlGenericControl GetDefaultFrameControl()
        {
            var frameControl = new HtmlGenericControl("iframe");

            if (!string.IsNullOrEmpty(this.CssClass))
            {
                frameControl.Attributes["class"] = this.CssClass;
            }
            frameControl.Attributes["id"] = this.Name;
            frameControl.Attributes["name"] = this.Name;
            frameControl.Attributes["frameborder"] = "0";
            frameControl.Attributes["width"] = "100%";
            frameControl.Attributes["height"] = "100%";
            frameControl.Attributes["onload"] = "dorveren.companyon.genericFrameLoad();";
            // With no LogicalId, the frame shows the current site collection's server-relative
            // URL.
            var sourceUrl = SPContext.Current.Site.ServerRelativeUrl;
            frameControl.Attributes["src"] = sourceUrl;

            return frameControl;
        }

        /// <summary>
        /// Used to determine if a LogicalId has been provided.  The rendering of the iframe is then determined based on this.
        /// Uses the querystring to determine this
        /// </summary>
        private bool IsLogicalIdSpecified()
        {
            // Request.Params also includes form, cookie and server variables, so a LogicalId
            // posted in a form counts as well.
            var logicalId = HttpContext.Current.Request.Params["LogicalId"];

            return !string.IsNullOrEmpty(logicalId);
        }

        /// \endcond
    }
}
