namespace EvroLix.WebServices.Forms
{
    public partial class SelectMemberAction
    {
        protected global::System.Web.UI.WebControls.ImageButton btnSuppress;
        protected global::System.Web.UI.WebControls.Label lblSearchString;
        protected global::System.Web.UI.WebControls.TextBox txtSearchString;
        protected global::System.Web.UI.WebControls.ImageButton btnFindAllInAll;
        protected global::System.Web.UI.WebControls.ImageButton btnFindAllInPrevious;
        protected global::System.Web.UI.WebControls.ImageButton btnNext;
        protected global::System.Web.UI.WebControls.ImageButton btnPrevious;
        protected global::System.Web.UI.WebControls.ImageButton btnRefresh;
        protected global::System.Web.UI.WebControls.Panel pnlMemberContainer;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tvMemberContainer;
        protected global::System.Web.UI.WebControls.Table TableDetail;
        protected global::System.Web.UI.WebControls.TableRow TableRow1;
        protected global::System.Web.UI.WebControls.Panel pnlMessageContainer;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblErrorMessageContainer;
        protected global::System.Web.UI.WebControls.Label lblErrorMessage;
        protected global::System.Web.UI.WebControls.Button btnOk;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden T_ObjectId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden T_ListId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden T_SelectedMember;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden T_InstanceId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden scrollPos;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden T_Dummy;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden T_LastHighlight;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden T_ColumnCaptionName;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden T_IsMemberSelected;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden T_IsError;
    }
}
