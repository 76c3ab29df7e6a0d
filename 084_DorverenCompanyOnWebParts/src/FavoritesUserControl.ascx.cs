/*
 * Renders the current user's shortcuts in a repeater and lets the user rename or delete one row at
 * a time, reporting the outcome in a message div. Page_Load clears the message and registers
 * styles, script and client variables. Page_PreRender then decides whether to bind data, replay an
 * Enter-key save or refresh, based on the postback target and argument. Row commands go through
 * RepFavorite_ItemCommand, which toggles each row's literal, textbox and image buttons and calls
 * Call2Save or Call2Delete. Those helpers validate, call ShortcutModel, rebind the repeater
 * through RefreshData and show a localized success or error message via DisplayMessage.
 */
using System;
using System.Text;
using System.Web;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.Administration;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// Favorites user control
    /// </summary>
    public partial class FavoritesUserControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Shortcut data model
        /// </summary>
        private ShortcutModel shortcutDataModel = new ShortcutModel();

        /// <summary>
        /// Method to display the message on the webpart toolbar
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="isError">is error?</param>
        public void DisplayMessage(string message, bool isError)
        {
            // Page_Load hides this div on every request, so a message shows only in the response
            // where DisplayMessage was called.
            divMessage.Visible = true;

            // The class picks the styling: FavoritesErrorMessage for errors,
            // FavoritesSuccessMessage otherwise.
            if (isError == true)
            {
                divMessage.Attributes.Add("class","FavoritesErrorMessage");
            }
            else
            {
                divMessage.Attributes.Add("class", "FavoritesSuccessMessage");
            }

            if (isError == false)
            {
                // The message is placed as HTML after an info icon; the error branch below uses an
                // error icon instead.
                divMessage.InnerHtml = "<img src='/_layouts/images/Dorveren.Favorites/icn_dialog_message_info_16x16.png' alt=''>&nbsp;" + message;
            }
            else
            {
                divMessage.InnerHtml = "<img src='/_layouts/images/Dorveren.Favorites/icn_error-field.png' alt=''>&nbsp;" + message;
            }
        }

        #region "protected methods"
        /// <summary>
        /// Event on page load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">argument</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // The div is reset first so that a message from a previous postback does not linger;
            // DisplayMessage makes it visible again when needed.
            divMessage.InnerText = string.Empty;
            divMessage.Visible = false;

            // Both the stylesheet and the client script file are registered with paths passed
            // through Utilities.AppendResourceUniqueKey; the script key keeps the include from
            // being added twice on one page.
            CssRegistration.Register(Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.Favorites/CSS/Dorveren-Companion-Favorites.css"));
            this.Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-favorites", Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.Favorites/js/dorveren-companyon-favorites.js"));

            // Builds a document-ready block, using jQuery's $(document).ready, that hands the
            // client script the update panel's ClientID and the two argument tokens 'refresh' and
            // 'enter', which Page_PreRender matches in its switch when the panel posts back.
            StringBuilder stp = new StringBuilder();
            stp.Append("$(document).ready(function() {\r\n");
            stp.Append("dorveren.companyon.favorites.favoriteUpdatePanelId='");
            stp.Append(this.favoriteUpdatePanel.ClientID);
            stp.Append("';\r\n");
            stp.Append("dorveren.companyon.favorites.favoriteRefresh='refresh';\r\n");
            stp.Append("dorveren.companyon.favorites.favoriteEnter='enter';\r\n");
            stp.Append("});");

            // The last argument makes ASP.NET wrap the code in script tags, and the fixed key
            // means the block is emitted once per page.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "FavoriteJavascript", stp.ToString(), true);
        }
        
        /// <summary>
        /// Event on page prerender
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="e">argument</param>
        protected void Page_PreRender(object o, EventArgs e)
        {
            // Any failure while handling the postback or binding replaces the control's whole
            // content with an error control built by Utilities.GetErrorControl.
            try
            {
                // Version 8.0 - work item 1.5026 Unable to remove shortcuts from the webpart. Page Postback was creating a new instance of the Delete confirmation Yes/No action.
                string lastPostbackSourceControl = Request["__EVENTTARGET"];
                // __EVENTTARGET can be absent from the request; substituting a non-matching value
                // lets EndsWith run without a null check.
                if (null == lastPostbackSourceControl)
                {
                    lastPostbackSourceControl = "Nothing";
                }
                string lastPostbackItem = Request["__EVENTARGUMENT"];

                // Lines below added to fix BUG-6146
                if (lastPostbackSourceControl.EndsWith("favoriteUpdatePanel"))
                {
                    // The update panel's client-side ID ends with favoriteUpdatePanel; the
                    // argument then selects the action, and any argument other than the two tokens
                    // does nothing here.
                    switch (lastPostbackItem)
                    {
                        case "enter":
                            // find the save image and if it is visible then fire the save event 
                            foreach (RepeaterItem item in repFavorite.Items)
                            {
                                // Only the row in edit mode has its save button visible, and
                                // MakeAllItemsReadOnly keeps that to at most one row, so the first
                                // visible save button identifies the row to save.
                                TextBox fld_ShortcutName = (TextBox)item.FindControl("fld_ShortcutName");
                                // This variable holds the row's lnk_Save button.
                                ImageButton lnk_Edit = (ImageButton)item.FindControl("lnk_Save");

                                if (lnk_Edit.Visible)
                                {
                                    // Replays the click as a SaveThis command with the textbox
                                    // text as argument, so Enter follows the same path as pressing
                                    // the save button; the loop stops after that row.
                                    CommandEventArgs comandEnventArgs = new CommandEventArgs("SaveThis", fld_ShortcutName.Text);
                                    RepeaterCommandEventArgs eventArgs = new RepeaterCommandEventArgs(item, lnk_Edit, comandEnventArgs);
                                    RepFavorite_ItemCommand(lnk_Edit, eventArgs);
                                    break;
                                }
                            }
                            break;
                        case "refresh":
                            // A refresh request reloads from the list even on a postback.
                            RefreshData();
                            break;
                    }
                }
                else if (!Page.IsPostBack)
                {
                    // The first load binds the repeater; other postbacks keep the rows restored
                    // from view state, so a row's edit mode and typed text survive the round trip.
                    RefreshData();
                }
            }
            catch (CompanyOnException coe)
            {
                // Clearing removes the repeater and message div so only the error control is
                // rendered.
                this.Controls.Clear();
               
                var errorDiv = new HtmlGenericControl();

                errorDiv = Utilities.GetErrorControl(coe, "WebParts_Favorites_Unavailable", "Companyon Exception loading Shortcuts WebPart.");

                this.Controls.Add(errorDiv);
            }
            catch (Exception ex)
            {
                this.Controls.Clear();
                
                HtmlGenericControl errorDiv = new HtmlGenericControl();

                errorDiv = Utilities.GetErrorControl(ex, "WebParts_Favorites_Unavailable", "Generic Exception loading Shortcuts WebPart.");

                this.Controls.Add(errorDiv);
            }
        }

        /// <summary>
        /// Handle the Item Command
        /// </summary>
        /// <param name="source">source control</param>
        /// <param name="e">RepeaterCommandEventArgs</param>
        protected void RepFavorite_ItemCommand(Object source, RepeaterCommandEventArgs e)
        {
            RepeaterItem item = e.Item;

            // Each row template holds a hidden shortcut ID, a read-only literal name, an editable
            // textbox and four image buttons; the command name decides which of them are shown.
            HiddenField hd_ShortcutId = (HiddenField)item.FindControl("hd_ShortcutId");
            Literal lit_ShortcutName = (Literal)item.FindControl("lit_ShortcutName");
            TextBox fld_ShortcutName = (TextBox)item.FindControl("fld_ShortcutName");

            ImageButton lnk_Edit = (ImageButton)item.FindControl("lnk_Edit");
            ImageButton lnk_Cancel = (ImageButton)item.FindControl("lnk_Cancel");
            ImageButton lnk_Save = (ImageButton)item.FindControl("lnk_Save");
            ImageButton lnk_Delete = (ImageButton)item.FindControl("lnk_Delete");


            if (e.CommandName == "EditThis")
            {
                //Make All Items Read-Only firstly
                MakeAllItemsReadOnly();

                // The row swaps its literal for a focused textbox and shows save and cancel in
                // place of edit and delete.
                lit_ShortcutName.Visible = false;
                fld_ShortcutName.Visible = true;
                fld_ShortcutName.Focus();
                lnk_Edit.Visible = false;
                lnk_Save.Visible = true;
                lnk_Cancel.Visible = true;
                lnk_Delete.Visible = false;

                // The textbox is filled from the list rather than from the literal; when
                // GetFavoriteName returns null (no match or an error) the textbox keeps its
                // current text.
                ShortcutModel shortcutDataModel1 = new ShortcutModel();

                string reqFavoriteName = shortcutDataModel1.GetFavoriteName(hd_ShortcutId.Value);
                if (reqFavoriteName != null)
                {
                    fld_ShortcutName.Text = reqFavoriteName;
                }
            }
            else if (e.CommandName == "SaveThis" || e.CommandName == "DeleteThis")
            {
                // Both save and delete return the row to read-only view before calling the model.
                lit_ShortcutName.Visible = true;
                fld_ShortcutName.Visible = false;
                lnk_Edit.Visible = true;
                lnk_Save.Visible = false;
                lnk_Cancel.Visible = false;
                lnk_Delete.Visible = true;

                if (e.CommandName == "SaveThis")
                {
                    // Call2Save returns false only when validation rejects the name, and then the
                    // textbox is reset to the literal's text; an update that fails in the model
                    // still returns true and its error is already shown by DisplayMessage.
                    if (!Call2Save(hd_ShortcutId.Value, fld_ShortcutName.Text))
                    {
                        fld_ShortcutName.Text = lit_ShortcutName.Text;
                    }
                }
                else if (e.CommandName == "DeleteThis")
                {
                    Call2Delete(hd_ShortcutId.Value);
                }
                // Asks the client script to run RemoveMessage; registering through ScriptManager
                // lets the script reach the browser inside a partial update panel response.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "CloseDiv", "dorveren.companyon.favorites.RemoveMessage();", true);
            }
            else if (e.CommandName == "CancelThis")
            {
                // Cancel discards the typed text by copying the literal back into the textbox.
                lit_ShortcutName.Visible = true;
                fld_ShortcutName.Visible = false;
                fld_ShortcutName.Text = lit_ShortcutName.Text;
                lnk_Edit.Visible = true;
                lnk_Save.Visible = false;
                lnk_Cancel.Visible = false;
                lnk_Delete.Visible = true;
            }
        }

        #endregion

        #region "private methods"

        /// <summary>
        /// Validate the Name before Saving
        /// </summary>
        /// <param name="name">Name to validate</param>
        /// <returns>bool whether the name is valid</returns>
        private bool ValidateBeforeSaving(string name)
        {
            bool isValid = true;
            // Example: "  Docs  " trims to "Docs" and passes; whitespace only becomes empty and
            // fails; a name of 256 characters after trimming fails the length check.
            name = name.Trim();

            // Each failure shows its localized error through DisplayMessage before returning
            // false.
            if (string.IsNullOrEmpty(name))
            {
                string errorMessage = Utilities.GetLocalizedString("$Resources:Shortcut_Name_Empty_Error", Constants.CompanyOnResourceFile);
                isValid = false;
                DisplayMessage(errorMessage, true);
            }
            else if (name.Length > 255)
            {
                string errorMessage = Utilities.GetLocalizedString("$Resources:Invalid_Favorite_Name_Length", Constants.CompanyOnResourceFile);
                DisplayMessage(errorMessage, true);
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// calls the shortcut Model to update the name
        /// </summary>
        /// <param name="id">id of the item</param>
        /// <param name="name">name to update</param>
        /// <returns>bool value whether the name is valid</returns>
        private bool Call2Save(string id, string name)
        {
            // isValid reflects validation only; model exceptions are caught and shown but leave it
            // true.
            bool isValid = true;
            // This local model shadows the field; RefreshData below still uses the field instance.
            ShortcutModel shortcutDataModel = new ShortcutModel();
            string messageTmp = string.Empty;

            if (ValidateBeforeSaving(name))
            {
                try
                {
                    shortcutDataModel.Update(id, name);

                    // Reloading after the update makes the repeater show the new name from the
                    // list.
                    RefreshData();

                    messageTmp = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Edit_Successfull", Constants.CompanyOnResourceFile);
                    DisplayMessage(messageTmp, false);
                }
                catch (CompanyOnException coe)
                {
                    // The CompanyOnException message is passed as a format argument to the
                    // localized unavailable text; any other exception gets the generic edit-failed
                    // text.
                    messageTmp = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Unavailable", Constants.CompanyOnResourceFile, new object[] {coe.Message});
                    DisplayMessage(messageTmp, true);
                }
                catch
                {
                    messageTmp = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Edit_Failed", Constants.CompanyOnResourceFile);
                    DisplayMessage(messageTmp, true);
                }
            }
            else
            {
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Call the shortcut model to delete the item
        /// </summary>
        /// <param name="id">id of the item thats needs to be deleted</param>
        /// <returns>bool value</returns>
        private bool Call2Delete(string id)
        {
            bool isValid = true;
            ShortcutModel shortcutDataModel = new ShortcutModel();
            string messageTmp = string.Empty;

            try
            {
                // Returns false when the model throws; the message shown depends on whether the
                // exception is a CompanyOnException.
                shortcutDataModel.Delete(id);

                // Reloading drops the deleted row from the repeater.
                RefreshData();

                messageTmp = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Delete_Successfull", Constants.CompanyOnResourceFile);
                DisplayMessage(messageTmp, false);

            }
            catch (CompanyOnException coe)
            {
                messageTmp = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Unavailable", Constants.CompanyOnResourceFile, new object[] {coe.Message});
                DisplayMessage(messageTmp, true);
                isValid = false;
            }
            catch
            {
                messageTmp = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Delete_Failed", Constants.CompanyOnResourceFile);
                DisplayMessage(messageTmp, true);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Refreshes the Data on the User Control
        /// </summary>
        private void RefreshData()
        {
            // LoadFavorites must run before GetFavoritesDataTable, since it builds the record list
            // the table is filled from; both use the field model, so the loaded list stays on it
            // until the next call.
            shortcutDataModel.LoadFavorites();
            repFavorite.DataSource = shortcutDataModel.GetFavoritesDataTable();
            repFavorite.DataBind();
        }

        /// <summary>
        /// Make EveryItem Read-Only : Only one item should be editable - Requirement is to enable only one edit mode at a time. 
        /// </summary>
        private void MakeAllItemsReadOnly()
        {
            // Puts every row in read-only view so at most one row is in edit mode after EditThis,
            // which the Enter handling in Page_PreRender relies on.
            foreach (RepeaterItem item in repFavorite.Items)
            {
                Literal lit_ShortcutName = (Literal)item.FindControl("lit_ShortcutName");
                TextBox fld_ShortcutName = (TextBox)item.FindControl("fld_ShortcutName");
                ImageButton lnk_Edit = (ImageButton)item.FindControl("lnk_Edit");
                ImageButton lnk_Cancel = (ImageButton)item.FindControl("lnk_Cancel");
                ImageButton lnk_Save = (ImageButton)item.FindControl("lnk_Save");
                ImageButton lnk_Delete = (ImageButton)item.FindControl("lnk_Delete");

                lit_ShortcutName.Visible = true;
                fld_ShortcutName.Visible = false;
                lnk_Edit.Visible = true;
                lnk_Save.Visible = false;
                lnk_Cancel.Visible = false;
                lnk_Delete.Visible = true;
            }
        }

        #endregion
    }
}
