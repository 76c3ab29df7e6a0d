/*
 * Builds the currency converter's user control and hands its data to the browser. Page_Load
 * registers the client script, the stylesheet and a startup script that registers this control
 * with the client-side converter object. OnPreRender fetches the rate table through
 * Helper.InitCurrencies and sends rates, number format, culture name and localized messages as
 * startup scripts bound to CurrencyExchangeUpdatePanel. The same table fills both currency
 * selects, with the parent web part's default currencies preselected, and localized labels go into
 * hidden fields. If the fetch or the build fails, every child control is replaced by one error
 * control, and a WebException from the rate request gets its own message key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web.Script.Serialization;
using System.Web.UI.HtmlControls;
using System.Text;

using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn.WebParts.CurrencyConverter
{
    public partial class CurrencyConverterUserControl : UserControl
    {
        /// <summary>
        /// Runs on every load, including postbacks. The fixed include key and the per-control
        /// startup key keep each script to a single registration on the page, even when the event
        /// fires again.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-currencyconverter",
                Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.CurrencyConverter/js/dorveren-companyon-currencyconverter.js"));
            CssRegistration.Register(Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.CurrencyConverter/CSS/cc.css"));

            //  add the json script that's used to initialize the JS representation of this control
            string json = GetConverterJSON();
            // The key includes ClientID, so several converter web parts on one page each get their
            // own registerWebPart call. GetConverterJSON already wraps the script in script tags,
            // which is why this overload, which adds no tags, is used.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "initJs_" + this.ClientID, json);
        }

        /// <summary>
        /// All data work happens here rather than in Page_Load. One Helper instance is kept because
        /// CurrencyDateTimeStamp is only set as a side effect of InitCurrencies, and the status
        /// label reads it after the fetch.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Helper helper = new Helper();
            try
            {
                Logger.TraceToDeveloper("Time before sending the request:" + DateTime.Now.ToString());
                // This is a blocking HTTP request. A WebException from it, such as a timeout,
                // lands in the first catch; any other failure, including XML parsing or a missing
                // attribute, lands in the second.
                DataTable realTimeCurrencyTable = helper.InitCurrencies();

                // The control is expected to sit directly inside CurrencyConverterWebPart, which
                // adds it in CreateChildControls. That part's default currencies decide the
                // preselected items and the hidden-field values.
                CurrencyConverterWebPart dicer = Parent as CurrencyConverterWebPart;

                // Each Register method emits its own startup script under a distinct key (rates,
                // nformat, cultureName, messages), so none of them replaces another.
                RegisterCurrencyRates(realTimeCurrencyTable);
                RegisterNumberformat();
                RegisterLanguageNameformat();
                RegisterMessages();

                // Both selects are built from the same table and differ only in which currency is
                // preselected.
                PopulateCurrencyDropDown(realTimeCurrencyTable, BaseCurrencyCombo, dicer.DefaultBaseCurrency);
                PopulateCurrencyDropDown(realTimeCurrencyTable, TargetCurrencyCombo, dicer.DefaultTargetCurrency);

                // These labels reach the browser as hidden-field values, unlike the strings that
                // RegisterMessages puts into JSON.
                message1.Value = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Manual_Data", Constants.CompanyOnResourceFile);
                message2.Value = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Received_Context_Data", Constants.CompanyOnResourceFile);
                message3.Value = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Context_Data", Constants.CompanyOnResourceFile);
                messageAmount.Value = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Amount", Constants.CompanyOnResourceFile);
                messageConvertedFrom.Value = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_ConvertedFrom", Constants.CompanyOnResourceFile);
                messageCurrencyConversion.Value = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_CurrencyConversion", Constants.CompanyOnResourceFile);
                messageIs.Value = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Is", Constants.CompanyOnResourceFile);
                messageTo.Value = Utilities.GetLocalizedString("$Resources:Label_To", Constants.CompanyOnResourceFile);
                // Only this label has a fallback: "Convert" is used when the resource string is
                // not found.
                convertCurrencyText.Value = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_CurrencyConverter_ConvertCurrency_Button", Constants.CompanyOnResourceFile, "Convert");

                // The date pattern comes from the site's regional locale. The timestamp itself was
                // already shifted into the user's or the web's time zone inside InitCurrencies.
                // "d" and "t" pick that culture's short date and short time patterns, and both
                // results go in as format arguments of the resource string.
                DateTimeFormatInfo dateFormat = helper.GetDateTimeFormat();
                lblStatus.Text = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Exchange_Rate_Update", Constants.CompanyOnResourceFile, helper.CurrencyDateTimeStamp.ToString("d", dateFormat), helper.CurrencyDateTimeStamp.ToString("t", dateFormat));

                // The hidden fields mirror the stored default currencies. Both amount inputs are
                // emptied on every render, so amounts typed before a postback are not kept.
                baseRate.Value = dicer.DefaultBaseCurrency;
                targetRate.Value = dicer.DefaultTargetCurrency;
                txtBaseValue.Value = string.Empty;
                txtTargetValue.Value = string.Empty;
            }
            catch (System.Net.WebException webException)
            {
                Logger.TraceToDeveloper("Time after sending the request:" + DateTime.Now.ToString());
                // Clearing first removes the selects, hidden fields and update panel that were
                // already created, so only the error control renders.
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(webException, "WebParts_CurrencyConverter_Error", "Error fetching currency exchange data from external source."));
            }
            catch (Exception exception)
            {
                Logger.TraceToDeveloper("Time after sending the request:" + DateTime.Now.ToString());
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(exception, "WebParts_CurrencyConverter_Unavailable", "Error loading Currency Converter web part."));                
            }
        }

        /// <summary>
        /// Adds one option per table row. Column 0 is the symbol and column 1 the localized name,
        /// as laid out by Helper.InitCurrencies. Each option carries an "image" attribute built
        /// from the symbol; for example, USD gives
        /// /_layouts/images/Dorveren.CurrencyConverter/USD.png. Symbol is the table's primary key,
        /// so at most one row can match defaultCurrency. If none matches, no item is explicitly
        /// selected.
        /// </summary>
        private void PopulateCurrencyDropDown(System.Data.DataTable dt, HtmlSelect ddl, string defaultCurrency)
        {
            ddl.Items.Clear();
            // The empty filter keeps every row. Sorting on the localized name means the option
            // order depends on the resource language.
            DataRow[] rows = dt.Select(string.Empty, "name");
            foreach (DataRow row in rows)
            {
                string symbol = row[0].ToString();
                string name = row[1].ToString();
                string resStringValue = name;
                ListItem item = new ListItem(resStringValue, symbol);

                var imgUrl = string.Format("/_layouts/images/Dorveren.CurrencyConverter/{0}.png", symbol);
                item.Attributes.Add("image", imgUrl);
                ddl.Items.Add(item);

                if (symbol == defaultCurrency)
                {
                    ddl.SelectedIndex = ddl.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Sends a symbol-to-rate map, for example {"currencyRates":{"USD":"1.08","EUR":"1"}}.
        /// Rates are serialized as strings taken from column 2. Dictionary.Add cannot meet a
        /// duplicate key, because the symbol column is the primary key.
        /// </summary>
        private void RegisterCurrencyRates(DataTable dt)
        {
            var toSerialize = new Dictionary<string, object>();
            var dataDict = new Dictionary<string, string>();
            foreach (DataRow row in dt.Rows)
            {
                dataDict.Add(row.ItemArray[0].ToString(), row.ItemArray[2].ToString());
            }
            toSerialize.Add("currencyRates", dataDict);

            var jsSerializer = new JavaScriptSerializer();
            var json = jsSerializer.Serialize(toSerialize);

            var script = string.Format("dorveren.companyon.currencyconverter.currencyRates ={0};", json);
            // Registering through ScriptManager against the update panel means the script is also
            // emitted on partial postbacks of that panel. The final true makes ScriptManager add
            // the script tags.
            ScriptManager.RegisterStartupScript(CurrencyExchangeUpdatePanel,
                                                                   CurrencyExchangeUpdatePanel.GetType(),
                                                                   "rates",
                                                                   script,
                                                                   true);
        }

        /// <summary>
        /// Registers the number format for the current culture/locale and sends it to the client.
        /// </summary>
        private void RegisterNumberformat()
        {
            // JavaScriptSerializer writes out the public properties of NumberFormatInfo, such as
            // the decimal and group separators, so the client can read and format amounts the way
            // the server culture does.
            var toSerialize = new Dictionary<string, object>();
            var jsSerializer = new JavaScriptSerializer();
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            toSerialize.Add("numberFormat", nfi);

            var json = jsSerializer.Serialize(toSerialize);

            var script = string.Format("dorveren.companyon.currencyconverter.numberFormat={0};", json);
            ScriptManager.RegisterStartupScript(CurrencyExchangeUpdatePanel,
                                                                   CurrencyExchangeUpdatePanel.GetType(),
                                                                   "nformat",
                                                                   script,
                                                                   true);
        }

        /// <summary>
        /// Registers language name for the current culture/locale and sends it to the client.
        /// </summary>
        private void RegisterLanguageNameformat()
        {
            var toSerialize = new Dictionary<string, object>();
            var jsSerializer = new JavaScriptSerializer();
            // The name is, for example, "de-DE". It is empty for the invariant culture.
            string cultureName = CultureInfo.CurrentCulture.Name;
            toSerialize.Add("cultureName", cultureName);

            var json = jsSerializer.Serialize(toSerialize);

            var script = string.Format("dorveren.companyon.currencyconverter.cultureName={0};", json);
            ScriptManager.RegisterStartupScript(CurrencyExchangeUpdatePanel,
                                                                   CurrencyExchangeUpdatePanel.GetType(),
                                                                   "cultureName",
                                                                   script,
                                                                   true);
        }

        /// <summary>
        /// Registers locale-specific strings and sends them to the client.
        /// </summary>
        private void RegisterMessages()
        {
            var toSerialize = new Dictionary<string, string>();

            // The three keys "Invalid_Format", "share" and "message" become properties of the
            // client-side messages object.
            toSerialize.Add("Invalid_Format", Utilities.GetLocalizedString("$Resources:Dorveren.CompanyOn, WebParts_CurrencyConverter_Invalid_Format", Constants.CompanyOnResourceFile));

            toSerialize.Add("share", Utilities.GetLocalizedString("$Resources:Dorveren.CompanyOn, Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Constants.CompanyOnResourceFile));
            toSerialize.Add("message", Utilities.GetLocalizedString("$Resources:Dorveren.CompanyOn, Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", Constants.CompanyOnResourceFile));

            var jsSerializer = new JavaScriptSerializer();
            var json = jsSerializer.Serialize(toSerialize);

            var script = string.Format("dorveren.companyon.currencyconverter.messages={0};", json);
            ScriptManager.RegisterStartupScript(CurrencyExchangeUpdatePanel,
                                                                   CurrencyExchangeUpdatePanel.GetType(),
                                                                   "messages",
                                                                   script,
                                                                   true);
        }

        /// <summary>
        /// Returns a complete script element, not bare JSON. For example, it produces
        /// registerWebPart({"clientID":"&lt;control id&gt;","webPartId":"&lt;web part id&gt;"},
        /// dorveren.companyon.currencyconverter), where webPartId is the ClientID of the hosting
        /// web part. The ids are serialized, so the serializer escapes any quotes in them.
        /// </summary>
        private string GetConverterJSON()
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            StringBuilder sb = new StringBuilder();

            Dictionary<string, object> initclientid = new Dictionary<string, object>();
            initclientid.Add("clientID", this.ClientID);
            initclientid.Add("webPartId", this.Parent.ClientID);

            sb.Append(@"<script type=""text/javascript"">");
            sb.Append(@"dorveren.companyon.registerWebPart(" + serializer.Serialize(initclientid)+", dorveren.companyon.currencyconverter)\r\n");
            sb.Append(@"</script>" + "\r\n");

            return sb.ToString();
        }
    }
}
