using System;
using System.IO;
using System.Net;
using CompanyOn.Host;
using Xunit;

namespace Dorveren.CompanyOn.WebParts.Tests
{
    /// <summary>Package tracking answered by tracking number.</summary>
    public class TrackingTests
    {
        [Fact]
        public void PackageTrackerAnswersTheShipmentOfTheNumberAskedOrTheNoTrackingError()
        {
            var requests = new StringWriter();
            HttpListener services = WebServices.Host.Program.Start(ServiceHandlerTests.ServicesPrefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "answers", "rules.txt"), requests);
            try
            {
                using (var site = new WebPartHost.HostedSite("PackageTrackerHandler", "Dorveren_WebParts_PackageTracker_UPSUserId=shipper",
                                                             "Dorveren_WebParts_PackageTracker_UPSPassword=secret", "Dorveren_WebParts_PackageTracker_UPSAccessLicenseNumber=LICENSE1"))
                {
                    string known = site.Request("PackageTrackerHandler", "carrier=UPS&op=track&trackingnumber=1Z12345E6605272234&cultureInfo=en-US", null);
                    Assert.Contains("\"PackageResponseStatusCode\":\"1\"", known);
                    Assert.Contains("ARRIVAL SCAN", known);
                    Assert.DoesNotContain("DELIVERED", known);

                    string unknown = site.Request("PackageTrackerHandler", "carrier=UPS&op=track&trackingnumber=1Z999999999999999&cultureInfo=en-US", null);
                    Assert.Contains("\"PackageResponseStatusCode\":\"0\"", unknown);
                }
            }
            finally
            {
                services.Close();
            }
            Assert.Contains("-> ups-no-tracking.xml", requests.ToString());
        }
    }
}
