public partial class Controls_FinishWizardControl
{
    protected System.Web.UI.WebControls.Panel Panel1;

    protected System.Web.UI.WebControls.Label lblHeader;

    protected System.Web.UI.WebControls.Label lblDescription;

    protected System.Web.UI.WebControls.Label lblMessage;
}
