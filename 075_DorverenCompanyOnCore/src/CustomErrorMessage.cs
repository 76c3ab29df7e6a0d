/*
 * Renders a localized error page that shows the Error query-string value and a cancel button.
 * Page_PreInit points the page at the root web's master page. Page_Load fills the title literals
 * and the button text. It then either wires Cancel_Click to redirect to the RediretUrl
 * query-string value or makes the button close the hosting SharePoint dialog in the browser.
 */
using System;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Runtime.Serialization.Json;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.CompanyOn.Core
{
    public class CustomErrorMessage : WorkspaceLayoutBase
    {
        protected Button cancelButton;
        protected Label lblError;
        protected Literal litPageTitle;
        protected Literal litPageTitleInTitleArea;

        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender: sender, e: e);


            // The text is HTML-encoded because a Label writes its Text into the markup as it is,
            // so any markup in the query string is shown as plain text.
            lblError.Text = SPHttpUtility.HtmlEncode(Request.QueryString["Error"]);

            //Set title text
            litPageTitle.Text = Utilities.GetLocalizedString(key: "$Resources:Shell_Access_denied_Title",
                resourceFile: Constants.CompanyOnResourceFile);

            //Set title text
            litPageTitleInTitleArea.Text = Utilities.GetLocalizedString(key: "$Resources:Shell_Access_denied_Title",
                resourceFile: Constants.CompanyOnResourceFile);

            if (cancelButton != null)
            {
                cancelButton.Text = Utilities.GetLocalizedString(key: "$Resources:Shell_ManageWorkspaceSiteCollectionAdminSettings_Cancel", 
                    resourceFile: Constants.CompanyOnResourceFile);
            }

            // Cancel_Click reads the same key. A non-empty value means a server-side redirect;
            // otherwise the click is handled only in the browser by the onclick script.
            string _redirectUrl = Request.QueryString["RediretUrl"];

            if (!string.IsNullOrEmpty(_redirectUrl))
            {
                cancelButton.Click += Cancel_Click;
            }
            else
            {
                cancelButton.Attributes.Add(key: "onclick", value: "window.frameElement.commitPopup();");
            }
        }

        protected override void Page_PreInit(object sender, EventArgs e)
        {
            base.Page_PreInit(sender: sender, e: e);
            // A master page can only be set during PreInit. Any doubled slash in the root web's
            // MasterUrl is collapsed, so "//a/b.master" becomes "/a/b.master".
            this.MasterPageFile = SPContext.Current.Web.Site.RootWeb.MasterUrl.Replace(oldValue: "//", 
                newValue: "/");
        }

        //Cancel click
        public virtual void Cancel_Click(object sender, EventArgs e)
        {
            string _redirectUrl = Request.QueryString["RediretUrl"];

            if (string.IsNullOrEmpty(_redirectUrl))
            {
                // With no redirect target, the response is cut short with only this script, which
                // commits and closes the dialog that hosts the page.
                Context.Response.Write(s: "<script type='text/javascript'>window.frameElement.commitPopup();</script>");
                Context.Response.Flush();
                Context.Response.End();
            }
            else
            {
                SPUtility.Redirect(_redirectUrl, SPRedirectFlags.Default, Context);
            }
        }
    }
}
