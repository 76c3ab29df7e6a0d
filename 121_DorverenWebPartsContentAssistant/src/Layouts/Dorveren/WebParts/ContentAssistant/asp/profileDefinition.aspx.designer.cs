namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public partial class ProfileDefinition
    {
        protected global::System.Web.UI.WebControls.LinkButton cmd1;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img1;
        protected global::System.Web.UI.WebControls.Literal firstCommand;
        protected global::System.Web.UI.WebControls.LinkButton cmd2;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img2;
        protected global::System.Web.UI.WebControls.Literal secondCommand;
        protected global::System.Web.UI.WebControls.Literal pmProfileId;
        protected global::System.Web.UI.WebControls.Literal pmProfileIdDesc;
        protected global::System.Web.UI.HtmlControls.HtmlInputText profId;
        protected global::System.Web.UI.WebControls.Literal pmAcctEnty;
        protected global::System.Web.UI.WebControls.Literal pmAcctEntyDesc;
        protected global::System.Web.UI.HtmlControls.HtmlInputText profAcctEnty;
        protected global::System.Web.UI.WebControls.Literal pmLocation;
        protected global::System.Web.UI.WebControls.Literal pmLocationDesc;
        protected global::System.Web.UI.HtmlControls.HtmlInputText profLoc;
        protected global::System.Web.UI.WebControls.Literal pmEntityType;
        protected global::System.Web.UI.WebControls.Literal pmEntityTypeDesc;
        protected global::System.Web.UI.WebControls.DropDownList ddlEntityType;
        protected global::System.Web.UI.WebControls.Literal pmLibPath;
        protected global::System.Web.UI.WebControls.Literal pmLibPathDesc;
        protected global::System.Web.UI.WebControls.DropDownList ddlLibs;
        protected global::System.Web.UI.WebControls.Literal pmActive;
        protected global::System.Web.UI.WebControls.Literal pmActiveDesc;
        protected global::System.Web.UI.WebControls.CheckBox chkActive;
        protected global::System.Web.UI.WebControls.Label savingMessage;
        protected global::System.Web.UI.WebControls.Button btn1;
        protected global::System.Web.UI.WebControls.Button btn2;
    }
}
