/*
 * Lists entity type mappings in a paged, sortable repeater and hands create, view, edit and snap
 * requests to a client-side EditEntityTypeMapping call, with a mode string and the row's EMID.
 * Page_PreRender runs after the repeater's postback events, so a sort chosen in
 * EntityMapping_ItemCommand is already in srtColumn, srtOrder and newSort when RefreshData builds
 * a PagingInfo and binds the data source that SPOperations.Paging returns.
 * EntityMapping_ItemDataBound fills the header captions and the row cells, and rows whose
 * DorverenContent is 1 get disabled edit and delete controls. Deletes run on the server through
 * the repeater command and rebind the list on success.
 */
using Microsoft.SharePoint;
using System;
using System.Web;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core.Util;
using System.Web.UI.HtmlControls;
using Dorveren.CompanyOn.Core.Impl;

namespace Dorveren.CompanyOn.Core
{
    public class EntityTypeMapping : WorkspaceLayoutBase
    {
        /// <summary>
        /// Number of rows bound per page, passed to PagingInfo in RefreshData.
        /// </summary>
        private const int PAGE_SIZE = 30;

        protected LinkButton createMapping;

        protected Repeater entityMapping;

        protected Label etMappingMessage;

        protected Image imgCreate;

        /// <summary>
        /// These hold the sort column and order from the previous request.
        /// EntityMapping_ItemCommand reads them to decide whether a header click flips the order or
        /// resets it, and RefreshData passes them to PagingInfo as PrevSort.
        /// </summary>
        protected HiddenField sortColumn;
        protected HiddenField sortOrder;

        /// <summary>
        /// HyperLink to move previous Page!
        /// </summary>
        protected HyperLink linkPrev;
        /// <summary>
        /// HyperLink 1 in the paging.
        /// </summary>
        protected HyperLink link1;
        /// <summary>
        /// HyperLink 2 in the paging.
        /// </summary>
        protected HyperLink link2;
        /// <summary>
        /// HyperLink 3 in the paging.
        /// </summary>
        protected HyperLink link3;
        /// <summary>
        /// HyperLink 4 in the paging.
        /// </summary>
        protected HyperLink link4;
        /// <summary>
        /// HyperLink 5 in the paging.
        /// </summary>
        protected HyperLink link5;
        /// <summary>
        /// HyperLink 6 in the paging.
        /// </summary>
        protected HyperLink link6;
        /// <summary>
        /// HyperLink 7 in the paging.
        /// </summary>
        protected HyperLink link7;
        /// <summary>
        /// HyperLink 8 in the paging.
        /// </summary>
        protected HyperLink link8;
        /// <summary>
        /// HyperLink 9 in the paging.
        /// </summary>
        protected HyperLink link9;
        /// <summary>
        /// HyperLink 10 in the paging.
        /// </summary>
        protected HyperLink link10;
        /// <summary>
        /// HyperLink Next to move to next page.
        /// </summary>
        protected HyperLink linkNext;
        /// <summary>
        /// The requested sort starts as column 1, order 1 on every request, and is overwritten only
        /// when a sort command arrives in this postback.
        /// </summary>
        private int srtColumn = 1;
        private int srtOrder = 1;
        /// <summary>
        /// Page_PreRender overwrites this with the localized title on every request.
        /// </summary>
        public string dialogTitle = "Entity Type Mapping";
        /// <summary>
        /// True only after a sort command in this postback, and RefreshData hands it to PagingInfo.
        /// </summary>
        bool newSort = false;

        /// <summary>
        /// Trigerred during the Page Prerender stage.
        /// </summary>
        /// <param name="sender">Who invokes it.</param>
        /// <param name="e">The event that trigerres it.</param>
        protected override void Page_PreRender(object sender, EventArgs e)
        {
            dialogTitle = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMapping_Title",
                                                                    Constants.CompanyOnResourceFile);
            // The link's handler, text and icon are set only on first load, and view state carries
            // them across postbacks.
            if (!Page.IsPostBack)
            {
                // 'new' with an empty id is one of the action values the editor page switches on,
                // and return false keeps the link from posting back.
                this.createMapping.Attributes.Add("onClick", "EditEntityTypeMapping('new','');return false;");
                this.createMapping.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_CreateMapping",
                                                                    Constants.CompanyOnResourceFile); ;
                this.imgCreate.ImageUrl = SPOperations.CreateIcon;
            }

            // This runs on first load and on every postback, after any command handler, so the
            // list reflects a delete or sort made in this request.
            RefreshData();
        }

        /// <summary>
        /// Refreshes the Entity Mapping Values after any operation on them.
        /// </summary>
        private void RefreshData()
        {

            // PagingInfo is built from the request and newSort, and the sort, screen and
            // navigation settings below must be in place before SPOperations.Paging reads them.
            PagingInfo pi = new PagingInfo(PAGE_SIZE, Request, newSort);
            pi.RequestedSort = new int[2] { srtColumn, srtOrder };
            pi.PrevSort = new HiddenField[2] { this.sortColumn, this.sortOrder };
            pi.screenID = PagingInfo.AdminScreen.EntityTypeMapping;
            // The order matters: the previous link comes first, then the ten numbered links, with
            // the next link last, twelve in all.
            pi.Navigation = new HyperLink[12] { linkPrev, link1, link2, link3, link4, link5, link6, link7, link8, link9, link10, linkNext };

            PagedDataSource pds = SPOperations.Paging(pi);

            entityMapping.DataSource = pds;
            // DataBind raises EntityMapping_ItemDataBound once for the header and once per row of
            // the current page.
            entityMapping.DataBind();
        }

        protected void EntityMapping_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Header)
            {
                ((Literal)e.Item.FindControl("emAppETypeHead")).Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_ApplicationEntityType",
                                                                    Constants.CompanyOnResourceFile);
                ((Literal)e.Item.FindControl("emLogIDPfxHead")).Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_LogicalIdPrefix",
                                                                    Constants.CompanyOnResourceFile);
                ((Literal)e.Item.FindControl("emETValueHead")).Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_DorverenEntityType",
                                                                    Constants.CompanyOnResourceFile);
                ((Literal)e.Item.FindControl("emDescHead")).Text = Utilities.GetLocalizedString("$Resources:Shell_DorverenBusinessContextAttribute_Description",
                                                                    Constants.CompanyOnResourceFile);
                ((Literal)e.Item.FindControl("emEditHead")).Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Edit",
                                                                    Constants.CompanyOnResourceFile);
                ((Literal)e.Item.FindControl("emDeleteHead")).Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Delete",
                                                                    Constants.CompanyOnResourceFile);
            }          

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem ) // Sets the values for body.(populates rows)
            {
                // Each data item is expected to be an EntityTypeMap, and the as-cast yields null
                // for anything else.
                EntityTypeMap etMap = e.Item.DataItem as EntityTypeMap;

                LinkButton appEType = (LinkButton)e.Item.FindControl("emAppEType");
                // The values are HTML-encoded because the Text of a LinkButton or Literal is
                // written into the page as markup.
                appEType.Text = HttpUtility.HtmlEncode(etMap.AppEntityType);
                appEType.Attributes.Add("onClick", "EditEntityTypeMapping('view','" + etMap.EMID.ToString() + "');return false;");

                Literal emLogPfx = (Literal)e.Item.FindControl("emLogIDPfx");
                emLogPfx.Text = HttpUtility.HtmlEncode(etMap.LogIDPrefix);

                Literal emETValue = (Literal)e.Item.FindControl("emETValue");
                emETValue.Text = HttpUtility.HtmlEncode(etMap.ETValue);

                Literal emDesc = (Literal)e.Item.FindControl("emDesc");
                emDesc.Text = HttpUtility.HtmlEncode(etMap.Description);

                LinkButton emEdit = (LinkButton)e.Item.FindControl("lnkButtonEdit");
               
                LinkButton emDel = (LinkButton)e.Item.FindControl("lnkDelete");  
                
                // Rows flagged as Dorveren content (value 1) are read-only here. They open in snap
                // mode, and edit and delete are suppressed on the client.
                if(etMap.DorverenContent == 1)
                {
                    //Disable edit and delete options
                    appEType.Attributes.Add("onClick", "EditEntityTypeMapping('snap','" + etMap.EMID.ToString() + "');return false;");

                    // Returning false cancels the click, so the edit link does nothing for
                    // read-only rows.
                    emEdit.Attributes.Add("onClick", "return false;");

                    string confirmMessage = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_ConfirmDelEntityTypeMap",
                                                                    Constants.CompanyOnResourceFile);
                    emDel.OnClientClick = string.Format("return false", confirmMessage.Replace("'", "\\'"));
                    // CommandArgument is still set, but the client handler returns false, so no
                    // delete postback follows.
                    emDel.CommandArgument = etMap.EMID.ToString();

                    HtmlImage emImg = (HtmlImage)e.Item.FindControl("imgEdit");
                    // The disabled icons mark the row as read-only.
                    emImg.Src = SPOperations.EditDisabledIcon;
                    
                    emImg = (HtmlImage)e.Item.FindControl("imgDelete");
                    emImg.Src = SPOperations.DelDisabledIcon;
                    
                }
                else
                {
                    appEType.Attributes.Add("onClick", "EditEntityTypeMapping('view','" + etMap.EMID.ToString() + "');return false;");

                    emEdit.Attributes.Add("onClick", "EditEntityTypeMapping('edit','" + etMap.EMID.ToString() + "');return false;"); 

                    string confirmMessage = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_ConfirmDelEntityTypeMap",
                                                                    Constants.CompanyOnResourceFile);
                    // Single quotes are escaped because the message sits inside a single-quoted
                    // JavaScript string, so "Don't delete?" becomes confirm('Don\'t delete?').
                    // Declining cancels the postback, and accepting lets the delete command reach
                    // EntityMapping_ItemCommand.
                    emDel.OnClientClick = string.Format( "return confirm('{0}')", confirmMessage.Replace("'", "\\'") );
                    // The EMID travels as CommandArgument, and EntityMapping_ItemCommand reads it
                    // back from the row's lnkDelete control.
                    emDel.CommandArgument = etMap.EMID.ToString();

                    HtmlImage emImg = (HtmlImage)e.Item.FindControl("imgEdit");
                    emImg.Src = SPOperations.EditIcon;
                    
                    emImg = (HtmlImage)e.Item.FindControl("imgDelete");
                    emImg.Src = SPOperations.DelEnabledIcon;
                }
            }
        }
        
        /// <summary>
        /// Trigerred when Edit or Delete is clicked. It displays the respective response.
        /// </summary>
        /// <param name="source">Who invokes it.</param>
        /// <param name="e">The event the trigerres it.</param>
        protected void EntityMapping_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Any command other than lnkDelete is treated as a sort command.
            if (e.CommandName == "lnkDelete")
               {
                 LinkButton lb = (LinkButton)e.Item.FindControl("lnkDelete");
                 string id = lb.CommandArgument;

                 // A result of 0 rebinds the list and 2 shows a red localized error. Any other
                 // value leaves the page as it is.
                 int result = SPOperations.DeleteEntityTypeMap(id);
                 if (result == 0)
                    {
                        // Page_PreRender binds the list again after this.
                        RefreshData();
                    }
                 else if(result == 2)
                 {
                     etMappingMessage.BackColor = System.Drawing.Color.Red;
                     etMappingMessage.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_ErrordelEntityTypeMap",
                                                                                    Constants.CompanyOnResourceFile).Replace("'", "\\'");
                 }

               }
            else
            {
                // The command name's characters from index 6 on must parse as a column number, so
                // six letters followed by 3 give n = 3. A non-numeric tail throws FormatException.
                int n = int.Parse(e.CommandName.Substring(6));
                srtColumn = int.Parse(this.sortColumn.Value);
                srtOrder = int.Parse(this.sortOrder.Value);
                // Worked case: with a previous sort of column 3, order 1, clicking column 3 gives
                // order -1. Clicking column 5 instead gives column 5, order 1.
                if (n == srtColumn)
                {
                    srtOrder = -srtOrder;
                }
                else
                {
                    srtOrder = 1;
                    srtColumn = n;
                }

                // This tells RefreshData, which runs in Page_PreRender, that this request carries
                // a new sort.
                newSort = true;
            }
        }
    }
}
