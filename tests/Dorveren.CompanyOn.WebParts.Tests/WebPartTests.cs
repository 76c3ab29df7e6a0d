/*
 * Renders each web part that does real work on a page of the example host and checks fragments of
 * its markup or page data. Parts that need an outside service get the local replacement on
 * ServiceHandlerTests.ServicesPrefix, started and closed around each test; this relies on the
 * assembly-wide ban on parallel runs. The favorites tests write through FavHandler and read the
 * results back, both through the handler and through the Favorites part.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;
using CompanyOn.Host;
using Xunit;

namespace Dorveren.CompanyOn.WebParts.Tests
{
    /// <summary>The web parts with real work, each placed on a page of the example host and rendered.</summary>
    public class WebPartTests
    {
        [Fact]
        public void CurrencyConverterRendersTheRatesItIsServed()
        {
            var requests = new StringWriter();
            // The listener is closed in finally so the fixed port is free for the next test even
            // when an assertion fails.
            HttpListener services = WebServices.Host.Program.Start(ServiceHandlerTests.ServicesPrefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "answers", "rules.txt"), requests);
            try
            {
                using (var site = new WebPartHost.HostedSite("CurrencyConverterWebPart"))
                {
                    string html = site.Render("CurrencyConverterWebPart");
                    // The served rates are passed to the page unchanged as strings, with EUR added
                    // at "1" as the base.
                    Assert.Contains("{\"currencyRates\":{\"USD\":\"1.0850\",\"JPY\":\"163.20\",\"GBP\":\"0.8540\",\"CHF\":\"0.9410\",\"EUR\":\"1\"}}", html);
                    Assert.Contains("<option selected=\"selected\" value=\"USD\"", html);
                }
            }
            finally
            {
                services.Close();
            }
            // The request log shows the part fetched the daily rates file.
            Assert.Contains("GET /stats/eurofxref/eurofxref-daily.xml", requests.ToString());
        }

        [Fact]
        public void UnitOfMeasureRendersItsUnitsAndFactors()
        {
            using (var site = new WebPartHost.HostedSite("UnitOfMeasureWebPart"))
            {
                // "DefaultUnitType=Length" sets the part's property, and the page data and the
                // preselected unit type follow it.
                string html = site.Render("UnitOfMeasureWebPart", "DefaultUnitType=Length");
                Assert.Contains("\"defaultUnitType\":\"Length\"", html);
                Assert.Contains("dorveren.companyon.unitOfMeasure", html);
                Assert.Contains("\"LengthOptions\":\"Millimeter,Centimeter,Meter,Kilometer,Inch,Foot,Yard,Mile,Nautical mile\"", html);
                Assert.Contains("UnitTypes={\"Unit_Types\":\"Length,Volume,Weight,Area,Temperature,Speed\",\"Length\":\"Length\"", html);
                // Makes sure no option list still holds an unresolved "$Resources:" token.
                Assert.DoesNotContain("Options\":\"$Resources:", html);
            }
        }

        [Fact]
        public void CountDownShowsTheEventOfItsList()
        {
            using (var site = new WebPartHost.HostedSite("CountDownWebPart"))
            {
                // With no list item yet, the no-event message carries its resource key.
                Assert.Contains("\"NoEventConfigured\":\"$Resources:WebParts_No_Event_Configured\"", site.Render("CountDownWebPart"));

                // The row belongs to the signed-in user through UserId and fills only the first of
                // the event slots; ShowEvent1 turns it on.
                site.AddListItem("Dorveren CountDown Configuration", "UserId=" + site.CurrentUserId, "EventTitle1=Go-live", "EventDate1=2027-01-15T09:00:00", "ShowEvent1=1");
                string html = site.Render("CountDownWebPart");
                Assert.Contains(">Go-live</span>", html);
                Assert.Contains("value=\"2027-01-15T09:00:00\"", html);
                // Once an event is shown, the no-event message is empty.
                Assert.Contains("\"NoEventConfigured\":\"\"", html);
            }
        }

        [Fact]
        public void ContextViewerSubscribesToThePublishedMessageType()
        {
            using (var site = new WebPartHost.HostedSite("ContextViewerWebPart"))
            {
                string html = site.Render("ContextViewerWebPart", "ContextViewerPublisher=Customer");
                Assert.Contains("class=\"dorveren-contextviewer\"", html);
                // The part registers under the published message type, with "ctl00" as its client
                // id on the host page.
                Assert.Contains("dorveren.companyon.registerWebPart({\"messageTypeToRegister\":\"Customer\",\"webPartId\":\"ctl00\"", html);
            }
        }

        [Fact]
        public void FavHandlerAddsListsAndDeletesAFavorite()
        {
            var serializer = new JavaScriptSerializer();
            using (var site = new WebPartHost.HostedSite("FavHandler"))
            {
                string request = "backendRequest=" + Uri.EscapeDataString("{\"ShortcutName\":\"Orders\",\"ShortcutDescription\":\"Open orders\",\"Url\":\"http://erp.example/orders\"}");
                // The third argument is the request body. An Edit carrying a favorite as JSON adds
                // it and answers the new item's id.
                string id = site.Request("FavHandler", "RequestType=Edit", request);

                // GetFavorites answers a JSON array; Assert.Single checks exactly one row exists
                // and returns it so its ID can be compared.
                var favorites = serializer.Deserialize<FavoriteRow[]>(site.Request("FavHandler", "RequestType=GetFavorites", null));
                Assert.Equal(id, Assert.Single(favorites).ID);
                Assert.Equal("Orders", favorites[0].ShortcutName);
                Assert.Equal("http://erp.example/orders", favorites[0].Url);

                // Delete takes the bare id as its backendRequest and answers "true".
                Assert.Equal("true", site.Request("FavHandler", "RequestType=Delete", "backendRequest=" + id));
                Assert.Empty(serializer.Deserialize<FavoriteRow[]>(site.Request("FavHandler", "RequestType=GetFavorites", null)));
            }
        }

        [Fact]
        public void FavoritesListsWhatFavHandlerAdded()
        {
            using (var site = new WebPartHost.HostedSite("FavoritesWebPart"))
            {
                site.Request("FavHandler", "RequestType=Edit", "backendRequest=" + Uri.EscapeDataString("{\"ShortcutName\":\"Orders\",\"ShortcutDescription\":\"Open orders\",\"Url\":\"http://erp.example/orders\"}"));
                // The part lists what the handler stored as a link, with the description as its
                // title.
                Assert.Contains("<a href='http://erp.example/orders' title='Open orders'>Orders</a>", site.Render("FavoritesWebPart"));
            }
        }

        /// <summary>The parts that load their user control's markup, run as the host's command line runs them ("+key=value" sets the site's property bag),
        /// with the outside services answered.</summary>
        [Theory]
        [InlineData("<li id=\"ctl00_ctl00_uploadListItem\">Upload</li>", "ContentAssistantWebPart", "ContentManagementProfile=Default", "NumberOfSearchResultsReturned=5")]
        [InlineData("\"NumberOfSearchResults\":\"7\"", "ContentAssistantWebPart", "ContentManagementProfile=Default", "+Dorveren_WebParts_ContentAssistant_DefaultConfiguredResults=7")]
        [InlineData("\"NoBannerConfigured\":\"\"}, dorveren.companyon.Banner.Banner", "BannerWebPart", "Industry=Retail", "BannerSet=Spring")]
        [InlineData("\"IFrameHeight\":\"200\"", "InContextURLViewerWebPart", "Height=200px")]
        [InlineData("\"renderWebPart\":\"true\"", "PackageTrackerWebPart", "+Dorveren_WebParts_PackageTracker_UPSUserId=shipper", "+Dorveren_WebParts_PackageTracker_UPSPassword=secret", "+Dorveren_WebParts_PackageTracker_UPSAccessLicenseNumber=LICENSE1")]
        [InlineData("<span id=\"ctl00_ctl00_hyTabTweet\"></span>", "TwitterWebPart")]
        [InlineData("\"renderWebPart\":\"true\"", "WolframWebPart", "+Dorveren_WebPart_WolframAlpha_AppId=LOCAL-APP")]
        [InlineData("\"myPreferredLocation\":\"Amsterdam\",\"searchResults\":\"5\"", "YelpWebPart", "MyPreferredLocation=Amsterdam", "SearchResults=5")]
        [InlineData("\"myPreferredLocation\":\"Amsterdam\",\"searchResults\":\"5\"", "YelpWebPart", "MyPreferredLocation=Amsterdam", "SearchResults=5", "+Dorveren_WebParts_Yelp_DefaultConfiguredResults=0")]
        [InlineData("<div id=\"ctl00_ctl00_GadgetToAdd\"><script src=http://gadgets.example/g.js?w=300></script></div>", "GadgetWebPart", "GadgetScript=<script src=&quot;http://gadgets.example/g.js?title=Weather&amp;w=300&quot;></script>")]
        [InlineData("\"myLocation\":\"Amsterdam\"", "MapWebPart", "MyLocation=Amsterdam")]
        [InlineData("ctl00_ctl00_embeddedBI.init(", "EmbeddedBIWebPart")]
        [InlineData("\"languageCodes\":[\"en\",\"fr\"]", "LanguageTranslator", "+Dorveren_WebParts_BingTranslator_ClientId=client", "+Dorveren_WebParts_BingTranslator_ClientSecret=secret")]
        public void UserControlPartRendersItsMarkup(string expected, string webPart, params string[] properties)
        {
            // Started for every row, since some of the parts fetch from the services while
            // rendering.
            HttpListener services = WebServices.Host.Program.Start(ServiceHandlerTests.ServicesPrefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "answers", "rules.txt"), new StringWriter());
            try
            {
                Assert.Contains(expected, WebPartHost.Execute(new[] { "webpart", webPart }.Concat(properties).ToArray()));
            }
            finally
            {
                services.Close();
            }
        }

        /// <summary>
        /// The shape of one GetFavorites row; JavaScriptSerializer fills these settable properties
        /// by name.
        /// </summary>
        public class FavoriteRow
        {
            public string ID { get; set; }
            public string ShortcutName { get; set; }
            public string ShortcutDescription { get; set; }
            public string Url { get; set; }
        }
    }
}
