/*
 * Provides the tool-pane editor for ContentAssistantWebPart, where an editor picks a profile from
 * the profile list on the site collection's root web and sets how many search results the part
 * returns. OnLoad reads the allowed minimum, maximum and default counts from configuration, using
 * 1, 100 and 25 when a value comes back empty. CreateChildControls builds a dropdown and a text
 * box inside an update panel, SyncChanges copies the part's current values into them, and
 * ApplyChanges validates the input and writes it back. Validation messages are kept in errorText
 * between ApplyChanges and OnPreRender, which adds them to the zone's error text.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Microsoft.SharePoint;

namespace Dorveren.WebParts.ContentAssistant
{
    using CompanyOn.Core;

    /// <summary>
    /// Edit Web part Query
    /// </summary>
    public class ContentAssistantWebPartEditorPart : EditorPart
    {
        #region Private Fields

        /// <summary>
        /// Update panel holding the editor controls
        /// </summary>
        private UpdatePanel updPanel;

        /// <summary>
        /// Profile dropdown
        /// </summary>
        private DropDownList ddContentAssistantProfileId;

        /// <summary>
        /// Number of records text box
        /// </summary>
        private TextBox txtNumberOfRecordsReturned;

        /// <summary>
        /// Minimum number of results
        /// </summary>
        private string minNumberOfResults;

        /// <summary>
        /// Maximum number of results
        /// </summary>
        private string maxNumberOfResults;

        /// <summary>
        /// Default number of results
        /// </summary>
        private string defaultNumberOfResults;

        /// <summary>
        /// Validation error text
        /// </summary>
        private string errorText;

        /// <summary>
        /// Hash Table for Profile
        /// </summary>
        private Dictionary<string, string> profilesTable = new Dictionary<string, string>();

        #endregion

        #region Private Properties

        /// <summary>
        /// Update Panel
        /// </summary>
        private UpdatePanel UpdPanel
        {
            get
            {
                // EnsureChildControls builds the controls on first access, so a caller gets a
                // created control even when it runs before the framework has called
                // CreateChildControls.
                this.EnsureChildControls();
                return this.updPanel;
            }
        }

        /// <summary>
        /// Profile Dropdown
        /// </summary>
        private DropDownList DDContentAssistantProfileId
        {
            get
            {
                // Same lazy creation as UpdPanel, so SyncChanges and ApplyChanges never see an
                // unset field.
                this.EnsureChildControls();
                return this.ddContentAssistantProfileId;
            }
        }

        /// <summary>
        /// Number of records text box
        /// </summary>
        private TextBox TxtNumberOfRecordsReturned
        {
            get
            {
                this.EnsureChildControls();
                return this.txtNumberOfRecordsReturned;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Populate Changes of Editor Control
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Boolean"/> value that indicates success or failure.
        /// </returns>
        public override bool ApplyChanges()
        {
            // Starts as false so any exception caught below returns failure; errorText is reset so
            // a message from an earlier apply does not block this one.
            bool isApplyChanges = false;
            this.errorText = string.Empty;

            // The limits are parsed from the strings OnLoad stored; these conversions sit outside
            // the try block, so a non-numeric configured value throws out of ApplyChanges instead
            // of being logged.
            var maxResults = Convert.ToInt32(this.maxNumberOfResults);
            var minResults = Convert.ToInt32(this.minNumberOfResults);
            var defaultResults = Convert.ToInt32(this.defaultNumberOfResults);

            try
            {
                int numRecords;
                // Only a truly empty box lands here; whitespace or letters go to Convert.ToInt32
                // below, which throws and produces the not-an-integer message.
                if (this.TxtNumberOfRecordsReturned.Text == string.Empty)
                {
                    this.errorText = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_NumberOfRecordsRequired", "Dorveren.ContentAssistant", "You must select a Number of Search Results");
                }
                else
                {
                    try 
                    {
                        numRecords = Convert.ToInt32(this.TxtNumberOfRecordsReturned.Text);

                        //// Validate the number is within min and max
                        if (numRecords < minResults)
                        {
                            // The message names minResults - 1 because it is phrased as "greater
                            // than": with the default minimum of 1 it reads "must be Greater than
                            // 0".
                            errorText = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(
                                "$Resources:WebParts_ContentAssistant_Configuration_NumberOfRecordsTooSmall", "Dorveren.ContentAssistant", "Number of Search Results must be Greater than") +" " + (minResults - 1);
                        }

                        // Checked separately from the minimum; with the default maximum of 100, an
                        // input of 150 yields "must be Less than 101".
                        if (numRecords > maxResults)
                        {
                            errorText = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(
                                "$Resources:WebParts_ContentAssistant_Configuration_NumberOfRecordsTooGreat", "Dorveren.ContentAssistant", "Number of Search Results must be Less than") + " " + (maxResults + 1);
                        }
                    }
                    catch(Exception)
                    {
                        // Catches both a FormatException for text such as "abc" and an
                        // OverflowException for a value beyond Int32 such as "99999999999", and
                        // reports both as not an integer.
                        errorText = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(
                                "$Resources:WebParts_ContentAssistant_Configuration_NumberOfRecordsNotInteger", "Dorveren.ContentAssistant", "Number of Search Results must be an Integer");
                    }
                }

                // Index 0 is taken to be the placeholder that PopulateProfilesDropDownList adds
                // before any profile, "Select..." or "No Profile Configured", so when no profiles
                // exist this check always fails.
                if (this.DDContentAssistantProfileId.SelectedIndex == 0)
                {
                    if (this.errorText.Equals(string.Empty))
                    {
                        this.errorText = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(
                        "$Resources:WebParts_ContentAssistant_Configuration_ProfileRequired", "Dorveren.ContentAssistant", "You must select a Profile");
                    }
                    else
                    {
                        // Both problems are reported together, joined by " . ", so the editor sees
                        // the count error and the profile error in one pass.
                        this.errorText = this.errorText + " . " + Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(
                        "$Resources:WebParts_ContentAssistant_Configuration_ProfileRequired", "Dorveren.ContentAssistant", "You must select a Profile");
                    }
                }

                // Any error returns false before the web part is touched, leaving its properties
                // unchanged; the message is shown later by OnPreRender.
                if (this.errorText != string.Empty)
                {
                    return false;
                }

                // If WebPartToEdit is not a ContentAssistantWebPart the cast throws, and the catch
                // below logs it and returns false.
                var webPart = (ContentAssistantWebPart)this.WebPartToEdit;

                // A DropDownList's Text is its selected value, which is the dictionary key bound
                // in CreateChildControls, that is, the trimmed Profile Id.
                webPart.ContentManagementProfile = this.DDContentAssistantProfileId.Text;
                // Re-parses text that already passed validation above, so this conversion succeeds
                // here.
                webPart.NumberOfSearchResultsReturned = Convert.ToInt32(TxtNumberOfRecordsReturned.Text);
                isApplyChanges = true;
            }
            catch (Exception ex)
            {
                ContentLogger.TraceToDeveloper(ex, "Exception while applying changes in editor web part");
            }

            return isApplyChanges;
        }

        /// <summary>
        /// Sync Changes for System Control to UI Control on the Editor
        /// </summary>
        public override void SyncChanges()
        {
            try
            {
                var webPart = (ContentAssistantWebPart)this.WebPartToEdit;
                this.DDContentAssistantProfileId.Text = webPart.ContentManagementProfile;

                this.TxtNumberOfRecordsReturned.Text = webPart.NumberOfSearchResultsReturned.ToString();
                // A stored count of 0 is treated as never set and replaced with the configured
                // default; this reads the property directly rather than defaultNumberOfResults, so
                // an empty property leaves the box empty and the next ApplyChanges reports the
                // count as required.
                if (this.TxtNumberOfRecordsReturned.Text == "0")
                {
                    this.TxtNumberOfRecordsReturned.Text = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebParts_ContentAssistant_DefaultConfiguredResults");
                }

                // Refills profilesTable and rebinds the dropdown so it reflects the profile list
                // as it stands now; because the same dictionary instance is the dropdown's
                // DataSource, refilling it before DataBind is enough.
                this.PopulateProfilesDropDownList();
            }
            catch (Exception ex)
            {
                ContentLogger.TraceToDeveloper(ex, "Exception while sync changes in editor web part");
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.PreRender"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.errorText))
            {
                // Appends on a new line rather than replacing, so messages other editor parts
                // wrote to the zone are kept.
                this.Zone.ErrorText = this.Zone.ErrorText + System.Environment.NewLine + this.errorText;
            }

            base.OnPreRender(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                this.Title = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Attribute_Category", "Dorveren.ContentAssistant", "Custom Settings");

                // Kept as strings and only converted in ApplyChanges.
                this.minNumberOfResults = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebParts_ContentAssistant_MinConfiguredResults");
                this.maxNumberOfResults = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebParts_ContentAssistant_MaxConfiguredResults");
                this.defaultNumberOfResults = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive("Dorveren_WebParts_ContentAssistant_DefaultConfiguredResults");

                // Empty values fall back to a range of 1 to 100 with a default of 25.
                if (minNumberOfResults.Equals(string.Empty))
                {
                    this.minNumberOfResults = "1";
                }
                if (maxNumberOfResults.Equals(string.Empty))
                {
                    this.maxNumberOfResults = "100";
                }
                if (defaultNumberOfResults.Equals(string.Empty))
                {
                    this.defaultNumberOfResults = "25";
                }
            }
            catch (Exception ex)
            {
                // A failure here is only logged; any limit not yet read stays null, which
                // Convert.ToInt32 in ApplyChanges turns into 0.
                Classes.Core.ContentLogger.TraceToDeveloper(ex, "Exception while load event in editor web part");
            }
        }

        /// <summary>
        /// Create Controls for Editor Control
        /// </summary>
        protected override void CreateChildControls()
        {
            // Clearing first keeps a second run of CreateChildControls from adding the update
            // panel twice.
            this.Controls.Clear();
            this.updPanel = new UpdatePanel();
            // Prefixing with the editor part's own ID keeps the panel ID distinct for each
            // instance.
            this.updPanel.ID = this.ID + "updPanel";
            this.ddContentAssistantProfileId = new DropDownList();
            this.txtNumberOfRecordsReturned = new TextBox();

            // Fills profilesTable before binding; the DataBind inside that method runs while
            // DataSource is still unset, so the DataBind below is what first loads the items.
            this.PopulateProfilesDropDownList();

            this.ddContentAssistantProfileId.DataSource = this.profilesTable;
            // These names match KeyValuePair's Key and Value properties, which data binding looks
            // up without regard to case; the key becomes the item value and the value its text, so
            // the placeholder has value "selectString" and the localized text "Select...".
            this.ddContentAssistantProfileId.DataValueField = "key";
            this.ddContentAssistantProfileId.DataTextField = "value";
            this.ddContentAssistantProfileId.DataBind();
            this.ddContentAssistantProfileId.Width = new Unit(250);
            this.ddContentAssistantProfileId.ID = "ddContentAssistantProfileId";
            // No postback on change; both values are only read when the tool pane applies its
            // changes.
            this.ddContentAssistantProfileId.AutoPostBack = false;

            this.txtNumberOfRecordsReturned.Width = new Unit(50);
            this.txtNumberOfRecordsReturned.ID = "txtNumberOfRecordsReturned";
            this.txtNumberOfRecordsReturned.AutoPostBack = false;

            // Must run after both controls exist, since it places them into the panel's content
            // template container.
            this.AddControlsToUpdatePanel();

            this.Controls.Add(this.updPanel);
        }

        /// <summary>
        /// Populates the profiles drop down list.
        /// </summary>
        private void PopulateProfilesDropDownList()
        {
            try
            {
                string contentManagerCategoryListName = ContentConstants.DorverenContentAssistantProfileList;
                // The root web comes from SPContext, so it is not disposed here.
                SPWeb contentPortalWeb = SPContext.Current.Site.RootWeb;
                
                SPQuery query = new SPQuery();
                // Sorts by the Profile Id field; "_x0020_" is how SharePoint encodes the space in
                // its internal field name.
                query.Query = "<OrderBy><FieldRef Name='Profile_x0020_Id' /></OrderBy>";
                
                SPList contentManagerCategoryList = contentPortalWeb.Lists.TryGetList(contentManagerCategoryListName);
                SPListItemCollection contentManagerCategoryItems = null;

                // A missing list throws into the catch below, which logs it and leaves
                // profilesTable as it was.
                if (contentManagerCategoryList == null)
                {
                    throw new CompanyOnException("Unable to open the " + contentManagerCategoryListName + " list", Dorveren.CompanyOn.Core.Constants.ListNotFoundMessageKey, contentManagerCategoryListName);
                }

                contentManagerCategoryItems = contentManagerCategoryList.GetItems(query);

                if (contentManagerCategoryItems == null)
                {
                    throw new CompanyOnException("Unable to open items from " + contentManagerCategoryListName + " list", Dorveren.CompanyOn.Core.Constants.ListNotFoundMessageKey, contentManagerCategoryListName);
                }

                // The dictionary is the dropdown's data source and this method runs from both
                // CreateChildControls and SyncChanges, so it is emptied before refilling to avoid
                // stale or repeated entries.
                this.profilesTable.Clear();
                string contentManagerCategory = string.Empty;

                // The placeholder goes in first, which ApplyChanges relies on when it treats index
                // 0 as no selection; with an empty list it is the only entry.
                if (contentManagerCategoryItems.Count == 0)
                {
                    string noProfileString = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_NoProfilesAvailable", "Dorveren.ContentAssistant", "No Profile Configured");
                    this.profilesTable.Add(noProfileString, noProfileString);
                }
                else
                {
                    string selectString = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_Select", "Dorveren.ContentAssistant", "Select...");
                    this.profilesTable.Add("selectString", selectString);
                }

                foreach (SPListItem contentManagerCategoryItem in contentManagerCategoryItems)
                {
                    // Ids are trimmed and added once, as Dictionary.Add would throw on a repeat;
                    // items " A", "A" and "B" give the placeholder, A and B.
                    contentManagerCategory = ContentUtilities.GetValueFromListItem(contentManagerCategoryItem, "Profile_x0020_Id").Trim();

                    if (!this.profilesTable.ContainsKey(contentManagerCategory))
                    {
                        this.profilesTable.Add(contentManagerCategory, contentManagerCategory);
                    }
                }

                // Rebinds so a refill made after creation reaches the dropdown's items.
                this.ddContentAssistantProfileId.DataBind();
            }
            catch (Exception ex)
            {
                ContentLogger.TraceToDeveloper(ex, "Exception while applying changes in editor web part");
            }
        }

        /// <summary>
        /// Add Controls in UI Update Panel
        /// </summary>
        private void AddControlsToUpdatePanel()
        {
            string profile = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_Profile", "Dorveren.ContentAssistant", "Profile");
            string numResults = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Configuration_NumberOfRecordsConfigured", "Dorveren.ContentAssistant", "Number of Search Results configured");
            // Lays out a one-column table: an empty first row, then the profile label, the
            // dropdown, the count label and the text box, each in its own row, and a spacer row.
            this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<table style='width:280px;'> <tr><td>"));
            this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + profile + "</td></tr><tr><td> "));
            this.updPanel.ContentTemplateContainer.Controls.Add(this.DDContentAssistantProfileId);
            this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + numResults + "</td></tr><tr><td> "));
            this.updPanel.ContentTemplateContainer.Controls.Add(this.TxtNumberOfRecordsReturned);
            this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<tr><td><br /></td></tr> </table>"));
        }
    
        #endregion
    }
}
