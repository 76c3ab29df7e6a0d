namespace EvroLix.WebServices.Forms
{
    public partial class ExportReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
