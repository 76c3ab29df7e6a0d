/*
 * Builds the SharePoint tool-pane editor for a world clock web part, with six clocks, each having
 * a time-zone drop-down and a label text box. The drop-downs are filled from a key/value zone
 * table handed in by the parent part. They sit in an UpdatePanel, so choosing a zone posts back
 * only that panel and fills the matching label. SyncChanges loads the current user's saved row
 * from a custom list on the root web, or falls back to six default zones. ApplyChanges copies the
 * edited values onto the web part and then writes them back to that same per-user list row.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Dorveren.WebParts.WorldClock
{
    public class WorldClockWebPartEditorPart : EditorPart
    {
        /// <summary>
        /// Zone table shared by all six drop-downs: each key becomes an item's value (the zone id
        /// stored and looked up), and each value becomes the text shown. The initial empty
        /// dictionary is replaced in the constructor.
        /// </summary>
        Dictionary<string, string> zonesTable = new Dictionary<string, string>();

        /// <summary>
        /// Keeps a reference to the parent's dictionary rather than copying it, so its contents at
        /// CreateChildControls time decide the drop-down items. The default zones chosen in
        /// SyncChanges must be keys in it.
        /// </summary>
        public WorldClockWebPartEditorPart(Dictionary<string, string> zonesTableFromParent)
        {
            zonesTable = zonesTableFromParent;
        }

        #region Properties
        /// <summary>
        /// Panel wrapping the whole editor; the drop-downs post back through it, so a zone change
        /// refreshes only the editor's content.
        /// </summary>
        private UpdatePanel updPanel;
        /// <summary>
        /// Every control accessor below calls EnsureChildControls first, so reading one before the
        /// controls exist builds them instead of returning null.
        /// </summary>
        private UpdatePanel UpdPanel
        {
            get
            {
                EnsureChildControls();
                return updPanel;
            }
        }

        private DropDownList dropDownClock1TimeZone;
        /// <summary>
        /// Clocks 1 to 6 each pair one of these drop-downs with the text box of the same number;
        /// the pairing is repeated by hand in every method below.
        /// </summary>
        private DropDownList DDClock1TimeZone
        {
            get
            {
                EnsureChildControls();
                return dropDownClock1TimeZone;

            }
        }

        private DropDownList dropDownClock2TimeZone;
        private DropDownList DDClock2TimeZone
        {
            get
            {
                EnsureChildControls();
                return dropDownClock2TimeZone;

            }
        }

        private DropDownList dropDownClock3TimeZone;
        private DropDownList DDClock3TimeZone
        {
            get
            {
                EnsureChildControls();
                return dropDownClock3TimeZone;

            }
        }

        private DropDownList dropDownClock4TimeZone;
        private DropDownList DDClock4TimeZone
        {
            get
            {
                EnsureChildControls();
                return dropDownClock4TimeZone;

            }
        }

        private DropDownList dropDownClock5TimeZone;
        private DropDownList DDClock5TimeZone
        {
            get
            {
                EnsureChildControls();
                return dropDownClock5TimeZone;

            }
        }

        private DropDownList dropDownClock6TimeZone;
        private DropDownList DDClock6TimeZone
        {
            get
            {
                EnsureChildControls();
                return dropDownClock6TimeZone;
            }
        }

        /// <summary>
        /// Label text boxes for clocks 1 to 6; their text is stored in the TimeNTitle list fields
        /// and in the part's LocationNTitle properties.
        /// </summary>
        private TextBox txtClock1Label;
        private TextBox TxtClock1Label
        {
            get
            {
                EnsureChildControls();
                return txtClock1Label;
            }
        }

        private TextBox txtClock2Label;
        private TextBox TxtClock2Label
        {
            get
            {
                EnsureChildControls();
                return txtClock2Label;
            }
        }

        private TextBox txtClock3Label;
        private TextBox TxtClock3Label
        {
            get
            {
                EnsureChildControls();
                return txtClock3Label;
            }
        }

        private TextBox txtClock4Label;
        private TextBox TxtClock4Label
        {
            get
            {
                EnsureChildControls();
                return txtClock4Label;
            }
        }

        private TextBox txtClock5Label;
        private TextBox TxtClock5Label
        {
            get
            {
                EnsureChildControls();
                return txtClock5Label;
            }
        }

        private TextBox txtClock6Label;
        private TextBox TxtClock6Label
        {
            get
            {
                EnsureChildControls();
                return txtClock6Label;
            }
        }        

        #endregion

        #region DB related

        /// <summary>
        /// Used for deleting all records of the user
        /// </summary>
        public void DeleteDataFromSPList()
        {
            // Works on the site's root web, not the current web, so every user's rows sit in one
            // list regardless of which sub-site hosts the part.
            SPSite oSite = SPContext.Current.Site;
            SPWeb oWeb = oSite.RootWeb;
            oSite.AllowUnsafeUpdates = true;
            oWeb.AllowUnsafeUpdates = true;

            SPListCollection collList = oWeb.Lists;
            SPList oList = collList[Constants.CustomListName];
            int iUserID = oWeb.CurrentUser.ID;
            // The CAML filter compares the UserId field as text with the current user's numeric ID
            // written as a string, e.g. user 15 matches the value "15"; the other list methods use
            // the same filter.
            SPQuery qry = new SPQuery();
            qry.Query =
            "<Where><Eq><FieldRef Name='UserId'/><Value Type='Text'>" + iUserID.ToString() + "</Value></Eq></Where>";
            SPListItemCollection items = oList.GetItems(qry);

            // Walks from the last index down to 0 so that, if deleting shrinks the collection, the
            // indexes not yet visited still point at the same items; on no match the loop does
            // nothing.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].Delete();
            }
        }

        /// <summary>
        /// Used for adding or updating the record of the user
        /// </summary>
        public void AddorUpdateDataToSPList()
        {
            // Same root-web list and per-user filter as DeleteDataFromSPList, so both methods act
            // on the same rows.
            SPSite oSite = SPContext.Current.Site;
            SPWeb oWeb = oSite.RootWeb;
            oSite.AllowUnsafeUpdates = true;
            oWeb.AllowUnsafeUpdates = true;

            SPListCollection collList = oWeb.Lists;
            SPList oList = collList[Constants.CustomListName];
            int iUserID = oWeb.CurrentUser.ID;
            // The row key is the user's ID only, so one user's settings are shared by every page
            // where this part appears.
            SPQuery qry = new SPQuery();
            qry.Query =
            "<Where><Eq><FieldRef Name='UserId'/><Value Type='Text'>" + iUserID.ToString() + "</Value></Eq></Where>";
            SPListItemCollection items = oList.GetItems(qry);
            // With no row for the user, one new item is created and its UserId is set, so later
            // queries find it. Otherwise the existing rows are overwritten.
            if (items.Count == 0)
            {
                SPListItem newItem = items.Add();
                newItem["UserId"] = iUserID.ToString();
                // Zone fields store each drop-down's selected value, which is a key of the zone
                // table and not the displayed text.
                newItem["Time1Zone"] = DDClock1TimeZone.SelectedValue.ToString();
                newItem["Time1Title"] = TxtClock1Label.Text;
                newItem["Time2Zone"] = DDClock2TimeZone.SelectedValue.ToString();
                newItem["Time2Title"] = TxtClock2Label.Text;
                newItem["Time3Zone"] = DDClock3TimeZone.SelectedValue.ToString();
                newItem["Time3Title"] = TxtClock3Label.Text;
                newItem["Time4Zone"] = DDClock4TimeZone.SelectedValue.ToString();
                newItem["Time4Title"] = TxtClock4Label.Text;
                newItem["Time5Zone"] = DDClock5TimeZone.SelectedValue.ToString();
                newItem["Time5Title"] = TxtClock5Label.Text;
                newItem["Time6Zone"] = DDClock6TimeZone.SelectedValue.ToString();
                newItem["Time6Title"] = TxtClock6Label.Text;
                newItem.Update();
            }
            else
            {
                // If several rows match the user, each of them gets the same six zone and title
                // values, so they stay identical.
                foreach (SPListItem item in items)
                {
                    item["Time1Zone"] = DDClock1TimeZone.SelectedValue.ToString();
                    item["Time1Title"] = TxtClock1Label.Text;
                    item["Time2Zone"] = DDClock2TimeZone.SelectedValue.ToString();
                    item["Time2Title"] = TxtClock2Label.Text;
                    item["Time3Zone"] = DDClock3TimeZone.SelectedValue.ToString();
                    item["Time3Title"] = TxtClock3Label.Text;
                    item["Time4Zone"] = DDClock4TimeZone.SelectedValue.ToString();
                    item["Time4Title"] = TxtClock4Label.Text;
                    item["Time5Zone"] = DDClock5TimeZone.SelectedValue.ToString();
                    item["Time5Title"] = TxtClock5Label.Text;
                    item["Time6Zone"] = DDClock6TimeZone.SelectedValue.ToString();
                    item["Time6Title"] = TxtClock6Label.Text;
                    item.Update();
                }
            }        
        }     
 
        #endregion

        /// <summary>
        /// The tool pane calls this on OK or Apply. It returns true only when both the property
        /// copy and the list write succeed. Any exception is logged, and false is returned.
        /// </summary>
        public override bool ApplyChanges()
        {
            bool flag = false;
            try
            {
                
                // The cast assumes this editor is attached only to a WorldClockWebPart. Any other
                // part throws here, which the catch turns into a logged false result.
                WorldClockWebPart oWorldClockWebPart = (WorldClockWebPart)WebPartToEdit;
                // The properties are assigned before the list is written. If the list write below
                // throws, these new values are already set on the part even though false is
                // returned.
                oWorldClockWebPart.Location1TimeZone = DDClock1TimeZone.SelectedValue;
                oWorldClockWebPart.Location1Title = TxtClock1Label.Text;
                oWorldClockWebPart.Location2TimeZone = DDClock2TimeZone.SelectedValue;
                oWorldClockWebPart.Location2Title = TxtClock2Label.Text;
                oWorldClockWebPart.Location3TimeZone = DDClock3TimeZone.SelectedValue;
                oWorldClockWebPart.Location3Title = TxtClock3Label.Text;
                oWorldClockWebPart.Location4TimeZone = DDClock4TimeZone.SelectedValue;
                oWorldClockWebPart.Location4Title = TxtClock4Label.Text;
                oWorldClockWebPart.Location5TimeZone = DDClock5TimeZone.SelectedValue;
                oWorldClockWebPart.Location5Title = TxtClock5Label.Text;
                oWorldClockWebPart.Location6TimeZone = DDClock6TimeZone.SelectedValue;
                oWorldClockWebPart.Location6Title = TxtClock6Label.Text;

                // Update the user defined settings to data list
                AddorUpdateDataToSPList();
                // Reached only when AddorUpdateDataToSPList returned without throwing.
                flag = true;
            }
            catch (Exception ex)
            {
                // Log the exception
                Logger.TraceToDeveloper(ex, "Exception while applying changes global clock editor part", Constants.WorldClockLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return flag;
        }
        
        /// <summary>
        /// Fills the editor controls. The values come from the user's list row rather than from the
        /// web part's properties, so the list is what the editor shows.
        /// </summary>
        public override void SyncChanges()
        {
            // The cast fails with an exception for any part that is not a WorldClockWebPart.
            // Nothing in this method catches it.
            WorldClockWebPart oWorldClockWebPart = (WorldClockWebPart)WebPartToEdit;
            SPSite oSite = SPContext.Current.Site;
            SPWeb oWeb = oSite.RootWeb;
            oSite.AllowUnsafeUpdates = true;
            oWeb.AllowUnsafeUpdates = true;

            SPListCollection collList = oWeb.Lists;
            SPList oList = collList[Constants.CustomListName];
            int iUserID = oWeb.CurrentUser.ID;

            SPQuery qry = new SPQuery();
            qry.Query =
            "<Where><Eq><FieldRef Name='UserId'/><Value Type='Text'>" + iUserID.ToString() + "</Value></Eq></Where>";
            SPListItemCollection items = oList.GetItems(qry);

            // With zero rows the defaults below are used. With one or more, each non-null field of
            // each row is copied in order, so if several rows exist, the last row's value wins
            // field by field.
            if (items.Count > 0)
            {
                foreach (SPListItem item in items)
                {
					// Null checks let a row with empty columns keep whatever the control already
					// holds. Setting Text on a DropDownList selects the item whose value equals
					// the stored zone key.
					if (item["Time1Zone"] != null)
					{
						DDClock1TimeZone.Text = item["Time1Zone"].ToString();
					}
					if (item["Time1Title"] != null)
					{
						TxtClock1Label.Text = item["Time1Title"].ToString();
					}
					if (item["Time2Zone"] != null)
					{
						DDClock2TimeZone.Text = item["Time2Zone"].ToString();
					}
					if (item["Time2Title"] != null)
					{
						TxtClock2Label.Text = item["Time2Title"].ToString();
					}
					if (item["Time3Zone"] != null)
					{
						DDClock3TimeZone.Text = item["Time3Zone"].ToString();
					}
					if (item["Time3Title"] != null)
					{
						TxtClock3Label.Text = item["Time3Title"].ToString();
					}
					if (item["Time4Zone"] != null)
					{
						DDClock4TimeZone.Text = item["Time4Zone"].ToString();
					}
					if (item["Time4Title"] != null)
					{
						TxtClock4Label.Text = item["Time4Title"].ToString();
					}
					if (item["Time5Zone"] != null)
					{
						DDClock5TimeZone.Text = item["Time5Zone"].ToString();
					}
					if (item["Time5Title"] != null)
					{
						TxtClock5Label.Text = item["Time5Title"].ToString();
					}
					if (item["Time6Zone"] != null)
					{
						DDClock6TimeZone.Text = item["Time6Zone"].ToString();
					}
					if (item["Time6Title"] != null)
					{
						TxtClock6Label.Text = item["Time6Title"].ToString();
					}
                }
            }
            else
            {
                //Default Settings
                DDClock1TimeZone.Items.FindByValue("Eastern Standard Time").Selected = true;
                // FindByValue returns null when the value is not a key of the zone table, and
                // setting Selected on that null throws. Each default zone id here must therefore
                // be present in the parent's dictionary.
                TxtClock1Label.Text = "New York";
                // The default label texts are fixed strings, not the names Helper.GetCityName
                // would return for these zones.
                DDClock2TimeZone.Items.FindByValue("GMT Standard Time").Selected = true;
                TxtClock2Label.Text = "London";
                DDClock3TimeZone.Items.FindByValue("Romance Standard Time").Selected = true;
                TxtClock3Label.Text = "Paris";
                DDClock4TimeZone.Items.FindByValue("China Standard Time").Selected = true;
                TxtClock4Label.Text = "Shanghai";
                DDClock5TimeZone.Items.FindByValue("Arabian Standard Time").Selected = true;
                TxtClock5Label.Text = "Abu Dhabi";
                DDClock6TimeZone.Items.FindByValue("Central Europe Standard Time").Selected = true;
                TxtClock6Label.Text = "Rome";

            }
        }

        /// <summary>
        /// Sets the editor's title from a localized resource, with "Custom Settings" as the
        /// fallback text.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // A failure to resolve the resource is logged to operations and leaves Title at
                // its previous value; page load continues.
                Title = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Category", "Dorveren.WorldClock", "Custom Settings");
             }
            catch (Exception ex)
            {
                // Log the exception
                Logger.LogToOperations(ex, "Error getting help url for Global Clock WebPart", Constants.WorldClockLoggingEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }        
        }

        /// <summary>
        /// Builds the six drop-down and text-box pairs, binds them to zonesTable, lays them out in
        /// the UpdatePanel, and hooks the tool pane's OK and Apply buttons to client script.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Clearing first means a second call rebuilds the controls from scratch instead of
            // adding duplicates.
            Controls.Clear();

            #region Adding controls to UpdatePanel

            //updpan
            updPanel = new UpdatePanel();
            // The panel ID is derived from this editor's own ID, so two editors on one page get
            // distinct panel IDs.
            updPanel.ID = this.ID + "updPanel";

            //dropdown
            dropDownClock1TimeZone = new DropDownList();
            dropDownClock2TimeZone = new DropDownList();
            dropDownClock3TimeZone = new DropDownList();
            dropDownClock4TimeZone = new DropDownList();
            dropDownClock5TimeZone = new DropDownList();
            dropDownClock6TimeZone = new DropDownList();

            //textbox
            txtClock1Label = new TextBox();
            // Fixed IDs give each label box a stable id within this naming container, matched
            // one-to-one with the hidden error divs numbered 1 to 6.
            txtClock1Label.ID = "txtRequiredField1";
            txtClock2Label = new TextBox();
            txtClock2Label.ID = "txtRequiredField2";
            txtClock3Label = new TextBox();
            txtClock3Label.ID = "txtRequiredField3";
            txtClock4Label = new TextBox();
            txtClock4Label.ID = "txtRequiredField4";
            txtClock5Label = new TextBox();
            txtClock5Label.ID = "txtRequiredField5";
            txtClock6Label = new TextBox();
            txtClock6Label.ID = "txtRequiredField6";

            // Binding a Dictionary exposes KeyValuePair items, so "key" and "value" name their Key
            // and Value properties. The zone id becomes the item value, and the display text
            // becomes the item text.
            dropDownClock1TimeZone.DataSource = zonesTable;
            dropDownClock1TimeZone.DataValueField = "key";
            dropDownClock1TimeZone.DataTextField = "value";
            // DataBind runs on every CreateChildControls, so the item list is rebuilt from
            // zonesTable on each request; the selection is restored by SyncChanges or by the
            // posted value.
            dropDownClock1TimeZone.DataBind();
            dropDownClock1TimeZone.Width = new Unit(250);
            dropDownClock1TimeZone.ID = "dropDownClock1TimeZone";
            // AutoPostBack inside the UpdatePanel makes a zone change raise SelectedIndexChanged
            // on the server through a partial postback.
            dropDownClock1TimeZone.AutoPostBack = true;
            //add event handler
            dropDownClock1TimeZone.SelectedIndexChanged += new EventHandler(this.DropDownClock1TimeZone_SelectedIndexChanged);

            dropDownClock2TimeZone.DataSource = zonesTable;
            dropDownClock2TimeZone.DataValueField = "key";
            dropDownClock2TimeZone.DataTextField = "value";
            dropDownClock2TimeZone.DataBind();
            dropDownClock2TimeZone.Width = new Unit(250);
            dropDownClock2TimeZone.ID = "dropDownClock2TimeZone";
            dropDownClock2TimeZone.AutoPostBack = true;
            dropDownClock2TimeZone.SelectedIndexChanged += new EventHandler(this.DropDownClock2TimeZone_SelectedIndexChanged);

            dropDownClock3TimeZone.DataSource = zonesTable;
            dropDownClock3TimeZone.DataValueField = "key";
            dropDownClock3TimeZone.DataTextField = "value";
            dropDownClock3TimeZone.DataBind();
            dropDownClock3TimeZone.Width = new Unit(250);
            dropDownClock3TimeZone.ID = "dropDownClock3TimeZone";
            dropDownClock3TimeZone.AutoPostBack = true;
            dropDownClock3TimeZone.SelectedIndexChanged += new EventHandler(this.DropDownClock3TimeZone_SelectedIndexChanged);

            dropDownClock4TimeZone.DataSource = zonesTable;
            dropDownClock4TimeZone.DataValueField = "key";
            dropDownClock4TimeZone.DataTextField = "value";
            dropDownClock4TimeZone.DataBind();
            dropDownClock4TimeZone.Width = new Unit(250);
            dropDownClock4TimeZone.ID = "dropDownClock4TimeZone";
            dropDownClock4TimeZone.AutoPostBack = true;
            dropDownClock4TimeZone.SelectedIndexChanged += new EventHandler(this.DropDownClock4TimeZone_SelectedIndexChanged);

            dropDownClock5TimeZone.DataSource = zonesTable;
            dropDownClock5TimeZone.DataValueField = "key";
            dropDownClock5TimeZone.DataTextField = "value";
            dropDownClock5TimeZone.DataBind();
            dropDownClock5TimeZone.Width = new Unit(250);
            dropDownClock5TimeZone.ID = "dropDownClock5TimeZone";
            dropDownClock5TimeZone.AutoPostBack = true;
            dropDownClock5TimeZone.SelectedIndexChanged += new EventHandler(this.DropDownClock5TimeZone_SelectedIndexChanged);

            dropDownClock6TimeZone.DataSource = zonesTable;
            dropDownClock6TimeZone.DataValueField = "key";
            dropDownClock6TimeZone.DataTextField = "value";
            dropDownClock6TimeZone.DataBind();
            dropDownClock6TimeZone.Width = new Unit(250);
            dropDownClock6TimeZone.ID = "dropDownClock6TimeZone";
            dropDownClock6TimeZone.AutoPostBack = true;
            dropDownClock6TimeZone.SelectedIndexChanged += new EventHandler(this.DropDownClock6TimeZone_SelectedIndexChanged);


            // Must run after all twelve controls exist and before the panel is added to Controls.
            // It reads them through the accessors, whose EnsureChildControls call happens while
            // creation is already under way.
            AddControlsToUpdatePanel();

            //Add to the child controls
            Controls.Add(updPanel);

            #endregion
            
            // Called after the panel is added; the tool pane buttons are wired only after this
            // call.
            base.CreateChildControls();

            //attach custom OK and Apply click events
            Microsoft.SharePoint.WebPartPages.ToolPane oToolPane = (Microsoft.SharePoint.WebPartPages.ToolPane)(object)this.Zone;
            // OK and Apply both run the same client function. Because the script returns its
            // result, a false return stops the button's postback, and then ApplyChanges is not
            // reached.
            oToolPane.OK.OnClientClick = "return dorveren.companyon.worldclock.WorldClock.prototype.onApplyClientClick()";
            oToolPane.Apply.OnClientClick = "return dorveren.companyon.worldclock.WorldClock.prototype.onApplyClientClick()";
        }

        /// <summary>
        /// Clock 6 zone change. Index 0, the first pair bound from zonesTable, clears the label.
        /// Any other choice sets the label to Helper.GetCityName of the item's display text,
        /// replacing text the user typed.
        /// </summary>
        protected void DropDownClock6TimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The test is by position, so it assumes the first entry of the zone table is the
            // no-zone choice.
            if (DDClock6TimeZone.SelectedIndex == 0)
            {
                TxtClock6Label.Text = string.Empty;
            }
            else
            {
                
                // GetCityName receives the shown text, not the zone key, so it depends on the
                // dictionary's values.
                TxtClock6Label.Text = Helper.GetCityName(DDClock6TimeZone.SelectedItem.Text);
            }
        }
        /// <summary>
        /// Clock 5 handler, with the same rule as clock 6: index 0 clears the label, otherwise the
        /// label is filled from the selected item's text.
        /// </summary>
        protected void DropDownClock5TimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DDClock5TimeZone.SelectedIndex == 0)
            {
                TxtClock5Label.Text = string.Empty;
            }
            else
            {
                TxtClock5Label.Text = Helper.GetCityName(DDClock5TimeZone.SelectedItem.Text);
            }
        }
        /// <summary>
        /// Clock 4 handler; it follows the same index 0 rule and text-to-city lookup as the other
        /// five.
        /// </summary>
        protected void DropDownClock4TimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DDClock4TimeZone.SelectedIndex == 0)
            {
                TxtClock4Label.Text = string.Empty;
            }
            else
            {
                TxtClock4Label.Text = Helper.GetCityName(DDClock4TimeZone.SelectedItem.Text);
            }
        }
        /// <summary>
        /// Clock 3 handler, the same as clock 6 but bound to the third drop-down and text box.
        /// </summary>
        protected void DropDownClock3TimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DDClock3TimeZone.SelectedIndex == 0)
            {
                TxtClock3Label.Text = string.Empty;
            }
            else
            {
                TxtClock3Label.Text = Helper.GetCityName(DDClock3TimeZone.SelectedItem.Text);
            }
        }

        /// <summary>
        /// Clock 2 handler, the same as clock 6 but bound to the second drop-down and text box.
        /// </summary>
        protected void DropDownClock2TimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DDClock2TimeZone.SelectedIndex == 0)
            {
                TxtClock2Label.Text = string.Empty;
            }
            else
            {
                TxtClock2Label.Text = Helper.GetCityName(DDClock2TimeZone.SelectedItem.Text);
            }

        }
        /// <summary>
        /// Clock 1 handler. The label is overwritten on every zone change, so a custom label must
        /// be typed after the zone is picked.
        /// </summary>
        protected void DropDownClock1TimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (DDClock1TimeZone.SelectedIndex == 0)
            {
                TxtClock1Label.Text = string.Empty;
            }
            else
            {
                TxtClock1Label.Text = Helper.GetCityName(DDClock1TimeZone.SelectedItem.Text);
            }
        }

        /// <summary>
        /// Lays out one table inside the panel's ContentTemplateContainer. For each clock, in
        /// order, it adds a location caption, the drop-down, a label caption, the text box, and a
        /// hidden error message. The order of the Add calls is the order of the rendered markup.
        /// </summary>
        private void AddControlsToUpdatePanel()
        {
            // Each caption is looked up as a localized resource, and the third argument is the
            // text used when no resource is found.
            string locationOne = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock1Location", "Dorveren.WorldClock", "Clock #1 Location");
            string locationTwo = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock2Location", "Dorveren.WorldClock", "Clock #2 Location");
            string locationThree = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock3Location", "Dorveren.WorldClock", "Clock #3 Location");
            string locationFour = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock4Location", "Dorveren.WorldClock", "Clock #4 Location");
            string locationFive = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock5Location", "Dorveren.WorldClock", "Clock #5 Location");
            string locationSix = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock6Location", "Dorveren.WorldClock", "Clock #6 Location");
            string locationLabelOne = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock1Location1Label", "Dorveren.WorldClock", "Clock #1 Label");
            string locationLabelTwo = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock2Location2Label", "Dorveren.WorldClock", "Clock #2 Label");
            string locationLabelThree = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock3Location3Label", "Dorveren.WorldClock", "Clock #3 Label");
            string locationLabelFour = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock4Location4Label", "Dorveren.WorldClock", "Clock #4 Label");
            string locationLabelFive = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock5Location5Label", "Dorveren.WorldClock", "Clock #5 Label");
            string locationLabelSix = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_Clock6Location6Label", "Dorveren.WorldClock", "Clock #6 Label");
            // A single localized message is reused in all six error divs.
            string message = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_errorMessage", "Dorveren.WorldClock", "Required field");

            // The literal opens the table and row cells that the drop-down added next is rendered
            // inside. The HTML is split across LiteralControls, so every literal here must stay in
            // this exact sequence.
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<table> <tr><td>" + locationOne + "</td></tr> <tr><td>"));
            updPanel.ContentTemplateContainer.Controls.Add(DDClock1TimeZone);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + locationLabelOne + "</td></tr><tr><td> "));
            updPanel.ContentTemplateContainer.Controls.Add(TxtClock1Label);
            // The error divs start hidden and carry ids worldclockerrorMessage1 to
            // worldclockerrorMessage6, one per clock label.
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</tr></td> <tr><td><div id='worldclockerrorMessage1' class='companyon-error' style='display:none;'>" + message + "</div> </td></tr>"));
            
          
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<tr><td>" + locationTwo + "</td></tr> <tr><td>"));
            updPanel.ContentTemplateContainer.Controls.Add(DDClock2TimeZone);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + locationLabelTwo + "</td></tr> <tr><td>"));            
            updPanel.ContentTemplateContainer.Controls.Add(TxtClock2Label);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<div id='worldclockerrorMessage2' class='companyon-error' style='display:none;'>" + message + "</div> </td></tr>"));
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<tr><td>" + locationThree + "</td></tr> <tr><td>"));
            updPanel.ContentTemplateContainer.Controls.Add(DDClock3TimeZone);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + locationLabelThree + "</td></tr> <tr><td>"));            
            updPanel.ContentTemplateContainer.Controls.Add(TxtClock3Label);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<div id='worldclockerrorMessage3' class='companyon-error' style='display:none;'>" + message + "</div> </td></tr>"));
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<tr><td>" + locationFour + "</td></tr> <tr><td>"));            
            updPanel.ContentTemplateContainer.Controls.Add(DDClock4TimeZone);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + locationLabelFour + "</td></tr> <tr><td>"));           
            updPanel.ContentTemplateContainer.Controls.Add(TxtClock4Label);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<div id='worldclockerrorMessage4' class='companyon-error' style='display:none;'>" + message + "</div> </td></tr>"));
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(" <tr><td>" + locationFive + "</td></tr> <tr><td>"));
            updPanel.ContentTemplateContainer.Controls.Add(DDClock5TimeZone);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + locationLabelFive + "</td></tr> <tr><td>"));           
            updPanel.ContentTemplateContainer.Controls.Add(TxtClock5Label);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<div id='worldclockerrorMessage5' class='companyon-error' style='display:none;'>" + message + "</div> </td></tr>"));
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(" <tr><td>" + locationSix + "</td></tr> <tr><td>"));           
            updPanel.ContentTemplateContainer.Controls.Add(DDClock6TimeZone);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + locationLabelSix + "</td></tr> <tr><td>"));           
            updPanel.ContentTemplateContainer.Controls.Add(TxtClock6Label);
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<div id='worldclockerrorMessage6' class='companyon-error' style='display:none;'>" + message + "</div> </td></tr>"));
            // Adds an empty spacer row and closes the table opened in the first literal.
            updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<tr><td><br /></td></tr> </table>"));
        }
    }
}
