using System;
using System.IO;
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
            HttpListener services = WebServices.Host.Program.Start(ServiceHandlerTests.ServicesPrefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "answers", "rules.txt"), requests);
            try
            {
                using (var site = new WebPartHost.HostedSite("CurrencyConverterWebPart"))
                {
                    string html = site.Render("CurrencyConverterWebPart");
                    Assert.Contains("{\"currencyRates\":{\"USD\":\"1.0850\",\"JPY\":\"163.20\",\"GBP\":\"0.8540\",\"CHF\":\"0.9410\",\"EUR\":\"1\"}}", html);
                    Assert.Contains("<option selected=\"selected\" value=\"USD\"", html);
                }
            }
            finally
            {
                services.Close();
            }
            Assert.Contains("GET /stats/eurofxref/eurofxref-daily.xml", requests.ToString());
        }

        [Fact]
        public void UnitOfMeasureRendersItsUnitsAndFactors()
        {
            using (var site = new WebPartHost.HostedSite("UnitOfMeasureWebPart"))
            {
                string html = site.Render("UnitOfMeasureWebPart", "DefaultUnitType=Length");
                Assert.Contains("\"defaultUnitType\":\"Length\"", html);
                Assert.Contains("dorveren.companyon.unitOfMeasure", html);
            }
        }

        [Fact]
        public void CountDownShowsTheEventOfItsList()
        {
            using (var site = new WebPartHost.HostedSite("CountDownWebPart"))
            {
                Assert.Contains("\"NoEventConfigured\":\"$Resources:WebParts_No_Event_Configured\"", site.Render("CountDownWebPart"));

                site.AddListItem("Dorveren CountDown Configuration", "UserId=" + site.CurrentUserId, "EventTitle1=Go-live", "EventDate1=2027-01-15T09:00:00", "ShowEvent1=1");
                string html = site.Render("CountDownWebPart");
                Assert.Contains(">Go-live</span>", html);
                Assert.Contains("value=\"2027-01-15T09:00:00\"", html);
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
                string id = site.Request("FavHandler", "RequestType=Edit", request);

                var favorites = serializer.Deserialize<FavoriteRow[]>(site.Request("FavHandler", "RequestType=GetFavorites", null));
                Assert.Equal(id, Assert.Single(favorites).ID);
                Assert.Equal("Orders", favorites[0].ShortcutName);
                Assert.Equal("http://erp.example/orders", favorites[0].Url);

                Assert.Equal("true", site.Request("FavHandler", "RequestType=Delete", "backendRequest=" + id));
                Assert.Empty(serializer.Deserialize<FavoriteRow[]>(site.Request("FavHandler", "RequestType=GetFavorites", null)));
            }
        }

        public class FavoriteRow
        {
            public string ID { get; set; }
            public string ShortcutName { get; set; }
            public string ShortcutDescription { get; set; }
            public string Url { get; set; }
        }
    }
}
