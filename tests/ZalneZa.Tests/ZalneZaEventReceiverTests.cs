/*
 * Checks that activating the ZalneZa site feature twice adds the BI application's rows to the
 * workspace lists exactly once. The test registers the feature definition in the local farm,
 * creates a fresh workspace and sets the farm property holding the BI URL. It then activates the
 * feature, activates it again with force, and checks each list.
 */
using System;
using System.Linq;
using CompanyOn.Host;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Xunit;
using CoreConstants = Dorveren.CompanyOn.Core.Constants;

namespace ZalneZa.Tests
{
    public class ZalneZaEventReceiverTests
    {
        private static SPListItem[] Rows(SPSite site, string list, string field, string value)
        {
            return site.RootWeb.Lists[list].Items.Cast<SPListItem>().Where(i => (string)i[field] == value).ToArray();
        }

        [Fact]
        public void ActivationAfterCompanyOnAddsTheBiApplicationRowsOnce()
        {
            // Installed in the farm as SharePoint installs the feature: its receiver class, the feature id its Guid.
            Type receiver = typeof(ZalneZaEventReceiver);
            // Type.GUID serves as the feature id, so definition and receiver stay linked.
            Guid featureId = receiver.GUID;
            // Registering only when absent lets the test run repeatedly against the same farm.
            if (SPFarm.Local.FeatureDefinitions[featureId] == null)
            {
                SPFarm.Local.FeatureDefinitions.Add(new SPFeatureDefinition(featureId, "ZalneZa", SPFeatureScope.Site, receiver.Assembly.GetName().Name, receiver.FullName));
            }
            // A random site path gives each run an empty workspace.
            SPSite site = Program.CreateWorkspace("/sites/bi" + Guid.NewGuid().ToString("N"));
            // The deployment row is built from this URL: host bi.example, port 8443 and HTTPS from
            // the https scheme, as asserted below.
            SPFarm.Local.Properties[Constants.BIBIConfigurationFarmProperty] = "https://bi.example:8443/bi";
            try
            {
                site.Features.Add(featureId);
                // Forced reactivation runs the receiver a second time; Single() below proves it
                // replaced rows rather than adding duplicates.
                site.Features.Add(featureId, true);
            }
            finally
            {
                // Removed in finally so the farm setting does not leak into other tests even if
                // activation throws.
                SPFarm.Local.Properties.Remove(Constants.BIBIConfigurationFarmProperty);
            }

            SPListItem application = Rows(site, CoreConstants.ApplicationsListName, "LogicalID_x0020_Prefix", "lid://dorveren.bi").Single();
            Assert.Equal("ZalneZa", application["Context"]);
            // The view and language rows stand under the application's prefix, which the workspace lists accept and
            // which a second activation finds and replaces.
            Assert.Equal(new[] { "Home", "MetadataRequest" },
                Rows(site, CoreConstants.ApplicationViewsListName, "LogicalID_x0020_Prefix", "lid://dorveren.bi").Select(i => (string)i["View_x0020_ID"]));
            Assert.Equal("EN", Rows(site, CoreConstants.ApplicationLanguageFallbackViewName, "LogicalID_x0020_Prefix", "lid://dorveren.bi").Single()["FallbackLanguageCode"]);
            SPListItem deployment = Rows(site, CoreConstants.ApplicationDeploymentListName, "Logical_x0020_ID", Constants.BIBIConfigurationFarmProperty).Single();
            Assert.Equal("bi.example", deployment["Hostname"]);
            Assert.Equal("8443", deployment["Port"]);
            Assert.Equal(true, deployment["Use_x0020_HTTPS"]);
        }
    }
}
