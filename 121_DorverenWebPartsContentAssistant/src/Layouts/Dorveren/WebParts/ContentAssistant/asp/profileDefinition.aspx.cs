/*
 * Drives a pop-up page that creates, edits, shows or deletes one profile record, chosen by the
 * "action" and "id" query-string values. On the first request Page_Load sets the label texts,
 * fills the entity-type and library drop-downs and sets the button captions for the action. It
 * then calls DisplayProfile, which loads the matching profile into the form and locks the form for
 * "view" and "snap". Later postbacks arrive through Lnk_Cmd or Btn_Click, and both pass the
 * action, a command key and the id to ButtonAction. ButtonAction validates, adds, updates or
 * deletes through SPOperations and closes the dialog by writing a CommitDialog result to the
 * response, or shows SPOperations.ErrorMessage in red.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.UI.WebControls;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public partial class ProfileDefinition : LayoutsPageBase
    {
        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request. On postbacks the controls keep their items,
            // selections and disabled state from view state, so rebuilding the drop-downs here
            // would wipe the user's choices before ButtonAction reads them.
            if (!Page.IsPostBack)
            {
                object[] args = new object[] { new object() };
                //Display texts
                pmProfileId.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_ProfileId", "Dorveren.ContentAssistant", "Profile Id", args);
                pmProfileIdDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_ProfileIdDesc", "Dorveren.ContentAssistant", "Enter a unique profile id", args);
                pmAcctEnty.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_AcctEntity", "Dorveren.ContentAssistant", "Accounting Entity", args);
                pmAcctEntyDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_AcctEntityDesc", "Dorveren.ContentAssistant", "Enter accounting entity", args);
                pmLocation.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_Location", "Dorveren.ContentAssistant", "Location", args);
                pmLocationDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_LocationDesc", "Dorveren.ContentAssistant", "Location", args);
                pmEntityType.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_EntityType", "Dorveren.ContentAssistant", "Dorveren Entity Type", args);
                pmEntityTypeDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_EntityTypeDesc", "Dorveren.ContentAssistant", "Select entity type", args);
                pmLibPath.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DocumentLibrary", "Dorveren.ContentAssistant", "Document Library", args);
                pmLibPathDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DocumentLibraryDesc", "Dorveren.ContentAssistant", "Select document library", args);
                pmActive.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Active", "Dorveren.ContentAssistant", "Active", args);
                pmActiveDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_ActiveDesc", "Dorveren.ContentAssistant", "Active", args);

                //Populate drop-downs
                ddlEntityType.Items.Clear();
                // Index 0 is a prompt entry, not a real type. ValidateProfile treats SelectedIndex
                // 0 as nothing chosen, so this item must stay first.
                ddlEntityType.Items.Add(ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SelectEntityType", "Dorveren.ContentAssistant", "Select entity type", args));
                List<ListItem> entityTypes = SPOperations.GetEntityTypes();
                // These items keep their own Text and Value. ButtonAction passes both to the
                // Profile constructor, while DisplayProfile matches on Text only.
                ddlEntityType.Items.AddRange(entityTypes.ToArray());

                ddlLibs.Items.Clear();
                // The same prompt-at-index-0 rule applies to the library list and to
                // ValidateProfile.
                ddlLibs.Items.Add(ContentUtilities.GetLocalizedStringWithDefault("$Resources:Feature_Site_Dorveren_ContentAssistant_Profile_Management_Select_Lib", "Dorveren.ContentAssistant", "Select library...", args));
                List<Library> DLNames = SPOperations.GetLibraries(ContentConstants.LibraryFetch.ACTIVE, ContentConstants.LibraryFetch.ALL);
                foreach (Library dl in DLNames)
                {
                    // Each library is added as a plain string, so its text and value are both
                    // LibName. ButtonAction saves ddlLibs.SelectedValue and DisplayProfile finds
                    // the entry by text, which works only because the two are equal.
                    ddlLibs.Items.Add(dl.LibName);
                }

                //Button display text
                //Button action
                ddlLibs.Enabled = true;
                // A missing or empty action is displayed as edit.
                string actionType = Request.QueryString["action"];
                actionType = string.IsNullOrEmpty(actionType) ? "edit" : actionType;
                int id = 0;
                // The id stays 0 if the parameter is missing or not a number. With id 0, the edit,
                // view and snap lookups find no profile unless one has ID 0, and the form stays
                // blank.
                int.TryParse(Request.QueryString["id"], out id);

                // An action other than these four leaves the button captions as declared in the
                // markup.
                switch (actionType)
                {
                    case "new":
                        btn1.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save", args);
                        btn2.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CancelButton", "Dorveren.ContentAssistant", "Cancel", args);
                        break;
                    // View and snap share one read-only layout: btn1 becomes Close and btn2 is
                    // hidden. In ButtonAction, viewbtn1 and snapbtn1 only close the dialog.
                    case "view":
                    case "snap":
                        btn1.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CloseButton", "Dorveren.ContentAssistant", "Close", args);
                        btn2.Visible = false;
                        break;
                    case "edit":
                        btn1.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save", args);
                        btn2.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CancelButton", "Dorveren.ContentAssistant", "Cancel", args);
                       break;
                }
                // This call must come after both drop-downs are filled, because DisplayProfile
                // selects entries in them by text.
                DisplayProfile(actionType, id);
            }
        }

        /// <summary>
        /// Sets the link captions and icons for the action. For edit, view and snap it also copies
        /// the profile with the given ID into the form. It loads every profile through
        /// GetProfiles(ALL) and searches the list in memory; if none matches, the fields keep their
        /// defaults.
        /// </summary>
        private void DisplayProfile(string action, int id)
        {
            object[] args = new object[] { new object() };
            // Fetched once and used by both the edit and view branches as the text of the browser
            // confirm box.
            string confirmationMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_ConfirmDeleteProfile", "Dorveren.ContentAssistant", "Confirm delete", args);
            switch (action)
            {
                // New loads no data, and cmd2 acts as Cancel here (newcmd2 in ButtonAction).
                case "new":
                    firstCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save", args);
                    secondCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CancelButton", "Dorveren.ContentAssistant", "Cancel", args);
                    Img1.Src = ContentConstants.SaveButton;
                    Img2.Src = ContentConstants.CancelButton;
                    break;
                case "edit":
                    firstCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save", args);
                    secondCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Delete", "Dorveren.ContentAssistant", "Delete", args);
                    Img1.Src = ContentConstants.SaveButton;
                    Img2.Src = ContentConstants.DelEnabledIcon;
                    // Returning the confirm result from the client click means that choosing
                    // Cancel in the box stops the postback, so DeleteProfile is never reached.
                    cmd2.OnClientClick = string.Format("return confirm('{0}')", confirmationMessage);
                    // ButtonAction takes the id from the query string, not from this argument.
                    cmd2.CommandArgument = id.ToString();
                    //display data
                    List<Profile> profiles = SPOperations.GetProfiles(ContentConstants.ProfileFetch.ALL);
                    Profile profile = profiles.Find(pro => pro.ID == id);
                    if (profile != null)
                    {
                        profId.Value = profile.ProfileId;
                        profAcctEnty.Value = profile.AccountingEntity;
                        profLoc.Value = profile.Location;
                        //EntityType
                        ListItem entityType = ddlEntityType.Items.FindByText(profile.EntityType);
                        // FindByText returns null when the stored type text is not in the list.
                        // IndexOf then gives -1, which leaves no item selected, so the prompt
                        // entry shows.
                        ddlEntityType.SelectedIndex = ddlEntityType.Items.IndexOf(entityType);
                        //Library
                        ListItem dlLibName = ddlLibs.Items.FindByText(profile.Library);
                        // The stored library is matched by name against the LibName entries from
                        // GetLibraries. A name not in that list leaves the prompt showing.
                        ddlLibs.SelectedIndex = ddlLibs.Items.IndexOf(dlLibName);
                        //Active
                        chkActive.Checked = profile.IsActive;
                    }
                    break;

                // View fills the same fields as edit but turns cmd1 into an Edit link. Through
                // viewcmd1, that link asks the dialog to reopen in edit mode.
                case "view":
                    firstCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_EditPopUp_ButtonEditLabel", "Dorveren.ContentAssistant", "Edit", args);
                    secondCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Delete", "Dorveren.ContentAssistant", "Delete", args);
                    Img1.Src = ContentConstants.EditIcon;
                    Img2.Src = ContentConstants.DelEnabledIcon;
                    cmd2.OnClientClick = string.Format("return confirm('{0}')", confirmationMessage);
                    cmd2.CommandArgument = id.ToString();
                    //display data
                    List<Profile> profilesVw = SPOperations.GetProfiles(ContentConstants.ProfileFetch.ALL);
                    Profile profileVw = profilesVw.Find(pro => pro.ID == id);
                    if (profileVw != null)
                    {
                        profId.Value = profileVw.ProfileId;
                        profAcctEnty.Value = profileVw.AccountingEntity;
                        profLoc.Value = profileVw.Location;
                        //EntityType
                        ListItem entityType = ddlEntityType.Items.FindByText(profileVw.EntityType);
                        ddlEntityType.SelectedIndex = ddlEntityType.Items.IndexOf(entityType);
                        //Library
                        ListItem dlLibName = ddlLibs.Items.FindByText(profileVw.Library);
                        ddlLibs.SelectedIndex = ddlLibs.Items.IndexOf(dlLibName);
                        chkActive.Checked = profileVw.IsActive;
                        // Only the checkbox is locked here; the text inputs and drop-downs are
                        // locked after the switch.
                        chkActive.Enabled = false;
                    }
                    break;
                // Snap shows the profile with both links disabled and showing their disabled
                // icons, so btn1 (Close) is the only usable control.
                case "snap":
                    firstCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_EditPopUp_ButtonEditLabel", "Dorveren.ContentAssistant", "Edit", args);
                    secondCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Delete", "Dorveren.ContentAssistant", "Delete", args);
                    // Disabled links do not post back, and ButtonAction has no snapcmd1 or
                    // snapcmd2 case either.
                    cmd1.Enabled = false;
                    cmd2.Enabled = false;
                    Img1.Src = ContentConstants.EditDisabledIcon;
                    Img2.Src = ContentConstants.DelDisabledIcon;
                    //display data
                    List<Profile> profilesSn = SPOperations.GetProfiles(ContentConstants.ProfileFetch.ALL);
                    Profile profileSn = profilesSn.Find(pro => pro.ID == id);
                    if (profileSn != null)
                    {
                        profId.Value = profileSn.ProfileId;
                        profAcctEnty.Value = profileSn.AccountingEntity;
                        profLoc.Value = profileSn.Location;
                        //EntityType
                        ListItem entityType = ddlEntityType.Items.FindByText(profileSn.EntityType);
                        ddlEntityType.SelectedIndex = ddlEntityType.Items.IndexOf(entityType);
                        //Library
                        ListItem dlLibName = ddlLibs.Items.FindByText(profileSn.Library);
                        ddlLibs.SelectedIndex = ddlLibs.Items.IndexOf(dlLibName);
                        //Active
                        chkActive.Checked = profileSn.IsActive;
                        chkActive.Enabled = false;
                    }
                    break;
            }

            // Locks the remaining inputs for both read-only modes, whether or not a profile was
            // found.
            if (action == "view" || action == "snap")
            {
                profId.Disabled = true;
                profAcctEnty.Disabled = true;
                profLoc.Disabled = true;
                ddlEntityType.Enabled = false;
                ddlLibs.Enabled = false;
            }
        }

        /// <summary>
        /// Postback handler for the link buttons. The command name declared on the link, not its
        /// ID, becomes the second half of the ButtonAction key, so the cases expect the command
        /// names cmd1 and cmd2.
        /// </summary>
        protected void Lnk_Cmd(object sender, CommandEventArgs e)
        {
            string action = Request.QueryString["action"];
            int id = 0;
            int.TryParse(Request.QueryString["id"], out id);
            ButtonAction(action, e.CommandName, id);
        }

        /// <summary>
        /// Postback handler for the plain buttons. Here the button's ID (btn1 or btn2) is the
        /// command part of the key.
        /// </summary>
        protected void Btn_Click(object sender, EventArgs e)
        {
            string action = Request.QueryString["action"];
            // The cast requires this handler to be wired only to Button controls.
            string cmd = ((Button)sender).ID;
            int id = 0;
            int.TryParse(Request.QueryString["id"], out id);
            ButtonAction(action, cmd, id);
        }

        /// <summary>
        /// Chooses the outcome from the action and command joined into one string. For example,
        /// action edit with button btn2 gives editbtn2, which cancels. Combinations not listed do
        /// nothing and the page is simply redrawn.
        /// </summary>
        private void ButtonAction(string action, string cmd, int id)
        {
            object[] args = new object[] { new object() };
            bool res = false;
            switch (action + cmd)
            {
                // Close and cancel paths: the dialog is closed with a cancel result and no data is
                // changed.
                case "viewbtn1":
                case "newcmd2":
                case "newbtn2":
                case "editbtn2":
                case "snapbtn1":
                    Response.Write(SPOperations.CommitDialog("cancel", string.Empty));
                    break;
                // Delete from view or edit. Only a successful delete closes the dialog, with
                // refresh and the deleted id; otherwise the page stays open showing the error.
                case "viewcmd2":
                case "editcmd2":
                    res = SPOperations.DeleteProfile(id);
                    if (res)
                    {
                        Response.Write(SPOperations.CommitDialog("refresh", id.ToString()));
                    }
                    else
                    {
                        savingMessage.ForeColor = Color.Red;
                        savingMessage.Text = SPOperations.ErrorMessage;
                    }
                    break;
                // The Edit link on a viewed profile changes no data; it tells the dialog to reopen
                // for editing with this id.
                case "viewcmd1":
                    Response.Write(SPOperations.CommitDialog("edit", id.ToString()));
                    break;
                // Save paths for new and edit, reached from either the link or the button.
                case "newcmd1":
                case "newbtn1":
                case "editcmd1":
                case "editbtn1":
                    // If validation fails, nothing is sent to SPOperations and the form is shown
                    // again with the message.
                    res = ValidateProfile();
                    if (!res)
                    {
                        //missing data error
                        savingMessage.ForeColor = Color.Red;
                        savingMessage.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_MissingProfileData", "Dorveren.ContentAssistant", "Edit", args);
                    }
                    else
                    {
                        //save
                        ListItem entityType = ddlEntityType.SelectedItem;
                        // Both the entity type's Text and Value are stored. The library is stored
                        // by its selected value, which is its name, and the final 0 is passed as
                        // given.
                        Profile profile = new Profile(profId.Value, entityType.Text, entityType.Value, profAcctEnty.Value, profLoc.Value, ddlLibs.SelectedValue, 0);
                        // For new this is normally 0, because no id is in the query string. A
                        // successful AddProfile reports its own item id.
                        profile.ID = id;
                        profile.IsActive = chkActive.Checked;
                        // The outer case already limits the key to the four save keys, so one of
                        // these branches always runs.
                        switch (action + cmd)
                        {
                            case "newcmd1":
                            case "newbtn1":
                                int itemId = SPOperations.AddProfile(profile);
                                // A value of -1 marks a failed add. Any other value is taken as
                                // the new item's id and passed to the dialog.
                                if (itemId == -1)
                                {
                                    savingMessage.ForeColor = Color.Red;
                                    savingMessage.Text = SPOperations.ErrorMessage;
                                }
                                else
                                {
                                    Response.Write(SPOperations.CommitDialog("refresh", itemId.ToString()));
                                }
                                break;
                            case "editcmd1":
                            case "editbtn1":
                                res = SPOperations.UpdateProfile(profile);
                                if (!res)
                                {
                                    savingMessage.ForeColor = Color.Red;
                                    savingMessage.Text = SPOperations.ErrorMessage;
                                }
                                else
                                {
                                    // Unlike add and delete, a successful update refreshes without
                                    // passing an id.
                                    Response.Write(SPOperations.CommitDialog("refresh", string.Empty));
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true only when all three text inputs are non-empty and neither drop-down is on
        /// its prompt at index 0. Whitespace counts as filled, so a profile id of a single space
        /// passes.
        /// </summary>
        private bool ValidateProfile()
        {
            return !(profId.Value == string.Empty || profAcctEnty.Value == string.Empty || profLoc.Value == string.Empty || ddlEntityType.SelectedIndex == 0 || ddlLibs.SelectedIndex == 0);
        }
        #endregion
    }
}
