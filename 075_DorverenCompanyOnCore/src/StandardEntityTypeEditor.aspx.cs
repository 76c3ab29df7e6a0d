/*
 * Shows one entity type in a dialog, in one of the modes new, edit, view or snap, taken from the
 * query string "action" together with the item "id". On the first request Page_Load fills the
 * localized labels and the classification list, then sets the button texts and calls
 * DisplayEntityType, which loads the item through SPOperations and enables or disables the edit
 * and delete commands. On postback, the link buttons (Lnk_Cmd) and the plain buttons (Btn_Click)
 * both go to ButtonAction. It picks an operation by joining the action with the command, such as
 * "editcmd1". The page keeps no state of its own between requests beyond the query string and its
 * controls.
 */
using System;
using Microsoft.SharePoint;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.WebControls;
using Dorveren.CompanyOn.Core.Util;

namespace Dorveren.CompanyOn.Core
{
    public partial class StandardEntityTypeEditor : WorkspaceLayoutBase
    {
        /// <summary>
        /// Public field holding a default text; Page_Load replaces it with the localized string on
        /// every request.
        /// </summary>
        public string noDorverenPfx = "Entity name should not start with <i>dorveren</i>";

        protected override void Page_Load(object sender, EventArgs e)
        {
            // Runs outside the IsPostBack check, so the localized text is in place on postbacks as
            // well.
            noDorverenPfx = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_NoDorverenPrefix", Constants.CompanyOnResourceFile);
            // Labels, list items and button texts are set only on the first request; on postback
            // ASP.NET view state restores them, so the three list items are never added twice.
            if (!Page.IsPostBack)
            {
                etValue.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_DorverenEntityType", Constants.CompanyOnResourceFile);
                etDesc.Text = Utilities.GetLocalizedString("$Resources:Shell_DorverenBusinessContextAttribute_Description", Constants.CompanyOnResourceFile);
                etClass.Text = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_Classification", Constants.CompanyOnResourceFile);
                // Item values "0", "1" and "2" equal their positions, so setting SelectedIndex
                // from the stored Classification also sets the SelectedValue that ButtonAction
                // saves.
                entityClass.Items.Add(new ListItem(Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_Unknown", Constants.CompanyOnResourceFile), "0"));
                entityClass.Items.Add(new ListItem(Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_Master", Constants.CompanyOnResourceFile), "1"));
                entityClass.Items.Add(new ListItem(Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_Trans", Constants.CompanyOnResourceFile), "2"));
                string action = Request.QueryString["action"];
                // A missing or empty action is treated as "view".
                action = string.IsNullOrEmpty(action) ? "view" : action;
                string id = Request.QueryString["id"];
                // An action outside these four leaves the buttons as the markup declares them, and
                // DisplayEntityType changes nothing for it either.
                switch (action)
                {
                    case "new":
                        btn1.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Save", Constants.CompanyOnResourceFile);
                        btn2.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Cancel", Constants.CompanyOnResourceFile);
                        break;
                    case "view":
                    case "snap":
                        btn1.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Close", Constants.CompanyOnResourceFile);
                        btn2.Visible = false;
                        break;
                    case "edit":
                        btn1.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Save", Constants.CompanyOnResourceFile);
                        btn2.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Cancel", Constants.CompanyOnResourceFile);
                        break;
                }
                DisplayEntityType(action, id);
            }
        }

        /// <summary>
        /// Sets up the command links cmd1/cmd2 (text, icon, enabled state, client confirm) for the
        /// given mode and fills the inputs from the stored item; only the "new" mode works without
        /// an id.
        /// </summary>
        private void DisplayEntityType(string action, string id)
        {
            SPListItem item;
            // Starts at 1, but int.TryParse sets it to 0 when the stored text does not parse, so
            // an unparsable DorverenContent is handled like user-created content.
            int dorverenContent = 1;
            // Single quotes are escaped because the message is placed inside a single-quoted
            // JavaScript string in the confirm call.
            string confirmDelMessage = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_ConfirmDelEntityType", Constants.CompanyOnResourceFile).Replace("'", "\\'");
            switch(action)
            {
                case "new":
                    firstCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Save", Constants.CompanyOnResourceFile);
                    secondCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Cancel", Constants.CompanyOnResourceFile);
                    Img1.Src = Dorveren.CompanyOn.Core.Util.SPOperations.SaveButton;
                    Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.CancelButton;
                    entityValue.Value = string.Empty;
                    entityDesc.Value = string.Empty;
                    break;
                case "edit":
                    firstCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Save", Constants.CompanyOnResourceFile);
                    Img1.Src = Dorveren.CompanyOn.Core.Util.SPOperations.SaveButton;
                    secondCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Delete", Constants.CompanyOnResourceFile);
                    // GetEntityType returns null when there is no item to show; the else branch
                    // then only shows the disabled delete icon.
                    item = Dorveren.CompanyOn.Core.Util.SPOperations.GetEntityType(id);
                    if(item != null)
                    {
                        entityValue.Value = Dorveren.CompanyOn.Core.Util.SPOperations.ItemToString(item,"Dorveren Entity Type");
                        // The entity name cannot be changed in edit mode; only the description and
                        // classification are editable.
                        entityValue.Disabled = true;
                        entityDesc.Value = Dorveren.CompanyOn.Core.Util.SPOperations.ItemToString(item,"Dorveren Entity Type Description");
                        // Reset to the first entry ("Unknown") before the cast. If Classification
                        // is not a boxed int, or is outside 0–2, the exception is ignored and
                        // "Unknown" stays selected. For example, a stored 2 selects the item with
                        // value "2".
                        entityClass.SelectedIndex = 0;
                        try
                        {
                            entityClass.SelectedIndex = (int)item["Classification"];
                        }
                        catch (Exception)
                        {
                        }
                        int.TryParse(item["DorverenContent"].ToString(),out dorverenContent);
                        // A DorverenContent of 1 marks a built-in type, whose edit and delete
                        // commands are both switched off.
                        if(dorverenContent == 1)
                        {// disable internal types from editing
                            Img1.Src = Dorveren.CompanyOn.Core.Util.SPOperations.EditDisabledIcon;
                            Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelDisabledIcon;
                            cmd1.Enabled = false;
                            cmd2.Enabled = false;
                        }
					    // Whether the type is still in use decides delete availability. A bound
					    // type keeps delete disabled. An unbound one gets the enabled icon, a
					    // client confirm, and the id as CommandArgument. This runs after the
					    // built-in check, and only the icon and handler are reassigned here;
					    // cmd2.Enabled is never set back to true.
					    if (Dorveren.CompanyOn.Core.Util.SPOperations.IsEntityTypeBound(entityValue.Value)) 
                        {
                            Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelDisabledIcon;
                            cmd2.Enabled= false;
					   }
					   else 
                       {
						   Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelEnabledIcon;
						   // confirm returns false when the user cancels, and returning it from
						   // the click handler stops the postback.
						   cmd2.OnClientClick= string.Format("return confirm('{0}')",confirmDelMessage);
						   cmd2.CommandArgument= id;
					   }
                    }
                    else
                    {
                        Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelDisabledIcon;
                    }
                    break;
                // View mode is read-only: both inputs and the dropdown are disabled. The first
                // command is labeled Edit, which reopens the dialog in edit mode (see "viewcmd1").
                case "view"://display type 
                    firstCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Edit", Constants.CompanyOnResourceFile);
                    Img1.Src = Dorveren.CompanyOn.Core.Util.SPOperations.EditIcon;
                    secondCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Delete", Constants.CompanyOnResourceFile);
                    entityDesc.Disabled = true;
                    entityValue.Disabled = true;
                    item = Dorveren.CompanyOn.Core.Util.SPOperations.GetEntityType(id);
                    if (item != null)
                    {
                        entityDesc.Value = Dorveren.CompanyOn.Core.Util.SPOperations.ItemToString(item,"Dorveren Entity Type Description");
                        entityValue.Value = Dorveren.CompanyOn.Core.Util.SPOperations.ItemToString(item,"Dorveren Entity Type");
                        entityClass.SelectedIndex = 0;
                        try
                        {
                            entityClass.SelectedIndex = (int)item["Classification"];
                        }
                        catch (Exception)
                        {
                        }
                        entityClass.Enabled = false;
                        int.TryParse(item["DorverenContent"].ToString(),out dorverenContent);
                        if(dorverenContent == 1)
                        {// disable internal types from editing
                            Img1.Src = Dorveren.CompanyOn.Core.Util.SPOperations.EditDisabledIcon;
                            Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelDisabledIcon;
                            cmd1.Enabled = false;
                            cmd2.Enabled = false;
                        }
                        if (Dorveren.CompanyOn.Core.Util.SPOperations.IsEntityTypeBound(entityValue.Value)) 
                        {
                           Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelDisabledIcon;
                           cmd2.Enabled= false;
					   }
					   else 
                       {
						   Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelEnabledIcon;
						   cmd2.OnClientClick= string.Format("return confirm('{0}')",confirmDelMessage);
						   cmd2.CommandArgument= id;
					   }
                    }
                    else
                    {
                        Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelDisabledIcon;
                    }
                    break;
                // Snap mode disables both commands before loading the item, so built-in types
                // opened from the list are always shown read-only.
                case "snap":
                    firstCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Edit",Constants.CompanyOnResourceFile);
                    secondCommand.Text = Utilities.GetLocalizedString("$Resources:Shell_EntityType_Delete", Constants.CompanyOnResourceFile);
                    Img1.Src = Dorveren.CompanyOn.Core.Util.SPOperations.EditDisabledIcon;
                    Img2.Src = Dorveren.CompanyOn.Core.Util.SPOperations.DelDisabledIcon;
                    cmd1.Enabled = false;
                    cmd2.Enabled = false;
                    entityDesc.Disabled = true;
                    entityValue.Disabled = true;
                    item = Dorveren.CompanyOn.Core.Util.SPOperations.GetEntityType(id);
                    if(item != null)
                    {
                        // The same fallback to "Unknown" as in edit mode applies when
                        // Classification cannot be applied.
                        entityClass.SelectedIndex = 0;
                        try
                        {
                            entityClass.SelectedIndex = (int)item["Classification"];
                        }
                        catch (Exception)
                        {
                        }
                        entityClass.Enabled = false;
                        entityDesc.Value = Dorveren.CompanyOn.Core.Util.SPOperations.ItemToString(item,"Dorveren Entity Type Description");
                        entityValue.Value = Dorveren.CompanyOn.Core.Util.SPOperations.ItemToString(item,"Dorveren Entity Type");
                    }
                    break;
            }
        }

        /// <summary>
        /// Link buttons pass their CommandName, which ButtonAction expects to be "cmd1" or "cmd2".
        /// </summary>
        protected void Lnk_Cmd(object sender, CommandEventArgs e)
        {
            string action  = Request.QueryString["action"];
            string id = Request.QueryString["id"];
            ButtonAction(action, e.CommandName, id);            
        }

        /// <summary>
        /// Plain buttons pass their control ID ("btn1" or "btn2") as the command.
        /// </summary>
        protected void Btn_Click(object sender, EventArgs e)
        {
            string action = Request.QueryString["action"];
            string cmd = ((Button)sender).ID;
            string id = Request.QueryString["id"];
            ButtonAction(action, cmd, id);
        }

        /// <summary>
        /// Dispatches on the joined key: "editcmd2" deletes, "newbtn1" validates and saves, and so
        /// on. Unlike Page_Load, a missing action is not defaulted here, so the key is just the
        /// command (for example "btn1") and no case matches.
        /// </summary>
        private void ButtonAction(string action, string cmd, string id)
        {
            // Clears any earlier error before trying again.
            savingMessage.Text = string.Empty;
            bool issuccess;
            int deleteEntityTypeResult;
            switch(action+cmd)
            {
                case "viewcmd1":
                    // From view mode, Edit writes CommitDialog("edit", id) into the response
                    // instead of editing in place.
                    Response.Write(Dorveren.CompanyOn.Core.Util.SPOperations.CommitDialog("edit", id));
                    break;
                case "viewcmd2":
                case "editcmd2":
                    // Result 0 writes the "refresh" dialog output and 2 shows
                    // SPOperations.ErrorMessage in red; any other result leaves the page
                    // unchanged.
                    deleteEntityTypeResult = Dorveren.CompanyOn.Core.Util.SPOperations.DeleteEntityType(id);
                    if(deleteEntityTypeResult == 0) 
                        Response.Write(Dorveren.CompanyOn.Core.Util.SPOperations.CommitDialog("refresh", id));
				    else if(deleteEntityTypeResult == 2) 
                    {
                        savingMessage.ForeColor = System.Drawing.Color.Red;
                        savingMessage.Text = Dorveren.CompanyOn.Core.Util.SPOperations.ErrorMessage;
				    }
                    break;
                case "editcmd1":
                case "editbtn1":
                    // Saves under the existing id with the posted description and the
                    // SelectedValue ("0"–"2").
                    issuccess = Dorveren.CompanyOn.Core.Util.SPOperations.SaveUpdateEntityType("edit", id, entityValue.Value, entityDesc.Value, entityClass.SelectedValue);
                    if(issuccess) 
                        Response.Write(Dorveren.CompanyOn.Core.Util.SPOperations.CommitDialog("refresh", id));
                    else 
                    {
                        savingMessage.ForeColor = System.Drawing.Color.Red;
                        savingMessage.Text = Dorveren.CompanyOn.Core.Util.SPOperations.ErrorMessage;
				    }
                    break;
                case "newcmd1":
                case "newbtn1":
                    // A new type is saved only if ValidateEntityType accepts the name. A failure
                    // in either validation or save shows the same SPOperations.ErrorMessage.
                    issuccess = Dorveren.CompanyOn.Core.Util.SPOperations.ValidateEntityType(entityValue.Value);
                    if(issuccess)
                        issuccess = Dorveren.CompanyOn.Core.Util.SPOperations.SaveUpdateEntityType("new", string.Empty, entityValue.Value, entityDesc.Value, entityClass.SelectedValue);
                    if(issuccess) 
                        Response.Write(Dorveren.CompanyOn.Core.Util.SPOperations.CommitDialog("refresh", id));
                    else 
                    {
                        savingMessage.ForeColor = System.Drawing.Color.Red;
                        savingMessage.Text = Dorveren.CompanyOn.Core.Util.SPOperations.ErrorMessage;
                    }
                    break;
                // Cancel, and Close in view and snap mode, only write the "cancel" dialog output
                // and change no data.
                case "newcmd2":
                case "newbtn2":
                case "viewbtn1":
                case "snapbtn1":
                case "editbtn2":
                case "viewbtn2":
                    Response.Write(Dorveren.CompanyOn.Core.Util.SPOperations.CommitDialog("cancel", id));
                    break;
            }
        }

    }
}
