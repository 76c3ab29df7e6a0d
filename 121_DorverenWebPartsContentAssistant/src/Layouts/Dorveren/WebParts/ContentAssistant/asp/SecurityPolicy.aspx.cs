/*
 * Administers security policies on a layouts page: a repeater lists them one page at a time with
 * sorting, per-row view, edit and delete links, and a create button. Page_Load sets up the create
 * button and a client script variable, ItemCommand handles delete and sort requests, and
 * OnPreRender rebinds through RefreshData. The sort column and order shared between these steps
 * live in srtColumn, srtOrder and newSort for the current request, and in the sortColumn and
 * sortOrder hidden fields across postbacks. The client-side EditPolicy function opens the view,
 * edit and create dialogs, and each handler returns false so those clicks do not post back.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint.Administration;
using System.Security.AccessControl;
using System.Security.Principal;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class SecurityPolicy : LayoutsPageBase
    {
        /// <summary>
        /// Rows per page passed to the paging helper.
        /// </summary>
        private const int PAGE_SIZE = 30;
        /// <summary>
        /// Defaults used on any request without a sort command: column 1, ascending order 1.
        /// </summary>
        private int srtColumn = 1;
        private int srtOrder = 1;
        /// <summary>
        /// Set only by a sort command, telling the paging helper that RequestedSort is a new
        /// choice.
        /// </summary>
        private bool newSort;
        private int column;

        protected System.Web.UI.WebControls.Image imgCreatePolicy;
        protected LinkButton createPolicy;
        protected HiddenField sortColumn;
        protected HiddenField sortOrder;
        protected Repeater secPolicy;
        protected Label mappingMessage;
        protected HyperLink linkPrev;
        protected HyperLink link1;
        protected HyperLink link2;
        protected HyperLink link3;
        protected HyperLink link4;
        protected HyperLink link5;
        protected HyperLink link6;
        protected HyperLink link7;
        protected HyperLink link8;
        protected HyperLink link9;
        protected HyperLink link10;
        protected HyperLink linkNext;
        protected UIVersionedContent UIVersionedContent1;
        protected SiteMapPath ContentMap;
        protected UIVersionedContent UIVersionedContent2;

        protected void Page_Load(object sender, EventArgs e)
        {
            object scope = new object();
            if (!Page.IsPostBack)
            {
                // Enabling Create new Policy button
                createPolicy.Attributes.Add("onClick", "EditPolicy('new','');return false;");
                // These setups run only on the first request and are not reapplied on postbacks.
                createPolicy.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CreatePolicy", "Dorveren.ContentAssistant", "Create Policy", scope);

                // Adding image to Create new Policy link

               imgCreatePolicy.ImageUrl = ContentConstants.CreatePolicy;
            }
            // Registering javascript variables
            StringBuilder sb = new StringBuilder();

            // Registered on every request, postbacks included, so the client always has resTitle
            // defined.
            sb.Append("<script type='text/javascript'>");
            sb.Append("var resTitle='");
            sb.Append(ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SecurityPolicy", "Dorveren.ContentAssistant", "Security Policy", scope));
            sb.Append("';");
            sb.Append("</script>");
            // The fixed type and key pair means the block is emitted at most once per page.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "spTextResources", sb.ToString());
        }

        /// <summary>
        /// Rebinding in PreRender runs after ItemCommand, so any sort change made by a command is
        /// applied to this render. base.OnPreRender is called after rebinding.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            RefreshData();
            base.OnPreRender(e);
        }

        /// <summary>
        /// Populates header text before binding data to gridview
        /// Enables Edit and Delete images control of complete row
        /// Enables Edit or Delete image links depending on the Internal Flag Data
        /// </summary>
        protected void SecPolicy_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            object scope = new object();
            // When the header item binds, its four column titles are filled with localized text;
            // the loop finds the header among the repeater's controls.
            if (e.Item.ItemType == ListItemType.Header)
            {
                foreach (RepeaterItem item in secPolicy.Controls)
                {
                    if (item.ItemType == ListItemType.Header)
                    {
                        ((Literal)item.FindControl("spNameHead")).Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_PolicyName", "Dorveren.ContentAssistant", "Name", scope);
                        ((Literal)item.FindControl("spDescHead")).Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_PolicyDescription", "Dorveren.ContentAssistant", "Description", scope);
                        ((Literal)item.FindControl("spEditHead")).Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_EditPopUp_ButtonEditLabel", "Dorveren.ContentAssistant", "Edit", scope);
                        ((Literal)item.FindControl("spDeleteHead")).Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Delete", "Dorveren.ContentAssistant", "Delete", scope);
                    }
                }
            }

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Policy item = e.Item.DataItem as Policy;
                ((Literal)e.Item.FindControl("spDesc")).Text = SPHttpUtility.HtmlEncode(item.PolDesc);
                LinkButton lnkPolID = (LinkButton)e.Item.FindControl("policyID");
                lnkPolID.Text = item.PolName;
                LinkButton lnkEdit = (LinkButton)e.Item.FindControl("lnkButtonEdit");
                LinkButton lnkDelete = (LinkButton)e.Item.FindControl("lnkDelete");
                HtmlImage imageEdit = (HtmlImage)e.Item.FindControl("imgEdit");
                HtmlImage imageDelete = (HtmlImage)e.Item.FindControl("imgDelete");             

                // A DorverenContent value of 0 marks an editable policy, and 1 marks a view-only
                // snapshot with edit and delete disabled. Other values get no client handlers.
                if (item.DorverenContent == 0)
                {
                    lnkPolID.Attributes.Add("onClick", "EditPolicy('view','" + item.PolID + "');return false;");
                    lnkEdit.Attributes.Add("onClick", "EditPolicy('edit','" + item.PolID + "');return false;");
                    string confirmDelete = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_ConfirmDelete", "Dorveren.ContentAssistant", "Confirm delete", scope);
                    
                    // Read back in SecPolicy_ItemCommand to choose which policy to delete.
                    lnkDelete.CommandArgument = item.PolID;
                    imageEdit.Src = ContentConstants.EditIcon;
                    // A policy that is still attached gets a disabled delete icon and button, so
                    // only unattached policies can be deleted from this grid.
                    if (SPOperations.IsPolicyAttached(item.PolID))
                    {
                        imageDelete.Src = ContentConstants.DelDisabledIcon;
                        lnkDelete.Enabled = false;
                    }
                    else
                    {
                        // The localized text is encoded as a JavaScript string literal so quotes
                        // in it cannot break the script; cancelling the confirm returns false and
                        // stops the postback.
                        lnkDelete.OnClientClick = string.Format("return confirm('{0}')", SPHttpUtility.EcmaScriptStringLiteralEncode(confirmDelete));
                        imageDelete.Src = ContentConstants.DelEnabledIcon;
                    }

                }
                else if (item.DorverenContent == 1)
                {
                    lnkPolID.Attributes.Add("onClick", "EditPolicy('snap','" + item.PolID + "');return false;");
                    imageEdit.Src = ContentConstants.EditDisabledIcon;
                    imageDelete.Src = ContentConstants.DelDisabledIcon;
                    lnkEdit.Enabled = false;
                    lnkDelete.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Redirects to the page for creating a new security policy
        /// </summary>
        protected void LnkNew_Click(object sender, EventArgs e)
        {
            // The new-policy page is addressed under the current site collection URL with
            // action=new.
            string redirectUrl = SPContext.Current.Site.Url + "/_layouts/Dorveren.WebParts/ContentAssistant/asp/PolicyDefinition.aspx?action=new";
            // Response.Redirect with only a URL ends the current response.
            Response.Redirect(redirectUrl);
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            // Sends the user back to the site settings page of the current site collection.
            string redirectUrl = SPContext.Current.Site.Url + "/_layouts/settings.aspx";
            Response.Redirect(redirectUrl);
        }

        /// <summary>
        /// Delete the Selected Security Policy from the Policy Administration Grid
        /// </summary>
        protected void SecPolicy_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Any command other than the delete link is treated as a sort request.
            if (e.CommandName == "lnkDelete")
            {
                LinkButton lnkDelete = (LinkButton)e.Item.FindControl("lnkDelete");
                string secPolicyID = lnkDelete.CommandArgument;
                int result = SPOperations.DeletePolicy(secPolicyID);
                // Result 0 rebinds at once, and OnPreRender binds again afterwards; result 2 shows
                // a red error message, and any other result leaves the page unchanged.
                if (result == 0)
                {
                    RefreshData();
                }
                else if (result == 2)
                {
                    mappingMessage.ForeColor = System.Drawing.Color.Red;
                    mappingMessage.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DeletePolicyError", "Dorveren.ContentAssistant", "Delete error", new object());
                }
            }
            else
            {
                // Everything after the first six characters of the command name is parsed as the
                // column number; a non-numeric rest throws FormatException.
                int column = int.Parse(e.CommandName.Substring(6));
                // The previous sort comes from the hidden fields, which carry it across the
                // postback.
                srtColumn = int.Parse(sortColumn.Value);
                srtOrder = int.Parse(sortOrder.Value);
                // Clicking the current column flips the order: hidden values 2 and 1 with a click
                // on column 2 give column 2, order -1. Clicking column 4 instead gives column 4,
                // order 1.
                if (column == srtColumn)
                {
                    srtOrder = -srtOrder;
                }
                else
                {
                    srtOrder = 1;
                    srtColumn = column;
                }
                newSort = true;
            }
        }

        /// <summary>
        /// Populates the listed security policies areas on any event change
        /// </summary>
        private void RefreshData()
        {            
            // newSort is true only after a sort command this request, so other requests pass the
            // default 1 and 1 with newSort false.
            PagingInfo paginginfo = new PagingInfo(PAGE_SIZE, Request, newSort);

            paginginfo.RequestedSort = new int[2] { srtColumn, srtOrder };
            // The hidden fields are handed over together with the requested sort so the paging
            // helper sees both the previous and the requested sort.
            paginginfo.PrevSort = new HiddenField[2] { sortColumn, sortOrder };
            paginginfo.screenID = PagingInfo.AdminScreen.SecurityPolicyAdministration;
            // Twelve navigation links: previous, ten page number links and next, in that order.
            paginginfo.Navigation = new HyperLink[12]{linkPrev,link1,link2,link3,link4,link5,link6,link7,link8,link9,link10,linkNext};
            PagedDataSource pageddt = SPOperations.Paging(paginginfo);
            // Binding raises SecPolicy_ItemDataBound for the header and each row.
            secPolicy.DataSource = pageddt;
            secPolicy.DataBind();
        }
    }
}
