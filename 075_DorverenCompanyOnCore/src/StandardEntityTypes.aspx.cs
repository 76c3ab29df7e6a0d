/*
 * Lists entity types in a repeater, PAGE_SIZE (30) per page, with numbered navigation links and
 * column sorting. Click handlers run before Page_PreRender in the ASP.NET lifecycle.
 * EntityType_ItemCommand therefore updates the sort fields first, and Page_PreRender then calls
 * RefreshData, which builds a PagingInfo from those fields and binds the page from
 * SPOperations.Paging. EntityType_ItemDataBound localizes the header and wires each row to open
 * the editor dialog through the client function EditEntityType in mode view, edit or snap. Deletes
 * from a row go through EntityType_ItemCommand.
 */
using System;
using Microsoft.SharePoint;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.WebControls;
using Dorveren.CompanyOn.Core.Util;

namespace Dorveren.CompanyOn.Core
{
    public partial class StandardEntityTypes : WorkspaceLayoutBase
    {
        private const int PAGE_SIZE = 30;
        public string dialogTitle = "Standard Entity Types";
        /// <summary>
        /// Sort column number, replaced from the sortColumn hidden field when a sort command is
        /// handled.
        /// </summary>
        private int srtColumn = 1;  
        private int srtOrder = 1;// 1 =asc,-1=des
        /// <summary>
        /// True only during a request whose sort command was handled, telling PagingInfo that the
        /// sort changed.
        /// </summary>
        private bool newSort;

        /// <summary>
        /// PreRender rather than Load is used so that the sort or delete handled by ItemCommand is
        /// already in place before the data is bound.
        /// </summary>
        protected override void Page_PreRender(object sender, EventArgs e)
        {
            dialogTitle = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_Title", Constants.CompanyOnResourceFile);
            if (!Page.IsPostBack)
            {
                // Returning false keeps the link from posting back, so only the client dialog
                // opens.
                createEType.Attributes.Add("onClick", "EditEntityType('new','');return false;");
                createEType.Text = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_CreateEntityType", Constants.CompanyOnResourceFile);
                imgCreate.ImageUrl = Dorveren.CompanyOn.Core.Util.SPOperations.CreateIcon;
            }
            RefreshData();
        }

        private void RefreshData()
        {
            // The hidden fields sortColumn/sortOrder carry the previous sort between requests, and
            // the twelve links (prev, 1–10, next) are handed over for paging navigation.
            PagingInfo oPageInfo = new PagingInfo(PAGE_SIZE, Request, newSort);
            oPageInfo.RequestedSort = new int[] { srtColumn, srtOrder };
            oPageInfo.PrevSort = new HiddenField[] { sortColumn, sortOrder };
            oPageInfo.screenID = PagingInfo.AdminScreen.StandardEntityTypes;
            oPageInfo.Navigation = new HyperLink[] { linkPrev, link1, link2, link3, link4, link5, link6, link7, link8, link9, link10, linkNext };
            PagedDataSource pagedData = Dorveren.CompanyOn.Core.Util.SPOperations.Paging(oPageInfo);
            entityTypes.DataSource = pagedData;
            entityTypes.DataBind();
        }

        protected void EntityType_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Header)
            {
                ((Literal)e.Item.FindControl("etETypeHead")).Text = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_EntityType", Constants.CompanyOnResourceFile);
                ((Literal)e.Item.FindControl("etDescHead")).Text = Utilities.GetLocalizedString("$Resources:Shell_DorverenBusinessContextAttribute_Description", Constants.CompanyOnResourceFile);
                ((Literal)e.Item.FindControl("etClassHead")).Text = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_Classification", Constants.CompanyOnResourceFile);
                ((Literal)e.Item.FindControl("etEdit")).Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Edit", Constants.CompanyOnResourceFile);
                ((Literal)e.Item.FindControl("etDelete")).Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Delete", Constants.CompanyOnResourceFile);
            }

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Classification indexes this array directly, so it must be 0, 1 or 2. For
                // example, 1 shows the "Master" text.
                string[] classArray = new string[] { Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_Unknown", Constants.CompanyOnResourceFile), Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_Master", Constants.CompanyOnResourceFile), Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_Trans", Constants.CompanyOnResourceFile) };
                EntityType et = e.Item.DataItem as EntityType;
                LinkButton etName = (LinkButton)e.Item.FindControl("etValue");
                // Name and description are HTML-encoded because the Text of LinkButton and Literal
                // is written to the page as is.
                etName.Text = System.Web.HttpUtility.HtmlEncode(et.ETValue);
                ((Literal)e.Item.FindControl("etDesc")).Text = System.Web.HttpUtility.HtmlEncode(et.Description);
                ((Literal)e.Item.FindControl("etClass")).Text = classArray[et.Classification];
                LinkButton lnkEdit = (LinkButton)e.Item.FindControl("lnkEdit");
                LinkButton lnkDelete = (LinkButton)e.Item.FindControl("lnkDelete");
                HtmlImage imgEdit = (HtmlImage)e.Item.FindControl("imgEdit");
                HtmlImage imgDelete = (HtmlImage)e.Item.FindControl("imgDelete");

                // DorverenContent 0 means a user-created type. Any other value is treated as
                // built-in: the row opens in snap mode and both edit and delete are disabled.
                if (et.DorverenContent == 0)// user created types are editable
                {
                    etName.Attributes.Add("onClick", "EditEntityType('view','" + et.ETID.ToString() + "');return false;");
                    lnkEdit.Attributes.Add("onClick", "EditEntityType('edit','" + et.ETID.ToString() + "');return false;");
                    imgEdit.Src = Dorveren.CompanyOn.Core.Util.SPOperations.EditIcon;
                    // A type still in use keeps delete disabled; otherwise delete gets a confirm
                    // prompt and the id as CommandArgument.
                    if (Dorveren.CompanyOn.Core.Util.SPOperations.IsEntityTypeBound(et.ETValue))
                    {
                        imgDelete.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelDisabledIcon;
                        lnkDelete.Enabled = false;
                    }
                    else
                    {
                        imgDelete.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelEnabledIcon;
                        lnkDelete.OnClientClick = string.Format("return confirm('{0}')", Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_ConfirmDelEntityType", Constants.CompanyOnResourceFile).Replace("'", "\\'"));
                        lnkDelete.CommandArgument = et.ETID.ToString();
                    }
                }
                else
                {// dissable internal types from editing
                    etName.Attributes.Add("onClick", "EditEntityType('snap','" + et.ETID.ToString() + "');return false;");
                    lnkEdit.Enabled = false;
                    lnkDelete.Enabled = false;
                    imgEdit.Src = Dorveren.CompanyOn.Core.Util.SPOperations.EditDisabledIcon;
                    imgDelete.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelDisabledIcon;
                }
            }
        }

        protected void EntityType_ItemCommand(
            object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "lnkDelete")
            {
                LinkButton lnkAction = (LinkButton)e.Item.FindControl("lnkDelete");
                string etID = lnkAction.CommandArgument;
                // The id is read back from the row's delete link, where ItemDataBound stored it.
                int deleteEntityTypeResult = Dorveren.CompanyOn.Core.Util.SPOperations.DeleteEntityType(etID);
                if(deleteEntityTypeResult == 0)
                {
                    RefreshData();
                }
                else if(deleteEntityTypeResult == 2)
                {
                    etypeMessage.BackColor = System.Drawing.Color.Red;
                    // Result 2 shows a localized error on the page; any result other than 0 or 2
                    // does nothing.
                    etypeMessage.Text = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_ErrorDelEntityType", Constants.CompanyOnResourceFile).Replace("'", "\\'");
                }
            }
            else
            {
                // Any other command is taken as a sort request; the text after its first six
                // characters is the column number, so a command name ending in "3" after that
                // prefix gives column 3.
                int sortCol = int.Parse(e.CommandName.Substring(6));
                srtColumn = int.Parse(sortColumn.Value);
                srtOrder = int.Parse(sortOrder.Value);
                // Clicking the current column flips the order between 1 and -1; another column
                // starts ascending. For example, with column 2 ascending, clicking column 2 gives
                // -1, and clicking column 4 gives column 4 with order 1.
                if (sortCol == srtColumn)
                {
                    srtOrder = -1 * srtOrder;
                }
                else
                {
                    srtOrder = 1;
                    srtColumn = sortCol;
                }
                newSort = true;
            }
        }
    }
}
