/*
 * Transition page that decides in the browser where to go next. It turns off caching. When the
 * request has query parameters, it registers a startup script that goes to default.aspx if the
 * connector has no repository settings. Otherwise a directly opened top-level window goes to
 * default.aspx with a direct-link query or to an error page, and a framed or history-bearing
 * window goes to empty.aspx with the original query. The loading label is set in every case.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace EvroLix.WebServices
{
    /// <summary>
    /// This site is the transition site to the "application.aspx" site which contiains the Framework where the application
    /// - also known to users as Dorveren Ming.le - will be shown. 
    /// </summary>
    public partial class onvision : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            #region [cache control]
            // No-cache, no-store and an expiry in the past make the browser fetch the page again
            // each time, so the redirect script always runs fresh.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetNoStore();
            Response.Cache.SetExpires(DateTime.UtcNow.AddYears(-1));
            #endregion

            TORVODEXConnector mc = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

            // Without query parameters no script is registered and only the loading label is
            // shown.
            if (Request.QueryString.HasKeys())
            {
                string script = "<script>\n";
                // With no repository settings the whole parent window is sent to default.aspx.
                if (mc.RepositorySettings == null)
                {
                    script += "parent.location.replace (\"default.aspx\");\n";
                }
                else
                {
                    // The branch is taken for a fresh window or tab that is not inside a frame.
                    script += "if ( history.length <= 1 && self==top)\n";
                    script += "{\n";

                    if (mc.RepositorySettings.EnableMultiTabbedBrowsing)
                    {
                        script += "  this.location.replace(\"default.aspx?" + BuildDirectLinkQuery() + "\");\n";
                    }
                    else
                    {
                        // The error text is URL-encoded so that it can travel safely as the
                        // showErrorMessage value.
                        string encoded = Server.UrlEncode(Resources.Strings.ERROR_ENABLEMULTITABBEDBROWSSING);
                        script += "  this.location.replace(\"empty.aspx?showErrorMessage=" + encoded + "\");\n";
                    }
                    
                    script += "} else {\n";
                    // The instance id defaults to "1" unless the parent frame defines
                    // g_InstanceId.
                    script += "  var instanceID = \"1\";\n";
                    script += "  if (parent.g_InstanceId) { instanceID = parent.g_InstanceId; }\n";
                    script += "  this.location.replace(\"empty.aspx?"
                        + EvroLix.WebServices.Application.Classes.Util.GetQueryString(Request)
                        + "&instanceID=\" + instanceID);\n";
                    script += "}\n";
                }
                script += "</script>\n";

                // Registering under the key "startup" means the script is emitted only once for
                // this page type and key.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "startup", script);
            }

            this.lbl_Loading.Text = Resources.Strings.DL_LoadingText;
        }


        private string BuildDirectLinkQuery()
        {
            // Joins three pairs with "&": directLink set to true, InstanceId set to new, and
            // reportGUID taken from the LoadReport query value.
            string strResult = EvroLix.WebServices.Application.Classes.Util.BuildParameterValueQuery("directLink", "true") + "&" +
                EvroLix.WebServices.Application.Classes.Util.BuildParameterValueQuery("InstanceId", "new") + "&" +
                EvroLix.WebServices.Application.Classes.Util.BuildParameterValueQuery("reportGUID", Request.QueryString.Get("LoadReport"));


            return strResult;
        }
    }
}
