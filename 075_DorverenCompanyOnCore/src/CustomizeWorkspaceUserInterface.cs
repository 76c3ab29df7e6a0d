/*
 * Builds the data for a workspace customization page and hands it to a browser script. On load,
 * OnLoad registers the script file and gathers localized labels, the home logo image, a logo link
 * from GetLogoLink and one entry per top navigation node from GetApplicaitonItems. It then
 * serializes all of this to JSON and registers a startup call that passes the JSON to the client
 * component. An exception in OnLoad's own steps is logged, and no startup call is registered,
 * though the script include may already be. Cancel redirects to the current web's root.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using System.Web.Script.Serialization;
using System.Reflection;



namespace Dorveren.CompanyOn.Core
{
    #region CustomizeWorkspaceUserInterface

    /// <summary>
    /// Page control with no fields of its own; all of its output is produced during the Load phase.
    /// </summary>
    public class CustomizeWorkspaceUserInterface : WorkspaceLayoutBase
    {


        #region Data
        #endregion Data


        #region Functions
        #endregion Functions


        #region Event Handlers

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Calling the base first lets WorkspaceLayoutBase and any Load subscribers run before
            // the scripts are registered.
            base.OnLoad(e);
            try
            {
                // ASP.NET ignores a second include with the same key, so this script is referenced
                // once per page; the query string value comes from the assembly object's hash
                // code.
                this.Page.ClientScript.RegisterClientScriptInclude("dorveren-shell-customize-workspace-ui", "/_layouts/Dorveren.CompanyOn/js/dorveren.shell.customize.workspace.ui.js?resourceVersion=" + GetType().Assembly.GetHashCode().ToString());
                // Root of the JSON payload: its keys resourceinfo, logoimages, companyLogoLink and
                // applications become the top-level properties the client script receives.
                IDictionary<string, object> CightMenu = new Dictionary<string, object>();
                IDictionary<string, object> resourceInfo = new Dictionary<string, object>();

                // Each key repeats its resource name so the client looks labels up by that name,
                // and the third argument gives the default text. Dictionary.Add throws on a
                // repeated key, which would land in the catch below and suppress the startup
                // script.
                resourceInfo.Add("Shell_Customize_Workspace_UI_Header", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Header", Constants.CompanyOnResourceFile, "Dorveren Workspace User Interface Customization"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Company_Logo", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Company_Logo", Constants.CompanyOnResourceFile, "Company Logo"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Company_Logo_Image", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Company_Logo_Image", Constants.CompanyOnResourceFile, "Company Logo Image"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_LogoLink_Url", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_LogoLink_Url", Constants.CompanyOnResourceFile, "Company Logo Link"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Logo", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Logo", Constants.CompanyOnResourceFile, "Logo Link"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Available_Apps", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Available_Apps", Constants.CompanyOnResourceFile, "Available Applications"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Selected_App", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Selected_App", Constants.CompanyOnResourceFile, "Selected Application"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Icon", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Icon", Constants.CompanyOnResourceFile, "Icon"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Save", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Save", Constants.CompanyOnResourceFile, "Save"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Cancel", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Cancel", Constants.CompanyOnResourceFile, "Cancel"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Delete", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Delete", Constants.CompanyOnResourceFile, "Delete"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Apply", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Apply", Constants.CompanyOnResourceFile, "Apply"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Label_Label", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Label", Constants.CompanyOnResourceFile, "Label"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Upload_Title", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Upload_Title", Constants.CompanyOnResourceFile, "Title"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Upload_File", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Upload_File", Constants.CompanyOnResourceFile, "File")); 
                resourceInfo.Add("Shell_Customize_Workspace_UI_SelectedApp_Description", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_SelectedApp_Description", Constants.CompanyOnResourceFile, "Delete or make changes to an application icon"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_AvailableApp_Description", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_AvailableApp_Description", Constants.CompanyOnResourceFile, "Change the order of application icons in the Top Navigation"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_ToolTip_Apply", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_ToolTip_Apply", Constants.CompanyOnResourceFile, "Apply changes made to the icon and label for the selected application."));
                resourceInfo.Add("Shell_Customize_Workspace_UI_ToolTip_Delete", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_ToolTip_Delete", Constants.CompanyOnResourceFile, "Delete the icon and label for the selected application."));
                resourceInfo.Add("Shell_Customize_Workspace_UI_ToolTip_Save", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_ToolTip_Save", Constants.CompanyOnResourceFile, "Save changes made to the order of the icons."));
                resourceInfo.Add("Shell_Customize_Workspace_UI_Delete_Confirm", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Delete_Confirm", Constants.CompanyOnResourceFile, "You are about to delete the selected application icon from the Dorveren Workspace top navigation. Do you want to contine?"));
                resourceInfo.Add("Shell_ModalDialog_OK", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_ModalDialog_OK", Constants.CompanyOnResourceFile, "Ok"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_ToolTip_LogoImg", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_ToolTip_LogoImg", Constants.CompanyOnResourceFile, "Click here to select the Logo image."));
                resourceInfo.Add("Shell_Customize_Workspace_UI_ToolTip_IconImg", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_ToolTip_IconImg", Constants.CompanyOnResourceFile, "Click here to select the icon image."));
                resourceInfo.Add("Shell_Customize_Workspace_UI_ToolTip_Logo_Upload", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_ToolTip_Logo_Upload", Constants.CompanyOnResourceFile, "Click here to upload Logo image"));
                resourceInfo.Add("Shell_Customize_Workspace_UI_ToolTip_Icon_Upload", Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_ToolTip_Icon_Upload", Constants.CompanyOnResourceFile, "Click here to upload Icon image."));
                resourceInfo.Add("WebParts_Generic_errorMessage", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_errorMessage", Constants.CompanyOnResourceFile, "Required field."));
                
               
                // Labels are nested under one key, so the client reads them as
                // resourceinfo.<name>.
                CightMenu.Add("resourceinfo", resourceInfo);

                // The home logo is wrapped in a second dictionary, so it serializes as
                // logoimages.home.
                ImageInformation home = new ImageInformation("Home", Utilities.GetLogoImageLink());
                IDictionary<string, object> navigationContent = new Dictionary<string, object>();
                navigationContent.Add("home", home);

                CightMenu.Add("logoimages", navigationContent);
                CightMenu.Add("companyLogoLink", GetLogoLink());
               // If GetApplicaitonItems failed as a whole, this is an empty object with no info
               // property rather than an exception here.
               CightMenu.Add("applications", GetApplicaitonItems());

                JavaScriptSerializer ss = new JavaScriptSerializer();
                // JavaScriptSerializer writes public properties of ImageInformation and
                // Applicaiton and throws InvalidOperationException when the result exceeds its
                // MaxJsonLength, which defaults to 2097152 characters.
                string json = ss.Serialize(CightMenu);

                StringBuilder sb = new StringBuilder();
                // The finished text has the form
                // dorveren.companyon.registerWebPart({"resourceinfo":{...},"logoimages":{...},...},
                // dorveren.companyon.shell.customizeworkspaceui.CustomizeWorkspaceUI); with the
                // JSON as the first argument.
                sb.Append("dorveren.companyon.registerWebPart(");
                sb.Append(json);
                sb.Append(", dorveren.companyon.shell.customizeworkspaceui.CustomizeWorkspaceUI);");
                // Passing true makes ScriptManager add the script tags itself. The script is
                // emitted after the page's controls, so it can rely on the include registered
                // above.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "DorverenShellCustomizeWorkspaceUi", sb.ToString(), true);
            }
            catch (Exception ex)
            {
                // Logged with event id 7 at Error severity; the page still renders, just without
                // the client component's startup call.
                Logger.LogToOperations(ex, "Error Loading dorveren.shell.customize.workspace.ui.js file", 7, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Sends the browser to the current web's server-relative root URL.
        /// </summary>
        private void Cancel()
        {
            // get current site
            SPWeb curweb = SPContext.Current.Web;

            // redirect to current site's root
            string sURL = curweb.ServerRelativeUrl;
            // Response.Redirect(string) ends the response by throwing ThreadAbortException, so
            // code after this call does not run.
            Page.Response.Redirect(sURL);
        }
        #region FillToolbar
        /// <summary>
        /// Gets application items
        /// </summary>
        /// <returns>IDictionary object</returns>
        private IDictionary<string, object> GetApplicaitonItems()
        {
            // Filled only by the delegate below; if it throws before adding info, callers get this
            // empty dictionary.
            IDictionary<string, object> applications = new Dictionary<string, object>();
            try
            {
                // The delegate runs under the application pool identity, and any exception it
                // throws propagates to the outer catch.
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    SPSite site = SPContext.Current.Site;
                    SPWeb web = site.RootWeb;
                    SPNavigationNodeCollection menu = null;
                    menu = web.Navigation.TopNavigationBar;
                    {
                        // Only nodes directly in the top navigation collection are visited; child
                        // nodes are not descended into.
                        System.Collections.IEnumerator enm = menu.GetEnumerator();
                        SPNavigationNode sPNavigationNode = null;
                        string title = string.Empty;
                        // With this off, an access-denied error inside the loop raises an
                        // exception instead of redirecting to the access-denied page, so the
                        // per-node catch can skip that node.
                        SPContext.Current.Site.CatchAccessDeniedException = false;
                        IList<Applicaiton> items = new List<Applicaiton>();

                        while (enm.MoveNext())
                        {
                            sPNavigationNode = (SPNavigationNode)enm.Current;
                            title = sPNavigationNode.Title;

                            try
                            {
                                // MakeFullUrl prefixes a server-relative node URL such as /apps/hr
                                // with the site collection's scheme and host. OpenWeb() with no
                                // argument then opens the web that URL points at. A URL outside
                                // the farm makes the SPSite constructor throw, which the catch
                                // below absorbs.
                                using (SPSite sites = new SPSite(site.MakeFullUrl(sPNavigationNode.Url.ToString())))
                                {
                                    // added to get custom icon
                                    using (SPWeb siteitem = sites.OpenWeb())
                                    {
                                        // The target web's own logo serves as the application's
                                        // icon.
                                        String logoIcon = siteitem.SiteLogoUrl;
                                        Applicaiton applicaitonItem = new Applicaiton();
                                        applicaitonItem.Title = title;
                                        applicaitonItem.IconUrl = logoIcon;
                                        // WebGuid identifies the target web, while Id is the
                                        // navigation node's own id. The two differ, and each
                                        // points the client at a different object.
                                        applicaitonItem.WebGuid = siteitem.ID.ToString();
                                        applicaitonItem.Id = sPNavigationNode.Id;
                                        applicaitonItem.Url = sPNavigationNode.Url;
                                        items.Add(applicaitonItem);
                                    };
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing node is traced at High severity and left out; the loop
                                // continues with the next node, so the result can hold fewer
                                // entries than the navigation bar.
                                Logger.TraceToDeveloper(ex, "Exception while opening the Web and getting the navigation node.", 0, TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                        }
                        // Converted to an array so it serializes as a JSON array under
                        // applications.info, in navigation order.
                        applications.Add("info", items.ToArray());
                    };

                });
            }
            catch (Exception ex)
            {
                // Reached only if something outside the per-node try fails, such as reading the
                // root web's navigation.
                Logger.LogToOperations(ex, "Error getting GetTopNavigationItems", 7, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return applications;

        }

        #endregion FillToolbar

        #region FillLogoLink

        /// <summary>
        /// Gets logo link
        /// </summary>
        /// <returns>string type</returns>
        private string GetLogoLink()
        {

          
            // A null or empty value from the property lookup falls back to the default link
            // constant, so callers never receive null or an empty string.
            string linkCompanyOnicon = Utilities.GetPropertyRecursive(Constants.CompanyOnIconLink);
            if (string.IsNullOrEmpty(linkCompanyOnicon))
            {
                linkCompanyOnicon = Constants.DefaultCompanyOnIconLink;
            }
            return linkCompanyOnicon;
        }

        #endregion FillLogoLink

       
        #endregion Event Handlers
    }
    

    #endregion CustomizeWorkspaceUserInterface
}
