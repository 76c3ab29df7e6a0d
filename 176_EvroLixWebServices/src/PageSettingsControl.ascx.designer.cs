namespace EvroLix.WebServices
{
    public partial class Controls_PageSettingsControl
    {
        protected global::System.Web.UI.WebControls.Panel pnlHeader;
        protected global::System.Web.UI.WebControls.Label lblPrintFolder;
        protected global::System.Web.UI.WebControls.Label lblDescription;
        protected global::System.Web.UI.WebControls.Panel panelPaper;
        protected global::System.Web.UI.WebControls.Label lblPaperSize;
        protected global::System.Web.UI.WebControls.DropDownList cboPaperSize;
        protected global::System.Web.UI.WebControls.Panel panelOrientation;
        protected global::System.Web.UI.WebControls.RadioButtonList rblOrientation;
        protected global::System.Web.UI.WebControls.Panel panelCentered;
        protected global::System.Web.UI.WebControls.CheckBoxList cblCentered;
        protected global::System.Web.UI.WebControls.Panel panelMargins;
        protected global::System.Web.UI.WebControls.Label lblLeft;
        protected global::System.Web.UI.WebControls.TextBox txtLeft;
        protected global::System.Web.UI.WebControls.Label lblRight;
        protected global::System.Web.UI.WebControls.TextBox txtRight;
        protected global::System.Web.UI.WebControls.Label lblTop;
        protected global::System.Web.UI.WebControls.TextBox txtTop;
        protected global::System.Web.UI.WebControls.Label lblBottom;
        protected global::System.Web.UI.WebControls.TextBox txtBottom;
        protected global::System.Web.UI.WebControls.Label lblHeader;
        protected global::System.Web.UI.WebControls.TextBox txtHeader;
        protected global::System.Web.UI.WebControls.Label lblFooter;
        protected global::System.Web.UI.WebControls.TextBox txtFooter;
        protected global::System.Web.UI.WebControls.Panel panelScaling;
        protected global::System.Web.UI.WebControls.RadioButton optScaleTo;
        protected global::System.Web.UI.WebControls.TextBox txtScaleTo;
        protected global::System.Web.UI.WebControls.Label lblPercent;
        protected global::System.Web.UI.WebControls.RadioButton optFitToWidth;
        protected global::System.Web.UI.WebControls.TextBox txtFitToWidth;
        protected global::System.Web.UI.WebControls.Label lblFitToWidth;
        protected global::System.Web.UI.WebControls.RadioButton optFitToHeight;
        protected global::System.Web.UI.WebControls.TextBox txtFitToHeight;
        protected global::System.Web.UI.WebControls.Label lblFitToHeight;
        protected global::System.Web.UI.WebControls.Panel panelGridOption;
        protected global::System.Web.UI.WebControls.CheckBox optRowHeadings;
        protected global::System.Web.UI.WebControls.CheckBox optRowHeadingsOnFirstPage;
        protected global::System.Web.UI.WebControls.CheckBox optColumnHeadings;
        protected global::System.Web.UI.WebControls.CheckBox optColumnHeadingsOnFirstPage;
        protected global::System.Web.UI.WebControls.CheckBox optCellGrid;
    }
}
