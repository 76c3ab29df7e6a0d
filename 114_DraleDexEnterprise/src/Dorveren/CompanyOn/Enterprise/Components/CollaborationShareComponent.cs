using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;
using Dorveren.CompanyOn.Core.Impl.Common;
using SocialEnterprise = DraleDexEnterprise;

namespace Dorveren.CompanyOn.Enterprise.Components
{
    /// <summary>
    /// Emits the share icon plus a script object describing the dialog, but only when a
    /// collaboration application is deployed.
    /// </summary>
    class CollaborationShareComponent : BaseComponent
    {
        /// <summary>
        /// Renders the specified page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="writer">The writer.</param>
        public override void RenderComponent(HtmlTextWriter writer, Page page)
        {
            // The page is ignored; output depends only on the deployment lookup.
            RenderComponent(writer);
        }

        /// <summary>
        /// Render method added to provide legacy support.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public override void RenderComponent(HtmlTextWriter writer)
        {
            // This information will be displayed only in case of Social Enterprise applications and not any other application.
            // Hence there would not be much performance impact of this code.
            try
            {
                // The lookup runs on every render; an empty or null result renders nothing and
                // only writes a trace.
                IList<ApplicationInfo> collaborationApplications = ApplicationDrillbackUtil.GetApplicationsByLogicalIdPrefix("lid://draledex");

                if (collaborationApplications != null && collaborationApplications.Count > 0)
                {
                    // Stylesheets are written inline each time the component renders, so two
                    // components on a page emit the shared stylesheet twice.
                    writer.Write("<link rel=\"stylesheet\" href=\"/_layouts/DraleDexEnterprise/css/dorveren-social.css\" type=\"text/css\" />");
                    writer.Write("<link rel=\"stylesheet\" href=\"/_layouts/DraleDexEnterprise/css/jquery.overlay.css\" type=\"text/css\" />");
                    writer.Write("<span class=\"dorveren-social-share-component\" title='" + Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Constants.CompanyOnResourceFile) + "' ></span>");
                    // With several matching deployments only the first one returned is used for
                    // the drillback.
                    ApplicationInfo app = collaborationApplications[0];
                    DrillbackRequest drillbackRequest = new DrillbackRequest();
                    Logger.TraceToDeveloper("Creating Social Enterprise Component ShareView for Lid" + app.LogicalId,
                      0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, SocialEnterprise.Constants.SocialEnterpriseDiagnosticCategoryName);
                    drillbackRequest.LogicalId = app.LogicalId;
                    // The view id selects which application view the dialog opens; the message
                    // component uses a different one.
                    drillbackRequest.ViewId = "ShareView";
                    string drillBackURL = ApplicationDrillbackUtil.GetApplicationDrillbackURL(drillbackRequest);    
                    writer.Write("<script type=\"text/javascript\">");
                    Dictionary<string, object> dialogInfo = new Dictionary<string, object>();
                    dialogInfo.Add("url", drillBackURL);
                    dialogInfo.Add("title", Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Constants.CompanyOnResourceFile));
                    // Values are strings, so the JSON carries "false", "600" and so on as quoted
                    // text, not booleans or numbers; the client script has to accept that form.
                    dialogInfo.Add("modal", "false");
                    dialogInfo.Add("theme", "inforblue");
                    dialogInfo.Add("draggable", "true");
                    dialogInfo.Add("width", "600");
                    dialogInfo.Add("height", "300");
                
                       
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    
                    // JavaScriptSerializer escapes the URL and title as JSON string values, e.g.
                    // {"url":"...","title":"...","modal":"false",...}.
                    string json = serializer.Serialize(dialogInfo);                   
                    // Assigns into the draledex namespace, which must already exist on the
                    // page when this script runs or the assignment throws.
                    writer.Write("draledex.ShareDialogInfo = " + json);
                    writer.Write("</script>");
                }
                else
                {
                    Logger.TraceToDeveloper("No deployment record found for logical id prefix lid://draledex",
                        0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, SocialEnterprise.Constants.SocialEnterpriseDiagnosticCategoryName);
                }
            }
            catch (CompanyOnException ex)
            {
                Logger.LogToOperations(ex);
            }
        }

        /// <summary>
        /// Gets the icon URL.
        /// </summary>
        /// <value>The icon URL.</value>
        public override string IconUrl
        {
            get { return "/_layouts/Images/DraleDexEnterprise/icon-share-workspace.png"; }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public override string Title
        {
            get { return Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Constants.CompanyOnResourceFile); }
        }

        /// <summary>
        /// Gets the order.
        /// </summary>
        /// <value>The order.</value>
        public override int DisplayOrder
        {
            // Share sorts before the message component, which returns 2.
            get { return 1; }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public override string Id
        {
            // The id must stay unique among header components on a page.
            get { return "shareWorkspaceControl"; }
        }
    }
}
