using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Microsoft.SharePoint;
using System.Collections;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Utilities;
using System.Data.SqlClient;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;
using Microsoft.SharePoint.Administration;


namespace Dorveren.WebParts.UnitOfMeasure
{
    /// <summary>
    /// Kept out of the toolbox; the page component only renders the user control at AscxPath, and
    /// only while the infrastructure key is enabled.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class UnitOfMeasureWebPart: System.Web.UI.WebControls.WebParts.WebPart
    {
        #region constant declarations

        //path to the user control
        const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren.WebParts.UnitOfMeasure/UnitOfMeasure/UnitOfMeasureUserControl.ascx";

        #endregion

        #region "Private class variables"

        // Visual properties with default values
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_measureConverter_20x20.png";
        /// <summary>
        /// The getter below appends a query string to this path so the browser fetches the icon
        /// again when the assembly changes.
        /// </summary>
        private  string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_measureConverter_20x20.png";
        //For Parameters
        private string defaultUnitType = "Area";
        /// <summary>
        /// These hold list positions, not unit names: ApplyChanges stores SelectedIndex as text and
        /// SyncChanges turns it back with Convert.ToInt32, so "0" means the first entry of the
        /// sorted list.
        /// </summary>
        private string defaultFromValue = "0";
        private string defaultToValue = "0";

        #endregion

        /// <summary>
        /// To have deterministic rendering of WebPart in the browser.
        /// </summary>
        public UnitOfMeasureWebPart()
        {
            //As WebParts set default height to 100% we need to undo it for IE10
            CssClass = "dorveren-webpart";
        }

        #region Visual Properties with on-demand getters

        /// <summary>
        /// url of the image to be shown in Catalog.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            // The assembly hash is added as a resourceVersion query parameter so a new build gets
            // a new icon URL and a cached copy is not reused.
            get { return catalogIconImageUrl+ "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString(); }
            set { catalogIconImageUrl = value; }
        }

        /// <summary>
        /// url of the image to be shown in Title bar.
        /// </summary>
        public override string TitleIconImageUrl
        {
            get { return titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString(); }
            set { titleIconImageUrl = value; }
        }

        
       //For Parameters

        #region "Parameter Settings"

        /// <summary>
        /// Unit type parameter expansion: Unit types for converter defaulting to the first type in the list of unit types
        /// </summary>
        [Personalizable(PersonalizationScope.User)]
        [WebBrowsable(false)]
        [WebPartStorage(Storage.Personal)]
        [LocalizedWebDisplayName("WebParts_UnitOfMeasure_UnitType")]
        [LocalizedWebDescription("WebParts_UnitOfMeasure_UnitType_Description")]
        [LocalizedWebCategoryName("WebParts_UnitOfMeasure_Category")]
        [DefaultValue("Length")]
        public string DefaultUnitType
        {
            get { return defaultUnitType; }
            set
            {
                // Assigns only when the value differs; it leaves nothing else to trigger, so
                // assigning directly would behave the same.
                if (value != defaultUnitType)
                {
                    defaultUnitType = value;
                }
            }
        }

        /// <summary>
        /// FromValue parameter expansion: The from unit defaults to the first unit within the unit type
        /// </summary>
      
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.User)]
        [DefaultValue("0")]
        [WebPartStorage(Storage.Personal)]
        [LocalizedWebDisplayName("WebParts_UnitOfMeasure_FromValue")]
        [LocalizedWebDescription("WebParts_UnitOfMeasure_FromValue_Description")]
        [LocalizedWebCategoryName("WebParts_UnitOfMeasure_Category")]
        public string DefaultFromValue 

        {
            get { return defaultFromValue; }
            set
            {
                if (value != defaultFromValue)
                {
                    defaultFromValue = value;
                }
            }
        }

        /// <summary>
        /// ToValue parameter expansion: The to unit defaults to the second unit within the unit type
        /// </summary>
       
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.User)]
        [DefaultValue("0")]
        [WebPartStorage(Storage.Personal)]
        [LocalizedWebDisplayName("WebParts_UnitOfMeasure_FromValue")]
        [LocalizedWebDescription("WebParts_UnitOfMeasure_FromValue_Description")]
        [LocalizedWebCategoryName("WebParts_UnitOfMeasure_Category")]
        public string DefaultToValue
        {
            get { return defaultToValue; }
            set
            {
                if (value != defaultToValue)
                {
                    defaultToValue = value;
                }
            }
        }

        #endregion

        #endregion

        #region "Create WebPart Edit Control"

        /// <summary>
        /// Supplies the settings pane. If building it throws, the error is traced and null is
        /// returned, so no custom editor is shown.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            EditorPartCollection parts = null;
            try
            {
                ArrayList editors = new ArrayList();
                UnitOfMeasureEditorWebPart proc = new UnitOfMeasureEditorWebPart();
                // The editor ID is built from the page component's ID so that it stays unique when
                // the page holds several of these components.
                proc.ID = this.ID + "_editorPart1";
                editors.Add(proc);
                parts = new EditorPartCollection(editors);
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while creating count Down editor part", Constants.UnitOfMeasureEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return parts;
        }
        #endregion

        #region "Create Child Controls with ascx or custom logic"

        /// <summary>
        /// On Load
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Set the WebPart help url dynamically using values obtained from resources resx file.
            try
            {
                // The fallback strings are used when the resource entry cannot be found. Any
                // exception is logged and the component still renders with its current title and
                // help settings.
                this.HelpUrl = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_UnitOfMeasure_Help_Url", Constants.ResourceName, "Dorveren Help Url");
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.UnitOfMeasure,WebParts_UnitOfMeasure_Title");
                this.Description = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_UnitOfMeasure_Description", Constants.ResourceName, "Context Unit Of Measure Description");

                // Help mode is set to display the help files in a pane, similar to opening share points dialog boxes.
                this.HelpMode = System.Web.UI.WebControls.WebParts.WebPartHelpMode.Modal;
            }
            catch (Exception exception)
            {
                Logger.LogToOperations(exception, "Error getting help url for Unit Of Measure WebPart", Constants.UnitOfMeasureEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Create children
        /// </summary>
        protected override void CreateChildControls()
        {

            try
            {   
                // If CheckInfrastructureProperty returns false the user control is never loaded,
                // and only the disabled message is shown.
                string enabled = Constants.Dorveren_Infrastructure_WebPart_UnitOfMeasure_Enabled;

                //We check we should really load this WebPart
                if (Utilities.CheckInfrastructureProperty(enabled))
                {
                    //Create an instance of the control
                    UnitOfMeasureUserControl unitOfMeasureUserControl = (UnitOfMeasureUserControl)Page.LoadControl(AscxPath);
                    //send values 
                    unitOfMeasureUserControl.DefaultUnitType = DefaultUnitType;
                    // Positions are handed over as text; the user control has to read them against
                    // the same sorted unit list that the editor part shows.
                    unitOfMeasureUserControl.DefaultFromValue = DefaultFromValue;
                    unitOfMeasureUserControl.DefaultToValue = DefaultToValue;
                    //Add the control to the Controls collection.
                    Controls.Add(unitOfMeasureUserControl);
                }
                else
                {
                    //WebPart has been disabled from Infrastructure Settings so show just an error message
                    //Errors will appear in UI and gets logged. Developer will not get EventID 1 related debug message in that scenario
                    Controls.Clear();
                    // A new empty Exception is passed only to meet the GetErrorControl signature;
                    // this branch is the disabled setting, not a fault.
                    Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }

            }
            catch (Exception exception)
            {
                // Clears any controls added before the failure so that only the error control is
                // rendered.
                Controls.Clear();
                Controls.Add(Utilities.GetErrorControl(exception, "WebParts_UnitOfMeasure_Unavailable", "Error building UnitOfMeasure user control"));
            }
        }
        #endregion

        #region Unit Of Measure Editor WebPart

        /// <summary>
        /// Class to represent Unit Of Measure editor part.
        /// </summary>
        private class UnitOfMeasureEditorWebPart : EditorPart
        {
            /// <summary>
            /// The editor part for the settings pane: the unit type dropdown, when it changes,
            /// rebuilds the From and To lists inside an UpdatePanel.
            /// </summary>
            DropDownList ddlUnitType;
            DropDownList ddlFromValue;
            DropDownList ddlToValue;
            UpdatePanel updPanel;
            /// <summary>
            /// Set when CreateChildControls fails; errorControl then holds the message built for
            /// that failure.
            /// </summary>
            bool errorFetchingData = false;
            HtmlGenericControl errorControl = null;

            public UnitOfMeasureEditorWebPart()
            {
                errorFetchingData = false;
                Title = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_Category", Constants.ResourceName);
            }
            
            /// <summary>
            /// These accessors call EnsureChildControls so the dropdowns exist before SyncChanges
            /// reads them; the event handler and ApplyChanges use the fields directly.
            /// </summary>
            private DropDownList UnitType
            {
                get
                {
                    EnsureChildControls();
                    return ddlUnitType;
                }
            }

            private DropDownList FromValue
            {
                get
                {
                    EnsureChildControls();
                    return ddlFromValue;
                }
            }

            private DropDownList ToValue
            {
                get
                {
                    EnsureChildControls();
                    return ddlToValue;
                }
            }

            private UpdatePanel UpdPanel
            {
                get
                {
                    EnsureChildControls();
                    return updPanel;
                }
            }

            /// <summary>
            /// Populates the 2nd and 3rd dropdown when first one changed.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            public void DropdownUnitType_SelectedIndexChanged(Object sender, EventArgs e)
            {

                //Create DataTable         
                DataTable dtUnitValues = GetOptions(ddlUnitType.SelectedValue.ToString());
                //fromDropDown
                ddlFromValue.Items.Clear();
                // Both lists are bound to the same table, so From and To always offer the same
                // units in the same sorted order.
                ddlFromValue.DataSource = dtUnitValues;
                ddlFromValue.DataTextField = "Text";
                ddlFromValue.DataValueField = "Value";
                ddlFromValue.DataBind();
                //toDropDown
                ddlToValue.Items.Clear();
                ddlToValue.DataSource = dtUnitValues;
                ddlToValue.DataTextField = "Text";
                ddlToValue.DataValueField = "Value";
                ddlToValue.DataBind();

            }//end DropdownUnitType_SelectedIndexChanged

            //Apply changes
            public override bool ApplyChanges()
            {
                bool ok = false;
                try
                {
                    // SelectedIndex is stored rather than SelectedValue, so a change to the order
                    // or content of the resource option list moves the saved choice to a different
                    // unit.
                    UnitOfMeasureWebPart webPart = (UnitOfMeasureWebPart)WebPartToEdit;

                    //set changes to the United type, From value and To value
                    //parameters
                    webPart.DefaultUnitType = ddlUnitType.SelectedValue.ToString();
                    webPart.DefaultFromValue = ddlFromValue.SelectedIndex.ToString();
                    webPart.DefaultToValue = ddlToValue.SelectedIndex.ToString();
                    ok = true;
                }
                catch (Exception ex)
                {
                    // This logs with event id 4 and the Constants class of this file, not
                    // UnitOfMeasureEventId and the Core logging constants used elsewhere.
                    Logger.LogToOperations(ex, "Error applying changes in UnitOfMeaure editor webpart", 4, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                return ok;
            }

            /// <summary>
            /// Get the latest values of web part properties to selector so that changes can be applied then
            /// </summary>
            public override void SyncChanges()
            {
                UnitOfMeasureWebPart webPart = (UnitOfMeasureWebPart)WebPartToEdit;

                //load the saved UnitType value from the edit webpart
                if (UnitType.Items != null)
                {
                    foreach (ListItem li in UnitType.Items)
                    {
                        // Compares against the list item values, which are the English unit type
                        // names, not the localized text that is displayed.
                        if (li.Value == webPart.defaultUnitType)
                        {
                            UnitType.SelectedIndex = -1;//show the saved selected unit type from the edit web-part not the default one
                            li.Selected = true;
                            break;
                        }

                    }
                }

                //load the saved FromValue from the edit webpart
                //and show them as selected
                if (FromValue != null)
                {
                    FromValue.SelectedIndex = -1;//show the saved selected value from the edit web-part not the default one
                    // The saved text is parsed as a list position; text that is not a number makes
                    // Convert.ToInt32 throw, and a position past the end of the list makes
                    // SelectedIndex throw.
                    FromValue.SelectedIndex = Convert.ToInt32(webPart.DefaultFromValue);
                }

                //load the saved ToValue from the edit webpart
                //and show them as selected
                if (ToValue != null)
                {
                    ToValue.SelectedIndex = -1;//show the saved selected value from the edit web-part not the default one
                    ToValue.SelectedIndex = Convert.ToInt32(webPart.DefaultToValue);
                }

            }//End SyncChanges()

            //create the controls with in the edit web-part
            protected override void CreateChildControls()
            {
                // Created before the try block, so UpdPanel always returns an object even when
                // building the rest fails.
                updPanel = new UpdatePanel();
                updPanel.ID = this.ID + "updPanel";
                DataTable dtUnitValues = new DataTable();
                try
                {
                    UnitOfMeasureWebPart webPart = (UnitOfMeasureWebPart)WebPartToEdit;

                    Controls.Clear();

                    #region "Unit Type Parameter"

                    ddlUnitType = new DropDownList();
                    ddlUnitType.ID = "ddlUnitType";
                    ddlUnitType.Items.Clear();

                    //fill with the options

                    GetOptionsForUnitType("UnitType");

                    // AutoPostBack together with the UpdatePanel refreshes the From and To lists
                    // through a partial postback when the type changes.
                    ddlUnitType.AutoPostBack = true;
                    ddlUnitType.SelectedIndexChanged += new EventHandler(DropdownUnitType_SelectedIndexChanged);

                    #endregion

                    #region "From/To Value  parameters"
                    //Create DataTable         
                    dtUnitValues = new DataTable();
                    // The From and To lists are bound to the saved unit type, or to the first
                    // entry of the sorted type list when none is saved, so they match what
                    // SyncChanges later selects.
                    if (string.IsNullOrEmpty(webPart.DefaultUnitType))
                    {
                        dtUnitValues = GetOptions(ddlUnitType.SelectedValue.ToString());
                    }
                    else
                    {
                      dtUnitValues = GetOptions(webPart.DefaultUnitType);    
                    }
                    
                    //From DropDown
                    ddlFromValue = new DropDownList();
                    ddlFromValue.ID = "ddlFromValue";
                    ddlFromValue.Items.Clear();

                    ddlFromValue.DataSource = dtUnitValues;
                    ddlFromValue.DataTextField = "Text";
                    ddlFromValue.DataValueField = "Value";
                    ddlFromValue.DataBind();
                    //To Dropdown
                    ddlToValue = new DropDownList();
                    ddlToValue.ID = "ddlToValue";
                    ddlToValue.Items.Clear();

                    ddlToValue.DataSource = dtUnitValues;
                    ddlToValue.DataTextField = "Text";
                    ddlToValue.DataValueField = "Value";
                    ddlToValue.DataBind();
                    //Instructions to the user: textvalue of each
                    string unitTypeText = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_UnitType", Constants.CompanyOnResourceFile);
                    string fomValueText = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_FromValue", Constants.CompanyOnResourceFile);
                    string toValueText = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_ToValue", Constants.CompanyOnResourceFile);
                    //add to the panel with a title
                    updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<table><tr><td><div>" + unitTypeText + "<br/>"));
                    updPanel.ContentTemplateContainer.Controls.Add(ddlUnitType);
                    updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</div></td></tr><tr><td><div>" + fomValueText + "<br/>"));
                    updPanel.ContentTemplateContainer.Controls.Add(ddlFromValue);
                    updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</div></td></tr><tr><td><div>" + toValueText + "<br/>"));
                    updPanel.ContentTemplateContainer.Controls.Add(ddlToValue);
                    updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</div></td></tr></table>"));
                    Controls.Add(updPanel);
                    #endregion

                    base.CreateChildControls();


                }
                catch (Exception ex)
                {
                    // On failure the dropdown fields may still be null, so later calls to
                    // SyncChanges or ApplyChanges can fail on them.
                    Logger.TraceToDeveloper("Time after sending the request:" + DateTime.Now.ToString());
                    errorFetchingData = true;
                    errorControl = Utilities.GetErrorControl(ex, "WebParts_UnitOfMeasure_Error", "Error while creating child controls.");
                }
            }//End CreateChildControls

            #region "Data access and utility method"

            /// <summary>
            /// Fills the drop down list
            /// </summary>
            /// <param name="ddlSelectedValue"></param>
            /// <returns></returns>
            private DataTable GetOptions(string ddlSelectedValue)
            {
                //Create DataTable         
                DataTable dtUnitValues = new DataTable();
                dtUnitValues.Columns.Add("Text");
                dtUnitValues.Columns.Add("Value");

                ///Fill options
                string unitValues = GetValues(ddlSelectedValue);
                // The resource entry holds a comma-separated list of units. Sorting with the
                // default string comparison also sets which item each saved position points to.
                string[] options = unitValues.Split(',');
                Array.Sort(options);
                DataRow dr = null;
                foreach (string s in options)
                {
                    dr = dtUnitValues.NewRow();
                    dr["Text"] = s;
                    dr["Value"] = s;
                    dtUnitValues.Rows.Add(dr);
                }

                return dtUnitValues;

            }// End Fill option


            //Fill options according to Unit Type
            private void GetOptionsForUnitType(string unitType)
            {
                // Gives the fixed English value for each localized display name, matched by
                // position. The resource list must keep this order and have no more than six
                // entries, or the lookup throws an IndexOutOfRangeException.
                string[] constUnitValues = new string[] { "Length", "Volume", "Weight", "Area", "Temperature", "Speed" };
                //Translate options
                string unitValues = GetValues(unitType);
                string[] options = unitValues.Split(',');
                for (int i = 0; i < options.Length; i++)
                {
                    ddlUnitType.Items.Insert(i, new ListItem(options[i], constUnitValues[i]));

                }

                //Sort dropdownlist to alpha order
                SortDDL(ref ddlUnitType);


            }//End GetOptionsForUnitType

            /// <summary>
            /// Utility method for ordering the dropdown list
            /// </summary>
            /// <param name="objDDL"></param>
            private void SortDDL(ref DropDownList objDDL)
            {
                // Sorts by display text, then finds each value through FindByText, which returns
                // the first match, so two items with the same text would both get the first item's
                // value.
                ArrayList arry = new ArrayList();
                ArrayList arryList = new ArrayList();
                foreach (ListItem item in objDDL.Items)
                {
                    arry.Add(item.Text);
                }
                arry.Sort();
                ///Add it to collections
                string _ListValue = string.Empty;
                foreach (object obj in arry)
                {
                    _ListValue = objDDL.Items.FindByText(obj.ToString()).Value;
                    arryList.Add(_ListValue);
                }
                ///clear items in list
                objDDL.Items.Clear();
                for (int i = 0; i < arry.Count; i++)
                {
                    ListItem li = new ListItem(arry[i].ToString(), arryList[i].ToString());
                    objDDL.Items.Add(li);
                }
            }//End SortDDL

            //utility method foe fetching the string values for dropdown lists
            private string GetValues(string inputValue)
            {
                string outputValue = string.Empty;
                // The input is trimmed first; an unknown type gives an empty string, and splitting
                // that produces a single empty option.
                switch (inputValue.Trim())
                {
                    case "Length":
                        outputValue = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_LengthOptions", Constants.CompanyOnResourceFile);
                        break;
                    case "Volume":
                        outputValue = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_VolumeOptions", Constants.CompanyOnResourceFile);
                        break;
                    case "Weight":
                        outputValue = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_MassWeightOptions", Constants.CompanyOnResourceFile);
                        break;
                    case "Area":
                        outputValue = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_AreaOptions", Constants.CompanyOnResourceFile);
                        break;
                    case "Temperature":
                        outputValue = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_TemperatureOptions", Constants.CompanyOnResourceFile);
                        break;
                    case "Speed":
                        outputValue = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_SpeedOptions", Constants.CompanyOnResourceFile);
                        break;
                    case "UnitType":
                        outputValue = Utilities.GetLocalizedString("$Resources:WebParts_UnitOfMeasure_UnitTypes", Constants.CompanyOnResourceFile);
                        break;
                }
                return outputValue;
            }


            #endregion
        }

        #endregion
    }
}
