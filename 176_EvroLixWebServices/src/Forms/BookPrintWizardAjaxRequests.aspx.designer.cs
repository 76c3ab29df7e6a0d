namespace EvroLix.WebServices.Forms
{
    public partial class BookPrintWizardAjaxRequests
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
