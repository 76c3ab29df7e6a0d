/*
 * Shows a site's document libraries in pages of 30, each with a drop-down of security policies,
 * and saves the chosen policy for each library. On every request OnPreRender rebinds the repeater
 * through RefreshData and SiteLibraries, which hand the page size, request, sort state and
 * navigation links to SPOperations.Paging and bind the returned PagedDataSource. On a postback a
 * header sort command runs first and changes srtColumn, srtOrder and newSort, so the rebinding
 * uses the new sort. LibPerm_ItemDataBound fills the header texts and each row's drop-down, and
 * BtnSave_Click reads every bound row back and updates that library's permission.
 */
namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.Utilities;
    using Microsoft.SharePoint.WebControls;
    using Microsoft.SharePoint.WebPartPages;
    using System.Runtime.Serialization.Json;
    using System.Linq;
    using System.IO.Compression;
    using global::Dorveren.WebParts.ContentAssistant.Classes.Core;
    using global::Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;

    public class LibraryPermission : LayoutsPageBase
    {
        #region Member Variables

        /// <summary>
        /// Rows per page, passed to PagingInfo in SiteLibraries.
        /// </summary>
        private const int PAGE_SIZE = 30;

        /// <summary>
        /// Requested sort column and direction, defaulting to column 1 and direction 1;
        /// LibPerm_ItemCommand may change them before SiteLibraries reads them later in the same
        /// request.
        /// </summary>
        int srtColumn = 1;

        int srtOrder = 1;

        /// <summary>
        /// Passed to the PagingInfo constructor; only LibPerm_ItemCommand sets it to true, during a
        /// sort postback.
        /// </summary>
        bool newSort = false;

        protected System.Web.UI.WebControls.Literal litSite;
        protected System.Web.UI.WebControls.Literal currentSite;
        /// <summary>
        /// Carry the previous sort between requests; LibPerm_ItemCommand parses both with
        /// int.Parse, so a value that is not an integer throws there.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField sortColumn;
        protected System.Web.UI.WebControls.HiddenField sortOrder;
        protected System.Web.UI.WebControls.Repeater libPerm;
        protected System.Web.UI.WebControls.Label mappingMessage;
        /// <summary>
        /// The previous link, ten page links and the next link, handed to PagingInfo as one array
        /// in that order.
        /// </summary>
        protected System.Web.UI.WebControls.HyperLink linkPrev;
        protected System.Web.UI.WebControls.HyperLink link1;
        protected System.Web.UI.WebControls.HyperLink link2;
        protected System.Web.UI.WebControls.HyperLink link3;
        protected System.Web.UI.WebControls.HyperLink link4;
        protected System.Web.UI.WebControls.HyperLink link5;
        protected System.Web.UI.WebControls.HyperLink link6;
        protected System.Web.UI.WebControls.HyperLink link7;
        protected System.Web.UI.WebControls.HyperLink link8;
        protected System.Web.UI.WebControls.HyperLink link9;
        protected System.Web.UI.WebControls.HyperLink link10;
        protected System.Web.UI.WebControls.HyperLink linkNext;
        protected System.Web.UI.WebControls.Button btnSave;
        protected Microsoft.SharePoint.WebControls.UIVersionedContent UIVersionedContent1;
        protected System.Web.UI.WebControls.SiteMapPath ContentMap;
        protected Microsoft.SharePoint.WebControls.UIVersionedContent UIVersionedContent2;

        #endregion

        #region Event Handlers

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Labels are set only on the first request; postbacks leave their texts as they are.
            if (!Page.IsPostBack)
            {
                // Passed as the only format argument to each localized string lookup.
                object likeConentAssistantTitle = new object();
                litSite.Text = ContentUtilities.GetLocalizedStringWithDefault(
                    "$Resources:WebParts_ContentAssistant_SubSite",
                    "Dorveren.ContentAssistant",
                    @"Sub-site",
                    new object[]
                {
                    likeConentAssistantTitle
                });

                Uri siteAbsoluteURI = new Uri(Microsoft.SharePoint.SPContext.Current.Site.Url);
                // The site URL is normalized through Uri and then joined to the assistant's site
                // path with a slash, and the result is shown in bold.
                currentSite.Text = @"<span style='font-size:12px;font-weight:bold;'>" +
                    string.Format(@"{0}/{1}", siteAbsoluteURI.AbsoluteUri, ContentConstants.ContentAssistantSiteURL) +
                    @"</span>";

                btnSave.Text = ContentUtilities.GetLocalizedStringWithDefault(
                    "$Resources:WebParts_ContentAssistant_SaveButton",
                    "Dorveren.ContentAssistant",
                    @"Save",
                    new object[] {
                        likeConentAssistantTitle });

                this.mappingMessage.Text = string.Empty;
            }
        }

        /// <summary>
        /// Runs after postback events such as LibPerm_ItemCommand and BtnSave_Click, so the
        /// rebinding shows the new sort and the saved policies.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            RefreshData();
        }

        protected void LibPerm_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // The policy list is rebuilt from SPOperations for every repeater item, including
            // header and footer items.
            List<ListItem> policyItems = new List<ListItem>();
            object likeConentAssistantTitle = new object();
            string defaultSelectItemText = ContentUtilities.GetLocalizedStringWithDefault(
                    "$Resources:WebParts_ContentAssistant_Configuration_Select",
                    "Dorveren.ContentAssistant",
                    @"Select...", new object[] {
                        likeConentAssistantTitle });
            string inheritedPermission = ContentUtilities.GetLocalizedStringWithDefault(
                    "$Resources:WebParts_ContentAssistant_Configuration_InheritPermissionFromParent",
                    "Dorveren.ContentAssistant",
                    @"This document library is inheriting permission(s) from parent, break the permission inheritance before setting the security policy.", new object[] {
                        likeConentAssistantTitle });


            // The first entry has an empty value, so leaving a row on "Select..." saves an empty
            // policy id.
            policyItems.Add(new ListItem(defaultSelectItemText, string.Empty));
            List<string> policies = SPOperations.GetSecurityPolicies();
            string[] policyParams;
            foreach (string policy in policies)
            {
                // Each policy string needs at least two non-empty lines, the display text first
                // and the value second; for example "Internal\nP1" gives the text "Internal" and
                // the value "P1". With fewer lines the index throws.
                policyParams = policy.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                policyItems.Add(new ListItem(policyParams[0], policyParams[1]));
            }


            // For the header item, the repeater's controls are scanned for the header row and its
            // two column titles are set.
            if (e.Item.ItemType == ListItemType.Header)
            {
                foreach (RepeaterItem control in this.libPerm.Controls)
                {
                    if (control.ItemType == ListItemType.Header)
                    {
                        ((Literal)control.FindControl("lpLibrary")).Text =
                            ContentUtilities.GetLocalizedStringWithDefault(
                            "$Resources:WebParts_ContentAssistant_Library",
                            "Dorveren.ContentAssistant",
                            @"Library", new object[] {
                        likeConentAssistantTitle });

                        ((Literal)control.FindControl("lpPolicy")).Text =
                            ContentUtilities.GetLocalizedStringWithDefault(
                            "$Resources:WebParts_ContentAssistant_SecurityPolicy",
                            "Dorveren.ContentAssistant",
                            @"Security Policy", new object[] {
                        likeConentAssistantTitle });
                    }
                }
            }

            switch (e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:

                    Library record = e.Item.DataItem as Library;
                    var ddlPolicy = new DropDownList();

                    var litLibName = (Literal)e.Item.FindControl("libName");
                    var hidLibId = (HiddenField)e.Item.FindControl("lpid");


                    ddlPolicy = (DropDownList)e.Item.FindControl("ddlPolicy");
                    hidLibId.Value = record.LibID;

                    // A library with its own permissions gets the full list, preselected by its
                    // stored PolicyID through the drop-down's Text.
                    if (record.HasUniquePermissions)
                    {
                        litLibName.Text = record.LibName;
                        ddlPolicy.Items.AddRange(policyItems.ToArray());
                        ddlPolicy.Text = record.PolicyID;
                    }
                    else
                    {
                        // A library that inherits permissions shows the localized notice under its
                        // name, and its drop-down is kept disabled on the "Select..." entry.
                        litLibName.Text = string.Format(@"{0}<br/><span>[{1}]</span>", record.LibName, inheritedPermission);
                        ddlPolicy.Items.AddRange(policyItems.ToArray());
                        ddlPolicy.SelectedIndex = 0;
                        ddlPolicy.Enabled = false;
                    }

                    break;
                // Footers, separators and other item types need no row setup.
                default:
                    return;
            }
        }

        /// <summary>
        /// Rebinds the list with the current sort and paging state.
        /// </summary>
        protected void DdlSites_SelectedIndexChanged(object sender, EventArgs e)
        {
            SiteLibraries();
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            string errorMessage =
                ContentUtilities.GetLocalizedStringWithDefault(
                   @"$Resources:WebParts_ContentAssistant_Configuration_ErrorWhileSavingPermission",
                       "Dorveren.ContentAssistant",
                       @"Error updating permissions, see the log",
                       new object[0]);


            // Only the rows bound on the current page are saved. Each row is updated on its own,
            // and a failure marks that row without stopping the loop.
            foreach (RepeaterItem item in libPerm.Items)
            {
                string library = ((Literal)item.FindControl(@"libName")).Text;
                string libraryId = ((HiddenField)item.FindControl(@"lpid")).Value;
                DropDownList ddlPolicy = (DropDownList)item.FindControl(@"ddlPolicy");
                var selectionError = (Literal)item.FindControl(@"selectionError");
                // The row's error text is cleared first, so only failures from this save are
                // shown.
                selectionError.Text = string.Empty;
                selectionError.Visible = false;
                string policyId = ddlPolicy.SelectedValue;

                Library policy = new Library(
                    library,
                    string.Empty,
                    libraryId,
                    policyId);

                // The Library carries the row's name, its id from the hidden field and the
                // selected policy value.
                bool IsSuccess = SPOperations.UpdateLibraryPermission(policy);
                if (!IsSuccess)
                {
                    selectionError.Text = @"<span style='color:red;'>" + errorMessage + @"</span>";
                    selectionError.Visible = true;
                }
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            // Sends the user to the site settings page under _layouts.
            string redirectUrl = Microsoft.SharePoint.SPContext.Current.Site.Url + @"/_layouts/settings.aspx";
            Response.Redirect(redirectUrl);
        }

        #endregion

        #region Private Methods

        private void RefreshData()
        {
            SiteLibraries();
        }

        private void SiteLibraries()
        {
            // Built from the page size, the current request and the sort flag; Paging also
            // receives the hidden sort fields and the navigation links.
            PagingInfo pagingInfo = new PagingInfo(PAGE_SIZE, Request, newSort);
            pagingInfo.RequestedSort = new[] { srtColumn, srtOrder };
            pagingInfo.PrevSort = new HiddenField[] { sortColumn, sortOrder };
            pagingInfo.screenID = PagingInfo.AdminScreen.LibraryPermissionMapping;
            pagingInfo.Navigation = new HyperLink[] { linkPrev, link1, link2, link3, link4, link5, link6, link7, link8, link9, link10, linkNext };

            // The items in the returned page are Library objects, which LibPerm_ItemDataBound
            // casts per row.
            PagedDataSource paginationList = SPOperations.Paging(pagingInfo);
            libPerm.DataSource = paginationList;
            libPerm.DataBind();
        }

        protected void LibPerm_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // The command name holds the column number after a 6-character prefix; for example, a
            // 6-character prefix followed by "2" gives column 2.
            int newSortColIndex = int.Parse(e.CommandName.Substring(6));

            // The last sort is read from the hidden fields because the srtColumn and srtOrder
            // fields start from their defaults on each request.
            srtColumn = int.Parse(sortColumn.Value);
            srtOrder = int.Parse(sortOrder.Value);

            // Clicking the same column again negates the direction (1 becomes -1, and -1 becomes
            // 1); clicking another column sorts it with direction 1.
            if (newSortColIndex == srtColumn)
            {
                srtOrder = -(srtOrder);
            }
            else
            {
                srtOrder = 1;
                srtColumn = newSortColIndex;
            }

            // Tells the PagingInfo built later in this request, during OnPreRender, that a new
            // sort was asked for.
            newSort = true;
        }


        #endregion
    }
}
