/*
 * Integration tests for the per-product site-collection features, with parallel runs turned off
 * for the assembly because the tests change farm-wide state such as farm properties and feature
 * definitions. Each test installs a product feature through the host program, creates a new
 * workspace site collection, then activates, reactivates or removes the feature. It then checks
 * the product sub-site and its web feature, the rows keyed by logical-ID prefix in the four
 * workspace lists, navigation, logo, claim-bound groups and web parts. Enterprise features are
 * registered by hand from their receiver types. One test reads the newest part of the ULS log.
 */
using System;
using System.IO;
using System.Linq;
using CompanyOn.Host;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.Utilities;
using Xunit;
using CoreConstants = Dorveren.CompanyOn.Core.Constants;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorveren.CompanyOn.Features.Tests
{
    /// <summary>The product features as SharePoint runs them: installed in the farm and activated on a site collection.</summary>
    public class ProductFeatureTests
    {
        /// <summary>
        /// The four workspace lists whose item counts are compared before and after activation.
        /// </summary>
        private static readonly string[] WorkspaceLists =
        {
            CoreConstants.ApplicationsListName, CoreConstants.ApplicationViewsListName,
            CoreConstants.ApplicationLanguageFallbackViewName, CoreConstants.ApplicationDeploymentListName
        };

        /// <summary>A site collection where CompanyOn is activated and the product's feature is installed.</summary>
        private static SPSite Workspace(string product, out Guid featureId)
        {
            // Installs the feature definition and hands back its id without activating it, so each
            // test decides when to activate; the site collection gets a random path of its own.
            featureId = Program.InstallProductFeature(product);
            return Program.CreateWorkspace("/sites/w" + Guid.NewGuid().ToString("N"));
        }

        private static SPListItem[] Rows(SPSite site, string list, string field, string value)
        {
            // Matches rows by exact string equality on one field; a field value that is not a
            // string would make the cast throw.
            return site.RootWeb.Lists[list].Items.Cast<SPListItem>().Where(i => (string)i[field] == value).ToArray();
        }

        private static SPWeb SubSite(SPSite site, string name)
        {
            // Single throws when no sub-site, or more than one, has that name, so each lookup also
            // checks that exactly one exists.
            return site.RootWeb.Webs.Single(w => w.Name == name);
        }

        [Fact]
        public void ActivationCreatesTheSubSiteAndOneSetOfRowsWithWorkspaceBI()
        {
            SPSite site = Workspace("IACM", out Guid featureId);
            // Activation reads this farm property, keyed by the BI logical ID, and splits the URL
            // into hostname bi.example, port 8443 and HTTPS true, as asserted below.
            SPFarm.Local.Properties["lid://dorveren.workspacebi.iacm"] = "https://bi.example:8443/bi";
            try
            {
                site.Features.Add(featureId);
                // The second Add passes force=true, so the feature is activated again over the
                // first activation.
                site.Features.Add(featureId, true);
            }
            finally
            {
                // Removed in finally because farm properties outlive the test and would otherwise
                // reach later tests.
                SPFarm.Local.Properties.Remove("lid://dorveren.workspacebi.iacm");
            }

            Assert.NotNull(SubSite(site, "IACM").Features[Dorveren.IACM.Constants.IACMWebFeatureId]);
            // Reactivation must not create a second IACM sub-site.
            Assert.Single(site.RootWeb.Webs.Where(w => w.Name == "IACM"));
            Assert.Single(Rows(site, CoreConstants.ApplicationsListName, "LogicalID_x0020_Prefix", "lid://dorveren.iacm"));
            Assert.Equal("Home", Rows(site, CoreConstants.ApplicationViewsListName, "LogicalID_x0020_Prefix", "lid://dorveren.iacm").Single()["View_x0020_ID"]);
            Assert.Equal("*", Rows(site, CoreConstants.ApplicationLanguageFallbackViewName, "LogicalID_x0020_Prefix", "lid://dorveren.iacm").Single()["LocaleIdentifier"]);
            SPListItem bi = Rows(site, CoreConstants.ApplicationDeploymentListName, "Logical_x0020_ID", "lid://dorveren.workspacebi.iacm").Single();
            Assert.Equal("Dorveren Workspace BI - IACM", bi["Title"]);
            Assert.Equal("bi.example", bi["Hostname"]);
            Assert.Equal("8443", bi["Port"]);
            Assert.Equal(true, bi["Use_x0020_HTTPS"]);
        }

        /// <summary>
        /// Each receiver has its own copy of the delete-then-add code: activating it again must find and replace
        /// every row it wrote, leaving the workspace lists as the first activation left them.
        /// </summary>
        [Theory]
        [InlineData("XM"), InlineData("Masterpiece"), InlineData("HMS"), InlineData("LX"), InlineData("IACM"), InlineData("Reporting"),
         InlineData("CPM"), InlineData("PublicSector"), InlineData("DistributionAplus"), InlineData("Adage"), InlineData("CBS"),
         InlineData("CertificationManager"), InlineData("CRMIA"), InlineData("EAM"), InlineData("Alravia"), InlineData("RalvoTor"),
         InlineData("LN"), InlineData("PLMProcess"), InlineData("SCE"), InlineData("SmartStream"), InlineData("SmartStreamAssets"),
         InlineData("SnOP"), InlineData("SSPR"), InlineData("SunSystems"), InlineData("System21"), InlineData("SyteLine"), InlineData("XA")]
        public void ActivatingTwiceLeavesOneSetOfRows(string product)
        {
            SPSite site = Workspace(product, out Guid featureId);
            // Baseline counts left by workspace provisioning, before the product adds anything.
            int[] provisioned = WorkspaceLists.Select(l => site.RootWeb.Lists[l].ItemCount).ToArray();

            site.Features.Add(featureId);
            int[] once = WorkspaceLists.Select(l => site.RootWeb.Lists[l].ItemCount).ToArray();
            site.Features.Add(featureId, true);

            // Only the applications and views lists are required to grow; the other two may stay
            // unchanged for some products.
            Assert.True(once[0] > provisioned[0] && once[1] > provisioned[1], product + " added no application or view row");
            // After the forced second activation every list must hold exactly the counts of the
            // first, so each row was replaced rather than duplicated.
            Assert.Equal(once, WorkspaceLists.Select(l => site.RootWeb.Lists[l].ItemCount).ToArray());
            // Exactly one sub-site must exist, the one the product created, even after two
            // activations.
            Assert.Single(site.RootWeb.Webs);
        }

        [Theory]
        [InlineData("false", "{Hostname}:{Port}/{Context}/login.jsp?tenant={TenantId}")]
        [InlineData("true", "{Hostname}:{Port}/{Context}/samlPasswordLogin?tenant={TenantId}")]
        public void ExpenseManagementHomeViewFollowsTheDorveren24Property(string dorveren24, string homeUrl)
        {
            SPSite site = Workspace("XM", out Guid featureId);
            // Set before activation, which reads this root-web property to choose the XM home
            // view's URL template, as each pair of inline values shows.
            site.RootWeb.AllProperties["Dorveren24"] = dorveren24;

            site.Features.Add(featureId);

            Assert.Equal(homeUrl, Rows(site, CoreConstants.ApplicationViewsListName, "LogicalID_x0020_Prefix", "lid://dorveren.xm").Single()["URL_x0020_Template"]);
        }

        [Fact]
        public void DeactivationKeepsTheRowsAndResetsTheSubSite()
        {
            SPSite site = Workspace("Adage", out Guid featureId);
            site.Features.Add(featureId);
            int applications = site.RootWeb.Lists[CoreConstants.ApplicationsListName].ItemCount;

            // Removal must reset the sub-site, turning its web feature off, clearing its logo and
            // dropping its navigation node, while leaving the workspace rows as they were.
            site.Features.Remove(featureId);

            SPWeb subSite = SubSite(site, Dorveren.Adage.Constants.AdageSiteURL);
            Assert.Null(subSite.Features[Dorveren.Adage.Constants.AdageWebFeatureId]);
            Assert.Equal(string.Empty, subSite.SiteLogoUrl);
            Assert.DoesNotContain(site.RootWeb.Navigation.TopNavigationBar.Cast<SPNavigationNode>(), n => n.Url == subSite.ServerRelativeUrl);
            Assert.Equal(applications, site.RootWeb.Lists[CoreConstants.ApplicationsListName].ItemCount);
        }

        [Fact]
        public void TheWebFeatureSetsTheIconAndCreatesTheClaimBoundGroup()
        {
            SPSite site = Workspace("Adage", out Guid featureId);

            site.Features.Add(featureId);

            SPWeb subSite = SubSite(site, Dorveren.Adage.Constants.AdageSiteURL);
            Assert.EndsWith("/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_placeholder_red.png", subSite.SiteLogoUrl);
            Assert.Contains(site.RootWeb.Navigation.TopNavigationBar.Cast<SPNavigationNode>(), n => n.Url == subSite.ServerRelativeUrl);
            SPGroup group = subSite.SiteGroups[Dorveren.Adage.Constants.AdageSharePointGroupName];
            Assert.Equal(Dorveren.Adage.Constants.AdageClaimNote, group.Users.Cast<SPUser>().Single().Notes);
            // This product's sub-site home page ends up with no web parts.
            Assert.Equal(0, subSite.GetLimitedWebPartManager(subSite.RootFolder.WelcomePage, System.Web.UI.WebControls.WebParts.PersonalizationScope.Shared).WebParts.Count);
        }

        [Fact]
        public void TheWebFeaturePlacesItsWebPartsInTheTwoZonesAndCreatesTheClaimBoundGroup()
        {
            SPSite site = Workspace("XM", out Guid featureId);

            site.Features.Add(featureId);

            SPWeb subSite = SubSite(site, Dorveren.XM.Constants.XMSiteURL);
            var manager = subSite.GetLimitedWebPartManager(subSite.RootFolder.WelcomePage, System.Web.UI.WebControls.WebParts.PersonalizationScope.Shared);
            // Each part goes in at index 0 of the page, ahead of the ones placed before it.
            Func<string, string[]> zone = id => manager.WebParts.Cast<System.Web.UI.WebControls.WebParts.WebPart>().Where(w => manager.GetZoneID(w) == id).Select(w => w.GetType().Name).ToArray();
            // zone returns the type names of the parts in one zone, in the manager's order; the
            // zone ids are compared exactly as the page defines them.
            Assert.Equal(new[] { "ApplicationContainerWebPart" }, zone("g_F5B169EFAF694E6B9803C894B5EE7E3D"));
            Assert.Equal(new[] { "CurrencyConverterWebPart", "LanguageTranslator", "FavoritesWebPart", "MapWebPart" }, zone("g_FAC7E4E2BD5C4C86B07AC3397D452BA5"));
            SPGroup group = subSite.SiteGroups[Dorveren.XM.Constants.XMSharePointGroupName];
            Assert.Equal(Dorveren.XM.Constants.XMClaimNote, group.Users.Cast<SPUser>().Single().Notes);
        }

        [Fact]
        public void EnterpriseActivationRegistersTheCollaborationComponents()
        {
            Type receiver = typeof(DraleDexEnterprise.DraleDexEnterpriseEventReceiver);
            // The host program does not install the enterprise feature, so its definition is added
            // to the farm directly from the receiver type's GUID, assembly name and full name.
            SPFarm.Local.FeatureDefinitions.Add(new SPFeatureDefinition(receiver.GUID, "DraleDexEnterprise", SPFeatureScope.Site, receiver.Assembly.GetName().Name, receiver.FullName));
            SPSite site = Program.CreateWorkspace("/sites/w" + Guid.NewGuid().ToString("N"));

            site.Features.Add(receiver.GUID);

            // Activation registers components in the service locator for this site; each is
            // fetched by its key and checked by type name.
            var locator = Microsoft.Practices.SharePoint.Common.ServiceLocation.SharePointServiceLocator.GetCurrent(site);
            Assert.Equal("CollaborationShareComponent", locator.GetInstance<Dorveren.CompanyOn.Core.IEnterpriseComponent>("share").GetType().Name);
            Assert.Equal("CollaborationMessageComponent", locator.GetInstance<Dorveren.CompanyOn.Core.IEnterpriseComponent>("message").GetType().Name);
        }

        [Fact]
        public void EnterpriseWebFeatureOnASubSiteCreatesTheClaimBoundGroup()
        {
            Type receiver = typeof(DraleDexEnterprise.DraleDexEnterpriseWebFeautreReceiver);
            // Same manual registration, but web-scoped so that it can be activated on a sub-site.
            SPFarm.Local.FeatureDefinitions.Add(new SPFeatureDefinition(receiver.GUID, "DraleDexEnterpriseWeb", SPFeatureScope.Web, receiver.Assembly.GetName().Name, receiver.FullName));
            SPSite site = Program.CreateWorkspace("/sites/w" + Guid.NewGuid().ToString("N"));
            SPWeb subSite = site.RootWeb.Webs.Add("Enterprise", "Enterprise", "", site.RootWeb.Language, "STS#0", false, false);

            subSite.Features.Add(receiver.GUID);

            // The group is read from the root web because site groups belong to the whole site
            // collection, not to the sub-site where the feature ran.
            SPGroup group = site.RootWeb.SiteGroups[DraleDexEnterprise.Constants.SocialEnterpriseSharePointGroupName];
            Assert.Equal(DraleDexEnterprise.Constants.SocialEnterpriseClaimNote, group.Users.Cast<SPUser>().Single().Notes);
        }

        [Fact]
        public void ActivationOnASiteWithoutCompanyOnLogsTheMissingLists()
        {
            Guid featureId = Program.InstallProductFeature("IACM");
            SPSite workspace = Program.CreateWorkspace("/sites/w" + Guid.NewGuid().ToString("N"));
            // The plain site collection lives in the same web application as a workspace but never
            // gets the workspace feature, so it has none of the workspace lists.
            SPSite site = workspace.WebApplication.Sites.Add("/sites/plain" + Guid.NewGuid().ToString("N"), @"WORKSPACE\administrator", "administrator@workspace.example");
            string log = SPUtility.GetGenericSetupPath(Path.Combine("LOGS", "ULS.log"));
            // Records the log's current length, or zero when it does not exist yet, so that only
            // text written by this activation is read back.
            long logged = File.Exists(log) ? new FileInfo(log).Length : 0;

            // Activation still completes: the sub-site is created, and the missing list is only
            // logged.
            site.Features.Add(featureId);

            Assert.Null(site.RootWeb.Lists.TryGetList(CoreConstants.ApplicationsListName));
            Assert.Single(site.RootWeb.Webs.Where(w => w.Name == "IACM"));
            string written;
            // FileShare.ReadWrite lets the log be opened while the logging service still holds it
            // open for writing.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                reader.BaseStream.Seek(logged, SeekOrigin.Begin);
                written = reader.ReadToEnd();
            }
            Assert.Contains("Exception while updating the List - " + CoreConstants.ApplicationsListName + " while setting up Dorveren IACM Application.", written);
        }
    }
}
