/*
 * A web control that writes a single X-UA-Compatible meta tag choosing IE=8 or IE=9 document mode.
 * The mode comes first from the current user's "IECompatibilityMode" profile value, then from a
 * recursively looked-up site flag. It stays IE=8 when neither gives IE=9 or when a lookup throws.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using System.ComponentModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.ServiceModel.Description;
using System.ServiceModel.Configuration;

namespace Dorveren.CompanyOn.Core
{
    [ToolboxData("<{0}:CompanyOnMetaTagInclude runat=server></{0}:CompanyOnMetaTagInclude>")]
    [DefaultProperty("Text")]
    public class CompanyOnMetaTagInclude : WebControl
    {
        /// <summary>
        /// Calling RenderContents directly skips WebControl's begin and end tags (a span by
        /// default), so only the bare meta element is written.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            RenderContents(writer);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {

            // This default is what gets written when the elevated block throws before it reaches
            // any assignment.
            string metaTag = "<meta http-equiv='X-UA-Compatible' content='IE=8'/>";
            try
            {
                SPSecurity.RunWithElevatedPrivileges(delegate ()
                {
                    //check if there is user specific setting that is already set and return tat value for rendering
                    //if theere is no user level setting then check if IE9 is enabled for compatibility mode 
                    string userProfileProperty = Utilities.GetUserProfileProperty(SPContext.Current.Site.RootWeb, SPContext.Current.Web.CurrentUser.ID, "IECompatibilityMode");
                    // The comparison ignores case through ToLower, so "IE9" also matches. A null
                    // profile value would throw NullReferenceException here; the catch below logs
                    // it and the IE=8 default stays.
                    if (userProfileProperty.ToLower().Equals("ie9"))
                    {
                        metaTag = "<meta http-equiv='X-UA-Compatible' content='IE=9'/>";
                    }
                    else if (userProfileProperty.ToLower().Equals("ie8"))
                    {
                        metaTag = "<meta http-equiv='X-UA-Compatible' content='IE=8'/>";
                    }
                    else
                    {
                        // This is reached only when the user value is neither "ie9" nor "ie8", for
                        // example empty. The flag must compare equal to "true" through
                        // Utilities.StringCompare to switch the tag to IE=9.
                        string IEnineCompatibilityAbstractedProperty = Utilities.GetPropertyRecursive(Constants.Dorveren_Core_IE9CompatibilityMode_Enabled);
                        if (Utilities.StringCompare(IEnineCompatibilityAbstractedProperty, "true"))
                        {
                            metaTag = "<meta http-equiv='X-UA-Compatible' content='IE=9'/>";
                        }

                    }

                });
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while adding CompanyOn Meta Tag Include.", 0, TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            output.Write(metaTag.ToString());
        }
    }

}
