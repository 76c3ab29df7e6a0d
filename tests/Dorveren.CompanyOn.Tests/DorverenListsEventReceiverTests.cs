using System;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Xunit;

namespace Dorveren.CompanyOn.Tests
{
    public class DorverenListsEventReceiverTests
    {
        private static string Text(string key)
        {
            return Utilities.GetLocalizedString("$Resources:" + key, Constants.CompanyOnResourceFile);
        }

        private static SPListItem NewRow(SPSite site, string list, params string[] fieldsAndValues)
        {
            SPListItem item = site.RootWeb.Lists[list].Items.Add();
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
            {
                item[fieldsAndValues[i]] = fieldsAndValues[i + 1];
            }
            return item;
        }

        [Fact]
        public void RefusesAViewRowWhoseLogicalIdPrefixIsMalformed()
        {
            SPSite site = CompanyOnFeatureTests.NewWorkspace();
            SPListItem row = NewRow(site, Constants.ApplicationViewsListName, "Title", "View", "LogicalID_x0020_Prefix", "dorveren.example");

            SPException refusal = Assert.Throws<SPException>(() => row.Update());

            Assert.Equal(Text("Shell_LogicalIdPrefix_Invalid_Format"), refusal.Message);
            Assert.Equal(1, site.RootWeb.Lists[Constants.ApplicationViewsListName].ItemCount);
        }

        [Fact]
        public void StoresAValidRowTrimmed()
        {
            SPSite site = CompanyOnFeatureTests.NewWorkspace();
            SPListItem row = NewRow(site, Constants.ApplicationViewsListName, "Title", " View ", "LogicalID_x0020_Prefix", " lid://dorveren.example ");

            row.Update();

            Assert.Equal("lid://dorveren.example", site.RootWeb.Lists[Constants.ApplicationViewsListName].GetItemById(row.ID)["LogicalID_x0020_Prefix"]);
        }

        [Fact]
        public void RefusesAnyRowOfAUserWhoIsNoSiteAdministrator()
        {
            SPSite site = CompanyOnFeatureTests.NewWorkspace();
            SPUser administrator = site.RootWeb.CurrentUser;
            site.RootWeb.CurrentUser = site.RootWeb.EnsureUser(@"WORKSPACE\member");
            try
            {
                SPListItem row = NewRow(site, Constants.ApplicationsListName, "Title", "App", "LogicalID_x0020_Prefix", "lid://dorveren.example");

                SPException refusal = Assert.Throws<SPException>(() => row.Update());

                Assert.Equal("/_layouts/Dorveren.CompanyOn/ASP/CustomErrorMessage.aspx?Error=" + Text("Shell_Not_Authorized_Add_Error"), refusal.Message);
            }
            finally
            {
                site.RootWeb.CurrentUser = administrator;
            }
        }

        [Fact]
        public void RefusesADeploymentWithoutSiteOfASharePointApplication()
        {
            SPSite site = CompanyOnFeatureTests.NewWorkspace();
            SPListItem row = NewRow(site, Constants.ApplicationDeploymentListName, "Title", "Workspace", "Logical_x0020_ID", "lid://dorveren.companyon.1");

            SPException refusal = Assert.Throws<SPException>(() => row.Update());

            Assert.Equal(Text("Shell_Is_Sharepoint_Application_Error"), refusal.Message);
        }

        [Fact]
        public void RefusesAFallbackWhoseFallbackIdHasNoDeployment()
        {
            SPSite site = CompanyOnFeatureTests.NewWorkspace();
            SPListItem row = NewRow(site, Constants.ApplicationLogicalIdFallbackListName,
                                    "Title", "Fallback", "Logical_x0020_ID", "lid://dorveren.companyon.2", "FallbackLogicalID", "lid://dorveren.companyon.3");

            SPException refusal = Assert.Throws<SPException>(() => row.Update());

            Assert.Equal(Text("Shell_FallbackID_NotPresentInDeployments"), refusal.Message);
        }
    }
}
