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
    /// Same pattern as the share component, with its own dialog size, view id and script variable.
    /// </summary>
    class CollaborationMessageComponent: BaseComponent
    {
        /// <summary>
        /// Renders the specified page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="writer">The writer.</param>
        public override void RenderComponent(HtmlTextWriter writer, Page page)
        {
            // The page argument is not used.
            RenderComponent(writer);
        }

        /// <summary>
        /// Gets the order.
        /// </summary>
        /// <value>The order.</value>
        public override int DisplayOrder
        {
            get { return 2; }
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
                IList<ApplicationInfo> collaborationApplications = ApplicationDrillbackUtil.GetApplicationsByLogicalIdPrefix("lid://draledex");
                // Unlike the share component, an empty result leaves no trace entry.
                if (collaborationApplications != null && collaborationApplications.Count > 0)
                {
                    // Only the social stylesheet is written here; the overlay stylesheet comes
                    // only from the share component.
                    writer.Write("<link rel=\"stylesheet\" href=\"/_layouts/DraleDexEnterprise/css/dorveren-social.css\" type=\"text/css\" />");
                    writer.Write("<span class=\"dorveren-social-message-component\"></span>");
                    ApplicationInfo app = collaborationApplications[0];
                    DrillbackRequest drillbackRequest = new DrillbackRequest();
                    // The trace text names ShareView, although this component requests the message
                    // view.
                    Logger.TraceToDeveloper("Creating Social Enterprise Component ShareView for Lid" + app.LogicalId,
                        0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, SocialEnterprise.Constants.SocialEnterpriseDiagnosticCategoryName);
                    drillbackRequest.LogicalId = app.LogicalId;
                    drillbackRequest.ViewId = "ShareMessageView";
                    string drillBackURL = ApplicationDrillbackUtil.GetApplicationDrillbackURL(drillbackRequest);
                    writer.Write("<script type=\"text/javascript\">");
                    Dictionary<string, object> dialogInfo = new Dictionary<string, object>();
                    dialogInfo.Add("url", drillBackURL);
                    dialogInfo.Add("title", Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", Constants.CompanyOnResourceFile));
                    dialogInfo.Add("modal", "false");
                    dialogInfo.Add("theme", "inforblue");
                    dialogInfo.Add("draggable", "true");
                    // Wider and taller than the share dialog, which uses 600 by 330 as 600 by 300.
                    dialogInfo.Add("width", "710");
                    dialogInfo.Add("height", "330");
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    string json = serializer.Serialize(dialogInfo);
                    // The message dialog uses its own variable, so both components can coexist on
                    // one page without overwriting each other.
                    writer.Write("draledex.ShareMessageDialogInfo = " + json);
                    writer.Write("</script>");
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
            get { return "/_layouts/Images/DraleDexEnterprise/icon-messages-workspace.png"; }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public override string Title
        {
            get { return Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", Constants.CompanyOnResourceFile); }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public override string Id
        {
            get { return "collaborationMessageComponent"; }
        }
    }
}
