/*
 * Runs the handlers that call outside services against a local replacement started on an
 * HttpListener. The replacement answers from the rules file, and each request it serves is written
 * to a log that the tests search. xUnit builds a new instance of the class for every test, so the
 * constructor starts a listener and Dispose closes it around each one. The listeners sit on fixed
 * ports, so tests across the assembly must not run at the same time.
 */
using System;
using System.IO;
using System.Net;
using CompanyOn.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorveren.CompanyOn.WebParts.Tests
{
    /// <summary>
    /// The handlers that call an outside service, tried from the example host with the local replacement of
    /// the services answering on the address of webservices.properties.
    /// </summary>
    public class ServiceHandlerTests : IDisposable
    {
        /// <summary>
        /// Shared with WebPartTests, which start their own listener on this prefix.
        /// </summary>
        internal const string ServicesPrefix = "http://localhost:8090/";

        private readonly HttpListener services;
        /// <summary>
        /// Collects the lines the local services write for each request served, so tests can check
        /// what a handler actually sent.
        /// </summary>
        private readonly StringWriter requests = new StringWriter();

        public ServiceHandlerTests()
        {
            // The rules file is found in the answers folder next to the test binaries.
            services = WebServices.Host.Program.Start(ServicesPrefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "answers", "rules.txt"), requests);
        }

        public void Dispose()
        {
            services.Close();
        }

        [Fact]
        public void WolframHandlerReturnsTheServiceResultPodsAsJson()
        {
            // "2%2B2" is "2+2" with its plus sign encoded, so it reaches the handler as a literal
            // plus rather than a space.
            const string query = "WolframInput=Wolfram&WolframSearchText=2%2B2&Width=320&cultureInfo=en-US";
            // The extra "key=value" argument gives this site the Wolfram app id the handler sends
            // along.
            using (var site = new WebPartHost.HostedSite("WolframHandler", "Dorveren_WebPart_WolframAlpha_AppId=LOCAL-APP"))
            {
                string answer = site.Request("WolframHandler", query, null);
                Assert.Contains("\"Success\":\"true\"", answer);
                Assert.Contains("Result:", answer);
                // The pod markup arrives escaped inside the JSON answer; Regex.Unescape turns the
                // escape sequences back so the plaintext element can be matched as written.
                Assert.Contains("<plaintext>4</plaintext>", System.Text.RegularExpressions.Regex.Unescape(answer));
            }
            // The request log shows the search text forwarded still encoded, together with the app
            // id, and that wolfram-query.xml was the file that answered it.
            Assert.Contains("input=2%2B2&appid=LOCAL-APP -> wolfram-query.xml", requests.ToString());

            // Without an app id the service's own error message comes back in the result.
            using (var site = new WebPartHost.HostedSite("WolframHandler"))
            {
                Assert.Contains("Appid missing", site.Request("WolframHandler", query, null));
            }
        }

        [Fact]
        public void PackageTrackerHandlerReturnsTheTrackingAnswerOfTheNumberAskedAsJson()
        {
            const string query = "carrier=UPS&op=track&trackingnumber=1Z12345E0205271688&cultureInfo=en-US";
            // All three tracking credentials are set, so the service accepts the request.
            using (var site = new WebPartHost.HostedSite("PackageTrackerHandler", "Dorveren_WebParts_PackageTracker_UPSUserId=shipper",
                                                         "Dorveren_WebParts_PackageTracker_UPSPassword=secret", "Dorveren_WebParts_PackageTracker_UPSAccessLicenseNumber=LICENSE1"))
            {
                string answer = site.Request("PackageTrackerHandler", query, null);
                Assert.Contains("\"PackageResponseStatusCode\":\"1\"", answer);
                Assert.Contains("DELIVERED", answer);

                // A number UPS has no shipment for gets its "no tracking information" failure, passed on as status 0.
                Assert.Contains("\"PackageResponseStatusCode\":\"0\"", site.Request("PackageTrackerHandler", query.Replace("1Z12345E0205271688", "1Z999999999999999"), null));
            }

            // Without the UPS credentials the service answers a failure, which the handler passes on as status 0.
            using (var site = new WebPartHost.HostedSite("PackageTrackerHandler"))
            {
                Assert.Contains("\"PackageResponseStatusCode\":\"0\"", site.Request("PackageTrackerHandler", query, null));
            }
        }

        [Fact]
        public void PackageTrackerHandlerReturnsAnActivityWithAStatusButNoLocation()
        {
            // Builds a one-off answer set in a temp folder: the delivered answer with its location
            // elements removed, served by a second listener.
            string folder = Path.Combine(Path.GetTempPath(), "ups-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string delivered = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "answers", "ups-track.xml"));
            // The lazy ".*?" ends each match at the first closing tag, so each single-line
            // ActivityLocation element is removed on its own rather than everything between the
            // first and last.
            File.WriteAllText(Path.Combine(folder, "ups-track.xml"), System.Text.RegularExpressions.Regex.Replace(delivered, "<ActivityLocation>.*?</ActivityLocation>", string.Empty));
            // A single rule sends the tracking path to the edited answer file.
            File.WriteAllText(Path.Combine(folder, "rules.txt"), "/ups.app/xml/Track * ups-track.xml");
            // Port 8091 is used because the class's own listener already holds 8090 for the length
            // of this test.
            HttpListener ups = WebServices.Host.Program.Start("http://localhost:8091/", Path.Combine(folder, "rules.txt"), new StringWriter());
            try
            {
                // The tracking service URL key points the handler at the second listener instead
                // of the default address.
                using (var site = new WebPartHost.HostedSite("PackageTrackerHandler", "Dorveren_WebParts_PackageTracker_UPSTrackingServiceUrl=http://localhost:8091/ups.app/xml/Track",
                                                             "Dorveren_WebParts_PackageTracker_UPSUserId=shipper", "Dorveren_WebParts_PackageTracker_UPSPassword=secret",
                                                             "Dorveren_WebParts_PackageTracker_UPSAccessLicenseNumber=LICENSE1"))
                {
                    string answer = site.Request("PackageTrackerHandler", "carrier=UPS&op=track&trackingnumber=1Z12345E0205271688&cultureInfo=en-US", null);
                    Assert.Contains("\"PackageResponseStatusCode\":\"1\"", answer);
                    Assert.Contains("DELIVERED", answer);
                }
            }
            finally
            {
                // Runs even when an assertion fails, freeing the port and removing the temp
                // folder.
                ups.Close();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TranslatorHandlerReturnsTheServiceToken()
        {
            using (var site = new WebPartHost.HostedSite("LangTransHandler", "Dorveren_WebParts_BingTranslator_ClientId=workspace",
                                                         "Dorveren_WebParts_BingTranslator_ClientSecret=secret"))
            {
                // With both client keys set, the handler's answer is exactly the token line below.
                Assert.Equal("Bearer local-translator-token", site.Request("LangTransHandler", string.Empty, null));
            }
            // The log shows a POST to the OAuth path, answered from token.json.
            Assert.Contains("POST /v2/OAuth2-13 -> token.json", requests.ToString());

            // Without a client id the token service refuses, and the handler answers an empty token.
            using (var site = new WebPartHost.HostedSite("LangTransHandler"))
            {
                Assert.Equal(string.Empty, site.Request("LangTransHandler", string.Empty, null));
            }
        }
    }
}
