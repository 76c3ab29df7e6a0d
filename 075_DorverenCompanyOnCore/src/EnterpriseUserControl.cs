/*
 * Writes two script includes and then has each registered enterprise component render itself,
 * ordered by DisplayOrder, with no wrapper tag. Components are resolved through the SharePoint
 * service locator for the current site. If enumerating them all fails, a fixed set of named
 * components is resolved one at a time instead. Any other failure is logged, and rendering stops
 * silently.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.SharePoint.Common.ServiceLocation;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

#endregion

namespace Dorveren.CompanyOn.Core
{
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:EnterpriseUserControl runat=server></{0}:EnterpriseUserControl>")]
    public class EnterpriseUserControl : WebControl
    {
        /// \cond
        #region WebControl methods.

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // Suppress render begin tag.
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // Suppress render end tag.
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            try
            {
                // Reset drops the cached locator so current registrations are read again;
                // GetEnterpriseComponent does the same for each lookup.
                SharePointServiceLocator.Reset();
                var serviceLocator = SharePointServiceLocator.GetCurrent(SPContext.Current.Site);
                var components = serviceLocator.GetAllInstances<IEnterpriseComponent>();

                // Prepare a random key to be appended to the js file and force reload.
                var key = this.GetType().Assembly.GetHashCode() + DateTime.Now.Ticks.ToString();
               
                var infSocialResource = "<script type=\"text/javascript\" src=\"/_layouts/DraleDexEnterprise/js/dorveren-social.js?resourceVersion=" + key + "\" ></script>";
                output.Write(infSocialResource);

                var jqOverlayResource = "<script type=\"text/javascript\" src=\"/_layouts/DraleDexEnterprise/js/jquery.overlay.js?resourceVersion=" + key + "\" ></script>";
                output.Write(jqOverlayResource);

                var componentsList = new List<IEnterpriseComponent>();
                try
                {
                    // The instances are resolved while being enumerated, so a failure can surface
                    // here rather than on the GetAllInstances call.
                    foreach (var component in components)
                    {
                        componentsList.Add(component);
                    }
                }
                catch (Exception ex)
                {
                    // SettingsTaskPages throws an exception here; fall back to resolving each component individually.
                    Logger.TraceToDeveloper(ex, @"Exception while rendering the enterprise control.", 0, TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
                    componentsList = GetEnterpriseComponentList(components);
                }

                // OrderBy is stable, so in the fallback path the fixed name order only decides
                // ties in DisplayOrder.
                componentsList.OrderBy(x => x.DisplayOrder).ToList().ForEach(i => i.RenderComponent(output, this.Page));
            }
            catch (Exception ex)
            {
                // Script tags already written stay in the output; no components are rendered after
                // a failure.
                Logger.TraceToDeveloper(ex, @"Exception while rendering the enterprise controls.", 0, TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Gets the List of Enterprise Components in specific order.
        /// </summary>
        /// <param name="components"></param>
        /// <returns></returns>
        private List<IEnterpriseComponent> GetEnterpriseComponentList(IEnumerable<IEnterpriseComponent> components)
        {
            var componentList = new List<IEnterpriseComponent>();
            // Each name is resolved as a keyed registration; names that fail to resolve are left
            // out.
            string[] scriptOrder = { "webpartmanager", "message", "share" };

            foreach (var entComponent in scriptOrder)
            {
                var component = this.GetEnterpriseComponent(entComponent);
                if (component != null)
                {
                    componentList.Add(component);
                }
            }

            return componentList;
        }

        /// <summary>
        /// Gets the enterprise component instance.
        /// </summary>
        /// <param name="entComponent">Enterprise component to get.</param>
        /// <returns>Enterprise component instance.</returns>
        private IEnterpriseComponent GetEnterpriseComponent(string entComponent)
        {
            SharePointServiceLocator.Reset();
            IServiceLocator serviceLocator = SharePointServiceLocator.GetCurrent(SPContext.Current.Site);
            IEnterpriseComponent component = null;
            try
            {
                // On failure the exception is logged and null is returned, which the caller skips.
                component = serviceLocator.GetInstance<IEnterpriseComponent>(entComponent);
            }
            catch (Exception e)
            {
                Logger.TraceToDeveloper(e, "Exception occurred while getting the '" + entComponent + "' enterprise component object.", 0, Microsoft.SharePoint.Administration.TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return component;
        }
        #endregion

        /// \endcond
    }
}
