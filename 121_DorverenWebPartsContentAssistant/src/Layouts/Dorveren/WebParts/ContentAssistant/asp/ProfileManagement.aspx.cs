/*
 * Shows profiles in a paged, sortable repeater. Users can switch each profile's active flag,
 * delete a profile, or open client-side edit and library-user dialogs. Page_PreRender rebinds the
 * repeater through RefreshData only when the hidden setSave field holds "0". ASP.NET runs postback
 * handlers before PreRender, so the sort column, order and newSort flag set in ProfMgr_ItemCommand
 * are already in place when RefreshData hands them to SPOperations.Paging. BtnSave_Click writes
 * each row's checkbox state back and rebinds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;
using System.Drawing;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public partial class ProfileManagement : LayoutsPageBase
    {
        /// <summary>
        /// Number of rows per page, passed to PagingInfo in RefreshData.
        /// </summary>
        private const int PAGE_SIZE = 30;
        /// <summary>
        /// Default sort state of column 1 and order 1. Only the sort branch of ProfMgr_ItemCommand
        /// overwrites these, so any other request asks Paging for these defaults.
        /// </summary>
        private int srtColumn = 1;
        private int srtOrder = 1;
        /// <summary>
        /// Set to true only after a sort command in the current request, and passed to the
        /// PagingInfo constructor.
        /// </summary>
        private bool newSort = false;

        protected void Page_PreRender(Object sender, EventArgs e)
        {
            object o = new object();

            // Labels and client handlers are set on the first load only, and view state carries
            // them across postbacks.
            if (!Page.IsPostBack)
            {
                imgCreate.ImageUrl = Classes.Core.ContentConstants.CreatePolicy;

                // Returning false stops the link's own postback, so only the client script runs.
                createProfile.Attributes.Add("onClick", "EditProfile('new','');return false;");
                createProfile.Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CreateProfile", "Dorveren.ContentAssistant", "Create Profile", o);

                libUsers.Attributes.Add("onClick", "LibraryUsers();return false;");
                libUsers.Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_LibraryUsers", "Dorveren.ContentAssistant", "Library Users", o);

                btnSave.Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save", o);
            }

            StringBuilder sbScript = new StringBuilder();
            sbScript.Append("<script type='text/javascript'>");
            sbScript.Append("var resEditTitle='");
            sbScript.Append(Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_LibMgmtProfile", "Dorveren.ContentAssistant", "Library Management Profile", o));
            sbScript.Append("';");
            sbScript.Append("var resLibUsersTitle='");
            sbScript.Append(Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_LibraryUsers", "Dorveren.ContentAssistant", "Library Users", o));
            sbScript.Append("';");
            sbScript.Append("</script>");
            // Emitted on every request so client dialogs can read the localized titles. A block
            // registered with the same type and key is emitted only once per page.
            Page.ClientScript.RegisterClientScriptBlock(base.GetType(), "spTextResources", sbScript.ToString());

            // With any value other than "0" the repeater is not rebound here and keeps the rows
            // restored from view state.
            if (setSave.Value == "0")
                 RefreshData();
        }

        /// <summary>
        /// Runs once per repeater item while RefreshData calls DataBind, for the header and for
        /// each profile row.
        /// </summary>
        protected void ProfMgr_ItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            object o = new object();

            if (e.Item.ItemType == ListItemType.Header)
            {
                // Searches the repeater's child controls for the header item and fills its column
                // captions.
                foreach (RepeaterItem ri in profMgr.Controls)
                {
                    if(ri.ItemType == ListItemType.Header)
                    {
                        ((Literal)ri.FindControl("hdProfileId")).Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_ProfileId", "Dorveren.ContentAssistant", "Profile Id", o);
                        ((Literal)ri.FindControl("hdEntityType")).Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_EntityType", "Dorveren.ContentAssistant", " Dorveren Entity Type", o);
                        ((Literal)ri.FindControl("hdAccountingEntity")).Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_AcctEntity", "Dorveren.ContentAssistant", "Accounting Entity", o);
                        ((Literal)ri.FindControl("hdLocation")).Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_Location", "Dorveren.ContentAssistant", "Location", o);
                        ((Literal)ri.FindControl("hdLibrary")).Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DocumentLibrary", "Dorveren.ContentAssistant", "Document Library", o);
                        ((Literal)ri.FindControl("hdActive")).Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Active", "Dorveren.ContentAssistant", "Active", o);
                        ((Literal)ri.FindControl("hdEdit")).Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_EditPopUp_ButtonEditLabel", "Dorveren.ContentAssistant", "Edit", o);
                        ((Literal)ri.FindControl("hdDelete")).Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Delete", "Dorveren.ContentAssistant", "Delete", o);
                    }
                }
            }

            // Data rows expect a Profile; the "as" cast gives null for any other data item type.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Classes.UserSecurity.Profile p = e.Item.DataItem as Classes.UserSecurity.Profile;

                ((Literal)e.Item.FindControl("pmEntityType")).Text = HttpUtility.HtmlEncode(p.EntityType);
                ((Literal)e.Item.FindControl("pmAccountingEntity")).Text = HttpUtility.HtmlEncode(p.AccountingEntity);
                ((Literal)e.Item.FindControl("pmLocation")).Text = HttpUtility.HtmlEncode(p.Location);

                LinkButton profileId = (LinkButton)e.Item.FindControl("pmProfileId");
                profileId.Text = HttpUtility.HtmlEncode(p.ProfileId);

                CheckBox pmActive = (CheckBox)e.Item.FindControl("pmActive");
                pmActive.Checked = p.IsActive;
                // Stores the numeric profile ID on the checkbox so BtnSave_Click can map each row
                // back to its profile on postback.
                pmActive.Attributes.Add("profileid", p.ID.ToString());

                LinkButton library = (LinkButton)e.Item.FindControl("pmLibrary");
                library.Text = HttpUtility.HtmlEncode(p.Library);
                // The library name is encoded as a script string literal because it is placed
                // inside quotes in the onclick handler.
                library.Attributes.Add("onClick", "LibraryUsers('" + SPHttpUtility.EcmaScriptStringLiteralEncode(p.Library) + "');return false;");

                LinkButton editButton = (LinkButton)e.Item.FindControl("lnkbuttonEdit");
                LinkButton delButton = (LinkButton)e.Item.FindControl("lnkDelete");
                // delImg holds the "imgEdit" control and receives the edit icons, while editImg
                // holds "imgDelete" and receives the delete icons.
                HtmlImage delImg = (HtmlImage)e.Item.FindControl("imgEdit");
                HtmlImage editImg = (HtmlImage)e.Item.FindControl("imgDelete");

                // Only profiles with DorverenContent 0 can be edited or deleted. Any other value
                // opens a read-only 'snap' view with both buttons disabled.
                if (p.DorverenContent == 0)
                {
                    // Editable profiles open in 'view' mode from the ID link and in 'edit' mode
                    // from the edit button.
                    profileId.Attributes.Add("onClick", "EditProfile('view','" + p.ID.ToString() + "');return false;");

                    editButton.Attributes.Add("onClick", "EditProfile('edit','" + p.ID.ToString() + "');return false;");
                    delImg.Src = Classes.Core.ContentConstants.EditIcon;
                    // The confirm text is placed inside a single-quoted script string with
                    // encoding.
                    delButton.OnClientClick = string.Format("return confirm('{0}')", SPHttpUtility.EcmaScriptStringLiteralEncode(Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Sure_Delete_Profile", "Dorveren.ContentAssistant", "Are you sure you want to delete this profile?", new object())));
                    // ProfMgr_ItemCommand reads this ID back when the delete command fires.
                    delButton.CommandArgument = p.ID.ToString();

                    // IsProfileBound takes no row data, so the result is the same for every
                    // editable row: when true, delete is disabled on all of them.
                    if (Classes.UserSecurity.SPOperations.IsProfileBound())
                    {
                        editImg.Src = Classes.Core.ContentConstants.DelDisabledIcon;
                        delButton.Enabled = false;
                    }
                    else
                    {
                        editImg.Src = Classes.Core.ContentConstants.DelEnabledIcon;
                    }
                }
                else
                {
                    // Read-only profiles open in 'snap' mode from the ID link, and all four action
                    // icons switch to disabled images.
                    profileId.Attributes.Add("onClick", "EditProfile('snap','" + p.ID.ToString() + "');return false;");
                    delImg.Src = Classes.Core.ContentConstants.EditDisabledIcon;
                    editImg.Src = Classes.Core.ContentConstants.DelDisabledIcon;
                    editButton.Enabled = false;
                    delButton.Enabled = false;
                }
            }
        }

        //**********
        // Event/Action Handlers
        //*******
        protected void BtnNew_Click(Object sender, EventArgs e)
        {
            // Goes to the profile definition page under the current site collection URL with
            // action=new.
            string url = Microsoft.SharePoint.SPContext.Current.Site.Url + "/_layouts/Dorveren.WebParts/ContentAssistant/asp/ProfileDefinition.aspx?action=new";
            Response.Redirect(url);
        }

        protected void BtnSave_Click(Object sender, EventArgs e)
        {
            // Items contains only data rows, not the header. If the stored attribute does not
            // parse, id stays 0 and that value is still sent to UpdateProfileActive.
            foreach (RepeaterItem ri in profMgr.Items)
            {
                CheckBox active = (CheckBox)ri.FindControl("pmActive");
                int id = 0;
                int.TryParse(active.Attributes["profileid"], out id);
                Classes.UserSecurity.SPOperations.UpdateProfileActive(id, active.Checked);
            }

            // Rebinds so the list shows the saved active flags.
            RefreshData();
        }

        protected void ProfMgr_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // The delete command is handled here; every other command name is treated as a sort
            // request.
            if (e.CommandName == "lnkDelete")
            {
                LinkButton delButton = (LinkButton)e.Item.FindControl("lnkDelete");
                // The ID comes from the CommandArgument set in ProfMgr_ItemDataBound.
                int id = int.Parse(delButton.CommandArgument);

                bool ret = Classes.UserSecurity.SPOperations.DeleteProfile(id);
                if (ret)
                {
                    RefreshData();
                }
                else
                {
                    // The repeater is not rebound on failure, so the row stays in place alongside
                    // the red error message.
                    mappingMessage.ForeColor = Color.Red;
                    mappingMessage.Text = Classes.Core.ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Profile_Deleted", "Dorveren.ContentAssistant", "Error deleting profile", new object());
                }

                return;
            }

            // The first six characters of a sort command name are skipped and the rest is read as
            // the column number, e.g. a six-character prefix followed by "3" gives column 3.
            int newColId = int.Parse(e.CommandName.Substring(6));
            // The current sort state is read from the hidden fields. With column 3 and order 1
            // stored, clicking column 3 gives order -1, and clicking column 5 gives column 5 with
            // order 1.
            srtColumn = int.Parse(sortColumn.Value);
            srtOrder = int.Parse(sortOrder.Value);

            if (newColId == srtColumn)
                srtOrder = -srtOrder;
            else
            {
                srtOrder = 1;
                srtColumn = newColId;
            }

            // The actual rebinding happens later in Page_PreRender, where RefreshData picks up
            // these values when setSave is "0".
            newSort = true;
        }

        //**********
        // Support Functions
        //*******
        private void RefreshData()
        {
            // The Request is handed to PagingInfo together with the page size and the new-sort
            // flag.
            Classes.UserSecurity.PagingInfo pgInfo = new Classes.UserSecurity.PagingInfo(PAGE_SIZE, Request, newSort);
            pgInfo.RequestedSort = new int[] { this.srtColumn, this.srtOrder };
            // The hidden sort fields that ProfMgr_ItemCommand reads the previous sort from are
            // also passed to the paging logic.
            pgInfo.PrevSort = new HiddenField[] { sortColumn, sortOrder };
            pgInfo.screenID = Classes.UserSecurity.PagingInfo.AdminScreen.ContentManagementProfiles;
            // Twelve navigation links: previous, ten numbered page links, and next.
            pgInfo.Navigation = new HyperLink[] { linkPrev, link1, link2, link3, link4, link5, link6, link7, link8, link9, link10, linkNext };
            // DataBind on the returned page raises ProfMgr_ItemDataBound for the header and each
            // profile row.
            PagedDataSource userPage = Classes.UserSecurity.SPOperations.Paging(pgInfo);

            profMgr.DataSource = userPage;
            profMgr.DataBind();
        }
    }
}
