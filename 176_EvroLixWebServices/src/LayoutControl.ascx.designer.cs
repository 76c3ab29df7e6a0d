public partial class Controls_LayoutControl
{
	protected global::System.Web.UI.WebControls.Panel pnlHeader;
	protected global::System.Web.UI.WebControls.Label lblPrintFolder;
	protected global::System.Web.UI.WebControls.Label lblDescription;
	protected global::System.Web.UI.WebControls.Panel panelHeader;
	protected global::System.Web.UI.WebControls.DropDownList cboReportHeaderVariables;
	protected global::System.Web.UI.WebControls.ImageButton btnHeaderTextLeft;
	protected global::System.Web.UI.WebControls.ImageButton btnHeaderTextCenter;
	protected global::System.Web.UI.WebControls.ImageButton btnHeaderTextRight;
	protected global::System.Web.UI.WebControls.TextBox txtReportHeader;
	protected global::System.Web.UI.WebControls.CheckBox chkHeaderSeparatorLine;
	protected global::System.Web.UI.WebControls.Panel panelFooter;
	protected global::System.Web.UI.WebControls.DropDownList cboReportFooterVariables;
	protected global::System.Web.UI.WebControls.ImageButton btnFooterTextLeft;
	protected global::System.Web.UI.WebControls.ImageButton btnFooterTextCenter;
	protected global::System.Web.UI.WebControls.ImageButton btnFooterTextRight;
	protected global::System.Web.UI.WebControls.TextBox txtReportFooter;
	protected global::System.Web.UI.WebControls.CheckBox chkFooterSeparatorLine;
	protected global::System.Web.UI.WebControls.Panel panelPageNumbers;
	protected global::System.Web.UI.WebControls.CheckBox cbGlobalPageNumbering;
}
