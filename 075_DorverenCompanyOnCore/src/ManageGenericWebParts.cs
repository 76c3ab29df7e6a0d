/*
 * Layout page for listing, creating, editing and deleting ApplicationView web parts in the root
 * web's Web Part Gallery. Page_Load first acts on the postback argument, saving through
 * CreateCopiesOfWebPart or deleting through DeleteWebpartItem. It then reads the gallery, so
 * objWebPartGallery and dicCategory, which feed the category drop-down, reflect that change.
 * Saving writes a generated .webpart file named after the title with spaces removed, overwriting
 * any file of that name. The item id, image and category choice arrive in the posted fields
 * hdnWebpartId, hdnImageUrl and radioCategory.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;
using System.Text;
using Microsoft.SharePoint.Utilities;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.IO;
using System.Security;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// ManageGenericWebParts class
    /// </summary>
    public class ManageGenericWebParts : WorkspaceLayoutBase
    {
        #region Data

        /// <summary>
        /// Category drop down list
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlCategory;

        /// <summary>
        /// New category text box
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtCategory;

        /// <summary>
        /// Title text box
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTitle;

        /// <summary>
        /// Description text box
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtDescription;

        /// <summary>
        /// Url text box
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtUrlToShow;

        /// <summary>
        /// Error label
        /// </summary>
        protected System.Web.UI.WebControls.Label lblWebpartError;

        /// <summary>
        /// Assigns the list of Webgallery to the objWebPartGallery variable.
        /// </summary>
        public List<WebPartGallery> objWebPartGallery = new List<WebPartGallery>();

        /// <summary>
        /// Assigns the list of Webgallery categories.
        /// </summary>
        public Dictionary<string, string> dicCategory = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets CancelLabel
        /// </summary>
        protected string CancelLabel = string.Empty;

        /// <summary>
        /// Gets or sets SaveLabel
        /// </summary>
        protected string SaveLabel = string.Empty;

        /// <summary>
        /// Gets or sets DeleteLabel
        /// </summary>
        protected string DeleteLabel = string.Empty;

        /// <summary>
        /// Gets or sets NewLabel
        /// </summary>
        protected string NewLabel = string.Empty;

        #endregion Data

        #region Functions
        #endregion Functions
        /// <summary>
        /// Handles the PreInit event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void Page_PreInit(object sender, EventArgs e)
        {
            base.Page_PreInit(sender, e);
            // Uses the root web's master page for every web. Double slashes in its URL are
            // collapsed, so a path containing "//" becomes one with "/".
            Page.MasterPageFile = SPContext.Current.Web.Site.RootWeb.MasterUrl.Replace("//", "/");
        }

        /// <summary>
        /// Processes the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void Page_Load(object sender, EventArgs e)
        {
            // The error label is reset on every request, so only errors from this request are
            // shown.
            lblWebpartError.Text = string.Empty;
            lblWebpartError.Visible = false;

            CancelLabel = Utilities.GetLocalizedString("$Resources:Shell_Customize_Workspace_UI_Label_Cancel", Constants.CompanyOnResourceFile);
            DeleteLabel = Utilities.GetLocalizedString("$Resources:Shell_Customize_Workspace_UI_Label_Delete", Constants.CompanyOnResourceFile);
            SaveLabel = Utilities.GetLocalizedString("$Resources:Shell_Customize_Workspace_UI_Label_Save", Constants.CompanyOnResourceFile);
            NewLabel = Utilities.GetLocalizedString("$Resources:Shell_Customize_Workspace_UI_Label_New", Constants.CompanyOnResourceFile);
            // The postback argument selects the action. Any other value, including none, just
            // lists the gallery.
            if (Request["__EVENTARGUMENT"] == "savewebPart")
            {
                try
                {
                    // CreateCopiesOfWebPart shows the error and rethrows it, so this catch shows
                    // the same message again instead of letting the page fail.
                    this.CreateCopiesOfWebPart();
                }
                catch (Exception ex)
                {
                    lblWebpartError.Text = ex.Message;
                    lblWebpartError.Visible = true;
                }
            }
            else if (Request["__EVENTARGUMENT"] == "deletewebPart")
            {
                // DeleteWebpartItem handles its own errors.
                this.DeleteWebpartItem();
            }


            // Runs after the save or delete, and before the gallery is read, so the list below
            // already includes that change.
            base.Page_Load(sender, e);

            // The gallery list is looked up by its display title.
            SPList webPartGalleryList = SPContext.Current.Site.RootWeb.Lists["Web Part Gallery"];

            foreach (SPListItem listitem in webPartGalleryList.Items)
            {
                try
                {
                    WebPartGallery wg = new WebPartGallery();
                    wg.Id = listitem.ID;
                    // If Group is missing, the category is null and ContainsKey throws. The empty
                    // catch below then skips that item.
                    wg.Category = listitem.Properties["Group"] as string;
                    // Key and value are the same group name, so the drop-down text and value are
                    // identical and each group appears once.
                    if (!dicCategory.ContainsKey(wg.Category))
                    {
                        dicCategory.Add(wg.Category, wg.Category);
                    }
                    var WebPartAssembly = listitem.Properties["WebPartAssembly"] as string;

                    // Only items whose WebPartAssembly string contains this assembly name are
                    // listed; other web parts only add their group to the categories.
                    if (WebPartAssembly.Contains("Dorveren.CompanyOn.WebParts.ApplicationView"))
                    {
                        bool isDefaultPart = false;
                        using (Stream fileStream = listitem.File.OpenBinaryStream())
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(fileStream);

                            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                            // The .webpart properties sit in the web part v3 namespace, so the
                            // XPath queries need this prefix to match.
                            nsmgr.AddNamespace("def", "http://schemas.microsoft.com/WebPart/v3");

                            XmlNode title = doc.SelectSingleNode("//def:property[@name='Title']", nsmgr);
                            XmlNode description = doc.SelectSingleNode("//def:property[@name='Description']", nsmgr);
                            XmlNode url = doc.SelectSingleNode("//def:property[@name='Url']", nsmgr);
                            XmlNode image = doc.SelectSingleNode("//def:property[@name='TitleIconImageUrl']", nsmgr);
                            XmlNode dfPart = doc.SelectSingleNode("//def:property[@name='IsMaster']", nsmgr);
                            // A part with an IsMaster property, whatever its value, is left out of
                            // the editable list.
                            isDefaultPart = dfPart != null ? true : false; 
                            // Title is read as InnerXml, so escaped characters stay escaped. For
                            // example, a title "A & B" is returned as "A &amp; B".
                            wg.Title = title != null ? title.InnerXml : "";
                            // Description and Url are written inside CDATA sections. Stripping
                            // every CDATA marker from InnerXml returns the plain text, including
                            // text that ToCData had split.
                            wg.Description = description != null ? description.InnerXml.Replace("<![CDATA[", "").Replace("]]>", "") : "";
                            wg.Url = url != null ? url.InnerXml.Replace("<![CDATA[", "").Replace("]]>", "") : "";
                            wg.Icon = image != null ? image.InnerXml : "";
                        }
                        if (!isDefaultPart) {
                            objWebPartGallery.Add(wg);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }   
            // The dictionary's KeyValuePair entries bind through their Key and Value properties.
            ddlCategory.DataSource = dicCategory;
            ddlCategory.DataTextField = "Value";
            ddlCategory.DataValueField = "Key";
            ddlCategory.DataBind();
            // Preselects the "Dorveren" group when it exists; otherwise the first item stays
            // selected.
            if (ddlCategory.Items.FindByText("Dorveren") != null)
            {
                ddlCategory.Items.FindByText("Dorveren").Selected = true;
            }
        }

        /// <summary>
        /// Deletes the gallery item whose id is posted in hdnWebpartId. A missing id converts to 0
        /// and non-numeric text throws; either failure, like a failed lookup, ends in the error
        /// label. On success, the client ResetForm call is registered.
        /// </summary>
        private void DeleteWebpartItem()
        {
            try
            {
                SPList webPartGalleryList = SPContext.Current.Site.RootWeb.Lists["Web Part Gallery"];
                int itemId = Convert.ToInt32(Request.Form["hdnWebpartId"]);
                SPListItem itemToDelet = webPartGalleryList.GetItemById(itemId);
                itemToDelet.Delete();
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "reset", "$(document).ready(function (){ ResetForm(); });", true);
            }
            catch (Exception ex)
            {
                lblWebpartError.Text = ex.Message;
                lblWebpartError.Visible = true;
            }
        }
        /// <summary>
        /// Saves the form as a .webpart file in the root web's gallery. The file name is the title
        /// with spaces removed, so "My App View" is saved as MyAppView.webpart. When editing an
        /// existing item with a changed title, the old item is deleted first, because the new name
        /// would otherwise leave it behind. Validation checks title, description and URL in that
        /// order and reports only the first missing field. Errors are shown and then rethrown to
        /// Page_Load.
        /// </summary>
        private void CreateCopiesOfWebPart()
        {
            try

            {
                string listItemId = Request.Form["hdnWebpartId"];
                // Splitting on spaces and joining with no separator removes every space. A title
                // of only spaces therefore counts as empty.
                string[] fileNameValue = txtTitle.Text.Split(' ');

                if (!string.IsNullOrEmpty(listItemId))
                {
                    SPList webPartGalleryList = SPContext.Current.Site.RootWeb.Lists["Web Part Gallery"];
                    int itemId = Convert.ToInt32(Request.Form["hdnWebpartId"]);
                    SPListItem itemToDelet = webPartGalleryList.GetItemById(itemId);
                    // The old item is deleted only when all three required fields are present, so
                    // a failed validation never removes the existing part.
                    if (itemToDelet.Title != txtTitle.Text && !string.IsNullOrEmpty(string.Join("", fileNameValue)) && !string.IsNullOrEmpty(txtDescription.Text) && !string.IsNullOrEmpty(txtUrlToShow.Text)) // in case if the file name is changed, delete the existing webpart
                    {
                        DeleteWebpartItem();
                    }
                }

                StringBuilder sb = new StringBuilder();
                // Without a posted image, the generic icon path is used.
                string imageUrl = Request.Form["hdnImageUrl"] != null ? Request.Form["hdnImageUrl"].ToString() : "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_generic_20x20.png";
                // A radio value of "0", or no value, takes the category from the drop-down; any
                // other value takes the typed new category.
                string radioValue = Request.Form["radioCategory"] != null ? Request.Form["radioCategory"].ToString() : "0";
                string categoryValue = radioValue.Equals("0") ? ddlCategory.SelectedValue : txtCategory.Text;
                string webUrl = SPContext.Current.Site.RootWeb.Url.ToString();
                // If the image URL contains the root web URL, its first webUrl.Length characters
                // are dropped. For example, with a 20-character web URL at the start, only the
                // site-relative rest is kept.
                if (imageUrl.Contains(webUrl))
                {
                    imageUrl = imageUrl.Substring(webUrl.Length, imageUrl.Length - webUrl.Length);
                }
                sb.Append("");
                sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                sb.Append("<webParts>");
                sb.Append("<webPart xmlns=\"http://schemas.microsoft.com/WebPart/v3\">");
                sb.Append("<metaData>");
                // Every saved part points to this fixed type and assembly, which is what
                // Page_Load's WebPartAssembly filter looks for when listing.
                sb.Append("<type name=\"Dorveren.CompanyOn.WebParts.ApplicationViewerWebPart, Dorveren.CompanyOn.WebParts.ApplicationView, Version=1.0.0.0, Culture=neutral, PublicKeyToken=967574a0f2a505c2\" />");
                sb.Append("<importErrorMessage>Cannot import this Web Part.</importErrorMessage>");
                sb.Append("</metaData>");
                sb.Append("<data>");
                sb.Append("<properties>");
                // SecurityElement.Escape replaces XML special characters, so typed text cannot
                // break the element.
                sb.Append("<property name=\"Title\" type=\"string\">" + SecurityElement.Escape(txtTitle.Text) + "</property>");
                // Description and Url go inside CDATA; ToCData splits any "]]>" so the section
                // still parses.
                sb.Append("<property name=\"Description\" type=\"string\"><![CDATA[" + ToCData(txtDescription.Text) + "]]></property>");
                sb.Append("<property name=\"HelpURL\" type=\"string\">_layouts/Dorveren.CompanyOn/help/en-US/default.html?helpcontent=pages/context_viewer_webpart_help.html</property>");
                sb.Append("<property name=\"Url\" type=\"string\"><![CDATA[" + ToCData(txtUrlToShow.Text) + "]]></property>");
                sb.Append("<property name=\"CatalogIconImageUrl\" type=\"string\">" + SecurityElement.Escape(imageUrl) + "</property>");
                sb.Append("<property name=\"TitleIconImageUrl\" type=\"string\">" + SecurityElement.Escape(imageUrl) + "</property>");
                sb.Append("</properties>");
                sb.Append("</data>");
                sb.Append("</webPart>");
                sb.Append("</webParts>");

                SPSite site = SPContext.Current.Site;

                // Allows the following writes to the root web and site to go through without
                // SharePoint's usual update security validation on this request.
                SPContext.Current.Site.RootWeb.AllowUnsafeUpdates = true;
                site.AllowUnsafeUpdates = true;

                // Add a web part to the web part gallery
                string path = string.Format("{0}/_catalogs/wp/{1}.webpart", webUrl, string.Join("", fileNameValue));
                if (string.IsNullOrEmpty(string.Join("", fileNameValue)))
                {
                    lblWebpartError.Text = Utilities.GetLocalizedString("$Resources:WebParts_Generic_errorMessage", Constants.CompanyOnResourceFile) + ": " + Utilities.GetLocalizedString("$Resources:Shell_Customize_Workspace_UI_Upload_Title", Constants.CompanyOnResourceFile);
                    lblWebpartError.Visible = true;
                }
                else if (string.IsNullOrEmpty(txtDescription.Text))
                {
                    lblWebpartError.Text = Utilities.GetLocalizedString("$Resources:WebParts_Generic_errorMessage", Constants.CompanyOnResourceFile) + ": " + Utilities.GetLocalizedString("$Resources:Shell_DorverenBusinessContextAttribute_Description", Constants.CompanyOnResourceFile);
                    lblWebpartError.Visible = true;
                }
                else if (string.IsNullOrEmpty(txtUrlToShow.Text))
                {
                    lblWebpartError.Text = Utilities.GetLocalizedString("$Resources:WebParts_Generic_errorMessage", Constants.CompanyOnResourceFile) + ": " + Utilities.GetLocalizedString("$Resources:WebParts_ApplicationViewer_Url", Constants.CompanyOnResourceFile);
                    lblWebpartError.Visible = true;
                }
                else
                {
                    // The last argument overwrites any existing file with the same name. Two
                    // titles that differ only in spaces therefore map to the same file.
                    SPFile newFile = SPContext.Current.Site.RootWeb.Files.Add(path, new UTF8Encoding().GetBytes(sb.ToString()), true);

                    // Group sets the gallery category that Page_Load later reads back.
                    newFile.Properties["Group"] = categoryValue;
                    newFile.Properties["Name"] = txtTitle.Text;
                    newFile.Properties["vti_title"] = txtTitle.Text;

                    // Commit changes
                    newFile.Update();
                    // The root web update comes after the file update, in the same order as the
                    // property changes.
                    SPContext.Current.Site.RootWeb.Update();

                    // Clears the client form only after a successful save; validation failures
                    // keep the entered values.
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "reset", "$(document).ready(function (){ ResetForm(); });", true);
                }

            }

            catch (Exception ex)
            {
                lblWebpartError.Text = ex.Message;
                lblWebpartError.Visible = true;
                // The exception goes back to Page_Load, which shows its message again.
                throw ex;
            }
        }

        /// <summary>
        /// Makes text safe inside a CDATA section by ending the section inside any "]]&gt;" and
        /// reopening it. For example, "a]]&gt;b" becomes "a]]]]&gt;&lt;![CDATA[&gt;b", which reads
        /// back as "a]]&gt;b". Null becomes an empty string.
        /// </summary>
        private static string ToCData(string value)
        {
            return (value ?? string.Empty).Replace("]]>", "]]]]><![CDATA[>");
        }
    }
}
