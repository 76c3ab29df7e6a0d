/*
 * Code-behind for the transitional start page: on every load, postbacks included, it only fills
 * the loading label with the localized text from the string resources. It reads no query data and
 * makes no navigation decision of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace EvroLix.WebServices
{
    /// <summary>
    /// This site is shown initially when the start URL (without any parameters) has entered into the browser.
    /// For this a temporary transition site is required because after entering the server URL the session must be
    /// initialized, so the TORVODEX logon page can only be called in a further step.
    /// If the URL transmitted contains further parameters which deliver directly a report to call (via REST interface)
    /// then this site is unecessary, however the session must be built up anyway within the call of this site.
    /// </summary>
    public partial class empty2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The text comes from the resource file, so it follows the request's UI culture.
            this.lbl_Loading.Text = Resources.Strings.DL_LoadingText;
        }
    }
}
