using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Dorveren.WebParts.UnitOfMeasure
{
    public partial class UnitOfMeasureUserControl
    {
        protected UpdatePanel unitOfMeasurePanel;
        protected HtmlGenericControl lblUnitType;
        protected HtmlGenericControl lblPrecision;
        protected HtmlSelect ddlType;
        protected HtmlSelect ddlPrecision;
        protected HtmlGenericControl lblFrom;
        protected HtmlGenericControl lblFromUnits;
        protected HtmlSelect ddlFrom;
        protected HtmlGenericControl lblFromValue;
        protected HtmlInputText txtFromValue;
        protected HtmlGenericControl divSwap;
        protected HtmlImage imgSwap;
        protected HtmlImage imgSwapOver;
        protected HtmlGenericControl lblTo;
        protected HtmlGenericControl lblToUnits;
        protected HtmlSelect ddlTo;
        protected HtmlGenericControl lblToValue;
        protected HtmlInputText txtToValue;
    }
}
