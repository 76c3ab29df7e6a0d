/*
 * Shows a banner picked by two per-user settings, Industry and BannerSet, and supplies a custom
 * editor part for choosing them. The editor reads the configuration list in the root web of the
 * site collection. It fills an industry dropdown with the distinct Industry values and a banner
 * set dropdown with the distinct BannerSet values for the chosen industry, reloading the second
 * list on each industry postback. SyncChanges copies the web part's stored values into the
 * dropdowns and ApplyChanges copies the selections back. When the page renders, the web part loads
 * a user control and passes it both values, unless an infrastructure switch turns the banner off.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Web.Script.Serialization;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Linq;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;
namespace Dorveren.WebParts.Banner
{
    /// <summary>
    /// Editor part shown in the tool pane for BannerWebPart. Its dropdowns are created in
    /// CreateChildControls, and the rest of the class reaches them through the DD properties.
    /// </summary>
    public class BannerWebPartEditorPart : EditorPart
    {
        private UpdatePanel updPanel;
        private DropDownList ddlIndustry;
        private DropDownList ddlBannerSet;
        /// <summary>
        /// Property used to set Industry
        /// </summary>
        public DropDownList DDIndustry
        {
            get
            {
                // EnsureChildControls builds the dropdowns on first access, so SyncChanges and
                // ApplyChanges can use them even if the control tree has not been created yet.
                this.EnsureChildControls();
                return this.ddlIndustry;
            }
        }
        /// <summary>
        /// Property used to set Banner Set
        /// </summary>
        public DropDownList DDBannerSet
        {
            get
            {
                this.EnsureChildControls();
                return this.ddlBannerSet;
            }
        }
        #region Editor Part Methods
        /// <summary>
        /// Method used to save the selected drop down values
        /// </summary>
        public override bool ApplyChanges()
        {
            bool isApplyChanges = false;
            // The cast relies on this editor being attached only to BannerWebPart, which is how
            // CreateEditorParts in that class creates it.
            BannerWebPart part = (BannerWebPart)this.WebPartToEdit;
            try
            {
                // SelectedValue is an empty string when nothing is selected, so the web part then
                // stores an empty Industry or BannerSet.
                part.Industry = this.DDIndustry.SelectedValue;
                part.BannerSet = this.DDBannerSet.SelectedValue;
                isApplyChanges = true;
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while applying changes Banner editor part", ConstantsBanner.BannerLoggingEventId, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // False is returned when an exception was caught, so the change is reported as not
            // applied.
            return isApplyChanges;
        }
        /// <summary>
        /// Method used to set the values for industry and bannerset selected according to the database values.
        /// </summary>
        public override void SyncChanges()
        {
            try
            {
                BannerWebPart part = (BannerWebPart)this.WebPartToEdit;
                if (!string.IsNullOrEmpty(part.Industry))
                {
                    // Clears any earlier selection first, because a DropDownList may not have more
                    // than one item marked Selected when it renders.
                    DDIndustry.SelectedIndex = -1;
                    DDIndustry.Items.FindByValue(part.Industry).Selected = true;
                }
                // Rebinding replaces the banner set items with those of the industry now selected.
                // It must run before the saved banner set is selected, or that selection would be
                // lost.
                LoadBannerSet();
                if (!string.IsNullOrEmpty(part.BannerSet))
                {
                    // A saved banner set that no longer exists for this industry leaves the list's
                    // default selection in place.
                    if(DDBannerSet.Items.FindByValue(part.BannerSet) != null)
                    DDBannerSet.Items.FindByValue(part.BannerSet).Selected = true;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while Sync Changes Banner editor part", ConstantsBanner.BannerLoggingEventId, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
        /// <summary>
        /// On Load method.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                //setting title of webpart editor panel
                this.Title = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Banner_Category", "Dorveren.Banner", "Custom Settings");
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error getting help url for Banner WebPart", ConstantsBanner.BannerLoggingEventId, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Method to Render the Editor Controls
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            try
            {
                // Non-admins still see both dropdowns but cannot change them. CreateChildControls
                // applies the same rule through Enabled.
                if (!SPContext.Current.Web.CurrentUser.IsSiteAdmin)
                {
                    DDIndustry.Enabled = false;
                    DDBannerSet.Enabled = false;
                }
                // The wrapper and table are written as literal text around the two rendered
                // dropdowns. The labels are localized, with English text as the fallback.
                writer.Write("<updatepanel id=" + this.ID + "updPanel runat='server' updatemode='conditional'>");
                writer.Write("<table>");
                writer.Write("<tr><td>");
                writer.Write(Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Banner_IndustryLable", "Dorveren.Banner", "Banners"));
                writer.Write("</td></tr>");
                writer.Write("<tr><td>");
                DDIndustry.RenderControl(writer);
                writer.Write("</td></tr>");
                writer.Write("<tr><td>");
                writer.Write(Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Banner_BannerSetLable", "Dorveren.Banner", "Banner Set"));
                writer.Write("</td></tr>");
                writer.Write("<tr><td>");
                DDBannerSet.RenderControl(writer);
                writer.Write("</td></tr>");
                writer.Write("</table>");
                writer.Write("</updatepanel>");
                writer.WriteBreak();
            }
            catch (Exception ex)
            {
                // If rendering fails, an error control is rendered in place of the form and the
                // exception is traced.
                var exceptionControl = Utilities.GetErrorControl(ex, "WebParts_Banner_Error", ConstantsBanner.ResourceName, "Error buildingBanner user control");
                exceptionControl.RenderControl(writer);
                Logger.TraceToDeveloper(ex, "Exception while rendering Banner editor part", ConstantsBanner.BannerLoggingEventId, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        protected override void CreateChildControls()
        {
            // Clearing first means a repeated call does not add the dropdowns twice.
            Controls.Clear();
            BannerWebPart part = (BannerWebPart)this.WebPartToEdit;
            SPSite site = SPContext.Current.Site;
            SPListCollection lists = site.RootWeb.Lists;
            // The list is looked up by name in the root web, so every site in the site collection
            // reads the same configuration.
            SPList list = lists[ConstantsBanner.CustomListName];
            Dictionary<string, string> industryDictionary = new Dictionary<string, string>();
            Dictionary<string, string> bannerSetDictionary = new Dictionary<string, string>();
            string key;
            string value;
            foreach (SPListItem oListItem in list.Items)
            {
                // Convert.ToString turns a missing Industry into an empty string. Each value is
                // used as both key and text, so duplicates collapse; for rows Retail, Retail, Bank
                // the dropdown gets Retail and Bank.
                key = Convert.ToString(oListItem["Industry"]);
                if (!industryDictionary.ContainsKey(key))
                {
                    industryDictionary.Add(key, key);
                }
                if (part.Industry == key)
                {
                    value = Convert.ToString(oListItem["BannerSet"]);
                    if (!bannerSetDictionary.ContainsKey(value))
                    {
                        bannerSetDictionary.Add(value, value);
                    }
                }
            }
            updPanel = new UpdatePanel();
            updPanel.ID = this.ID + "updPanel";
            ddlIndustry = new DropDownList();
            ddlIndustry.Width = Unit.Pixel(250);
            // AutoPostBack posts the page as soon as the industry changes, so
            // DDlIndustry_SelectedIndexChanged can refill the banner set list.
            ddlIndustry.AutoPostBack = true;
            ddlIndustry.SelectedIndexChanged += new EventHandler(DDlIndustry_SelectedIndexChanged);
            // The list binds to the dictionary's KeyValuePair entries. The field names resolve to
            // the Key and Value properties because data binder property lookup ignores case.
            ddlIndustry.DataValueField = "key";
            ddlIndustry.DataTextField = "value";
            ddlIndustry.DataSource = industryDictionary;
            ddlIndustry.DataBind();
            // Only site collection administrators can change the industry.
            ddlIndustry.Enabled = SPContext.Current.Web.CurrentUser.IsSiteAdmin;
            // The banner set list is left unbound here. LoadBannerSet fills it, called from
            // SyncChanges or after an industry change.
            ddlBannerSet = new DropDownList();
            ddlBannerSet.Width = Unit.Pixel(250);
            ddlBannerSet.DataValueField = "key";
            ddlBannerSet.DataTextField = "value";
            ddlBannerSet.Enabled = SPContext.Current.Web.CurrentUser.IsSiteAdmin;
            Controls.Add(ddlIndustry);
            Controls.Add(ddlBannerSet);
        }

        protected void DDlIndustry_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadBannerSet();
        }

        /// <summary>
        /// Queries the configuration list for rows whose Industry equals the selected industry and
        /// binds their distinct BannerSet values. It needs ddlIndustry to have a selected item.
        /// </summary>
        private void LoadBannerSet()
        {
            SPSite site = SPContext.Current.Site;
            SPListCollection lists = site.RootWeb.Lists;
            SPList list = lists[ConstantsBanner.CustomListName];
            Dictionary<string, string> bannerSetDictionary = new Dictionary<string, string>(); ;
            SPQuery query = new SPQuery();
            // SecurityElement.Escape encodes &, <, >, quotes and apostrophes so the industry value
            // cannot alter the CAML XML.
            query.Query = "<Where><Eq><FieldRef Name='Industry'/><Value Type='Text'>" + System.Security.SecurityElement.Escape(DDIndustry.SelectedItem.Value) + "</Value></Eq></Where>";
            SPListItemCollection myItems = list.GetItems(query);

            if (myItems.Count > 0)
            {
                string value;
                foreach (SPListItem oListItem in myItems)
                {
                    value = Convert.ToString(oListItem["BannerSet"]);
                    // For rows A, B, A the list gets A and B, in first-seen order.
                    if (!bannerSetDictionary.ContainsKey(value))
                    {
                        bannerSetDictionary.Add(value, value);
                    }
                }
            }
            // Binding replaces the previous items, so the list only ever shows banner sets for the
            // current industry.
            ddlBannerSet.DataSource = bannerSetDictionary;
            ddlBannerSet.DataBind();
        }
        #endregion
    }
    /// <summary>
    /// Web part that renders the banner through BannerUserControl. It is hidden from the designer
    /// toolbox and shown without chrome.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class BannerWebPart : System.Web.UI.WebControls.WebParts.WebPart
    {
        #region Properties
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_marquee_20x20.png";
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_marquee_20x20.png";
        private const string AscxPath = "~/_CONTROLTEMPLATES/Dorveren.WebParts.Banner/Banner/BannerUserControl.ascx";

        public BannerWebPart()
        {
            this.CssClass = "dorveren-webpart";
            this.ChromeType = PartChromeType.None;
        }

        public override string CatalogIconImageUrl
        {
            get
            {
                // Appends the hash code of the loaded assembly as a query string, so the URL
                // changes whenever that value changes and browsers fetch the icon again. The
                // setter stores the bare path.
                return this.catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode();
            }
            set
            {
                this.catalogIconImageUrl = value;
            }
        }
        public override string TitleIconImageUrl
        {
            get
            {
                return this.titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode();
            }
            set
            {
                this.titleIconImageUrl = value;
            }
        }
        
        /// <summary>
        /// Property used to set Industry.
        /// </summary>
        private string industry = string.Empty;
        /// <summary>
        /// Stored per user. WebBrowsable(false) hides it from the generic property pane, so it is
        /// set only through the editor part's ApplyChanges.
        /// </summary>
        [LocalizedWebDescription("WebParts_Banner_IndustryLable")]
        [LocalizedWebDisplayName("WebParts_Banner_IndustryLable")]
        [LocalizedWebCategoryName("WebParts_Banner_Category")]
        [WebPartStorage(Storage.Personal)]
        [Personalizable(PersonalizationScope.User)]
        [WebBrowsable(false)]
        public string Industry
        {
            get { return industry; }
            set
            {
                industry = value;
            }
        }
        /// <summary>
        /// Property used to set Bannerset.
        /// </summary>
        private string bannerSet = string.Empty;
        /// <summary>
        /// Same storage and visibility as Industry, and likewise set only through ApplyChanges.
        /// </summary>
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.User)]
        [WebPartStorage(Storage.Personal)]
        [LocalizedWebDisplayName("WebParts_Banner_BannerSetLable")]
        [LocalizedWebCategoryName("WebParts_Banner_Category")]
        [LocalizedWebDescription("WebParts_Banner_BannerSetLable")]
        public string BannerSet
        {
            get { return bannerSet; }
            set
            {
                bannerSet = value;
            }
        }
        #endregion
        /// <summary>
        /// Overriding the Create Editor
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            // Stays null if building the collection throws, so no editor is offered.
            EditorPartCollection editorParts = null;

            try
            {
                var editors = new ArrayList();
                var bannerWebPartEditor = new BannerWebPartEditorPart();
                // Deriving the ID from the web part's ID gives each web part instance a distinct
                // editor ID.
                bannerWebPartEditor.ID = this.ID + "_editorPart1";
                editors.Add(bannerWebPartEditor);
                editorParts = new EditorPartCollection(editors);
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while creating Banner editor part", ConstantsBanner.BannerLoggingEventId, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return editorParts;
        }

        protected override void CreateChildControls()
        {
            string infrastructureProperty = ConstantsBanner.Dorveren_Infrastructure_WebPart_Banner_Enabled;
            // When the infrastructure switch is off, a localized warning control is shown instead
            // of the banner.
            if (Utilities.CheckInfrastructureProperty(infrastructureProperty))
            {
                // The settings are copied onto the user control before it joins the tree, so they
                // are in place when its OnPreRender runs.
                var control = (BannerUserControl)this.Page.LoadControl(AscxPath);
                control.Industry = Industry;
                control.BannerSet = BannerSet;
                this.Controls.Add(control);
            }
            else
            {
                this.Controls.Clear();
                var warningMessage = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Banner_Disabled_Warning", "Dorveren.Banner", "Banner Webpart Disabled");
                this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", warningMessage));
            }
        }

        /// <summary>
        /// OnLoad Event
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                //setting help url
                this.HelpUrl = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Banner_Help_Url", "Dorveren.Banner", "Dorveren Help Url");
                // An empty title gets the localized default. Any other title goes through the
                // helper together with the title resource key.
                if (this.Title.Equals(string.Empty))
                {
                    this.Title = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Banner_Title", "Dorveren.Banner", "Banner");
                }
                else
                {
                    this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.Banner,WebParts_Banner_Title");
                }
                this.Description = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Banner_Description", "Dorveren.Banner", "Banner Description");
                // Help opens in a modal dialog, using the localized HelpUrl set above.
                this.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error getting help url forBanner  WebPart", ConstantsBanner.BannerLoggingEventId, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
