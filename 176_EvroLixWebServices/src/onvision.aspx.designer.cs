namespace EvroLix.WebServices
{
    public partial class onvision
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbl_Loading;
    }
}
