/*
 * Runs the workspace utilities against a live SharePoint farm. Each test gets a new site
 * collection under the first web application, or a newly made one, and SPContext.Current points at
 * its root web until Dispose clears it. The tests cover property bags read from the nearest of
 * web, web application and farm; infrastructure switches; resource-based localized strings;
 * per-user access codes; groups tied to a claim; and URL building. Parallel test runs are turned
 * off for the whole assembly because SPContext.Current and the thread cultures set here are shared
 * by every test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorveren.CompanyOn.Core.Tests
{
    public class UtilitiesTests : IDisposable
    {
        private readonly SPSite site;
        /// <summary>
        /// A GUID-based key for each test instance keeps one test's property bag entries away from
        /// the others, since the farm and web application levels outlive any single site
        /// collection.
        /// </summary>
        private readonly string key = "Dorveren_Test_" + Guid.NewGuid().ToString("N");

        public UtilitiesTests()
        {
            // A new web application is made only when the local farm has none.
            SPWebApplication webApplication = SPFarm.Local.WebApplications.FirstOrDefault() ?? new SPWebApplication("SharePoint - 80", new Uri("http://localhost/"));
            // A unique relative URL keeps site collections from colliding across tests.
            site = webApplication.Sites.Add("/sites/u" + Guid.NewGuid().ToString("N"), @"WORKSPACE\administrator", "administrator@workspace.example");
            // Utilities that read the current web depend on this context.
            SPContext.Current = SPContext.GetContext(site.RootWeb);
        }

        public void Dispose()
        {
            SPContext.Current = null;
        }

        [Fact]
        public void PropertiesAreWrittenAtTheirLevelAndReadFromTheNearestOne()
        {
            SPWeb subWeb = Utilities.CreateNewWorkspaceSite(site, "Apps", "apps", "", "STS", true);
            // Moving the context to the subweb makes the recursive lookup start there and climb
            // through the web application to the farm.
            SPContext.Current = SPContext.GetContext(subWeb);

            // A key set at no level reads as an empty string, not as null.
            Assert.Equal(string.Empty, Utilities.GetPropertyRecursive(key));
            Assert.Equal(SharepointPropertyBagAPIReturnCode.NoError, Utilities.AddProperty(SharepointPropertyLevel.wssAdmin, site, key, "farm"));
            Assert.Equal("farm", Utilities.GetPropertyRecursive(key));
            Utilities.AddProperty(SharepointPropertyLevel.webApplication, site, key, "web application");
            // Each lower level that gets a value hides the one above it: farm first, then web
            // application, then web.
            Assert.Equal("web application", Utilities.GetPropertyRecursive(key));
            Utilities.AddProperty(SharepointPropertyLevel.webLevel, site, key, "site");
            Assert.Equal("site", Utilities.GetPropertyRecursive(key));
            Assert.Equal("site", Utilities.GetProperty(site, key));
            // GetProperty reads a single level, so the web application still holds its own value.
            Assert.Equal("web application", Utilities.GetProperty(site.WebApplication, key));
            SPContext.Current = null;
            // With no current context, only the farm level is left to read.
            Assert.Equal("farm", Utilities.GetPropertyRecursive(key));

            // An empty name and a null site are refused with return codes rather than exceptions.
            Assert.Equal(SharepointPropertyBagAPIReturnCode.InvalidPropertyName, Utilities.AddProperty(SharepointPropertyLevel.Site, site, "", "x"));
            Assert.Equal(SharepointPropertyBagAPIReturnCode.InvalidSiteCollection, Utilities.AddProperty(SharepointPropertyLevel.Site, null, key, "x"));
        }

        [Fact]
        public void AddingAnInfrastructureSwitchKeepsTheAdministratorsChoice()
        {
            // A switch that has not been added yet reads as false.
            Assert.False(Utilities.CheckInfrastructureProperty(key));
            Assert.True(Utilities.AddInfrastructureProperty(key));
            Assert.True(Utilities.CheckInfrastructureProperty(key));

            Utilities.SetInfrastructureProperty(key, false);
            // Adding the switch again reports success but keeps the false value that was set.
            Assert.True(Utilities.AddInfrastructureProperty(key));

            Assert.False(Utilities.CheckInfrastructureProperty(key));
        }

        [Fact]
        public void LocalizedStringsComeFromTheResourceFileOrTheDefault()
        {
            // Fixing the UI culture makes the resources resolve in English.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");

            Assert.Equal("Theme", Utilities.GetLocalizedString("$Resources:Shell_Theme_UserInfo_Field_Title", Constants.CompanyOnResourceFile));
            // A key missing from the resource file comes back unchanged.
            Assert.Equal("$Resources:Shell_Missing", Utilities.GetLocalizedString("$Resources:Shell_Missing", Constants.CompanyOnResourceFile));
            Assert.Equal("Theme", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Theme_UserInfo_Field_Title", Constants.CompanyOnResourceFile, "default"));
            // When the key is missing, the default is used as a format string, so {0} takes Apps.
            Assert.Equal("No list named Apps", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Missing", Constants.CompanyOnResourceFile, "No list named {0}", "Apps"));
            // GetErrorControl takes the key without the $Resources: prefix and shows the resolved
            // text.
            Assert.Equal("Theme", Utilities.GetErrorControl(new Exception(), "Shell_Theme_UserInfo_Field_Title", "default").InnerText);
        }

        [Fact]
        public void AUsersOwnKeyWinsOverTheWorkspaceKey()
        {
            // Registers a BingMapsAppId field on the user information list, with its title taken
            // from the resource key.
            Utilities.AddUserProfileProperty(site.RootWeb, "BingMapsAppId", "$Resources:Shell_SiteCollectionAdmin_WebPartConfiguration_Maps_Key", "$Resources:Shell_Missing",
                                             Constants.CompanyOnResourceFile, "Maps key");
            Utilities.UpdateProperty(site, Constants.BingMapPropertyKey, "workspace key");

            Assert.Equal("Bing Maps key", site.RootWeb.SiteUserInfoList.Fields.GetField("BingMapsAppId").Title);
            // With no value on the user's item, the lookup falls back to the property stored under
            // the workspace key.
            Assert.Equal("workspace key", Utilities.GetAPIAccessCodeRecursive("BingMapsAppId", Constants.BingMapPropertyKey));

            SPListItem user = site.RootWeb.SiteUserInfoList.GetItemById(site.RootWeb.CurrentUser.ID);
            user["BingMapsAppId"] = "user key";
            // Update writes the value to the list item; until then the lookup still sees the
            // workspace key.
            user.Update();

            // The user's own value now wins.
            Assert.Equal("user key", Utilities.GetAPIAccessCodeRecursive("BingMapsAppId", Constants.BingMapPropertyKey));
        }

        [Fact]
        public void AGroupGetsItsRolesAndTheClaimOnce()
        {
            SPWeb web = site.RootWeb;
            Utilities.CreateCustomRoleDefinition(site, "Test Access", "", SPBasePermissions.AddListItems);
            var roles = new List<SPRoleDefinition> { web.RoleDefinitions.GetByType(SPRoleType.Reader), Utilities.GetRoleDefinitionByNameInWeb(web, "Test Access") };

            Utilities.CreateSharePointGroupAndAssociateClaim(web, "Test Group", "", roles, "http://schemas.dorveren.com/claims/Tenant", "Dorveren", "Claim note");
            // The second identical call must neither create a second group nor add the claim user
            // again.
            Utilities.CreateSharePointGroupAndAssociateClaim(web, "Test Group", "", roles, "http://schemas.dorveren.com/claims/Tenant", "Dorveren", "Claim note");

            // The single member is the claim user, named after the claim value.
            SPUser member = web.SiteGroups["Test Group"].Users.Cast<SPUser>().Single();
            Assert.Equal("Dorveren", member.Name);
            Assert.Equal(1, web.SiteGroups.Cast<SPGroup>().Count(g => g.Name == "Test Group"));
            web.CurrentUser = member;
            // Reader grants viewing and the custom role adds AddListItems; neither grants
            // deletion.
            Assert.True(web.DoesUserHavePermissions(SPBasePermissions.ViewListItems | SPBasePermissions.AddListItems));
            Assert.False(web.DoesUserHavePermissions(SPBasePermissions.DeleteListItems));
            Assert.Null(Utilities.GetRoleDefinitionByNameInWeb(web, "No Such Role"));
        }

        [Fact]
        public void UrlsOfTheSiteCarryTheLogicalIdAndTheCompanionParameters()
        {
            SPWeb subWeb = Utilities.CreateNewWorkspaceSite(site, "Apps", "apps", "", "STS", true);
            // The language parameter below is taken from this UI culture.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("nl-NL");

            Assert.Equal(site.Url + "/apps", subWeb.Url);
            // The logical id is URL-encoded, so ':' becomes %3A and '/' becomes %2F.
            Assert.Equal(subWeb.Url + "?LogicalId=lid%3A%2F%2Fdorveren.lx.1", Utilities.AppendLogicalIdToUrl(subWeb.Url, "lid://dorveren.lx.1"));
            // Existing parameters stay first, followed by language and theme, and then the extra
            // parameters passed in.
            Assert.Equal("http://erp/home?a=1&dorverenLanguage=nl-NL&dorverenTheme=blue&view=2",
                         Utilities.AppendCompanionParametersToUrl("http://erp/home?a=1", "view=2"));
            var url = new Impl.UrlBuilder(subWeb.Url + "?a=1");
            // An already encoded value is kept as written and not encoded a second time.
            url.QueryString.Add("b", "x%20y");
            Assert.Equal(subWeb.Url + "?a=1&b=x%20y", url.ToString());
        }
    }
}
