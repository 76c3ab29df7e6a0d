/*
 * Hosts the currency converter as a web part. CreateChildControls loads the user control from its
 * .ascx only when two infrastructure properties are enabled, and shows a disabled notice
 * otherwise. Two per-user personalizable properties hold the default base and target currencies,
 * which the user control reads from its parent. The nested editor part fetches the same rate table
 * to build two drop-down lists: SyncChanges selects the stored defaults and ApplyChanges writes
 * the choices back, while a failed fetch shows an error and leaves the defaults unchanged. OnLoad
 * replaces the title, description and help settings with localized values.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint.WebPartPages;

using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;

namespace Dorveren.CompanyOn.WebParts
{
    [ToolboxItem(false)]
    public class CurrencyConverterWebPart : System.Web.UI.WebControls.WebParts.WebPart
    {

        /// <summary>
        /// LoadControl resolves this virtual path, and the result is cast to
        /// CurrencyConverterUserControl, so the .ascx must inherit that class.
        /// </summary>
        private const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren/CurrencyConverterUserControl.ascx";
        private CurrencyConverter.CurrencyConverterUserControl control;

        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_currencyexchange_20x20.png";

        /// <summary>
        /// The getter appends the resource key on every read while the setter stores the raw value,
        /// so the value read back differs from the value written.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get { return Utilities.AppendResourceUniqueKey(catalogIconImageUrl); }
            set { catalogIconImageUrl = value; }
        }
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_currencyexchange_20x20.png";

        public override string TitleIconImageUrl
        {
            get { return Utilities.AppendResourceUniqueKey(titleIconImageUrl); }
            set { titleIconImageUrl = value; }
        }
        private string defaultBaseCurrency = "USD";

        /// <summary>
        /// Scope is per user, so each user can keep their own default. WebBrowsable(false) keeps
        /// the property out of the generic property pane; it is edited through
        /// CurrencyConverterEditorPart instead.
        /// </summary>
        [LocalizedWebDescription("WebParts_CurrencyConverter_Base_Currency_Description")]
        [Personalizable(PersonalizationScope.User)]
        [WebBrowsable(false)]
        [WebPartStorage(Storage.Shared)]
        [DefaultValue("USD")]
        [LocalizedWebDisplayName("WebParts_CurrencyConverter_Base_Currency")]
        [LocalizedWebCategoryName("WebParts_CurrencyConverter_Attribute_Category")]
        public string DefaultBaseCurrency
        {
            get { return defaultBaseCurrency; }
            set { defaultBaseCurrency = value; }
        }

        private string defaultTargetCurrency = "EUR";

        [DefaultValue("EUR")]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDescription("WebParts_CurrencyConverter_Target_Currency_Description")]
        [LocalizedWebCategoryName("WebParts_CurrencyConverter_Attribute_Category")]
        [LocalizedWebDisplayName("WebParts_CurrencyConverter_Target_Currency")]
        [WebPartStorage(Storage.Shared)]
        [WebBrowsable(false)]
        public string DefaultTargetCurrency
        {
            get { return defaultTargetCurrency; }
            set { defaultTargetCurrency = value; }
        }

        public CurrencyConverterWebPart()
            : base()
        {
            this.CssClass = "dorveren-webpart";
        }

        /// <summary>
        /// Offers the single currency editor part. Its ID is derived from this part's ID so it is
        /// unique per web part. If construction throws, the error is logged and null is returned.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            EditorPartCollection editorPartCollection = null;
            try
            {
                ArrayList editorParts = new ArrayList();
                CurrencyConverterEditorPart editorPart1 = new CurrencyConverterEditorPart();
                editorPart1.ID = this.ID + "_editorPart1";
                editorParts.Add(editorPart1);

                editorPartCollection = new EditorPartCollection(editorParts);
            }
            catch (Exception exception)
            {
                Logger.TraceToDeveloper(exception, "Exception while creating currency converter editor part", 4, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return editorPartCollection;
        }

        /// <summary>
        /// base.OnLoad runs first. If resource lookups fail, the error is logged and whatever
        /// values were already set stay in place.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", Constants.CompanyOnResourceFile);
                Title = WebPartUtilities.GetLocalizedOrPersonalizedString(Title, "$Resources:WebParts_CurrencyConverter_Title");
                Description = WebPartUtilities.GetLocalizedOrPersonalizedString(Description, "$Resources:WebParts_CurrencyConverter_Description");
                HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception exception)
            {
                Logger.LogToOperations(exception, "Error accessing resources for CurrencyConverter Webpart", 4, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Both the web part's own switch and the internet-connectivity switch must be on. If
        /// either is off, a disabled notice is shown instead of the converter.
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                string currentWebPartName = Constants.Dorveren_Infrastructure_WebPart_CurrencyConverter_Enabled;
                string currentSiteName = Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;

                if (Utilities.CheckInfrastructureProperty(currentWebPartName) && Utilities.CheckInfrastructureProperty(currentSiteName))
                {
                    // The loaded control is kept in the field as well as added to Controls. The
                    // user control finds this part through its Parent.
                    control = (CurrencyConverter.CurrencyConverterUserControl)this.Page.LoadControl(AscxPath);
                    this.Controls.Add(control);
                }
                else
                {
                    this.Controls.Clear();
                    this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (CompanyOnException exception)
            {
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(exception, "WebParts_CurrencyConverter_Unavailable", "Error building Currency Converter user control"));
            }
            catch (Exception exception)
            {
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(exception, "WebParts_CurrencyConverter_Unavailable", "Error building Currency Converter user control"));
            }
        }

        /// <summary>
        /// Edits DefaultBaseCurrency and DefaultTargetCurrency. It makes its own rate request,
        /// separate from the one made by the user control.
        /// </summary>
        class CurrencyConverterEditorPart : EditorPart
        {
            private DropDownList fromCurrency;
            private DropDownList toCurrency;
            private bool errorFetchingData;
            private HtmlGenericControl errorControl;

            /// <summary>
            /// Both accessors call EnsureChildControls, so the lists exist even when SyncChanges or
            /// ApplyChanges runs before CreateChildControls has.
            /// </summary>
            private DropDownList BaseCurrencyDropDown
            {
                get
                {
                    EnsureChildControls();
                    return fromCurrency;
                }
            }

            private DropDownList TargetCurrencyDropDown
            {
                get
                {
                    EnsureChildControls();
                    return toCurrency;
                }
            }

            public CurrencyConverterEditorPart()
                : base()
            {
                errorFetchingData = false;
                Title = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Attribute_Category", Constants.CompanyOnResourceFile);
            }

            /// <summary>
            /// Returns false when the rate fetch failed or an exception was logged. In those cases
            /// the defaults are left untouched.
            /// </summary>
            public override bool ApplyChanges()
            {
                bool success = false;

                try
                {
                    CurrencyConverterWebPart dicer = (CurrencyConverterWebPart)WebPartToEdit;
                    EnsureChildControls();
                    if (!errorFetchingData)
                    {
                        // If a list has no selection, SelectedValue is an empty string, and that
                        // empty string is stored as the default.
                        dicer.DefaultBaseCurrency = BaseCurrencyDropDown.SelectedValue;
                        dicer.DefaultTargetCurrency = TargetCurrencyDropDown.SelectedValue;
                        success = true;
                    }
                }
                catch (Exception exception)
                {
                    Logger.LogToOperations(exception, "Error applying changes in CurrencyConverter editor webpart", 4, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                return success;
            }
            /// <summary>
            /// Reads the private backing fields directly, which the nested class is allowed to do.
            /// ClearSelection runs first so that at most one item ends up selected. If a stored
            /// default is missing from the list, nothing is marked selected.
            /// </summary>
            public override void SyncChanges()
            {
                CurrencyConverterWebPart dicer = (CurrencyConverterWebPart)WebPartToEdit;
                BaseCurrencyDropDown.ClearSelection();
                foreach (ListItem i in BaseCurrencyDropDown.Items)
                {
                    if (i.Value == dicer.defaultBaseCurrency)
                    {
                        i.Selected = true;
                        break;
                    }
                }
                TargetCurrencyDropDown.ClearSelection();
                foreach (ListItem i in TargetCurrencyDropDown.Items)
                {
                    if (i.Value == dicer.defaultTargetCurrency)
                    {
                        i.Selected = true;
                        break;
                    }
                }
            }

            /// <summary>
            /// Rebuilds both lists from a fresh call to InitCurrencies. The lists are added to
            /// Controls only after every row has been read. On any exception the lists stay
            /// detached and empty, errorFetchingData is set, and the error control is prepared for
            /// RenderContents.
            /// </summary>
            protected override void CreateChildControls()
            {
                Controls.Clear();
                CurrencyConverter.Helper helper = new CurrencyConverter.Helper();
                System.Data.DataTable realTimeCurrencyTable = new System.Data.DataTable();
                fromCurrency = new DropDownList();
                fromCurrency.ID = "fromCurrency";
                toCurrency = new DropDownList();
                toCurrency.ID = "toCurrency";
                fromCurrency.Items.Clear();
                toCurrency.Items.Clear();
                try
                {
                    Logger.TraceToDeveloper("Time before sending the request:" + DateTime.Now.ToString());
                    realTimeCurrencyTable = helper.InitCurrencies();
                    System.Data.DataRow[] rows = realTimeCurrencyTable.Select(string.Empty, "name");
                    foreach (System.Data.DataRow row in rows)
                    {
                        string symbol = row.ItemArray[0].ToString();
                        // The option text is looked up again from the symbol rather than read from
                        // the name column. InitCurrencies filled that column from the same
                        // GetResourceString call.
                        string resStringValue = CurrencyConverter.Helper.GetResourceString(symbol);
                        var imgUrl = string.Format("/_layouts/images/Dorveren.CurrencyConverter/{0}.png", symbol);

                        ListItem fromItem = new ListItem(resStringValue, symbol);
                        fromItem.Attributes.Add("image", imgUrl);
                        fromCurrency.Items.Add(fromItem);

                        ListItem toItem = new ListItem(resStringValue, symbol);
                        toItem.Attributes.Add("image", imgUrl);
                        toCurrency.Items.Add(toItem);
                    }
                    this.Controls.Add(fromCurrency);
                    this.Controls.Add(toCurrency);
                }
                catch (Exception exception)
                {
                    Logger.TraceToDeveloper("Time after sending the request:" + DateTime.Now.ToString());
                    errorFetchingData = true;
                    errorControl = Utilities.GetErrorControl(exception, "WebParts_CurrencyConverter_Error", "Error fetching currency exchange data from external source.");
                }
            }

            /// <summary>
            /// When the fetch failed, only the error control is rendered. Otherwise each list is
            /// rendered with its localized caption. The null checks cover the case where
            /// CreateChildControls has not assigned the lists.
            /// </summary>
            protected override void RenderContents(HtmlTextWriter writer)
            {
                if (errorFetchingData)
                {
                    errorControl.RenderControl(writer);
                    writer.WriteBreak();
                }
                else
                {
                    if (null != fromCurrency)
                    {
                        writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Base_Currency", Constants.CompanyOnResourceFile));
                        writer.WriteBreak();
                        fromCurrency.RenderControl(writer);
                        writer.WriteBreak();
                    }
                    writer.WriteBreak();
                    if (null != toCurrency)
                    {
                        writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Target_Currency", Constants.CompanyOnResourceFile));
                        writer.WriteBreak();
                        toCurrency.RenderControl(writer);
                        writer.WriteBreak();
                    }
                    writer.WriteBreak();
                }
            }
        }
    }
}
