using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Writes a script block that defines dorveren.companyon.siteCollectionUrl as the server-relative
    /// URL of the current site collection's root web, so page script can build URLs against it.
    /// </summary>
    [DefaultProperty("Text"),
        ToolboxData("<{0}:CompanyOnConfigurationInclude runat=server></{0}:CompanyOnConfigurationInclude>")]
    public class CompanyOnConfigurationInclude : WebControl
    {
        protected override void RenderContents(HtmlTextWriter output)
        {
            StringBuilder resultantConfigMeta = new StringBuilder();
            StringBuilder resultantMergeGroupMeta = new StringBuilder();
            try
            {
                resultantConfigMeta.Append("<script type='text/javascript'>");
                // Creates the dorveren and dorveren.companyon namespaces only when they are missing,
                // so objects set by earlier scripts on the page are kept.
                resultantConfigMeta.Append("if (typeof dorveren == \"undefined\") {dorveren = {};}if (typeof dorveren.companyon == \"undefined\") {dorveren.companyon = {};}");
                resultantConfigMeta.Append("dorveren.companyon.siteCollectionUrl");
                resultantConfigMeta.Append("=");
                // The URL goes between double quotes with no escaping; a root web at "/" gives
                // siteCollectionUrl = "/".
                resultantConfigMeta.Append("\"" + SPContext.Current.Site.RootWeb.ServerRelativeUrl + "\"");
                resultantConfigMeta.Append(";");
                resultantConfigMeta.Append("</script>");
            }
            catch (Exception newexcep)
            {
                // On failure only the trace is written; anything appended before the exception
                // is discarded so no partial script block reaches the page.
                Logger.TraceToDeveloper(newexcep, "Exception while adding CompanyOn Meta Tag Include.", 0, TraceSeverity.High,
                    Constants.DorverenCompanyOnLoggingAreaCategory);
                resultantConfigMeta.Length = 0;
            }


            // Written even after an exception, so the output can be a complete script block or
            // empty, never a thrown error.
            output.Write(resultantConfigMeta.ToString());
        }
    }


    [DefaultProperty("Text"),
       ToolboxData("<{0}:CompanyOnCssInclude runat=server></{0}:CompanyOnCssInclude>")]
    public class CompanyOnCssInclude : WebControl
    {
        private string css;

        [Localizable(true), Bindable(true), Category("Appearance"), DefaultValue("")]
        public string Css
        {
            get { return css; }
            set { css = value; }
        }

        /// <summary>
        /// Renders stylesheet markup for the names in Css; an empty or null Css renders nothing and
        /// Utilities is not called.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            StringBuilder cssHTML = new StringBuilder();
            string uniqueOperationId = Utilities.GetResourceUniqueKey();
            string cssFileNames = css;
            string resultantCSSHTML = string.Empty;
            if (!string.IsNullOrEmpty(cssFileNames))
            {
                resultantCSSHTML = Utilities.GetCSSFiles(cssFileNames, uniqueOperationId);
            }

            output.Write(resultantCSSHTML);
        }
    }

    [DefaultProperty("Text"),
     ToolboxData("<{0}:CompanyOnCssIncludeExternal runat=server></{0}:CompanyOnCssIncludeExternal>")]
    public class CompanyOnCssIncludeExternal : WebControl
    {
        private string css;
        private string path;
        [Localizable(true), Bindable(true), Category("Appearance"), DefaultValue("")]
        public string Css
        {
            get { return css; }
            set { css = value; }
        }


        [Localizable(true), Bindable(true), Category("Appearance"), DefaultValue("")]
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// Same as CompanyOnCssInclude but also passes Path to Utilities.GetCSSFiles; Path may be
        /// null, and only an empty Css skips rendering.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            StringBuilder cssHTML = new StringBuilder();
            string uniqueOperationId = Utilities.GetResourceUniqueKey();
            string cssFileNames = css;
            string cssPath = path;
            string resultantCSSHTML = string.Empty;
            if (!string.IsNullOrEmpty(cssFileNames))
            {
                resultantCSSHTML = Utilities.GetCSSFiles(cssFileNames, cssPath, uniqueOperationId);
            }

            output.Write(resultantCSSHTML);
        }
    }
}
