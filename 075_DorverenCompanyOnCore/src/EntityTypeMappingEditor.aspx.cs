/*
 * Runs a dialog page for one entity type mapping, driven by the action and id query string values:
 * new, edit, view or snap, with view as the default when action is missing. On first load
 * Page_Load sets the captions and bottom buttons. DisplayEntityTypeMap then fills both dropdowns,
 * sets the top commands and field locks for the mode, and loads the stored item through
 * PopulateMapFields. On postback the top link commands (Lnk_Cmd) and the bottom buttons
 * (Btn_Click) both route to ButtonAction, which keys on the action plus a command name or button
 * id and then saves, deletes, or writes the dialog result built by SPOperations.CommitDialog into
 * the response. Dropdown items and field states are set only on first load and reach ButtonAction
 * through view state.
 */
using System;
using System.Web.UI;
using Dorveren.CompanyOn.Core.Util;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Dorveren.CompanyOn.Core
{
    public class EntityTypeMappingEditor : WorkspaceLayoutBase
    {
        /// <summary>
        /// These are the bottom buttons, and Btn_Click passes their IDs, btn1 or btn2, to
        /// ButtonAction as the command.
        /// </summary>
        protected Button btn1; 

        protected Button btn2;

        /// <summary>
        /// These are the top link commands. Lnk_Cmd passes their CommandName to ButtonAction, whose
        /// cases expect cmd1 and cmd2.
        /// </summary>
        protected LinkButton cmd1;

        protected HtmlImage Img1;

        protected Literal firstCommand;

        protected LinkButton cmd2;

        protected HtmlImage Img2;

        protected Literal secondCommand;

        protected Literal emLogIDPfx;

        protected DropDownList etMappingLogIDPfx;

        protected Literal emAppEType;

        protected HtmlInputText etMappingAppEType;

        protected Literal emValue;
        
        protected DropDownList etMappingValue;

        protected Literal emDesc;
        
        protected HtmlInputText etMappingDesc;

        protected Label savingMessage;

        /// <summary>
        /// Triggered when the page is invoked. It decides on how to populate the page depending on the action view passed in the query string.
        /// </summary>
        /// <param name="sender">Who invokes it.</param>
        /// <param name="e">Event that gets triggered.</param>
        protected override void Page_Load(object sender, EventArgs e)
        {
            // Setup happens only on first load, and postbacks run only the command handlers.
            if (!Page.IsPostBack)
            {
                emDesc.Text = Utilities.GetLocalizedString("$Resources:Shell_DorverenBusinessContextAttribute_Description", Constants.CompanyOnResourceFile);
                emLogIDPfx.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_LogicalIdPrefix", Constants.CompanyOnResourceFile);
                emAppEType.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_ApplicationEntityType", Constants.CompanyOnResourceFile);
                emValue.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_DorverenEntityType", Constants.CompanyOnResourceFile);

                string action = Request.QueryString["action"];
                // A missing or empty action falls back to view here, but ButtonAction reads the
                // raw query string value again.
                action = string.IsNullOrEmpty(action) ? "view" : action;
                // The id is not checked here. DisplayEntityTypeMap passes it to
                // SPOperations.GetEntityTypeMap for edit, view and snap.
                string srvItemId = Request.QueryString["id"];

                switch (action)
                {
                    // The new and edit modes both show Save and Cancel on the bottom buttons.
                    case "new":
                        btn1.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Save", Constants.CompanyOnResourceFile);
                        btn2.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Cancel", Constants.CompanyOnResourceFile);
                        break;
                    case "edit":
                        btn1.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Save", Constants.CompanyOnResourceFile);
                        btn2.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Cancel", Constants.CompanyOnResourceFile);
                        break;
                    case "view":
                    // "snap" is laid out like "view" but with its commands switched off. The list
                    // page opens rows flagged as Dorveren content this way.
                    case "snap":
                        btn1.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Close", Constants.CompanyOnResourceFile);
                        btn2.Visible = false;
                        break;
                    // An unknown action leaves the buttons with their markup text, and
                    // DisplayEntityTypeMap then only fills the dropdowns.
                    default:
                        break;
                }

                DisplayEntityTypeMap(action, srvItemId);
            }
        }

        /// <summary>
        /// Display the Entity Type Mapping as per the view type(edit,view,create)
        /// </summary>
        /// <param name="action"> type of view</param>
        /// <param name="id"> Entity Mapping ID</param>
        private void DisplayEntityTypeMap(string action, string id)
        {
            // The message is placed inside a single-quoted JavaScript string, so backslashes and
            // quotes are escaped. The list page escapes the same message first.
            string delMsg = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_ConfirmDelEntityTypeMap",
                                                                     Constants.CompanyOnResourceFile);
            // Backslashes are doubled before quotes are escaped, so the backslash added in front
            // of each quote is not doubled too. For example, a\b's becomes a\\b\'s.
            delMsg = delMsg.Replace("\\", "\\\\").Replace("'", "\\'");

            //Populate Drop downs
            List<ListItem> logIDPfx = SPOperations.GetLogIDPrefix();
            // Items are added on first load only, and on postback they come back from view state,
            // which ButtonAction relies on for SelectedItem and SelectedValue.
            this.etMappingLogIDPfx.Items.AddRange(logIDPfx.ToArray());

            List<ListItem> eEtypes = SPOperations.GetEntityTypes();
            this.etMappingValue.Items.AddRange(eEtypes.ToArray());

            switch (action)
            {
                // A new mapping starts blank, with index 0 selected in both dropdowns, which is
                // the entry ValidateInput treats as nothing chosen.
                case "new":
                    this.firstCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Save", Constants.CompanyOnResourceFile);
                    this.secondCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Cancel", Constants.CompanyOnResourceFile);
                    this.Img1.Src = SPOperations.SaveButton;
                    this.Img2.Src = SPOperations.CancelButton;

                    this.etMappingDesc.Value = string.Empty;
                    this.etMappingLogIDPfx.SelectedIndex = 0;
                    this.etMappingAppEType.Value = string.Empty;
                    this.etMappingValue.SelectedIndex = 0;
                    break;
                case "edit":
                    this.firstCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Save", Constants.CompanyOnResourceFile);
                    this.Img1.Src = SPOperations.SaveButton;
                    this.secondCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Delete", Constants.CompanyOnResourceFile);

                    // When the user declines, the confirm cancels the postback. When accepted,
                    // cmd2 posts back and ButtonAction runs the editcmd2 case.
                    this.cmd2.OnClientClick = string.Format("return confirm('{0}')", delMsg);
                    this.cmd2.CommandArgument = id;

                    // The prefix and the application entity type are locked in edit mode, and only
                    // the Dorveren entity type and the description can change.
                    this.etMappingLogIDPfx.Enabled = false;
                    this.etMappingAppEType.Disabled = true;
                    this.etMappingValue.Enabled = true;
                    this.etMappingDesc.Disabled = false;

                    var itemEdit = SPOperations.GetEntityTypeMap(id);
                    // PopulateMapFields does nothing when the item is null, so an id with no
                    // stored item leaves the fields empty.
                    PopulateMapFields(itemEdit);
                    break;
                case "view":
                    // View mode offers Edit and Delete. In ButtonAction, cmd1 leads to the edit
                    // dialog result and cmd2 to the delete path.
                    this.firstCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Edit", Constants.CompanyOnResourceFile);
                    this.Img1.Src = SPOperations.EditIcon;
                    this.secondCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Delete", Constants.CompanyOnResourceFile);

                    this.cmd2.OnClientClick = string.Format("return confirm('{0}')", delMsg);
                    this.cmd2.CommandArgument = id;

                    this.etMappingLogIDPfx.Enabled = false;
                    this.etMappingAppEType.Disabled = true;
                    this.etMappingValue.Enabled = false;
                    this.etMappingDesc.Disabled = true;

                    var itemView = SPOperations.GetEntityTypeMap(id);
                    PopulateMapFields(itemView);
                    break;
                case "snap":
                    this.firstCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Edit", Constants.CompanyOnResourceFile);
                    this.Img1.Src = SPOperations.EditDisabledIcon;
                    this.secondCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Delete", Constants.CompanyOnResourceFile);

                    // Both commands return false on the client, so neither posts back, although
                    // their command arguments are still set.
                    this.cmd2.OnClientClick = string.Format("return false;", delMsg);
                    this.cmd2.CommandArgument = id;

                    this.cmd1.OnClientClick = string.Format("return false;");
                    this.cmd1.CommandArgument = id;

                    this.etMappingLogIDPfx.Enabled = false;
                    this.etMappingAppEType.Disabled = true;
                    this.etMappingValue.Enabled = false;
                    this.etMappingDesc.Disabled = true;

                    var itemSnap = SPOperations.GetEntityTypeMap(id);
                    PopulateMapFields(itemSnap);
                    // This is set after PopulateMapFields, which sets the enabled delete icon, so
                    // the disabled icon is the one shown.
                    this.Img2.Src = SPOperations.DelDisabledIcon;
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Populates the fields where user can edit the Entity Type Mapping.
        /// </summary>
        /// <param name="item">The Entity Type Mapping list item.</param>
        private void PopulateMapFields(Microsoft.SharePoint.SPListItem item)
        {
            if (item != null)
            {
                string description = SPOperations.ItemToString(item, "Description");
                this.etMappingDesc.Value = description;

                string logIDPfx = SPOperations.ItemToString(item, "Logical Id Prefix");
                // IndexOf uses ListItem equality, which compares both text and value. The probe
                // item has only a text, so its value reads as that same text, and only an item
                // whose text and value both equal the stored prefix matches. No match gives -1,
                // which clears the selection.
                this.etMappingLogIDPfx.SelectedIndex = this.etMappingLogIDPfx.Items.IndexOf(new ListItem { Text = logIDPfx});
                
                string appEType = SPOperations.ItemToString(item, "Application Entity Type");
                this.etMappingAppEType.Value = appEType;
                
                string iType = SPOperations.ItemToString(item, "Dorveren Entity Type");
                // The first item in list order for which Utilities.StringEndsWith(iType, i.Text)
                // holds is selected, and the loop stops there. If none passes, the selection is
                // left as it was.
                foreach (ListItem i in etMappingValue.Items)
                {
                    if (Utilities.StringEndsWith(iType, i.Text))
                    {
                        this.etMappingValue.SelectedIndex = etMappingValue.Items.IndexOf(i);
                        break;
                    }
                }
                
                // This marks the delete command as enabled whenever an item was found, whatever
                // the mode.
                this.Img2.Src = SPOperations.DelEnabledIcon;
            }
        }

        /// <summary>
        /// Trigerred when top command is clicked.
        /// </summary>
        /// <param name="sender">Who invokves it</param>
        /// <param name="e">Event the trigerres it and its properties</param>
        protected void Lnk_Cmd(Object sender, CommandEventArgs e)
        {
            // The action and id come from the posted page's query string, the same values the
            // first load used.
            string action = Request.QueryString["action"];
            string id = Request.QueryString["id"];

            ButtonAction(action, e.CommandName, id);
        }

        /// <summary>
        /// Trigerred when the bottom clicks are clicked.
        /// </summary>
        /// <param name="sender">The button that was clicked.</param>
        /// <param name="e">Event arguments.</param>
        protected void Btn_Click(Object sender, EventArgs e)
        {
            string action = Request.QueryString["action"];
            // The button's ID, btn1 or btn2, serves as the command name.
            string cmd = ((Button)sender).ID;
            string id = Request.QueryString["id"];

            ButtonAction(action, cmd, id);
        }

        private void ButtonAction(string action, string cmd, string id)
        {
            // The message is cleared first so that one from an earlier postback does not linger
            // after a later success.
            this.savingMessage.Text = string.Empty;

            bool success = false;
            int sItemId = 0;
            // TryParse leaves sItemId at 0 when id is missing or not numeric, and the edit path
            // then builds its map with id 0.
            int.TryParse(id, out sItemId);

            // The case key joins action and command, so edit with cmd1 gives "editcmd1". A missing
            // action yields just "cmd1" or "btn1", which falls to default, because Page_Load's
            // fallback to view does not apply here.
            switch (action + cmd)
            {
                case "snapbtn1":
                    // This writes the string CommitDialog returns into the response. The verbs
                    // used in this method are refresh, edit and cancel.
                    Page.Response.Write(SPOperations.CommitDialog("refresh", id));
                    break;
                case "viewcmd1":
                    Page.Response.Write(SPOperations.CommitDialog("edit", id));
                    break;
                case "viewcmd2":
                case "editcmd2":
                    // A result of 0 closes the dialog with refresh, and 2 shows
                    // SPOperations.ErrorMessage in red. Any other value leaves the dialog open
                    // with no message.
                    int resultDel = SPOperations.DeleteEntityMap(id);
                    if (resultDel == 0)
                    {
                        Page.Response.Write(SPOperations.CommitDialog("refresh", id));
                    }
                    else if (resultDel == 2)
                    {
                        this.savingMessage.ForeColor = System.Drawing.Color.Red;
                        this.savingMessage.Text = SPOperations.ErrorMessage;
                    }
                    break;
                case "editcmd1":
                case "editbtn1":
                    // The map is built from the form values before the selection check below, and
                    // both save paths pass 0 as the last argument.
                    EntityTypeMap editEMap = new EntityTypeMap(sItemId, this.etMappingDesc.Value, this.etMappingLogIDPfx.SelectedItem.Text,
                                                               this.etMappingAppEType.Value, this.etMappingValue.SelectedItem.Text, 0);
                    // The dropdown value must be an integer lookup id, or int.Parse throws. The
                    // "nothing chosen" item at index 0 would do the same, so it is rejected first.
                    if (this.etMappingValue.SelectedIndex == 0)
                    {
                        this.savingMessage.ForeColor = System.Drawing.Color.Red;
                        this.savingMessage.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMapping_MissingData",
                                                                              Constants.CompanyOnResourceFile);
                        break;
                    }
                    editEMap.LookupID = int.Parse(this.etMappingValue.SelectedValue);
                    // An edit save checks only the entity type selection, not the blank-field and
                    // uniqueness rules ValidateInput applies to new mappings.
                    success = SPOperations.SaveUpdateEntityTypeMap("edit", editEMap);
                    if (success)
                    {
                        Page.Response.Write(SPOperations.CommitDialog("refresh", id));
                    }
                    else
                    {
                        this.savingMessage.ForeColor = System.Drawing.Color.Red;
                        this.savingMessage.Text = SPOperations.ErrorMessage;
                    }
                    break;
                case "newcmd1":
                case "newbtn1":
                    // On blank fields or a duplicate, ValidateInput writes its own red message and
                    // returns false, leaving the dialog open.
                    if (ValidateInput())
                    {
                        EntityTypeMap newEMap = new EntityTypeMap(0, this.etMappingDesc.Value, this.etMappingLogIDPfx.SelectedItem.Text,
                                                               this.etMappingAppEType.Value, this.etMappingValue.SelectedItem.Text, 0);
                        // ValidateInput has already rejected index 0, so SelectedValue here
                        // belongs to a chosen item.
                        newEMap.LookupID = int.Parse(this.etMappingValue.SelectedValue);
                        success = SPOperations.SaveUpdateEntityTypeMap("new", newEMap);
                        if (success)
                        {
                            Page.Response.Write(SPOperations.CommitDialog("refresh", id));
                        }
                        else
                        {
                            this.savingMessage.ForeColor = System.Drawing.Color.Red;
                            this.savingMessage.Text = SPOperations.ErrorMessage;
                        }
                    }
                    break;
                case "newcmd2":
                case "newbtn2":
                // In view mode btn1 reads Close, so it ends the dialog with cancel, while snap's
                // Close is handled above and ends it with refresh.
                case "viewbtn1":
                case "editbtn2":
                    Page.Response.Write(SPOperations.CommitDialog("cancel", id));
                    break;
                case "viewbtn2":
                    Page.Response.Write(SPOperations.CommitDialog("refresh", id));
                    break;
                default:
                    break;
            }
        }

        
        /// <summary>
        /// Validates the user input for Entity Mapping Edit window.
        /// </summary>
        /// <returns>output of the validation</returns>
        private bool ValidateInput()
        {
            bool returnStatus = false;
            // Any one of these fails validation: no prefix chosen, a null or empty application
            // entity type, or no entity type chosen. A value of only spaces passes, because the
            // check is IsNullOrEmpty.
            bool blankRules = (this.etMappingLogIDPfx.SelectedIndex == 0 || string.IsNullOrEmpty(this.etMappingAppEType.Value) || this.etMappingValue.SelectedIndex == 0);
            if (blankRules)
            {
                this.savingMessage.ForeColor = System.Drawing.Color.Red;
                this.savingMessage.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMapping_MissingData",
                                                                      Constants.CompanyOnResourceFile);
                return returnStatus;
            }

            // Uniqueness is checked on the displayed texts of both dropdowns together with the
            // typed application entity type.
            bool isUnique = SPOperations.IsMapUnique(this.etMappingLogIDPfx.SelectedItem.Text,
                                                     this.etMappingAppEType.Value, this.etMappingValue.SelectedItem.Text);
            if (!isUnique)
            {
                this.savingMessage.ForeColor = System.Drawing.Color.Red;
                this.savingMessage.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_DuplicateMapping",
                                                                      Constants.CompanyOnResourceFile);
                return false;
            }
            return true;
        }
    }
}
