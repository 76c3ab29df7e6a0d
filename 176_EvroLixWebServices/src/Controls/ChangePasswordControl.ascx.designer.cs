namespace EvroLix.WebServices.Controls
{
    public partial class ChangePasswordControl
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl controlContainer;

        protected global::System.Web.UI.WebControls.Panel upperPanel;

        protected global::System.Web.UI.WebControls.Panel upperPanelContent;

        protected global::System.Web.UI.WebControls.Panel PanelCompanyLogo;

        protected global::System.Web.UI.WebControls.Panel PanelChangePasswordControlBannerLeft;

        protected global::System.Web.UI.WebControls.Panel PanelChangePasswordControlBannerRight;

        protected global::System.Web.UI.WebControls.Label L_ProductName;

        protected global::System.Web.UI.WebControls.Label L_OldPassword;

        protected global::System.Web.UI.WebControls.TextBox TB_OldPassword;

        protected global::System.Web.UI.WebControls.Label L_NewPassword;

        protected global::System.Web.UI.WebControls.TextBox TB_NewPassword;

        protected global::System.Web.UI.WebControls.Label L_ConfirmPassword;

        protected global::System.Web.UI.WebControls.TextBox TB_ConfirmPassword;

        protected global::System.Web.UI.WebControls.Button B_Submit;

        protected global::System.Web.UI.WebControls.Button B_Cancel;

        protected global::System.Web.UI.WebControls.TreeView test;

        protected global::System.Web.UI.WebControls.Panel restrictionsContainer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl restrictionsDIV;

        protected global::System.Web.UI.WebControls.Label LabelCaption;

        protected global::System.Web.UI.WebControls.Panel messageContainer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl messageDIV;

        protected global::System.Web.UI.WebControls.Label LabelMessage;
    }
}
