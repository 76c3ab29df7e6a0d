/*
 * Shows a Twitter tracker web part whose per-user settings live in a custom SharePoint list on the
 * site collection's root web. Each user has a row keyed by their user ID, holding the followed
 * names, the refresh time and the number of messages. When both infrastructure flags are on,
 * CreateChildControls reads the current user's row and hands its values to the loaded user
 * control. The nested editor part loads the same row into its inputs in SyncChanges. ApplyChanges
 * writes the inputs both to the personalizable properties and back to the list. Client script
 * edits the comma-separated saved-search list held in a hidden field, which the editor part reads
 * and renders.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using System.Collections;
namespace Dorveren.WebParts.Twitter
{
    /// <summary>
    /// Twitter web part for Social Computing  feature (FollowMe)
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class TwitterWebPart : System.Web.UI.WebControls.WebParts.WebPart
    {
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren.WebParts.Twitter/Twitter/TwitterUserControl.ascx";

        #region "Private Members"
        /// <summary>
        /// This is loaded from AscxPath only when the part is enabled, and it stays null otherwise.
        /// </summary>
        private TwitterUserControl control;
        /// <summary>
        /// These hold the bare icon URLs. The overridden getters append a query string to them.
        /// </summary>
        string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_Twitter_20x20.png";
        string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_Twitter_20x20.png";
        string twitterUserName = string.Empty;
        string twitterNumberOfRecords = string.Empty;
        string twitterRefreshTimeInSeconds = string.Empty;


        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public TwitterWebPart()
        {
            this.CssClass = "dorveren-webpart";
        }

        public override string CatalogIconImageUrl
        {
            get
            {
                // The setter stores the URL unchanged. The getter adds the hash code of the loaded
                // assembly object, for example
                // ".../icn_rtPane_Twitter_20x20.png?resourceVersion=12345".
                return catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode();
            }
            set
            {
                catalogIconImageUrl = value;
            }
        }

        public override string TitleIconImageUrl
        {
            get
            {
                return titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode();
            }
            set
            {
                titleIconImageUrl = value;
            }
        }

        /// <summary>
        /// To hold twitter username
        /// </summary>
        [WebPartStorage(Storage.Personal)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDisplayName("WebParts_Twitter_TwitterUserName")]
        [LocalizedWebDescription("WebParts_Twitter_TwitterUserName_Description")]
        [WebBrowsable(false)]
        [LocalizedWebCategoryName("WebParts_Twitter_Category")]
        public string TwitterUserName
        {
            get { return twitterUserName; }
            set { twitterUserName = value; }
        }
        /// <summary>
        /// To hold the number of tweets to be displayed in web part
        /// </summary>
        [WebPartStorage(Storage.Personal)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDisplayName("WebParts_Twitter_TwitterNumberOfRecords")]
        [LocalizedWebDescription("WebParts_Twitter_TwitterNumberOfRecords_Description")]
        [WebBrowsable(false)]
        [LocalizedWebCategoryName("WebParts_Twitter_Category")]
        public string TwitterNumberOfRecords
        {
            get { return twitterNumberOfRecords; }
            set { twitterNumberOfRecords = value; }
        }
        /// <summary>
        /// To hold the refresh time in seconds
        /// </summary>
        [WebPartStorage(Storage.Personal)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDisplayName("WebParts_Twitter_TwitterRefreshTimeInSeconds")]
        [LocalizedWebDescription("WebParts_Twitter_twitterRefreshTimeInSeconds_Description")]
        [WebBrowsable(false)]
        [LocalizedWebCategoryName("WebParts_Twitter_Category")]
       
        public string TwitterRefreshTimerInSeconds
        {
            get { return twitterRefreshTimeInSeconds; }
            set { twitterRefreshTimeInSeconds = value; }
        }

        /// <summary>
        /// Create Editor Parts.
        /// </summary>
        /// <returns>EditorPartCollection is returned with the List of EditorParts.</returns>
        public override EditorPartCollection CreateEditorParts()
        {
            // If building the editor part throws, the error is traced and null is returned in
            // place of a collection.
            EditorPartCollection editorPartCollection = null;
            try
            {
                // Add the Editor Part
                TwitterWebPartEditorPart editorPart1 = new TwitterWebPartEditorPart();
                // The ID is derived from this part's ID, so two instances on one page get distinct
                // editor part IDs.
                editorPart1.ID = this.ID + "_editorPart1";
                ArrayList editorPartArrayList = new ArrayList();
                editorPartArrayList.Add(editorPart1);
                editorPartCollection = new EditorPartCollection(editorPartArrayList);

            }
            catch (Exception exp)
            {
                Logger.TraceToDeveloper(exp, "Exception while creating twitter editor part", Constants.TwitterLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return editorPartCollection;
        }

        /// <summary>
        /// To handle Load event of the web part. It populates (if available) the web part help url
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // The help URL, title and description are localized here. A failure is logged and
                // does not stop the load.
                HelpUrl = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_Help_URL", "Dorveren.Twitter", "Dorveren Help Url"); ;
                // Get the personalizable title value
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.Twitter,WebParts_Twitter_Title");
                this.Description = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_Description", "Dorveren.Twitter", "Twitter Description");
                HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error getting help url for Twitter WebPart", Constants.TwitterLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
        /// <summary>
        /// CreateChildControls method
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                string InfrastructureSettingTwitterTracker = Constants.Dorveren_Infrastructure_WebPart_TwitterTracker_Enabled;
                string InfrastructureSettingInternet = Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;

                // Both the tracker setting and the internet connectivity setting must be on.
                // Otherwise a disabled-message control is shown.
                if (Utilities.CheckInfrastructureProperty(InfrastructureSettingTwitterTracker) && Utilities.CheckInfrastructureProperty(InfrastructureSettingInternet))
                {
                    // The user control is loaded before the list lookup so its properties can be
                    // filled before it joins the control tree.
                    control = (TwitterUserControl)Page.LoadControl(AscxPath);
                    SPSite oSPsite = SPContext.Current.Site;
                    SPWeb oWebsite = oSPsite.RootWeb;
                    oSPsite.AllowUnsafeUpdates = true;
                    oWebsite.AllowUnsafeUpdates = true;
                    SPListCollection collList = oWebsite.Lists;
                    // The settings list sits on the root web, so every sub web of the site
                    // collection shares one row per user. If the list is missing, the indexer
                    // throws and the catch block shows an error control.
                    SPList oList = collList[Constants.CustomListName];
                    int userId = oWebsite.CurrentUser.ID;
                    SPQuery query = new SPQuery();
                    // This matches the user ID column as text against the numeric ID. User 15
                    // gives <Value Type='Text'>15</Value>.
                    query.Query = "<Where><Eq>" +
                                    "<FieldRef Name='" + Constants.UserIdSiteColumn + "'/>" +
                                    "<Value Type='Text'>" +userId.ToString() +"</Value>" +
                                    "</Eq></Where>";
                    SPListItemCollection items = oList.GetItems(query);
                    if (items.Count > 0)
                    {
                        // If several rows match, later rows overwrite earlier values. A null
                        // column leaves the earlier value in place.
                        foreach (SPListItem item in items)
                        {
                            if (item[Constants.FollowingSiteColumn] != null)
                            {
                                control.TwitterUserName = item[Constants.FollowingSiteColumn].ToString();
                            }
                            if (item[Constants.RefreshTimeSiteColumn] != null)
                            {
                                control.TwitterRefreshTimerInSeconds = item[Constants.RefreshTimeSiteColumn].ToString();
                            }
                            if (item[Constants.NumberOfMessagesSiteColumn] != null)
                            {
                                control.TwitterNumberOfRecords = item[Constants.NumberOfMessagesSiteColumn].ToString();
                            }
                        }
                    }
                    else //Assign default
                    {
                        // A user with no row gets empty settings, so the control receives empty
                        // strings rather than nulls.
                        control.TwitterUserName = string.Empty;
                        control.TwitterRefreshTimerInSeconds = string.Empty;
                        control.TwitterNumberOfRecords = string.Empty;
                    }
                    Controls.Add(control);
                }
                else
                {
                    // Existing children are cleared so that only the disabled message renders.
                    this.Controls.Clear();
                    this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure " +
                        "Settings page in Central Administration Site. Please contact your System Administrator."));
                   
                }

                
            }
            catch (Exception error)
            {
                // Any failure while building the part replaces its contents with a localized error
                // control and traces the exception.
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(error, "WebParts_Twitter_Error", Constants.TwitterResourceFile, "Error building twitter user control"));
                Logger.TraceToDeveloper(error, "Exception while creating twitter web part", Constants.TwitterLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        #region "Edit Part Class"
        /// <summary>
        /// Edits the user's Twitter settings in the tool pane. Each accessor property calls
        /// EnsureChildControls, so reading one creates the inputs on demand.
        /// </summary>
        private class TwitterWebPartEditorPart : EditorPart
        {
            private TextBox txtTwitterUserName;
            private TextBox TxtTwitterUserName
            {
                get { EnsureChildControls(); return this.txtTwitterUserName; }
            }
            private TextBox txtTwitterRefreshTimerInSeconds;
            private TextBox TxtTwitterRefreshTimerInSeconds
            {
                get { EnsureChildControls(); return this.txtTwitterRefreshTimerInSeconds; }
            }
            private TextBox txtTwitterNumberOfRecords;
            private TextBox TxtTwitterNumberOfRecords
            {
                get { EnsureChildControls(); return this.txtTwitterNumberOfRecords; }
            }
            /// <summary>
            /// This holds the comma-separated saved searches that client script maintains.
            /// ApplyChanges stores its value in the list's following column.
            /// </summary>
            private HiddenField hduserList;
            private HiddenField HdUserList
            {
                get { EnsureChildControls(); return this.hduserList; }
            }
            
            /// <summary>
            /// This runs the same per-user query as the web part. With no row, it creates an item
            /// tagged with the user ID; otherwise it overwrites every matching row. It reads the
            /// refresh and count text boxes through their fields, so CreateChildControls must
            /// already have run.
            /// </summary>
            public void AddorUpdateDataToSPList()
            {
                SPSite oSPsite = SPContext.Current.Site;
                SPWeb oWebsite = oSPsite.RootWeb;
                oSPsite.AllowUnsafeUpdates = true;
                oWebsite.AllowUnsafeUpdates = true;
                SPListCollection collList = oWebsite.Lists;
                SPList oList = collList[Constants.CustomListName];
                int userId = oWebsite.CurrentUser.ID;
                SPQuery query = new SPQuery();
                query.Query = "<Where><Eq>" +
                                "<FieldRef Name='" + Constants.UserIdSiteColumn + "' />" +
                                "<Value Type='Text'>" + userId.ToString() + "</Value>" +
                                "</Eq></Where>";
                SPListItemCollection items = oList.GetItems(query);
                if (items.Count == 0)
                {
                    // The new item is added through the query result's item collection and saved
                    // by Update.
                    SPListItem newItem = items.Add();
                    newItem[Constants.UserIdSiteColumn] = userId.ToString();
                    newItem[Constants.FollowingSiteColumn] = HdUserList.Value;
                    newItem[Constants.RefreshTimeSiteColumn] = txtTwitterRefreshTimerInSeconds.Text;
                    newItem[Constants.NumberOfMessagesSiteColumn] = txtTwitterNumberOfRecords.Text;
                    newItem.Update();
                }
                else
                {
                    foreach (SPListItem item in items)
                    {
                        item[Constants.FollowingSiteColumn] = HdUserList.Value;
                        item[Constants.RefreshTimeSiteColumn] = txtTwitterRefreshTimerInSeconds.Text;
                        item[Constants.NumberOfMessagesSiteColumn] = txtTwitterNumberOfRecords.Text;
                        item.Update();
                    }
                }
            }

            public override bool ApplyChanges()
            {
                bool isSuccessful = false;
                try
                {
                    TwitterWebPart tWebPart = (TwitterWebPart)WebPartToEdit;
                    //while renameuser is there in search text box, call js api renameuser and replace it's value like 'renameuser' to renameuser
                    string temp = hduserList.Value;
                    // Stripping double quotes turns a hidden value such as "\"a\",b" into "a,b"
                    // before it is saved.
                    string twitterUserName = temp.Replace("\"", "");
                    hduserList.Value = twitterUserName;
                    txtTwitterUserName.Text = hduserList.Value;
                    // The personalizable properties are set before the list write. If
                    // AddorUpdateDataToSPList throws, the properties keep the new values but the
                    // method returns false.
                    tWebPart.TwitterUserName = HdUserList.Value;
                    tWebPart.TwitterRefreshTimerInSeconds = txtTwitterRefreshTimerInSeconds.Text;
                    tWebPart.TwitterNumberOfRecords = txtTwitterNumberOfRecords.Text;
                    AddorUpdateDataToSPList();
                    isSuccessful = true;
                }
                catch (Exception exp)
                {
                    Logger.TraceToDeveloper(exp, "Exception while applying changes twitter editor part", Constants.TwitterLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                return isSuccessful;

            }

            /// <summary>
            /// This loads the user's list row into the inputs. With no row, the inputs keep the
            /// defaults set in CreateChildControls. A null following column leaves the hidden field
            /// unchanged, while a null refresh time or message count falls back to the configured
            /// default.
            /// </summary>
            public override void SyncChanges()
            {
                TwitterWebPart tWebPart = (TwitterWebPart)WebPartToEdit;
                SPSite oSPsite = SPContext.Current.Site;
                SPWeb oWebsite = oSPsite.RootWeb;
                oSPsite.AllowUnsafeUpdates = true;
                oWebsite.AllowUnsafeUpdates = true;
                SPListCollection collList = oWebsite.Lists;
                SPList oList = collList[Constants.CustomListName];
                int userId = oWebsite.CurrentUser.ID;
                SPQuery query = new SPQuery();
                query.Query = "<Where><Eq>" +
                                "<FieldRef Name='" + Constants.UserIdSiteColumn + "'/>" +
                                "<Value Type='Text'>" + userId.ToString() + "</Value>" +
                                "</Eq></Where>";
                SPListItemCollection items = oList.GetItems(query);
                if (items.Count > 0)
                {
                    foreach (SPListItem item in items)
                    {
                        if (item[Constants.FollowingSiteColumn] != null)
                        {
                            TxtTwitterUserName.Text = item[Constants.FollowingSiteColumn].ToString();
                            HdUserList.Value = TxtTwitterUserName.Text;
                        }
                        if (item[Constants.RefreshTimeSiteColumn] != null)
                        { 
                            TxtTwitterRefreshTimerInSeconds.Text = item[Constants.RefreshTimeSiteColumn].ToString();
                        }
                        else
                        {
                            TxtTwitterRefreshTimerInSeconds.Text = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebPart_TwitterTracker_RefreshTimer");
                        }
                        if (item[Constants.NumberOfMessagesSiteColumn] != null)
                        {
                            TxtTwitterNumberOfRecords.Text = item[Constants.NumberOfMessagesSiteColumn].ToString();
                        }
                        else
                        {
                            TxtTwitterNumberOfRecords.Text = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebPart_TwitterTracker_NumberOfMessages");
                        }
                    }
                }
            }

            /// <summary>
            /// To handle Load event of the editor part. Updates the help url (if available) in tool pane
            /// </summary>
            /// <param name="e"></param>
            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);

                try
                {
                    this.Title = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_Category", "Dorveren.Twitter", "Custom Settings");
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Error getting help url for twitter Viewer WebPart", Constants.TwitterLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }

            protected override void CreateChildControls()
            {
                this.Controls.Clear();
                this.txtTwitterUserName = new TextBox();

                // A TextBox with Visible set to false renders nothing. The user name therefore
                // travels only through the hidden field and the client-built list.
                this.txtTwitterUserName.Visible = false;
                this.txtTwitterUserName.ID = "txtTwitterUserName";

                this.txtTwitterRefreshTimerInSeconds = new TextBox();
                txtTwitterRefreshTimerInSeconds.Width = 100;
                txtTwitterRefreshTimerInSeconds.ID = "txtRefreshTimerInSeconds";
                // Refresh time and message count start from the configured defaults, which
                // SyncChanges may later replace with list values.
                txtTwitterRefreshTimerInSeconds.Text = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebPart_TwitterTracker_RefreshTimer");

                this.txtTwitterNumberOfRecords = new TextBox();
                this.txtTwitterNumberOfRecords.Width = 100;
                this.txtTwitterNumberOfRecords.ID = "txtNumberOfRecords";
                this.txtTwitterNumberOfRecords.Text = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebPart_TwitterTracker_NumberOfMessages");

                this.hduserList = new HiddenField();

                this.hduserList.ID = "hduserList";
                this.Controls.Add(hduserList);

                this.Controls.Add(this.txtTwitterUserName);
                this.Controls.Add(this.txtTwitterRefreshTimerInSeconds);
                this.Controls.Add(this.txtTwitterNumberOfRecords);
                // The configured refresh time is written into the script as a literal argument.
                // For example, "60" produces onApplyClientClick(60), which the OK and Apply
                // buttons run before submitting. The cast assumes the editor part sits inside a
                // ToolPane.
                string newRefreshTime = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebPart_TwitterTracker_RefreshTimer");
                ((ToolPane)Zone).OK.OnClientClick = "return dorveren.companyon.twitter.TwitterHandler.onApplyClientClick(" + newRefreshTime + ")";
                ((ToolPane)Zone).Apply.OnClientClick = "return dorveren.companyon.twitter.TwitterHandler.onApplyClientClick(" + newRefreshTime + ")";
            }

            /// <summary>
            /// This writes the refresh and count inputs, their hidden error messages for client
            /// validation, the hidden user list, and the saved-search table. The element IDs
            /// txtUserName, btnAddUser, lstUsers and btnDeleteUser are the ones client script looks
            /// up.
            /// </summary>
            protected override void RenderContents(HtmlTextWriter writer)
            {
                try
                {
                    string lblTwitterUserName = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_TwitterUserName", "Dorveren.Twitter", "Username");
                    string lblTwitterRefreshTimeInSeconds = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_TwitterRefreshTimeInSeconds", "Dorveren.Twitter", "Refresh Timer in Seconds");
                    string lblTwitterNumberOfRecords = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_TwitterNumberOfRecords", "Dorveren.Twitter", "Number of Displayed Messages");
                    string btnDeleteUser = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_RemoveSearch_New", "Dorveren.Twitter", "Remove Search");
                    string btnSaveUser = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_SaveSearch_New", "Dorveren.Twitter", "Save Search");
                    string savedSearchHeader = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_savedSearchHeader_New", "Dorveren.Twitter", "Your saved searches:");
                    string errorMessage = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_ErrorMessage", "Dorveren.Twitter", "Refresh Timer is less than minimum allowed value");
                    string errorNoOfMessages = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_ErrorNoOfMessages", "Dorveren.Twitter", "Number of messages are more than allowed maximum 100 messages");
                    string errorNumeric = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_ErrorNumeric", "Dorveren.Twitter", "Please enter numeric value");
                    string requiredField = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Twitter_RequiredField", "Dorveren.Twitter", "Required field");
                    StringBuilder sbTwitterlist = new StringBuilder();
                    sbTwitterlist.Append("<table style='width:230px;'>");
                    sbTwitterlist.Append("<tr><td><input type='text' id='txtUserName' style='width:100px;'>&nbsp;<input id='btnAddUser' type='button' value='" + btnSaveUser + "'></td></tr>");
                    sbTwitterlist.Append("<tr><td><div id='errorRequired' class='companyon-error' style='display:none;'>" + requiredField + "</div></td></tr>");
                    sbTwitterlist.Append("<tr><td>" + savedSearchHeader + "</td></tr>");
                    // An empty hidden value renders an empty select.
                    if (HdUserList.Value == string.Empty)
                    {
                        sbTwitterlist.Append("<tr><td><select id='lstUsers' size='10' STYLE = 'Width: 220px;'></td></tr>");
                    }
                    else
                    {
                        sbTwitterlist.Append("<tr><td><select id='lstUsers' size='10' STYLE = 'Width: 220px;'>");
                        // Each comma-separated entry becomes one HTML-encoded option. For example,
                        // "a,b&c" yields options "a" and "b&amp;c".
                        string[] split = HdUserList.Value.Split(",".ToCharArray());
                        foreach (string sData in split)
                        {
                            string encodedData = SPHttpUtility.HtmlEncode(sData);
                            sbTwitterlist.Append("<option value=\"" + encodedData + "\">" + encodedData + "</option>");
                        }
                        sbTwitterlist.Append("</td></tr>");
                    }
                    sbTwitterlist.Append("<tr><td><input id='btnDeleteUser' type='button' value='" + btnDeleteUser + "'></td></tr>");
                    sbTwitterlist.Append("</table>");
                    writer.Write(lblTwitterRefreshTimeInSeconds);
                    writer.WriteBreak();
                    this.TxtTwitterRefreshTimerInSeconds.RenderControl(writer);
                    writer.WriteBreak();
                    writer.Write("<div id='twittererrorMessage' class='companyon-error' style='display:none;'>" + errorMessage + "</div>");
                    writer.Write("<div id='errorNumericRefreshTime' class='companyon-error' style='display:none;'>" + errorNumeric + "</div>");
                    writer.WriteBreak();
                    writer.Write(lblTwitterNumberOfRecords);
                    writer.WriteBreak();
                    this.TxtTwitterNumberOfRecords.RenderControl(writer);
                    writer.WriteBreak();
                    writer.Write("<div id='twittererrorNoOfMessages' class='companyon-error' style='display:none;'>" + errorNoOfMessages + "</div>");
                    writer.Write("<div id='errorNumericNoOfMessages' class='companyon-error' style='display:none;'>" + errorNumeric + "</div>");
                    writer.Write("<div id='errorNotNull' class='companyon-error' style='display:none;'>" + errorNumeric + "</div>");
                    writer.WriteBreak();
                    this.TxtTwitterUserName.RenderControl(writer);
                    this.HdUserList.RenderControl(writer);
                    writer.WriteBreak();
                    writer.Write(sbTwitterlist.ToString());
                    writer.WriteBreak();
                }
                catch (Exception error)
                {
                    // If rendering fails, an error control is rendered in place of the inputs and
                    // the exception is traced.
                    Control errorControl = Utilities.GetErrorControl(error, "WebParts_Twitter_Error", Constants.TwitterResourceFile, "Error buildingTwitter user control");
                    errorControl.RenderControl(writer);
                    Logger.TraceToDeveloper(error, "Exception while rendering twitter editor part", Constants.TwitterLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
        }
        #endregion
    }
}
