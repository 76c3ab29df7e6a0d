/*
 * Activates the site features of several web parts on new site collections, as deploying the parts
 * does, and checks what they leave behind. This covers the farm's infrastructure switches, the
 * empty credential and app id keys on the web application and the farm, the user-info fields, and
 * the CountDown configuration list. Farm properties outlive each test, so the banner test removes
 * its switch first, before activation.
 */
using System;
using System.Linq;
using CompanyOn.Host;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Xunit;

namespace Dorveren.CompanyOn.WebParts.Tests
{
    /// <summary>Each web part's site feature, activated as deploying the part does, adds its keys and lists.</summary>
    public class FeatureReceiverTests
    {
        [Fact]
        public void WebPartFeaturesAddTheirSwitchesKeysAndLists()
        {
            // A Guid in "N" form is 32 hex digits with no hyphens, so every run gets a fresh site
            // collection path.
            SPSite site = Program.CreateWorkspace("/sites/w" + Guid.NewGuid().ToString("N"));
            foreach (string part in new[] { "ClaimsViewerWebPart", "GadgetWebPart", "ContextViewerWebPart", "CountDownWebPart", "PackageTrackerWebPart", "UnitOfMeasureWebPart", "WolframWebPart", "YelpWebPart" })
            {
                // Features are activated from the assembly each part type is found in.
                WebPartHost.ActivatePartFeatures(WebPartHost.FindType(part).Assembly, site);
            }

            // The switch names don't always follow the type names, e.g. GadgetWebPart sets the
            // GadgetContainer switch and CountDownWebPart the Countdown one.
            foreach (string part in new[] { "ClaimsViewer", "GadgetContainer", "ContextViewer", "Countdown", "PackageTracker", "UnitOfMeasure", "Wolfram", "Yelp" })
            {
                Assert.True(Utilities.CheckInfrastructureProperty("Dorveren_Infrastructure_WebPart_" + part + "_Enabled"), part);
            }
            Assert.True(Utilities.CheckInfrastructureProperty("Dorveren_Infrastructure_Internet_Connectivity_Enabled"));

            // PackageTracker: the UPS credentials as empty keys of the web application and as user settings.
            foreach (string key in new[] { "UPSUserId", "UPSPassword", "UPSAccessLicenseNumber" })
            {
                Assert.Equal(string.Empty, site.WebApplication.Properties["Dorveren_WebParts_PackageTracker_" + key]);
            }
            SPList userInfo = site.RootWeb.SiteUserInfoList;
            Assert.True(new[] { "PackageTracker_UPSUserId", "PackageTracker_UPSPassword", "PackageTracker_UPSAccessCode" }.All(userInfo.Fields.ContainsField));

            // Wolfram: the app id key of the farm; CountDown: its configuration list with three event slots per user.
            Assert.Equal(string.Empty, SPFarm.Local.Properties["Dorveren_WebPart_WolframAlpha_AppId"]);
            SPList countDown = site.RootWeb.Lists["Dorveren CountDown Configuration"];
            Assert.True(new[] { "EventTitle3", "EventDate3", "ShowEvent3", "UserId" }.All(countDown.Fields.ContainsField));
            Assert.Equal("Default View", countDown.DefaultView.Title);
        }

        [Fact]
        public void BannerFeatureOnASiteThatHasItsListStillAddsItsSwitch()
        {
            SPSite site = Program.CreateWorkspace("/sites/w" + Guid.NewGuid().ToString("N"));
            // The banner's configuration list already exists before activation, so this checks
            // that an existing list doesn't stop the feature from setting its switch.
            site.RootWeb.Lists.Add("Dorveren Banner Configuration", "Dorveren Banner Configuration", SPListTemplateType.CustomGrid);
            // The switch is removed from the shared farm bag so the assertion below can only pass
            // if this activation writes it again.
            SPFarm.Local.Properties.Remove("Dorveren_Infrastructure_WebPart_Banner_Enabled");

            WebPartHost.ActivatePartFeatures(WebPartHost.FindType("BannerWebPart").Assembly, site);

            Assert.True(Utilities.CheckInfrastructureProperty("Dorveren_Infrastructure_WebPart_Banner_Enabled"));
        }
    }
}
