/*
 * Checks how a view URL is put together from the CompanyOn Application Views and Application
 * Deployment lists. In the first test the shared utility is called directly; in the second,
 * ERPEnterpriseSession is rendered and the URL is read from its page data. Column names with
 * "_x0020_" are SharePoint's internal form of names containing spaces.
 */
using System;
using CompanyOn.Host;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Xunit;

namespace Dorveren.CompanyOn.WebParts.Tests
{
    /// <summary>
    /// The view URL that the Generic and ERPEnterpriseSession web parts show, built from the CompanyOn lists
    /// (Generic's rendering needs System.Web's WebPartManager, which Mono does not have; ERPEnterpriseSession renders).
    /// </summary>
    public class ViewUrlTests
    {
        [Fact]
        public void GenericWebPartBuildsTheViewUrlOfTheDeployment()
        {
            // A fresh site collection per run, so items added to its lists don't meet those of
            // other tests.
            SPSite site = Program.CreateWorkspace("/sites/w" + Guid.NewGuid().ToString("N"));
            WebPartHost.SignIn(site.RootWeb);
            // The view's template holds placeholders that are filled from the deployment row
            // below.
            SPListItem view = site.RootWeb.Lists[Constants.ApplicationViewsListName].Items.Add();
            view["Title"] = "Orders";
            view["LogicalID_x0020_Prefix"] = "lid://dorveren.workspacebi";
            view["ERP_x0020_Version"] = "10.3";
            view["View_x0020_ID"] = "Orders";
            view["URL_x0020_Template"] = "{Hostname}:{Port}/{Context}/orders";
            view.Update();
            // The deployment's Logical ID begins with the view's prefix, and both rows carry ERP
            // version 10.3.
            SPListItem deployment = site.RootWeb.Lists[Constants.ApplicationDeploymentListName].Items.Add();
            deployment["Title"] = "Production";
            deployment["Logical_x0020_ID"] = "lid://dorveren.workspacebi.prod";
            deployment["ERP_x0020_Version"] = "10.3";
            deployment["Hostname"] = "erp.example";
            deployment["Port"] = "8443";
            deployment["Use_x0020_HTTPS"] = true;
            deployment["Context"] = "app";
            deployment.Update();

            string url = Dorveren.CompanyOn.WebParts.Classes.Utilities.GetViewUrlForLogicalIdPrefix("lid://dorveren.workspacebi", "Orders");

            Assert.Equal("https://erp.example:8443/app/orders?LogicalId=" + Uri.EscapeDataString("lid://dorveren.workspacebi.prod"), url);
        }

        [Fact]
        public void ERPEnterpriseSessionRendersTheViewUrlWithItsSessionCode()
        {
            using (var site = new WebPartHost.HostedSite("ERPEnterpriseSessionWebPart"))
            {
                site.AddListItem(Constants.ApplicationViewsListName, "Title=Session", "LogicalID_x0020_Prefix=lid://dorveren.ln", "ERP_x0020_Version=10.7", "View_x0020_ID=Session", "URL_x0020_Template={Hostname}:{Port}/{Context}/start?wpsession={SessionCode}");
                site.AddListItem(Constants.ApplicationDeploymentListName, "Title=LN", "Logical_x0020_ID=lid://dorveren.ln.prod", "ERP_x0020_Version=10.7", "Hostname=ln.example", "Port=8443", "Use_x0020_HTTPS=true", "Context=webui");

                // SessionCode fills the template's {SessionCode} placeholder, so the iframe source
                // ends in "start?wpsession=" followed by that code.
                string html = site.Render("ERPEnterpriseSessionWebPart", "ApplicationLogicalIdPrefix=lid://dorveren.ln", "ApplicationViewName=Session", "SessionCode=tdsls4100m000");

                Assert.Contains("\"iFrameSrc\":\"https://ln.example:8443/webui/start?wpsession=tdsls4100m000", html);
            }
        }
    }
}
