namespace EvroLix.WebServices.Controls
{
	public partial class SetPasswordControl
	{
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl controlContainer;

		protected global::System.Web.UI.WebControls.Panel upperPanel;

		protected global::System.Web.UI.WebControls.Panel upperPanelContent;

		protected global::System.Web.UI.WebControls.Label L_NewPassword;

		protected global::System.Web.UI.WebControls.TextBox TB_NewPassword;

		protected global::System.Web.UI.WebControls.Label L_ConfirmPassword;

		protected global::System.Web.UI.WebControls.TextBox TB_ConfirmPassword;

		protected global::System.Web.UI.WebControls.Button B_Submit;

		protected global::System.Web.UI.WebControls.Button B_Cancel;

		protected global::System.Web.UI.WebControls.Panel messageContainer;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl messageDIV;

		protected global::System.Web.UI.WebControls.Label LabelCaption;

		protected global::System.Web.UI.WebControls.Panel emptyContainer;

		protected global::System.Web.UI.WebControls.Panel errorContainer;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl errorDIV;

		protected global::System.Web.UI.WebControls.Label LabelErrorMessage;
	}
}
