namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public partial class ProfileManagement
    {
        protected global::System.Web.UI.WebControls.Image imgCreate;
        protected global::System.Web.UI.WebControls.LinkButton createProfile;
        protected global::System.Web.UI.WebControls.LinkButton libUsers;
        protected global::System.Web.UI.WebControls.HiddenField setSave;
        protected global::System.Web.UI.WebControls.HiddenField sortColumn;
        protected global::System.Web.UI.WebControls.HiddenField sortOrder;
        protected global::System.Web.UI.WebControls.Repeater profMgr;
        protected global::System.Web.UI.WebControls.Label mappingMessage;
        protected global::System.Web.UI.WebControls.HyperLink linkPrev;
        protected global::System.Web.UI.WebControls.HyperLink link1;
        protected global::System.Web.UI.WebControls.HyperLink link2;
        protected global::System.Web.UI.WebControls.HyperLink link3;
        protected global::System.Web.UI.WebControls.HyperLink link4;
        protected global::System.Web.UI.WebControls.HyperLink link5;
        protected global::System.Web.UI.WebControls.HyperLink link6;
        protected global::System.Web.UI.WebControls.HyperLink link7;
        protected global::System.Web.UI.WebControls.HyperLink link8;
        protected global::System.Web.UI.WebControls.HyperLink link9;
        protected global::System.Web.UI.WebControls.HyperLink link10;
        protected global::System.Web.UI.WebControls.HyperLink linkNext;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::Microsoft.SharePoint.WebControls.UIVersionedContent UIVersionedContent1;
        protected global::System.Web.UI.WebControls.SiteMapPath ContentMap;
        protected global::Microsoft.SharePoint.WebControls.UIVersionedContent UIVersionedContent2;
    }
}
