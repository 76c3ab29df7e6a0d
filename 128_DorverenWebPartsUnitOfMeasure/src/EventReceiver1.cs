using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.SharePoint.Security;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core.Impl.Common;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.WebParts.UnitOfMeasure
{
    /// <summary>
    /// Fixed identifiers for this component: its event id, the resource bundle name and the logging
    /// area and category that its trace and event entries are filed under.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Event id of Unit Of Measure.
        /// </summary>
        public static int UnitOfMeasureEventId
        {
            // Passed as the event id on every trace and operations log entry written by this
            // component, so its entries can be told apart from those of other components in the
            // same logging category.
            get { return 2002; }
        }

        /// <summary>
        /// Resource name to use to get localized strings from resource bundles.
        /// </summary>
        public static string ResourceName
        {
            get { return "Dorveren.UnitOfMeasure"; }
        }

        /// <summary>
        /// Unit Of Measure Resource File
        /// </summary>
        public static string CompanyOnResourceFile
        {
            // Holds the same bundle name as ResourceName; the editor part reads its labels and
            // option lists through this one, so changing either name on its own splits the lookups
            // across two bundles.
            get { return "Dorveren.UnitOfMeasure"; }
        }

        /// <summary>
        /// Gets the name of the Logging for Dorveren CompanyOn product.
        /// Any events that have been raised by the product should be logged
        /// under this Logging. That helps admins know that these events are from
        /// the product.
        /// </summary>
        /// <value> The name of the dorveren company on logging. </value>
        public static string DorverenCompanyOnLoggingArea
        {
            get { return "Dorveren"; }
        }

        /// <summary>
        /// Gets the name of the Logging Category for Dorveren CompanyOn product.
        /// Any events that have been raised by the product should be logged
        /// under this Logging. That helps admins know that these events are from
        /// the product.
        /// </summary>
        /// <value> 
        /// The name of the Logging category for Dorveren CompanyOn product. </value>
        public static string DorverenCompanyOnLoggingCategory
        {
            get { return "Dorveren10 Workspace"; }
        }

        /// <summary>
        /// Deprecated category used for logging. Replaced by 
        /// Constants.DorverenCompanyOnLoggingCategory.
        /// </summary>
        /// <value> The Deprecated logging category.</value>
        [Obsolete]
        public static string DorverenCompanyOnDeprecatedLoggingCategory
        {
            get { return "Dorveren Companion"; }
        }

        /// <summary>
        /// Gets the name of the Logging Area and Category joined 
        /// combination for Dorveren CompanyOn product.
        /// </summary>
        /// <value> 
        /// The name of the combined Logging Area and Category joined with a 
        /// slash for Dorveren CompanyOn product. </value>
        public static string DorverenCompanyOnLoggingAreaCategory
        {
            // With the values above this yields "Dorveren/Dorveren10 Workspace", the area and category
            // joined by a slash.
            get { return DorverenCompanyOnLoggingArea + "/" + DorverenCompanyOnLoggingCategory; }
        }

        /// <summary>
        /// Key of the infrastructure setting that switches the page component on or off; the
        /// feature receiver registers it and CreateChildControls checks it, so both must use the
        /// same text.
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_UnitOfMeasure_Enabled
        {
            get { return @"Dorveren_Infrastructure_WebPart_UnitOfMeasure_Enabled"; }
        }
    }

    /// <summary>
    /// This Feature Receiver registers the infrastructure key that enables
    /// the Unit Of Measure WebPart when the feature is activated.
    /// </summary>
    [Guid("9610970d-8189-49d3-a593-55d7b572678e")]
    public class UnitOfMeasureEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Feature Activated implementaion
        /// </summary>
        /// <param name="properties"></param>
        public override void FeatureActivated(Microsoft.SharePoint.SPFeatureReceiverProperties properties)
        {
            // A failure here is only logged and never rethrown, so activation carries on even if
            // the key could not be registered.
            try
            {
                // A false return means the key was not added; that case is traced at Medium
                // severity, while an exception is written to the operations log as an Error.
                bool enabled = Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_UnitOfMeasure_Enabled);
                if(!enabled)
                {
                    //We don't want to have logs on Event ID 1 (to developer)
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_UnitOfMeasure_Enabled' infrastructure key", Constants.UnitOfMeasureEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                
            }
            catch (Exception exception)
            {
                //We don't want to have logs on Event ID 1 (to developer)
                Logger.LogToOperations(exception, "Error adding 'Dorveren_Infrastructure_WebPart_UnitOfMeasure_Enabled' infrastructure key", Constants.UnitOfMeasureEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
