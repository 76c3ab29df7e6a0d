using System;
using System.Linq;
using CompanyOn.Host;
using Dorveren.CompanyOn.Core;
using Microsoft.Practices.SharePoint.Common.ServiceLocation;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorveren.CompanyOn.Tests
{
    public class CompanyOnFeatureTests
    {
        private static readonly Guid FeatureId = new Guid(Constants.CompanyOnFeatureId);

        internal static SPSite NewWorkspace()
        {
            return Program.CreateWorkspace("/sites/w" + Guid.NewGuid().ToString("N"));
        }

        private static string[] Column(SPList list, string field)
        {
            return list.Items.Cast<SPListItem>().Select(i => (string)i[field]).ToArray();
        }

        [Fact]
        public void ActivationProvisionsTheWorkspaceListsRowsAndSettings()
        {
            SPSite site = NewWorkspace();
            SPWeb web = site.RootWeb;

            Assert.Equal(new[] { "lid://dorveren.companyon", "lid://dorveren.helplibrary-external", "lid://dorveren.helplibrary-cloud", "lid://dorveren.workspacebi", "lid://dorveren.workspacecm" },
                         Column(web.Lists[Constants.ApplicationsListName], "LogicalID_x0020_Prefix"));
            var appInit = (SPFieldChoice)web.Lists[Constants.ApplicationsListName].Fields[Constants.Dorveren_Application_List_AppInitMessage_ColName];
            Assert.Equal("Implicit", appInit.DefaultValue);
            SPList fallbacks = web.Lists[Constants.ApplicationLanguageFallbackViewName];
            Assert.Equal(10, fallbacks.ItemCount);
            Assert.Equal("en-US", fallbacks.Items.Cast<SPListItem>().Single(i => (string)i["LocaleIdentifier"] == "*")["FallbackLanguageCode"]);
            Assert.Equal(new[] { "Documentation" }, Column(web.Lists[Constants.ApplicationViewsListName], "View_x0020_ID"));
            SPList entityTypes = web.Lists[Constants.DorverenBusinessContextStandardEntityTypes];
            Assert.Equal(DorverenStandardEntities.DorverenStandardEntityTypeListing.Length, entityTypes.ItemCount);
            Assert.True(entityTypes.Hidden);
            Assert.NotNull(web.Lists.TryGetList(Constants.DorverenBusinessContextEntityTypeMapping));
            SPList graphics = web.Lists[Constants.DorverenGraphicsLibraryName];
            Assert.Equal(new[] { "Icon", "Logo", "WebPart" }, ((SPFieldChoice)graphics.Fields["Graphic Type"]).Choices.Cast<string>());

            Assert.EndsWith("/_catalogs/masterpage/Dorveren.master", web.MasterUrl);
            Assert.Equal(Constants.CompanyOnSolutionPackageId, web.GetProperty("DorverenSiteIdentifier"));
            Assert.Equal("Theme", web.SiteUserInfoList.Fields.GetField("Theme").Title);
            Assert.True(web.IsMultilingual);

            SPGroup group = web.SiteGroups[Constants.DorverenCompanyOnSharePointGroupName];
            Assert.Equal(Constants.DorverenCompanyOnClaimNote, group.Users.Cast<SPUser>().Single().Notes);
            Assert.NotNull(Utilities.GetRoleDefinitionByNameInWeb(web, Constants.DorverenCustomUserRoleName));
            Assert.True(Utilities.CheckInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_Maps_Enabled));
            Assert.Equal("false", Utilities.GetProperty(site, Constants.Dorveren_Workspace_RemoveSignInAsDifferentUser_MenuItem));
            Assert.Equal(Constants.DefaultCompanyOnIconURL, Utilities.GetProperty(site.WebApplication, Constants.CompanyOnIconURL));
            Assert.IsType<CompanyOnWebPartManager>(SharePointServiceLocator.GetCurrent(site).GetInstance<IEnterpriseComponent>("webpartmanager"));
        }

        [Fact]
        public void DeactivationResetsTheBrandingAndReactivationKeepsOneRowPerEntry()
        {
            SPSite site = NewWorkspace();

            site.Features.Remove(FeatureId);

            Assert.Equal("/sites/" + site.Url.Split('/').Last() + "/_catalogs/masterpage/v4.master", site.RootWeb.MasterUrl);
            Assert.Null(site.RootWeb.GetProperty("DorverenSiteIdentifier"));
            Assert.Throws<CommonServiceLocator.ActivationException>(() => SharePointServiceLocator.GetCurrent(site).GetInstance<IEnterpriseComponent>("webpartmanager"));

            site.Features.Add(FeatureId);

            Assert.Equal(5, site.RootWeb.Lists[Constants.ApplicationsListName].ItemCount);
            Assert.Equal(10, site.RootWeb.Lists[Constants.ApplicationLanguageFallbackViewName].ItemCount);
            Assert.Equal(DorverenStandardEntities.DorverenStandardEntityTypeListing.Length, site.RootWeb.Lists[Constants.DorverenBusinessContextStandardEntityTypes].ItemCount);
        }

        [Fact]
        public void ReactivationReplacesTheWorkspaceDeploymentRow()
        {
            SPSite site = NewWorkspace();

            site.Features.Remove(FeatureId);
            site.Features.Add(FeatureId);

            SPListItem deployment = site.RootWeb.Lists[Constants.ApplicationDeploymentListName].Items.Cast<SPListItem>().Single(i => (string)i["Logical_x0020_ID"] == "lid://dorveren.companyon.1");
            Assert.Equal("{" + site.RootWeb.ID + "}", deployment["DorverenSiteLookup"]);
        }
    }
}
