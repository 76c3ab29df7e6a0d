/*
 * Registers the gadget container's infrastructure key when the feature is activated.
 * FeatureActivated asks Utilities.AddInfrastructureProperty to add the key named by
 * Constants.Dorveren_Infrastructure_WebPart_GadgetContainer_Enabled. A false result is traced for
 * developers at medium severity, and an exception is logged to operations as an error. Neither
 * outcome is rethrown, so activation completes even when the key was not added.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Utilities;

using Dorveren.CompanyOn.Webparts.Classes;
using Dorveren.CompanyOn.Core;
using Constants = Dorveren.CompanyOn.Webparts.Classes.Constants;
using CoreConstants = Dorveren.CompanyOn.Core.Constants;
namespace Dorveren.CompanyOn.Webparts
{
    [Guid("172d32fe-00cf-4619-aa54-3d95cbb33fe9")]
    public class DorverenGadgetContainerFeatureEventReceiver : SPFeatureReceiver
    {
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            try
            {
                // Both log calls use the event id from Constants and the shared logging category
                // from the core constants.
                bool success = Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_GadgetContainer_Enabled);
                if (!success)
                   Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_GadgetContainer_Enabled' infrastructure key", Constants.GadgetContainerLoggingEventId, TraceSeverity.Medium, CoreConstants.DorverenCompanyOnLoggingAreaCategory);
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_GadgetContainer_Enabled' infrastructure key", Constants.GadgetContainerLoggingEventId, EventSeverity.Error, CoreConstants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
