using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Dorveren.CompanyOn.WebParts.CurrencyConverter
{
    public partial class CurrencyConverterUserControl
    {
        protected HtmlGenericControl currencyConverterDiv;
        protected HiddenField baseRate;
        protected HiddenField targetRate;
        protected HiddenField message1;
        protected HiddenField message2;
        protected HiddenField message3;
        protected HiddenField messageAmount;
        protected HiddenField messageConvertedFrom;
        protected HiddenField messageIs;
        protected HiddenField messageCurrencyConversion;
        protected HiddenField messageTo;
        protected HiddenField convertCurrencyText;
        protected HtmlInputText txtBaseValue;
        protected HtmlSelect BaseCurrencyCombo;
        protected HtmlSelect TargetCurrencyCombo;
        protected HtmlInputButton btnConvertCurrency;
        protected HtmlInputText txtTargetValue;
        protected Label lblContext;
        protected Label lblStatus;
        protected UpdatePanel CurrencyExchangeUpdatePanel;
        protected HiddenField BaseCurrency;
        protected HiddenField BaseValue;
        protected HiddenField TargetCurrency;
    }
}
