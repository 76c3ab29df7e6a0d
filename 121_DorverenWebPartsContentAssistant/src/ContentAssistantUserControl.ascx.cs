/*
 * Builds the server side of the Content Assistant web part: during pre-render the user control
 * localizes its static labels, registers the stylesheet and client script libraries, and hands a
 * JSON bootstrap object to the browser. The bootstrap dictionary gathers localized strings, the
 * parent web part's profile and result count, a per-user connection status read from the web
 * application property bag, and flags telling the client whether to render and which tabs to show.
 * Settings are read from the hosting ContentAssistantWebPart, so the control must sit directly
 * inside one. The dictionary is serialized into a registerWebPart call registered as a startup
 * script on the update panel, keyed by the parent's client id so several instances on one page
 * each register. FormatResourceText resolves every label with a built-in English fallback.
 */
using System;
using System.Web.UI;
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using System.IO;
using Microsoft.SharePoint;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.Utilities;
using System.Web.Script.Serialization;
using System.Text;
using Microsoft.SharePoint.WebControls;
using System.Security.Principal;
using Microsoft.SharePoint.Administration;
using System.Web.UI.HtmlControls;
namespace Dorveren.WebParts.ContentAssistant
{
    /// <summary>
    /// Provides context for the user control used in Content Assistant Web Part Editor and Web Part (default)
    /// </summary>
    public partial class ContentAssistantUserControl : UserControl
    {
        /// <summary>
        /// Pairs an entity type string with its classification; both fields are public and
        /// writable, and as a value type each copy carries its own values.
        /// </summary>
        public struct DorverenStandardEntityTypes
        {
            public string EntityType;
            public string EntityTypeClassification;

            /// <summary>
            /// The second parameter has the same name as a field, so the assignment below needs
            /// this. to reach the field; without it the parameter would be assigned to itself and
            /// the field would stay null.
            /// </summary>
            public DorverenStandardEntityTypes(string entityType, string EntityTypeClassification)
            {
                this.EntityType = entityType;
                this.EntityTypeClassification = EntityTypeClassification;
            }
        }

        /// <summary>
        /// Maps a logical id prefix to an application entity type and its Dorveren entity type.
        /// </summary>
        public struct DorverenApplicationEntityType
        {
            /// <summary>
            /// Prefix of a logical id that selects this mapping; the struct only stores the three
            /// strings and does no matching itself.
            /// </summary>
            public string LogicalIdPrefix;
            public string ApplicationEntityType;
            public string DorverenEntityType;

            /// <summary>
            /// Plain field-by-field constructor; the default parameterless constructor of a struct
            /// still exists and leaves all three strings null.
            /// </summary>
            public DorverenApplicationEntityType(string logicalIdPrefix, string applicationEntityType, string dorverenEntityType)
            {
                this.LogicalIdPrefix = logicalIdPrefix;
                this.ApplicationEntityType = applicationEntityType;
                this.DorverenEntityType = dorverenEntityType;
            }
        }
        /// <summary>
        /// Gets or sets the Content Management Profile.
        /// </summary>
        /// <value>
        /// The Content Management Profile.
        /// </value>
        public string ContentManagementProfile { get; set; }

        /// <summary>
        /// Gets or sets the number of search results.
        /// </summary>
        /// <value>
        /// The number of search results.
        /// </value>
        public int NumberOfSearchResultsReturned { get; set; }

        #region (public) protected void GetExternalizedStrings()
        /// <summary>
        /// Updates the HTML control with localized strings.
        /// </summary>
        public void GetExternalizedStrings()
        {
            // Each label is looked up as "$Resources:file,key" in the Dorveren.ContentAssistant
            // resource file, and the third argument is shown when no localized text is found. The
            // controls are declared in the designer partial, so this must run after the control
            // tree is built, which holds when called from OnPreRender.
            searchListItem.InnerText = FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchLabel", "Dorveren.ContentAssistant", "Search");
            
            contentListItem.InnerText = FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ContentLabel", "Dorveren.ContentAssistant", "Content");
            
            uploadListItem.InnerText = FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_UploadLabel", "Dorveren.ContentAssistant", "Upload");

            // The no-result and please-enter texts are set here on the server, while the client
            // decides when to show them.
            noResultLabel.InnerText = FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_NoResultFoundLabel", "Dorveren.ContentAssistant", "No Result Found For:");

            pleaseLabel.InnerText = FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_PleaseLabel", "Dorveren.ContentAssistant", "Please enter the search text!");

            UploadKeywordsLabel.InnerText = FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_KeywordsLabel", "Dorveren.ContentAssistant", "Keywords");
        }
#endregion

        /// <summary>
        /// Gets a value indicating whether [current user has upload permission].
        /// </summary>
        /// <value>
        /// <c>true</c> if [current user has upload permission]; otherwise, <c>false</c>.
        /// </value>
        protected bool CurrentUserHasUploadPermission = false;

        /// <summary>
        /// Gets a value indicating whether the web part's "Hide manual search" field is set to true.
        /// </summary>
        /// <value>
        /// <c>true</c> if the Search tab on the web part UI should be hidden; otherwise <c>false</c>
        /// </value>
        protected bool IsSearchTabHidden = false;

        /// <summary>
        /// Override for PreRender - calls PreRender of the base page.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // The base pre-render runs first so page-level handling completes before this control
            // adds its registrations.
            base.OnPreRender(e);

            // Labels are filled on every pre-render, including postbacks, so they always reflect
            // the current culture rather than view state.
            GetExternalizedStrings();
            // The parent must be a ContentAssistantWebPart: the as cast yields null for any other
            // parent and the next dereference of webPart throws. The profile and result count used
            // below come from the parent, not from this control's own properties of the same
            // names.
            ContentAssistantWebPart webPart = this.Parent as ContentAssistantWebPart;

            // Check to see if the current is able to upload files
            CurrentUserHasUploadPermission = UserManager.IsCurrentUserHasUploadPermission(webPart.ContentManagementProfile);

            //Adds a Reference to Content Assistant CSS file to the page.
            CssRegistration.Register(Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.WebParts/ContentAssistant/css/dorveren.companyon.webpart.contentasssistant.css"));

            //Adds a reference for script files to the page.
            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-cookie", "/_layouts/Dorveren.WebParts/ContentAssistant/js/lib/jquery.cookie.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            // The same hash-based query value is appended to every include, so all script URLs
            // change together whenever that value changes and the browser then requests fresh
            // copies.
            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-hotkeys", "/_layouts/Dorveren.WebParts/ContentAssistant/js/lib/jquery.hotkeys.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            // These two libraries load from the Dorveren.CompanyOn layouts folder rather than the
            // Content Assistant one.
            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-jstree", "/_layouts/Dorveren.CompanyOn/js/jquery.jstree.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-entitiesinfo", "/_layouts/Dorveren.CompanyOn/js/Dorveren-CompanyOn-Entitiesinformation.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-truncate", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.truncate.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-filestyle", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.filestyle.mini.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-paging", "/_layouts/Dorveren.WebParts/ContentAssistant/js/paging.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-tools-min", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.tools.min.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-jscrollpane", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.jscrollpane.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-mousewheel", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.mousewheel.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-mswheelintent", "/_layouts/Dorveren.WebParts/ContentAssistant/js/mwheelIntent.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-form", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.form.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-browser", "/_layouts/Dorveren.WebParts/ContentAssistant/js/BrowserDetect.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-ca-tabs", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.ContentAssistantDorverenTabs.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            // Keys are only identifiers for duplicate detection; a second registration with an
            // existing key is ignored, so several web parts on one page still load each library
            // once.
            Page.ClientScript.RegisterClientScriptInclude("jquery.roundabout", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.roundabout.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("jquery.roundabout-shapes", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.roundabout-shapes.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("ContentAssistantTree.js", "/_layouts/Dorveren.WebParts/ContentAssistant/js/ContentAssistantTree.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            // Collects every value the client script needs; it becomes one JSON object, so each
            // key here is a property name the browser code reads.
            Dictionary<string, string> bootstrapInfo = new Dictionary<string, string>();

            // The parent's client id identifies this web part instance in the browser and is also
            // the key for the connection status and the startup script below.
            bootstrapInfo.Add("webPartId", Parent.ClientID);

            //Resource Strings
            bootstrapInfo.Add("CancelFilesOverwrite", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_UploadFile_CancelFilesOverwrite", "Dorveren.ContentAssistant", "Overwriting file(s) cancelled by user."));
            // Dictionary.Add throws on a duplicate key, so every entry in this list needs a
            // distinct key even when two entries share the same resource text.
            bootstrapInfo.Add("Overwrite", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Overwrite", "Dorveren.ContentAssistant", "Overwrite"));
            bootstrapInfo.Add("OverwriteQuestion", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_OverwriteQuestion", "Dorveren.ContentAssistant", "Overwrite?"));
            bootstrapInfo.Add("OverwriteMessage", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_OverwriteMessage", "Dorveren.ContentAssistant", "Overwrite existing file?"));
            bootstrapInfo.Add("QuestionMark", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_QuestionMark", "Dorveren.ContentAssistant", "?"));
            bootstrapInfo.Add("DeleteQuery", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_DeleteQuery", "Dorveren.ContentAssistant", "Do you want to delete the file :-"));
            bootstrapInfo.Add("NoContextMessage", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_NoContextMessage", "Dorveren.ContentAssistant", "No documents to display."));
            bootstrapInfo.Add("UploadHiddenDescription", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_DetailsTable_Description", "Dorveren.ContentAssistant", "Description"));
            bootstrapInfo.Add("UploadHiddenKeywords", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ResultsTable_Keyword", "Dorveren.ContentAssistant", "Keywords?"));
            bootstrapInfo.Add("UploadHiddenName", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_DetailsTable_Name", "Dorveren.ContentAssistant", "Name"));
            bootstrapInfo.Add("UploadCancel", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_CancelButton", "Dorveren.ContentAssistant", "Cancel"));
            bootstrapInfo.Add("UploadSave", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SaveButton", "Dorveren.ContentAssistant", "Save"));
            bootstrapInfo.Add("ConnectedTooltip", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Connected", "Dorveren.ContentAssistant", "Connected"));
            bootstrapInfo.Add("DisconnectedTooltip", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Disconnected", "Dorveren.ContentAssistant", "Disconnected"));
            bootstrapInfo.Add("UploadAvailableTooltip", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_UpdateAvailable", "Dorveren.ContentAssistant", "Update Available"));
            bootstrapInfo.Add("NoUploadAvailableTooltip", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_NoUpdatesAvailable", "Dorveren.ContentAssistant", "No Updates Available"));
            bootstrapInfo.Add("NoOfRecords", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_NoOfRecords", "Dorveren.ContentAssistant", "No. of Records"));
            bootstrapInfo.Add("SearchToolTip", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchLabel", "Dorveren.ContentAssistant", "Search"));
            bootstrapInfo.Add("ContentRoot", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ContentRoot", "Dorveren.ContentAssistant", "Context Content Search Results"));
            bootstrapInfo.Add("EntityDetails", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ResultsTable_EntityDetails", "Dorveren.ContentAssistant", "Entity Details"));
            bootstrapInfo.Add("NoFileMessage", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_NoFileMessage", "Dorveren.ContentAssistant", "You must select a file to upload before pressing the Save Button."));
            bootstrapInfo.Add("NoConfigMessage", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_NoConfiguration", "Dorveren.ContentAssistant", "The Content Assistant Web part has not been properly configured. It can be used only after the necessary information is provided in the editor part."));
            bootstrapInfo.Add("Share", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Share", "Dorveren.ContentAssistant", "Share"));
            bootstrapInfo.Add("Message", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Message", "Dorveren.ContentAssistant", "Message"));
            // These keys repeat the resource key name itself, so the client can look them up by
            // the same name used in the resource file.
            bootstrapInfo.Add("WebParts_ContentAssistant_EditPopUp_TitleLabel", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_EditPopUp_TitleLabel", "Dorveren.ContentAssistant", "Edit"));
            bootstrapInfo.Add("WebParts_ContentAssistant_EditPopUp_FileName", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_EditPopUp_FileName", "Dorveren.ContentAssistant", "File Name"));
            bootstrapInfo.Add("WebParts_ContentAssistant_EditPopUp_KeyWords", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_EditPopUp_KeyWords", "Dorveren.ContentAssistant", "Edit Keywords"));
            bootstrapInfo.Add("WebParts_ContentAssistant_EditPopUp_ContextInfo", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_EditPopUp_ContextInfo", "Dorveren.ContentAssistant", "Context Information"));
            bootstrapInfo.Add("WebParts_ContentAssistant_EditPopUp_ButtonEditLabel", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_EditPopUp_ButtonEditLabel", "Dorveren.ContentAssistant", "Edit"));
            bootstrapInfo.Add("WebParts_ContentAssistant_EditPopUp_ButtonCancelLabel", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_EditPopUp_ButtonCancelLabel", "Dorveren.ContentAssistant", "Cancel"));
            bootstrapInfo.Add("WebParts_ContentAssistant_DeletePopUp_TitleLabel", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_DeletePopUp_TitleLabel", "Dorveren.ContentAssistant", "Delete"));
            bootstrapInfo.Add("WebParts_ContentAssistant_DeletePopUp_Text", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_DeletePopUp_Text", "Dorveren.ContentAssistant", "Do you want to Delete :-"));
            bootstrapInfo.Add("WebParts_ContentAssistant_DeletePopUp_ButtonDeleteLabel", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_DeletePopUp_ButtonDeleteLabel", "Dorveren.ContentAssistant", "Delete"));
            bootstrapInfo.Add("WebParts_ContentAssistant_DeletePopUp_ButtonCancelLabel", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_DeletePopUp_ButtonCancelLabel", "Dorveren.ContentAssistant", "Cancel"));
            bootstrapInfo.Add("WebParts_ContentAssistant_SearchTab_ViewMouseover", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_ViewMouseover", "Dorveren.ContentAssistant", "View File"));
            bootstrapInfo.Add("WebParts_ContentAssistant_SearchTab_EditMouseover", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_EditMouseover", "Dorveren.ContentAssistant", "Edit"));
            bootstrapInfo.Add("WebParts_ContentAssistant_SearchTab_DeleteMouseover", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_DeleteMouseover", "Dorveren.ContentAssistant", "Delete"));
            bootstrapInfo.Add("WebParts_ContentAssistant_SearchTab_Author", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_Author", "Dorveren.ContentAssistant", "Author"));
            bootstrapInfo.Add("WebParts_ContentAssistant_SearchTab_UpdatedOn", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_UpdatedOn", "Dorveren.ContentAssistant", "Updated On"));
            bootstrapInfo.Add("WebParts_ContentAssistant_SearchTab_ModifiedBy", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_ModifiedBy", "Dorveren.ContentAssistant", "Modified By"));
            // Resolved with the same helper FormatResourceText calls, so the value matches what
            // that wrapper would return.
            bootstrapInfo.Add("WebParts_ContentAssistant_SearchTab_Version", Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_Version", "Dorveren.ContentAssistant", "Version"));
            bootstrapInfo.Add("WebParts_ContentAssistant_SearchTab_CreatedOn", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_CreatedOn", "Dorveren.ContentAssistant", "Created On"));
            bootstrapInfo.Add("WebParts_ContentAssistant_SearchTab_LastUpdatedOn", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_LastUpdatedOn", "Dorveren.ContentAssistant", "Last Updated On"));
            bootstrapInfo.Add("WebParts_ContentAssistant_Versioning_VersionHistory", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Versioning_VersionHistory", "Dorveren.ContentAssistant", "Version History"));
            bootstrapInfo.Add("WebParts_ContentAssistant_Versioning_ModifiedBy", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Versioning_ModifiedBy", "Dorveren.ContentAssistant", "Modified By"));
            bootstrapInfo.Add("WebParts_ContentAssistant_Versioning_Date", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Versioning_Date", "Dorveren.ContentAssistant", "Date"));
            bootstrapInfo.Add("WebParts_ContentAssistant_Versioning_Version", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Versioning_Version", "Dorveren.ContentAssistant", "Version"));
            bootstrapInfo.Add("WebParts_ContentAssistant_Versioning_Download", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Versioning_Download", "Dorveren.ContentAssistant", "Download"));
            bootstrapInfo.Add("WebParts_ContentAssistant_Versioning_Current", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Versioning_Current", "Dorveren.ContentAssistant", "Current"));
            bootstrapInfo.Add("WebParts_ContentAssistant_Versioning_Cancel", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Versioning_Cancel", "Dorveren.ContentAssistant", "Cancel"));
            // The count is added here and updated after the default lookup below, so the browser
            // sees the default when one is found.
            bootstrapInfo.Add("NumberOfSearchResults", webPart.NumberOfSearchResultsReturned.ToString());
            // Passed to the client unlocalized; it is the raw profile value configured on the
            // parent web part.
            bootstrapInfo.Add("ContentManagementProfile", webPart.ContentManagementProfile);
            // Content tab labels follow; they differ from the search tab labels above only in key
            // and resource.
            bootstrapInfo.Add("ContentTabFileDetails", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ContentTab_FileDetails", "Dorveren.ContentAssistant", "File Details"));
            bootstrapInfo.Add("ContentTabModifiedBy", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ContentTab_ModifiedBy", "Dorveren.ContentAssistant", "Modified By"));
            bootstrapInfo.Add("ContentTabModifiedDate", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ContentTab_ModifiedDate", "Dorveren.ContentAssistant", "Modified Date"));
            bootstrapInfo.Add("ContentTabCreatedDate", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ContentTab_CreatedDate", "Dorveren.ContentAssistant", "Created Date"));
            bootstrapInfo.Add("ContentTabVersion", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ContentTab_Version", "Dorveren.ContentAssistant", "Version"));
            // These reuse the resources from the WebParts_ContentAssistant_SearchTab_* entries
            // above under shorter keys; both forms are sent so either key name resolves on the
            // client.
            bootstrapInfo.Add("SearchTabAuthor", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_Author", "Dorveren.ContentAssistant", "Author"));
            bootstrapInfo.Add("SearchTabUpdatedOn", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_UpdatedOn", "Dorveren.ContentAssistant", "Updated On"));
            bootstrapInfo.Add("SearchTabModifiedBy", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_SearchTab_ModifiedBy", "Dorveren.ContentAssistant", "Modified By"));
            bootstrapInfo.Add("ContentTabTitle", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ContentTab_Title", "Dorveren.ContentAssistant", "Title"));
            bootstrapInfo.Add("DuplicateWarning", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_DuplicateWarning", "Dorveren.ContentAssistant", "This file has already been selected"));
            bootstrapInfo.Add("TagsLabel", FormatResourceText("$Resources:Dorveren.ContentAssistant, WebParts_ContentAssistant_TagsLabel", "Dorveren.ContentAssistant", "Tags"));
            bootstrapInfo.Add("Document", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_UploadFile_carousal_footer_document", "Dorveren.ContentAssistant", "Document"));
            bootstrapInfo.Add("of", FormatResourceText("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_ContentTab_Of", "Dorveren.ContentAssistant", "of"));
            // Business context attribute labels come from the Dorveren.CompanyOn resource file,
            // with the attribute name as the fallback text.
            bootstrapInfo.Add("AccountingEntityLabel", FormatResourceText("$Resources:Dorveren.CompanyOn,Shell_DorverenBusinessContextAttribute_AccountingEntity", "Dorveren.CompanyOn", "AccountingEntity"));
            bootstrapInfo.Add("DescriptionLabel", FormatResourceText("$Resources:Dorveren.CompanyOn,Shell_DorverenBusinessContextAttribute_Description", "Dorveren.CompanyOn", "Description"));
            bootstrapInfo.Add("IdentifierLabel", FormatResourceText("$Resources:Dorveren.CompanyOn,Shell_DorverenBusinessContextAttribute_Id", "Dorveren.CompanyOn", "Id"));
            bootstrapInfo.Add("LocationLabel", FormatResourceText("$Resources:Dorveren.CompanyOn,Shell_DorverenBusinessContextAttribute_Location", "Dorveren.CompanyOn", "Location"));
            bootstrapInfo.Add("NameLabel", FormatResourceText("$Resources:Dorveren.CompanyOn,Shell_DorverenBusinessContextAttribute_Name", "Dorveren.CompanyOn", "Name"));
            bootstrapInfo.Add("ReadOnlyLabel", FormatResourceText("$Resources:Dorveren.CompanyOn,Shell_DorverenBusinessContextAttribute_ReadOnly", "Dorveren.CompanyOn", "Read Only"));
            bootstrapInfo.Add("VisibleLabel", FormatResourceText("$Resources:Dorveren.CompanyOn,Shell_DorverenBusinessContextAttribute_Visible", "Dorveren.CompanyOn", "Visible"));
            // Looked up in the Dorveren.CompanyOn resource file; if the key is absent there the
            // English fallback is sent.
            bootstrapInfo.Add("TimeoutError", FormatResourceText("$Resources:Dorveren.CompanyOn,WebParts_ContentAssistant_SearchTimeout", "Dorveren.CompanyOn", "Search request timed out."));

            // The current user's name is the key into the web application property bag, so status
            // entries are kept per user.
            string processName = SPControl.GetContextWeb(Context).CurrentUser.Name;

            //Get the Site Collection Url
            string siteCollectionUrl = SPContext.Current.Web.Url;

            //Get the Http Web Application
            SPWebApplication httpApp = SPWebApplication.Lookup(new Uri(siteCollectionUrl));

            // The property bag is checked before reading so a user with no stored entry simply
            // gets no ConnectionStatus key.
            if (httpApp.Properties.Contains(processName))
            {
                // The stored value must be a Dictionary<string, string>; any other stored type
                // makes this cast throw InvalidCastException.
                Dictionary<string, string> connectionStatusValues = (Dictionary<string, string>)httpApp.Properties[processName];
                // The inner dictionary is keyed by the web part's client id, so one user can hold
                // a separate status for each web part instance; when either lookup misses, the
                // client receives no ConnectionStatus property at all.
                if (connectionStatusValues.ContainsKey(Parent.ClientID))
                {
                    bootstrapInfo.Add("ConnectionStatus", connectionStatusValues[Parent.ClientID]);
                }
            }

            // The string comparison with "0" is the same test as a count of zero, meaning no
            // result count was configured on the web part.
            if (webPart.NumberOfSearchResultsReturned.ToString().Equals("0"))
            {
                // Example: a count of 0 with the recursive property holding "25" sets the count to
                // 25; a value that cannot be converted throws inside the try, the empty catch
                // swallows it, and the count stays 0.
                try
                {
                    // The fallback is written back onto the parent web part, so later code in this
                    // request sees the default rather than 0.
                    webPart.NumberOfSearchResultsReturned = Convert.ToInt32(Utilities.GetPropertyRecursive("Dorveren_WebParts_ContentAssistant_DefaultConfiguredResults"));
                }
                catch
                {
                }
                // The indexer replaces the value added earlier; calling Add again here would throw
                // because the key already exists.
                bootstrapInfo["NumberOfSearchResults"] = webPart.NumberOfSearchResultsReturned.ToString();
            }

            // The client is told not to render when the count is still zero after the fallback or
            // when the profile is empty. The profile must not be null, since calling Equals on
            // null throws. Example: count 25 with profile "Sales" gives false; count 0 with any
            // profile gives true.
            if (webPart.NumberOfSearchResultsReturned.ToString().Equals("0") || webPart.ContentManagementProfile.Equals(string.Empty))
            {
                bootstrapInfo.Add("DoNotRender", "true");
            }
            else
            {
                bootstrapInfo.Add("DoNotRender", "false");
            }

            // The upload flag mirrors the permission checked at the start of pre-render against
            // the parent's profile.
            if (CurrentUserHasUploadPermission)
            {
                bootstrapInfo.Add("UploadTabExists", "true");
            }
            else
            {
                bootstrapInfo.Add("UploadTabExists", "false");
            }

            // The property value must not be null, since ToString is called on it directly;
            // lowering the case lets "True" and "TRUE" match below.
            String strHideManualSearch = Utilities.GetPropertyRecursive("Dorveren_WebParts_ContentAssistant_HideManualSearch").ToString().ToLower();
            // Only the exact text "true", after lowering, hides the search tab; values such as
            // "yes" or "1" leave it visible. The field is also kept for use by the markup.
            IsSearchTabHidden = (strHideManualSearch.Equals("true")) ? true : false;
            if (IsSearchTabHidden)
            {
                bootstrapInfo.Add("SearchTabExists", "false");
            }
            else
            {
                bootstrapInfo.Add("SearchTabExists", "true");
            }

            // JavaScriptSerializer writes each value as an escaped JSON string, so quotes inside
            // localized text do not break the script literal.
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string jsonSerializedObjectsData = serializer.Serialize(bootstrapInfo);

            StringBuilder script = new StringBuilder();

            // The resulting call has the form dorveren.companyon.registerWebPart({...},
            // dorveren.companyon.contentAssistant); the second argument is a client object that
            // must already exist when the startup script runs.
            script.Append("dorveren.companyon.registerWebPart(");
            script.Append(jsonSerializedObjectsData);

            script.Append(", dorveren.companyon.contentAssistant);");

            // These includes are registered before the startup script; includes render ahead of
            // startup scripts, so the code that defines the client objects is loaded before the
            // registerWebPart call executes.
            Page.ClientScript.RegisterClientScriptInclude("dorveren-contentAssistant-master", "/_layouts/Dorveren.WebParts/ContentAssistant/js/dorveren-contentassistant.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-contentAssistant-context", "/_layouts/Dorveren.WebParts/ContentAssistant/js/dorveren-contentassistant-context.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("jquery.MultiFile", "/_layouts/Dorveren.WebParts/ContentAssistant/js/jquery.MultiFile.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-contentAssistant-search", "/_layouts/Dorveren.WebParts/ContentAssistant/js/dorveren-contentassistant-search.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            Page.ClientScript.RegisterClientScriptInclude("dorveren-contentAssistant-upload", "/_layouts/Dorveren.WebParts/ContentAssistant/js/dorveren-contentassistant-upload.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            // Adding the parent's client id makes the key unique per web part; a fixed key would
            // let only the first instance on a page register its bootstrap call.
            string scriptKey = "ContentAssistant" + Parent.ClientID;
            // Registering through ScriptManager against the update panel emits the script on full
            // page loads and on partial postbacks that refresh this panel; the final true wraps
            // the text in script tags.
            ScriptManager.RegisterStartupScript(contentAssistantUpdatePanel, contentAssistantUpdatePanel.GetType(), scriptKey, script.ToString(), true);

        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gets Resources Strings and displays the correct localized string.
        /// If a localized version is not available, display the default.
        /// </summary>
        /// <param name="resourceName">Name of the resource</param>
        /// <param name="fileName">Name of the file</param>
        /// <param name="Default">The default item in the resource file.</param>
        /// <returns>The set of Resources for localization</returns>
        protected string FormatResourceText(string ResourceName, string FileName, string Default)
        {
            // The helper returns the localized text for the resource key, or the given default
            // when no localized text is found.
            string resourceText = Utilities.GetLocalizedStringWithDefault(ResourceName, FileName, Default);
            resourceText.Replace("\"", "\\\"");
            // The caller receives the string returned by the lookup above.
            return resourceText;
        }
    }
}
