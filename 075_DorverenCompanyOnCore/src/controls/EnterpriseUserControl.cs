using System;
using System.Web.UI;
using System.ComponentModel;
using Microsoft.SharePoint;
using Microsoft.Practices.ServiceLocation;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.Administration;
using System.Web;
using Microsoft.Practices.SharePoint.Common.ServiceLocation;

namespace Dorveren.CompanyOn.Core.controls
{
    /// <summary>
    /// Renders every IEnterpriseComponent registered with the SharePoint service locator, with no
    /// wrapping element of its own, so a failure never stops the page from loading.
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:EnterpriseUserControl runat=server></{0}:EnterpriseUserControl>")]
    public class EnterpriseUserControl : WebControl
    {
        /// <summary>
        /// Left empty so no outer tag is written and only the components' markup reaches the page.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            // Catches failures in the locator lookup or enumeration, which the inner handler does
            // not cover.
            try
            {
                var serviceLocator = SharePointServiceLocator.GetCurrent();
                var ecs = serviceLocator.GetAllInstances<IEnterpriseComponent>();
                foreach (var ec in ecs)
                {
                    // Each component is wrapped on its own so one that throws is logged and the
                    // rest still render.
                    try
                    {
                        ec.RenderComponent(output);
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceToDeveloper(ex, "Exception while rendering the enterprise control.", 0
                                 , TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while rendering the enterprise controls.", 0
                    , TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
