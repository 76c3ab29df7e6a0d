/*
 * A SharePoint layouts page that shows, creates and edits a policy made of a name, a description
 * and five people lists (Create, Read, Update, Delete, Full Access). On a first request, Page_Load
 * localizes the labels, reads the "action" and "id" query values and calls DisplayPolicy.
 * DisplayPolicy sets up the commands, switches between picker and text-only containers, and loads
 * the stored policy through SPOperations. Postbacks from the links and buttons pass through
 * Lnk_Cmd or Btn_Click into ButtonAction. ButtonAction switches on the action joined with the
 * command and either writes the script returned by SPOperations.CommitDialog or shows an error.
 * DisplayPolicy and ButtonAction each build the same name-to-PeopleEditor dictionary to hand the
 * five pickers to SPOperations.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;

using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;

#endregion

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public partial class PolicyDefinition : LayoutsPageBase
    {
        #region Control Declarations

        /// <summary>
        /// Page_Load sets this to "yes" only for the new and edit actions; other actions leave the
        /// value the markup gives it.
        /// </summary>
        protected HiddenField displayMessage;

        /// <summary>
        /// First command link, label and icon. ButtonAction expects its CommandName to be "cmd1":
        /// in view mode it opens edit, in new and edit it saves, and snap disables it.
        /// </summary>
        protected LinkButton cmd1;
        protected HtmlImage Img1;
        protected Literal firstCommand;

        /// <summary>
        /// Second command link, label and icon. It deletes in view and edit and cancels in new
        /// ("newcmd2"). It stays enabled in view and edit only when SPOperations.IsPolicyAttached
        /// returns false for the id.
        /// </summary>
        protected LinkButton cmd2;
        protected HtmlImage Img2;
        protected Literal secondCommand;

        #region NAME DESC

        /// <summary>
        /// Fixed label literals and the name and description inputs. In edit, view and snap the
        /// inputs are filled from elements 0 and 1 of the array returned by
        /// SPOperations.DisplayPolicy.
        /// </summary>
        protected Literal pdName;
        protected HtmlInputText polName;
        protected Literal pdDesc;
        protected HtmlInputText polDesc;

        #endregion

        #region CREATE

        /// <summary>
        /// Each permission block has the same shape: title and description literals, an edit
        /// container holding a PeopleEditor, a view container that shows the picked keys as text,
        /// and two images. The five editors reach SPOperations under the dictionary keys Create,
        /// Read, Update, Delete and FullAccess.
        /// </summary>
        protected Literal pdCreate;
        protected Literal pdCreateDesc;
        protected HtmlGenericControl editCreate;
        protected PeopleEditor peCreate;
        protected HtmlGenericControl viewCreate;
        /// <summary>
        /// The cn and an images are hidden for new and edit; view and snap leave their visibility
        /// as the markup sets it.
        /// </summary>
        protected System.Web.UI.WebControls.Image cnCreate;
        protected System.Web.UI.WebControls.Image anCreate;

        #endregion

        #region READ

        protected Literal pdRead;
        protected Literal pdReadDesc;
        protected HtmlGenericControl editRead;
        protected PeopleEditor peRead;
        protected HtmlGenericControl viewRead;
        protected System.Web.UI.WebControls.Image cnRead;
        protected System.Web.UI.WebControls.Image anRead;

        #endregion

        #region UPDATE

        protected Literal pdUpdate;
        protected Literal pdUpdateDesc;
        protected HtmlGenericControl editUpdate;
        protected PeopleEditor peUpdate;
        protected HtmlGenericControl viewUpdate;
        protected System.Web.UI.WebControls.Image cnUpdate;
        protected System.Web.UI.WebControls.Image anUpdate;

        #endregion

        #region DELETE

        protected Literal pdDelete;
        protected Literal pdDeleteDesc;
        protected HtmlGenericControl editDelete;
        protected PeopleEditor peDelete;
        protected HtmlGenericControl viewDelete;
        protected System.Web.UI.WebControls.Image cnDelete;
        protected System.Web.UI.WebControls.Image anDelete;

        #endregion

        #region FULL ACCESS

        protected Literal pdFull;
        protected Literal pdFullDesc;
        protected HtmlGenericControl editFull;
        protected PeopleEditor peFull;
        protected HtmlGenericControl viewFull;
        protected System.Web.UI.WebControls.Image cnFull;
        protected System.Web.UI.WebControls.Image anFull;

        #endregion

        /// <summary>
        /// Cleared at the start of every ButtonAction call. It is filled in red with
        /// SPOperations.ErrorMessage when a delete returns 2 or a save fails.
        /// </summary>
        protected Label savingMessage;

        /// <summary>
        /// btn1 saves in new and edit and is hidden in view and snap; btn2 cancels or closes.
        /// Btn_Click passes the button's ID as the command, so the cases in ButtonAction depend on
        /// the IDs staying "btn1" and "btn2".
        /// </summary>
        protected Button btn1;
        protected Button btn2;
        
        #endregion

        /// <summary>
        /// Public so the page markup can read it. The literal is only the starting value until
        /// Page_Load replaces it with the localized resource.
        /// </summary>
        public string waitMessage = "Wait while your input is being validated..";


        protected void Page_Load(object sender, EventArgs e)
        {
            // A plain new object passed as the only format argument to each localized lookup;
            // DisplayPolicy repeats the same pattern.
            object formatArg = new object();
            // Runs on every request, postbacks included, so the wait text is localized on every
            // render. The third argument is the fallback text used when the resource lookup gives
            // no value.
            waitMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_WaitMessage", "Dorveren.ContentAssistant", "Wait while your input is being validated..", new object[] { formatArg });

            // Labels, button texts and the stored policy are set up only on the first request. On
            // a postback the controls keep their posted state, and ButtonAction works with those
            // values.
            if (!Page.IsPostBack)
            {
                #region FIXED LABELS

                pdName.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_PolicyName", "Dorveren.ContentAssistant", "Name", new object[] { formatArg });
                pdDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_PolicyDescription", "Dorveren.ContentAssistant", "Description", new object[] { formatArg });

                pdCreate.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Create", "Dorveren.ContentAssistant", "Create", new object[] { formatArg });
                pdCreateDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CreateText", "Dorveren.ContentAssistant", "Create", new object[] { formatArg });

                pdRead.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Read", "Dorveren.ContentAssistant", "Read", new object[] { formatArg });
                pdReadDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_ReadText", "Dorveren.ContentAssistant", "Read", new object[] { formatArg });

                pdUpdate.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Update", "Dorveren.ContentAssistant", "Update", new object[] { formatArg });
                pdUpdateDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_UpdateText", "Dorveren.ContentAssistant", "Update", new object[] { formatArg });

                pdDelete.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Delete", "Dorveren.ContentAssistant", "Delete", new object[] { formatArg });
                pdDeleteDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DeleteText", "Dorveren.ContentAssistant", "Delete", new object[] { formatArg });

                pdFull.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Full", "Dorveren.ContentAssistant", "Full Access", new object[] { formatArg });
                pdFullDesc.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_FullText", "Dorveren.ContentAssistant", "Full Access", new object[] { formatArg });

                #endregion

                string action = Request.QueryString["action"];

                // A missing or empty action falls back to "view", so a URL with only an id opens
                // the read-only display. An unrecognized value matches no case here or in
                // DisplayPolicy, so the buttons and fields keep their markup defaults.
                action = string.IsNullOrEmpty(action) ? "view" : action;
                // Passed as given, possibly null, to DisplayPolicy and from there to SPOperations.
                string id = Request.QueryString["id"];

                switch(action)
                {
                    // new and edit get identical Save/Cancel buttons and set displayMessage; the
                    // two modes differ only in DisplayPolicy.
                    case "new":
                        btn1.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save", new object[] { formatArg });
                        displayMessage.Value = "yes";
                        btn2.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CancelButton", "Dorveren.ContentAssistant", "Cancel", new object[] { formatArg });
                        break;

                    // view and snap are read-only: btn1 is hidden, so only the Close button
                    // remains.
                    case "view":
                    case "snap":
                        btn1.Visible = false;
                        btn2.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CloseButton", "Dorveren.ContentAssistant", "Close", new object[] { formatArg });
                        break;

                    case "edit":
                        btn1.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save", new object[] { formatArg });
                        displayMessage.Value = "yes";
                        btn2.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CancelButton", "Dorveren.ContentAssistant", "Cancel", new object[] { formatArg });
                        break;
                }

                // Kept inside the first-request branch because it writes polName and polDesc. Run
                // on a postback, it would replace the posted values before ButtonAction reads
                // them.
                DisplayPolicy(action, id);
            }
        }

        /// <summary>
        /// Method to Display Policy
        /// </summary>
        /// <param name="action">Action used</param>
        /// <param name="id">Policy ID</param>
        private void DisplayPolicy(string action, string id)
        {
            #region VARS

            object formatArg = new object();
            // Encoded as an ECMAScript string literal because it is placed between single quotes
            // in the OnClientClick script. Without encoding, an apostrophe in a translation would
            // end the script string early.
            string confirmMessage = SPHttpUtility.EcmaScriptStringLiteralEncode(ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_ConfirmDelete", "Dorveren.ContentAssistant", "Confirm delete", new object[] { formatArg }));

            // Dictionary
            Dictionary<string, PeopleEditor> dictPeople = new Dictionary<string, PeopleEditor>
                {
                    {"Create", peCreate},
                    {"Read", peRead},
                    {"Update", peUpdate},
                    {"Delete", peDelete},
                    {"FullAccess", peFull}
                };
            // The dictionary above lets SPOperations.DisplayPolicy work with the five pickers by
            // key. Its returned array is read as [0] name and [1] description, and only when it is
            // not null; a null result leaves the inputs unchanged.
            string[] pagePolicy;

            #endregion

            // Each case sets both command labels, the icon image sources, the state of the name
            // and description inputs, and the CSS classes that choose between picker and text
            // containers.
            switch(action)
            {
                // new: every field is empty and editable. No SPOperations call is made, so the id
                // plays no part here.
                case "new":

                    #region NEW

                    firstCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save", new object[] { formatArg });
                    secondCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CancelButton", "Dorveren.ContentAssistant", "Cancel", new object[] { formatArg });

                    Img1.Src = ContentConstants.SaveButton;
                    Img2.Src = ContentConstants.CancelButton;

                    // The name is editable only when creating; edit, view and snap disable it.
                    polName.Disabled = false;

                    polName.Value = string.Empty;
                    polDesc.Value = string.Empty;

                    // "do-display" and "no-display" are CSS classes; here the containers holding
                    // the PeopleEditors are shown and the text-only containers hidden.
                    editCreate.Attributes["class"] = "do-display";
                    viewCreate.Attributes["class"] = "no-display";

                    editRead.Attributes["class"] = "do-display";
                    viewRead.Attributes["class"] = "no-display";

                    editUpdate.Attributes["class"] = "do-display";
                    viewUpdate.Attributes["class"] = "no-display";

                    editDelete.Attributes["class"] = "do-display";
                    viewDelete.Attributes["class"] = "no-display";

                    editFull.Attributes["class"] = "do-display";
                    viewFull.Attributes["class"] = "no-display";

                    #region CONTROL NAMES

                    cnCreate.Visible = false;
                    cnRead.Visible = false;
                    cnUpdate.Visible = false;
                    cnDelete.Visible = false;
                    cnFull.Visible = false;
                    anCreate.Visible = false;
                    anRead.Visible = false;
                    anUpdate.Visible = false;
                    anDelete.Visible = false;
                    anFull.Visible = false;

                    #endregion

                    #endregion

                    break;

                // edit: Save and Delete commands. The name is fixed, while the description and the
                // pickers stay editable.
                case "edit":

                    #region EDIT

                    firstCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save", new object[] { formatArg });
                    Img1.Src = ContentConstants.SaveButton;
                    secondCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Delete", "Dorveren.ContentAssistant", "Delete", new object[] { formatArg });

                    // Delete is offered only for a policy that SPOperations reports as not
                    // attached. Otherwise the disabled icon is shown and the link itself is
                    // disabled.
                    if (!SPOperations.IsPolicyAttached(id)) // Policy not attached to any Site
                    {
                        Img2.Src = ContentConstants.DelEnabledIcon;
                        // Browser confirm dialog: a false return cancels the postback, so Lnk_Cmd
                        // runs only after the user agrees.
                        cmd2.OnClientClick = string.Format("return confirm('{0}')", confirmMessage);
                        cmd2.CommandArgument = id;
                    }
                    else
                    {
                        Img2.Src = ContentConstants.DelDisabledIcon;
                        cmd2.Enabled = false;
                    }

                    polName.Disabled = true;
                    // Loads the stored policy for this id and hands the five pickers to
                    // SPOperations in the same call.
                    pagePolicy = (SPOperations.DisplayPolicy(id, dictPeople));
                    if (null != pagePolicy)
                    {
                        polName.Value = pagePolicy[0];
                        polDesc.Value = pagePolicy[1];
                    }

                    editCreate.Attributes["class"] = "do-display";
                    viewCreate.Attributes["class"] = "no-display";

                    editRead.Attributes["class"] = "do-display";
                    viewRead.Attributes["class"] = "no-display";

                    editUpdate.Attributes["class"] = "do-display";
                    viewUpdate.Attributes["class"] = "no-display";

                    editDelete.Attributes["class"] = "do-display";
                    viewDelete.Attributes["class"] = "no-display";

                    editFull.Attributes["class"] = "do-display";
                    viewFull.Attributes["class"] = "no-display";

                    #region CONTROL NAMES

                    cnCreate.Visible = false;
                    cnRead.Visible = false;
                    cnUpdate.Visible = false;
                    cnDelete.Visible = false;
                    cnFull.Visible = false;
                    anCreate.Visible = false;
                    anRead.Visible = false;
                    anUpdate.Visible = false;
                    anDelete.Visible = false;
                    anFull.Visible = false;

                    #endregion

                    #endregion
                    
                    break;

                // view: Edit and Delete commands with everything else read-only. The pickers are
                // disabled with typing turned off, their containers are hidden, and their content
                // is shown as text instead.
                case "view":

                    #region VIEW

                    firstCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_EditPopUp_ButtonEditLabel", "Dorveren.ContentAssistant", "Edit", new object[] { formatArg });
                    Img1.Src = ContentConstants.EditIcon;
                    secondCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Delete", "Dorveren.ContentAssistant", "Delete", new object[] { formatArg });

                    if (!SPOperations.IsPolicyAttached(id)) // Policy not attached to any Site
                    {
                        Img2.Src = ContentConstants.DelEnabledIcon;
                        cmd2.OnClientClick = string.Format("return confirm('{0}')", confirmMessage);
                        cmd2.CommandArgument = id;
                    }
                    else
                    {
                        Img2.Src = ContentConstants.DelDisabledIcon;
                        cmd2.Enabled = false;
                    }

                    polName.Disabled = true;
                    polDesc.Disabled = true;

                    peCreate.Enabled = false;
                    peRead.Enabled = false;
                    peUpdate.Enabled = false;
                    peDelete.Enabled = false;
                    peFull.Enabled = false;

                    peCreate.AllowTypeIn = false;
                    peRead.AllowTypeIn = false;
                    peUpdate.AllowTypeIn = false;
                    peDelete.AllowTypeIn = false;
                    peFull.AllowTypeIn = false;

                    editCreate.Attributes["class"] = "no-display";
                    viewCreate.Attributes["class"] = "do-display";

                    editRead.Attributes["class"] = "no-display";
                    viewRead.Attributes["class"] = "do-display";

                    editUpdate.Attributes["class"] = "no-display";
                    viewUpdate.Attributes["class"] = "do-display";

                    editDelete.Attributes["class"] = "no-display";
                    viewDelete.Attributes["class"] = "do-display";

                    editFull.Attributes["class"] = "no-display";
                    viewFull.Attributes["class"] = "do-display";

                    // Called before the loops below, so those loops read the editors' entities
                    // after SPOperations.DisplayPolicy has worked with them.
                    pagePolicy = (SPOperations.DisplayPolicy(id, dictPeople));

                    #region CREATE

                    // Each view container is cleared, then gets each picked entity's Key followed
                    // by a semicolon. Entities with keys "a" and "b" give "a;b;", and an empty
                    // picker leaves an empty string.
                    viewCreate.InnerText = string.Empty;

                    foreach (PickerEntity pe in peCreate.Entities)
                    {
                        viewCreate.InnerText += pe.Key + ";";
                    }

                    #endregion

                    #region READ

                    viewRead.InnerText = string.Empty;

                    foreach (PickerEntity pe in peRead.Entities)
                    {
                        viewRead.InnerText += pe.Key + ";";
                    }

                    #endregion

                    #region UPDATE

                    viewUpdate.InnerText = string.Empty;

                    foreach (PickerEntity pe in peUpdate.Entities)
                    {
                        viewUpdate.InnerText += pe.Key + ";";
                    }

                    #endregion

                    #region DELETE

                    viewDelete.InnerText = string.Empty;

                    foreach (PickerEntity pe in peDelete.Entities)
                    {
                        viewDelete.InnerText += pe.Key + ";";
                    }

                    #endregion

                    #region FULLACCESS

                    viewFull.InnerText = string.Empty;

                    foreach (PickerEntity pe in peFull.Entities)
                    {
                        viewFull.InnerText += pe.Key + ";";
                    }

                    #endregion

                    // Name and description are set after the text lists; a null result leaves both
                    // inputs at their markup values.
                    if (null != pagePolicy)
                    {
                        polName.Value = pagePolicy[0];
                        polDesc.Value = pagePolicy[1];
                    }

                    #endregion

                    break;

                // snap: like view, but both commands are disabled and show their disabled icons,
                // so the page only displays. The policy is loaded here and again before the text
                // lists are built.
                case "snap":

                    #region SNAP

                    firstCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_EditPopUp_ButtonEditLabel", "Dorveren.ContentAssistant", "Edit", new object[] { formatArg });
                    secondCommand.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Delete", "Dorveren.ContentAssistant", "Delete", new object[] { formatArg });

                    Img1.Src = ContentConstants.EditDisabledIcon;
                    Img2.Src = ContentConstants.DelDisabledIcon;

                    // Disabling the links as well as swapping the icons keeps them from acting on
                    // a click.
                    cmd1.Enabled = false;
                    cmd2.Enabled = false;

                    polName.Disabled = true;
                    polDesc.Disabled = true;

                    peCreate.Enabled = false;
                    peRead.Enabled = false;
                    peUpdate.Enabled = false;
                    peDelete.Enabled = false;
                    peFull.Enabled = false;

                    pagePolicy = (SPOperations.DisplayPolicy(id, dictPeople));

                    if (null != pagePolicy)
                    {
                        polName.Value = pagePolicy[0];
                        polDesc.Value = pagePolicy[1];
                    }

                    editCreate.Attributes["class"] = "no-display";
                    viewCreate.Attributes["class"] = "do-display";

                    editRead.Attributes["class"] = "no-display";
                    viewRead.Attributes["class"] = "do-display";

                    editUpdate.Attributes["class"] = "no-display";
                    viewUpdate.Attributes["class"] = "do-display";

                    editDelete.Attributes["class"] = "no-display";
                    viewDelete.Attributes["class"] = "do-display";

                    editFull.Attributes["class"] = "no-display";
                    viewFull.Attributes["class"] = "do-display";

                    // The loops below read the pickers after this call.
                    pagePolicy = (SPOperations.DisplayPolicy(id, dictPeople));

                    #region CREATE

                    // Same key-plus-semicolon text as in view, built for each of the five
                    // permissions.
                    viewCreate.InnerText = string.Empty;

                    foreach (PickerEntity pe in peCreate.Entities)
                    {
                        viewCreate.InnerText += pe.Key + ";";
                    }

                    #endregion

                    #region READ

                    viewRead.InnerText = string.Empty;

                    foreach (PickerEntity pe in peRead.Entities)
                    {
                        viewRead.InnerText += pe.Key + ";";
                    }

                    #endregion

                    #region UPDATE

                    viewUpdate.InnerText = string.Empty;

                    foreach (PickerEntity pe in peUpdate.Entities)
                    {
                        viewUpdate.InnerText += pe.Key + ";";
                    }

                    #endregion

                    #region DELETE

                    viewDelete.InnerText = string.Empty;

                    foreach (PickerEntity pe in peDelete.Entities)
                    {
                        viewDelete.InnerText += pe.Key + ";";
                    }

                    #endregion

                    #region FULLACCESS

                    viewFull.InnerText = string.Empty;

                    foreach (PickerEntity pe in peFull.Entities)
                    {
                        viewFull.InnerText += pe.Key + ";";
                    }

                    #endregion

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// Event Handler for link button/Image Button clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.CommandEventArgs"/> instance containing the event data.</param>
        protected void Lnk_Cmd(object sender, CommandEventArgs e)
        {
            // Handles both command links. Action and id come from the query string and the command
            // from CommandName, so a delete from the view page with id 42 calls
            // ButtonAction("view", "cmd2", "42").
            string action = Request.QueryString["action"];
            string id = Request.QueryString["id"];

            ButtonAction(action, e.CommandName, id);
        }
        
        /// <summary>
        /// Event Handler for Button Click
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Btn_Click(object sender, EventArgs e)
        {
            string action = Request.QueryString["action"];
            // The buttons pass their own ID as the command and an empty id. None of the btn cases
            // in ButtonAction uses the id.
            string id = ((Button)sender).ID;
            ButtonAction(action, id, string.Empty);
        }

        /// <summary>
        /// Method to performs action based on command
        /// </summary>
        /// <param name="action">View/Edit/New/Snap</param>
        /// <param name="cmd">Command text</param>
        /// <param name="id">Policy ID</param>
        private void ButtonAction(string action, string cmd, string id)
        {
            #region VARS

            // Cleared first so an error from an earlier postback is not still shown after a later
            // action.
            savingMessage.Text = string.Empty;

            // Dictionary
            Dictionary<string, PeopleEditor> dictPeople = new Dictionary<string, PeopleEditor>
                {
                    {"Create", peCreate},
                    {"Read", peRead},
                    {"Update", peUpdate},
                    {"Delete", peDelete},
                    {"FullAccess", peFull}
                };

            bool isSaveOk;
            int nResult;

            #endregion

            // The key joins the query action with the command, e.g. "edit" + "btn1" = "editbtn1".
            // With no action in the query, C# concatenates null as empty, giving just "cmd1" or
            // "btn1", which matches no case, so the postback does nothing. Page_Load's default of
            // "view" is not applied here.
            switch (action + cmd)
            {
                case "viewcmd1":

                    // Writes to the response the script that SPOperations.CommitDialog builds for
                    // "edit" and this id; the page changes no control state itself.
                    Response.Write(SPOperations.CommitDialog("edit", id));
                    break;

                // Only reachable when DisplayPolicy left cmd2 enabled, which needs the policy to
                // have been unattached at load time.
                case "viewcmd2":
                case "editcmd2":

                    // Delete Policy specified by id
                    nResult = SPOperations.DeletePolicy(id);
                    // A result of 0 writes the "refresh" script and 2 shows
                    // SPOperations.ErrorMessage in red. Any other value writes nothing and leaves
                    // the label empty.
                    if (0 == nResult)
                    {
                        Response.Write(SPOperations.CommitDialog("refresh", string.Empty));
                    }
                    else if (2 == nResult)
                    {
                        savingMessage.ForeColor = Color.Red;
                        savingMessage.Text = SPOperations.ErrorMessage;
                    }
                    break;

                // Save from either the link or the button, in new or edit mode.
                case "editcmd1":
                case "editbtn1":
                case "newcmd1":
                case "newbtn1":

                    #region DICTIONARY

                    // Validate People Picker Controls
                    isSaveOk = SPOperations.ValidatePeople(dictPeople);
                    // On a failed validation the method returns with savingMessage still empty, so
                    // nothing is saved and this page adds no message.
                    if (!isSaveOk) return;

                    #endregion

                    // Update Policy
                    isSaveOk = SPOperations.SaveUpdatePolicy(action, polName.Value, polDesc.Value, dictPeople);
                    // SaveUpdatePolicy above receives the action ("new" or "edit"), the two field
                    // values and the picker dictionary, but no id. True writes the "refresh"
                    // script; false shows SPOperations.ErrorMessage in red.
                    if (isSaveOk)
                    {
                        Response.Write(SPOperations.CommitDialog("refresh", string.Empty));
                    }
                    else
                    {
                        savingMessage.ForeColor = Color.Red;
                        savingMessage.Text = SPOperations.ErrorMessage;
                    }

                    break;

                // All cancel and close paths end the same way: CommitDialog("cancel") with an
                // empty id, whatever the mode.
                case "newcmd2":
                case "newbtn2":
                case "viewbtn2":
                case "snapbtn2":
                case "editbtn2":

                    Response.Write(SPOperations.CommitDialog("cancel", string.Empty));

                    break;

                // btn1 in view mode writes the same cancel script as the close button.
                case "viewbtn1":

                    // Page Close
                    Response.Write(SPOperations.CommitDialog("cancel", string.Empty));
                    
                    break;
            }
        }
    }
}
