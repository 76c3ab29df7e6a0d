namespace Dorveren.WebParts.ContentAssistant
{
    public partial class ContentAssistantUserControl
    {
        protected global::Dorveren.CompanyOn.Core.CompanyOnCssIncludeExternal ContentAssistantCssInclude;

        protected global::System.Web.UI.UpdatePanel contentAssistantUpdatePanel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl contentListItem;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl searchListItem;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uploadListItem;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl noResultLabel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pleaseLabel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl UploadKeywordsLabel;
    }
}
