namespace EvroLix.WebServices.Controls
{
    public partial class ChangeAliasPasswordsControl
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl controlContainer;
        protected System.Web.UI.WebControls.Panel upperPanel;
        protected System.Web.UI.WebControls.Label L_Repository;
        protected System.Web.UI.HtmlControls.HtmlGenericControl detailDIV;
        protected System.Web.UI.WebControls.Table T_DBConnection;
        protected System.Web.UI.WebControls.Label L_Alias;
        protected System.Web.UI.WebControls.Label L_Connect;
        protected System.Web.UI.WebControls.Label L_AuthenticationType;
        protected System.Web.UI.WebControls.Label L_UserName;
        protected System.Web.UI.WebControls.Label L_StoreUsername;
        protected System.Web.UI.WebControls.Label L_Password;
        protected System.Web.UI.WebControls.Label L_StorePassword;
        protected System.Web.UI.WebControls.Label L_Specific;
        protected System.Web.UI.WebControls.Button B_Skip;
        protected System.Web.UI.WebControls.Button B_Cancel;
        protected System.Web.UI.WebControls.Button B_Submit;
        protected System.Web.UI.WebControls.Panel helpContainer;
        protected System.Web.UI.HtmlControls.HtmlGenericControl helpDIV;
        protected System.Web.UI.WebControls.Label LabelCaption;
        protected System.Web.UI.WebControls.Panel errorContainer;
        protected System.Web.UI.HtmlControls.HtmlGenericControl errorDIV;
        protected System.Web.UI.WebControls.Label LabelMessage;
    }
}
