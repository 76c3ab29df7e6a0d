namespace Dorveren.CompanyOn.Core
{
    public partial class StandardEntityTypeEditor
    {
        protected System.Web.UI.WebControls.LinkButton cmd1;
        protected System.Web.UI.HtmlControls.HtmlImage Img1;
        protected System.Web.UI.WebControls.Literal firstCommand;
        protected System.Web.UI.WebControls.LinkButton cmd2;
        protected System.Web.UI.HtmlControls.HtmlImage Img2;
        protected System.Web.UI.WebControls.Literal secondCommand;
        protected System.Web.UI.WebControls.Literal etName;
        protected System.Web.UI.WebControls.Literal etDesc;
        protected System.Web.UI.HtmlControls.HtmlInputText entityDesc;
        protected System.Web.UI.WebControls.Literal etValue;
        protected System.Web.UI.HtmlControls.HtmlInputText entityValue;
        protected System.Web.UI.WebControls.Label savingMessage;
        protected System.Web.UI.WebControls.Button btn1;
        protected System.Web.UI.WebControls.Button btn2;
        protected System.Web.UI.WebControls.Literal etClass;
        protected System.Web.UI.WebControls.DropDownList entityClass;
    }
}
