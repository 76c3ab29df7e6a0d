namespace Dorveren.CompanyOn.Core
{
    public partial class StandardEntityTypes
    {
        protected System.Web.UI.WebControls.LinkButton createEType;
        protected System.Web.UI.WebControls.Repeater entityTypes;
        protected System.Web.UI.WebControls.Label etypeMessage;
        protected System.Web.UI.WebControls.Image imgCreate;
        protected System.Web.UI.WebControls.HyperLink linkPrev;
        protected System.Web.UI.WebControls.HyperLink link1;
        protected System.Web.UI.WebControls.HyperLink link2;
        protected System.Web.UI.WebControls.HyperLink link3;
        protected System.Web.UI.WebControls.HyperLink link4;
        protected System.Web.UI.WebControls.HyperLink link5;
        protected System.Web.UI.WebControls.HyperLink link6;
        protected System.Web.UI.WebControls.HyperLink link7;
        protected System.Web.UI.WebControls.HyperLink link8;
        protected System.Web.UI.WebControls.HyperLink link9;
        protected System.Web.UI.WebControls.HyperLink link10;
        protected System.Web.UI.WebControls.HyperLink linkNext;
        protected System.Web.UI.WebControls.HiddenField sortColumn;
        protected System.Web.UI.WebControls.HiddenField sortOrder;
    }
}
