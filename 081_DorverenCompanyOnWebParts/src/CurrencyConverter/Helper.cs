/*
 * Downloads the daily exchange-rate XML and turns it into a DataTable of symbol, localized name
 * and rate. The feed is the ECB feed unless a property supplies another URL, and a fixed EUR row
 * is always appended. While parsing, the feed's time attribute is read as Central European time,
 * converted to UTC, then shifted into the SharePoint user's or web's time zone and exposed through
 * CurrencyDateTimeStamp. GetDateTimeFormat and GetResourceString supply site-locale date patterns
 * and localized currency names. CurrencyDateTimeStamp is only meaningful after InitCurrencies has
 * run; before that it holds DateTime.MinValue.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.WebControls;
using System.Net;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using Microsoft.SharePoint;
using System.Globalization;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn.WebParts.CurrencyConverter
{
    public class Helper
    {
        private const string CurExUrl = "{0}//www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml";
        /// <summary>
        /// The value is in milliseconds, so 5 seconds. Exceeding it makes GetResponse throw a
        /// WebException.
        /// </summary>
        private const int TimeOut = 5000;
        private DateTime currencyDateTimestamp;

        public DateTime CurrencyDateTimeStamp
        {
            get
            {
                return currencyDateTimestamp;
            }
        }

        /// <summary>
        /// Resource keys are formed from the id; for example, "USD" becomes
        /// $Resources:Dorveren.CompanyOn,WebParts_CurrencyConverter_USD.
        /// </summary>
        public static string GetResourceString(string id)
        {
            string resKey = string.Format("$Resources:Dorveren.CompanyOn,WebParts_CurrencyConverter_{0}", id);
            string valueStr = Utilities.GetLocalizedString(resKey, Constants.CompanyOnResourceFile);
            return valueStr;
        }

        public DateTimeFormatInfo GetDateTimeFormat()
        {
            // LocaleId is the site's regional locale as an LCID, so dates follow the site setting
            // rather than the thread culture.
            var cultureInfo = new CultureInfo((int)SPContext.Current.RegionalSettings.LocaleId);
            return cultureInfo.DateTimeFormat;
        }

        public DataTable InitCurrencies()
        {
            var table = new DataTable();
            DataColumn dcSymbol = new DataColumn("symbol");
            DataColumn dcName = new DataColumn("name");
            DataColumn dcRate = new DataColumn("rate");

            table.Columns.Add(dcSymbol);
            table.Columns.Add(dcName);
            table.Columns.Add(dcRate);
            // Because symbol is the primary key, a symbol appearing twice in the feed makes
            // Rows.Add throw a ConstraintException to the caller. The same happens at the final
            // EUR row if the feed already listed EUR.
            table.PrimaryKey = new DataColumn[] { dcSymbol };

            DataRow row = null;

            // The property points the rates feed at another address (a local replacement of the ECB feed).
            string url = Utilities.GetPropertyRecursive("Dorveren_WebParts_CurrencyConverter_RatesUrl");
            // An empty property value falls back to the ECB address.
            url = url.Length > 0 ? url : string.Format(CurExUrl, GetProtocol());
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(new Uri(url));

            request.Proxy = HttpWebRequest.DefaultWebProxy;
            request.Proxy.Credentials = CredentialCache.DefaultCredentials;
            request.Method = "GET";
            request.Timeout = TimeOut;

            // This call runs after the default proxy and credentials are assigned, so any settings
            // it makes take precedence.
            Utilities.SetWebProxy(request);

            // GetResponse throws a WebException on a timeout, a connection failure or an error
            // status.
            var response = (HttpWebResponse)request.GetResponse();
            // en-US is used only to parse the literal "1.0" for the EUR row, which keeps that
            // parse independent of the server culture.
            var usLanguage = new CultureInfo("en-US");

            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                // With DTDs prohibited, a document type declaration in the response raises an
                // exception instead of being processed.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                XDocument xmlf;
                using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                {
                    xmlf = XDocument.Load(xmlReader);
                }
                // Matches every Cube element by local name, whatever its namespace. The branches
                // below expect an attribute-less wrapper, one Cube with a time attribute, and
                // Cubes carrying currency and rate.
                var datetimenode = from el in xmlf.DescendantNodes()
                                   where el.NodeType == XmlNodeType.Element
                                         && ((XElement)el).Name.LocalName == "Cube"
                                   select el;
                XName xnTime = XName.Get("time");
                XName xnCurrency = XName.Get("currency");
                XName xnRate = XName.Get("rate");

                foreach (XNode n in datetimenode)
                {
                    var element = n as XElement;
                    if (element != null)
                    {
                        if (element.Name.LocalName == "Cube" && element.HasAttributes)
                        {
                            var xavalueDate = element.Attribute(xnTime);
                            // Any attributed Cube without a time attribute is treated as a rate
                            // row. If such a Cube lacks currency or rate, reading Value throws and
                            // the whole fetch fails.
                            if (xavalueDate != null)
                            {
                                // Under Mono on Linux the zone goes by its IANA name.
                                TimeZoneInfo cetZone = TimeZoneInfo.FindSystemTimeZoneById(Type.GetType("Mono.Runtime") != null && Environment.OSVersion.Platform == PlatformID.Unix ? "Europe/Budapest" : "Central Europe Standard Time");
                                // Convert.ToDateTime parses with the current culture. The parsed
                                // value has no time of day, so it is taken as midnight in Central
                                // European time before the conversion to UTC.
                                DateTime dateInUTC = TimeZoneInfo.ConvertTimeToUtc(Convert.ToDateTime(xavalueDate.Value), cetZone);
                                DateTime zoneDateTime = GetDateAndTimeInLocale(dateInUTC);
                                currencyDateTimestamp = zoneDateTime;
                            }
                            else
                            {
                                var currency = element.Attribute(xnCurrency);
                                var rate = element.Attribute(xnRate);
                                row = table.NewRow();
                                string resStringValue = GetResourceString(currency.Value);
                                row.ItemArray = new object[] { currency.Value, GetResourceString(currency.Value), rate.Value };
                                table.Rows.Add(row);
                            }
                        }
                    }
                }
            }

            // Add one extra row as ECB doesn't consider Euro as a different country, hence its value
            // is not a part of the ECB's Web Services results.
            row = table.NewRow();
            // The EUR row is added after the loop, with rate 1.
            row.ItemArray = new object[] { "EUR", GetResourceString("EUR"), Double.Parse("1.0", usLanguage.NumberFormat) };
            table.Rows.Add(row);
            return table;
        }

        private string GetProtocol()
        {
            return "http:";
        }

        /// <summary>
        /// The current user's regional time zone is used when the user has regional settings;
        /// otherwise the web's time zone is used.
        /// </summary>
        private DateTime GetDateAndTimeInLocale(DateTime dateInUTC)
        {
            DateTime locale;
            SPUser spUser = SPContext.Current.Web.CurrentUser;

            if (spUser.RegionalSettings != null)
            {
                locale = spUser.RegionalSettings.TimeZone.UTCToLocalTime(dateInUTC);
            }
            else
            {
                locale = SPContext.Current.Web.RegionalSettings.TimeZone.UTCToLocalTime(dateInUTC);
            }
            return locale;
        }
    }
}
